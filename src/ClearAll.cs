using UnityEngine;

/// <summary>
/// Wipes every saved preference, coins and upgrades included, whenever this starts.
/// </summary>
public class ClearAll : MonoBehaviour {

	// Use this for initialization
	void Start () {

        PlayerPrefs.DeleteAll();
	
	}
}
