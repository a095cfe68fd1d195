/*
 * Builds the source text of a C# program around a user query. The pieces are Header (usings and
 * the opening of the namespace) and Body (the class and the opening of ExecuteCode), then the
 * query, BodyEnd (which closes the method and declares iout), CSharpQueryBuilder.DumpContent, and
 * Footer. GetHeaderCode and GetFooterCode return the same text split at the query, so header +
 * query + footer equals ToString.
 */
using System.Collections.Generic;
using System.Text;

namespace Cymevio.Database.Query.Engine.Linq
{
    /// <summary>
    /// need to build eval query
    /// </summary>
    public class CSharpCommonQueryBuilder : BaseScriptBuilder
    {
        /// <summary>
        /// One buffer is reused by every ToString call on this instance and is cleared at the start
        /// of each call.
        /// </summary>
        private StringBuilder sb=new StringBuilder();

        public string Header = @"using System;
            using System.Reflection;
            using System.Linq;
            using System.Collections.Generic;
            using System.Collections;
            using System.Text;
            using System.Text.RegularExpressions;
            using System.IO;
            using System.Windows.Forms;
            using System.Diagnostics;
            using System.ComponentModel;
            using System.Data;
            using System.Data.Common;
            using System.Data.Objects;         
            using System.Data.Linq;

            using System.Runtime.Serialization;
            using System.Xml;
            using System.Xml.Linq;
            using Cymevio.Database.Provider;
            using Cymevio.Common.Framework;  
            namespace Cymevio.Database.DynamicQuery {
";
        /// <summary>
        /// The generated code casts Parameters[0] to IOutputService, so its caller must pass one
        /// first or the cast fails.
        /// </summary>
        public string Body =@"public class DynamicLinqEngine {
public void ExecuteCode(params object[] Parameters)
{
this.iout = (IOutputService)Parameters[0];
";
        public string BodyEnd = @"                      
}  
private IOutputService iout;

";
        /// <summary>
        /// The two braces close the generated class and the namespace.
        /// </summary>
        public string Footer = " }}";

        /// <summary>
        /// Empty until SetQuery is called, in which case ToString produces an empty ExecuteCode
        /// body.
        /// </summary>
        string Query = string.Empty; 
        #region Constructors
        public CSharpCommonQueryBuilder() : base(true)
        {

        }
        #endregion
        #region Overrides

        public override void SetQuery(string query)
        {
            Query = query;  
        }

        public override string ToString()
        {
            sb.Remove(0,sb.Length);
            sb.Append(Header);
            sb.Append(Body);
            sb.Append(Query);
            sb.Append(BodyEnd);
            sb.Append(CSharpQueryBuilder.DumpContent);
            sb.Append(Footer);
         

            return sb.ToString();
       }

        public override string GetHeaderCode()
        {
            return Header + Body;
        }

        public override string GetFooterCode()
        {
            return BodyEnd + CSharpQueryBuilder.DumpContent + Footer;
        }
     
        #endregion




    }
}
