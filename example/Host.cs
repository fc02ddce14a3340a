using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using Dorvotra.UI;

/// <summary>
/// Plays Unity's part for the game: places each scene's root object, and runs frames, clicks, keys
/// and drags from commands.
/// </summary>
public static class Host
{
    public static void Start()
    {
        Application.levelLoader = PlaceScene;
        Application.LoadLevel(GameManger.MainScenceName);
    }

    /// <summary>
    /// The menu scene's root holds UIMainMenuManager, a level scene's the level's UI manager; other
    /// scenes have no root of their own.
    /// </summary>
    public static void PlaceScene(string name)
    {
        if (name == GameManger.MainScenceName)
        {
            new GameObject("UIRoot").AddComponent<UIMainMenuManager>();
        }
        else if (DataManager.GetLevelDataList().Exists(l => l.ScenceName == name))
        {
            new GameObject("UIRoot").AddComponent<UIGameInManager>();
        }
    }

    /// <summary>
    /// Runs one command; false once it is quit or the game has quit.
    /// </summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        Func<int, float> number = i => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "scene":
                Application.LoadLevel(words[1]);
                break;
            case "frames":
                PlayerLoop.Frames((int)number(1));
                break;
            case "wait":
                PlayerLoop.Seconds(number(1));
                break;
            case "click":
                Click(words[1]);
                break;
            case "key":
                PlayerLoop.PressKey(Enum.Parse<KeyCode>(words[1], true));
                Settle();
                break;
            case "drag":
                PlayerLoop.Drag(new Vector2(number(1), number(2)), new Vector2(number(3), number(4)));
                break;
            case "show":
                Console.Write(Show());
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("commands: scene NAME, frames N, wait SECONDS, click NAME, key KEY, drag X Y DX DY, show, quit");
                break;
        }
        return !Application.hasQuit;
    }

    /// <summary>
    /// Clicks the newest active object of that name, then lets the screens settle.
    /// </summary>
    public static bool Click(string name)
    {
        GameObject target = PlayerLoop.Objects.LastOrDefault(o => o.activeInHierarchy && o.name == name);
        if (target == null)
        {
            Console.WriteLine("no active object " + name);
            return false;
        }
        bool clicked = UICamera.Click(target);
        Settle();
        return clicked;
    }

    /// <summary>
    /// Runs two frames, then more while the current state is busy, for up to a second.
    /// </summary>
    private static void Settle()
    {
        int frames = 0;
        do
        {
            PlayerLoop.Frame();
            frames++;
        }
        while (frames < 2 || frames < 1f / PlayerLoop.FrameTime && SingletonUnity<UIManager>.Exists && !SingletonUnity<UIManager>.Instance.currentState.Enable);
    }

    /// <summary>
    /// The current state, every active object with its label texts, sprite names and disabled
    /// buttons, and the open dialogs.
    /// </summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("state: " + (SingletonUnity<UIManager>.Exists ? SingletonUnity<UIManager>.Instance.currStateName : "none"));
        foreach (GameObject go in PlayerLoop.Objects.Where(o => o.transform.parent == null && o.activeInHierarchy))
        {
            Print(go, 0, sb);
        }
        foreach (GameObject go in PlayerLoop.Objects.Where(o => o.activeInHierarchy && o.GetComponent<Dialog>() != null))
        {
            sb.AppendLine("dialog: " + go.name + " \"" + go.GetComponent<Dialog>().label.text + "\"");
        }
        return sb.ToString();
    }

    private static void Print(GameObject go, int depth, StringBuilder sb)
    {
        sb.Append(' ', depth * 2).Append(go.name);
        UILabel label = go.GetComponent<UILabel>();
        if (label != null && label.text != "")
        {
            sb.Append(" \"").Append(label.text).Append('"');
        }
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null && sprite.spriteName != "")
        {
            sb.Append(" [").Append(sprite.spriteName).Append(']');
        }
        UIButton button = go.GetComponent<UIButton>();
        if (button != null && !button.isEnabled)
        {
            sb.Append(" (disabled)");
        }
        sb.AppendLine();
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject child = go.transform.GetChild(i).gameObject;
            if (child.activeInHierarchy)
            {
                Print(child, depth + 1, sb);
            }
        }
    }
}
