/*
 * Starts and locates one R engine for the process. CreateRInstance reads R's install folder from
 * the registry, points native DLL loading there and creates the engine under the ID "RDotNet" only
 * while none exists yet. GetREngine looks the engine up by that same ID, so the two strings must
 * match. DisposeREngine catches and ignores any exception.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using Microsoft.Win32;
using RDotNet;
using Cymevio.Database.Query.Engine.Linq;

namespace Cymevio.Database.Query.Engine.LINQ
{
    public static class REngineHelper
    {
        private static REngine engine;

        public static bool CreateRInstance()
        {
            if (engine == null)
            {
                var rPath = GetRPath();
                LateBoundUnmanagedDll.SetDllDirectory(rPath);
                engine = REngine.CreateInstance("RDotNet");
            }
            if (engine == null)
                return false;
            else
                return true;
        }
        public static REngine GetREngine()
        {
            return REngine.GetInstanceFromID("RDotNet");
        }

        public static void DisposeREngine()
        {
            try
            {
                var r2 = GetREngine();
                if (r2 != null)
                {
                }
            }
            catch (Exception)
            {
            }
        }
     

        private static string GetRPath()
        {
            var r = Registry.LocalMachine.OpenSubKey("SOFTWARE\\R-core");
            if (r == null)
            {
                throw new RException("R Registry key for R-core not found.");
            }

            // IntPtr.Size is 8 in a 64-bit process, which needs the R64 key and the x64 binaries.
            var is64Bit = IntPtr.Size == 8;
            var key = is64Bit ? "R64" : "R";
            var subR = r.OpenSubKey(key);
            if (subR == null)
            {
                throw new RException("R Registry key is not found.");
            }

            var current = new Version((string)subR.GetValue("Current Version"));
            var installPath = (string)subR.GetValue("InstallPath");

            var bin = Path.Combine(installPath, "bin");
            // Versions below 2.12 keep the DLLs directly in bin, and later ones use an
            // architecture folder, so version 3.0 in a 64-bit process resolves to InstallPath,
            // then bin, then x64.
            return current < new Version(2, 12) ? bin : Path.Combine(bin, is64Bit ? "x64" : "i386");
        }


    }
}
