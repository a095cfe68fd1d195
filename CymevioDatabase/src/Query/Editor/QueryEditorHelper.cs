/*
 * Static helpers for code snippets in a query editor. Both methods find the snippet folder through
 * editorService.GetSnippetPath(qtype, scriptName). Snippets lets the user pick a template and
 * appends its text to the editor; AddToSnippet opens a dialog for saving the given code.
 */
using Cymevio.Database.Logic.Gui.Snippet.Dialogs;
using Cymevio.Database.Query.Editor;
using Cymevio.Framework.Query;
using Cymevio.Framework.Services;
using System.IO;
using System.Windows.Forms;


namespace Cymevio.Database.Query.Editor
{
    public class QueryEditorHelper
    {


        public static void Snippets(Control parent,string scriptName,Cymevio.Database.Shared.Win.Editor.AdvancedQueryTextEditor editor, QueryType qtype, IEditorService editorService, string ext)
        {         
    
            string fContent = "";
            bool _closeForm = false;

            string basePath = editorService.GetSnippetPath(qtype, scriptName);
        

            // The file filter is built from ext, so ext "sql" gives "*.sql".
            using (TemplateSelectionDialog tsd = new TemplateSelectionDialog(basePath, false, "Scripts", "*."+ext))
            {

        
                if (tsd.ShowDialog(parent) == DialogResult.OK)
                {
                    _closeForm = true;

                    // When the dialog supplies no content, the text is read from the selected file
                    // instead.
                    if (tsd.TemplateContent == null)
                    {

                        using (StreamReader sr = new StreamReader(tsd.SelectedFilePath))
                        {
                            fContent = sr.ReadToEnd();
                        }
                    }
                    else
                    {
                        fContent = tsd.TemplateContent;
                    }
                }
            }


            // Only non-empty text is appended; a cancelled dialog or an empty template leaves the
            // editor as it was.
            if (_closeForm && fContent.Length > 0)
            {
              
                editor.AppendText(fContent);
                
              
            }

        }


        public static void AddToSnippet(Control parent, string scriptName, IMessageService ims,  QueryType qtype,IEditorService editorService,string codetext, string ext)
        {

            string basePath = editorService.GetSnippetPath(qtype, scriptName);

            // Null or empty code shows an error and opens no dialog.
            if (string.IsNullOrEmpty(codetext))
            {
                ims.ShowErrorDialog("Selected code could not be empty.");
            }
            else
            {
                using (TemplateSetupDialog tsd = new TemplateSetupDialog(ims, codetext, basePath, ext))
                {
                    // An OK result triggers nothing further in this method.
                    if (tsd.ShowDialog(parent) == DialogResult.OK)
                    {

                    }
                }
            }
        }
        
    }
}
