// Stand-in for the legacy MongoDB driver's CommandResult (the driver's 1.x API).
namespace MongoDB.Driver
{
    /// <summary>
    /// The result of a database command.
    /// </summary>
    public class CommandResult
    {
    }
}
