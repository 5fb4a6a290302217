// Stand-in for the game engine's object model (UnityEngine): objects that read as null once
// destroyed, game objects with their components, behaviours and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string ownName;
        public virtual string name { get => ownName; set => ownName = value; }

        /// <summary>Done at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj) Host.doomed.Add(obj);
        }

        /// <summary>
        /// Only a GameObject can be copied: a component passed as original fails the cast, unlike
        /// Unity, which copies its object and returns the copied component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Host.Copy((GameObject)(Object)original);

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool prefab;
        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene => !destroyed && !Root.prefab;
        GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;

        /// <summary>
        /// Activation only wakes; OnEnable and OnDisable are never sent, here or on enabling a
        /// behaviour, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Host.Wake(this);
        }

        public T AddComponent<T>() where T : Component
        {
            if (typeof(T) == typeof(RectTransform)) return (T)(Component)ToRect();
            var c = (T)Activator.CreateInstance(typeof(T));
            c.gameObject = this;
            components.Add(c);
            Host.Wake(this);
            return c;
        }

        internal RectTransform ToRect()
        {
            var old = transform;
            var r = new RectTransform { gameObject = this, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
            components[components.IndexOf(old)] = r;
            transform = r;
            foreach (var child in old.children.ToArray()) child.Attach(r);
            r.Attach(old.parent);
            old.Attach(null);
            return r;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Host.Live().FirstOrDefault(g => g.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Live().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        public void StopCoroutine(IEnumerator routine) => Host.routines.RemoveAll(r => r.enumerator == routine);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
