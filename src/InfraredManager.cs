/// <summary>
/// The night vision's view modes.
/// </summary>
public class InfraredManager
{
    public enum ViewMode
    {
        Normal,
        Infrared,
    }
}
