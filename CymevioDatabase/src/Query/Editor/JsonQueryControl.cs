/*
 * Shows a query text editor set up for JSON files as a work tab, with nothing to run and no result
 * view. Init hands the base control's state to the editor, then gives it the file path and the
 * content. The other members read the editor's state or forward calls to it.
 */
using System.Windows.Forms;
using Cymevio.Common.Framework.Controls;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win.Editor;
using Cymevio.Framework.Services;
using DevComponents.DotNetBar;

namespace Cymevio.Database.Query.Editor
{
    /// <summary>
    /// Editor tab of a JSON file: the query text editor without running anything.
    /// </summary>
    public class JsonQueryControl : BaseWorkControl, IQueryEditor
    {
        private readonly AdvancedQueryTextEditor textEditor = new AdvancedQueryTextEditor
        {
            Dock = DockStyle.Fill,
            Filter = "JSON File (*.json)|*.json",
            FileExtension = "*.json"
        };

        public JsonQueryControl()
        {
            Controls.Add(textEditor);
        }

        public override void Init(Form parent, DatabaseProvider provider, IEditorService editorService, DockContainerItem docItem,
            IFrameworkServiceProvider serviceProvider, string filePath, string content)
        {
            base.Init(parent, provider, editorService, docItem, serviceProvider, filePath, content);
            textEditor.InitEditor(parent, iapp, provider, editorService.EditorSettings, this);
            textEditor.CurrentFile = filePath;
            // The content goes in even when it is null or empty. It also goes in without the
            // contentOpenedShield flag that BaseLinqQueryControl.SetContent raises around the same
            // call.
            textEditor.SetContent(content);
        }

        public bool ContentChanged
        {
            get { return textEditor.ContentChanged; }
        }

        public string CurrentFile
        {
            get { return textEditor.CurrentFile; }
        }

        public string QueryText
        {
            get { return textEditor.QueryText; }
        }

        public void OnConnection(DatabaseProvider provider)
        {
            // Only the provider is stored. Unlike BaseLinqQueryControl.OnConnection, the editor is
            // not told of the new connection.
            this.provider = provider;
        }

        public void DocumentChanged(string fileName)
        {
            DocumentChanged(fileName, textEditor.ContentChanged);
        }

        public override void SetFocus()
        {
            textEditor.SetFocus();
        }
    }
}
