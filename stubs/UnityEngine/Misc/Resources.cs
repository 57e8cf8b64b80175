// Stand-in for UnityEngine.Resources. Text assets are read from Assets/Resources beside the binaries
// (Application.dataPath); the art and sound are missing, so loading them gives a blank placeholder
// named after the asset (an AudioClip placeholder is 0 s long). The same path and type give the same
// object each time, as Unity's loaded assets do.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public partial class Resources
    {
        static readonly string[] textExtensions = { ".txt", ".csv", ".json", ".bytes", ".xml", ".html", ".htm", ".yaml" };
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>
        /// The kind of asset stored under a Resources path (a prefix), for untyped Load calls: Unity
        /// tells it from the asset file, which is missing here. A host may add entries.
        /// </summary>
        public static readonly Dictionary<string, Type> assetKinds = new Dictionary<string, Type>
        {
            { "Narration/", typeof(AudioClip) },
            { "UISound/", typeof(AudioClip) },
            { "UIText", typeof(Material) },
            { "TooltipLine", typeof(Material) },
        };

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path) || systemTypeInstance == null) return null;
            path = path.Replace('\\', '/').Trim('/');
            Type type = systemTypeInstance;
            string file = TextFile(path);
            if (file != null && type.IsAssignableFrom(typeof(TextAsset))) type = typeof(TextAsset);
            else if (type == typeof(Object)) type = KindOf(path);
            if (type == null || type == typeof(TextAsset) && file == null) return null;
            if (!Placeable(type)) return null;

            string key = type.FullName + "|" + path;
            if (loaded.TryGetValue(key, out Object cached) && cached != null) return cached;
            Object asset = type == typeof(TextAsset) ? new TextAsset(File.ReadAllBytes(file))
                : type == typeof(Material) ? new Material(Shader.Find("Standard"))
                : (Object)Activator.CreateInstance(type);
            asset.name = Path.GetFileName(path);
            loaded[key] = asset;
            return asset;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }

        static string TextFile(string path)
        {
            string basePath = Application.dataPath + "/Resources/" + path;
            foreach (string ext in textExtensions)
                if (File.Exists(basePath + ext)) return basePath + ext;
            return null;
        }

        static Type KindOf(string path)
        {
            Type best = null;
            int length = -1;
            foreach (var kv in assetKinds)
                if ((path == kv.Key.TrimEnd('/') || path.StartsWith(kv.Key, StringComparison.Ordinal)) && kv.Key.Length > length)
                {
                    best = kv.Value;
                    length = kv.Key.Length;
                }
            return best;
        }

        // Assets only: no scene objects (components, prefabs) and nothing abstract.
        static bool Placeable(Type type)
        {
            return typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Object)
                && !typeof(Component).IsAssignableFrom(type) && !typeof(GameObject).IsAssignableFrom(type)
                && (type == typeof(TextAsset) || type == typeof(Material) || type.GetConstructor(Type.EmptyTypes) != null);
        }
    }
}
