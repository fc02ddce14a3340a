// Stand-in for the Unity 4 engine (UnityEngine): Input, KeyCode, Touch, TouchPhase, Screen.
using System;
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>Keys and mouse as the player loop sets them; no touches.</summary>
public static class Input
{
    internal static readonly HashSet<KeyCode> keysDown = new();
    internal static readonly bool[] buttons = new bool[3], buttonsDown = new bool[3], buttonsUp = new bool[3];

    public static Vector3 mousePosition { get; internal set; }
    public static int touchCount => 0;
    public static Touch[] touches => Array.Empty<Touch>();

    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    public static bool GetMouseButton(int button) => buttons[button];
    public static bool GetMouseButtonDown(int button) => buttonsDown[button];
    public static bool GetMouseButtonUp(int button) => buttonsUp[button];

    internal static void EndFrame()
    {
        keysDown.Clear();
        Array.Clear(buttonsDown);
        Array.Clear(buttonsUp);
    }

    internal static void Clear()
    {
        EndFrame();
        Array.Clear(buttons);
        mousePosition = Vector3.zero;
    }
}

/// <summary>Key codes, with Unity's values.</summary>
public enum KeyCode
{
    None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
    Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
    A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    UpArrow = 273, DownArrow, RightArrow, LeftArrow, Mouse0 = 323, Mouse1
}

/// <summary>One finger on the screen.</summary>
public struct Touch
{
    public int fingerId;
    public Vector2 position;
    public TouchPhase phase;
}

/// <summary>What a finger did this frame.</summary>
public enum TouchPhase
{
    Began, Ended, Canceled
}

/// <summary>The screen's size in pixels.</summary>
public static class Screen
{
    public static int width => 960;
    public static int height => 640;
}
