// Part of the stand-in for the Unity engine: loads assets from the game's Resources folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    // Text from path.json or path.txt, prefabs from path.prefab (built dormant, cached), and blank
    // placeholders named after the path for Sprite, Texture2D and AudioClip at any path.
    public static class Resources
    {
        private static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        internal static Object Load(string path, Type type)
        {
            if (type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(AudioClip))
            {
                string key = type.Name + ":" + path;
                if (!placeholders.TryGetValue(key, out Object o) || !o)
                {
                    Texture2D tex = new Texture2D(64, 64) { name = path };
                    o = placeholders[key] = type == typeof(Texture2D) ? tex
                        : type == typeof(Sprite) ? Sprite.Create(tex, new Rect(0f, 0f, 64f, 64f), new Vector2(0.5f, 0.5f))
                        : (Object)new AudioClip { name = path };
                }
                return o;
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                Object prefab = type == typeof(Object) ? PrefabLoader.Load(path) : null;
                string file = Path.Combine(Engine.ResourcesPath, path);
                string found = File.Exists(file + ".json") ? file + ".json" : File.Exists(file + ".txt") ? file + ".txt" : null;
                return prefab ?? (found == null ? null : new TextAsset(File.ReadAllText(found)) { name = path });
            }
            GameObject go = typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject) ? PrefabLoader.Load(path) : null;
            return type == typeof(GameObject) || go == null ? go : go.GetComponent(type);
        }
    }
}
