/// <summary>
/// Texts built from the level's data.
/// </summary>
public static class StringUtil
{
    public static string GetPlayingObjectInfoStr(LevelManager levelManager)
    {
        LevelData data = levelManager.CurrentLevelData;
        // For a targetCount of 3 and a targetName of Deer this gives "Hunt 3 Deer".
        return "Hunt " + data.targetCount + " " + data.targetName;
    }

    public static string GetHaveDoneObjectInfo(LevelManager levelManager)
    {
        // Progress as done over wanted, e.g. "2/5".
        return levelManager.haveDoneCount + "/" + levelManager.CurrentLevelData.targetCount;
    }
}
