// Stand-in for the Unity 4 engine (UnityEngine): WWW downloads over file:// and http://, a chunk a frame.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine;

/// <summary>A download; the player loop hands its content on 4096 bytes a frame.</summary>
public class WWW : YieldInstruction
{
    static readonly HttpClient http = new();
    Task<byte[]> fetch;
    byte[] data;
    int delivered;

    public WWW(string url)
    {
        if (!url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
        {
            fetch = http.GetByteArrayAsync(url);
        }
        else if (File.Exists(Uri.UnescapeDataString(url.Substring(7))))
        {
            data = File.ReadAllBytes(Uri.UnescapeDataString(url.Substring(7)));
        }
        else
        {
            error = "File not found: " + Uri.UnescapeDataString(url.Substring(7));
            isDone = true;
            return;
        }
        PlayerLoop.downloads.Add(this);
    }

    public bool isDone { get; private set; }

    public string error { get; private set; }

    public float progress => isDone ? 1f : data?.Length > 0 ? (float)delivered / data.Length : 0f;

    public byte[] bytes => isDone && error == null ? data : new byte[0];

    /// One frame: waits for an http fetch if one is running, then hands on the next chunk.
    internal void Advance()
    {
        try
        {
            data ??= fetch.GetAwaiter().GetResult();
        }
        catch (Exception e)
        {
            error = e.Message;
            isDone = true;
            return;
        }
        delivered = Math.Min(data.Length, delivered + 4096);
        isDone = delivered == data.Length;
    }
}
