// Stand-in for FairyGUI's event system (EventDispatcher, EventListener, EventContext,
// InputEvent): listeners per event type, called in the order they were added; bubbling runs up
// the GObject parent chain until a listener stops it.
using System.Collections.Generic;
using UnityEngine;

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
                listener = new EventListener(this, type);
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
        internal void DispatchEvent(string type, object data = null, InputEvent inputEvent = null)
        {
            EventListener listener;
            if (_listeners != null && _listeners.TryGetValue(type, out listener) && !listener.isEmpty)
            {
                listener.Invoke(new EventContext(this, data, inputEvent));
            }
        }

        // Calls the listeners of the type on this object, then on each parent up the tree, until
        // one calls StopPropagation.
        internal void BubbleEvent(string type, object data = null, InputEvent inputEvent = null)
        {
            var context = new EventContext(this, data, inputEvent);
            EventDispatcher current = this;
            while (current != null)
            {
                EventListener listener;
                if (current._listeners != null && current._listeners.TryGetValue(type, out listener) && !listener.isEmpty)
                {
                    context.sender = current;
                    listener.Invoke(context);
                    if (context.isPropagationStopped)
                    {
                        break;
                    }
                }
                current = current.BubbleParent;
            }
        }

        internal virtual EventDispatcher BubbleParent
        {
            get { return null; }
        }
    }

    public class EventListener
    {
        private readonly EventDispatcher _owner;
        private readonly string _type;
        // Each entry is an EventCallback0 or an EventCallback1.
        private readonly List<System.Delegate> _callbacks = new List<System.Delegate>();

        internal EventListener(EventDispatcher owner, string type)
        {
            _owner = owner;
            _type = type;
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

        public void Remove(EventCallback0 callback)
        {
            _callbacks.Remove(callback);
        }

        public void Remove(EventCallback1 callback)
        {
            _callbacks.Remove(callback);
        }

        public void Set(EventCallback0 callback)
        {
            Clear();
            AddDelegate(callback);
        }

        public void Set(EventCallback1 callback)
        {
            Clear();
            AddDelegate(callback);
        }

        public void Clear()
        {
            _callbacks.Clear();
        }

        public void Call()
        {
            Call(null);
        }

        // Calls the listeners of this object only (no bubbling) with the given data.
        public void Call(object data)
        {
            if (!isEmpty)
            {
                Invoke(new EventContext(_owner, data, null));
            }
        }

        private void AddDelegate(System.Delegate callback)
        {
            // Adding the same callback twice keeps one entry, as removing it once must remove it.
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
        internal bool isPropagationStopped;

        internal EventContext(EventDispatcher sender, object data, InputEvent inputEvent)
        {
            this.sender = sender;
            this.data = data;
            this.inputEvent = inputEvent;
        }

        // The object whose listener is called (while bubbling, the parent being passed).
        public EventDispatcher sender { get; internal set; }

        public InputEvent inputEvent { get; private set; }

        public object data;

        public void StopPropagation()
        {
            isPropagationStopped = true;
        }

        // Asks for the touch's later events (move, end) while the finger is down; a simulated tap
        // sends them to the tapped object anyway, so there is nothing to do.
        public void CaptureTouch()
        {
        }
    }

    public class InputEvent
    {
        public float x { get; internal set; }

        public float y { get; internal set; }

        public Vector2 position
        {
            get { return new Vector2(x, y); }
        }
    }
}
