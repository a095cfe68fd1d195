using System.IO;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Main.Dialogs
{
    /// <summary>
    /// Writes each chosen table to a file of its own, named after it, in a folder: as CSV (with a
    /// line of column names), as an HTML page or as XML with its schema. Binary values are written
    /// in base 64.
    /// </summary>
    public class MultipleDataExportDialog : ToolDialog
    {
        private readonly CheckedListBox tables;
        private readonly ComboBox format;
        private readonly TextBox folder;

        private MultipleDataExportDialog(DatabaseProvider provider, IMessageService ims)
            : base("Export Data", "Export", provider, ims)
        {
            tables = AddTables(null);
            format = Add("Format", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            format.Items.AddRange(new object[] { "CSV", "HTML", "XML" });
            format.SelectedIndex = 0;
            folder = AddPath("Folder", () =>
            {
                using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                    return dialog.ShowDialog(this) == DialogResult.OK ? dialog.SelectedPath : null;
            });
        }

        public static void Show(Form parent, DatabaseProvider provider, IMessageService ims)
        {
            using (MultipleDataExportDialog dialog = new MultipleDataExportDialog(provider, ims))
                dialog.ShowDialog(parent);
        }

        protected override void Run()
        {
            foreach (string name in tables.CheckedItems)
                DataExportDialog.Export(provider, name, Path.Combine(folder.Text, name + "." + format.Text.ToLower()));
        }
    }
}
