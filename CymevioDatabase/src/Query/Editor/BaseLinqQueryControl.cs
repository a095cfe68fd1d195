using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Cymevio.Common.Framework.Controls;
using Cymevio.Database.Core.Linq;
using Cymevio.Database.Provider;
using Cymevio.Database.Query.Engine;
using Cymevio.Database.Query.Engine.Linq;
using Cymevio.Database.Shared.Win.Editor;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Query.Editor
{
    /// <summary>
    /// Base of the script editor tabs: the script, a Run button, a grid for each output and a log
    /// of compile errors and run-time messages. A subclass picks the language and engine in
    /// BeginEditorInit.
    /// </summary>
    public class BaseLinqQueryControl : BaseWorkControl, IQueryEditor
    {
        protected AdvancedQueryTextEditor textEditor = new AdvancedQueryTextEditor { Dock = DockStyle.Fill };
        protected ScriptLanguageManager queryEngine;
        private ToolStripButton btnRun = new ToolStripButton("Run") { Enabled = false };
        private TabControl resultTabs = new TabControl { Dock = DockStyle.Fill };
        private ListView logView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public BaseLinqQueryControl()
        {
            logView.Columns.Add("Type", 70);
            logView.Columns.Add("Line", 50);
            logView.Columns.Add("Message", 600);
            TabPage logPage = new TabPage("Log");
            logPage.Controls.Add(logView);
            resultTabs.TabPages.Add(logPage);
            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            split.Panel1.Controls.Add(textEditor);
            split.Panel2.Controls.Add(resultTabs);
            btnRun.Click += (s, e) => Run();
            ToolStrip bar = new ToolStrip();
            bar.Items.Add(btnRun);
            Controls.Add(split);
            Controls.Add(bar);
        }

        public string FileFilter
        {
            set { textEditor.Filter = value; }
        }

        public string FileExtension
        {
            set { textEditor.FileExtension = value; }
        }

        /// <summary>
        /// The script language's name and file extension, as the snippet folders are named.
        /// </summary>
        public string ScriptName { get; set; }

        public string ScriptExtension { get; set; }

        public bool ContentChanged
        {
            get { return textEditor.ContentChanged; }
        }

        public string QueryText
        {
            get { return textEditor.QueryText; }
        }

        public override void Init(Form parent, DatabaseProvider provider, IEditorService editorService,
            DevComponents.DotNetBar.DockContainerItem docItem, IFrameworkServiceProvider serviceProvider, string filePath, string content)
        {
            base.Init(parent, provider, editorService, docItem, serviceProvider, filePath, content);
            textEditor.InitEditor(parent, iapp, provider, editorService.EditorSettings, this);
            BeginEditorInit();
            textEditor.CurrentFile = filePath;
            if (!string.IsNullOrEmpty(content))
                SetContent(content);
        }

        /// <summary>
        /// Sets the sample text, the editor language and the script engine.
        /// </summary>
        public virtual void BeginEditorInit()
        {
        }

        /// <summary>
        /// Hands the current connection to the scripts; an engine that builds its classes from the
        /// database builds them again.
        /// </summary>
        public virtual void GenerateContext()
        {
            queryEngine.provider = provider;
        }

        public void OnConnection(DatabaseProvider provider)
        {
            this.provider = provider;
            textEditor.OnConnection(provider);
            GenerateContext();
        }

        public void DocumentChanged(string fileName)
        {
            DocumentChanged(fileName, textEditor.ContentChanged);
        }

        public void SetContent(string text)
        {
            contentOpenedShield = true;
            textEditor.SetContent(text);
            contentOpenedShield = false;
        }

        public void InitLanguage(QueryEditorType type)
        {
            textEditor.InitLanguage(type);
        }

        /// <summary>
        /// Creates the engine and starts it; Run is enabled once it is ready. fullScript tells
        /// whether the editor holds a whole script rather than one query: the engine wraps both.
        /// </summary>
        public void InitScriptEngine(ScriptEngineType type, ScriptLanguage language, bool fullScript)
        {
            IScriptEngine engine = LinqEngineFactory.CreateEngine(type, language);
            engine.OnWorkEvent += (s, step, msg) => { if (msg.Length > 0) AddLog("Info", "", msg); };
            engine.OnFinishedEvent += (s, msg, exp) =>
            {
                btnRun.Enabled = exp == null;
                AddLog(exp == null ? "Info" : "Error", "", msg);
            };
            queryEngine = new ScriptLanguageManager(provider, engine, language);
            queryEngine.OnQueryResult += OnQueryResult;
            queryEngine.Init();
        }

        private void Run()
        {
            while (resultTabs.TabCount > 1)
            {
                TabPage page = resultTabs.TabPages[1];
                resultTabs.TabPages.Remove(page);
                page.Dispose();
            }
            logView.Items.Clear();
            Cursor = Cursors.WaitCursor;
            queryEngine.ExecuteQuery(textEditor.QueryText);
            Cursor = Cursors.Default;
            resultTabs.SelectedIndex = resultTabs.TabCount - 1;
        }

        private void OnQueryResult(object sender, QueryInfo info)
        {
            if (info.dataType == DataType.TotalEvent)
            {
                if (info.totalInfo.Status == QueryProcessStatus.Finished)
                    AddLog("Summary", "", info.totalInfo.Message);
                return;
            }
            QueryResultData result = info.queryResult;
            CompilerErrorData error = result.Data as CompilerErrorData;
            if (error != null)
                AddLog("Error", error.Line.ToString(), error.ErrorNumber + ": " + error.ErrorText);
            else if (result.QResult == QueryStatus.Error)
                AddLog("Error", "", result.Message);
            else
            {
                TabPage page = new TabPage(result.Description);
                object data = result.Data;
                if (data != null && !(data is DataTable) && !(data is IList))
                {
                    // One object is one row: a list of its own type gives the grid its properties as columns.
                    Array row = Array.CreateInstance(data.GetType(), 1);
                    row.SetValue(data, 0);
                    data = row;
                }
                page.Controls.Add(new DataGridView
                {
                    Dock = DockStyle.Fill,
                    ReadOnly = true,
                    AllowUserToAddRows = false,
                    DataSource = data
                });
                resultTabs.TabPages.Add(page);
            }
        }

        private void AddLog(string type, string line, string message)
        {
            logView.Items.Add(new ListViewItem(new[] { type, line, message }));
        }
    }
}
