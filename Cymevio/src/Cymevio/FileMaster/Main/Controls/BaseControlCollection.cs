/*
 * A plain generic list of BaseWorkControl items that adds no members of its own.
 */
using System.Collections.Generic;
using Cymevio.Common.Framework.Controls;

namespace Cymevio.FileMaster.Main.Controls
{
    public class BaseControlCollection : List<BaseWorkControl>
    {
        public BaseControlCollection()
        {
        }
    }
}
