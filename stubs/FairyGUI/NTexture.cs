// Stand-in for FairyGUI's NTexture and NAudioClip: wrappers of an engine texture or sound.
using UnityEngine;

namespace FairyGUI
{
    public class NTexture
    {
        // What Dispose does with the engine texture; Destroy (the default) destroys it.
        public DestroyMethod destroyMethod;

        private Texture _nativeTexture;

        public NTexture(Texture texture)
        {
            _nativeTexture = texture;
        }

        public NTexture(Sprite sprite)
        {
            _nativeTexture = sprite == null ? null : sprite.texture;
        }

        public Texture nativeTexture
        {
            get { return _nativeTexture; }
        }

        public void Dispose()
        {
            if (_nativeTexture != null && destroyMethod == DestroyMethod.Destroy)
            {
                Object.Destroy(_nativeTexture);
            }
            _nativeTexture = null;
        }
    }

    public class NAudioClip
    {
        public AudioClip nativeClip;

        public NAudioClip(AudioClip audioClip)
        {
            nativeClip = audioClip;
        }
    }
}
