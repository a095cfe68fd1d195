/*
 * A dialog that saves a piece of code as a snippet file. The name typed in, trimmed, plus "." and
 * ext becomes the file name in the folder basePath, which is created if needed. The dialog closes
 * with OK only once the file has been written.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Logic.Gui.Snippet.Dialogs
{
    /// <summary>
    /// Asks for a name and saves the code as the snippet file name.ext in the snippet folder.
    /// </summary>
    public class TemplateSetupDialog : Form
    {
        private readonly TextBox name = new TextBox { Bounds = new Rectangle(60, 12, 260, 22) };

        public TemplateSetupDialog(IMessageService ims, string code, string basePath, string ext)
        {
            Text = "Save as Snippet";
            ClientSize = new Size(332, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // OK has no DialogResult of its own, so the dialog stays open until its click handler
            // sets one after a successful write.
            Button ok = new Button { Text = "OK", Bounds = new Rectangle(164, 46, 75, 24) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(245, 46, 75, 24) };
            Controls.AddRange(new Control[] { new Label { Text = "Name:", Bounds = new Rectangle(10, 15, 48, 20) }, name, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            ok.Click += (s, e) =>
            {
                // A blank name is ignored and the dialog stays open.
                if (name.Text.Trim().Length == 0)
                    return;
                try
                {
                    Directory.CreateDirectory(basePath);
                    // For example, the name " joins " with ext "sql" gives the file joins.sql in
                    // basePath; an existing file of that name is overwritten.
                    System.IO.File.WriteAllText(Path.Combine(basePath, name.Text.Trim() + "." + ext), code);
                    DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    // When the write fails, the error is shown and the dialog stays open, so the
                    // user can try another name.
                    ims.ShowErrorDialog(ex);
                }
            };
        }
    }
}
