// Stand-in for UnityEngine.JsonUtility: the public fields of an object (not its properties), as
// Unity writes them; enums as numbers.
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers =
                {
                    info =>
                    {
                        if (info.Kind != JsonTypeInfoKind.Object)
                            return;
                        // Like Unity, a class needs no public constructor.
                        if (info.CreateObject == null && !info.Type.IsAbstract)
                            info.CreateObject = () => Activator.CreateInstance(info.Type, true);
                        for (int i = info.Properties.Count - 1; i >= 0; --i)
                        {
                            // Only public fields are kept, so a private [SerializeField] field,
                            // which Unity writes and reads, is left out here.
                            if (!(info.Properties[i].AttributeProvider is FieldInfo))
                                info.Properties.RemoveAt(i);
                        }
                    },
                },
            },
        };

        public static string ToJson(object obj)
        {
            return obj == null ? string.Empty : JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }
}
