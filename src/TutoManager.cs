/*
 * Shows the tutorial only on first run, saving the flag and freezing time until TutoGotItButton
 * resumes it.
 */
using UnityEngine;

public class TutoManager : MonoBehaviour {

	public GameObject PanelTuto;

	// Use this for initialization
	void Start () {
	
		int isShown=PlayerPrefs.GetInt("IsTutoShown",0);
		if(isShown==0)
		{
			PanelTuto.SetActive(true);
			PlayerPrefs.SetInt("IsTutoShown",1);
			Time.timeScale=0;
		}
		else
		{
			PanelTuto.SetActive(false);
		}
	}
	

}
