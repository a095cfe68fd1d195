/*
 * Runs a database connection on a BackgroundWorker and reports its stages to OnConnect
 * subscribers. ConnectToHost puts the connection data and provider into a WorkItem and starts the
 * worker. DoConnect then runs on the worker thread: it connects, loads the database, table and
 * view lists, and reports progress at 30 and 50. When the worker completes, a final event with
 * step 100 and status Error or Finished is raised.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.Framework.Data;
using Cymevio.Framework.Services;
using System.ComponentModel;


namespace Cymevio.Database.Query.DbConnection
{
    /// <summary>
    /// class who coordinate applications actions
    /// </summary>
    public class ApplicationManager
    {
        /// <summary>
        /// Carries both inputs through the worker's single Argument object.
        /// </summary>
        public class WorkItem
        {
            public ConnectionData     condata;
            public DatabaseProvider   provider;
        }

        /// <summary>
        /// step is a progress percentage: 30 or 50 while connecting, 100 at the end.
        /// </summary>
        public delegate void ConnectionEventHandler(int step, ConnectionStatus status, string msg, Exception exp);
        public enum ConnectionStatus 
        {
            Continue=1,
            Error=2,
            Finished=3
        }

        ConnectionEventHandler ConnectionEvents;
        /// <summary>
        /// Each manager has one worker, so only one connection can run at a time.
        /// </summary>
        BackgroundWorker connectionWorker = new BackgroundWorker();


        /// <summary>
        /// The add and remove accessors use a compare-exchange loop. If another thread changes the
        /// field between the read and the swap, the loop retries with the new value, so a
        /// concurrent subscription is not lost.
        /// </summary>
        public event ConnectionEventHandler OnConnect
        {
            add
            {
                ConnectionEventHandler d;
                ConnectionEventHandler e = this.ConnectionEvents;
                do
                {
                    d = e;
                    ConnectionEventHandler newDelegate = (ConnectionEventHandler)System.Delegate.Combine(d, value);
                    e = System.Threading.Interlocked.CompareExchange(ref this.ConnectionEvents, newDelegate, d);
                }
                while (e != d);

            }
            remove
            {
                ConnectionEventHandler d;
                ConnectionEventHandler e = this.ConnectionEvents;
                do
                {
                    d = e;
                    ConnectionEventHandler newDelegate = (ConnectionEventHandler)System.Delegate.Remove(d, value);
                    e = System.Threading.Interlocked.CompareExchange(ref this.ConnectionEvents, newDelegate, d);
                }
                while (e != d);
            }
        }

        /// <summary>
        /// Handlers run on the calling thread. For progress and completion, that is the thread the
        /// worker raises those events on, which is the starting UI thread when it has a
        /// synchronization context.
        /// </summary>
        public void FireConnectionEvent(int step, ConnectionStatus status, string msg, Exception exp)
        {
            if (ConnectionEvents != null)
            {
                ConnectionEvents(step, status, msg, exp);
            }
        }


        public ApplicationManager()
        {
            InitConnectionWorker();
        }
        #region BackgroundWorker
        private void InitConnectionWorker()
        {
            // ReportProgress in DoConnect throws InvalidOperationException unless this is set.
            connectionWorker.WorkerReportsProgress = true;
            connectionWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
            connectionWorker.ProgressChanged    += new ProgressChangedEventHandler(backWorker_ProgressChanged);
            connectionWorker.DoWork             += new DoWorkEventHandler(backWorker_DoWork);
        }

        void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The as cast yields null if the argument is not a WorkItem.
            WorkItem wi = e.Argument as WorkItem;
            DoConnect(wi, e);
        }

        void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // DoConnect always passes a string message as UserState.
            FireConnectionEvent(e.ProgressPercentage, ConnectionStatus.Continue, e.UserState.ToString(), null);
        }

        void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown anywhere in DoConnect arrives here as e.Error and becomes an
            // Error event carrying that exception.
            if (e.Error != null)
                FireConnectionEvent(100, ConnectionStatus.Error, e.Error.Message, e.Error);
            else
            {
                FireConnectionEvent(100, ConnectionStatus.Finished, "", null);
            }
        }


        public void ConnectToHost(ConnectionData cd, DatabaseProvider provider)
        {
            WorkItem wi = new WorkItem();
            wi.condata = cd;
            wi.provider = provider;

            // RunWorkerAsync throws InvalidOperationException if a previous connection is still
            // running.
            connectionWorker.RunWorkerAsync(wi);
        }
        
        public bool DoConnect(WorkItem wi, DoWorkEventArgs e)
        {
            ConnectionData cd = wi.condata;
            DatabaseProvider provider = wi.provider;

            // If Connect throws, none of the later steps run and cd.IsConnected is left as it was.
            provider.Connect(cd.ConnectionString, true);

            connectionWorker.ReportProgress(30, "The connection to '" + cd.DefaultDatabase + "' database was successfully");
            // The flag is set before the lists load, so it stays true even if loading later fails.
            cd.IsConnected = true;
            provider.ForceOpenConnection();
            connectionWorker.ReportProgress(50, "Retrieving database information. Please wait...");
            provider.LoadDatabaseList(true);
            provider.LoadTableList(true);
            provider.LoadViewList(true);
            return true;
        }
        #endregion
        #region Common Methods.
        /// <summary>
        /// A null provider does nothing, and any exception from Disconnect is swallowed.
        /// </summary>
        public void Disconnect(DatabaseProvider provider)
        {
            try
            {
                if (provider == null) return;
                provider.Disconnect();

            }
            catch (Exception)
            {}
        }
        #endregion
       
    }
}
