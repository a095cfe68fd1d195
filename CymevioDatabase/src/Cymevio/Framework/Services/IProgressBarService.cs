namespace Cymevio.Framework.Services
{
    /// <summary>
    /// Shows the progress of a long task in a small window.
    /// </summary>
    public interface IProgressBarService
    {
        void Start(IProgressService cancelService, string title, string msg);

        /// <summary>
        /// Moves the bar to step (0 to 100) and shows msg.
        /// </summary>
        void StatusInfo(int step, string msg);

        void Stop();
    }
}
