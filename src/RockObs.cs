using UnityEngine;

/// <summary>
/// Removes a rock once the player has passed it along Z.
/// </summary>
public class RockObs : MonoBehaviour 
{
	private GameObject playerVeh;

	// Use this for initialization
	void Start () 
	{
		playerVeh = GameObject.FindGameObjectWithTag ("Player");
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Player is found once in Start; if it was not spawned yet this throws.
		if (playerVeh.transform.position.z > transform.position.z) 
		{
			Destroy (this.gameObject);
		}
	}
}
