/*
 * Runs a single play session. Awake spawns the vehicle chosen in PlayerPrefs, and Start's Init
 * then wires the touch or tilt controls, stats and paint to that vehicle, so Awake must run first.
 * Each frame Update forces acceleration, refreshes the HUD, checks health and unlocks
 * achievements. When health reaches zero, the run goes either to a five-second continue countdown
 * or straight to GameOver, which saves records and shows the result panel. Static fields such as
 * health, score, kills, coins, shield and isPlayerCollided are shared with other scripts, for
 * example Powerup. Repeating invokes move the power-ups ahead of the car and bend the road.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using System.Globalization;

public class GameLogicManager : MonoBehaviour
{
	private float scorePerSec = 1f;

	public GameObject[] playerVehicles;

	private Transform playerVeh;

	public GameObject vehCam;

	public UIPanel PanelContinue;
	public UILabel labelContinueTimer;

	public UIPanel PanelResult;
	public UIPanel PanelGame;
	public AccelButton _accelButton;
	public BrakeButton _brakeButton;
	public AccelButton _accelButton1;
	public BrakeButton _brakeButton1;
	public LeftButton _leftButton;
	public RightButton _rightButton;
	public UILabel vehSpeed;
	public UILabel labelScore;
	public UILabel labelDist;
	public UILabel labelKills;
	public UILabel labelGoldEarned;

	public UILabel resultlabelScore;
	public UILabel resultlabelHiScore;
	public UILabel resultlabelDist;
	public UILabel resultlabelDeaths;
	public UILabel resultlabelCoins;
	
	public GameObject CarControllerUIRoot;
	public GameObject Panel_Tilt;
	public GameObject Panel_Touch;
	private VehicleControl carCntrl;
	
	/// <summary>
	/// X positions of the three lanes (-7, 0, 7), set in Awake and used to place power-ups.
	/// </summary>
	private float[] lanes = new float[3];

	private float distCovered;
	private Vector3 playerStartPoint;
	
	private bool isPC;

	/// <summary>
	/// Static run state outlives scene loads, so Awake resets each of these fields at the start of
	/// every run.
	/// </summary>
	public static bool isAlreadyCalled;
	public static float gametime;

	private int overtakeBonus = 0;
	
	public Vector3 playerInitPos;
	
	public GameObject RPMNeedle;
	public GameObject KMHNeedle;
	
	private int gameMode;
	private float gameTimer;
	
	public static bool isTimeOver = false;
	public static bool isPlayerCollided = false;

	private GameObject vfxObj;
	private GameObject bgmObj;

	public static float nosValue;
	public static float brakeValue;
	public UIFillProgressBar NOSProgressbar;
	public UIFillProgressBar BrakeProgressbar;
	public UIFillProgressBar NOSProgressbar1;
	public UIFillProgressBar BrakeProgressbar1;

	public static bool isCarReady;
	public GameObject skyObj;

	public static int zombieDeath;

	//Player Health
	public UIFillProgressBar HealthProgressBar;
	public static float currentHealth = 100f;

	//Power Ups
	public static bool isShield;
	public GameObject PowerUpHealth;
	public GameObject PowerUpShield;
	public static int curscore;
	public static int coinsEarned = 0;
	public GameObject bg;
	/// <summary>
	/// Makes the zero-health check run once per death, so the continue panel or GameOver is not
	/// triggered every frame while health stays at or below zero.
	/// </summary>
	bool isContinueCalledOnce = false;
	bool isRevived = false;
	bool isInternet;
	public bool isDay = true;

	void Awake()
	{
		//Setting game speed to normal time scale
		Time.timeScale = 1;

		// Counts how many times a game scene has been started.
		int count = PlayerPrefs.GetInt(GameData.PREFS_PLAY_CNT, 0);
		count++;
		PlayerPrefs.SetInt(GameData.PREFS_PLAY_CNT, count);

		// The stored vehicle choice is 1-based: the default 1 selects playerVehicles[0].
		int index = PlayerPrefs.GetInt(GameData.PREFS_CUR_SEL_VEH, 1);
		GameObject veh = Instantiate(playerVehicles[index - 1], playerInitPos, playerVehicles[index - 1].transform.rotation) as GameObject;
		playerVeh = veh.transform;

		//Assigning player vehicle to camera
		vehCam.GetComponent<VehicleCamera>().target = playerVeh;

		//Player origin position
		playerStartPoint = playerVeh.position;
		
		//Is this already called
		isAlreadyCalled = false;

		vfxObj = GameObject.FindGameObjectWithTag("vfx_obj");
		bgmObj = GameObject.FindGameObjectWithTag("bgm_obj");

		nosValue = 75;
		brakeValue = 75;

		lanes[0] = -7;
		lanes[1] = 0;
		lanes[2] = 7;

		gametime = 0;

		isCarReady = false;

		zombieDeath = 0;
		
		currentHealth = 100;
		isShield = false;
		curscore = 0;

		coinsEarned = 0;

		isRevived = false;
		isContinueCalledOnce = false;
	}

	// Use this for initialization
	void Start () 
	{
		// Init needs playerVeh, which Awake has already created.
		Init();

		VacuumShaders.CurvedWorld.CurvedWorld_GlobalController controller = transform.GetComponent<VacuumShaders.CurvedWorld.CurvedWorld_GlobalController> () as VacuumShaders.CurvedWorld.CurvedWorld_GlobalController;

		// From 15 s on, every 15 s, may move the health pickup ahead; the shield pickup follows
		// every 10 s, and the road bend starts at once and repeats every 20 s.
		InvokeRepeating ("HelpWithHealth", 15, 15);

		InvokeRepeating ("HelpWithShield", 10, 10);

		InvokeRepeating ("ChangeCurvature", 0, 20);

		if (bgmObj ) 
		{
			BGMManager.instance.StopMusic();
		}

		// Physics stays on while driving; ContinuePanel and GameOver set kinematic to freeze the
		// car.
		playerVeh.rigidbody.isKinematic = false;

		// A missing sound preference counts as on (1).
		if (PlayerPrefs.GetInt (GameData.PREFS_SOUND_STATE, 1) == 1) 
		{
			playerVeh.GetComponent<AudioSource>().enabled = true;
			playerVeh.GetComponent<VehicleControl>().carSounds.nitro.volume = 1.0f;
			playerVeh.GetComponent<VehicleControl>().carSounds.switchGear.volume = 0.0f;
		} 
		else 
		{
			playerVeh.GetComponent<AudioSource>().enabled = false;
			playerVeh.GetComponent<VehicleControl>().carSounds.nitro.volume = 0.0f;
			playerVeh.GetComponent<VehicleControl>().carSounds.switchGear.volume = 0.0f;
		}

		isInternet = isInternetAvail ();
	}

	void ChangeCurvature()
	{
		StartCoroutine (CurveRoad());
	}

	/// <summary>
	/// Eases the vertical bend toward a random value in [-0.5, 0.5]. t grows by 0.05 per second, so
	/// one pass lasts about 20 s, matching the repeat interval. Because each frame lerps from the
	/// current value, every step covers a growing share of the distance that remains.
	/// </summary>
	IEnumerator CurveRoad()
	{
		VacuumShaders.CurvedWorld.CurvedWorld_GlobalController controller = transform.GetComponent<VacuumShaders.CurvedWorld.CurvedWorld_GlobalController> () as VacuumShaders.CurvedWorld.CurvedWorld_GlobalController;

		float rand = Random.Range(-0.5f, 0.5f);

		float t  = 0;
		while (t < 1) 
		{
			controller._V_CW_Y_Bend_Size_GLOBAL = Mathf.Lerp(controller._V_CW_Y_Bend_Size_GLOBAL, rand, t);

			yield return null;
			t+= Time.deltaTime * 0.05f;
		}
	}

	void Init()
	{
		carCntrl = playerVeh.GetComponent<VehicleControl>();

		isPC = false;
		
		//Initialising touch controls
		CarControllerUIRoot.SetActive(true);
		_accelButton.vehController = carCntrl;
		_brakeButton.vehController = carCntrl;
		_accelButton1.vehController = carCntrl;
		_brakeButton1.vehController = carCntrl;
		
		_leftButton.vehController = carCntrl;
		_rightButton.vehController = carCntrl;

		if(CarControllerUIRoot.activeSelf)
		{
			// Chooses the tilt panel or the touch panel, defaulting to tilt when nothing is
			// stored.
			int index = PlayerPrefs.GetInt(GameData.PREFS_PLAYER_CONTROL, GameData.TILT_ID);
			
			if(index == GameData.TILT_ID)
			{
				Panel_Touch.SetActive(false);
				Panel_Tilt.SetActive(true);
				
				carCntrl.controlMode = ControlMode.tilt;
			}
			else
			{
				Panel_Touch.SetActive(true);
				Panel_Tilt.SetActive(false);

				carCntrl.controlMode = ControlMode.touch;
			}
		}
		
		if(isPC)
		{
			carCntrl.controlMode = ControlMode.simple;
		}

		// The stat arrays are indexed by the vehicle's own 1-based vehId, so vehId 2 reads element
		// 1 of each array.
		int index1 = playerVeh.GetComponent<MyVehicleProp>().vehId;
		
		float[] spArray = PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_SPEED);
		float[] hdArray= PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_HANDLING);
		float[] bkArray = PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_BRAKE);

		carCntrl.maxSpeed = spArray[index1 - 1];
		carCntrl.handling = hdArray[index1 - 1];
		carCntrl.brake = bkArray[index1 - 1];

		// The colour is stored as "r,g,b" floats parsed with the invariant culture, so "1,0.5,0"
		// becomes Color(1, 0.5, 0) whatever the device locale.
		string savedColor = PlayerPrefs.GetString(GameData.PREFS_CUR_SEL_COL, "");
		if (savedColor != "")
		{
			string[] rgb = savedColor.Split(',');
			playerVeh.GetComponent<MyVehicleProp>().body.renderer.material.color = new Color(float.Parse(rgb[0], CultureInfo.InvariantCulture), float.Parse(rgb[1], CultureInfo.InvariantCulture), float.Parse(rgb[2], CultureInfo.InvariantCulture));
		}

		isPlayerCollided = false;

		isCarReady = true;

		// The health bar follows the car at a height that each vehicle sets for itself.
		HealthProgressBar.anchorObject = playerVeh.gameObject;
		HealthProgressBar.anchorOffset.y = playerVeh.GetComponent<MyVehicleProp> ().healthBarHeight;

		playerVeh.GetComponent<MyVehicleProp> ().Shield.SetActive (false);
	}

	// Update is called once per frame
	void Update () 
	{
		// Skips the frame when the car is not ready or the player has collided, as after GameOver.
		if (!isCarReady || isPlayerCollided) 
		{
			return;
		}

		//Forcefully make car to accelerate
		carCntrl.CarAccelForward(1);

		vehSpeed.text = Mathf.RoundToInt(carCntrl.speed) + " KMH";

		//Updating scores
		gametime += scorePerSec * Time.deltaTime;
		labelScore.text = curscore.ToString ();
		labelKills.text = zombieDeath.ToString ();

		//Distance covered
		distCovered = Vector3.Distance(playerStartPoint, playerVeh.transform.position) / 1000; 
		labelDist.text = (distCovered.ToString("0.00")) + " KMS";

		labelGoldEarned.text = coinsEarned.ToString();
		
		NOSProgressbar.valueCurrent = Mathf.RoundToInt(nosValue);
		BrakeProgressbar.valueCurrent = Mathf.RoundToInt(brakeValue);
		NOSProgressbar1.valueCurrent = Mathf.RoundToInt(nosValue);
		BrakeProgressbar1.valueCurrent = Mathf.RoundToInt(brakeValue);
	
		//Updating player health
		UpdatePlayerHealth();

		// Keeps the sky 200 units ahead of the car at a fixed height.
		skyObj.transform.position = new Vector3 (0, 30, playerVeh.transform.position.z + 200);

		// A zero time scale mutes the car. Audio comes back only when sound is on and the car is
		// not kinematic, so it stays silent during the continue countdown and after GameOver.
		if (Time.timeScale == 0) 
		{
			playerVeh.GetComponent<AudioSource>().enabled = false;
			playerVeh.GetComponent<VehicleControl>().carSounds.nitro.volume = 0.0f;
			playerVeh.GetComponent<VehicleControl>().carSounds.switchGear.volume = 0.0f;
		} 
			else if (PlayerPrefs.GetInt (GameData.PREFS_SOUND_STATE, 1) == 1 && !playerVeh.rigidbody.isKinematic)
		{
			playerVeh.GetComponent<AudioSource>().enabled = true;
			playerVeh.GetComponent<VehicleControl>().carSounds.nitro.volume = 1.0f;
			playerVeh.GetComponent<VehicleControl>().carSounds.switchGear.volume = 0.0f;
		}
		
		AchievementsUnlocker ();
	}

	/// <summary>
	/// Freezes and mutes the car, then runs the countdown.
	/// </summary>
	public void ContinuePanel()
	{
		playerVeh.rigidbody.isKinematic = true;
		playerVeh.GetComponent<AudioSource>().enabled = false;
		playerVeh.GetComponent<VehicleControl>().carSounds.nitro.volume = 0f;
		playerVeh.GetComponent<VehicleControl>().carSounds.switchGear.volume = 0f;

		StartCoroutine (DispContinuePanel ());
	}

	/// <summary>
	/// Counts down 5 seconds on the label, so 4.6 s remaining shows "5". If health is still at or
	/// below zero at the end, because Revive has not raised it, the run ends.
	/// </summary>
	IEnumerator DispContinuePanel()
	{
		PanelContinue.gameObject.SetActive (true);

		float timer = 5;

		while (timer > 0) 
		{
			labelContinueTimer.text = Mathf.RoundToInt(timer).ToString();

			yield return null;
			timer -= 1 * Time.deltaTime * 1f;
		}

		if (currentHealth <= 0) 
		{
			GameOver();
		}
	}

	/// <summary>
	/// Health restarts at 20 and the zero-health check is re-armed, so a later death can offer the
	/// continue again. Five seconds of shield follow.
	/// </summary>
	public void Revive()
	{
		isContinueCalledOnce = false;

		currentHealth = 20;

		playerVeh.rigidbody.isKinematic = false;
		
		if (PlayerPrefs.GetInt (GameData.PREFS_SOUND_STATE, 1) == 1) 
		{
			playerVeh.GetComponent<AudioSource>().enabled = true;
			playerVeh.GetComponent<VehicleControl>().carSounds.nitro.volume = 1.0f;
			playerVeh.GetComponent<VehicleControl>().carSounds.switchGear.volume = 0.0f;
		} 

		StartCoroutine (TurnShieldOn ());

		isRevived = false;
	}

	/// <summary>
	/// Sets the static shield flag and shows the shield object together for 5 seconds.
	/// </summary>
	IEnumerator TurnShieldOn()
	{
		isShield = true;
		
		ShieldOn();
		
		yield return new WaitForSeconds (5);
		
		isShield = false;
		
		ShieldOff ();
	}

	/// <summary>
	/// Returns early on repeat calls, so a boundary hit and a health death cannot both finish the
	/// run. Setting isPlayerCollided also stops Update.
	/// </summary>
	public void GameOver()
	{
		if (isPlayerCollided) 
		{
			return;
		}

		playerVeh.rigidbody.isKinematic = true;

		isPlayerCollided = true;
	
		PanelGame.gameObject.SetActive (false);
		PanelContinue.gameObject.SetActive (false);

		resultlabelScore.text = curscore.ToString ();
		
		resultlabelDist.text = distCovered.ToString("0.00") + " KMS";

		// The best score is saved before UpdateLeaderboard runs, which reads it back from
		// PlayerPrefs.
		int highScore = PlayerPrefs.GetInt(GameData.PREFS_HISCORE, 0);
		if(curscore > highScore)
		{
			resultlabelHiScore.text = curscore.ToString();

			PlayerPrefs.SetInt(GameData.PREFS_HISCORE, curscore);
		}
		else
		{
			resultlabelHiScore.text = highScore.ToString();
		}

		resultlabelCoins.text = coinsEarned.ToString();
		resultlabelDeaths.text = zombieDeath.ToString();

		int highKills = PlayerPrefs.GetInt(GameData.PREFS_HIKILLS, 0);
		if(zombieDeath > highKills)
		{
			PlayerPrefs.SetInt(GameData.PREFS_HIKILLS, zombieDeath);
		}

		UpdateLeaderboard ();

		if (vfxObj ) 
		{
			VFXManager.instance.PlayCarBlast();
		}

		// Coins from this run are added to the saved total.
		int cTotalCoins = PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS, 0);
		cTotalCoins += coinsEarned;
		PlayerPrefs.SetInt(GameData.PREFS_TOTAL_COINS, cTotalCoins);
		
		PanelResult.gameObject.SetActive(true);
		
		if(bgmObj)
		{
			BGMManager.instance.PlayResultClip();
		}

		playerVeh.GetComponent<AudioSource>().enabled = false;
		playerVeh.GetComponent<VehicleControl>().carSounds.nitro.volume = 0;
		playerVeh.GetComponent<VehicleControl>().carSounds.switchGear.volume = 0;

		AdManagerScript.instance.ShowChartboostAd ();
	}

	IEnumerator DispGameOver()
	{
		yield return new WaitForSeconds (3);

		PanelResult.gameObject.SetActive(true);
	}

	/// <summary>
	/// nosValue is capped at 100. The bars add val and are clamped only by checking the first bar,
	/// so a bar at 95 plus 10 reaches 105 and is reset to 100. Update then overwrites both bars
	/// each frame with the rounded nosValue.
	/// </summary>
	public void UpdateNOSValue(int val)
	{
		nosValue = Mathf.Min(nosValue + val, 100);
		NOSProgressbar.valueCurrent += val;
		NOSProgressbar1.valueCurrent += val;

		if(NOSProgressbar.valueCurrent > 100)
		{
			NOSProgressbar.valueCurrent = 100;
			NOSProgressbar1.valueCurrent = 100;
		}
	}

	/// <summary>
	/// Same capping and bar update as UpdateNOSValue, applied to the brake.
	/// </summary>
	public void UpdateBrakeValue(int val)
	{
		brakeValue = Mathf.Min(brakeValue + val, 100);
		BrakeProgressbar.valueCurrent += val;
		BrakeProgressbar1.valueCurrent += val;
		
		if(BrakeProgressbar.valueCurrent > 100)
		{
			BrakeProgressbar.valueCurrent = 100;
			BrakeProgressbar1.valueCurrent = 100;
		}
	}

	void UpdatePlayerHealth()
	{
		HealthProgressBar.valueCurrent = Mathf.RoundToInt (currentHealth);
		
		if (currentHealth <= 0 && !isContinueCalledOnce) 
		{
			// The continue option is offered only when the device has a network and an ad is
			// ready; otherwise the run ends at once.
			if(isInternetAvail() && Advertisement.IsReady(null))
			{
				ContinuePanel();
			}
			else
			{
				GameOver();
			}

			isContinueCalledOnce = true;
		}
	}

	public void ShieldOn()
	{
		playerVeh.GetComponent<MyVehicleProp>().Shield.SetActive(true);
	}
	
	public void ShieldOff()
	{
		playerVeh.GetComponent<MyVehicleProp>().Shield.SetActive(false);
	}

	/// <summary>
	/// Health in (30, 50] gives a 6-in-10 chance (rolls 0–5 of 0–9) to place the pickup 300 units
	/// ahead in a random lane. At 30 or below it is always placed, and above 50 it is never placed.
	/// </summary>
	void HelpWithHealth()
	{
		if (currentHealth > 30 && currentHealth <= 50) {
			int rand = Random.Range (0, 10);

			if (rand < 6) {
				PowerUpHealth.transform.position = new Vector3 (lanes [Random.Range (0, lanes.Length)], 17.5f, playerVeh.transform.position.z + 300);
			}
		} else if (currentHealth <= 30) {
			PowerUpHealth.transform.position = new Vector3 (lanes [Random.Range (0, lanes.Length)], 17.5f, playerVeh.transform.position.z + 300);
		}
	}

	/// <summary>
	/// Places the shield 200 units ahead with an 8-in-10 chance at low health (30 or less) and a
	/// 5-in-10 chance otherwise.
	/// </summary>
	void HelpWithShield()
	{
		if (currentHealth <= 30) {
			int rand = Random.Range (0, 10);

			if (rand < 8) {
				PowerUpShield.transform.position = new Vector3 (lanes [Random.Range (0, lanes.Length)], 17.5f, playerVeh.transform.position.z + 200);
			}
		} else {
			int rand = Random.Range (0, 10);
			
			if (rand < 5) {
				PowerUpShield.transform.position = new Vector3 (lanes [Random.Range (0, lanes.Length)], 17.5f, playerVeh.transform.position.z + 200);
			}
		}
	}

	void UpdateLeaderboard()
	{		
		if (GoogleGPGS.Instance().IsUserLoggedIn ()) 
		{
			// Submits the saved bests, not this run's values.
			long score = PlayerPrefs.GetInt(GameData.PREFS_HISCORE, 0);
			GoogleGPGS.Instance().SubmitScore("YOUR_SCORE_LEADERBOARD_ID", score);
			
			long kills = PlayerPrefs.GetInt(GameData.PREFS_HIKILLS, 0);
			GoogleGPGS.Instance().SubmitScore("YOUR_KILLS_LEADERBOARD_ID", kills);
		}
	}

	private void AchievementsUnlocker()
	{
		if (GoogleGPGS.Instance().IsUserLoggedIn()) 
		{
			// >= lets kills that pass a threshold within one frame still unlock it; a set flag makes
			// its branch false, so the chain goes on to later thresholds.
			if (zombieDeath >= 1 && PlayerPrefs.GetInt (GameData.PREFS_ACH1, 0) == 0)
			{
				GoogleGPGS.Instance().UnlockAchievement(GameData.ACHIEVEMENT1_1CC);
				
				PlayerPrefs.SetInt(GameData.PREFS_ACH1, 1);
			}
			else if(zombieDeath >= 10 && PlayerPrefs.GetInt(GameData.PREFS_ACH2, 0) == 0)
			{
				GoogleGPGS.Instance().UnlockAchievement(GameData.ACHIEVEMENT2_2CC);
				
				PlayerPrefs.SetInt(GameData.PREFS_ACH2, 1);
			}
			else if(zombieDeath >= 25 && PlayerPrefs.GetInt(GameData.PREFS_ACH3, 0) == 0)
			{
				GoogleGPGS.Instance().UnlockAchievement(GameData.ACHIEVEMENT3_3CC);
					
				PlayerPrefs.SetInt(GameData.PREFS_ACH3, 1);
			}
			else if(zombieDeath >= 50 && PlayerPrefs.GetInt(GameData.PREFS_ACH4, 0) == 0)
			{
				GoogleGPGS.Instance().UnlockAchievement(GameData.ACHIEVEMENT4_4CC);
					
				PlayerPrefs.SetInt(GameData.PREFS_ACH4, 1);
			}
			else if(zombieDeath >= 100 && PlayerPrefs.GetInt(GameData.PREFS_ACH5, 0) == 0)
			{
				GoogleGPGS.Instance().UnlockAchievement(GameData.ACHIEVEMENT5_5CC);
					
				PlayerPrefs.SetInt(GameData.PREFS_ACH5, 1);
			}
			else if(zombieDeath >= 250 && PlayerPrefs.GetInt(GameData.PREFS_ACH6, 0) == 0)
			{
				GoogleGPGS.Instance().UnlockAchievement(GameData.ACHIEVEMENT6_6CC);
					
				PlayerPrefs.SetInt(GameData.PREFS_ACH6, 1);
			}
			else if(zombieDeath >= 500 && PlayerPrefs.GetInt(GameData.PREFS_ACH7, 0) == 0)
			{
				GoogleGPGS.Instance().UnlockAchievement(GameData.ACHIEVEMENT7_7CC);
					
				PlayerPrefs.SetInt(GameData.PREFS_ACH7, 1);
			}
			else if(zombieDeath >= 1000 && PlayerPrefs.GetInt(GameData.PREFS_ACH8, 0) == 0)
			{
				GoogleGPGS.Instance().UnlockAchievement(GameData.ACHIEVEMENT8_8CC);
				
				PlayerPrefs.SetInt(GameData.PREFS_ACH8, 1);
			}
			else if(zombieDeath >= 5000 && PlayerPrefs.GetInt(GameData.PREFS_ACH9, 0) == 0)
			{
				GoogleGPGS.Instance().UnlockAchievement(GameData.ACHIEVEMENT9_9CC);
				
				PlayerPrefs.SetInt(GameData.PREFS_ACH9, 1);
			}
		}
	}

	/// <summary>
	/// Wi-Fi/LAN or carrier data counts as online. This checks that a network is reachable, not
	/// that a server answers.
	/// </summary>
	bool isInternetAvail()
	{
		bool val;
		switch (Application.internetReachability)
		{
		case NetworkReachability.ReachableViaLocalAreaNetwork:
			val = true;
			break;
		case NetworkReachability.ReachableViaCarrierDataNetwork:
			val = true;
			break;
		default:
			val = false;
			break;
		}
		
		return val;
	}
}
