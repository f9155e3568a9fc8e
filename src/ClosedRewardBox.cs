/*
 * On any left mouse press, plays the button effect and swaps the closed reward panel for the open
 * one.
 */
using UnityEngine;

public class ClosedRewardBox : MonoBehaviour {

    public GameObject PanelClosed;
    public GameObject PanelOpen;
	
	// Update is called once per frame
	void Update () {
        if(Input.GetMouseButtonDown(0))
        {
            VFXManager.instance.PlayButton();
            PanelClosed.SetActive(false);
            PanelOpen.SetActive(true);
        }
	}
}
