/*
 * Imports a delimited text file into an existing table. Run has ReadFile turn the file into a
 * DataTable and passes it, with the chosen table's name, to ImportRows. Subclasses give their own
 * title and file filter through the protected constructor and may replace ReadFile.
 */
using System.Data;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using Microsoft.VisualBasic.FileIO;

namespace Cymevio.Database.Main.Dialogs
{
    /// <summary>
    /// Adds the rows of a CSV file to a table: the first line names the columns, fields are
    /// separated by commas and may be quoted.
    /// </summary>
    public class DataImportDialog : ToolDialog
    {
        private readonly TextBox path;
        private readonly ComboBox table;

        public DataImportDialog(DatabaseProvider provider, IMessageService ims)
            : this("Import CSV", "CSV files (*.csv)|*.csv", provider, ims)
        {
        }

        protected DataImportDialog(string title, string filter, DatabaseProvider provider, IMessageService ims)
            : base(title, "Import", provider, ims)
        {
            path = AddPath("File", () => Browse(new OpenFileDialog { Filter = filter }));
            // The list can't be typed into, so the target is always one of the names TableNames
            // gives. The first name is preselected when there is any.
            table = Add("Into table", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            table.Items.AddRange(TableNames());
            if (table.Items.Count > 0)
                table.SelectedIndex = 0;
        }

        protected override void Run()
        {
            ImportRows(table.Text, ReadFile(path.Text));
        }

        /// <summary>
        /// Each column is added by name alone, so it holds strings. A duplicate header name makes
        /// Columns.Add throw. A line with more fields than there are columns makes Rows.Add throw,
        /// while a shorter line leaves the remaining columns DBNull.
        /// </summary>
        protected virtual DataTable ReadFile(string fileName)
        {
            DataTable data = new DataTable();
            // TrimWhiteSpace is on by default in the parser, so turning it off keeps spaces around
            // a field as part of its value.
            using (TextFieldParser parser = new TextFieldParser(fileName) { Delimiters = new[] { "," }, TrimWhiteSpace = false })
            {
                foreach (string name in parser.ReadFields())
                    data.Columns.Add(name);
                while (!parser.EndOfData)
                    data.Rows.Add(parser.ReadFields());
            }
            return data;
        }
    }
}
