// Part of the Unity engine stand-in: reads a prefab of the shipped data (a GameObject tree in JSON: each
// object's "name", "active", "components" by "m_Script" with their serialized fields, and "children")
// into an asset GameObject, and resolves the in-prefab references of its fields ("#" = the root,
// "#A/B" = the object B under the root's child A; "#A/B:Class" names the component a field of any
// component type takes).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UnityEngine.StandIn
{
    internal static class PrefabReader
    {
        /// <summary>The root of the prefab whose fields are being read; "#" references start from it.</summary>
        private static GameObject reading;

        /// <summary>A file with no "m_Script" and with components or children is a prefab.</summary>
        internal static bool IsPrefab(JObject data)
        {
            return data["m_Script"] == null && (data["components"] != null || data["children"] != null);
        }

        /// <summary>Builds the prefab (an asset: in no scene, no messages), hands its root to loaded (so that a
        /// reference back to its path finds it), then reads its components' fields.</summary>
        internal static GameObject Read(JObject data, string name, Action<GameObject> loaded)
        {
            var fields = new List<KeyValuePair<Component, JObject>>();
            var wasCreatingAssets = Host.CreatingAssets;
            Host.CreatingAssets = true;
            GameObject root;
            try
            {
                root = Build(data, name, fields);
            }
            finally
            {
                Host.CreatingAssets = wasCreatingAssets;
            }
            loaded(root);
            var outer = reading;
            reading = root;
            try
            {
                foreach (var entry in fields)
                {
                    JsonUtility.FromJsonOverwrite(entry.Value.ToString(), entry.Key);
                }
            }
            finally
            {
                reading = outer;
            }
            return root;
        }

        private static GameObject Build(JObject data, string name, List<KeyValuePair<Component, JObject>> fields)
        {
            var gameObject = new GameObject((string)data["name"] ?? name);
            foreach (var entry in (data["components"] ?? new JArray()).OfType<JObject>())
            {
                var script = (string)entry["m_Script"];
                var type = Resources.FindType(script, typeof(Component));
                if (type == null)
                {
                    Debug.LogError("The referenced script (" + script + ") on " + gameObject.name + " is missing!");
                    continue;
                }
                var component = type == typeof(Transform) ? gameObject.transform : gameObject.AddComponentInternal(type);
                if (component is Behaviour behaviour && entry["m_Enabled"] != null)
                {
                    behaviour.enabled = (bool)entry["m_Enabled"];
                }
                fields.Add(new KeyValuePair<Component, JObject>(component, entry));
            }
            foreach (var component in gameObject.ComponentList.ToList())
            {
                foreach (var required in component.GetType().GetCustomAttributes(typeof(RequireComponent), true).Cast<RequireComponent>())
                {
                    foreach (var requiredType in required.Types.Where(t => t != null && gameObject.GetComponent(t) == null))
                    {
                        gameObject.AddComponentInternal(requiredType);
                    }
                }
            }
            foreach (var child in (data["children"] ?? new JArray()).OfType<JObject>())
            {
                Build(child, "GameObject", fields).transform.SetParent(gameObject.transform, false);
            }
            if (data["active"] != null && !(bool)data["active"])
            {
                gameObject.SetActive(false);
            }
            return gameObject;
        }

        /// <summary>The object of an in-prefab reference, as the field's type asks: the GameObject, or its
        /// component of that type (Transform included).</summary>
        internal static Object Resolve(string path, Type type)
        {
            if (reading == null)
            {
                return null;
            }
            // A field that may hold any component names the component's class after a colon ("#A/B:Class").
            var colon = path.IndexOf(':');
            if (colon > 0)
            {
                type = Resources.FindType(path.Substring(colon + 1), typeof(Component)) ?? type;
                path = path.Substring(0, colon);
            }
            var target = reading.transform;
            foreach (var name in path.Substring(1).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                target = target.Children.FirstOrDefault(child => child.name == name);
                if (target == null)
                {
                    Debug.LogError("The prefab " + reading.name + " has no object " + path);
                    return null;
                }
            }
            if (type.IsAssignableFrom(typeof(GameObject)))
            {
                return target.gameObject;
            }
            return typeof(Component).IsAssignableFrom(type) ? target.gameObject.GetComponent(type) : null;
        }
    }
}
