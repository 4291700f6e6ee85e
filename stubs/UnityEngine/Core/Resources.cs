// Stand-in for the Unity engine's Resources: assets by path. Assets are read from "<path>.json" under Host.ResourcesRoot: a file whose
// "m_Script" names a ScriptableObject class (or an engine asset class, as an animator controller) is that
// asset, read through JsonUtility; a file with "components" or "children" instead is a prefab (see
// PrefabReader); a TextAsset is the file "<path>.<any extension>" there.
// A path gives the same object each time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> LoadedFromFiles = new Dictionary<string, Object>();

        internal static void Reset()
        {
            LoadedFromFiles.Clear();
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>The asset at the path, as the type; a component type asks for that component of a prefab.</summary>
        internal static Object Load(string path, Type type)
        {
            var key = Normalize(path);
            if (LoadedFromFiles.TryGetValue(key, out var loaded) && loaded)
            {
                return AsType(loaded, type);
            }
            loaded = LoadFile(key, type);
            if (loaded != null)
            {
                LoadedFromFiles[key] = loaded;
            }
            return loaded != null ? AsType(loaded, type) : null;
        }

        public static ResourceRequest LoadAsync(string path)
        {
            return LoadAsync(path, typeof(Object));
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return LoadAsync(path, typeof(T));
        }

        private static ResourceRequest LoadAsync(string path, Type type)
        {
            return new ResourceRequest(() => Load(path, type));
        }

        /// <summary>Nothing is unloaded here; the operation completes on the next frame.</summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation(null, false);
        }

        private static string Normalize(string path)
        {
            return path.Replace('\\', '/').Trim('/');
        }

        private static Object AsType(Object asset, Type type)
        {
            if (type.IsInstanceOfType(asset))
            {
                return asset;
            }
            if (asset is GameObject prefab && typeof(Component).IsAssignableFrom(type))
            {
                return prefab.GetComponent(type);
            }
            return null;
        }

        private static Object LoadFile(string key, Type type)
        {
            if (type == typeof(TextAsset))
            {
                return LoadTextFile(key);
            }
            if (string.IsNullOrEmpty(Host.ResourcesRoot))
            {
                return null;
            }
            var file = Path.Combine(Host.ResourcesRoot, key + ".json");
            if (!File.Exists(file))
            {
                return null;
            }
            var data = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(file));
            if (PrefabReader.IsPrefab(data))
            {
                return PrefabReader.Read(data, Path.GetFileName(key), root => LoadedFromFiles[key] = root);
            }
            var named = FindType((string)data["m_Script"], type);
            if (named != null && typeof(Component).IsAssignableFrom(named))
            {
                return null;
            }
            if (named == null && (type.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(type)))
            {
                return null;
            }
            return CreateAsset(named ?? type, data.ToString(), Path.GetFileName(key));
        }

        /// <summary>The class of that full name, if it is the type or one of its subclasses and can be made.</summary>
        internal static Type FindType(string name, Type type)
        {
            if (name == null)
            {
                return null;
            }
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null && type.IsAssignableFrom(t) && !t.IsAbstract && t != typeof(GameObject));
        }

        /// <summary>An asset of the class with the JSON's fields (a ScriptableObject gets Awake and OnEnable).</summary>
        internal static Object CreateAsset(Type type, string json, string name)
        {
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            SerializedFields.FillDefaults(asset);
            JsonUtility.FromJsonOverwrite(json, asset);
            if (asset is ScriptableObject)
            {
                Messages.Call(asset, "Awake");
                Messages.Call(asset, "OnEnable");
            }
            return asset;
        }

        /// <summary>The file named after the path's last part, whatever its extension, read as it is.</summary>
        private static TextAsset LoadTextFile(string key)
        {
            if (string.IsNullOrEmpty(Host.ResourcesRoot))
            {
                return null;
            }
            var folder = Path.GetDirectoryName(Path.Combine(Host.ResourcesRoot, key));
            var fileName = Path.GetFileName(key);
            if (!Directory.Exists(folder))
            {
                return null;
            }
            var file = Directory.GetFiles(folder, fileName + ".*")
                .Where(f => Path.GetFileNameWithoutExtension(f) == fileName)
                .OrderBy(f => f, StringComparer.Ordinal)
                .FirstOrDefault();
            if (file == null)
            {
                return null;
            }
            return new TextAsset(File.ReadAllBytes(file)) { name = fileName };
        }
    }
}
