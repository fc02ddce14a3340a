using System;

/// <summary>
/// How much the device can show, from its processor count: level0 shows no backdrop and no night
/// vision.
/// </summary>
public class PerformanceManager
{
    public enum PerformanceLevel
    {
        level0,
        level1,
        level2,
    }

    public PerformanceLevel currentLevel = (PerformanceLevel)Math.Min(Environment.ProcessorCount / 2, 2);

    public PerformanceLevel GetCurrentPerFormanceLevel()
    {
        return currentLevel;
    }
}
