using System.Data;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Main.Dialogs
{
    /// <summary>
    /// Reads a package that PackageExportDialog wrote into the current database: a table that is
    /// missing is created from its statement, then the rows are added.
    /// </summary>
    public class PackageImportDialog : ToolDialog
    {
        private readonly TextBox path;

        public PackageImportDialog(DatabaseProvider provider, IMessageService ims)
            : base("Import Package", "Import", provider, ims)
        {
            path = AddPath("Package file", () => Browse(new OpenFileDialog { Filter = PackageExportDialog.Filter }));
        }

        protected override void Run()
        {
            DataSet package = new DataSet();
            package.ReadXml(path.Text);
            provider.LoadTableList(true);
            foreach (DataTable table in package.Tables)
            {
                if (!provider.Server.CurrentDatabase.Tables.Exists(t => t.Name == table.TableName))
                    provider.ExecuteNonQuery((string)table.ExtendedProperties[PackageExportDialog.DefinitionKey]);
                ImportRows(table.TableName, table);
            }
            // The tools that follow list the tables created here.
            provider.LoadTableList(true);
        }
    }
}
