/*
 * Moves a zombie slowly forward after a one-second setup delay. On its first trigger contact with
 * the player, it scores the kill and swaps its body for the blood effect.
 */
using System.Collections;
using UnityEngine;

public class ZombieObs : MonoBehaviour {

	private Transform playerVeh;
	private bool _isReady;
	private bool isHit;
	public GameObject Body;
	public GameObject Blood;
	private GameObject vfxObj;

	void Start () {
		StartCoroutine (Init());
	}

	IEnumerator Init() {
		
		yield return new WaitForSeconds(1f);

		playerVeh = GameObject.FindGameObjectWithTag ("Player").transform;
		vfxObj = GameObject.FindGameObjectWithTag ("vfx_obj");

		isHit = false;
		Blood.gameObject.SetActive (false);
		_isReady = true;
	}

	void Update () {
		if (_isReady && !isHit) {
			transform.Translate (Vector3.forward * 0.5f * Time.deltaTime);
		}
	}

	void OnTriggerEnter(Collider col) {
		// isHit makes the hit count only once, and the rewards are skipped if the player has
		// already collided.
		if (_isReady && !isHit && col.CompareTag ("Player")) {
			isHit = true;
			if (!GameLogicManager.isPlayerCollided) {
				GameLogicManager.zombieDeath++;
				GameLogicManager.coinsEarned += 5;
				GameLogicManager.curscore += 50;
			}
			if (vfxObj) {
				VFXManager.instance.PlayBloodSplash();
			}
			Body.gameObject.SetActive (false);
			Blood.gameObject.SetActive (true);
		}
	}

	IEnumerator HitAnim() {
		yield return null;
		isHit = true;
	}
}
