using System;

namespace Cymevio.Database.Main.Visualizer
{
    /// <summary>
    /// The advanced data view's settings, kept with the program's settings.
    /// </summary>
    [Serializable]
    public class VisSettings
    {
        /// <summary>
        /// Every other row of the grid is tinted.
        /// </summary>
        public bool AlternateRows = true;

        public bool GridLines = true;
    }
}
