// Stand-in for FairyGUI's GList and ScrollPane. Items come from the list's default item (a
// package URL) through a pool; setting numItems adds or removes items and calls itemRenderer for
// each. A virtual list renders every item (nothing is laid out, so all are "in view"); its scroll
// position is only the first item index in view, set by ScrollToView.
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public class GList : GComponent
    {
        // The URL of the item that numItems creates.
        public string defaultItem;

        public ListItemRenderer itemRenderer;

        private bool _virtual;
        private int _numItems;
        private int _firstInView;
        private readonly Queue<GObject> _pool = new Queue<GObject>();

        public GList()
        {
            _scrollPane = new ScrollPane(this);
        }

        public void SetVirtual()
        {
            _virtual = true;
        }

        public int numItems
        {
            get { return _virtual ? _numItems : numChildren; }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                _numItems = value;
                int cnt = numChildren;
                if (value > cnt)
                {
                    for (int i = cnt; i < value; i++)
                    {
                        AddItemFromPool();
                    }
                }
                else
                {
                    for (int i = value; i < cnt; i++)
                    {
                        _pool.Enqueue(RemoveChildAt(value));
                    }
                }
                if (_firstInView >= value)
                {
                    _firstInView = value > 0 ? value - 1 : 0;
                }
                RenderItems();
            }
        }

        // Renders every item again.
        public void RefreshVirtualList()
        {
            RenderItems();
        }

        public int GetFirstChildInView()
        {
            return numChildren == 0 ? -1 : _firstInView;
        }

        public void ScrollToView(int index)
        {
            int count = numItems;
            if (count == 0)
            {
                return;
            }
            _firstInView = Mathf.Clamp(index, 0, count - 1);
            _scrollPane.NotifyScrolled();
        }

        // An item from the pool, else a new one of the default item.
        private void AddItemFromPool()
        {
            if (_pool.Count > 0)
            {
                AddChild(_pool.Dequeue());
                return;
            }
            if (string.IsNullOrEmpty(defaultItem))
            {
                Debug.LogError("FairyGUI: list '" + name + "' has no default item");
                return;
            }
            GObject obj = UIPackage.CreateObjectFromURL(defaultItem);
            if (obj == null)
            {
                Debug.LogError("FairyGUI: list '" + name + "' item not found - " + defaultItem);
                return;
            }
            AddChild(obj);
        }

        public override void Dispose()
        {
            if (isDisposed)
            {
                return;
            }
            foreach (var obj in _pool)
            {
                obj.Dispose();
            }
            _pool.Clear();
            base.Dispose();
        }

        private void RenderItems()
        {
            if (itemRenderer == null)
            {
                return;
            }
            int count = numItems;
            for (int i = 0; i < count && i < _children.Count; i++)
            {
                itemRenderer(i, _children[i]);
            }
        }
    }

    public class ScrollPane : EventDispatcher
    {
        private readonly GComponent _owner;
        private float _posX;

        internal ScrollPane(GComponent owner)
        {
            _owner = owner;
        }

        // A move fires onScroll; an animated one also ends, so it fires onScrollEnd as well.
        public void SetPosX(float value, bool ani)
        {
            if (_posX == value)
            {
                return;
            }
            _posX = value;
            NotifyScrolled();
            if (ani)
            {
                DispatchEvent("onScrollEnd");
            }
        }

        // The page the scroll position is on, one page being the owner's width.
        public int currentPageX
        {
            get { return _owner.width > 0 ? Mathf.FloorToInt(_posX / _owner.width + 0.5f) : 0; }
        }

        public EventListener onScroll
        {
            get { return GetEventListener("onScroll"); }
        }

        public EventListener onScrollEnd
        {
            get { return GetEventListener("onScrollEnd"); }
        }

        internal void NotifyScrolled()
        {
            DispatchEvent("onScroll");
        }
    }
}
