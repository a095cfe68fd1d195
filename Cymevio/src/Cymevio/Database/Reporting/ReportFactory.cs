using System;

namespace Cymevio.Database.Reporting
{
    /// <summary>
    /// Makes reports of a given report class.
    /// </summary>
    public static class ReportFactory
    {
        public static BaseReport CreateReport(Type reportType)
        {
            return (BaseReport)Activator.CreateInstance(reportType);
        }
    }
}
