// Stand-in for the Unity engine: the objects, components and messages that the scripts use,
// run by a console host through Engine instead of the Unity player.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }
        /// <summary>
        /// Copies the object with its children and components; references into the copied
        /// hierarchy point at the copies, others stay.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = Copy(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component component)
                {
                    CopyFields(component, pair.Value, map);
                }
            }
            copy.transform.SetParent(parent);
            copy.SetActive(source.activeSelf);
            return (T)map[original];
        }
        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { self = false };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var component in source.components.Skip(1))
            {
                var added = copy.Attach(component.GetType());
                if (component is Behaviour behaviour)
                {
                    ((Behaviour)added).on = behaviour.on;
                }
                map[component] = added;
            }
            foreach (var child in source.transform.children)
            {
                var childCopy = Copy(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform);
                childCopy.self = child.gameObject.self;
            }
            return copy;
        }
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var field in Serialized(from.GetType()))
            {
                field.SetValue(to, Remap(field.GetValue(from), map));
            }
        }
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object reference)
                return map.TryGetValue(reference, out var mapped) ? mapped : reference;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value == null || !IsSerializableClass(value.GetType()))
                return value;
            var instance = Activator.CreateInstance(value.GetType());
            CopyFields(value, instance, map);
            return instance;
        }
        internal static IEnumerable<FieldInfo> Serialized(Type type)
        {
            // Only public instance fields count here, readonly ones included; Unity's serializer
            // also takes private fields marked SerializeField and skips readonly ones.
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public)
                .Where(f => !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType));
        }
        internal static bool IsSerializableClass(Type type)
        {
            return type.IsDefined(typeof(SerializableAttribute), false) && !type.IsValueType && type != typeof(string) && !typeof(Delegate).IsAssignableFrom(type);
        }
        public static void Destroy(Object obj)
        {
            // Destruction happens at once here, while Unity waits until the end of the current
            // frame. A component passed in fails the cast, where Unity would remove just that
            // component.
            var go = (GameObject)obj;
            Engine.Kill(go);
            go.transform.SetParent(null);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? (target as Component).gameObject).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true;
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            Attach(typeof(Transform));
            Engine.objects.Add(this);
        }
        public Transform transform
        {
            get { return (Transform)components[0]; }
        }
        public bool activeSelf
        {
            get { return self; }
        }
        public bool activeInHierarchy
        {
            get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool value)
        {
            self = value;
            Sync();
        }
        /// <summary>
        /// Adds a component as Unity's serializer would load it: null serializable class fields and
        /// arrays are created, and no message is sent yet.
        /// </summary>
        internal Component Attach(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.go = this;
            foreach (var field in Serialized(type).Where(f => f.GetValue(component) == null))
            {
                if (field.FieldType.IsArray)
                    field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                else if (!typeof(Object).IsAssignableFrom(field.FieldType) && IsSerializableClass(field.FieldType))
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
            }
            components.Add(component);
            if (component is Behaviour behaviour)
                Engine.behaviours.Add(behaviour);
            return component;
        }
        public T AddComponent<T>() where T : Component
        {
            var component = (T)Attach(typeof(T));
            Sync();
            return component;
        }
        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return default(T);
            var found = GetComponent<T>();
            foreach (var child in transform.children)
            {
                if (found != null)
                    break;
                found = child.gameObject.GetComponentInChildren<T>(includeInactive);
            }
            return found;
        }
        /// <summary>
        /// Sends Awake and OnEnable, or OnDisable, where this object's activity has changed.
        /// </summary>
        internal void Sync()
        {
            foreach (var behaviour in components.OfType<Behaviour>().ToArray())
                behaviour.Sync();
            foreach (var child in transform.children.ToArray())
                child.gameObject.Sync();
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }
        public Transform transform
        {
            get { return go.transform; }
        }
        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return go.GetComponentInChildren<T>(includeInactive);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
        }
        public int childCount
        {
            get { return children.Count; }
        }
        public Transform GetChild(int index)
        {
            return children[index];
        }
        /// <summary>
        /// Local position, rotation and scale stay as they were, unlike Unity's SetParent, which by
        /// default changes them to keep the world placement.
        /// </summary>
        public void SetParent(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            go.Sync();
        }
    }

    public class Behaviour : Component
    {
        internal bool on = true;
        internal bool awoken, live, started, destroyed;

        public bool enabled
        {
            get { return on; }
            set
            {
                on = value;
                Sync();
            }
        }
        internal void Sync()
        {
            if (destroyed || !gameObject.activeInHierarchy)
            {
                SetLive(false);
                return;
            }
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            SetLive(on);
        }
        void SetLive(bool value)
        {
            if (live == value || !awoken)
                return;
            live = value;
            Send(value ? "OnEnable" : "OnDisable");
        }
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Calls the message by name, private ones too, as Unity does.
        /// </summary>
        internal void Send(string message)
        {
            var key = (GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var type = GetType(); method == null && type != typeof(Behaviour); type = type.BaseType)
                {
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[key] = method;
            }
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// Stand-in only: the host's side of the player loop and of scene loading.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();

        /// <summary>
        /// Builds a level when SceneManager.LoadScene asks for it.
        /// </summary>
        public static Action<int> buildLevel = level => { };

        public static IEnumerable<GameObject> Objects
        {
            get { return objects; }
        }

        /// <summary>
        /// Runs one frame: Start where due, then one FixedUpdate step and Update.
        /// </summary>
        public static void Frame()
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                var behaviour = behaviours[i];
                if (behaviour.live && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            // Exactly one FixedUpdate runs per frame, where Unity runs as many fixed steps as the
            // elapsed time needs, possibly none. LateUpdate is never sent.
            Send("FixedUpdate");
            Send("Update");
            behaviours.RemoveAll(b => b.destroyed);
        }
        static void Send(string message)
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                if (behaviours[i].live && behaviours[i].started)
                    behaviours[i].Send(message);
            }
        }
        /// <summary>
        /// Destroys every root object, those kept across loads too when all is set.
        /// </summary>
        public static void Clear(bool all)
        {
            foreach (var root in objects.Where(o => o.transform.parent == null && (all || !o.kept)).ToArray())
                Kill(root);
        }
        internal static void Kill(GameObject go)
        {
            foreach (var child in go.transform.children.ToArray())
                Kill(child.gameObject);
            foreach (var behaviour in go.components.OfType<Behaviour>())
            {
                behaviour.destroyed = true;
                behaviour.Sync();
                if (behaviour.awoken)
                    behaviour.Send("OnDestroy");
            }
            objects.Remove(go);
        }
    }
}
