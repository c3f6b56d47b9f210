using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine;

/// <summary>
/// Keeps a whole object in PlayerPrefs, as a JSON string under a key.
/// Every instance field is kept, private ones and those of base classes too, but not delegates,
/// Unity objects, [NonSerialized] fields or a SkillManager (its skills point back at their master
/// and hold the skill functions; a character's skills are made again from its items, see
/// MainCharacter.updatePropAndSkill). Loading runs the parameterless constructor, then sets the
/// fields: GameSave and MainCharacter register their listeners there, and EntryPK makes its
/// managers, which are then filled.
/// </summary>
public static class PlayerPrefsX
{
    private static JsonSerializerSettings _settings = new JsonSerializerSettings
    {
        ContractResolver = new FieldResolver(),
        Converters = { new MultiDictionaryConverter() },
        ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor
    };

    public static void SaveData<T>(string key, T obj)
    {
        PlayerPrefs.SetString(key, JsonConvert.SerializeObject(obj, typeof(T), _settings));
    }

    /// <summary>
    /// default(T) when nothing is kept under the key or it cannot be read.
    /// </summary>
    public static T LoadData<T>(string key)
    {
        string json = PlayerPrefs.GetString(key, string.Empty);
        if (string.IsNullOrEmpty(json))
        {
            return default(T);
        }
        try
        {
            return JsonConvert.DeserializeObject<T>(json, _settings);
        }
        catch (Exception e)
        {
            Debug.Log("PlayerPrefsX: cannot read " + key + ": " + e.Message);
            return default(T);
        }
    }

    private class FieldResolver : DefaultContractResolver
    {
        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            List<JsonProperty> props = new List<JsonProperty>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)
                        || typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(SkillManager))
                    {
                        continue;
                    }
                    JsonProperty p = CreateProperty(f, memberSerialization);
                    p.Readable = true;
                    p.Writable = true;
                    // A base class may use the same private name (Character._fbname and
                    // MainCharacter._fbname), so its fields are named after it.
                    if (t != type)
                    {
                        p.PropertyName = t.Name + "." + f.Name;
                    }
                    props.Add(p);
                }
            }
            return props;
        }
    }

    /// <summary>
    /// A MultiDictionary as an array of [key, value] pairs in its order. A field that already holds
    /// one (made by the constructor) is cleared and refilled, so it keeps its one-or-many mode;
    /// a new one holds many values per key when a key comes twice.
    /// </summary>
    private class MultiDictionaryConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(MultiDictionary<,>);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteStartArray();
            foreach (object pair in (IEnumerable)value)
            {
                Type pt = pair.GetType();
                writer.WriteStartArray();
                serializer.Serialize(writer, pt.GetProperty("Key").GetValue(pair));
                serializer.Serialize(writer, pt.GetProperty("Value").GetValue(pair));
                writer.WriteEndArray();
            }
            writer.WriteEndArray();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            Type[] kv = objectType.GetGenericArguments();
            JArray pairs = JArray.Load(reader);
            object dic = existingValue;
            if (dic == null)
            {
                HashSet<string> keys = new HashSet<string>();
                bool multi = false;
                foreach (JToken pair in pairs)
                {
                    multi |= !keys.Add(pair[0].ToString(Formatting.None));
                }
                dic = Activator.CreateInstance(objectType, multi);
            }
            objectType.GetMethod("Clear").Invoke(dic, null);
            MethodInfo add = objectType.GetMethod("Add");
            foreach (JToken pair in pairs)
            {
                add.Invoke(dic, new object[] { pair[0].ToObject(kv[0], serializer), pair[1].ToObject(kv[1], serializer) });
            }
            return dic;
        }
    }
}
