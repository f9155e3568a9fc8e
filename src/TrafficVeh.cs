/*
 * Drives a simple traffic car along its local forward axis and, when the player comes within
 * reach, sometimes gives it a short steering wobble while the matching turn indicator blinks. Init
 * finds the lane positions and the player, hides both indicators, sets the audio volume and then
 * sets isAllSet so Update can run. Update moves the car and restores kinematic driving once the
 * player is 25 units past it. It also starts lane changes and shows the indicator state that the
 * switching coroutines set and clear. A collision hands the car to physics until the player has
 * passed it.
 */
using System;
using System.Collections;
using UnityEngine;

public class TrafficVeh : MonoBehaviour {

	/// <summary>
	/// Forward speed in units per second, applied in local space by Update.
	/// </summary>
	float speed = 15f;
	/// <summary>
	/// Distance to the player under which a lane change may be attempted.
	/// </summary>
	float distToReact = 80f;
	private Transform playerVeh;
	private GameObject trafficMngr;
	private TrafficManager trafMngrScript;
	private bool isSwitching;
	private int currentLane = 1;
	public GameObject LeftIndicator;
	public GameObject RightIndicator;
	private bool canIncreaseAlpha;
	private bool canDecreaseAlpha;
	/// <summary>
	/// Current indicator alpha, shared by both indicators; BlinkIndicator sweeps it between about 0
	/// and 1.
	/// </summary>
	private float blinkTime;
	private bool isRightOn;
	private bool isLeftOn;
	private float initDist;
	private bool isCollided;
	private bool isAllSet;
	private int soundState;

	void Start () {
		Init ();
	}

	void Init() {
		trafficMngr = GameObject.FindGameObjectWithTag("traffic_mngr");
		trafMngrScript = trafficMngr.GetComponent<TrafficManager>();
		playerVeh = GameObject.FindGameObjectWithTag("Player").transform;

		isRightOn = false;
		isLeftOn = false;

		// Reads the sound preference and defaults to 1 (on) when none is stored; any value other
		// than 1 mutes the car.
		soundState = PlayerPrefs.GetInt(GameData.PREFS_SOUND_STATE,1);

		if (RightIndicator) {
			// Alpha 0 hides the indicator until a lane change turns it on; the rgb parts are kept.
			RightIndicator.renderer.material.color = new Color(RightIndicator.renderer.material.color.r,RightIndicator.renderer.material.color.g,RightIndicator.renderer.material.color.b,0f);
		}
		if (LeftIndicator) {
			LeftIndicator.renderer.material.color = new Color(LeftIndicator.renderer.material.color.r,LeftIndicator.renderer.material.color.g,LeftIndicator.renderer.material.color.b,0f);
		}

		// Update does nothing until this flag is set, so the lookups above are done before first
		// use.
		isAllSet = true;

		if (soundState == 1) {  // sound is on
			transform.GetComponent<AudioSource>().volume = 1f;
		}
		else {  // muted
			transform.GetComponent<AudioSource>().volume = 0f;
		}	

	}

	void Update () {

		if(!isAllSet) {
			return;
		}	


		if (!isCollided) {
			transform.Translate (Vector3.forward * Time.deltaTime * speed);
		}

		// Once the player is more than 25 units ahead in z, a car knocked loose by a collision
		// returns to kinematic driving and moves again.
		if (playerVeh.position.z > transform.position.z + 25) {
			isCollided = false;
			rigidbody.isKinematic = true;
			rigidbody.useGravity = false;
		}

		if (!isSwitching) {
			if (Vector3.Distance (transform.position, playerVeh.position) < distToReact) {
				// About a 20% chance per frame here, and SwitchLane then lets only 3 of its 10
				// outcomes through, so roughly 6% of frames in range start a change.
				if (UnityEngine.Random.Range (0, 10) < 2) {
					SwitchLane ();
				}
			}
		}

		// indi animation
		if (isLeftOn) {
			// Left wins if both flags are set, and the other indicator is forced dark so only one
			// blinks.
			if (LeftIndicator) {
				BlinkIndicator(LeftIndicator);
			}
			isRightOn = false;
			if (RightIndicator) {
				RightIndicator.renderer.material.color = new Color(RightIndicator.renderer.material.color.r,RightIndicator.renderer.material.color.g,RightIndicator.renderer.material.color.b,0f);
			}
		}
		else if (isRightOn) {
			if (RightIndicator) {
				BlinkIndicator(RightIndicator);
			}
			isLeftOn = false;
			if (LeftIndicator) {
				LeftIndicator.renderer.material.color = new Color(LeftIndicator.renderer.material.color.r,LeftIndicator.renderer.material.color.g,LeftIndicator.renderer.material.color.b,0f);
			}
		}
		else {
			// With no switch running, both flags are cleared and both indicators are hidden every
			// frame.
			isRightOn = false;
			isLeftOn = false;
			if (RightIndicator) {
				RightIndicator.renderer.material.color = new Color(RightIndicator.renderer.material.color.r,RightIndicator.renderer.material.color.g,RightIndicator.renderer.material.color.b,0f);
			}
			if (LeftIndicator) {
				LeftIndicator.renderer.material.color = new Color(LeftIndicator.renderer.material.color.r,LeftIndicator.renderer.material.color.g,LeftIndicator.renderer.material.color.b,0f);
			}
		}
	}

	/// <summary>
	/// Finds which of the manager's three lane positions the car sits on, within half a unit, and
	/// records it 1-based before starting the switch. Anything left of lanePos[0]+0.5 counts as
	/// lane 1, and a car between lane windows does nothing.
	/// </summary>
	void SwitchLane() {

		if (UnityEngine.Random.Range (0, 10) > 2) {
			return;
		}

		if (transform.position.x <= trafMngrScript.lanePos [0] + 0.5f) {
			currentLane = 1;
			StartCoroutine(SwitchToLane());
		}
		else if ((transform.position.x <= trafMngrScript.lanePos [1] + 0.5f) && (transform.position.x >= trafMngrScript.lanePos [1] - 0.5f)) {
			currentLane = 2;
			StartCoroutine(SwitchToLane());
		}
		else if((transform.position.x <= trafMngrScript.lanePos [2] + 0.5f) && (transform.position.x >= trafMngrScript.lanePos [2] - 0.5f)) {
			currentLane = 3;
			StartCoroutine(SwitchToLane());
		}
	}

	IEnumerator SwitchToLane() {
			
		float time = 1;

		// Lane 1 can only go right, lane 3 only left, and lane 2 picks either with even odds. The
		// chosen coroutine starts at once, so isSwitching is already true when this returns.
		if (currentLane == 1) {
			StartCoroutine(SwitchToRight());
		}
		else if (currentLane == 2) {
			if (UnityEngine.Random.Range (0, 2) < 1) {
				StartCoroutine(SwitchToRight());
			}
			else {
				StartCoroutine(SwitchToLeft());
			}
		}
		else if (currentLane == 3) {
			StartCoroutine(SwitchToLeft());
		}
			
		yield return null;
	}

	IEnumerator SwitchToRight()
	{
		isSwitching = true;
		isRightOn = true;
		// Yaw ramps from 0 to 10 degrees over about one second and back over another. Because
		// Update translates along local forward, the tilt drifts the car sideways rather than
		// placing it on a lane.
		for (float i = 0; i < 1; i += Time.deltaTime)
		{
			transform.localRotation = Quaternion.Euler(new Vector3(0, Mathf.Lerp(0, 10, i), 0)); 
			yield return null;
		}
		for (float i = 0; i < 1; i += Time.deltaTime)
		{
			transform.localRotation = Quaternion.Euler(new Vector3(0, Mathf.Lerp(10, 0, i), 0));
			yield return null;
		}
		isRightOn = false;
		isSwitching = false;
	}	

	IEnumerator SwitchToLeft()
	{
		isSwitching = true;
		isLeftOn = true;
		for (float i = 0; i < 1; i += Time.deltaTime)
		{
			transform.localRotation = Quaternion.Euler(new Vector3(0, Mathf.Lerp(0, -10, i), 0)); 
			yield return null;
		}
		for (float i = 0; i < 1; i += Time.deltaTime)
		{
			transform.localRotation = Quaternion.Euler(new Vector3(0, Mathf.Lerp(-10, 0, i), 0));
			yield return null;
		}
		isLeftOn = false;
		isSwitching = false;
	}	

	/// <summary>
	/// Each frame moves blinkTime by 5 times deltaTime toward 1, then back toward 0, so one on-off
	/// cycle takes about 0.4 s. The value is used directly as alpha and can overshoot slightly
	/// before the direction flips.
	/// </summary>
	void BlinkIndicator(GameObject indi) {

		if (blinkTime <= 0) {
			canIncreaseAlpha = true;
			canDecreaseAlpha = false;
		}
		if (blinkTime >= 1) {
			canDecreaseAlpha = true;
			canIncreaseAlpha = false;
		}	

		if (canIncreaseAlpha) {
			blinkTime += Time.deltaTime * 5f;
		}
		if (canDecreaseAlpha) {
			blinkTime -= Time.deltaTime * 5f;
		}

		indi.renderer.material.color = new Color(indi.renderer.material.color.r,indi.renderer.material.color.g,indi.renderer.material.color.b, blinkTime);
	}

	private void OnCollisionEnter(Collision col) {
		// Hits with the player, obstacles or other traffic stop the scripted driving and let
		// gravity and physics move the car.
		if (col.transform.CompareTag ("Player") || col.transform.CompareTag("Obstacle") || col.transform.CompareTag("traffic_veh")) {
			isCollided = true;
			rigidbody.isKinematic = false;
			rigidbody.useGravity = true;
		}
	}
}
