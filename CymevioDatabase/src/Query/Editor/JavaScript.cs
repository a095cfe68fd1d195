/*
 * Declares an empty internal class named JavaScript.
 */
namespace Cymevio.Database.Query.Editor
{
    class JavaScript
    {
    }
}
