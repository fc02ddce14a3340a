/// <summary>
/// How the player sees the scene now: normally or through night vision.
/// </summary>
public class ViewManager : Singleton<ViewManager>
{
    public InfraredManager.ViewMode CurrentViewMode = InfraredManager.ViewMode.Normal;
}
