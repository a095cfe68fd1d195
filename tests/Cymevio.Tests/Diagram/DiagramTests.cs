/*
 * Checks that the diagram editor, driven through its manager, survives a provider whose database
 * file goes bad between two draws. The error reaches the message service, the shape list ends up
 * empty and the control can still paint. A small message service keeps only the exception it is
 * handed, ignores the other dialogs and answers every question with OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cymevio.Database.Diagramming.Editor;
using Cymevio.Database.Logic.Gui.Drawing;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using Xunit;

namespace Cymevio.Tests.Diagram
{
    public class DiagramTests
    {
        private const string Tables = "CREATE TABLE customer (id INT PRIMARY KEY, name VARCHAR(20));"
            + "CREATE TABLE orders (id INT PRIMARY KEY, customer_id INT REFERENCES customer (id), total DECIMAL(8,2));";

        /// <summary>
        /// Keeps the last exception passed to ShowErrorDialog(Exception) so the test can read its
        /// message. The string overloads record nothing.
        /// </summary>
        private class Messages : IMessageService
        {
            public Exception Error;

            public void ShowErrorDialog(string msg)
            {
            }

            public void ShowErrorDialog(string msg, Exception exp)
            {
            }

            public void ShowErrorDialog(Exception exp)
            {
                Error = exp;
            }

            public DialogResult ShowQuestionDialog(string msg)
            {
                return DialogResult.OK;
            }

            public void ShowWarningDialog(string msg)
            {
            }
        }

        /// <summary>
        /// A SQLite provider on a new database in the file, holding the two tables, its tables listed.
        /// </summary>
        private static DatabaseProvider SQLite(string file)
        {
            DatabaseProvider provider = ProviderFactory.CreateProvider(ProviderType.SQLite);
            provider.Connect("Data Source=" + file, false);
            provider.ExecuteNonQuery(Tables);
            provider.LoadDatabaseList(false);
            provider.LoadTableList(false);
            return provider;
        }

        [Fact]
        public void FailingProviderShowsItsErrorAndLeavesTheControlUsable()
        {
            UiThread.Run(() =>
            {
                var control = new DatabaseDiagrammingEditor();
                var manager = new DiagrammingManager(control);
                var messages = new Messages();
                string file = Path.GetTempFileName();
                DatabaseProvider provider = SQLite(file);
                // The first draw runs on the valid file, and only after it is the file overwritten
                // under the open provider.
                manager.DrawDiagram(provider, messages);
                // 2048 bytes of 'x' are not a SQLite file, so the second draw fails with SQLite's
                // "not a database" error.
                System.IO.File.WriteAllText(file, new string('x', 2048));
                manager.DrawDiagram(provider, messages);
                Assert.Contains("not a database", messages.Error.Message);
                // An empty shape list after the failed draw shows that no earlier diagram is left
                // beside the error.
                Assert.Empty(control.Shapes);
                // Painting into a 100 by 100 bitmap must not throw, which is the test's check that
                // the control is still usable.
                using (var bitmap = new Bitmap(100, 100))
                    control.DrawToBitmap(bitmap, new Rectangle(0, 0, 100, 100));
            });
        }
    }
}
