// Stand-in for Unity's engine API (UnityEngine): Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour, ScriptableObject and the serialization attributes. The scene registry and the frame
// loop that drives them are in Scene.cs and Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Objects that imitate Unity's scene types, kept in a static scene registry. A GameObject
    /// attaches its Transform as its first component and registers itself with the scene when
    /// built. Components forward their name, tag and lookups to the owning GameObject, and a
    /// destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        private static int nextId;
        private int instanceId = ++nextId;
        private string objectName;
        internal bool destroyed;
        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => objectName ?? "";
        internal virtual void SetName(string value) { objectName = value; }
        public int GetInstanceID() => instanceId;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public override bool Equals(object o)
        {
            Object other = o as Object;
            if (o != null && (object)other == null)
            {
                return false;
            }
            return this == other;
        }

        public override int GetHashCode() => instanceId;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = ReferenceEquals(x, null), yNull = ReferenceEquals(y, null);
            if (xNull && yNull)
            {
                return true;
            }
            if (yNull)
            {
                return x.destroyed;
            }
            if (xNull)
            {
                return y.destroyed;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists) => !ReferenceEquals(exists, null) && !exists.destroyed;

        // A GameObject (or a component's GameObject) is copied with its children and components, and
        // references inside the copied tree point to the copies; any other object is copied memberwise.
        public static Object Instantiate(Object original)
        {
            if (original is GameObject)
            {
                return Cloner.CloneTree((GameObject)original, null);
            }
            if (original is Component)
            {
                Component c = (Component)original;
                Dictionary<Object, Object> map = new Dictionary<Object, Object>();
                Cloner.CloneTree(c.gameObject, map);
                return map[c];
            }
            Object copy = (Object)original.MemberwiseClone();
            copy.instanceId = ++nextId;
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (obj)
            {
                Scene.ScheduleDestroy(obj, Time.time + t);
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type) => Scene.FindObjectsOfType(type);
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        private bool active = true;
        private string objectTag = "Untagged";
        /// <summary>
        /// Any value is accepted here; Unity rejects a layer outside 0 to 31.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            Attach(new Transform());
            if (inScene)
            {
                Scene.Register(this);
            }
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted here; Unity throws when the tag is not defined in the tag
        /// manager.
        /// </summary>
        public string tag { get => objectTag; set => objectTag = value; }
        public bool activeSelf => active;

        public bool activeInHierarchy
        {
            get
            {
                Transform p = transform.parent;
                return active && (p == null || p.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// Deactivating only clears the flag in this stub; Unity also calls OnDisable on the
        /// object's enabled behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            if (value && inScene && activeInHierarchy)
            {
                Scene.AwakeTree(this);
            }
        }

        internal void SetActiveRaw(bool value) { active = value; }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (inScene && activeInHierarchy)
            {
                Scene.Awake(c);
            }
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T)
                {
                    list.Add((T)(object)c);
                }
            }
            return list.ToArray();
        }

        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy)
            {
                return null;
            }
            Component c = GetComponent(type);
            if (c != null)
            {
                return c;
            }
            foreach (Transform child in transform.children)
            {
                c = child.gameObject.GetComponentInChildren(type);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));

        // Calls the method of that name on every component of this object that has one, public or not.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (!c.destroyed && Scene.Invoke(c, methodName, value))
                {
                    received = true;
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        // By name, or by path "A/B" (leading "/" = from a root); only active objects, as in Unity.
        public static GameObject Find(string name) => Scene.Find(name);

        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Scene.objects)
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner == null ? null : owner.transform;
        internal override string GetName() => owner == null ? base.GetName() : owner.name;

        internal override void SetName(string value)
        {
            if (owner == null)
            {
                base.SetName(value);
            }
            else
            {
                owner.name = value;
            }
        }

        public string tag { get => owner.tag; set => owner.tag = value; }

        // Unity 4 shortcut properties.
        public Animation animation => GetComponent<Animation>();
        public Collider collider => GetComponent<Collider>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public T GetComponent<T>() => owner.GetComponent<T>();
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            owner.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        private bool m_Enabled = true;
        /// <summary>
        /// This stub only stores the flag; in Unity a change on an active object also calls
        /// OnEnable or OnDisable.
        /// </summary>
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            Scene.coroutines.Add(co);
            co.Run();
            return co;
        }

        // Unity stops by name only the coroutines started by name; none are here.
        public void StopCoroutine(string methodName)
        {
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Scene.coroutines)
            {
                if (co.owner == this)
                {
                    co.done = true;
                }
            }
        }
    }

    public class Transform : Component
    {
        [SerializeField]
        private Vector3 m_LocalPosition = Vector3.zero;
        [SerializeField]
        private Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField]
        private Vector3 m_LocalScale = Vector3.one;
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 lossyScale => parentTransform == null ? m_LocalScale : Vector3.Scale(parentTransform.lossyScale, m_LocalScale);

        // World position = parent position + parent scale * local position (rotation is only stored).
        public Vector3 position
        {
            get { return parentTransform == null ? m_LocalPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, m_LocalPosition); }
            set { m_LocalPosition = parentTransform == null ? value : Divide(value - parentTransform.position, parentTransform.lossyScale); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? m_LocalRotation : parentTransform.rotation * m_LocalRotation; }
            set { m_LocalRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        private static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        // As in Unity 4, setting the parent keeps the world position and scale.
        public Transform parent { get => parentTransform; set => SetParent(value, true); }
        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                m_LocalScale = p == null ? scale : Divide(scale, p.lossyScale);
            }
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public int GetChildCount() => children.Count;
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here; Unity throws
        /// its own exception for a child out of bounds.
        /// </summary>
        public Transform GetChild(int index) => children[index];

        // A child by name, or a relative path "A/B"; inactive children count.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                {
                    if (c.name == part)
                    {
                        next = c;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name) => Find(name);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }
}
