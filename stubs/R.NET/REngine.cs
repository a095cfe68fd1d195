// Stand-in for R.NET's REngine: no R runtime is bound, so an engine is never created.
using System;

namespace RDotNet
{
    public class REngine
    {
        public bool IsRunning => false;

        public bool IsInvalid => true;

        public bool IsClosed => true;

        public static REngine CreateInstance(string id)
        {
            throw new NotSupportedException("R.NET is not available.");
        }

        /// <summary>
        /// No engine is ever created, so no id is found.
        /// </summary>
        public static REngine GetInstanceFromID(string id)
        {
            return null;
        }

        public void EagerEvaluate(string statement)
        {
            throw new NotSupportedException("R.NET is not available.");
        }
    }
}
