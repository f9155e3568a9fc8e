/*
 * Pauses play by setting timeScale to 0 and swapping the pause panel in.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {
	
	public GameObject OnPanel;
	public GameObject OffPanel;


	void OnClick () 
	{
		VFXManager.instance.PlayButton();
		Time.timeScale = 0.0f;
		this.OnPanel.SetActive (true);
		this.OffPanel.SetActive(false);
	}
}
