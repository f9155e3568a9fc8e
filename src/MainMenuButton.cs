/*
 * Returns to the garage scene, undoing any pause first, since timeScale survives scene loads.
 */
using UnityEngine;

public class MainMenuButton : MonoBehaviour {
	
	void OnClick () 
	{
		VFXManager.instance.PlayButton();
		Time.timeScale = 1.0f;
		Application.LoadLevel ("SceneGarage");
	}
}
