/*
 * Main window of an editor for lex and yacc source files, whose text lives in the single multiline
 * text box. Open and save go through OpenDocument and SaveDocument, which first call setTitle to
 * record the path in absFileName and fileName, then read or write with UTF-16 or the system
 * default encoding according to UnicodeOption, and finally enable the LEX or the YACC compile item
 * by the file's extension. The compile items save the current text to absFileName, read the
 * namespace and class names from config.xml via LoadConfig, and hand the path to
 * CLexScanner.GenerateLA or MyParserGenerator.Generate. Handlers catch errors from opening, saving
 * and generating and show them in message boxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using BelleLin;

namespace IxdeTia
{
    public class Form1 : Form
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // Disposes designer-owned components only when called from Dispose(), not from a
            // finalizer, then lets the base Form release its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.Menu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_NewFile = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_OpenFile = new System.Windows.Forms.ToolStripMenuItem();
            this.File_SaveMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_SaveFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.File_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Project = new System.Windows.Forms.ToolStripMenuItem();
            this.Project_LexMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.Project_YaccMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_Option = new System.Windows.Forms.ToolStripMenuItem();
            this.Option_UnicodeMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.Help_menu = new System.Windows.Forms.ToolStripMenuItem();
            this.helpHToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Help_AboutMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.txtMemo = new System.Windows.Forms.TextBox();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_File,
            this.Menu_Project,
            this.Menu_Option,
            this.Help_menu});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(906, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // Menu_File
            // 
            this.Menu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_NewFile,
            this.Menu_OpenFile,
            this.File_SaveMenu,
            this.Menu_SaveFile,
            this.toolStripMenuItem1,
            this.File_Exit});
            this.Menu_File.Name = "Menu_File";
            this.Menu_File.Size = new System.Drawing.Size(51, 20);
            this.Menu_File.Text = "File(&F)";
            // 
            // Menu_NewFile
            // 
            this.Menu_NewFile.Name = "Menu_NewFile";
            this.Menu_NewFile.Size = new System.Drawing.Size(132, 22);
            this.Menu_NewFile.Text = "New(&N)";
            this.Menu_NewFile.Click += new System.EventHandler(this.Menu_NewFile_Click);
            // 
            // Menu_OpenFile
            // 
            this.Menu_OpenFile.Name = "Menu_OpenFile";
            this.Menu_OpenFile.Size = new System.Drawing.Size(132, 22);
            this.Menu_OpenFile.Text = "Open(&O)";
            this.Menu_OpenFile.Click += new System.EventHandler(this.Menu_OpenFile_Click);
            // 
            // File_SaveMenu
            // 
            this.File_SaveMenu.Name = "File_SaveMenu";
            this.File_SaveMenu.Size = new System.Drawing.Size(132, 22);
            this.File_SaveMenu.Text = "Save(&S)";
            this.File_SaveMenu.Click += new System.EventHandler(this.File_SaveMenu_Click);
            // 
            // Menu_SaveFile
            // 
            this.Menu_SaveFile.Name = "Menu_SaveFile";
            this.Menu_SaveFile.Size = new System.Drawing.Size(132, 22);
            this.Menu_SaveFile.Text = "Save As(&A)";
            this.Menu_SaveFile.Click += new System.EventHandler(this.Menu_SaveFile_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(129, 6);
            // 
            // File_Exit
            // 
            this.File_Exit.Name = "File_Exit";
            this.File_Exit.Size = new System.Drawing.Size(132, 22);
            this.File_Exit.Text = "Exit(&E)";
            this.File_Exit.Click += new System.EventHandler(this.File_Exit_Click);
            // 
            // Menu_Project
            // 
            this.Menu_Project.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Project_LexMenu,
            this.Project_YaccMenu,
            this.toolStripMenuItem2});
            this.Menu_Project.Name = "Menu_Project";
            this.Menu_Project.Size = new System.Drawing.Size(71, 20);
            this.Menu_Project.Text = "Project(&P)";
            this.Menu_Project.Click += new System.EventHandler(this.Menu_Project_Click);
            // 
            // Project_LexMenu
            // 
            this.Project_LexMenu.Enabled = false;
            this.Project_LexMenu.Name = "Project_LexMenu";
            this.Project_LexMenu.Size = new System.Drawing.Size(169, 22);
            this.Project_LexMenu.Text = "LEX Compile(&L)";
            this.Project_LexMenu.Click += new System.EventHandler(this.Project_LexMenu_Click);
            // 
            // Project_YaccMenu
            // 
            this.Project_YaccMenu.Enabled = false;
            this.Project_YaccMenu.Name = "Project_YaccMenu";
            this.Project_YaccMenu.Size = new System.Drawing.Size(169, 22);
            this.Project_YaccMenu.Text = "YACC Compile(&Y)";
            this.Project_YaccMenu.Click += new System.EventHandler(this.Project_YaccMenu_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(166, 6);
            // 
            // Menu_Option
            // 
            this.Menu_Option.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Option_UnicodeMenu});
            this.Menu_Option.Name = "Menu_Option";
            this.Menu_Option.Size = new System.Drawing.Size(73, 20);
            this.Menu_Option.Text = "Option(&O)";
            // 
            // Option_UnicodeMenu
            // 
            this.Option_UnicodeMenu.Checked = true;
            this.Option_UnicodeMenu.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Option_UnicodeMenu.Name = "Option_UnicodeMenu";
            this.Option_UnicodeMenu.Size = new System.Drawing.Size(188, 22);
            this.Option_UnicodeMenu.Text = "Unicode Encoding(&U)";
            this.Option_UnicodeMenu.Click += new System.EventHandler(this.Option_UnicodeMenu_Click);
            // 
            // Help_menu
            // 
            this.Help_menu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpHToolStripMenuItem,
            this.Help_AboutMenu});
            this.Help_menu.Name = "Help_menu";
            this.Help_menu.Size = new System.Drawing.Size(61, 20);
            this.Help_menu.Text = "Help(H)";
            this.Help_menu.Click += new System.EventHandler(this.Help_menu_Click);
            // 
            // helpHToolStripMenuItem
            // 
            this.helpHToolStripMenuItem.Name = "helpHToolStripMenuItem";
            this.helpHToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.helpHToolStripMenuItem.Text = "Help(&H)";
            this.helpHToolStripMenuItem.Click += new System.EventHandler(this.helpHToolStripMenuItem_Click);
            // 
            // Help_AboutMenu
            // 
            this.Help_AboutMenu.Name = "Help_AboutMenu";
            this.Help_AboutMenu.Size = new System.Drawing.Size(267, 22);
            this.Help_AboutMenu.Text = "BelleLin Information(&A)";
            this.Help_AboutMenu.Click += new System.EventHandler(this.Help_AboutMenu_Click);
            // 
            // txtMemo
            // 
            this.txtMemo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMemo.Location = new System.Drawing.Point(0, 24);
            this.txtMemo.Multiline = true;
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtMemo.Size = new System.Drawing.Size(906, 525);
            this.txtMemo.TabIndex = 2;
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "\"\"";
            this.openFileDialog.Filter = "Source Files(*.lex;*.yacc;)|*.lex;*.yacc|all(*.*)|*.*";
            this.openFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog_FileOk);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.FileName = "\"\"";
            this.saveFileDialog.Filter = "LEX File(*.lex) | *.lex| YACC File(*.yacc) | *.yacc| all(*.*) | *.*";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(906, 549);
            this.Controls.Add(this.txtMemo);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "BelleLin 5.0";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private MenuStrip menuStrip1;
        private ToolStripMenuItem Menu_File;
        private ToolStripMenuItem Menu_NewFile;
        private ToolStripMenuItem Menu_OpenFile;
        private ToolStripMenuItem Menu_SaveFile;// 다른이름으로 저장
        private TextBox txtMemo;
        private OpenFileDialog openFileDialog;
        private SaveFileDialog saveFileDialog;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem File_Exit;
        private ToolStripMenuItem Menu_Project;
        private ToolStripMenuItem Menu_Option;
        private ToolStripMenuItem Help_menu;
        private ToolStripMenuItem Help_AboutMenu;
        private ToolStripMenuItem Option_UnicodeMenu;
        private ToolStripMenuItem Project_LexMenu;
        private ToolStripMenuItem Project_YaccMenu;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem helpHToolStripMenuItem;
        private ToolStripMenuItem File_SaveMenu;

        private string absFileName = "";    // 원래 파일이름
        private string fileExtension = "";
        /// <summary>
        /// Default name for a new document; the constructor joins it to the current directory to
        /// form absFileName, so Save on a fresh window writes None.txt there.
        /// </summary>
        private string fileName = "None.txt";    // 원래 이름
        private bool usingUnicode; // unicode encoding을 해서 화일을 저장할 지 그렇지 않은 지를 결정하는 변수
        private string Version = "5.0";
        /// <summary>
        /// Used as the window caption prefix and as the caption of the error and result message
        /// boxes.
        /// </summary>
        private string title = "GALRENORParserGeserator 5.0";

        public Form1()
        {
            InitializeComponent();
            // Set after InitializeComponent because the setter writes Option_UnicodeMenu; it also
            // overrides the designer's checked state, so the editor starts in default-encoding
            // mode.
            UnicodeOption = false;
            // Forms a path such as <current directory>/None.txt, which Save uses before any file
            // is opened or saved.
            absFileName = Path.GetFullPath(".") + "/" + fileName;
            this.Text = title;
        }

        public bool UnicodeOption
        {
            get
            {
                return usingUnicode;
            }
            set
            {
                // Keeps the Unicode menu check mark in step with the flag, so the menu shows which
                // encoding Open and Save will use.
                if (value)
                    Option_UnicodeMenu.Checked = true;
                else
                    Option_UnicodeMenu.Checked = false;
                usingUnicode = value;
            }
        } // end of UnicodeOption


        private void setTitle(string absFn)
        {
            // Stores the path before parsing it, so absFileName changes even when FileInfo rejects
            // the path; the error is shown and swallowed, leaving fileName and the caption from
            // the previous file.
            absFileName = absFn;
            try
            {
                fileName = new FileInfo(absFileName).Name;
                fileExtension = new FileInfo(absFileName).Extension;
                this.Text = title + "(" + fileName + ")";
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "There was an error for file opeartion : " + ex.Message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void button1_Click(object sender, EventArgs e)
        {
            CLexScanner scanner = new CLexScanner();

            scanner.GenerateLA("../../Lex/test.lex", "BelleLin", "CTest");
        }

        private void Menu_NewFile_Click(object sender, EventArgs e)
        {
            try
            {
                // When the editor has text, offers to save it under the current name, narrowing
                // the shared dialog's filter to .lex or .yacc by that name; the filter stays set
                // for later Save As dialogs unless they replace it.
                if (txtMemo.Text != "")
                {
                    saveFileDialog.FileName = fileName;
                    if (fileName.IndexOf(".lex") != -1)
                        saveFileDialog.Filter = "Text File(*.lex)|*.lex";
                    else if (fileName.IndexOf(".yacc") != -1)
                        saveFileDialog.Filter = "Text File(*.yacc)|*.yacc";
                    if (MessageBox.Show(this, "Do you want save this document?", title, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {

                        if (saveFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            SaveDocument(saveFileDialog.FileName);
                        }
                    }

                }
                // Reached whether the user saved, declined or cancelled, so the text is always
                // cleared and the path reset to none.txt in the current directory.
                fileName = "none.txt";
                absFileName = Path.GetFullPath(".") + "/" + fileName;
                txtMemo.Text = "";
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "There was an error during saving :" + ex.Message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }



        private void Menu_OpenFile_Click(object sender, EventArgs e)
        {
            try
            {
                // Only a confirmed dialog opens a file; OpenDocument failures are reported here
                // instead of leaving the handler.
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    OpenDocument(openFileDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "There was an error during Opending file : " + ex.Message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void File_SaveMenu_Click(object sender, EventArgs e)
        {
            // Saves to the current path without a dialog, so a new document goes to the default
            // path set in the constructor or by New.
            if (txtMemo.Text == "")
            {
                // Save refuses to write an empty editor and only shows this notice.
                MessageBox.Show("Source Code Is empty.");
            }
            else
            {
                try
                {
                    SaveDocument(absFileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, "There was an error during saving :" + ex.Message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void Menu_SaveFile_Click(object sender, EventArgs e)
        {
            if (txtMemo.Text == "")
            {
                MessageBox.Show("Source Code Is empty.");
            }
            else
            {
                // Picks the filter by substring of the current name: "calc.yacc" offers only
                // *.yacc, the default "none.txt" offers *.txt, *.lex and *.yacc, and any other
                // name keeps whatever filter was last set. ".lex" is tested first, so a name such
                // as "a.lex.yacc" gets the .lex filter.
                if (fileName.IndexOf(".lex") != -1)
                    saveFileDialog.Filter = "Text File(*.lex)|*.lex";
                else if (fileName.IndexOf(".yacc") != -1)
                    saveFileDialog.Filter = "Text File(*.yacc)|*.yacc";
                else if (fileName.IndexOf(".txt") != -1)
                    saveFileDialog.Filter = "Text File(*.txt;*.lex;*.yacc)|*.txt;*.lex;*.yacc";

                saveFileDialog.FileName = fileName;
                try
                {
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        SaveDocument(saveFileDialog.FileName);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, "There was an error during saving :" + ex.Message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// document 에 들어있는 내용을 file에 저장한다., 제목바 및 기타 사항을 변경한다.
        /// </summary>
        /// <param name="absFilePath">저장할 화일경로</param>
        public void SaveDocument(string absFilePath)
        {
            // setTitle runs before the write, so the caption and absFileName point at the new path
            // even if opening the stream fails.
            setTitle(absFilePath);
            StreamWriter sw;

            // Encoding.Unicode writes UTF-16 little-endian with a byte order mark;
            // Encoding.Default is the system's default encoding.
            if (UnicodeOption)
                sw = new StreamWriter(absFilePath, false, System.Text.Encoding.Unicode);
            else
                sw = new StreamWriter(absFilePath, false, System.Text.Encoding.Default);

            // finally closes the file even when the write throws; the exception still reaches the
            // caller's handler.
            try { sw.Write(txtMemo.Text); }
            finally { sw.Close(); }

            FileInfo file = new FileInfo(absFilePath);
            // Only .lex or .yacc, compared in lower case, switch the compile items, enabling one
            // and disabling the other; any other extension leaves both as they were.
            if (file.Extension.ToLower() == ".lex")
            {
                Project_LexMenu.Enabled = true;
                Project_YaccMenu.Enabled = false;
            }
            else if (file.Extension.ToLower() == ".yacc")
            {
                Project_LexMenu.Enabled = false;
                Project_YaccMenu.Enabled = true;
            }
        }

        private void File_Exit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void Help_AboutMenu_Click(object sender, EventArgs e)
        {
            // The message text uses \r as its line break and includes Version.
            MessageBox.Show(this, "GALRENOR Parser Generator \r"+
                "\rVersion "+ Version+
                 "\rExample Tools Group.\r" +
                 "Sample Institute\r" +
                 "\r Doe, Jane\r"+
                 " jdoe@mail.example\r"+
                 "http://www.tools.example\r"+
                 "2011.11.23");
        }

        private void Option_UnicodeMenu_Click(object sender, EventArgs e)
        {
            // Reads the current check mark and stores its inverse, and the setter then updates the
            // mark; the item is not set to toggle itself on click.
            UnicodeOption = !Option_UnicodeMenu.Checked;
        }

        public void OpenDocument(string Filename)
        {
            // The path is recorded before reading, so a read failure still leaves absFileName and
            // the caption set to the file that failed.
            setTitle(Filename);
            StreamReader sr;
            // The chosen encoding applies to files without a byte order mark; StreamReader detects
            // a byte order mark by default and follows it when one is present.
            if (UnicodeOption)
                sr = new StreamReader(Filename, System.Text.Encoding.Unicode);
            else
                sr = new StreamReader(Filename, System.Text.Encoding.Default);
            txtMemo.Text = sr.ReadToEnd();
            sr.Close();
            FileInfo file = new FileInfo(Filename);
            if (file.Extension.ToLower() == ".lex")
            {
                Project_LexMenu.Enabled = true;
                Project_YaccMenu.Enabled = false;
            }
            else if (file.Extension.ToLower() == ".yacc")
            {
                Project_LexMenu.Enabled = false;
                Project_YaccMenu.Enabled = true;
            }
        }


        /// <summary>
        /// Reads config.xml from two directories up; if that load fails for any reason, falls back
        /// to config.xml in the current directory, first writing a default one there if absent.
        /// Each output is the text of the first element with that tag or a built-in default, so a
        /// config missing a tag still works; the Language element is written but not read here.
        /// </summary>
        private void LoadConfig(out string myNameSpace, out string myScannerClassName, out string myParserClassName)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while loading.
            doc.XmlResolver = null;
            try
            {
                doc.Load("../../config.xml");
            }
            catch (Exception )
            {

                if (!File.Exists("config.xml"))
                {
                    doc.LoadXml(@"<?xml version=""1.0"" encoding=""utf-8"" ?> 
   <config>
  <Language>C#</Language> 
  <NameSpace>BelleLin</NameSpace> 
  <ScannerClassName>myLexicalAnalyzer</ScannerClassName> 
  <ParserClassName>mySyntaxAnlyzer</ParserClassName> 
  </config>");
                    doc.Save("config.xml");
                }
                // This load is outside the try, so a malformed config.xml in the current directory
                // throws out of LoadConfig.
                doc.Load("config.xml");
            }

            if (doc.GetElementsByTagName("NameSpace").Count != 0)
                myNameSpace = doc.GetElementsByTagName("NameSpace")[0].InnerText;
            else
                myNameSpace = "BelleLin";

            if (doc.GetElementsByTagName("ScannerClassName").Count != 0)
                myScannerClassName = doc.GetElementsByTagName("ScannerClassName")[0].InnerText;
            else
                myScannerClassName = "myLexicalAnalyzer";

            if (doc.GetElementsByTagName("ParserClassName").Count != 0)
                myParserClassName = doc.GetElementsByTagName("ParserClassName")[0].InnerText;
            else
                myParserClassName = "mySyntaxAnlyzer";
        }

        private void Project_LexMenu_Click(object sender, EventArgs e)
        {
            // These starting values are overwritten, since LoadConfig assigns all three out
            // parameters.
            string myScannerClassName = "myLexicalAnalyzer";
            string myParserClassName = "mySyntaxAnlyzer";
            string myNameSpace = "BelleLin";
            LoadConfig(out myNameSpace, out myScannerClassName, out myParserClassName);
            try
            {
                // Saves first so the generator reads the text currently in the editor from
                // absFileName.
                SaveDocument(absFileName);
                CLexScanner ls = new CLexScanner();
                ls.GenerateLA(absFileName, myNameSpace, myScannerClassName);
                // The message reports the output as the source name plus .cs, for example calc.lex
                // gives calc.lex.cs.
                System.Windows.Forms.MessageBox.Show(this,
                    "The new Scanner(Lexical Analyzer) has been generated succesfully as follows:\n\n" +
                    " Input:\n    Lex Source File      : " + fileName + "\n" +
                    " Output:\n    A file name of a new  scanner  : " + fileName + ".cs\n" +
                    "    The Class Name of the scanner  : " + myScannerClassName + "\n" +
                    "    The name space of the scanner  : " + myNameSpace
                    , title);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(this, ex.Message, title);
            }
        }

        private void Project_YaccMenu_Click(object sender, EventArgs e)
        {
            string myScannerClassName = "myLexicalAnalyzer";
            // LoadConfig replaces these, and its own default parser class is mySyntaxAnlyzer, not
            // the myParser set here.
            string myParserClassName = "myParser";
            string myNameSpace = "BelleLin";
            LoadConfig(out myNameSpace, out myScannerClassName, out myParserClassName);
            try
            {
                SaveDocument(absFileName);//파일 저장
                MyParserGenerator p = new MyParserGenerator();
                // Passes the parser class before the scanner class, the reverse of the order
                // LoadConfig returns them in.
                p.Generate(absFileName, myNameSpace, myParserClassName, myScannerClassName);
                System.Windows.Forms.MessageBox.Show(this,
                    "The new Parser(Syntax Analyzer) has been generated succesfully as follows:\n\n" +
                    " Input:\n    Yacc Source File      : " + fileName + "\n" +
                    " Output:\n    A file name of new  parser   : " + fileName + ".cs\n" +
                    "    The Class Name of the Parser : " + myParserClassName + "\n" +
                    "    Lexical Analyzer Class Name for the parser : " + myScannerClassName + "\n" +
                    "    The name space of the Parser : " + myNameSpace
                    , title
                    );
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR:\n" + ex.Message, title);
            }
        }

        private void Help_menu_Click(object sender, EventArgs e)
        { }

        private void openFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void Menu_Project_Click(object sender, EventArgs e)
        {
        }



        private void Form1_Load(object sender, EventArgs e)
        {
        }

        private void helpHToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens TextFile.txt from the current directory through OpenDocument, so it becomes
            // the current document: the caption and absFileName point at it and a later Save
            // writes back to it.
            String path = System.Environment.CurrentDirectory + "\\TextFile.txt";

            try
            {
                OpenDocument(path);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "There was an error during Opending file : " + ex.Message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

    }

}
