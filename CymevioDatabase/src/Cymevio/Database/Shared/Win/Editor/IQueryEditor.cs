using Cymevio.Database.Provider;

namespace Cymevio.Database.Shared.Win.Editor
{
    /// <summary>
    /// An editor tab that runs queries on the current connection; its text editor tells it when
    /// the document changes.
    /// </summary>
    public interface IQueryEditor
    {
        void OnConnection(DatabaseProvider provider);

        void DocumentChanged(string fileName);
    }
}
