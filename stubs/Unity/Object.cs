// Stand-in for UnityEngine.Object (engine stand-in, see README): named engine objects, Unity's fake null, Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        HideInHierarchy = 1
    }

    public class Object
    {
        string m_Name;
        internal bool m_Destroyed;

        public HideFlags hideFlags;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (ReferenceEquals(o, null) && other != null)
            {
                return false;
            }
            return CompareBaseObjects(this, o);
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        // Destroyed objects, and components made with new (no GameObject), equal null as in Unity.
        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed || o is Component && ReferenceEquals(((Component)o).m_GameObject, null);
        }

        static bool CompareBaseObjects(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator ==(Object x, Object y)
        {
            return CompareBaseObjects(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !CompareBaseObjects(x, y);
        }

        internal Object CloneAsset()
        {
            // MemberwiseClone makes a shallow copy, so lists and arrays stay shared with the
            // original, unlike Unity, whose copy gets its own serialized collections.
            Object copy = (Object)MemberwiseClone();
            copy.m_Destroyed = false;
            copy.name = name + "(Clone)";
            return copy;
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, null, true, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
            {
                Engine.ScheduleDestroy(obj, t);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj))
            {
                Engine.DestroyNow(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            // A component's owner is walked up to its root object and marked there, unlike Unity,
            // which accepts only root objects or their components and otherwise only logs a
            // warning.
            if (ReferenceEquals(go, null) && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (IsNull(go))
            {
                return;
            }
            Transform root = go.transform;
            while (!ReferenceEquals(root.m_Parent, null))
            {
                root = root.m_Parent;
            }
            root.gameObject.m_DontDestroy = true;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.ActiveObjects())
            {
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.m_Components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            return found.ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
        }
    }

    // Instantiate: a copy of the object tree and its components. Fields are copied as Unity's serializer
    // would leave them: values as they are, lists/arrays/dictionaries as new collections, [Serializable]
    // classes as copies, references into the copied tree pointing at the copies; [NonSerialized] fields
    // and delegates keep what the new component's constructor gave them.
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            return Clone(original, parent, worldPositionStays, position, rotation, "(Clone)");
        }

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation, string suffix)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if (ReferenceEquals(source, null) && original is Component)
            {
                source = ((Component)original).gameObject;
            }
            if (ReferenceEquals(source, null))
            {
                return original.CloneAsset();
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            Engine.s_Building++;
            try
            {
                root = CopyTree(source, map);
                foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        CopyFields((Component)pair.Key, (Component)pair.Value, map);
                    }
                }
                root.name = source.name + suffix;
                if (!ReferenceEquals(parent, null))
                {
                    root.transform.SetParent(parent, worldPositionStays);
                }
                if (position.HasValue)
                {
                    root.transform.position = position.Value;
                    root.transform.rotation = rotation.Value;
                }
            }
            finally
            {
                Engine.s_Building--;
            }
            bool live = ReferenceEquals(parent, null) || !parent.gameObject.m_IsTemplate;
            if (live)
            {
                Engine.MakeLive(root);
            }
            return original is Component ? (Object)map[original] : root;
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyFrom(source.transform);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.hideFlags = source.hideFlags;
            copy.m_ActiveSelf = source.m_ActiveSelf;
            foreach (Component c in source.m_Components)
            {
                if (!(c is Transform))
                {
                    map[c] = copy.AddComponent(c.GetType());
                }
            }
            foreach (Transform child in source.transform.m_Children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.m_Parent = copy.transform;
                copy.transform.m_Children.Add(childCopy.transform);
            }
            return copy;
        }

        static void CopyFields(Component source, Component copy, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); !IsEngineBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    // Every non-static field is copied, private ones without [SerializeField] and
                    // readonly ones included, unlike Unity, where those keep what the new
                    // component's constructor and initializers gave them.
                    if (!NotSerialized(f) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        f.SetValue(copy, CopyValue(f.GetValue(source), map, 0));
                    }
                }
            }
            if (source is Behaviour)
            {
                ((Behaviour)copy).m_Enabled = ((Behaviour)source).m_Enabled;
            }
        }

        internal static bool NotSerialized(FieldInfo f)
        {
            return f.IsDefined(typeof(NonSerializedAttribute), false);
        }

        // A [Serializable] class of the game or the stand-in (not a .NET one).
        internal static bool IsSerializableClass(Type t)
        {
            return t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        internal static bool IsEngineBase(Type t)
        {
            return t == null || t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object);
        }

        static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null || value is string || value is Delegate || value.GetType().IsValueType)
            {
                return value;
            }
            object done;
            if (map.TryGetValue(value, out done))
            {
                return done;
            }
            if (value is Object)
            {
                return value;
            }
            Type type = value.GetType();
            if (value is Array)
            {
                Array array = (Array)value;
                Type element = type.GetElementType();
                if (element.IsValueType || element == typeof(string))
                {
                    return map[value] = array.Clone();
                }
                Array arrayCopy = Array.CreateInstance(element, array.Length);
                map[value] = arrayCopy;
                for (int i = 0; i < array.Length; i++)
                {
                    arrayCopy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }
                return arrayCopy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList listCopy = (IList)Activator.CreateInstance(type);
                map[value] = listCopy;
                foreach (object item in (IList)value)
                {
                    listCopy.Add(CopyValue(item, map, depth + 1));
                }
                return listCopy;
            }
            // Dictionaries are copied here, unlike Unity, whose serializer skips them, so after
            // Instantiate a copy's dictionary holds only what its initializer made.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                IDictionary dictionaryCopy = (IDictionary)Activator.CreateInstance(type);
                map[value] = dictionaryCopy;
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    dictionaryCopy[CopyValue(entry.Key, map, depth + 1)] = CopyValue(entry.Value, map, depth + 1);
                }
                return dictionaryCopy;
            }
            if (depth < 8 && IsSerializableClass(type))
            {
                object copy = RuntimeHelpers.GetUninitializedObject(type);
                map[value] = copy;
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(Fields))
                    {
                        if (!NotSerialized(f) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        {
                            f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
                        }
                    }
                }
                return copy;
            }
            return value;
        }
    }
}
