namespace Cymevio.Database.Shared.Win.Editor
{
    /// <summary>
    /// The language an AdvancedQueryTextEditor edits.
    /// </summary>
    public enum QueryEditorType
    {
        SQL,
        CSharpLINQToEF,
        VBNetLinq,
        VBNetScript
    }
}
