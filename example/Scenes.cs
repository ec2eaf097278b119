// The game's scenes, built in code where Unity would load them from the editor's scene files.
// Objects are named as the scripts find them, buttons as the fields that hold them; inspector values
// are chosen here, and the art (textures, fonts, sounds) is blank.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Set by Player and read by the "4Ab" builder after it; the holder is a root object that the
	/// next Load destroys, so it must be rebuilt by Player before each use.
	/// </summary>
	static Transform prefabs;

	/// <summary>
	/// Keys are the names that Host.Load and Application.LoadLevel look up; calling this again
	/// replaces builders of the same name.
	/// </summary>
	public static void Register() {
		Host.AddScene("loader", Loader);
		Host.AddScene("menuLoader", MenuLoader);
		Host.AddScene("menu1", Menu);
		Host.AddScene("Rules", () => Add<RulesNew>("Rules"));
		Host.AddScene("1", () => Tk2dHud(Player(), false, 60));
		Host.AddScene("3", () => { Tk2dHud(Player(), false, 60); TrainingGround(); });
		Host.AddScene("1Ab", () => {
			var fps = Player();
			Tk2dHud(fps, true, 90);
			PointB();
			// Find already sees "Arrow" made by Player in this build: objects start active, and
			// only their waking waits until the scene is built.
			fps.gameObject.AddComponent<ArrowOnRadar>().arrow = GameObject.Find("Arrow").GetComponent<tk2dSprite>();
		});
		Host.AddScene("4Ab", () => {
			var fps = Player();
			Tk2dHud(fps, true, 90);
			PointB();
			var way = fps.gameObject.AddComponent<LevelFromAtoB>();
			// "Radar" comes from Player, so Map is a child of it at local (0, 0, 0).
			way.Map = Obj("Map", GameObject.Find("Radar").transform);
			// The Point template sits under the inactive Prefabs holder, so it never wakes,
			// updates or shows on the screen text.
			way.pointPrefub = Add<tk2dSprite>("Point", prefabs).gameObject;
			way.endOfPathEffect = Obj("Effect", prefabs);
		});
		Host.AddScene("2", () => GuiHud(Player(), false, 60));
		Host.AddScene("2Ab", () => {
			var fps = Player();
			GuiHud(fps, true, 90).gameObject.AddComponent<TimeSkriptAB>().player = fps.gameObject;
			var way = fps.gameObject.AddComponent<fdfdLevelFromAtoB>();
			way.finish = PointB();
			// With the player's default radius of 0.5, the trigger fires once the player's center
			// is within 1.5 units of B, at (0, 0, 40).
			way.finish.AddComponent<Collider>().radius = 1;
			way.seeker = fps.gameObject.AddComponent<Seeker>();
			way.repeatRate = 1;
		});
	}

	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) {
		var o = new GameObject(name);
		// The parent is set before localPosition because the parent setter keeps the world
		// position; the local offset given then overwrites it, so x, y, z are relative to the
		// parent.
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// The object takes the given name, which is how GameObject.Find and the console's "tap" and
	/// "look" reach it.
	/// </summary>
	static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component {
		return Obj(name, parent, x, y, z).AddComponent<T>();
	}

	static tk2dUIItem Button(string name, Transform parent, float x, float y) { return Add<tk2dUIItem>(name, parent, x, y); }
	/// <summary>
	/// Every label is named "Label", so Find("Label") returns only the first; a path such as
	/// "Accept/Label" picks one.
	/// </summary>
	static TextMesh Label(Component button) { return Add<TextMesh>("Label", button.transform); }
	static tk2dTextMesh Text(string name, Transform parent, float x = 0, float y = 0) { return Add<tk2dTextMesh>(name, parent, x, y); }
	static Texture Art(string name) { return new Texture { name = name, width = 64, height = 64 }; }
	/// <summary>
	/// B stands 40 units along Z from the player's start at the origin: "walk 0 4" then "wait 10"
	/// covers 4 × 10 = 40 units.
	/// </summary>
	static GameObject PointB() { return Obj("B", null, 0, 0, 40); }

	static void Loader() {
		Add<loader>("Loader");
		var splash = Add<GUITexture>("Splash");
		// The splash gets its own 1024x512 size rather than Art's 64x64.
		splash.texture = new Texture { name = "splash", width = 1024, height = 512 };
		splash.gameObject.AddComponent<guitextmaxscreen>();
		var camera = Add<tk2dCamera>("Camera");
		camera.gameObject.AddComponent<CorrectCameraREsolution>().camera = camera;
	}

	static void MenuLoader() {
		Add<GameData>("Gamedata");
		// LocalSkript's Awake keeps this object across scene loads and destroys any later copy.
		Add<LocalSkript>("Localization");
		Add<IAPManager>("IAP");
		Add<tk2dUIManager>("tk2dUIManager");
		Add<LoadMenu>("MenuLoader");
	}

	/// <summary>Page 1 is the quest, page 2 the upgrades, page 3 the shop; pages 2 and 3 start hidden.</summary>
	static void Menu() {
		Add<ShowOffers>("TapjoyPlugin");
		var menu = Obj("Menu");
		var gm = menu.AddComponent<GameManagerSkript>();
		var local = menu.AddComponent<ButtonLocal>();
		menu.AddComponent<GameCenter>();
		gm.speedWritingQuest = 0.05f;
		gm.HealtCost = 1;
		gm.WeaponUpdateCost = 100;
		gm.window1 = Obj("Page1", menu.transform);
		// Pages 2 and 3 stand 5 units right and, scaled to zero below, drop out of ScreenText,
		// which skips zero lossyScale; Find still returns them, since they stay active.
		gm.window2 = Obj("Page2", menu.transform, 5);
		gm.window3 = Obj("Page3", menu.transform, 5);
		gm.window2.transform.localScale = gm.window3.transform.localScale = Vector3.zero;
		Transform page1 = gm.window1.transform, page2 = gm.window2.transform, page3 = gm.window3.transform;
		gm.GemCount = Add<TextMesh>("GemCount", menu.transform, 3, 4);
		gm.CounsCount = Add<TextMesh>("CounsCount", menu.transform, 5, 4);

		gm.Quest = Add<TextMesh>("Quest", page1, 0, 2);
		// Each line builds a button, stores it in GameManagerSkript's field and gives its child
		// label to ButtonLocal's field.
		local.accept = Label(gm.Accept = Button("Accept", page1, 0, -2));
		local.shop = Label(gm.Shop = Button("Shop", page1, 3, -3));
		local.On = Label(gm.Sound = Button("Sound", page1, -4, -3));
		// "Off" is a second text beside the Sound button's Label, so the button carries both
		// states' words.
		local.Off = Add<TextMesh>("Off", gm.Sound.transform);
		gm.SoundSptite = Add<tk2dSprite>("SoundSptite", gm.Sound.transform);
		local.Leader = Label(gm.Leaderboard = Button("Leaderboard", page1, -4, 3));
		local.Achiev = Label(gm.Achievement = Button("Achievement", page1, -4, 2));

		local.Play = Label(gm.Play = Button("Play", page2, 0, -3));
		local.Upgrade = Label(gm.UpgradeWeapon = Button("UpgradeWeapon", page2, 2, 0));
		gm.WeaponPowerCount = Add<TextMesh>("WeaponPowerCount", page2, 0, 0);
		local.weaponPower = Add<TextMesh>("weaponPower", page2, -2, 0);
		gm.BayHealt = Button("BayHealt", page2, 2, 1);
		gm.HealtCount = Add<TextMesh>("HealtCount", page2, 0, 1);
		local.countMed = Add<TextMesh>("countMed", page2, -2, 1);
		gm.BackFromUpgradePage = Button("BackFromUpgradePage", page2, -4, -3);
		gm.ShopOnGems = Button("ShopOnGems", page2, 4, 3);
		local.FreeG1 = Label(gm.FreeGems1 = Button("FreeGems1", page2, 4, -3));

		gm.bayCoins = new tk2dUIItem[4];
		gm.bayGem = new tk2dUIItem[4];
		local.Bay = new TextMesh[10];
		for (int i = 0; i < 4; i++) {
			// For i = 0 the coins button stands at (-2, 2) with label Bay[0] and the gem button at
			// (2, 2) with Bay[4]; by i = 3 both are at y -1.
			local.Bay[i] = Label(gm.bayCoins[i] = Button("bayCoins" + i, page3, -2, 2 - i));
			local.Bay[4 + i] = Label(gm.bayGem[i] = Button("bayGem" + i, page3, 2, 2 - i));
		}
		local.Bay[8] = Label(gm.bayCoinsAndGem = Button("bayCoinsAndGem", page3, 0, -3));
		// Bay[9] is the label of BayHealt, which stands on page 2, not page 3.
		local.Bay[9] = Label(gm.BayHealt);
		gm.BackFromShopPage = Button("BackFromShopPage", page3, -4, -3);
		local.FreeG2 = Label(gm.FreeGems2 = Button("FreeGems2", page3, 4, -3));
		gm.wait = Add<TextMesh>("wait", page3, 0, 3);

		Button("Twitter", null, -6, -4).gameObject.AddComponent<OpenTwitPage>();
		Button("Facebook", null, -5, -4).gameObject.AddComponent<OpenFacebokPage>();
		// The camera starts at (0, 5, -20), 20 units behind the frigate at the origin.
		var around = Add<CameraAroundFrigate>("Camera", null, 0, 5, -20);
		around.frigate = Add<simpleRotate>("Frigate").gameObject;
		around.speedMod = 1;
		around.gameObject.AddComponent<CameraCostil>().camera = around.gameObject.AddComponent<Camera>();
	}

	/// <summary>The player, the robots' spawner, the gem counter and the HUD placed by the screen's aspect.</summary>
	static MSPFps Player() {
		var fps = Add<MSPFps>("Player");
		var player = fps.gameObject;
		// Found by name "Player" from Program and by this tag through FindWithTag.
		player.tag = "Player";
		fps.MSPControl = player.AddComponent<MSP>();
		player.AddComponent<CharacterController>();
		player.AddComponent<AudioSource>();
		var sounds = player.AddComponent<WinAndLoseSounds>();
		sounds.win = new AudioClip { name = "win" };
		sounds.haha = new AudioClip { name = "haha" };
		player.AddComponent<FootStep>();
		player.AddComponent<Collider>();

		var holder = Obj("Prefabs");
		// Kept inactive so the robot template under it never wakes, starts or updates.
		holder.SetActive(false);
		prefabs = holder.transform;
		var robot = Add<SmoothlyZombie>("Robot", prefabs).gameObject;
		robot.AddComponent<ZombieLive>();
		robot.AddComponent<CharacterController>();
		robot.AddComponent<Animation>();
		var spawner = Add<LevelSurviveTime>("Spawner");
		spawner.RobotPrefub = robot;
		spawner.birthCount = 0.5f;
		spawner.maxNumberOfBirth = 10;
		// Two spawn points 30 units ahead of the player's start, 20 to either side.
		spawner.pointOfBirth = new[] { Obj("SpawnPoint1", null, -20, 0, 30), Obj("SpawnPoint2", null, 20, 0, 30) };

		Text("Gems", null, 700, 310).gameObject.AddComponent<GemCount>();
		// Arrow, Medicine, Radar and Time are found by name later in the same build, so Player
		// must run before Tk2dHud and the "Ab" extras.
		Add<tk2dSprite>("Arrow").gameObject.AddComponent<CorrectArrowPos>().player = player;
		Add<CorrectMedPos>("Medicine");
		Add<CorrectRadarPos>("Radar");
		Add<CorrectTimePos>("Time");
		Add<FireButCorrectPos>("Fire");
		return fps;
	}

	/// <summary>The 2D Toolkit round HUD: clock, curtain, lose, pause and win windows, pause and medicine buttons.</summary>
	static void Tk2dHud(MSPFps fps, bool ab, float seconds) {
		var time = fps.gameObject.AddComponent<TimeScriptV2>();
		time.MSP = fps;
		time.AB = ab;
		time.gameTime = seconds;
		// "Time" is the object Player made; the clock's text goes on it.
		time.time = GameObject.Find("Time").AddComponent<tk2dTextMesh>();
		Add<tk2dSprite>("Curtain", null, 0, 4000, -1);

		// Each window stands at x 2000, and its texts and buttons are placed relative to it by
		// Obj.
		var lose = (time.loseWindow = Window("LoseWindow", fps)).gameObject.AddComponent<LoseWindowManager>();
		lose.MSP = fps;
		lose.time = time;
		lose.revive = Text("revive", lose.transform, 0, 50);
		lose.reviveCoast = Text("reviveCoast", lose.transform, 100, 50);
		lose.die = Text("die", lose.transform, 0, -50);
		lose.reviveButton = Button("reviveButton", lose.transform, 0, 50);
		lose.DieButton = Button("DieButton", lose.transform, 0, -50);

		var pause = (time.pauseWindow = Window("PauseWindow", fps)).gameObject.AddComponent<PauseWindowManager>();
		pause.pause = Text("pause", pause.transform, 0, 100);
		pause.back = Button("back", pause.transform, -100, -50).gameObject;
		pause.inMenu = Button("inMenu", pause.transform, 100, -50).gameObject;
		Text("Label", pause.back.transform);
		// Both button labels are named "Label"; paths such as "back/Label" tell them apart.
		Text("Label", pause.inMenu.transform);

		var win = time.wwm = (time.winWindow = Window("WinWindow", fps)).gameObject.AddComponent<WinWindowManager>();
		win.sound = fps.GetComponent<WinAndLoseSounds>();
		win.missonCompleteText = Text("missonCompleteText", win.transform, 0, 150);
		win.killed = Text("killed", win.transform, -100, 80);
		win.killedCountText = Text("killedCountText", win.transform, 100, 80);
		win.timeBomus = Text("timeBomus", win.transform, -100, 20);
		win.bonusCountText = Text("bonusCountText", win.transform, 100, 20);
		win.moneyCountText = Text("moneyCountText", win.transform, 0, -40);
		// Pause and win windows each have an "inMenu" button, so Find("inMenu") returns one of
		// them; "WinWindow/inMenu" picks the win one.
		win.inMenu = Button("inMenu", win.transform, 0, -120);

		Button("PauseButton", null, 590, 310).gameObject.AddComponent<OpenPauseWindow>().pauseWM = time.pauseWindow;
		var medicine = GameObject.Find("Medicine");
		var use = medicine.AddComponent<UseMedecine>();
		use.msp = fps;
		// The UI item makes "tap Medicine" work from the console.
		use.use = medicine.AddComponent<tk2dUIItem>();
		use.count = Text("count", medicine.transform);
		use.medTutor = medicine.AddComponent<MedicineTutorial>();
		use.medTutor.tutorActive = true;
	}

	static WindowManager Window(string name, MSPFps fps) {
		var window = Add<WindowManager>(name, null, 2000);
		window.MSP = fps;
		return window;
	}

	/// <summary>The OnGUI round HUD: TimeScript under the player, and the AddHealt touch button.</summary>
	static TimeScript GuiHud(MSPFps fps, bool ab, float seconds) {
		// Placed at the player's own position and moved with it as a child.
		var time = Add<TimeScript>("Clock", fps.transform);
		time.gameObject.AddComponent<AudioSource>();
		time.MSP = fps;
		time.AB = ab;
		time.GameTime = seconds;
		time.font = new Font { name = "font" };
		time.Gem = Art("gem");
		time.Fon = Art("fon");
		time.Btn = Art("button");
		time.BtnGem = Art("gem button");
		time.SimpleBtn = Art("simple button");
		time.winSound = new AudioClip { name = "win" };
		time.haha = new AudioClip { name = "haha" };
		var health = Add<AddHealt>("Health");
		health.msp = fps;
		health.healt = Art("health");
		health.font = time.font;
		return time;
	}

	/// <summary>Level "3": a target on its socle, and four rooms whose objects Pro hides.</summary>
	static void TrainingGround() {
		// The target stands 15 units ahead, turned -90 degrees about X, on its socle at the same
		// spot.
		Add<TargetMSP>("Target", null, 0, 0, 15).transform.localRotation = Quaternion.Euler(-90, 0, 0);
		Add<TargetSocle>("Socle", null, 0, 0, 15);
		var rooms = Add<Pro>("Rooms");
		rooms.rooms = new List<GameObject>();
		for (int i = 0; i < 4; i++) {
			// Room i stands at x = 100 + 40i, so x is 100, 140, 180 and 220, all at z 100; crate
			// and lamp are about 5.7 units apart, too far for their 0.5 radii to trigger.
			var room = Obj("Room" + i, rooms.transform, 100 + 40 * i, 0, 100);
			rooms.rooms.Add(room);
			Add<Collider>("Crate", room.transform, 2, 0, 0);
			Add<Collider>("Lamp", room.transform, -2, 0, 4);
		}
	}
}
