// Stand-in for Unity's Resources: reads src/Resources/<path>.json (data assets and prefabs, in the
// format of shared/design.md) and blank placeholder art from the build output.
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
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        private static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        private static Object Load(string path, Type type)
        {
            if (cache.TryGetValue(path, out Object cached)) return cached;
            string file = Path.Combine(Root, path + ".json");
            Object result = null;
            if (File.Exists(file))
            {
                using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
                JsonElement json = doc.RootElement;
                if (json.TryGetProperty("type", out JsonElement typeName))
                {
                    result = (Object)json.Deserialize(FindType(typeName.GetString()), options);
                    result.name = Path.GetFileName(path);
                }
                else result = BuildPrefab(json);
            }
            else if (Directory.Exists(Path.GetDirectoryName(Path.Combine(Root, path)))
                && Directory.GetFiles(Path.GetDirectoryName(Path.Combine(Root, path)), Path.GetFileName(path) + ".*").Length > 0)
            {
                // Here a file with this name in any format other than .json gives a new, empty
                // instance of the requested type, so the untyped Load(path) returns a bare Object.
                // Unity's Resources.Load returns the stored asset, with its own type and content.
                result = (Object)Activator.CreateInstance(type);
                result.name = Path.GetFileName(path);
            }
            if (result != null) cache[path] = result;
            return result;
        }

        private static Type FindType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .First(t => t.Name == name && t.IsSubclassOf(typeof(Object)));
        }

        /// <summary>A prefab is a template: it is outside the scene and runs no Awake.</summary>
        private static GameObject BuildPrefab(JsonElement json)
        {
            var pending = new List<KeyValuePair<Component, JsonElement>>();
            GameObject root = BuildNode(json, pending);
            foreach (var item in pending)
            {
                foreach (JsonProperty p in item.Value.EnumerateObject())
                {
                    if (p.Name == "type") continue;
                    Type type = item.Key.GetType();
                    FieldInfo field = type.GetField(p.Name);
                    PropertyInfo property = field == null ? type.GetProperty(p.Name) : null;
                    Type valueType = field != null ? field.FieldType : property.PropertyType;
                    object value = Convert(p.Value, valueType, root.transform);
                    if (field != null) field.SetValue(item.Key, value);
                    else property.SetValue(item.Key, value);
                }
            }
            return root;
        }

        private static GameObject BuildNode(JsonElement json, List<KeyValuePair<Component, JsonElement>> pending)
        {
            var go = new GameObject(json.GetProperty("name").GetString(), true);
            if (json.TryGetProperty("active", out JsonElement active)) go.SetActive(active.GetBoolean());
            if (json.TryGetProperty("position", out JsonElement p)) go.transform.localPosition = new Vector3(p[0].GetSingle(), p[1].GetSingle(), p[2].GetSingle());
            if (json.TryGetProperty("rotation", out JsonElement r)) go.transform.localRotation = Quaternion.Euler(r[0].GetSingle(), r[1].GetSingle(), r[2].GetSingle());
            if (json.TryGetProperty("components", out JsonElement components))
            {
                foreach (JsonElement c in components.EnumerateArray())
                {
                    var component = (Component)Activator.CreateInstance(FindType(c.GetProperty("type").GetString()));
                    go.Attach(component);
                    pending.Add(new KeyValuePair<Component, JsonElement>(component, c));
                }
            }
            if (json.TryGetProperty("children", out JsonElement children))
            {
                foreach (JsonElement child in children.EnumerateArray()) BuildNode(child, pending).transform.parent = go.transform;
            }
            return go;
        }

        private static object Convert(JsonElement value, Type type, Transform root)
        {
            if (type == typeof(GameObject)) return root.Find(value.GetString()).gameObject;
            if (type.IsSubclassOf(typeof(Component))) return root.Find(value.GetString()).gameObject.GetComponents<Component>().First(type.IsInstanceOfType);
            if (type.IsSubclassOf(typeof(Object))) return Load(value.GetString(), type);
            if (type.IsGenericType && typeof(IList).IsAssignableFrom(type) && typeof(Object).IsAssignableFrom(type.GetGenericArguments()[0]))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement item in value.EnumerateArray()) list.Add(Convert(item, type.GetGenericArguments()[0], root));
                return list;
            }
            return value.Deserialize(type, options);
        }
    }
}
