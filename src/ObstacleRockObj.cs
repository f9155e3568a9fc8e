/*
 * Rock obstacle that ends the game when the player hits it at a speed above 80, otherwise stops
 * the vehicle, and destroys itself once the player is 130 units past it along z.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObstacleRockObj : MonoBehaviour
{
	GameObject playerVeh;

	void Start(){
		playerVeh =  GameObject.FindGameObjectWithTag ("Player");
	}

	void OnCollisionEnter(Collision col)
    {
		if (col.gameObject.CompareTag ("Player")) {
			if (playerVeh.GetComponent<VehicleControl> ().speed > 80) {
				GameObject logic = GameObject.FindGameObjectWithTag ("Logic");
				// With DontRequireReceiver, SendMessage stays silent if the Logic object has no
				// GameOver method.
				logic.SendMessage ("GameOver", SendMessageOptions.DontRequireReceiver);
			} else {
				// Exactly 80 counts as slow and only stops the vehicle.
				playerVeh.GetComponent<VehicleControl> ().speed = 0;
			}
		}
    }

	IEnumerator UnstableVeh(){
		yield return null;
		for (float ft=0; ft < 10; ft += Time.deltaTime * 0.5f) {
			playerVeh.GetComponent<MyVehicleProp> ().body.transform.localRotation = Quaternion.Euler (0, ft, 0);
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);
		for (float ft=10; ft > 0; ft -= Time.deltaTime) {
			playerVeh.GetComponent<MyVehicleProp> ().body.transform.localRotation = Quaternion.Euler (0, -ft, 0);
			yield return null;
		}
	}

	void Update(){
		if (playerVeh.transform.position.z > this.transform.position.z + 130) {
			Destroy (this.gameObject);
		}
	}
}
