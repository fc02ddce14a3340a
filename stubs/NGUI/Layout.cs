// Stand-in for NGUI: UIGrid, UIPanel, UIScrollView, UICenterOnChild and UIAnchor.
using UnityEngine;

/// <summary>Lays its active children out a cell apart, downwards.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellHeight = 100f;

    public void Reposition()
    {
        int i = 0;
        for (int c = 0; c < transform.childCount; c++)
        {
            Transform child = transform.GetChild(c);
            if (child.gameObject.activeSelf)
            {
                child.localPosition = new Vector3(0f, -i * cellHeight, 0f);
                i++;
            }
        }
    }
}

/// <summary>A clip area in screen coordinates, fixed while its content scrolls.</summary>
public class UIPanel : MonoBehaviour
{
    public float clipX;
    public float clipY;
    public float clipWidth;
    public float clipHeight;

    public bool IsVisible(Vector3 worldPos)
    {
        return Mathf.Abs(worldPos.x - clipX) <= clipWidth * 0.5f
            && Mathf.Abs(worldPos.y - clipY) <= clipHeight * 0.5f;
    }

    public bool IsPanelUp(Vector3 worldPos)
    {
        return worldPos.y > clipY;
    }
}

/// <summary>A list dragged up and down with the mouse inside its panel.</summary>
public class UIScrollView : MonoBehaviour
{
    Vector3 startPosition;
    bool dragging;
    float lastMouseY;

    void Awake()
    {
        startPosition = transform.localPosition;
    }

    public void ResetPosition()
    {
        transform.localPosition = startPosition;
    }

    public void MoveAbsolute(Vector3 delta)
    {
        transform.localPosition += delta;
    }

    void Update()
    {
        if (!enabled)
        {
            return;
        }
        Vector3 mouse = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            UIPanel panel = GetComponent<UIPanel>();
            dragging = panel != null && panel.IsVisible(mouse);
        }
        else if (dragging && Input.GetMouseButton(0))
        {
            MoveAbsolute(new Vector3(0f, mouse.y - lastMouseY, 0f));
        }
        else if (dragging && Input.GetMouseButtonUp(0))
        {
            dragging = false;
            UICenterOnChild center = gameObject.GetComponentInChildren<UICenterOnChild>();
            if (center != null && center.onFinished != null)
            {
                center.onFinished();
            }
        }
        lastMouseY = mouse.y;
    }
}

/// <summary>Its onFinished is called when a drag of the list ends.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public System.Action onFinished;
}

/// <summary>Places a widget relative to the screen.</summary>
public class UIAnchor : MonoBehaviour
{
    public Vector2 relativeOffset;
}
