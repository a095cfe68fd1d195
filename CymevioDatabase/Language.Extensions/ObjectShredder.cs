namespace Cymevio.Language.Extensions
{
    /// <summary>
    /// The type by which the F# and R engines load this library, which their scripts reference.
    /// </summary>
    public class ObjectShredder<T>
    {
    }
}
