/*
 * Searches and replaces text in the main window's editor tabs, in either a find-only or a
 * find-and-replace layout chosen when the dialog is built. On load it gets the open form named
 * "MainForm", takes its tab control and restores the last find and replace text, and on closing it
 * writes both back. The isFound field links the handlers: in the selected tab Find_Click calls
 * FindFirst while it is false and FindNext once it is true, editing the find box clears it, and
 * Replace_Click replaces only while a match is held, otherwise it finds first. Replace All works
 * on every tab, the whole selected tab or its selection, depending on the range buttons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NotepadExpress
{
    public class FindAndReplaceForm : Form
    {
        #region private member variables
        private IContainer components = null;
        private Label findWhatLabel;
        private ComboBox findComboBox;
        private Button findButton;
        private Button replaceButton;
        private Button replaceAllButton;
        private Button closeButton;
        private GroupBox rangeGroupBox;
        private RadioButton rangeAllFiles;
        private RadioButton rangeWholeFile;
        private RadioButton rangeSelection;
        private ComboBox replaceComboBox;
        private Label replaceWithLabel;
        private GroupBox directionGroupBox;
        private RadioButton directionDown;
        private RadioButton directionUp;
        private Panel matchPanel;
        private CheckBox matchCaseCheckBox;
        private CheckBox matchWordCheckBox;
        private MainForm mainForm;
        private TabControl mainTabControl;
        /// <summary>
        /// Set once by the constructor; Load reads it to choose between the two layouts.
        /// </summary>
        private FindType findType;
        private bool isFound;
        #endregion

        #region Public Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.findWhatLabel = new System.Windows.Forms.Label();
            this.findComboBox = new System.Windows.Forms.ComboBox();
            this.findButton = new System.Windows.Forms.Button();
            this.replaceButton = new System.Windows.Forms.Button();
            this.replaceAllButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.rangeGroupBox = new System.Windows.Forms.GroupBox();
            this.rangeAllFiles = new System.Windows.Forms.RadioButton();
            this.rangeWholeFile = new System.Windows.Forms.RadioButton();
            this.rangeSelection = new System.Windows.Forms.RadioButton();
            this.replaceComboBox = new System.Windows.Forms.ComboBox();
            this.replaceWithLabel = new System.Windows.Forms.Label();
            this.directionGroupBox = new System.Windows.Forms.GroupBox();
            this.directionDown = new System.Windows.Forms.RadioButton();
            this.directionUp = new System.Windows.Forms.RadioButton();
            this.matchPanel = new System.Windows.Forms.Panel();
            this.matchCaseCheckBox = new System.Windows.Forms.CheckBox();
            this.matchWordCheckBox = new System.Windows.Forms.CheckBox();
            this.rangeGroupBox.SuspendLayout();
            this.directionGroupBox.SuspendLayout();
            this.matchPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // findWhatLabel
            // 
            this.findWhatLabel.AutoSize = true;
            this.findWhatLabel.Location = new System.Drawing.Point(12, 9);
            this.findWhatLabel.Name = "findWhatLabel";
            this.findWhatLabel.Size = new System.Drawing.Size(56, 13);
            this.findWhatLabel.TabIndex = 0;
            this.findWhatLabel.Text = "Find &what:";
            // 
            // findComboBox
            // 
            this.findComboBox.FormattingEnabled = true;
            this.findComboBox.Location = new System.Drawing.Point(95, 6);
            this.findComboBox.Name = "findComboBox";
            this.findComboBox.Size = new System.Drawing.Size(211, 21);
            this.findComboBox.TabIndex = 1;
            this.findComboBox.TextChanged += new System.EventHandler(this.Find_TextChanged);
            // 
            // findButton
            // 
            this.findButton.Location = new System.Drawing.Point(338, 6);
            this.findButton.Name = "findButton";
            this.findButton.Size = new System.Drawing.Size(75, 23);
            this.findButton.TabIndex = 13;
            this.findButton.Text = "&Find";
            this.findButton.UseVisualStyleBackColor = true;
            this.findButton.Click += new System.EventHandler(this.Find_Click);
            // 
            // replaceButton
            // 
            this.replaceButton.Location = new System.Drawing.Point(338, 35);
            this.replaceButton.Name = "replaceButton";
            this.replaceButton.Size = new System.Drawing.Size(75, 23);
            this.replaceButton.TabIndex = 14;
            this.replaceButton.Text = "&Replace";
            this.replaceButton.UseVisualStyleBackColor = true;
            this.replaceButton.Click += new System.EventHandler(this.Replace_Click);
            // 
            // replaceAllButton
            // 
            this.replaceAllButton.Location = new System.Drawing.Point(338, 64);
            this.replaceAllButton.Name = "replaceAllButton";
            this.replaceAllButton.Size = new System.Drawing.Size(75, 23);
            this.replaceAllButton.TabIndex = 15;
            this.replaceAllButton.Text = "Replace &All";
            this.replaceAllButton.UseVisualStyleBackColor = true;
            this.replaceAllButton.Click += new System.EventHandler(this.ReplaceAll_Click);
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(338, 92);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 16;
            this.closeButton.Text = "&Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // rangeGroupBox
            // 
            this.rangeGroupBox.Controls.Add(this.rangeAllFiles);
            this.rangeGroupBox.Controls.Add(this.rangeWholeFile);
            this.rangeGroupBox.Controls.Add(this.rangeSelection);
            this.rangeGroupBox.Location = new System.Drawing.Point(174, 59);
            this.rangeGroupBox.Name = "rangeGroupBox";
            this.rangeGroupBox.Size = new System.Drawing.Size(153, 86);
            this.rangeGroupBox.TabIndex = 9;
            this.rangeGroupBox.TabStop = false;
            this.rangeGroupBox.Text = "Re&place range";
            // 
            // rangeAllFiles
            // 
            this.rangeAllFiles.AutoSize = true;
            this.rangeAllFiles.Location = new System.Drawing.Point(23, 55);
            this.rangeAllFiles.Name = "rangeAllFiles";
            this.rangeAllFiles.Size = new System.Drawing.Size(57, 17);
            this.rangeAllFiles.TabIndex = 12;
            this.rangeAllFiles.Text = "All f&iles";
            this.rangeAllFiles.UseVisualStyleBackColor = true;
            // 
            // rangeWholeFile
            // 
            this.rangeWholeFile.AutoSize = true;
            this.rangeWholeFile.Location = new System.Drawing.Point(23, 37);
            this.rangeWholeFile.Name = "rangeWholeFile";
            this.rangeWholeFile.Size = new System.Drawing.Size(72, 17);
            this.rangeWholeFile.TabIndex = 11;
            this.rangeWholeFile.Text = "Wh&ole file";
            this.rangeWholeFile.UseVisualStyleBackColor = true;
            // 
            // rangeSelection
            // 
            this.rangeSelection.AutoSize = true;
            this.rangeSelection.Checked = true;
            this.rangeSelection.Location = new System.Drawing.Point(23, 19);
            this.rangeSelection.Name = "rangeSelection";
            this.rangeSelection.Size = new System.Drawing.Size(69, 17);
            this.rangeSelection.TabIndex = 10;
            this.rangeSelection.TabStop = true;
            this.rangeSelection.Text = "&Selection";
            this.rangeSelection.UseVisualStyleBackColor = true;
            // 
            // replaceComboBox
            // 
            this.replaceComboBox.FormattingEnabled = true;
            this.replaceComboBox.Location = new System.Drawing.Point(95, 32);
            this.replaceComboBox.Name = "replaceComboBox";
            this.replaceComboBox.Size = new System.Drawing.Size(211, 21);
            this.replaceComboBox.TabIndex = 3;
            // 
            // replaceWithLabel
            // 
            this.replaceWithLabel.AutoSize = true;
            this.replaceWithLabel.Location = new System.Drawing.Point(12, 35);
            this.replaceWithLabel.Name = "replaceWithLabel";
            this.replaceWithLabel.Size = new System.Drawing.Size(72, 13);
            this.replaceWithLabel.TabIndex = 2;
            this.replaceWithLabel.Text = "R&eplace with:";
            // 
            // directionGroupBox
            // 
            this.directionGroupBox.Controls.Add(this.directionDown);
            this.directionGroupBox.Controls.Add(this.directionUp);
            this.directionGroupBox.Location = new System.Drawing.Point(15, 96);
            this.directionGroupBox.Name = "directionGroupBox";
            this.directionGroupBox.Size = new System.Drawing.Size(153, 49);
            this.directionGroupBox.TabIndex = 6;
            this.directionGroupBox.TabStop = false;
            this.directionGroupBox.Text = "&Direction";
            // 
            // directionDown
            // 
            this.directionDown.AutoSize = true;
            this.directionDown.Checked = true;
            this.directionDown.Location = new System.Drawing.Point(79, 19);
            this.directionDown.Name = "directionDown";
            this.directionDown.Size = new System.Drawing.Size(53, 17);
            this.directionDown.TabIndex = 8;
            this.directionDown.TabStop = true;
            this.directionDown.Text = "&Down";
            this.directionDown.UseVisualStyleBackColor = true;
            // 
            // directionUp
            // 
            this.directionUp.AutoSize = true;
            this.directionUp.Location = new System.Drawing.Point(23, 19);
            this.directionUp.Name = "directionUp";
            this.directionUp.Size = new System.Drawing.Size(39, 17);
            this.directionUp.TabIndex = 7;
            this.directionUp.Text = "&Up";
            this.directionUp.UseVisualStyleBackColor = true;
            // 
            // matchPanel
            // 
            this.matchPanel.Controls.Add(this.matchCaseCheckBox);
            this.matchPanel.Controls.Add(this.matchWordCheckBox);
            this.matchPanel.Location = new System.Drawing.Point(15, 59);
            this.matchPanel.Name = "matchPanel";
            this.matchPanel.Size = new System.Drawing.Size(132, 36);
            this.matchPanel.TabIndex = 17;
            // 
            // matchCaseCheckBox
            // 
            this.matchCaseCheckBox.AutoSize = true;
            this.matchCaseCheckBox.Location = new System.Drawing.Point(0, 18);
            this.matchCaseCheckBox.Name = "matchCaseCheckBox";
            this.matchCaseCheckBox.Size = new System.Drawing.Size(83, 17);
            this.matchCaseCheckBox.TabIndex = 7;
            this.matchCaseCheckBox.Text = "Match ca&se";
            this.matchCaseCheckBox.UseVisualStyleBackColor = true;
            // 
            // matchWordCheckBox
            // 
            this.matchWordCheckBox.AutoSize = true;
            this.matchWordCheckBox.Location = new System.Drawing.Point(0, 0);
            this.matchWordCheckBox.Name = "matchWordCheckBox";
            this.matchWordCheckBox.Size = new System.Drawing.Size(136, 17);
            this.matchWordCheckBox.TabIndex = 6;
            this.matchWordCheckBox.Text = "Match w&hole word only";
            this.matchWordCheckBox.UseVisualStyleBackColor = true;
            // 
            // FindAndReplaceForm
            // 
            this.AcceptButton = this.findButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(422, 155);
            this.Controls.Add(this.matchPanel);
            this.Controls.Add(this.directionGroupBox);
            this.Controls.Add(this.replaceComboBox);
            this.Controls.Add(this.replaceWithLabel);
            this.Controls.Add(this.rangeGroupBox);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.replaceAllButton);
            this.Controls.Add(this.replaceButton);
            this.Controls.Add(this.findButton);
            this.Controls.Add(this.findComboBox);
            this.Controls.Add(this.findWhatLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindAndReplaceForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Replace";
            this.Load += new System.EventHandler(this.FindAndReplace_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FindAndReplace_FormClosing);
            this.rangeGroupBox.ResumeLayout(false);
            this.rangeGroupBox.PerformLayout();
            this.directionGroupBox.ResumeLayout(false);
            this.directionGroupBox.PerformLayout();
            this.matchPanel.ResumeLayout(false);
            this.matchPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public FindAndReplaceForm(FindType findType)
        {
            InitializeComponent();
            this.findType = findType;
        }
        #endregion
        #region Public Methods
        private void FindAndReplace_Load(object sender, EventArgs e)
        {
            // Load runs before any button can be clicked, so mainForm and mainTabControl are set
            // before the click and closing handlers use them.
            mainForm = (MainForm)Application.OpenForms["MainForm"];
            mainTabControl = mainForm.GetTabControl();
            findComboBox.Text = mainForm.FindText;
            replaceComboBox.Text = mainForm.ReplaceText;
            // Find-only mode hides the replace controls and moves the rest into the freed space.
            if (findType == FindType.FindOnly)
            {
                replaceWithLabel.Hide();
                replaceComboBox.Hide();
                replaceButton.Hide();
                replaceAllButton.Hide();
                rangeGroupBox.Hide();
                // Hidden controls keep their Location, so the positions of the hidden label and
                // Replace button can still be reused here.
                this.matchPanel.Location = replaceWithLabel.Location;
                this.closeButton.Location = this.replaceButton.Location;
                directionGroupBox.Location = new Point(this.rangeGroupBox.Location.X, this.matchPanel.Location.Y);
                // With the designer sizes the height shrinks by 49 + 13, from 155 to 93.
                this.ClientSize = new Size(this.ClientSize.Width, this.ClientSize.Height - directionGroupBox.Height - replaceWithLabel.Height);
                this.Text = "Find";
            }
        }

        private void FindAndReplace_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Load reads these values back, so the next dialog starts with the same text.
            mainForm.FindText = this.findComboBox.Text;
            mainForm.ReplaceText = this.replaceComboBox.Text;
        }

        private void Find_TextChanged(object sender, EventArgs e)
        {
            isFound = false;
        }

        private void Find_Click(object sender, EventArgs e)
        {
            // An empty search does nothing and shows no message.
            if (findComboBox.Text.Length <= 0)
            {
                return;
            }
            if (rangeAllFiles.Checked == true)
            {
                // Only the first tab with a match is selected, because the loop breaks there.
                // isFound is cleared first, so a search that finds nothing says so.
                isFound = false;
                foreach (TabPageEx tp in mainTabControl.TabPages)
                {
                    if (tp.FindFirst(findComboBox.Text) == true)
                    {
                        // The main window is activated and the matching tab selected before the
                        // editor takes focus, while this dialog stays open.
                        isFound = true; mainForm.Activate(); mainTabControl.SelectedTab = tp; tp.ActivateEditor(); break;
                    }
                }
                if (!isFound)
                {
                    MessageBox.Show("No result found in all files.", Application.ProductName, MessageBoxButtons.OK);
                    return;
                }
            }
            else
            {
                // Both the Selection and Whole file ranges search only the selected tab.
                TabPageEx tp = (TabPageEx)mainTabControl.SelectedTab;
                if (!isFound)
                {
                    if (tp.FindFirst(findComboBox.Text) == true)
                    {
                        isFound = true; mainForm.Activate(); tp.ActivateEditor();
                    }
                }
                else
                {
                    // A FindNext that fails clears isFound, so the wrap-around question is asked.
                    isFound = tp.FindNext(findComboBox.Text);
                    if (isFound == true)
                    {
                        mainForm.Activate(); tp.ActivateEditor();
                    }
                }
                if (!isFound)
                {
                    // On Yes, isFound is false, so the repeated call takes the FindFirst path. If
                    // that also finds nothing, the question is asked again.
                    if (DialogResult.Yes == MessageBox.Show("Find reached end of file. Continue searching from the top?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        Find_Click(sender, e);
                    }
                }
            }
        }

        private void Replace_Click(object sender, EventArgs e)
        {
            // With no match held, Replace acts like Find, so the first click only finds the text.
            if (!isFound)
            {
                Find_Click(sender, e);
                return;
            }
            TabPageEx tp = (TabPageEx)mainTabControl.SelectedTab;
            // The search goes on after the replaced text. Only when nothing follows it does
            // Find_Click take the FindFirst path and start over from the top.
            isFound = tp.ReplaceAndFindNext(findComboBox.Text, replaceComboBox.Text);
            if (isFound == true)
            {
                mainForm.Activate(); tp.ActivateEditor();
            }
            else
            {
                Find_Click(sender, e);
            }
        }

        private void ReplaceAll_Click(object sender, EventArgs e)
        {
            if (findComboBox.Text.Length <= 0)
            {
                return;
            }
            if (rangeAllFiles.Checked == true)
            {
                // Each tab is replaced and then selected in turn, so the last tab ends up
                // selected.
                foreach (TabPageEx tp in mainTabControl.TabPages)
                {
                    tp.ReplaceAll(findComboBox.Text, replaceComboBox.Text); mainForm.Activate(); mainTabControl.SelectedTab = tp; tp.ActivateEditor();
                }
            }
            else if (rangeWholeFile.Checked == true)
            {
                TabPageEx tp = (TabPageEx)mainTabControl.SelectedTab;
                tp.ReplaceAll(findComboBox.Text, replaceComboBox.Text);
            }
            else
            {
                // The remaining case is Selection, which is checked by default.
                TabPageEx tp = (TabPageEx)mainTabControl.SelectedTab;
                tp.ReplaceSelection(findComboBox.Text, replaceComboBox.Text);
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosing, which saves both texts to the main form.
            this.Close();
        }
        #endregion
    }
}
