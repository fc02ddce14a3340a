using UnityEngine;

/// <summary>
/// The black backdrop that fades in behind a screen and out when it leaves.
/// </summary>
public class BlackAnimFadeInOutControl : SingletonUnity<BlackAnimFadeInOutControl>
{
    protected override void Awake()
    {
        base.Awake();
        gameObject.AddComponent<Animation>();
    }

    public void PlayAnim(bool isIn)
    {
        animation.Play(isIn ? "BlackFadeIn" : "BlackFadeOut");
    }
}
