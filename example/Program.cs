using System;

/// <summary>
/// Starts the game in the menu scene, then runs the commands typed on standard input, one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null && Host.Run(line))
        {
        }
    }
}
