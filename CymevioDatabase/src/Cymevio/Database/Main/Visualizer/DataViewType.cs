namespace Cymevio.Database.Main.Visualizer
{
    /// <summary>
    /// The views a table's rows open in: the table list asks for Default or AdvantageView, the
    /// workbench shows them as the standard or the advanced grid; any other value is the tree view.
    /// </summary>
    public enum DataViewType
    {
        StandardGridView,
        StandardSuperGridView,
        TreeView,
        Default = StandardGridView,
        AdvantageView = StandardSuperGridView
    }
}
