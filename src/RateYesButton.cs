/*
 * When clicked, opens the rating page that matches the platform id saved in PlayerPrefs.
 */
using UnityEngine;

public class RateYesButton : MonoBehaviour {

    int platformId;

	// Use this for initialization
	void Start () {
        // The platform is read once at Start, and Android is assumed when no value is saved.
        platformId = PlayerPrefs.GetInt(GameData.PREFS_CUR_PLATFORM, GameData.PLATFORM_ANDROID);
	}
	
    /// <summary>
    /// A platform id that matches none of the three constants opens nothing.
    /// </summary>
    void OnClick()
    {
        if (platformId == GameData.PLATFORM_ANDROID)
        {
            Application.OpenURL(GameData.androidRatingURL);
        }
        else if (platformId == GameData.PLATFORM_IOS)
        {
            Application.OpenURL(GameData.iOSRatingURL);
        }
        else if (platformId == GameData.PLATFORM_WP8)
        {
            Application.OpenURL(GameData.wp8RatingURL);
        }
    }

}
