using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Main.Dialogs
{
    /// <summary>
    /// Writes a table's rows to a file: XML with its schema for .xml, an HTML page for .html or .htm,
    /// else CSV with a line of column names.
    /// </summary>
    public class DataExportDialog : ToolDialog
    {
        private readonly string tableName;
        private readonly TextBox path;

        private DataExportDialog(DatabaseProvider provider, string tableName, IMessageService ims)
            : base("Export " + tableName, "Export", provider, ims)
        {
            this.tableName = tableName;
            path = AddPath("File (.csv, .html or .xml)", () => Browse(new SaveFileDialog
                { Filter = "CSV (*.csv)|*.csv|HTML (*.html)|*.html|XML (*.xml)|*.xml", FileName = tableName }));
            path.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), tableName + ".csv");
            ClientSize = new Size(420, 140);
        }

        /// <summary>
        /// Shows the dialog for the table, owned by owner (or by none).
        /// </summary>
        public static void Show(DatabaseProvider provider, IWin32Window owner, string tableName, IMessageService ims)
        {
            using (DataExportDialog dialog = new DataExportDialog(provider, tableName, ims))
                dialog.ShowDialog(owner);
        }

        protected override void Run()
        {
            Export(provider, tableName, path.Text);
        }

        /// <summary>
        /// Writes the table's rows to the file in the form its extension names: XML with its schema,
        /// an HTML page, or else CSV.
        /// </summary>
        internal static void Export(DatabaseProvider provider, string tableName, string file)
        {
            DataTable table = provider.ExecuteSelectAsDS("SELECT * FROM " + provider.QuoteName(tableName)).Tables[0];
            table.TableName = tableName;
            string extension = Path.GetExtension(file).ToLowerInvariant();
            if (extension == ".xml")
                table.WriteXml(file, XmlWriteMode.WriteSchema);
            else
                System.IO.File.WriteAllText(file, extension.StartsWith(".htm") ? ToHtml(table) : ToCsv(table));
        }

        /// <summary>
        /// A line of the column names, then a line for each row; a value holding a comma, quote or
        /// line break is quoted.
        /// </summary>
        private static string ToCsv(DataTable table)
        {
            Func<string, string> quote = s => s.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? s : "\"" + s.Replace("\"", "\"\"") + "\"";
            StringBuilder csv = new StringBuilder();
            csv.AppendLine(string.Join(",", table.Columns.Cast<DataColumn>().Select(c => quote(c.ColumnName))));
            foreach (DataRow row in table.Rows)
                csv.AppendLine(string.Join(",", row.ItemArray.Select(v => quote(ToText(v)))));
            return csv.ToString();
        }

        private static string ToHtml(DataTable table)
        {
            Func<object, string> encode = v => WebUtility.HtmlEncode(ToText(v));
            StringBuilder html = new StringBuilder("<html><head><meta charset=\"utf-8\"><title>" + encode(table.TableName)
                + "</title></head><body><table border=\"1\">");
            html.AppendLine("<tr>" + string.Concat(table.Columns.Cast<DataColumn>().Select(c => "<th>" + encode(c.ColumnName) + "</th>")) + "</tr>");
            foreach (DataRow row in table.Rows)
                html.AppendLine("<tr>" + string.Concat(row.ItemArray.Select(v => "<td>" + encode(v) + "</td>")) + "</tr>");
            return html.Append("</table></body></html>").ToString();
        }

        /// <summary>
        /// A value as text; binary values in base 64.
        /// </summary>
        private static string ToText(object value)
        {
            return value is byte[] bytes ? Convert.ToBase64String(bytes) : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
