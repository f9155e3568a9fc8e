/*
 * Unpauses by restoring timeScale to 1 and swapping panels, mirroring PauseButton.
 */
using UnityEngine;

public class ResumeButton : MonoBehaviour {

	public GameObject OnPanel;
	public GameObject OffPanel;


	void OnClick () 
	{
		VFXManager.instance.PlayButton();
		Time.timeScale = 1.0f;
		this.OnPanel.SetActive (true);
		this.OffPanel.SetActive(false);
	}
}
