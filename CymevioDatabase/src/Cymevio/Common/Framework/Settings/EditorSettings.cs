using System;

namespace Cymevio.Common.Framework.Settings
{
    /// <summary>
    /// The editors' settings, saved with the program's settings.
    /// </summary>
    [Serializable]
    public class EditorSettings
    {
        /// <summary>
        /// Size of an SQL editor's result area, kept between tabs.
        /// </summary>
        public int OutputHeight { get; set; } = 250;

        public int OutputWidth { get; set; }
    }
}
