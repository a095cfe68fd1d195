using System.IO;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using DevComponents.DotNetBar;

namespace Cymevio.Common.Framework.Controls
{
    /// <summary>
    /// Base of every work panel and editor tab: holds the provider, the program's services and
    /// the tab the control sits in.
    /// </summary>
    public class BaseWorkControl : UserControl
    {
        public DockContainerItem docItem;
        protected DatabaseProvider provider;
        protected IFrameworkServiceProvider ifsp;
        protected IApplicationService iapp;
        protected IMessageService ims;
        protected IReportService repService;
        protected IEditorService editorService;
        protected IMainService mainService;
        protected bool contentOpenedShield;
        protected bool textOutput;

        /// <summary>
        /// Sets up an editor tab that the workbench opens for a file or a new query.
        /// </summary>
        public virtual void Init(Form parent, DatabaseProvider provider, IEditorService editorService, DockContainerItem docItem,
            IFrameworkServiceProvider serviceProvider, string filePath, string content)
        {
            this.docItem = docItem;
            this.editorService = editorService;
            InitEditor(provider, parent, serviceProvider, null);
        }

        /// <summary>
        /// Sets up a work panel with the current provider and the program's services.
        /// </summary>
        public virtual void InitEditor(DatabaseProvider provider, Form parentForm, IFrameworkServiceProvider ifsp, object hint)
        {
            this.provider = provider;
            this.ifsp = ifsp;
            iapp = ifsp.GetService<IApplicationService>();
            ims = ifsp.GetService<IMessageService>();
            repService = ifsp.GetService<IReportService>();
            mainService = ifsp.GetService<IMainService>();
        }

        public virtual void SetFocus()
        {
            Focus();
        }

        /// <summary>
        /// Keeps the list's items in ascending order of their text.
        /// </summary>
        protected void SortItems(ListView listView)
        {
            listView.Sorting = SortOrder.Ascending;
        }

        protected void SelectFirstItem(ListView listView)
        {
            if (listView.Items.Count > 0)
                listView.Items[0].Selected = true;
        }

        protected void CopytoClipboard(string text)
        {
            Clipboard.SetText(text);
        }

        /// <summary>
        /// Marks the tab of a changed document with '*' and names it after its file.
        /// </summary>
        protected void DocumentChanged(string fileName, bool changed)
        {
            if (docItem == null || contentOpenedShield) return;
            string title = string.IsNullOrEmpty(fileName) ? docItem.Text.TrimEnd('*') : Path.GetFileName(fileName);
            docItem.Text = changed ? title + "*" : title;
        }
    }
}
