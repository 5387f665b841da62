/*
 * Drives a shown Form1 through its buttons, menus and dialogs, then checks the files left in the
 * temporary folder. Private controls are reached by name through the base class's reflection
 * helper. Bits for multi-line jobs go in through TypeBits. The job tests set txtPath and
 * txtExtension first, because those choose which files a Go button edits.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AddRemoveFromFiles;
using Xunit;

namespace BatchEditor.Tests
{
	public class Form1JobsTests : FormTestBase
	{
		private ListView Results => Get<ListView>(form,"lstInfo");

		[Fact]
		public void StartShowsTheWindowWithTheSavedValues()
		{
			Assert.True(form.Visible);
			Assert.Equal("",form.txtPath.Text);
			// After start, Tag already holds an array of one empty string rather than null.
			Assert.Equal(new[] {""},(string[])form.txtPath.Tag);
			Assert.False(form.cbPattern.Checked);
		}

		[Fact]
		public void AddToBeginningEditsFilesChosenWithSemicolons()
		{
			string a = WriteFile("a.txt","a"), b = WriteFile("b.txt","b"), c = WriteFile("c.txt","c");
			form.txtPath.Text = a + ";" + b;
			form.txtExtension.Text = "txt";
			// The spaces are trimmed, and a line break goes between the added text and the old
			// start, as the asserts show.
			Get<TextBox>(form,"txtAddTextToBeginning").Text = " X ";
			Click("btnAddToBeginning");
			Assert.Equal("X" + Environment.NewLine + "a",File.ReadAllText(a));
			Assert.Equal("X" + Environment.NewLine + "b",File.ReadAllText(b));
			Assert.Equal("c",File.ReadAllText(c));
		}

		[Fact]
		public void AddToEndEditsTheFolder()
		{
			string a = WriteFile("a.txt","a");
			form.txtPath.Text = dir;
			form.txtExtension.Text = "txt";
			Get<TextBox>(form,"txtAddTextToEnd").Text = "X";
			Click("btnAddToEnd");
			Assert.Equal("a" + Environment.NewLine + "X",File.ReadAllText(a));
		}

		[Fact]
		public void ReplaceFollowsCaseSensitive()
		{
			string a = WriteFile("a.txt","Cat cat dog");
			form.txtPath.Text = dir;
			form.txtExtension.Text = "txt";
			TypeBits("btnMultiToReplace","cat\r\ndog");
			Get<TextBox>(form,"txtToReplaceWith").Text = "pet";
			Get<CheckBox>(form,"cbToReplace").Checked = true;
			Click("btnReplaceText");
			// Case-sensitive: only lowercase "cat" and "dog" match, each bit being replaced in
			// turn, so "Cat" survives.
			Assert.Equal("Cat pet pet",File.ReadAllText(a));
			Get<CheckBox>(form,"cbToReplace").Checked = false;
			Click("btnReplaceText");
			Assert.Equal("pet pet pet",File.ReadAllText(a));
		}

		[Fact]
		public void RemoveTextRemovesEachBit()
		{
			string a = WriteFile("a.txt","one, two, three");
			form.txtPath.Text = a;
			form.txtExtension.Text = "txt";
			TypeBits("btnMultiRemoveText","one, \r\nthree");
			Click("btnRemoveText");
			Assert.Equal("two, ",File.ReadAllText(a));
		}

		[Fact]
		public void RemoveLinesUsesTheBitsTypedInTheEditor()
		{
			string a = WriteFile("a.txt","keep 1\nred apple\nkeep 2\nblue sky\n");
			form.txtPath.Text = dir;
			form.txtExtension.Text = "txt";
			TypeBits("btnMultiRemoveLines","apple\r\nsky\r\n");
			// The trailing line break leaves an empty third bit, which is shown as "".
			Assert.Equal("\"apple\" AND \"sky\" AND \"\"",Get<TextBox>(form,"txtRemoveLines").Text.Replace("\r",""));
			Click("btnRemoveLines");
			// The empty bit matches no line, so only the apple and sky lines go, and each kept
			// line keeps its \n.
			Assert.Equal("keep 1\nkeep 2\n",File.ReadAllText(a));
		}

		[Fact]
		public void ExtensionBecomesAPatternAndOnlyMatchingFilesInSubfoldersAreEdited()
		{
			string a = WriteFile(Path.Combine("sub","a.txt"),"a"), log = WriteFile("b.log","b");
			form.txtPath.Text = dir;
			form.txtExtension.Text = "txt";
			Get<TextBox>(form,"txtAddTextToEnd").Text = "X";
			Click("btnAddToEnd");
			// A bare extension is rewritten to *.txt with cbPattern checked; the folder job then
			// reaches sub/a.txt and skips b.log.
			Assert.Equal("*.txt",form.txtExtension.Text);
			Assert.True(form.cbPattern.Checked);
			Assert.Equal("a" + Environment.NewLine + "X",File.ReadAllText(a));
			Assert.Equal("b",File.ReadAllText(log));
		}

		[Fact]
		public void ResultListShowsEditedFilesAndDoubleClickOpensOne()
		{
			string a = WriteFile("a.txt","a");
			WriteFile("b.txt","b");
			form.txtPath.Text = dir;
			form.txtExtension.Text = "txt";
			TypeBits("btnMultiRemoveText","a");
			Click("btnRemoveText");
			// b.txt has no "a", so it is left unchanged and not listed; the last row counts the
			// affected files and is red.
			Assert.Equal(new[] {a,"1 Files Affected"},Results.Items.Cast<ListViewItem>().Select(i => i.Text));
			Assert.Equal(System.Drawing.Color.Red,Results.Items[1].ForeColor);

			string bin = Path.Combine(dir,"bin"), opened = Path.Combine(dir,"opened");
			Directory.CreateDirectory(bin);
			// A notepad shell script placed first on PATH records the argument it is started with.
			File.WriteAllText(Path.Combine(bin,"notepad"),"#!/bin/sh\necho \"$1\" > \"" + opened + "\"\n");
			Process.Start("chmod","+x " + Path.Combine(bin,"notepad")).WaitForExit();
			string path = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH",bin + ":" + path);
			try
			{
				Results.Items[0].Selected = true;
				// OnDoubleClick is protected, so reflection raises the double-click the way a user
				// would.
				typeof(Control).GetMethod("OnDoubleClick",BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Results,new object[] {EventArgs.Empty});
				// The process runs apart from the test, so the loop waits up to 100 × 100 ms for
				// the file.
				for(int i = 0; i < 100 && !File.Exists(opened); i++)
					Thread.Sleep(100);
				Assert.Equal(a,File.ReadAllText(opened).Trim());
			}
			finally
			{
				// PATH is restored even when the assert fails, since later tests share the
				// process.
				Environment.SetEnvironmentVariable("PATH",path);
			}
		}

		[Fact]
		public void EncodingMenuChoosesTheEncodingFilesAreWrittenWith()
		{
			string utf8 = WriteFile("utf8.txt",""), unicode = WriteFile("unicode.txt","");
			form.txtExtension.Text = "txt";
			Get<TextBox>(form,"txtAddTextToEnd").Text = "é";
			// menuItem6 picks UTF-8 and menuItem5 picks Unicode, as the byte checks below show.
			Get<MenuItem>(form,"menuItem6").PerformClick();
			form.txtPath.Text = utf8;
			Click("btnAddToEnd");
			Get<MenuItem>(form,"menuItem5").PerformClick();
			form.txtPath.Text = unicode;
			Click("btnAddToEnd");
			// Each file starts with its encoding's preamble, and even an empty file gets the line
			// break before the added text.
			Assert.Equal(Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes(Environment.NewLine + "é")),File.ReadAllBytes(utf8));
			Assert.Equal(Encoding.Unicode.GetPreamble().Concat(Encoding.Unicode.GetBytes(Environment.NewLine + "é")),File.ReadAllBytes(unicode));
			Assert.True(Get<MenuItem>(form,"menuItem5").Checked);
			Assert.False(Get<MenuItem>(form,"menuItem6").Checked);
		}

		[Fact]
		public void FindFilesHandsTheFoundFilesToTheNextGo()
		{
			string hit = WriteFile("hit.txt","has needle"), miss = WriteFile("miss.txt","nothing");
			form.txtPath.Text = dir;
			form.txtExtension.Text = "txt";
			Click("btnSearchFiles");
			// The dialog is still open after the click returns, so it is found among the open
			// forms.
			FindFiles find = Application.OpenForms.OfType<FindFiles>().Single();
			Get<TextBox>(find,"txtFind").Text = "needle";
			Get<Button>(find,"btnFind").PerformClick();
			Assert.Equal(new object[] {hit},Get<ListBox>(find,"lstFiles").Items.Cast<object>());
			Get<Button>(find,"btnAccept").PerformClick();
			Assert.Contains("~~ Special Search ~~",form.txtPath.Text);
			Get<TextBox>(form,"txtAddTextToEnd").Text = "X";
			Click("btnAddToEnd");
			// miss.txt is in the folder and matches *.txt, yet stays untouched: the Go used the
			// found list, not the folder.
			Assert.Equal("has needle" + Environment.NewLine + "X",File.ReadAllText(hit));
			Assert.Equal("nothing",File.ReadAllText(miss));
		}

		[Fact]
		public void AboutMenuOpensTheAboutWindow()
		{
			Get<MenuItem>(form,"menuItem1").PerformClick();
			Form about = Application.OpenForms.OfType<About>().Single();
			Assert.Equal("About Batch Editor",about.Text);
			Get<Button>(about,"btnOK").PerformClick();
			Assert.Empty(Application.OpenForms.OfType<About>());
		}
	}
}
