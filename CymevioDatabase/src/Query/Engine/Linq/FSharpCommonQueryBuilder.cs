/*
 * Wraps an F# script in a fixed header and footer. The header declares module Cymevio.Scripting
 * and type DynamicScriptEngine with a Main member, and the footer ends Main with unit. ToString
 * clears and refills one reused StringBuilder on each call, so its result follows the latest
 * SetQuery and the current Header and Footer fields.
 */
using System.Text;

namespace Cymevio.Database.Query.Engine.Linq
{
    /// <summary>
    /// Shows the shape an F# script takes: the engine compiles the script as written and runs
    /// Main of the type Cymevio.Scripting.DynamicScriptEngine.
    /// </summary>
    public class FSharpCommonQueryBuilder : BaseScriptBuilder
    {
        private StringBuilder sb = new StringBuilder();

        public string Header = @"module Cymevio.Scripting
open System
open System.Linq
open System.Collections.Generic
open System.Data
open Cymevio.Database.Provider
open Cymevio.Language.Extensions

type DynamicScriptEngine() =
    member this.Main() =
";
        public string Footer = @"
        ()
";

        string Query = string.Empty;

        public FSharpCommonQueryBuilder() : base(true)
        {
        }

        public override void SetQuery(string query)
        {
            Query = query;
        }

        public override string ToString()
        {
            sb.Remove(0, sb.Length);
            sb.Append(Header);
            // The query is appended as written. Because the header ends right after member
            // this.Main() = with no indentation, the script's lines must be indented deeper than
            // member to form Main's body.
            sb.Append(Query);
            sb.Append(Footer);
            return sb.ToString();
        }

        public override string GetHeaderCode()
        {
            return Header;
        }

        public override string GetFooterCode()
        {
            return Footer;
        }
    }
}
