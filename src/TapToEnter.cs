using UnityEngine;

public class TapToEnter : MonoBehaviour {

	public GameObject PanelTitle;

	// Use this for initialization
	void Start () {
		// The title shows only on the first visit after the splash reset the flag to 0.
		int isShown = PlayerPrefs.GetInt ("GameEntered", 0);
		if(isShown == 0){
			PlayerPrefs.SetInt ("GameEntered", 1);
		}else{
			this.PanelTitle.SetActive(false);
		}

	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			VFXManager.instance.PlayButton();
			this.PanelTitle.SetActive(false);
		}
	}
}
