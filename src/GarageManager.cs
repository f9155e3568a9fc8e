/*
 * Runs the vehicle selection screen. It spawns one display copy of a vehicle prefab, lets the
 * player step through vehicles and body colors, shows the vehicle's stats and lock state, buys
 * vehicles with saved coins, and saves the choice for the next scene. On the first run, Start
 * seeds per-vehicle arrays in PlayerPrefs from the prefabs; later reads index those arrays by the
 * 1-based currentVehId minus one. The button scripts call LoadNextVeh, LoadPrevVeh,
 * ApplyNextColor, ApplyPrevColor and SaveCurrentSelectedVeh by name through SendMessage, so those
 * names must not change.
 */
using UnityEngine;
using System.Globalization;

public class GarageManager : MonoBehaviour {
	
	public GameObject[] PlayerVehicles;	
	public bool isColorChangeable;
	public Color[] CarColors;
	public GameObject GoButton;
	public GameObject UnlockButton;
	public GameObject PrevButton;
	public GameObject NextButton;
	public GameObject Lock;
	public UILabel vehPrice;
	public UILabel totCoins;
	public UIProgressBar pbSpeed;
	public UIProgressBar pbHandling;
	public UIProgressBar pbBrake;
	public UIProgressBar pbNOS;
	public UIPanel PanelHome;
	public UIPanel PanelMain;
	public Transform garageCam;
	public Transform[] camPos;
	private GameObject playerVeh;
	public GameObject PanelStore;
	
	public GameObject PopupPurchase;
	public GameObject PopupNotEnough;
	public GameObject PopupExit;
	public GameObject PopupSettings;
	public GameObject PopupCredits;

	/// <summary>
	/// This is a 1-based vehicle id, so the index into PlayerVehicles and into the saved arrays is
	/// this value minus one.
	/// </summary>
	private int currentVehId;
	/// <summary>
	/// This is a 1-based index into CarColors.
	/// </summary>
	private int currentColorId=1;
	
	public static Vector3 camInitPos=new Vector3(-4.19f,1.02f,6.91f);
	public static Vector3 camInitRot=new Vector3(0,153.0f,0);
	
	// Use this for initialization
	void Start () {
		
		// this is when we load for the first time in app's lifetime
		int isGarageDone=PlayerPrefs.GetInt(GameData.PREFS_IS_GARAGE_DONE,0);
		// GetInt returns 0 until the flag is saved, so seeding runs once. It must come before
		// LoadLastSelectedVeh, which reads the seeded arrays.
		if(isGarageDone==0)
		{
			PlayerPrefs.SetInt(GameData.PREFS_ENVI2_ISUNLOCKED,0);
			LoadVehData();			
			PlayerPrefs.SetInt(GameData.PREFS_IS_GARAGE_DONE,1);
		}
		
		LoadLastSelectedVeh();
		// Runs after LoadLastSelectedVeh because it colors the playerVeh that method creates.
		if(isColorChangeable)
			LoadLastSelectedColor();
		totCoins.text=PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS,0).ToString();
	}
	
	// Update is called once per frame
	void Update () {
	
		// The check runs every frame, so the garage camera shows only while the main or home panel
		// is active.
		if(PanelMain.gameObject.activeSelf || PanelHome.gameObject.activeSelf)
		{
			garageCam.gameObject.SetActive(true);	
		}
		else
		{
			garageCam.gameObject.SetActive(false);	
		}
		
		
		
	}
	
	void LoadLastSelectedVeh()
	{
		
		int lastVehId=PlayerPrefs.GetInt(GameData.PREFS_CUR_SEL_VEH,1);
		// The saved id must lie between 1 and PlayerVehicles.Length. With nothing saved, the first
		// prefab is used.
		playerVeh=Instantiate(PlayerVehicles[lastVehId-1]) as GameObject;
		playerVeh.transform.position=new Vector3(0,1.5f,0);
		playerVeh.transform.rotation=Quaternion.Euler(0,-130.0f,0);
		currentVehId=lastVehId;
		LoadCurrentVehSpecs(currentVehId);
		playerVeh.audio.volume=0.0f;
	}
	
	void LoadLastSelectedColor()
	{
		// When no color is saved, this falls back to the spawned prefab's colorId. It then
		// overrides the color that LoadCurrentVehSpecs took from the per-vehicle array.
		int lastColId=PlayerPrefs.GetInt(GameData.PREFS_CUR_SEL_COL_ID,playerVeh.GetComponent<MyVehicleProp>().colorId);
		playerVeh.GetComponent<MyVehicleProp>().body.renderer.material.color=CarColors[lastColId-1];		
		currentColorId=lastColId;
	}
	
	void LoadNextVeh()
	{	
		// Wraps around: with 4 vehicles, stepping from 4 gives 1.
		if(currentVehId < PlayerVehicles.Length)
			currentVehId++;
		else
			currentVehId=1;
		
		// Destroying the old copy keeps only one display vehicle in the scene.
		if(playerVeh!=null)
			Destroy(playerVeh);
		
		playerVeh=Instantiate(PlayerVehicles[currentVehId-1]) as GameObject;
		playerVeh.transform.position=new Vector3(0,1.5f,0);
		playerVeh.transform.rotation=Quaternion.Euler(0,-130.0f,0);
		LoadCurrentVehSpecs(currentVehId);
	}
	
	void LoadPrevVeh()
	{
		// Wraps around: stepping back from 1 gives PlayerVehicles.Length.
		if(currentVehId > 1 )
			currentVehId--;
		else
			currentVehId=PlayerVehicles.Length;
		
		if(playerVeh!=null)
			Destroy(playerVeh);
		
		playerVeh=Instantiate(PlayerVehicles[currentVehId-1]) as GameObject;
		playerVeh.transform.position=new Vector3(0,1.5f,0);
		playerVeh.transform.rotation=Quaternion.Euler(0,-130.0f,0);
		LoadCurrentVehSpecs(currentVehId);
	}
	
	void ApplyNextColor()
	{
		// Clamps instead of wrapping: at the last color the index stays put. The change is kept
		// only in currentColorId until SaveCurrentSelectedVeh runs.
		if(currentColorId < CarColors.Length)	
			currentColorId++;
		
		playerVeh.GetComponent<MyVehicleProp>().body.renderer.material.color=CarColors[currentColorId-1];
	}
	
	void ApplyPrevColor()
	{
		if(currentColorId > 1)
			currentColorId--;
		
		playerVeh.GetComponent<MyVehicleProp>().body.renderer.material.color=CarColors[currentColorId-1];	
	}
	
	
	void LoadCurrentVehSpecs(int vehId)
	{
		// Disables driving control and makes the rigidbody kinematic, so the showroom copy stays
		// where it is placed.
		MyVehicleProp vehProp=playerVeh.GetComponent<MyVehicleProp>();
		playerVeh.GetComponent<VehicleControl>().enabled=false;
		playerVeh.GetComponent<Rigidbody>().isKinematic=true;
		playerVeh.transform.position=new Vector3(0,vehProp.height,0);
		if(vehProp.spotLight)
			vehProp.spotLight.SetActive(false);
		if(vehProp.face)
			vehProp.face.SetActive(false);
		
		
		bool[] islocked=PlayerPrefsX.GetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS);
		
		// Despite the name islocked, true means unlocked: it hides the lock and shows the Go
		// button.
		if(islocked[vehId-1]==true)
		{
			Lock.SetActive(false);
			vehPrice.text=vehProp.price.ToString();
			GoButton.SetActive(true);
			UnlockButton.SetActive(false);
		}
		else
		{
			Lock.SetActive(true);
			vehPrice.text=vehProp.price.ToString();
			GoButton.SetActive(false);
			UnlockButton.SetActive(true);
		}
		
		float[] speedList=PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_SPEED);
		float[] handlingList=PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_HANDLING);
		float[] brakeList=PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_BRAKE);
		
		if(pbSpeed)
		{
			// Bars are normalized with speed over 300 and handling and brake over 10. For example,
			// maxSpeed 150 gives 0.5 and handling 6 gives 0.6.
			pbSpeed.value=speedList[vehId-1]/300f;	
		}
		if(pbHandling)
		{
			pbHandling.value=handlingList[vehId-1]/10f;		
		}
		if(pbBrake)
		{
			pbBrake.value=brakeList[vehId-1]/10f;
		}
		if(vehProp.isNOS)
		{
			if(pbNOS)
			{
				pbNOS.value=1.0f;
			}
		}
		else
		{
			if(pbNOS)
			{
				pbNOS.value=0.0f;
			}
		}
		
		int[] colorIdList=PlayerPrefsX.GetIntArray(GameData.PREFS_VEH_COLOR);
		if(isColorChangeable)
		{
			// This replaces any color picked for the previous vehicle with this vehicle's stored
			// color id.
			currentColorId=colorIdList[vehId-1];
			vehProp.body.renderer.material.color=CarColors[colorIdList[vehId-1]-1];	
		}
		playerVeh.audio.volume=0.0f;
	}
	
	void SaveCurrentSelectedVeh()
	{
		PlayerPrefs.SetInt(GameData.PREFS_CUR_SEL_VEH,currentVehId);
		if(isColorChangeable)
		{
			// Invariant culture keeps '.' as the decimal point on every device locale. For
			// example, Color(1,0.5,0) is saved as "1,0.5,0".
			string str=CarColors[currentColorId-1].r.ToString(CultureInfo.InvariantCulture)+","+CarColors[currentColorId-1].g.ToString(CultureInfo.InvariantCulture)+","+CarColors[currentColorId-1].b.ToString(CultureInfo.InvariantCulture);
			PlayerPrefs.SetString(GameData.PREFS_CUR_SEL_COL,str);
			PlayerPrefs.SetInt(GameData.PREFS_CUR_SEL_COL_ID,currentColorId);
		}
	}
	
	void UpdatePower(string pow)
	{
		print(pow);
	}
	
	
	public void UnlockVehicle()
	{
		int totcoins=PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS,0);
		// The price comes from the object tagged "Player", not from playerVeh, so the displayed
		// vehicle must be the one found by that tag.
		GameObject g=GameObject.FindGameObjectWithTag("Player");
		float CarPrice=g.GetComponent<MyVehicleProp>().price;
		if(CarPrice<=totcoins)
		{
			PopupPurchase.SetActive(true);
			PopupNotEnough.SetActive(false);
			// The cast drops any fraction of the price: a price of 250.7 with 300 coins leaves 50.
			int remCoins=totcoins-(int)CarPrice;
			PlayerPrefs.SetInt(GameData.PREFS_TOTAL_COINS,remCoins);
			totCoins.text=""+remCoins;
			
			// This flag is set only on the live instance; the saved array below is what persists.
			playerVeh.GetComponent<MyVehicleProp>().isUnlocked=true;
			GoButton.SetActive(true);
			Lock.SetActive(false);
			UnlockButton.SetActive(false);
			PopupPurchase.SetActive(false);
			
			bool[] islocked=PlayerPrefsX.GetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS);
				// Indexes by the prefab's vehId, so each prefab's vehId must equal its 1-based
				// position in PlayerVehicles.
				islocked[g.GetComponent<MyVehicleProp>().vehId-1]=true;
			PlayerPrefsX.SetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS,islocked);
		}
		else
		{
			PopupPurchase.SetActive(false);
			PopupNotEnough.SetActive(true);
		}
	}
	
	
	
	void LoadVehData()
	{
		bool[] isLocked=new bool[PlayerVehicles.Length];
		// Only the first vehicle starts unlocked.
		isLocked[0]=true;
		for(int i=1;i<PlayerVehicles.Length;i++)
		{
			isLocked[i]=false;
		}
		PlayerPrefsX.SetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS,isLocked);
		
		// Stats are copied from the prefabs only once. Because the first-run flag blocks
		// reseeding, later prefab edits do not reach the saved arrays.
		float[] _speed=new float[PlayerVehicles.Length];
		for(int i=0;i<PlayerVehicles.Length;i++)
		{
			_speed[i]=PlayerVehicles[i].GetComponent<MyVehicleProp>().maxSpeed;
		}
		PlayerPrefsX.SetFloatArray(GameData.PREFS_VEH_SPEED,_speed);
		
		float[] _handling=new float[PlayerVehicles.Length];
		for(int i=0;i<PlayerVehicles.Length;i++)
		{
			_handling[i]=PlayerVehicles[i].GetComponent<MyVehicleProp>().handling;
		}
		PlayerPrefsX.SetFloatArray(GameData.PREFS_VEH_HANDLING,_handling);		
		
		float[] _brake=new float[PlayerVehicles.Length];
		for(int i=0;i<PlayerVehicles.Length;i++)
		{
			_brake[i]=PlayerVehicles[i].GetComponent<MyVehicleProp>().brake;
		}
		PlayerPrefsX.SetFloatArray(GameData.PREFS_VEH_BRAKE,_brake);

		
		int[] colorIds=new int[PlayerVehicles.Length];
		for(int i=0;i<PlayerVehicles.Length;i++)
		{
			colorIds[i]=PlayerVehicles[i].GetComponent<MyVehicleProp>().colorId;
		}
		
		PlayerPrefsX.SetIntArray(GameData.PREFS_VEH_COLOR,colorIds);
		
		
	}
	
	
}
