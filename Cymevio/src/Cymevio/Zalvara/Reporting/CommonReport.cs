/*
 * Renders a DataSet as plain text: an underlined title when one is given, then each table's name
 * followed either by a block of "name : value" lines per row when IsKeyValueReport is set, or by a
 * header, a dash rule and the rows padded to column widths. Every cell becomes a string first
 * through Convert.ToString, which gives an empty string for DBNull.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using Cymevio.Database.Reporting;

namespace Cymevio.Zalvara.Reporting
{
    /// <summary>
    /// The report for any data: the title, then each table under its name as a grid of aligned
    /// columns, or as name and value lines for a key-value report.
    /// </summary>
    public class CommonReport : BaseReport
    {
        public override string GetText(DataSet ds, string title)
        {
            StringBuilder page = new StringBuilder();
            if (title.Length > 0)
                page.AppendLine(title).AppendLine(new string('=', title.Length)).AppendLine();
            foreach (DataTable table in ds.Tables)
            {
                page.AppendLine(table.TableName).AppendLine();
                DataColumn[] columns = table.Columns.Cast<DataColumn>().ToArray();
                string[][] rows = table.Rows.Cast<DataRow>().Select(r => r.ItemArray.Select(v => Convert.ToString(v)).ToArray()).ToArray();
                if (IsKeyValueReport)
                {
                    // Names are padded to the longest one so the colons line up; a table with no
                    // columns makes Max throw InvalidOperationException.
                    int width = columns.Max(c => c.ColumnName.Length);
                    foreach (string[] row in rows)
                    {
                        foreach (DataColumn c in columns)
                            page.AppendLine(c.ColumnName.PadRight(width) + " : " + row[c.Ordinal]);
                        page.AppendLine();
                    }
                    continue;
                }
                // Each width is the longest of the column's cells and its name, e.g. name "Id"
                // with cells "7" and "123" gives 3.
                int[] widths = columns.Select(c => rows.Select(r => r[c.Ordinal].Length).Concat(new[] { c.ColumnName.Length }).Max()).ToArray();
                page.AppendLine(Line(columns.Select(c => c.ColumnName).ToArray(), widths));
                page.AppendLine(Line(widths.Select(w => new string('-', w)).ToArray(), widths));
                foreach (string[] row in rows)
                    page.AppendLine(Line(row, widths));
                page.AppendLine();
            }
            return page.ToString();
        }

        private static string Line(string[] values, int[] widths)
        {
            // Cells are joined with two spaces and TrimEnd drops the last column's padding, e.g.
            // ["Id","Name"] with widths [3,5] gives "Id   Name".
            return string.Join("  ", values.Select((v, i) => v.PadRight(widths[i]))).TrimEnd();
        }
    }
}
