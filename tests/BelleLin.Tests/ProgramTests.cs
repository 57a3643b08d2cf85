/*
 * Runs the solution's programs the way a user would. Console projects are started under mono from
 * their Debug build with a prepared data file. The editor form is created in process and driven
 * through its menus and its public open and save methods. FindRoot locates the folder holding
 * BelleLin.sln, and every executable path is built from it. Each test instance has its own
 * temporary directory, which Run or the test creates before writing files.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IxdeTia;
using Xunit;

namespace BelleLin.Tests
{
    public class ProgramTests
    {
        static readonly string root = FindRoot();
        readonly string dir = Path.Combine(Path.GetTempPath(), "bellelin-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Climbs one parent folder at a time from the test output folder until BelleLin.sln is
        /// found.
        /// </summary>
        static string FindRoot()
        {
            string path = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(path, "BelleLin.sln"))) path = Path.GetDirectoryName(path);
            return path;
        }

        /// <summary>Runs a console program of the solution from dir/a/b, so that its "../../" file is in dir.</summary>
        string Run(string project, string dataFile, string data)
        {
            Directory.CreateDirectory(Path.Combine(dir, "a", "b"));
            File.WriteAllText(Path.Combine(dir, dataFile), data);
            // A Debug build must already exist. The executable name is the last part of the
            // project path, for example if_code for src/if_code.
            string exe = Path.Combine(root, project, "bin", "Debug", Path.GetFileName(project) + ".exe");
            var start = new ProcessStartInfo("mono", "\"" + exe + "\"")
            {
                WorkingDirectory = Path.Combine(dir, "a", "b"),
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            using (Process process = Process.Start(start))
            {
                // Standard input is closed at once, so any prompt waiting for a key reads end of
                // input. Output is read in full before WaitForExit so that a full pipe cannot
                // stall the child.
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void IfCodeCountsWordsLinesAndCharacters()
        {
            string output = Run("src/if_code", "data.txt", "ab 12\r\ncd's, e\n");

            // CharacterNo 15 is the full length of the data, counting the \r and both \n, and the
            // two newlines give LineNo 2.
            Assert.EndsWith("Word No:5 LineNo:2 CharacterNo:15", output);
        }

        [Fact]
        public void ExampleWorkClassifiesTokens()
        {
            string output = Run("src/example_work", "test.txt", "Hello 12 7 3.14 1.5E2 a@b.cd\n");

            Assert.Contains("[SCIENTIFIC]1.5E2", output);
            // There are six words. 12 and 7 are the two Int values, one Even and one Odd, and
            // Character 29 is the whole line including its newline.
            Assert.EndsWith("String: 6\nLine: 1\nCharacter: 29\nEven: 1\nOdd: 1\nInt: 2\nReal: 1\nScientific: 1\nIdentifier: 1\nEmail: 1", output);
        }

        [Fact]
        public void EditorSavesAndOpensADocumentInBothEncodings()
        {
            Directory.CreateDirectory(dir);
            string text = "%{\r\n%}\r\n%%\r\n[a-zé]+ { return \"ID\"; }\r\n%%\r\n";
            // The é only comes back unchanged if OpenDocument reads with the same encoding
            // SaveDocument wrote.
            foreach (bool unicode in new[] { true, false })
            {
                using (var form = new Form1())
                {
                    TextBox memo = form.Controls.OfType<TextBox>().Single();
                    // Menu 1 item 0 compiles lex, and opening a document must enable it.
                    var lexCompile = MenuItem(form, 1, 0);
                    string path = Path.Combine(dir, "words" + unicode + ".lex");
                    form.UnicodeOption = unicode;
                    memo.Text = text;
                    form.SaveDocument(path);
                    memo.Text = "";

                    form.OpenDocument(path);

                    Assert.Equal(text, memo.Text);
                    Assert.True(lexCompile.Enabled);
                }
            }

            // New, then Save, writes none.txt in the working directory, not the file opened before.
            string opened = Path.Combine(dir, "wordsFalse.lex"), cwd = Environment.CurrentDirectory;
            // This makes none.txt land in dir. The working directory is shared by the whole
            // process, so the finally block restores it.
            Environment.CurrentDirectory = dir;
            try
            {
                using (var form = new Form1())
                {
                    TextBox memo = form.Controls.OfType<TextBox>().Single();
                    form.OpenDocument(opened);
                    memo.Text = "";
                    // Menu 0 item 0 drops the opened file's name, so Save as item 2 writes
                    // none.txt instead of overwriting the opened file.
                    MenuItem(form, 0, 0).PerformClick();
                    memo.Text = "new";
                    MenuItem(form, 0, 2).PerformClick();
                }
            }
            finally { Environment.CurrentDirectory = cwd; }
            Assert.Equal(text, File.ReadAllText(opened));
            Assert.Equal("new", File.ReadAllText(Path.Combine(dir, "none.txt")));
        }

        /// <summary>
        /// Finds a command by position: menu index in the main strip, then item index in its
        /// drop-down. Reordering the editor's menus changes what these tests click.
        /// </summary>
        static ToolStripItem MenuItem(Form1 form, int menu, int item)
        {
            return ((ToolStripMenuItem)form.MainMenuStrip.Items[menu]).DropDownItems[item];
        }

        [Fact]
        public void EditorCompilesTheOpenLexAndYaccFiles()
        {
            Directory.CreateDirectory(dir);
            string lex = Path.Combine(dir, "calc.lex"), yacc = Path.Combine(dir, "calc.yacc");
            File.WriteAllText(lex, "%{\n%}\n%%\n[0-9]+ { return \"NUM\"; }\n%%\n");
            File.WriteAllText(yacc, "%token NUM\n%%\ns : NUM\n  ;\n%%\n%{\n%}\n");
            using (var form = new Form1())
            {
                // Closes the message box that reports the result.
                var timer = new Timer { Interval = 200 };
                // Closes every open form except the editor, so the result message box does not
                // block PerformClick.
                timer.Tick += (sender, e) => { foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList()) open.Close(); };
                timer.Start();
                form.OpenDocument(lex);
                // Menu 1 items 0 and 1 compile the currently opened lex and yacc files, so each
                // open must come before its click. The output goes next to the source with ".cs"
                // appended and uses fixed class names.
                MenuItem(form, 1, 0).PerformClick();
                form.OpenDocument(yacc);
                MenuItem(form, 1, 1).PerformClick();
                timer.Stop();
            }

            Assert.Contains("public class myLexicalAnalyzer : BelleLin.GALRENORLexicalAnalyzer", File.ReadAllText(lex + ".cs"));
            Assert.Contains("public  class mySyntaxAnlyzer : BelleLin.LRParser", File.ReadAllText(yacc + ".cs"));
        }

        [Fact]
        public void EditorHelpOpensTheHelpText()
        {
            using (var form = new Form1())
            {
                // Menu 3 item 0 loads the help text into the editor's text box.
                MenuItem(form, 3, 0).PerformClick();

                Assert.StartsWith("BelleLin 5.0 - help", form.Controls.OfType<TextBox>().Single().Text);
            }
        }
    }
}
