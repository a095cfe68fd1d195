// Stand-in for DevComponents DotNetBar SuperGrid: the namespace, which callers import without using a type from it.
namespace DevComponents.DotNetBar.SuperGrid
{
    internal static class Namespace
    {
    }
}
