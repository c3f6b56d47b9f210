// Stand-in for Unity's engine API (UnityEngine): the engine side of the object model — the loaded
// objects, the Unity messages (Awake, Start, Update, ...) called by reflection, end-of-frame Destroy,
// Instantiate's deep copy, and coroutines (Coroutine, YieldInstruction, WaitForSeconds).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static void Clear()
        {
            foreach (GameObject go in objects.ToArray())
            {
                MarkDestroyed(go);
            }
            objects.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
        }

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
        }

        internal static void RegisterTree(GameObject go)
        {
            Register(go);
            foreach (Transform c in go.transform.children)
            {
                RegisterTree(c.gameObject);
            }
        }

        // Awake on each behaviour of an active tree that has not had it, in tree order.
        internal static void AwakeTree(GameObject go)
        {
            // Only Awake runs here; no OnEnable follows, whereas Unity calls OnEnable right after
            // Awake for each enabled behaviour, including those of an Instantiate copy.
            if (go.destroyed || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                Awake(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                AwakeTree(child.gameObject);
            }
        }

        internal static void Awake(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !mb.awoken && !mb.destroyed)
            {
                mb.awoken = true;
                Invoke(mb, "Awake", null);
            }
        }

        internal static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour && !c.destroyed)
                    {
                        list.Add((MonoBehaviour)c);
                    }
                }
            }
            return list;
        }

        // One frame of the behaviours: Start before the first Update, Update while active and enabled,
        // then the coroutines, then the due Destroys.
        internal static void Frame()
        {
            // Frame sends no FixedUpdate or LateUpdate, whereas Unity calls both on each active,
            // enabled behaviour every frame.
            List<MonoBehaviour> list = Behaviours();
            foreach (MonoBehaviour mb in list)
            {
                if (!mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    Awake(mb);
                    if (mb.enabled && !mb.started)
                    {
                        mb.started = true;
                        Invoke(mb, "Start", null);
                    }
                }
            }
            foreach (MonoBehaviour mb in list)
            {
                if (!mb.destroyed && mb.started && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    Invoke(mb, "Update", null);
                }
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                }
                co.Run();
            }
            coroutines.RemoveAll(co => co.done);
            foreach (KeyValuePair<Object, float> p in pendingDestroy.ToArray())
            {
                if (p.Value <= Time.time)
                {
                    pendingDestroy.Remove(p);
                    DestroyNow(p.Key);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float time)
        {
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, time));
        }

        /// <summary>
        /// Neither path sends OnDisable or OnDestroy, whereas Unity calls OnDestroy on each
        /// behaviour of a destroyed object that had been active. Clear and MarkDestroyed likewise
        /// only set flags and unlink objects.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            // Destroying a Transform here takes its whole GameObject with it, whereas Unity
            // refuses to destroy a Transform and logs an error instead.
            if (c is Transform)
            {
                go = c.gameObject;
            }
            if (go != null)
            {
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                MarkDestroyed(go);
            }
            else if (c != null)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        internal static Object[] FindObjectsOfType(Type type)
        {
            List<Object> list = new List<Object>();
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    list.Add(go);
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c) && !c.destroyed)
                    {
                        list.Add(c);
                    }
                }
            }
            return list.ToArray();
        }

        internal static GameObject Find(string path)
        {
            bool rooted = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1])
                {
                    continue;
                }
                Transform t = go.transform;
                int i = parts.Length - 2;
                for (; i >= 0 && t.parent != null && t.parent.name == parts[i]; i--)
                {
                    t = t.parent;
                }
                if (i < 0 && (!rooted || t.parent == null))
                {
                    return go;
                }
            }
            return null;
        }

        // Calls a method by name on the target, public or not, declared on its class or a base class;
        // with one parameter when it takes one. Exceptions are logged, as Unity does.
        internal static bool Invoke(object target, string methodName, object arg)
        {
            Type type = target.GetType();
            string key = type.FullName + ":" + methodName;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (mi.Name == methodName && mi.GetParameters().Length <= 1 && !mi.ContainsGenericParameters)
                        {
                            m = mi;
                            break;
                        }
                    }
                }
                methods[key] = m;
            }
            if (m == null)
            {
                return false;
            }
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { arg });
                if (result is IEnumerator && target is MonoBehaviour)
                {
                    ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
                }
            }
            catch (Exception e)
            {
                Debug.LogError((e.InnerException ?? e).ToString());
            }
            return true;
        }
    }

    // Instantiate: copies a GameObject tree, its components and their serialized fields; references to
    // objects inside the copied tree are remapped to the copies.
    internal static class Cloner
    {
        internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            if (map == null)
            {
                map = new Dictionary<Object, Object>();
            }
            GameObject copy = CopyObjects(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> p in new List<KeyValuePair<Object, Object>>(map))
            {
                if (p.Key is Component)
                {
                    foreach (FieldInfo f in Serialization.Fields(p.Key.GetType()))
                    {
                        f.SetValue(p.Value, CopyValue(f.GetValue(p.Key), map));
                    }
                }
            }
            Scene.RegisterTree(copy);
            Scene.AwakeTree(copy);
            return copy;
        }

        private static GameObject CopyObjects(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActiveRaw(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.Attach(cc);
                    map[c] = cc;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CopyObjects(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        private static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType)
            {
                return v;
            }
            if (v is Object)
            {
                Object mapped;
                return map.TryGetValue((Object)v, out mapped) ? mapped : v;
            }
            if (v is Array)
            {
                Array a = (Array)((Array)v).Clone();
                for (int i = 0; i < a.Length; i++)
                {
                    a.SetValue(CopyValue(a.GetValue(i), map), i);
                }
                return a;
            }
            if (v is IList)
            {
                IList list = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in (IList)v)
                {
                    list.Add(CopyValue(item, map));
                }
                return list;
            }
            object copy = Activator.CreateInstance(v.GetType(), true);
            foreach (FieldInfo f in Serialization.Fields(v.GetType()))
            {
                f.SetValue(copy, CopyValue(f.GetValue(v), map));
            }
            return copy;
        }
    }

    // Unity's serialization rule, shared by Instantiate and the resource loader.
    internal static class Serialization
    {
        private static readonly Dictionary<Type, List<FieldInfo>> cache = new Dictionary<Type, List<FieldInfo>>();

        internal static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> list;
            if (!cache.TryGetValue(type, out list))
            {
                list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && CanSerialize(f.FieldType))
                        {
                            list.Add(f);
                        }
                    }
                }
                cache[type] = list;
            }
            return list;
        }

        internal static bool CanSerialize(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && CanSerialize(t.GetElementType());
            }
            if (t.IsGenericType)
            {
                return t.GetGenericTypeDefinition() == typeof(List<>) && CanSerialize(t.GetGenericArguments()[0]);
            }
            if (t.IsValueType && t.Namespace == "UnityEngine")
            {
                return true;
            }
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && t.Namespace != "System" && !typeof(Delegate).IsAssignableFrom(t);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // A running coroutine: a stack of IEnumerators (nested ones are pushed) and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitFor;
        private int resumeFrame;
        private float resumeTime;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        private bool Ready()
        {
            if (Time.frameCount < resumeFrame)
            {
                return false;
            }
            if (waitFor is WaitForSeconds)
            {
                return Time.time >= resumeTime;
            }
            if (waitFor is AsyncOperation)
            {
                return ((AsyncOperation)waitFor).isDone;
            }
            if (waitFor is WWW)
            {
                return ((WWW)waitFor).isDone;
            }
            if (waitFor is Coroutine)
            {
                return ((Coroutine)waitFor).done;
            }
            return true;
        }

        // Runs until the next yield that has to wait, or the end.
        internal void Run()
        {
            if (done || !Ready())
            {
                return;
            }
            while (true)
            {
                IEnumerator e = stack.Peek();
                bool more;
                try
                {
                    more = e.MoveNext();
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex.ToString());
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        done = true;
                        return;
                    }
                    continue;
                }
                if (e.Current is IEnumerator)
                {
                    stack.Push((IEnumerator)e.Current);
                    continue;
                }
                waitFor = e.Current;
                resumeFrame = Time.frameCount + 1;
                if (waitFor is WaitForSeconds)
                {
                    resumeTime = Time.time + ((WaitForSeconds)waitFor).seconds;
                }
                return;
            }
        }
    }
}
