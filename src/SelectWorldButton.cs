/*
 * Opens a world's scene if it is unlocked, after asking the garage manager to save the selected
 * vehicle.
 */
using UnityEngine;

public class SelectWorldButton : MonoBehaviour {

	public int enviNum;
	public string levelName;
	private int isUnlocked;
	public GameObject GarageManager;
	public GameObject Lock;

	void Start()
	{
		// World 1 is always open and world 2 reads its flag; other numbers stay locked.
		if(this.enviNum == 1){
			this.isUnlocked = 1;
		}else if(this.enviNum == 2){
			this.isUnlocked = PlayerPrefs.GetInt(GameData.PREFS_ENVI2_ISUNLOCKED, 0);
		}
		if(this.isUnlocked==1 && this.enviNum==2){
			this.Lock.SetActive(false);
		}
	}
	
	void OnClick () 
	{
		VFXManager.instance.PlayButton();
		this.GarageManager.SendMessage("SaveCurrentSelectedVeh",SendMessageOptions.DontRequireReceiver);
		if(this.enviNum == 2){
			// Re-read because UnlockEnviButton may have unlocked world 2 since Start.
			this.isUnlocked = PlayerPrefs.GetInt(GameData.PREFS_ENVI2_ISUNLOCKED, 0);
		}
		if(this.isUnlocked==1){
			PlayerPrefs.SetInt(GameData.PREFS_CUR_ENVI,this.enviNum);
			Application.LoadLevel (this.levelName);
		}
	}
}
