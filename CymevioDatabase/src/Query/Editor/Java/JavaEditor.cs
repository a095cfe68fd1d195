/*
 * Declares an internal class whose only member is an empty constructor.
 */
using System.Windows.Forms;

namespace Cymevio.Database.Query.Editor.Java {
    class JavaEditor  {
        public JavaEditor() {
        }
    }
}
