using System;
using System.Windows.Forms;

namespace Cymevio.Framework.Services
{
    /// <summary>
    /// Tells the user about errors and asks simple questions.
    /// </summary>
    public interface IMessageService
    {
        void ShowErrorDialog(string msg);

        void ShowErrorDialog(string msg, Exception exp);

        void ShowErrorDialog(Exception exp);

        DialogResult ShowQuestionDialog(string msg);

        void ShowWarningDialog(string msg);
    }
}
