// Stand-in for FairyGUI's GObject: the base of every UI object. It keeps the object's state
// (position, size, scale, pivot, alpha, visibility, touchability, name, parent) and its event
// listeners; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public class GObject : EventDispatcher
    {
        // The name given in the package description; GComponent.GetChild looks objects up by it.
        public string name;

        private float _x;
        private float _y;
        private float _z;
        private float _width;
        private float _height;
        private float _scaleX = 1;
        private float _scaleY = 1;
        private float _pivotX;
        private float _pivotY;
        private float _rotation;
        private float _alpha = 1;
        private bool _visible = true;
        private bool _touchable = true;
        private bool _grayed;
        private int _sortingOrder;
        private DisplayObject _displayObject;
        private List<KeyValuePair<GObject, RelationType>> _relations;
        private Controller _gearController;
        private List<string> _gearPages;

        public GObject()
        {
            name = string.Empty;
        }

        // The package item this object was built from (null for objects made with new).
        internal PackageItem packageItem { get; set; }

        public GComponent parent { get; internal set; }

        public bool isDisposed { get; private set; }

        // Whether the object is in the tree under GRoot.inst.
        internal bool onStage
        {
            get
            {
                GObject p = this;
                while (p.parent != null)
                {
                    p = p.parent;
                }
                return p is GRoot;
            }
        }

        public DisplayObject displayObject
        {
            get
            {
                if (_displayObject == null)
                {
                    _displayObject = new DisplayObject(string.IsNullOrEmpty(name) ? GetType().Name : name);
                }
                return _displayObject;
            }
        }

        public float x
        {
            get { return _x; }
            set { _x = value; }
        }

        public float y
        {
            get { return _y; }
            set { _y = value; }
        }

        public Vector2 xy
        {
            get { return new Vector2(_x, _y); }
            set { SetXY(value.x, value.y); }
        }

        public Vector3 position
        {
            get { return new Vector3(_x, _y, _z); }
            set { SetPosition(value.x, value.y, value.z); }
        }

        public void SetXY(float xv, float yv)
        {
            _x = xv;
            _y = yv;
        }

        public void SetPosition(float xv, float yv, float zv)
        {
            _x = xv;
            _y = yv;
            _z = zv;
        }

        public float width
        {
            get { return _width; }
            set { SetSize(value, _height); }
        }

        public float height
        {
            get { return _height; }
            set { SetSize(_width, value); }
        }

        public Vector2 size
        {
            get { return new Vector2(_width, _height); }
            set { SetSize(value.x, value.y); }
        }

        public void SetSize(float wv, float hv)
        {
            _width = wv < 0 ? 0 : wv;
            _height = hv < 0 ? 0 : hv;
        }

        public float scaleX
        {
            get { return _scaleX; }
            set { _scaleX = value; }
        }

        public float scaleY
        {
            get { return _scaleY; }
            set { _scaleY = value; }
        }

        public Vector2 scale
        {
            get { return new Vector2(_scaleX, _scaleY); }
            set { SetScale(value.x, value.y); }
        }

        public void SetScale(float wv, float hv)
        {
            _scaleX = wv;
            _scaleY = hv;
        }

        // The pivot, as fractions of the size (0..1); scaling turns the object around it.
        public Vector2 pivot
        {
            get { return new Vector2(_pivotX, _pivotY); }
            set { SetPivot(value.x, value.y); }
        }

        public void SetPivot(float xv, float yv)
        {
            _pivotX = xv;
            _pivotY = yv;
        }

        public float rotation
        {
            get { return _rotation; }
            set { _rotation = value; }
        }

        public float alpha
        {
            get { return _alpha; }
            set { _alpha = value; }
        }

        public bool visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        // The display gear: while its parent's controller is on none of the pages, the object is
        // not displayed, whatever visible says (FairyGUI keeps the two apart likewise).
        internal void SetGearDisplay(Controller controller, List<string> pages)
        {
            _gearController = controller;
            _gearPages = pages;
        }

        // Whether the display gear lets the object show; it follows the controller's page.
        internal bool internalVisible
        {
            get { return _gearController == null || _gearPages.Contains(_gearController.selectedPage); }
        }

        public bool touchable
        {
            get { return _touchable; }
            set { _touchable = value; }
        }

        public bool grayed
        {
            get { return _grayed; }
            set { _grayed = value; }
        }

        // A disabled object is grayed and takes no touches.
        public bool enabled
        {
            get { return !_grayed && _touchable; }
            set
            {
                grayed = !value;
                touchable = value;
            }
        }

        // Children with a sorting order above 0 stay above the others in their parent, ordered by it.
        public int sortingOrder
        {
            get { return _sortingOrder; }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                if (_sortingOrder == value)
                {
                    return;
                }
                _sortingOrder = value;
                if (parent != null)
                {
                    parent.ChildSortingOrderChanged(this);
                }
            }
        }

        public virtual string text
        {
            get { return null; }
            set { }
        }

        public GComponent asCom
        {
            get { return this as GComponent; }
        }

        public GGraph asGraph
        {
            get { return this as GGraph; }
        }

        public GImage asImage
        {
            get { return this as GImage; }
        }

        public EventListener onClick
        {
            get { return GetEventListener("onClick"); }
        }

        // Fired with the link's id (a string) as data when a link in the text is clicked.
        public EventListener onClickLink
        {
            get { return GetEventListener("onClickLink"); }
        }

        // Relations are kept; objects are not laid out, so they move nothing.
        public void AddRelation(GObject target, RelationType relationType)
        {
            if (_relations == null)
            {
                _relations = new List<KeyValuePair<GObject, RelationType>>();
            }
            _relations.Add(new KeyValuePair<GObject, RelationType>(target, relationType));
        }

        // Maps a point in this object's coordinates to the parent's: the object sits at (x, y) and
        // is scaled around its pivot; rotation is not applied.
        internal Vector2 LocalToParent(Vector2 pt)
        {
            float px = _pivotX * _width;
            float py = _pivotY * _height;
            return new Vector2(_x + px + (pt.x - px) * _scaleX, _y + py + (pt.y - py) * _scaleY);
        }

        internal Vector2 ParentToLocal(Vector2 pt)
        {
            float px = _pivotX * _width;
            float py = _pivotY * _height;
            float sx = _scaleX == 0 ? 1 : _scaleX;
            float sy = _scaleY == 0 ? 1 : _scaleY;
            return new Vector2((pt.x - _x - px) / sx + px, (pt.y - _y - py) / sy + py);
        }

        // Stage coordinates, which are GRoot's.
        public Vector2 LocalToGlobal(Vector2 pt)
        {
            for (GObject p = this; p != null && !(p is GRoot); p = p.parent)
            {
                pt = p.LocalToParent(pt);
            }
            return pt;
        }

        public Vector2 GlobalToLocal(Vector2 pt)
        {
            var chain = new List<GObject>();
            for (GObject p = this; p != null && !(p is GRoot); p = p.parent)
            {
                chain.Add(p);
            }
            for (int i = chain.Count - 1; i >= 0; i--)
            {
                pt = chain[i].ParentToLocal(pt);
            }
            return pt;
        }

        public Vector2 LocalToRoot(Vector2 pt, GRoot r)
        {
            return (r ?? GRoot.inst).GlobalToLocal(LocalToGlobal(pt));
        }

        public GTweener TweenMove(Vector2 endValue, float duration)
        {
            return GTween.To(xy, endValue, duration).SetTarget(this, TweenPropType.XY);
        }

        public GTweener TweenScale(Vector2 endValue, float duration)
        {
            return GTween.To(scale, endValue, duration).SetTarget(this, TweenPropType.Scale);
        }

        public GTweener TweenFade(float endValue, float duration)
        {
            return GTween.To(_alpha, endValue, duration).SetTarget(this, TweenPropType.Alpha);
        }

        public void RemoveFromParent()
        {
            if (parent != null)
            {
                parent.RemoveChild(this);
            }
        }

        public virtual void Dispose()
        {
            if (isDisposed)
            {
                return;
            }
            RemoveFromParent();
            isDisposed = true;
            GTween.Kill(this);
            RemoveAllListeners();
            if (_displayObject != null)
            {
                _displayObject.Dispose();
            }
        }

        // Applies a tweened property (see GTweener.SetTarget).
        internal virtual void SetTweenProperty(TweenPropType propType, TweenValue value)
        {
            switch (propType)
            {
                case TweenPropType.XY:
                    SetXY(value.x, value.y);
                    break;
                case TweenPropType.Scale:
                    SetScale(value.x, value.y);
                    break;
                case TweenPropType.Alpha:
                    alpha = value.x;
                    break;
            }
        }
    }
}
