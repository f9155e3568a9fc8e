/*
 * Plays the click sound, then quits; the editor ignores Application.Quit.
 */
using UnityEngine;

public class QuitYesButton : MonoBehaviour {

	
	void OnClick () 
	{
		VFXManager.instance.PlayButton();
		Application.Quit ();
	}
}
