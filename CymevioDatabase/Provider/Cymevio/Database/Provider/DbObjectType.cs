namespace Cymevio.Database.Provider
{
    /// <summary>
    /// The kinds of object a provider lists in a database.
    /// </summary>
    public enum DbObjectType
    {
        Table,
        View,
        Procedure,
        Collection,
        Function,
        Sequence,
        Domain,
        Schemas,
        User
    }
}
