using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the game's ads through Unity Ads. Interstitials are shown only when one is ready; a
/// rewarded video that plays to the end revives the player.
/// </summary>
public class AdManagerScript : MonoBehaviour {

	public static AdManagerScript instance;


	/// <summary>
	/// The first instance becomes the shared one that the game calls; the object persists across
	/// scene loads, and a later copy is destroyed.
	/// </summary>
	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
		else
		{
			Destroy(gameObject);
		}

		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Both interstitial calls show the same Unity Ads interstitial.
	/// </summary>
	public void ShowChartboostAd()
	{
		ShowInterstitialAd ();
	}

	public void ShowAdmobInterstitialAd()
	{
		ShowInterstitialAd ();
	}

	void ShowInterstitialAd()
	{
		if(Advertisement.IsReady ("video"))
		{
			Advertisement.Show ("video");
		}
	}

	/// <summary>
	/// Nothing happens when no video is ready; the continue offer then runs out on its own.
	/// </summary>
	public void ShowUnityVideoAd()
	{
		if(Advertisement.IsReady ("rewardedVideo"))
		{
			ShowOptions options = new ShowOptions ();
			options.resultCallback = HandleVideoResult;
			Advertisement.Show ("rewardedVideo", options);
		}
	}

	/// <summary>
	/// Only a video watched to the end revives; a skipped or failed one leaves the continue offer
	/// to run out.
	/// </summary>
	void HandleVideoResult(ShowResult result)
	{
		if(result == ShowResult.Finished)
		{
			GameObject logic = GameObject.FindGameObjectWithTag ("Logic");

			if(logic != null)
			{
				logic.GetComponent<GameLogicManager> ().Revive ();
			}
		}
	}

}
