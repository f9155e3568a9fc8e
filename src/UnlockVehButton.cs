/*
 * On click, compares the saved coin total with the price of the object tagged Player. It then
 * shows either the purchase popup with the price filled in or the not-enough popup. No coins are
 * spent here.
 */
using UnityEngine;

public class UnlockVehButton : MonoBehaviour {

    public GameObject PopupPurchase;
    public GameObject PopupNotEnough;

    public UILabel vehPurchasePrice;

	void OnClick () {
        VFXManager.instance.PlayButton();
        int coins = PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS, 0);

        GameObject playerVeh = GameObject.FindGameObjectWithTag("Player");
        float vehPrice = playerVeh.GetComponent<MyVehicleProp>().price;

        // For example, a price of 500 with 480 coins shows the not-enough popup, while 500 coins
        // shows the purchase popup.
        if (vehPrice <= (int)coins)
        {
            vehPurchasePrice.text = vehPrice + " COINS?";
            PopupPurchase.SetActive(true);
            PopupNotEnough.SetActive(false);
        }
        else
        {
            PopupPurchase.SetActive(false);
            PopupNotEnough.SetActive(true);
        }
	}
	

}
