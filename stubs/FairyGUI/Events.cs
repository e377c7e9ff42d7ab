// Stand-in for FairyGUI's event system (EventDispatcher, EventListener, EventContext): listeners
// per event type, called in the order they were added.
using System.Collections.Generic;

namespace FairyGUI
{
    public class EventDispatcher
    {
        private Dictionary<string, EventListener> _listeners;

        internal EventListener GetEventListener(string type)
        {
            if (_listeners == null)
            {
                _listeners = new Dictionary<string, EventListener>();
            }
            EventListener listener;
            if (!_listeners.TryGetValue(type, out listener))
            {
                listener = new EventListener();
                _listeners[type] = listener;
            }
            return listener;
        }

        internal bool HasListeners(string type)
        {
            EventListener listener;
            return _listeners != null && _listeners.TryGetValue(type, out listener) && !listener.isEmpty;
        }

        internal void RemoveAllListeners()
        {
            if (_listeners != null)
            {
                foreach (var listener in _listeners.Values)
                {
                    listener.Clear();
                }
            }
        }

        // Calls this object's listeners of the type.
        internal void DispatchEvent(string type, object data = null)
        {
            EventListener listener;
            if (_listeners != null && _listeners.TryGetValue(type, out listener) && !listener.isEmpty)
            {
                listener.Invoke(new EventContext(data));
            }
        }
    }

    public class EventListener
    {
        // Each entry is an EventCallback0 or an EventCallback1.
        private readonly List<System.Delegate> _callbacks = new List<System.Delegate>();

        internal EventListener()
        {
        }

        internal bool isEmpty
        {
            get { return _callbacks.Count == 0; }
        }

        public void Add(EventCallback0 callback)
        {
            AddDelegate(callback);
        }

        public void Add(EventCallback1 callback)
        {
            AddDelegate(callback);
        }

        public void Set(EventCallback0 callback)
        {
            Clear();
            AddDelegate(callback);
        }

        public void Clear()
        {
            _callbacks.Clear();
        }

        private void AddDelegate(System.Delegate callback)
        {
            // Adding the same callback twice keeps one entry.
            if (callback != null && !_callbacks.Contains(callback))
            {
                _callbacks.Add(callback);
            }
        }

        internal void Invoke(EventContext context)
        {
            // A copy: listeners added by a callback are called from the next event on; removed ones
            // are not called any more.
            var callbacks = _callbacks.ToArray();
            foreach (var callback in callbacks)
            {
                if (!_callbacks.Contains(callback))
                {
                    continue;
                }
                var c1 = callback as EventCallback1;
                if (c1 != null)
                {
                    c1(context);
                }
                else
                {
                    ((EventCallback0)callback)();
                }
            }
        }
    }

    public class EventContext
    {
        internal EventContext(object data)
        {
            this.data = data;
        }

        public object data;
    }
}
