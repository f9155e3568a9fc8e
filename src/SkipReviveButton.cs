/*
 * Declines the revive: hides the continue panel and ends the game through the Logic-tagged
 * object's GameLogicManager.
 */
using UnityEngine;

public class SkipReviveButton : MonoBehaviour {

	private GameObject logic;
	public GameObject PanelContinue;
	
	// Use this for initialization
	void Start () {
		logic = GameObject.FindGameObjectWithTag("Logic");
	}
	
	void OnClick () {
		this.PanelContinue.SetActive(false);
		logic.GetComponent<GameLogicManager>().GameOver();
	}
}
