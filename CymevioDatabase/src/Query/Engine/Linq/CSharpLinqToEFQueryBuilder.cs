/*
 * Builds the C# source for a LINQ-to-Entities script by wrapping the user query in a
 * DynamicLinqEngine class. The parts go in a fixed order: Header (usings and the namespace
 * opening), Body (the class and the start of ExecuteCode), the query, BodyEnd (closes the method
 * and adds fields and Query helpers), CSharpQueryBuilder.DumpContent, then Footer. The header
 * code, the query and the footer code concatenated give exactly what ToString returns.
 */
using Cymevio.Database.Query.Engine.Linq;
using System.Text;

namespace Cymevio.Database.Query.Engine.Linq
{

    public class CSharpLinqToEFQueryBuilder : BaseScriptBuilder
    {

        
        public string Header = @"using System;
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
            using Cymevio.Database.Objects;                
            namespace Cymevio.Database.DynamicQuery {
";

        /// <summary>
        /// The generated ExecuteCode expects Parameters[0] to be the connection string (read
        /// through ToString), [1] the IOutputService and [2] the DatabaseProvider, and it opens a
        /// DatabaseEntities context from that string.
        /// </summary>
        public string Body = @"public class DynamicLinqEngine {
public void ExecuteCode(params object[] Parameters)
{
string constr = Parameters[0].ToString();
this.iout = (IOutputService)Parameters[1];
this.provider = (DatabaseProvider)Parameters[2];
this.db = new  DatabaseEntities(constr);
this.context = this.db;
";

        public string BodyEnd = @"                      
}  
private IOutputService iout;
private DatabaseEntities db,context;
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
        /// Closes the class and the namespace; the method is already closed at the start of
        /// BodyEnd.
        /// </summary>
        public string Footer = " }}";

        /// <summary>
        /// Stays empty until SetQuery is called, which leaves an empty method body.
        /// </summary>
        private string Query = string.Empty;

        public CSharpLinqToEFQueryBuilder():base(true)
        {

        }


        public override void SetQuery(string query)
        {
            Query = query;

        }



        private StringBuilder sb = new StringBuilder();

        /// <summary>
        /// The shared builder is cleared before each build, so repeated calls do not accumulate
        /// text.
        /// </summary>
        public override string ToString()
        {
            
                sb.Remove(0, sb.Length);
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

            string headerCode = Header + Body;

            return headerCode;
        }

        /// <summary>
        /// Example: GetHeaderCode() + query + GetFooterCode() equals ToString() after
        /// SetQuery(query).
        /// </summary>
        public override string GetFooterCode()
        {
            string footerCode = BodyEnd + CSharpQueryBuilder.DumpContent + Footer;

            return footerCode;
        }   
    }
}
