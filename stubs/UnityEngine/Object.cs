// Stand-in for UnityEngine.Object: names, the engine's null (a destroyed object compares equal to null),
// Instantiate (clones a GameObject hierarchy with its components), Destroy, DontDestroyOnLoad, FindObjectsOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Treats a destroyed object as null through a flag instead of freeing it: the == operator,
    /// Equals and the bool conversion all read that flag, and every kind of Destroy ends in
    /// DestroyNow, either at once or later from Engine's pending list.
    /// </summary>
    public class Object
    {
        private static int s_nextId = 1;

        internal bool m_destroyed;
        internal bool m_dontDestroyOnLoad;
        private readonly int m_id = s_nextId++;
        private string m_name = "";

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (other != null && (object)o == null)
                return false;
            return this == o;
        }

        public override int GetHashCode()
        {
            return m_id;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null || x.m_destroyed;
            bool yNull = (object)y == null || y.m_destroyed;
            if (xNull || yNull)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.m_destroyed;
        }

        public static Object Instantiate(Object original)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            if (go != null)
                return CloneHierarchy(go, null);
            Component comp = original as Component;
            if (comp != null)
            {
                Dictionary<object, object> map = new Dictionary<object, object>();
                CloneHierarchy(comp.gameObject, map);
                return (Object)map[comp];
            }
            Object copy = (Object)original.MemberwiseClone();
            copy.m_dontDestroyOnLoad = false;
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        // Clones go and its children; fields of the cloned components that point into the hierarchy are pointed at the
        // clones, and each clone has its own lists and arrays (the engine copies a component's data into the clone). The
        // clone's behaviours get Awake and OnEnable once the whole hierarchy stands, as in the engine.
        private static GameObject CloneHierarchy(GameObject original, Dictionary<object, object> map)
        {
            if (map == null)
                map = new Dictionary<object, object>();
            GameObject root = CloneObject(original, null, map);
            root.name = original.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
            {
                Component comp = pair.Value as Component;
                if (comp != null && !(comp is Transform))
                    RemapFields(comp, map);
            }
            root.transform.localPosition = original.transform.localPosition;
            root.transform.localRotation = original.transform.localRotation;
            root.transform.localScale = original.transform.localScale;
            GameObject.Activate(root);
            return root;
        }

        private static GameObject CloneObject(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(original.name, original.m_isPlaceholder, parent, original.activeSelf);
            go.tag = original.tag;
            go.layer = original.layer;
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            go.transform.localScale = original.transform.localScale;
            foreach (Component comp in original.m_components)
            {
                if (comp is Transform)
                    continue;
                Component copy = (Component)comp.MemberwiseClone();
                copy.ResetForClone(go);
                go.m_components.Add(copy);
                map[comp] = copy;
            }
            foreach (Transform child in original.transform.m_children.ToArray())
                CloneObject(child.gameObject, go.transform, map);
            return go;
        }

        private static void RemapFields(Component comp, Dictionary<object, object> map)
        {
            for (Type t = comp.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = fi.GetValue(comp);
                    if (value is Array)
                        fi.SetValue(comp, ((Array)value).Clone());
                    else if (value is IList)
                    {
                        IList copy = (IList)Activator.CreateInstance(value.GetType(), true);
                        foreach (object item in (IList)value)
                            copy.Add(item);
                        fi.SetValue(comp, copy);
                    }
                    if (!typeof(Object).IsAssignableFrom(fi.FieldType))
                        continue;
                    object mapped;
                    if (value != null && map.TryGetValue(value, out mapped))
                        fi.SetValue(comp, mapped);
                }
            }
        }

        public static void Destroy(Object obj)
        {
            if ((object)obj == null || obj.m_destroyed)
                return;
            // Outside a frame the object is destroyed at once, whereas Unity always puts a Destroy
            // off until the end of the current frame.
            if (Engine.s_inFrame)
            {
                if (!Engine.s_pendingDestroy.Contains(obj))
                    Engine.s_pendingDestroy.Add(obj);
            }
            else
            {
                DestroyNow(obj);
            }
        }

        public static void Destroy(Object obj, float t)
        {
            if (t <= 0)
            {
                Destroy(obj);
                return;
            }
            DelayedDestroy.Add(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            DestroyNow(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_destroyed)
                return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.DestroyHierarchy();
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                // Destroying a Transform is silently ignored here, while Unity refuses it and also
                // logs an error.
                if (comp is Transform)
                    return;
                comp.DestroyComponent();
                return;
            }
            obj.m_destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if ((object)target == null)
                return;
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            if (go != null)
                go.transform.root.gameObject.m_dontDestroyOnLoad = true;
            target.m_dontDestroyOnLoad = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Object o in FindObjectsOfType(typeof(T)))
                found.Add((T)o);
            return found.ToArray();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.s_objects.ToArray())
            {
                if (go.m_destroyed || !go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    found.Add(go);
                foreach (Component comp in go.m_components)
                {
                    if (type.IsInstanceOfType(comp) && !comp.m_destroyed)
                        found.Add(comp);
                }
            }
            return found.ToArray();
        }
    }

    // Destroy(obj, t): the destroy falls due t seconds of game time later.
    internal class DelayedDestroy : MonoBehaviour
    {
        private static GameObject s_host;

        public static void Add(Object obj, float t)
        {
            if (s_host == null)
            {
                s_host = new GameObject("DelayedDestroy");
                s_host.m_dontDestroyOnLoad = true;
            }
            DelayedDestroy d = s_host.GetComponent<DelayedDestroy>() ?? s_host.AddComponent<DelayedDestroy>();
            d.StartCoroutine(d.Wait(obj, t));
        }

        private System.Collections.IEnumerator Wait(Object obj, float t)
        {
            yield return new WaitForSeconds(t);
            Destroy(obj);
        }
    }
}
