/*
 * Prepares and runs LINQ to Entities scripts against the connected database. A background worker
 * registers the provider in machine.config when needed and runs EdmGen.exe into a fresh temp
 * directory to produce model metadata plus object-layer and view sources. It caches those sources
 * compressed in memory and compiles them once with an empty query. Each ExecuteCode call
 * recompiles the user code with the cached sources. It then invokes the code with an entity
 * connection string that points at the csdl, ssdl and msl files left in that directory. Dispose
 * releases the process reference and deletes the directory.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Text;
using Microsoft.CSharp;
using Microsoft.VisualBasic;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Xml;

using Cymevio.Common.Framework;
using Cymevio.Database.Provider;
using Microsoft.Win32;

namespace Cymevio.Database.Query.Engine.Linq {
    using File = System.IO.File;
    public class LinqToEFManager : BaseScriptManager, IDisposable {
        Process process = null;
        string tempAssemblyPath = string.Empty;
        string contextFile = string.Empty;
        List<string> files = new List<string>();
        /// <summary>
        /// Holds up to two compressed sources, the object layer and then the views, kept in the
        /// order EdmGen's files were found.
        /// </summary>
        List<string> cacheFiles = new List<string>(2);
        string file = string.Empty;
        string ModelName = string.Empty;
        /// <summary>
        /// Current work directory. CleanResources does nothing while it is empty, which is the case
        /// before the first generation.
        /// </summary>
        string tempDir = string.Empty;
        CSharpLinqToEFQueryBuilder builder = new CSharpLinqToEFQueryBuilder();
        /// <summary>
        /// Line offset passed to CompileAssembly with user code. It starts at 30 and is recomputed
        /// after each generation.
        /// </summary>
        int header = 30;

        public LinqToEFManager(ScriptLanguage lang)
            : base() {
            if (lang == ScriptLanguage.CSharp) {
                // This local shadows the builder field; only its header and footer text are
                // copied. For VBNet no header or footer is set.
                CSharpLinqToEFQueryBuilder builder = new CSharpLinqToEFQueryBuilder();
                this.HeaderCode = builder.GetHeaderCode();
                this.FooterCode = builder.GetFooterCode();
            } else if (lang == ScriptLanguage.VBNet) {
            }
            this.InitBackWorker();
        }

        /// <summary>
        /// Deletes each file directly in tempDir and then the directory itself. Any failure, such
        /// as a locked file or a subdirectory, is swallowed, so the directory can remain.
        /// </summary>
        public void CleanResources() {
            string[] files;
            if (tempDir == string.Empty)
                return;
            try {
                files = Directory.GetFiles(tempDir);
                foreach (string f in files)
                    File.Delete(f);

                Directory.Delete(tempDir);
            } catch (Exception) {
            }
        }

        public override void Dispose() {
            if (process != null) {
                process.Dispose();
                process = null;
            }
            CleanResources();
            base.Dispose();
        }

         
        /// <summary>
        /// Runs the one-time setup off the UI thread: init, provider registration, then generation
        /// unless cancellation is pending. Result is set even when the run is marked cancelled.
        /// </summary>
        protected override void backWorker_DoWork(object sender, DoWorkEventArgs e) {
            ThreadInfo tinfo = e.Argument as ThreadInfo;
            if (tinfo.provider == null)
                throw (new Exception("Could not generate the object contect. Please connect to a data source."));

            backWorker.ReportProgress(10, "Generating Object Context. It can take seconds or minutes...");
            this.DoInit(tinfo.provider, tinfo.lang, tinfo.appPath);
            this.CheckMachineConfig(tinfo.provider);
            if (!backWorker.CancellationPending)
                GenerateObjectLayerCode(tinfo.provider);
            if (backWorker.CancellationPending)
                e.Cancel = true;
            e.Result = "Initializing was successfully.";
        }

        /// <summary>
        /// Only non-MSSQL providers need registering. The provider entry is appended to
        /// DbProviderFactories in the machine.config of the running framework.
        /// The file is saved only when DriverName was not already present in that element's inner
        /// XML.
        /// </summary>
        private void CheckMachineConfig(DatabaseProvider provider) {
            if (provider.ProviderType == Cymevio.Database.Provider.ProviderType.MSSQL)
                return;

            string regPath = System.Runtime.InteropServices.RuntimeEnvironment.SystemConfigurationFile;

            XmlDocument doc = new XmlDocument();
            // With no resolver, loading does not fetch external resources referenced by the file.
            doc.XmlResolver = null;
            doc.Load(regPath);
            XmlNode root = doc.DocumentElement;
            bool isUpdate = false;
            // Only second-level elements are inspected. The registration test is a plain substring
            // search for DriverName in the inner XML, so any occurrence of that text counts as
            // already registered.
            foreach (XmlNode child in root.ChildNodes) {
                foreach (XmlNode child2 in child.ChildNodes) {
                    if (child2.Name == "DbProviderFactories") {
                        if (child2.InnerXml.IndexOf(provider.DriverName) == -1) {
                            child2.InnerXml = child2.InnerXml + provider.GetProviderString();
                            isUpdate = true;
                        }
                    }
                }
            }
            if (isUpdate)
                doc.Save(regPath);
        }

        private void GenerateObjectLayerCode(DatabaseProvider provider) {
            try {
                if (contextFile.Length > 0)
                    File.Delete(contextFile);
            } catch (Exception) {
            }

            // The database name is the base name for every EdmGen output file and the project
            // name.
            ModelName = provider.Server.CurrentDatabase.Name; ;
            // The old work directory is removed before a new one is created, so stale metadata
            // from an earlier database cannot be picked up.
            this.CleanResources();
            tempDir = GetTempWorkPath();
            // This local shadows the field of the same name. For ModelName Sales it is <work
            // dir>\Sales, giving Sales.csdl, Sales.msl, Sales.ssdl, Sales.ObjectLayer.cs and
            // Sales.Views.cs.
            string file = Path.Combine(tempDir, ModelName);
            StringBuilder arguments = new StringBuilder();

            arguments.Append("/nologo ");
            arguments.Append("/mode:fullgeneration ");
            arguments.Append(String.Format("/outcsdl:\"{0}.csdl\" ", file));
            arguments.Append(String.Format("/outmsl:\"{0}.msl\" ", file));
            arguments.Append(String.Format("/outssdl:\"{0}.ssdl\" ", file));
            arguments.Append(String.Format("/outobjectlayer:\"{0}.ObjectLayer.cs\" ", file));
            arguments.Append(String.Format("/outviews:\"{0}.Views.cs\" ", file));
            // Double quotes inside the connection string are backslash-escaped so it stays one
            // quoted argument; a null string becomes an empty value.
            arguments.Append(String.Format("/c:\"{0}\" ", (provider.GetConnecttionString() ?? string.Empty).Replace("\"", "\\\"")));
            arguments.Append(String.Format("/project:\"{0}\" ", ModelName));
            arguments.Append(String.Format("/entitycontainer:DatabaseEntities ", ModelName));
            arguments.Append(String.Format("/namespace:Cymevio.Database.Objects ", ModelName));
            arguments.Append(String.Format("/provider:{0} ", provider.DriverName));
            arguments.Append("/language:CSharp ");

            backWorker.ReportProgress(30, "");
            // EdmGen is expected in the framework directory. Its output and error lines are read
            // asynchronously and relayed as progress, and the call blocks until the tool exits.
            string exePath = Path.Combine(GetFrameworkDirectory(), "EdmGen.exe");
            string stdErr = "";
            using (process = new Process()) {
                ProcessStartInfo ProcessInfo = new ProcessStartInfo(exePath, arguments.ToString());
                ProcessInfo.RedirectStandardOutput = true;
                ProcessInfo.RedirectStandardError = true;
                ProcessInfo.UseShellExecute = false;

                ProcessInfo.CreateNoWindow = true;
                ProcessInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.EnableRaisingEvents = true;
                process.StartInfo = ProcessInfo;
                process.OutputDataReceived += new DataReceivedEventHandler(process_OutputDataReceived);
                // Both streams go to the same handler, so error lines appear as ordinary progress
                // text.
                process.ErrorDataReceived += new DataReceivedEventHandler(process_OutputDataReceived);
                process.Start();

                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                process.WaitForExit();
            }

            string filename = string.Format("{0}.ObjectLayer.cs", file);
            string viewsFilename = string.Format("{0}.Views.cs", file);
            // The cache is reset first, so a run that produced no files leaves no sources from an
            // earlier database. Missing files are skipped, so the list can hold zero, one or two
            // entries.
            cacheFiles.Clear();
            if (File.Exists(filename))
                cacheFiles.Add(Compress(File.ReadAllText(filename)));
            if (File.Exists(viewsFilename))
                cacheFiles.Add(Compress(File.ReadAllText(viewsFilename)));

            try {
                // The .cs files are deleted once cached, but the csdl, ssdl and msl files stay on
                // disk for the entity connection metadata. A file that cannot be deleted stays in
                // the work directory until CleanResources removes it.
                if (File.Exists(filename))
                    File.Delete(filename);
                if (File.Exists(viewsFilename))
                    File.Delete(viewsFilename);
            } catch (Exception) {
            }

            // Compiles the generated layer once, with an empty query, before any user code runs.
            this.GenerateTempAssembly();

            // Split yields one more part than there are newlines. A 20-line header and a 12-line
            // body give 20 + 12 - 2 = 30.
            header = builder.Header.Split('\n').Length + builder.Body.Split('\n').Length -2;
            

        }

        /// <summary>
        /// Also stores the path in tempDir. The name is the current tick count, so repeated
        /// generations get separate directories under CymevioTemp.
        /// </summary>
        private string GetTempWorkPath() {
            string tempPath = tempDir = Path.GetTempPath() + "CymevioTemp\\" + DateTime.Now.Ticks;
            if (!Directory.Exists(tempPath)) {
                Directory.CreateDirectory(tempPath);
            }

            return tempPath;
        }

        /// <summary>
        /// Skips null or empty lines, which include the end-of-stream signal. Every relayed line
        /// reports a fixed 50 percent.
        /// </summary>
        void process_OutputDataReceived(object sender, DataReceivedEventArgs e) {
            if (string.IsNullOrEmpty(e.Data) || backWorker == null)
                return;

            backWorker.ReportProgress(50, e.Data.ToString());
        }

        /// <summary>
        /// References come from InitAssemblies. Because no output path is set, the compiler chooses
        /// the file, and that path is what ends up in AssemblyPath.
        /// </summary>
        private void GenerateTempAssembly() {
            CompilerParameters parameters = new CompilerParameters();
            parameters.CompilerOptions = "/target:library";
            parameters.GenerateExecutable = false;
            parameters.GenerateInMemory = false;
            parameters.IncludeDebugInformation = false;
            List<string> assems = this.InitAssemblies(null, "");

            foreach (string assem in assems) {
                parameters.ReferencedAssemblies.Add(assem);
            }

            List<string> sourceFiles = this.GetSourceFiles("");
            CompilerResults result = compiler.CompileAssemblyFromSource(parameters, sourceFiles.ToArray());
            this.AssemblyPath = parameters.OutputAssembly;
        }

        /// <summary>
        /// The query source always comes first, followed by the cached EdmGen sources decompressed
        /// in their stored order.
        /// </summary>
        private List<string> GetSourceFiles(string queryCode) {
            CSharpLinqToEFQueryBuilder builder = new CSharpLinqToEFQueryBuilder();
            builder.SetQuery(queryCode);
            List<string> list = new List<string>();
            list.Add(builder.ToString());

            foreach (string file in cacheFiles) {
                list.Add(Decompress(file));
            }

            return list;
        }

        /// <summary>
        /// Compiles the user code with the cached sources using the current header offset. When the
        /// compiler reports errors, they are returned without running anything.
        /// </summary>
        public override ExecuteResultData ExecuteCode(DatabaseProvider provider, IOutputService iqueryResult, string code) {
            ExecuteResultData results = new ExecuteResultData();
            CSharpLinqToEFQueryBuilder builder = new CSharpLinqToEFQueryBuilder();
            builder.SetQuery(code);
            List<string> sourceFiles = this.GetSourceFiles(code);
            List<CompilerErrorData> errors = this.CompileAssembly(sourceFiles, code, header);

            results.Errors = errors;
            if (errors.Count > 0)
                return results;

            string eConnstr = BuildEFConnectionString(provider.GetConnecttionString(), provider.DriverName);

            
            // Arguments are passed in this order: entity connection string, output service,
            // provider.
            List<object> objs = new List<object>();
            objs.Add(eConnstr);
            objs.Add(iqueryResult);
            objs.Add(provider);
            results.Message = InvokeExecute(objs);

            return results;
        }

        /// <summary>
        /// Wraps the provider connection string with the driver name and the metadata paths EdmGen
        /// wrote. For work dir X and model Sales, Metadata is
        /// X\Sales.csdl|X\Sales.ssdl|X\Sales.msl. These files exist only until CleanResources
        /// deletes the directory.
        /// </summary>
        private string BuildEFConnectionString(string constr, string providerName) {
            System.Data.EntityClient.EntityConnectionStringBuilder builder =
                   new System.Data.EntityClient.EntityConnectionStringBuilder();

            builder.Provider = providerName;
            builder.ProviderConnectionString = constr;
            string dir = tempDir + "\\" + ModelName;
            builder.Metadata = string.Format("{0}.csdl|{0}.ssdl|{0}.msl", dir);

            return builder.ToString();
        }


    }
}
