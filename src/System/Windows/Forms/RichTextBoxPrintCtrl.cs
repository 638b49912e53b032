using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Printing;

namespace System.Windows.Forms
{
    /// <summary>
    /// RichTextBox extention that prints its text page by page, and keeps plain text, line
    /// breaks and selection as the editor expects them.
    /// </summary>
    class RichTextBoxPrintCtrl : RichTextBox
    {
        #region Print Methods

        /// <summary>
        /// Method to print one page of text.
        /// </summary>
        /// <param name="charFrom">Index of the first character to print.</param>
        /// <param name="charTo">Index after the last character to print.</param>
        /// <param name="e">Page to print on.</param>
        /// <returns>Index of the first character that did not fit on the page.</returns>
        public int Print(int charFrom, int charTo, PrintPageEventArgs e)
        {
            String text = this.Text.Substring(charFrom, charTo - charFrom);
            int charactersFitted;
            int linesFilled;

            // Mono's printer surface reports no visible bounds and takes its units for points, so
            // its hundredths of an inch are scaled to points. It keeps its transform from page to
            // page, so the scale is set anew on each.
            if (e.Graphics.VisibleClipBounds.IsEmpty)
            {
                e.Graphics.ResetTransform();
                e.Graphics.ScaleTransform(0.72f, 0.72f);
            }

            // Measured in hundredths of an inch on a screen graphics, as the print preview draws,
            // so that printed pages break where the preview shows. LineLimit counts only the lines
            // that fit whole inside the margins.
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (StringFormat format = new StringFormat(StringFormatFlags.LineLimit))
            {
                graphics.PageUnit = GraphicsUnit.Display;
                graphics.MeasureString(text, this.Font, e.MarginBounds.Size, format, out charactersFitted, out linesFilled);
            }

            // At least one character goes on each page, so printing always comes to an end. The
            // characters counted are drawn with no height limit, so none of them is lost.
            charactersFitted = Math.Max(charactersFitted, Math.Min(1, text.Length));
            e.Graphics.DrawString(text.Substring(0, charactersFitted), this.Font, Brushes.Black, new RectangleF(e.MarginBounds.X, e.MarginBounds.Y, e.MarginBounds.Width, 0));

            return charFrom + charactersFitted;
        }

        #endregion

        #region Text Methods

        /// <summary>
        /// Method to find text and select the match.
        /// </summary>
        /// <param name="str">Text to find.</param>
        /// <param name="start">Start index.</param>
        /// <param name="end">End index.</param>
        /// <param name="options">Find options.</param>
        /// <returns>Found index, or -1.</returns>
        public new int Find(string str, int start, int end, RichTextBoxFinds options)
        {
            int index = base.Find(str, start, end, options);

            if (index >= 0)
                this.Select(index, str.Length);

            return index;
        }

        /// <summary>
        /// Method to load a plain text file, UTF-16 for UnicodePlainText, and otherwise in the
        /// encoding its byte-order mark names or Encoding.Default.
        /// </summary>
        /// <param name="path">File path.</param>
        /// <param name="fileType">PlainText or UnicodePlainText.</param>
        public new void LoadFile(string path, RichTextBoxStreamType fileType)
        {
            this.Text = File.ReadAllText(path, (fileType == RichTextBoxStreamType.UnicodePlainText) ? Encoding.Unicode : Encoding.Default);
        }

        /// <summary>
        /// Method to save a plain text file, UTF-16 with its byte-order mark for UnicodePlainText,
        /// and otherwise in Encoding.Default with no byte-order mark.
        /// </summary>
        /// <param name="path">File path.</param>
        /// <param name="fileType">PlainText or UnicodePlainText.</param>
        public new void SaveFile(string path, RichTextBoxStreamType fileType)
        {
            if (fileType == RichTextBoxStreamType.UnicodePlainText)
                File.WriteAllText(path, this.Text, Encoding.Unicode);
            else
                File.WriteAllBytes(path, Encoding.Default.GetBytes(this.Text));
        }

        #endregion
    }
}
