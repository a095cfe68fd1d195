/*
 * Attribute that carries an editor's name and title; the constructor stores only those two
 * strings, and both can be changed later through their properties.
 */
namespace Cymevio.FileMaster.Main.Controls
{
    using System;

    public class EditorAttribute : Attribute
    {
        public EditorAttribute(Type type, string name, string title, bool canAddMultiple)
        {
            this.name = name;
            this.title = title;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        private string name;
        private string title;
    }
}
