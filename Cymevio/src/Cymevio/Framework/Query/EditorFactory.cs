/*
 * Describes the query editor tabs: Make maps an EditorType to the name, title, file dialog filter
 * and control type the workbench uses for the tab. JSON and LinqtoEF get their own definitions;
 * SQL and any other value fall to the default, the SQL editor. Each call returns a new object, so
 * a caller can change it without affecting other callers.
 */
using System;
using Cymevio.Database.Query.Editor;

namespace Cymevio.Framework.Query
{
    /// <summary>
    /// The kinds of query editor tab.
    /// </summary>
    public enum EditorType
    {
        SQL,
        JSON,
        LinqtoEF
    }

    /// <summary>
    /// The tab names of the query editors; the workbench finds an editor's tabs by them.
    /// </summary>
    public static class Names
    {
        public const string SqlEditorName = "SqlEditor";
        public const string JsonEditorName = "JsonEditor";
        public const string LinqToEFEditorName = "LinqToEFEditor";
        public const string TextEditorName = "TextEditor";
    }

    /// <summary>
    /// What the workbench needs to open a query editor tab.
    /// </summary>
    public class SqlEditorComponentDefinition
    {
        public string Name { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// In the WinForms file dialog format, a description and a pattern separated by "|".
        /// </summary>
        public string FileFilter { get; set; }

        /// <summary>
        /// The control class that makes up the tab.
        /// </summary>
        public Type ControlType { get; set; }
    }

    public static class EditorFactory
    {
        public static SqlEditorComponentDefinition Make(EditorType type)
        {
            switch (type)
            {
                case EditorType.JSON:
                    return new SqlEditorComponentDefinition
                    {
                        Name = Names.JsonEditorName,
                        Title = "Json",
                        FileFilter = "JSON Files (*.json)|*.json",
                        ControlType = typeof(JsonQueryControl)
                    };
                case EditorType.LinqtoEF:
                    return new SqlEditorComponentDefinition
                    {
                        Name = Names.LinqToEFEditorName,
                        Title = "Linq",
                        FileFilter = "LINQ Scripts (*.cslefscript)|*.cslefscript",
                        ControlType = typeof(LinqToEFQueryControl)
                    };
                // Catches SQL and any value outside the named ones, so (EditorType)7 also gives
                // the SQL editor.
                default:
                    return new SqlEditorComponentDefinition
                    {
                        Name = Names.SqlEditorName,
                        Title = "Query",
                        FileFilter = "SQL Files (*.sql)|*.sql",
                        ControlType = typeof(SqlQueryControl)
                    };
            }
        }
    }
}
