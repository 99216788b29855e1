/*
 * Holds the Wwise sound events and states that other scripts post. It also stores RTPC volumes in
 * PlayerPrefs under "RTPC_" plus the name.
 */
using UnityEngine;

public class AudioManager : PersistentSingleton<AudioManager>
{
    public AK.Wwise.Event lolysClaimedSfx;
    public AK.Wwise.Event PlayPopSfx;
    public AK.Wwise.Event StartGameSfx;
    public AK.Wwise.Event playWingsSound;
    public AK.Wwise.Event SetSfxVolume;
    public AK.Wwise.Event StopSfxVolume;
    public AK.Wwise.Event KirBurgerElectrifiedSfx;
    public AK.Wwise.Event KirBurgerSoakedSfx;
    public AK.Wwise.State benedictionState;
    public AK.Wwise.State aliveState;

    public float LoadRTPCValue(string rtpcName)
    {
        // Gives 100 until a value is saved, e.g. on the first run for "RTPC_Music".
        return PlayerPrefs.GetFloat("RTPC_" + rtpcName, 100f);
    }

    public void SaveRTPCValue(string rtpcName, float value)
    {
        PlayerPrefs.SetFloat("RTPC_" + rtpcName, value);
    }
}
