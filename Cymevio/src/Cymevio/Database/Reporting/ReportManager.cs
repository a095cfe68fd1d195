/*
 * Opens a report's text in a non-modal window: a read-only monospaced text box under a toolbar.
 * The Print and Save buttons both work on the text produced when the window opened. Save offers a
 * .txt file in the report folder, named after the window's caption. Print hands the lines out page
 * by page through a counter shared by its page handler.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Cymevio.FileMaster.Main;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Reporting
{
    /// <summary>
    /// Shows reports in a window from which they can be printed or saved as text. A failed print or save is
    /// shown through the program's message service and leaves the window open.
    /// </summary>
    public class ReportManager
    {
        private readonly string reportFolder;

        /// <summary>
        /// Reports are saved to settingsPath unless the user picks another folder.
        /// </summary>
        public ReportManager(string settingsPath)
        {
            reportFolder = settingsPath;
        }

        public void ViewReport(BaseReport report, DataSet ds, Form owner, string title)
        {
            string text = report.GetText(ds, title);
            // An empty title gives the caption "Report", which Save then turns into the default
            // file name "Report.txt".
            Form form = new Form { Text = title.Length == 0 ? "Report" : title, Size = new Size(700, 500), ShowIcon = false };
            TextBox page = new TextBox { Multiline = true, ReadOnly = true, WordWrap = false, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill,
                Font = new Font(FontFamily.GenericMonospace, 9), Text = text };
            ToolStrip bar = new ToolStrip();
            // The handlers capture text, so printing and saving use the report as it was generated
            // here.
            bar.Items.Add("Print", null, (s, e) => Print(text, page.Font, form));
            bar.Items.Add("Save", null, (s, e) => Save(text, form));
            form.Controls.Add(page);
            // The bar is added after the filling text box, so it is laid out first and takes the
            // top edge instead of being covered.
            form.Controls.Add(bar);
            form.Show(owner);
            // This clears any selection and puts the caret at the start of the text.
            page.Select(0, 0);
        }

        private void Save(string text, Form owner)
        {
            // The folder is created first so the dialog opens in a folder that exists; nothing
            // changes when it already exists.
            Directory.CreateDirectory(reportFolder);
            using (SaveFileDialog dialog = new SaveFileDialog
            {
                Filter = "Text files (*.txt)|*.txt",
                InitialDirectory = reportFolder,
                FileName = owner.Text + ".txt"
            })
            {
                // On Cancel, nothing is written.
                if (dialog.ShowDialog(owner) == DialogResult.OK)
                {
                    try
                    {
                        System.IO.File.WriteAllText(dialog.FileName, text);
                    }
                    catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                    {
                        AppState.GetService<IMessageService>().ShowErrorDialog(ex);
                    }
                }
            }
        }

        private static void Print(string text, Font font, Form owner)
        {
            // The text is split on '\n' only, so each line keeps the '\r' of a "\r\n" ending until
            // it is trimmed when drawn.
            string[] lines = text.Split('\n');
            // Every PrintPage call shares next, so each page starts at the first line the page
            // before couldn't fit.
            int next = 0;
            using (PrintDocument document = new PrintDocument())
            using (PrintDialog dialog = new PrintDialog { Document = document, UseEXDialog = true })
            {
                document.PrintPage += (s, e) =>
                {
                    float height = font.GetHeight(e.Graphics);
                    // Whole lines are drawn down the margin box while one more still fits. For
                    // example, a box 1000 units tall with 15-unit lines takes 66 lines a page.
                    for (float y = e.MarginBounds.Top; next < lines.Length && y + height <= e.MarginBounds.Bottom; y += height)
                        e.Graphics.DrawString(lines[next++].TrimEnd('\r'), font, Brushes.Black, e.MarginBounds.Left, y);
                    // Asking for another page while lines remain makes Print call this handler
                    // again.
                    e.HasMorePages = next < lines.Length;
                };
                if (dialog.ShowDialog(owner) == DialogResult.OK)
                {
                    try
                    {
                        document.Print();
                    }
                    catch (InvalidPrinterException ex)
                    {
                        AppState.GetService<IMessageService>().ShowErrorDialog(ex);
                    }
                }
            }
        }
    }
}
