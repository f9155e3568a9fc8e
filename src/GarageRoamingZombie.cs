/*
 * Walks a garage zombie along its starting rotation for about 20 seconds, pauses one second, then
 * walks at a fixed yaw for 20 seconds and repeats by starting a new Roam.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GarageRoamingZombie : MonoBehaviour {

	public float speed = 0.1f;
	Quaternion initRot;
	void Start () {
		initRot = this.transform.rotation;
		StartCoroutine (Roam ());
	}

	IEnumerator Roam(){
		yield return null;
		for (float ft=0; ft < 20f; ft += Time.deltaTime) {
			this.transform.rotation = initRot;
			this.transform.Translate (Vector3.forward * speed * Time.deltaTime);
			yield return null;
		}
		yield return new WaitForSeconds (1);
		for (float ft=0; ft < 20f; ft += Time.deltaTime) {
			// initRot.y is a quaternion component, not an angle; its sign picks yaw 53 or -123,
			// which face nearly opposite ways.
			if (initRot.y < 0)
				this.transform.rotation = Quaternion.Euler (initRot.x, 53, initRot.z);
			else
				this.transform.rotation = Quaternion.Euler (initRot.x, -123, initRot.z);
			this.transform.Translate (Vector3.forward * speed * Time.deltaTime);
			yield return null;
		}
		StartCoroutine (Roam ());
	}
}
