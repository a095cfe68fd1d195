/*
 * Tests for the C# scripting tab and the script language manager, run on a SQLite database whose
 * item table has rows (1, 'a') and (2, 'b'). Editor builds a script editor with stub services and
 * waits on the window thread until its first toolbar button is enabled. Run puts a script into the
 * editor, clicks that button and reads back the log list as rows of text. All window work goes
 * through UiThread.Run, so background engine work reports back to the thread that waits. The tests
 * cover grids for script output, compile and run-time errors in the log, and the manager used
 * without an editor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Cymevio.Common.Framework.Settings;
using Cymevio.Database.Core.Linq;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Query.Editor;
using Cymevio.Database.Query.Engine;
using Cymevio.Database.Query.Engine.Linq;
using Cymevio.Framework.Query;
using Cymevio.Framework.Services;
using Xunit;

namespace Cymevio.Tests.Scripting
{
    public class ScriptTests
    {
        /// <summary>
        /// Stub services: GetService returns default for every type, GetSnippetPath returns null,
        /// and EditorSettings holds a default instance.
        /// </summary>
        private class Services : IFrameworkServiceProvider, IEditorService
        {
            public EditorSettings EditorSettings { get; } = new EditorSettings();

            public T GetService<T>()
            {
                return default(T);
            }

            public string GetSnippetPath(QueryType qtype, string name)
            {
                return null;
            }
        }

        private static DatabaseProvider SQLite()
        {
            DatabaseProvider provider = ProviderFactory.CreateProvider(ProviderType.SQLite);
            // Each call gets its own temporary file, so no script sees another test's data; the
            // caller owns the returned provider.
            provider.Connect("Data Source=" + Path.GetTempFileName(), false);
            provider.ExecuteNonQuery("CREATE TABLE item (id INT, name TEXT); INSERT INTO item VALUES (1, 'a'); INSERT INTO item VALUES (2, 'b');");
            return provider;
        }

        private static IEnumerable<Control> All(Control control)
        {
            // Depth first, each control before its own children; the root control itself is not
            // included.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>
        /// Opens a C# script tab as the workbench does and waits until its engine is ready.
        /// </summary>
        private static CSharpCommonScriptEditor Editor()
        {
            var editor = new CSharpCommonScriptEditor();
            // The SQLite provider is the second argument, which is why scripts below reach it as
            // Parameters[1].
            editor.Init(null, SQLite(), new Services(), null, new Services(), "", null);
            // The first button of the single toolbar becoming enabled is taken as the sign that
            // the script engine is ready.
            UiThread.WaitFor(() => All(editor).OfType<ToolStrip>().Single().Items[0].Enabled);
            return editor;
        }

        /// <summary>
        /// Runs the script with the Run button and gives the log rows (type, line, message).
        /// </summary>
        private static string[][] Run(CSharpCommonScriptEditor editor, string script)
        {
            editor.SetContent(script);
            // The log is read straight after the click, with no wait.
            All(editor).OfType<ToolStrip>().Single().Items[0].PerformClick();
            // Each log row is the text of its subitems: type, line and message.
            return All(editor).OfType<ListView>().Single().Items.Cast<ListViewItem>()
                .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
        }

        [Fact]
        public void ScriptOutputShowsAsGrid()
        {
            UiThread.Run(() =>
            {
                using (var editor = Editor())
                using (var form = new Form { Controls = { editor } })
                {
                    // The editor sits on a shown form so that its output grids are created and can
                    // be found among its controls.
                    form.Show();
                    Run(editor, "var provider = (DatabaseProvider)Parameters[1];\n"
                        + "Output(provider.ExecuteSelectAsDS(\"SELECT name FROM item ORDER BY id\"), \"items\");"
                        + "\nOutput(new { A = 1, B = \"b\" });"
                        + "\nOutput(new[] { new { N = 1, Old = false }, new { N = 2, Old = true }, new { N = 3, Old = false } }"
                        + ".Where(r => !r.Old));");
                    DataGridView[] grids = All(editor).OfType<DataGridView>().ToArray();
                    // A named output gets a tab titled with its number and name, here "Output 1:
                    // items".
                    Assert.Equal("Output 1: items", grids[0].Parent.Text);
                    Assert.Equal(new object[] { "a", "b" }, ((DataTable)grids[0].DataSource).Rows.Cast<DataRow>().Select(r => r[0]));
                    // A single anonymous object becomes a one-row grid with one column per
                    // property.
                    Assert.Equal(new[] { "A", "B" }, grids[1].Columns.Cast<DataGridViewColumn>().Select(c => c.DataPropertyName));
                    Assert.Equal("b", grids[1].Rows[0].Cells[1].Value);
                    Assert.Equal(new[] { "N", "Old" }, grids[2].Columns.Cast<DataGridViewColumn>().Select(c => c.DataPropertyName));
                    // The Where filter drops the row with Old true, leaving N values 1 and 3.
                    Assert.Equal(new object[] { 1, 3 }, grids[2].Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                }
            });
        }

        [Fact]
        public void CompileErrorIsReportedAtTheUsersLine()
        {
            UiThread.Run(() =>
            {
                using (var editor = Editor())
                {
                    // The wrong line is the second line of the script, so the log must give the
                    // user's line "2" and not a line of any wrapping code.
                    string[][] log = Run(editor, "int x = 1;\nint y = \"a\";");
                    Assert.Equal(new[] { "Error", "2" }, log[0].Take(2));
                    // CS0029 is the C# compiler's error for a value that cannot be converted
                    // implicitly to the target type.
                    Assert.Contains("CS0029", log[0][2]);
                    Assert.Equal("1 executed: 0 succeeded, 1 failed.", log.Last()[2]);
                }
            });
        }

        [Fact]
        public void RunTimeErrorReportsTheInnermostMessage()
        {
            UiThread.Run(() =>
            {
                using (var editor = Editor())
                {
                    string[][] log = Run(editor, "throw new Exception(\"outer\", new InvalidOperationException(\"inner\"));");
                    // The line column is empty for a run-time error, and only the inner
                    // exception's message appears.
                    Assert.Equal(new[] { "Error", "", "inner" }, log[0]);
                }
            });
        }

        [Fact]
        public void LinqToDataSetRunsThroughTheScriptLanguageManager()
        {
            UiThread.Run(() =>
            {
                var manager = new ScriptLanguageManager(SQLite(), ScriptLanguage.CSharp);
                var results = new List<QueryResultData>();
                bool ready = false;
                // Only results of the QueryResult kind are collected.
                manager.OnQueryResult += (s, info) => { if (info.dataType == DataType.QueryResult) results.Add(info.queryResult); };
                // Ready only when the engine finishes without an error.
                manager.lingEngine.OnFinishedEvent += (s, msg, e) => ready = e == null;
                manager.Init();
                UiThread.WaitFor(() => ready);

                manager.ExecuteQuery("Output(Query(\"SELECT * FROM item\").Tables[0].AsEnumerable().Where(r => (string)r[\"name\"] == \"b\"));");
                Assert.Equal(QueryStatus.Success, results.Single().QResult);
                Assert.Equal("b", ((DataTable)results.Single().Data).Rows.Cast<DataRow>().Single()["name"]);

                results.Clear();
                // A filter that keeps no rows still gives one result, with an empty table.
                manager.ExecuteQuery("Output(Query(\"SELECT * FROM item\").Tables[0].AsEnumerable().Where(r => false));");
                Assert.Empty(((DataTable)results.Single().Data).Rows);

                // Cancelled once it has started, a script run without a connection stops at its output.
                results.Clear();
                manager.provider = null;
                // The first handler still records the result; this one then cancels from inside
                // the callback.
                manager.OnQueryResult += (s, info) => manager.Cancel();
                manager.ExecuteQuery(new SqlQueryData { Query = "Output(1);" });
                Assert.Equal(QueryStatus.Error, results.Single().QResult);
                manager.Dispose();

                // The builder keeps the script text; only its appearance in the built code is
                // checked.
                BaseScriptBuilder entities = new CSharpLinqToEFQueryBuilder();
                entities.SetQuery("Output(db.Orders);");
                Assert.Contains("Output(db.Orders);", entities.ToString());
            });
        }
    }
}
