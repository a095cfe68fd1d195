/*
 * Builds the C# source text of a generated DynamicLinqEngine class by wrapping a caller-supplied
 * snippet between fixed fragments. SetQuery stores the snippet, and ToString joins Header, Body,
 * the snippet, BodyEnd, CSharpQueryBuilder.DumpContent and Footer. GetHeaderCode and GetFooterCode
 * return the text before and after the snippet, so header plus snippet plus footer matches the
 * ToString result. The snippet runs as statements inside ExecuteCode, after the output service and
 * database provider are taken from Parameters.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Cymevio.Database.Query.Engine;

namespace Cymevio.Database.Query.Engine.Linq
{
    public class CSharpLinqToDSXQueryBuilder : BaseScriptBuilder
    {

        StringBuilder sb = new StringBuilder();
        public string Header =
            @"using System;
            using System.Reflection;
            using System.Linq;
            using System.Collections.Generic;
            using System.Collections;
            using System.Text;
            using System.Text.RegularExpressions;
            using System.IO;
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
        /// Opens the class and ExecuteCode; the casts need Parameters[0] as IOutputService and
        /// Parameters[1] as DatabaseProvider, or the generated code throws when it runs.
        /// </summary>
        public string Body = @"public class DynamicLinqEngine {
public void ExecuteCode(params object[] Parameters)
{
this.iout = (IOutputService)Parameters[0];
this.provider = (DatabaseProvider)Parameters[1];
";

        /// <summary>
        /// The leading brace closes ExecuteCode, so the snippet must leave its braces balanced; the
        /// Query helpers are callable from the snippet.
        /// </summary>
        public string BodyEnd = @"                      
}  
private IOutputService iout;
private DatabaseProvider provider;

public DataSet Query(string sqlQuery){
return this.provider.ExecuteSelectAsDS(sqlQuery);
}

public XDocument QueryAsXDocument(string sqlQuery){
return this.provider.ExecuteSelectAsXDocument(sqlQuery);
}

public XmlDocument QueryAsXmlDocument(string sqlQuery){
return this.provider.ExecuteSelectAsXmlDocument(sqlQuery);
}
";

        /// <summary>
        /// The two braces close the generated class and then the namespace opened in Header.
        /// </summary>
        public string Footer = " }}";

        /// <summary>
        /// Left empty, ExecuteCode gets no statements beyond the two assignments.
        /// </summary>
        string Query = string.Empty;
        public CSharpLinqToDSXQueryBuilder() : base(true)
        {

        }

        public override void SetQuery(string query)
        {
            this.Query = query;
        }


        public override string ToString()
        {
            // Clearing first keeps repeated calls from stacking earlier output.
            sb.Remove(0, sb.Length);
            sb.Append(Header);
            sb.Append(Body);
            sb.Append(this.Query);
            sb.Append(BodyEnd);
            // DumpContent lands after ExecuteCode but before the class's closing brace, so it sits
            // inside the class body.
            sb.Append(CSharpQueryBuilder.DumpContent);
            sb.Append(Footer);

            return sb.ToString();
        }

        #region IQueryBuilder Members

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
