// Stand-in for the asset-bundle CDN (Strings.URL_ASSETBUNDLE): serves a blank engine AssetBundle for each <Name>.assetBundle the game downloads.
using System;
using UnityEngine;

public static class BundleServer
{
    // The bundles PopupResourceDownload fetches.
    static readonly string[] names = { "Background", "BGM", "BOOK", "SONG", "ETCVOICE", "Illust", "LookChange", "Share" };

    public static void Register(string urlPrefix)
    {
        WWW.RegisterBundleServer(urlPrefix, Answer);
    }

    static AssetBundle Answer(WWW www)
    {
        string file = www.url.Substring(www.url.LastIndexOf('/') + 1);
        string name = file.EndsWith(".assetBundle") ? file.Substring(0, file.Length - ".assetBundle".Length) : file;
        if (Array.IndexOf(names, name) < 0)
        {
            throw new Exception("404 Not Found: " + file);
        }
        return new AssetBundle(name);
    }
}
