/*
 * Holds shared static constants: the key strings that settings and progress are stored under in
 * PlayerPrefs, achievement identifiers, and small integer codes for control modes, platforms, race
 * types, fail reasons, rewards and bonuses. The garage reads and writes its vehicle keys through
 * these fields, so two scripts agree on a key only by referring to the same field. The class holds
 * no per-run state and has no methods.
 */
using UnityEngine;

public class GameData : MonoBehaviour {
	
	/// <summary>
	/// Each key string equals its field name. PlayerPrefs looks values up by exact name, so
	/// changing a string leaves data saved under the old key unreadable.
	/// </summary>
	public static string PREFS_IS_FIRST_TIME="PREFS_IS_FIRST_TIME";	
	public static string PREFS_TOTAL_COINS="PREFS_TOTAL_COINS";
	public static string PREFS_COINS_EARNED="PREFS_COINS_EARNED";
	
	public static string PREFS_MUSIC_STATE="PREFS_MUSIC_STATE";
	public static string PREFS_SOUND_STATE="PREFS_SOUND_STATE";
	public static string PREFS_PLAYER_CONTROL="PREFS_PLAYER_CONTROL";
	
	public static string PREFS_LAST_USED_VEH="PREFS_LAST_USED_VEH";
	public static string PREFS_LAST_USED_COLOR="PREFS_LAST_USED_COLOR";
	public static string PREFS_CUR_SEL_VEH="PREFS_CUR_SEL_VEH";
	public static string PREFS_CUR_SEL_COL="PREFS_CUR_SEL_COL";
	
	public static string PREFS_IS_RATED="PREFS_IS_RATED";
	public static string PREFS_IS_LIKED="PREFS_IS_LIKED";	
	public static string PREFS_PLAY_CNT="PREFS_PLAY_CNT";

	
	/// <summary>
	/// These keys hold whole arrays written through PlayerPrefsX, with one slot per vehicle at
	/// vehicle id minus one. The garage writes them from the vehicle prefabs on its first run. In
	/// the unlock array, true means the vehicle is unlocked, and the color array holds 1-based
	/// color ids.
	/// </summary>
	public static string PREFS_VEH_UNLOCKEDSTATUS="PREFS_VEH_UNLOCKEDSTATUS";
	public static string PREFS_VEH_SPEED="PREFS_VEH_SPEED";
	public static string PREFS_VEH_HANDLING="PREFS_VEH_HANDLING";
	public static string PREFS_VEH_BRAKE="PREFS_VEH_BRAKE";
	public static string PREFS_VEH_COLOR="PREFS_VEH_COLOR";		
	/// <summary>
	/// Holds the 1-based index into the garage color list for the last confirmed color.
	/// PREFS_CUR_SEL_COL stores the same color as "r,g,b" text.
	/// </summary>
	public static string PREFS_CUR_SEL_COL_ID="PREFS_CUR_SEL_COL_ID";
	
	public static string PREFS_CUR_PLATFORM="PREFS_CUR_PLATFORM";
	public static string PREFS_CUR_ENVI="PREFS_CUR_ENVI";
	public static string PREFS_ENVI1_ISUNLOCKED="PREFS_ENVI1_ISUNLOCKED";
	/// <summary>
	/// The garage sets this to 0 on its first run.
	/// </summary>
	public static string PREFS_ENVI2_ISUNLOCKED="PREFS_ENVI2_ISUNLOCKED";
	
	public static string PREFS_IS_ADS_REMOVED="PREFS_IS_ADS_REMOVED";
	
	public static string PREFS_HISCORE="PREFS_HISCORE";
	public static string PREFS_HIKILLS="PREFS_HIKILLS";
	
	public static string PREFS_ACH1="PREFS_ACH1";
	public static string PREFS_ACH2="PREFS_ACH2";
	public static string PREFS_ACH3="PREFS_ACH3";
	public static string PREFS_ACH4="PREFS_ACH4";
	public static string PREFS_ACH5="PREFS_ACH5";
	public static string PREFS_ACH6="PREFS_ACH6";
	public static string PREFS_ACH7="PREFS_ACH7";
	public static string PREFS_ACH8="PREFS_ACH8";
	public static string PREFS_ACH9="PREFS_ACH9";
	
	/// <summary>
	/// These are identifier strings, not PlayerPrefs keys.
	/// </summary>
	public static string ACHIEVEMENT1_1CC="ACHIEVEMENT_ID_1";
	public static string ACHIEVEMENT2_2CC="ACHIEVEMENT_ID_2";
	public static string ACHIEVEMENT3_3CC="ACHIEVEMENT_ID_3";
	public static string ACHIEVEMENT4_4CC="ACHIEVEMENT_ID_4";
	public static string ACHIEVEMENT5_5CC="ACHIEVEMENT_ID_5";
	public static string ACHIEVEMENT6_6CC="ACHIEVEMENT_ID_6";
	public static string ACHIEVEMENT7_7CC="ACHIEVEMENT_ID_7";
	public static string ACHIEVEMENT8_8CC="ACHIEVEMENT_ID_8";
	public static string ACHIEVEMENT9_9CC="ACHIEVEMENT_ID_9";
	
	/// <summary>
	/// These codes start at 1, so 0, which PlayerPrefs.GetInt returns by default for a missing key,
	/// matches none of them.
	/// </summary>
	public static int TILT_ID=1;
	public static int TOUCH_ID=2;
	

	
	public static int PLATFORM_ANDROID=1;
	public static int PLATFORM_IOS=2;
	public static int PLATFORM_WP8=3;
	
	public static string fbPageURL=string.Empty;
	
	public static string androidRatingURL="market://details?id=com.example.ihatehighwayzombies";
	public static string iOSRatingURL=string.Empty;
	public static string wp8RatingURL=string.Empty;
	
	
	public static string PREFS_SELECTED_AVATAR="PREFS_SELECTED_AVATAR";
	public static string PREFS_IS_AVATAR_SELECTED="PREFS_IS_AVATAR_SELECTED";
	public static string PREFS_IS_LINDA_DONE="PREFS_IS_LINDA_DONE";
	public static string PREFS_IS_GARAGE_DONE="PREFS_IS_GARAGE_DONE";
	
	public static int TWIN_JAY_ID=1;
	public static int TWIN_KAY_ID=2;
	
	public static int RACE_TYPE_ENDLESS=1;
	public static int RACE_TYPE_TIME=2;
	
	public static int TIME_RACE_SECS=90;
	
	public static int REWARD_FOR_RATING=100;
	public static int REWARD_FOR_LIKING=100;

	public static int FAILCODE_ACCIDENT=1;
	public static int FAILCODE_BRO_WON=2;
	public static int FAILCODE_I_WON=3;
	
	public static int OVERTAKE_BONUS_1=10;
	public static int OVERTAKE_BONUS_2=15;
	public static int OVERTAKE_BONUS_3=25;
	
}
