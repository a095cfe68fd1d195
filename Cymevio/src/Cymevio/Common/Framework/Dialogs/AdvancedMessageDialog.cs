using System;
using System.Windows.Forms;

namespace Cymevio.Common.Framework.Dialogs
{
    /// <summary>
    /// The program's error message box.
    /// </summary>
    public static class AdvancedMessageDialog
    {
        /// <summary>
        /// Shows msg, the exception's own message when it differs, and info below them.
        /// </summary>
        public static void ShowErrorDialog(Form owner, string msg, Exception exp, string info)
        {
            if (exp != null && exp.Message != msg)
                msg += Environment.NewLine + exp.Message;
            MessageBox.Show(owner, msg + Environment.NewLine + Environment.NewLine + info, Application.ProductName,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
