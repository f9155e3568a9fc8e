/*
 * Spends 10 coins to raise the handling value of the vehicle tagged Player by 0.5, capped at 10.
 * Values are kept in a PlayerPrefsX float array indexed by vehicle id. The value and the coin
 * total are saved, and the progress bar and label are refreshed.
 */
using UnityEngine;

public class UpgradeHandlingButton : MonoBehaviour {

    public UIProgressBar pb;
    public UILabel totCoins;

    public GameObject PopupPanel;
    public GameObject PopupNotEnough;

	void OnClick () {
        int coins = PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS, 0);

        GameObject playerVeh = GameObject.FindGameObjectWithTag("Player");
        int playerVehId = playerVeh.GetComponent<MyVehicleProp>().vehId;

        float[] speeds = PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_HANDLING);

        // Below 10 coins, both popups open and nothing is saved.
        if (10 <= (int)coins)
        {
            PopupPanel.SetActive(false);
            PopupNotEnough.SetActive(false);

            // The array is indexed by vehId minus one. A value already at 10 costs nothing, yet
            // the popups still close.
            if (speeds[playerVehId - 1] < 10f)
            {
                speeds[playerVehId - 1] += 0.5f;

                if (speeds[playerVehId - 1] > 10f)
                    speeds[playerVehId - 1] = 10f;


                // The bar shows the value as a fraction of the cap, so 7.5 becomes 0.75.
                pb.value = speeds[playerVehId - 1] / 10f;

                PlayerPrefsX.SetFloatArray(GameData.PREFS_VEH_HANDLING, speeds);
                int totalCoins = (int)coins - 10;
                PlayerPrefs.SetInt(GameData.PREFS_TOTAL_COINS, totalCoins);
                totCoins.text = totalCoins.ToString();
            }
        }
        else
        {
            PopupPanel.SetActive(true);
            PopupNotEnough.SetActive(true);
        }
		
	}
}
