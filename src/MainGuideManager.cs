using System;

/// <summary>
/// The tutorial guide: the step that runs now, if any. Escape is ignored while a step runs.
/// </summary>
public class MainGuideManager : SingletonUnity<MainGuideManager>
{
    public class BuyRifle
    {
    }

    public class EquipRifle
    {
    }

    private Type guide;

    public bool isGuideIng
    {
        get { return guide != null; }
    }

    public bool GuideState<T>()
    {
        return guide == typeof(T);
    }

    public void StartGuide<T>()
    {
        guide = typeof(T);
    }
}
