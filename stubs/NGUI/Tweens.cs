// Stand-in for NGUI: UITweener and TweenAlpha.
using UnityEngine;

/// <summary>Moves tweenFactor between 0 and 1 over duration seconds.</summary>
public class UITweener : MonoBehaviour
{
    /// <summary>
    /// This stub has only Once and Loop. NGUI's UITweener also has PingPong and runs onFinished
    /// delegates when a Once tween ends.
    /// </summary>
    public enum Style { Once, Loop }

    public Style style;
    public float duration = 1f;
    public float tweenFactor;
    bool forward = true;

    public void Play() { Play(true); }
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        this.forward = forward;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        tweenFactor = forward ? 0f : 1f;
        OnUpdate(tweenFactor);
    }

    void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        tweenFactor += forward ? step : -step;
        if (style == Style.Once && (tweenFactor >= 1f || tweenFactor <= 0f))
        {
            tweenFactor = Mathf.Clamp01(tweenFactor);
            enabled = false;
        }
        else if (style == Style.Loop)
        {
            tweenFactor -= Mathf.FloorToInt(tweenFactor);
        }
        OnUpdate(tweenFactor);
    }

    protected virtual void OnUpdate(float factor) { }
}

/// <summary>Tweens the alpha of the widget on its object.</summary>
public class TweenAlpha : UITweener
{
    public float from = 0f;
    public float to = 1f;
    public float value;

    protected override void OnUpdate(float factor)
    {
        value = Mathf.Lerp(from, to, factor);
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.alpha = value;
        }
    }
}
