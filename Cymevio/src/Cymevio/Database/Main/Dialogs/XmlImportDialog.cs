using System.Data;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Main.Dialogs
{
    /// <summary>
    /// Adds the rows of an XML file to a table: the rows are those of the file's first table as a
    /// DataSet reads it (with its schema when the file holds one).
    /// </summary>
    public class XmlImportDialog : DataImportDialog
    {
        public XmlImportDialog(DatabaseProvider provider, IMessageService ims)
            : base("Import XML", "XML files (*.xml)|*.xml", provider, ims)
        {
        }

        protected override DataTable ReadFile(string fileName)
        {
            DataSet data = new DataSet();
            data.ReadXml(fileName);
            return data.Tables[0];
        }
    }
}
