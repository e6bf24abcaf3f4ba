// Stand-in for the Unity engine: no rendering; it runs the game's scripts as Unity would.
// Object, GameObject, Component, Behaviour, MonoBehaviour and the coroutine types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Creation, destruction, activation, messages and coroutines are handed to Host, and a
    /// destroyed object compares equal to null through == and bool, as in Unity.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        [NonSerialized] internal bool destroyed;
        public virtual string name { get; set; }
        internal virtual bool Alive => !destroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || !o.Alive;
        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        /// <summary>
        /// Compares references only, so a destroyed object does not Equals null here, unlike Unity,
        /// where Equals follows the same destroyed-is-null rule as ==.
        /// </summary>
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// Gives the bare name, where Unity's ToString adds the type in parentheses after it.
        /// </summary>
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => (T)Host.Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Host.Clone(original, position, rotation);
        /// <summary>Takes effect at the end of the frame, or after t seconds of scaled time.</summary>
        public static void Destroy(Object obj, float t = 0f) => Host.ScheduleDestroy(obj, t);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            // A child object marks its whole hierarchy through its root, where Unity accepts only
            // root objects and warns for a child without keeping it.
            if (g != null) g.Root.keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool active = true, prefabRoot, keepOnLoad;
        [NonSerialized] internal long stamp;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            Host.Register(this);
        }

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parentT == null || transform.parentT.go.activeInHierarchy);
        internal GameObject Root { get { var t = transform; while (t.parentT != null) t = t.parentT; return t.go; } }
        internal bool InScene => !Root.prefabRoot;
        /// <summary>A scene object that is active in the hierarchy and not destroyed: it gets callbacks.</summary>
        internal bool Live
        {
            get
            {
                if (destroyed) return false;
                var t = transform;
                for (; t.parentT != null; t = t.parentT) if (!t.go.active) return false;
                return t.go.active && !t.go.prefabRoot;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Host.Stamp(this);
            Host.Sync(this);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (!c.destroyed && c is T t) return t;
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour b) Host.Refresh(b);
            return c;
        }

        /// <summary>This object and its descendants, skipping inactive ones (Unity's default).</summary>
        public Component[] GetComponentsInChildren(Type type)
        {
            var list = new List<Component>();
            Collect(this, type, list);
            return list.ToArray();
        }
        static void Collect(GameObject g, Type type, List<Component> list)
        {
            if (!g.activeInHierarchy) return;
            foreach (var c in g.components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
            foreach (var ch in g.transform.children) Collect(ch.go, type, list);
        }

        public bool CompareTag(string tag) => this.tag == tag;
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
            => Host.Send(this, methodName, value, options);
        public void SendMessage(string methodName, SendMessageOptions options) => Host.Send(this, methodName, null, options);

        /// <summary>The most recently created or activated active scene object with the tag.</summary>
        public static GameObject FindWithTag(string tag)
        {
            GameObject best = null;
            // A tag that is not defined gives null here, and an empty array from
            // FindGameObjectsWithTag, unlike Unity, where both throw.
            foreach (var g in Host.all) if (g.tag == tag && g.Live && (best == null || g.stamp > best.stamp)) best = g;
            return best;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (var g in Host.all) if (g.tag == tag && g.Live) list.Add(g);
            return list.ToArray();
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        internal override bool Alive => !destroyed && go != null && !go.destroyed;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go?.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component[] GetComponentsInChildren(Type type) => go.GetComponentsInChildren(type);
        public bool CompareTag(string tag) => go.tag == tag;
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
            => Host.Send(go, methodName, value, options);
        public void SendMessage(string methodName, SendMessageOptions options) => Host.Send(go, methodName, null, options);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour b) Host.Refresh(b);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, onEnabled;
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCo(this, routine);
        public void StopAllCoroutines() => Host.StopCos(this);
        public void Invoke(string methodName, float time) => Host.AddInvoke(this, methodName, time);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal Coroutine waitFor;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
        internal int readyFrame;
        internal double resumeAt;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
