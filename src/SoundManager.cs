using UnityEngine;
using UnityEngine.Audio;

public class SoundManager : MonoBehaviour
{
	private void Awake()
	{
		this.setInstance();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void setInstance()
	{
		// Every Awake overwrites the instance, so the last one loaded wins.
		SoundManager._instance = this;
	}

	public void playSound(string soundName)
	{
		// Names that are not listed fall back to squeakSnd.
		AudioClip clip = this.squeakSnd;
		if (soundName == "squeak")
		{
			clip = this.squeakSnd;
		}
		else if (soundName == "explode")
		{
			clip = this.explodeSnd;
		}
		else if (soundName == "warning")
		{
			clip = this.warningSnd;
		}
		else if (soundName == "woof1")
		{
			clip = this.woof1;
		}
		else if (soundName == "woof2")
		{
			clip = this.woof2;
		}
		else if (soundName == "splash")
		{
			clip = this.splashSnd;
		}
		else if (soundName == "pickUp")
		{
			clip = this.pickUpSnd;
		}
		if (PlayerData._instance.soundOn)
		{
			this.audio.PlayOneShot(clip, this.sfxVol);
		}
	}

	public void playAudioClip(AudioClip clip)
	{
		if (PlayerData._instance.soundOn)
		{
			this.audio.PlayOneShot(clip, this.sfxVol);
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

	/// <summary>
	/// Volume scale for PlayOneShot, relative to the AudioSource volume.
	/// </summary>
	public float sfxVol = 0.7f;
}
