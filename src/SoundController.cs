using UnityEngine;

/// <summary>
/// The game's sound settings: effect sounds on or off, and the ambient volume in percent.
/// </summary>
public class SoundController : NexusSingleton<SoundController>
{
    public bool isFxSoundOn = true;

    public int ambientVolume = 100;
}
