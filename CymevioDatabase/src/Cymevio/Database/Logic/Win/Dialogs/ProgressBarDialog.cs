using System;
using System.Drawing;
using System.Windows.Forms;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Logic.Win.Dialogs
{
    /// <summary>
    /// A small window with a message and a progress bar from 0 to 100, shown while a task runs.
    /// </summary>
    public class ProgressBarDialog : Form
    {
        private readonly Label label = new Label { Dock = DockStyle.Top, Height = 24 };
        private readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Top };

        public ProgressBarDialog(string title, IProgressService cancelService)
        {
            Text = title;
            ClientSize = new Size(360, 60);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(bar);
            Controls.Add(label);
        }

        /// <summary>
        /// Sets the bar to value and shows msg at once, also while the caller keeps the thread busy.
        /// </summary>
        public void StepValue(int value, string msg)
        {
            bar.Value = Math.Min(value, 100);
            label.Text = msg;
            Refresh();
        }

        /// <summary>
        /// Moves the bar on by step.
        /// </summary>
        public void StepContinue(int step, string msg)
        {
            StepValue(bar.Value + step, msg);
        }

        public void CloseDialog()
        {
            Close();
        }
    }
}
