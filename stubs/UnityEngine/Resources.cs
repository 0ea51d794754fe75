// Stand-in for Unity's Resources: ScriptableObject assets from JSON files and sprites from placeholder PNGs under the output's Resources/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
        static Dictionary<string, Object> _Loaded = new Dictionary<string, Object>();

        static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type.Name;
            Object asset;
            if (_Loaded.TryGetValue(key, out asset) && asset)
            {
                return asset;
            }
            string file = Path.Combine(Root, path);
            if (File.Exists(file + ".json") && !type.IsAssignableFrom(typeof(Sprite)) || File.Exists(file + ".json") && type == typeof(Object))
            {
                asset = LoadJson(file + ".json");
            }
            else if (File.Exists(file + ".png"))
            {
                Texture2D texture = new Texture2D(1, 1) { name = Path.GetFileName(path) };
                asset = type == typeof(Texture2D) ? texture : Sprite.Create(texture, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
                asset.name = Path.GetFileName(path);
            }
            _Loaded[key] = asset;
            return asset;
        }

        public static Object[] LoadAll(string path)
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir))
            {
                return new Object[0];
            }
            return Directory.GetFiles(dir).Select(f => Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)))).Where(o => o != null).ToArray();
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Engine.WorldObjects().SelectMany(g => g._Components).OfType<T>().Where(c => c).ToArray();
        }

        public static void UnloadAsset(Object assetToUnload)
        {
        }

        static Object LoadJson(string file)
        {
            JsonElement json = JsonDocument.Parse(File.ReadAllText(file)).RootElement;
            string script = json.GetProperty("m_Script").GetString();
            Type type = System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(Object).Assembly).Assemblies.Select(a => a.GetType(script)).First(t => t != null);
            ScriptableObject asset = ScriptableObject.CreateInstance(type);
            asset.name = Path.GetFileNameWithoutExtension(file);
            foreach (FieldInfo field in Engine.SerializedFields(type))
            {
                JsonElement value;
                if (json.TryGetProperty(field.Name, out value))
                {
                    field.SetValue(asset, ReadValue(value, field.FieldType));
                }
            }
            return asset;
        }

        static object ReadValue(JsonElement value, Type type)
        {
            if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                List<object> items = value.EnumerateArray().Select(v => ReadValue(v, element)).ToList();
                IList list = type.IsArray ? Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                {
                    if (type.IsArray)
                    {
                        list[i] = items[i];
                    }
                    else
                    {
                        list.Add(items[i]);
                    }
                }
                return list;
            }
            if (type.IsEnum)
            {
                return value.ValueKind == JsonValueKind.String ? Enum.Parse(type, value.GetString()) : Enum.ToObject(type, value.GetInt32());
            }
            return value.Deserialize(type, new JsonSerializerOptions { IncludeFields = true });
        }
    }
}
