/*
 * Requests an interstitial ad on load, then may open the reward panel.
 */
using UnityEngine;

public class RewardManager : MonoBehaviour {

	public GameObject PanelReward;
	public GameObject PanelClosed;
	public GameObject PanelOpen;


	void Awake()
	{
		AdManagerScript.instance.ShowAdmobInterstitialAd ();
	}

	void Start () {
	
		int isEntered = PlayerPrefs.GetInt ("GameEntered", 0);
		if(isEntered == 0){
			// Random.Range with ints excludes 10, so it gives 0 to 9, and 3 of those 10 values
			// show the panel (30%); a miss leaves the flag at 0.
			if(Random.Range(0,10) < 3){
				this.PanelReward.SetActive(true);
				this.PanelClosed.SetActive(true);
				this.PanelOpen.SetActive(false);
				PlayerPrefs.SetInt("GameEntered",1);
			}
		}else{
			this.PanelReward.SetActive(false);
		}
	}
	

}
