// Stand-in for NGUI's NGUIMath and NGUIText.Alignment: widget bounds from positions and sizes.
using UnityEngine;

public static class NGUIMath
{
    // Bounds of every active widget under t (t included), each centred on its position.
    public static Bounds CalculateAbsoluteWidgetBounds(Transform t)
    {
        UIWidget[] widgets = t.gameObject.GetComponentsInChildren<UIWidget>(false);
        if (widgets.Length == 0) return new Bounds(t.position, Vector3.zero);
        float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
        foreach (UIWidget w in widgets)
        {
            Vector3 p = w.transform.position;
            minX = System.Math.Min(minX, p.x - w.width * 0.5f);
            maxX = System.Math.Max(maxX, p.x + w.width * 0.5f);
            minY = System.Math.Min(minY, p.y - w.height * 0.5f);
            maxY = System.Math.Max(maxY, p.y + w.height * 0.5f);
        }
        return new Bounds(new Vector3((minX + maxX) * 0.5f, (minY + maxY) * 0.5f, t.position.z), new Vector3(maxX - minX, maxY - minY, 0f));
    }
}

public static class NGUIText
{
    public enum Alignment
    {
        Automatic,
        Left,
        Center,
        Right,
    }
}
