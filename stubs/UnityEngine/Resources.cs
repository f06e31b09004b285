// Stand-in for Unity's Resources: the objects the host registers (Engine.RegisterResource) and
// the text files of a Resources folder beside the program, which come back as TextAssets.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            if (!assets.TryGetValue(path, out asset))
            {
                asset = LoadTextFile(path);
            }
            return asset;
        }

        /// <summary>
        /// A prefab asked for by a component type gives that component of its root.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Load(path);
            GameObject go = asset as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                return go.GetComponent(systemTypeInstance);
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>
        /// The scene's objects of the type, inactive ones included.
        /// </summary>
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                found.AddRange(go.GetComponents(type));
            }
            return found.ToArray();
        }

        private static Object LoadTextFile(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
            if (files.Length == 0)
            {
                return null;
            }
            TextAsset text = new TextAsset(File.ReadAllBytes(files[0]));
            text.name = Path.GetFileName(path);
            return text;
        }
    }
}
