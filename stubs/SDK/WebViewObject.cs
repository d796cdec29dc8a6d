// Stand-in for unity-webview's WebViewObject: records the callback, URL, margins and visibility instead of showing a page.
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    public delegate void Callback(string msg);

    public Callback callback;
    public string url;
    public int[] margins = new int[4];
    public bool visibility;

    public void Init(Callback cb)
    {
        callback = cb;
    }

    public void LoadURL(string url)
    {
        this.url = url;
    }

    public void SetMargins(int left, int top, int right, int bottom)
    {
        margins = new[] { left, top, right, bottom };
    }

    public void SetVisibility(bool v)
    {
        visibility = v;
    }
}
