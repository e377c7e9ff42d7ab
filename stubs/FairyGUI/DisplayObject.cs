// Stand-in for FairyGUI's display layer (DisplayObject, GoWrapper, and the UpdateContext and
// VertexBuffer types that the first commit's FairyGUI interfaces name): nothing is drawn; a display
// object only owns the engine GameObject that the game reaches through GObject.displayObject.
using UnityEngine;

namespace FairyGUI
{
    public class DisplayObject
    {
        private GameObject _gameObject;
        private readonly string _name;
        private bool _disposed;

        internal DisplayObject(string name)
        {
            _name = name;
        }

        public GameObject gameObject
        {
            get
            {
                if ((object)_gameObject == null)
                {
                    _gameObject = new GameObject(_name);
                }
                return _gameObject;
            }
        }

        public Transform cachedTransform
        {
            get { return gameObject.transform; }
        }

        internal void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            if ((object)_gameObject != null && _gameObject != null)
            {
                Object.Destroy(_gameObject);
            }
        }
    }

    // Holds an engine GameObject (an effect, a skeleton) inside a GGraph; it is kept, not drawn.
    public class GoWrapper : DisplayObject
    {
        public GoWrapper(GameObject go)
            : base("GoWrapper")
        {
            wrapTarget = go;
        }

        public GameObject wrapTarget { get; set; }
    }

    public class UpdateContext
    {
    }

    public class VertexBuffer
    {
    }
}
