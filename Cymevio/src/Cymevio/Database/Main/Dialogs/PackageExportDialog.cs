using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Cymevio.Database.Main.Data.Settings;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Main.Dialogs
{
    /// <summary>
    /// Writes the chosen tables as a package: one XML file holding a DataSet with its schema, each
    /// table's rows and, in the table's extended properties, its CREATE TABLE statement.
    /// </summary>
    public class PackageExportDialog : ToolDialog
    {
        public const string Filter = "Package files (*.package)|*.package";

        /// <summary>
        /// The extended property that holds a table's CREATE TABLE statement.
        /// </summary>
        public const string DefinitionKey = "Definition";

        private readonly PackageExportSettings settings;
        private readonly CheckedListBox tables;
        private readonly TextBox path;

        public PackageExportDialog(IMessageService ims, DatabaseProvider provider, List<DbBaseData> items, PackageExportSettings settings)
            : base("Export Package", "Export", provider, ims)
        {
            this.settings = settings;
            tables = AddTables(items);
            path = AddPath("Package file", () => Browse(new SaveFileDialog { Filter = Filter }));
            path.Text = settings.FileName;
        }

        protected override void Run()
        {
            DataSet package = new DataSet("Package");
            foreach (string name in tables.CheckedItems)
            {
                DataTable table = provider.ExecuteSelectAsDS("SELECT * FROM " + provider.QuoteName(name)).Tables[0];
                table.DataSet.Tables.Remove(table);
                table.TableName = name;
                table.ExtendedProperties[DefinitionKey] = provider.GetTableDefinition(new TableData { Name = name });
                package.Tables.Add(table);
            }
            package.WriteXml(path.Text, XmlWriteMode.WriteSchema);
            settings.FileName = path.Text;
        }
    }
}
