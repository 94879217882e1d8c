// Stand-in for the Unity engine: objects, components, the scene and the object lifecycle.
// Only what the game's scripts call; it runs their code as Unity would, without rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return this == other as Object; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.CopyTree(map);
            copy.name = source.name + "(Clone)";
            copy.transform.parent = parent;
            foreach (var pair in map)
            {
                if (pair.Value is Component c && !(c is Transform)) c.CopyFieldsFrom((Component)pair.Key, map);
            }
            copy.AwakeTree();
            return (T)map[original];
        }

        public static GameObject Instantiate(GameObject original, Transform parent) { return Instantiate<GameObject>(original, parent); }

        public static void Destroy(Object obj)
        {
            if (obj != null) PlayerLoop.destroyQueue.Add(obj);
        }

        /// <summary>
        /// Does nothing in this stub; Unity keeps the object alive through scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isTemplate;
        private bool active = true;
        public string tag;
        public Transform transform { get; private set; }

        public GameObject(string name = "New Game Object") : this(name, false) { }

        internal GameObject(string name, bool template)
        {
            this.name = name;
            isTemplate = template;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            if (!template) PlayerLoop.roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            active = value;
            if (activeInHierarchy) AwakeTree();
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject root in PlayerLoop.roots.ToArray())
            {
                foreach (Transform t in root.transform.Descendants(false))
                {
                    if (t.name == name) return t.gameObject;
                }
            }
            return null;
        }

        public T GetComponent<T>() { return GetComponents<T>().Find(c => true); }

        public List<T> GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components) if (c is T t && !c.destroyed) found.Add(t);
            return found;
        }

        public List<T> GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            foreach (Transform t in transform.Descendants(false)) found.AddRange(t.gameObject.GetComponents<T>());
            return found;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            if (activeInHierarchy) c.CallAwake();
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (!isTemplate && c is MonoBehaviour mb) PlayerLoop.behaviours.Add(mb);
        }

        internal void AwakeTree()
        {
            foreach (Transform t in transform.Descendants(false))
            {
                foreach (Component c in t.gameObject.components.ToArray()) c.CallAwake();
            }
        }

        internal GameObject CopyTree(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name, false);
            copy.active = active;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            copy.tag = tag;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                var clone = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.CopyTree(map).transform.parent = copy.transform;
            }
            return copy;
        }

        internal void MarkDestroyed()
        {
            foreach (Transform child in transform.children.ToArray()) child.gameObject.MarkDestroyed();
            foreach (Component c in components)
            {
                if (c is MonoBehaviour mb && mb.awoken) mb.Call("OnDestroy");
                c.destroyed = true;
                if (c is MonoBehaviour b) PlayerLoop.behaviours.Remove(b);
            }
            destroyed = true;
            PlayerLoop.roots.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public List<T> GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        internal virtual void CallAwake() { }

        /// <summary>
        /// Copies what Unity would serialize: public fields, and every field of the engine's own
        /// components. References into the copied tree are pointed at their copies.
        /// </summary>
        internal void CopyFieldsFrom(Component source, Dictionary<Object, Object> map)
        {
            for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engineField = type.Assembly == typeof(Component).Assembly;
                    bool engineClass = f.FieldType.Assembly == typeof(Component).Assembly && f.FieldType.IsClass && !f.FieldType.IsSubclassOf(typeof(Object));
                    if (!(f.IsPublic || engineField) || engineClass || f.FieldType.IsSubclassOf(typeof(Delegate))) continue;
                    f.SetValue(this, CopyValue(f.GetValue(source), map));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return o != null && map.TryGetValue(o, out Object mapped) ? mapped : value;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            return value;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        internal override void CallAwake()
        {
            if (awoken || destroyed || gameObject.isTemplate) return;
            awoken = true;
            Call("Awake");
        }

        internal void Call(string method, params object[] args)
        {
            for (Type type = GetType(); type != null; type = type.BaseType)
            {
                MethodInfo m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    m.Invoke(this, args);
                    return;
                }
            }
        }

        public void Invoke(string methodName, float time)
        {
            // When no parameterless method of that name exists, Call silently does nothing in this
            // stub, whereas Unity logs an error for an Invoke it cannot make.
            PlayerLoop.timers.Add(new KeyValuePair<float, Action>(PlayerLoop.time + time, () => { if (this != null) Call(methodName); }));
        }
    }
}
