// Stands in for UnityEngine's AudioClip and AudioSource: nothing is heard.
namespace UnityEngine;

public class AudioClip : Object
{
	public AudioClip(string name = null) { this.name = name; }
}

public class AudioSource : Behaviour
{
	public AudioClip clip;
	public float volume = 1f;
	public bool loop;

	public void Play() { }
	public void Pause() { }
	public void UnPause() { }
	public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
}
