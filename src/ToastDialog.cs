using UnityEngine;

/// <summary>
/// A floating text that hides itself when its time is up.
/// </summary>
public class ToastDialog : MonoBehaviour
{
    public UILabel label;

    private float hideTime;

    public void Init(string contents, float time)
    {
        label.text = contents;
        hideTime = Time.realtimeSinceStartup + time;
    }

    void Update()
    {
        if (Time.realtimeSinceStartup >= hideTime)
        {
            NGUITools.SetActive(gameObject, false);
        }
    }
}
