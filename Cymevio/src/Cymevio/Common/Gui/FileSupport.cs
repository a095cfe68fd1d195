namespace Cymevio.Common.Gui
{
    /// <summary>
    /// The kinds of query file the program saves.
    /// </summary>
    public enum FileSupport
    {
        SQL,
        JSON,
        LINQ2EF
    }
}
