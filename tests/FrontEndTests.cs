/*
 * Drives the game's front end through text commands and checks what it prints, which objects it
 * shows and what it saves. ToGarage, Main and Race bring a test to the garage home, the garage's
 * main panel or a race, and New keeps only the text the given commands printed. Assertions read
 * printed lines such as "play CLIP", "scene", "url" and "quit"; activeInHierarchy for panels,
 * popups and icons; and PlayerPrefs and PlayerPrefsX for saved state.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1-22: the splash and title, the garage's menus, vehicles, paint, upgrades and worlds.
/// </summary>
public class FrontEndTests : Play
{
	/// <summary>
	/// The coin total's pref key, seeded before a test and read back after purchases.
	/// </summary>
	static readonly string Total = GameData.PREFS_TOTAL_COINS;

	/// <summary>Runs commands; returns only what they printed.</summary>
	string New(params string[] commands)
	{
		// The output's length before the commands run; Run's returned text is cut at it, so
		// earlier lines are dropped.
		int start = output.ToString().Length;
		return Run(commands).Substring(start);
	}

	/// <summary>From the splash to the garage's main panel, then the commands.</summary>
	void Main(params string[] commands)
	{
		// ToGarage stops at the garage's home panel; clicking Garage opens the main panel whose
		// vehicle, colour and upgrade buttons the callers click.
		ToGarage();
		Run("click Garage");
		Run(commands);
	}

	/// <summary>Runs the commands that leave for a race, tutorial seen; returns the car.</summary>
	GameObject Race(params string[] commands)
	{
		// Set before the commands so the race is entered with the tutorial marked as seen; the 0.1
		// s wait runs frames so the loaded level exists before the Player-tagged car is looked up.
		PlayerPrefs.SetInt("IsTutoShown", 1);
		Run(commands);
		Run("wait 0.1");
		return Car();
	}

	static GameObject Car() { return GameObject.FindGameObjectWithTag("Player"); }
	static Color Colour(GameObject car) { return car.GetComponent<MyVehicleProp>().body.renderer.material.color; }
	/// <summary>
	/// Uses activeInHierarchy, so an object under a hidden panel counts as off even when it is
	/// itself active.
	/// </summary>
	static bool On(string name) { return Find(name).activeInHierarchy; }
	static float Bar(string name) { return Get<UIProgressBar>(name).value; }
	/// <summary>
	/// One value per vehicle by slot: Upgrades reads [0] for Vehicle1 and NotEnoughCoins reads [1]
	/// for Vehicle2.
	/// </summary>
	static float[] Stats(string key) { return PlayerPrefsX.GetFloatArray(key); }

	[Fact]
	public void Splash()
	{
		Run("wait 1");
		Assert.True(Get<UITexture>("Splash").alpha > 0.5f);
		// GetInt with a default of 1 can only give 0 here if the splash stored 0 under
		// GameEntered.
		Assert.Equal(0, PlayerPrefs.GetInt("GameEntered", 1));
		// By 2.5 s in all, the intro has played and SceneTitle has been printed.
		Assert.Contains("play intro", Run("wait 1.5"));
		Assert.Contains("scene SceneTitle", output.ToString());
	}

	[Fact]
	public void LevelLoadInGarageFirstFrame()
	{
		// Two loads in one Run: afterwards only the splash's objects exist, so the later load
		// replaces the earlier one.
		Run("load SceneGarage", "load SceneSplash");
		Assert.Null(Find("ViewportCamera"));
		Assert.NotNull(Find("Splash"));
	}

	[Fact]
	public void Title()
	{
		// SceneTitle appears within 2.2 s, and the garage later than 3.2 s but by 4.7 s, with the
		// title faded in meanwhile.
		Assert.Contains("scene SceneTitle", Run("wait 2.2"));
		Assert.DoesNotContain("scene SceneGarage", Run("wait 1"));
		Assert.True(Get<UITexture>("Title").alpha > 0.5f);
		Assert.Contains("scene SceneGarage", Run("wait 1.5"));
	}

	[Fact]
	public void TapToEnter()
	{
		// Under seed 2 the title panel covers the garage; a tap hides it with a button sound, and
		// reloading the garage does not bring it back.
		Run("seed 2");
		ToGarage();
		Assert.True(On("PanelTitle"));
		Assert.Contains("play button", New("tap"));
		Assert.False(On("PanelTitle"));
		Run("load SceneGarage", "wait 0.1");
		Assert.False(On("PanelTitle"));
	}

	[Fact]
	public void EntryReward()
	{
		// Seed 1 shows the entry reward: an ad video line and a closed reward that a tap opens.
		Run("seed 1");
		ToGarage();
		Assert.Contains("ad video", output.ToString());
		Assert.True(On("RewardClosed"));
		Assert.False(On("RewardOpen"));
		Run("tap");
		Assert.False(On("RewardClosed"));
		Assert.True(On("RewardOpen"));
		// Later entries show no reward panel, both with seed 1 again and with GameEntered reset to
		// 0 under seed 2.
		Run("seed 1", "load SceneGarage", "wait 0.1");
		Assert.False(On("PanelReward"));
		PlayerPrefs.SetInt("GameEntered", 0);
		Run("seed 2", "load SceneGarage", "wait 0.1");
		Assert.False(On("PanelReward"));
	}

	[Fact]
	public void MusicSetting()
	{
		// With music saved off, the intro never plays; each click on Music flips the saved state
		// and the On and Off icons, starting or stopping BGM.
		PlayerPrefs.SetInt(GameData.PREFS_MUSIC_STATE, 0);
		ToGarage();
		Assert.DoesNotContain("play intro", output.ToString());
		Run("click Settings");
		Assert.True(On("MusicOff"));
		Assert.False(On("MusicOn"));
		Assert.Contains("play intro", New("click Music"));
		Assert.Equal(1, PlayerPrefs.GetInt(GameData.PREFS_MUSIC_STATE));
		Assert.True(On("MusicOn"));
		Assert.False(On("MusicOff"));
		Run("click Music");
		Assert.False(Get<AudioSource>("BGM").isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt(GameData.PREFS_MUSIC_STATE, 1));
		Assert.True(On("MusicOff"));
		Assert.False(On("MusicOn"));
	}

	[Fact]
	public void SoundSetting()
	{
		ToGarage();
		Run("click Settings");
		// The button sound still plays on the click that turns sound off; after that,
		// SettingsClose prints no play line, since AudioSource.Play prints nothing while disabled
		// or at volume 0.
		Assert.Contains("play button", New("click Sound"));
		Assert.Equal(0, PlayerPrefs.GetInt(GameData.PREFS_SOUND_STATE, 1));
		Assert.True(On("SoundOff"));
		Assert.False(On("SoundOn"));
		Assert.DoesNotContain("play", New("click SettingsClose"));
		// In the race, the muted setting disables the car's own AudioSource and zeroes the nitro
		// volume.
		GameObject car = Race("click Play");
		Assert.False(car.audio.enabled);
		Assert.Equal(0f, car.GetComponent<VehicleControl>().carSounds.nitro.volume);
	}

	[Fact]
	public void ControlSetting()
	{
		ToGarage();
		Run("click Settings");
		// Tilt is the default. One click on Control saves TOUCH_ID, and the race then shows the
		// touch panel and sets the car's controlMode to touch.
		Assert.True(On("ControlTilt"));
		Assert.False(On("ControlTouch"));
		Run("click Control");
		Assert.Equal(GameData.TOUCH_ID, PlayerPrefs.GetInt(GameData.PREFS_PLAYER_CONTROL));
		Assert.True(On("ControlTouch"));
		Assert.False(On("ControlTilt"));
		GameObject car = Race("click Play");
		Assert.True(On("PanelTouch"));
		Assert.False(On("PanelTilt"));
		Assert.Equal(ControlMode.touch, car.GetComponent<VehicleControl>().controlMode);
	}

	[Fact]
	public void GarageBrowse()
	{
		ToGarage();
		// Only the first of the three vehicles starts unlocked.
		Assert.Equal(new[] { true, false, false }, PlayerPrefsX.GetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS));
		Assert.True(On("GarageCamera"));
		Run("click Garage");
		Assert.True(On("GarageCamera"));
		Assert.False(On("Lock"));
		Assert.True(On("Go"));
		Assert.Equal(0.5f, Bar("SpeedBar"), 3);
		Assert.Equal(0f, Bar("NOSBar"));
		Run("click NextVeh");
		Assert.Equal("Vehicle2(Clone)", Car().name);
		Assert.True(On("Lock"));
		Assert.True(On("Unlock"));
		Assert.False(On("Go"));
		// A locked vehicle shows Lock, Unlock and its price in place of Go.
		Assert.Equal("500", Text("VehPrice"));
		// Each bar is the stat over its cap: Vehicle2's saved speed of 180 over the cap of 300
		// gives 0.6.
		Assert.Equal(0.6f, Bar("SpeedBar"), 3);
		Assert.Equal(0.7f, Bar("HandlingBar"), 3);
		Assert.Equal(0.7f, Bar("BrakeBar"), 3);
		Assert.Equal(1f, Bar("NOSBar"));
		Run("click PrevVeh");
		Assert.Equal("Vehicle1(Clone)", Car().name);
		Run("click Back", "click Store", "wait 0.1");
		Assert.False(On("GarageCamera"));
	}

	[Fact]
	public void Paint()
	{
		// The colours run red, blue, green, yellow. From red, three NextColor clicks and one
		// PrevColor click end on green, and Go saves green's id, 3.
		Main("click NextColor");
		Assert.Equal(Color.blue, Colour(Car()));
		Run("click NextColor", "click NextColor", "click PrevColor");
		Assert.Equal(Color.green, Colour(Car()));
		Run("click Go");
		Assert.Equal(3, PlayerPrefs.GetInt(GameData.PREFS_CUR_SEL_COL_ID));
		// The race and a later garage reload both take the saved green.
		Assert.Equal(Color.green, Colour(Race()));
		Run("load SceneGarage", "wait 0.1");
		Assert.Equal(Color.green, Colour(Car()));
		// A locale that writes decimals with a comma still gets the saved colour back.
		CultureInfo was = CultureInfo.CurrentCulture;
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		CultureInfo.CurrentCulture = comma;
		try
		{
			Assert.Equal(Color.yellow, Colour(Race("click Garage", "click NextColor", "click Go")));
		}
		finally
		{
			// Restored even when the assertion fails, so later tests on this thread do not inherit
			// comma decimals.
			CultureInfo.CurrentCulture = was;
		}
	}

	[Fact]
	public void BuyVehicle()
	{
		// 1000 coins less the 500 price leave 500, shown in Coins, and Vehicle2's unlocked flag is
		// saved.
		PlayerPrefs.SetInt(Total, 1000);
		Main("click NextVeh", "click Unlock");
		Assert.True(On("PopupPurchase"));
		Assert.Equal("500 COINS?", Text("PurchasePrice"));
		Run("click ConfirmPurchase");
		Assert.Equal(500, PlayerPrefs.GetInt(Total));
		Assert.Equal("500", Text("Coins"));
		Assert.Equal(new[] { true, true, false }, PlayerPrefsX.GetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS));
		Assert.True(On("Go"));
		Assert.False(On("Lock"));
		Assert.False(On("Unlock"));
	}

	[Fact]
	public void Upgrades()
	{
		// With 100 coins, the three upgrades together cost 30, leaving 70. They raise Vehicle1's
		// speed to 165 and its handling and brake to 6.5, and the bars follow stat over cap: 165 /
		// 300 = 0.55 and 6.5 / 10 = 0.65.
		PlayerPrefs.SetInt(Total, 100);
		Main("click UpgradeSpeed", "click UpgradeHandling", "click UpgradeBrake");
		Assert.Equal(165f, Stats(GameData.PREFS_VEH_SPEED)[0]);
		Assert.Equal(6.5f, Stats(GameData.PREFS_VEH_HANDLING)[0]);
		Assert.Equal(6.5f, Stats(GameData.PREFS_VEH_BRAKE)[0]);
		Assert.Equal(0.55f, Bar("SpeedBar"), 3);
		Assert.Equal(0.65f, Bar("HandlingBar"), 3);
		Assert.Equal(0.65f, Bar("BrakeBar"), 3);
		Assert.Equal(70, PlayerPrefs.GetInt(Total));
		Assert.Equal("70", Text("Coins"));
		// The race car's VehicleControl takes up the upgraded stats.
		VehicleControl car = Race("click Go").GetComponent<VehicleControl>();
		Assert.Equal(165f, car.maxSpeed);
		Assert.Equal(6.5f, car.handling);
		Assert.Equal(6.5f, car.brake);
	}

	[Fact]
	public void Worlds()
	{
		// World2 takes 500 of the 600 coins, and its unlock survives a garage reload. Choosing it
		// goes through SceneLoading to SceneLevel2, saves world 2 and leaves the vehicle choice at
		// 1.
		PlayerPrefs.SetInt(Total, 600);
		Main("click Worlds");
		Assert.True(On("World2Lock"));
		Run("click UnlockWorld2");
		Assert.False(On("World2Lock"));
		Assert.Equal(100, PlayerPrefs.GetInt(Total));
		Run("load SceneGarage", "wait 0.1", "click Garage", "click Worlds");
		Assert.False(On("World2Lock"));
		string log = New("click World2", "wait 0.1");
		// Carriage returns are removed so the check holds with either line ending.
		Assert.Contains("scene SceneLoading\nscene SceneLevel2", log.Replace("\r", ""));
		Assert.Equal(2, PlayerPrefs.GetInt(GameData.PREFS_CUR_ENVI));
		Assert.Equal(1, PlayerPrefs.GetInt(GameData.PREFS_CUR_SEL_VEH));
	}

	[Fact]
	public void Go()
	{
		ToGarage();
		// All three vehicles are unlocked, so PrevVeh from Vehicle1 wraps to Vehicle3. Go saves 3
		// and races with it, and Play from the garage home later races with the saved Vehicle3
		// too.
		PlayerPrefsX.SetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS, new[] { true, true, true });
		Run("click Garage", "click PrevVeh");
		Assert.Contains("scene SceneLoading", New("click Go"));
		Assert.Equal(3, PlayerPrefs.GetInt(GameData.PREFS_CUR_SEL_VEH));
		Assert.Equal("Vehicle3(Clone)", Race().name);
		Run("load SceneGarage", "wait 0.1");
		Assert.Contains("scene SceneLoading", New("click Play"));
		Assert.Equal("Vehicle3(Clone)", Race().name);
	}

	[Fact]
	public void Coins()
	{
		// BuyCoins adds 1000, so 250 becomes 1250.
		PlayerPrefs.SetInt(Total, 250);
		ToGarage();
		Assert.Equal("250", Text("Coins"));
		Run("click Store", "click BuyCoins");
		Assert.Equal(1250, PlayerPrefs.GetInt(Total));
		Assert.Equal("1250", Text("Coins"));
	}

	[Fact]
	public void Exit()
	{
		ToGarage();
		// With seed 3, Escape opens the exit popup with exactly one of the three promos shown.
		// Escape does nothing while Settings is open, and QuitYes ends with the quit line that
		// Application.Quit prints.
		Run("seed 3", "key Escape");
		Assert.True(On("PopupExit"));
		Assert.Single(new[] { "Promo1", "Promo2", "Promo3" }, On);
		Run("click QuitNo", "click Settings", "key Escape");
		Assert.False(On("PopupExit"));
		Run("click SettingsClose", "key Escape");
		Assert.Contains("quit", New("click QuitYes"));
	}

	[Fact]
	public void Links()
	{
		ToGarage();
		// RateYes prints the Android rating address; with the platform set to WP8 and the garage
		// reloaded, the printed line no longer contains market.
		Assert.Contains("url " + GameData.androidRatingURL, New("click RateYes"));
		Assert.Contains("url https://example.com/news", New("click Link"));
		PlayerPrefs.SetInt(GameData.PREFS_CUR_PLATFORM, GameData.PLATFORM_WP8);
		Run("load SceneGarage", "wait 0.1");
		Assert.DoesNotContain("market", New("click RateYes"));
	}

	[Fact]
	public void Credits()
	{
		ToGarage();
		// After 4 s the credits text is near -999; closing and reopening puts it back below
		// -999.9, and a text moved just past 1100 returns there within 0.1 s.
		Run("click Credits", "wait 4");
		Transform text = Find("CreditsText").transform;
		Assert.Equal(-999f, text.localPosition.y, 1);
		Run("click CreditsClose", "click Credits");
		Assert.True(text.localPosition.y < -999.9f);
		text.localPosition = new Vector3(0, 1100.1f, 0);
		Run("wait 0.1");
		Assert.True(text.localPosition.y < -999.9f);
	}

	[Fact]
	public void Panels()
	{
		ToGarage();
		// The home panel shows at entry; Garage swaps it for the main panel with a button sound,
		// and Back then Store leaves only the store panel shown.
		Assert.True(On("PanelHome"));
		Assert.False(On("PopupNotEnough"));
		Assert.False(On("PanelMain"));
		Assert.Contains("play button", New("click Garage"));
		Assert.True(On("PanelMain"));
		Assert.False(On("PanelHome"));
		Run("click Back", "click Store");
		Assert.True(On("PanelStore"));
		Assert.False(On("PanelHome"));
		Assert.False(On("PanelMain"));
	}

	[Fact]
	public void ControlSchemeHint()
	{
		// PadHint shows only while the control scheme is Controller.
		ToGarage();
		Assert.False(On("PadHint"));
		Run("scheme Controller");
		Assert.True(On("PadHint"));
		Run("scheme Mouse");
		Assert.False(On("PadHint"));
	}

	[Fact]
	public void Viewport()
	{
		ToGarage();
		// The viewport camera is off on the home panel and on for the main panel, with a fixed
		// rect and size; Rect.ToString prints two decimals.
		Camera cam = Get<Camera>("ViewportCamera");
		Assert.False(cam.enabled);
		Run("click Garage");
		Assert.True(cam.enabled);
		Assert.Equal("(x:0.38, y:0.15, width:0.24, height:0.30)", cam.rect.ToString());
		Assert.Equal(0.3f, cam.orthographicSize, 4);
		Run("click Back");
		Assert.False(cam.enabled);
	}

	[Fact]
	public void GarageBackdrop()
	{
		ToGarage();
		Assert.NotNull(Find("GarageManager"));
		// After 19.5 s the zombie has walked about 1.9 along yaw -123, then it stands still for
		// 0.3 s. Two seconds later it faces yaw 53 and has come back toward its start.
		Transform zombie = Find("RoamingZombie").transform;
		Vector3 start = zombie.position;
		Run("wait 19.5");
		Vector3 walked = zombie.position - start;
		Assert.Equal(1.9f, walked.magnitude, 1);
		Assert.True(Vector3.Dot(Quaternion.Euler(0, -123, 0) * Vector3.forward, walked.normalized) > 0.999f);
		Run("wait 0.3");
		Assert.Equal(start + walked, zombie.position);
		Run("wait 2");
		Assert.Equal(Quaternion.Euler(0, 53, 0), zombie.rotation);
		Assert.True(Vector3.Distance(start, zombie.position) < walked.magnitude - 0.1f);
	}

	[Fact]
	public void Reset()
	{
		// SceneReset deletes the saved coins, the garage-done flag and the speed stats.
		PlayerPrefs.SetInt(Total, 300);
		ToGarage();
		Assert.Contains("scene SceneReset", New("load SceneReset", "wait 0.1"));
		Assert.False(PlayerPrefs.HasKey(Total));
		Assert.False(PlayerPrefs.HasKey(GameData.PREFS_IS_GARAGE_DONE));
		Assert.False(PlayerPrefs.HasKey(GameData.PREFS_VEH_SPEED));
	}

	[Fact]
	public void NotEnoughCoins()
	{
		// 9 coins buy nothing. The vehicle, a speed upgrade and World2 each bring up
		// PopupNotEnough, leaving Vehicle2's speed at 180, World2 locked and the total at 9.
		PlayerPrefs.SetInt(Total, 9);
		Main("click NextVeh", "click Unlock");
		Assert.True(On("PopupNotEnough"));
		Assert.False(On("PopupPurchase"));
		Run("click NotEnoughOk", "click UpgradeSpeed");
		Assert.True(On("PopupNotEnough"));
		Assert.Equal(180f, Stats(GameData.PREFS_VEH_SPEED)[1]);
		Run("click NotEnoughOk", "click Worlds", "click UnlockWorld2");
		Assert.True(On("PopupNotEnough"));
		Assert.True(On("World2Lock"));
		Assert.Equal(0, PlayerPrefs.GetInt(GameData.PREFS_ENVI2_ISUNLOCKED));
		Assert.Equal(9, PlayerPrefs.GetInt(Total));
	}

	[Fact]
	public void LockedWorld()
	{
		// A locked World2 prints no scene line and saves no world; World1 loads through
		// SceneLoading and saves 1.
		Main("click Worlds");
		Assert.DoesNotContain("scene", New("click World2", "wait 0.1"));
		Assert.True(On("World2Lock"));
		Assert.False(PlayerPrefs.HasKey(GameData.PREFS_CUR_ENVI));
		string log = New("click World1", "wait 0.1");
		Assert.Contains("scene SceneLoading\nscene SceneLevel1", log.Replace("\r", ""));
		Assert.Equal(1, PlayerPrefs.GetInt(GameData.PREFS_CUR_ENVI));
	}

	[Fact]
	public void UpgradeCaps()
	{
		PlayerPrefs.SetInt(Total, 100);
		ToGarage();
		// Stats are set near their caps. Two rounds of upgrades stop at 300 and 10, with the speed
		// bar full, and cost 30 in all, the same as the three clicks in Upgrades.
		PlayerPrefsX.SetFloatArray(GameData.PREFS_VEH_SPEED, new[] { 290f, 180, 210 });
		PlayerPrefsX.SetFloatArray(GameData.PREFS_VEH_HANDLING, new[] { 9.8f, 7, 8 });
		PlayerPrefsX.SetFloatArray(GameData.PREFS_VEH_BRAKE, new[] { 9.8f, 7, 8 });
		Run("click Garage");
		for (int i = 0; i < 2; i++)
		{
			Run("click UpgradeSpeed", "click UpgradeHandling", "click UpgradeBrake");
		}
		Assert.Equal(300f, Stats(GameData.PREFS_VEH_SPEED)[0]);
		Assert.Equal(10f, Stats(GameData.PREFS_VEH_HANDLING)[0]);
		Assert.Equal(10f, Stats(GameData.PREFS_VEH_BRAKE)[0]);
		Assert.Equal(1f, Bar("SpeedBar"));
		Assert.Equal(70, PlayerPrefs.GetInt(Total));
	}

	[Fact]
	public void WrapAndClamp()
	{
		// Vehicles wrap: PrevVeh from the first gives Vehicle3, priced 1000, and NextVeh from it
		// gives Vehicle1. Colours stop at the ends: PrevColor on red stays red, and three
		// NextColor clicks from blue stop at yellow, saved as id 4.
		Main("click PrevVeh");
		Assert.Equal("Vehicle3(Clone)", Car().name);
		Assert.Equal("1000", Text("VehPrice"));
		Run("click NextVeh");
		Assert.Equal("Vehicle1(Clone)", Car().name);
		Run("click PrevColor");
		Assert.Equal(Color.red, Colour(Car()));
		Run("click NextColor");
		Assert.Equal(Color.blue, Colour(Car()));
		Run("click NextColor", "click NextColor", "click NextColor");
		Assert.Equal(Color.yellow, Colour(Car()));
		Run("click Go");
		Assert.Equal(4, PlayerPrefs.GetInt(GameData.PREFS_CUR_SEL_COL_ID));
	}
}
