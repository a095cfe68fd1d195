/*
 * Builds the C# source for a MongoDB LINQ script in the same order as the EF builder: header, body
 * start, query, body end, CSharpQueryBuilder.DumpContent, footer. It does not derive from
 * BaseScriptBuilder, so its SetQuery and code-part methods are plain methods, not overrides. Its
 * generated ExecuteCode takes the IOutputService at Parameters[0] and a MongoProvider at [1],
 * whose mongoServer and currentDatabase fill the server and db fields. BodyEnd also declares a
 * nested Employee class inside the generated code.
 */
using System.Text;

namespace Cymevio.Database.Query.Engine.Linq
{
    public class LinqToMongoDBQueryBuilder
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
            using Cymevio.Database.Provider.Mongo;
            using Cymevio.Database.Provider.Mongo.Data;
            using Cymevio.Common.Framework; 
            using MongoDB.Bson;
            using MongoDB.Bson.Serialization;
            using MongoDB.Bson.IO;
            using MongoDB.Driver;
            using MongoDB.Driver.Builders;
            using MongoDB.Driver.GridFS;
            using MongoDB.Driver.Linq;
            using MongoDB.Driver.Wrappers;
            namespace Cymevio.Database.DynamicQuery{
";

        /// <summary>
        /// The parameter order here differs from the EF builder's body, which puts a connection
        /// string first.
        /// </summary>
        public string Body = @"public class DynamicLinqEngine {
public void ExecuteCode(params object[] Parameters)
{
this.iout = (IOutputService)Parameters[0];
this.provider = (MongoProvider)Parameters[1];
this.server = provider.mongoServer;
this.db = provider.currentDatabase;
";


        public string BodyEnd = @"                      
}  
public MongoServer server; 
public MongoDatabase db;
private IOutputService iout;
private MongoProvider provider;

public DataSet Query(string sqlQuery){
return this.provider.ExecuteSelectAsDS(sqlQuery);
}

public XDocument QueryAsXDocument(string sqlQuery){
return this.provider.ExecuteSelectAsXDocument(sqlQuery);
}

public XmlDocument QueryAsXmlDocument(string sqlQuery){
return this.provider.ExecuteSelectAsXmlDocument(sqlQuery);
}

public class Employee {
public ObjectId Id { get; set; }
public string FirstName { get; set; }
public string LastName { get; set; }
public int EmployeeID { get; set; }
}
";

        /// <summary>
        /// Closes the generated class and the namespace.
        /// </summary>
        public string Footer = " }}";

        private string Query = string.Empty;


        public LinqToMongoDBQueryBuilder()
        {
            
        }


        public void SetQuery(string query)
        {
            Query = query;

        }

        

        /// <summary>
        /// sb is declared lower down, but its initializer runs in the constructor, so it is ready
        /// before any call.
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


        public string GetHeaderCode()
        {

            string headerCode = Header + Body;

            return headerCode;
        }

        public string GetFooterCode()
        {
            // Example: GetHeaderCode() + query + GetFooterCode() equals ToString() after
            // SetQuery(query).
            string footerCode = BodyEnd + CSharpQueryBuilder.DumpContent + Footer;

            return footerCode;
        }


        private StringBuilder sb = new StringBuilder();

    }
}
