using System;
using System.IO;
using System.Windows.Forms;
using AddRemoveFromFiles;
using Xunit;

namespace BatchEditor.Tests
{
	/// <summary>
	/// Form1_Closing writes to the running exe's config file, which under the test host is the
	/// host's own. It holds the program's settings during the test and is put back after.
	/// </summary>
	public class SavedValuesTests : FormTestBase
	{
		[Fact]
		public void ClosingSavesTheValuesAndTheNextStartShowsThem()
		{
			string exeConfig = Application.ExecutablePath + ".config";
			byte[] exeOriginal = File.ReadAllBytes(exeConfig);
			try
			{
				File.Copy(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile,exeConfig,true);
				form.txtPath.Text = dir;
				form.txtExtension.Text = "*.log";
				form.cbPattern.Checked = true;
				Get<TextBox>(form,"txtAddTextToEnd").Text = "end";
				TypeBits("btnMultiRemoveLines","a\r\nb");
				Get<CheckBox>(form,"cbRemoveLines").Checked = true;
				form.Close();

				// The next start reads the saved file in a fresh application domain, as a new
				// process would.
				AppDomain next = AppDomain.CreateDomain("next start",null,new AppDomainSetup {ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,ConfigurationFile = exeConfig});
				try
				{
					next.DoCallBack(ReadValues);
					Assert.Equal(dir + "|*.log|True|end|a\r,b|True",(string)next.GetData("values"));
				}
				finally
				{
					AppDomain.Unload(next);
				}
			}
			finally
			{
				File.WriteAllBytes(exeConfig,exeOriginal);
			}
		}

		private static void ReadValues()
		{
			using(Form1 form = new Form1())
				AppDomain.CurrentDomain.SetData("values",String.Join("|",form.txtPath.Text,form.txtExtension.Text,form.cbPattern.Checked,
					Get<TextBox>(form,"txtAddTextToEnd").Text,String.Join(",",(string[])Get<TextBox>(form,"txtRemoveLines").Tag),Get<CheckBox>(form,"cbRemoveLines").Checked));
		}
	}
}
