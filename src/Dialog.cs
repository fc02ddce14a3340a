using System;
using UnityEngine;

/// <summary>
/// A dialog opened by name through UIManager.OpenDialog. Its label shows what it was opened with;
/// Yes or No calls its action, then CloseDialog.
/// </summary>
public class Dialog : MonoBehaviour
{
    public enum DialogType
    {
        SUGGEST,
        FORCE,
    }

    public DialogType dialogType;
    public UILabel label;

    private Action<Dialog> onClose;
    private Action<object> onYes;
    private Action<object> onNo;
    private object[] objects;

    public void OpenDialog(Action<Dialog> close, Action<object> yes, Action<object> no, object[] objects)
    {
        onClose = close;
        onYes = yes;
        onNo = no;
        this.objects = objects;
        NGUITools.SetActive(gameObject, true);
        label.text = string.Join(" ", objects);
    }

    public void Yes()
    {
        Answer(onYes);
    }

    public void No()
    {
        Answer(onNo);
    }

    /// <summary>
    /// The close dialog's Yes: ends the game.
    /// </summary>
    public void Quit()
    {
        Application.Quit();
    }

    private void Answer(Action<object> action)
    {
        if (action != null)
        {
            action(objects);
        }
        CloseDialog();
    }

    public void CloseDialog()
    {
        NGUITools.SetActive(gameObject, false);
        if (onClose != null)
        {
            onClose(this);
        }
    }
}
