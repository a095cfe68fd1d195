// Stand-in for the protection tool's attribute that marks what its obfuscator leaves alone; it only stores its settings.
using System;

namespace ProtectionAttributes
{
    [AttributeUsage(AttributeTargets.All)]
    internal class ObfuscationControlAttribute : Attribute
    {
        public bool Exclude { get; set; }

        public bool ApplyToMembers { get; set; }

        public bool StripAfterObfuscation { get; set; }
    }
}
