/*
 * On click, plays the button sound and asks the garage for the previous color.
 */
using UnityEngine;

public class LoadPrevColorButton : MonoBehaviour {
	
	public GameObject GarageMngr;
	
	void OnClick()
	{
		VFXManager.instance.PlayButton();
		GarageMngr.SendMessage("ApplyPrevColor",SendMessageOptions.RequireReceiver);
	}
}
