// Stand-in for Unity's JsonUtility, written for this project: ToJson and FromJson only, saving what Unity saves: public
// fields and [SerializeField] private fields, with nested [Serializable] structs and classes as objects. The JSON text
// itself is written and read by System.Text.Json.
using System;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            return Write(obj).ToJsonString();
        }

        public static T FromJson<T>(string json)
        {
            return (T)Read(typeof(T), JsonNode.Parse(json));
        }

        static FieldInfo[] Fields(Type type)
        {
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute))).ToArray();
        }

        static bool IsNested(Type type)
        {
            return type.IsDefined(typeof(SerializableAttribute)) && !type.IsPrimitive && !type.IsEnum && type != typeof(string);
        }

        static JsonObject Write(object obj)
        {
            var json = new JsonObject();
            foreach (var field in Fields(obj.GetType()))
            {
                object value = field.GetValue(obj);
                json[field.Name] = IsNested(field.FieldType)
                    ? Write(value ?? Activator.CreateInstance(field.FieldType))
                    : JsonSerializer.SerializeToNode(value, field.FieldType);
            }
            return json;
        }

        static object Read(Type type, JsonNode json)
        {
            object obj = Activator.CreateInstance(type);
            foreach (var field in Fields(type))
            {
                JsonNode value = json[field.Name];
                if (value == null) continue;
                field.SetValue(obj, IsNested(field.FieldType) ? Read(field.FieldType, value) : value.Deserialize(field.FieldType));
            }
            return obj;
        }
    }
}
