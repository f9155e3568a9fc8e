/*
 * Plays sound effects through the one AudioSource on this persistent object, which other scripts
 * reach through the static instance. Each Play method reads the sound preference (default 1, on)
 * at call time. It then sets its clip, turns looping off, sets full volume and plays. Because all
 * effects share one source, starting an effect cuts off any effect still playing.
 */
using UnityEngine;

public class VFXManager : MonoBehaviour {

	public static VFXManager instance;

	public AudioClip blastClip;
	public AudioClip landslideClip;
	public AudioClip captureClip;
	public AudioClip bloosplashClip;
	public AudioClip vehicleSmashClip;
	public AudioClip playerVehicleAccidentClip;
	public AudioClip goldCoinClip;
	public AudioClip buttonClip;


	/// <summary>
	/// The first instance becomes the shared one that buttons call; the object persists across
	/// scene loads, and a later copy is destroyed.
	/// </summary>
	void Awake()
	{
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

	/// <summary>
	/// StopSound and ContinueSound ignore the sound preference; ContinueSound plays whatever clip
	/// was last assigned.
	/// </summary>
	public void StopSound()
	{
		audio.Stop ();
	}

	public void ContinueSound()
	{
		audio.Play ();
	}
	
	public void PlayCarBlast()
	{
		// A stored value other than 1 counts as off, so the effect is skipped and the current clip
		// is left unchanged.
		if(PlayerPrefs.GetInt (GameData.PREFS_SOUND_STATE, 1)==1)
		{
			audio.clip = blastClip;
			audio.loop = false;
			audio.volume = 1.0f;
			audio.Play ();
		}
	}
	
	public void PlayGoldCoinClip()
	{
		if(PlayerPrefs.GetInt (GameData.PREFS_SOUND_STATE, 1)==1)
		{
			audio.clip = goldCoinClip;
			audio.loop = false;
			audio.volume = 1.0f;
			audio.Play ();
		}
	}
	
	public void PlayLandSlide()
	{
		if(PlayerPrefs.GetInt (GameData.PREFS_SOUND_STATE, 1)==1)
		{
			audio.clip = landslideClip;
			audio.loop = false;
			audio.volume = 1.0f;
			audio.Play ();
		}
	}

	/// <summary>
	/// Many button scripts call this first on click, so a click also cuts off any effect still
	/// sounding.
	/// </summary>
	public void PlayButton()
	{
		if(PlayerPrefs.GetInt (GameData.PREFS_SOUND_STATE, 1)==1)
		{
			audio.clip = buttonClip;
			audio.loop = false;
			audio.volume = 1.0f;
			audio.Play ();
		}
	}

	public void PlayVehicleSmash()
	{
		if(PlayerPrefs.GetInt (GameData.PREFS_SOUND_STATE, 1)==1)
		{
			audio.clip = vehicleSmashClip;
			audio.loop = false;
			audio.volume = 1.0f;
			audio.Play ();
		}
	}
	
	public void PlayAccident()
	{
		if(PlayerPrefs.GetInt (GameData.PREFS_SOUND_STATE, 1)==1)
		{
			audio.clip = playerVehicleAccidentClip;
			audio.loop = false;
			audio.volume = 1.0f;
			audio.Play ();
		}
	}

	public void PlayBloodSplash()
	{
		if(PlayerPrefs.GetInt (GameData.PREFS_SOUND_STATE, 1)==1)
		{
			audio.clip = bloosplashClip;
			audio.loop = false;
			audio.volume = 1.0f;
			audio.Play ();
		}
	}
	
	public void PlayCapture()
	{
		if(PlayerPrefs.GetInt (GameData.PREFS_SOUND_STATE, 1)==1)
		{
			audio.clip = captureClip;
			audio.loop = false;
			audio.volume = 1.0f;
			audio.Play ();
		}
	}

}
