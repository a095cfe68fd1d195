namespace Cymevio.Database.Provider.Data
{
    /// <summary>
    /// A stored procedure.
    /// </summary>
    public class ProcedureData : DbBaseData
    {
    }
}
