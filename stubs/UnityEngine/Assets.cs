// Stand-in for Unity's asset loading and serialization: Resources reads JSON files from Resources/
// in the output folder (prefabs, assets and their serialized fields), and Instantiate copies them.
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
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type) { return Assets.Load(path, type); }
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Assets.Root, path);
            if (!Directory.Exists(folder)) return new T[0];
            return Directory.GetFiles(folder, "*.json", SearchOption.AllDirectories).OrderBy(f => f)
                .Select(f => Load<T>(Path.GetRelativePath(Assets.Root, f)[..^5].Replace('\\', '/'))).Where(a => a != null).ToArray();
        }
    }

    internal static class Assets
    {
        internal static bool Building;
        internal static readonly Dictionary<string, Object> Cache = new Dictionary<string, Object>();
        internal static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        internal static Object Load(string path, Type type)
        {
            if (!Cache.TryGetValue(path, out Object asset))
            {
                string file = Path.Combine(Root, path + ".json");
                // A missing file gives an empty Texture2D, Sprite or AudioClip here, while Unity's
                // Resources.Load returns null for a path with no asset.
                if (File.Exists(file)) asset = Parse(JsonDocument.Parse(File.ReadAllText(file)).RootElement);
                else if (typeof(Texture).IsAssignableFrom(type) || type == typeof(Sprite) || type == typeof(AudioClip))
                    asset = (Object)Activator.CreateInstance(type == typeof(Texture) ? typeof(Texture2D) : type);
                else return null;
                asset.name = Path.GetFileName(path);
                Cache[path] = asset;
            }
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        static Object Parse(JsonElement json)
        {
            if (!json.TryGetProperty("$type", out JsonElement typeName)) return BuildPrefab(json);
            Type type = FindType(typeName.GetString());
            Object asset = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type, true);
            SetFields(asset, json, null);
            return asset;
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        // By full name first, else by simple name, so "Item" is the game's and not a nested one;
        // assets are engine objects, so "Transform" is Unity's and not a test runner's.
        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            return types[name] = assemblies.Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
                ?? assemblies.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name && !t.IsNested && typeof(Object).IsAssignableFrom(t))
                ?? throw new TypeLoadException(name);
        }

        // Objects made meanwhile are an asset's, not live ones.
        static GameObject WhileBuilding(Func<GameObject> build)
        {
            bool was = Building;
            Building = true;
            try { return build(); }
            finally { Building = was; }
        }

        static GameObject BuildPrefab(JsonElement json)
        {
            var fields = new List<(Component, JsonElement)>();
            GameObject root = WhileBuilding(() => Build(json, null, fields));
            foreach (var (component, data) in fields) SetFields(component, data, component.gameObject);
            return root;
        }

        static GameObject Build(JsonElement json, Transform parent, List<(Component, JsonElement)> fields)
        {
            GameObject go = new GameObject(json.TryGetProperty("name", out JsonElement n) ? n.GetString() : "GameObject");
            go.transform.SetParent(parent, false);
            if (json.TryGetProperty("active", out JsonElement active)) go.selfActive = active.GetBoolean();
            if (json.TryGetProperty("layer", out JsonElement layer)) go.layer = LayerMask.NameToLayer(layer.GetString());
            if (json.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
            if (json.TryGetProperty("components", out JsonElement components))
                foreach (JsonElement c in components.EnumerateArray())
                {
                    Type type = FindType(c.GetProperty("$type").GetString());
                    fields.Add((type == typeof(Transform) ? go.transform : go.GetComponent(type) ?? go.AddComponent(type), c));
                }
            if (json.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray()) Build(child, go.transform, fields);
            return go;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))
                        yield return f;
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Dictionary classes outside System, such as UDictionary, pass as serializable here
            // and are read and copied as dictionaries by Convert and Copy, while Unity's
            // serializer keeps no dictionary contents.
            if (typeof(Delegate).IsAssignableFrom(t) || (t.Namespace ?? "").StartsWith("System")) return false;
            return t.IsSerializable || (t.IsValueType && t.Namespace == "UnityEngine");
        }

        // Serialized fields as Unity leaves them: no null string, array, list or serializable class.
        internal static void FillDefaults(object target, int depth = 0)
        {
            if (depth > 5) return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null || typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (!t.IsAbstract && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                {
                    object value = Activator.CreateInstance(t, true);
                    FillDefaults(value, depth + 1);
                    f.SetValue(target, value);
                }
            }
        }

        // Only the fields the data names; an object field left out stays null, as in Unity.
        static void SetFields(object target, JsonElement json, GameObject owner)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
                if (json.TryGetProperty(f.Name, out JsonElement value)) f.SetValue(target, Convert(value, f.FieldType, owner));
            if (target is Behaviour b && json.TryGetProperty("enabled", out JsonElement enabled)) b.enabled = enabled.GetBoolean();
        }

        static object Convert(JsonElement v, Type t, GameObject owner)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (t == typeof(string)) return v.GetString();
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt32());
            if (t.IsPrimitive) return System.Convert.ChangeType(v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False ? v.GetBoolean() : v.GetDouble(), t);
            if (typeof(Object).IsAssignableFrom(t))
            {
                string path = v.GetString();
                if (!path.StartsWith("#")) return Load(path, t);
                // "#Name": the named object under the field's owner, else anywhere in its prefab.
                GameObject found = owner.GetComponentsInChildren<Transform>(true).Concat(owner.transform.root.GetComponentsInChildren<Transform>(true))
                    .First(x => x.name == path.Substring(1)).gameObject;
                return t == typeof(GameObject) ? found : found.GetComponent(t);
            }
            if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                IList items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (JsonElement e in v.EnumerateArray()) items.Add(Convert(e, element, owner));
                if (!t.IsArray) return items;
                Array array = Array.CreateInstance(element, items.Count);
                items.CopyTo(array, 0);
                return array;
            }
            if (v.ValueKind == JsonValueKind.Array)
            {
                float[] numbers = v.EnumerateArray().Select(e => e.GetSingle()).ToArray();
                return Activator.CreateInstance(t, numbers.Cast<object>().ToArray());
            }
            object result = Activator.CreateInstance(t, true);
            if (result is IDictionary dictionary)
            {
                Type[] kv = t.BaseType.GetGenericArguments();
                foreach (JsonProperty p in v.EnumerateObject())
                    dictionary[kv[0].IsEnum ? Enum.Parse(kv[0], p.Name) : System.Convert.ChangeType(p.Name, kv[0])] = Convert(p.Value, kv[1], owner);
            }
            else { FillDefaults(result); SetFields(result, v, owner); }
            return result;
        }

        // Instantiate: copies the hierarchy and its serialized fields, pointing references inside
        // the copied hierarchy at their copies, then wakes the copy.
        internal static Object Clone(Object original, Transform parent)
        {
            if (original is ScriptableObject so)
            {
                ScriptableObject copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                foreach (FieldInfo f in SerializedFields(so.GetType())) f.SetValue(copy, Copy(f.GetValue(so), null));
                copy.name = so.name + "(Clone)";
                return copy;
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = WhileBuilding(() => CloneTree(source, null, map));
            root.name = source.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component c)
                {
                    foreach (FieldInfo f in SerializedFields(c.GetType())) f.SetValue(pair.Value, Copy(f.GetValue(c), map));
                    if (c is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
                }
            foreach (Transform t in root.GetComponentsInChildren<Transform>(true)) { t.gameObject.isPrefab = false; Loop.Register(t.gameObject); }
            root.transform.SetParent(parent, false);
            if (root.activeInHierarchy) Loop.Activate(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            map[source] = go;
            go.selfActive = source.selfActive;
            go.layer = source.layer;
            go.tag = source.tag;
            go.transform.SetParent(parent, false);
            foreach (Component c in source.components)
                map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map != null && map.TryGetValue(o, out Object copy) ? copy : o;
            Type t = value.GetType();
            if (value is Array array)
            {
                Array result = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(Copy(array.GetValue(i), map), i);
                return result;
            }
            object clone = Activator.CreateInstance(t, true);
            if (value is IDictionary d) foreach (DictionaryEntry e in d) ((IDictionary)clone)[e.Key] = Copy(e.Value, map);
            else if (value is IList list) foreach (object item in list) ((IList)clone).Add(Copy(item, map));
            else foreach (FieldInfo f in SerializedFields(t)) f.SetValue(clone, Copy(f.GetValue(value), map));
            return clone;
        }
    }
}
