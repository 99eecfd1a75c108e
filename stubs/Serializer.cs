// Stand-in for the Unity serializer's part in AddComponent and Instantiate: which fields are serialized,
// the empty values it gives them, and the copy of a hierarchy with references inside it pointing at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serializer
    {
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsNotSerialized) yield return f;
                }
            }
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        static bool IsPlainClass(Type t)
        {
            return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsArray && t != typeof(string) && !IsList(t);
        }

        // Null lists, arrays, strings and [Serializable] classes get empty values, and so within those classes.
        internal static void FillEmpty(object target, int depth)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (IsList(t)) f.SetValue(target, Activator.CreateInstance(t));
                else if (IsPlainClass(t) && depth < 7)
                {
                    object value = Activator.CreateInstance(t);
                    FillEmpty(value, depth + 1);
                    f.SetValue(target, value);
                }
            }
        }

        internal static void Copy(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(source.GetType()))
            {
                Type t = f.FieldType;
                // Arrays and Lists are copied even when nested or multidimensional, unlike Unity,
                // whose serializer skips jagged and multidimensional arrays and nested containers.
                if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray || IsList(t) || IsPlainClass(t))
                {
                    f.SetValue(target, Value(f.GetValue(source), map));
                }
            }
        }

        static object Value(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array array)
            {
                Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(Value(array.GetValue(i), map), i);
                return result;
            }
            if (value is IList list && IsList(value.GetType()))
            {
                var result = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) result.Add(Value(item, map));
                return result;
            }
            if (value != null && IsPlainClass(value.GetType()))
            {
                object result = Activator.CreateInstance(value.GetType());
                Copy(value, result, map);
                return result;
            }
            // A null string, array, List or [Serializable] class stays null here; Unity's
            // serializer has no null for these and gives the copy an empty one.
            return value;
        }
    }
}
