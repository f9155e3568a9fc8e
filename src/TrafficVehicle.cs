/*
 * Runs a recycled traffic car ahead of the player on a three-lane road at x = -7, 0 and 7. After a
 * one-second delay, Init places it 400 units ahead with a random speed. Each Update then respawns
 * it once the player passes, follows the road height, adjusts speed from a forward raycast and
 * tries one lane change per spawn within 200 units. Triggers with other traffic respawn it further
 * ahead, while hits with the player or a big zombie cost health or send the car away, depending on
 * the shield. Lane fields mix 0-based indices and 1-based lane numbers.
 */
using System;
using System.Collections;
using UnityEngine;

public class TrafficVehicle : MonoBehaviour {

	public Transform sensorTransmitter;
	public GameObject BrakeLights;
	string targetTag = "Player";
	private bool isTwoWay;
	public bool isLeftSideDrive;
	public float height;
	private float speed;
	private float selectedSpeed;
	private Transform player;
	private float yVelocity;
	private bool isCrossedMaxLimit;
	private float[] lanes = new float[3];
	private int currentLane;
	private float turn;
	private bool isChanging;
	private string terrainName = "Road1";
	private string trafficVehTag = "traffic_vehicle";
	private bool isSwitchLane;
	private bool isLaneSwitchTriggered;
	private Collider[] Targets;
	public bool isColorChangeable;
	public Material bodyMaterial;
	/// <summary>
	/// Colour pool used when isColorChangeable is set; red appears twice, so it is picked twice as
	/// often.
	/// </summary>
	private Color[] bodyColors = {Color.red, Color.black, Color.yellow, Color.blue, Color.cyan, Color.gray, Color.green, Color.red };
	float sensorLength = 35; // in meters
	float minSpeed = 25;
	float maxSpeed = 55;
	/// <summary>
	/// The car respawns when the player is more than this many units past it.
	/// </summary>
	float resetOffset = 10;
	/// <summary>
	/// Beyond this lead over the player, the car brakes instead of accelerating.
	/// </summary>
	float maxOffset = 300;
	/// <summary>
	/// Respawn distance ahead of the player: ResetPosition uses minDist, and ResetPositionAgain
	/// uses a random value between minDist and maxDist.
	/// </summary>
	float minDist = 400;
	float maxDist = 500;
	float smoothTime = 0.05f; // smoothing amount of y move
	float groundClearance = 0.01f;
	bool isDifficultyStarted = true;
	private bool isRightOn;
	private bool isLeftOn;
	private bool isSwitching;
	private bool isAlreadyCalled;
	private bool isShieldCollision;
	private bool isBigZombieCollision;
	private bool isCollided;
	private GameObject vfxObj;
	/// <summary>
	/// Radius used by isAdjacentLanesClear for its overlap test.
	/// </summary>
	private float Range = 0.25f;
	private bool isInitiated;

	void Start () {
		StartCoroutine (Init ());
	}

	IEnumerator Init() {
		
		// Waits one second before looking up the player and the vfx object. isInitiated stays
		// false until then, so Update and the triggers do nothing.
		yield return new WaitForSeconds(1f);

		isInitiated = true;

		player = GameObject.FindGameObjectWithTag(targetTag).transform;
		lanes[0] = -7;
		lanes[1] = 0;
		lanes[2] = 7;

		SetRandomSpeed();
		ResetPosition();

		isAlreadyCalled = false;
		isBigZombieCollision = false;

		vfxObj = GameObject.FindGameObjectWithTag ("vfx_obj");
	}

	void Update () {

		if (GameLogicManager.isPlayerCollided && !isInitiated) {
			return;
		}

		if (isInitiated) {
			CheckIfPlayerCrossed();
			MoveBasedOnRoad();
			DriveBasedOnTraffic();
			SwitchLane();
			if (isShieldCollision || isBigZombieCollision) {
				// A shielded or big-zombie hit moves the car toward a point 50 units up and 10
				// back (subtracting (0,-50,10)), covering a small fraction each frame, while the
				// rotation is pinned to a tilted pose.
				transform.position = Vector3.Lerp(transform.position, transform.position - new Vector3(0, -50, 10), Time.deltaTime * 0.5f);
				transform.rotation = Quaternion.Euler(10, 85, -10);
			}
		}


	}

	void SetRandomSpeed()
	{
		// Float Range, so any value from 25 up to 55; selectedSpeed keeps it as the cap for later
		// acceleration.
		speed = UnityEngine.Random.Range(minSpeed, maxSpeed);
		selectedSpeed = speed;
	}

	void DriveBasedOnTraffic()
	{
		// sensor logic
		Vector3 sensorPosition = sensorTransmitter.position;
		RaycastHit hit = new RaycastHit();
		float speedDevideFactor = 0;

		// The ray starts 3 units behind the sensor, so a vehicle right at the sensor is still
		// caught.
		sensorPosition += transform.forward * -3; // a little back
		if (Physics.Raycast(sensorPosition, transform.forward, out hit, sensorLength))
		{
			if (hit.transform.tag == "traffic_vehicle")
			{
				if (BrakeLights)
				{
					BrakeLights.SetActive(true);
				}
				// Speed changes by 1 per frame, not per second, so braking and recovery run faster
				// at higher frame rates. A hit on anything other than traffic leaves speed and
				// brake lights unchanged.
				speed--;
			}
			Debug.DrawLine(sensorPosition, hit.point, Color.white);
		}
		else if (!isCrossedMaxLimit)
		{
			if (BrakeLights)
			{
				BrakeLights.SetActive(false);
			}
			speed++;
		}
		// Keeps speed between 0 and the speed chosen at spawn. Example: with selectedSpeed 40 and
		// speed 40 on a clear road, 41 is clamped back to 40.
		speed = Mathf.Clamp(speed, 0, selectedSpeed);
	}

	void ResetPosition()
	{
		// Picks a 0-based lane index from 0 to 2 and spawns exactly minDist (400) ahead of the
		// player. The flags cleared here also allow SwitchLane one new attempt.
		currentLane = UnityEngine.Random.Range(0, lanes.Length);
		isAlreadyCalled = false;
		isShieldCollision = false;
		isBigZombieCollision = false;
		isCollided = false;
		rigidbody.isKinematic = true;
		transform.position = new Vector3(lanes[currentLane], height, player.position.z + minDist);
		// With two-way traffic and right-hand drive, lanes 0 and 1 face back toward the player
		// (yaw 180) and lane 2 faces forward; left-side drive mirrors this. One-way traffic faces
		// forward.
		if (isTwoWay)
		{
			if (currentLane < 2)
			{
				if (!isLeftSideDrive)
				{
					transform.rotation = Quaternion.Euler(transform.rotation.x, 180, transform.rotation.z);
				}
				else
				{
					transform.rotation = Quaternion.Euler(transform.rotation.x, 0, transform.rotation.z);
				}				
			}
			else
			{
				if (isLeftSideDrive)
				{
					transform.rotation = Quaternion.Euler(transform.rotation.x, 180, transform.rotation.z);
				}
				else
				{
					transform.rotation = Quaternion.Euler(transform.rotation.x, 0, transform.rotation.z);
				}			
			}
		}
		else
		{
			transform.rotation = Quaternion.Euler(transform.rotation.x, 0, transform.rotation.z);
		}
		if (isColorChangeable)
		{
			// Sets the colour on the assigned material, so every renderer sharing that material
			// changes with it.
			bodyMaterial.color = bodyColors[UnityEngine.Random.Range(0, bodyColors.Length)];
		}
		SetRandomSpeed();
	}

	/// <summary>
	/// Respawns like ResetPosition but keeps the current lane and colour and uses a random distance
	/// of 400 to 500, so overlapping cars end up spread out.
	/// </summary>
	void ResetPositionAgain() {
		isAlreadyCalled = false;
		isShieldCollision = false;
		isBigZombieCollision = false;
		isCollided = false;
		rigidbody.isKinematic = true;
		transform.position = new Vector3(lanes[currentLane], height, player.position.z + UnityEngine.Random.Range(minDist, maxDist));
		if (isTwoWay)
		{
			if (currentLane < 2)
			{
				if (!isLeftSideDrive)
				{
					transform.rotation = Quaternion.Euler(transform.rotation.x, 180, transform.rotation.z);
				}
				else
				{
					transform.rotation = Quaternion.Euler(transform.rotation.x, 0, transform.rotation.z);
				}				
			}
			else
			{
				if (isLeftSideDrive)
				{
					transform.rotation = Quaternion.Euler(transform.rotation.x, 180, transform.rotation.z);
				}
				else
				{
					transform.rotation = Quaternion.Euler(transform.rotation.x, 0, transform.rotation.z);
				}			
			}
		}
		else
		{
			transform.rotation = Quaternion.Euler(transform.rotation.x, 0, transform.rotation.z);
		}
		SetRandomSpeed();
	}

	void CheckIfPlayerCrossed()
	{
		// More than 300 ahead, the brake lights come on and speed drops by 1 per frame. The flag
		// also stops DriveBasedOnTraffic from accelerating.
		if (transform.position.z > player.position.z + maxOffset)
		{
			isCrossedMaxLimit = true;
			if (BrakeLights)
			{
				BrakeLights.SetActive(true);
			}
			speed--;
			speed = Mathf.Clamp(speed, 0, selectedSpeed);
		}
		else
		{
			isCrossedMaxLimit = false;
		}
		// Example: with the player at z 1000 and the car at 989, 1000 > 999, so the car respawns
		// at z 1400.
		if (player.position.z > transform.position.z + resetOffset)
		{
			ResetPosition();
		}
	}

	void MoveBasedOnRoad()
	{
		RaycastHit hit = new RaycastHit();
		// Casts 100 units straight down. Only a hit on the object named by terrainName is
		// followed; anything else keeps the current height.
		if (Physics.Raycast(transform.position, -Vector3.up, out hit, 100))
		{
			// Only the object named "Road1" is followed for height.
			if (hit.transform.name == terrainName)
			{
				// SmoothDamp eases y to 0.01 above the hit point over about 0.05 s, and yVelocity
				// carries the damping state between frames.
				float newY = Mathf.SmoothDamp(transform.position.y,
					hit.point.y + groundClearance, ref yVelocity, smoothTime);
				transform.position = new Vector3(transform.position.x, newY, transform.position.z);
			}
		}
		// Moves along the car's local forward, so a car turned to yaw 180 drives toward the
		// player.
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}

	IEnumerator ChangeLane()
	{
		float time = 1;
		int nextLane = 0;
		if (isChanging)
		{
			yield break;
		}
		// A coin flip chooses left or right. If the chosen side's condition fails, nextLane keeps
		// its default of 0, the -7 lane.
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			if (currentLane > 0 && currentLane < 3)
			{
				nextLane = currentLane - 1;
			}
		}
		else
		{
			if (currentLane > 0 && currentLane < 2)
			{
				nextLane = currentLane + 1;
			}
		}
		// collision check
		if (!isAdjacentLanesClear())
		{
			yield break;
		}
		float t = 0;
		// t grows by deltaTime each frame up to 10; once it passes 1, Lerp clamps and the car sits
		// on the target x.
		while (t < 10)
		{
			t += Time.deltaTime / time;
			Vector3 targetPos = new Vector3(lanes[nextLane], transform.position.y, transform.position.z);
			transform.position = Vector3.Lerp(transform.position, targetPos, t);
			float angle = Vector3.Angle(transform.position, targetPos);
			transform.localEulerAngles = new Vector3(0,
				Mathf.LerpAngle(transform.localEulerAngles.y, -angle, t * 8), 0);
			yield return null;
		}
		isChanging = false;
		isLaneSwitchTriggered = false;
	}

	private bool isAdjacentLanesClear()
	{
		// Looks only around the car's own position within Range (0.25); any traffic vehicle whose
		// origin lies that close returns false.
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, Range);
		foreach (Collider item in hitColliders)
		{
			if (item && item.tag == trafficVehTag)
			{
				float dist = Vector3.Distance(transform.position, item.transform.position);
				if (dist < Range)
				{
					return false;
				}
			}
		}
		return true;
	}

	void OnTriggerStay(Collider col) {
		// While it overlaps another traffic vehicle, this car respawns on each physics step until
		// they separate.
		if (col.transform.CompareTag (trafficVehTag) && isInitiated) {
			ResetPositionAgain ();
		}
	}

	void OnTriggerEnter(Collider col) {

		if (!isInitiated)
		{
			return;
		}

		if (col.transform.CompareTag(trafficVehTag)) {
			ResetPositionAgain ();
		} else if (col.transform.CompareTag("Player")) {
			// Without a shield, the player loses 25 health and flickers; with one, the car becomes
			// non-kinematic and Update sends it away.
			if (!GameLogicManager.isShield) {
				isCollided = true;
				player.GetComponent<VehicleControl> ().FlickerCar ();
				GameLogicManager.currentHealth -= 25;
			} else {
				rigidbody.isKinematic = false;
				isShieldCollision = true;
			}
			if (vfxObj) {
				VFXManager.instance.PlayVehicleSmash ();
			}
		} else if (col.transform.CompareTag("BigZombie")) {
			if (vfxObj) {
				VFXManager.instance.PlayVehicleSmash ();
			}
			isBigZombieCollision = true;
		}
	}	

	private void SwitchLane() {

		// Within 200 units of the player, the car makes at most one attempt per spawn.
		// isAlreadyCalled is set even when x fits no lane window, and only a respawn clears it.
		if (Vector3.Distance (transform.position, player.transform.position) < 200 && !isAlreadyCalled) {
			// Here currentLane is a 1-based number from 1 to 3, matched to x within half a unit.
			if (transform.position.x <= lanes [0] + 0.5f) {
				currentLane = 1;
				StartCoroutine (SwitchToLane ());
			} else if ((transform.position.x <= lanes [1] + 0.5f) && (transform.position.x >= lanes [1] - 0.5f)) {
				currentLane = 2;
				StartCoroutine (SwitchToLane ());
			} else if ((transform.position.x <= (lanes [2] + 0.5f)) && (transform.position.x >= (lanes [2] - 0.5f))) {
				currentLane = 3;
				StartCoroutine (SwitchToLane ());
			}
				
			isAlreadyCalled = true;

		}
	}

	IEnumerator SwitchToLane() {

		float time = 1;

		// From lane 1 the target is 2, from 3 it is 2, and from 2 it is 3 or 1 with even odds.
		if (currentLane == 1) {
			StartCoroutine(SwitchToRight(2));
		}
		else if (currentLane == 2) {
			if (UnityEngine.Random.Range (0, 2) < 1) {
				StartCoroutine(SwitchToRight(3));
			}
			else {
				StartCoroutine(SwitchToLeft(1));
			}
		}
		else if (currentLane == 3) {
			StartCoroutine(SwitchToLeft(2));
		}

		yield return null;
	}

	IEnumerator SwitchToRight(int targetLane)
	{
		isSwitching = true;
		isRightOn = true;
		// Stores the 0-based index again before the first yield, since StartCoroutine runs to that
		// point at once. Example: x = -7 gives lane 1 and target 2, so currentLane becomes 1 and
		// the car heads to x = 0.
		currentLane = targetLane - 1;

		// i is both the loop timer and the MoveTowards step, so the first frame moves 0 and later
		// steps grow. MoveTowards lands exactly on the target x, which ends the loop; otherwise
		// the loop stops once i reaches 10.
		for (float i = 0; i < 10f && transform.position.x != lanes[targetLane - 1]; i += Time.deltaTime * 1f)
		{
			// Moves to the target lane; the indicator flags stay set until the car is in it.
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(lanes[targetLane - 1], transform.position.y, transform.position.z) , i); 
			yield return null;
		}

		isRightOn = false;
		isSwitching = false;
	}	

	IEnumerator SwitchToLeft(int targetLane)
	{
		isSwitching = true;
		isLeftOn = true;
		currentLane = targetLane - 1;

		// Same stepping as SwitchToRight, toward a lower lane.
		for (float i = 0; i < 10f && transform.position.x != lanes[targetLane - 1]; i += Time.deltaTime * 1f)
		{
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(lanes[targetLane - 1], transform.position.y, transform.position.z) , i); 
			yield return null;
		}

		isLeftOn = false;
		isSwitching = false;
	}	
}
