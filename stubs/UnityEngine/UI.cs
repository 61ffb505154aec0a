// Stand-in for Unity's UI package (UnityEngine.UI), its events and drag interfaces: widgets that
// hold their state, a button whose listeners run, a scroll rect whose velocity moves its content
// and decays, and a horizontal layout that places its children.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        public void AddListener(UnityAction call) => throw new NotImplementedException();
        public void RemoveListener(UnityAction call) => throw new NotImplementedException();
        public void Invoke() => throw new NotImplementedException();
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
    }

    /// <summary>Places its active children in a row centred on its own origin, as laid out each frame.</summary>
    public class HorizontalLayoutGroup : MonoBehaviour
    {
        public RectOffset padding { get; } = new RectOffset();
        public float spacing { get; set; }
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) => throw new NotImplementedException();
    }
}
