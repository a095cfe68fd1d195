// Stand-in for DevComponents DotNetBar controls: list view, text box, progress bar and grid on their Windows Forms bases.
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    public class ListViewEx : ListView
    {
        public ElementStyle Border { get; } = new ElementStyle();
    }

    public class TextBoxX : TextBox
    {
        public ElementStyle Border { get; } = new ElementStyle();
    }

    public class ProgressBarX : ProgressBar
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
    }

    public class DataGridViewX : DataGridView
    {
    }
}
