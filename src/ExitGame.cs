/*
 * Polls every frame and opens the exit popup while Escape, which is also the Android back key, is
 * held and none of the six other popups is showing.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour {

	public GameObject PopupPurchase;
	public GameObject PopupSettings;
	public GameObject PopupCredits;
	public GameObject PopupStore;
	public GameObject PopupWorld;
	public GameObject PopupNotEnough;
	public GameObject PopupExit;

	void Update () {
	
		if(this.PopupPurchase.activeSelf==false 
		   && this.PopupSettings.activeSelf==false 
		   && this.PopupCredits.activeSelf==false 
		   && this.PopupStore.activeSelf==false 
		   && this.PopupWorld.activeSelf==false 
		   && this.PopupNotEnough.activeSelf==false 
		   && (Input.GetKey(KeyCode.Escape)==true)){
			this.PopupExit.SetActive(true);
		}
	}
}
