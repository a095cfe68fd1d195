/*
 * Shows the tables of the provider's current database in a list view and routes the user's
 * commands on them to the inherited provider, ims and mainService members, to a TableManager and
 * to modal dialogs. Each list item carries its table's name as Text and Name, and its TableData in
 * Tag; every handler reads the selection back through that Tag. Selecting an item puts its
 * TableData in the property grid on the right. InitEditor must run before any command, because it
 * creates the TableManager that delete, copy and column management use. Actions that change the
 * table set finish by asking mainService to repopulate the tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.Database.Logic.Win;
using Cymevio.Database.Logic.Win.UI;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Framework.Services;
using Cymevio.Database.Main.Visualizer;
using Cymevio.Database.Core.Properties;
using Cymevio.Database.Main.Dialogs;
using Cymevio.Database.Core.Database.Table;

namespace Cymevio.FileMaster.Main.Controls
{
  /// <summary>
  /// Work control that pairs the table list with a property grid, a toolbar and a context menu, all
  /// built in InitializeComponent.
  /// </summary>
  public class TableManagerControl : Cymevio.Common.Framework.Controls.BaseWorkControl
  {
    /// <summary>
    /// Stays null until InitEditor runs, so the delete, delete-data, copy and column-manager
    /// actions depend on InitEditor having been called first.
    /// </summary>
    TableManager tableManager;
    /// <summary>
    /// Set only for the duration of InitEditor; panelRight_SizeChanged checks it and returns while
    /// it is set.
    /// </summary>
    private bool initEditorShield;

    /// <summary>
    /// The list item opened by EditTable; tsf_OnAlterTable renames this item while the edit dialog
    /// is open.
    /// </summary>
    System.Windows.Forms.ListViewItem editItem;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ColumnHeader chName;
    public System.Windows.Forms.ImageList imageList;
    public DevComponents.DotNetBar.Controls.ListViewEx listView;

    private System.Windows.Forms.ContextMenuStrip contextMenu;
    private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem exportAsCsvHtmlXmlToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
    private System.Windows.Forms.ToolStripMenuItem exportAsSQLToolStripMenuItem;
    private System.Windows.Forms.ImageList imageListLarge;
    private DevComponents.DotNetBar.AdvPropertyGrid propertyGrid;
    private System.Windows.Forms.ToolStripMenuItem viewDataToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
    private DevComponents.DotNetBar.Bar bar1;
    private DevComponents.DotNetBar.ButtonItem btnDataView;
    private DevComponents.DotNetBar.LabelItem lbItems;
    private DevComponents.DotNetBar.ButtonItem buttonItem7;
    private DevComponents.DotNetBar.ButtonItem Large;
    private DevComponents.DotNetBar.ButtonItem btnRefresh;
    private System.Windows.Forms.ColumnHeader colCount;
    private System.Windows.Forms.Panel panelRight;
    private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;

    public TableManagerControl()
    {
      InitializeComponent();

      // Runs after InitializeComponent, so the shared AppState.listView setting replaces the
      // Details view that the designer sets.
      this.listView.View = AppState.listView;
    }

    public override void InitEditor(DatabaseProvider provider, System.Windows.Forms.Form parentForm, IFrameworkServiceProvider ifsp, object hint)
    {
      // Raised before the base call so that size events fired during initialization hit the guard
      // in panelRight_SizeChanged.
      this.initEditorShield = true;
      base.InitEditor(provider, parentForm, ifsp, hint);

      listView.SmallImageList = this.imageList;
      listView.LargeImageList = this.imageListLarge;

      // Built after base.InitEditor, so it receives whatever provider and ims are in place once
      // the base initialization finishes.
      this.tableManager = new TableManager(provider, this.ims);
      SortItems(listView);
      Enabler();
      this.initEditorShield = false;
    }

    /// <summary>
    /// With several items selected, only the first is returned; null means nothing is selected.
    /// </summary>
    public ListViewItem GetSelectedItem()
    {
      if (listView.SelectedItems.Count == 0) return null;
      return listView.SelectedItems[0];
    }

    /// <summary>
    /// Returns null both when nothing is selected and when the item's Tag is not a TableData.
    /// </summary>
    TableData GetSelectedTable()
    {
      var item = GetSelectedItem();
      if (item == null) return null;
      return item.Tag as TableData;
    }

    public void AddItem(ListViewItem item)
    {
      listView.Items.Add(item);
    }

    /// <summary>
    /// Rebuilds the list from provider.Server.CurrentDatabase.Tables inside BeginUpdate/EndUpdate;
    /// the finally block ends the update and refreshes the count label even if enumerating the
    /// tables throws.
    /// </summary>
    public void AddItems()
    {
      try
      {
        listView.BeginUpdate();
        listView.Items.Clear();

        List<ListViewItem> items = new List<ListViewItem>(provider.Server.CurrentDatabase.Tables.Count);
        foreach (TableData tableData in provider.Server.CurrentDatabase.Tables)
          AddItem(tableData);
        listView.Items.AddRange(items.ToArray());
        SelectFirstItem(this.listView);
      }
      finally
      {
        listView.EndUpdate();
        RefreshItemsLabel();
      }
    }

    /// <summary>
    /// For a table named "Orders" this gives Text and Name "Orders" and image index 0, which is the
    /// only table icon in both image lists, then adds Count and DataSize as sub-items 1 and 2.
    /// updateTableInfoToolStripMenuItem_Click later relies on those two positions.
    /// </summary>
    public void AddItem(TableData tableData)
    {
      ListViewItem item = new ListViewItem(tableData.Name, 0);
      item.Name = tableData.Name;
      item.Tag = tableData;
      item.SubItems.Add(tableData.Count);
      item.SubItems.Add(tableData.DataSize);
      listView.Items.Add(item);
    }

    /// <summary>
    /// A list of 12 entries reads "12 items"; the suffix is a fixed string and is not localized.
    /// </summary>
    public void RefreshItemsLabel()
    {
      this.lbItems.Text = this.listView.Items.Count + " items";
    }

    /// <summary>
    /// Refreshes button states first, then shows the first selected item's Tag in the property
    /// grid, or clears the grid when nothing is selected.
    /// </summary>
    private void listView_SelectedIndexChanged(object sender, EventArgs e)
    {
      Enabler();
      if (listView.SelectedItems.Count > 0)
      {
        this.propertyGrid.SelectedObject = listView.SelectedItems[0].Tag;
      }
      else
      {
        this.propertyGrid.SelectedObject = null;
      }
    }

    /// <summary>
    /// When the provider does not support editing tables, the method returns without touching
    /// btnDataView, so the button keeps its current state.
    /// </summary>
    private void Enabler()
    {
      if (!provider.SupportEditTable) return;
      if (this.listView.SelectedItems.Count == 0)
      {
        this.btnDataView.Enabled = false;
        return;
      }
      this.btnDataView.Enabled = true;
    }

    /// <summary>
    /// Stops when the free-version check returns true; otherwise it passes the first selected
    /// table's name, the view type and the TableData to mainService.SelectData.
    /// </summary>
    private void ViewData(DataViewType viewType)
    {
      if (LicenseHelper.CheckFreeVersion()) return;

      TableData tableData = this.GetSelectedTable();
      if (tableData == null) return;
      mainService.SelectData(tableData.Name, viewType, tableData);
    }

    /// <summary>
    /// Builds the confirmation text from item names: "A", "B" give "A, B, ", and TrimEnd strips the
    /// trailing comma and space to leave "A, B".
    /// </summary>
    private void DeleteItem()
    {
      if (this.listView.SelectedItems.Count == 0) return;

      string tableNames = "";
      foreach (ListViewItem item in listView.SelectedItems)
      {
        tableNames = tableNames + item.Name + ", ";
      }
      tableNames = tableNames.TrimEnd(' ', ',');

      DialogResult result = ims.ShowQuestionDialog(string.Format(Localized.DeleteTable, tableNames));
      if (result == DialogResult.Yes)
      {
        listView.BeginUpdate();
        foreach (ListViewItem item in this.listView.SelectedItems)
        {
          TableData tableData = item.Tag as TableData;
          if (this.tableManager.DropDbObject(tableData))
          {
            mainService.DropDbObjectData(tableData);
            listView.Items.Remove(item);
          }
        }
        listView.EndUpdate();
        this.RefreshTableList();
      }
    }

    /// <summary>
    /// The add handler stays subscribed only while the modal dialog is open; each table the dialog
    /// adds is appended to the list and reported to mainService.
    /// </summary>
    private void NewTableItem()
    {
      if (LicenseHelper.CheckFreeVersion()) return;
      using (TableSetupForm tsf = new TableSetupForm(Localized.TableNew, this.ims, AppState.Provider))
      {
        tsf.OnAddTable += new TableSetupForm.AddTable(tableSetup_OnAddTable);
        tsf.ShowDialog(this);
        tsf.OnAddTable -= new TableSetupForm.AddTable(tableSetup_OnAddTable);
      }
    }

    protected virtual void btnLargeIcon_Click(object sender, EventArgs e)
    {
      this.listView.View = View.LargeIcon;
    }

    protected virtual void btnSmallIcon_Click(object sender, EventArgs e)
    {
      this.listView.View = View.SmallIcon;
    }

    private void btnDetails_Click(object sender, EventArgs e)
    {
      this.listView.View = View.Details;
    }

    private void btnColumns_Click(object sender, EventArgs e)
    {
      TableData tableData = GetSelectedTable();
      if (tableData == null) return;
      DataTable dt = AppState.Provider.GetTableColumnInfo(tableData.Name);
      using (ColumnInfoForm cif = new ColumnInfoForm(tableData.Name))
      {
        cif.PopulateData(dt);
        cif.ShowDialog(this);
      }
    }

    protected void btnNew_Click(object sender, EventArgs e)
    {
      this.NewTableItem();
    }

    void tableSetup_OnAddTable(TableData tableData)
    {
      this.AddItem(tableData);
      mainService.AddDbObjectData(tableData);
    }

    /// <summary>
    /// Renames only when the name has changed, and updates Name together with Text so that key
    /// lookups by name still find the item.
    /// </summary>
    private void tsf_OnAlterTable(string tableName)
    {
      if (editItem.Text != tableName)
      {
        editItem.Name = tableName;
        editItem.Text = tableName;
      }
    }

    protected void listView_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      this.ViewData(DataViewType.Default);
    }

    protected void btnEdit_Click(object sender, EventArgs e)
    {
      this.EditTable();
    }

    /// <summary>
    /// Edits exactly one table. The full table data is loaded through AppState.Provider before the
    /// form gets it. After the dialog closes, the item's Tag and Text are replaced with the form's
    /// currentTableData, whatever the dialog result. Any exception is shown in an error dialog.
    /// </summary>
    public void EditTable()
    {
      if (LicenseHelper.CheckFreeVersion()) return;
      if (this.listView.SelectedItems.Count == 0) return;
      if (this.listView.SelectedItems.Count > 1)
      {
        ims.ShowWarningDialog("Only 1 item can be edited at a time");
        return;
      }
      try
      {
        editItem = this.listView.SelectedItems[0];
        using (TableSetupForm tsf = new TableSetupForm(Localized.TableEdit, this.ims, AppState.Provider))
        {
          tsf.OnAlterTable += new TableSetupForm.AlterTable(tsf_OnAlterTable);
          TableData tableData = editItem.Tag as TableData;
          AppState.Provider.LoadTableData(tableData);
          tsf.EditTable(tableData);
          tsf.ShowDialog(this);
          editItem.Tag = tsf.currentTableData;
          editItem.Text = tsf.currentTableData.Name;
        }
      }
      catch (Exception ex)
      {
        ims.ShowErrorDialog(ex);
      }
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
      DeleteItem();
    }

    protected void btnView_Click(object sender, EventArgs e)
    {
      this.ViewData(DataViewType.Default);
    }

    private void advantageDataViewMenuItem_Click(object sender, EventArgs e)
    {
      this.ViewData(DataViewType.AdvantageView);
    }

    /// <summary>
    /// Sends the first selected item's Tag and name to mainService under the TABLE definition.
    /// </summary>
    protected void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ListViewItem item = this.GetSelectedItem();
      if (item != null)
        mainService.ShowProperties(TableDefinitions.TABLE, item.Tag, item.Name);
    }

    protected void newToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.NewTableItem();
    }

    protected void deleteToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.DeleteItem();
    }

    private void editTableToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.EditTable();
    }

    /// <summary>
    /// Shows two identical confirmations, both built from the table's Count. DeleteData runs only
    /// if both answers are Yes, and the wait cursor is shown while it works.
    /// </summary>
    private void deleteDataToolStripMenuItem_Click(object sender, EventArgs e)
    {
      TableData tableData = GetSelectedTable();
      if (tableData == null) return;
      DialogResult result = ims.ShowQuestionDialog(string.Format(Localized.DeleteData, tableData.Count));
      if (result == DialogResult.Yes)
      {
        DialogResult delDataResult = ims.ShowQuestionDialog(string.Format(Localized.DeleteData, tableData.Count));
        if (delDataResult == DialogResult.Yes)
        {
          Cursor.Current = Cursors.WaitCursor;
          this.tableManager.DeleteData(tableData);
          Cursor.Current = Cursors.Default;
        }
      }
    }

    private void showReportToolStripMenuItem_Click(object sender, EventArgs e)
    {
      var tableData = GetSelectedTable();
    }

    private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
    {
      foreach (ListViewItem lwi in listView.Items)
        lwi.Selected = true;
    }

    /// <summary>
    /// Exports a single table by name, which is the first one selected; the null argument is passed
    /// unchanged to DataExportDialog.Show.
    /// </summary>
    private void exportAsCsvHtmlXmlToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (LicenseHelper.CheckFreeVersion()) return;
      TableData tableData = GetSelectedTable();
      if (tableData == null) return;

      DataExportDialog.Show(AppState.Provider, null, tableData.Name, this.ims);
    }

    /// <summary>
    /// Unlike the CSV/HTML/XML export, this exports every selected table, not only the first.
    /// </summary>
    private void exportAsSQLToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (LicenseHelper.CheckFreeVersion()) return;

      if (this.listView.SelectedItems.Count == 0) return;

      using (SQLExportDialog sqlExportDialog = CreateSqlExportDialog())
        sqlExportDialog.ShowDialog(this);
    }

    /// <summary>
    /// The SQL export of the selected tables.
    /// </summary>
    public SQLExportDialog CreateSqlExportDialog()
    {
      // The capacity is preset to the number of selected items. Each Tag is added with an as-cast,
      // so a Tag that is not a DbBaseData adds null.
      List<DbBaseData> selectedItems = new List<DbBaseData>(this.listView.SelectedItems.Count);
      foreach (ListViewItem item in listView.SelectedItems)
        selectedItems.Add(item.Tag as DbBaseData);

      return new SQLExportDialog(this.ims, this.provider, selectedItems, AppState.appSettings.SqlExportSettings);
    }

    private void btnRefresh_Click(object sender, EventArgs e)
    {
      this.RefreshTableList();
    }

    /// <summary>
    /// Rebuilding the list is left to mainService.PopulateTables; this control does not re-read the
    /// tables itself.
    /// </summary>
    void RefreshTableList()
    {
      mainService.PopulateTables(true);
    }

    /// <summary>
    /// Enter opens the default data view, the same action as a double click or the View button.
    /// </summary>
    private void listView_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == (char)Keys.Enter)
        this.ViewData(DataViewType.Default);
    }

    private void btnTriggers_Click(object sender, EventArgs e)
    {
      if (LicenseHelper.CheckFreeVersion()) return;
      TableData tableData = GetSelectedTable();
    }

    /// <summary>
    /// Full table data is loaded through the provider before the copy dialog receives it together
    /// with the shared tableManager.
    /// </summary>
    private void copyTableToolStripMenuItem_Click(object sender, EventArgs e)
    {
      TableData tableData = GetSelectedTable();
      if (tableData == null) return;
      provider.LoadTableData(tableData);
      using (TableCopyDialog tcd = new TableCopyDialog(tableData, this.tableManager, this.ims))
        tcd.ShowDialog(this);
    }

    private void createSQLToolStripMenuItem_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Constraints are fetched for the first selected table and shown in a modal form that is
    /// disposed afterwards.
    /// </summary>
    private void tableConstraintsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      var tableData = GetSelectedTable();
      if (tableData == null) return;
      var constraintsTable = provider.GetTableConstraints(tableData);

      using (Cymevio.Database.Logic.Win.Table.TableConstraintsForm tcf = new Cymevio.Database.Logic.Win.Table.TableConstraintsForm())
      {
        tcf.SetData(constraintsTable);
        tcf.ShowDialog(this);
      }
    }

    /// <summary>
    /// The four SQL menu handlers differ only in the statement kind they pass to GetSqlCode.
    /// </summary>
    private void selectToolStripMenuItem_Click(object sender, EventArgs e)
    {
      GetSqlCode(Cymevio.Database.Logic.Sql.SqlStatement.Select);
    }

    private void iNSERTToolStripMenuItem_Click(object sender, EventArgs e)
    {
      GetSqlCode(Cymevio.Database.Logic.Sql.SqlStatement.Insert);
    }

    private void uPDATEToolStripMenuItem_Click(object sender, EventArgs e)
    {
      GetSqlCode(Cymevio.Database.Logic.Sql.SqlStatement.Update);
    }

    private void dELETEToolStripMenuItem1_Click(object sender, EventArgs e)
    {
      GetSqlCode(Cymevio.Database.Logic.Sql.SqlStatement.Delete);
    }

    /// <summary>
    /// SqlCreatorFactory builds the SQL of the requested kind for the first selected table, and the
    /// text is put on the clipboard; any exception is shown in an error dialog instead of
    /// propagating.
    /// </summary>
    private void GetSqlCode(Cymevio.Database.Logic.Sql.SqlStatement stmt)
    {
      var tableData = GetSelectedTable();
      if (tableData == null) return;
      try
      {
        var sql = Cymevio.Database.Logic.Sql.SqlCreatorFactory.GetTableSql(provider, stmt, tableData);
        CopytoClipboard(sql);
      }
      catch (Exception ex)
      {
        ims.ShowErrorDialog(ex);
      }
    }

    /// <summary>
    /// Copies the provider's definition text for the first selected table to the clipboard; errors
    /// are shown in a dialog.
    /// </summary>
    private void tableDefinitionToolStripMenuItem_Click(object sender, EventArgs e)
    {
      var tableData = GetSelectedTable();
      if (tableData == null) return;
      try
      {
        var s = provider.GetTableDefinition(tableData);
        CopytoClipboard(s);

      }
      catch (Exception ex)
      {
        ims.ShowErrorDialog(ex);
      }
    }

    private void btnItemFromTemplate_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Re-reads the table's info through the provider, shows it in the property grid and rewrites
    /// sub-items 1 and 2, which hold Count and DataSize in the order AddItem created them; the
    /// finally block restores the cursor.
    /// </summary>
    private void updateTableInfoToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (this.listView.SelectedItems.Count == 0) return;

      ListViewItem item = this.listView.SelectedItems[0];
      TableData tableData = item.Tag as TableData;
      try
      {
        Cursor.Current = Cursors.WaitCursor;
        provider.UpdateTableInfo(tableData);
        item.Tag = tableData;
        this.propertyGrid.SelectedObject = tableData;
        listView.BeginUpdate();
        item.SubItems[1].Text = tableData.Count;
        item.SubItems[2].Text = tableData.DataSize;
      }
      catch (Exception ex)
      {
        ims.ShowErrorDialog(ex);
      }
      finally
      {
        listView.EndUpdate();
        Cursor.Current = Cursors.Default;
      }
    }

    private void panelRight_SizeChanged(object sender, EventArgs e)
    {
      if (this.initEditorShield) return;
    }

    /// <summary>
    /// Opens the column manager for the first selected table with the shared provider, ims and
    /// tableManager; the wait cursor stays set while the modal form is shown.
    /// </summary>
    private void btnColumnManager_Click(object sender, EventArgs e)
    {
      if (LicenseHelper.CheckFreeVersion()) return;
      if (this.listView.SelectedItems.Count == 0) return;
      ListViewItem item = this.listView.SelectedItems[0];
      TableData tableData = item.Tag as TableData;

      System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
      using (Cymevio.Database.Logic.Win.Table.ColumnManagerForm cmf = new Cymevio.Database.Logic.Win.Table.ColumnManagerForm(provider, ims, tableManager))
      {
        cmf.Init(tableData);
        cmf.ShowDialog(this);
      }
      System.Windows.Forms.Cursor.Current = Cursors.Default;
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // The components container owns the context menu and both image lists created with it in
      // InitializeComponent, so disposing it releases them.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableManagerControl));
      this.listView = new DevComponents.DotNetBar.Controls.ListViewEx();
      this.chName = new System.Windows.Forms.ColumnHeader();
      this.colCount = new System.Windows.Forms.ColumnHeader();
      this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.viewDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
      this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.exportAsCsvHtmlXmlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.exportAsSQLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
      this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.imageListLarge = new System.Windows.Forms.ImageList(this.components);
      this.imageList = new System.Windows.Forms.ImageList(this.components);
      this.propertyGrid = new DevComponents.DotNetBar.AdvPropertyGrid();
      this.bar1 = new DevComponents.DotNetBar.Bar();
      this.btnDataView = new DevComponents.DotNetBar.ButtonItem();
      this.btnRefresh = new DevComponents.DotNetBar.ButtonItem();
      this.lbItems = new DevComponents.DotNetBar.LabelItem();
      this.buttonItem7 = new DevComponents.DotNetBar.ButtonItem();
      this.Large = new DevComponents.DotNetBar.ButtonItem();
      this.panelRight = new System.Windows.Forms.Panel();
      this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
      this.contextMenu.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.propertyGrid)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
      this.panelRight.SuspendLayout();
      this.SuspendLayout();
      // 
      // listView
      // 
      this.listView.Border.Class = "ListViewBorder";
      this.listView.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chName,
            this.colCount});
      this.listView.ContextMenuStrip = this.contextMenu;
      resources.ApplyResources(this.listView, "listView");
      this.listView.FullRowSelect = true;
      this.listView.LargeImageList = this.imageListLarge;
      this.listView.Name = "listView";
      this.listView.SmallImageList = this.imageList;
      this.listView.UseCompatibleStateImageBehavior = false;
      this.listView.View = System.Windows.Forms.View.Details;
      this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
      this.listView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listView_KeyPress);
      this.listView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDoubleClick);
      // 
      // chName
      // 
      resources.ApplyResources(this.chName, "chName");
      // 
      // colCount
      // 
      resources.ApplyResources(this.colCount, "colCount");
      // 
      // contextMenu
      // 
      this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewDataToolStripMenuItem,
            this.toolStripSeparator11,
            this.exportToolStripMenuItem,
            this.toolStripSeparator7,
            this.selectAllToolStripMenuItem,
            this.toolStripSeparator2,
            this.refreshToolStripMenuItem});
      this.contextMenu.Name = "contextMenu";
      resources.ApplyResources(this.contextMenu, "contextMenu");
      // 
      // viewDataToolStripMenuItem
      // 
      this.viewDataToolStripMenuItem.Image = global::Cymevio.FileMaster.Main.Images.DataView_16;
      this.viewDataToolStripMenuItem.Name = "viewDataToolStripMenuItem";
      resources.ApplyResources(this.viewDataToolStripMenuItem, "viewDataToolStripMenuItem");
      this.viewDataToolStripMenuItem.Click += new System.EventHandler(this.btnView_Click);
      // 
      // toolStripSeparator11
      // 
      this.toolStripSeparator11.Name = "toolStripSeparator11";
      resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
      // 
      // exportToolStripMenuItem
      // 
      this.exportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportAsCsvHtmlXmlToolStripMenuItem,
            this.exportAsSQLToolStripMenuItem});
      this.exportToolStripMenuItem.Image = global::Cymevio.FileMaster.Main.Images.export_data24_h;
      this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
      resources.ApplyResources(this.exportToolStripMenuItem, "exportToolStripMenuItem");
      // 
      // exportAsCsvHtmlXmlToolStripMenuItem
      // 
      this.exportAsCsvHtmlXmlToolStripMenuItem.Name = "exportAsCsvHtmlXmlToolStripMenuItem";
      resources.ApplyResources(this.exportAsCsvHtmlXmlToolStripMenuItem, "exportAsCsvHtmlXmlToolStripMenuItem");
      this.exportAsCsvHtmlXmlToolStripMenuItem.Click += new System.EventHandler(this.exportAsCsvHtmlXmlToolStripMenuItem_Click);
      // 
      // exportAsSQLToolStripMenuItem
      // 
      this.exportAsSQLToolStripMenuItem.Name = "exportAsSQLToolStripMenuItem";
      resources.ApplyResources(this.exportAsSQLToolStripMenuItem, "exportAsSQLToolStripMenuItem");
      this.exportAsSQLToolStripMenuItem.Click += new System.EventHandler(this.exportAsSQLToolStripMenuItem_Click);
      // 
      // toolStripSeparator7
      // 
      this.toolStripSeparator7.Name = "toolStripSeparator7";
      resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
      // 
      // selectAllToolStripMenuItem
      // 
      this.selectAllToolStripMenuItem.Image = global::Cymevio.FileMaster.Main.Images.select16_h;
      this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
      resources.ApplyResources(this.selectAllToolStripMenuItem, "selectAllToolStripMenuItem");
      this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
      // 
      // refreshToolStripMenuItem
      // 
      this.refreshToolStripMenuItem.Image = global::Cymevio.FileMaster.Main.Images.refresh_16x16;
      this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
      resources.ApplyResources(this.refreshToolStripMenuItem, "refreshToolStripMenuItem");
      this.refreshToolStripMenuItem.Click += new System.EventHandler(this.btnRefresh_Click);
      // 
      // imageListLarge
      // 
      this.imageListLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListLarge.ImageStream")));
      this.imageListLarge.TransparentColor = System.Drawing.Color.Transparent;
      this.imageListLarge.Images.SetKeyName(0, "Table_32.ico");
      // 
      // imageList
      // 
      this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
      this.imageList.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList.Images.SetKeyName(0, "Table_16.ico");
      // 
      // propertyGrid
      // 
      resources.ApplyResources(this.propertyGrid, "propertyGrid");
      this.propertyGrid.GridLinesColor = System.Drawing.Color.LightGray;
      this.propertyGrid.Name = "propertyGrid";
      // 
      // bar1
      // 
      resources.ApplyResources(this.bar1, "bar1");
      this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnDataView,
            this.btnRefresh,
            this.lbItems,
            this.buttonItem7,
            this.Large});
      this.bar1.Name = "bar1";
      this.bar1.Stretch = true;
      this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
      this.bar1.TabStop = false;
      // 
      // btnDataView
      // 
      this.btnDataView.BeginGroup = true;
      this.btnDataView.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
      this.btnDataView.Image = global::Cymevio.FileMaster.Main.Images.DataView_16;
      this.btnDataView.Name = "btnDataView";
      resources.ApplyResources(this.btnDataView, "btnDataView");
      this.btnDataView.Click += new System.EventHandler(this.btnView_Click);
      // 
      // btnRefresh
      // 
      this.btnRefresh.BeginGroup = true;
      this.btnRefresh.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
      this.btnRefresh.Image = global::Cymevio.FileMaster.Main.Images.refresh_16x16;
      this.btnRefresh.Name = "btnRefresh";
      resources.ApplyResources(this.btnRefresh, "btnRefresh");
      this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
      // 
      // lbItems
      // 
      this.lbItems.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
      this.lbItems.Name = "lbItems";
      resources.ApplyResources(this.lbItems, "lbItems");
      // 
      // buttonItem7
      // 
      this.buttonItem7.BeginGroup = true;
      this.buttonItem7.Image = global::Cymevio.FileMaster.Main.Images.application_view_detail;
      this.buttonItem7.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
      this.buttonItem7.Name = "buttonItem7";
      resources.ApplyResources(this.buttonItem7, "buttonItem7");
      this.buttonItem7.Click += new System.EventHandler(this.btnDetails_Click);
      // 
      // Large
      // 
      this.Large.Image = global::Cymevio.FileMaster.Main.Images.application_view_tile;
      this.Large.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
      this.Large.Name = "Large";
      resources.ApplyResources(this.Large, "Large");
      this.Large.Click += new System.EventHandler(this.btnLargeIcon_Click);
      // 
      // panelRight
      // 
      this.panelRight.Controls.Add(this.propertyGrid);
      resources.ApplyResources(this.panelRight, "panelRight");
      this.panelRight.Name = "panelRight";
      this.panelRight.SizeChanged += new System.EventHandler(this.panelRight_SizeChanged);
      // 
      // expandableSplitter1
      // 
      this.expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(108)))), ((int)(((byte)(122)))));
      this.expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      resources.ApplyResources(this.expandableSplitter1, "expandableSplitter1");
      this.expandableSplitter1.ExpandableControl = this.panelRight;
      this.expandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(108)))), ((int)(((byte)(122)))));
      this.expandableSplitter1.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.expandableSplitter1.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(57)))), ((int)(((byte)(120)))));
      this.expandableSplitter1.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.expandableSplitter1.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(57)))), ((int)(((byte)(120)))));
      this.expandableSplitter1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.expandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(246)))));
      this.expandableSplitter1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
      this.expandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(200)))), ((int)(((byte)(103)))));
      this.expandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(226)))), ((int)(((byte)(135)))));
      this.expandableSplitter1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
      this.expandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
      this.expandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(108)))), ((int)(((byte)(122)))));
      this.expandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.expandableSplitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(57)))), ((int)(((byte)(120)))));
      this.expandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.expandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(108)))), ((int)(((byte)(122)))));
      this.expandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.expandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(246)))));
      this.expandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
      this.expandableSplitter1.Name = "expandableSplitter1";
      this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Mozilla;
      this.expandableSplitter1.TabStop = false;
      // 
      // TableManagerControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.listView);
      this.Controls.Add(this.expandableSplitter1);
      this.Controls.Add(this.panelRight);
      this.Controls.Add(this.bar1);
      this.Name = "TableManagerControl";
      this.contextMenu.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.propertyGrid)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
      this.panelRight.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

  }
}
