/*
 * Builds C# source for a generated DynamicLinqEngine class that can also drive an R engine,
 * wrapping a caller-supplied snippet between fixed fragments. SetQuery stores the snippet.
 * ToString and the GetHeaderCode/GetFooterCode pair produce the same layout: Header, Body,
 * snippet, BodyEnd, CSharpQueryBuilder.DumpContent, Footer. Unlike the DSX builder it has no base
 * class, and its generated ExecuteCode takes a third parameter, the R engine, and runs an R
 * command after the snippet. Header imports System.Drawing and System.Windows.Forms for the
 * plotting dialog declared in BodyEnd.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace Cymevio.Database.Query.Engine.Linq
{
    public class LinqToRQueryBuilder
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
using Microsoft.Win32; 
using System.Diagnostics;
using System.ComponentModel;
using System.Data;

using System.Data.Common;
using System.Data.Objects;         
using System.Data.Linq;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Linq;
using System.Drawing;
using System.Windows.Forms;
using RDotNet;
using Cymevio.Database.Provider;       
using Cymevio.Language.Extensions;
using Cymevio.Common.Framework;

namespace Cymevio.Database.DynamicQuery 
{
";

        /// <summary>
        /// Parameters[2] must be an RDotNet.REngine as well as the output service and provider at
        /// indexes 0 and 1; fewer than three arguments throw in the generated code.
        /// </summary>
        public string Body = @"public class DynamicLinqEngine {
public void ExecuteCode(params object[] Parameters)
{
this.iout = (IOutputService)Parameters[0];
this.provider = (DatabaseProvider)Parameters[1];
this.engine = (RDotNet.REngine)Parameters[2];
";

        /// <summary>
        /// After the snippet, R's graphics.off() closes open graphics devices before ExecuteCode
        /// returns. WaitForPlot is private to the generated class, so only snippet code can call
        /// it; it shows a modal dialog, and ShowDialog blocks until Close is clicked, which closes
        /// the form and sets isClosed.
        /// </summary>
        public string BodyEnd = @" 

engine.EagerEvaluate(""graphics.off()"");
}  
private IOutputService iout;
private DatabaseProvider provider;
private RDotNet.REngine engine;

public DataSet Query(string sqlQuery){
return this.provider.ExecuteSelectAsDS(sqlQuery);
}

public XDocument QueryAsXDocument(string sqlQuery){
return this.provider.ExecuteSelectAsXDocument(sqlQuery);
}

public XmlDocument QueryAsXmlDocument(string sqlQuery){
return this.provider.ExecuteSelectAsXmlDocument(sqlQuery);
}

private void WaitForPlot()
{
Form myf = new Form();
myf.StartPosition = FormStartPosition.CenterParent;
myf.ShowInTaskbar = true;
myf.Size = new Size(350, 230);
myf.ControlBox = false;
myf.ShowIcon = true;
myf.Text = ""Plotting Host"";
Label lb = new Label();
lb.Text = ""Plotting Host Dialog"";
            
Button btnClose = new Button();
btnClose.Location = new Point(80, 60);
btnClose.Text = ""Close"";
btnClose.Size = new Size(120, 60);
btnClose.Click += new EventHandler((sender, e) =>
{
myf.Close();
isClosed = true;
});

lb.Location = new Point(5, 10);
myf.Controls.Add(lb);
myf.Controls.Add(btnClose);
myf.ShowDialog();
}
private bool isClosed = false;
";

        /// <summary>
        /// Closes the generated class and then the namespace opened in Header.
        /// </summary>
        public string Footer = " }}";

        string Query = string.Empty;
        public LinqToRQueryBuilder()
        {

        }

        public void SetQuery(string query)
        {
            this.Query = query;
        }


        public override string ToString()
        {
            // Clearing the shared builder stops earlier output being repeated on a second call.
            sb.Remove(0, sb.Length);
            sb.Append(Header);
            sb.Append(Body);
            sb.Append(this.Query);
            sb.Append(BodyEnd);
            // DumpContent is placed inside the class, after the R cleanup and helper members.
            sb.Append(CSharpQueryBuilder.DumpContent);
            sb.Append(Footer);

            return sb.ToString();
        }

        #region IQueryBuilder Members

        /// <summary>
        /// The text that comes before the snippet: usings, namespace, class and the start of
        /// ExecuteCode.
        /// </summary>
        public string GetHeaderCode()
        {
            return Header + Body;
        }

        /// <summary>
        /// The text after the snippet, matching the tail that ToString appends.
        /// </summary>
        public string GetFooterCode()
        {
            return BodyEnd + CSharpQueryBuilder.DumpContent + Footer;
        }

        #endregion
    }
}
