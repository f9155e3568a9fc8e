/*
 * Plays the click and swaps panels; either slot may be left empty and is then skipped.
 */
using UnityEngine;

public class ShowPanel : MonoBehaviour {


	public GameObject OnPanel;
	public GameObject OffPanel;

	void OnClick()
	{
		VFXManager.instance.PlayButton();
		if (OnPanel) {
			OnPanel.SetActive (true);
		}
		if(OffPanel){
			OffPanel.SetActive(false);
		}
	}
}
