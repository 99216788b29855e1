// Stand-in for the Wwise sound engine's Unity integration (AK.Wwise, AkSoundEngine): no sound is
// played; each post, state and RTPC value prints a line.
using System;
using System.Collections.Generic;

namespace AK.Wwise
{
    [Serializable]
    public class Event
    {
        public string Name;

        public void Post(UnityEngine.GameObject gameObject) => Console.WriteLine("Wwise: " + Name + " on " + gameObject.name);
    }

    [Serializable]
    public class State
    {
        public string Name;

        public void SetValue() => Console.WriteLine("Wwise state: " + Name);
    }
}

public static class AkSoundEngine
{
    public static readonly Dictionary<string, float> RTPCValues = new Dictionary<string, float>();

    public static void SetRTPCValue(string name, float value)
    {
        RTPCValues[name] = value;
        Console.WriteLine("Wwise RTPC: " + name + " = " + value);
    }
}
