// Stand-in for Unity's scene components (Renderer, SpriteRenderer, Camera, BoxCollider2D,
// ParticleSystem) and LayerMask: components that keep their state; nothing is drawn or hit.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class Camera : Behaviour
    {
    }

    // No physics runs here, so no collider is ever hit.
    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public enum ParticleSystemScalingMode
    {
        Hierarchy = 0,
        Local = 1
    }

    public sealed class ParticleSystem : Component
    {
        private ParticleSystemScalingMode m_ScalingMode = ParticleSystemScalingMode.Local;

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        // No particle is drawn, so playing and simulating show nothing.
        public void Play()
        {
        }

        public void Simulate(float t, bool withChildren, bool restart)
        {
        }

        public struct MainModule
        {
            private readonly ParticleSystem m_Owner;

            internal MainModule(ParticleSystem owner)
            {
                m_Owner = owner;
            }

            public ParticleSystemScalingMode scalingMode
            {
                get { return m_Owner.m_ScalingMode; }
                set { m_Owner.m_ScalingMode = value; }
            }
        }
    }

    // Layer names as a Unity project defines them by default.
    public struct LayerMask
    {
        private static readonly List<string> s_Layers = new List<string>
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI"
        };

        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : s_Layers.IndexOf(layerName);
        }
    }
}
