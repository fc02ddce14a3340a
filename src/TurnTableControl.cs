using System;
using UnityEngine;

/// <summary>
/// The prize wheel: turns CurrentAngel by an angle over some seconds, slowing to a stop, then calls
/// the end action.
/// </summary>
public class TurnTableControl : MonoBehaviour
{
    public float CurrentAngel = 0f;

    private float startAngel;
    private float turnAngel;
    private float turnTime;
    private float passTime;
    private Action onEnd;

    public void StartTurn(float angel, float seconds, Action onEnd)
    {
        startAngel = CurrentAngel;
        turnAngel = angel;
        turnTime = seconds;
        passTime = 0f;
        this.onEnd = onEnd;
    }

    void Update()
    {
        if (onEnd == null)
        {
            return;
        }
        passTime = Mathf.Min(passTime + Time.deltaTime, turnTime);
        float t = 1f - passTime / turnTime;
        CurrentAngel = (startAngel + turnAngel * (1f - t * t)) % 360f;
        transform.eulerAngles = new Vector3(0f, 0f, -CurrentAngel);
        if (passTime >= turnTime)
        {
            Action end = onEnd;
            onEnd = null;
            end();
        }
    }
}
