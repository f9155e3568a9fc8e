/*
 * On click, plays the button sound and asks the garage for the next color.
 */
using UnityEngine;

public class LoadNextColorButton : MonoBehaviour {
	
	public GameObject GarageMngr;
	
	void OnClick()
	{
		VFXManager.instance.PlayButton();
		GarageMngr.SendMessage("ApplyNextColor",SendMessageOptions.RequireReceiver);
	}
}
