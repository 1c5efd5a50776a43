// Stand-in for UnityEngine's AudioClip and AudioSource (plays nothing, logs what it plays; a MonoBehaviour here, so that it plays on waking) and UnityEngine.Audio's AudioMixer.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : MonoBehaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }

		void Awake() { if (playOnAwake && clip != null) Play(); }

		public void Play() { isPlaying = true; Debug.Log("AudioSource plays " + clipName(clip)); }

		public void Stop() { isPlaying = false; Debug.Log("AudioSource stops " + clipName(clip)); }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			if (clip == null) { Debug.LogError("PlayOneShot was called with a null AudioClip."); return; }
			Debug.Log("AudioSource plays " + clip.name + " at volume " + volumeScale.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
		}

		static string clipName(AudioClip c) { return c != null ? c.name : "no clip"; }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object { }
}
