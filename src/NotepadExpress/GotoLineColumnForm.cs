/*
 * Moves the caret of the selected editor tab to a line and column that the user enters. On load it
 * keeps the selected TabPageEx from the main form and fills both boxes with its current position.
 * Go passes the values to GoToLineColumn, gives focus back to the editor and closes the dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace NotepadExpress
{
    public class GotoLineColumnForm : Form
    {
        #region Member variables
        private IContainer components = null;
        private Button goButton;
        private Button cancelButton;
        private Label lineLabel;
        private Label columnLabel;
        private NumericUpDown lineNumericUpDown;
        private NumericUpDown columnNumericUpDown;
        private MainForm mainForm;
        private TabPageEx tp;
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
            this.goButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.columnNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.lineLabel = new System.Windows.Forms.Label();
            this.lineNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.columnLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.columnNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lineNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // goButton
            // 
            this.goButton.Location = new System.Drawing.Point(29, 86);
            this.goButton.Name = "goButton";
            this.goButton.Size = new System.Drawing.Size(62, 22);
            this.goButton.TabIndex = 4;
            this.goButton.Text = "&Go";
            this.goButton.UseVisualStyleBackColor = true;
            this.goButton.Click += new System.EventHandler(this.goButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(97, 86);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(62, 22);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // columnNumericUpDown
            // 
            this.columnNumericUpDown.Location = new System.Drawing.Point(97, 45);
            this.columnNumericUpDown.Name = "columnNumericUpDown";
            this.columnNumericUpDown.Size = new System.Drawing.Size(72, 20);
            this.columnNumericUpDown.TabIndex = 3;
            this.columnNumericUpDown.Enter += new System.EventHandler(this.columnNumericUpDown_Enter);
            // 
            // lineLabel
            // 
            this.lineLabel.AutoSize = true;
            this.lineLabel.Location = new System.Drawing.Point(41, 21);
            this.lineLabel.Name = "lineLabel";
            this.lineLabel.Size = new System.Drawing.Size(37, 13);
            this.lineLabel.TabIndex = 0;
            this.lineLabel.Text = "&Line #";
            // 
            // lineNumericUpDown
            // 
            this.lineNumericUpDown.Location = new System.Drawing.Point(97, 19);
            this.lineNumericUpDown.Name = "lineNumericUpDown";
            this.lineNumericUpDown.Size = new System.Drawing.Size(72, 20);
            this.lineNumericUpDown.TabIndex = 1;
            this.lineNumericUpDown.Enter += new System.EventHandler(this.lineNumericUpDown_Enter);
            // 
            // columnLabel
            // 
            this.columnLabel.AutoSize = true;
            this.columnLabel.Location = new System.Drawing.Point(26, 47);
            this.columnLabel.Name = "columnLabel";
            this.columnLabel.Size = new System.Drawing.Size(52, 13);
            this.columnLabel.TabIndex = 2;
            this.columnLabel.Text = "&Column #";
            // 
            // GotoLineColumnForm
            // 
            this.AcceptButton = this.goButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(192, 119);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.goButton);
            this.Controls.Add(this.columnNumericUpDown);
            this.Controls.Add(this.lineLabel);
            this.Controls.Add(this.lineNumericUpDown);
            this.Controls.Add(this.columnLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GotoLineColumnForm";
            this.ShowIcon = false;
            this.Text = "Go To";
            this.Load += new System.EventHandler(this.GotoLineColumnForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.columnNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lineNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public GotoLineColumnForm()
        {
            InitializeComponent();
        }

        private void GotoLineColumnForm_Load(object sender, EventArgs e)
        {
            this.mainForm = (MainForm)Application.OpenForms["MainForm"];
            this.tp = (TabPageEx)mainForm.GetTabControl().SelectedTab;
            lineNumericUpDown.Maximum = int.MaxValue;
            columnNumericUpDown.Maximum = int.MaxValue;
            lineNumericUpDown.Value = tp.GetLineNumber();
            columnNumericUpDown.Value = tp.GetColumnNumber();
        }

        private void goButton_Click(object sender, EventArgs e)
        {
            // The decimal-to-int casts cannot overflow, because both maximums are int.MaxValue.
            tp.GoToLineColumn((int)lineNumericUpDown.Value, (int)columnNumericUpDown.Value);
            tp.ActivateEditor();
            this.Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void lineNumericUpDown_Enter(object sender, EventArgs e)
        {
            // Selecting the digits on entry lets typing replace them. For a value of 42, two
            // characters are selected.
            lineNumericUpDown.Select(0, lineNumericUpDown.Value.ToString().Length);
        }

        private void columnNumericUpDown_Enter(object sender, EventArgs e)
        {
            columnNumericUpDown.Select(0, columnNumericUpDown.Value.ToString().Length);
        }
        #endregion
    }
}
