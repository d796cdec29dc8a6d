// Stand-in for Unity's Resources and asset types (UnityEngine): files under Resources.root, TextAsset, AudioClip; blank placeholders for art.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_bytes;

        internal TextAsset(byte[] data) => m_bytes = data;

        public byte[] bytes => m_bytes;

        public string text
        {
            get
            {
                int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
            }
        }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Unlike Unity's read-only AudioClip.length, which comes from the decoded audio, this
        /// length can be set and defaults to one second for any file that is not a readable WAV.
        /// </summary>
        public float length { get; set; } = 1f;

        // Length from a WAV header (byte rate and data chunk size), else null.
        internal static float? WavLength(byte[] d)
        {
            if (d is null || d.Length < 12 || Encoding.ASCII.GetString(d, 0, 4) != "RIFF" || Encoding.ASCII.GetString(d, 8, 4) != "WAVE")
                return null;
            int byteRate = 0;
            for (int p = 12; p + 8 <= d.Length;)
            {
                string id = Encoding.ASCII.GetString(d, p, 4);
                int size = BitConverter.ToInt32(d, p + 4);
                if (id == "fmt " && p + 16 <= d.Length)
                    byteRate = BitConverter.ToInt32(d, p + 16);
                if (id == "data" && byteRate > 0)
                    return (float)size / byteRate;
                p += 8 + size + (size & 1);
            }
            return null;
        }
    }

    public static class Resources
    {
        static string m_root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly string[] textExtensions = { ".txt", ".xml", ".csv", ".json", ".bytes", ".html", ".htm", ".yaml" };

        public static string root
        {
            get { return m_root; }
            set
            {
                m_root = value;
                loaded.Clear();
            }
        }

        internal static void ClearCache() => loaded.Clear();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            string file = FindFile(path, type);
            if (file is null)
                return null;
            string key = file + "|" + type.FullName;
            if (loaded.TryGetValue(key, out Object cached) && cached)
                return cached;
            Object o = Placeholder(type, Path.GetFileNameWithoutExtension(file), Path.GetExtension(file).ToLowerInvariant(), File.ReadAllBytes(file));
            loaded[key] = o;
            return o;
        }

        /// <summary>
        /// Nothing is unloaded and the load cache is kept, unlike Unity, which frees assets nothing
        /// references anymore.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        // Case-insensitive lookup of "<path>.*", preferring an extension that suits the type.
        static string FindFile(string path, Type type)
        {
            string dir = m_root;
            string[] parts = path.Replace('\\', '/').Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return null;
            for (int i = 0; i < parts.Length - 1; i++)
            {
                if (!Directory.Exists(dir))
                    return null;
                dir = Array.Find(Directory.GetDirectories(dir), d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase));
                if (dir is null)
                    return null;
            }
            if (!Directory.Exists(dir))
                return null;
            string last = parts[parts.Length - 1];
            List<string> matches = new List<string>();
            foreach (string f in Directory.GetFiles(dir))
                if (string.Equals(Path.GetFileNameWithoutExtension(f), last, StringComparison.OrdinalIgnoreCase) && !f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                    matches.Add(f);
            if (matches.Count == 0)
                return null;
            matches.Sort(StringComparer.Ordinal);
            bool wantText = type == typeof(TextAsset);
            string best = matches.Find(f => Array.IndexOf(textExtensions, Path.GetExtension(f).ToLowerInvariant()) >= 0 == wantText);
            return best ?? (wantText ? null : matches[0]);
        }

        // A loaded asset of the given type: TextAsset with the file's bytes, else a blank object named after the file.
        internal static Object Placeholder(Type type, string name, string extension, byte[] data)
        {
            // Only TextAsset gets the file's bytes and AudioClip its WAV length. A loaded
            // GameObject comes back empty, and other engine types come back default-constructed,
            // whereas Unity returns the imported asset's contents.
            Object o;
            if (type == typeof(TextAsset) || (type == typeof(Object) && Array.IndexOf(textExtensions, extension) >= 0))
                o = new TextAsset(data ?? new byte[0]);
            else if (type == typeof(AudioClip))
                o = new AudioClip { length = AudioClip.WavLength(data) ?? 1f };
            else if (type == typeof(Sprite))
            {
                Texture2D tex = (Texture2D)Placeholder(typeof(Texture2D), name, extension, data);
                o = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            }
            else if (type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(Object))
            {
                // The image is never decoded, so a texture stays blank. It takes the PNG header's
                // size, or 1 by 1 for other formats, unlike Unity, which loads the imported
                // pixels.
                int w = 1, h = 1;
                if (data is not null && data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
                {
                    w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                    h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                }
                o = new Texture2D(w, h);
            }
            else if (type == typeof(GameObject))
                o = new GameObject(name, true);
            else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) is not null && !typeof(Component).IsAssignableFrom(type))
                o = (Object)Activator.CreateInstance(type);
            else
                return null;
            o.m_name = name;
            return o;
        }
    }
}
