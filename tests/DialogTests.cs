/*
 * Each test works on one MainForm, disposed when its using block ends, puts text into the selected
 * tab's editor and drives a dialog by control name. The tests then assert on the editor's text and
 * selection or on which tab is selected. ShowFindDialog looks up the modeless Find and Replace
 * dialog through Application.OpenForms by its form name and types the search text, while GoTo
 * prepares the modal Go To dialog's input before the menu call.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace NotepadExpress.Tests
{
    /// <summary>
    /// Find, Replace and Go To, run through their dialogs from the main window's Edit menu.
    /// </summary>
    public class DialogTests
    {
        /// <summary>
        /// The dialog is looked up by name after the menu call, so it must already be open; the
        /// search text goes into the combo box's Text, not its list.
        /// </summary>
        private static Form ShowFindDialog(MainForm form, String menu, String findText)
        {
            Ui.Menu(form, menu);
            Form dialog = Application.OpenForms["FindAndReplaceForm"];
            Ui.Get<ComboBox>(dialog, "findComboBox").Text = findText;
            return dialog;
        }

        private static void Click(Form dialog, String name)
        {
            Ui.Get<Button>(dialog, name).PerformClick();
        }

        [Fact]
        public void FindSelectsFirstAndNextAndAsksToWrapAround()
        {
            using (MainForm form = Ui.Start())
            {
                RichTextBox editor = Ui.Editor(Ui.Tab(form));
                editor.Text = "cat dog cat";
                // The search text is upper case, so finding lower-case matches shows the search
                // here ignores case.
                Form dialog = ShowFindDialog(form, "findToolStripMenuItem", "CAT");
                Click(dialog, "findButton");
                Assert.Equal(0, editor.SelectionStart);
                Click(dialog, "findButton");
                // The second click moves on from the first match to the next one, at index 8.
                Assert.Equal(8, editor.SelectionStart);
                Assert.Equal("cat", editor.SelectedText);

                // The third click passes the last match; with Yes pressed on the question that
                // follows, the search starts over and selects index 0 again.
                Ui.Answer(question => Ui.Press(question, "Yes"));
                Click(dialog, "findButton");
                Assert.Equal(0, editor.SelectionStart);
                dialog.Close();
            }
        }

        [Fact]
        public void ReplaceOneAtATimeInTheSelectionAndInTheWholeFile()
        {
            using (MainForm form = Ui.Start())
            {
                RichTextBox editor = Ui.Editor(Ui.Tab(form));
                editor.Text = "cat dog cat cat cat";
                Form dialog = ShowFindDialog(form, "replaceToolStripMenuItem", "cat");
                Ui.Get<ComboBox>(dialog, "replaceComboBox").Text = "cow";
                // The first click only selects the match at 0; the second replaces it and selects
                // the next match, at 8.
                Click(dialog, "replaceButton");
                Click(dialog, "replaceButton");
                Assert.Equal("cow dog cat cat cat", editor.Text);
                Assert.Equal(8, editor.SelectionStart);

                // A selection that is not a match is left as it is, so the text stays unchanged.
                editor.Select(4, 3);
                Click(dialog, "replaceButton");
                Assert.Equal("cow dog cat cat cat", editor.Text);

                // With the first 11 characters selected, Replace All changes only the "cat" at
                // index 8; switching to the whole file then changes the two that are left.
                editor.Select(0, 11);
                Click(dialog, "replaceAllButton");
                Assert.Equal("cow dog cow cat cat", editor.Text);
                Ui.Get<RadioButton>(dialog, "rangeWholeFile").Checked = true;
                Click(dialog, "replaceAllButton");
                Assert.Equal("cow dog cow cow cow", editor.Text);

                editor.Text = "cat cat";
                Ui.Get<ComboBox>(dialog, "replaceComboBox").Text = "cats";
                editor.Select(0, 3);
                // The longer replacement pushes the next match from index 4 to 5, and the
                // selection lands on it there.
                Click(dialog, "replaceButton");
                Assert.Equal("cats cat", editor.Text);
                Assert.Equal(5, editor.SelectionStart);
                dialog.Close();
            }
        }

        [Fact]
        public void FindAndReplaceAllInAllFilesSelectTheTab()
        {
            using (MainForm form = Ui.Start())
            {
                // A second tab holds the only match, so a find over all files started from the
                // empty first tab selects tab 1.
                Ui.Menu(form, "newToolStripMenuItem");
                Ui.Editor(Ui.Tab(form)).Text = "one cat";
                form.GetTabControl().SelectedIndex = 0;
                Form dialog = ShowFindDialog(form, "replaceToolStripMenuItem", "cat");
                Ui.Get<RadioButton>(dialog, "rangeAllFiles").Checked = true;
                Click(dialog, "findButton");
                Assert.Equal(1, form.GetTabControl().SelectedIndex);

                form.GetTabControl().SelectedIndex = 0;
                Ui.Editor(Ui.Tab(form)).Text = "cat";
                Ui.Get<ComboBox>(dialog, "replaceComboBox").Text = "dog";
                // Replace All over all files changes both tabs and ends with tab 1, the last one
                // replaced in, selected.
                Click(dialog, "replaceAllButton");
                Assert.Equal(1, form.GetTabControl().SelectedIndex);
                Assert.Equal(new[] { "dog", "one dog" }, form.GetTabControl().TabPages.Cast<TabPageEx>().Select(tp => Ui.Editor(tp).Text));
                dialog.Close();
            }
        }

        [Fact]
        public void FindAndReplaceTextsAreKeptForTheNextDialog()
        {
            using (MainForm form = Ui.Start())
            {
                Form dialog = ShowFindDialog(form, "replaceToolStripMenuItem", "cat");
                Ui.Get<ComboBox>(dialog, "replaceComboBox").Text = "cow";
                // The dialog is closed with its own button, and the next one, even the Find-only
                // kind, still shows both texts.
                Click(dialog, "closeButton");
                dialog = ShowFindDialog(form, "findToolStripMenuItem", "cat");
                Assert.Equal("cat", form.FindText);
                Assert.Equal("cow", Ui.Get<ComboBox>(dialog, "replaceComboBox").Text);
                dialog.Close();
            }
        }

        private static int GoTo(MainForm form, int line, int column)
        {
            // The answer is arranged before the menu call because Go To is modal and the call
            // returns only once the dialog closes.
            Ui.Answer(dialog =>
            {
                Ui.Get<NumericUpDown>(dialog, "lineNumericUpDown").Value = line;
                Ui.Get<NumericUpDown>(dialog, "columnNumericUpDown").Value = column;
                Click(dialog, "goButton");
            });
            Ui.Menu(form, "goToToolStripMenuItem");
            return Ui.Editor(Ui.Tab(form)).SelectionStart;
        }

        [Fact]
        public void GoToMovesTheCaretAndStopsAtTheLastLineAndTheLineEnd()
        {
            using (MainForm form = Ui.Start())
            {
                Ui.Editor(Ui.Tab(form)).Text = "one\ntwo\nthree";
                Assert.Equal(5, GoTo(form, 2, 2));
                Assert.Equal(8, GoTo(form, 9, 1));
                Assert.Equal(3, GoTo(form, 1, 50));
            }
        }
    }
}
