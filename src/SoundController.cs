using UnityEngine;

/// <summary>
/// The game's sound settings: effect sounds on or off (the player's setting), and the ambient
/// volume in percent.
/// </summary>
public class SoundController : NexusSingleton<SoundController>
{
    public bool isFxSoundOn
    {
        get { return NexusPlayerPrefs.IsFxSoundEnabled; }
    }

    public int ambientVolume = 100;

    AudioSource audioSource;

    /// <summary>
    /// Plays the effect sound of that name (Resources/Sound) once, while effect sounds are on.
    /// </summary>
    public void PlayFx(string soundName)
    {
        if (!isFxSoundOn) return;

        if (audioSource == null) audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.PlayOneShot(Resources.Load<AudioClip>("Sound/" + soundName));
    }
}
