// Stand-in for unity-webview's WebViewObject: records the URL and margins instead of showing a page.
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    public delegate void Callback(string msg);

    public string url;
    public int[] margins = new int[4];

    public void Init(Callback cb)
    {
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
    }
}
