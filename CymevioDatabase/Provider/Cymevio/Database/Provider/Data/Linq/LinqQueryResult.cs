namespace Cymevio.Database.Provider.Data.Linq
{
    /// <summary>
    /// One output of a script: the data to show and the message it was given with.
    /// </summary>
    public class LinqQueryResult
    {
        public string Message { get; set; }

        public object Result { get; set; }
    }
}
