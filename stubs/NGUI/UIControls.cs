// Stand-in for NGUI's UIButton, UIGrid, UIInput, UISlider and TweenAlpha: they keep their values; a slider runs its onChange when its value changes.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    bool mIsEnabled = true;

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
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) w.color = value;
        }
    }

    public Sprite normalSprite2D
    {
        set
        {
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
    // Lays the active children out left to right in one row, 200 apart (NGUI's default cell width).
    public void Reposition()
    {
        int n = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            child.localPosition = new Vector3(n * 200f, 0f, 0f);
            n++;
        }
    }
}

public class UIInput : MonoBehaviour
{
    public string value = "";
}

public class UISlider : MonoBehaviour
{
    float mValue;

    // Run when the value changes (NGUI's onChange, hooked in the scene file).
    public List<Action> onChange = new List<Action>();

    public float value
    {
        get { return mValue; }
        set
        {
            float v = value < 0f ? 0f : value > 1f ? 1f : value;
            if (v == mValue) return;
            mValue = v;
            foreach (Action a in onChange.ToArray()) a();
        }
    }
}

public class TweenAlpha : MonoBehaviour
{
}
