// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// MonoBehaviour, Transform) and the lifecycle messages the engine sends to scripts.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public int GetInstanceID() => throw new NotImplementedException();

        public static implicit operator bool(Object obj) => throw new NotImplementedException();
        public static bool operator ==(Object a, Object b) => throw new NotImplementedException();
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => throw new NotImplementedException();
        public static T Instantiate<T>(T original, Transform parent) where T : Object => throw new NotImplementedException();
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => throw new NotImplementedException();
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => throw new NotImplementedException();
        public static void Destroy(Object obj) => throw new NotImplementedException();
        public static void DontDestroyOnLoad(Object target) => throw new NotImplementedException();
        public static T FindObjectOfType<T>() where T : Object => throw new NotImplementedException();
        public static T[] FindObjectsOfType<T>() where T : Object => throw new NotImplementedException();
    }

    public sealed class GameObject : Object
    {
        public GameObject() : this("New Game Object") { }
        public GameObject(string name) => throw new NotImplementedException();

        public Transform transform => throw new NotImplementedException();
        public GameObject gameObject => this;
        public int layer { get; set; }
        public bool activeSelf => throw new NotImplementedException();
        public bool activeInHierarchy => throw new NotImplementedException();

        public void SetActive(bool value) => throw new NotImplementedException();
        public T AddComponent<T>() where T : Component => throw new NotImplementedException();
        public T GetComponent<T>() => throw new NotImplementedException();
        public T[] GetComponents<T>() => throw new NotImplementedException();
        public T GetComponentInChildren<T>() => throw new NotImplementedException();
        public T[] GetComponentsInChildren<T>() => throw new NotImplementedException();
        public T GetComponentInParent<T>() => throw new NotImplementedException();
        /// <summary>Calls the method of that name on every component of this object that has one.</summary>
        public void SendMessage(string methodName, object value) => throw new NotImplementedException();
        /// <summary>The active object of that name, or null.</summary>
        public static GameObject Find(string name) => throw new NotImplementedException();
    }

    public class Component : Object
    {
        public Transform transform => throw new NotImplementedException();
        public GameObject gameObject => throw new NotImplementedException();
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => throw new NotImplementedException();
        public void StopCoroutine(Coroutine routine) => throw new NotImplementedException();
        public void StopAllCoroutines() => throw new NotImplementedException();
    }

    /// <summary>2D transform: rotation is about z only.</summary>
    public class Transform : Component, IEnumerable
    {
        public Vector3 position { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public Vector3 localPosition { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public Quaternion rotation { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public Quaternion localRotation { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public Vector3 localScale { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public Vector3 lossyScale => throw new NotImplementedException();
        /// <summary>Setting it keeps the world position, rotation and scale, as Unity does.</summary>
        public Transform parent { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public Vector3 right => throw new NotImplementedException();
        public int childCount => throw new NotImplementedException();
        public Transform GetChild(int index) => throw new NotImplementedException();
        public void SetParent(Transform parent, bool worldPositionStays) => throw new NotImplementedException();
        public void Rotate(Vector3 eulers) => throw new NotImplementedException();
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public IEnumerator GetEnumerator() => throw new NotImplementedException();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    public class Coroutine { }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}
