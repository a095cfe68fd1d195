/*
 * VB.NET script builder whose DumpContent defines two Output subs that forward to iout.Output; the
 * one-argument sub passes String.Empty as the message.
 */
namespace Cymevio.Database.Query.Engine.Linq
{
    public class VBNetQueryBuilder : BaseScriptBuilder
    {
        public static string DumpContent = "            \r\n\r\nPrivate Sub Output(obj As Object)\r\n\tiout.Output(obj, String.Empty)\r\nEnd Sub\r\n        \r\nPrivate Sub Output(obj As Object, message as String)\r\n\tiout.Output(obj, message)\r\nEnd Sub\r\n\t\t\r\n";

        public VBNetQueryBuilder() : base(true)
        {

        }
    }
}
