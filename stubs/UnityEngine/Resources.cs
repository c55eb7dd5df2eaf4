// Stand-in for UnityEngine.Resources: Load<T>(path) reads the shipped asset <Root>/<path>.json, whose "m_Script"
// names the asset's class; its other keys fill the serialized fields as the engine's serializer would.
// Art (prefabs, sprites, sounds, animations) is not shipped: those paths give null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>The folder the shipped Resources were copied to.</summary>
        public static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type type)
        {
            // Each call parses the file and builds a new object, so two loads of one path give two
            // distinct objects that compare unequal; Unity hands back the same loaded asset.
            string file = Path.Combine(Root, path + ".json");
            if (!File.Exists(file)) return null;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                JsonElement script;
                if (!doc.RootElement.TryGetProperty("m_Script", out script)) return null;
                Type assetType = typeof(Resources).Assembly.GetType(script.GetString());
                if (assetType == null) return null;
                Object asset;
                if (typeof(Component).IsAssignableFrom(assetType))
                {
                    // a prefab-like object: outside the scene, no messages
                    GameObject go = new GameObject(Path.GetFileName(path), false, false);
                    Component c = go.AddComponent(assetType);
                    Fill(c, doc.RootElement);
                    asset = typeof(GameObject).IsAssignableFrom(type) ? (Object)go : c;
                    if (!type.IsInstanceOfType(asset)) asset = go.GetComponent(type);
                }
                else
                {
                    asset = (Object)Activator.CreateInstance(assetType, true);
                    asset.name = Path.GetFileName(path);
                    Fill(asset, doc.RootElement);
                }
                return (object)asset != null && type.IsInstanceOfType(asset) ? asset : null;
            }
        }

        static void Fill(object target, JsonElement json)
        {
            foreach (FieldInfo f in Object.SerializedFields(target.GetType()))
            {
                JsonElement value;
                if (json.TryGetProperty(f.Name, out value)) f.SetValue(target, Read(value, f.FieldType));
            }
        }

        static object Read(JsonElement json, Type type)
        {
            // References to other assets always read as null here (or a default for value types),
            // where Unity's loader links the referenced asset.
            if (json.ValueKind == JsonValueKind.Null || typeof(Object).IsAssignableFrom(type)) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return json.ValueKind == JsonValueKind.String ? json.GetString() : json.GetRawText();
            if (type == typeof(bool)) return json.ValueKind == JsonValueKind.Number ? json.GetInt32() != 0 : json.GetBoolean();
            if (type.IsEnum) return Enum.ToObject(type, json.GetInt64());
            long n;
            if (type.IsPrimitive && type != typeof(float) && type != typeof(double) && json.TryGetInt64(out n)) return Convert.ChangeType(n, type);
            if (type.IsPrimitive) return Convert.ChangeType(json.GetDouble(), type);
            if (type.IsArray)
            {
                Type e = type.GetElementType();
                Array a = Array.CreateInstance(e, json.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in json.EnumerateArray()) a.SetValue(Read(item, e), i++);
                return a;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement item in json.EnumerateArray()) list.Add(Read(item, type.GetGenericArguments()[0]));
                return list;
            }
            object o = Object.NewInstance(type);
            Fill(o, json);
            return o;
        }
    }
}
