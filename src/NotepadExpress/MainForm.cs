/*
 * Runs a tabbed plain-text editor window in which each tab is a TabPageEx, and most menu items
 * forward to the selected tab through SelectedTabPage. AddTabPage subscribes to each new tab, so
 * caret moves update the status bar, edits add a "*" to the tab title, and title changes refresh
 * the window caption. Word wrap and font are applied to all open tabs at once and stored in
 * Settings.Default, which is written out when the form closes. Find, Replace and Go To open
 * separate dialogs owned by this form, and FindText and ReplaceText carry the last typed texts
 * from one dialog to the next.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using NotepadExpress.Properties;

namespace NotepadExpress
{
    public class MainForm : Form
    {
        #region Member variables
        private IContainer components = null;
        private MenuStrip mainMenuStrip;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        private ToolStripMenuItem closeToolStripMenuItem;
        private ToolStripSeparator fileToolStripSeparator1;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripMenuItem printPreviewToolStripMenuItem;
        private ToolStripSeparator fileToolStripSeparator2;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem undoToolStripMenuItem;
        private ToolStripMenuItem redoToolStripMenuItem;
        private ToolStripSeparator editToolStripSeparator1;
        private ToolStripMenuItem cutToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripSeparator editToolStripSeparator2;
        private ToolStripMenuItem selectAllToolStripMenuItem;
        private ToolStripSeparator editToolStripSeparator3;
        private ToolStripMenuItem findToolStripMenuItem;
        private ToolStripMenuItem replaceToolStripMenuItem;
        private ToolStripMenuItem goToToolStripMenuItem;
        private ToolStripMenuItem formatToolStripMenuItem;
        private ToolStripMenuItem wordWrapToolStripMenuItem;
        private ToolStripMenuItem fontToolStripMenuItem;
        private StatusStrip mainStatusStrip;
        private ToolStripStatusLabel positionStatusLabel;
        private TabControl mainTabControl;
        #endregion

        #region Public Methods
        /// <summary>
        /// Disposes the component container only on an explicit Dispose, not from the finalizer,
        /// then lets Form release its controls and handles.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menus, status bar and tab control, assigns the keyboard shortcuts and hooks
        /// the menu, tab and close handlers; layout is suspended while items are added and resumed
        /// at the end, so it is computed once.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.findToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.replaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.goToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.formatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wordWrapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainStatusStrip = new System.Windows.Forms.StatusStrip();
            this.positionStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.mainTabControl = new System.Windows.Forms.TabControl();
            this.mainMenuStrip.SuspendLayout();
            this.mainStatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.formatToolStripMenuItem});
            this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.mainMenuStrip.Name = "mainMenuStrip";
            this.mainMenuStrip.Size = new System.Drawing.Size(792, 24);
            this.mainMenuStrip.TabIndex = 0;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.closeToolStripMenuItem,
            this.fileToolStripSeparator1,
            this.printToolStripMenuItem,
            this.printPreviewToolStripMenuItem,
            this.fileToolStripSeparator2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newToolStripMenuItem.Text = "&New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Text = "&Open...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Text = "Save &As...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Text = "&Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.printToolStripMenuItem.Text = "&Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // printPreviewToolStripMenuItem
            // 
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.printPreviewToolStripMenuItem.Text = "Print Pre&view";
            this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.printPreviewToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.undoToolStripMenuItem,
            this.redoToolStripMenuItem,
            this.editToolStripSeparator1,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.editToolStripSeparator2,
            this.selectAllToolStripMenuItem,
            this.editToolStripSeparator3,
            this.findToolStripMenuItem,
            this.replaceToolStripMenuItem,
            this.goToToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Text = "&Edit";
            // 
            // undoToolStripMenuItem
            // 
            this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
            this.undoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.undoToolStripMenuItem.Text = "&Undo";
            this.undoToolStripMenuItem.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
            // 
            // redoToolStripMenuItem
            // 
            this.redoToolStripMenuItem.Name = "redoToolStripMenuItem";
            this.redoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.redoToolStripMenuItem.Text = "&Redo";
            this.redoToolStripMenuItem.Click += new System.EventHandler(this.redoToolStripMenuItem_Click);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.cutToolStripMenuItem.Text = "Cu&t";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Text = "&Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Text = "&Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.selectAllToolStripMenuItem.Text = "Select &All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // findToolStripMenuItem
            // 
            this.findToolStripMenuItem.Name = "findToolStripMenuItem";
            this.findToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.findToolStripMenuItem.Text = "&Find...";
            this.findToolStripMenuItem.Click += new System.EventHandler(this.findToolStripMenuItem_Click);
            // 
            // replaceToolStripMenuItem
            // 
            this.replaceToolStripMenuItem.Name = "replaceToolStripMenuItem";
            this.replaceToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
            this.replaceToolStripMenuItem.Text = "R&eplace...";
            this.replaceToolStripMenuItem.Click += new System.EventHandler(this.replaceToolStripMenuItem_Click);
            // 
            // goToToolStripMenuItem
            // 
            this.goToToolStripMenuItem.Name = "goToToolStripMenuItem";
            this.goToToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G)));
            this.goToToolStripMenuItem.Text = "&Go To...";
            this.goToToolStripMenuItem.Click += new System.EventHandler(this.goToToolStripMenuItem_Click);
            // 
            // formatToolStripMenuItem
            // 
            this.formatToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.wordWrapToolStripMenuItem,
            this.fontToolStripMenuItem});
            this.formatToolStripMenuItem.Name = "formatToolStripMenuItem";
            this.formatToolStripMenuItem.Text = "F&ormat";
            this.formatToolStripMenuItem.DropDownOpening += new System.EventHandler(this.formatToolStripMenuItem_DropDownOpening);
            // 
            // wordWrapToolStripMenuItem
            // 
            this.wordWrapToolStripMenuItem.Name = "wordWrapToolStripMenuItem";
            this.wordWrapToolStripMenuItem.Text = "&Word Wrap";
            this.wordWrapToolStripMenuItem.Click += new System.EventHandler(this.wordWrapToolStripMenuItem_Click);
            // 
            // fontToolStripMenuItem
            // 
            this.fontToolStripMenuItem.Name = "fontToolStripMenuItem";
            this.fontToolStripMenuItem.Text = "&Font...";
            this.fontToolStripMenuItem.Click += new System.EventHandler(this.fontToolStripMenuItem_Click);
            // 
            // mainStatusStrip
            // 
            this.mainStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.positionStatusLabel});
            this.mainStatusStrip.Location = new System.Drawing.Point(0, 544);
            this.mainStatusStrip.Name = "mainStatusStrip";
            this.mainStatusStrip.Size = new System.Drawing.Size(792, 22);
            this.mainStatusStrip.TabIndex = 2;
            // 
            // positionStatusLabel
            // 
            this.positionStatusLabel.Name = "positionStatusLabel";
            this.positionStatusLabel.Text = "Ln 1, Col 1";
            // 
            // mainTabControl
            // 
            this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTabControl.Location = new System.Drawing.Point(0, 24);
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.SelectedIndex = 0;
            this.mainTabControl.Size = new System.Drawing.Size(792, 520);
            this.mainTabControl.TabIndex = 1;
            this.mainTabControl.SelectedIndexChanged += new System.EventHandler(this.mainTabControl_SelectedIndexChanged);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.Controls.Add(this.mainTabControl);
            this.Controls.Add(this.mainStatusStrip);
            this.Controls.Add(this.mainMenuStrip);
            this.MainMenuStrip = this.mainMenuStrip;
            this.Name = "MainForm";
            this.Text = "NotepadExpress";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.mainStatusStrip.ResumeLayout(false);
            this.mainStatusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// One empty tab is opened at once, and no handler here removes a tab other than one it has
        /// just added, so the menus can count on a selected tab.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            AddTabPage(new TabPageEx());
        }

        /// <summary>
        /// Text of the last Find or Replace dialog, for the next one.
        /// </summary>
        public String FindText { get; set; }

        /// <summary>
        /// Replacement text of the last Replace dialog, for the next one.
        /// </summary>
        public String ReplaceText { get; set; }

        /// <summary>
        /// Method to get the tab control that holds the tab pages.
        /// </summary>
        /// <returns>TabControl.</returns>
        public TabControl GetTabControl()
        {
            // Gives callers the control itself, so they can read or change the selected index and
            // walk the pages directly.
            return this.mainTabControl;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The tab page that the menus act on.
        /// </summary>
        private TabPageEx SelectedTabPage
        {
            // Casts whatever tab is selected; with no tab selected the result is null, which
            // mainTabControl_SelectedIndexChanged checks for.
            get { return (TabPageEx)this.mainTabControl.SelectedTab; }
        }

        /// <summary>
        /// Method to add a tab page, follow its events and select it.
        /// </summary>
        private void AddTabPage(TabPageEx tp)
        {
            // Only the shown tab drives the status bar, so caret moves raised by a tab in the
            // background are ignored.
            tp.EditorSelectionChanged += delegate(int line, int column)
            {
                if (tp == this.SelectedTabPage)
                    ShowPosition(line, column);
            };
            // A "*" after the title shows that the text changed since it was opened, saved or closed.
            tp.EditorTextChanged += delegate
            {
                // The check keeps the marker to a single "*" no matter how many edits follow.
                if (!tp.Text.EndsWith("*"))
                    tp.Text += "*";
            };
            // When a tab's title changes, for example when the "*" is added, the selection handler
            // runs again and copies the selected tab's title into the window caption.
            tp.TextChanged += new EventHandler(this.mainTabControl_SelectedIndexChanged);
            this.mainTabControl.TabPages.Add(tp);
            // Selecting the new tab makes it the one the menus act on.
            this.mainTabControl.SelectedTab = tp;
            tp.ActivateEditor();
        }

        /// <summary>
        /// Method to show the caret's line and column in the status bar.
        /// </summary>
        private void ShowPosition(int line, int column)
        {
            this.positionStatusLabel.Text = "Ln " + line + ", Col " + column;
        }

        /// <summary>
        /// Method to show the plain title of a tab page's file.
        /// </summary>
        private void ShowFileTitle(TabPageEx tp)
        {
            tp.Text = (tp.GetFileName().Length > 0) ? Path.GetFileName(tp.GetFileName()) : "Untitled";
        }

        /// <summary>
        /// The window title and the status bar follow the selected tab page.
        /// </summary>
        private void mainTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabPageEx tp = this.SelectedTabPage;

            if (tp != null)
            {
                this.Text = tp.Text + " - NotepadExpress";
                ShowPosition(tp.GetLineNumber(), tp.GetColumnNumber());
            }
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Writes out the WordWrap and Font values that the Format menu set during the session.
            Settings.Default.Save();
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddTabPage(new TabPageEx());
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Kept so that the tab shown before can be selected again if opening does not succeed.
            TabPage previous = this.mainTabControl.SelectedTab;
            TabPageEx tp = new TabPageEx();
            // The new tab is added and selected before OpenFile runs, so the file loads into it;
            // without a usable path it is taken away again below.
            AddTabPage(tp);
            String path = tp.OpenFile();

            if (String.IsNullOrEmpty(path))
            {
                // An empty path shows the error message, while a null path removes the tab with no
                // message.
                if (path != null)
                    MessageBox.Show("The file could not be opened.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The tab shown before goes back first: Mono fails to remove the selected tab.
                this.mainTabControl.SelectedTab = previous;
                this.mainTabControl.TabPages.Remove(tp);
                // Once removed, the page no longer belongs to the tab control, so it is disposed
                // here.
                tp.Dispose();
            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // When SaveFile returns false, the same click falls through to the Save As handler.
            if (this.SelectedTabPage.SaveFile())
                ShowFileTitle(this.SelectedTabPage);
            else
                saveAsToolStripMenuItem_Click(sender, e);
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String path = this.SelectedTabPage.SaveFileAs();

            // SaveFileAs reports a failed save with an empty string; on null nothing changes here,
            // and any other path resets the title, which drops the "*".
            if (path == String.Empty)
                MessageBox.Show("The file could not be saved.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            else if (path != null)
                ShowFileTitle(this.SelectedTabPage);
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The title is rebuilt from GetFileName after CloseFile, which also clears the "*"
            // marker.
            this.SelectedTabPage.CloseFile();
            ShowFileTitle(this.SelectedTabPage);
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SelectedTabPage.PrintDocument();
        }

        private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SelectedTabPage.PrintPreviewDocument(this.Location, this.Size);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void undoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SelectedTabPage.Undo();
        }

        private void redoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SelectedTabPage.Redo();
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SelectedTabPage.Cut();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SelectedTabPage.Copy();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SelectedTabPage.Paste();
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SelectedTabPage.SelectAll();
        }

        private void findToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Show leaves the dialog modeless and owned by this form, so editing can go on while
            // it is open; each click creates a new dialog.
            new FindAndReplaceForm(FindType.FindOnly).Show(this);
        }

        private void replaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new FindAndReplaceForm(FindType.FindAndReplace).Show(this);
        }

        private void goToToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Go To is modal: ShowDialog returns only after the dialog closes.
            new GotoLineColumnForm().ShowDialog(this);
        }

        private void formatToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // The check mark is read from the selected tab each time the menu opens, since the
            // selection may have changed since the last toggle.
            this.wordWrapToolStripMenuItem.Checked = this.SelectedTabPage.GetWordWrap();
        }

        private void wordWrapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The new mode is the opposite of the selected tab's and is set on every tab, so tabs
            // that differed all end up with the same mode.
            Boolean wordWrap = !this.SelectedTabPage.GetWordWrap();

            foreach (TabPageEx tp in this.mainTabControl.TabPages)
                tp.SetWordWrap(wordWrap);

            this.wordWrapToolStripMenuItem.Checked = wordWrap;
            // Stored in the user settings and written out by MainForm_FormClosed.
            Settings.Default.WordWrap = wordWrap;
        }

        private void fontToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A null font leaves every tab and the stored setting unchanged.
            Font font = this.SelectedTabPage.SelectFont();

            if (font != null)
            {
                foreach (TabPageEx tp in this.mainTabControl.TabPages)
                    tp.SetFont(font);

                Settings.Default.Font = font;
            }
        }

        #endregion
    }
}
