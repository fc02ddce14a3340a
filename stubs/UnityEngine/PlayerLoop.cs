// Stand-in for the Unity 4 engine (UnityEngine): the player loop, Time, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>Not Unity API: runs frames (Start, Update, coroutines, downloads) for the host and the tests.</summary>
public static class PlayerLoop
{
    public const float FrameTime = 0.02f;

    internal static readonly List<GameObject> objects = new();
    internal static readonly List<MonoBehaviour> behaviours = new();
    internal static readonly List<Coroutine> coroutines = new();
    internal static readonly List<AsyncOperation> operations = new();
    internal static readonly List<WWW> downloads = new();

    /// Every live GameObject in creation order (a snapshot).
    public static IEnumerable<GameObject> Objects => objects.ToArray();

    public static List<string> AdditiveLevels { get; } = new();

    public static void Frame()
    {
        Time.realtimeSinceStartup += FrameTime;
        Time.deltaTime = FrameTime * Time.timeScale;
        Time.time += Time.deltaTime;
        Time.frameCount++;
        MonoBehaviour[] all = behaviours.ToArray();
        foreach (MonoBehaviour b in all)
        {
            if (b && !b.started && b.enabled && b.gameObject.activeInHierarchy)
            {
                b.started = true;
                Messages.Send(b, "Start");
            }
        }
        foreach (MonoBehaviour b in all)
        {
            if (b && b.started && b.enabled && b.gameObject.activeInHierarchy)
            {
                Messages.Send(b, "Update");
            }
        }
        foreach (Coroutine co in coroutines.ToArray())
        {
            co.done |= !co.owner;
            if (!co.done && co.frame < Time.frameCount && co.owner.gameObject.activeInHierarchy)
            {
                co.Step();
            }
        }
        coroutines.RemoveAll(co => co.done);
        foreach (WWW w in downloads.ToArray())
        {
            w.Advance();
        }
        downloads.RemoveAll(w => w.isDone);
        operations.ForEach(op => op.isDone = Time.frameCount >= op.doneFrame);
        operations.RemoveAll(op => op.isDone);
        Input.EndFrame();
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Frame();
        }
    }

    public static void Seconds(float s) => Frames((int)Math.Ceiling(s / FrameTime - 1e-4));

    /// The key is down during the next frame only; runs that frame.
    public static void PressKey(KeyCode key)
    {
        Input.keysDown.Add(key);
        Frame();
    }

    /// Presses the left button at from for a frame, moves by delta in 10 frames, releases on one more.
    public static void Drag(Vector2 from, Vector2 delta)
    {
        Input.mousePosition = from;
        Input.buttons[0] = Input.buttonsDown[0] = true;
        Frame();
        for (int i = 1; i <= 10; i++)
        {
            Input.mousePosition = from + delta * (i / 10f);
            Frame();
        }
        Input.buttons[0] = false;
        Input.buttonsUp[0] = true;
        Frame();
    }

    /// Destroys every object, kept ones too, and resets time, input and levels.
    public static void Reset()
    {
        Array.ForEach(objects.ToArray(), Object.Destroy);
        coroutines.Clear();
        operations.Clear();
        downloads.Clear();
        AdditiveLevels.Clear();
        Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
        Time.frameCount = 0;
        Time.timeScale = 1;
        Input.Clear();
        Application.loadedLevelName = "";
        Application.hasQuit = false;
    }
}

/// <summary>Frame time, scaled and unscaled.</summary>
public static class Time
{
    public static float time { get; internal set; }
    public static float deltaTime { get; internal set; }
    public static float timeScale { get; set; } = 1;
    public static float realtimeSinceStartup { get; internal set; }
    public static int frameCount { get; internal set; }
}

/// <summary>Base of what a coroutine can wait on.</summary>
public class YieldInstruction
{
}

/// <summary>Waits the given seconds of scaled time.</summary>
public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

/// <summary>A background load; done on a later frame.</summary>
public class AsyncOperation : YieldInstruction
{
    internal int doneFrame;

    public bool isDone { get; internal set; }
}

/// <summary>A running coroutine: a stack of enumerators (nested ones on top) and what the top one waits on.</summary>
public sealed class Coroutine : YieldInstruction
{
    internal readonly MonoBehaviour owner;
    internal bool done;
    internal int frame;
    readonly Stack<IEnumerator> stack = new();
    object wait;
    float until;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
        this.owner = owner;
        stack.Push(routine);
    }

    bool Ready => wait switch
    {
        WaitForSeconds _ => Time.time + 1e-4f >= until,
        AsyncOperation op => op.isDone,
        WWW www => www.isDone,
        Coroutine co => co.done,
        _ => true,
    };

    internal void Step()
    {
        frame = Time.frameCount;
        while (!done && Ready)
        {
            IEnumerator top = stack.Peek();
            bool more = top.MoveNext();
            wait = more ? top.Current : null;
            if (!more)
            {
                stack.Pop();
                done = stack.Count == 0;
            }
            else if (wait is IEnumerator nested)
            {
                stack.Push(nested);
                wait = null;
            }
            else
            {
                until = Time.time + ((wait as WaitForSeconds)?.seconds ?? 0);
                return;
            }
        }
    }
}
