/*
 * Shows and flips the sound-effect preference, which VFXManager reads on each play.
 */
using UnityEngine;

public class SFXToggleButton : MonoBehaviour {

	public GameObject OnButton;
	public GameObject OffButton;
	
	// Use this for initialization
	void Start () {
		int isOn = PlayerPrefs.GetInt (GameData.PREFS_SOUND_STATE, 1);
		if(isOn == 1){
			OnButton.SetActive(true);
			OffButton.SetActive(false);
		}else{
			OnButton.SetActive(false);
			OffButton.SetActive(true);
		}
	}
	
	void OnClick()
	{
		// The click plays before the toggle, so it is heard when turning effects off but not when
		// turning them on.
		VFXManager.instance.PlayButton();
		int isOn = PlayerPrefs.GetInt (GameData.PREFS_SOUND_STATE, 1);
		if(isOn == 1){
			OnButton.SetActive(false);
			OffButton.SetActive(true);
			PlayerPrefs.SetInt(GameData.PREFS_SOUND_STATE, 0);
		}else{
			OnButton.SetActive(true);
			OffButton.SetActive(false);
			PlayerPrefs.SetInt(GameData.PREFS_SOUND_STATE, 1);
		}
	}
}
