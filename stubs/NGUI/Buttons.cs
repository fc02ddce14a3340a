// Stand-in for NGUI: UIButton, UIButtonMessage and UICamera (the click that the host sends).
using UnityEngine;

/// <summary>A button; a disabled one takes no clicks.</summary>
public class UIButton : MonoBehaviour
{
    public bool isEnabled { get; set; } = true;
}

/// <summary>On click, sends functionName to target (or to its own object).</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (string.IsNullOrEmpty(functionName))
        {
            return;
        }
        (target != null ? target : gameObject).SendMessage(functionName);
    }
}

/// <summary>NGUI's event camera: the current touch and the host's click.</summary>
public class UICamera : MonoBehaviour
{
    public static int currentTouchID = -1;
    static int pressedID = -2;

    /// <summary>True while that finger presses a UI object.</summary>
    public static bool UseTouch(int fingerId)
    {
        return fingerId == pressedID;
    }

    /// <summary>Clicks go: refused while its UIButton is disabled, else OnClick is sent.</summary>
    public static bool Click(GameObject go)
    {
        UIButton button = go.GetComponent<UIButton>();
        if (button != null && !button.isEnabled)
        {
            Debug.Log("click refused: " + go.name + " (button disabled)");
            return false;
        }
        currentTouchID = -1;
        pressedID = currentTouchID;
        go.SendMessage("OnClick");
        pressedID = -2;
        return true;
    }
}
