using UnityEngine;
using Dorvotra.UI;

/// <summary>
/// A button's component: its click goes to every OnDoAction registered with UIEventHandler.
/// </summary>
public class UIEvent : MonoBehaviour
{
    void OnClick()
    {
        SingletonUnity<UIEventHandler>.Instance.Send(UIEventType.Click, this, gameObject.name);
    }
}
