// Stand-in for FairyGUI's GLabel and GComboBox: a label's title is shown by its "title" child and
// its icon by its "icon" child.
namespace FairyGUI
{
    public class GLabel : GComponent
    {
        private string _title;
        private string _icon;
        private GObject _titleObject;
        private GObject _iconObject;

        public string title
        {
            get { return _title; }
            set
            {
                _title = value;
                if (_titleObject != null)
                {
                    _titleObject.text = value;
                }
            }
        }

        public override string text
        {
            get { return title; }
            set { title = value; }
        }

        public override string icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                if (_iconObject != null)
                {
                    _iconObject.icon = value;
                }
            }
        }

        internal override void ConstructExtension()
        {
            _titleObject = GetChild("title");
            _iconObject = GetChild("icon");
            if (_titleObject != null)
            {
                _title = _titleObject.text;
            }
            if (_iconObject != null)
            {
                _icon = _iconObject.icon;
            }
        }
    }

    public class GComboBox : GComponent
    {
    }
}
