// Stand-in for Unity's UI package (UnityEngine.UI), its events and drag interfaces: widgets that
// hold their state, a button whose listeners run, a scroll rect whose velocity moves its content
// and decays, and a horizontal layout that places its children.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => _calls.Add(call);
        public void RemoveListener(UnityAction call) => _calls.Remove(call);

        public void Invoke()
        {
            foreach (var call in _calls.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }

    public class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Slider : MonoBehaviour
    {
        public float value { get; set; }
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        public bool interactable { get; set; } = true;
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    /// <summary>Moves its content by its velocity each frame; the velocity decays like Unity's inertia.</summary>
    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content { get; set; }
        public Vector2 velocity { get; set; }
        public float decelerationRate { get; set; } = 0.135f;

        /// <summary>
        /// Unlike Unity's ScrollRect, there is no drag tracking, content bounds, movement type or
        /// inertia switch here. Dragging never sets a velocity and the content is never clamped,
        /// though the decay and the stop below 1 follow Unity's.
        /// </summary>
        private void Update()
        {
            var dt = Time.unscaledDeltaTime;
            var p = content.localPosition;
            p.x += velocity.x * dt;
            p.y += velocity.y * dt;
            content.localPosition = p;
            var v = velocity * Mathf.Pow(decelerationRate, dt);
            velocity = new Vector2(Mathf.Abs(v.x) < 1 ? 0 : v.x, Mathf.Abs(v.y) < 1 ? 0 : v.y);
        }
    }

    /// <summary>Places its active children in a row centred on its own origin, as laid out each frame.</summary>
    public class HorizontalLayoutGroup : MonoBehaviour
    {
        public RectOffset padding { get; } = new RectOffset();
        public float spacing { get; set; }

        private void LateUpdate() => Layout();

        /// <summary>
        /// Unity's layout group starts from the padded edge chosen by childAlignment. This one
        /// ignores padding and alignment and centres the row on the origin.
        /// </summary>
        internal void Layout()
        {
            var children = new List<Transform>();
            foreach (Transform child in transform)
            {
                if (child && child.gameObject.activeSelf)
                {
                    children.Add(child);
                }
            }
            var x = 0f;
            foreach (var child in children)
            {
                x += Width(child) + spacing;
            }
            x = -(x - spacing) / 2;
            foreach (var child in children)
            {
                var p = child.localPosition;
                p.x = x + Width(child) / 2;
                child.localPosition = p;
                x += Width(child) + spacing;
            }
        }

        private static float Width(Transform t) => t is RectTransform r ? r.sizeDelta.x : 0;
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) =>
            layoutRoot.GetComponent<HorizontalLayoutGroup>()?.Layout();
    }
}
