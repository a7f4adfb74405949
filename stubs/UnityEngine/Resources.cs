// Stand-in for the Unity engine (not rebuilt): the asset database, read from Resources/<path>.json beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

        internal static void Clear() => _cache.Clear();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            var type = systemTypeInstance;
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            var exists = File.Exists(file);
            var key = exists ? path : type.FullName + ":" + path;
            if (!_cache.TryGetValue(key, out var asset))
            {
                // Unity returns null for any asset it cannot find, while this stub does so only
                // for Object, GameObject, component and ScriptableObject types and makes a named
                // blank object for any other missing type, cached under the type and path.
                if (exists) asset = Read(path, JToken.Parse(File.ReadAllText(file)), type);
                else if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) ||
                         typeof(ScriptableObject).IsAssignableFrom(type)) return null;
                else
                {
                    asset = (Object)Serializer.New(type); // missing art: a blank placeholder
                    asset.name = path;
                    _cache[key] = asset;
                }
            }
            if (asset is GameObject go && type != typeof(GameObject) && type != typeof(Object)) return go.GetComponent(type);
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        static Object Read(string path, JToken json, Type type)
        {
            if (json["components"] == null && json["children"] == null && type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
                return _cache[path] = json["type"] is JValue && json["fields"] is JObject ? Inline((JObject)json, type, path) : Asset(type, json, path);
            var fill = new List<(Component, JToken)>();
            var root = Node((JObject)json, null, fill);
            _cache[path] = root;
            var outer = ObjectReference.Prefab;
            ObjectReference.Prefab = root;
            try
            {
                foreach (var (component, fields) in fill)
                {
                    JsonUtility.Populate(fields, component);
                    Serializer.FillDefaults(component);
                }
            }
            finally { ObjectReference.Prefab = outer; }
            return root;
        }

        // A prefab node: {"name", "active", "position": [x,y,z], "components": [{"type", "enabled", "fields"}], "children": [...]}
        static GameObject Node(JObject node, Transform parent, List<(Component, JToken)> fill)
        {
            var go = new GameObject((string)node["name"] ?? "GameObject", true) { _activeSelf = (bool?)node["active"] ?? true };
            if (parent != null) go.transform.SetParent(parent, false);
            if (node["position"] is JArray p) go.transform.localPosition = new Vector3((float)p[0], (float)p[1], (float)p[2]);
            var claimed = new List<Component>();
            foreach (var c in node["components"] ?? new JArray())
            {
                var type = FindType((string)c["type"]);
                var component = go._components.FirstOrDefault(x => x.GetType() == type && !claimed.Contains(x)) ?? go.AddComponent(type);
                claimed.Add(component);
                if (c["enabled"] != null) ((Behaviour)component)._enabled = (bool)c["enabled"];
                if (c["fields"] != null) fill.Add((component, c["fields"]));
            }
            foreach (JObject child in node["children"] ?? new JArray()) Node(child, go.transform, fill);
            return go;
        }

        internal static Object Inline(JObject node, Type type, string name = "") => Asset(FindType((string)node["type"]), node["fields"], name);

        static Object Asset(Type type, JToken fields, string path)
        {
            var asset = (ScriptableObject)Serializer.New(type);
            asset.name = Path.GetFileName(path);
            if (fields != null) JsonUtility.Populate(fields, asset);
            Serializer.FillDefaults(asset);
            Host.Call(asset, "Awake");
            Host.Call(asset, "OnEnable");
            return asset;
        }

        // An Object named in a JSON field: "." or "./A/B" inside the prefab being loaded, else another asset's path.
        internal static Object Resolve(string path, Type type, GameObject prefab)
        {
            if (prefab == null || path != "." && !path.StartsWith("./")) return Load(path, type);
            var t = prefab.transform;
            foreach (var part in path.Substring(1).Split('/', StringSplitOptions.RemoveEmptyEntries))
                t = t._children.FirstOrDefault(c => c.name == part) ?? throw new ArgumentException("No " + path + " in " + prefab.name);
            return type == typeof(GameObject) || type == typeof(Object) ? t.gameObject : t.gameObject.GetComponent(type);
        }

        static Type FindType(string name)
        {
            if (_types.TryGetValue(name, out var found)) return found;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                found = types.FirstOrDefault(x => (x.FullName == name || x.Name == name) && typeof(Object).IsAssignableFrom(x));
                if (found != null) return _types[name] = found;
            }
            throw new TypeLoadException("No engine object type named " + name);
        }
    }
}
