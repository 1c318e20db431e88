// A plain stand-in for Unity's JsonUtility: fills an object's serialized fields from JSON, as Unity fills them from an asset.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Sets the public and [SerializeField] fields of a new object by name from a JSON object.
    /// </summary>
    public static class JsonUtility
    {
        private const BindingFlags FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static T FromJson<T>(string p_json)
        {
            return (T)FromJson(p_json, typeof(T));
        }

        public static object FromJson(string p_json, Type p_type)
        {
            using JsonDocument l_document = JsonDocument.Parse(p_json);
            return Fill(Create(p_type), l_document.RootElement);
        }

        private static object Fill(object p_target, JsonElement p_json)
        {
            foreach (FieldInfo l_field in p_target.GetType().GetFields(FIELDS))
            {
                if (!l_field.IsPublic && l_field.GetCustomAttribute<SerializeField>() == null)
                    continue;

                bool l_isSerializableClass = l_field.FieldType.IsClass && l_field.FieldType != typeof(string)
                    && l_field.FieldType.IsDefined(typeof(SerializableAttribute), false);
                bool l_found = p_json.TryGetProperty(l_field.Name, out JsonElement l_value);
                if (l_isSerializableClass)
                {
                    object l_child = l_field.GetValue(p_target) ?? Create(l_field.FieldType);
                    l_field.SetValue(p_target, l_found ? Fill(l_child, l_value) : l_child);
                }
                else if (l_found)
                {
                    // Lists or arrays of [Serializable] classes go through System.Text.Json here.
                    // It ignores non-public fields by default, so their [SerializeField] fields
                    // stay unset, unlike Unity, which fills them.
                    l_field.SetValue(p_target, l_value.Deserialize(l_field.FieldType));
                }
            }
            return p_target;
        }

        private static object Create(Type p_type)
        {
            return p_type.GetConstructor(FIELDS, Type.EmptyTypes) != null
                ? Activator.CreateInstance(p_type, true)
                : RuntimeHelpers.GetUninitializedObject(p_type);
        }
    }
}
