using System;
using System.Drawing;
using System.Linq;
using Cymevio.Database.Provider.Data.Database;

namespace Cymevio.Database.Diagramming.Editor
{
    /// <summary>
    /// Builds the shapes of a diagram: table boxes laid out in rows that wrap at the control's width,
    /// and a line per relation.
    /// </summary>
    public class DrawingManager
    {
        private const int Gap = 30;
        private readonly DatabaseDiagrammingEditor control;
        private Point next;
        private int bottom;

        public DrawingManager(DatabaseDiagrammingEditor control)
        {
            this.control = control;
            ClearShapes();
        }

        public void ClearShapes()
        {
            control.Shapes.Clear();
            control.Connections.Clear();
            next = new Point(Gap, Gap);
            bottom = Gap;
            control.AutoScrollMinSize = Size.Empty;
            control.Invalidate();
        }

        /// <summary>
        /// Adds the table's box after the last one, or below every box when the row is full.
        /// </summary>
        public void AddTableShape(TableData table)
        {
            TableShape shape = new TableShape { Table = table };
            Size size;
            using (Graphics g = control.CreateGraphics())
                size = new Size((int)shape.Lines.Max(l => g.MeasureString(l, control.Font).Width) + 8, shape.Lines.Count() * control.RowHeight + 4);
            if (next.X > Gap && next.X + size.Width + Gap > control.ClientSize.Width)
                next = new Point(Gap, bottom + Gap);
            shape.Bounds = new Rectangle(next, size);
            next.X += size.Width + Gap;
            bottom = Math.Max(bottom, shape.Bounds.Bottom);
            control.Shapes.Add(shape);
            control.AutoScrollMinSize = new Size(Math.Max(control.AutoScrollMinSize.Width, next.X), bottom + Gap);
            control.Invalidate();
        }

        /// <summary>
        /// Joins the relation's two tables; a relation to a table without a shape is left out.
        /// </summary>
        public void AddConnection(RelationData relation)
        {
            TableShape from = control.Shapes.Find(s => s.Table.Name == relation.TableName);
            TableShape to = control.Shapes.Find(s => s.Table.Name == relation.ReferencedTable);
            if (from != null && to != null)
                control.Connections.Add(new TableConnection { From = from, To = to });
            control.Invalidate();
        }
    }
}
