// Stand-in for FairyGUI's GComponent: a container of child objects in display-list order, with
// its controllers and transitions. UIPackage fills them from the package description and then
// calls ConstructFromXML(null), where the generated classes read them by index.
using System;
using System.Collections.Generic;
using FairyGUI.Utils;

namespace FairyGUI
{
    public class GComponent : GObject
    {
        internal readonly List<GObject> _children = new List<GObject>();
        internal readonly List<Controller> _controllers = new List<Controller>();
        internal readonly List<Transition> _transitions = new List<Transition>();
        internal ScrollPane _scrollPane;

        public int numChildren
        {
            get { return _children.Count; }
        }

        public ScrollPane scrollPane
        {
            get { return _scrollPane; }
        }

        // Batching is a drawing matter; the flag is only kept.
        public bool fairyBatching { get; set; }

        public float viewWidth
        {
            get { return width; }
        }

        public GObject AddChild(GObject child)
        {
            return AddChildAt(child, _children.Count);
        }

        public GObject AddChildAt(GObject child, int index)
        {
            if (child == null)
            {
                throw new ArgumentNullException(nameof(child));
            }
            if (index < 0 || index > _children.Count)
            {
                throw new Exception("Invalid child index: " + index + ">" + _children.Count);
            }
            if (child.parent == this)
            {
                SetChildIndex(child, index);
                return child;
            }
            child.RemoveFromParent();
            _children.Insert(InsertPosition(child, index), child);
            child.parent = this;
            return child;
        }

        public GObject RemoveChild(GObject child)
        {
            int index = _children.IndexOf(child);
            if (index != -1)
            {
                RemoveChildAt(index);
            }
            return child;
        }

        public GObject RemoveChildAt(int index)
        {
            if (index < 0 || index >= _children.Count)
            {
                throw new Exception("Invalid child index: " + index + ">" + _children.Count);
            }
            GObject child = _children[index];
            _children.RemoveAt(index);
            child.parent = null;
            return child;
        }

        public GObject GetChildAt(int index)
        {
            if (index < 0 || index >= _children.Count)
            {
                throw new Exception("Invalid child index: " + index + ">" + _children.Count + Describe());
            }
            return _children[index];
        }

        // The first child with the name, or null.
        public GObject GetChild(string name)
        {
            foreach (var child in _children)
            {
                if (child.name == name)
                {
                    return child;
                }
            }
            return null;
        }

        public GObject[] GetChildren()
        {
            return _children.ToArray();
        }

        public int GetChildIndex(GObject child)
        {
            return _children.IndexOf(child);
        }

        internal void SetChildIndex(GObject child, int index)
        {
            int oldIndex = _children.IndexOf(child);
            if (oldIndex == -1)
            {
                throw new ArgumentException("Not a child of this container");
            }
            if (child.sortingOrder != 0)
            {
                return;
            }
            _children.RemoveAt(oldIndex);
            _children.Insert(InsertPosition(child, index), child);
        }

        public List<Controller> Controllers
        {
            get { return _controllers; }
        }

        public Controller GetController(string name)
        {
            foreach (var c in _controllers)
            {
                if (c.name == name)
                {
                    return c;
                }
            }
            return null;
        }

        public Controller GetControllerAt(int index)
        {
            if (index < 0 || index >= _controllers.Count)
            {
                throw new Exception("Invalid controller index: " + index + ">" + _controllers.Count + Describe());
            }
            return _controllers[index];
        }

        public Transition GetTransitionAt(int index)
        {
            if (index < 0 || index >= _transitions.Count)
            {
                throw new Exception("Invalid transition index: " + index + ">" + _transitions.Count + Describe());
            }
            return _transitions[index];
        }

        internal void AddController(Controller controller)
        {
            controller.parent = this;
            _controllers.Add(controller);
        }

        internal void AddTransition(Transition transition)
        {
            _transitions.Add(transition);
        }

        // Called when the component has been built from its package description: children,
        // controllers and transitions are all in place. The argument is always null.
        public virtual void ConstructFromXML(XML xml)
        {
        }

        // Called by UIPackage after the children, controllers and transitions are added and before
        // ConstructFromXML: the extension classes (GButton, GProgressBar...) find their parts here.
        internal virtual void ConstructExtension()
        {
        }

        // Nothing is laid out, so bounds are always correct.
        public void EnsureBoundsCorrect()
        {
        }

        public override void Dispose()
        {
            if (isDisposed)
            {
                return;
            }
            foreach (var t in _transitions)
            {
                t.Stop(false);
            }
            var children = _children.ToArray();
            foreach (var child in children)
            {
                child.Dispose();
            }
            base.Dispose();
        }

        internal void ChildSortingOrderChanged(GObject child)
        {
            int oldIndex = _children.IndexOf(child);
            if (oldIndex == -1)
            {
                return;
            }
            _children.RemoveAt(oldIndex);
            _children.Insert(InsertPosition(child, _children.Count), child);
        }

        // Children with sorting order 0 keep the requested place among themselves; the others
        // follow them, ordered by sorting order (later additions after equal ones).
        private int InsertPosition(GObject child, int index)
        {
            int plain = 0;
            while (plain < _children.Count && _children[plain].sortingOrder == 0)
            {
                plain++;
            }
            if (child.sortingOrder == 0)
            {
                return Math.Max(0, Math.Min(index, plain));
            }
            int pos = plain;
            while (pos < _children.Count && _children[pos].sortingOrder <= child.sortingOrder)
            {
                pos++;
            }
            return pos;
        }

        private string Describe()
        {
            return packageItem == null ? string.Empty : " in " + packageItem.owner.name + "/" + packageItem.name + " (" + packageItem.url + ")";
        }
    }
}
