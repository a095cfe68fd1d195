/*
 * Hosts an SQL text editor with a toolbar and a docked output panel, and runs the editor's query
 * text on a BackgroundWorker. Init and InitEditor create one SqlQueryEngine and one worker per
 * control. DoExecuteSqlQuery resets the per-run state and starts the worker. DoWork calls the
 * engine, and each OnQueryResult it raises goes through sqe_OnResult and ReportProgress to
 * backWorker_ProgressChanged on the UI thread. That handler fills result tabs, writes log rows and
 * moves the progress bar. RunWorkerCompleted then trims leftover tabs and re-enables the buttons.
 * TotalCommand, ResultCounter and totalResult are shared between these steps, and tab index 0 is
 * the log tab.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Cymevio.Common;
using Cymevio.Database.Core.SQL;
using Cymevio.Database.Engine.Query;
using Cymevio.Database.Provider;
using Cymevio.Database.Query.Editor;
using Cymevio.Database.Query.Engine;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Database.Shared.Win.Editor;
using Cymevio.Database.Shared.Win.QueryBuilder.Dialogs;
using Cymevio.Framework.Query;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Settings;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework;
using System.Drawing;


namespace Cymevio.Database.Query.Editor
{
    /// <summary>
    /// Each instance owns a single engine and a single worker, so only one run per editor can be
    /// active. The worker thread never touches controls directly; everything visible changes in the
    /// progress and completion handlers.
    /// </summary>
    public class SqlQueryControl : BaseWorkControl, IQueryEditor
    {
        /// <summary>
        /// Uses the "label|pattern" format of WinForms file dialogs and is handed to
        /// textEditor.Filter at the end of InitEditor.
        /// </summary>
        private const string sqlFilter = "SQL Script File (*.sql)|*.sql";
        /// <summary>
        /// Created and subscribed in InitEditor, switched to a new provider in OnConnection, and
        /// disposed and nulled in DisposeResourcen.
        /// </summary>
        private SqlQueryEngine queryEngine;
        private EditorSettings editorSettings;
        private bool InitializeShield = false;
        private bool totalResult = true;
        /// <summary>
        /// The placeholder takes the count passed to AddQueryResultData, so count 3 gives the tab
        /// title "Result(3)".
        /// </summary>
        private static readonly string titleFormat = "Result({0})";

        /// <summary>
        /// Set from the engine's Start event and used in StepBar as the divisor and in
        /// backWorker_ProgressChanged to spot the last result. DoExecuteSqlQuery does not reset it,
        /// so it keeps the previous run's value until the next Start event arrives.
        /// </summary>
        public int TotalCommand = 0;
        /// <summary>
        /// Counts the result tabs filled in the current run and is reset to zero in
        /// DoExecuteSqlQuery. ResultCounter + 1 is the tab index the next result is written to.
        /// </summary>
        private int ResultCounter = 0;
        private BackgroundWorker queryWorker = null;

        // IntelliSense for SQL Editor
        private bool IntelleSenseEnable = true;

        private DotNetBarManager dotNetBarManager;
        private DockSite dockSiteOutput;
        private DockSite dockSite1;
        private DockSite dockSite2;
        private DockSite dockSite3;
        private DockSite dockSite5;
        private DockSite dockSite6;
        private DockSite dockSite7;
        private DockSite dockSite8;
        private Bar barTop;
        private ButtonItem btnExecuteAll;
        private ButtonItem btnStopQuery;
        private ButtonItem btnOpen;
        private ButtonItem btnSave;
        private ButtonItem btnUndo;
        private ButtonItem btnRedo;
        private ButtonItem btnCopy;
        private ButtonItem btnPaste;
        private ButtonItem btnFind;
        private ButtonItem btnClearTabs;
        private LabelItem labelItem1;
        /// <summary>
        /// Its value is the percentage computed in StepBar, and its colour switches to Error on the
        /// first failed command of a run.
        /// </summary>
        private ProgressBarItem tsbProgressBar;
        private Bar bar2;
        private PanelDockContainer panelDockContainer1;
        private DockContainerItem dockContainerItem1;
        /// <summary>
        /// Index 0 holds the log tab created in InitializeComponent until DisposeResourcen clears
        /// every tab. Indexes from 1 upward hold OutputDataView result tabs.
        /// </summary>
        private DevComponents.DotNetBar.TabControl resultTabControl;
        private TabControlPanel logTabPage;
        /// <summary>
        /// Rows come from AddSqlQueryLog (one per command) and Log (summary and errors). The rows
        /// are cleared at the start of every execute attempt that passes the guards.
        /// </summary>
        private DataGridViewX logView;
        private TabItem tabItemLog;
        private ContextMenuStrip cmsLog;
        private ToolStripMenuItem miCopyLogOutput;
        private ToolStripMenuItem miCopyAll;
        private ToolStripSeparator toolStripSeparator1;
        private ButtonItem btnSnippets;
        private ButtonItem btnQeryBuilder;
        private AdvancedQueryTextEditor textEditor;
        private ButtonItem btnEnableInteli;
        private DataGridViewTextBoxColumn colType;
        private DataGridViewTextBoxColumn Info;
        private DataGridViewTextBoxColumn colDesc;
        private DataGridViewTextBoxColumn colExeTime;
        private IContainer components = null;

        /// <summary>
        /// Only the designer controls exist after construction. queryEngine and queryWorker stay
        /// null until Init runs InitEditor, so executing before Init would fail.
        /// </summary>
        public SqlQueryControl()
        {
            InitializeComponent();
        }

        // backend workerthread initialisieren
        #region public virtual void Init(Form parent, DatabaseProvider provider, EditorService es)
        public override void Init(Form parent, DatabaseProvider provider, IEditorService editorService, DockContainerItem docItem, IFrameworkServiceProvider serviceProvider, string filePath, string content)
        {
            base.Init(parent, provider, editorService, docItem, serviceProvider, filePath, content);
            // InitializeShield blocks dockSiteOutput_SizeChanged while the saved output size is
            // applied. Otherwise the intermediate sizes set during setup would overwrite the
            // stored settings.
            InitializeShield = true;
            this.editorService = editorService;
            this.editorSettings = editorService.EditorSettings;

            // InitEditor applies the stored output height and width, which fires
            // dockSiteOutput_SizeChanged; this is why the shield is raised above.
            InitEditor(parent, provider, editorService, serviceProvider);
            // filePath must not be null. An empty path leaves the editor's CurrentFile unchanged.
            if (filePath.Length > 0)
            {
                textEditor.CurrentFile = filePath;
            }
            SetContent(content);

            InitializeShield = false;
        }

        public void DisposeResourcen()
        {
            // The handler is detached and the reference cleared, so a later call does nothing for
            // the engine. Dispose calls this method only when disposing: it touches controls,
            // which the finalizer thread must not.
            if (queryEngine != null)
            {
                queryEngine.Dispose();
                queryEngine.OnQueryResult -= new SqlQueryEngine.QueryResult<QueryInfo>(this.sqe_OnResult);
                queryEngine = null;
            }

            if (textEditor != null)
            {
                textEditor.Dispose();
                textEditor = null;
            }
            if (queryWorker != null)
            {
                // A run still going when the editor closes ends without reporting to its controls.
                queryWorker.ProgressChanged -= new ProgressChangedEventHandler(backWorker_ProgressChanged);
                queryWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
                queryWorker.Dispose();
            }

            // Dispose Controls which was been added to the TabControl 
            foreach (TabItem item in resultTabControl.Tabs)
            {
                // Only attached controls that are OutputDataView are disposed. The log tab's
                // attached control is a TabControlPanel, so the as-cast gives null and it is
                // skipped.
                OutputDataView oview = item.AttachedControl as OutputDataView;
                if (oview != null)
                {
                    oview.Dispose();
                    oview = null;
                }
            }
            // Both the tab list and the hosted controls are emptied, the log tab included, so
            // after this call the control holds no output views.
            resultTabControl.Tabs.Clear();
            resultTabControl.Controls.Clear();
        }

        /// <summary>
        /// Stores the services and provider, creates the engine and the worker, prepares the
        /// editor, and enables the buttons only when a provider is present. It then restores the
        /// saved output panel size. Init calls it while InitializeShield is set.
        /// </summary>
        public void InitEditor(Form parent, DatabaseProvider provider, IEditorService editorService, IFrameworkServiceProvider serviceProvider)
        {
            this.ifsp = serviceProvider;
            this.editorSettings = editorService.EditorSettings;
            this.provider = provider;
            this.iapp = serviceProvider.GetService<IApplicationService>();
            
            this.queryEngine = new SqlQueryEngine(provider);
            // All per-command results and the Start and Finished totals come back through this
            // subscription, on the worker thread.
            this.queryEngine.OnQueryResult += new SqlQueryEngine.QueryResult<QueryInfo>(this.sqe_OnResult);
            InitBackWorker();

            // The editor receives this control as its owner argument as well as the settings and
            // provider.
            this.textEditor.InitEditor(parent, iapp, provider, editorSettings, this);
            this.textEditor.InitLanguage(QueryEditorType.SQL);

            #region ProgressBar Initialisieren
            tsbProgressBar.ColorTable = eProgressBarItemColor.Normal;
            tsbProgressBar.Step = 1;
            #endregion
            // check if provider connected
            bool queryEnable = (provider != null);

            btnExecuteAll.Enabled = queryEnable;
            btnQeryBuilder.Enabled = queryEnable;

            // The IntelliSense toggle is hidden when iapp.TrialExpired() returns true.
            this.btnEnableInteli.Visible = !iapp.TrialExpired() ;

            // Every error dialog in this control goes through ims, which is assigned here.
            this.ims = serviceProvider.GetService<IMessageService>();
            this.repService = serviceProvider.GetService<IReportService>();

            //Initialize Search Toolbar     
            InitSearchedList();

            // Height
            if (editorSettings.OutputHeight > 100 )
            {
                // The height is clamped to at least 100 and at most the control's height. For
                // example, a stored 300 with a control height of 250 gives 250, and a stored 80
                // gives 100.
                if (editorSettings.OutputHeight < this.Height)
                    dockSiteOutput.Height = editorSettings.OutputHeight;
                else     
                    dockSiteOutput.Height = this.Height;
            }
            else
                dockSiteOutput.Height = 100;

            // Width
            if (editorSettings.OutputWidth > 100 && dockSiteOutput.Width != editorSettings.OutputWidth)
            {
                // The width is applied only when above 100 and different from the current width;
                // there is no upper clamp as there is for height.
                dockSiteOutput.Width = editorSettings.OutputWidth;
            }
            this.textEditor.Filter = sqlFilter;
            textEditor.FileExtension = "*.sql";
        }
        #endregion

        public override void SetFocus()
        {
            this.textEditor.SetFocus();
        }
      
        public void OnConnection(DatabaseProvider provider)
        {
            // Unlike InitEditor, this also treats a provider with ProviderType.NotInitialized as
            // not connected.
            bool queryEnable = provider != null && (provider.ProviderType != ProviderType.NotInitialized);

            this.btnExecuteAll.Enabled = queryEnable;
            this.btnQeryBuilder.Enabled = queryEnable;

            this.provider = provider;
            this.queryEngine.SetProvider(provider);
            this.textEditor.OnConnection(provider);

            this.textEditor.RefreshIntelliSense();
        }

        #region contenteasyproperty
        /// <summary>
        /// These properties keep no state of their own and read or write the editor directly.
        /// </summary>
        public bool ContentChanged
        {
            get
            {
                return this.textEditor.ContentChanged;
            }
            set
            {
                textEditor.ContentChanged = value;
            }
        }

        public string CurrentFile
        {
            get
            {
                return this.textEditor.CurrentFile;
            }
            set
            {
                textEditor.CurrentFile = value;
            }
        }

        public string QueryText
        {
            get
            {
                return this.textEditor.QueryText;
            }
        }
        #endregion

        public void DocumentChanged(string fileName)
        {
            // when content is changed, the bold content style of treeview will changed
            base.DocumentChanged(fileName, this.textEditor.ContentChanged);
        }

 
        public void SetContent(string text)
        {
            // contentOpenedShield marks the text being set as loaded rather than edited by the
            // user while the editor's content is replaced.
            contentOpenedShield = true;
            this.textEditor.SetContent(text);
            contentOpenedShield = false;
        }

        /// <summary>
        /// The getter returns the same QueryText as the QueryText property. The setter goes through
        /// SetContent, so assigned text counts as loaded rather than typed.
        /// </summary>
        public string Content
        {
            get
            {
                return this.textEditor.QueryText;
            }
            set
            {
                SetContent(value);
            }
        }

        /// <summary>
        /// Initialisiert hintergrund BackGroundWorker
        /// </summary>
        public void InitBackWorker()
        {
            queryWorker = new BackgroundWorker();
            // Needed because sqe_OnResult calls ReportProgress, which throws
            // InvalidOperationException when progress reporting is off.
            queryWorker.WorkerReportsProgress = true;
            // Needed because btnStopQuery_Click calls CancelAsync, which throws
            // InvalidOperationException when cancellation support is off.
            queryWorker.WorkerSupportsCancellation = true;
            // Anmeldung fuer Ereginshandler
            queryWorker.DoWork += new DoWorkEventHandler(backWorker_DoWork);
            // These two handlers are detached again in DisposeResourcen, so a run finishing after
            // disposal does not touch the controls.
            queryWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
            queryWorker.ProgressChanged += new ProgressChangedEventHandler(backWorker_ProgressChanged);
        }

        /// <summary>
        /// Behnvandlung der Uebertragenen Prozess Zustandes aus dem Hintergrund Thread
        /// </summary>
        private void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs pce)
        {
            // UserState is the QueryInfo passed to ReportProgress in sqe_OnResult. This handler
            // runs on the UI thread, so it is where tabs, the log grid and the progress bar may be
            // touched.
            QueryInfo qi = (QueryInfo)pce.UserState;

            // QueryInfo carries either a per-command result or a totals message with a Start or
            // Finished status; the branches handle each kind.
            if (qi.dataType == DataType.QueryResult)
            {
                QueryResultData qr = qi.queryResult;
                // The result numbered equal to TotalCommand is treated as the last one of the run;
                // this flag is passed to AddQueryResultData as its select argument.
                bool lastResult = (TotalCommand == qr.Number);
                // Only results carrying Data create or refill a tab and advance ResultCounter.
                // Commands without data are only logged and stepped, so they use no tab position.
                if (qr.Data != null)
                    AddQueryResultData(ifsp, qr.Data, qr.Description, qr.Number, lastResult, textOutput);

                // Aktuellen Status in LogWindow einfuegen
                AddSqlQueryLog(qr);

                // Balkenstatus Anzeige fortschalten
                StepBar(qr.QResult, qr.Number);
            }
            else
            {
                TotalEventArgs tr = qi.totalInfo;
                if (tr.Status == QueryProcessStatus.Start)
                {
                    // This is the only place TotalCommand is set, which is why Start must precede
                    // the first result for StepBar to divide correctly.
                    TotalCommand = tr.TotalCounter;
                }

                if (tr.Status == QueryProcessStatus.Finished)
                {
                    // The Finished message becomes a green "Summary" row through Log.
                    Log("Summary", tr.Message);
                }
            }
        }


        /// <summary>
        /// Finalisiert die Execution
        /// </summary>
        private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Exceptions thrown inside DoWork surface here as e.Error rather than on the worker
            // thread. They are written to the log so the run still ends normally and the buttons
            // are enabled again.
            if (e.Error != null)
                Log("Error", e.Error.ToString());
            // Tabpages entfernen, die nicht von der Datenabfrage gefuellt wurden
            
            // +1 for Message
            if (ResultCounter + 1 < resultTabControl.Tabs.Count)
            {
                // For example, a previous run left the log plus 4 result tabs (5 in total) and
                // this run filled 2 (ResultCounter 2). Since 3 < 5, ClearOnlyOutputTabs(3) removes
                // indexes 4 and 3, leaving the log and two results.
                ClearOnlyOutputTabs(ResultCounter +1);
            }
            // Stop is disabled, and Execute is enabled again only if a provider is set.
            ButtonEnabler(true);
           // After cleanup the last tab is either the newest result or, when no result arrived,
           // the log tab. There is always at least the log tab, so the index is never negative.
           resultTabControl.SelectedTab = resultTabControl.Tabs[resultTabControl.Tabs.Count - 1];

            resultTabControl.Refresh();
        }

        /// <summary>
        /// Ausfuehrung der Query im  Hintergrund
        /// </summary>
        private void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // wird in Threadpool ausgefuehrt
            string sqlQuery = (string)e.Argument;
            // ruft RaiseEvent on OnQueryResult(..)
            queryEngine.ExecuteQuery(sqlQuery);
        }

        #region StepBar

        /// <summary>
        /// Anzeigen des Fortschritts des Kommandos
        /// </summary>
        public void StepBar(QueryStatus result, int step)
        {
            // Bei fehlerhaften Kommando wird der die Progressbar Farbe auf Rot gesetzt
            if (result == QueryStatus.Error && totalResult)
            {
                
                // totalResult latches the first error of a run, so later successful commands do
                // not turn the bar back to normal. DoExecuteSqlQuery resets it before each run.
                totalResult = false;
                tsbProgressBar.ColorTable = eProgressBarItemColor.Error;
            }
            // Progress is the share of completed commands: step 3 of TotalCommand 4 gives 300 / 4
            // = 75, shown as "75%". TotalCommand is only set when the engine reports
            // QueryProcessStatus.Start, so it must arrive before any result; if it is still zero
            // the division throws.
            int statusStep = (step * 100) / TotalCommand;
            tsbProgressBar.Value = statusStep;
            tsbProgressBar.Text = statusStep.ToString() + "%";
        }

        #endregion

        #region ToolBar Methoden

        // IntelliSense Button ! > see IntelliSense for SQL Editor

        #region ExecuteSqlQuery  -Click
        private void btnExecute_Click(object sender, EventArgs e)
        {
            ExecuteQuery();
        }
        #endregion
        #region StopQuery   -Click

        private void btnStopQuery_Click(object sender, EventArgs e)
        {
            // The engine is cancelled first so the running command can stop. CancelAsync only sets
            // a flag, and DoWork never reads that flag.
            queryEngine.Cancel();
            queryWorker.CancelAsync();
        }

        #endregion

        #endregion
        // Eigentliche Ausfuerhung von SQLQuery

        private void ExecuteSqlQuery(string sqlCmd)
        {
            // Private path used by the editor's context-menu handlers; it applies the same guards
            // as ExecuteQuery.
            DoExecuteSqlQuery(sqlCmd);
        }
        public void ExecuteQuery()
        {
            // Only trailing whitespace is trimmed. TrimEnd(null) trims white-space characters.
            string sqlQuery = textEditor.QueryText.TrimEnd(null);
            DoExecuteSqlQuery(sqlQuery);
        }

        /// <summary>
        /// A null query or a null provider throws inside the try and ends in the same error dialog
        /// as a provider failure.
        /// </summary>
        public void ExplainQuery(string query)
        {
            try
            {
                string sqlQuery = query;

                // An empty query returns before GetExplainCommand is called. Failures from the
                // provider are shown in a dialog rather than thrown.
                if (sqlQuery.Length == 0) return;

                string explainCmd = provider.GetExplainCommand(sqlQuery);
                // Goes through DoExecuteSqlQuery, so if a run is active or Execute is disabled the
                // explain command is dropped without notice.
                ExecuteQuery(explainCmd);

            }
            catch (Exception e)
            {
                this.ims.ShowErrorDialog(e);
            }
        }

        public void ExecuteQuery(string query)
        {
            DoExecuteSqlQuery(query);
        }

        private void DoExecuteSqlQuery(string sqlQuery)
        {
            // Both guards must pass before anything changes. A disabled Execute button means there
            // is no provider or a run is active, and IsBusy stops a second RunWorkerAsync, which
            // would throw.
            bool enable = btnExecuteAll.Enabled;
            if (!enable)
                return;
            if (queryWorker.IsBusy)
                return;
            // The log is cleared before the empty check, so an empty query still wipes the
            // previous log.
            logView.Rows.Clear();
            if (sqlQuery.Length == 0)
                return;
            // From here until RunWorkerCompleted, Execute is disabled and Stop is enabled.
            ButtonEnabler(false);
            tsbProgressBar.Value = 0;
            tsbProgressBar.Text = "";
            // The bar colour is reset here because StepBar only ever switches it to Error, never
            // back.
            tsbProgressBar.ColorTable = eProgressBarItemColor.Normal;
       
            totalResult = true;
            // Per-run state is reset before the worker starts. Progress events from the new run
            // depend on ResultCounter being zero and totalResult being true.
            ResultCounter = 0;
            // The query reaches backWorker_DoWork as e.Argument. Result tabs from the previous run
            // stay in place: AddQueryResultData refills them from index 1, and RunWorkerCompleted
            // trims the ones this run did not reach.
            queryWorker.RunWorkerAsync(sqlQuery);
        }

        #region ButtonEnabler(Enable/Disable Execute/Cancel Button)
        /// <summary>
        /// Stop always takes the opposite state of enable. Execute also needs a non-null provider,
        /// so with no provider both buttons end up disabled after a run.
        /// </summary>
        private void ButtonEnabler(bool enable)
        {
            btnExecuteAll.Enabled = enable && provider != null;
            btnStopQuery.Enabled = !enable;
        }
        #endregion
        
        #region Event Controller

        /// <summary>
        /// QueryThread sendet ein Event ueber start, ende und massenabwicklung von Querys
        /// </summary>
        private void sqe_OnResult(object sender, QueryInfo reg)
        {
            // The engine raises OnQueryResult on the worker thread inside ExecuteQuery.
            // ReportProgress marshals each QueryInfo to backWorker_ProgressChanged on the UI
            // thread. The percentage passed here is ignored; the bar is driven by StepBar.
            queryWorker.ReportProgress(10, reg);
          
        }
        #endregion


        /// <summary>
        /// Public entry to StepBar with the same precondition that TotalCommand is already
        /// non-zero.
        /// </summary>
        public void Step(QueryStatus result,int tstep)
        {
            StepBar(result,tstep);
        }

            #region AddQueryResultData

            /// <summary>
            /// Writes one table to the next result position with an empty message and count 1, so a
            /// new tab is titled "Result(1)". Because ResultCounter advances, a second call fills
            /// the following tab.
            /// </summary>
            public void AddResultData( DataTable data)
            {
                AddQueryResultData(ifsp, data, "",1, true, false);
            }

            /// <summary>
            /// Show Result of "Select Statements" in the TabControl
            /// </summary>
            public void AddQueryResultData(IFrameworkServiceProvider serviceProvider, object resultData, string msg, int count, bool select, bool textOutput)
            {
                    // The as-cast yields null for anything that is not a DataTable, and that null
                    // is passed on to PopulateData.
                    DataTable dt = resultData as DataTable;

                    // count and serviceProvider matter only when a new tab is built; a reused tab
                    // keeps its earlier title and view.
                    int countTabs = resultTabControl.Tabs.Count;
                    // Result tabs start at index 1 because index 0 is the log tab. An existing tab
                    // at that position is reused and refilled, otherwise a new one is appended.
                    // Reuse keeps tabs stable across reruns.
                    int resultTabPosition = ResultCounter + 1;
                    TabItem tp;
                        // For example, with ResultCounter 0 and only the log tab present (1 tab),
                        // position 1 >= 1 appends a new tab. With 3 tabs left from a previous run,
                        // position 1 < 3 refills tab 1.
                        if (resultTabPosition >= countTabs)
                        {
                            TabItem tabItem1 = new TabItem();
                            tabItem1.Text =  string.Format(SqlQueryControl.titleFormat, count);
                            OutputDataView outputDataView = new OutputDataView();
                          
                            outputDataView.Dock = DockStyle.Fill;
                            outputDataView.InitControl(serviceProvider);
                            outputDataView.PopulateData(dt, msg, this.provider);
                            tabItem1.AttachedControl = outputDataView;
                            // The view is added to the tab control's Controls as well as attached
                            // to the tab, so it is parented and displayed with its tab.
                            resultTabControl.Controls.Add(outputDataView);
                            resultTabControl.Tabs.Add(tabItem1);

                        }
                        else   // Datensatz auf vorhandene TabPage schreiben
                        {

                            tp = resultTabControl.Tabs[resultTabPosition];
                            // The cast relies on every tab beyond index 0 holding an
                            // OutputDataView. Only this method creates such tabs, so the
                            // assumption holds while nothing else adds tabs.
                            OutputDataView outputDataView = (OutputDataView)(tp.AttachedControl);
                            outputDataView.PopulateData(dt, msg, this.provider);
                        }

              // ResultCounter counts result tabs written in this run. RunWorkerCompleted relies on
              // it to trim surplus tabs.
              ResultCounter = ResultCounter + 1;
            }
        #endregion

            public void ClearOutputTabs()
            {
                // As in DisposeResourcen, the log tab is passed over because its attached control
                // is not an OutputDataView.
                foreach(TabItem item in resultTabControl.Tabs)
                {
                    OutputDataView oview = item.AttachedControl as OutputDataView;
                    if (oview != null)
                    {
                        oview.Dispose();
                        oview = null;
                    }
                }

                int tabs = resultTabControl.Tabs.Count;

                // This loop stops at index 1, so the log tab at index 0 is never removed. The loop
                // above disposes the views first.
                for (int i = tabs; i > 1 ;i-=1)
                {
                    // Removal runs from the end so the remaining indexes stay valid. For example,
                    // with 4 tabs, the indexes removed are 3, 2 and 1.
                    resultTabControl.Tabs.RemoveAt(i - 1);
                }

                resultTabControl.Refresh();
            }
            /// <summary>
            /// Removes only output tabs
            /// </summary>
            /// <param name="startIndex">Index used as start position</param>
            public void ClearOnlyOutputTabs(int startIndex)
            {
                int tabs = resultTabControl.Tabs.Count;
                
                // Tabs at indexes below startIndex are kept, and removal runs from the end. For
                // example, with 5 tabs and startIndex 3, the tabs at indexes 4 and 3 are removed.
                for (int i = tabs; i > startIndex; i -= 1) // must be greater than startIndex : untill startIndex point
                {
                    TabItem item = resultTabControl.Tabs[i - 1];

                    // Each view is disposed before its tab is removed. Callers pass ResultCounter
                    // + 1, at least 1, so the log tab at index 0 survives.
                    OutputDataView oview = item.AttachedControl as OutputDataView;
                    if (oview != null)
                    {
                        oview.Dispose();
                        oview = null;
                    }

                    resultTabControl.Tabs.RemoveAt(i - 1);
                }
            }

            /// <summary>
            /// Aktuellen Status des ausgefuehrten Commands in Log Window schreiben
            /// </summary>
            private void AddSqlQueryLog(QueryResultData result)
            {
                // One row per command with four cells, in the column order Type, Info, Desc and
                // ExeTime. The Info cell shows the Description with the Message as tooltip, and
                // the Desc cell shows the Message with the Description as tooltip.
                Color fontColor = Color.Black;


                DataGridViewRow queryRow = new DataGridViewRow();

                // Success gives black, Error red, Info green and Warning orange; any other status
                // keeps the black default.
                switch (result.QResult)
                {
                    case QueryStatus.Success:
                        fontColor = Color.Black;
                        break;
                    case QueryStatus.Error:
                        fontColor = Color.Red;
                        break;
                    case QueryStatus.Info:
                        fontColor = Color.Green;
                        break;
                    case QueryStatus.Warning:
                        fontColor = Color.Orange;
                        break;
                }
                DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                queryRow.Cells.Add(cell);
                cell.Value = result.QResult.ToString();
                DataGridViewTextBoxCell infoCell = new DataGridViewTextBoxCell();
                queryRow.Cells.Add(infoCell);
                infoCell.Value = result.Description;
                infoCell.ToolTipText = result.Message;

                DataGridViewTextBoxCell msgCell = new DataGridViewTextBoxCell();
                queryRow.Cells.Add(msgCell);
                msgCell.Value = result.Message;
                msgCell.ToolTipText = result.Description;

                DataGridViewTextBoxCell exeTimeCell = new DataGridViewTextBoxCell();
                // ExecutingTime is shown with the text " ms" appended.
                exeTimeCell.Value = result.ExecutingTime.ToString() + " ms";
                queryRow.Cells.Add(exeTimeCell);

                queryRow.DefaultCellStyle.ForeColor = fontColor;

                logView.Rows.Add(queryRow);
            }


            /// <summary>
            /// Only two cells are supplied, so type and msg fill the first two columns. "Summary"
            /// is green, "Error" red, "Warning" orange, and any other type is black.
            /// </summary>
            private void Log(string type, string msg)
            {
                Color fontColor = Color.Black;
                switch (type)
                {
                    case "Summary":
                        fontColor = Color.Green;
                        break;
                    case "Error":
                        fontColor = Color.Red;
                        break;
                    case "Warning":
                        fontColor = Color.Orange;
                        break;
                }
                DataGridViewRow queryRow = new DataGridViewRow();
                DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                cell.Value = type;
                queryRow.Cells.Add(cell);
                DataGridViewTextBoxCell msgCell = new DataGridViewTextBoxCell();
                msgCell.Value = msg;
                queryRow.Cells.Add(msgCell);


                queryRow.DefaultCellStyle.ForeColor = fontColor;
                logView.Rows.Add(queryRow);
            }

            #region CopyLogView
            private void copyAllLogView_Click(object sender, EventArgs e)
            {
                // This copies every selected cell, whereas copyLogView_Click copies only the first
                // selected cell's value.
                if (this.logView.GetCellCount(DataGridViewElementStates.Selected) > 0)
                {
                    try
                    {
                        // Add the selection to the clipboard.
                        Clipboard.SetDataObject(this.logView.GetClipboardContent());
                    }
                    catch (Exception ex)
                    {
                        this.ims.ShowErrorDialog(ex);
                    }
                }
            }

            private void copyLogView_Click(object sender, EventArgs e)
            {
            
                if (this.logView.SelectedCells.Count > 0)
                {
                    try
                    {
                        // Value can be null for a cell with no content, and that case ends in the
                        // catch dialog.
                        Clipboard.SetText(logView.SelectedCells[0].Value.ToString());
                    }
                    catch (Exception ex)
                    {
                        this.ims.ShowErrorDialog(ex);
                    }
                }
            }
        #endregion
        /// <summary>
        /// Same copy as copyAllLogView_Click, but only ExternalException, which
        /// Clipboard.SetDataObject throws when the clipboard cannot be opened, is turned into a
        /// dialog; other exceptions propagate.
        /// </summary>
        private void CopyData()
        {
            //Check to make sure that data grid view has some cells selected
            if (this.logView.GetCellCount(DataGridViewElementStates.Selected) > 0)
            {
                try
                {
                    // Add the selection to the clipboard.
                    Clipboard.SetDataObject(this.logView.GetClipboardContent());
                }
                catch (System.Runtime.InteropServices.ExternalException ex)
                {
                    this.ims.ShowErrorDialog(ex);
                }
            }
        }

        #region TextFiles open, save, saveas
        // Menuitem Editor oeffentlicher OpenEditor Aufruf
        private void btnOpen_Click(object sender, EventArgs e)
        {
            OpenFile();
        }
        // Menuitem Editor oeffentlicher SaveEditor AufRuf
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Saves under the editor's current file name; SaveFile shows any failure in a dialog.
            SaveFile(textEditor.CurrentFile);

        }
        public void SaveFile(string file)
        {
            try
            {
                // An empty file name makes the editor ask for one (Save As).
                textEditor.CurrentFile = file;
                textEditor.SaveFile();
            }
            catch (Exception ex)
            {
                this.ims.ShowErrorDialog( ex );
            }
        }


        /// <summary>
        /// Because the catch handles every exception, the cursor is reset to Default after a
        /// failure as well. The error text names the file that could not be saved.
        /// </summary>
        public void Save(string fileName)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                textEditor.CurrentFile = fileName;
                textEditor.SaveFile();
            }
            catch (Exception error)
            {
                string msg = error.Message + "\n\nCannot save " + fileName;
                this.ims.ShowErrorDialog(msg);
               
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            SaveFile(string.Empty);
         }

        private void OpenFile()
        {
            try
            {
                textEditor.OpenFile();
            }
            catch (Exception ex)
            {
                this.ims.ShowErrorDialog( ex);
            }
        }

        // QueryEditor Shortcut Control
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Every dialog key goes to the editor first so that its shortcuts work, then it gets
            // base processing.
            textEditor.KeyEventHandler(keyData);

            return base.ProcessDialogKey(keyData);
        }
#endregion

        #region Edit Methods
        /// <summary>
        /// These edit methods and the toolbar handlers below only forward to the editor, which
        /// keeps the undo history and the selection.
        /// </summary>
        public void Paste()
            {
                this.textEditor.Paste();
            }
            public void Copy()
            {
                this.textEditor.Copy();
            }

            public void Cut()
            {
                this.textEditor.Cut();
            }
            public void Redo()
            {
                this.textEditor.Redo();
            }
            public void Undo()
            {
                this.textEditor.Undo();
            }

            private void tsbRedo_Click(object sender, EventArgs e)
            {
                this.textEditor.Redo();
            }

            private void tsbUndo_Click(object sender, EventArgs e)
            {
                this.textEditor.Undo();
            }

 
            private void copyToolStripMenuItem_Click(object sender, EventArgs e)
            {
                this.textEditor.Copy();
            }

            private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
            {
                this.textEditor.Paste();
            }

            private void cutToolStripMenuItem_Click(object sender, EventArgs e)
            {
                this.textEditor.Cut();
            }

            private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
            {
                this.textEditor.SelectAll();
            }

            private void ClearTabs_Click(object sender, EventArgs e)
            {
                this.ClearOutputTabs();
            }

            public void Delete()
            {

            }

        #endregion

        private void cmbFindText_Leave(object sender, EventArgs e)
        {
            textEditor.Focus();
        }

        // SQL - TexBox Event
        private void executeSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // An empty selection still clears the log, because DoExecuteSqlQuery clears it before
            // its empty check.
            string selectedText = textEditor.Selection;
            ExecuteSqlQuery(selectedText);
        }

        /// <summary>
        /// Works like ExplainQuery but on the selection. An empty selection returns before the
        /// provider is asked for an explain command.
        /// </summary>
        private void explainSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string sqlQuery = textEditor.Selection;

                if (sqlQuery.Length == 0) return;

                string explainCmd = provider.GetExplainCommand(sqlQuery);
                ExecuteSqlQuery(explainCmd);

            }
            catch (Exception ex)
            {
                this.ims.ShowErrorDialog( ex);
            }
        }

        // Handling ControlSize - Changes
        #region ControlResize
        private void dockSiteOutput_SizeChanged(object sender, EventArgs e)
        {
            // Sizes changed during Init are not saved. Only user resizing updates editorSettings.
            if (InitializeShield)
                return;

            // SizeChanged is wired in InitializeComponent, before Init assigns editorSettings, so
            // this check covers resizes that happen before Init.
            if (editorSettings != null)
            { 
                // Both dimensions are stored on every user resize. InitEditor reads them back,
                // using them only where they exceed the 100 minimum.
                editorSettings.OutputHeight = dockSiteOutput.Height;
                editorSettings.OutputWidth = dockSiteOutput.Width;
            }
        }
#endregion

#region Search and Replace Finding
       

        private void btnSearch_Click(object sender, EventArgs e)
        {
            textEditor.Find();
        }

        // Search and Replace Methods.
        public void FindText()
        {
            UpdateComboBoxes();
            // text editor aufruf
            textEditor.FindNext();
        }

        private void UpdateComboBoxes()
        {
        }

        private void InitSearchedList()
        {
        }
#endregion
 
        #region Show QueryDialog
        private void btnQeryBuilder_Click(object sender, EventArgs e)
        {
            // The builder starts from the text "SELECT " and gets the current provider; the button
            // is enabled only while a provider is set.
            QueryBuilderForm2 form = new QueryBuilderForm2(this.ifsp, this.provider, "SELECT ");
            try
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                }
            }
            finally
            {
                // The modal form is disposed even when ShowDialog throws.
                if (form != null) form.Dispose();
            }
        }
        #endregion
        #region Snippets
        private void btnSnippets_Click(object sender, EventArgs e)
        {
            QueryEditorHelper.Snippets(this, "SQL", textEditor, QueryType.SQL, editorService, "sql");
        }

        #region IntelliSense for SQL Editor
  
        public void AddSelectionToSnippet(bool onlySelection)
        {
            // The whole query text is the default, and the selected text replaces it only when
            // onlySelection is true.
            string selectedText = textEditor.QueryText;

            if (onlySelection)
                selectedText = textEditor.SelectedText;

            QueryEditorHelper.AddToSnippet(this, "SQL", ims, QueryType.SQL, editorService, selectedText,"sql");
        }
        #endregion

        #endregion
        #region IntelliSense_btn_click_event

        private void btnEnableInteli_Click(object sender, EventArgs e)
        {

            // The flag starts as true, so the first click disables IntelliSense. The button text
            // always names the action the next click will perform.
            this.IntelleSenseEnable = !this.IntelleSenseEnable;
          
            // The editor is switched before the button is relabelled, so the label matches the
            // state that was just applied.
            textEditor.EnableSQLIntelliSense(this.IntelleSenseEnable);

            if (this.IntelleSenseEnable)
            {
                btnEnableInteli.Text = "Disable";
                btnEnableInteli.Tooltip = "Disable IntelliSense";
                btnEnableInteli.Image = Images.lightbulb;
              
            }
            else
            {
                btnEnableInteli.Text = "Enable";
                btnEnableInteli.Tooltip = "Enable IntelliSense";
                btnEnableInteli.Image = Images.lightbulb_off;
            }
        }
        #endregion

        /// <summary>
        /// components holds dotNetBarManager, cmsLog and tabItemLog, which were created with it in
        /// InitializeComponent. DisposeResourcen then releases the engine, editor, worker and
        /// result views, before base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
                DisposeResourcen();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. barTop holds the buttons and the progress bar. dockSiteOutput holds
        /// bar2, then panelDockContainer1, then resultTabControl, whose log tab with logView is
        /// added here as index 0. textEditor takes the remaining area. Stop starts disabled, the
        /// listed shortcuts are dispatched by the bar manager, and dockSiteOutput.SizeChanged is
        /// wired to store the panel size.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SqlQueryControl));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.dotNetBarManager = new DotNetBarManager(this.components);
            this.dockSiteOutput = new DockSite();
            this.bar2 = new Bar();
            this.panelDockContainer1 = new PanelDockContainer();
            this.resultTabControl = new DevComponents.DotNetBar.TabControl();
            this.logTabPage = new TabControlPanel();
            this.logView = new DataGridViewX();
            this.colType = new DataGridViewTextBoxColumn();
            this.Info = new DataGridViewTextBoxColumn();
            this.colDesc = new DataGridViewTextBoxColumn();
            this.colExeTime = new DataGridViewTextBoxColumn();
            this.cmsLog = new ContextMenuStrip(this.components);
            this.miCopyLogOutput = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.miCopyAll = new ToolStripMenuItem();
            this.tabItemLog = new TabItem(this.components);
            this.dockContainerItem1 = new DockContainerItem();
            this.dockSite1 = new DockSite();
            this.dockSite2 = new DockSite();
            this.dockSite8 = new DockSite();
            this.dockSite5 = new DockSite();
            this.dockSite6 = new DockSite();
            this.dockSite7 = new DockSite();
            this.dockSite3 = new DockSite();
            this.barTop = new Bar();
            this.btnExecuteAll = new ButtonItem();
            this.btnStopQuery = new ButtonItem();
            this.btnOpen = new ButtonItem();
            this.btnSave = new ButtonItem();
            this.btnUndo = new ButtonItem();
            this.btnRedo = new ButtonItem();
            this.btnCopy = new ButtonItem();
            this.btnPaste = new ButtonItem();
            this.btnClearTabs = new ButtonItem();
            this.btnQeryBuilder = new ButtonItem();
            this.btnFind = new ButtonItem();
            this.btnSnippets = new ButtonItem();
            this.btnEnableInteli = new ButtonItem();
            this.labelItem1 = new LabelItem();
            this.tsbProgressBar = new ProgressBarItem();
            this.textEditor = new AdvancedQueryTextEditor();
            this.dockSiteOutput.SuspendLayout();
            ((ISupportInitialize)(this.bar2)).BeginInit();
            this.bar2.SuspendLayout();
            this.panelDockContainer1.SuspendLayout();
            ((ISupportInitialize)(this.resultTabControl)).BeginInit();
            this.resultTabControl.SuspendLayout();
            this.logTabPage.SuspendLayout();
            ((ISupportInitialize)(this.logView)).BeginInit();
            this.cmsLog.SuspendLayout();
            ((ISupportInitialize)(this.barTop)).BeginInit();
            this.SuspendLayout();
            // 
            // dotNetBarManager
            // 
            this.dotNetBarManager.AutoDispatchShortcuts.Add(eShortcut.F1);
            this.dotNetBarManager.AutoDispatchShortcuts.Add(eShortcut.CtrlC);
            this.dotNetBarManager.AutoDispatchShortcuts.Add(eShortcut.CtrlA);
            this.dotNetBarManager.AutoDispatchShortcuts.Add(eShortcut.CtrlV);
            this.dotNetBarManager.AutoDispatchShortcuts.Add(eShortcut.CtrlX);
            this.dotNetBarManager.AutoDispatchShortcuts.Add(eShortcut.CtrlZ);
            this.dotNetBarManager.AutoDispatchShortcuts.Add(eShortcut.CtrlY);
            this.dotNetBarManager.AutoDispatchShortcuts.Add(eShortcut.Del);
            this.dotNetBarManager.AutoDispatchShortcuts.Add(eShortcut.Ins);
            this.dotNetBarManager.BottomDockSite = this.dockSiteOutput;
            this.dotNetBarManager.EnableFullSizeDock = false;
            this.dotNetBarManager.LeftDockSite = this.dockSite1;
            this.dotNetBarManager.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.dotNetBarManager.ParentForm = null;
            this.dotNetBarManager.ParentUserControl = this;
            this.dotNetBarManager.RightDockSite = this.dockSite2;
            this.dotNetBarManager.Style = eDotNetBarStyle.Office2007;
            this.dotNetBarManager.ToolbarBottomDockSite = this.dockSite8;
            this.dotNetBarManager.ToolbarLeftDockSite = this.dockSite5;
            this.dotNetBarManager.ToolbarRightDockSite = this.dockSite6;
            this.dotNetBarManager.ToolbarTopDockSite = this.dockSite7;
            this.dotNetBarManager.TopDockSite = this.dockSite3;
            // 
            // dockSiteOutput
            // 
            this.dockSiteOutput.AccessibleRole = AccessibleRole.Window;
            this.dockSiteOutput.Controls.Add(this.bar2);
            resources.ApplyResources(this.dockSiteOutput, "dockSiteOutput");
            this.dockSiteOutput.DocumentDockContainer = new DocumentDockContainer(new DocumentBaseContainer[] {
                new DocumentBarContainer(this.bar2, 865, 257)}, eOrientation.Vertical);
            this.dockSiteOutput.Name = "dockSiteOutput";
            this.dockSiteOutput.TabStop = false;
            this.dockSiteOutput.SizeChanged += new EventHandler(this.dockSiteOutput_SizeChanged);
            // 
            // bar2
            // 
            resources.ApplyResources(this.bar2, "bar2");
            this.bar2.AccessibleRole = AccessibleRole.ToolBar;
            this.bar2.AutoSyncBarCaption = true;
            this.bar2.CloseSingleTab = true;
            this.bar2.Controls.Add(this.panelDockContainer1);
            this.bar2.GrabHandleStyle = eGrabHandleStyle.Caption;
            this.bar2.Items.AddRange(new BaseItem[] {
                this.dockContainerItem1});
            this.bar2.LayoutType = eLayoutType.DockContainer;
            this.bar2.Name = "bar2";
            this.bar2.Stretch = true;
            this.bar2.Style = eDotNetBarStyle.Office2007;
            this.bar2.TabStop = false;
            // 
            // panelDockContainer1
            // 
            this.panelDockContainer1.ColorSchemeStyle = eDotNetBarStyle.Office2007;
            this.panelDockContainer1.Controls.Add(this.resultTabControl);
            resources.ApplyResources(this.panelDockContainer1, "panelDockContainer1");
            this.panelDockContainer1.Name = "panelDockContainer1";
            this.panelDockContainer1.Style.Alignment = StringAlignment.Center;
            this.panelDockContainer1.Style.BackColor1.ColorSchemePart = eColorSchemePart.BarBackground;
            this.panelDockContainer1.Style.BorderColor.ColorSchemePart = eColorSchemePart.BarDockedBorder;
            this.panelDockContainer1.Style.ForeColor.ColorSchemePart = eColorSchemePart.ItemText;
            this.panelDockContainer1.Style.GradientAngle = 90;
            // 
            // resultTabControl
            // 
            this.resultTabControl.CanReorderTabs = false;
            this.resultTabControl.Controls.Add(this.logTabPage);
            resources.ApplyResources(this.resultTabControl, "resultTabControl");
            this.resultTabControl.Name = "resultTabControl";
            this.resultTabControl.SelectedTabFont = new Font("Tahoma", 11F, FontStyle.Bold, GraphicsUnit.World);
            this.resultTabControl.SelectedTabIndex = 0;
            this.resultTabControl.Style = eTabStripStyle.Office2007Document;
            this.resultTabControl.TabAlignment = eTabStripAlignment.Bottom;
            this.resultTabControl.TabLayoutType = eTabLayoutType.FixedWithNavigationBox;
            this.resultTabControl.Tabs.Add(this.tabItemLog);
            // 
            // logTabPage
            // 
            this.logTabPage.Controls.Add(this.logView);
            resources.ApplyResources(this.logTabPage, "logTabPage");
            this.logTabPage.Name = "logTabPage";
            this.logTabPage.Style.BackColor1.Color = Color.FromArgb(253, 253, 254);
            this.logTabPage.Style.BackColor2.Color = Color.FromArgb(157, 188, 227);
            this.logTabPage.Style.Border = eBorderType.SingleLine;
            this.logTabPage.Style.BorderColor.Color = Color.FromArgb(146, 165, 199);
            this.logTabPage.Style.BorderSide = ((eBorderSide)((eBorderSide.Left | eBorderSide.Right) | eBorderSide.Top));
            this.logTabPage.Style.GradientAngle = -90;
            this.logTabPage.TabItem = this.tabItemLog;
            // 
            // logView
            // 
            this.logView.AllowUserToAddRows = false;
            this.logView.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.logView, "logView");
            this.logView.BackgroundColor = Color.White;
            this.logView.BorderStyle = BorderStyle.None;
            this.logView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.logView.Columns.AddRange(new DataGridViewColumn[] {
                this.colType,
                this.Info,
                this.colDesc,
                this.colExeTime});
            this.logView.ContextMenuStrip = this.cmsLog;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Window;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            this.logView.DefaultCellStyle = dataGridViewCellStyle1;
            this.logView.GridColor = Color.FromArgb(208, 215, 229);
            this.logView.Name = "logView";
            this.logView.RowHeadersVisible = false;
            // 
            // colType
            // 
            resources.ApplyResources(this.colType, "colType");
            this.colType.Name = "colType";
            this.colType.ReadOnly = true;
            // 
            // Info
            // 
            this.Info.FillWeight = 150F;
            resources.ApplyResources(this.Info, "Info");
            this.Info.Name = "Info";
            // 
            // colDesc
            // 
            this.colDesc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colDesc.FillWeight = 250F;
            resources.ApplyResources(this.colDesc, "colDesc");
            this.colDesc.Name = "colDesc";
            this.colDesc.ReadOnly = true;
            // 
            // colExeTime
            // 
            this.colExeTime.FillWeight = 70F;
            resources.ApplyResources(this.colExeTime, "colExeTime");
            this.colExeTime.Name = "colExeTime";
            // 
            // cmsLog
            // 
            this.cmsLog.Items.AddRange(new ToolStripItem[] {
                this.miCopyLogOutput,
                this.toolStripSeparator1,
                this.miCopyAll});
            this.cmsLog.Name = "contextMenuStrip1";
            resources.ApplyResources(this.cmsLog, "cmsLog");
            // 
            // miCopyLogOutput
            // 
            this.miCopyLogOutput.Image = Images.CopyHS;
            this.miCopyLogOutput.Name = "miCopyLogOutput";
            resources.ApplyResources(this.miCopyLogOutput, "miCopyLogOutput");
            this.miCopyLogOutput.Click += new EventHandler(this.copyLogView_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // miCopyAll
            // 
            this.miCopyAll.Name = "miCopyAll";
            resources.ApplyResources(this.miCopyAll, "miCopyAll");
            this.miCopyAll.Click += new EventHandler(this.copyAllLogView_Click);
            // 
            // tabItemLog
            // 
            this.tabItemLog.AttachedControl = this.logTabPage;
            this.tabItemLog.Name = "tabItemLog";
            resources.ApplyResources(this.tabItemLog, "tabItemLog");
            // 
            // dockContainerItem1
            // 
            this.dockContainerItem1.Control = this.panelDockContainer1;
            this.dockContainerItem1.Name = "dockContainerItem1";
            resources.ApplyResources(this.dockContainerItem1, "dockContainerItem1");
            // 
            // dockSite1
            // 
            this.dockSite1.AccessibleRole = AccessibleRole.Window;
            resources.ApplyResources(this.dockSite1, "dockSite1");
            this.dockSite1.DocumentDockContainer = new DocumentDockContainer();
            this.dockSite1.Name = "dockSite1";
            this.dockSite1.TabStop = false;
            // 
            // dockSite2
            // 
            this.dockSite2.AccessibleRole = AccessibleRole.Window;
            resources.ApplyResources(this.dockSite2, "dockSite2");
            this.dockSite2.DocumentDockContainer = new DocumentDockContainer();
            this.dockSite2.Name = "dockSite2";
            this.dockSite2.TabStop = false;
            // 
            // dockSite8
            // 
            this.dockSite8.AccessibleRole = AccessibleRole.Window;
            resources.ApplyResources(this.dockSite8, "dockSite8");
            this.dockSite8.Name = "dockSite8";
            this.dockSite8.TabStop = false;
            // 
            // dockSite5
            // 
            this.dockSite5.AccessibleRole = AccessibleRole.Window;
            resources.ApplyResources(this.dockSite5, "dockSite5");
            this.dockSite5.Name = "dockSite5";
            this.dockSite5.TabStop = false;
            // 
            // dockSite6
            // 
            this.dockSite6.AccessibleRole = AccessibleRole.Window;
            resources.ApplyResources(this.dockSite6, "dockSite6");
            this.dockSite6.Name = "dockSite6";
            this.dockSite6.TabStop = false;
            // 
            // dockSite7
            // 
            this.dockSite7.AccessibleRole = AccessibleRole.Window;
            resources.ApplyResources(this.dockSite7, "dockSite7");
            this.dockSite7.Name = "dockSite7";
            this.dockSite7.TabStop = false;
            // 
            // dockSite3
            // 
            this.dockSite3.AccessibleRole = AccessibleRole.Window;
            resources.ApplyResources(this.dockSite3, "dockSite3");
            this.dockSite3.DocumentDockContainer = new DocumentDockContainer();
            this.dockSite3.Name = "dockSite3";
            this.dockSite3.TabStop = false;
            // 
            // barTop
            // 
            resources.ApplyResources(this.barTop, "barTop");
            this.barTop.Items.AddRange(new BaseItem[] {
                this.btnExecuteAll,
                this.btnStopQuery,
                this.btnOpen,
                this.btnSave,
                this.btnUndo,
                this.btnRedo,
                this.btnCopy,
                this.btnPaste,
                this.btnClearTabs,
                this.btnQeryBuilder,
                this.btnFind,
                this.btnSnippets,
                this.btnEnableInteli,
                this.labelItem1,
                this.tsbProgressBar});
            this.barTop.Name = "barTop";
            this.barTop.Stretch = true;
            this.barTop.Style = eDotNetBarStyle.StyleManagerControlled;
            this.barTop.TabStop = false;
            // 
            // btnExecuteAll
            // 
            this.btnExecuteAll.ButtonStyle = eButtonStyle.ImageAndText;
            this.btnExecuteAll.Image = Images.Execute;
            this.btnExecuteAll.Name = "btnExecuteAll";
            resources.ApplyResources(this.btnExecuteAll, "btnExecuteAll");
            this.btnExecuteAll.Click += new EventHandler(this.btnExecute_Click);
            // 
            // btnStopQuery
            // 
            this.btnStopQuery.Enabled = false;
            this.btnStopQuery.Image = Images.StopHS;
            this.btnStopQuery.Name = "btnStopQuery";
            resources.ApplyResources(this.btnStopQuery, "btnStopQuery");
            this.btnStopQuery.Click += new EventHandler(this.btnStopQuery_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.BeginGroup = true;
            this.btnOpen.Image = Images.open_document16;
            this.btnOpen.Name = "btnOpen";
            resources.ApplyResources(this.btnOpen, "btnOpen");
            this.btnOpen.Click += new EventHandler(this.btnOpen_Click);
            // 
            // btnSave
            // 
            this.btnSave.Image = Images.save;
            this.btnSave.Name = "btnSave";
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnUndo
            // 
            this.btnUndo.BeginGroup = true;
            this.btnUndo.Image = Images.Edit_UndoHS;
            this.btnUndo.Name = "btnUndo";
            resources.ApplyResources(this.btnUndo, "btnUndo");
            this.btnUndo.Click += new EventHandler(this.tsbUndo_Click);
            // 
            // btnRedo
            // 
            this.btnRedo.Image = Images.Edit_RedoHS;
            this.btnRedo.Name = "btnRedo";
            resources.ApplyResources(this.btnRedo, "btnRedo");
            this.btnRedo.Click += new EventHandler(this.tsbRedo_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.BeginGroup = true;
            this.btnCopy.Image = Images.CopyHS;
            this.btnCopy.Name = "btnCopy";
            resources.ApplyResources(this.btnCopy, "btnCopy");
            this.btnCopy.Click += new EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // btnPaste
            // 
            this.btnPaste.Image = Images.PasteHS;
            this.btnPaste.Name = "btnPaste";
            resources.ApplyResources(this.btnPaste, "btnPaste");
            this.btnPaste.Click += new EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // btnClearTabs
            // 
            this.btnClearTabs.BeginGroup = true;
            this.btnClearTabs.Image = Images.cleanup16_h;
            this.btnClearTabs.Name = "btnClearTabs";
            resources.ApplyResources(this.btnClearTabs, "btnClearTabs");
            this.btnClearTabs.Click += new EventHandler(this.ClearTabs_Click);
            // 
            // btnQeryBuilder
            // 
            this.btnQeryBuilder.Image = Images.sql_query;
            this.btnQeryBuilder.Name = "btnQeryBuilder";
            resources.ApplyResources(this.btnQeryBuilder, "btnQeryBuilder");
            this.btnQeryBuilder.Click += new EventHandler(this.btnQeryBuilder_Click);
            // 
            // btnFind
            // 
            this.btnFind.BeginGroup = true;
            this.btnFind.Image = Images.FindHS;
            this.btnFind.Name = "btnFind";
            resources.ApplyResources(this.btnFind, "btnFind");
            this.btnFind.Click += new EventHandler(this.btnSearch_Click);
            // 
            // btnSnippets
            // 
            this.btnSnippets.BeginGroup = true;
            this.btnSnippets.ButtonStyle = eButtonStyle.ImageAndText;
            this.btnSnippets.Image = Images.Script_16x16;
            this.btnSnippets.Name = "btnSnippets";
            resources.ApplyResources(this.btnSnippets, "btnSnippets");
            this.btnSnippets.Click += new EventHandler(this.btnSnippets_Click);
            // 
            // btnEnableInteli
            // 
            this.btnEnableInteli.BeginGroup = true;
            this.btnEnableInteli.ButtonStyle = eButtonStyle.ImageAndText;
            this.btnEnableInteli.Image = Images.lightbulb;
            this.btnEnableInteli.Name = "btnEnableInteli";
            resources.ApplyResources(this.btnEnableInteli, "btnEnableInteli");
            this.btnEnableInteli.Click += new EventHandler(this.btnEnableInteli_Click);
            // 
            // labelItem1
            // 
            this.labelItem1.ItemAlignment = eItemAlignment.Far;
            this.labelItem1.Name = "labelItem1";
            resources.ApplyResources(this.labelItem1, "labelItem1");
            // 
            // tsbProgressBar
            // 
            this.tsbProgressBar.BackStyle.Class = "";
            this.tsbProgressBar.BackStyle.CornerType = eCornerType.Square;
            this.tsbProgressBar.ChunkGradientAngle = 0F;
            this.tsbProgressBar.ItemAlignment = eItemAlignment.Far;
            this.tsbProgressBar.MenuVisibility = eMenuVisibility.VisibleAlways;
            this.tsbProgressBar.Name = "tsbProgressBar";
            this.tsbProgressBar.RecentlyUsed = false;
            this.tsbProgressBar.TextVisible = true;
            this.tsbProgressBar.Width = 150;
            // 
            // textEditor
            // 
            this.textEditor.BorderStyle = BorderStyle.Fixed3D;
            this.textEditor.Content = "";
            this.textEditor.ContentChanged = false;
            this.textEditor.CurrentFile = "";
            resources.ApplyResources(this.textEditor, "textEditor");
            this.textEditor.Name = "textEditor";
            // 
            // SqlQueryControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.textEditor);
            this.Controls.Add(this.barTop);
            this.Controls.Add(this.dockSite2);
            this.Controls.Add(this.dockSite1);
            this.Controls.Add(this.dockSite3);
            this.Controls.Add(this.dockSiteOutput);
            this.Controls.Add(this.dockSite5);
            this.Controls.Add(this.dockSite6);
            this.Controls.Add(this.dockSite7);
            this.Controls.Add(this.dockSite8);
            this.Name = "SqlQueryControl";
            this.dockSiteOutput.ResumeLayout(false);
            ((ISupportInitialize)(this.bar2)).EndInit();
            this.bar2.ResumeLayout(false);
            this.panelDockContainer1.ResumeLayout(false);
            ((ISupportInitialize)(this.resultTabControl)).EndInit();
            this.resultTabControl.ResumeLayout(false);
            this.logTabPage.ResumeLayout(false);
            ((ISupportInitialize)(this.logView)).EndInit();
            this.cmsLog.ResumeLayout(false);
            ((ISupportInitialize)(this.barTop)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
