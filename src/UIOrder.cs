/*
 * At Start, hides every panel in OffPanels and then shows OnPanel, so OnPanel ends visible even if
 * it is also listed.
 */
using UnityEngine;

public class UIOrder : MonoBehaviour {

    public GameObject[] OffPanels;
	public GameObject OnPanel;
	// Use this for initialization
	void Start () {
	    foreach (GameObject go in OffPanels)
        {
            go.SetActive(false);
        }
        OnPanel.SetActive(true);
	}
	

}
