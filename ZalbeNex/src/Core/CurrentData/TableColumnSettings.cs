/*
 * Holds the saved layout of one table column: its key, header text, width, visibility, column type
 * name and display position, plus a free Tag object. When the class goes through XmlSerializer,
 * the six persisted values are written as XML attributes of a single element, while Tag stays in
 * memory only.
 */
using System.Xml.Serialization;

namespace ZalbeNex.Core.CurrentData
{
    public class TableColumnSettings
    {
        private string _name;
        private string _text;
        private int _width;
        private bool _visible;
        private string _typeName;
        private int _displayIndex;
        private object _tag;

        #region Конструктор

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to rebuild the object while
        /// reading; every field then starts at its default (null, 0 or false).
        /// </summary>
        public TableColumnSettings()
        {
        }

        /// <summary>
        /// Tag is not an argument here and stays null until it is set.
        /// </summary>
        public TableColumnSettings(string name, string text, int width, bool visible, string typeName, int displayIndex)
        {
            this._name = name;
            this._text = text;
            this._width = width;
            this._visible = visible;
            this._typeName = typeName;
            this._displayIndex = displayIndex;
        }

        #endregion

        #region Свойства

        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlAttribute]
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        [XmlAttribute]
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        [XmlAttribute]
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        [XmlAttribute]
        public string TypeName
        {
            get { return _typeName; }
            set { _typeName = value; }
        }

        [XmlAttribute]
        public int DisplayIndex
        {
            get { return _displayIndex; }
            set { _displayIndex = value; }
        }

        [XmlIgnore]
        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        #endregion
    }
}
