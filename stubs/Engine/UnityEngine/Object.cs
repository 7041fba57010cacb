// Stand-in for UnityEngine.Object: names, the "== null" of destroyed objects, Destroy,
// Instantiate with references inside the copied hierarchy remapped, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string m_name = string.Empty;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// The ID here is the runtime hash of the reference, and two live objects can share it,
        /// unlike Unity, where each object's instance ID is unique.
        /// </summary>
        public int GetInstanceID()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            var o = other as Object;
            if (other != null && o == null && !(other is Object))
                return false;
            return this == o;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public static void Destroy(Object obj)
        {
            if (IsNull(obj))
                return;
            EngineLoop.ScheduleDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj))
                return;
            EngineLoop.DestroyNow(obj);
        }

        /// <summary>
        /// For a child object or one of its components, this stub marks the root of its hierarchy
        /// to survive scene loads, unlike Unity, which only warns and keeps nothing when the object
        /// is not a root.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            return EngineLoop.FindObjectsOfType(type).FirstOrDefault();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object Instantiate(Object original)
        {
            return Instantiate(original, null, false);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Instantiate((Object)original, parent, worldPositionStays);
        }

        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");

            var map = new Dictionary<Object, Object>();
            var sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                map[original] = copy;
                CopySerializedFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var root = CloneHierarchy(sourceGo, map);
            root.name = sourceGo.name + "(Clone)";
            foreach (var pair in map)
                CopySerializedFields(pair.Key, pair.Value, map);
            root.transform.SetParent(parent, worldPositionStays);
            EngineLoop.Activate(root);
            return map[original];
        }

        static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.layer = source.layer;
            go.tag = source.tag;
            go.SetActiveWithoutMessages(source.activeSelf);
            map[source] = go;
            if (source.transform.GetType() != typeof(Transform))
                go.AddComponentWithoutMessages(source.transform.GetType(), false);
            go.transform.CopyLocal(source.transform);
            map[source.transform] = go.transform;
            foreach (var c in source.components)
            {
                if (!(c is Transform))
                    map[c] = go.AddComponentWithoutMessages(c.GetType(), false);
            }
            foreach (Transform child in source.transform)
                CloneHierarchy(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        // Unity copies the serialized fields: public ones and [SerializeField] ones, deep for
        // arrays, lists and [Serializable] classes, with references to objects inside the copied
        // hierarchy pointed at their copies.
        internal static void CopySerializedFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (var type = source.GetType(); !EngineTypes.Contains(type); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(field))
                        continue;
                    field.SetValue(target, CopyValue(field.GetValue(source), map));
                }
            }
        }

        static readonly HashSet<Type> EngineTypes = new HashSet<Type> {
            typeof(object), typeof(Object), typeof(GameObject), typeof(Component), typeof(Transform),
            typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject) };

        static bool IsSerialized(FieldInfo field)
        {
            if (field.IsInitOnly || field.IsLiteral || field.IsDefined(typeof(NonSerializedAttribute), false))
                return false;
            return field.IsPublic || field.IsDefined(typeof(SerializeField), true);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null)
                return null;
            var obj = value as Object;
            if (!ReferenceEquals(obj, null))
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            var type = value.GetType();
            // A delegate is handed to the copy as the same reference here, while Unity does not
            // serialize delegates, so the copy keeps what its own field initializer set.
            if (type.IsPrimitive || type.IsEnum || value is string || value is Delegate)
                return value;
            if (type.IsArray)
            {
                var array = (Array)value;
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; ++i)
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value)
                    list.Add(CopyValue(item, map));
                return list;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsGenericType)
            {
                var copy = type.IsValueType ? Activator.CreateInstance(type) : Activator.CreateInstance(type, true);
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (IsSerialized(field))
                        field.SetValue(copy, CopyValue(field.GetValue(value), map));
                }
                return copy;
            }
            // Any other class, such as a Dictionary in a public field, ends up shared between
            // original and copy, unlike Unity, where a field it cannot serialize keeps the copy's
            // own initial value.
            return value;
        }
    }
}
