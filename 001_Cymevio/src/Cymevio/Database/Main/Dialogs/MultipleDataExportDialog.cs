using System;
using System.Data;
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
            {
                DataTable table = provider.ExecuteSelectAsDS("SELECT * FROM " + provider.QuoteName(name)).Tables[0];
                table.TableName = name;
                string file = Path.Combine(folder.Text, name + "." + format.Text.ToLower());
                if (format.Text == "XML")
                    table.WriteXml(file, XmlWriteMode.WriteSchema);
                else
                    System.IO.File.WriteAllText(file, format.Text == "CSV" ? ToCsv(table) : ToHtml(table));
            }
        }

        private static string ToCsv(DataTable table)
        {
            StringBuilder csv = new StringBuilder();
            csv.AppendLine(string.Join(",", table.Columns.Cast<DataColumn>().Select(c => Quote(c.ColumnName))));
            foreach (DataRow row in table.Rows)
                csv.AppendLine(string.Join(",", row.ItemArray.Select(v => Quote(ToText(v)))));
            return csv.ToString();
        }

        private static string ToText(object value)
        {
            return value is byte[] bytes ? Convert.ToBase64String(bytes) : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static string Quote(string field)
        {
            return field.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? field : "\"" + field.Replace("\"", "\"\"") + "\"";
        }

        private static string ToHtml(DataTable table)
        {
            StringBuilder html = new StringBuilder("<html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(table.TableName)
                + "</title></head><body><table border=\"1\"><tr>");
            foreach (DataColumn column in table.Columns)
                html.Append("<th>" + WebUtility.HtmlEncode(column.ColumnName) + "</th>");
            foreach (DataRow row in table.Rows)
                html.Append("</tr><tr>" + string.Concat(row.ItemArray.Select(v => "<td>" + WebUtility.HtmlEncode(ToText(v)) + "</td>")));
            return html.Append("</tr></table></body></html>").ToString();
        }
    }
}
