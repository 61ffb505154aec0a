// Stand-in for the Unity engine's camera and the placeholders of rendering, particles, animation,
// audio and the device (they only hold state; nothing is drawn or heard).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first active camera.</summary>
        public static Camera main => Array.Find(FindObjectsOfType<Camera>(), c => c.enabled);
        public float orthographicSize { get; set; } = 5f;
        public float aspect => (float)Screen.width / Screen.height;
        public Color backgroundColor { get; set; }
        /// <summary>Orthographic: screen (0,0) is the bottom left of the view; z is kept.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float h = orthographicSize, w = h * aspect;
            return new Vector3((position.x - c.x + w) / (2 * w) * Screen.width, (position.y - c.y + h) / (2 * h) * Screen.height, position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float h = orthographicSize, w = h * aspect;
            return new Vector3(c.x - w + position.x / Screen.width * 2 * w, c.y - h + position.y / Screen.height * 2 * h, position.z);
        }
    }

    /// <summary>A blank placeholder sprite of a given size in world units.</summary>
    public class Sprite : Object
    {
        public Sprite(Vector2 size) { bounds = new Bounds(Vector3.zero, size); }
        public Bounds bounds { get; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public int sortingOrder { get; set; }
        /// <summary>The sprite's bounds placed and scaled by the transform.</summary>
        public Bounds bounds
        {
            get
            {
                var s = sprite is null ? Vector3.zero : Vector3.Scale(sprite.bounds.size, transform.lossyScale);
                return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }
    }

    public class ParticleSystem : Component
    {
        private Color _startColor = Color.white;

        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            private readonly ParticleSystem _system;
            internal MainModule(ParticleSystem system) { _system = system; }
            public Color startColor { get => _system._startColor; set => _system._startColor = value; }
        }
    }

    public class Animator : Behaviour
    {
        internal string _trigger;
        public void SetTrigger(string name) => _trigger = name;
        public void Rebind() => _trigger = null;
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        internal int _plays;
        public void Play() => _plays++;
    }

    public static class Handheld
    {
        internal static int _vibrations;
        public static void Vibrate() => _vibrations++;
    }

    public class Canvas : Behaviour { }
}
