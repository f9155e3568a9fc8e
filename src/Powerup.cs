/*
 * Handles a pickup's trigger. "health" adds 50 health (capped at 100, so 70 becomes 100) and 75
 * points; "shield" adds 75 points and turns on a 5-second shield. After any player contact it
 * leaves an effect and moves itself far out of view instead of being destroyed.
 */
using UnityEngine;
using System.Collections;

public class Powerup : MonoBehaviour 
{
	public string powername;
	private GameObject LogicManager;
	public GameObject particleEffect;
	
	private GameObject vfxObj;
	private GameObject bgmObj;

	// Use this for initialization
	void Start ()
	{
		LogicManager = GameObject.FindGameObjectWithTag ("Logic");
		vfxObj = GameObject.FindGameObjectWithTag ("vfx_obj");
		bgmObj = GameObject.FindGameObjectWithTag ("bgm_obj");
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.CompareTag ("Player"))
		{
			if(vfxObj )
			{
				VFXManager.instance.PlayCapture();
			}

			// Once the run is over, the pickup gives no bonus, but the capture sound, the effect
			// and the move still happen.
			if(!GameLogicManager.isPlayerCollided)
			{
				if(powername.Equals ("health"))
				{
					GameLogicManager.currentHealth += 50;
					GameLogicManager.curscore+=75;

					if(GameLogicManager.currentHealth > 100)
					{
						GameLogicManager.currentHealth = 100;
					}
				}
				else if(powername.Equals("shield"))
				{
					if(bgmObj)
					{
						BGMManager.instance.PlayShieldClip();
					}

					GameLogicManager.curscore+=75;

					StartCoroutine(ShieldOn());
				}
			}

			//Instantiating particle effect
			Instantiate(particleEffect, transform.position, transform.rotation);
			
			//Moving the power up out of view
			transform.position = new Vector3(999, 0, -999);
		}
	}

	IEnumerator ShieldOn()
	{
		GameLogicManager.isShield = true;
		
		LogicManager.GetComponent<GameLogicManager>().ShieldOn ();

		yield return new WaitForSeconds(5);

		GameLogicManager.isShield = false;
		
		LogicManager.GetComponent<GameLogicManager>().ShieldOff ();
	}
}
