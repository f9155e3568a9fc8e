/*
 * Builds every scene in code and registers one builder per scene name with the engine. Small
 * helpers make a named object with an optional parent, local position, tag and active state, then
 * attach components. The scene builders wire the game scripts to those objects and to each other
 * by setting their fields. SceneGarageBG looks up two markers made by SceneGarage by name, so it
 * needs the garage scene's objects to be present. Vehicles, traffic cars, rocks, avatars and the
 * sparkle effect are passed to Engine.Prefab as builder delegates instead of being built directly.
 */
using UnityEngine;

/// <summary>
/// The game's scenes, built in code where Unity would load them from scene files. Art and sound
/// are named blank placeholders; every object a command or a script reaches has its name.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Both race levels share one builder, Level, told apart by its number; the loading and reset
	/// scenes each hold a single object with one script.
	/// </summary>
	public static void Register()
	{
		Engine.Register("SceneSplash", Splash);
		Engine.Register("SceneTitle", Title);
		Engine.Register("SceneGarage", Garage);
		Engine.Register("SceneGarageBG", GarageBG);
		Engine.Register("SceneLoading", () => Obj("Loader").AddComponent<LoadLevel>());
		Engine.Register("SceneLevel1", () => Level(1));
		Engine.Register("SceneLevel2", () => Level(2));
		Engine.Register("SceneReset", () => Obj("ClearAll").AddComponent<ClearAll>());
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent; with no
	/// parent they are world coordinates. SetActive runs last, and an object created active under
	/// an inactive parent still stays inactive in the hierarchy.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		if (tag != null)
		{
			go.tag = tag;
		}
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Returns the new component, not the object, so callers reach the object through its
	/// gameObject property.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Obj(name, parent, active: active).AddComponent<T>();
	}

	/// <summary>
	/// Unlike Obj and Add, a panel starts inactive unless the caller passes active: true, as
	/// PanelTitle and PanelGame do.
	/// </summary>
	static GameObject Panel(string name, GameObject parent = null, bool active = false)
	{
		return Add<UIPanel>(name, parent, active).gameObject;
	}

	/// <summary>
	/// A null clip name leaves the source without a clip, as for the BGM and VFX objects, whose
	/// managers hold their own clips.
	/// </summary>
	static AudioSource Sound(GameObject go, string clip)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip == null ? null : new AudioClip(clip);
		return source;
	}

	/// <summary>
	/// The trigger flag separates overlap zones such as road triggers and pick-ups from solid
	/// bodies such as the player's vehicle and the boulder.
	/// </summary>
	static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	static Rigidbody Body(GameObject go, bool kinematic)
	{
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.isKinematic = kinematic;
		return body;
	}

	/// <summary>
	/// Either panel may be null: close buttons pass null for the panel to show, and Settings and
	/// Credits pass null for the panel to hide, so home stays on under them.
	/// </summary>
	static void Show(string name, GameObject parent, GameObject on, GameObject off)
	{
		ShowPanel button = Add<ShowPanel>(name, parent);
		button.OnPanel = on;
		button.OffPanel = off;
	}

	/// <summary>
	/// BGM and VFX are tagged bgm_obj and vfx_obj, and each gets an AudioSource with no clip. The
	/// splash names SceneTitle as its next scene, and the title screen names SceneGarage, which
	/// chains the first three scenes.
	/// </summary>
	static void Splash()
	{
		GameObject bgm = Obj("BGM", tag: "bgm_obj");
		BGMManager music = bgm.AddComponent<BGMManager>();
		music.Gameintro = new AudioClip("intro");
		music.ShieldClip = new AudioClip("shield");
		music.ZombieClip = new AudioClip("zombie");
		music.ResultClip = new AudioClip("result");
		Sound(bgm, null);
		GameObject vfx = Obj("VFX", tag: "vfx_obj");
		VFXManager effects = vfx.AddComponent<VFXManager>();
		effects.blastClip = new AudioClip("blast");
		effects.landslideClip = new AudioClip("landslide");
		effects.captureClip = new AudioClip("capture");
		effects.bloosplashClip = new AudioClip("bloodsplash");
		effects.vehicleSmashClip = new AudioClip("smash");
		effects.playerVehicleAccidentClip = new AudioClip("accident");
		effects.goldCoinClip = new AudioClip("coin");
		effects.buttonClip = new AudioClip("button");
		Sound(vfx, null);
		Obj("AdManager").AddComponent<AdManagerScript>();
		SplashScript splash = Obj("Splash").AddComponent<SplashScript>();
		splash.textureSplash = splash.gameObject.AddComponent<UITexture>();
		splash.LevelName = "SceneTitle";
	}

	static void Title()
	{
		TitleSplashScript title = Obj("Title").AddComponent<TitleSplashScript>();
		title.textureSplash = title.gameObject.AddComponent<UITexture>();
		title.LevelName = "SceneGarage";
	}

	/// <summary>
	/// The three vehicles of the garage and the race, as prefabs: 1 is free, 2 and 3 cost 500 and
	/// 1000 coins.
	/// </summary>
	static GameObject[] Vehicles()
	{
		GameObject[] vehicles = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			vehicles[i] = Engine.Prefab(() => Vehicle(i + 1));
		}
		return vehicles;
	}

	/// <summary>
	/// Stats derive from the id: price (id-1)*500 gives 0, 500 and 1000; maxSpeed 120+30*id gives
	/// 150, 180 and 210; handling and brake 5+id give 6, 7 and 8. Only ids 2 and 3 get NOS. The
	/// attack points sit 1.5 to the left and right and 1 up, relative to the car.
	/// </summary>
	static GameObject Vehicle(int id)
	{
		GameObject car = Obj("Vehicle" + id, tag: "Player");
		MyVehicleProp prop = car.AddComponent<MyVehicleProp>();
		prop.vehId = id;
		prop.price = (id - 1) * 500;
		prop.maxSpeed = 120 + id * 30;
		prop.handling = 5 + id;
		prop.brake = 5 + id;
		prop.isNOS = id > 1;
		prop.colorId = id;
		prop.height = 1.5f;
		prop.body = Obj("Body", car);
		prop.body.AddComponent<Renderer>();
		prop.LeftAttackPoint = Obj("LeftAttackPoint", car, -1.5f, 1);
		prop.RightAttackPoint = Obj("RightAttackPoint", car, 1.5f, 1);
		prop.Shield = Obj("Shield", car);
		VehicleControl control = car.AddComponent<VehicleControl>();
		control.carSounds.nitro = Sound(Obj("Nitro", car), "nitro");
		control.carSounds.switchGear = Sound(Obj("Gear", car), "gear");
		// The body is kinematic, and the 2 by 1.5 by 4 box is solid, not a trigger.
		Body(car, true);
		Sound(car, "engine");
		Box(car, 2, 1.5f, 4, false);
		return car;
	}

	static void Garage()
	{
		UIOrder order = Obj("UIOrder").AddComponent<UIOrder>();
		RewardManager reward = Obj("RewardManager").AddComponent<RewardManager>();
		// PanelTitle is the one garage panel created active; PanelHome and PanelMain start hidden.
		GameObject title = Panel("PanelTitle", active: true);
		title.AddComponent<TapToEnter>().PanelTitle = title;
		GameObject cam = Obj("GarageCamera", null, 0, 2, -10, tag: "MainCamera");
		cam.AddComponent<Camera>();

		GarageManager garage = Obj("GarageManager", tag: "Garage_Mngr").AddComponent<GarageManager>();
		GameObject manager = garage.gameObject;
		garage.PlayerVehicles = Vehicles();
		garage.isColorChangeable = true;
		garage.CarColors = new Color[] { Color.red, Color.blue, Color.green, Color.yellow };
		garage.garageCam = cam.transform;

		GameObject home = Panel("PanelHome");
		GameObject main = Panel("PanelMain");
		GameObject purchase = Obj("PopupPurchase", active: false);
		GameObject notEnough = Obj("PopupNotEnough");
		GameObject popup = Obj("PopupPanel", active: false);
		GameObject exit = Obj("PopupExit", active: false);
		GameObject settings = Obj("PopupSettings", active: false);
		GameObject credits = Obj("PopupCredits", active: false);
		GameObject store = Obj("PanelStore", active: false);
		GameObject worlds = Obj("PopupWorld", active: false);
		garage.PanelHome = home.GetComponent<UIPanel>();
		garage.PanelMain = main.GetComponent<UIPanel>();
		garage.PopupPurchase = purchase;
		garage.PopupNotEnough = notEnough;
		garage.PopupExit = exit;
		garage.PopupSettings = settings;
		garage.PopupCredits = credits;
		garage.PanelStore = store;
		// UIOrder gets every popup and PanelMain as its off list and PanelHome as its on panel.
		order.OffPanels = new GameObject[] { main, purchase, notEnough, popup, exit, settings, credits, store, worlds };
		order.OnPanel = home;

		Add<PlayButton>("Play", home).LevelName = "SceneLoading";
		// Garage opens PanelMain and hides PanelHome; Store swaps home for the store the same way.
		Show("Garage", home, main, home);
		Show("Settings", home, settings, null);
		Show("Credits", home, credits, null);
		Show("Store", home, store, home);
		Add<RateYesButton>("RateYes", home);
		Add<OpenURLButton>("Link", home).url = "https://example.com/news";

		Show("Back", main, home, main);
		// Both arrows get the GarageManager object, and the garage also keeps their objects as
		// NextButton and PrevButton.
		LoadNextVehButton next = Add<LoadNextVehButton>("NextVeh", main);
		next.GarageMngr = manager;
		garage.NextButton = next.gameObject;
		LoadPrevVehButton prev = Add<LoadPrevVehButton>("PrevVeh", main);
		prev.GarageMngr = manager;
		garage.PrevButton = prev.gameObject;
		Add<LoadNextColorButton>("NextColor", main).GarageMngr = manager;
		Add<LoadPrevColorButton>("PrevColor", main).GarageMngr = manager;
		garage.Lock = Obj("Lock", main);
		garage.vehPrice = Add<UILabel>("VehPrice", main);
		// The coin label has no parent, so hiding a panel never hides it. The same label goes to
		// CurrentCoins, the garage and the three upgrade buttons.
		UILabel coins = Add<UILabel>("Coins");
		coins.gameObject.AddComponent<CurrentCoins>().labelTotCoins = coins;
		garage.totCoins = coins;
		UnlockVehButton unlock = Add<UnlockVehButton>("Unlock", main);
		unlock.PopupPurchase = purchase;
		unlock.PopupNotEnough = notEnough;
		unlock.vehPurchasePrice = Add<UILabel>("PurchasePrice", purchase);
		Add<ConfirmPurchaseButton>("ConfirmPurchase", purchase);
		Show("NotEnoughOk", notEnough, null, notEnough);
		GarNextButton go = Add<GarNextButton>("Go", main);
		go.levelName = "SceneLoading";
		go.GarageManager = manager;
		garage.GoButton = go.gameObject;
		garage.UnlockButton = unlock.gameObject;
		garage.pbSpeed = Add<UIProgressBar>("SpeedBar", main);
		garage.pbHandling = Add<UIProgressBar>("HandlingBar", main);
		garage.pbBrake = Add<UIProgressBar>("BrakeBar", main);
		garage.pbNOS = Add<UIProgressBar>("NOSBar", main);
		// Each upgrade button gets the same bar object the garage holds for that stat, plus the
		// shared coin label and both popups.
		UpgradeSpeedButton speed = Add<UpgradeSpeedButton>("UpgradeSpeed", main);
		speed.pb = garage.pbSpeed;
		speed.totCoins = coins;
		speed.PopupPanel = popup;
		speed.PopupNotEnough = notEnough;
		UpgradeHandlingButton handling = Add<UpgradeHandlingButton>("UpgradeHandling", main);
		handling.pb = garage.pbHandling;
		handling.totCoins = coins;
		handling.PopupPanel = popup;
		handling.PopupNotEnough = notEnough;
		UpgradeBrakeButton brake = Add<UpgradeBrakeButton>("UpgradeBrake", main);
		brake.pb = garage.pbBrake;
		brake.totCoins = coins;
		brake.PopupPanel = popup;
		brake.PopupNotEnough = notEnough;
		Show("Worlds", main, worlds, null);
		// These markers sit at (-2, 1.5) and (2, -1.5) under PanelMain, which starts inactive.
		// GarageBG looks them up with Find(name, false), which, as Program's show command uses it,
		// also finds inactive objects.
		Obj("ViewTopLeft", main, -2, 1.5f);
		Obj("ViewBottomRight", main, 2, -1.5f);

		// Only World2 has a lock; its unlock button lives under that lock object and costs 500.
		SelectWorldButton world1 = Add<SelectWorldButton>("World1", worlds);
		world1.enviNum = 1;
		world1.levelName = "SceneLoading";
		world1.GarageManager = manager;
		SelectWorldButton world2 = Add<SelectWorldButton>("World2", worlds);
		world2.enviNum = 2;
		world2.levelName = "SceneLoading";
		world2.GarageManager = manager;
		world2.Lock = Obj("World2Lock", worlds);
		UnlockEnviButton unlockWorld = Add<UnlockEnviButton>("UnlockWorld2", world2.Lock);
		unlockWorld.PopupNotEnough = notEnough;
		unlockWorld.Lock = world2.Lock;
		unlockWorld.enviPrice = 500;
		Show("WorldsClose", worlds, null, worlds);

		// Each toggle gets two children as its on and off states: music and sound on or off, and
		// tilt or touch control.
		MusicToggleButton musicToggle = Add<MusicToggleButton>("Music", settings);
		musicToggle.OnButton = Obj("MusicOn", musicToggle.gameObject);
		musicToggle.OffButton = Obj("MusicOff", musicToggle.gameObject);
		SFXToggleButton soundToggle = Add<SFXToggleButton>("Sound", settings);
		soundToggle.OnButton = Obj("SoundOn", soundToggle.gameObject);
		soundToggle.OffButton = Obj("SoundOff", soundToggle.gameObject);
		ControlToggleButton controlToggle = Add<ControlToggleButton>("Control", settings);
		controlToggle.OnButton = Obj("ControlTilt", controlToggle.gameObject);
		controlToggle.OffButton = Obj("ControlTouch", controlToggle.gameObject);
		Show("SettingsClose", settings, null, settings);

		Add<CreditsLoop>("CreditsText", credits);
		Show("CreditsClose", credits, null, credits);
		Add<IAPButton>("BuyCoins", store).coinsAwarded = 1000;
		Show("StoreClose", store, home, store);

		ExitOtherGames others = Add<ExitOtherGames>("OtherGames", exit);
		others.otherGames = new GameObject[] { Obj("Promo1", exit), Obj("Promo2", exit), Obj("Promo3", exit) };
		Add<QuitYesButton>("QuitYes", exit);
		Show("QuitNo", exit, null, exit);

		// PanelReward starts hidden; inside it the open box starts inactive and the closed box
		// active, and the closed box holds both.
		reward.PanelReward = Panel("PanelReward");
		reward.PanelOpen = Obj("RewardOpen", reward.PanelReward, active: false);
		reward.PanelClosed = Obj("RewardClosed", reward.PanelReward);
		ClosedRewardBox box = reward.PanelClosed.AddComponent<ClosedRewardBox>();
		box.PanelClosed = reward.PanelClosed;
		box.PanelOpen = reward.PanelOpen;

		ExitGame exitGame = Obj("ExitGame").AddComponent<ExitGame>();
		exitGame.PopupPurchase = purchase;
		exitGame.PopupSettings = settings;
		exitGame.PopupCredits = credits;
		exitGame.PopupStore = store;
		exitGame.PopupWorld = worlds;
		exitGame.PopupNotEnough = notEnough;
		exitGame.PopupExit = exit;

		UIShowControlScheme hint = Add<UIShowControlScheme>("SchemeHint");
		hint.target = Obj("PadHint", hint.gameObject);
		// LoadGameInBG is given SceneGarageBG as its level name.
		Add<LoadGameInBG>("LoadGameInBG").levelName = "SceneGarageBG";
	}

	static void GarageBG()
	{
		// The zombie stands at (3, 0, 5), turned -123 degrees about the vertical axis.
		GameObject zombie = Obj("RoamingZombie", null, 3, 0, 5);
		zombie.transform.rotation = Quaternion.Euler(0, -123, 0);
		zombie.AddComponent<GarageRoamingZombie>();
		GameObject view = Obj("ViewportCamera");
		view.AddComponent<Camera>();
		UIViewport viewport = view.AddComponent<UIViewport>();
		viewport.topLeft = Engine.Find("ViewTopLeft", false).transform;
		viewport.bottomRight = Engine.Find("ViewBottomRight", false).transform;
	}

	/// <summary>
	/// The race: the endless road of two segments, zombies, obstacles, rocks, pick-ups and the
	/// HUD; level 1 has the pooled traffic, level 2 the self-managed cars.
	/// </summary>
	static void Level(int level)
	{
		CarControlToggleButton mode = Add<CarControlToggleButton>("ControlMode");
		// The Logic tag is how AdManagerScript finds this object to call Revive after a rewarded
		// video that finishes.
		GameLogicManager logic = Obj("Logic", tag: "Logic").AddComponent<GameLogicManager>();
		logic.gameObject.AddComponent<VacuumShaders.CurvedWorld.CurvedWorld_GlobalController>();
		logic.playerVehicles = Vehicles();
		// The player starts at y 16, the height shared by the road triggers, zombies, obstacles
		// and traffic below.
		logic.playerInitPos = new Vector3(0, 16, 0);
		logic.vehCam = Obj("Camera", tag: "MainCamera");
		logic.vehCam.AddComponent<Camera>();
		logic.vehCam.AddComponent<VehicleCamera>();
		logic.skyObj = Add<SkyObj>("Sky").gameObject;

		GameObject game = Panel("PanelGame", active: true);
		logic.PanelGame = game.GetComponent<UIPanel>();
		logic.vehSpeed = Add<UILabel>("Speed", game);
		logic.labelScore = Add<UILabel>("Score", game);
		logic.labelDist = Add<UILabel>("Dist", game);
		logic.labelKills = Add<UILabel>("Kills", game);
		logic.labelGoldEarned = Add<UILabel>("Coins", game);
		logic.HealthProgressBar = Add<UIFillProgressBar>("HealthBar", game);
		GameObject pause = Panel("PanelPause");
		// Pause and Resume swap the same two panels in opposite directions.
		PauseButton pauseButton = Add<PauseButton>("Pause", game);
		pauseButton.OnPanel = pause;
		pauseButton.OffPanel = game;
		ResumeButton resume = Add<ResumeButton>("Resume", pause);
		resume.OnPanel = game;
		resume.OffPanel = pause;
		Add<RestartButton>("Restart", pause);
		Add<MainMenuButton>("MainMenu", pause);

		// The controls root starts inactive, and the field assignments chain so that ControlMode
		// and Logic share the same touch, tilt and PC panels.
		GameObject controls = logic.CarControllerUIRoot = Obj("Controls", active: false);
		GameObject touch = mode.PanelTouch = logic.Panel_Touch = Obj("PanelTouch", controls);
		GameObject tilt = mode.PanelTilt = logic.Panel_Tilt = Obj("PanelTilt", controls);
		mode.PanelPC = Obj("PanelPC", controls, active: false);
		logic._accelButton = Add<AccelButton>("Accel", touch);
		logic._brakeButton = Add<BrakeButton>("Brake", touch);
		logic._leftButton = Add<LeftButton>("Left", touch);
		logic._rightButton = Add<RightButton>("Right", touch);
		logic.NOSProgressbar = Add<UIFillProgressBar>("NOSBar", touch);
		logic.BrakeProgressbar = Add<UIFillProgressBar>("BrakeBar", touch);
		Add<NOSButton>("NOS", touch);
		// The tilt panel repeats the touch panel's names and bars, but has no Left or Right
		// buttons.
		logic._accelButton1 = Add<AccelButton>("Accel", tilt);
		logic._brakeButton1 = Add<BrakeButton>("Brake", tilt);
		logic.NOSProgressbar1 = Add<UIFillProgressBar>("NOSBar", tilt);
		logic.BrakeProgressbar1 = Add<UIFillProgressBar>("BrakeBar", tilt);
		Add<NOSButton>("NOS", tilt);

		GameObject cont = Panel("PanelContinue");
		logic.PanelContinue = cont.GetComponent<UIPanel>();
		logic.labelContinueTimer = Add<UILabel>("ContinueTimer", cont);
		Add<ReviveButton>("Revive", cont).PanelContinue = cont;
		Add<SkipReviveButton>("SkipRevive", cont).PanelContinue = cont;
		GameObject result = Panel("PanelResult");
		logic.PanelResult = result.GetComponent<UIPanel>();
		logic.resultlabelScore = Add<UILabel>("ResultScore", result);
		logic.resultlabelHiScore = Add<UILabel>("ResultBest", result);
		logic.resultlabelDist = Add<UILabel>("ResultDist", result);
		logic.resultlabelDeaths = Add<UILabel>("ResultKills", result);
		logic.resultlabelCoins = Add<UILabel>("ResultCoins", result);
		Add<RestartButton>("Restart", result);
		Add<MainMenuButton>("MainMenu", result);
		GameObject tuto = Panel("PanelTuto");
		Add<TutoManager>("TutoManager").PanelTuto = tuto;
		TutoGotItButton gotIt = Add<TutoGotItButton>("GotIt", tuto);
		gotIt.PanelTuto = tuto;
		gotIt.tutTexture = Add<UITexture>("TutoTexture", tuto);
		gotIt.tutTextures = new Texture[] { new Texture("tuto1"), new Texture("tuto2"), new Texture("tuto3") };

		// Both pick-ups share one sparkle prefab as their particle effect.
		GameObject sparkle = Engine.Prefab(() => Add<DelayDestroy>("Sparkle").gameObject);
		logic.PowerUpHealth = PowerUp("PowerHealth", "health", sparkle);
		logic.PowerUpShield = PowerUp("PowerShield", "shield", sparkle);

		RoadGenerator road = Add<RoadGenerator>("RoadGenerator");
		road.roadPatterns = new Transform[2];
		for (int i = 0; i < 2; i++)
		{
			// The two segments start at z 0 and z 295. Each forward trigger sits at local (0, 16,
			// 10) and is tagged with its index, so "0" or "1".
			GameObject segment = Obj("Road" + i, null, 0, 0, i * 295);
			road.roadPatterns[i] = segment.transform;
			GameObject trigger = Obj("RoadTrigger" + i, segment, 0, 16, 10, tag: i.ToString());
			trigger.AddComponent<RoadGenFwdTrigger>().RoadGenerator = road.gameObject;
			Box(trigger, 40, 10, 2, true);
			foreach (float x in new float[] { -12, 12 })
			{
				// The edge boxes are centred at z 147.5 and are 295 long, so each one runs the
				// full segment from 0 to 295, at x -12 and x 12.
				GameObject edge = Obj(x < 0 ? "EdgeLeft" : "EdgeRight", segment, x, 16, 147.5f);
				edge.AddComponent<OutofBoundaryDetector>();
				Box(edge, 2, 10, 295, true);
			}
		}
		// These lookups depend on the "RoadTrigger" + i names given above.
		road.trigger0 = road.roadPatterns[0].FindChild("RoadTrigger0");
		road.trigger1 = road.roadPatterns[1].FindChild("RoadTrigger1");
		road.buildingPatterns = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			// The four tracks are parked at (-999, 0, -999) and tagged track0 to track3. Each has
			// spawn points at x -7 and 7, at z 100 and 200, and a land slide trigger at z 150, and
			// all four share the same two pick-ups.
			TrackManager track = Obj("Track", null, -999, 0, -999, tag: "track" + i).AddComponent<TrackManager>();
			track.SpawnPoints = new GameObject[] { Obj("SpawnPoint", track.gameObject, -7, 17.5f, 100), Obj("SpawnPoint", track.gameObject, 7, 17.5f, 200) };
			GameObject slide = Obj("LandSlide", track.gameObject, 0, 15, 150);
			slide.AddComponent<LandSlidePart>();
			Box(slide, 20, 2, 10, true);
			track.BrokenLands = new GameObject[] { slide };
			track.healthPower = logic.PowerUpHealth;
			track.shieldPower = logic.PowerUpShield;
			road.buildingPatterns[i] = track.transform;
		}

		GameObject body, blood;
		// Zombie refills body and blood on each call, so each script must read them before the
		// next call. The three zombies start at z 120, z -500 with x -15, and z -1000.
		ZombieObs zombie = Zombie("Zombie", 0, 120, out body, out blood).AddComponent<ZombieObs>();
		zombie.Body = body;
		zombie.Blood = blood;
		body.AddComponent<BodyShake>();
		FlyingZombieObs flying = Zombie("FlyingZombie", -15, -500, out body, out blood).AddComponent<FlyingZombieObs>();
		flying.Body = body;
		flying.Blood = blood;
		flying.zombieMaterial = new Material();
		flying.zombieTextures = new Texture[] { new Texture("zombie1"), new Texture("zombie2") };
		RunningZombieObs running = Zombie("RunningZombie", 0, -1000, out body, out blood).AddComponent<RunningZombieObs>();
		running.Body = body;
		running.Blood = blood;
		// Setting tag through the component sets it on the running zombie's object.
		running.tag = "BigZombie";

		// The road obstacle is a kinematic trigger at the origin on road height; the boulder at
		// (7, 16, 900) is solid.
		GameObject obstacle = Obj("RoadObstacle", null, 0, 16, 0);
		obstacle.AddComponent<RoadObstacleObj>();
		Body(obstacle, true);
		Box(obstacle, 3, 2, 2, true);
		Add<ObstacleDiguise>("Disguise").avatars = new GameObject[] { Engine.Prefab(() => Avatar("Avatar1")), Engine.Prefab(() => Avatar("Avatar2")) };
		GameObject boulder = Obj("Boulder", null, 7, 16, 900);
		boulder.AddComponent<ObstacleRockObj>();
		Box(boulder, 4, 4, 4, false);
		// The rock prefab gets a non-kinematic body, and both the trigger zone and RockSpawner
		// refer to that one prefab.
		GameObject rock = Engine.Prefab(() => Add<RockObs>("Rock").gameObject);
		Body(rock, false);
		Box(rock, 1, 1, 1, false);
		// The zone is centred at (-15, 22, 560) and spans 40 by 20 by 120.
		GameObject rockTrigger = Obj("RockTrigger", null, -15, 22, 560);
		rockTrigger.AddComponent<RockSpawnTrigger>().rock = rock;
		Box(rockTrigger, 40, 20, 120, true);
		Add<RockSpawner>("RockSpawner").rock1 = rock;

		if (level == 1)
		{
			TrafficManager traffic = Obj("TrafficManager", tag: "traffic_mngr").AddComponent<TrafficManager>();
			// The lanes at x -7, 0 and 7 match the track spawn points at x -7 and 7.
			traffic.lanePos = new float[] { -7, 0, 7 };
			traffic.trafficVehiclesObjs = new GameObject[5];
			for (int i = 0; i < 5; i++)
			{
				traffic.trafficVehiclesObjs[i] = Engine.Prefab(() => PooledCar(i + 1));
			}
			// There are five pooled cars, split as three current and two unused slots, and 3 + 2 =
			// 5 matches the prefab count.
			traffic.trafficVehicles = new Transform[5];
			traffic.currentTrafficVehicles = new GameObject[3];
			traffic.unusedTrafficVehicles = new GameObject[2];
		}
		else
		{
			for (int i = 1; i <= 3; i++)
			{
				// Level 2's three cars start behind the player at z -510, -520 and -530. Each has
				// a trigger box, a kinematic body, a sensor 2.5 ahead and brake lights 2 behind.
				TrafficVehicle car = Obj("Traffic" + i, null, 0, 16, -500 - 10 * i, tag: "traffic_vehicle").AddComponent<TrafficVehicle>();
				car.sensorTransmitter = Obj("Sensor", car.gameObject, 0, 0, 2.5f).transform;
				car.BrakeLights = Obj("BrakeLights", car.gameObject, 0, 0, -2);
				car.height = 16;
				car.isColorChangeable = true;
				car.bodyMaterial = Obj("Body", car.gameObject).AddComponent<Renderer>().material;
				Body(car.gameObject, true);
				Box(car.gameObject, 2, 1.5f, 4, true);
			}
		}
	}

	static GameObject PowerUp(string name, string power, GameObject effect)
	{
		// The pick-up is parked off the road at (999, 0, -999) with a 3-unit trigger box. The
		// tracks receive this object as their health or shield power.
		Powerup powerup = Obj(name, null, 999, 0, -999).AddComponent<Powerup>();
		powerup.powername = power;
		powerup.particleEffect = effect;
		Box(powerup.gameObject, 3, 3, 3, true);
		return powerup.gameObject;
	}

	/// <summary>
	/// A zombie facing the player, with its body and blood, and a trigger box.
	/// </summary>
	static GameObject Zombie(string name, float x, float z, out GameObject body, out GameObject blood)
	{
		GameObject zombie = Obj(name, null, x, 16, z);
		// A yaw of 180 degrees turns the zombie to face along -z.
		zombie.transform.rotation = Quaternion.Euler(0, 180, 0);
		body = Obj("Body", zombie);
		// The blood child starts inactive, while the body is active.
		blood = Obj("Blood", zombie, active: false);
		Box(zombie, 2, 3, 2, true);
		return zombie;
	}

	static GameObject Avatar(string name)
	{
		GameObject avatar = Add<ObstacleObj>(name).gameObject;
		// An avatar gets a solid box, unlike the trigger boxes of the zombies.
		Box(avatar, 2, 3, 2, false);
		return avatar;
	}

	static GameObject PooledCar(int id)
	{
		// The spawn z is -1000 - 10*id, so car 1 sits at -1010 and car 5 at -1050. The indicators
		// sit at the rear corners, at x -1 and 1 and z -2.
		TrafficVeh car = Obj("Car" + id, null, 0, 16, -1000 - 10 * id, tag: "traffic_veh").AddComponent<TrafficVeh>();
		car.LeftIndicator = Obj("LeftIndicator", car.gameObject, -1, 0, -2);
		car.LeftIndicator.AddComponent<Renderer>();
		car.RightIndicator = Obj("RightIndicator", car.gameObject, 1, 0, -2);
		car.RightIndicator.AddComponent<Renderer>();
		// The body is kinematic with gravity off, so its height stays at the 16 it was placed at.
		Body(car.gameObject, true).useGravity = false;
		Sound(car.gameObject, "car");
		Box(car.gameObject, 2, 1.5f, 4, false);
		return car.gameObject;
	}
}
