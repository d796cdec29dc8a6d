// Stand-in for Unity's WWW, WWWForm and AssetBundle (UnityEngine): no sockets; in-process servers registered by URL prefix (bundles take a few frames), file:// reads files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        public readonly Dictionary<string, string> fields = new Dictionary<string, string>();

        public void AddField(string fieldName, string value) => fields[fieldName] = value;
        public string Field(string fieldName) => fields.TryGetValue(fieldName, out string v) ? v : null;
    }

    public sealed class WWW : IDisposable
    {
        static readonly List<KeyValuePair<string, Func<WWW, string>>> servers = new List<KeyValuePair<string, Func<WWW, string>>>();
        static readonly List<KeyValuePair<string, Func<WWW, AssetBundle>>> bundleServers = new List<KeyValuePair<string, Func<WWW, AssetBundle>>>();
        public static readonly List<string> requests = new List<string>();

        public string url { get; }
        public WWWForm form { get; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public AssetBundle assetBundle { get; private set; }
        // A bundle from the CDN stand-in arrives over a few frames, its progress rising to 1; other answers are done at once.
        const int bundleFrames = 3;
        int doneFrame;
        public bool isDone => Time.frameCount >= doneFrame;
        public float progress => isDone ? 1f : 1f - (doneFrame - Time.frameCount) / (float)bundleFrames;

        public string text => Encoding.UTF8.GetString(bytes);

        public static void RegisterServer(string urlPrefix, Func<WWW, string> answer) => servers.Add(new KeyValuePair<string, Func<WWW, string>>(urlPrefix, answer));

        public static void RegisterBundleServer(string urlPrefix, Func<WWW, AssetBundle> answer) => bundleServers.Add(new KeyValuePair<string, Func<WWW, AssetBundle>>(urlPrefix, answer));

        public WWW(string url) : this(url, null, false)
        {
        }

        public WWW(string url, WWWForm form) : this(url, form, false)
        {
        }

        WWW(string url, WWWForm form, bool bundleFirst)
        {
            this.url = url;
            this.form = form;
            requests.Add(url);
            try
            {
                if (!(bundleFirst && AnswerBundle()) && !AnswerText() && !AnswerBundle())
                    Fail();
            }
            catch (Exception e)
            {
                error = e.Message;
                bytes = new byte[0];
                assetBundle = null;
            }
        }

        static Func<WWW, T> Match<T>(List<KeyValuePair<string, Func<WWW, T>>> list, string url)
        {
            Func<WWW, T> best = null;
            int bestLength = -1;
            foreach (KeyValuePair<string, Func<WWW, T>> s in list)
                if (url.StartsWith(s.Key, StringComparison.Ordinal) && s.Key.Length > bestLength)
                {
                    best = s.Value;
                    bestLength = s.Key.Length;
                }
            return best;
        }

        bool AnswerText()
        {
            Func<WWW, string> answer = Match(servers, url);
            if (answer is null)
                return false;
            bytes = Encoding.UTF8.GetBytes(answer(this) ?? "");
            return true;
        }

        bool AnswerBundle()
        {
            Func<WWW, AssetBundle> answer = Match(bundleServers, url);
            if (answer is null)
                return false;
            assetBundle = answer(this);
            doneFrame = Time.frameCount + bundleFrames;
            return true;
        }

        void Fail()
        {
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = Uri.UnescapeDataString(url.Substring(7));
                if (File.Exists(path))
                    bytes = File.ReadAllBytes(path);
                else
                    error = "Couldn't open file " + path;
            }
            else
                error = "Could not resolve host";
        }

        /// <summary>
        /// The version argument is ignored and nothing is cached here, while Unity uses the version
        /// to decide whether a cached bundle can be reused.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url, null, true);

        public void Dispose()
        {
        }
    }

    public class AssetBundle : Object
    {
        // Assets a server put in the bundle; any other name gives a blank placeholder.
        public readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public AssetBundle(string name) => m_name = name;

        public Object LoadAsset(string name, Type type)
        {
            if (assets.TryGetValue(name, out Object o) && type.IsInstanceOfType(o))
                return o;
            // A name that is missing, or present with another type, gets a placeholder here, where
            // Unity's LoadAsset returns null.
            return Resources.Placeholder(type, Path.GetFileNameWithoutExtension(name), null, null);
        }

        /// <summary>
        /// Does nothing here, unlike Unity, which releases the bundle and, when asked, the objects
        /// loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }
}
