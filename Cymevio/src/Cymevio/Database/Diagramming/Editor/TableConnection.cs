namespace Cymevio.Database.Diagramming.Editor
{
    /// <summary>
    /// A relation's line on the diagram, from the referencing table to the referenced one.
    /// </summary>
    public class TableConnection
    {
        public TableShape From { get; set; }

        public TableShape To { get; set; }
    }
}
