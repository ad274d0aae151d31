// Stand-in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;

        public virtual string name { get => _name; set => _name = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        // A destroyed object counts as null, as in the engine.
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object b ? this == b : o == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// This gives only the name, where Unity appends the type in parentheses, as in "Cube
        /// (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name;

        // Takes effect at the end of the frame.
        public static void Destroy(Object o)
        {
            if (o) Engine.destroyQueue.Add(o);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject survives the cast, so a component passed here reaches
            // Engine.Instantiate as null. Unity instead clones the component's game object and
            // returns the copied component.
            return (T)(Object)Engine.Instantiate(original as GameObject);
        }

        public static void DontDestroyOnLoad(Object o)
        {
            // A component passed here throws on this cast, where Unity accepts components. The
            // loop then sets keep on the top object of the hierarchy rather than on the object
            // given.
            GameObject go = (GameObject)o;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            go.keep = true;
        }

        // Components of active objects only.
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live().SelectMany(g => g.components.OfType<T>()).ToArray();
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, keep;
        bool active = true;
        public string tag = "Untagged";
        public int layer;

        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        // A RectTransform among the types replaces the Transform, as for a UI object.
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            foreach (Type t in types.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                Attach((Component)Activator.CreateInstance(t));
            Engine.Register(this);
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Engine.Activated(this);
            if (was && !activeInHierarchy) Engine.Rewind(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = (T)Attach(new T());
            if (c is MonoBehaviour m && inScene && activeInHierarchy && !Engine.building) Engine.Awake(m);
            return c;
        }

        // Active objects of the scene only.
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
        public static GameObject FindWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component CloneFor(GameObject go)
        {
            Component c = (Component)MemberwiseClone();
            c.destroyed = false;
            return go.Attach(c);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // Calls the (private) method once the game time has passed, unless the object is destroyed.
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Pending(Time.time + time, this, methodName));

        internal override Component CloneFor(GameObject go)
        {
            MonoBehaviour m = (MonoBehaviour)base.CloneFor(go);
            m.awoken = m.started = false;
            return m;
        }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get => _parent; set => SetParent(value); }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            if (worldPositionStays) position = pos;
        }

        // Parents' positions added; their rotation and scale are not applied.
        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public Quaternion rotation => _parent == null ? localRotation : _parent.rotation * localRotation;
        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string n) => children.FirstOrDefault(c => c.name == n);

        internal override Component CloneFor(GameObject go)
        {
            Transform t = go.transform;
            t.localPosition = localPosition;
            t.localScale = localScale;
            t.localRotation = localRotation;
            return t;
        }
    }

    public class RectTransform : Transform
    {
    }
}
