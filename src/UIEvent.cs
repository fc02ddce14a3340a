using UnityEngine;
using Dorvotra.UI;

/// <summary>
/// A button's component: its click goes to every OnDoAction registered with UIEventHandler, with
/// the button's eventValue, or its name when it carries none.
/// </summary>
public class UIEvent : MonoBehaviour
{
    public string eventValue;

    void OnClick()
    {
        SingletonUnity<UIEventHandler>.Instance.Send(UIEventType.Click, this, string.IsNullOrEmpty(eventValue) ? gameObject.name : eventValue);
    }
}
