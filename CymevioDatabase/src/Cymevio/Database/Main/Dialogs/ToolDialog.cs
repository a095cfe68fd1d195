using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Main.Dialogs
{
    /// <summary>
    /// Base of the import and export dialogs: fields stacked from the top and a button that runs
    /// the tool. The dialog closes when the tool has run; an error is shown and leaves it open.
    /// </summary>
    public abstract class ToolDialog : Form
    {
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel
        {
            Dock = DockStyle.Fill,
            FlowDirection = FlowDirection.TopDown,
            WrapContents = false,
            Padding = new Padding(8)
        };
        protected readonly DatabaseProvider provider;
        protected readonly IMessageService ims;

        protected ToolDialog(string title, string action, DatabaseProvider provider, IMessageService ims)
        {
            this.provider = provider;
            this.ims = ims;
            Text = title;
            ClientSize = new Size(420, 330);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Button run = new Button { Text = action, Dock = DockStyle.Bottom, Height = 30 };
            run.Click += new EventHandler(run_Click);
            AcceptButton = run;
            Controls.Add(panel);
            Controls.Add(run);
        }

        protected abstract void Run();

        private void run_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                Run();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                if (ims != null)
                    ims.ShowErrorDialog(ex);
                else
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Adds the control under a label with the given text.
        /// </summary>
        protected T Add<T>(string label, T control) where T : Control
        {
            panel.Controls.Add(new Label { Text = label, AutoSize = true });
            control.Width = 390;
            panel.Controls.Add(control);
            return control;
        }

        /// <summary>
        /// Adds a path box and a button that fills it from browse (null when the user cancels).
        /// </summary>
        protected TextBox AddPath(string label, Func<string> browse)
        {
            TextBox box = Add(label, new TextBox());
            Button button = new Button { Text = "Browse..." };
            button.Click += (s, e) => box.Text = browse() ?? box.Text;
            panel.Controls.Add(button);
            return box;
        }

        protected string Browse(FileDialog dialog)
        {
            using (dialog)
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
        }

        protected string[] TableNames()
        {
            provider.LoadTableList(false);
            return provider.Server.CurrentDatabase.Tables.Select(t => t.Name).ToArray();
        }

        /// <summary>
        /// Adds a list of the current database's tables; those in items are checked, all when it is null.
        /// </summary>
        protected CheckedListBox AddTables(List<DbBaseData> items)
        {
            CheckedListBox list = Add("Tables", new CheckedListBox { Height = 140, CheckOnClick = true });
            foreach (string name in TableNames())
                list.Items.Add(name, items == null || items.Exists(i => i.Name == name));
            return list;
        }

        /// <summary>
        /// Inserts the rows of source into the table, its columns matched by name. Text values are
        /// converted to the table's column types (an empty one stays empty in a text column and is NULL
        /// in any other, binary data is in base 64); every value is a parameter.
        /// </summary>
        protected void ImportRows(string table, DataTable source)
        {
            DataColumnCollection target = provider.ExecuteSelectAsDS("SELECT * FROM " + provider.QuoteName(table) + " WHERE 1 = 0").Tables[0].Columns;
            DataColumn[] columns = source.Columns.Cast<DataColumn>().ToArray();
            string sql = "INSERT INTO " + provider.QuoteName(table) + " (" + string.Join(", ", columns.Select(c => provider.QuoteName(c.ColumnName)))
                + ") VALUES (" + string.Join(", ", columns.Select(c => "@p" + c.Ordinal)) + ")";
            for (int i = 0; i < source.Rows.Count; i++)
            {
                DataRow row = source.Rows[i];
                provider.ExecuteNonQuery(sql, columns.Select(c => ToType(row[c], target[c.ColumnName]?.DataType ?? typeof(object))).ToArray());
                Progress((i + 1) * 100 / source.Rows.Count);
            }
        }

        /// <summary>
        /// Called by ImportRows after each row with the share of rows done, in percent.
        /// </summary>
        protected virtual void Progress(int percent)
        {
        }

        private static object ToType(object value, Type type)
        {
            if (!(value is string text) || type == typeof(string) || type == typeof(object))
                return value;
            if (text.Length == 0)
                return DBNull.Value;
            return type == typeof(byte[]) ? Convert.FromBase64String(text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
