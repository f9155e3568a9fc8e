/*
 * Keeps itself 3 units up and 60 ahead of the player, so LaunchRock fires from there toward the
 * car.
 */
using UnityEngine;
using System.Collections;

public class RockSpawner : MonoBehaviour 
{
	public GameObject rock1;
	private GameObject playerVeh;

	private bool isPlayerFound = false;

	// Use this for initialization
	void Start () 
	{
		// The player is looked up after a 1-second wait; until then Update does not move the
		// spawner.
		StartCoroutine (FindPlayer ());
	}

	void Update()
	{
		if (isPlayerFound) 
		{
			transform.position = playerVeh.transform.position + new Vector3(0, 3, 60);
		}
	}

	IEnumerator FindPlayer()
	{
		yield return new WaitForSeconds (1);

		playerVeh = GameObject.FindGameObjectWithTag ("Player");

		isPlayerFound = true;
	}

	public void LaunchRock()
	{
		GameObject bullet = Instantiate(rock1, transform.position, transform.rotation) as GameObject;
		bullet.rigidbody.AddForce((playerVeh.transform.position - transform.position) * 1 * Time.smoothDeltaTime);
	}
}
