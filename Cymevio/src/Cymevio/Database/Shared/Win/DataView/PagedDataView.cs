using System;
using System.Data;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using DevComponents.DotNetBar;

namespace Cymevio.Database.Shared.Win.DataView
{
    /// <summary>
    /// Base of the data tabs: shows one page of rows under a bar with the message and, where paging is
    /// supported, buttons that read the table's other pages through the provider.
    /// </summary>
    public abstract class PagedDataView : UserControl
    {
        protected DatabaseProvider provider;
        protected IMessageService ims;
        protected Bar bar = new Bar { Dock = DockStyle.Top, Stretch = true };
        protected bool dataEdit;
        protected string message;
        protected int page;
        protected int pageSize;
        private readonly ButtonItem btnPrevious = new ButtonItem { Name = "btnPrevious", Text = "<", BeginGroup = true };
        private readonly LabelItem lbPage = new LabelItem { Name = "lbPage" };
        private readonly ButtonItem btnNext = new ButtonItem { Name = "btnNext", Text = ">" };
        private readonly LabelItem lbMessage = new LabelItem { Name = "lbMessage", ItemAlignment = eItemAlignment.Far };
        private readonly bool supportsPaging;
        private int pagingCount;

        /// <summary>
        /// A pageSize of 0 takes the size of the first page shown.
        /// </summary>
        protected PagedDataView(DatabaseProvider provider, IFrameworkServiceProvider ifsp, bool supportsPaging, int pageSize)
        {
            this.provider = provider;
            ims = ifsp.GetService<IMessageService>();
            this.supportsPaging = supportsPaging;
            this.pageSize = pageSize;
            btnPrevious.Click += (s, e) => LoadPage(page - 1);
            btnNext.Click += (s, e) => LoadPage(page + 1);
            bar.Items.AddRange(new BaseItem[] { btnPrevious, lbPage, btnNext, lbMessage });
            Controls.Add(bar);
        }

        /// <summary>
        /// The table the pages are read from; null when the rows are not a table's.
        /// </summary>
        protected abstract string TableName { get; }

        /// <summary>
        /// Shows the rows as page page of pagingCount pages; with dataEdit the user may change them.
        /// </summary>
        public void PopulateData(DataTable table, string msg, bool dataEdit, int page, int pagingCount)
        {
            this.dataEdit = dataEdit;
            message = msg;
            this.page = page;
            this.pagingCount = pagingCount;
            if (pageSize == 0 && table != null)
                pageSize = table.Rows.Count;
            lbMessage.Text = msg;
            lbPage.Text = page + " / " + pagingCount;
            btnPrevious.Visible = lbPage.Visible = btnNext.Visible = supportsPaging && TableName != null;
            btnPrevious.Enabled = page > 1;
            btnNext.Enabled = page < pagingCount;
            ShowData(table ?? new DataTable());
        }

        protected abstract void ShowData(DataTable table);

        private void LoadPage(int number)
        {
            try
            {
                DataTable table = provider.ExecuteSelectAsDS(provider.GetPagingSql(TableName), pageSize, (number - 1) * pageSize).Tables[0];
                PopulateData(table, message, dataEdit, number, pagingCount);
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }
    }
}
