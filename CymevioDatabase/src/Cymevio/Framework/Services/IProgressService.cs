namespace Cymevio.Framework.Services
{
    /// <summary>
    /// The work that a progress display stands for.
    /// </summary>
    public interface IProgressService
    {
    }
}
