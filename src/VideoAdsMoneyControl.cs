using UnityEngine;

/// <summary>
/// The coin shop's offer of a reward video: which currency it pays.
/// </summary>
public class VideoAdsMoneyControl : MonoBehaviour
{
    public enum CurrentState
    {
        MONEY,
        GOLD,
    }

    public CurrentState currentState;

    public void SetCurrentType(int type)
    {
        currentState = (CurrentState)type;
    }
}
