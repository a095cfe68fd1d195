using System.Drawing;
using System.Windows.Forms;

namespace Cymevio.Common.Windows
{
    /// <summary>
    /// A sunken horizontal line that separates parts of a dialog.
    /// </summary>
    public class SingleLine : Control
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            int y = Height / 2;
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, y, Width, y);
            e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, y + 1, Width, y + 1);
        }
    }
}
