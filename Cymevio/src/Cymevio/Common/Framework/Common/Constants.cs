/*
 * Holds a constant string made of a single space character.
 */
namespace Cymevio.Common.Framework.Common
{
    public static class Constants
    {
        public const string BLANK_STRING = " ";
    }
}
