// Part of the plain stand-in for the Unity engine (headless): assets by path. Art is not here, so an asset is a
// blank placeholder of the asked type; a TextAsset is read from <AppContext.BaseDirectory>/Resources/<path>.*.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        static Object Load(string path, Type type)
        {
            if (loaded.TryGetValue((path, type), out var asset) && !Object.IsNull(asset)) return asset;
            asset = Create(path, type);
            if (asset != null) { asset.name = Path.GetFileName(path); loaded[(path, type)] = asset; }
            return asset;
        }

        static Object Create(string path, Type type)
        {
            string file = DataFile(path);
            if (type == typeof(TextAsset) || (type == typeof(Object) && file != null))
                return file == null ? null : new TextAsset(File.ReadAllBytes(file));
            // A missing asset still gives a blank object of the asked type here, except a
            // TextAsset, unlike Unity, which returns null.
            if (type == typeof(Object) || type == typeof(GameObject)) return new GameObject(Path.GetFileName(path), true);
            if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(4, 4), new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0.5f));
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(4, 4);
            return (Object)Activator.CreateInstance(type, true);
        }

        static string DataFile(string path)
        {
            var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f).FirstOrDefault();
        }

        /// <summary>
        /// This frees nothing in this stub, unlike Unity, which unloads assets no longer
        /// referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        internal static void Reset() { loaded.Clear(); }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(byte[] data) { this.data = data; }

        public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
        public byte[] bytes { get { return data; } }
    }
}
