/*
 * Produces VB source that puts the user's code inside ExecuteCode of class DynamicLinqEngine, in
 * namespace Cymevio.Database.DynamicQuery. ExecuteCode first casts its first parameter to
 * IOutputService and keeps it in the iout field. The footer closes the method, declares that
 * field, and inserts VBNetQueryBuilder.DumpContent inside the class before closing the class and
 * the namespace. ToString clears and refills one StringBuilder on each call.
 */
using System.Text;

namespace Cymevio.Database.Query.Engine.Linq
{
    /// <summary>
    /// Builds the VB source of a common script: the user's code becomes the body of
    /// DynamicLinqEngine.ExecuteCode. Header and Body put 26 lines before it, as the C# builder does.
    /// </summary>
    public class VBNetCommonScriptBuilder : BaseScriptBuilder
    {
        private StringBuilder sb = new StringBuilder();

        /// <summary>
        /// Option Strict Off allows late binding and implicit narrowing conversions in the user's
        /// code. Option Infer On lets a Dim without As take the type of its initializer.
        /// </summary>
        public string Header = @"Option Strict Off
Option Infer On
Imports System
Imports System.Reflection
Imports System.Linq
Imports System.Collections.Generic
Imports System.Collections
Imports System.Text
Imports System.Text.RegularExpressions
Imports System.IO
Imports System.Windows.Forms
Imports System.Diagnostics
Imports System.ComponentModel
Imports System.Data
Imports System.Data.Common
Imports System.Data.Objects
Imports System.Data.Linq
Imports System.Runtime.Serialization
Imports System.Xml
Imports System.Xml.Linq
Imports Cymevio.Database.Provider
Imports Cymevio.Common.Framework
Namespace Cymevio.Database.DynamicQuery
";
        public string Body = @"Public Class DynamicLinqEngine
Public Sub ExecuteCode(ParamArray Parameters() As Object)
iout = CType(Parameters(0), IOutputService)
";
        public string BodyEnd = @"
End Sub
Private iout As IOutputService
";
        public string Footer = @"
End Class
End Namespace";

        string Query = string.Empty;

        public VBNetCommonScriptBuilder() : base(true)
        {
        }

        public override void SetQuery(string query)
        {
            Query = query;
        }

        public override string ToString()
        {
            sb.Remove(0, sb.Length);
            sb.Append(GetHeaderCode());
            sb.Append(Query);
            sb.Append(GetFooterCode());
            return sb.ToString();
        }

        public override string GetHeaderCode()
        {
            return Header + Body;
        }

        public override string GetFooterCode()
        {
            return BodyEnd + VBNetQueryBuilder.DumpContent + Footer;
        }
    }
}
