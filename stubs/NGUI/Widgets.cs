// Stand-in for NGUI: the widgets UIWidget, UILabel and UISprite (their data only; nothing is drawn).
using UnityEngine;

/// <summary>A drawn UI element: its colour and alpha.</summary>
public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public float alpha = 1f;
}

/// <summary>A text widget.</summary>
public class UILabel : UIWidget
{
    public string text = "";
}

/// <summary>A sprite widget: an atlas sprite name and its fill.</summary>
public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1f;
}
