// Stand-in for UnityEngine.JsonUtility (Unity engine), written from the game's calls: Unity's field rules on Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    // Public and [SerializeField] fields of serializable types only, no properties; absent fields keep their defaults, lists are replaced.
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        static readonly JsonSerializerSettings readSettings = new JsonSerializerSettings
        {
            ContractResolver = settings.ContractResolver,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            NullValueHandling = NullValueHandling.Ignore
        };

        public static T FromJson<T>(string json)
        {
            // Malformed JSON throws Newtonsoft's JsonReaderException here, where Unity throws an
            // ArgumentException.
            T result = JsonConvert.DeserializeObject<T>(json, readSettings);
            Fill(result);
            return result;
        }

        // As Unity's serializer does, an absent nested object, list or array comes back empty, never null.
        static void Fill(object obj)
        {
            if (obj == null || obj is string || obj.GetType().IsPrimitive)
                return;
            foreach (FieldInfo f in Serialization.Fields(obj.GetType()))
            {
                Type t = f.FieldType;
                if (typeof(Object).IsAssignableFrom(t) || t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType)
                    continue;
                object value = f.GetValue(obj);
                if (value == null)
                    f.SetValue(obj, value = t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t));
                if (value is System.Collections.IEnumerable list)
                    foreach (object item in list)
                        Fill(item);
                else
                    Fill(value);
            }
        }

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj, settings);
        }

        class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                foreach (FieldInfo f in Serialization.Fields(objectType))
                    if (!typeof(Object).IsAssignableFrom(f.FieldType))
                        members.Add(f);
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }
        }
    }
}
