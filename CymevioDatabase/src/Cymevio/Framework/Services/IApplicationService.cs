namespace Cymevio.Framework.Services
{
    /// <summary>
    /// What the running program tells its editors about itself.
    /// </summary>
    public interface IApplicationService
    {
        bool TrialExpired();
    }
}
