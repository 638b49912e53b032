/*
 * Checks printing end to end. The editor text is printed to a printer that writes PDF files into
 * the PDF folder of the user profile. The test waits for a new PDF, extracts its text with
 * pdftotext and compares the lines it finds. A second test captures the bounds of the preview
 * dialog and then closes it.
 */
using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Xunit;

namespace NotepadExpress.Tests
{
    /// <summary>
    /// Print and Print Preview from the File menu, on the stand-in printer (CUPS with cups-pdf).
    /// </summary>
    public class PrintTests
    {
        [Fact]
        public void PrintPutsEveryLineOnceAndInOrderOverSeveralPages()
        {
            String folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            Directory.CreateDirectory(folder);
            // The PDFs already present are recorded so that only the file made by this print is
            // picked up.
            String[] before = Directory.GetFiles(folder, "*.pdf");

            using (MainForm form = Ui.Start())
            {
                // 150 numbered lines are enough to need more than one page.
                Ui.Editor(Ui.Tab(form)).Text = String.Join("\n", Enumerable.Range(1, 150).Select(i => "Line " + i));
                Ui.Menu(form, "printToolStripMenuItem");
            }

            String pdf = null;
            // Polls every 100 ms for up to 300 tries, about 30 seconds, because the PDF appears
            // some time after the print.
            for (int i = 0; i < 300 && pdf == null; i++)
            {
                Thread.Sleep(100);
                pdf = Directory.GetFiles(folder, "*.pdf").Except(before).FirstOrDefault();
            }
            Assert.NotNull(pdf);
            // The extra second gives the printer time to finish writing a file that already
            // exists.
            Thread.Sleep(1000);
            Process pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { RedirectStandardOutput = true, UseShellExecute = false });
            String text = pdftotext.StandardOutput.ReadToEnd();

            // Each number from 1 to 150 must appear once and in order, so a missing, repeated or
            // reordered line fails the comparison.
            Assert.Equal(Enumerable.Range(1, 150), Regex.Matches(text, @"Line (\d+)").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)));
            // pdftotext ends each page with a form feed, so more than one form feed means at least
            // two pages.
            Assert.True(text.Count(c => c == '\f') > 1);
        }

        [Fact]
        public void PrintPreviewLiesOverTheMainWindow()
        {
            using (MainForm form = Ui.Start())
            {
                Rectangle bounds = Rectangle.Empty;
                // The answer records the preview's bounds and closes it so the menu click returns;
                // equal bounds show the preview lies exactly over the main window.
                Ui.Answer(dialog => { bounds = dialog.Bounds; dialog.Close(); });
                Ui.Menu(form, "printPreviewToolStripMenuItem");
                Assert.Equal(form.Bounds, bounds);
            }
        }
    }
}
