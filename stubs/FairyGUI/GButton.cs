// Stand-in for FairyGUI's GButton: a component with a title (shown by its "title" child), an
// icon (its "icon" child) and, in Check or Radio mode, a selected state that a click changes.
namespace FairyGUI
{
    public class GButton : GComponent
    {
        private string _title;
        private string _icon;
        private bool _selected;
        private GObject _titleObject;
        private GObject _iconObject;
        private Controller _buttonController;

        public ButtonMode mode { get; set; }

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

        // Only Check and Radio buttons keep a selected state; the "button" controller, if the
        // button has one, shows it on its "down" and "up" pages.
        public bool selected
        {
            get { return _selected; }
            set
            {
                if (mode == ButtonMode.Common || _selected == value)
                {
                    return;
                }
                _selected = value;
                if (_buttonController != null)
                {
                    string page = value ? "down" : "up";
                    if (_buttonController.HasPage(page))
                    {
                        _buttonController.selectedPage = page;
                    }
                }
            }
        }

        // Fired when a click changes the selected state.
        public EventListener onChanged
        {
            get { return GetEventListener("onChanged"); }
        }

        internal override void ConstructExtension()
        {
            _titleObject = GetChild("title");
            _iconObject = GetChild("icon");
            _buttonController = GetController("button");
            if (_titleObject != null)
            {
                _title = _titleObject.text;
            }
            if (_iconObject != null)
            {
                _icon = _iconObject.icon;
            }
        }

        // What a click does to the button before the click listeners run.
        internal void HandleClick()
        {
            if (mode == ButtonMode.Check)
            {
                selected = !_selected;
                DispatchEvent("onChanged");
            }
            else if (mode == ButtonMode.Radio && !_selected)
            {
                selected = true;
                DispatchEvent("onChanged");
            }
        }
    }
}
