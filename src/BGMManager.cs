/*
 * Plays background music through the one AudioSource on this persistent object, which other
 * scripts reach through the static instance. Each Play method reads the music preference (default
 * 1, on) at call time and stays silent when it is off. Otherwise it swaps in its clip, replacing
 * whatever was playing.
 */
using UnityEngine;

public class BGMManager : MonoBehaviour {

	public static BGMManager instance;

	public AudioClip Gameintro;
	public AudioClip ShieldClip;
	public AudioClip ZombieClip;
	public AudioClip ResultClip;

	void Awake()
	{
		// The first instance becomes the shared one, and the object persists across scene loads; a
		// later copy is destroyed.
		if(instance == null)
		{
			instance = this;
		}
		else
		{
			Destroy(gameObject);
		}
		
		DontDestroyOnLoad(this);
	}

	public void PlayGameIntroLoop()
	{
		if(PlayerPrefs.GetInt (GameData.PREFS_MUSIC_STATE, 1)==1)
		{
			// Only the intro clip loops; the shield, zombie and result clips play once.
			audio.clip = Gameintro;
			audio.loop = true;
			audio.volume = 1.0f;
			audio.Play ();
		}
	}

	public void PlayShieldClip()
	{
		if(PlayerPrefs.GetInt (GameData.PREFS_MUSIC_STATE, 1)==1)
		{
			audio.clip = ShieldClip;
			audio.loop = false;
			audio.volume = 1.0f;
			audio.Play ();
		}
	}

	public void PlayZombieClip()
	{
		if(PlayerPrefs.GetInt (GameData.PREFS_MUSIC_STATE, 1)==1)
		{
			audio.clip = ZombieClip;
			audio.loop = false;
			audio.volume = 1.0f;
			audio.Play ();
		}
	}

	public void PlayResultClip()
	{
		if(PlayerPrefs.GetInt (GameData.PREFS_MUSIC_STATE, 1)==1)
		{
			audio.clip = ResultClip;
			audio.loop = false;
			audio.volume = 1.0f;
			audio.Play ();
		}
	}


	/// <summary>
	/// SetVolume, StopMusic and ContinueMusic act on the source directly and ignore the music
	/// preference.
	/// </summary>
	public void SetVolume(float vol)
	{
		audio.volume = vol;
	}

	public void StopMusic()
	{
		audio.Stop ();
	}


	public void ContinueMusic()
	{
		audio.Play ();
	}

}
