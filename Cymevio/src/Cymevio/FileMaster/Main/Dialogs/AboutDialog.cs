/*
 * Shows a fixed-size About box whose logo and labels stack top to bottom above an OK button. The
 * caller fills it through the setters before showing it: each setter writes one control, and
 * SetTitle and SetVersion add a fixed prefix.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Cymevio.FileMaster.Main.Dialogs
{
    /// <summary>
    /// The About box: logo, product, version, licence and copyright.
    /// </summary>
    public class AboutDialog : Form
    {
        private readonly PictureBox logo = new PictureBox { Size = new Size(48, 48), SizeMode = PictureBoxSizeMode.Zoom };
        /// <summary>
        /// The product name uses the default control font in bold.
        /// </summary>
        private readonly Label productName = new Label { AutoSize = true, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        private readonly Label version = new Label { AutoSize = true };
        private readonly Label licenseInfo = new Label { AutoSize = true };
        private readonly Label copyright = new Label { AutoSize = true };

        public AboutDialog()
        {
            // Fixed border without minimise or maximise buttons, kept off the taskbar and centred
            // on its owner.
            ClientSize = new Size(360, 220);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(12) };
            // The flow panel stacks the logo and labels in the order given here.
            panel.Controls.AddRange(new Control[] { logo, productName, version, licenseInfo, copyright });
            // Its OK result closes a modally shown dialog with OK, and as AcceptButton it also
            // answers Enter.
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            AcceptButton = ok;
            Controls.Add(panel);
            // Added last, the button is docked first, so it takes the bottom strip before the
            // panel fills what is left.
            Controls.Add(ok);
        }

        public void SetTitle(string title)
        {
            Text = "About " + title;
        }

        public void SetLogo(Image image)
        {
            logo.Image = image;
        }

        public void SetProductName(string name)
        {
            productName.Text = name;
        }

        public void SetVersion(string text)
        {
            // For example "2.1" shows as "Version 2.1".
            version.Text = "Version " + text;
        }

        public void SetLicenseInfo(string text)
        {
            licenseInfo.Text = text;
        }

        public void Copyright(string text)
        {
            copyright.Text = text;
        }
    }
}
