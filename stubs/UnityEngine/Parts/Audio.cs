// Stands in for UnityEngine's AudioClip and AudioSource: they keep what would be heard.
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
    private bool _paused;

    public bool isPlaying { get; private set; }
    // Stand-in: the clip last given to PlayOneShot.
    public AudioClip lastOneShot { get; private set; }

    public void Play() { isPlaying = clip != null; _paused = false; }
    public void Pause() { _paused = isPlaying; isPlaying = false; }
    public void UnPause() { isPlaying |= _paused; _paused = false; }
    public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => lastOneShot = clip;
}
