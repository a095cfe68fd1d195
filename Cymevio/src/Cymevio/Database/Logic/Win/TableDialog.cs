using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cymevio.Database.Logic.Win
{
    /// <summary>
    /// Base of the table tools' dialogs: fields at the top, a grid below them and a row of buttons at
    /// the bottom. OK closes the dialog once Apply succeeds.
    /// </summary>
    public class TableDialog : Form
    {
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel
        {
            Dock = DockStyle.Bottom,
            FlowDirection = FlowDirection.RightToLeft,
            AutoSize = true
        };

        public TableDialog(string title, bool apply)
        {
            Text = title;
            Size = new Size(560, 420);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            Button cancel = AddButton(apply ? "Cancel" : "Close", null);
            cancel.DialogResult = DialogResult.Cancel;
            CancelButton = cancel;
            if (apply)
                AcceptButton = AddButton("OK", () =>
                {
                    if (Apply())
                        DialogResult = DialogResult.OK;
                });
            Controls.Add(buttons);
        }

        protected virtual bool Apply()
        {
            return true;
        }

        /// <summary>
        /// Adds a button left of those added before; it is named "btn" and its text without spaces.
        /// </summary>
        protected Button AddButton(string text, Action click)
        {
            Button button = new Button { Name = "btn" + text.Replace(" ", ""), Text = text, AutoSize = true };
            if (click != null)
                button.Click += (s, e) => click();
            buttons.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Adds a labelled text box below the fields added before.
        /// </summary>
        protected TextBox AddField(string label, string name)
        {
            TextBox box = new TextBox { Name = name, Dock = DockStyle.Fill };
            AddRow(label, box);
            return box;
        }

        protected CheckBox AddCheck(string text, string name, bool value)
        {
            CheckBox check = new CheckBox { Name = name, Text = text, Checked = value, Dock = DockStyle.Fill };
            AddRow("", check);
            return check;
        }

        /// <summary>
        /// Adds a grid that fills the rest of the dialog; add it after the fields.
        /// </summary>
        protected DataGridView AddGrid(bool readOnly)
        {
            DataGridView grid = new DataGridView { Name = "grid", Dock = DockStyle.Fill, ReadOnly = readOnly, AllowUserToAddRows = !readOnly,
                AllowUserToDeleteRows = !readOnly, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            Controls.Add(grid);
            grid.BringToFront();
            return grid;
        }

        private void AddRow(string label, Control control)
        {
            Panel row = new Panel { Dock = DockStyle.Top, Height = 28, Padding = new Padding(6, 4, 6, 0) };
            row.Controls.Add(control);
            row.Controls.Add(new Label { Text = label, Dock = DockStyle.Left, Width = 110 });
            Controls.Add(row);
            row.BringToFront();
        }
    }
}
