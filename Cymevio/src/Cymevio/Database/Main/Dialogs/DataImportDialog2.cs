/*
 * Wraps the CSV import in the program's progress window. Run opens the window around the base
 * import and always closes it, and Progress forwards only changed percentages.
 */
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Main.Dialogs
{
    /// <summary>
    /// The CSV import that shows its progress in the program's progress window.
    /// </summary>
    public class DataImportDialog2 : DataImportDialog
    {
        private readonly IProgressBarService progress;
        private int shown;

        public DataImportDialog2(DatabaseProvider provider, IMessageService ims, IProgressBarService progress)
            : base(provider, ims)
        {
            this.progress = progress;
        }

        protected override void Run()
        {
            // The count is reset for each run, so a new import's first percentage is shown even
            // when it equals the last one shown before.
            shown = 0;
            progress.Start(null, Text, "Importing...");
            try
            {
                base.Run();
            }
            finally
            {
                // The window is closed even when reading or importing throws.
                progress.Stop();
            }
        }

        protected override void Progress(int percent)
        {
            // A repeated percentage is skipped; for example, 3, 3, 4 causes two updates.
            if (percent == shown)
                return;
            shown = percent;
            progress.StatusInfo(percent, percent + "%");
        }
    }
}
