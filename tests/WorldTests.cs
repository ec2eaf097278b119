/*
 * Checks the parts of a running world that act on their own or follow the player. The checks cover
 * spawning and chasing robots, direction markers, layout derived from screen size, sound, the menu
 * scenery and purchase plumbing. Most cases start a round with Play and hold a walk command for a
 * set time. They then stop and read transforms, volumes or Host objects. The purchase case builds
 * its classes directly before checking the IAP object in a live menu.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : World {
	static Transform Robot() { return GameObject.Find("Robot(Clone)").transform; }

	[Fact]
	public void SpawnerWakesARobotEachTwoSecondsUpToTenAndARobotChasesThePlayerUntilItsSixthHit() {
		Play(1);
		// Counts active robot clones only, so a robot that has not yet woken does not count.
		int Robots() { return Host.Objects.Count(o => o.name == "Robot(Clone)" && o.activeInHierarchy); }
		Wait(1.5f);
		// The first robot wakes between 1.5 and 2.5 seconds into the round.
		Assert.Equal(0, Robots());
		Wait(1);
		Assert.Equal(1, Robots());
		float before = Vector3.Distance(Robot().position, Player.transform.position);
		Wait(1);
		// Over one second the robot closes 2.5 to 3.5 units on the player.
		Assert.InRange(before - Vector3.Distance(Robot().position, Player.transform.position), 2.5f, 3.5f);
		// Five hits leave the robot moving. The sixth stops it, and it stays put for a full
		// second.
		for (int i = 0; i < 5; i++) Do("shoot Robot(Clone)");
		var at = Robot().position;
		Wait(0.5f);
		Assert.NotEqual(at, Robot().position);
		Do("shoot Robot(Clone)");
		at = Robot().position;
		Wait(1);
		Assert.Equal(at, Robot().position);
		Wait(20);
		// By now more than ten two-second periods have passed, so exactly 10 shows the cap.
		Assert.Equal(10, Robots());

		Play(1);
		// Every robot clone, active or not, swaps its CharacterController for a NavmeshController.
		// Three seconds must then pass without SmoothlyZombie logging an exception.
		foreach (var robot in Host.Objects.Where(o => o.name == "Robot(Clone)").ToList()) {
			Object.Destroy(robot.GetComponent<CharacterController>());
			robot.AddComponent<NavmeshController>();
		}
		Wait(3);
		Assert.DoesNotContain("Exception in SmoothlyZombie", Log);
	}

	[Fact]
	public void RadarArrowAndMarkerTurnTowardBAndEnteringBWinsTheOnGuiRun() {
		Play(4);
		Wait(0.6f);
		// The arrow's resting angle is the baseline. Later angles are compared against it to one
		// decimal place.
		float ahead = Find<tk2dSprite>("Arrow").transform.localEulerAngles.z;
		Do("walk 40 0");
		Wait(0.5f);
		Do("walk 0 0");
		Wait(0.6f);
		Assert.Equal(26.57f, Find<tk2dSprite>("Arrow").transform.localEulerAngles.z - ahead, 1);
		Do("walk 0 40");
		Wait(1.5f);
		Do("walk 0 0");
		Wait(0.6f);
		Assert.Equal(135, Find<tk2dSprite>("Arrow").transform.localEulerAngles.z - ahead, 1);

		Play(6);
		Wait(0.6f);
		// The marker's local position is compared to two decimals, once at rest and once after a
		// sideways walk.
		Assert.Equal(0, Vector3.Distance(new Vector3(0, 0.38f, -10), GameObject.Find("Point(Clone)").transform.localPosition), 2);
		Do("walk 40 0");
		Wait(0.5f);
		Do("walk 0 0");
		Wait(0.6f);
		Assert.Equal(0, Vector3.Distance(new Vector3(-0.17f, 0.34f, -10), GameObject.Find("Point(Clone)").transform.localPosition), 2);

		Play(3);
		// The log length marks where this walk's output begins, so only the one or two lines it
		// writes starting with a parenthesis are counted.
		int logged = Log.Length;
		Do("walk 0 20");
		Wait(1.5f);
		Assert.InRange(Log.Substring(logged).Split('\n').Count(l => l.StartsWith("(")), 1, 2);
		// At 1.5 seconds B is not reached yet. Half a second later the bonus label shows and time
		// stops.
		Assert.False(Shows("Time bonus"));
		Wait(0.5f);
		Assert.True(Shows("Time bonus"));
		Assert.Equal(0, Time.timeScale);
	}

	/// <summary>1 when the target stands upright, 0 when it lies folded.</summary>
	static float Standing() { return (GameObject.Find("Target").transform.localRotation * Vector3.up).y; }

	[Fact]
	public void SocleFacesThePlayerAndTheTargetStandsInRangeFoldsAfterSixHitsAndResetsOutOfRange() {
		Play(5);
		Wait(0.1f);
		// At start the socle faces 180 degrees and the target lies folded, since the player is out
		// of range.
		Assert.Equal(180, GameObject.Find("Socle").transform.eulerAngles.y, 1);
		Assert.Equal(0, Standing(), 1);
		// Walking 8 units forward brings the player in range, and the target stands up.
		Do("walk 0 8");
		Wait(1);
		Do("walk 0 0");
		Wait(1);
		Assert.Equal(1, Standing(), 1);
		for (int i = 0; i < 6; i++) Do("shoot Target");
		Wait(1);
		Assert.Equal(0, Standing(), 1);
		// Moving away turns the socle to 135 degrees. Leaving range resets the folded target, so
		// it stands again after the walk back.
		Do("walk 15 -8");
		Wait(1);
		Assert.Equal(135, GameObject.Find("Socle").transform.eulerAngles.y, 1);
		Do("walk -15 8");
		Wait(1);
		Do("walk 0 0");
		Wait(1);
		Assert.Equal(1, Standing(), 1);
	}

	[Fact]
	public void HudCameraAndSplashArePlacedFromTheScreenSize() {
		Start("");
		Wait(0.1f);
		// The HUD camera is forced to the screen's 1280 by 720.
		Assert.Equal(new Vector2(1280, 720), Find<tk2dCamera>("Camera").forceResolution);
		var inset = Find<GUITexture>("Splash").pixelInset;
		// Before a texture is set, the splash spans the full width and is 640 high.
		Assert.Equal(new[] { 0f, 0, 1280, 640 }, new[] { inset.x, inset.y, inset.width, inset.height });
		Find<GUITexture>("Splash").texture = new Texture { width = 1024, height = 768 };
		Wait(0.1f);
		inset = Find<GUITexture>("Splash").pixelInset;
		// A 1024 by 768 texture is fitted to the 720-pixel height keeping its 4:3 shape, so it is
		// 960 wide. It is centred: (1280 − 960) / 2 = 160.
		Assert.Equal(new[] { 160f, 0, 960, 720 }, new[] { inset.x, inset.y, inset.width, inset.height });
		Play(1);
		Assert.Equal(new[] { -2.861f, -779, -607, 825, 255 },
			new[] { "Radar", "Arrow", "Time", "Medicine", "Fire" }.Select(o => GameObject.Find(o).transform.localPosition.x), new Tolerance());
		Assert.Equal(new[] { 1.3f, 360, 310, 190, 12 }, new[] { "Radar", "Arrow", "Time", "Medicine", "Fire" }.Select(o => GameObject.Find(o).transform.localPosition.y));
	}

	class Tolerance : System.Collections.Generic.IEqualityComparer<float> {
		public bool Equals(float a, float b) { return System.Math.Abs(a - b) < 0.001f; }
		/// <summary>
		/// Every hash is 0, so only Equals decides, within 0.001.
		/// </summary>
		public int GetHashCode(float f) { return 0; }
	}

	[Fact]
	public void FootstepsSoundOnlyWhileTheJoystickMoves() {
		Play(1);
		Wait(0.1f);
		Assert.Equal(0, Player.audio.volume);
		Do("walk 1 0");
		Wait(0.1f);
		// Any joystick input, even a walk of 1, raises the footsteps from silence to 0.2.
		Assert.Equal(0.2f, Player.audio.volume);
		Do("walk 0 0");
		Wait(0.1f);
		Assert.Equal(0, Player.audio.volume);
	}

	[Fact]
	public void MenuCameraOrbitsTheFrigateOnceAndTheFrigateSpins() {
		Menu();
		Transform camera = GameObject.Find("Camera").transform, frigate = GameObject.Find("Frigate").transform;
		float yaw = camera.eulerAngles.y, spin = frigate.eulerAngles.y;
		Wait(1);
		// In one second the camera yaws 20 degrees and the frigate spins 50.
		Assert.Equal(20, camera.eulerAngles.y - yaw, 1);
		Assert.Equal(50, frigate.eulerAngles.y - spin, 1);
		// The point straight ahead of the camera, at the frigate's distance, is the frigate, so
		// the camera keeps facing it.
		Assert.Equal(0, Vector3.Distance(frigate.position, camera.position + Quaternion.Euler(camera.eulerAngles) * new Vector3(0, 0, Vector3.Distance(frigate.position, camera.position))), 1);
		Wait(20);
		// The yaw rests between 270 and 271 once the single orbit ends.
		Assert.InRange(camera.eulerAngles.y, 270, 271);
	}

	[Fact]
	public void RoomsHideTheirObjectsAtStart() {
		Play(5);
		Wait(0.1f);
		// GameObject.Find sees only active objects. The crates and lamps are hidden rather than
		// gone: 8 of them stay inactive while rooms and the player remain active.
		Assert.Null(GameObject.Find("Crate"));
		Assert.Null(GameObject.Find("Lamp"));
		Assert.Equal(8, Host.Objects.Count(o => (o.name == "Crate" || o.name == "Lamp") && !o.activeInHierarchy));
		Assert.NotNull(GameObject.Find("Room3"));
		Assert.NotNull(GameObject.Find("Player"));
	}

	[Fact]
	public void GemCounterShowsTheGemsAndTurnsRedUnderOne() {
		Play(1, "Gems=1\n");
		Wait(0.1f);
		Assert.Equal("1", Text("Gems"));
		Assert.Equal(Color.white, Find<tk2dTextMesh>("Gems").color);
		Do("die");
		Tap("LoseWindow/reviveButton");
		Wait(0.1f);
		Assert.Equal("0", Text("Gems"));
		Assert.Equal(Color.red, Find<tk2dTextMesh>("Gems").color);
	}

	[Fact]
	public void PurchaseLibraryTestStoreInitializesWithItsItemAndTheManagerPassesMessagesOn() {
		var test = new TestAppPurchase();
		ItemInformation[] items = null;
		test.OnInitializationComplete += i => items = i;
		// An empty product list still yields the test store's single item.
		test.Initialize(new string[0]);
		Assert.True(test.IsInitialized);
		Assert.Equal("com.pririrex.warrior.coins0", items.Single().Id);

		var manager = new AppPurchaseManager();
		string initialized = null, purchased = null;
		manager.OnInitializationComplete += m => initialized = m;
		manager.OnPurchaseComplete += m => purchased = m;
		// The manager passes each message to its matching event unchanged.
		manager.InitializationComplete("ready");
		manager.PurchaseComplete("bought");
		Assert.Equal(new[] { "ready", "bought" }, new[] { initialized, purchased });

		Menu();
		// SendMessage delivers the store's init callback to the IAP object in the running menu,
		// which then reports itself initialized.
		GameObject.Find("IAP").SendMessage("InitComplete", "store ready");
		Assert.True(Find<IAPManager>("IAP").IsInitialized);
	}
}
