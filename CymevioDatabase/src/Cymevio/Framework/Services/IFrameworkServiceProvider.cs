namespace Cymevio.Framework.Services
{
    /// <summary>
    /// Hands the program's services to the controls that ask for them.
    /// </summary>
    public interface IFrameworkServiceProvider
    {
        T GetService<T>();
    }
}
