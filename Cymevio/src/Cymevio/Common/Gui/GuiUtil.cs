using System.Windows.Forms;

namespace Cymevio.Common.Gui
{
    /// <summary>
    /// File dialogs of the program.
    /// </summary>
    public static class GuiUtil
    {
        /// <summary>
        /// Asks for files with the extension (".sql"); the chosen paths, none when cancelled.
        /// </summary>
        public static string[] OpenFile(IWin32Window owner, string ext, bool multiSelect)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "*" + ext + "|*" + ext, Multiselect = multiSelect })
                return dialog.ShowDialog(owner) == DialogResult.OK ? dialog.FileNames : new string[0];
        }

        /// <summary>
        /// Asks for a path to save to; "" when cancelled.
        /// </summary>
        public static string SaveFile(IWin32Window owner, string title, string filter)
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Title = title, Filter = filter })
                return dialog.ShowDialog(owner) == DialogResult.OK ? dialog.FileName : "";
        }

        public static string SaveFile(string filter, FileSupport kind)
        {
            return SaveFile(null, "Save " + kind + " file", filter);
        }
    }
}
