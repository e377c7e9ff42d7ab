// Stand-in for FairyGUI's GButton: a component with a title, shown by its "title" child.
namespace FairyGUI
{
    public class GButton : GComponent
    {
        private string _title;
        private GObject _titleObject;

        // Turns off the press animation of the button; nothing is drawn, so it is only kept.
        public bool isCloseClickAnim { get; set; }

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

        internal override void ConstructExtension()
        {
            _titleObject = GetChild("title");
            if (_titleObject != null)
            {
                _title = _titleObject.text;
            }
        }
    }
}
