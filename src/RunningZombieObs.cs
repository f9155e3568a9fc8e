/*
 * After a one second Init, places a running zombie 180 seconds later and again every 25 seconds,
 * each time in a random lane offset units ahead of the player. While ready it moves along its own
 * forward axis whenever the player's rigidbody is not kinematic. Touching the player without a
 * shield, before the player has crashed, sets health to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RunningZombieObs : MonoBehaviour
{
    Transform playerVeh;
    bool isHit;
    public float offset = 500, height = 16, speed = 10;
    float[] lanes = new float[3];
    GameObject LogicManager;
	public GameObject Body;
	public GameObject Blood;
	GameObject vfxObj;
	bool isReady;
	bool isInitiated;


	void Start(){
		base.StartCoroutine (Init());
    }
	IEnumerator Init(){
		yield return new WaitForSeconds(1f);
		isInitiated = true;
		lanes[0] = -7f;
		lanes[1] = 0f;
		lanes[2] = 7f;
		playerVeh = GameObject.FindGameObjectWithTag("Player").transform;
		vfxObj = GameObject.FindGameObjectWithTag ("vfx_obj");
		isHit = false;
		Blood.gameObject.SetActive (false);
		LogicManager = GameObject.FindGameObjectWithTag("Logic");

		// InvokeRepeating calls TriggerZombie by name, first after 180 seconds, then every 25.
		InvokeRepeating ("TriggerZombie", 180f, 25);
	}

	void TriggerZombie(){
		ResetPosition ();
		isReady = true;
	}
    void Update()
    {
		if (isReady && isInitiated) {
			if (playerVeh.transform.position.z > this.transform.position.z + 100) {
				// ResetPosition clears isReady, so after the player passes it the zombie waits for
				// the next TriggerZombie before moving again.
				ResetPosition ();
			}

			if (!playerVeh.GetComponent<Rigidbody> ().isKinematic)
				transform.Translate (Vector3.forward * speed * Time.deltaTime);
		}
    }

    void ResetPosition()
    {
		isReady = false;
		transform.position = new Vector3(lanes[Random.Range(0, lanes.Length)], height, playerVeh.transform.position.z + offset);
		Body.gameObject.SetActive (true);
		Blood.gameObject.SetActive (false);

    }

    void OnTriggerEnter(Collider col)
    {
		if (isInitiated && col.CompareTag ("Player") && !GameLogicManager.isPlayerCollided && !GameLogicManager.isShield) {
			GameLogicManager.currentHealth = 0f;
			if (vfxObj)
				VFXManager.instance.PlayCarBlast ();
		}
    }
}
