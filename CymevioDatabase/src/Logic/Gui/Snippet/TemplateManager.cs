using System.IO;
using Cymevio.Database.Logic.Gui.Snippet.Dialogs;
using Cymevio.Database.Provider;
using System.Windows.Forms;
using Cymevio.Framework.Services;
using Cymevio.Database.Core.Database;

namespace Cymevio.Database.Logic.Gui.Snippet
{
    /// <summary>
    /// Finds template files and shows the selection dialog, returning the chosen template's text.
    /// </summary>
    public class TemplateManager
    {
        public TemplateManager()
        {
            
        }

        /// <summary>
        /// find all available cs snippets in the given folder
        /// </summary>
        /// <param name="snippetFolder">for this Template Handler the 'HostData' folder</param>
        /// <returns>all files in the folder</returns>
        public string[] FindSnippets( string snippetFolder,string ext)
        {
            // Only the top-level folder is searched; a missing folder throws
            // DirectoryNotFoundException.
            string[] files = Directory.GetFiles(snippetFolder, ext, SearchOption.TopDirectoryOnly);
            return files;
        }

        /// <summary>
        /// Show the TemplateManageer Dialog and retrun the selecte filename.And 
        /// the name for your new Template.Config the path yourselfe.
        /// </summary>
        /// <param name="templateFolder">the folder where your template exsist</param>
        /// <param name="ext">the file extensio for your template</param>
        /// <param name="provider">who is providing the Ado.net connection needed for additional actions</param>
        /// <param name="parent">the parent for this dialog</param>
        /// <param name="objectType">for dynamic Template actions.(for example to create a Table or a PrimaryKey)</param>
        /// <param name="manager">to apply dynaic Template changes.(see above)</param>
        /// <param name="ims">to output certain messages</param>
        /// <param name="ifsp">needed for OpenCode Editor if needed.</param>
        /// <returns></returns>
        public static string ShowSnippetManager(IFrameworkServiceProvider ifsp, DatabaseProvider provider,IMessageService ims, BaseDbObjectManager manager, Control parent, string templateFolder, string ext, DbObjectType objectType)
        {

            using (TemplateSelectionDialog dialog = new TemplateSelectionDialog(templateFolder,ext))
            {
                if (dialog.ShowDialog(parent) == DialogResult.OK)
                {
                        return dialog.TemplateContent;
                }
            }

            return "";
        }

        /// <summary>
        /// cancel tells a dismissed dialog apart from an empty template, since both return an empty
        /// string.
        /// </summary>
        public static string ShowTemplateManager( Control parent, string templateFolder, string ext,out bool cancel)
        {
            cancel = false;
            using (TemplateSelectionDialog dialog = new TemplateSelectionDialog(templateFolder, ext))
            {
                if (dialog.ShowDialog(parent) == DialogResult.OK)
                {
                    return dialog.TemplateContent;
                }
                cancel = true;
            }
            return "";
        }


    }
}
