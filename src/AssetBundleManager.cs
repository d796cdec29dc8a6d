/*
 * Downloads Unity asset bundles through the WWW cache, one or several per coroutine, and keeps
 * each loaded bundle in a dictionary keyed by its path. Callers run the request methods as
 * coroutines and get results through the progress, complete and failed delegates. Setting isStop
 * ends a running download at its next frame. getObject searches the pooled bundles, and unloadPool
 * releases them all.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AssetBundleManager : Singleton<AssetBundleManager> {

    Dictionary<string, AssetBundle> assetPool = new Dictionary<string, AssetBundle>();
    public delegate void OnDownLoadProgress(float f, int index, int totalSize);
    public OnDownLoadProgress downloadProgress { get; set; }
    public delegate void OnDownLoadNotification();
    public OnDownLoadNotification downloadComplete { get; set; }
    public OnDownLoadNotification downloadFailed { get; set; }
    /// <summary>
    /// Checked once per frame during a download; each request method resets it to false once the
    /// cache is ready, so a stop set before that point is ignored.
    /// </summary>
    public bool isStop;
    public IEnumerator assetBundleRequest (string path, int version) {

        while (!Caching.ready) {
            yield return null;
        }

        isStop = false;

        // A path that is already pooled ends the coroutine at once, without calling
        // downloadComplete.
        if (assetPool.ContainsKey (path) == true) {
            yield break;
        }

        using (WWW asset = WWW.LoadFromCacheOrDownload (path, version)) {
            Debug.LogError ("에셋 로드 : " + asset.url);
            while (!asset.isDone) {
                float progress = asset.progress;
                if (progress > 0 && downloadProgress != null) {
                    downloadProgress (progress, 1, 1);
                }
                yield return null;
                if (isStop) {
                    if (downloadFailed != null)
                        downloadFailed ();
                    yield break;
                }
            }
            yield return asset;
            if (asset.error != null) {
                Debug.Log ("error: " + asset.error.ToString ());
                if (downloadFailed != null)
                    downloadFailed ();
                yield break;
            }

            // Only successful downloads are pooled, so after an error or a stop a later request
            // for the same path downloads it again.
            assetPool.Add (path, asset.assetBundle);
        }

        if (downloadComplete != null) {
            Debug.LogError ("다운로드 완료!");
            downloadComplete ();
        }
    }

    public IEnumerator assetBundleRequestArray (string[] path, int version) {
        while (!Caching.ready) {
            yield return null;
        }

        isStop = false;

        // Paths load one after another, and pooled paths still count in the index; for example,
        // with three paths where the first is pooled, progress is reported as 2 of 3 and then 3 of
        // 3.
        for (int i = 0; i < path.Length; i++) {
            if (assetPool.ContainsKey (path [i]) == true) {
                continue;
            }
            using (WWW asset = WWW.LoadFromCacheOrDownload (path [i], version)) {
                while (!asset.isDone) {
                    float progress = asset.progress;
                    if (progress > 0 && downloadProgress != null) {
                        downloadProgress (progress, i + 1, path.Length);
                    }
                    yield return null;
                    if (isStop) {
                        if (downloadFailed != null)
                            downloadFailed ();
                        yield break;
                    }
                }
                yield return asset;
                if (asset.error != null) {
                    Debug.Log ("error: " + asset.error.ToString ());
                    if (downloadFailed != null)
                        downloadFailed ();
                    // A failure ends the whole batch, but bundles loaded earlier in the array stay
                    // pooled.
                    yield break;
                }
                assetPool.Add (path [i], asset.assetBundle);
            }
        }
        if (downloadComplete != null) {
            downloadComplete ();
        }

    }

    /// <summary>
    /// Returns the first non-null match in dictionary enumeration order, or null when no pooled
    /// bundle holds the asset.
    /// </summary>
    public Object getObject (string name, System.Type type) {
        foreach (var pair in assetPool) {
            Object loaded = pair.Value.LoadAsset (name, type);
            if (loaded != null) {
                return loaded;
            }
        }
        return null;
    }

    public void unloadPool () {
        foreach (var asset in assetPool) {
            // Unload(false) frees the bundle but keeps objects already loaded from it.
            asset.Value.Unload (false);
        }
        assetPool.Clear ();
    }
}
