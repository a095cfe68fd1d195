namespace Cymevio.Database.Provider.Data.Trigger
{
    /// <summary>
    /// A trigger on a table.
    /// </summary>
    public class TriggerData : DbBaseData
    {
    }
}
