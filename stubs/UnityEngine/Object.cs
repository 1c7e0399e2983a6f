// Stand-in for the Unity engine (UnityEngine.Object): not Unity's code, only the members these
// scripts call, written from how they call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. A destroyed object compares equal to null and is false
    /// in <c>if (obj)</c>, as in Unity.
    /// </summary>
    public class Object
    {
        private string m_Name = "";
        internal bool destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = x is null || x.destroyed;
            bool yNull = y is null || y.destroyed;
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object obj) { return !(obj is null) && !obj.destroyed; }

        /// <summary>
        /// Plain reference equality in this stub, so a destroyed object's Equals(null) is false;
        /// Unity's Equals uses the same null check as ==, which makes it true.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        #region Instantiate
        public static T Instantiate<T>(T original) where T : Object
        {
            Transform source = GameObjectOf(original).transform;
            return Instantiate(original, source.position, source.rotation, null);
        }

        /// <summary>
        /// The copy keeps the original's local pose, now relative to <paramref name="parent"/>.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject copy = CloneTree(GameObjectOf(original));
            copy.transform.AttachTo(parent);
            return Activate(original, copy);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            GameObject copy = CloneTree(GameObjectOf(original));
            copy.transform.AttachTo(parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return Activate(original, copy);
        }

        private static GameObject GameObjectOf(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            return go is null ? ((Component)original).gameObject : go;
        }

        private static T Activate<T>(T original, GameObject copy) where T : Object
        {
            copy.name = GameObjectOf(original).name + "(Clone)";
            copy.Activate();
            if (original is GameObject) return copy as T;
            int index = GameObjectOf(original).components.IndexOf((Component)(object)original);
            return copy.components[index] as T;
        }

        /// <summary>
        /// Copies the hierarchy with every component and its serialized fields; references into the
        /// original's hierarchy are pointed at the copy's counterparts.
        /// </summary>
        private static GameObject CloneTree(GameObject source)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneObjects(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, typeof(Object), map);
                }
            }
            return copy;
        }

        private static GameObject CloneObjects(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform.GetType());
            copy.m_ActiveSelf = source.activeSelf;
            copy.transform.m_LocalPosition = source.transform.m_LocalPosition;
            copy.transform.m_LocalRotation = source.transform.m_LocalRotation;
            copy.transform.m_LocalScale = source.transform.m_LocalScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components)
            {
                if (component is Transform) continue;
                map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()), false);
            }
            foreach (Transform child in source.transform.children)
            {
                CloneObjects(child.gameObject, map).transform.AttachTo(copy.transform);
            }
            return copy;
        }

        private static void CopyFields(object source, object target, Type stopAt, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != null && type != stopAt && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false) || !IsSerializable(field.FieldType)) continue;
                    if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false)) continue;
                    field.SetValue(target, CopyValue(field.GetValue(source), map));
                }
            }
        }

        private static bool IsSerializable(Type type)
        {
            if (type.IsArray) return IsSerializable(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(type.GetGenericArguments()[0]);
            // Every value type passes here, so a custom struct without [Serializable] is copied
            // too; Unity's serializer skips such structs.
            return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || type.IsDefined(typeof(SerializableAttribute), false);
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            // A null field stays null in the copy here, while Unity's serializer gives a null
            // field of a [Serializable] class a new instance.
            if (value == null || value.GetType().IsValueType || value is string) return value;
            Object unityObject = value as Object;
            if (!(unityObject is null))
            {
                Object counterpart;
                return map.TryGetValue(unityObject, out counterpart) ? counterpart : unityObject;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            object instance = Activator.CreateInstance(value.GetType());
            CopyFields(value, instance, typeof(object), map);
            return instance;
        }
        #endregion

        /// <summary>
        /// The components of type T on active objects, in creation order.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component component in go.components)
                {
                    if (component is T) found.Add((T)(object)component);
                }
            }
            return found.ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        #region Destroy
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0.0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Marks the root even when the target sits under a parent; Unity logs a warning for a
            // non-root object and does not keep it.
            GameObjectOf(target).transform.root.gameObject.keptOnLoad = true;
        }
        #endregion
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }
}
