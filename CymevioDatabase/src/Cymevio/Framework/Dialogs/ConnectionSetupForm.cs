/*
 * Edits a ConnectionData in the field layout of ToolDialog, which here is built without a database
 * provider. EditData has to be called before the dialog is shown: it stores the connection and
 * fills the fields, reading the user name and password out of the saved connection string. Run,
 * started by the base class's button, builds a new connection string from the fields and writes it
 * and every field back into the same object. The base class then closes the dialog with OK. The
 * server type list enables either the file field or the host and login fields.
 */
using System;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using Cymevio.Database.Main.Dialogs;
using Cymevio.Database.Provider;
using Cymevio.Framework.Data;
using Cymevio.Framework.Services;

namespace Cymevio.Framework.Dialogs
{
    /// <summary>
    /// Edits one connection: its name, the kind of server, the database file (SQLite) or the host,
    /// database and login, and a comment. OK writes them and the connection string into the
    /// connection; closing the dialog otherwise leaves it as it was.
    /// </summary>
    public class ConnectionSetupForm : ToolDialog
    {
        /// <summary>
        /// The combo box lists these in this order, so its SelectedIndex is an index into this
        /// array.
        /// </summary>
        private static readonly ProviderType[] Providers = { ProviderType.SQLite, ProviderType.MySQL, ProviderType.PostgreSQL };
        private readonly TextBox tbName, tbFile, tbHost, tbDatabase, tbUser, tbPassword, tbComment;
        private readonly ComboBox cbProvider;
        private ConnectionData data;

        public ConnectionSetupForm(Form owner, IMessageService ims) : base("Connection", "OK", null, ims)
        {
            tbName = Add("Name", new TextBox());
            cbProvider = Add("Server type", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            foreach (ProviderType type in Providers)
                cbProvider.Items.Add(type);
            cbProvider.SelectedIndexChanged += (s, e) => Enabler();
            // CheckFileExists is off so a SQLite file that does not exist yet can be named;
            // cancelling the browse keeps the typed path.
            tbFile = AddPath("Database file (SQLite)", () => Browse(new OpenFileDialog { CheckFileExists = false }));
            tbHost = Add("Host", new TextBox());
            tbDatabase = Add("Database", new TextBox());
            tbUser = Add("User", new TextBox());
            tbPassword = Add("Password", new TextBox { UseSystemPasswordChar = true });
            tbComment = Add("Comment", new TextBox());
            // The base size is enlarged so that the seven fields fit.
            ClientSize = new Size(420, 440);
        }

        public ConnectionData ConnectionData
        {
            get { return data; }
        }

        /// <summary>
        /// Shows the connection; a server type it does not have yet is the one at lastItem.
        /// </summary>
        public void EditData(ConnectionData data, int lastItem)
        {
            this.data = data;
            // This is -1 for a server type not in Providers; the combo box then shows the type at
            // lastItem.
            int index = Array.IndexOf(Providers, data.ProviderType);
            // The saved connection string is parsed so that the user name and password can be read
            // back; a null string is taken as empty.
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = data.ConnectionString ?? "" };
            tbName.Text = data.ConnectionName;
            // Setting SelectedIndex raises SelectedIndexChanged, which runs Enabler for the
            // selected type.
            cbProvider.SelectedIndex = index >= 0 ? index : lastItem;
            tbFile.Text = data.DatabaseFile;
            tbHost.Text = data.HostName;
            tbDatabase.Text = data.DefaultDatabase;
            // The key for the user name depends on the saved type: "User ID" for MySQL and
            // "Username" for the others.
            tbUser.Text = builder.TryGetValue(UserKey(data.ProviderType), out object user) ? user.ToString() : "";
            tbPassword.Text = builder.TryGetValue("Password", out object password) ? password.ToString() : "";
            tbComment.Text = data.Comment;
        }

        public int GetSelectedItem()
        {
            return cbProvider.SelectedIndex;
        }

        protected override void Run()
        {
            // The connection string is built again from the fields alone, so keys in the old
            // string that are not set here are not kept.
            ProviderType type = Providers[cbProvider.SelectedIndex];
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            if (type == ProviderType.SQLite)
                builder["Data Source"] = tbFile.Text;
            else
            {
                // MySQL names the host "Server" and the other servers name it "Host"; e.g.
                // PostgreSQL gets Host, Database, Username and Password.
                builder[type == ProviderType.MySQL ? "Server" : "Host"] = tbHost.Text;
                builder["Database"] = tbDatabase.Text;
                builder[UserKey(type)] = tbUser.Text;
                builder["Password"] = tbPassword.Text;
                // Scripts may set and read @variables, which the MySQL client otherwise takes for parameters.
                if (type == ProviderType.MySQL)
                    builder["Allow User Variables"] = "true";
            }
            data.ConnectionName = tbName.Text;
            data.ProviderType = type;
            // The file path and the host are both stored whatever the type, so switching the type
            // back later shows them again.
            data.DatabaseFile = tbFile.Text;
            data.HostName = tbHost.Text;
            data.DefaultDatabase = tbDatabase.Text;
            data.Comment = tbComment.Text;
            data.ConnectionString = builder.ConnectionString;
        }

        private static string UserKey(ProviderType type)
        {
            return type == ProviderType.MySQL ? "User ID" : "Username";
        }

        private void Enabler()
        {
            // A SQLite connection needs only its file, so the file field and the four server
            // fields are enabled in turn.
            bool file = Providers[cbProvider.SelectedIndex] == ProviderType.SQLite;
            tbFile.Enabled = file;
            tbHost.Enabled = tbDatabase.Enabled = tbUser.Enabled = tbPassword.Enabled = !file;
        }
    }
}
