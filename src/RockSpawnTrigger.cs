/*
 * Fires one rock from this trigger toward the player on every player entry.
 */
using UnityEngine;

public class RockSpawnTrigger : MonoBehaviour 
{
	public GameObject rock;
	private GameObject playerVeh;

	// Use this for initialization
	void Start () 
	{
		playerVeh = GameObject.FindGameObjectWithTag ("Player");
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag ("Player")) 
		{
			int rand = Random.Range(0, 10);

			LaunchRock();
		}
	}

	public void LaunchRock()
	{
		GameObject bullet = Instantiate(rock, transform.position, transform.rotation) as GameObject;
		// A relative force is applied in the rock's local axes. Its size grows with the distance
		// to the player and is scaled by 10 and by the frame's delta time.
		bullet.rigidbody.AddRelativeForce((playerVeh.transform.position - transform.position) * 10 * Time.deltaTime, ForceMode.Impulse);
	}
}
