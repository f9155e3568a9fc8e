/*
 * Undoes any pause, then restarts by loading the loading scene.
 */
using UnityEngine;

public class RestartButton : MonoBehaviour {

	
	void OnClick () 
	{
		VFXManager.instance.PlayButton();
		Time.timeScale = 1.0f;
		Application.LoadLevel ("SceneLoading");
	}
}
