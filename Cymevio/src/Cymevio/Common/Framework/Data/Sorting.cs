namespace Cymevio.Common.Framework.Data
{
    /// <summary>
    /// The order lists are sorted in.
    /// </summary>
    public enum Sorting
    {
        None,
        Ascending,
        Descending
    }
}
