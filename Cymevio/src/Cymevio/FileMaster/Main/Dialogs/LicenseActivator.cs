/*
 * Shows a small dialog that takes a licence key and activates it for the program path given at
 * construction. A successful activation rereads the licence information and closes the dialog with
 * OK. A rejected key shows a warning and leaves the dialog open for another try. SetInfo fills the
 * title and the text above the key box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cymevio.FileMaster.Main.Dialogs
{
    /// <summary>
    /// Takes a licence key and asks the licensing runtime to activate it.
    /// </summary>
    public class LicenseActivator : Form
    {
        private readonly string appPath;
        /// <summary>
        /// The width is capped at 380 with no height cap, so long text wraps onto more lines.
        /// </summary>
        private readonly Label info = new Label { AutoSize = true, MaximumSize = new Size(380, 0) };
        private readonly TextBox key = new TextBox { Width = 380 };

        public LicenseActivator(string appPath)
        {
            this.appPath = appPath;
            ClientSize = new Size(400, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(8) };
            panel.Controls.AddRange(new Control[] { info, new Label { Text = "Licence key:", AutoSize = true }, key });
            // The button has no DialogResult of its own, so a click closes nothing until
            // activation succeeds.
            Button activate = new Button { Text = "Activate", Dock = DockStyle.Bottom };
            activate.Click += new EventHandler(activate_Click);
            AcceptButton = activate;
            Controls.Add(panel);
            Controls.Add(activate);
        }

        public void SetInfo(string product, string version, string text)
        {
            // For example product "X" and version "1.0" give the title "X 1.0 Activation".
            Text = product + " " + version + " Activation";
            info.Text = text;
        }

        private void activate_Click(object sender, EventArgs e)
        {
            // Spaces around the key are trimmed before it is handed over together with the program
            // path.
            if (IntelliLock.Licensing.License.CurrentLicense.Activate(key.Text.Trim(), appPath))
            {
                // The licence state is reread before the dialog reports OK, so callers see the new
                // licence.
                LicenseManager.ReadLicenseInformation();
                DialogResult = DialogResult.OK;
            }
            else
                MessageBox.Show(this, "The licence key was not accepted.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
