/*
 * Shows the saved coin total in a label, refreshed every frame, with 0 when no total is stored.
 */
using UnityEngine;

public class CurrentCoins : MonoBehaviour {

    public UILabel labelTotCoins;

    void Update()
    {
        labelTotCoins.text = PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS, 0).ToString();
    }
    
}
