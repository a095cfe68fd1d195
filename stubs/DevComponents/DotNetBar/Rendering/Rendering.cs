// Stand-in for DevComponents DotNetBar rendering: the global colour scheme that bars are painted with.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Rendering
{
    public enum eOffice2007ColorScheme { Blue, Black, Silver, VistaGlass }

    public static class GlobalManager
    {
        public static Office2007Renderer Renderer { get; set; } = new Office2007Renderer();
    }

    public class Office2007Renderer
    {
        public Office2007ColorTable ColorTable { get; set; } = new Office2007ColorTable(eOffice2007ColorScheme.Blue, Color.Empty);
    }

    public class Office2007ColorTable
    {
        internal Office2007ColorTable(eOffice2007ColorScheme scheme, Color tint)
        {
            InitialColorScheme = scheme;
            Color c = scheme == eOffice2007ColorScheme.Black ? Color.FromArgb(160, 160, 160)
                : scheme == eOffice2007ColorScheme.Silver ? Color.FromArgb(208, 212, 221)
                : scheme == eOffice2007ColorScheme.VistaGlass ? Color.FromArgb(222, 232, 245)
                : Color.FromArgb(191, 219, 255);
            // One bar colour stands in for DotNetBar's full colour table; a tint is averaged in
            // per channel, so Blue tinted (255,0,0) gives (223,109,127).
            BarBackground = tint.IsEmpty ? c : Color.FromArgb((c.R + tint.R) / 2, (c.G + tint.G) / 2, (c.B + tint.B) / 2);
        }

        public eOffice2007ColorScheme InitialColorScheme { get; }
        internal Color BarBackground { get; }
    }

    /// <summary>Paints tool strip backgrounds in the current scheme's bar colour.</summary>
    internal class SchemeRenderer : ToolStripProfessionalRenderer
    {
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            using (SolidBrush brush = new SolidBrush(GlobalManager.Renderer.ColorTable.BarBackground))
                e.Graphics.FillRectangle(brush, e.AffectedBounds);
        }
    }
}
