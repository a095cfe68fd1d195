/*
 * Holds at most one progress dialog: Start closes any previous one before showing a new one at
 * step 0, StatusInfo moves it on, and Stop closes and forgets it.
 */
using Cymevio.Database.Logic.Win.Dialogs;
using Cymevio.Framework.Services;

namespace Cymevio.Framework.UI
{
    /// <summary>
    /// Keeps the progress window of the task that is running.
    /// </summary>
    public class ProgressBarManager
    {
        private ProgressBarDialog dialog;

        public void Start(IProgressService cancelService, string title, string msg)
        {
            Stop();
            dialog = new ProgressBarDialog(title, cancelService);
            dialog.Show();
            dialog.StepValue(0, msg);
        }

        /// <summary>
        /// Needs a Start first; after Stop the dialog is null.
        /// </summary>
        public void StatusInfo(int step, string msg)
        {
            dialog.StepValue(step, msg);
        }

        public void Stop()
        {
            dialog?.CloseDialog();
            dialog = null;
        }
    }
}
