/*
 * On click, plays the button sound and asks the garage for the next vehicle.
 */
using UnityEngine;

public class LoadNextVehButton : MonoBehaviour {
	
	public GameObject GarageMngr;
	
	void OnClick()
	{
		VFXManager.instance.PlayButton();
		GarageMngr.SendMessage("LoadNextVeh",SendMessageOptions.RequireReceiver);
	}
}
