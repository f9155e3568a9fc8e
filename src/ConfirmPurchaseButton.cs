/*
 * Plays the button sound on click, then asks the object tagged "Garage_Mngr" (found at start) to
 * run UnlockVehicle.
 */
using UnityEngine;

public class ConfirmPurchaseButton : MonoBehaviour 
{
	private GameObject GarageManagerObj;
	
	// Use this for initialization
	void Start () 
	{
		GarageManagerObj = GameObject.FindGameObjectWithTag ("Garage_Mngr");
	}

	void OnClick()
	{
		VFXManager.instance.PlayButton ();

		// DontRequireReceiver means nothing on the garage object handling UnlockVehicle is not an
		// error; the call is simply dropped.
		GarageManagerObj.SendMessage ("UnlockVehicle", SendMessageOptions.DontRequireReceiver);
	}
}
