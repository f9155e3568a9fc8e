/*
 * Each time the object is enabled, shows one randomly chosen entry of otherGames and hides all the
 * others.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitOtherGames : MonoBehaviour {

    public GameObject[] otherGames;
	// Use this for initialization
	void OnEnable () {
        // Integer Random.Range excludes its upper bound, so index falls in 0 to Length-1.
        int index = Random.Range(0, otherGames.Length);
        for (int i = 0; i < otherGames.Length;i ++)
        {
            if (i == index)
                otherGames[i].SetActive(true);
            else
                otherGames[i].SetActive(false);
            
        }
	}
}
