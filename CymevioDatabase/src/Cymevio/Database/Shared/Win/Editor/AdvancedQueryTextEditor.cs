/*
 * Wraps a RichTextBox as the query tab's editor and keeps the state around it: the file the text
 * belongs to, whether the text has unsaved edits, and the last searched text. Every user edit sets
 * ContentChanged and reports the current file to the owning IQueryEditor. SetContent loads text
 * without counting it as an edit. Opening and saving go through file dialogs, update CurrentFile
 * and notify the owner. Find asks for the search text, and FindNext then selects its matches one
 * after another.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Cymevio.Common.Framework.Settings;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Shared.Win.Editor
{
    /// <summary>
    /// The text editor of the query tabs: the script text, its file, editing and search.
    /// </summary>
    public class AdvancedQueryTextEditor : UserControl
    {
        private readonly RichTextBox textBox;
        private IQueryEditor owner;
        private DatabaseProvider provider;
        private QueryEditorType language;
        private bool intelliSense;
        /// <summary>
        /// True only while SetContent assigns the text, so the TextChanged handler ignores that
        /// assignment.
        /// </summary>
        private bool loading;
        /// <summary>
        /// The last text searched for; it is kept between searches, and while it is empty FindNext
        /// does nothing.
        /// </summary>
        private string findText = "";

        public AdvancedQueryTextEditor()
        {
            textBox = new RichTextBox
            {
                Dock = DockStyle.Fill,
                AcceptsTab = true,
                DetectUrls = false,
                WordWrap = false,
                Font = new Font(FontFamily.GenericMonospace, 10f)
            };
            // Each change the user makes marks the text as changed and reports it to the owner, if
            // InitEditor has set one.
            textBox.TextChanged += (s, e) =>
            {
                if (loading) return;
                ContentChanged = true;
                owner?.DocumentChanged(CurrentFile);
            };
            Controls.Add(textBox);
            // An empty CurrentFile means the text has no file yet, so SaveFile asks the user for
            // one.
            CurrentFile = "";
        }

        public string CurrentFile { get; set; }

        public bool ContentChanged { get; set; }

        public string Filter { get; set; }

        public string FileExtension { get; set; }

        public string QueryText
        {
            get { return textBox.Text; }
        }

        public string Content
        {
            set { SetContent(value); }
        }

        /// <summary>
        /// The selected text, or the whole text when nothing is selected.
        /// </summary>
        public string Selection
        {
            // For example, with "id" selected in "select id from t" this returns "id"; with
            // nothing selected it returns the whole query.
            get { return textBox.SelectionLength > 0 ? textBox.SelectedText : textBox.Text; }
        }

        public string SelectedText
        {
            get { return textBox.SelectedText; }
        }

        public void InitEditor(Form parent, IApplicationService iapp, DatabaseProvider provider, EditorSettings settings, IQueryEditor owner)
        {
            this.owner = owner;
            this.provider = provider;
        }

        public void InitLanguage(QueryEditorType type)
        {
            language = type;
        }

        public void OnConnection(DatabaseProvider provider)
        {
            this.provider = provider;
        }

        public void EnableSQLIntelliSense(bool enable)
        {
            intelliSense = enable;
        }

        public void RefreshIntelliSense()
        {
        }

        /// <summary>
        /// Replaces the text as loaded, not as an edit.
        /// </summary>
        public void SetContent(string text)
        {
            // The flag must be set before the assignment, because setting Text raises TextChanged
            // at once and would otherwise mark the loaded text as edited.
            loading = true;
            textBox.Text = text ?? "";
            // Clearing the undo history keeps Undo from bringing back the text that was there
            // before the load.
            textBox.ClearUndo();
            loading = false;
            ContentChanged = false;
        }

        public void AppendText(string text)
        {
            // Assigning SelectedText replaces the current selection, or inserts at the caret when
            // nothing is selected, so the text goes where the caret is rather than at the end.
            textBox.SelectedText = text;
        }

        public void OpenFile()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = Filter })
            {
                // When the user cancels, the text and CurrentFile stay as they were.
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                SetContent(System.IO.File.ReadAllText(dialog.FileName));
                CurrentFile = dialog.FileName;
                // The owner is told only after both the text and CurrentFile are set, so it sees
                // the new file name.
                owner?.DocumentChanged(CurrentFile);
            }
        }

        /// <summary>
        /// Saves the text to CurrentFile; without one the user picks the file.
        /// </summary>
        public void SaveFile()
        {
            if (string.IsNullOrEmpty(CurrentFile))
            {
                // DefaultExt takes FileExtension without its leading '*' and '.', e.g. "*.sql"
                // becomes "sql"; a null FileExtension gives no default extension.
                using (SaveFileDialog dialog = new SaveFileDialog { Filter = Filter, DefaultExt = (FileExtension ?? "").TrimStart('*', '.') })
                {
                    // When the user cancels, nothing is written and CurrentFile stays empty.
                    if (dialog.ShowDialog(this) != DialogResult.OK) return;
                    CurrentFile = dialog.FileName;
                }
            }
            // If the write throws, the exception leaves this method before ContentChanged is
            // reset, so the text still counts as unsaved.
            System.IO.File.WriteAllText(CurrentFile, textBox.Text);
            ContentChanged = false;
            owner?.DocumentChanged(CurrentFile);
        }

        public void KeyEventHandler(Keys keyData)
        {
            // F3 repeats the last search and Ctrl+F opens the search box; any other key is
            // ignored.
            if (keyData == Keys.F3) FindNext();
            else if (keyData == (Keys.Control | Keys.F)) Find();
        }

        public void Paste()
        {
            textBox.Paste();
        }

        public void Copy()
        {
            textBox.Copy();
        }

        public void Cut()
        {
            textBox.Cut();
        }

        public void Undo()
        {
            textBox.Undo();
        }

        public void Redo()
        {
            textBox.Redo();
        }

        public void SelectAll()
        {
            textBox.SelectAll();
        }

        /// <summary>
        /// Asks for the text to find and selects its next occurrence.
        /// </summary>
        public void Find()
        {
            using (Form form = new Form
            {
                Text = "Find",
                FormBorderStyle = FormBorderStyle.FixedDialog,
                ClientSize = new Size(300, 34),
                StartPosition = FormStartPosition.CenterParent,
                MinimizeBox = false,
                MaximizeBox = false
            })
            {
                // The box is filled with the selected text if there is any, otherwise with the
                // previous search.
                TextBox input = new TextBox
                {
                    Text = textBox.SelectionLength > 0 ? textBox.SelectedText : findText,
                    Bounds = new Rectangle(6, 6, 208, 22)
                };
                Button ok = new Button { Text = "Find", DialogResult = DialogResult.OK, Bounds = new Rectangle(220, 5, 74, 24) };
                form.Controls.AddRange(new Control[] { input, ok });
                form.AcceptButton = ok;
                // Cancelling, or confirming an empty box, keeps the previous search text and
                // searches nothing.
                if (form.ShowDialog(this) != DialogResult.OK || input.Text.Length == 0) return;
                findText = input.Text;
            }
            // The search runs after the small form has been closed and disposed.
            FindNext();
        }

        /// <summary>
        /// Selects the next occurrence of the searched text after the caret, wrapping to the top.
        /// </summary>
        public void FindNext()
        {
            if (findText.Length == 0) return;
            // The search starts at the end of the selection, so a match that is already selected
            // is skipped: with 4 characters selected from 10, it starts at 14.
            int from = textBox.SelectionStart + textBox.SelectionLength;
            // Math.Min keeps the start index within the text's length, which IndexOf requires.
            int index = textBox.Text.IndexOf(findText, Math.Min(from, textBox.TextLength), StringComparison.OrdinalIgnoreCase);
            // If nothing is found after the caret, the search starts again from the top. Both
            // searches ignore case.
            if (index < 0) index = textBox.Text.IndexOf(findText, StringComparison.OrdinalIgnoreCase);
            // When the text does not occur at all, the selection is left unchanged.
            if (index < 0) return;
            textBox.Select(index, findText.Length);
            textBox.ScrollToCaret();
        }

        public void SetFocus()
        {
            textBox.Focus();
        }
    }
}
