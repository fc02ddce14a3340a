/// <summary>
/// The level being played or last chosen, and how far its target is done.
/// </summary>
public class LevelManager
{
    public LevelData CurrentLevelData = DataManager.GetLevelDataList()[0];

    public int haveDoneCount = 0;
}
