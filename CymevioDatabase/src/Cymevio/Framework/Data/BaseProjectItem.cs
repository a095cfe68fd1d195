using System;

namespace Cymevio.Framework.Data
{
    /// <summary>
    /// Base of every item in a project's tree.
    /// </summary>
    [Serializable]
    public abstract class BaseProjectItem
    {
        public abstract ProjectItemType ItemType { get; }
    }
}
