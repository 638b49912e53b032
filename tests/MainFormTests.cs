/*
 * Exercises the main window's File, Edit and Format menus through the Ui helpers. Each test starts
 * a shown MainForm and, before clicking a menu item that opens a modal dialog, queues the dialog's
 * answer with Ui.Answer. It then checks tab titles, editor text, files on disk or
 * Settings.Default. Temporary files get unique names and a chosen encoding, so what is loaded and
 * saved can be compared byte for byte. Tests that change WordWrap or Font reset Settings.Default
 * afterwards, so the next test starts from the defaults.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using NotepadExpress.Properties;
using Xunit;

namespace NotepadExpress.Tests
{
    /// <summary>
    /// The File, Edit and Format menus of the main window, run as a user runs them.
    /// </summary>
    public class MainFormTests
    {
        /// <summary>
        /// Puts a GUID in "N" form (32 hex digits, no hyphens) in front of the name, so repeated
        /// runs get distinct files; the name keeps its extension.
        /// </summary>
        private static String TempFile(String name, String text, Encoding encoding)
        {
            String path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + name);
            File.WriteAllText(path, text, encoding);
            return path;
        }

        private static TabPageEx Open(MainForm form, String path)
        {
            // The answer is queued before the click because the menu handler shows the dialog
            // modally and only returns once the dialog has been answered.
            Ui.Answer(Ui.FileDialog(path, "Open"));
            Ui.Menu(form, "openToolStripMenuItem");
            return Ui.Tab(form);
        }

        [Fact]
        public void StartShowsOneUntitledTabAndExitKeepsTheSettings()
        {
            MainForm form = Ui.Start();
            // Assert.Single checks that there is exactly one tab and returns it, so the IsType
            // check runs on that tab.
            Assert.IsType<TabPageEx>(Assert.Single(form.GetTabControl().TabPages.Cast<TabPage>()));
            Assert.Equal("Untitled", Ui.Tab(form).Text);

            // The settings are changed directly rather than through the Format menu, so the checks
            // below concern only whether Exit stores them.
            Settings.Default.WordWrap = true;
            Settings.Default.Font = new Font(FontFamily.GenericSerif, 14);
            Ui.Menu(form, "exitToolStripMenuItem");
            Assert.False(form.Visible);

            // Reload drops the in-memory values and reads the stored ones back, so a new TabPageEx
            // sees word wrap and size 14 only if Exit saved them.
            Settings.Default.Reload();
            TabPageEx tp = new TabPageEx();
            Assert.True(tp.GetWordWrap());
            Assert.Equal(14, tp.GetFont().Size);
            // Restoring the defaults keeps these settings out of later tests.
            Settings.Default.Reset();
        }

        [Fact]
        public void NewAddsASelectedTab()
        {
            using (MainForm form = Ui.Start())
            {
                Ui.Menu(form, "newToolStripMenuItem");
                Assert.Equal(2, form.GetTabControl().TabPages.Count);
                // The new tab is appended after the untitled one, at index 1, and is the selected
                // tab.
                Assert.Same(form.GetTabControl().TabPages[1], Ui.Tab(form));
            }
        }

        [Fact]
        public void OpenLoadsUtf8AndUtf16FilesInNewTabs()
        {
            // UTF8Encoding(false) writes no byte-order mark while Encoding.Unicode writes a UTF-16
            // LE one, so loading must handle both.
            String utf8 = TempFile("a.txt", "café\r\nx", new UTF8Encoding(false));
            String utf16 = TempFile("b.txt", "one\r\ntwo", Encoding.Unicode);

            using (MainForm form = Ui.Start())
            {
                Assert.Equal("café\r\nx", Ui.Editor(Open(form, utf8)).Text);
                TabPageEx tp = Open(form, utf16);
                Assert.Equal("one\r\ntwo", Ui.Editor(tp).Text);
                Assert.Equal(Path.GetFileName(utf16), tp.Text);
                // Three tabs means the starting untitled tab plus one per opened file, so Open
                // does not reuse the empty untitled tab.
                Assert.Equal(3, form.GetTabControl().TabPages.Count);
            }
        }

        [Fact]
        public void OpenOfAFileThatCannotBeReadSaysSoAndKeepsTheTabsFile()
        {
            String path = TempFile("c.txt", "kept", new UTF8Encoding(false));

            using (MainForm form = Ui.Start())
            {
                TabPageEx tp = Open(form, path);
                // OpenFile is called directly with a dialog answer queued; the empty return and
                // the unchanged GetFileName show that a failed read leaves the tab on its previous
                // file.
                Ui.Answer(Ui.FileDialog("/proc/self/mem", "Open"));
                Assert.Equal(String.Empty, tp.OpenFile());
                Assert.Equal(path, tp.GetFileName());

                // When the open goes through the menu, a second answer presses OK on the message
                // box that follows the failed read; without it that modal box would block the
                // click below.
                Ui.Answer(Ui.FileDialog("/proc/self/mem", "Open"), dialog => Ui.Press(dialog, "OK"));
                Ui.Menu(form, "openToolStripMenuItem");
                // There are still only two tabs, so a failed open adds none.
                Assert.Equal(2, form.GetTabControl().TabPages.Count);
            }
        }

        [Fact]
        public void SaveWritesTheSameFileInItsEncoding()
        {
            String path = TempFile("d.txt", "one\r\ntwo", Encoding.Unicode);

            using (MainForm form = Ui.Start())
            {
                TabPageEx tp = Open(form, path);
                // Appending text marks the tab as modified, which shows as a trailing asterisk on
                // the tab and in the window title.
                Ui.Editor(tp).AppendText("é");
                Assert.EndsWith("*", tp.Text);
                Assert.EndsWith("* - NotepadExpress", form.Text);
                Ui.Menu(form, "saveToolStripMenuItem");
                // Save writes to the tab's existing file without a dialog and clears the asterisk.
                Assert.Equal(Path.GetFileName(path), tp.Text);
            }
            // The expected bytes are the UTF-16 LE mark (FF FE) followed by the text, so Save must
            // reuse the encoding found when the file was opened.
            Assert.Equal(Encoding.Unicode.GetPreamble().Concat(Encoding.Unicode.GetBytes("one\r\ntwoé")), File.ReadAllBytes(path));
        }

        [Fact]
        public void SaveOfAnUntitledTabGoesToSaveAs()
        {
            // Only a path is built here and no file is written; the .cs extension is what the
            // filter check below relies on.
            String path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".cs");

            using (MainForm form = Ui.Start())
            {
                Ui.Editor(Ui.Tab(form)).Text = "café";
                Ui.Answer(Ui.FileDialog(path, "Save"));
                Ui.Menu(form, "saveToolStripMenuItem");
                Assert.Equal(Path.GetFileName(path), Ui.Tab(form).Text);

                String filter = null;
                Ui.Answer(dialog =>
                {
                    // Finds the file-type list as the drop-down list with more than two entries,
                    // which tells it apart from the dialog's other combo boxes; its text is the
                    // filter currently chosen.
                    filter = dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDownList && c.Items.Count > 2).Text;
                    Ui.Press(dialog, "Cancel");
                });
                Ui.Menu(form, "saveAsToolStripMenuItem");
                Assert.Equal("C# Source File (*.cs)", filter);
            }
            // A new untitled file is saved as UTF-8 without a byte-order mark, so the bytes are
            // exactly those of "café".
            Assert.Equal(new UTF8Encoding(false).GetBytes("café"), File.ReadAllBytes(path));
        }

        [Fact]
        public void SaveAsKeepsUtf16AndAFailedSaveKeepsThePath()
        {
            String path = TempFile("e.txt", "one\r\ntwo", Encoding.Unicode);
            String copy = path + ".log";

            using (MainForm form = Ui.Start())
            {
                TabPageEx tp = Open(form, path);
                Ui.Answer(Ui.FileDialog(copy, "Save"));
                Ui.Menu(form, "saveAsToolStripMenuItem");
                // Byte-for-byte equality with the UTF-16 original shows that Save As keeps the
                // encoding, mark included.
                Assert.Equal(File.ReadAllBytes(path), File.ReadAllBytes(copy));
                Assert.Equal(Path.GetFileName(copy), tp.Text);

                Ui.Answer(Ui.FileDialog("/proc/new.txt", "Save"));
                // SaveFileAs is called directly with a path the test expects to fail; the empty
                // return and the unchanged GetFileName show that the tab keeps the copy's path.
                Assert.Equal(String.Empty, tp.SaveFileAs());
                Assert.Equal(copy, tp.GetFileName());
            }
        }

        [Fact]
        public void CloseEmptiesTheTab()
        {
            String path = TempFile("f.txt", "text", new UTF8Encoding(false));

            using (MainForm form = Ui.Start())
            {
                TabPageEx tp = Open(form, path);
                // Close resets the tab in place rather than removing it, so tp now holds the
                // default title, no file name and empty text.
                Ui.Menu(form, "closeToolStripMenuItem");
                Assert.Equal("Untitled", tp.Text);
                Assert.Equal(String.Empty, tp.GetFileName());
                Assert.Equal(String.Empty, Ui.Editor(tp).Text);
            }
        }

        [Fact]
        public void EditMenuUndoesRedoesCutsCopiesPastesAndSelectsAll()
        {
            using (MainForm form = Ui.Start())
            {
                RichTextBox editor = Ui.Editor(Ui.Tab(form));
                // The text is inserted through SelectedText so that Undo below has an edit to
                // reverse.
                editor.SelectedText = "abc";
                Ui.Menu(form, "undoToolStripMenuItem");
                Assert.Equal(String.Empty, editor.Text);
                Ui.Menu(form, "redoToolStripMenuItem");
                Assert.Equal("abc", editor.Text);

                // Selects "b" (start 1, length 1). Cutting leaves "ac" with the caret at 1, where
                // Paste puts "b" back.
                editor.Select(1, 1);
                Ui.Menu(form, "cutToolStripMenuItem");
                Assert.Equal("ac", editor.Text);
                Ui.Menu(form, "pasteToolStripMenuItem");
                Assert.Equal("abc", editor.Text);
                Ui.Menu(form, "selectAllToolStripMenuItem");
                Assert.Equal(3, editor.SelectionLength);
                Ui.Menu(form, "copyToolStripMenuItem");
                Assert.Equal("abc", Clipboard.GetText());
            }
        }

        [Fact]
        public void StatusBarShowsTheCaretsLineAndColumn()
        {
            using (MainForm form = Ui.Start())
            {
                RichTextBox editor = Ui.Editor(Ui.Tab(form));
                editor.Text = "one\ntwo";
                editor.Select(6, 0);
                Assert.Equal("Ln 2, Col 3", form.Controls.OfType<StatusStrip>().Single().Items[0].Text);
            }
        }

        [Fact]
        public void WordWrapIsToggledOnEveryTabAndStored()
        {
            using (MainForm form = Ui.Start())
            {
                // A second tab is added first so the check shows that word wrap also reaches a tab
                // that is not selected.
                Ui.Menu(form, "newToolStripMenuItem");
                Ui.Menu(form, "wordWrapToolStripMenuItem");
                Assert.All(form.GetTabControl().TabPages.Cast<TabPageEx>(), tp => Assert.True(tp.GetWordWrap()));
                Assert.True(Settings.Default.WordWrap);
                Settings.Default.Reset();
            }
        }

        [Fact]
        public void FontIsSetOnEveryTabAndStored()
        {
            using (MainForm form = Ui.Start())
            {
                Ui.Menu(form, "newToolStripMenuItem");
                // OK accepts the font the dialog shows; the test only checks that the same Font
                // object reaches Settings and every tab.
                Ui.Answer(dialog => Ui.Press(dialog, "OK"));
                Ui.Menu(form, "fontToolStripMenuItem");
                Assert.NotNull(Settings.Default.Font);
                Assert.All(form.GetTabControl().TabPages.Cast<TabPageEx>(), tp => Assert.Same(Settings.Default.Font, tp.GetFont()));
                Settings.Default.Reset();
            }
        }
    }
}
