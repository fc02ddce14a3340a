/// <summary>
/// A row of the region table: the backdrop scenes shown in the menu by day and by night.
/// </summary>
public class RegionData
{
    public string RegionName;
    public string dayShowScenceName;
    public string nightShowScenceName;
}
