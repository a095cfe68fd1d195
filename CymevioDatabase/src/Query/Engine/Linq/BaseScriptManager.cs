/*
 * Compiles user scripts with CodeDom and runs them through reflection, and does engine setup on a
 * BackgroundWorker. Init starts the worker with a provider, a language and a path, and a
 * subclass's backWorker_DoWork calls DoInit. DoInit picks the language and builds the
 * CompilerParameters, taking references from assemblies already loaded in the AppDomain. A
 * subclass's ExecuteCode then calls CompileAssembly, which creates the generated engine class on
 * success, and InvokeExecute, which calls that engine's ExecuteCode method. Progress and
 * completion reach listeners through OnWorkEvent and OnFinishedEvent, which the worker's event
 * handlers raise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.IO;
using System.IO.Compression;
using Cymevio;
using Cymevio.Common;
using Cymevio.Common.Framework;
using Cymevio.Database.Provider;

using Microsoft.Win32;
using Microsoft.CSharp;
using Microsoft.VisualBasic;
using Microsoft.FSharp.Compiler.CodeDom;
using Microsoft.Win32.SafeHandles;


namespace Cymevio.Database.Query.Engine.Linq
{
    using File = System.IO.File;

    public class BaseScriptManager : IScriptEngine, IDisposable
    {
        /// <summary>
        /// Passed to the C# and VB providers as their CompilerVersion option in DoInit.
        /// </summary>
        public const string NetFrameWorkVersion = "v4.0";
        public const string compilerVersion = "v4.0";

        /// <summary>
        /// Created by DoInit for C# and VB, and disposed both before DoInit replaces it and in
        /// Dispose; CompileAssembly uses its own fresh provider instead.
        /// </summary>
        public CodeDomProvider compiler = null;
        /// <summary>
        /// Built by DoInit, and CompileAssembly compiles with it, so DoInit must run before any
        /// compilation.
        /// </summary>
        public CompilerParameters compParams = null;

        /// <summary>
        /// Set by CompileAssembly after a successful build; linqEngine holds the engineClassName
        /// instance that InvokeExecute calls into.
        /// </summary>
        public Assembly assembly = null;
        /// <summary>
        /// Full type name that the generated source must define, because CompileAssembly creates
        /// the engine by this name.
        /// </summary>
        public const string engineClassName = "Cymevio.Database.DynamicQuery.DynamicLinqEngine";
        public Object linqEngine = null;

        /// <summary>
        /// Stored by CommonScriptManager.ExecuteCode; the same object is also passed to the engine
        /// as its first argument.
        /// </summary>
        public IOutputService iqueryResult = null;

        ///////////////////////////////////////////////////////////////
        //Event for progress information
        ////////////////////////////////////////////////////////////////
        public delegate void WorkEventHandler(object source, int step, string msg);
        /// <summary>
        /// Backing delegate for OnWorkEvent, read directly by backWorker_ProgressChanged.
        /// </summary>
        private WorkEventHandler _WorkEvent;
        public event WorkEventHandler OnWorkEvent
        {
            add
            {
                WorkEventHandler handler = _WorkEvent;
                WorkEventHandler comparand;

                // Lock-free subscribe: combine with the current list and publish it with
                // CompareExchange. If another thread swapped the delegate in the meantime, the
                // exchange returns that newer value and the loop retries on it, so no concurrent
                // add or remove is lost.
                do
                {
                    comparand = handler;
                    handler = System.Threading.Interlocked.CompareExchange<WorkEventHandler>(ref _WorkEvent, comparand + value, comparand);
                } while (handler != comparand);
            }
            remove
            {
                WorkEventHandler handler = _WorkEvent;
                WorkEventHandler comparand;

                // Same retry loop as add, removing value from whatever list is current.
                do
                {
                    comparand = handler;
                    handler = System.Threading.Interlocked.CompareExchange<WorkEventHandler>(ref _WorkEvent, comparand - value, comparand);
                } while (handler != comparand);
            }
        }

        ///////////////////////////////////////////////////////////////
        //Event for Finished Query
        public delegate void FinishedEventHandler(object source, string msg, Exception exp);
        private FinishedEventHandler _FinishedEvent;

        /// <summary>
        /// Static, so every manager instance shares it; DoInit and InitAssemblies set it to true.
        /// </summary>
        static bool engineInit = false;

        public event FinishedEventHandler OnFinishedEvent
        {
            add
            {
                FinishedEventHandler handler = _FinishedEvent;
                FinishedEventHandler comparand;

                // Same lock-free pattern as OnWorkEvent.
                do
                {
                    comparand = handler;
                    handler = System.Threading.Interlocked.CompareExchange<FinishedEventHandler>(ref _FinishedEvent, comparand + value, comparand);
                } while (handler != comparand);
            }
            remove
            {
                FinishedEventHandler handler = _FinishedEvent;
                FinishedEventHandler comparand;

                do
                {
                    comparand = handler;
                    handler = System.Threading.Interlocked.CompareExchange<FinishedEventHandler>(ref _FinishedEvent, comparand - value, comparand);
                } while (handler != comparand);
            }
        }

        protected bool cancel = false;
        /// <summary>
        /// Guards Dispose so that cleanup runs once, whether the finalizer or an explicit call
        /// comes first.
        /// </summary>
        protected bool isDisposed = false;

        protected System.ComponentModel.BackgroundWorker backWorker;
        /// <summary>
        /// Path of an assembly file on disk; Dispose deletes it when it is non-empty.
        /// </summary>
        String assemblyPath = string.Empty;
        /// <summary>
        /// Template text that subclasses fill from their script builders and keep for callers; this
        /// class does not use it in compilation.
        /// </summary>
        string headerCode = string.Empty;
        string footerCode = string.Empty;
        /// <summary>
        /// Language set by DoInit. It selects the CodeDom provider and turns InvokeExecute into a
        /// no-op for F#, and it is separate from any lang field a subclass declares.
        /// </summary>
        private ScriptLanguage lang;
        public string appPath;

        bool fullScript = false;
        string fullCode = string.Empty;

        /// <summary>
        /// Options for the C# and VB providers; DoInit clears it before adding, so a repeated
        /// initialisation does not throw on a duplicate key.
        /// </summary>
        Dictionary<string, string> providerOptions = new Dictionary<string, string>();

        /////////////////////////////////////////////////////////////////////////
        //Constructors/Destructors
        /////////////////////////////////////////////////////////////////////////
        public BaseScriptManager()
        {

        }


        /// <summary>
        /// The finalizer runs the same Dispose, so the temporary assembly file is deleted even
        /// without an explicit call. Dispose does not suppress finalization, and isDisposed makes
        /// the second run a no-op.
        /// </summary>
        ~BaseScriptManager()
        {
            Dispose();
        }

        /////////////////////////////////////////////////////////////////////////
        //cancel Progress
        /////////////////////////////////////////////////////////////////////////
        public virtual void Cancel()
        {
            cancel = true;
            // Needs InitBackWorker to have run first, because backWorker is null until then. The
            // request takes effect only where DoWork or DoInit polls CancellationPending.
            backWorker.CancelAsync();
        }
        /// <summary>
        /// Frees resources
        /// </summary>
        public virtual void Dispose()
        {
            if (!isDisposed)
            {
                isDisposed = true;

                if (backWorker != null)
                {
                    backWorker.Dispose();
                }

                // Deleting the file is best effort; any exception, such as for a locked or missing
                // file, is ignored.
                if (AssemblyPath != string.Empty)
                {
                    try { File.Delete(AssemblyPath); }
                    catch (System.Exception) { }
                }

                if (compiler != null)
                {
                    compiler.Dispose();
                    compiler = null;
                }
            }
        }

        public string AssemblyPath
        {
            get { return assemblyPath; }
            set { assemblyPath = value; }
        }

        public string HeaderCode
        {
            get { return headerCode; }
            set { headerCode = value; }
        }

        public string FooterCode
        {
            get { return footerCode; }
            set { footerCode = value; }
        }

        public virtual bool FullScript
        {
            get { return fullScript; }
            set { fullScript = value; }
        }

        public string FullCode
        {
            get { return fullCode; }
            set { fullCode = value; }
        }

        #region BackWorker Thread Ops

        /// <summary>
        /// Creates the worker once; a second call keeps the existing worker, so its handlers are
        /// never attached twice.
        /// </summary>
        protected void InitBackWorker()
        {
            if (backWorker == null)
            {
                backWorker = new BackgroundWorker();
                backWorker.WorkerReportsProgress = true;
                backWorker.WorkerSupportsCancellation = true;
                backWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(backWorker_DoWork);
                backWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
                backWorker.ProgressChanged += new ProgressChangedEventHandler(backWorker_ProgressChanged);
            }
        }
        

        /// <summary>
        /// Raises OnFinishedEvent with one message: the error first, then cancellation, then the
        /// result text. A run that ends with no error, no cancellation and a null Result raises
        /// nothing.
        /// </summary>
        private void backWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                if (_FinishedEvent != null) _FinishedEvent(this, e.Error.Message, e.Error);
            }
            else
                if (e.Cancelled)
                {
                    if (_FinishedEvent != null) _FinishedEvent(this, "Process has been canceled.", null);
                }
                else
                    if (e.Result != null)
                    {
                        if (_FinishedEvent != null) _FinishedEvent(this, e.Result.ToString(), null);
                    }
        }

        /// <summary>
        /// Forwards progress to OnWorkEvent and substitutes an empty message when no user state was
        /// passed.
        /// </summary>
        private void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null && _WorkEvent != null)
                _WorkEvent(this, e.ProgressPercentage, e.UserState.ToString());
            else
                if (_WorkEvent != null)
                    _WorkEvent(this, e.ProgressPercentage, string.Empty);
        }

        /// <summary>
        /// Subclasses must override this; with the base version every run ends in
        /// RunWorkerCompleted with this exception as e.Error.
        /// </summary>
        protected virtual void backWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            throw new Exception("baseLinqManager:Development Exception.");
        }

        #endregion

        #region Engine Ops

        /// <summary>
        /// args must be provider, language and path in that order, or the casts throw.
        /// RunWorkerAsync then calls DoWork with the packed ThreadInfo, and it throws if a previous
        /// run is still busy.
        /// </summary>
        public virtual void Init(object[] args)
        {
            ThreadInfo tInfo = new ThreadInfo();
            
            tInfo.provider = (DatabaseProvider)args[0];
            tInfo.lang = (ScriptLanguage)args[1];
            tInfo.appPath = (string)args[2];

            backWorker.RunWorkerAsync(tInfo);
        }
        
        public void CancelExport()
        {
            // Only requests cancellation; unlike Cancel it leaves the cancel flag unset.
            backWorker.CancelAsync();
        }

        public virtual ExecuteResultData ExecuteCode(DatabaseProvider provider, IOutputService iqResult, string code)
        {
            // The base returns null; subclasses wrap, compile and run the code.
            return null;
        }

        public List<CompilerErrorData> GetErrors(CompilerResults compRes, int header)
        {
            var errors = new List<CompilerErrorData>(compRes.Errors.Count);

            for (int i = 0; i < compRes.Errors.Count; i++)
            {
                CompilerError ce = compRes.Errors[i];
                int line = ce.Line - header;
                CompilerErrorData compErr = new CompilerErrorData(ce.FileName, line, ce.Column, ce.ErrorNumber, ce.ErrorText);
                
                errors.Add(compErr);
            }
            return errors;
        }

        /// <summary>
        /// Compiles with compParams from DoInit and with a provider made for this call alone, which
        /// the finally block disposes even if compilation throws. A failed build returns everything
        /// in comRes.Errors, warnings included, while a build that succeeds, even with warnings,
        /// returns an empty list after loading the engine.
        /// </summary>
        public virtual List<CompilerErrorData> CompileAssembly(List<string> sourceFiles, string code, int header)
        {
            CodeDomProvider provider = GetCodeProvider();

            try
            {
                CompilerResults comRes = provider.CompileAssemblyFromSource(compParams, sourceFiles.ToArray());
                
                var errors = new List<CompilerErrorData>(comRes.Errors.Count);

                if (comRes.Errors.HasErrors)
                {
                    errors = GetErrors(comRes, header);
                }
                else
                {
                    //Query Compiled OK...
                    assembly = comRes.CompiledAssembly;
                    // CreateInstance returns null if the generated source lacks this type;
                    // InvokeExecute then fails on linqEngine and returns that failure as its
                    // message.
                    linqEngine = assembly.CreateInstance(engineClassName);
                }
                return errors;
            }
            finally
            {
                provider.Dispose();
            }
        }

        /// <summary>
        /// Calls the engine's ExecuteCode through reflection, with codeParams as positional
        /// arguments, and discards its return value. Returns an empty string on success, or else
        /// the innermost exception message, because reflection wraps script exceptions in
        /// TargetInvocationException.
        /// </summary>
        public virtual string InvokeExecute(List<object> codeParams)
        {
            if (lang == ScriptLanguage.FSharp) return string.Empty;
            string info = string.Empty;

            try
            {
                Type t = linqEngine.GetType();

                // invoke execute method
                object res = t.InvokeMember("ExecuteCode", BindingFlags.InvokeMethod, null, linqEngine, codeParams.ToArray());
            }
            catch (Exception exp)
            {
                info = GetExceptionMessage(exp);
            }
            return info;
        }

        /// <summary>
        /// Follows the InnerException chain to its end and returns only the deepest message; for
        /// example, a wrapper around a FormatException yields the FormatException's message.
        /// </summary>
        public string GetExceptionMessage(Exception exp)
        {
            string msg = exp.Message;
            Exception innerExp = exp.InnerException;
            while (innerExp != null)
            {
                msg = innerExp.Message;
                innerExp = innerExp.InnerException;
            }
            return msg;
        }

        /// <summary>
        /// Chooses the provider from the lang value set by DoInit. C# and VB get providerOptions,
        /// F# gets none, and any other language throws.
        /// </summary>
        private CodeDomProvider GetCodeProvider()
        {
            if (lang == ScriptLanguage.CSharp) return new CSharpCodeProvider(providerOptions);
            else if (lang == ScriptLanguage.VBNet) return new VBCodeProvider(providerOptions);
            else if (lang == ScriptLanguage.FSharp) return new FSharpCodeProvider();

            throw new Exception("Requires new CodeProvider...");
        }

        /// <summary>
        /// Does nothing if cancellation is already requested. For F# it stops after creating empty
        /// CompilerParameters, so it sets no options, provider or references.
        /// </summary>
        public void DoInit(DatabaseProvider provider, ScriptLanguage lang, string appPath)
        {
            if (backWorker != null && backWorker.CancellationPending == true) return;

            this.lang = lang;
            this.appPath = appPath;

            compParams = new CompilerParameters();

            if (lang == ScriptLanguage.FSharp) return;

            providerOptions.Clear();
            providerOptions.Add("CompilerVersion", NetFrameWorkVersion);

            if (lang != ScriptLanguage.FSharp)
            {
                compParams.CompilerOptions = "/target:library";
                compParams.GenerateExecutable = false;
                // Compiled scripts are loaded in memory, so CompileAssembly reads CompiledAssembly
                // rather than an output path.
                compParams.GenerateInMemory = true;
                compParams.IncludeDebugInformation = false;
            }

            // The previous provider is disposed before it is replaced, so a repeated DoInit call
            // does not leave one undisposed.
            if (compiler != null) compiler.Dispose();
            if (lang != ScriptLanguage.FSharp) compiler = GetCodeProvider();
            //Init assemblies
            List<string> assList = InitAssemblies(provider, appPath);
            foreach (var ass in assList)
            {
                if (backWorker != null && backWorker.CancellationPending == true) break;
                compParams.ReferencedAssemblies.Add(ass);
            }

            engineInit = true;
        }

        /// <summary>
        /// Treats each char as one byte (its low 8 bits), gzips the bytes, then maps every output
        /// byte back to a char from 0 to 255. The string therefore carries raw bytes, and
        /// Decompress reverses the same mapping.
        /// </summary>
        public string Compress(string value)
        {
            byte[] bytes = new byte[value.Length];
            int count = 0;
            foreach (char c in value.ToCharArray())
            {
                bytes[count++] = (byte)c;
            }

            MemoryStream memstr = new MemoryStream();
            GZipStream gzipstr = new GZipStream(memstr, CompressionMode.Compress);

            gzipstr.Write(bytes, 0, bytes.Length);
            // Closing the gzip stream flushes the final compressed block and footer into memstr,
            // and ToArray still works after memstr is closed along with it.
            gzipstr.Close();
            bytes = memstr.ToArray();

            StringBuilder sb = new StringBuilder(bytes.Length);
            foreach (byte b in bytes)
            {
                sb.Append((char)b);
            }

            memstr.Close();
            gzipstr.Dispose();
            memstr.Dispose();

            return sb.ToString();
        }

        /// <summary>
        /// Maps each char back to a byte, inflates in 1024-byte chunks and turns every decompressed
        /// byte into one char, so only input made by Compress's mapping round-trips.
        /// </summary>
        public string Decompress(string sData)
        {
            byte[] bData = new byte[sData.Length];
            int count = 0;
            foreach (char c in sData)
            {
                bData[count++] = (byte)c;
            }
            MemoryStream memstr = new MemoryStream(bData);
            GZipStream gzipstr = new GZipStream(memstr, CompressionMode.Decompress);
            bData = new byte[1024];
            int nRead;
            StringBuilder sb = new StringBuilder();

            while ((nRead = gzipstr.Read(bData, 0, bData.Length)) > 0)
            {
                for (int i = 0; i < nRead; ++i)
                {
                    sb.Append((char)bData[i]);
                }
            }

            gzipstr.Close();
            memstr.Close();

            gzipstr.Dispose();
            memstr.Dispose();

            return sb.ToString(); ;
        }

        /// <summary>
        /// Returns the directory of the running CLR, as RuntimeEnvironment reports it.
        /// </summary>
        public string GetFrameworkDirectory()
        {
            string path = RuntimeEnvironment.GetRuntimeDirectory();

            return path;
        }

        /// <summary>
        /// Returns full paths only for listed file names that are already loaded in the AppDomain,
        /// so a listed DLL that is not loaded is dropped. Returns an empty list if cancellation is
        /// pending.
        /// </summary>
        public List<string> InitAssemblies(DatabaseProvider provider, string appPath)
        {
            List<string> assList = new List<string>();
            List<string> assListFull = new List<string>();

            if (backWorker != null && backWorker.CancellationPending == true) return assList;

            // These lines have no effect on the result. They load LINQ to SQL, LINQ to DataSet
            // and XML LINQ, so that the scan below finds those assemblies.
            GC.KeepAlive(typeof(System.Data.Linq.ConflictMode));
            GC.KeepAlive(typeof(System.Data.DataTableExtensions));
            StreamingContextStates none = StreamingContextStates.All;
            IExtensibleDataObject obj = null;
            XDocument xdoc = new XDocument();

            // Bare file names, compared case-sensitively with Path.GetFileName of each loaded
            // assembly's location.
            assList.Add("System.dll");
            assList.Add("System.Xml.dll");
            assList.Add("System.Xml.Linq.dll");
            assList.Add("System.Core.dll");
            assList.Add("System.Windows.Forms.dll");
            assList.Add("System.Data.dll");
            assList.Add("System.Data.DataSetExtensions.dll");
            assList.Add("System.Data.Entity.dll");
            assList.Add("System.Data.Linq.dll");
            assList.Add("System.Runtime.Serialization.dll");
            assList.Add("Cymevio.Common.Database.Provider.dll");

            // Lets subclasses add more file names before the scan.
            AddCustomAssemblies(ref assList);

            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly assm in assemblies)
            {
                if (backWorker != null && backWorker.CancellationPending == true) break;
                try
                {
                    // Dynamic assemblies have no file, so Location is empty or throws
                    // NotSupportedException; both cases are skipped.
                    string location = assm.Location;
                    if (string.IsNullOrEmpty(location)) continue;

                    string fileName = Path.GetFileName(location);

                    if (assList.Contains(fileName))
                        assListFull.Add(location);
                }
                catch (NotSupportedException) { };
            }
            engineInit = true;

            return assListFull;

        }

        /// <summary>
        /// Empty by default; an override appends file names, which are referenced only if a loaded
        /// assembly has that file name.
        /// </summary>
        public virtual void AddCustomAssemblies(ref List<string> assList)
        {

        }


        /// <summary>
        /// Resolves a reference to a path in this order: a file beside the executing assembly, a
        /// loaded assembly with the same simple name (ignoring case, with a trailing .dll removed),
        /// then Assembly.Load by that name. If all of these fail, the input is returned unchanged;
        /// for example, "Foo.DLL" not found on disk is looked up as "Foo".
        /// </summary>
        public static string FullReference(string relativeReference)
        {
            Assembly cur = Assembly.GetExecutingAssembly();
            string curPath = Path.GetDirectoryName(cur.Location);
            string path = Path.Combine(curPath, relativeReference);

            if (File.Exists(path))
                return path;

            if (string.Compare(relativeReference.Substring(relativeReference.Length - 4), ".dll", true) == 0)
                path = relativeReference.Substring(0, relativeReference.Length - 4);
            else
                path = relativeReference;

            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly assm in assemblies)
            {
                if (string.Compare(assm.GetName().Name, path, true) == 0)
                {
                    return assm.Location;
                }
            }

            try
            {
                var assm = Assembly.Load(path);
                return assm.Location;
            }
            catch
            {
                return relativeReference;
            }

        } 

        #endregion
    
    }
}
