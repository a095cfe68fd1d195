namespace Cymevio.Database.Provider.Data
{
    /// <summary>
    /// Base of every database object the provider describes.
    /// </summary>
    public class DbBaseData
    {
        public string Name { get; set; }
    }
}
