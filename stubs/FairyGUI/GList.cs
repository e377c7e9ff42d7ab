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
        // The URL of the item that AddItemFromPool() and numItems create.
        public string defaultItem;

        public ListItemRenderer itemRenderer;

        private bool _virtual;
        private int _numItems;
        private int _firstInView;
        private readonly HashSet<GObject> _selection = new HashSet<GObject>();
        private readonly Dictionary<string, Queue<GObject>> _pool = new Dictionary<string, Queue<GObject>>();

        public GList()
        {
            _scrollPane = new ScrollPane(this);
        }

        public ListSelectionMode selectionMode { get; set; }

        // Fired when an item is clicked; the context's data is the item.
        public EventListener onClickItem
        {
            get { return GetEventListener("onClickItem"); }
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
                    RemoveChildrenToPool(value, cnt);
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

        public int selectedIndex
        {
            get
            {
                for (int i = 0; i < _children.Count; i++)
                {
                    if (_selection.Contains(_children[i]))
                    {
                        return i;
                    }
                }
                return -1;
            }
            set
            {
                ClearSelection();
                if (value >= 0 && value < _children.Count)
                {
                    Select(_children[value], true);
                }
            }
        }

        private void ClearSelection()
        {
            foreach (var item in new List<GObject>(_selection))
            {
                Select(item, false);
            }
        }

        private GObject GetFromPool(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                url = defaultItem;
            }
            if (string.IsNullOrEmpty(url))
            {
                Debug.LogError("FairyGUI: list '" + name + "' has no default item");
                return null;
            }
            Queue<GObject> queue;
            if (_pool.TryGetValue(url, out queue) && queue.Count > 0)
            {
                return queue.Dequeue();
            }
            GObject obj = UIPackage.CreateObjectFromURL(url);
            if (obj == null)
            {
                Debug.LogError("FairyGUI: list '" + name + "' item not found - " + url);
            }
            return obj;
        }

        public GObject AddItemFromPool()
        {
            return AddItemFromPool(null);
        }

        public GObject AddItemFromPool(string url)
        {
            GObject obj = GetFromPool(url);
            return obj == null ? null : AddChild(obj);
        }

        private void RemoveChildToPoolAt(int index)
        {
            ReturnToPool(RemoveChildAt(index));
        }

        public void RemoveChildrenToPool()
        {
            RemoveChildrenToPool(0, -1);
        }

        public void RemoveChildrenToPool(int beginIndex, int endIndex)
        {
            if (endIndex < 0 || endIndex >= _children.Count)
            {
                endIndex = _children.Count - 1;
            }
            for (int i = beginIndex; i <= endIndex; ++i)
            {
                RemoveChildToPoolAt(beginIndex);
            }
        }

        public override GObject RemoveChildAt(int index, bool dispose)
        {
            GObject child = base.RemoveChildAt(index, dispose);
            Select(child, false);
            return child;
        }

        public override void Dispose()
        {
            if (isDisposed)
            {
                return;
            }
            foreach (var queue in _pool.Values)
            {
                foreach (var obj in queue)
                {
                    obj.Dispose();
                }
            }
            _pool.Clear();
            base.Dispose();
        }

        // A click on an item: selection as the selection mode says, then onClickItem.
        internal void HandleItemClick(GObject item)
        {
            if (selectionMode == ListSelectionMode.Single)
            {
                ClearSelection();
                Select(item, true);
            }
            else if (selectionMode == ListSelectionMode.Multiple || selectionMode == ListSelectionMode.Multiple_SingleClick)
            {
                Select(item, !_selection.Contains(item));
            }
            DispatchEvent("onClickItem", item);
        }

        private void ReturnToPool(GObject obj)
        {
            string url = obj.resourceURL;
            if (url == null)
            {
                return;
            }
            Queue<GObject> queue;
            if (!_pool.TryGetValue(url, out queue))
            {
                queue = new Queue<GObject>();
                _pool[url] = queue;
            }
            queue.Enqueue(obj);
        }

        private void Select(GObject item, bool value)
        {
            if (value)
            {
                _selection.Add(item);
            }
            else
            {
                _selection.Remove(item);
            }
            var button = item as GButton;
            if (button != null)
            {
                button.selected = value;
            }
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
