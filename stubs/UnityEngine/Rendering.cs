// Stand-in for the Unity engine's camera and the placeholders of rendering, particles, animation,
// audio and the device (they only hold state; nothing is drawn or heard).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first active camera.</summary>
        public static Camera main => throw new NotImplementedException();
        public float orthographicSize { get; set; } = 5f;
        public float aspect => (float)Screen.width / Screen.height;
        public Color backgroundColor { get; set; }
        public Vector3 WorldToScreenPoint(Vector3 position) => throw new NotImplementedException();
        public Vector3 ScreenToWorldPoint(Vector3 position) => throw new NotImplementedException();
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
        public Bounds bounds => throw new NotImplementedException();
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
        public void SetTrigger(string name) => throw new NotImplementedException();
        public void Rebind() => throw new NotImplementedException();
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public void Play() => throw new NotImplementedException();
    }

    public static class Handheld
    {
        public static void Vibrate() => throw new NotImplementedException();
    }

    public class Canvas : Behaviour { }
}
