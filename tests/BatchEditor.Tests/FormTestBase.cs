using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AddRemoveFromFiles;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BatchEditor.Tests
{
	/// <summary>
	/// Shows a Form1 read from the settings and gives each test a temporary folder of files.
	/// </summary>
	public abstract class FormTestBase : IDisposable
	{
		protected readonly Form1 form = new Form1();
		protected readonly string dir = Path.Combine(Path.GetTempPath(),"BatchEditorTest" + Guid.NewGuid().ToString("N"));

		protected FormTestBase()
		{
			Directory.CreateDirectory(dir);
			form.Show();
		}

		public virtual void Dispose()
		{
			form.Dispose();
			Directory.Delete(dir,true);
		}

		protected static T Get<T>(object owner,string name)
		{
			return (T)owner.GetType().GetField(name,BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
		}

		protected string WriteFile(string name,string text)
		{
			string path = Path.Combine(dir,name);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path,text);
			return path;
		}

		protected void Click(string button)
		{
			Get<Button>(form,button).PerformClick();
		}

		/// <summary>
		/// Types the lines into the multi-line editor that the button opens, then commits it with
		/// the same button.
		/// </summary>
		protected void TypeBits(string button,string lines)
		{
			Click(button);
			Get<TextBox>(form,"txtMultiText").Text = lines;
			Click(button);
		}
	}
}
