namespace Cymevio.Common.Framework.Common
{
    /// <summary>
    /// Titles of the workbench's tabs.
    /// </summary>
    public static class Titles
    {
        public const string Data = "Data";
        public const string Relationships = "Relationships";
    }
}
