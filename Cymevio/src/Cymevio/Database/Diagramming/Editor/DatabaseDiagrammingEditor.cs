using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Cymevio.Database.Diagramming.Editor
{
    /// <summary>
    /// The relations diagram: paints the table shapes and the lines between them, and scrolls when
    /// they do not fit.
    /// </summary>
    public class DatabaseDiagrammingEditor : Panel
    {
        public DatabaseDiagrammingEditor()
        {
            AutoScroll = true;
            BackColor = Color.White;
            DoubleBuffered = true;
        }

        public List<TableShape> Shapes { get; } = new List<TableShape>();

        public List<TableConnection> Connections { get; } = new List<TableConnection>();

        /// <summary>
        /// The height of one text line of a shape.
        /// </summary>
        public int RowHeight
        {
            get { return Font.Height + 2; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            foreach (TableShape s in Shapes)
            {
                Rectangle r = s.Bounds;
                g.FillRectangle(Brushes.LightSteelBlue, r.X, r.Y, r.Width, RowHeight + 2);
                g.DrawRectangle(Pens.DimGray, r);
                int y = r.Y + 2;
                foreach (string line in s.Lines)
                {
                    g.DrawString(line, Font, Brushes.Black, r.X + 4, y);
                    y += RowHeight;
                }
            }
            // Lines go over the boxes, so one that crosses a box shows it.
            foreach (TableConnection c in Connections)
            {
                Rectangle a = c.From.Bounds, b = c.To.Bounds;
                if (c.From == c.To)
                    g.DrawArc(Pens.SteelBlue, a.Right - 12, a.Top - 12, 24, 24, 180, 270);
                else
                {
                    // Bowed to one side, so lines between boxes of one row do not run into each other.
                    PointF p = Edge(a, b), q = Edge(b, a);
                    float dx = (q.X - p.X) / 3, dy = (q.Y - p.Y) / 3;
                    g.DrawBezier(Pens.SteelBlue, p, new PointF(p.X + dx + dy, p.Y + dy - dx), new PointF(q.X - dx + dy, q.Y - dy - dx), q);
                }
            }
        }

        /// <summary>
        /// Where the line from the centre of r to the centre of to leaves r.
        /// </summary>
        private static PointF Edge(Rectangle r, Rectangle to)
        {
            float x = r.X + r.Width / 2f, y = r.Y + r.Height / 2f;
            float dx = to.X + to.Width / 2f - x, dy = to.Y + to.Height / 2f - y;
            float t = Math.Min(r.Width / 2f / Math.Abs(dx), r.Height / 2f / Math.Abs(dy));
            return new PointF(x + t * dx, y + t * dy);
        }
    }
}
