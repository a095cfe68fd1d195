// Stand-in for R.NET's REngine: no R runtime is bound, so an engine is never created.
using System;

namespace RDotNet
{
    public class REngine
    {
        public bool IsRunning
        {
            get { return false; }
        }

        public bool IsInvalid
        {
            get { return true; }
        }

        public bool IsClosed
        {
            get { return true; }
        }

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
