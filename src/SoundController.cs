/*
 * One instance survives scene loads, and on Awake it reads saved volumes and mutes over the
 * inspector defaults. The static calls go through that instance and do nothing when there is none.
 * Update applies the music volume every frame, so a change to BmgVolume or MutedBmg takes effect
 * at once, but nothing is saved until SaveOptions.
 */
using UnityEngine;

/// <summary>
/// Plays the music and the sound effects, found by clip name. Volumes and mutes are kept in
/// PlayerPrefs by SaveOptions.
/// </summary>
public class SoundController : MonoBehaviour
{
	public static SoundController Instance;

	public AudioSource MusicSource;
	public AudioSource SfxSource;
	public AudioClip[] Effects;

	public float SfxVolume = 1f;
	public float BmgVolume = 1f;
	public bool MutedSfx;
	public bool MutedBmg;

	private string _bmgName;

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
			SfxVolume = PlayerPrefs.HasKey("sfx_volume") ? PlayerPrefs.GetFloat("sfx_volume") : SfxVolume;
			BmgVolume = PlayerPrefs.HasKey("bmg_volume") ? PlayerPrefs.GetFloat("bmg_volume") : BmgVolume;
			MutedSfx = PlayerPrefs.HasKey("muted_sfx") ? PlayerPrefs.GetInt("muted_sfx") == 1 : MutedSfx;
			MutedBmg = PlayerPrefs.HasKey("muted_bmg") ? PlayerPrefs.GetInt("muted_bmg") == 1 : MutedBmg;
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void Update()
	{
		MusicSource.volume = MutedBmg ? 0f : BmgVolume;
	}

	public static void PlaySfx(string clipName)
	{
		if (Instance == null || Instance.MutedSfx)
		{
			return;
		}

		foreach (var clip in Instance.Effects)
		{
			// Clips are matched by asset name. The first match plays, and an unknown name plays
			// nothing.
			if (clip.name == clipName)
			{
				// PlayOneShot lets several effects overlap on the one source.
				Instance.SfxSource.PlayOneShot(clip, Instance.SfxVolume);
				return;
			}
		}
	}

	/// <summary>
	/// Music already playing under the same name goes on without restarting.
	/// </summary>
	public static void ChangeBmg(string bmgName, AudioClip clip)
	{
		// A new clip passed under the name already playing is ignored, and the old music goes on.
		if (Instance == null || Instance._bmgName == bmgName)
		{
			return;
		}

		Instance._bmgName = bmgName;
		Instance.MusicSource.clip = clip;
		Instance.MusicSource.loop = true;
		Instance.MusicSource.Play();
	}

	public static void StartedAd()
	{
		if (Instance != null)
		{
			// Pause and UnPause keep the music's place while an ad runs.
			Instance.MusicSource.Pause();
		}
	}

	public static void FinishedAd()
	{
		if (Instance != null)
		{
			Instance.MusicSource.UnPause();
		}
	}

	public static void SaveOptions()
	{
		if (Instance == null)
		{
			return;
		}

		PlayerPrefs.SetFloat("sfx_volume", Instance.SfxVolume);
		PlayerPrefs.SetFloat("bmg_volume", Instance.BmgVolume);
		PlayerPrefs.SetInt("muted_sfx", Instance.MutedSfx ? 1 : 0);
		PlayerPrefs.SetInt("muted_bmg", Instance.MutedBmg ? 1 : 0);
		PlayerPrefs.Save();
	}
}
