/*
 * Drives whole races through Play's host commands and checks the game afterwards by reading
 * GameLogicManager's static fields, components found by name, PlayerPrefs and the lines the host
 * printed. Each test sets any PlayerPrefs it needs and then calls Race, which seeds Random, enters
 * the chosen world and stores the player's car in a field that Control, Put and the assertions all
 * read. Game time moves only through "wait" commands, so positions and counters are checked after
 * known spans. Put moves scene objects relative to the car to force collisions and triggers rather
 * than steering into them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// The race jobs, each run from the garage into SceneLevel1 or SceneLevel2 through the host's
/// commands, and the rules and error paths they rest on.
/// </summary>
public class RaceTests : Play
{
	/// <summary>Runs one frame.</summary>
	const string Frame = "wait 0.04";

	/// <summary>
	/// Set by Race and null until then, so Control and Put can only be used after a test has called
	/// Race.
	/// </summary>
	Transform car;

	/// <summary>
	/// Looked up on each access rather than cached, so it reads the component of whatever transform
	/// car holds at that moment.
	/// </summary>
	VehicleControl Control { get { return car.GetComponent<VehicleControl>(); } }

	/// <summary>Seeds Random, then goes from the garage into the race in that world.</summary>
	void Race(int level = 1, params string[] garage)
	{
		// Written before entering the race; the tests here pass 1 or 2.
		PlayerPrefs.SetInt(GameData.PREFS_CUR_ENVI, level);
		// Seeding before the race lets tests assert fixed spawn results, such as the obstacle at z
		// 400 in Obstacles.
		Run("seed 1");
		// ToRace marks the tutorial as seen and returns the Player-tagged object; only its
		// transform is kept.
		car = ToRace(garage).transform;
	}

	/// <summary>Puts a scene object at the car's position plus the offset.</summary>
	Transform Put(string name, float x, float y, float z)
	{
		Transform t = Find(name).transform;
		// The offset uses world axes, not the car's: Put(name, -7, 0, 100) places the object 7 to
		// the car's left on x and 100 ahead on z.
		t.position = car.position + new Vector3(x, y, z);
		return t;
	}

	int Count(string line)
	{
		// Matches whole lines only, so a line that merely contains the text is not counted; "scene
		// SceneLoading" printed twice gives 2.
		return output.ToString().Split('\n').Count(l => l == line);
	}

	static bool Active(string name)
	{
		// Uses activeInHierarchy, so an object counts as inactive when it or any parent is
		// switched off.
		return Find(name).activeInHierarchy;
	}

	[Fact]
	public void RaceStart()
	{
		// Touch control, sound off and 500 coins are stored before the race so that the purchase,
		// the control panel and the muted audio can all be checked.
		PlayerPrefs.SetInt(GameData.PREFS_PLAYER_CONTROL, GameData.TOUCH_ID);
		PlayerPrefs.SetInt(GameData.PREFS_SOUND_STATE, 0);
		PlayerPrefs.SetInt(GameData.PREFS_TOTAL_COINS, 500);
		// Spends the stored coins on the next vehicle in the garage; the car that comes back is
		// expected to be Vehicle2(Clone) with maxSpeed 180.
		Race(1, "click NextVeh", "click Unlock", "click ConfirmPurchase");
		Run("wait 1");
		Assert.Equal("Vehicle2(Clone)", car.gameObject.name);
		Assert.Equal(180, Control.maxSpeed);
		Assert.Equal(1, PlayerPrefs.GetInt(GameData.PREFS_PLAY_CNT));
		// The camera is expected at a fixed offset from the car: 6 up and 12 behind.
		Assert.Equal(car.position + new Vector3(0, 6, -12), Find("Camera").transform.position);
		Assert.True(Active("PanelTouch") && !Active("PanelTilt"));
		Assert.Equal(ControlMode.touch, Control.controlMode);
		Assert.InRange(car.position.z, 3, 5);
		// With sound state 0, neither the background music nor the car's own audio source may
		// play.
		Assert.False(Get<AudioSource>("BGM").isPlaying);
		Assert.False(car.GetComponent<AudioSource>().enabled);
	}

	[Fact]
	public void Hud()
	{
		Race();
		GameLogicManager logic = Get<GameLogicManager>("Logic");
		// These counters are static, so the test writes them directly and then waits two seconds
		// for the labels to show them.
		GameLogicManager.curscore = 125;
		GameLogicManager.zombieDeath = 3;
		GameLogicManager.coinsEarned = 15;
		GameLogicManager.currentHealth = 60;
		Run("wait 2");
		// The label is an integer followed by " KMH", so it may be up to 1.5 below the car's float
		// speed but never above it.
		Assert.InRange(int.Parse(Text("Speed").Replace(" KMH", "")), Control.speed - 1.5f, Control.speed);
		// Distance is shown in thousandths of z: at z 1500 the label should read about 1.5 KMS,
		// within 0.006.
		Assert.InRange(float.Parse(Text("Dist").Replace(" KMS", "")), car.position.z / 1000 - 0.006f, car.position.z / 1000 + 0.006f);
		Assert.Equal(new[] { "125", "3", "15" }, new[] { Text("Score"), Text("Kills"), Text("Coins") });
		UIFillProgressBar health = logic.HealthProgressBar;
		Assert.Equal(60, health.valueCurrent);
		// The health bar follows the car and sits 12 units above it.
		Assert.Equal(car.position + new Vector3(0, 12, 0), health.transform.position);
		Assert.Equal(75, logic.NOSProgressbar1.valueCurrent);
		// NOS goes 75 + 40 = 115 and is shown as 100, so the bars cap at 100. Both copies of each
		// bar must show the same value.
		logic.UpdateNOSValue(40);
		logic.UpdateBrakeValue(10);
		Run(Frame);
		Assert.Equal(new float[] { 100, 100, 85, 85 }, new[] { logic.NOSProgressbar.valueCurrent, logic.NOSProgressbar1.valueCurrent, logic.BrakeProgressbar.valueCurrent, logic.BrakeProgressbar1.valueCurrent });
	}

	[Fact]
	public void Driving()
	{
		PlayerPrefs.SetInt(GameData.PREFS_PLAYER_CONTROL, GameData.TOUCH_ID);
		Race();
		// Holding Left for half a second must carry the car more than 2 units left of x 0.
		Run("press Left", "wait 0.5");
		Assert.True(car.position.x < -2);
		// Right held for the same time must bring it back to x 0 within two decimals, so steering
		// has to be symmetric.
		Run("release Left", "press Right", "wait 0.5", "release Right");
		Assert.Equal(0, car.position.x, 2);
		float speed = Control.speed;
		// Accel held for one second should add between 45 and 55 to the speed.
		Run("press Accel", "wait 1");
		Assert.InRange(Control.speed - speed, 45, 55);
		Run("press Brake", "wait 0.5");
		// Braking wins over the held boost.
		Assert.True(Control.speed < speed + 30);
		// NOS held alone for one second must give the same 45 to 55 gain as Accel.
		Run("release Brake", "release Accel", "press NOS");
		speed = Control.speed;
		Run("wait 1", "release NOS");
		Assert.InRange(Control.speed - speed, 45, 55);
		speed = Control.speed;
		// A single X key press is expected to add exactly 50/30, about 1.67, to the speed.
		Run("key X");
		Assert.Equal(speed + 50 / 30f, Control.speed, 2);
		// From touch mode, one click moves to mode 2, the tilt panel, as the cycle in
		// ControlModeToggle shows. A tilt of 0.8 held for a second then steers the car to about x
		// 5.
		Run("click ControlMode", "tilt 0.8", "wait 1");
		Assert.InRange(car.position.x, 4.5f, 5.5f);
	}

	[Fact]
	public void ControlModeToggle()
	{
		Race();
		string[] panels = { "PanelPC", "PanelTouch", "PanelTilt" };
		// The expected order 2, 0, 1 means the mode wraps after 2. Each mode number indexes the
		// panel that must be shown.
		foreach (int mode in new[] { 2, 0, 1 })
		{
			Run("click ControlMode");
			Assert.Equal((ControlMode)mode, Control.controlMode);
			// Single throws when no panel or more than one panel is active, so this also checks
			// that the other two are hidden.
			Assert.Equal(panels[mode], panels.Single(Active));
		}
	}

	[Fact]
	public void Pause()
	{
		Race();
		Run("wait 1", "click Pause");
		float z = car.position.z;
		// With timeScale at 0, a further second of waiting must leave the car exactly where it
		// stopped.
		Run("wait 1");
		Assert.Equal(z, car.position.z);
		Assert.True(Time.timeScale == 0 && Active("PanelPause") && !Active("PanelGame"));
		Run("click Resume");
		Assert.True(car.position.z > z && Active("PanelGame") && !Active("PanelPause"));
		Run("click Pause", "click Restart", "wait 0.1");
		// The first race's load printed this line once already, so 2 means Restart loaded the
		// scene again and counted one more play.
		Assert.Equal(2, Count("scene SceneLoading"));
		Assert.Equal(2, PlayerPrefs.GetInt(GameData.PREFS_PLAY_CNT));
		Assert.Equal(1, Time.timeScale);
		Run("click Pause", "click MainMenu");
		// The garage was loaded once on the way in, so 2 means MainMenu loaded it again. Both
		// exits must set timeScale back to 1.
		Assert.Equal(2, Count("scene SceneGarage"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Tutorial()
	{
		ToGarage();
		// Unlike ToRace, this leaves IsTutoShown unset, so Go opens the tutorial, which holds time
		// at 0 and the car at z 0.
		Run("click Garage", "click Go", "wait 0.5");
		Assert.True(Active("PanelTuto"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, GameObject.FindGameObjectWithTag("Player").transform.position.z);
		UITexture texture = Get<UITexture>("TutoTexture");
		Assert.Equal("tuto1", texture.mainTexture.name);
		// Each GotIt shows the next image, and the third one closes the panel and restores time.
		Run("click GotIt", "click GotIt");
		Assert.Equal("tuto3", texture.mainTexture.name);
		Run("click GotIt");
		Assert.False(Active("PanelTuto"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EndlessRoad()
	{
		Race();
		Run("wait 2");
		Transform road0 = Find("Road0").transform, road1 = Find("Road1").transform;
		TrackManager track1 = road1.FindChild("Track").GetComponent<TrackManager>();
		// Into the second segment's trigger, which moves the first one ahead.
		car.position = new Vector3(0, 16, 303);
		Run("wait 0.1");
		// Reaching the second segment's trigger must move Road0 from its start to 590 ahead,
		// carrying a track with a different tag.
		Assert.Equal(590, road0.position.z, 2);
		Assert.NotEqual(track1.tag, road0.FindChild("Track").tag);
		Transform slide = track1.BrokenLands[0].transform;
		// Onto the second segment's landslide part.
		car.position = new Vector3(0, 16, 439);
		Run("seed 16", "wait 1");
		Assert.Contains("play landslide", output.ToString());
		// The landslide part must drop below y 14, under the resting height of 15 that is checked
		// after the reset.
		Assert.True(slide.localPosition.y < 14);
		// Into the first segment's trigger, which moves the second one ahead with this pattern.
		car.position = new Vector3(0, 16, 598);
		Run("wait 0.1");
		// Road1 keeps the same Track object, but its landslide part is back at its resting local
		// position, so the segment is reset for reuse.
		Assert.Equal(track1.transform, road1.FindChild("Track"));
		Assert.Equal(new Vector3(0, 15, 150), slide.localPosition);
		// The shield and health pickups are expected at the segment's first two spawn points.
		Assert.Equal(track1.SpawnPoints[0].transform.position, Find("PowerShield").transform.position);
		Assert.Equal(track1.SpawnPoints[1].transform.position, Find("PowerHealth").transform.position);
	}

	[Fact]
	public void PooledTraffic()
	{
		Race();
		Run("wait 1.5");
		TrafficManager traffic = Get<TrafficManager>("TrafficManager");
		for (int i = 0; i < 3; i++)
		{
			// The first three active cars sit in a lane at x -7, 0 or 7, and about 200, 400 and
			// 600 ahead of the car.
			Vector3 at = traffic.currentTrafficVehicles[i].transform.position;
			Assert.Contains(at.x, new[] { -7f, 0, 7 });
			Assert.InRange(at.z - car.position.z, (i + 1) * 200 - 5, (i + 1) * 200 + 5);
		}
		GameObject passed = traffic.currentTrafficVehicles[0];
		// A car moved 100 behind the player must go back to the unused list, leaving the former
		// second car, about 400 ahead, at index 0.
		passed.transform.position = car.position - new Vector3(7, 0, 100);
		Run("wait 0.3");
		Transform next = traffic.currentTrafficVehicles[0].transform;
		Assert.Contains(passed, traffic.unusedTrafficVehicles);
		Assert.InRange(next.position.z - car.position.z, 395, 405);
		// Placed in the left lane 40 ahead, the car is expected to turn slightly to the right and
		// light its right indicator.
		next.position = new Vector3(-7, 16, car.position.z + 40);
		Run("seed 1", "wait 1");
		Assert.InRange(next.localEulerAngles.y, 0.1f, 10);
		Assert.True(next.GetComponent<TrafficVeh>().RightIndicator.renderer.material.color.a > 0);
		// Placed 3.5 ahead on the car's line, it must turn non-kinematic when hit and be kinematic
		// again within three seconds.
		next.position = car.position + new Vector3(0, 0, 3.5f);
		Rigidbody body = next.rigidbody;
		Run(Frame);
		Assert.False(body.isKinematic);
		Run("wait 3");
		Assert.True(body.isKinematic);
	}

	[Fact]
	public void SelfManagedTraffic()
	{
		Race(2);
		Run("wait 1.1");
		Transform one = Find("Traffic1").transform, two = Find("Traffic2").transform;
		Assert.InRange(one.position.z - car.position.z, 395, 500);
		Assert.True(one.FindChild("BrakeLights").gameObject.activeSelf);
		var lanes = new System.Collections.Generic.HashSet<float>();
		// Respawning Traffic3 twelve times, by putting it 30 behind the car each frame, must use
		// all three lanes and each time land it 399 to 403 ahead.
		for (int i = 0; i < 12; i++)
		{
			Put("Traffic3", 0, 0, -30);
			Run(Frame);
			lanes.Add(Find("Traffic3").transform.position.x);
		}
		Assert.Equal(3, lanes.Count);
		Assert.InRange(Find("Traffic3").transform.position.z - car.position.z, 399, 403);
		// Of two cars 20 apart in one lane, the nearer one must show brake lights and the farther
		// one must not.
		Put("Traffic1", 0, 0, 230);
		Put("Traffic2", 0, 0, 250);
		Run(Frame);
		Assert.True(one.FindChild("BrakeLights").gameObject.activeSelf);
		Assert.False(two.FindChild("BrakeLights").gameObject.activeSelf);
		// Starting 100 ahead in the left lane, it needs at most 1.5 s to move into x 0.
		Put("Traffic1", -7, 0, 100);
		Run("wait 1.5");
		Assert.Equal(0, one.position.x);
		// Passed just after its switch, it keeps the lane that the respawn chose.
		Put("Traffic1", 0, 0, -30);
		Run(Frame);
		float lane = one.position.x;
		Run("wait 1");
		Assert.Equal(lane, one.position.x);
		// Switched from the right lane, then overlapping another car: reset in its new lane.
		Put("Traffic1", 7, 0, 100);
		Run("wait 1.5");
		two.position = one.position;
		Run(Frame);
		Assert.Equal(0, one.position.x);
		Assert.InRange(one.position.z - car.position.z, 400, 500);
		Assert.DoesNotContain("error", output.ToString());
		// A hit from traffic takes health from 100 to 75, hides the car body and plays the smash
		// sound.
		Put("Traffic2", 0, 0, 3);
		Run(Frame);
		Assert.Equal(75, GameLogicManager.currentHealth);
		Assert.False(car.GetComponent<MyVehicleProp>().body.renderer.enabled);
		Assert.Contains("play smash", output.ToString());
	}

	[Fact]
	public void RoadsideZombies()
	{
		Race();
		// Seven seconds of driving reach the first roadside zombie, which pays 1 kill, 5 coins and
		// 50 score.
		Run("wait 7");
		Assert.Equal(new[] { 1, 5, 50 }, new[] { GameLogicManager.zombieDeath, GameLogicManager.coinsEarned, GameLogicManager.curscore });
		Assert.Contains("play bloodsplash", output.ToString());
		Transform zombie = Find("Zombie").transform;
		Assert.False(zombie.FindChild("Body").gameObject.activeSelf);
		Assert.True(zombie.FindChild("Blood").gameObject.activeSelf);
		// Touching it again pays nothing.
		Put("Zombie", 0, 0, 20);
		Run("wait 1");
		Assert.Equal(1, GameLogicManager.zombieDeath);
	}

	[Fact]
	public void FlyingZombies()
	{
		Race(2);
		Run("wait 3.1");
		Transform zombie = Find("FlyingZombie").transform;
		// At the start the flying zombie waits far ahead, between 1990 and 3500.
		Assert.InRange(zombie.position.z - car.position.z, 1990, 3500);
		// Placed to the left of the car and slightly above it, the zombie latches onto the left
		// attack point and drains a little health.
		Put("FlyingZombie", -15, 0.5f, 60);
		Run("wait 1.5");
		Assert.Contains("play zombie", output.ToString());
		Assert.Equal(car.GetComponent<MyVehicleProp>().LeftAttackPoint.transform, zombie.parent);
		Assert.InRange(GameLogicManager.currentHealth, 95, 99.9f);
		// Traffic passing at x -3 kills the attached zombie, which pays 1 kill, 20 coins and 100
		// score.
		Put("Traffic1", -3, 0, 0);
		Run(Frame);
		Assert.Equal(new[] { 1, 20, 100 }, new[] { GameLogicManager.zombieDeath, GameLogicManager.coinsEarned, GameLogicManager.curscore });
		Assert.True(zombie.FindChild("Blood").gameObject.activeSelf);
		// Past 120 s of game time it comes back 350 ahead.
		GameLogicManager.gametime = 130;
		// While it waits to come back, the dead zombie no longer holds on or drains health.
		float health = GameLogicManager.currentHealth;
		Run("wait 1");
		Assert.Null(zombie.parent);
		Assert.Equal(health, GameLogicManager.currentHealth);
		Run("wait 1");
		Assert.InRange(zombie.position.z - car.position.z, 340, 350);
		Assert.True(zombie.FindChild("Body").gameObject.activeSelf);
	}

	[Fact]
	public void RunningZombie()
	{
		Race();
		// Enough health to outlast 180 s of obstacles and avatars.
		GameLogicManager.currentHealth = 10000;
		Transform zombie = Find("RunningZombie").transform;
		// The running zombie stays parked at z -1000 for the first 180 s, then appears 400 to 500
		// ahead within 1.5 s.
		Run("wait 180");
		Assert.Equal(-1000, zombie.position.z);
		Run("wait 1.5");
		Assert.InRange(zombie.position.z - car.position.z, 400, 500);
		// Its hit ends the run even at 10000 health, taking health to 0 or below and playing the
		// blast sound.
		Put("RunningZombie", 0, 0, 8);
		Run("wait 0.5");
		Assert.True(GameLogicManager.currentHealth <= 0);
		Assert.Contains("play blast", output.ToString());
	}

	[Fact]
	public void Obstacles()
	{
		Race();
		Transform obstacle = Find("RoadObstacle").transform;
		Assert.Equal(400, obstacle.position.z);
		// A hit costs 20 health and throws the obstacle above y 17.
		Put("RoadObstacle", 0, 0, 3);
		Run("wait 0.5");
		Assert.Equal(80, GameLogicManager.currentHealth);
		Assert.True(obstacle.position.y > 17);
		// Once 101 behind, the obstacle is placed again 295 to 300 ahead and made kinematic again.
		Put("RoadObstacle", 0, 0, -101);
		Run(Frame);
		Assert.InRange(obstacle.position.z - car.position.z, 295, 300);
		Assert.True(obstacle.rigidbody.isKinematic);
		// The first disguised avatar starts 190 to 350 ahead with its collider off.
		ObstacleObj avatar = Get<ObstacleDiguise>("Disguise").GetComponentsInChildren<ObstacleObj>()[0];
		Assert.InRange(avatar.transform.position.z - car.position.z, 190, 350);
		Assert.False(avatar.GetComponent<BoxCollider>().enabled);
		avatar.transform.position = car.position - new Vector3(0, 0, 251);
		Run(Frame);
		// 251 behind, the avatar is destroyed; UnityEngine.Object overloads == so that a destroyed
		// object compares equal to null, which Assert.Null would not see.
		Assert.True(avatar == null);
		avatar = Get<ObstacleDiguise>("Disguise").GetComponentsInChildren<ObstacleObj>()[0];
		Assert.InRange(avatar.transform.position.z - car.position.z, 195, 350);
		avatar.transform.position = car.position + new Vector3(0, 0, 3);
		Run(Frame);
		// An avatar's hit takes health from 80 to 30. Tilting fully for two seconds then drives
		// the car off the edge and ends the run.
		Assert.Equal(30, GameLogicManager.currentHealth);
		Run("tilt 1", "wait 2");
		Assert.True(Active("PanelResult"));
	}

	[Fact]
	public void Rocks()
	{
		Race();
		Run("wait 1.1");
		Transform spawner = Find("RockSpawner").transform;
		// The spawner keeps 59 to 60 ahead of the car.
		Assert.InRange(spawner.position.z - car.position.z, 59, 60);
		// Called directly, LaunchRock starts the rock at the spawner moving toward negative z, and
		// the rock is gone within five seconds.
		Get<RockSpawner>("RockSpawner").LaunchRock();
		Transform rock = Find("Rock(Clone)").transform;
		Assert.Equal(spawner.position, rock.position);
		Assert.True(rock.rigidbody.velocity.z < 0);
		Run("wait 5");
		Assert.Null(Find("Rock(Clone)"));
		// Into the rock trigger.
		car.position = new Vector3(0, 16, 497);
		Run(Frame);
		Vector3 velocity = Find("Rock(Clone)").rigidbody.velocity;
		// The trigger's rock must also have a positive x velocity.
		Assert.True(velocity.x > 0 && velocity.z < 0);
	}

	[Fact]
	public void PowerUps()
	{
		Race();
		GameLogicManager.currentHealth = 20;
		Run("wait 10.1");
		// The shield pickup appears about 10 s in, 190 to 200 ahead, and the health pickup 5 s
		// later, 290 to 300 ahead.
		Assert.InRange(Find("PowerShield").transform.position.z - car.position.z, 190, 200);
		Run("wait 5");
		Assert.InRange(Find("PowerHealth").transform.position.z - car.position.z, 290, 300);
		int score = GameLogicManager.curscore;
		Transform health = Put("PowerHealth", 0, 1.5f, 3);
		Run(Frame);
		// Health goes 20 + 50 = 70, score gains 75, and the pickup is parked at (999, 0, -999).
		Assert.Equal(70, GameLogicManager.currentHealth);
		Assert.Equal(score + 75, GameLogicManager.curscore);
		Assert.Equal(new Vector3(999, 0, -999), health.position);
		Assert.Contains("play capture", output.ToString());
		Assert.NotNull(Find("Sparkle(Clone)"));
		Put("PowerShield", 0, 1.5f, 3);
		Run(Frame);
		GameObject shield = car.GetComponent<MyVehicleProp>().Shield;
		Assert.True(GameLogicManager.isShield && shield.activeSelf);
		// The shield adds another 75 score and, with its sparkle, is gone within five seconds.
		Assert.Equal(score + 150, GameLogicManager.curscore);
		Assert.Contains("play shield", output.ToString());
		Run("wait 5");
		Assert.False(GameLogicManager.isShield || shield.activeSelf);
		Assert.Null(Find("Sparkle(Clone)"));
	}

	[Fact]
	public void ContinueAndRevive()
	{
		Race();
		GameLogicManager.currentHealth = 0;
		Run("wait 1");
		Assert.True(Active("PanelContinue") && car.rigidbody.isKinematic);
		// After one second at zero health, the continue timer shows 4 and the car is held
		// kinematic.
		Assert.Equal("4", Text("ContinueTimer"));
		Run("click Revive");
		Assert.Contains("ad rewardedVideo", output.ToString());
		// Revive plays a rewarded ad and brings the car back with 20 health and a shield that
		// lasts about five seconds.
		Assert.Equal(20, GameLogicManager.currentHealth);
		Assert.True(GameLogicManager.isShield && !car.rigidbody.isKinematic && !Active("PanelContinue"));
		Run("wait 5.1");
		Assert.False(GameLogicManager.isShield);
		GameLogicManager.currentHealth = 0;
		// Without a revive, the result panel opens between 4.9 and 5.2 s after health reaches 0.
		Run("wait 4.9");
		Assert.False(Active("PanelResult"));
		Run("wait 0.3");
		Assert.True(Active("PanelResult"));
		Run("click Restart", "wait 0.1");
		GameLogicManager.currentHealth = 0;
		// SkipRevive goes straight to the results and closes the continue panel.
		Run("wait 0.1", "click SkipRevive");
		Assert.True(Active("PanelResult") && !Active("PanelContinue"));
	}

	[Fact]
	public void GameOver()
	{
		// A best score of 30 and 100 coins are stored so that the run's 50 score and 5 coins show
		// what was saved: best 50 and coins 105.
		PlayerPrefs.SetInt(GameData.PREFS_HISCORE, 30);
		PlayerPrefs.SetInt(GameData.PREFS_TOTAL_COINS, 100);
		Race();
		Run("wait 7", "tilt 1", "wait 2");
		Assert.True(Active("PanelResult") && !Active("PanelGame"));
		// Distance is measured from the start point (0, 16, 0) and shown in thousandths.
		float dist = Vector3.Distance(new Vector3(0, 16, 0), car.position) / 1000;
		Assert.InRange(float.Parse(Text("ResultDist").Replace(" KMS", "")), dist - 0.006f, dist + 0.006f);
		Assert.Equal(new[] { "50", "50", "1", "5" }, new[] { Text("ResultScore"), Text("ResultBest"), Text("ResultKills"), Text("ResultCoins") });
		Assert.Equal(2, Count("ad video"));
		foreach (string line in new[] { "play blast", "play result", "score YOUR_SCORE_LEADERBOARD_ID 50", "score YOUR_KILLS_LEADERBOARD_ID 1" })
		{
			// Each end-of-run effect must be printed exactly once.
			Assert.Equal(1, Count(line));
		}
		// The other edge calls GameOver again, which must change nothing.
		car.position = new Vector3(-11, 16, car.position.z);
		Run("wait 0.1", "click Restart", "wait 2");
		// After Restart the score is 0 but the best score stays 50, and the prefs must reflect a
		// single save.
		Assert.Equal(new[] { "0", "50" }, new[] { Text("ResultScore"), Text("ResultBest") });
		Assert.Equal(new[] { 50, 1, 105 }, new[] { PlayerPrefs.GetInt(GameData.PREFS_HISCORE), PlayerPrefs.GetInt(GameData.PREFS_HIKILLS), PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS) });
	}

	[Fact]
	public void Achievements()
	{
		Race();
		Run("wait 7");
		GameLogicManager.zombieDeath = 10;
		Run("wait 0.1");
		// At 10 kills, achievements 1 and 2 have been reported once each and 3 not yet. At 5000
		// kills all nine have been reported, each exactly once.
		Assert.Equal(new[] { 1, 1, 0 }, new[] { 1, 2, 3 }.Select(i => Count("achievement ACHIEVEMENT_ID_" + i)));
		GameLogicManager.zombieDeath = 5000;
		Run("wait 1");
		for (int i = 1; i <= 9; i++)
		{
			Assert.Equal(1, Count("achievement ACHIEVEMENT_ID_" + i));
		}
	}

	[Fact]
	public void RoadBend()
	{
		Race();
		VacuumShaders.CurvedWorld.CurvedWorld_GlobalController world = Get<VacuumShaders.CurvedWorld.CurvedWorld_GlobalController>("Logic");
		Run("wait 1");
		float first = world._V_CW_Y_Bend_Size_GLOBAL;
		Run("wait 18.9");
		float eased = world._V_CW_Y_Bend_Size_GLOBAL;
		Run("wait 20");
		float next = world._V_CW_Y_Bend_Size_GLOBAL;
		// Over the first 20 s the bend grows while keeping its sign. It stays within ±0.5 and has
		// changed again by the 40 s mark.
		Assert.True(first != 0 && Mathf.Abs(first) < Mathf.Abs(eased) && Mathf.Sign(first) == Mathf.Sign(eased));
		Assert.InRange(eased, -0.5f, 0.5f);
		Assert.InRange(next, -0.5f, 0.5f);
		Assert.True(Mathf.Abs(next - eased) > 0.01f);
	}

	[Fact]
	public void BodyShake()
	{
		Race();
		Transform body = Find("Zombie").transform.FindChild("Body");
		float min = 0, max = 0;
		for (int i = 0; i < 60; i++)
		{
			Run(Frame);
			// localEulerAngles gives 0 to 360, so Repeat(a + 180, 360) - 180 maps it to -180 to
			// 180; 350 becomes -10.
			float tilt = Mathf.Repeat(body.localEulerAngles.z + 180, 360) - 180;
			min = Mathf.Min(min, tilt);
			max = Mathf.Max(max, tilt);
		}
		Assert.True(min < -2 && max > 2);
		// global:: is needed because this test method is itself named BodyShake. After StopShake
		// the body must return to its resting rotation.
		body.GetComponent<global::BodyShake>().StopShake();
		Run(Frame);
		Assert.Equal(Quaternion.Euler(0, 180, 0), body.localRotation);
	}

	[Fact]
	public void OfflineEndsRunAtOnce()
	{
		Race();
		// With no network and no sign-in, death skips the continue panel and prints no score or
		// achievement lines.
		Application.internetReachability = NetworkReachability.NotReachable;
		GoogleGPGS.signedIn = false;
		GameLogicManager.zombieDeath = 1;
		Run("wait 0.1");
		GameLogicManager.currentHealth = 0;
		Run(Frame);
		Assert.True(Active("PanelResult") && !Active("PanelContinue"));
		Assert.DoesNotContain("score ", output.ToString());
		Assert.DoesNotContain("achievement ", output.ToString());
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		// With a network but no ad ready, the continue panel is skipped as well.
		Advertisement.ready = false;
		Run("click Restart", "wait 0.1");
		GameLogicManager.currentHealth = 0;
		Run(Frame);
		Assert.True(Active("PanelResult") && !Active("PanelContinue"));
	}

	[Fact]
	public void ShieldProtects()
	{
		Race(2);
		Run("wait 3.1");
		// With the shield set directly, a traffic hit throws the car up and spins it, and the
		// running zombie causes no blast and costs no health.
		GameLogicManager.isShield = true;
		Transform traffic = Put("Traffic1", 0, 0, 3);
		Put("RunningZombie", 0, 0, -1);
		Run("wait 0.3");
		Assert.Equal(100, GameLogicManager.currentHealth);
		Assert.True(traffic.position.y > 20);
		Assert.Equal(Quaternion.Euler(10, 85, -10), traffic.rotation);
		// On contact with the shield the flying zombie dies without latching on, paying the same
		// 1, 20 and 100 as a kill by traffic.
		Put("FlyingZombie", -1.5f, 1, 2);
		Run(Frame);
		Assert.Equal(new[] { 1, 20, 100 }, new[] { GameLogicManager.zombieDeath, GameLogicManager.coinsEarned, GameLogicManager.curscore });
		Assert.DoesNotContain("play zombie", output.ToString());
		Assert.DoesNotContain("play blast", output.ToString());
	}

	[Fact]
	public void HealthCapsAt100()
	{
		Race();
		// 80 + 50 from the pickup is capped at 100, while the score still gains 75.
		GameLogicManager.currentHealth = 80;
		Put("PowerHealth", 0, 1.5f, 3);
		Run(Frame);
		Assert.Equal(100, GameLogicManager.currentHealth);
		Assert.Equal(75, GameLogicManager.curscore);
	}

	[Fact]
	public void NoRewardAfterRunEnds()
	{
		Race();
		// Once the run has ended, touching a zombie or a pickup still shows blood and parks the
		// pickup, but it changes no counter and no health.
		Run("tilt 1", "wait 2");
		Assert.True(GameLogicManager.isPlayerCollided);
		GameLogicManager.currentHealth = 40;
		Put("Zombie", 0, 0, 0);
		Put("PowerHealth", 0, 1.5f, 0);
		Run(Frame);
		Assert.Equal(new[] { 0, 0, 0 }, new[] { GameLogicManager.zombieDeath, GameLogicManager.coinsEarned, GameLogicManager.curscore });
		Assert.Equal(40, GameLogicManager.currentHealth);
		Assert.True(Find("Zombie").transform.FindChild("Blood").gameObject.activeSelf);
		Assert.Equal(new Vector3(999, 0, -999), Find("PowerHealth").transform.position);
	}

	[Fact]
	public void BoulderBelowAndAbove80()
	{
		Race();
		// A boulder hit at low speed stops the car without ending the run. After the speed climbs
		// above 80, a second hit ends the run.
		Put("Boulder", 0, 0, 3.5f);
		Run(Frame);
		Assert.Equal(0, Control.speed);
		Assert.False(Active("PanelResult"));
		Put("Boulder", 0, 0, 500);
		Run("wait 3.5");
		Assert.True(Control.speed > 80);
		Put("Boulder", 0, 0, 3.5f);
		Run(Frame);
		Assert.True(Active("PanelResult"));
	}
}
