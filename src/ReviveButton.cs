/*
 * Hides the continue panel and asks the shared ad manager to show a video ad.
 */
using UnityEngine;

public class ReviveButton : MonoBehaviour {

	private GameObject logic;
	public GameObject PanelContinue;
	
	// Use this for initialization
	void Start () {
		logic = GameObject.FindGameObjectWithTag("Logic");
	}
	
	void OnClick () {
		this.PanelContinue.SetActive(false);
		AdManagerScript.instance.ShowUnityVideoAd ();
	}
}
