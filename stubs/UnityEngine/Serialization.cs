// Stand-in for the Unity engine (not rebuilt): the serializer: which fields are serialized, defaults, Instantiate's copy, JsonUtility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    static class Serializer
    {
        static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly Engine = typeof(Object).Assembly;

        internal static bool IsCore(Type t) => t == typeof(object) || t == typeof(Object) || t == typeof(Component) ||
            t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(Transform) || t == typeof(GameObject);

        // Public or [SerializeField], not static, readonly or [NonSerialized], of a type Unity serializes; base class fields first.
        internal static FieldInfo[] Fields(Type type)
        {
            if (_fields.TryGetValue(type, out var cached)) return cached;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && !IsCore(t); t = t.BaseType)
                list.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && IsSerializable(f.FieldType) && (f.IsPublic || f.IsDefined(typeof(SerializeField)))));
            return _fields[type] = list.ToArray();
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && IsPlain(t.GetElementType());
            return IsList(t) ? IsPlain(t.GetGenericArguments()[0]) : IsPlain(t);
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        /// <summary>
        /// A field declared as object counts as serializable in this stub, while Unity's serializer
        /// does not serialize fields of type object.
        /// </summary>
        static bool IsPlain(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(object) ||
            typeof(Object).IsAssignableFrom(t) || t.IsValueType && t.Assembly == Engine ||
            t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);

        static bool IsSerializableClass(Type t) => t.IsClass && !IsList(t) && !t.IsArray && t != typeof(string) && t != typeof(object) &&
            !typeof(Object).IsAssignableFrom(t);

        // What Unity's serializer does on creation: null strings, arrays, lists and [Serializable] objects are filled.
        internal static void FillDefaults(object target, int depth = 0)
        {
            if (depth > 10) return;
            foreach (var f in Fields(target.GetType()))
            {
                var t = f.FieldType;
                var v = f.GetValue(target);
                if (v == null)
                {
                    if (t == typeof(string)) v = "";
                    else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                    else if (IsList(t) || IsSerializableClass(t)) v = New(t);
                    else continue;
                    f.SetValue(target, v);
                }
                if (IsSerializableClass(t)) FillDefaults(v, depth + 1);
                else if (v is IList items)
                    foreach (var item in items)
                        if (item != null && IsSerializableClass(item.GetType())) FillDefaults(item, depth + 1);
            }
        }

        // Runs the constructor (so field initializers run) when there is a parameterless one, as Unity does.
        internal static object New(Type t) =>
            t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        internal static Object Instantiate(Object original)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var source = original as GameObject ?? (original as Component)?._go;
            if (source == null)
            {
                var copy = (Object)CopyValue(original, map, true);
                copy.name = original.name + "(Clone)";
                if (copy is ScriptableObject)
                {
                    Host.Call(copy, "Awake");
                    Host.Call(copy, "OnEnable");
                }
                return copy;
            }
            var pairs = new List<(Component, Component)>();
            GameObject root;
            Host._suspend++;
            try
            {
                root = CopyTree(source, null, map, pairs);
                root.name = source.name + "(Clone)";
                root.transform.localPosition = source.transform.position;
                root.transform.localRotation = source.transform.rotation;
                foreach (var (from, to) in pairs)
                {
                    CopyFields(from, to, map);
                    if (from is Behaviour b) ((Behaviour)to)._enabled = b._enabled;
                }
            }
            finally { Host._suspend--; }
            Host.RefreshTree(root);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(source.name) { _activeSelf = source._activeSelf };
            var t = go.transform;
            var s = source.transform;
            map[source] = go;
            map[s] = t;
            if (parent != null)
            {
                t._parent = parent;
                parent._children.Add(t);
            }
            t.localPosition = s.localPosition;
            t.localRotation = s.localRotation;
            t.localScale = s.localScale;
            foreach (var c in source._components)
            {
                if (c is Transform || c._destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy._go = go;
                go._components.Add(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var child in s._children) CopyTree(child._go, t, map, pairs);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map, false));
        }

        // Objects inside the copied tree are remapped, other Objects shared (a state machine behaviour is copied, as an
        // Animator's are); lists, arrays, [Serializable] objects and structs are copied.
        static object CopyValue(object value, Dictionary<object, object> map, bool copyObject)
        {
            if (value == null || value is string) return value;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            var t = value.GetType();
            if (value is Object && !copyObject && !(value is StateMachineBehaviour) || t.IsPrimitive || t.IsEnum ||
                t.IsValueType && t.Assembly == Engine || !(value is Object) && !IsSerializable(t))
                return value;
            if (value is Array a)
            {
                var array = Array.CreateInstance(t.GetElementType(), a.Length);
                for (var i = 0; i < a.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map, false), i);
                return array;
            }
            var copy = New(t);
            if (value is IList list)
                foreach (var item in list) ((IList)copy).Add(CopyValue(item, map, false));
            else
            {
                if (copy is Object) map[value] = copy;
                CopyFields(value, copy, map);
            }
            return copy;
        }
    }

    public static class JsonUtility
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            DateParseHandling = DateParseHandling.None,
            ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
        };

        public static string ToJson(object obj, bool prettyPrint = false) =>
            obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, Settings);

        public static T FromJson<T>(string json)
        {
            // Any target type is handed to Json.NET here, MonoBehaviour and ScriptableObject types
            // included, whereas Unity's FromJson throws for those and asks for FromJsonOverwrite.
            var result = JsonConvert.DeserializeObject<T>(json, Settings);
            if (result == null) throw new ArgumentException("JSON parse error: no value");
            return result;
        }

        internal static void Populate(JToken json, object target) =>
            JsonSerializer.Create(Settings).Populate(json.CreateReader(), target);
    }

    // Fields only (see Serializer.Fields); an auto-property's field goes by the property's name.
    class FieldResolver : DefaultContractResolver
    {
        protected override List<MemberInfo> GetSerializableMembers(Type objectType) =>
            Serializer.Fields(objectType).Cast<MemberInfo>().ToList();

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var p = base.CreateProperty(member, memberSerialization);
            p.Readable = p.Writable = true;
            if (member.Name.StartsWith("<")) p.PropertyName = member.Name.Substring(1, member.Name.IndexOf('>') - 1);
            var t = ((FieldInfo)member).FieldType;
            var item = t.IsArray ? t.GetElementType() : t.IsGenericType ? t.GetGenericArguments()[0] : null;
            if (typeof(Object).IsAssignableFrom(t)) p.Converter = ObjectReference.Instance;
            else if (item != null && typeof(Object).IsAssignableFrom(item)) p.ItemConverter = ObjectReference.Instance;
            return p;
        }
    }

    // An Object field in JSON: written as its instance id; read from an asset path or a path inside the prefab being
    // loaded ("." or "./A/B"), or from an inline {"type": ..., "fields": {...}} ScriptableObject.
    class ObjectReference : JsonConverter
    {
        internal static readonly ObjectReference Instance = new ObjectReference();
        [ThreadStatic] internal static GameObject Prefab;

        public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteStartObject();
            writer.WritePropertyName("instanceID");
            writer.WriteValue(value is Object o && o ? o.GetInstanceID() : 0);
            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.StartObject)
            {
                var node = JObject.Load(reader);
                return node["type"] == null ? null : Resources.Inline(node, objectType);
            }
            return reader.TokenType == JsonToken.String ? Resources.Resolve((string)reader.Value, objectType, Prefab) : null;
        }
    }
}
