// Stand-in for R.NET's LateBoundUnmanagedDll: the folder of R's native libraries.
namespace RDotNet
{
    public static class LateBoundUnmanagedDll
    {
        public static void SetDllDirectory(string path)
        {
        }
    }
}
