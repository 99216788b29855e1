/*
 * Keeps the chosen skin index and saves it to PlayerPrefs under "CurrentSkin".
 */
using UnityEngine;

public class Skin_Manager : PersistentSingleton<Skin_Manager>
{
    /// <summary>
    /// Stays 0 until LoadCurrentSkin reads the saved value.
    /// </summary>
    public int CurrentSkin { get; private set; }

    public void LoadCurrentSkin()
    {
        CurrentSkin = PlayerPrefs.GetInt("CurrentSkin", 0);
    }

    public void SetCurrentSkin(int skin)
    {
        CurrentSkin = skin;
        PlayerPrefs.SetInt("CurrentSkin", skin);
    }

    public void ResetSkin()
    {
        SetCurrentSkin(0);
    }
}
