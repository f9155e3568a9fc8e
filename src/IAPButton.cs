/*
 * On click, adds coinsAwarded to the coin total stored in PlayerPrefs and writes the new sum back.
 */
using UnityEngine;

public class IAPButton : MonoBehaviour {

    public int coinsAwarded;

    void OnClick()
    {
        
       int totalCoins = PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS, 0);    
       
       totalCoins += coinsAwarded;

       PlayerPrefs.SetInt(GameData.PREFS_TOTAL_COINS, totalCoins);      
    }
}
