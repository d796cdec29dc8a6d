// Stand-in for NGUI's UIRect, UIWidget, UIPanel and the widgets src uses: they keep their values, no rendering.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    protected virtual void OnEnable() { }

    protected virtual void OnStart() { }

    protected virtual void OnUpdate() { }

    void Start()
    {
        OnStart();
    }

    void Update()
    {
        OnUpdate();
    }
}

public class UIWidget : UIRect
{
    public Color color = new Color(1f, 1f, 1f, 1f);
    public int width = 100;
    public int height = 100;

    /// <summary>
    /// MakePixelPerfect does nothing in this stub, unlike NGUI, where it adjusts the widget to
    /// whole pixels.
    /// </summary>
    public virtual void MakePixelPerfect() { }

    bool mChanged;

    public virtual void MarkAsChanged() { mChanged = true; }

    public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols) { }

    // As the panel does late in the frame: a widget marked as changed fills its geometry again.
    void LateUpdate()
    {
        if (!mChanged) return;
        mChanged = false;
        OnFill(new BetterList<Vector3>(), new BetterList<Vector2>(), new BetterList<Color>());
    }
}

public class UIPanel : UIRect
{
    public int depth;
    public Vector2 clipOffset;
}

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
        Outline8,
    }

    string mText = "";
    public int fontSize = 16;
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
    public Effect effectStyle = Effect.None;
    public Color effectColor = new Color(0f, 0f, 0f, 1f);

    public string text
    {
        get { return mText; }
        set
        {
            if (mText == value) return;
            mText = value ?? "";
            MarkAsChanged();
        }
    }

    // One quad per visible character, with one copy per effect pass ahead of the text itself, as NGUI lays them out.
    public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols)
    {
        int passes = effectStyle == Effect.Shadow ? 2 : effectStyle == Effect.Outline ? 5 : effectStyle == Effect.Outline8 ? 9 : 1;
        for (int p = 0; p < passes; p++)
        {
            Color c = p == passes - 1 ? color : effectColor;
            float x = 0f;
            foreach (char ch in mText)
            {
                if (!char.IsWhiteSpace(ch))
                {
                    // Each non-space character becomes a square quad fontSize wide in this stub,
                    // unlike NGUI, which takes each glyph's size and place from the font. For
                    // example, "ab" at fontSize 16 gives quads at x 0 and x 16.
                    verts.Add(new Vector3(x, 0f, 0f));
                    verts.Add(new Vector3(x, fontSize, 0f));
                    verts.Add(new Vector3(x + fontSize, fontSize, 0f));
                    verts.Add(new Vector3(x + fontSize, 0f, 0f));
                    uvs.Add(new Vector2(0f, 0f));
                    uvs.Add(new Vector2(0f, 1f));
                    uvs.Add(new Vector2(1f, 1f));
                    uvs.Add(new Vector2(1f, 0f));
                    for (int k = 0; k < 4; k++) cols.Add(c);
                }
                x += fontSize;
            }
        }
    }
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UITexture : UIWidget
{
}
