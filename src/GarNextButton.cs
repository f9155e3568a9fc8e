/*
 * On click, tells the garage to save the chosen vehicle, then loads levelName.
 */
using UnityEngine;

public class GarNextButton : MonoBehaviour {

	public string levelName;
	public GameObject GarageManager;
	
	void OnClick()
	{
		GarageManager.SendMessage("SaveCurrentSelectedVeh",SendMessageOptions.RequireReceiver);
		Application.LoadLevel(levelName);
	}
	
}
