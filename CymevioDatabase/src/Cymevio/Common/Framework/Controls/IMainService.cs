/*
 * Declares the calls that work controls make on the main window, which BaseWorkControl fetches
 * from the service provider; each takes table data, a report or a named object and returns
 * nothing.
 */
using Cymevio.Database.Main.Visualizer;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.File.Logic.Report;

namespace Cymevio.Common.Framework.Controls
{
    /// <summary>
    /// The main window's services that the work controls call.
    /// </summary>
    public interface IMainService
    {
        void SelectData(string name, DataViewType viewType, TableData tableData);

        void AddDbObjectData(TableData tableData);

        void DropDbObjectData(TableData tableData);

        void PopulateTables(bool refresh);

        void ShowProperties(string typeName, object data, string name);

        void ShowReport(ReportData report, object hint);
    }
}
