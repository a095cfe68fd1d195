using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using Cymevio.Common.Framework;
using Cymevio.Database.Provider;
using Cymevio.Database.Query.Engine.Linq;
using Xunit;

namespace Cymevio.Tests.Scripting
{
    public class ScriptTests
    {
        private class Outputs : List<object>, IOutputService
        {
            public void Output(object obj) => Add(obj);

            public void Output(object obj, string message) => Add(obj);
        }

        private static DatabaseProvider SQLite()
        {
            string file = Path.GetTempFileName();
            DatabaseProvider provider = ProviderFactory.CreateProvider(ProviderType.SQLite);
            provider.Connect("Data Source=" + file, false);
            provider.ExecuteNonQuery("CREATE TABLE item (id INT, name TEXT); INSERT INTO item VALUES (1, 'a'); INSERT INTO item VALUES (2, 'b');");
            return provider;
        }

        /// <summary>
        /// Creates and starts an engine as the script editor does, and waits until it is ready.
        /// </summary>
        private static IScriptEngine Engine(ScriptEngineType type, DatabaseProvider provider)
        {
            IScriptEngine engine = LinqEngineFactory.CreateEngine(type, ScriptLanguage.CSharp);
            var done = new ManualResetEventSlim();
            Exception error = null;
            engine.OnFinishedEvent += (s, msg, e) => { error = e; done.Set(); };
            engine.Init(new object[] { provider, ScriptLanguage.CSharp, AppDomain.CurrentDomain.BaseDirectory });
            Assert.True(done.Wait(120000));
            Assert.Null(error);
            return engine;
        }

        [Fact]
        public void Experiment()
        {
            DatabaseProvider provider = SQLite();
            IScriptEngine engine = Engine(ScriptEngineType.CSharpCommon, provider);
            var outputs = new Outputs();
            ExecuteResultData result = engine.ExecuteCode(provider, outputs, "Output(((DatabaseProvider)Parameters[1]).ExecuteSelectAsDS(\"SELECT * FROM item\").Tables[0]);\nint x = \"a\";");
            foreach (var e in result.Errors) Console.WriteLine("ERR " + e.Line + " " + e.IsWarning + " " + e.ErrorNumber + " " + e.ErrorText);
            Console.WriteLine("MSG " + result.Message + " outputs " + outputs.Count);
        }
    }
}
