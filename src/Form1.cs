/*
 * Edits the chosen files in one batch from a single window. The user picks files or a folder and
 * an extension or wildcard pattern, then presses one of five Go buttons. Each Go handler checks
 * its input and calls FixSearchPattern to turn the extension into a wildcard. It then clears the
 * result list and passes a per-file method to ProcessAllFiles, which calls that method on each
 * listed file and, through ProcessFolder, on matching files in each folder and subfolder. The
 * per-file methods read and write through the shared encoding field and log edited files to
 * lstInfo. Settings are read in InitializeComponent and written back to the exe's config file in
 * Form1_Closing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Configuration;
using General;
using System.Xml;

namespace AddRemoveFromFiles
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.TextBox txtAddTextToBeginning;
		private System.Windows.Forms.TextBox txtAddTextToEnd;
		/// <summary>
		/// Text holds one path or several joined with ';'. Tag holds a string[] of paths, which
		/// ProcessAllFiles uses instead of Text when Text contains the special-search marker.
		/// </summary>
		public System.Windows.Forms.TextBox txtPath;
		private System.Windows.Forms.TextBox txtToReplaceWith;
		private System.Windows.Forms.CheckBox cbToReplace;
		/// <summary>
		/// Read-only. The real list of text bits is the string[] in Tag, and Text only shows a
		/// quoted summary of it. txtRemoveText and txtRemoveLines work the same way.
		/// </summary>
		private System.Windows.Forms.TextBox txtToReplace;
		private System.Windows.Forms.TextBox txtRemoveText;
		private System.Windows.Forms.CheckBox cbRemoveLines;
		private System.Windows.Forms.TextBox txtRemoveLines;
		private System.Windows.Forms.Button btnAddToBeginning;
		private System.Windows.Forms.Button btnAddToEnd;
		private System.Windows.Forms.Button btnReplaceText;
		private System.Windows.Forms.Button btnRemoveText;
		private System.Windows.Forms.Button btnRemoveLines;
		/// <summary>
		/// Shared multiline editor that is laid over whichever read-only list box is being edited.
		/// Its Tag holds that box.
		/// </summary>
		private System.Windows.Forms.TextBox txtMultiText;
		private System.Windows.Forms.Button btnMultiRemoveLines;
		private System.Windows.Forms.Button btnMultiRemoveText;
		private System.Windows.Forms.Button btnMultiToReplace;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Label label8;
		public System.Windows.Forms.TextBox txtExtension;
		private System.Windows.Forms.CheckBox cbRemoveText;
		private System.Windows.Forms.Button btnSearchFiles;
		private System.Windows.Forms.ListView lstInfo;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ImageList imageList1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;

		public System.Windows.Forms.CheckBox cbPattern;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;

		/// <summary>
		/// Code page used to read and write every file. It starts as 1255 to match the checked
		/// menuItem3. Only the Encoding menu handlers change it, and it is not saved between
		/// sessions.
		/// </summary>
		internal Encoding encoding = Encoding.GetEncoding(1255);
		
		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Besides building controls, this loads saved values with AppSettingsReader. GetValue
		/// throws when a key is absent, so each key read here must exist in appSettings. List
		/// values are stored as one string split on char 0xFFFF, the same separator Form1_Closing
		/// joins with.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			AppSettingsReader settingsReader = new AppSettingsReader();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.txtAddTextToBeginning = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtAddTextToEnd = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.txtPath = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnAddToEnd = new System.Windows.Forms.Button();
			this.btnAddToBeginning = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.txtToReplaceWith = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.cbToReplace = new System.Windows.Forms.CheckBox();
			this.txtToReplace = new System.Windows.Forms.TextBox();
			this.btnMultiToReplace = new System.Windows.Forms.Button();
			this.label6 = new System.Windows.Forms.Label();
			this.btnReplaceText = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.cbRemoveText = new System.Windows.Forms.CheckBox();
			this.btnRemoveLines = new System.Windows.Forms.Button();
			this.btnRemoveText = new System.Windows.Forms.Button();
			this.txtRemoveText = new System.Windows.Forms.TextBox();
			this.btnMultiRemoveText = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.cbRemoveLines = new System.Windows.Forms.CheckBox();
			this.txtRemoveLines = new System.Windows.Forms.TextBox();
			this.btnMultiRemoveLines = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.btnSearchFiles = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.cbPattern = new System.Windows.Forms.CheckBox();
			this.txtExtension = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.button2 = new System.Windows.Forms.Button();
			this.txtMultiText = new System.Windows.Forms.TextBox();
			this.lstInfo = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtAddTextToBeginning
			// 
			this.txtAddTextToBeginning.Location = new System.Drawing.Point(15, 50);
			this.txtAddTextToBeginning.Name = "txtAddTextToBeginning";
			this.txtAddTextToBeginning.Size = new System.Drawing.Size(320, 20);
			this.txtAddTextToBeginning.TabIndex = 6;
			this.txtAddTextToBeginning.Text = ((string)(settingsReader.GetValue("txtAddTextToBegining.Text", typeof(string))));
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(15, 30);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(245, 15);
			this.label3.TabIndex = 6;
			this.label3.Text = "Add the following text bit to the begining of the file:";
			// 
			// txtAddTextToEnd
			// 
			this.txtAddTextToEnd.Location = new System.Drawing.Point(15, 110);
			this.txtAddTextToEnd.Name = "txtAddTextToEnd";
			this.txtAddTextToEnd.Size = new System.Drawing.Size(320, 20);
			this.txtAddTextToEnd.TabIndex = 8;
			this.txtAddTextToEnd.Text = ((string)(settingsReader.GetValue("txtAddTextToEnd.Text", typeof(string))));
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(15, 90);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(245, 15);
			this.label4.TabIndex = 8;
			this.label4.Text = "Add the following text bit to the end of the file:";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(15, 25);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(295, 15);
			this.label5.TabIndex = 10;
			this.label5.Text = "Choose a file/folder:";
			// 
			// txtPath
			// 
			this.txtPath.Location = new System.Drawing.Point(15, 45);
			this.txtPath.Name = "txtPath";
			this.txtPath.Size = new System.Drawing.Size(480, 20);
			this.txtPath.TabIndex = 1;
			this.txtPath.Tag = ((string)(settingsReader.GetValue("txtPath.Tag", typeof(string)))).Split(new char[] {'\xffff'});
			this.txtPath.Text = ((string)(settingsReader.GetValue("txtPath.Text", typeof(string))));
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(500, 44);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(50, 23);
			this.button1.TabIndex = 2;
			this.button1.Text = "&Files";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnAddToEnd);
			this.groupBox1.Controls.Add(this.btnAddToBeginning);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.txtAddTextToEnd);
			this.groupBox1.Controls.Add(this.txtAddTextToBeginning);
			this.groupBox1.Location = new System.Drawing.Point(20, 105);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(415, 145);
			this.groupBox1.TabIndex = 18;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Add line to file";
			// 
			// btnAddToEnd
			// 
			this.btnAddToEnd.Location = new System.Drawing.Point(340, 110);
			this.btnAddToEnd.Name = "btnAddToEnd";
			this.btnAddToEnd.Size = new System.Drawing.Size(50, 20);
			this.btnAddToEnd.TabIndex = 9;
			this.btnAddToEnd.Text = "Go";
			this.btnAddToEnd.Click += new System.EventHandler(this.btnAddToEnd_Click);
			// 
			// btnAddToBeginning
			// 
			this.btnAddToBeginning.Location = new System.Drawing.Point(340, 50);
			this.btnAddToBeginning.Name = "btnAddToBeginning";
			this.btnAddToBeginning.Size = new System.Drawing.Size(50, 20);
			this.btnAddToBeginning.TabIndex = 7;
			this.btnAddToBeginning.Text = "Go";
			this.btnAddToBeginning.Click += new System.EventHandler(this.btnAddToBeginning_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.txtToReplaceWith);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.cbToReplace);
			this.groupBox2.Controls.Add(this.txtToReplace);
			this.groupBox2.Controls.Add(this.btnMultiToReplace);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.btnReplaceText);
			this.groupBox2.Location = new System.Drawing.Point(20, 255);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(850, 75);
			this.groupBox2.TabIndex = 18;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Replace text in the file";
			// 
			// txtToReplaceWith
			// 
			this.txtToReplaceWith.Location = new System.Drawing.Point(415, 45);
			this.txtToReplaceWith.Name = "txtToReplaceWith";
			this.txtToReplaceWith.Size = new System.Drawing.Size(320, 20);
			this.txtToReplaceWith.TabIndex = 17;
			this.txtToReplaceWith.Text = ((string)(settingsReader.GetValue("txtToReplaceWith.Text", typeof(string))));
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(415, 25);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(245, 15);
			this.label7.TabIndex = 21;
			this.label7.Text = "With the following text bit:";
			// 
			// cbToReplace
			// 
			this.cbToReplace.Checked = ((bool)(settingsReader.GetValue("cbToReplace.Checked", typeof(bool))));
			this.cbToReplace.Location = new System.Drawing.Point(286, 43);
			this.cbToReplace.Name = "cbToReplace";
			this.cbToReplace.Size = new System.Drawing.Size(104, 24);
			this.cbToReplace.TabIndex = 16;
			this.cbToReplace.Text = "Case sensitive";
			// 
			// txtToReplace
			// 
			this.txtToReplace.BackColor = System.Drawing.Color.AntiqueWhite;
			this.txtToReplace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtToReplace.Location = new System.Drawing.Point(15, 45);
			this.txtToReplace.Name = "txtToReplace";
			this.txtToReplace.ReadOnly = true;
			this.txtToReplace.Size = new System.Drawing.Size(235, 20);
			this.txtToReplace.TabIndex = 19;
			this.txtToReplace.TabStop = false;
			this.txtToReplace.Tag = ((string)(settingsReader.GetValue("txtToReplace.Tag", typeof(string)))).Split(new char[] {'\xffff'});
			this.txtToReplace.Text = ((string)(settingsReader.GetValue("txtToReplace.Text", typeof(string))));
			this.txtToReplace.Enter += new System.EventHandler(this.btnMultiToReplace_Click);
			// 
			// btnMultiToReplace
			// 
			this.btnMultiToReplace.BackColor = System.Drawing.Color.Transparent;
			this.btnMultiToReplace.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnMultiToReplace.Image = ((System.Drawing.Image)(resources.GetObject("btnMultiToReplace.Image")));
			this.btnMultiToReplace.Location = new System.Drawing.Point(250, 45);
			this.btnMultiToReplace.Name = "btnMultiToReplace";
			this.btnMultiToReplace.Size = new System.Drawing.Size(20, 20);
			this.btnMultiToReplace.TabIndex = 15;
			this.btnMultiToReplace.TabStop = false;
			this.btnMultiToReplace.UseVisualStyleBackColor = false;
			this.btnMultiToReplace.Click += new System.EventHandler(this.btnMultiToReplace_Click);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(15, 25);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(275, 15);
			this.label6.TabIndex = 18;
			this.label6.Text = "Replace all instances of each of the following text bits:";
			// 
			// btnReplaceText
			// 
			this.btnReplaceText.Location = new System.Drawing.Point(740, 45);
			this.btnReplaceText.Name = "btnReplaceText";
			this.btnReplaceText.Size = new System.Drawing.Size(50, 20);
			this.btnReplaceText.TabIndex = 18;
			this.btnReplaceText.Text = "Go";
			this.btnReplaceText.Click += new System.EventHandler(this.btnReplaceText_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox3.Controls.Add(this.cbRemoveText);
			this.groupBox3.Controls.Add(this.btnRemoveLines);
			this.groupBox3.Controls.Add(this.btnRemoveText);
			this.groupBox3.Controls.Add(this.txtRemoveText);
			this.groupBox3.Controls.Add(this.btnMultiRemoveText);
			this.groupBox3.Controls.Add(this.label2);
			this.groupBox3.Controls.Add(this.cbRemoveLines);
			this.groupBox3.Controls.Add(this.txtRemoveLines);
			this.groupBox3.Controls.Add(this.btnMultiRemoveLines);
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Location = new System.Drawing.Point(455, 105);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(415, 145);
			this.groupBox3.TabIndex = 18;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Remove text from file";
			// 
			// cbRemoveText
			// 
			this.cbRemoveText.Checked = ((bool)(settingsReader.GetValue("cbRemoveText.Checked", typeof(bool))));
			this.cbRemoveText.Location = new System.Drawing.Point(235, 108);
			this.cbRemoveText.Name = "cbRemoveText";
			this.cbRemoveText.Size = new System.Drawing.Size(100, 24);
			this.cbRemoveText.TabIndex = 13;
			this.cbRemoveText.Text = "Case sensitive";
			// 
			// btnRemoveLines
			// 
			this.btnRemoveLines.Location = new System.Drawing.Point(340, 50);
			this.btnRemoveLines.Name = "btnRemoveLines";
			this.btnRemoveLines.Size = new System.Drawing.Size(50, 20);
			this.btnRemoveLines.TabIndex = 11;
			this.btnRemoveLines.Text = "Go";
			this.btnRemoveLines.Click += new System.EventHandler(this.btnRemoveLines_Click);
			// 
			// btnRemoveText
			// 
			this.btnRemoveText.Location = new System.Drawing.Point(340, 110);
			this.btnRemoveText.Name = "btnRemoveText";
			this.btnRemoveText.Size = new System.Drawing.Size(50, 20);
			this.btnRemoveText.TabIndex = 14;
			this.btnRemoveText.Text = "Go";
			this.btnRemoveText.Click += new System.EventHandler(this.btnRemoveText_Click);
			// 
			// txtRemoveText
			// 
			this.txtRemoveText.BackColor = System.Drawing.Color.AntiqueWhite;
			this.txtRemoveText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtRemoveText.Location = new System.Drawing.Point(15, 110);
			this.txtRemoveText.Name = "txtRemoveText";
			this.txtRemoveText.ReadOnly = true;
			this.txtRemoveText.Size = new System.Drawing.Size(190, 20);
			this.txtRemoveText.TabIndex = 10;
			this.txtRemoveText.TabStop = false;
			this.txtRemoveText.Tag = ((string)(settingsReader.GetValue("txtRemoveText.Tag", typeof(string)))).Split(new char[] {'\xffff'});
			this.txtRemoveText.Text = ((string)(settingsReader.GetValue("txtRemoveText.Text", typeof(string))));
			this.txtRemoveText.Enter += new System.EventHandler(this.btnMultiRemoveText_Click);
			// 
			// btnMultiRemoveText
			// 
			this.btnMultiRemoveText.BackColor = System.Drawing.Color.Transparent;
			this.btnMultiRemoveText.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnMultiRemoveText.Image = ((System.Drawing.Image)(resources.GetObject("btnMultiRemoveText.Image")));
			this.btnMultiRemoveText.Location = new System.Drawing.Point(205, 110);
			this.btnMultiRemoveText.Name = "btnMultiRemoveText";
			this.btnMultiRemoveText.Size = new System.Drawing.Size(20, 20);
			this.btnMultiRemoveText.TabIndex = 12;
			this.btnMultiRemoveText.TabStop = false;
			this.btnMultiRemoveText.UseVisualStyleBackColor = false;
			this.btnMultiRemoveText.Click += new System.EventHandler(this.btnMultiRemoveText_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(15, 90);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(275, 15);
			this.label2.TabIndex = 9;
			this.label2.Text = "Remove all instances of each of the following text bits:";
			// 
			// cbRemoveLines
			// 
			this.cbRemoveLines.Checked = ((bool)(settingsReader.GetValue("cbRemoveLines.Checked", typeof(bool))));
			this.cbRemoveLines.Location = new System.Drawing.Point(235, 48);
			this.cbRemoveLines.Name = "cbRemoveLines";
			this.cbRemoveLines.Size = new System.Drawing.Size(100, 24);
			this.cbRemoveLines.TabIndex = 10;
			this.cbRemoveLines.Text = "Case sensitive";
			// 
			// txtRemoveLines
			// 
			this.txtRemoveLines.BackColor = System.Drawing.Color.AntiqueWhite;
			this.txtRemoveLines.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtRemoveLines.Location = new System.Drawing.Point(15, 50);
			this.txtRemoveLines.Name = "txtRemoveLines";
			this.txtRemoveLines.ReadOnly = true;
			this.txtRemoveLines.Size = new System.Drawing.Size(190, 20);
			this.txtRemoveLines.TabIndex = 7;
			this.txtRemoveLines.TabStop = false;
			this.txtRemoveLines.Tag = ((string)(settingsReader.GetValue("txtRemoveLines.Tag", typeof(string)))).Split(new char[] {'\xffff'});
			this.txtRemoveLines.Text = ((string)(settingsReader.GetValue("txtRemoveLines.Text", typeof(string))));
			this.txtRemoveLines.Enter += new System.EventHandler(this.btnMultiRemoveLines_Click);
			// 
			// btnMultiRemoveLines
			// 
			this.btnMultiRemoveLines.BackColor = System.Drawing.Color.Transparent;
			this.btnMultiRemoveLines.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnMultiRemoveLines.Image = ((System.Drawing.Image)(resources.GetObject("btnMultiRemoveLines.Image")));
			this.btnMultiRemoveLines.Location = new System.Drawing.Point(205, 50);
			this.btnMultiRemoveLines.Name = "btnMultiRemoveLines";
			this.btnMultiRemoveLines.Size = new System.Drawing.Size(20, 20);
			this.btnMultiRemoveLines.TabIndex = 9;
			this.btnMultiRemoveLines.TabStop = false;
			this.btnMultiRemoveLines.UseVisualStyleBackColor = false;
			this.btnMultiRemoveLines.Click += new System.EventHandler(this.btnMultiRemoveLines_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(15, 30);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(295, 15);
			this.label1.TabIndex = 6;
			this.label1.Text = "Remove all lines containing each of the following text bits:";
			// 
			// groupBox4
			// 
			this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox4.Controls.Add(this.btnSearchFiles);
			this.groupBox4.Controls.Add(this.cbPattern);
			this.groupBox4.Controls.Add(this.txtExtension);
			this.groupBox4.Controls.Add(this.label8);
			this.groupBox4.Controls.Add(this.label5);
			this.groupBox4.Controls.Add(this.txtPath);
			this.groupBox4.Controls.Add(this.button1);
			this.groupBox4.Controls.Add(this.button2);
			this.groupBox4.Location = new System.Drawing.Point(20, 15);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(850, 80);
			this.groupBox4.TabIndex = 19;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Choose a file/folder";
			// 
			// btnSearchFiles
			// 
			this.btnSearchFiles.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnSearchFiles.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnSearchFiles.ImageIndex = 1;
			this.btnSearchFiles.ImageList = this.imageList1;
			this.btnSearchFiles.Location = new System.Drawing.Point(765, 25);
			this.btnSearchFiles.Name = "btnSearchFiles";
			this.btnSearchFiles.Size = new System.Drawing.Size(70, 40);
			this.btnSearchFiles.TabIndex = 23;
			this.btnSearchFiles.Text = "Fi&nd Files";
			this.btnSearchFiles.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnSearchFiles.Click += new System.EventHandler(this.btnSearchFiles_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			// 
			// cbPattern
			// 
			this.cbPattern.Checked = ((bool)(settingsReader.GetValue("cbPattern.Checked", typeof(bool))));
			this.cbPattern.Location = new System.Drawing.Point(700, 43);
			this.cbPattern.Name = "cbPattern";
			this.cbPattern.Size = new System.Drawing.Size(60, 24);
			this.cbPattern.TabIndex = 5;
			this.cbPattern.Text = "Pattern";
			// 
			// txtExtension
			// 
			this.txtExtension.Location = new System.Drawing.Point(615, 45);
			this.txtExtension.Name = "txtExtension";
			this.txtExtension.Size = new System.Drawing.Size(80, 20);
			this.txtExtension.TabIndex = 4;
			this.txtExtension.Text = ((string)(settingsReader.GetValue("txtExtension.Text", typeof(string))));
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(615, 25);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(75, 15);
			this.label8.TabIndex = 13;
			this.label8.Text = "File extension";
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(550, 44);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(50, 23);
			this.button2.TabIndex = 3;
			this.button2.Text = "F&older";
			this.button2.Click += new System.EventHandler(this.button2_Click_1);
			// 
			// txtMultiText
			// 
			this.txtMultiText.AcceptsReturn = true;
			this.txtMultiText.AcceptsTab = true;
			this.txtMultiText.BackColor = System.Drawing.Color.AntiqueWhite;
			this.txtMultiText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtMultiText.Location = new System.Drawing.Point(430, 115);
			this.txtMultiText.Multiline = true;
			this.txtMultiText.Name = "txtMultiText";
			this.txtMultiText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtMultiText.Size = new System.Drawing.Size(160, 95);
			this.txtMultiText.TabIndex = 21;
			this.txtMultiText.Visible = false;
			this.txtMultiText.Leave += new System.EventHandler(this.txtMultiText_Leave);
			// 
			// lstInfo
			// 
			this.lstInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lstInfo.BackColor = System.Drawing.Color.OldLace;
			this.lstInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.columnHeader1});
			this.lstInfo.FullRowSelect = true;
			this.lstInfo.GridLines = true;
			this.lstInfo.Location = new System.Drawing.Point(20, 340);
			this.lstInfo.MultiSelect = false;
			this.lstInfo.Name = "lstInfo";
			this.lstInfo.Size = new System.Drawing.Size(850, 260);
			this.lstInfo.SmallImageList = this.imageList1;
			this.lstInfo.TabIndex = 22;
			this.lstInfo.UseCompatibleStateImageBehavior = false;
			this.lstInfo.View = System.Windows.Forms.View.Details;
			this.lstInfo.DoubleClick += new System.EventHandler(this.lstInfo_DoubleClick);
			this.lstInfo.Resize += new System.EventHandler(this.lstInfo_Resize);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "File Edited";
			this.columnHeader1.Width = 849;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem2,
																					  this.menuItem1});
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 0;
			this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem3,
																					  this.menuItem4,
																					  this.menuItem5,
																					  this.menuItem6,
																					  this.menuItem7,
																					  this.menuItem8,
																					  this.menuItem9});
			this.menuItem2.Text = "&Encoding";
			// 
			// menuItem3
			// 
			this.menuItem3.Checked = true;
			this.menuItem3.Index = 0;
			this.menuItem3.Text = "Hebrew Windows 1255";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 1;
			this.menuItem4.Text = "English US 1252";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 2;
			this.menuItem5.Text = "Unicode";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 3;
			this.menuItem6.Text = "UTF-8";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 4;
			this.menuItem7.Text = "UTF-7";
			this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 5;
			this.menuItem8.Text = "Ascii";
			this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 6;
			this.menuItem9.Text = "Big Edian";
			this.menuItem9.Click += new System.EventHandler(this.menuItem9_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.Text = "&About";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Tan;
			this.ClientSize = new System.Drawing.Size(882, 608);
			this.Controls.Add(this.lstInfo);
			this.Controls.Add(this.txtMultiText);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.Text = "Batch Editor";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Windows Forms and its common dialogs need a single-threaded apartment.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		private void btnSearchFiles_Click(object sender, System.EventArgs e)
		{
			// FixSearchPattern may rewrite txtExtension and check cbPattern before the FindFiles
			// window receives this form.
			if(FixSearchPattern())
			{
				FindFiles ff = new FindFiles(this);
				ff.Show();
			}
		}

		private void btnMultiRemoveLines_Click(object sender, System.EventArgs e)
		{
			DisplayMultiBox(this.txtRemoveLines,this.btnMultiRemoveLines);
		}

		private void btnMultiRemoveText_Click(object sender, System.EventArgs e)
		{
			DisplayMultiBox(this.txtRemoveText,this.btnMultiRemoveText);
		}

		private void btnMultiToReplace_Click(object sender, System.EventArgs e)
		{
			// The editor for this box reaches from y=300 to 395 on the form, while lstInfo starts
			// at y=340. Sending the list back keeps the overlay visible.
			this.lstInfo.SendToBack();
			DisplayMultiBox(this.txtToReplace,this.btnMultiToReplace);
		}

		private void DisplayMultiBox(TextBox textbox,Button button)
		{
			// Opens or moves the editor when it is hidden or is attached to another box. A second
			// call for the same box while open commits and hides it instead.
			if(!this.txtMultiText.Visible || this.txtMultiText.Tag != textbox)
			{
				// Before moving to a new box, the items typed for the previous owner are saved
				// back to its Tag and summary.
				if(this.txtMultiText.Visible)
				{
					TextBox origBox = (TextBox)this.txtMultiText.Tag;
					// A multiline TextBox separates lines with CRLF, so splitting on '\n' leaves a
					// trailing '\r' on lines. CleanLines strips these before the bits are used.
					string[] lines = this.txtMultiText.Text.Split('\n');
					Button origButton = (Button)origBox.Parent.Controls[origBox.Parent.Controls.GetChildIndex(origBox)+1];
					origBox.Tag = lines;
					// For example, lines {"foo","bar"} give the summary "foo" AND "bar" with
					// quotes. A single empty line joins to "", so the box is cleared.
					string joined = String.Join("\" AND \"",lines);
					if(joined.Length > 0)
						origBox.Text = "\"" + joined + "\"";
					else 
						origBox.Text = "";
				}
				string[] savedLines = (string[])textbox.Tag;
				if(savedLines != null)
					this.txtMultiText.Text = String.Join("\n",savedLines);
				else 
					this.txtMultiText.Text = "";
				this.txtMultiText.Visible = true;
				// The list boxes sit inside group boxes while the editor is a direct child of the
				// form, so the group box offset is added.
				this.txtMultiText.Top = textbox.Top + textbox.Parent.Top;
				this.txtMultiText.Left = textbox.Left + textbox.Parent.Left;
				this.txtMultiText.Width = textbox.Width; 
				this.txtMultiText.Tag = textbox;
			}
			else 
			{
				// Commit path, reached again by a second click, Enter or txtMultiText_Leave. Tag
				// gets the raw lines and Text the quoted summary.
				string[] lines = this.txtMultiText.Text.Split('\n');
				textbox.Tag = lines;
				if(lines.Length > 0)
				{ 
					string joined = String.Join("\" AND \"",lines);
					if(joined.Length > 0)
					{
						textbox.Text = "\"" + joined + "\"";
					}
					else 
					{
						textbox.Text = "";
					}
				}
				else 
				{
					textbox.Text = "";
				}
				this.txtMultiText.Visible = false;
			}
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// open dialog box for "browse file".
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			openFileDialog1.Filter = "All files (*.*)|*.*" ;
			openFileDialog1.FilterIndex = 1 ;
			openFileDialog1.Multiselect = true;
			
			// Lets the user accept a typed name that does not exist. ProcessAllFiles later rejects
			// paths that are neither a file nor a folder.
			openFileDialog1.CheckFileExists = false;
			openFileDialog1.CheckPathExists = false;
			openFileDialog1.DereferenceLinks = true;
			openFileDialog1.RestoreDirectory = false;
			openFileDialog1.ShowReadOnly = true;
			openFileDialog1.Title = "Browse For File";
			if(this.txtPath.Text.Length > 0)
				try {openFileDialog1.FileName = this.txtPath.Text;}catch{}
			openFileDialog1.ShowHelp = false;
			if(openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// Several selections are joined with ';', the separator ProcessAllFiles splits on.
				this.txtPath.Text = String.Join(";",openFileDialog1.FileNames);
			}

		}

		private void button2_Click_1(object sender, System.EventArgs e)
		{
			FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
			
			folderBrowserDialog1.ShowNewFolderButton = true;
			if(this.txtPath.Text.Length > 0)
				try {folderBrowserDialog1.SelectedPath = this.txtPath.Text;} catch {}
			
				if(folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				this.txtPath.Text = folderBrowserDialog1.SelectedPath ;
			}
		}

		private void btnAddToBeginning_Click(object sender, System.EventArgs e)
		{
			if(this.txtAddTextToBeginning.Text.Trim() == String.Empty)
			{
				MessageBox.Show("Please enter the text to add to the begining of the files.","Batch Editor",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				this.txtAddTextToBeginning.Focus();
			}
			else
			{
				if(!FixSearchPattern())
					return;
				// Clearing first makes Items.Count below reflect this run only.
				this.lstInfo.Items.Clear();

				ProcessAllFiles(new FileProcessDelegate(AddToBeginning));
				// ProcessAllFiles adds a summary row whenever it finishes, so the count is zero
				// only when it returned early.
				if(lstInfo.Items.Count == 0)
					MessageBox.Show("No files fit your criteria.\nNo changes have been made","Batch Editor",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Every file passed in is rewritten and listed without a change check. For example, text
		/// "X" and file "a\r\nb" become "X\r\na\r\nb".
		/// </summary>
		private void AddToBeginning(string filePath)
		{ 
			string strNewText = this.txtAddTextToBeginning.Text.Trim();
			string file = General.GeneralFunctions.GetStringFromFile(filePath,encoding);
			General.GeneralFunctions.WriteStringToFile(filePath,strNewText + System.Environment.NewLine + file,encoding);
			AddLineTolstInfo(filePath);
		}

		private void btnAddToEnd_Click(object sender, System.EventArgs e)
		{
			if(this.txtAddTextToEnd.Text.Trim() == String.Empty)
			{
				MessageBox.Show("Please enter the text to add to the end of the files.","Batch Editor",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				this.txtAddTextToEnd.Focus();
			}
			else
			{
				if(!FixSearchPattern())
					return;

				this.lstInfo.Items.Clear();

				ProcessAllFiles(new FileProcessDelegate(AddToEnd));
				if(lstInfo.Items.Count == 0)
					MessageBox.Show("No files fit your criteria.\nNo changes have been made");
			}
		}

		/// <summary>
		/// Like AddToBeginning but appends. For example, file "a" and text "X" become "a\r\nX".
		/// </summary>
		private void AddToEnd(string filePath)
		{ 
			string strNewText = this.txtAddTextToEnd.Text.Trim();
			string file = General.GeneralFunctions.GetStringFromFile(filePath,encoding);
			General.GeneralFunctions.WriteStringToFile(filePath,file + System.Environment.NewLine + strNewText,encoding);
			AddLineTolstInfo(filePath);
		}

		private void btnRemoveLines_Click(object sender, System.EventArgs e)
		{
			if(this.txtRemoveLines.Text.Trim() == String.Empty)
			{
				MessageBox.Show("Please enter the string to search for in the lines you wish to remove.","Batch Editor",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				this.txtRemoveLines.Focus();
			}
			else
			{
				if(!FixSearchPattern())
					return;
				this.lstInfo.Items.Clear();

				ProcessAllFiles(new FileProcessDelegate(RemoveLines));
				if(lstInfo.Items.Count == 0)
					MessageBox.Show("No files fit your criteria.\nNo changes have been made");
			}
		}

		/// <summary>
		/// Uses the bit list in Tag, not the summary Text. The file is written and listed only when
		/// RemoveAllLinesContaining returned different text.
		/// </summary>
		private void RemoveLines(string filePath)
		{ 
			string[] textBits = CleanLines((string[])txtRemoveLines.Tag);
			string file = General.GeneralFunctions.GetStringFromFile(filePath,encoding);
			string fileRemoved = General.GeneralFunctions.RemoveAllLinesContaining(cbRemoveLines.Checked,file,textBits);
			if(file != fileRemoved)
			{
				General.GeneralFunctions.WriteStringToFile(filePath,fileRemoved,encoding);
				AddLineTolstInfo(filePath);
			}
		}

		private void btnRemoveText_Click(object sender, System.EventArgs e)
		{
			if(this.txtRemoveText.Text.Trim() == String.Empty)
			{
				MessageBox.Show("Please enter the strings to remove.","Batch Editor",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				this.txtRemoveText.Focus();
			}
			else
			{
				if(!FixSearchPattern())
					return;

				this.lstInfo.Items.Clear();

				ProcessAllFiles(new FileProcessDelegate(RemoveText));
				if(lstInfo.Items.Count == 0)
					MessageBox.Show("No files fit your criteria.\nNo changes have been made");
			}
		}

		/// <summary>
		/// Bits are removed one after another, each from the result of the previous one. Unchanged
		/// files are not rewritten or listed.
		/// </summary>
		private void RemoveText(string filePath)
		{
			string[] textBits = CleanLines((string[])txtRemoveText.Tag);

			string file = General.GeneralFunctions.GetStringFromFile(filePath,encoding);
			string newFile = file;
			foreach(string strToReplace in textBits)
			{
				newFile = General.GeneralFunctions.Replace(newFile,strToReplace,"",cbRemoveText.Checked);
			} 
			if(file != newFile)
			{
				General.GeneralFunctions.WriteStringToFile(filePath,newFile,encoding);
				AddLineTolstInfo(filePath);
			}
		}

		private void btnReplaceText_Click(object sender, System.EventArgs e)
		{
			if(this.txtToReplace.Text.Trim() == String.Empty)
			{
				MessageBox.Show("Please enter the strings to replace.","Batch Editor",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				this.txtToReplace.Focus();
			}
			else
			{
				if(!FixSearchPattern())
					return;
				this.lstInfo.Items.Clear();

				ProcessAllFiles(new FileProcessDelegate(ReplaceText));
				if(lstInfo.Items.Count == 0)
					MessageBox.Show("No files fit your criteria.\nNo changes have been made");
			}
		}

		/// <summary>
		/// Applied in list order, so a later bit can match text produced by an earlier replacement.
		/// The replacement text is used untrimmed.
		/// </summary>
		private void ReplaceText(string filePath)
		{
			string[] textBits = CleanLines((string[])txtToReplace.Tag);

			string file = General.GeneralFunctions.GetStringFromFile(filePath,encoding);
			string newFile = file;
			foreach(string strToReplace in textBits)
			{
				newFile = General.GeneralFunctions.Replace(newFile,strToReplace,this.txtToReplaceWith.Text,cbToReplace.Checked);
			} 
			if(file != newFile)
			{
				General.GeneralFunctions.WriteStringToFile(filePath,newFile,encoding);
				AddLineTolstInfo(filePath);
			}
		}

		/// <summary>
		/// Per-file action that ProcessAllFiles calls with a full file path.
		/// </summary>
		public delegate void FileProcessDelegate(String file);

		private void ProcessAllFiles(FileProcessDelegate spDelegate)
		{
			if(this.txtPath.Text.Trim().Length == 0)
			{
				MessageBox.Show("Please choose a File or Folder to edit!","Batch Editor",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				this.txtPath.Focus();
				return;
			}

			string[] paths;
			// The stored path list is used only when Text carries the marker and Tag really holds
			// a string[].
			if(this.txtPath.Text.IndexOf("~~ Special Search ~~") != -1 && this.txtPath.Tag is string[])
				paths = (string[])this.txtPath.Tag;
			else 
			{
				paths = this.txtPath.Text.Split(';');
				// A blank extension only matters for folders, since single files are edited
				// directly.
				if(txtExtension.Text.Trim().Length == 0)
					foreach(string path in paths)
						if(!System.IO.File.Exists(path))
							if(System.IO.Directory.Exists(path))
							{
								MessageBox.Show("Please enter the file extension for the files to edit in the folder " + path,"Batch Editor",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
								this.txtExtension.Focus();
								return;
							}
			}

			foreach(string path in paths)
			{ 
				// The first invalid path stops the run, but files from earlier paths stay
				// rewritten.
				if(!System.IO.File.Exists(path) && !System.IO.Directory.Exists(path))
				{
					MessageBox.Show("\"" + path + "\" is not a valid file or directory","Batch Editor",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					return;
				}

				if(System.IO.File.Exists(path))
				{
					ProcessFile(path,spDelegate);
				}
				else if(System.IO.Directory.Exists(path))
				{
					ProcessFolder(path,spDelegate);
				}
			}
			// The count is taken before the summary row is added, so it equals the files logged in
			// this run. Red marks the row so lstInfo_DoubleClick skips it.
			ListViewItem affected = new ListViewItem(this.lstInfo.Items.Count.ToString() + " Files Affected");
			affected.ForeColor = Color.Red;
			this.lstInfo.Items.Add(affected);
			lstInfo.EnsureVisible(affected.Index);
		}

		/// <summary>
		/// Runs the action on one file. A file that fails is reported and the run goes on with the
		/// rest.
		/// </summary>
		private void ProcessFile(String file,FileProcessDelegate spDelegate)
		{
			try
			{
				spDelegate(file);
			}
			catch(Exception ex)
			{MessageBox.Show("Error! File=" + System.IO.Path.GetFileName(file) + " Message=" + ex.Message);}
		}

		/// <summary>
		/// Processes the folder's matching files first, then each subfolder recursively.
		/// </summary>
		internal void ProcessFolder(String path,FileProcessDelegate spDelegate)
		{
			string fileLocation = null;
			try
			{
				// txtExtension is used as the wildcard, e.g. "*.txt" after FixSearchPattern.
				foreach(String file in System.IO.Directory.GetFiles(path,this.txtExtension.Text))
				{
					fileLocation = file;

					// With Pattern unchecked, only exact extensions pass. For example, "TXT"
					// becomes ".txt", which matches "a.Txt" after lower-casing.
					if(cbPattern.Checked || System.IO.Path.GetExtension(file).ToLower() == ("." + txtExtension.Text.Trim().ToLower().Replace(".",""))) //its ok to check the extension..because we have a valid extension!!
					{
						ProcessFile(file,spDelegate);
					}
				}
				foreach(String folder in System.IO.Directory.GetDirectories(path))
				{
					ProcessFolder(folder,spDelegate);
				}
			} 
			catch(Exception ex)
			{MessageBox.Show("Error! File=" + System.IO.Path.GetFileName(fileLocation) + " Message=" + ex.Message);}
		}

		/// <summary>
		/// Returns false after showing a message when the path or extension is blank, or when the
		/// user cancels. Otherwise it turns a bare extension into a wildcard and checks cbPattern,
		/// so later checks in ProcessFolder are skipped.
		/// </summary>
		private bool FixSearchPattern()
		{
			if(this.txtPath.Text.Trim().Length == 0)
			{
				MessageBox.Show("Please choose a File or Folder to edit!","Batch Editor",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				this.txtPath.Focus();
				return false;
			}
			if(txtExtension.Text.Trim().Length == 0)
			{
				MessageBox.Show("Please fill in the file extension!","Batch Editor",MessageBoxButtons.OK);
				this.txtExtension.Focus();
				return false;
			}
			if(!cbPattern.Checked)
			{
				String extension = txtExtension.Text.Trim().ToLower();
				int dotIndex = extension.IndexOf(".");
				if(dotIndex != -1)
				{
					extension = extension.Substring(dotIndex+1);
					if(MessageBox.Show("The file extension chosen is invalid.\nDo you wish to proceed on all files with the extension \"" + extension + "\"?" ,"Batch Editor", MessageBoxButtons.OKCancel,MessageBoxIcon.Question) == DialogResult.Cancel)
					{
						txtExtension.Focus();
						return false;
					}
				}
				// Worked cases: "txt" becomes "*.txt". ".txt" becomes "*.txt" after the user
				// confirms. "a.b.c" keeps the text after the first dot and becomes "*.b.c".
				extension = "*." + extension;
				txtExtension.Text = extension;
				cbPattern.Checked = true;
			}
			return true;
		}

		/// <summary>
		/// Removes every CR and LF anywhere in each bit. The array keeps its length, so empty
		/// entries stay as "".
		/// </summary>
		private string[] CleanLines(string[] stringArray)
		{
			string[] cleaned = new string[stringArray.Length];
			for(int i=0;i<stringArray.Length;i++)
				cleaned[i] = stringArray[i].Replace("\n","").Replace("\r","");
			return cleaned;
		}

		private void txtMultiText_Leave(object sender, System.EventArgs e)
		{
			// Leaving the editor commits it to its owner, because the owner matches Tag and the
			// editor is visible.
			TextBox origBox = (TextBox)this.txtMultiText.Tag;
			Button origButton = (Button)origBox.Parent.Controls[origBox.Parent.Controls.GetChildIndex(origBox)+1];
			DisplayMultiBox(origBox,origButton);
		}

		private void AddLineTolstInfo(String msg)
		{
			ListViewItem item = new ListViewItem(msg);
			item.ImageIndex = 0;
			lstInfo.Items.Add(item);
			// Repaints during a long run so each edited file shows as it is processed.
			lstInfo.Update();
			lstInfo.EnsureVisible(item.Index);
		}

		/// <summary>
		/// Rewrites the exe's .config file in place. Each SelectSingleNode expects its appSettings
		/// key to already exist. Tag arrays are joined with char 0xFFFF for InitializeComponent to
		/// split again.
		/// </summary>
		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			XmlDocument doc = new XmlDocument();
			String configFile = System.Windows.Forms.Application.ExecutablePath + ".config";
			doc.Load(configFile);
			doc.SelectSingleNode("//add[@key='txtPath.Text']").Attributes["value"].Value = this.txtPath.Text;
			doc.SelectSingleNode("//add[@key='txtPath.Tag']").Attributes["value"].Value = String.Join(((char)0xffff).ToString(),(string[])this.txtPath.Tag);
			doc.SelectSingleNode("//add[@key='txtExtension.Text']").Attributes["value"].Value = this.txtExtension.Text;
			doc.SelectSingleNode("//add[@key='cbPattern.Checked']").Attributes["value"].Value = this.cbPattern.Checked.ToString();
			doc.SelectSingleNode("//add[@key='txtAddTextToBegining.Text']").Attributes["value"].Value = this.txtAddTextToBeginning.Text;
			doc.SelectSingleNode("//add[@key='txtAddTextToEnd.Text']").Attributes["value"].Value = this.txtAddTextToEnd.Text;
			doc.SelectSingleNode("//add[@key='txtToReplaceWith.Text']").Attributes["value"].Value = this.txtToReplaceWith.Text;
			doc.SelectSingleNode("//add[@key='txtRemoveLines.Text']").Attributes["value"].Value = this.txtRemoveLines.Text;
			doc.SelectSingleNode("//add[@key='txtRemoveText.Text']").Attributes["value"].Value = this.txtRemoveText.Text;
			doc.SelectSingleNode("//add[@key='txtToReplace.Text']").Attributes["value"].Value = this.txtToReplace.Text;
			doc.SelectSingleNode("//add[@key='txtRemoveLines.Tag']").Attributes["value"].Value = String.Join(((char)0xffff).ToString(),(string[])this.txtRemoveLines.Tag);
			doc.SelectSingleNode("//add[@key='txtRemoveText.Tag']").Attributes["value"].Value = String.Join(((char)0xffff).ToString(),(string[])this.txtRemoveText.Tag);
			doc.SelectSingleNode("//add[@key='txtToReplace.Tag']").Attributes["value"].Value = String.Join(((char)0xffff).ToString(),(string[])this.txtToReplace.Tag);
			doc.SelectSingleNode("//add[@key='cbRemoveLines.Checked']").Attributes["value"].Value = this.cbRemoveLines.Checked.ToString();
			doc.SelectSingleNode("//add[@key='cbRemoveText.Checked']").Attributes["value"].Value = this.cbRemoveText.Checked.ToString();
			doc.SelectSingleNode("//add[@key='cbToReplace.Checked']").Attributes["value"].Value = this.cbToReplace.Checked.ToString();
			doc.Save(configFile);
		}

		/// <summary>
		/// Opens the selected edited file. Errors, including a missing selection, are reported with
		/// a message.
		/// </summary>
		private void lstInfo_DoubleClick(object sender, System.EventArgs e)
		{
			string file=null;
			try
			{
				ListViewItem item = this.lstInfo.SelectedItems[0];
				// The red summary row is not a file path.
				if(item.ForeColor == Color.Red)
					return;
				file = item.Text; 
				General.GeneralFunctions.OpenFileInNotePad(file);
			}
			catch(Exception ex)
			{
				MessageBox.Show("Error Opening file " + file + " Message=" + ex.Message,"Batch Editor",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
			}
		}

		private void lstInfo_Resize(object sender, System.EventArgs e)
		{
			ResizeGrid();
		}

		/// <summary>
		/// Widens the single column to the larger of the list's client width and the widest item
		/// text, so long paths get a horizontal scroll bar.
		/// </summary>
		private void ResizeGrid()
		{
			float maxSize = lstInfo.ClientSize.Width;
			foreach(ListViewItem item in lstInfo.Items)
			{
				try
				{
					using(Graphics graphics = this.CreateGraphics())
					{
						float currSize = graphics.MeasureString(item.Text,lstInfo.Font).Width;
						if(currSize > maxSize)
							maxSize = currSize;
					}
				}catch{}
			}
			this.columnHeader1.Width = Convert.ToInt32(maxSize);
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			About frmAbout = new About();
			frmAbout.Show();
		}

		/// <summary>
		/// Each Encoding menu handler sets the code page used by later edits and moves the check
		/// mark to its own item.
		/// </summary>
		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			ClearChecks((MenuItem)sender);
			this.encoding = Encoding.GetEncoding(1255);
		}

		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			ClearChecks((MenuItem)sender);
			this.encoding = Encoding.GetEncoding(1252);
		}

		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			ClearChecks((MenuItem)sender);
			this.encoding = Encoding.Unicode;
		}

		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			ClearChecks((MenuItem)sender);
			this.encoding = Encoding.UTF8;
		}

		private void menuItem7_Click(object sender, System.EventArgs e)
		{
			ClearChecks((MenuItem)sender);
			this.encoding = Encoding.UTF7;
		}

		private void menuItem8_Click(object sender, System.EventArgs e)
		{
			ClearChecks((MenuItem)sender);
			this.encoding = Encoding.ASCII;
		}

		private void menuItem9_Click(object sender, System.EventArgs e)
		{
			ClearChecks((MenuItem)sender);
			this.encoding = Encoding.BigEndianUnicode;
		}

		/// <summary>
		/// Makes the seven encoding items act as a radio group by unchecking all, then checking the
		/// one clicked.
		/// </summary>
		private void ClearChecks(MenuItem mnuChecked)
		{
			this.menuItem3.Checked = false;
			this.menuItem4.Checked = false;
			this.menuItem5.Checked = false;
			this.menuItem6.Checked = false;
			this.menuItem7.Checked = false;
			this.menuItem8.Checked = false;
			this.menuItem9.Checked = false;
			mnuChecked.Checked = true;
		}

	}
}
