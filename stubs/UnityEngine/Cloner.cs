// Part of the Unity stand-in: Instantiate's copy of a hierarchy. Scripts get the fields Unity
// serializes (public or [SerializeField], deep copies of [Serializable] classes, arrays and
// lists); built-in components get all their values. References into the original hierarchy
// point at the clone's objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject;
            Component component = original as Component;
            if (go == null && component == null)
            {
                MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
                // Other objects get a shallow copy whose reference fields share their targets with
                // the original, whereas Unity copies an asset's serialized data.
                return (Object)memberwiseClone.Invoke(original, null);
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(go ?? component.gameObject, null, map);
            root.name = (go ?? component.gameObject).name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            Engine.Refresh(root);
            return go != null ? root : map[component];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.name);
            clone.tag = source.tag;
            clone.activeSelfValue = source.activeSelfValue;
            map[source] = clone;
            map[source.transform] = clone.transform;
            if (parent != null)
            {
                clone.transform.parent = parent;
            }
            // Only the local position reaches the clone's transform, while Unity's Instantiate
            // copies the whole transform.
            clone.transform.localPosition = source.transform.localPosition;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.owner = clone;
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform)
            {
                CloneTree(child.gameObject, clone.transform, map);
            }
            return clone;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            bool script = source is MonoBehaviour;
            if (script)
            {
                ((Behaviour)target).isEnabled = ((Behaviour)source).isEnabled;
            }
            for (Type t = source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!script || IsSerialized(field))
                    {
                        field.SetValue(target, CopyValue(field.GetValue(source), map, script));
                    }
                }
            }
        }

        private static bool IsSerialized(FieldInfo field)
        {
            return !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute), false)
                && (field.IsPublic || field.IsDefined(typeof(SerializeField), true))
                && IsSerializedType(field.FieldType);
        }

        private static bool IsSerializedType(Type type)
        {
            if (type.IsArray)
            {
                return IsSerializedType(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializedType(type.GetGenericArguments()[0]);
            }
            return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                || type.IsDefined(typeof(SerializableAttribute), false);
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, bool script)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                // A null field stays null here, even one of a [Serializable] class type, which
                // Unity's copy fills with a new instance.
                return value;
            }
            if (value is Object)
            {
                Object mapped;
                return map.TryGetValue((Object)value, out mapped) ? mapped : value;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, script), i);
                }
                return copy;
            }
            Type type = value.GetType();
            if (value is IList && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, map, script));
                }
                return copy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!script || IsSerialized(field))
                    {
                        field.SetValue(copy, CopyValue(field.GetValue(value), map, script));
                    }
                }
                return copy;
            }
            return value;
        }
    }
}
