/*
 * Shows and flips the music preference, stopping or restarting the background music to match.
 */
using UnityEngine;

public class MusicToggleButton : MonoBehaviour {

	public GameObject OnButton;
	public GameObject OffButton;
	
	void Start () {
		int isOn = PlayerPrefs.GetInt (GameData.PREFS_MUSIC_STATE, 1);
		if(isOn == 1){
			OnButton.SetActive(true);
			OffButton.SetActive(false);
		}else{
			// Music may already be playing from a splash screen, so it is stopped when the setting
			// is off.
			BGMManager.instance.StopMusic();
			OnButton.SetActive(false);
			OffButton.SetActive(true);
		}
	}
	
	void OnClick()
	{
		VFXManager.instance.PlayButton();
		int isOn = PlayerPrefs.GetInt (GameData.PREFS_MUSIC_STATE, 1);
		if(isOn == 1){
			BGMManager.instance.StopMusic();
			OnButton.SetActive(false);
			OffButton.SetActive(true);
			PlayerPrefs.SetInt(GameData.PREFS_MUSIC_STATE, 0);
		}else{
			OnButton.SetActive(true);
			OffButton.SetActive(false);
			// The preference must be 1 before this call, since PlayGameIntroLoop does nothing
			// while it reads 0.
			PlayerPrefs.SetInt(GameData.PREFS_MUSIC_STATE, 1);
			BGMManager.instance.PlayGameIntroLoop();
		}
	}
}
