/*
 * Lists the files whose text contains a typed string and passes them back to the main form.
 * btnFind_Click searches either the file array an earlier accept stored in mainForm.txtPath.Tag or
 * the ';' separated path text. It checks files directly and gives CheckFile to
 * mainForm.ProcessFolder for folders. btnAccept_Click stores the found list in that Tag and puts
 * the marker text in txtPath.Text, so the next search reads the list back.
 */
using System;
using System.Windows.Forms;
using General;

namespace AddRemoveFromFiles
{
	/// <summary>
	/// Finds the files under the main window's path(s) whose text contains a given text, and hands
	/// them back to the main window as a special search for the next Go button.
	/// </summary>
	public class FindFiles : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtFind;
		private System.Windows.Forms.Button btnFind;
		private System.Windows.Forms.ListBox lstFiles;
		private System.Windows.Forms.Button btnAccept;
		/// <summary>
		/// Both forms share this form's txtPath Text and Tag, and its encoding is used to read each
		/// file.
		/// </summary>
		private Form1 mainForm;

		public FindFiles(Form1 form)
		{
			this.mainForm = form;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtFind = new System.Windows.Forms.TextBox();
			this.btnFind = new System.Windows.Forms.Button();
			this.lstFiles = new System.Windows.Forms.ListBox();
			this.btnAccept = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(15, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(110, 16);
			this.label1.Text = "Files containing:";
			// 
			// txtFind
			// 
			this.txtFind.Location = new System.Drawing.Point(130, 15);
			this.txtFind.Name = "txtFind";
			this.txtFind.Size = new System.Drawing.Size(320, 20);
			this.txtFind.TabIndex = 0;
			// 
			// btnFind
			// 
			this.btnFind.Location = new System.Drawing.Point(460, 13);
			this.btnFind.Name = "btnFind";
			this.btnFind.Size = new System.Drawing.Size(75, 23);
			this.btnFind.TabIndex = 1;
			this.btnFind.Text = "&Find";
			this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
			// 
			// lstFiles
			// 
			this.lstFiles.HorizontalScrollbar = true;
			this.lstFiles.Location = new System.Drawing.Point(15, 45);
			this.lstFiles.Name = "lstFiles";
			this.lstFiles.Size = new System.Drawing.Size(520, 225);
			this.lstFiles.TabIndex = 2;
			// 
			// btnAccept
			// 
			this.btnAccept.Enabled = false;
			this.btnAccept.Location = new System.Drawing.Point(400, 280);
			this.btnAccept.Name = "btnAccept";
			this.btnAccept.Size = new System.Drawing.Size(135, 23);
			this.btnAccept.TabIndex = 3;
			this.btnAccept.Text = "&Edit these files";
			this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
			// 
			// FindFiles
			// 
			this.AcceptButton = this.btnFind;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Tan;
			this.ClientSize = new System.Drawing.Size(550, 315);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtFind);
			this.Controls.Add(this.btnFind);
			this.Controls.Add(this.lstFiles);
			this.Controls.Add(this.btnAccept);
			this.Name = "FindFiles";
			this.Text = "Find Files";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Searches the same files a Go button would edit: the stored list of a previous special
		/// search, or each ';' separated file and the matching files of each folder.
		/// </summary>
		private void btnFind_Click(object sender, System.EventArgs e)
		{
			if(this.txtFind.Text.Length == 0)
			{
				MessageBox.Show("Please enter the text to find.","Batch Editor",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				this.txtFind.Focus();
				return;
			}
			this.lstFiles.Items.Clear();
			string[] paths;
			// The marker alone is not enough: Tag must also hold an array, or else the marker text
			// is split as if it were paths.
			if(mainForm.txtPath.Text.IndexOf("~~ Special Search ~~") != -1 && mainForm.txtPath.Tag is string[])
				paths = (string[])mainForm.txtPath.Tag;
			else
				paths = mainForm.txtPath.Text.Split(';');
			foreach(string path in paths)
			{
				if(System.IO.File.Exists(path))
					CheckFile(path);
				else if(System.IO.Directory.Exists(path))
					mainForm.ProcessFolder(path,new Form1.FileProcessDelegate(CheckFile));
			}
			this.btnAccept.Enabled = this.lstFiles.Items.Count > 0;
			if(this.lstFiles.Items.Count == 0)
				MessageBox.Show("No file contains \"" + this.txtFind.Text + "\".","Batch Editor",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
		}

		private void CheckFile(string filePath)
		{
			if(GeneralFunctions.GetStringFromFile(filePath,mainForm.encoding).IndexOf(this.txtFind.Text) != -1)
			{
				this.lstFiles.Items.Add(filePath);
			}
		}

		private void btnAccept_Click(object sender, System.EventArgs e)
		{
			string[] files = new string[this.lstFiles.Items.Count];
			this.lstFiles.Items.CopyTo(files,0);
			mainForm.txtPath.Tag = files;
			// The count and search text are for display only; the files themselves travel in Tag.
			mainForm.txtPath.Text = "~~ Special Search ~~ " + files.Length + " files containing \"" + this.txtFind.Text + "\"";
			this.Close();
		}
	}
}
