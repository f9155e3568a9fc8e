/*
 * Runs a flying zombie that appears ahead of the player vehicle on one side of the road, homes in
 * on an attack point beside the vehicle, drains health while close and dies from the shield or a
 * traffic vehicle. Start waits three seconds in Init before looking up the player, its attack
 * points and the effect objects, then ResetPosition places it. Update marks the target within 100
 * units and pulls the zombie to the chosen attack point. Death and OnTriggerEnter award score at
 * most once per life through isAlreadyAdded, and Reset respawns it two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlyingZombieObs : MonoBehaviour
{
    Transform playerVeh;
    bool isHit;
    public bool isLeftSide = true;
    public GameObject Body;
	public GameObject Blood;
	GameObject vfxObj;
	GameObject bgmObj;
	bool isTargetFound, isInitiated, isAlreadyDead;
	Transform leftAttackPoint, rightAttackPoint, vehBody;
	bool isAlreadyAdded;
	/// <summary>
	/// Base spawn distance ahead of the player, scaled in ResetPosition by how long the game has
	/// run.
	/// </summary>
	float resetOffset = 1000f;
	public Material zombieMaterial;
	public Texture[] zombieTextures;
	float randDist, randExtraDist;

    void Start()
    {
		isInitiated = false;
		StartCoroutine (Init ());
    }

	IEnumerator Init(){
		yield return new WaitForSeconds (3);
		isInitiated = true;
		playerVeh = GameObject.FindGameObjectWithTag("Player").transform;
		leftAttackPoint = playerVeh.GetComponent<MyVehicleProp> ().LeftAttackPoint.transform;
		rightAttackPoint = playerVeh.GetComponent<MyVehicleProp> ().RightAttackPoint.transform;
		vehBody = playerVeh.GetComponent<MyVehicleProp> ().body.transform;
		vfxObj = GameObject.FindGameObjectWithTag ("vfx_obj");
		bgmObj = GameObject.FindGameObjectWithTag ("bgm_obj");
		ResetPosition();
	}

	public void ResetPosition(){
		isTargetFound = false;
		isAlreadyAdded = false;
		transform.parent = null;
		isAlreadyDead = false;
		int texRand = Random.Range (0, zombieTextures.Length);
		zombieMaterial.mainTexture = zombieTextures [texRand]; 

		// Under 60 seconds the int Range gives 1 or 2, so randDist is 1000 or 2000 and
		// randExtraDist is 1000, 1500 or 2000, for example 2000 plus 1500 places it 3500 ahead;
		// from 60 to 120 the float Range gives 500 to 2000 with no extra; after that it is always
		// 350 ahead.
		if (GameLogicManager.gametime < 60){
			randDist = resetOffset * (Random.Range (1, 3));
			randExtraDist = (resetOffset / 2) * (Random.Range (2, 5));
		} else if (GameLogicManager.gametime >= 60 && GameLogicManager.gametime < 120){
			randDist = resetOffset * (Random.Range (0.5f, 2));
			randExtraDist = 0;
		} else {
			randDist = 250f;
			randExtraDist = 100f;
		}
			// The left side sits at x -15 with its rotation left as is, and the right side at x 15
			// turned -90 degrees about y.
			if (isLeftSide) {
		float curPos = playerVeh.transform.position.z + randDist + randExtraDist;
				transform.position = new Vector3 (-15, 16.5f, playerVeh.transform.position.z + randDist + randExtraDist);
			} else {
				transform.position = new Vector3 (15, 16.5f, playerVeh.transform.position.z + randDist + randExtraDist);
				transform.rotation = Quaternion.Euler (0, -90, 0);
			}
		isHit = false;
		Body.gameObject.SetActive (true);
		Blood.gameObject.SetActive (false);
	}

    void Update()
    {
		if (GameLogicManager.isPlayerCollided && !isInitiated) {
			Body.gameObject.SetActive (false);
			return;
		}

		// Until Init has run, frames in the first 30 seconds do nothing.
		if (GameLogicManager.gametime < 30 && !isInitiated)
			return;

		if (isAlreadyDead)
			return;
		
		// isTargetFound makes this fire once per life, so the zombie clip plays at most once, and
		// not while the shield is up.
		if (Vector3.Distance (transform.position, playerVeh.transform.position) < 100 && !isTargetFound) {
			if (bgmObj && !GameLogicManager.isShield)
				BGMManager.instance.PlayZombieClip ();
			isTargetFound = true;
		}
		
		// Parenting to the attack point each frame makes the zombie ride along with the vehicle
		// while the lerp at rate 5 closes the remaining gap.
		if (isTargetFound) {
			if (isLeftSide) {
					transform.parent = leftAttackPoint;
				transform.position = Vector3.Lerp (transform.position, leftAttackPoint.position, Time.deltaTime * 5);
			} else {
					transform.parent = rightAttackPoint;
				transform.position = Vector3.Lerp (transform.position, rightAttackPoint.position, Time.deltaTime * 5);
			}
		}
		if (Vector3.Distance (transform.position, playerVeh.transform.position) < 4) {
			if (GameLogicManager.isShield && !isAlreadyDead) {
				Death ();
				isAlreadyDead = true;
			} else {
				// Without the shield, health drops 0.05 on every frame the zombie stays within 4
				// units.
				GameLogicManager.currentHealth -= .05f;
			}
		}
    }

	void OnTriggerEnter(Collider col){
		if (isInitiated && col.CompareTag ("traffic_vehicle") && Vector3.Distance (transform.position, playerVeh.transform.position) < 4) {
			// Score, coins and the kill count are added only if the player has not already
			// crashed, and only once until ResetPosition clears isAlreadyAdded.
			if (!GameLogicManager.isPlayerCollided && !isAlreadyAdded) {
				GameLogicManager.zombieDeath += 1;
				GameLogicManager.coinsEarned += 20;
				isAlreadyAdded = true;
				GameLogicManager.curscore += 100;
			}
			if (vfxObj)
				VFXManager.instance.PlayBloodSplash ();
			Body.gameObject.SetActive (false);
			transform.parent = null;
			Blood.gameObject.SetActive (true);
			// Stops Update from draining health or retargeting until ResetPosition clears the
			// flag.
			isAlreadyDead = true;
			StartCoroutine (Reset());
		}
	}

	/// <summary>
	/// The caller in Update sets isAlreadyDead after this returns.
	/// </summary>
	void Death(){
		if (isInitiated) {
			if (!GameLogicManager.isPlayerCollided && !isAlreadyAdded) {
				GameLogicManager.zombieDeath += 1;
				GameLogicManager.coinsEarned += 20;
				isAlreadyAdded = true;
				GameLogicManager.curscore += 100;
			}
			if (vfxObj)
				VFXManager.instance.PlayBloodSplash ();
			Body.gameObject.SetActive (false);
			transform.parent = null;
			Blood.gameObject.SetActive (true);
			StartCoroutine (Reset ());
		}
	}

	IEnumerator ShowBlood(){
		Blood.gameObject.SetActive (true);
		yield return new WaitForSeconds(0.5f);
		Blood.gameObject.SetActive (false);
	}

	IEnumerator Reset(){
		yield return new WaitForSeconds(2);
		ResetPosition();
	}
}
