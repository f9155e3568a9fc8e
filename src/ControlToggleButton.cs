/*
 * Shows and flips the stored control scheme: the On button stands for tilt and the Off button for
 * touch, with tilt assumed when nothing is stored.
 */
using UnityEngine;

public class ControlToggleButton : MonoBehaviour {

	public GameObject OnButton;
	public GameObject OffButton;

	void Start () {
		
		int isOn = PlayerPrefs.GetInt (GameData.PREFS_PLAYER_CONTROL, GameData.TILT_ID);
		if(isOn == GameData.TILT_ID){
			this.OnButton.SetActive(true);
			this.OffButton.SetActive(false);
		}else{
			this.OnButton.SetActive(false);
			this.OffButton.SetActive(true);
		}
	}

	void OnClick()
	{
		int isOn = PlayerPrefs.GetInt (GameData.PREFS_PLAYER_CONTROL, GameData.TILT_ID);
		// Any stored value other than TILT_ID counts as touch here, so a click switches it to
		// tilt.
		if(isOn == GameData.TILT_ID){
			this.OnButton.SetActive(false);
			this.OffButton.SetActive(true);
			PlayerPrefs.SetInt(GameData.PREFS_PLAYER_CONTROL, GameData.TOUCH_ID);
		}else{
			this.OnButton.SetActive(true);
			this.OffButton.SetActive(false);
			PlayerPrefs.SetInt(GameData.PREFS_PLAYER_CONTROL, GameData.TILT_ID);
		}
	}
}
