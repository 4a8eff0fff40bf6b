// Stand-in for UnityEngine.GameObject (Unity 4 API): components, activity, tags, Find, and the blank placeholder
// that stands for missing art. A placeholder (what Resources.Load gives for a prefab that isn't on disk) answers
// the lookups the code makes on a real prefab: Transform.Find of a path or GetChild makes blank children, and
// GetComponent of a concrete engine or NGUI component type adds a blank one (of a game script: none, as the engine).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_isPlaceholder;
        internal bool m_isAsset;
        private bool m_activeSelf = true;
        private Transform m_transform;

        public string tag = "Untagged";
        public int layer;

        public GameObject()
            : this("New Game Object")
        {
        }

        public GameObject(string name)
            : this(name, false, null, true)
        {
        }

        internal GameObject(string name, bool placeholder, Transform parent, bool active)
        {
            this.name = name;
            m_isPlaceholder = placeholder;
            m_activeSelf = active;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (parent != null)
            {
                m_isAsset = parent.gameObject.m_isAsset;
                m_transform.SetParentRaw(parent);
            }
            if (!m_isAsset)
                Engine.s_objects.Add(this);
        }

        // A blank prefab asset: not in the scene, no Awake until it is instantiated.
        internal static GameObject CreatePlaceholderAsset(string name)
        {
            GameObject go = new GameObject(name, true, null, true);
            Engine.s_objects.Remove(go);
            go.m_isAsset = true;
            return go;
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_activeSelf || m_destroyed || m_isAsset)
                    return false;
                Transform parent = m_transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
                return;
            List<GameObject> before = new List<GameObject>();
            CollectActive(this, before);
            m_activeSelf = value;
            if (value)
            {
                Activate(this);
            }
            else
            {
                foreach (GameObject go in before)
                    go.OnBecameInactive();
            }
        }

        private static void CollectActive(GameObject go, List<GameObject> list)
        {
            if (!go.activeInHierarchy)
                return;
            list.Add(go);
            foreach (Transform child in go.m_transform.m_children)
                CollectActive(child.gameObject, list);
        }

        // Awake and OnEnable for the behaviours of an object that has become active in the hierarchy, children too.
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (Component comp in go.m_components.ToArray())
            {
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null && !mb.m_destroyed)
                    mb.OnBecameActive();
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
                Activate(child.gameObject);
        }

        private void OnBecameInactive()
        {
            foreach (Component comp in m_components.ToArray())
            {
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null && !mb.m_destroyed)
                    mb.OnBecameInactive();
            }
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
                return null;
            if (componentType == typeof(Transform))
                return m_transform;
            Component comp = (Component)Activator.CreateInstance(componentType, true);
            comp.m_gameObject = this;
            m_components.Add(comp);
            MonoBehaviour mb = comp as MonoBehaviour;
            if (mb != null)
            {
                Engine.s_behaviours.Add(mb);
                if (activeInHierarchy)
                    mb.OnBecameActive();
            }
            return comp;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Unity 4's AddComponent("Name"): the type is looked up by name across the loaded assemblies; null if unknown.
        public Component AddComponent(string className)
        {
            return AddComponent(FindType(className));
        }

        private static readonly Dictionary<string, Type> s_typesByName = new Dictionary<string, Type>();

        internal static Type FindType(string className)
        {
            Type found;
            if (s_typesByName.TryGetValue(className, out found))
                return found;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = asm.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t != null && (t.FullName == className || t.Name == className && found == null) && typeof(Component).IsAssignableFrom(t))
                    {
                        found = t;
                        if (t.FullName == className)
                            break;
                    }
                }
                if (found != null && found.FullName == className)
                    break;
            }
            s_typesByName[className] = found;
            return found;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component comp in m_components)
            {
                if (type.IsInstanceOfType(comp) && !comp.m_destroyed)
                    return comp;
            }
            // Art is made of the engine's and NGUI's components; the game's own scripts on it are those the game adds.
            if (m_isPlaceholder && !type.IsAbstract && !type.IsInterface && typeof(Component).IsAssignableFrom(type)
                && (type.Assembly == typeof(GameObject).Assembly || type.Assembly.GetName().Name == "NGUI"))
                return AddComponent(type);
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(string type)
        {
            Type t = FindType(type);
            return t == null ? null : GetComponent(t);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component comp in m_components)
            {
                if (comp is T && !comp.m_destroyed)
                    list.Add((T)(object)comp);
            }
            return list.ToArray();
        }

        public Component GetComponentInChildren(Type type)
        {
            Component found = FindInChildren(type, false);
            if (found == null && m_isPlaceholder)
                return GetComponent(type);
            return found;
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T));
        }

        private Component FindInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && !m_isAsset)
                return null;
            foreach (Component comp in m_components)
            {
                if (type.IsInstanceOfType(comp) && !comp.m_destroyed)
                    return comp;
            }
            foreach (Transform child in m_transform.m_children)
            {
                Component found = child.gameObject.FindInChildren(type, includeInactive);
                if (found != null)
                    return found;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(this, typeof(T), includeInactive, list);
            return list.ToArray();
        }

        private static void CollectInChildren<T>(GameObject go, Type type, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.m_isAsset)
                return;
            foreach (Component comp in go.m_components)
            {
                if (type.IsInstanceOfType(comp) && !comp.m_destroyed)
                    list.Add((T)(object)comp);
            }
            foreach (Transform child in go.m_transform.m_children)
                CollectInChildren(child.gameObject, type, includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            // Components on inactive parents are found too, whereas Unity returns only components
            // on active objects.
            for (Transform t = m_transform; t != null; t = t.parent)
            {
                foreach (Component comp in t.gameObject.m_components)
                {
                    if (comp is T && !comp.m_destroyed)
                        return (T)(object)comp;
                }
            }
            return default(T);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        // Calls methodName on every behaviour of this object that declares it (with the value if it takes one).
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component comp in m_components.ToArray())
            {
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb == null || mb.m_destroyed)
                    continue;
                // Behaviours on an inactive object receive the message as well, whereas Unity
                // sends no messages to inactive objects.
                if (Engine.FindMethod(mb.GetType(), methodName, 1) != null || Engine.FindMethod(mb.GetType(), methodName, 0) != null)
                {
                    received = true;
                    Engine.Send(mb, methodName, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public Camera camera
        {
            get { return GetComponent<Camera>(); }
        }

        public AudioSource audio
        {
            get { return GetComponent<AudioSource>(); }
        }

        // Finds an active object by name, or by path from a root ("Root/Child").
        public static GameObject Find(string name)
        {
            if (name.IndexOf('/') >= 0)
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject go in Engine.s_objects)
                {
                    if (go.m_transform.parent != null || go.name != rootName || !go.activeInHierarchy)
                        continue;
                    if (slash < 0)
                        return go;
                    Transform t = go.m_transform.FindExisting(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy)
                        return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in Engine.s_objects)
            {
                if (go.name == name && go.activeInHierarchy)
                    return go;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.s_objects)
            {
                if (go.tag == tag && go.activeInHierarchy)
                    return go;
            }
            return null;
        }

        internal void DestroyHierarchy()
        {
            if (m_destroyed)
                return;
            foreach (Transform child in m_transform.m_children.ToArray())
                child.gameObject.DestroyHierarchy();
            foreach (Component comp in m_components.ToArray())
            {
                if (!(comp is Transform))
                    comp.DestroyComponent();
            }
            if (m_transform.parent != null)
                m_transform.parent.m_children.Remove(m_transform);
            m_transform.m_destroyed = true;
            m_destroyed = true;
            Engine.s_objects.Remove(this);
        }
    }
}
