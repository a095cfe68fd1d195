namespace Cymevio.Common.Framework
{
    /// <summary>
    /// Receives what a script outputs, with an optional message.
    /// </summary>
    public interface IOutputService
    {
        void Output(object obj);

        void Output(object obj, string message);
    }
}
