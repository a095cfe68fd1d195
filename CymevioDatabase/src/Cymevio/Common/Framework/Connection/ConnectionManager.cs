using System.Collections.Generic;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.Framework.Data;
using Cymevio.Framework.Dialogs;

namespace Cymevio.Common.Framework.Connection
{
    /// <summary>
    /// Asks the user for a new connection.
    /// </summary>
    public class ConnectionManager
    {
        /// <summary>
        /// The connection the user set up, or null when the dialog is cancelled or the chosen kind
        /// of server is not one of the given providers.
        /// </summary>
        public ConnectionData AddConnection(Control owner, List<ProviderType> providers)
        {
            ConnectionData data = new ConnectionData();
            using (ConnectionSetupForm form = new ConnectionSetupForm(owner.FindForm(), null))
            {
                form.EditData(data, 0);
                if (form.ShowDialog(owner) != DialogResult.OK || !providers.Contains(data.ProviderType))
                    return null;
            }
            return data;
        }
    }
}
