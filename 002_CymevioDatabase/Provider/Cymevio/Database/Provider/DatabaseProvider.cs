namespace Cymevio.Database.Provider
{
    /// <summary>
    /// A connection to one database server and what the program can ask of it.
    /// </summary>
    public abstract class DatabaseProvider
    {
        /// <summary>
        /// The kind of server this provider talks to.
        /// </summary>
        public abstract ProviderType ProviderType { get; }
    }
}
