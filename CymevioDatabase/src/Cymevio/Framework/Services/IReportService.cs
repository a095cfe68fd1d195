namespace Cymevio.Framework.Services
{
    /// <summary>
    /// Shows reports; the editors fetch it for the report views they open.
    /// </summary>
    public interface IReportService
    {
    }
}
