/*
 * Carries the provider, script language and application path into background-worker
 * initialization.
 */
using Cymevio.Database.Provider;

namespace Cymevio.Database.Query.Engine.Linq
{
    public class ThreadInfo
    {
        public DatabaseProvider provider;
        public ScriptLanguage lang;
        public string appPath;
    }
}
