/*
 * Exception for a missing R installation, thrown by the R path lookup.
 */
using System;

namespace Cymevio.Database.Query.Engine.Linq
{
    public class RException:Exception
    {
        public RException(string msg) : base(msg) {}
    }
}
