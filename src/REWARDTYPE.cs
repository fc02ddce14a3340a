/// <summary>
/// What a reward grants.
/// </summary>
public enum REWARDTYPE
{
    MOENY,
    GOLD,
    ANESTHETIC,
    COOLANT,
    AUTOSHOT,
    RELIVE,
    HUNTINGPASS,
}
