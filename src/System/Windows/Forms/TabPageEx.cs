using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.ComponentModel;

namespace System.Windows.Forms
{
    /// <summary>
    /// TabPage extention to load text file using tab control.
    /// </summary>
    class TabPageEx : TabPage
    {
        private int printCharFrom;
        private int lastStart;
        private bool isFound;

        #region Constructors and Destructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public TabPageEx()
        {
            supportedTypes.Add(new KeyValuePair<string, string>("vb", "Visual Basic Source File"));
            supportedTypes.Add(new KeyValuePair<string, string>("vbs", "VBScript Script File"));
            supportedTypes.Add(new KeyValuePair<string, string>("js", "JScript Script File"));
            supportedTypes.Add(new KeyValuePair<string, string>("wsf", "Windows Script File"));
            supportedTypes.Add(new KeyValuePair<string, string>("wsh", "Windows Script Host Settings File"));
            supportedTypes.Add(new KeyValuePair<string, string>("c", "C Source File"));
            supportedTypes.Add(new KeyValuePair<string, string>("cs", "C# Source File"));
            supportedTypes.Add(new KeyValuePair<string, string>("cpp", "C++ Source File"));
            supportedTypes.Add(new KeyValuePair<string, string>("txt", "Text Document"));
            supportedTypes.Add(new KeyValuePair<string, string>("wtx", "Windows Text File"));
            supportedTypes.Add(new KeyValuePair<string, string>("log", "Log File"));
            supportedTypes.Add(new KeyValuePair<string, string>("ini", "Configuration Settings"));
            supportedTypes.Add(new KeyValuePair<string, string>("inf", "Setup Information"));
            // Keep this entry last. The dialogs pick supportedTypes.Count as their default index,
            // and that index only means "All Files" while this entry is at the end.
            supportedTypes.Add(new KeyValuePair<string, string>("*", "All Files"));

            this.Location = new System.Drawing.Point(4, 22);
            this.Name = "thisTabPage";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(784, 469);
            this.TabIndex = 0;
            this.Text = "Untitled";
            this.UseVisualStyleBackColor = true;

            // Uses the saved font when one exists, and otherwise a 9-point generic monospace font.
            if (NotepadExpress.Properties.Settings.Default.Font != null)
                this.rtbEditor.Font = NotepadExpress.Properties.Settings.Default.Font;
            else
                this.rtbEditor.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9);

            this.rtbEditor.WordWrap = NotepadExpress.Properties.Settings.Default.WordWrap;
            this.rtbEditor.Location = new System.Drawing.Point(3, 3);
            this.rtbEditor.Size = new System.Drawing.Size(618, 343);
            this.rtbEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbEditor.Name = "rtbEditor";
            this.rtbEditor.TabIndex = 0;
            this.rtbEditor.Text = String.Empty;

            this.rtbEditor.SelectionChanged += new EventHandler(rtbEditor_SelectionChanged);
            this.rtbEditor.TextChanged += new EventHandler(rtbEditor_TextChanged);
            this.docPrint.PrintPage += new PrintPageEventHandler(docPrint_PrintPage);
            this.docPrint.BeginPrint += new PrintEventHandler(docPrint_BeginPrint);

            this.dlgPreview.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.dlgPreview.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.dlgPreview.ClientSize = new System.Drawing.Size(400, 300);
            this.dlgPreview.Document = this.docPrint;
            this.dlgPreview.Enabled = true;
            this.dlgPreview.Name = "dlgPreview";
            this.dlgPreview.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.dlgPreview.Visible = false;
            // These start-up bounds fill the primary screen's working area. PrintPreviewDocument
            // overrides them each time it is shown.
            this.dlgPreview.Left = Screen.PrimaryScreen.WorkingArea.Left;
            this.dlgPreview.Top = Screen.PrimaryScreen.WorkingArea.Top;
            this.dlgPreview.Width = Screen.PrimaryScreen.WorkingArea.Width;
            this.dlgPreview.Height = Screen.PrimaryScreen.WorkingArea.Height;

            this.Controls.Add(this.rtbEditor);
        }
        #endregion

        #region Public Events
        /// <summary>
        /// Delegate for EditorSelectionChanged event.
        /// </summary>
        /// <param name="line">Line number.</param>
        /// <param name="column">Column number.</param>
        public delegate void SelectionChangedHandler(int line, int column);
        /// <summary>
        /// A event is that fire when editor selection change.
        /// </summary>
        public event SelectionChangedHandler EditorSelectionChanged;

        /// <summary>
        /// Delegate for EditorTextChanged event.
        /// </summary>
        public delegate void TextChangedHandler();
        /// <summary>
        /// A event is that fire when editor text change.
        /// </summary>
        public event TextChangedHandler EditorTextChanged;
        #endregion

        #region Protected Event Virtual Method

        /// <summary>
        /// Method to raise selection change event.
        /// </summary>
        protected virtual void OnEditorSelectionChanged(int line, int column)
        {
            if (EditorSelectionChanged != null)
                EditorSelectionChanged(line, column);
        }

        /// <summary>
        /// Method to raise text change event.
        /// </summary>
        protected virtual void OnEditorTextChanged()
        {
            if (EditorTextChanged != null)
                EditorTextChanged();
        }

        #endregion

        #region Private Event Handler

        /// <summary>
        /// Method to handle selection change event of the editor.
        /// </summary>
        private void rtbEditor_SelectionChanged(object sender, EventArgs e)
        {
            OnEditorSelectionChanged(GetLineNumber(), GetColumnNumber());
        }

        /// <summary>
        /// Method to handle text change event of the editor.
        /// </summary>
        private void rtbEditor_TextChanged(object sender, EventArgs e)
        {
            OnEditorTextChanged();
        }

        private void docPrint_BeginPrint(object sender, PrintEventArgs e)
        {
            // Resets the offset at the start of every print or preview run. Without this, a second
            // run would begin where the previous one ended.
            printCharFrom = 0;
        }

        private void docPrint_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Print returns the index of the first character that did not fit on this page. Each
            // page then continues from that index, until the index reaches TextLength.
            printCharFrom = rtbEditor.Print(printCharFrom, rtbEditor.TextLength, e);

            // Example: with TextLength 5000 and 2100 characters printed so far, this page asks for
            // another page. Once the returned index reaches 5000, the run stops.
            if (printCharFrom < rtbEditor.TextLength)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }
        }

        #endregion

        #region Private Fields
        //NotepadExpress.MainForm that access shared variable.
        private System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotepadExpress.MainForm));
        //TextBox that contain text content.
        private RichTextBoxPrintCtrl rtbEditor = new RichTextBoxPrintCtrl();
        //Print tool.
        private PrintDocument docPrint = new PrintDocument();
        //Print preview dialog.
        private PrintPreviewDialog dlgPreview = new PrintPreviewDialog();
        //Encoding of the current file.
        private Encoding fileEncoding = Encoding.Default;
        //A file path that record current file path.
        private String filePath = String.Empty;
        //A list that record supported file type.
        private System.Collections.ArrayList supportedTypes = new System.Collections.ArrayList();

        #endregion

        #region File Methods

        /// <summary>
        /// Method to get file name of this tab page.
        /// </summary>
        /// <returns>String contain full path of file name or string empty.</returns>
        public String GetFileName()
        {
            return filePath;
        }

        /// <summary>
        /// Method to get file encoding of this tab page.
        /// </summary>
        /// <returns>Encoding.</returns>
        public Encoding GetFileEncoding()
        {
            return fileEncoding;
        }

        /// <summary>
        /// Method to get line number of this tab page.
        /// </summary>
        /// <returns>Integer.</returns>
        public int GetLineNumber()
        {
            // GetLineFromCharIndex is zero-based. The +1 produces the one-based line number shown
            // to the user.
            return this.rtbEditor.GetLineFromCharIndex(this.rtbEditor.SelectionStart) + 1;
        }

        /// <summary>
        /// Method to get column number of this tab page.
        /// </summary>
        /// <returns>Integer.</returns>
        public int GetColumnNumber()
        {
            // Example: if line 3 starts at index 40 and the caret sits at 45, the column is 45 -
            // 40 + 1 = 6.
            int lineStart = this.rtbEditor.GetFirstCharIndexFromLine(this.GetLineNumber() - 1);
            return this.rtbEditor.SelectionStart - lineStart + 1;
        }

        /// <summary>
        /// Method to get file type index.
        /// </summary>
        /// <param name="extension">File extension.</param>
        /// <returns>Integer.</returns>
        private Int32 GetFilterIndex(String extension)
        {
            // The extension must be passed without its leading dot. A value such as ".txt" matches
            // nothing and yields 0.
            String extensionLower = extension.ToLower();

            for (int i = 0; i < supportedTypes.Count; i++)
            {
                KeyValuePair<string, string> filter = (KeyValuePair<string, string>)supportedTypes[i];

                // The comparison is against the lowercased keys, so "TXT" and "txt" both find the
                // "txt" entry.
                if (extensionLower.Equals(filter.Key))
                {
                    // The returned index is one-based, matching the FileDialog FilterIndex
                    // convention. Zero means the extension is not in the list.
                    return i + 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Method to get file type extension by file type index.
        /// </summary>
        /// <param name="index">File type index.</param>
        /// <returns>String.</returns>
        private String GetFilterExtension(Int32 index)
        {
            // Takes a zero-based list index, unlike the one-based value GetFilterIndex returns.
            // Pass FilterIndex - 1 when converting from a dialog value.
            return ((KeyValuePair<string, string>)supportedTypes[index]).Key;
        }

        /// <summary>
        /// Method to get file type filter string value.
        /// </summary>
        /// <returns>String.</returns>
        private String GetFilter()
        {
            String filter = String.Empty;

            foreach (KeyValuePair<string, string> type in supportedTypes)
            {
                // Each entry becomes "Description (*.ext)|*.ext|". For example, the "txt" entry
                // gives "Text Document (*.txt)|*.txt|".
                filter += (type.Value + " (*." + type.Key + ")|*." + type.Key + "|");
            }

            // Drops the trailing separator, because a filter string must not end with "|". This
            // relies on supportedTypes never being empty, since Substring on an empty string would
            // throw.
            return filter.Substring(0, filter.Length - 1);
        }

        /// <summary>
        /// Method to open a file.
        /// </summary>
        /// <returns>String for file path, string.Empty if loading failed, null if selection was canceled.</returns>
        public String OpenFile()
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = GetFilter();
            // Count is the one-based index of the last entry, so the dialog opens with "All Files"
            // selected. This only holds while "*" stays last in the list.
            fileDialog.FilterIndex = supportedTypes.Count;

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                // filePath and fileEncoding change only once the file is loaded.
                String fileName = fileDialog.FileName;
                Encoding encoding;

                try
                {
                    // Opened with byte-order-mark detection on. The whole stream is read first,
                    // because CurrentEncoding reflects the detected encoding only after the reader
                    // has actually read data. The reader is closed even when reading fails.
                    using (StreamReader reader = new StreamReader(fileName, true))
                    {
                        while (reader.Peek() >= 0)
                        {
                            reader.Read();
                        }

                        encoding = reader.CurrentEncoding;
                    }

                    // UnicodeEncoding covers UTF-16 only. Every other encoding, UTF-8 included, is
                    // loaded through the PlainText stream type.
                    if (encoding is UnicodeEncoding)
                        this.rtbEditor.LoadFile(fileName, RichTextBoxStreamType.UnicodePlainText);
                    else
                        this.rtbEditor.LoadFile(fileName, RichTextBoxStreamType.PlainText);
                }
                catch (Exception)
                {
                    this.Text = "Untitled";
                    return String.Empty;
                }

                filePath = fileName;
                fileEncoding = encoding;
                this.Text = new FileInfo(filePath).Name;

                return filePath;
            }

            return null;
        }

        /// <summary>
        /// Method to close a file.
        /// </summary>
        public void CloseFile()
        {
            this.filePath = String.Empty;
            this.fileEncoding = Encoding.Default;
            this.Text = "Untitled";
            this.rtbEditor.Clear();
        }

        /// <summary>
        /// Method to save a file.
        /// </summary>
        /// <returns>True if success. False if file not exist or error.</returns>
        public Boolean SaveFile()
        {
            // Only a path that already exists on disk is written to. An untitled tab, whose path
            // is empty, returns false, so the caller has to use SaveFileAs.
            if (System.IO.File.Exists(filePath))
            {
                try
                {
                    if (fileEncoding is UnicodeEncoding)
                        this.rtbEditor.SaveFile(filePath, RichTextBoxStreamType.UnicodePlainText);
                    else
                        this.rtbEditor.SaveFile(filePath, RichTextBoxStreamType.PlainText);
                }
                catch (Exception)
                {
                    return false;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Method to save a file as new type.
        /// </summary>
        /// <returns>String for file path, string.Empty if saving failed, null if selection was canceled.</returns>
        public String SaveFileAs()
        {
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Filter = this.GetFilter();
            String extension = Path.GetExtension(this.filePath);
            // Example: "notes.TXT" gives the extension ".TXT", and Substring(1) turns it into
            // "TXT". A path with no extension, or only a ".", falls back to 0.
            Int32 filterIndex = (!String.IsNullOrEmpty(extension) && extension.Length > 1) ? GetFilterIndex(extension.Substring(1)) : 0;

            // An unknown or missing extension makes the dialog default to the last entry, "All
            // Files".
            fileDialog.FilterIndex = (filterIndex == 0) ? supportedTypes.Count : filterIndex;

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Saved with the same stream type as SaveFile, and the tab title is not
                    // updated here. That is left to the caller, which receives the returned path.
                    if (fileEncoding is UnicodeEncoding)
                        this.rtbEditor.SaveFile(fileDialog.FileName, RichTextBoxStreamType.UnicodePlainText);
                    else
                        this.rtbEditor.SaveFile(fileDialog.FileName, RichTextBoxStreamType.PlainText);
                }
                catch (Exception)
                {
                    return String.Empty;
                }

                // Assigned only once the save has succeeded.
                filePath = fileDialog.FileName;
                return filePath;
            }

            return null;
        }

        /// <summary>
        /// Method to printer document.
        /// </summary>
        public void PrintDocument()
        {
            this.docPrint.Print();
        }

        /// <summary>
        /// Method to preview document.
        /// </summary>
        public void PrintPreviewDocument(Point initPoint, Size initSize)
        {
            // The caller supplies the bounds, so the preview can line up with the caller's own
            // window.
            this.dlgPreview.Width = initSize.Width;
            this.dlgPreview.Height = initSize.Height;
            this.dlgPreview.Left = initPoint.X;
            this.dlgPreview.Top = initPoint.Y;
            this.dlgPreview.ShowDialog();
        }

        #endregion

        #region Find & Replace Methods

        /// <summary>
        /// Method to find text in the editor.
        /// </summary>
        /// <param name="findText">Text to find.</param>
        /// <param name="start">Start index.</param>
        /// <param name="end">End index.</param>
        /// <returns>Found index.</returns>
        private int FindNow(string findText, int start, int end)
        {
            return this.rtbEditor.Find(findText, start, end, RichTextBoxFinds.None);
        }

        /// <summary>
        /// Method to find first text then finded.
        /// </summary>
        /// <param name="findText">Text to find.</param>
        /// <returns>True if found.</returns>
        public Boolean FindFirst(String findText)
        {
            lastStart = 0;

            if (this.FindNow(findText, lastStart, this.rtbEditor.TextLength) >= 0)
                this.isFound = true;
            else
                this.isFound = false;

            return isFound;
        }

        /// <summary>
        /// Method to find next text if already finded.
        /// </summary>
        /// <param name="findText">Text to find.</param>
        /// <returns>True if found.</returns>
        public Boolean FindNext(String findText)
        {
            // The search resumes just after the current selection. This stops the match that was
            // just selected, or the text that just replaced it, from being found again.
            lastStart = this.rtbEditor.SelectionStart + this.rtbEditor.SelectionLength;

            if (this.FindNow(findText, lastStart, this.rtbEditor.TextLength) >= 0)
                this.isFound = true;
            else
                this.isFound = false;

            return this.isFound;
        }

        /// <summary>
        /// Method to replace a text in editor.
        /// </summary>
        /// <param name="findText">Text to find.</param>
        /// <param name="replaceText">Text to replace.</param>
        /// <returns>True if the next one is found.</returns>
        public Boolean ReplaceAndFindNext(String findText, String replaceText)
        {
            // The selection is replaced only when it is the text to find, compared as Find
            // compares, ignoring case. Otherwise only the next one is found.
            if (String.Compare(this.rtbEditor.SelectedText, findText, true) == 0)
            {
                this.rtbEditor.SelectedText = replaceText;
            }
            return FindNext(findText);
        }

        /// <summary>
        /// Method to replace a text in editor.
        /// </summary>
        /// <param name="findText">Text to find.</param>
        /// <param name="replaceText">Text to replace.</param>
        public void ReplaceAll(String findText, String replaceText)
        {
            if (this.FindFirst(findText))
            {
                this.rtbEditor.SelectedText = replaceText;

                // Each pass continues after the text just inserted. This is why a replaceText that
                // contains findText does not loop forever.
                while (FindNext(findText))
                {
                    this.rtbEditor.SelectedText = replaceText;
                }
            }
        }

        /// <summary>
        /// Method to replace all text in selection.
        /// </summary>
        /// <param name="findText">Text to find.</param>
        /// <param name="replaceText">Text to replace.</param>
        public void ReplaceSelection(String findText, String replaceText)
        {
            Int32 start = this.rtbEditor.SelectionStart;
            // The replacement happens inside the selection only. The selection is then restored
            // over the new text, whose length may differ from the old.
            String text = this.rtbEditor.SelectedText.Replace(findText, replaceText);

            this.rtbEditor.SelectedText = text;
            this.rtbEditor.Select(start, text.Length);
        }

        #endregion

        #region Common Methods

        /// <summary>
        /// Method to select the editor of this tab page.
        /// </summary>
        public void ActivateEditor()
        {
            this.rtbEditor.Select();
        }

        /// <summary>
        /// Method to undo operation in editor of this tab page.
        /// </summary>
        public void Undo()
        {
            this.rtbEditor.Undo();
        }

        /// <summary>
        /// Method to redo operation in editor of this tab page.
        /// </summary>
        public void Redo()
        {
            this.rtbEditor.Redo();
        }

        /// <summary>
        /// Method to cut seleted text in editor of this tab page.
        /// </summary>
        public void Cut()
        {
            if (this.rtbEditor.SelectionLength > 0)
            {
                Clipboard.SetText(rtbEditor.SelectedText);
                // Clears the selection by hand instead of calling the control's own Cut. Together
                // with Copy and Paste, this keeps clipboard traffic to plain text only.
                this.rtbEditor.SelectedText = String.Empty;
            }
        }

        /// <summary>
        /// Method to copy seleted text in editor of this tab page.
        /// </summary>
        public void Copy()
        {
            if (this.rtbEditor.SelectionLength > 0)
            {
                Clipboard.SetText(rtbEditor.SelectedText);
            }
        }

        /// <summary>
        /// Method to paste text in editor of this tab page.
        /// </summary>
        public void Paste()
        {
            this.rtbEditor.SelectedText = Clipboard.GetText();
        }

        /// <summary>
        /// Method to go to a line and column position of this tab page.
        /// </summary>
        public void GoToLineColumn(Int32 lineNumber, Int32 columnNumber)
        {
            if (lineNumber > 0 && this.rtbEditor.Text.Length > 0)
            {
                // A lineNumber past the last line goes to the last line.
                Int32 lastLine = this.rtbEditor.GetLineFromCharIndex(this.rtbEditor.TextLength);
                Int32 line = Math.Min(lineNumber - 1, lastLine);
                Int32 position = this.rtbEditor.GetFirstCharIndexFromLine(line);

                if (columnNumber > 0)
                {
                    // A column past the end of the line stops at the end of that line.
                    Int32 lineEnd = (line < lastLine) ? this.rtbEditor.GetFirstCharIndexFromLine(line + 1) - 1 : this.rtbEditor.TextLength;
                    position += Math.Min(columnNumber - 1, lineEnd - position);
                }

                this.rtbEditor.Select(position, 0);
            }
            else
            {
                // An empty editor, or a line number of 0 or less, puts the caret at columnNumber
                // treated as an absolute character index.
                this.rtbEditor.Select(columnNumber, 0);
            }
        }

        /// <summary>
        /// Method to select all text in the editor.
        /// </summary>
        public void SelectAll()
        {
            this.rtbEditor.SelectAll();
        }

        /// <summary>
        /// Method to get word wrap mode.
        /// </summary>
        /// <returns>Boolean value.</returns>
        public Boolean GetWordWrap()
        {
            return this.rtbEditor.WordWrap;
        }

        /// <summary>
        /// Method to set word wrap mode.
        /// </summary>
        /// <param name="wordwrap">Boolean value.</param>
        public void SetWordWrap(Boolean wordwrap)
        {
            this.rtbEditor.WordWrap = wordwrap;
        }

        /// <summary>
        /// Method to select a font for this tab page.
        /// </summary>
        /// <returns>Font or null if selector is cancel.</returns>
        public Font SelectFont()
        {
            FontDialog fontDialog = new FontDialog();
            // The dialog opens on the current font. The choice is returned rather than applied,
            // and the caller applies it through SetFont.
            fontDialog.Font = rtbEditor.Font;

            if (fontDialog.ShowDialog() == DialogResult.OK)
            {
                // Returns the chosen font without applying it to the editor.
                return fontDialog.Font;
            }

            return null;
        }

        /// <summary>
        /// Method to get font of this tab page.
        /// </summary>
        /// <returns>Font.</returns>
        public Font GetFont()
        {
            return rtbEditor.Font;
        }

        /// <summary>
        /// Method to set font for this tab page.
        /// </summary>
        /// <param name="font">Font.</param>
        public void SetFont(Font font)
        {
            rtbEditor.Font = font;
        }

        #endregion
    }
}
