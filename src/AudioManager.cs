using UnityEngine;

/// <summary>
/// Plays music and sounds while the player's settings allow them. The clips are blank placeholders,
/// so it records and prints what plays.
/// </summary>
public class AudioManager : SingletonDontDestoryUnity<AudioManager>
{
    public const string MenuMusic = "MenuMusic";
    public const string UIWeaponPurchase = "UIWeaponPurchase";
    public const string UIWeaponEquip = "UIWeaponEquip";

    public string currentMusic;
    public string lastSound;

    public void PlayMusic(string name)
    {
        PlayMusic(name, true, 1.0f);
    }

    public void PlayMusic(string name, bool loop, float volume)
    {
        if (PlayerDataManager.ReadMusic())
        {
            currentMusic = name;
            Debug.Log("Music " + name + (loop ? " (loop)" : "") + " at " + volume);
        }
    }

    public void Stop(string name)
    {
        if (currentMusic == name)
        {
            currentMusic = null;
            Debug.Log("Music stopped " + name);
        }
    }

    public void PlaySound(string name)
    {
        if (PlayerDataManager.ReadSound())
        {
            lastSound = name;
            Debug.Log("Sound " + name);
        }
    }
}
