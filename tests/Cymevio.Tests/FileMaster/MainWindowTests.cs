using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.FileMaster.Main;
using Cymevio.Framework.Data;
using Cymevio.Framework.Services;
using Xunit;

namespace Cymevio.Tests.FileMaster
{
    /// <summary>
    /// A main window with a message service that records what it is told, on the tests' window
    /// thread, and SQLite files for it.
    /// </summary>
    public abstract class MainWindowTests : IDisposable
    {
        public class Messages : IMessageService
        {
            public List<string> Shown = new List<string>();

            public void ShowErrorDialog(string msg)
            {
                Shown.Add(msg);
            }

            public void ShowErrorDialog(string msg, Exception exp)
            {
                Shown.Add(msg);
            }

            public void ShowErrorDialog(Exception exp)
            {
                Shown.Add(exp.Message);
            }

            public DialogResult ShowQuestionDialog(string msg)
            {
                return DialogResult.No;
            }

            public void ShowWarningDialog(string msg)
            {
                Shown.Add(msg);
            }
        }

        protected MainFrame frame;
        protected readonly Messages messages = new Messages();

        protected MainWindowTests()
        {
            UiThread.Run(() =>
            {
                frame = new MainFrame();
                frame.MessageService = messages;
                frame.workbench.messageService = messages;
            });
        }

        public void Dispose()
        {
            UiThread.Run(() =>
            {
                frame.Disconnect();
                frame.Dispose();
            });
        }

        internal static string NewDatabase(string sql)
        {
            string file = Path.GetTempFileName();
            DatabaseProvider provider = ProviderFactory.CreateProvider(ProviderType.SQLite);
            provider.Connect("Data Source=" + file, false);
            provider.ExecuteNonQuery(sql);
            provider.Dispose();
            return file;
        }

        internal static ConnectionData Connection(string file)
        {
            return new ConnectionData
            {
                ConnectionName = "test",
                ProviderType = ProviderType.SQLite,
                DatabaseFile = file,
                ConnectionString = "Data Source=" + file
            };
        }

        /// <summary>
        /// Calls open, which shows a window and waits for it, and hands each window that comes up
        /// then to the next step. A step runs after the tick that found its window, so that the
        /// windows it opens get their turn; a window that comes back to the top is handed on again.
        /// </summary>
        internal static void Answer(Action open, params Action<Form>[] steps)
        {
            Queue<Action<Form>> next = new Queue<Action<Form>>(steps);
            List<Form> before = Application.OpenForms.Cast<Form>().ToList();
            Form last = null;
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !before.Contains(f));
                    if (top == null || top == last || next.Count == 0)
                    {
                        return;
                    }
                    last = top;
                    Action<Form> step = next.Dequeue();
                    top.BeginInvoke(new Action(() => step(top)));
                };
                timer.Start();
                open();
            }
            Assert.Empty(next);
        }

        /// <summary>
        /// The main menu's menu with the text.
        /// </summary>
        internal ToolStripMenuItem Menu(string menu)
        {
            return Find<MenuStrip>(frame).Single().Items.Cast<ToolStripMenuItem>().Single(i => i.Text == menu);
        }

        /// <summary>
        /// Clicks the main menu's item with the text under the menu with the text.
        /// </summary>
        internal void ClickMenu(string menu, string item)
        {
            Menu(menu).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == item).PerformClick();
        }

        internal static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            return parent.Controls.Cast<Control>().SelectMany(c => (c is T t ? new[] { t } : new T[0]).Concat(Find<T>(c)));
        }
    }
}
