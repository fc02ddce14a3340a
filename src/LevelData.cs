/// <summary>
/// A row of the level table: its scene, the energy it costs and its target.
/// </summary>
public class LevelData
{
    public string LevelName;
    public string ScenceName;
    public int energyCost;
    public string targetName;
    public int targetCount;
}
