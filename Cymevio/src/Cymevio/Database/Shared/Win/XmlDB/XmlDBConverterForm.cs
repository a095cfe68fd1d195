using System.Data;
using System.Windows.Forms;
using Cymevio.Database.Main.Dialogs;

namespace Cymevio.Database.Shared.Win.XmlDB
{
    /// <summary>
    /// Converts an XML file to the XmlDB format: the DataSet that the file reads as, written with
    /// its schema, so that its tables and column types travel with the rows.
    /// </summary>
    public class XmlDBConverterForm : ToolDialog
    {
        private const string Filter = "XML files (*.xml)|*.xml";
        private readonly TextBox source;
        private readonly TextBox target;

        public XmlDBConverterForm()
            : base("XML to XmlDB", "Convert", null, null)
        {
            source = AddPath("XML file", () => Browse(new OpenFileDialog { Filter = Filter }));
            target = AddPath("XmlDB file", () => Browse(new SaveFileDialog { Filter = Filter }));
        }

        protected override void Run()
        {
            DataSet data = new DataSet();
            data.ReadXml(source.Text);
            data.WriteXml(target.Text, XmlWriteMode.WriteSchema);
        }
    }
}
