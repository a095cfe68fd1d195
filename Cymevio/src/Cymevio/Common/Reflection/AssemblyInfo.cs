using System;
using System.Reflection;

namespace Cymevio.Common.Reflection
{
    /// <summary>
    /// The product, version and copyright that an assembly's attributes give.
    /// </summary>
    public class AssemblyInfo
    {
        private readonly Assembly assembly;

        public AssemblyInfo(Assembly assembly)
        {
            this.assembly = assembly;
        }

        public string AssemblyProduct
        {
            get { return Get<AssemblyProductAttribute>()?.Product; }
        }

        public string AssemblyVersion
        {
            get { return assembly.GetName().Version.ToString(); }
        }

        public string AssemblyCopyright
        {
            get { return Get<AssemblyCopyrightAttribute>()?.Copyright; }
        }

        private T Get<T>() where T : Attribute
        {
            return (T)Attribute.GetCustomAttribute(assembly, typeof(T));
        }
    }
}
