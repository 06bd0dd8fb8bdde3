// Stand-in for NGUI, the UI kit the game's UIProxy drives (widgets, labels, sprites, textures,
// progress bars, toggles, grids, panels, tweens and the event listener). Called members only. It
// keeps the values a widget shows and calls the listener's delegates when a test or the runner
// "clicks"; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = new Color(1f, 1f, 1f, 1f);
    public int depth = 0;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { color = new Color(color.r, color.g, color.b, value); }
    }
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
    public Color gradientTop = new Color(1f, 1f, 1f, 1f);
    public Color gradientBottom = new Color(1f, 1f, 1f, 1f);
    public bool applyGradient = false;
}

public class UIAtlas : MonoBehaviour
{
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
    public string atlasName = string.Empty;
    public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public bool isGrey = false;
}

public class UIProgressBar : MonoBehaviour
{
    public float value = 0f;
    public UIWidget thumb;
}

public class UISlider : UIProgressBar
{
}

public class UIToggle : MonoBehaviour
{
    public bool value = false;
    public bool optionCanBeNone = false;
}

public class UIInput : MonoBehaviour
{
    public string value = string.Empty;
}

public class UIGrid : MonoBehaviour
{
    public bool repositionNow = false;

    public void Reposition()
    {
        repositionNow = false;
    }
}

public class UITable : MonoBehaviour
{
    public bool repositionNow = false;

    public void Reposition()
    {
        repositionNow = false;
    }
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
    public int depth = 0;
}

public class UITweener : MonoBehaviour
{
    public bool isPlaying = false;

    public void PlayForward()
    {
        isPlaying = true;
    }

    public void PlayReverse()
    {
        isPlaying = true;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
}

public class TweenPosition : UITweener
{
}

/// <summary>
/// NGUI's per-object event hub: UIEventListener.Get(go) finds or adds it, and the widget's input
/// calls its delegates.
/// </summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ObjectDelegate(GameObject go, GameObject obj);
    public delegate void KeyCodeDelegate(GameObject go, KeyCode key);

    public VoidDelegate onSubmit;
    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public BoolDelegate onHover;
    public BoolDelegate onPress;
    public BoolDelegate onSelect;
    public FloatDelegate onScroll;
    public VoidDelegate onDragStart;
    public VectorDelegate onDrag;
    public VoidDelegate onDragOver;
    public VoidDelegate onDragOut;
    public VoidDelegate onDragEnd;
    public ObjectDelegate onDrop;
    public KeyCodeDelegate onKey;
    public BoolDelegate onTooltip;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }

    /// <summary>
    /// What a tap on the object does: NGUI's OnClick.
    /// </summary>
    public void Click()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}
