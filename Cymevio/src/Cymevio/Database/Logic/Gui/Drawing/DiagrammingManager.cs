/*
 * Redraws the current database on the editor control. It clears the old shapes and opens the
 * connection, then loads each table's data and sets up the relations. It adds one shape per table
 * and one connection per relation. Any error is shown through the message service, and the
 * connection is always closed afterwards.
 */
using Cymevio.Database.Diagramming.Editor;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Database.Provider.Data;
using Cymevio.Framework.Services;
using System;
using System.Windows.Forms;
namespace Cymevio.Database.Logic.Gui.Drawing {
    public class DiagrammingManager {
        DatabaseDiagrammingEditor drawingControl;
        DrawingManager drawingManager;
        public DiagrammingManager(DatabaseDiagrammingEditor diagramControl) {
            drawingControl = diagramControl;
            drawingManager = new DrawingManager(diagramControl);
        }

        //displays the table relationships
        //and the tables
        public void DrawDiagram(DatabaseProvider provider, IMessageService ims) {
            Cursor.Current = Cursors.WaitCursor;
            // Shapes are cleared before loading starts, so after a failed load the diagram holds
            // only the shapes added during this call.
            drawingManager.ClearShapes();
            try {
                try {
                    provider.ForceOpenConnection();

                    DatabaseData db = provider.Server.CurrentDatabase;
                    foreach (TableData table in db.Tables) {
                        provider.LoadTableData(table);
                    }

                    // Relations are set up only after every table has been loaded.
                    provider.InitRelations();

                    foreach (TableData table in db.Tables) {
                        drawingManager.AddTableShape(table);
                    }

                    foreach (RelationData rel in db.Relations) {
                        drawingManager.AddConnection(rel);
                    }

                } catch (Exception e) {
                    // An exception skips all remaining steps, but shapes that were already added
                    // stay on the diagram.
                    ims.ShowErrorDialog(e);
                }
            } finally {
                provider.ForceCloseConnection();
            }

            drawingControl.Update();

            Cursor.Current = Cursors.Default;
        }

        //properly clear the database items
        public void ClearItems() {
            drawingManager.ClearShapes();
        }
    }
}
