/*
 * Buys world 2 with stored coins, or shows the not-enough popup.
 */
using UnityEngine;

public class UnlockEnviButton : MonoBehaviour {

	public GameObject PopupNotEnough;
	public GameObject Lock;
	public int enviPrice;

	void OnClick () 
	{
		VFXManager.instance.PlayButton();
		int curCoins = PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS, 0);
		if(this.enviPrice <= curCoins){
			// A price of 500 with 800 coins leaves 300; equal amounts leave 0.
			PlayerPrefs.SetInt(GameData.PREFS_TOTAL_COINS, curCoins - this.enviPrice);
			PlayerPrefs.SetInt(GameData.PREFS_ENVI2_ISUNLOCKED, 1);
			this.Lock.SetActive(false);
		}else{
			this.PopupNotEnough.SetActive(true);
		}
	}
}
