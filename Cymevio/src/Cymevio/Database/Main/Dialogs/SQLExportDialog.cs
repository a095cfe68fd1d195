/*
 * Builds an SQL script from the checked tables. Run first copies the dialog's choices into the
 * settings, then opens the file and walks the checked tables in list order. For each table it
 * writes the definition and/or the rows, then a blank line. WriteRows reads the whole table and
 * prints one INSERT per row, and Literal turns each cell into SQL text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Main.Dialogs
{
    /// <summary>
    /// Writes a script of the chosen tables to a file: for each, as the settings choose, its CREATE
    /// TABLE statement and an INSERT statement for each row. The choices are kept in the settings.
    /// </summary>
    public class SQLExportDialog : ToolDialog
    {
        private readonly SqlExportSettings settings;
        private readonly CheckedListBox tables;
        private readonly CheckBox createTable;
        private readonly CheckBox insertData;
        private readonly TextBox path;

        /// <summary>
        /// The tables in items are checked, all when it is null.
        /// </summary>
        public SQLExportDialog(IMessageService ims, DatabaseProvider provider, List<DbBaseData> items, SqlExportSettings settings)
            : base("SQL Export", "Export", provider, ims)
        {
            this.settings = settings;
            ClientSize = new Size(420, 400);
            tables = AddTables(items);
            createTable = Add("", new CheckBox { Text = "CREATE TABLE statements", Checked = settings.CreateTable });
            insertData = Add("", new CheckBox { Text = "INSERT statements for the rows", Checked = settings.InsertData });
            path = AddPath("Script file", () => Browse(new SaveFileDialog { Filter = "SQL files (*.sql)|*.sql" }));
            path.Text = settings.FileName;
        }

        protected override void Run()
        {
            // The choices are stored before the file is opened, so they are kept even when the
            // writer throws on a bad path.
            settings.CreateTable = createTable.Checked;
            settings.InsertData = insertData.Checked;
            settings.FileName = path.Text;
            using (StreamWriter writer = new StreamWriter(path.Text))
            {
                foreach (string name in tables.CheckedItems)
                {
                    if (settings.CreateTable)
                        writer.WriteLine(provider.GetTableDefinition(new TableData { Name = name }));
                    if (settings.InsertData)
                        WriteRows(writer, name);
                    // Separates tables in the script; it is written even when both boxes are
                    // unchecked.
                    writer.WriteLine();
                }
            }
        }

        private void WriteRows(TextWriter writer, string name)
        {
            DataTable rows = provider.ExecuteSelectAsDS("SELECT * FROM " + provider.QuoteName(name)).Tables[0];
            // The prefix is built once per table, and its column order is that of ItemArray, so
            // each value lands under its own column.
            string insert = "INSERT INTO " + provider.QuoteName(name) + " ("
                + string.Join(", ", rows.Columns.Cast<DataColumn>().Select(c => provider.QuoteName(c.ColumnName))) + ") VALUES (";
            foreach (DataRow row in rows.Rows)
                writer.WriteLine(insert + string.Join(", ", row.ItemArray.Select(Literal)) + ");");
        }

        /// <summary>
        /// The value as an SQL literal: NULL, a number, TRUE or FALSE, X'hex' for bytes, else a quoted string.
        /// </summary>
        private static string Literal(object value)
        {
            // A DBNull gives TypeCode.DBNull, which falls outside the numeric range below, so the
            // order of the checks only matters for readability.
            TypeCode type = Convert.GetTypeCode(value);
            if (value is DBNull)
                return "NULL";
            if (value is bool b)
                return b ? "TRUE" : "FALSE";
            if (value is byte[] bytes)
                return "X'" + BitConverter.ToString(bytes).Replace("-", "") + "'";
            // This range covers the integer, floating and decimal types; invariant culture keeps a
            // dot as the separator, so 12.5m gives 12.5. Char lies just below SByte, so it is
            // quoted.
            if (type >= TypeCode.SByte && type <= TypeCode.Decimal)
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            // FFFFFFF drops trailing zero digits of the fraction; TrimEnd makes sure no lone dot
            // is left when the fraction is zero.
            string text = value is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture).TrimEnd('.')
                : Convert.ToString(value, CultureInfo.InvariantCulture);
            // Quotes are doubled, so O'Neil becomes 'O''Neil'.
            return "'" + text.Replace("'", "''") + "'";
        }
    }
}
