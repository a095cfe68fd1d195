using System;
using System.Windows.Forms;

namespace Cymevio.Common.Framework.Dialogs
{
    /// <summary>
    /// The program's warning message box.
    /// </summary>
    public static class WarningMessageBox
    {
        /// <summary>
        /// Shows msg with the reason, when there is one, below it.
        /// </summary>
        public static void Show(Form owner, string msg, string reason)
        {
            if (!string.IsNullOrEmpty(reason))
                msg += Environment.NewLine + Environment.NewLine + reason;
            MessageBox.Show(owner, msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
