// Stand-in for the engine's object model (UnityEngine): objects, game objects, components and
// transforms, with only the members that src/ and the start program call. Not the engine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        internal virtual bool Alive => !destroyed;

        // A destroyed object compares equal to null, as the engine's objects do.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.Alive;
            bool bNull = b is null || !b.Alive;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive;

        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Clone(original, t => { t.position = position; t.rotation = rotation; });
        }

        public static void Destroy(Object obj) => Engine.Destroy(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.transform.root.gameObject.kept = true;
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Needs the new() constraint and just calls the constructor, unlike Unity, whose
        /// CreateInstance has no such constraint.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool was = activeInHierarchy;
            active = value;
            // Only an off-to-on change calls into Engine; switching off calls no OnDisable here,
            // unlike Unity.
            if (!was && activeInHierarchy)
                Engine.Activated(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c.Alive && c is T t)
                    return t;
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        /// <summary>
        /// Compares the whole name, so a path with slashes finds nothing here, unlike Unity, which
        /// can search by hierarchy path.
        /// </summary>
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal override bool Alive => !destroyed && !gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CloneFor(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            c.awoken = c.started = false;
            c.OnClone();
            return c;
        }

        internal virtual void OnClone() { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                bool was = isEnabled;
                isEnabled = value;
                if (!was && value && awoken && gameObject.activeInHierarchy)
                    Engine.Call(this, "OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));
    }

    public enum Space { World, Self }

    public class RectTransform : Transform { }

    public class Transform : Component, IEnumerable
    {
        Vector3 local;
        float angle;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Transform root => parent is null ? this : parent.root;

        // A child's position is its parent's position plus its own offset.
        public Vector3 position
        {
            // A parent's rotation does not turn the child's offset here, unlike Unity.
            get => parent is null ? local : parent.position + local;
            set => local = parent is null ? value : value - parent.position;
        }

        public Vector3 localPosition { get => local; set => local = value; }

        float worldAngle => parent is null ? angle : parent.worldAngle + angle;

        public Quaternion rotation
        {
            get => new Quaternion(worldAngle);
            set => angle = parent is null ? value.angle : value.angle - parent.worldAngle;
        }

        /// <summary>
        /// Always world z, whatever the rotation, unlike Unity, where forward follows the rotation.
        /// </summary>
        public Vector3 forward => Vector3.forward;

        public int childCount => Live().Count;

        public Transform GetChild(int index) => Live()[index];

        public IEnumerator GetEnumerator() => Live().GetEnumerator();

        List<Transform> Live() => children.Where(c => c.Alive).ToList();

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            float turn = worldAngle;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
            angle = parent is null ? turn : turn - parent.worldAngle;
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self)
                translation = Quaternion.Turn(translation, worldAngle);
            local += translation;
        }

        /// <summary>
        /// Only the z part of the turn is kept; x and y are dropped, unlike Unity.
        /// </summary>
        public void Rotate(Vector3 eulers) => angle += eulers.z;

        public void Rotate(float xAngle, float yAngle, float zAngle) => angle += zAngle;
    }
}
