// Stand-in for the Unity engine: AudioClip and AudioSource (blank audio, printed to the transcript).
namespace UnityEngine
{
	// Blank clip; new AudioClip() is allowed here
	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool loop = false;
		public bool isPlaying = false;

		public void Play(){
			isPlaying = true;
			Host.Print("music: " + ((clip == null) ? "" : clip.name));
		}

		public void Stop(){
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip _clip){
			Host.Print("sound: " + ((_clip == null) ? "" : _clip.name));
		}
	}
}
