using System;
using System.IO;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;  


using Cymevio.Framework;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Cymevio.Database.Main.Data.Project;
using Cymevio.Database.Main.Dialogs;
using Cymevio.Database.Enterprise.Converter.NetDataSet;
using Cymevio.FileMaster.Main.Logic;
using Cymevio.FileMaster.Main.Controls;
using Cymevio.Framework.UI;
using Cymevio.FileMaster.Main.Dialogs;
using Cymevio.Common.Framework.Dialogs;
using Cymevio.Common.Reflection;
using DevComponents.DotNetBar.SuperGrid;
using Cymevio.Database.Main;
using Cymevio.Database.Shared.Win.XmlDB;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Query;
using Cymevio.Framework.Data;
using Cymevio.Framework.Services;

namespace Cymevio.FileMaster.Main
{
    /// <summary>
    /// The main class that handles UI and transactions
    /// </summary>
    public class ApplicationManager : IMessageService, IReportService, IProgressBarService
    {
        public delegate void ConnectionEventHandler(int step, ConnectionStatus status, string msg, Exception exp);

        const string filter = "Project File (*.dmproj)|*.dmproj";
        public Form mainFrame;
        public ProjectManager projectManager;
        public WorkbenchManager editorManager;

        public static Data.Settings.AppSettings appSettings
        {
            get { return AppState.appSettings; }
        }

        public static Data.Settings.AppConfig genSettings
        {
            get { return AppState.appConfig; }
        }

        public static string CodeTemplatePath = string.Empty;
        
        public void ReStart()
        {
            Application.Restart();
        }

        public void AppExit()
        {
            Application.Exit();
        }
        #region ctor
        public static string AppPath = Application.StartupPath;

        public ApplicationManager()
        {
            connectionWorker = new BackgroundWorker();
            InitConnectionWorker();
        }
        #endregion

        #region inner enums
        public enum ConnectionStatus
        {
            Continue=1,
            Error=2,
            Finished=3
        }
        #endregion

        #region connection events
        private ConnectionEventHandler ce;
        public event ConnectionEventHandler OnConnect
        {
            add
            {
                this.ce = (ConnectionEventHandler)System.Delegate.Combine(this.ce, value);
            }
            remove
            {
                this.ce = (ConnectionEventHandler)System.Delegate.Remove(this.ce, value);
            }
        }

        public void FireConnectionEvent(int step, ConnectionStatus status, string msg, Exception exp)
        {
            if (ce != null)
                ce(step, status, msg, exp);
        }

        private BackgroundWorker connectionWorker;
        private void InitConnectionWorker()
        {
            connectionWorker.WorkerReportsProgress = true;
            connectionWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
            connectionWorker.ProgressChanged += new ProgressChangedEventHandler(backWorker_ProgressChanged);
            connectionWorker.DoWork += new DoWorkEventHandler(backWorker_DoWork);
        }

        void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            WorkItem wi = e.Argument as WorkItem;
            this.DoConnect(wi, e);
        }

        void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            FireConnectionEvent(e.ProgressPercentage, ConnectionStatus.Continue, e.UserState.ToString(), null);
        }

        void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                FireConnectionEvent(100, ConnectionStatus.Error, e.Error.Message, e.Error);
                return;
            }

            FireConnectionEvent(100, ConnectionStatus.Finished, "", null);
        }
        #endregion

        #region Middle Level Operations
        /// <summary>
        /// The main connection function
        /// </summary>
        /// <param name="cd"></param>
        /// <param name="provider"></param>
        public void ConnectToHost(ConnectionData cd, Cymevio.Database.Provider.DatabaseProvider provider)
        {
            WorkItem wi = new WorkItem();
            wi.condata = cd;
            wi.provider = provider;
            this.connectionWorker.RunWorkerAsync(wi); 
        }

        public class WorkItem
        {
            public ConnectionData condata;
            public Cymevio.Database.Provider.DatabaseProvider provider;
        }

        public bool DoConnect(WorkItem wi, DoWorkEventArgs e)
        {
            var conData = wi.condata;
            var provider = wi.provider;

            
            provider.Connect(conData.ConnectionString, true);

            connectionWorker.ReportProgress(30, "Connection: " + Path.GetFileName(conData.DatabaseFile) + " opened.");
            conData.IsConnected = true;

            provider.ForceOpenConnection();
            connectionWorker.ReportProgress(50, "Loaded database file.");

            provider.LoadDatabaseList(true);
            
            return true;
        }


        /// <summary>
        /// Disconnects from the host
        /// </summary>
        public void Disconnect()
        {
            try
            {
                if (AppState.Provider == null) return;
                AppState.Provider.Disconnect();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Basic Operations

        public void ShowAboutDialog(Form parent)
        {
            AssemblyInfo assemblyInfo = new AssemblyInfo(Assembly.GetExecutingAssembly());
            using (AboutDialog ad = new AboutDialog())
            {
                ad.SetTitle(assemblyInfo.AssemblyProduct);
                ad.SetLogo(Images.FileMasterSmall);
                ad.SetProductName(assemblyInfo.AssemblyProduct);
                ad.SetVersion(assemblyInfo.AssemblyVersion);
                ad.SetLicenseInfo(LicenseManager.LicenseInfo);
                ad.Copyright(assemblyInfo.AssemblyCopyright);
                ad.ShowDialog(parent);
            }
        }

        public void SqlExport(Form parent)
        {
            using (SQLExportDialog dialog = new SQLExportDialog(this, AppState.Provider, null, appSettings.SqlExportSettings))
            {
                dialog.ShowDialog(parent);
            }
        }

        public void PacketExport(Form parent)
        {
            Cymevio.Database.Main.Data.Settings.PackageExportSettings settings = new Cymevio.Database.Main.Data.Settings.PackageExportSettings();
            using (PackageExportDialog dialog = new PackageExportDialog(this, AppState.Provider, null, settings))
            {
                dialog.ShowDialog(parent);
            }
        }

        public void DataExport(Form parent)
        {
            MultipleDataExportDialog.Show(parent, AppState.Provider, this);
        }

        public void CsvImport(Form parent)
        {
            using (Cymevio.Database.Main.Dialogs.DataImportDialog dialog = new Cymevio.Database.Main.Dialogs.DataImportDialog(AppState.Provider, this))
            {
                dialog.ShowDialog(parent);
            }
        }

        public void PacketImport(Form parent)
        {
            using (PackageImportDialog dialog = new PackageImportDialog(AppState.Provider, this))
            {
                dialog.ShowDialog(parent);
            }
        }

        public void XmlImport(Form parent)
        {
            using (XmlImportDialog dialog = new XmlImportDialog(AppState.Provider, this))
            {
                dialog.ShowDialog(parent);
            }
        }


        public void OpenProjectSelector(Form parent, string projectFilePath)
        {
            AppState.CloseSplashScreen();
        }

        public void BulkImport(Form parent)
        {
        }

        #endregion

        public void HelpContent()
        {
            Help.ShowHelp(mainFrame, AppPath + @"\FileMaster.chm", HelpNavigator.TableOfContents);
        }

        public void Activation()
        {
            using (LicenseActivator frm = new LicenseActivator(ApplicationManager.AppPath))
            {
                frm.SetInfo(Localized.Product, Localized.Version, Localized.GetLang("7000"));
                frm.ShowDialog(mainFrame);
            }
        }

        #region Project Operations
        public bool NewProject(Form parent, IConnectionService ics)
        {
            return false;
        }

        public void OpenProject(Form parent)
        {
        }

        public void OpenProject(string projectFile)
        {
        }

        public void SaveAsProject(Form parent)
        {
        }

        public void SaveProject()
        {
        }

        public void EditProject(Form parent, IConnectionService ics)
        {
        }

        #endregion

        #region Variables
        #endregion

        #region MessageService implementation

        public void ShowErrorDialog(string msg)
        {
            AdvancedMessageDialog.ShowErrorDialog(mainFrame, msg, null, GetProviderInfo());
        }

        public void ShowErrorDialog(Form parent,string msg, Exception exp)
        {
            AdvancedMessageDialog.ShowErrorDialog(parent, msg, exp, GetProviderInfo());
        }

        public void ShowErrorDialog(string msg, Exception exp)
        {
            
            AdvancedMessageDialog.ShowErrorDialog(mainFrame, msg, exp, GetProviderInfo());
        }

        public void ShowErrorDialog(Exception exp)
        {
            
            AdvancedMessageDialog.ShowErrorDialog(mainFrame, exp.Message, exp, GetProviderInfo());
        }

        string GetProviderInfo()
        {
            string info = @"Provider info: ";
            if (AppState.Provider != null)
                info += AppState.Provider.ProviderType.ToString() + " - " + AppState.Provider.ServerInfo;

            return info;
        }

        public void ShowInfoDialog(string msg)
        {
           
            DevComponents.DotNetBar.MessageBoxEx.Show(mainFrame, msg, Localized.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public DialogResult ShowQuestionDialog(string msg)
        {
            
            return DevComponents.DotNetBar.MessageBoxEx.Show(mainFrame, msg, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question); 
        }

        public void ShowWarningDialog(string msg)
        {
          
            WarningMessageBox.Show(mainFrame, msg, string.Empty);
        }

        public void ShowWarningDialog(string msg, string reason)
        {
           
            WarningMessageBox.Show(mainFrame, msg, reason);
        }
        #endregion

        #region Advanced Validation Control
        public bool CheckExpirationDaysLockAndExit()
        {
           
            return false;
        }
        #endregion

        #region Update Check
        public void UpdateCheck()
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            using (UpdateCheckForm ucfrm = new UpdateCheckForm(version))
            {
                ucfrm.ShowDialog(mainFrame);
            }
        }
        #endregion

        #region Other
        public DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme GetColorSchema()
        {
            switch(AppState.appConfig.GeneralSettings.AppColorSchema)
            {
                case "Blue":
                        return DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Blue;
                   
                case "Agua":
                        return DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Black;
                  
                case "VistaGlass":
                        return DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.VistaGlass;

                case "Silver":
                        return DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Silver;

                default:
                        return DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Blue;
                  
            }
        }

        public void ShowHostInfo()
        {
            
        }

        private Cymevio.Database.Reporting.ReportManager repManager;
        private Cymevio.Database.Enterprise.Converter.NetDataSet.DataSetConverterManager dataSetConverter = new DataSetConverterManager();
        public void ShowReport(System.Data.DataSet ds, bool addTitle)
        {
            try
            {
                if (repManager == null)
                    repManager = new Cymevio.Database.Reporting.ReportManager(Cymevio.FileMaster.Main.Logic.ConfigManager.reportSettingsPath);

                Cymevio.Database.Reporting.BaseReport report = Cymevio.Database.Reporting.ReportFactory.CreateReport(typeof(Cymevio.Zalvara.Reporting.CommonReport));
                DataSet reportDs = dataSetConverter.ConvertDataSet(AppState.Provider, ds);
                
                repManager.ViewReport(report, reportDs, mainFrame, "");
            }
            catch (Exception ex)
            {
                ShowErrorDialog(ex);
            }
        }

        public void ShowReport(Cymevio.File.Logic.Report.ReportData rd, object hintobj)
        {
            if (repManager == null)
                repManager = new Cymevio.Database.Reporting.ReportManager(Cymevio.FileMaster.Main.Logic.ConfigManager.reportSettingsPath);

            if (rd == null)
            {
                ShowInfoDialog("Сесіянда Парам\u0456метр \u0456нформац\u0456ясы жоқ кесте бойынша мәлімет жоқ.");
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                
                DataSet dsReport = rd.GetReportDataSet(AppState.Provider, hintobj);
                dsReport = dataSetConverter.ConvertDataSet(AppState.Provider, dsReport);
              
                Cymevio.Database.Reporting.BaseReport report = Cymevio.Database.Reporting.ReportFactory.CreateReport(typeof(Cymevio.Zalvara.Reporting.CommonReport));
                report.IsKeyValueReport = rd.IsKeyValueReport;
                repManager.ViewReport(report, dsReport, mainFrame, Convert.ToString(hintobj));
            }
            catch (Exception ex)
            {
                ShowErrorDialog(ex);
            }

            Cursor.Current = Cursors.Default;
        }

        
        public void XmlToXmlDBConverter()
        {
            using (XmlDBConverterForm dialog = new XmlDBConverterForm())
            {
                dialog.ShowDialog(mainFrame);
            }
        }

        public void ShowQueryBuilder(Cymevio.Framework.Services.IFrameworkServiceProvider ifsp)
        {
        }

        public Dictionary<Support, bool> GetSupports(Cymevio.Database.Provider.DatabaseProvider provider)
        {
            Dictionary<Support, bool> sups = null;
#if !DEMO
            sups = new Dictionary<Support, bool>();

            switch (provider.ProviderType)
            {
                case Cymevio.Database.Provider.ProviderType.SQLServerExpress:
                case Cymevio.Database.Provider.ProviderType.MySQL:
                case Cymevio.Database.Provider.ProviderType.PostgreSQL:
                        sups.Add(Support.Database, true);
                        sups.Add(Support.Reports, true);
                        sups.Add(Support.Maintenance, true);
                        sups.Add(Support.Table, true);
                        sups.Add(Support.View, true);
                        sups.Add(Support.PackGo, true);
                        sups.Add(Support.Relations, true);
                        sups.Add(Support.Search, true);
                        sups.Add(Support.SQLQuery, true);
                        sups.Add(Support.QueryBuilder, true);
                        sups.Add(Support.ImportData, true);
                        sups.Add(Support.ExportData, true);
                        sups.Add(Support.Csv, true);
                        sups.Add(Support.CodeFactory, true);
                        sups.Add(Support.XmlImport, true);
                        sups.Add(Support.RelationalDB, true);
                    break;
                case Cymevio.Database.Provider.ProviderType.SQLServer2000:
                        sups.Add(Support.Database, true);
                        sups.Add(Support.Reports, true);
                        sups.Add(Support.Procedure, true);
                        sups.Add(Support.Table, true);
                        sups.Add(Support.View, true);
                        sups.Add(Support.PackGo, true);
                        sups.Add(Support.Relations, true);
                        sups.Add(Support.Search, true);
                        sups.Add(Support.SQLQuery, true);
                        sups.Add(Support.QueryBuilder, true);
                        sups.Add(Support.ImportData, true);
                        sups.Add(Support.ExportData, true);
                        sups.Add(Support.Csv, true);
                        sups.Add(Support.CodeFactory, true);
                        sups.Add(Support.XmlImport, true);
                        sups.Add(Support.RelationalDB, true);
                    break;
                case Cymevio.Database.Provider.ProviderType.SQLServer2005:
                case Cymevio.Database.Provider.ProviderType.SQLServer2008:
                case Cymevio.Database.Provider.ProviderType.SQLServer2012:
                        sups.Add(Support.Database, true);
                        sups.Add(Support.Procedure, true);
                        sups.Add(Support.Table, true);
                        sups.Add(Support.View, true);
                        sups.Add(Support.PackGo, true);
                        sups.Add(Support.Relations, true);
                        sups.Add(Support.Search, true);
                        sups.Add(Support.SQLQuery, true);
                        sups.Add(Support.QueryBuilder, true);
                        sups.Add(Support.ImportData, true);
                        sups.Add(Support.ExportData, true);
                        sups.Add(Support.Csv, true);
                        sups.Add(Support.CodeFactory, true);
                        sups.Add(Support.XmlImport, true);
                        sups.Add(Support.RelationalDB, true);
                    break;
                case Cymevio.Database.Provider.ProviderType.SQLite:
                case Cymevio.Database.Provider.ProviderType.AccessOleDb:
                        sups.Add(Support.Table, true);
                        sups.Add(Support.SQLQuery, true);
                        sups.Add(Support.Search, true);
                        sups.Add(Support.RelationalDB, true);
                    break;
                case Cymevio.Database.Provider.ProviderType.XmlDB:
                        sups.Add(Support.Table, true);
                        sups.Add(Support.Relations, true);
                        sups.Add(Support.SQLQuery, true);
                        sups.Add(Support.Search, true);
                        sups.Add(Support.CodeFactory, true);
                        sups.Add(Support.PackGo, true);
                        sups.Add(Support.XmlImport, true);
                        sups.Add(Support.RelationalDB, true);
                    break;
            }
#endif
            return sups;
        }

        public static string GetSnippetPath(string dboName)
        {
            return Path.Combine(genSettings.GeneralSettings.SqlTemplateFolder, dboName);
        }

        public static string GetJsonSnippetPath(string dboName)
        {
            return Path.Combine(genSettings.GeneralSettings.SqlTemplateFolder, dboName);
        }

        public static string GetCodePath()
        {
            return Path.Combine(AppPath, "Code");
        }

        public void ChangeTitle(string title)
        {
        }   
     
        #endregion  

        #region IFrameworkServiceProvider Members

        public void ImportData(Form parent)
        {
            using (Cymevio.Database.Main.Dialogs.DataImportDialog2 dlg = new Cymevio.Database.Main.Dialogs.DataImportDialog2(AppState.Provider, this, this))
            {
                dlg.ShowDialog(parent);
            }
        }

        #endregion

        #region IProgBar Members

        public void Start(IProgressService cancelService, string title, string msg, Form parent)
        {
        }

        ProgressBarManager progBarMan = new ProgressBarManager();
        public void Start(IProgressService cancelService, string title, string msg)
        {
            progBarMan.Start(cancelService, title,msg);
        }

        public void StatusInfo(int step, string msg)
        {
            progBarMan.StatusInfo(step, msg);

        }

        public void Stop()
        {
            progBarMan.Stop();
        }

        #endregion

        #region IFrameworkService Members

        public void Close()
        {
            throw new NotImplementedException();
        }

        public void Show(IProgressService cancelService, string title, string msg, Control parent)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IProgressBarService Members


        #endregion
    }
}
