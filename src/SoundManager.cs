/*
 * Plays named sound effects through one shared AudioSource, but only while the player's sound
 * setting is on.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SoundManager : MonoBehaviour
{
	private void Awake()
	{
		setInstance();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void setInstance()
	{
		// Each new instance overwrites the static reference, so the instance that woke most
		// recently is the one used.
		_instance = this;
	}

	public void playSound(string soundName)
	{
		// Names that match none of the cases below fall back to the squeak clip.
		AudioClip clip = squeakSnd;
		if (soundName == "squeak")
		{
			clip = squeakSnd;
		}
		else if (soundName == "explode")
		{
			clip = explodeSnd;
		}
		else if (soundName == "warning")
		{
			clip = warningSnd;
		}
		else if (soundName == "woof1")
		{
			clip = woof1;
		}
		else if (soundName == "woof2")
		{
			clip = woof2;
		}
		else if (soundName == "splash")
		{
			clip = splashSnd;
		}
		else if (soundName == "pickUp")
		{
			clip = pickUpSnd;
		}
		playAudioClip(clip);
	}

	public void playAudioClip(AudioClip clip)
	{
		if (PlayerData._instance.soundOn)
		{
			// PlayOneShot layers the clip over any sound already playing on this source, with its
			// volume scaled by sfxVol.
			audio.PlayOneShot(clip, sfxVol);
		}
	}

	public static SoundManager _instance;

	public AudioClip squeakSnd;

	public AudioClip warningSnd;

	public AudioClip explodeSnd;

	public AudioClip woof1;

	public AudioClip woof2;

	public AudioClip splashSnd;

	public AudioClip pickUpSnd;

	public AudioSource audio;

	public float sfxVol = 0.7f;
}
