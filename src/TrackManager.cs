/*
 * Holds one track piece's power-up spawn points and its sinking road pieces. It resets those
 * pieces and scatters the single health and shield pickups it references across the spawn points.
 */
using UnityEngine;

public class TrackManager : MonoBehaviour 
{

	public GameObject[] SpawnPoints;

	public GameObject[] BrokenLands;
	
	public bool isNOSMandatory;

	public GameObject healthPower;
	public GameObject shieldPower;
	
	public void LandSlideInit()
	{
		if (BrokenLands.Length > 0) 
		{
			for(int i = 0; i < BrokenLands.Length; i++)
			{
				BrokenLands[i].GetComponent<LandSlidePart>().ResetToInit();
			}
		}
	}

	/// <summary>
	/// Each spawn point rolls 0–9: 0–3 takes the health pickup, 5–9 takes the shield, and 4 takes
	/// nothing. The same two objects are re-parented at each roll, so only the last spawn point
	/// that rolls for each one keeps it.
	/// </summary>
	public void ShowPowerUps()
	{
		for (int i = 0; i < SpawnPoints.Length; i++) 
		{
			int rand = Random.Range(0, 10);
			
			if(rand < 4)
			{
				healthPower.transform.parent = SpawnPoints[i].transform;
				healthPower.transform.position = SpawnPoints[i].transform.position;
				healthPower.transform.rotation = Quaternion.Euler(0, 180, 0);
			}
			else if(rand > 4 && rand < 10)
			{
				shieldPower.transform.parent = SpawnPoints[i].transform;
				shieldPower.transform.position = SpawnPoints[i].transform.position;
				shieldPower.transform.rotation = Quaternion.Euler(0, 180, 0);
			}
			else
			{
				continue;
			}
		}
	}


}
