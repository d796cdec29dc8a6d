// Stand-in for NGUI's UIButton, UIGrid, UIInput, UISlider and TweenAlpha: they keep their values.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    bool mIsEnabled = true;
    Color mDefaultColor = new Color(1f, 1f, 1f, 1f);
    Sprite mNormalSprite2D;

    // Run on a click (the OnClick message) while the button is enabled.
    public List<Action> onClick = new List<Action>();

    public bool isEnabled
    {
        get { return enabled && mIsEnabled; }
        set { mIsEnabled = value; }
    }

    // Like NGUI's tween target, the widget on the button's own object shows the colour and sprite.
    public Color defaultColor
    {
        get { return mDefaultColor; }
        set
        {
            mDefaultColor = value;
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) w.color = value;
        }
    }

    public Sprite normalSprite2D
    {
        get { return mNormalSprite2D; }
        set
        {
            mNormalSprite2D = value;
            UI2DSprite s = GetComponent<UI2DSprite>();
            if (s != null) s.sprite2D = value;
        }
    }

    void OnClick()
    {
        if (!isEnabled) return;
        foreach (Action a in onClick.ToArray()) a();
    }
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine = 0;
    public int repositioned = 0;

    // Lays the active children out left to right, wrapping after maxPerLine (0: one row).
    public void Reposition()
    {
        int n = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            int x = maxPerLine > 0 ? n % maxPerLine : n;
            int y = maxPerLine > 0 ? n / maxPerLine : 0;
            child.localPosition = new Vector3(x * cellWidth, -y * cellHeight, 0f);
            n++;
        }
        repositioned++;
    }
}

public class UIInput : MonoBehaviour
{
    public string value = "";
}

public class UISlider : MonoBehaviour
{
    float mValue;

    public float value
    {
        get { return mValue; }
        set { mValue = value < 0f ? 0f : value > 1f ? 1f : value; }
    }
}

public class TweenAlpha : MonoBehaviour
{
    public float from = 1f;
    public float to = 1f;
    public float value = 1f;
}
