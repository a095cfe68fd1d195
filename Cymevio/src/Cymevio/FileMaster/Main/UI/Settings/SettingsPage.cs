/*
 * Builds an options page as one top-down column: the constructor adds a bold title label and the
 * panel, then a subclass constructor calls AddNumber and AddText, each of which appends a caption
 * label and an editor through Add, so fields appear in call order. Each editor's change event
 * pushes its value straight into the setter the subclass passed, so the page itself has no save
 * step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cymevio.FileMaster.Main.UI.Settings
{
    /// <summary>
    /// Base of the options pages: a title, then fields stacked from the top; each change is
    /// written straight into the settings.
    /// </summary>
    public class SettingsPage : UserControl
    {
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel
        {
            Dock = DockStyle.Fill,
            FlowDirection = FlowDirection.TopDown,
            WrapContents = false,
            Padding = new Padding(6)
        };

        protected SettingsPage(string title)
        {
            BackColor = SystemColors.Window;
            panel.Controls.Add(new Label
            {
                Text = title,
                AutoSize = true,
                ForeColor = SystemColors.ActiveCaption,
                Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold),
                Margin = new Padding(0, 3, 0, 12)
            });
            Controls.Add(panel);
        }

        protected void AddNumber(string label, int value, int minimum, Action<int> set)
        {
            NumericUpDown box = Add(label, new NumericUpDown { Minimum = minimum, Maximum = 100000, Width = 100 });
            // The value is set before ValueChanged is hooked up, so showing the page doesn't write
            // the initial value back; a value below minimum or above 100000 makes NumericUpDown
            // throw ArgumentOutOfRangeException.
            box.Value = value;
            box.ValueChanged += (s, e) => set((int)box.Value);
        }

        protected void AddText(string label, string value, Action<string> set)
        {
            // Text is set in the initializer before TextChanged is hooked up, so the initial text
            // isn't written back.
            TextBox box = Add(label, new TextBox { Text = value, Width = 400 });
            box.TextChanged += (s, e) => set(box.Text);
        }

        private T Add<T>(string label, T control) where T : Control
        {
            panel.Controls.Add(new Label { Text = label, AutoSize = true });
            panel.Controls.Add(control);
            return control;
        }
    }
}
