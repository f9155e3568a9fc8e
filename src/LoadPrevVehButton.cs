/*
 * On click, plays the button sound and asks the garage for the previous vehicle.
 */
using UnityEngine;

public class LoadPrevVehButton : MonoBehaviour {
	
	public GameObject GarageMngr;
	
	void OnClick()
	{
		VFXManager.instance.PlayButton();
		GarageMngr.SendMessage("LoadPrevVeh",SendMessageOptions.RequireReceiver);
	}
}
