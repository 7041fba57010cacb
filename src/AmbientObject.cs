/*
 * Sets the volume of each AudioSource on this object and its children from the sound controller's
 * effects switch and ambient volume, once at start and again whenever the option is passed in.
 */
using UnityEngine;

public class AmbientObject : NexusMonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		SetAmbientSoundOption (NexusSingleton<SoundController>.Instance.isFxSoundOn);
	}

	public void SetAmbientSoundOption(bool fxSound)
	{
		var audioArray = GetComponentsInChildren<AudioSource>();

		foreach(var audio in audioArray)
		{
			// ambientVolume is read as a percentage, so 80 gives 0.8; with effects off every found
			// source drops to 0.
			audio.volume = fxSound ? NexusSingleton<SoundController>.Instance.ambientVolume*0.01f : 0.0f;
		}
	}
}
