using Cymevio.Common.Framework.Settings;
using Cymevio.Framework.Query;

namespace Cymevio.Framework.Services
{
    /// <summary>
    /// What the workbench offers the editors it hosts.
    /// </summary>
    public interface IEditorService
    {
        EditorSettings EditorSettings { get; }

        string GetSnippetPath(QueryType qtype, string name);
    }
}
