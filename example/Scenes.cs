// The host's part of the example: the game's scenes, built in code (there are no scene files). Each
// builder makes only the objects, components, named children, tags and inspector values that the
// scripts read; art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	public const int AudioDemo = 11;

	// Warbucks needed to unlock the next phase, by scene index.
	static readonly int[] unlockWarBucks = { 0, 0, 0, 500, 800, 1000, 1200, 1400, 1600, 1800, 2000 };

	public static void Register()
	{
		// The project's input settings: Fire1 is the left mouse button (a finger on a phone) or left ctrl.
		Host.SetButtonInput("Fire1", KeyCode.LeftControl, 0);
		// The project's script execution order: the phase timer updates before the HUD's buttons, so a
		// button that unfreezes time after a time-out has the last word.
		Host.SetScriptOrder(typeof(OutOfTime_CSharp), -100);
		Host.AddScene(0, ExpansionCheck);
		Host.AddScene(1, Title);
		Host.AddScene(2, Menu);
		for (int i = 3; i <= 10; i++)
		{
			int index = i;
			Host.AddScene(i, () => Phase(index));
		}
		Host.AddScene(AudioDemo, AudioDemoScene);
	}

	// Starts the game at a scene: scene 0 as the game does, any other after the objects that scene 0
	// creates and keeps (the level manager), as if it had been loaded from there; a phase is reached
	// through the menu, which tells the level manager how many phases there are.
	public static void Start(int scene)
	{
		if (scene == 0 || scene == AudioDemo)
		{
			Host.Start(scene);
			return;
		}
		Host.AddScene(-1, () => LevelManager());
		Host.Start(-1);
		if (scene > 2) Load(2);
		Load(scene);
	}

	// A load takes effect at the end of a frame; the next frame starts the loaded scene's scripts.
	static void Load(int scene)
	{
		Application.LoadLevel(scene);
		Host.Frame();
		Host.Frame();
	}

	// ---- helpers ----

	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static T Add<T>(GameObject g) where T : Component { return g.AddComponent<T>(); }

	static Texture2D Tex(string name, int w = 64, int h = 64) { return new Texture2D(w, h) { name = name }; }

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	// Blank placeholder art and sound for a script's empty texture and clip fields, named after them.
	static T Art<T>(T c) where T : Component
	{
		foreach (var f in typeof(T).GetFields())
		{
			if (f.GetValue(c) as UnityEngine.Object != null) continue;
			if (typeof(Texture).IsAssignableFrom(f.FieldType)) f.SetValue(c, Tex(f.Name));
			else if (f.FieldType == typeof(AudioClip)) f.SetValue(c, Clip(f.Name));
		}
		return c;
	}

	static GUITexture Gui(string name, Transform parent, bool enabled = true)
	{
		var t = Add<GUITexture>(Obj(name, parent));
		t.texture = Tex(name);
		t.enabled = enabled;
		return t;
	}

	static GUIText Text(string name, Transform parent, bool enabled = true)
	{
		var t = Add<GUIText>(Obj(name, parent));
		t.enabled = enabled;
		return t;
	}

	static BoxCollider Box(GameObject g, float sx, float sy, float sz, bool trigger = false)
	{
		var b = Add<BoxCollider>(g);
		b.size = new Vector3(sx, sy, sz);
		b.isTrigger = trigger;
		// Trigger volumes are on the "Ignore Raycast" layer, so taps reach what is behind them.
		if (trigger) g.layer = 2;
		return b;
	}

	// A body without gravity: most fly, or ride on wheels that carry them; the scripts turn gravity on
	// for what they drop, and the twister's body has it set.
	static Rigidbody Body(GameObject g, bool kinematic = false, float mass = 1f)
	{
		var r = Add<Rigidbody>(g);
		r.isKinematic = kinematic;
		r.useGravity = false;
		r.mass = mass;
		return r;
	}

	static MeshRenderer Mesh(GameObject g) { return Add<MeshRenderer>(g); }

	static AudioSource Audio(GameObject g, string clip = null)
	{
		var a = Add<AudioSource>(g);
		if (clip != null) a.clip = Clip(clip);
		return a;
	}

	static GameObject Camera(string name, float x, float y, float z)
	{
		var g = Obj(name, null, x, y, z);
		g.tag = "MainCamera";
		Add<Camera>(g);
		return g;
	}

	// An explosion effect to instantiate.
	static Transform Explosion(string name)
	{
		var g = Obj(name);
		Add<ParticleEmitter>(g);
		Add<DelayedDestruction_CSharp>(g);
		Add<StopEmittingAfterDelay_CSharp>(g);
		return Host.Prefab(g).transform;
	}

	// ---- scene 0: the expansion-file check, and the level manager that every later scene keeps ----

	static void LevelManager()
	{
		var lm = Obj("Level Manager");
		Add<LevelManager_CSharp>(lm).phaseUnlockWarBucks = (int[])unlockWarBucks.Clone();
		Add<DontDestroyObject_CSharp>(lm);
		var fade = Gui("Fade", lm.transform);
		fade.color = new Color(0, 0, 0, 0.5f);
		fade.transform.localPosition = new Vector3(0, 0, 20);
		Add<Screenfadeinout_CSharp>(fade.gameObject);
		// The fade covers the screen: its inset is set here, as the scene held it.
		fade.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
	}

	static void ExpansionCheck()
	{
		LevelManager();
		var check = Obj("Expansion Check");
		Add<DownloadObbExample>(check);
		var error = Text("Error Text", check.transform, false);
		Add<ErrorText_CSharp>(error.gameObject);
	}

	// ---- scene 1: title ----

	static void Title()
	{
		var title = Gui("Title", null);
		title.texture = Tex("title", 1024, 512);
		var show = Add<ShowTitle_CSharp>(title.gameObject);
		show.logoSprite = Enumerable.Range(0, 315).Select(i => Tex("logo " + i)).ToArray();
		Add<LoadingScreen_CSharp>(Gui("Loading Screen", null).gameObject);
		Add<TouchToStart_CSharp>(Obj("Touch To Start"));
	}

	// ---- scene 2: the 3D menu and the menu screens ----

	static void Menu()
	{
		var cam = Camera("Main Camera", 50, 127, -35);
		Add<MenuCamera_CSharp>(cam);
		Audio(Obj("BackGroundMusic", cam.transform), "menu music");
		Obj("CameraLookAt", null, 30, 125, 0);
		Art(Add<AudioHolder_CSharp>(Obj("Audio Holder")));
		Add<Menu_TouchMaster_CSharp>(Obj("Touch Master"));
		Mesh(Obj("LAMPPOST_LIGHT", null, 20, 135, 10)).enabled = false;

		MenuButton("Start Button", 30, 128, flag: c => c.bIsStartGame = true);
		MenuButton("Quit Button", 22, 122, flag: c => c.bIsQuit = true);
		MenuButton("Buy Button", 38, 122, flag: c => c.bIsBuy = true);

		var platform = Obj("Bike Platform", null, 44, 118, 6);
		var menuBike = Obj("Menu Bike", platform.transform);
		Box(menuBike, 6, 3, 3);
		Mesh(menuBike);
		Add<MenuBike_Animation_CSharp>(menuBike);

		var sign = Obj("Garage Sign", null, 30, 133, 0);
		Box(sign, 4, 1, 1);
		Mesh(sign);
		Add<MenuControl1_CSharp>(sign);
		Add<GUI_rotate>(Obj("Gear Icon", null, 30, 136, 0));
		Add<Blink_CSharp>(Gui("Idle Blink", null).gameObject);

		MenuScreen();
		MenuGUI();
	}

	static void MenuButton(string name, float x, float y, Action<MenuControl_CSharp> flag)
	{
		var holder = Obj(name + " Holder", null, x, y, 0);
		var button = Obj(name, holder.transform);
		Box(button, 5, 2, 1);
		Mesh(button);
		Mesh(Obj("Touch Highlight", button.transform)).enabled = false;
		flag(Add<MenuControl_CSharp>(button));
	}

	// The 3D menu board behind the GUI screens.
	static void MenuScreen()
	{
		var screen = Obj("Menu Screen", null, 0, -500, 0);
		foreach (string n in new[] { "Menu Layer", "Welcome", "Inner Border", "Play Game", "Outer Border", "Outer Border 1", "Mission Bridge", "Title" })
			Mesh(Obj(n, screen.transform));
		var back = Obj("Back Button", screen.transform);
		Mesh(back); Box(back, 1, 1, 1);
		var buttons = Obj("Menu Buttons", screen.transform);
		var mission = Obj("Mission Button Text", buttons.transform);
		Mesh(mission); Box(mission, 1, 1, 1);
		Mesh(Obj("Mission Button", mission.transform));
		var intro = Obj("Intro Button Text", buttons.transform);
		Mesh(intro); Box(intro, 1, 1, 1);
		Mesh(Obj("Intro Button", intro.transform));
		Mesh(Obj("Intro StoryBoard", intro.transform));
		Add<MenuButtonToggle_CSharp>(buttons);
		Add<MenuScreen_Control_CSharp>(screen);
	}

	static Menu_GUI_TouchControl_CSharp Button(string name, Transform parent, Action<Menu_GUI_TouchControl_CSharp> flag)
	{
		var touch = Add<Menu_GUI_TouchControl_CSharp>(Gui(name, parent).gameObject);
		flag(touch);
		return touch;
	}

	static void MenuGUI()
	{
		var root = Obj("Menu GUI");
		Add<GUITexture>(root).texture = Tex("menu background", 1280, 720);
		var p = root.transform;
		foreach (string n in new[] { "GUI_Welcome", "GUI_OuterBorder", "GUI_InnerBorder", "GUI_SettingScreen", "GUI_ButtonLayer", "GUI_RecordWB", "GUI_UnlockWB", "GUI_CreditScreen", "GUI_Adjustments" })
			Gui(n, p);
		Button("GUI_MissionButton", p, b => b.bIsMission = true);
		Button("GUI_SettingsButton", p, b => b.bIsSettings = true);
		Button("GUI_BackButton", p, b => b.bIsBack = true);
		Button("GUI_LevelForwardArrow", p, b => b.bIsLevelForwardArrow = true);
		Button("GUI_LevelBackArrow", p, b => b.bIsLevelBackArrow = true);
		Button("GUI_PhaseForwardArrow", p, b => b.bIsPhaseForwardArrow = true);
		Button("GUI_PhaseBackArrow", p, b => b.bIsPhaseBackArrow = true);
		Button("GUI_CreditsButton", p, b => b.bIsCredits = true);
		Button("GUI_CreditsBackButton", p, b => b.bIsCreditsBack = true);
		Add<MenuCircleAnimation_CSharp>(Gui("GUI_MenuCircle1", p).gameObject);
		Add<MenuCircleAnimation_CSharp>(Gui("GUI_MenuCircle2", p).gameObject);
		Text("GUI_PhaseRecord_Text", p);
		Text("GUI_NeedWarBucks_Text", p);

		var anim = Art(Add<Menu_GUI_Animation_CSharp>(root));
		anim.levels = new[]
		{
			Button("GUI_BridgeLevel", p, b => b.bIsBridgeLevel = true).transform,
			Button("GUI_SewerLevel", p, b => b.bIsSewerLevel = true).transform,
		};
		anim.phaseLayers = new[] { Gui("GUI_BridgePhases", p).transform, Gui("GUI_SewerPhases", p).transform };
		anim.phases = Enumerable.Range(0, 8).Select(i => Button("GUI_Phase" + i, p, b => b.bIsPlayGame = true).transform).ToArray();
		anim.musicBlocks = new[] { Button("GUI_Music1", p, b => b.bIsMusic1 = true).transform, Button("GUI_Music2", p, b => b.bIsMusic2 = true).transform };
		anim.sfxBlocks = new[] { Button("GUI_SFX1", p, b => b.bIsSFX1 = true).transform, Button("GUI_SFX2", p, b => b.bIsSFX2 = true).transform };
		anim.qualityBlocks = new[]
		{
			Button("GUI_Quality1", p, b => b.bIsQuality1 = true).transform,
			Button("GUI_Quality2", p, b => b.bIsQuality2 = true).transform,
			Button("GUI_Quality3", p, b => b.bIsQuality3 = true).transform,
		};
	}

	// ---- scenes 3-10: the phases ----

	static void Phase(int scene)
	{
		var cam = Camera("Main Camera", 0, 10, -22);
		// The scripts set the camera's position and field of view; it looks down on the bike and the
		// track ahead, where the drones fly and the ramps hang.
		cam.transform.rotation = Quaternion.Euler(10, 55, 0);
		Audio(cam);
		Add<CameraScroll_CSharp>(cam);
		Add<MouseLook_CSharp>(cam);
		Add<LevelAttributes_CSharp>(Obj("Level Attributes")).bounds = new Rect(-200, -100, 40000, 400);

		var holder = Art(Add<AudioHolder_CSharp>(Obj("Audio Holder")));
		holder.backgroundMusic = new[] { Clip("music 1"), Clip("music 2"), Clip("music 3") };

		Bike();
		Hud();
		if (scene <= 5) Tutorials(scene);
		Track();
	}

	static void Bike()
	{
		var spawn = Obj("Spawn Point", null, 0, 0, 0);
		Body(spawn, kinematic: true);

		var bike = Obj("WarBike 18082013");
		var body = Body(bike, mass: 2f);
		Audio(bike, "engine");
		var control = Add<BikeController_CSharp>(bike);
		Add<BikeStuck_CSharp>(bike);
		control.spawnPoint = spawn.GetComponent<Rigidbody>();
		control.GearRatio = new[] { 12f, 8f, 6f, 4.5f, 3.6f, 3f };
		var b = bike.transform;

		var wheels = Obj("Wheels", b);
		foreach (string n in new[] { "Rear Wheel", "Front Wheel" })
		{
			var w = Obj(n, wheels.transform, n == "Rear Wheel" ? 2 : -2, -1, 0);
			// The bike's model faces -x; the wheels roll along +x.
			w.transform.localRotation = Quaternion.Euler(0, 180, 0);
			var collider = Add<WheelCollider>(w);
			collider.radius = 0.5f;
			collider.suspensionDistance = 0.45f;
			if (n == "Rear Wheel") control.rearWheel = collider; else control.frontWheel = collider;
			var mesh = Obj(n + " Mesh", b);
			Add<WheelAllignment_CSharp>(mesh).CorrespondingCollider = collider;
			Add<suspension_CSharp>(Obj(n + " Suspension", b)).correspondingWheel = mesh.transform;
		}

		foreach (string n in new[] { "Rib Left", "Rib Right" })
		{
			var rib = Obj(n, b);
			for (int i = 1; i <= 3; i++) Obj("Fang " + i, rib.transform);
			Add<RibMovement_CSharp>(rib);
		}
		Obj("RIDER", b, 0, 1, 0);
		Obj("Right RL Cover", b);
		Obj("Left RL Cover", b);
		// Fast shots are long, so that a fixed step does not carry them past a thin target.
		var rocket = Obj("Rocket");
		Body(rocket, mass: 4f);
		Box(rocket, 10, 1, 1);
		Host.Prefab(rocket);
		foreach (string n in new[] { "Right Holster", "Left Holster" })
		{
			var holster = Obj(n, b);
			Obj("Launcher", holster.transform);
			Add<Secondary_Weapon_CSharp>(holster).rocket = rocket.GetComponent<Rigidbody>();
		}
		Add<ParticleEmitter>(Obj("LeftThrustPoint", b));
		Add<ParticleEmitter>(Obj("RightThrustPoint", b));
		Add<BrakeAudo_CSharp>(Audio(Obj("Brake Audio", b), "brake").gameObject);
		Add<boostAudio_CSharp>(Audio(Obj("Boost Audio", b), "boost").gameObject);

		var shield = Obj("Shield", b);
		shield.tag = "Shield";
		var sphere = Add<SphereCollider>(shield);
		sphere.radius = 3f;
		sphere.isTrigger = true;
		shield.layer = 2;
		Mesh(Art(Add<ShieldReaction_CSharp>(Obj("sphere", shield.transform))).gameObject);
		var shieldHits = Add<ShieldCollision_CSharp>(shield);
		shieldHits.droneExplosion = Explosion("Drone Explosion");
		shieldHits.bulletExplosion = Explosion("Bullet Explosion");
		shieldHits.wallExplosion = Explosion("Wall Explosion");

		var gun = Obj("Gun", b, 0, 2, 0);
		Audio(gun);
		Obj("Barrel", gun.transform, 2, 0, 0);
		Add<LineRenderer>(Obj("Bullet Shot", gun.transform));
		var cursor = Gui("Lock Cursor", null);
		cursor.pixelInset = new Rect(-16, -16, 32, 32);
		Art(Add<Lock_CSharp>(gun)).mouseCursor = cursor;
		var turret = Obj("Gun Turret", gun.transform, 2, 0, 0);
		Audio(turret);
		var bullet = Obj("Bullet");
		Body(bullet, mass: 0.05f);
		Box(bullet, 4, 0.5f, 0.5f);
		Add<bulletSelfCollision_CSharp>(bullet).bulletExplosion = Explosion("Bullet Hit");
		Host.Prefab(bullet);
		Add<ShootingScript_CSharp>(turret).projectile = bullet.GetComponent<Rigidbody>();
		Obj("Recoil Bar", turret.transform);
		Add<GunRecoil_CSharp>(turret);
	}

	static void Hud()
	{
		var hud = Obj("GUI_HUD_Mobile");
		var h = hud.transform;
		HudButton("HUD_BoostButton", h, t => t.bBoostHUD = true);
		HudButton("HUD_BrakeButton", h, t => t.bBrakeHUD = true);
		HudButton("HUD_PrimaryWeaponButton", h, t => t.bPriWeaponHUD = true);
		HudButton("HUD_SecondaryWeaponButton", h, t => t.bSecWeaponHUD = true);
		HudButton("HUD_PauseButton", h, t => t.bPauseHUD = true);
		HudButton("HUD_ResumeButton", h, t => t.bResumeHUD = true, false);
		HudButton("HUD_RestartButton", h, t => t.bRestartHUD = true, false);
		HudButton("HUD_GarageButton", h, t => t.bMainHUD = true, false);
		HudButton("HUD_MusicButton", h, t => t.bMusicHUD = true, false);
		HudButton("HUD_SFXButton", h, t => t.bSFXHUD = true, false);
		HudButton("HUD_NextPhaseButton", h, t => t.bNextPhase = true, false);
		HudButton("HUD_LevelEndRestartPhaseButton", h, t => t.bPhaseEndRestart = true, false);
		HudButton("HUD_LevelEndGarageButton", h, t => t.bPhaseEndMenu = true, false);
		foreach (string n in new[] { "HUD_BrakeButtonHighlight", "HUD_PrimaryWeaponButtonHighlight", "HUD_SecondaryWeaponButtonHighlight", "GUI_Boost_Bar", "GUI_ProgressBar", "GUI_PlayerPosition", "GUI_Out Of Time" })
			Gui(n, h);
		// At full health GUITex_CSharp leaves the bar as the scene holds it: its own layout at full width.
		Gui("GUI_HealthBar", h).pixelInset = new Rect(Screen.width * 0.2666f, -Screen.height * 0.9858f, Screen.width * 0.4651f, Screen.height * 0.02484f);
		Add<GUI_Gradient_CSharp>(Gui("GUI_Layout_Base", h).gameObject);
		foreach (string n in new[] { "GUI_PauseMenuButtons", "GUI_LevelEnd", "GUI_NextPhaseLocked", "GUI_StartMenu", "GUI_Combo" })
			Gui(n, h, false);
		foreach (string n in new[] { "GUI_TimeBonus", "GUI_KillBonus", "GUI_PhaseWarBucks", "GUI_PhaseRecord", "GUI_StartMenu_PhaseName", "GUI_Startmenu_NeedWarBucks" })
			Text(n, h, false);
		Add<PauseMenu_CSharp>(Gui("GUI_PauseMenu", h, false).gameObject);
		Add<PhaseEndTitleAnim_CSharp>(Gui("GUI_LevelEndHighlight", h).gameObject);
		Add<NewRecordAnim_CSharp>(Gui("GUI_NewRecordStars", h, false).gameObject).bIsStar = true;
		Add<UnlockPhaseAnim_CSharp>(Gui("GUI_NewPhaseUnlocked", h, false).gameObject);
		Add<positionHighlightAnim_CSharp>(Gui("GUI_PositionHighlight", h).gameObject);
		Add<Blink_CSharp>(Gui("GUI_Caution", h, false).gameObject);
		Art(Add<OutOfTime_CSharp>(Text("GUI_Timer", h).gameObject));
		var earned = Gui("GUI_PointsEarned", h, false);
		Text("GUI_PointSystem", h);
		Add<GUI_Points_CSharp>(h.Find("GUI_PointSystem").gameObject).gui_pointsEarned = earned.transform;

		Add<MyTouchSingleton>(Gui("GUI_TouchMarker", h, false).gameObject);
		Art(Add<BoostBar_CSharp>(Obj("GUI_BoostGauge", h)));
		Art(Add<GUITex_CSharp>(hud));
	}

	static void HudButton(string name, Transform parent, Action<HUD_TouchMaster_CSharp> flag, bool enabled = true)
	{
		flag(Add<HUD_TouchMaster_CSharp>(Gui(name, parent, enabled).gameObject));
	}

	static void Tutorials(int scene)
	{
		var root = Obj("Tutorials");
		foreach (string n in new[] { "GUI_SwipeToDodge", "GUI_Rocket", "GUI_MovingPlatform", "GUI_SingleDrone", "GUI_MultipleDrones", "GUI_RampHanger", "GUI_Acceltron", "GUI_HUD explain", "GUI_BoostExplain", "GUI_BrakeExplain" })
			Gui(n, root.transform);
		Art(Add<Tutorials_CSharp>(root));

		// Each tutorial phase teaches its own steps, at triggers along the track. Each one's first drones
		// come at its single-drone tutorial, which lets drones be locked from then on.
		var steps = new Dictionary<int, (float x, Action<TutorialTrigger_CSharp> flag)[]>
		{
			{ 3, new (float, Action<TutorialTrigger_CSharp>)[] { (150, t => t.bSwipe = true), (260, t => t.bSingleDrone = true), (1000, t => t.bBoostExplain = true) } },
			{ 4, new (float, Action<TutorialTrigger_CSharp>)[] { (150, t => t.bRocket = true), (260, t => t.bSingleDrone = true), (600, t => t.bHUDexplain = true), (1400, t => t.bMovingPlatform = true), (2500, t => t.bBrakeExplain = true) } },
			{ 5, new (float, Action<TutorialTrigger_CSharp>)[] { (260, t => t.bSingleDrone = true), (700, t => t.bMultipleDrones = true), (950, t => t.bRamp = true), (1950, t => t.bAccletron = true) } },
		};
		foreach (var step in steps[scene])
		{
			step.flag(Trigger<TutorialTrigger_CSharp>("Tutorial Trigger", step.x, 4, 40, 40));
		}
	}

	// The track runs along +x; lanes are at z = 8, 0 and -8.
	static void Track()
	{
		Trigger<PhaseStart_CSharp>("Phase Start", 0, 20, 40, 40);

		var road = Obj("Bridge Road Straight Collider", null, 2000, -8, 0);
		Box(road, 4400, 8, 24);
		foreach (float z in new[] { 14f, -14f })
			Obj("Bridge Road Straight Side Collider", null, 2000, -4, z).AddComponent<BoxCollider>().size = new Vector3(4400, 8, 4);

		DroneOutlet(300);
		LockRamp(1050);
		JumpRamp(760);
		Wall(950);
		Barrel(1150);
		Spikes(1300);
		MovingPlatform(1500);
		Trigger<Sand_CSharp>("Sand Patch", 1750, 100, 10, 24).bIsSand = true;
		var top = Obj("Sewer Top", null, 1850, 30, 0);
		Box(top, 100, 4, 24);
		Add<SewerTopCollider_CSharp>(top);
		var acid = Obj("Acid Pool", null, 1420, 0, -8);
		acid.tag = "Dangerous Surface";
		Box(acid, 40, 4, 6, true);
		Acceltron(2050);
		// The twister's stretch: it spawns behind the bike, gets ahead while oil holds the bike back,
		// and stops to throw its grenades before it jumps lanes.
		Trigger<TwisterTrigger_CSharp>("Twister Trigger", 2300, 10, 40, 40).twisterPrefab = TwisterPrefab().transform;
		Trigger<Sand_CSharp>("Oil Patch", 2500, 300, 10, 24).bIsOil = true;
		Trigger<TwisterJumpTrigger>("Twister Jump Trigger", 3000, 20, 60, 40);
		Trigger<CheckPoint_CSharp>("Check Point", 2700, 4, 40, 40);
		Section();

		Trigger<PhaseEnd_CSharp>("Phase End", 3300, 4, 40, 40);
		Trigger<StopCameraFollow_CSharp>("Kill Zone", 3360, 20, 60, 60);
	}

	// A trigger volume across the track at x, with the script that answers it.
	static T Trigger<T>(string name, float x, float sx, float sy, float sz) where T : Component
	{
		var g = Obj(name, null, x, 0, 0);
		Box(g, sx, sy, sz, true);
		return Add<T>(g);
	}

	static GameObject DronePrefab()
	{
		var drone = Obj("Drone");
		Body(drone);
		Box(drone, 3, 2, 3);
		Audio(drone);
		Art(Add<DroneCollision_CSharp>(drone)).obstacleExplosion = Explosion("Drone Explosion");
		Add<DroneMovement_CSharp>(drone);
		Obj("DroneGlow", drone.transform);
		Add<HaloGlow_CSharp>(drone).swapTime = 0.5f;
		Add<PropellerControl_CSharp>(Obj("Propeller", drone.transform, 0, 1, 0));
		var mount = Obj("Gun Mount", drone.transform, 0, -1, 0);
		var gun = Obj("Drone Gun", mount.transform);
		Audio(gun);
		Obj("Barrel", gun.transform, -1, 0, 0);
		var bullet = Obj("Drone Bullet");
		Body(bullet, mass: 0.02f);
		Box(bullet, 0.5f, 0.5f, 0.5f);
		Host.Prefab(bullet);
		Art(Add<DroneGunOrientation_CSharp>(gun)).prefabDroneBullet = bullet.GetComponent<Rigidbody>();
		return Host.Prefab(drone);
	}

	static void DroneOutlet(float x)
	{
		var outlet = Obj("Drone Outlet", null, x, 0, 0);
		Box(outlet, 10, 40, 40, true);
		Obj("Drone Outlet Point", outlet.transform, 400, 20, 20);
		Add<CreateDrones_CSharp>(outlet).dronePrefab = DronePrefab().transform;
	}

	static void LockRamp(float x)
	{
		var hanger = Obj("Ramp Hanger", null, x, 15, 0);
		Box(hanger, 6, 6, 6, true);
		// The lock ray must reach the ramp's trigger.
		hanger.layer = 0;
		var ramp = Obj("Bridge Bike Ramp 1", hanger.transform, 0, -3, 0);
		Body(ramp, kinematic: true);
		Box(ramp, 6, 1, 6);
		Add<RampCollision_CSharp>(ramp);
		var show = Obj("LockShowObject", hanger.transform);
		Mesh(show);
		Add<LockAnimation_CSharp>(show).lockedMaterial = new Material { name = "locked" };
		Add<RampTrigger_CSharp>(hanger).obstacleExplosion = Explosion("Ramp Explosion");
	}

	// A target in the bikes' lane that the gun shoots away, dropping the jump road onto its stand.
	static void JumpRamp(float x)
	{
		var target = Obj("Jump Target", null, x, 0, 0);
		Box(target, 4, 8, 6, true);
		Add<JumpTrigger_CSharp>(target);
		var stand = Obj("Jump Stand", null, x + 20, -3, 0);
		Box(stand, 10, 2, 6);
		Add<JumpStand_Tag_CSharp>(stand);
		var ramp = Obj("Jump Road", null, x + 20, 10, 0);
		Body(ramp);
		Box(ramp, 10, 1, 6);
		Add<JumpRoadControl_CSharp>(ramp).jumptrigger = target;
	}

	static void Wall(float x)
	{
		var obstacle = Obj("Wall Obstacle", null, x - 60, 0, 0);
		Box(obstacle, 10, 40, 40, true);
		var wall = Obj("Wall", obstacle.transform, 60, 0, 0);
		Box(wall, 2, 24, 24);
		Add<WallCollision_CSharp>(wall);
		for (int i = 0; i < 3; i++)
		{
			var piece = Obj("Wall Piece " + i, wall.transform, 0, i * 3, 0);
			Body(piece, kinematic: true);
			Add<DestroyTimer_CSharp>(piece);
		}
		Add<WallObstacle_CSharp>(obstacle);
	}

	static void Barrel(float x)
	{
		var barrel = Obj("Barrel", null, x, 0, -8);
		barrel.tag = "Barrel";
		Box(barrel, 3, 3, 5);
		Add<LandStationaryObstacle_CSharp>(barrel).obstacleExposionPrefab = Explosion("Barrel Explosion");
	}

	static void Spikes(float x)
	{
		var spikes = Obj("Spikes", null, x, 0, -8);
		Box(spikes, 10, 10, 6, true);
		var board = Obj("Spike Board", spikes.transform, 60, 0, 0);
		for (int i = 0; i < 3; i++) Obj("Spike Pivot", board.transform, i * 2, 0, 0);
		Add<SpikesEnable_CSharp>(spikes);
		var trigger = Obj("Spike Trigger", spikes.transform, 30, 0, 0);
		Box(trigger, 4, 10, 6, true);
		Add<SpikesTrigger_CSharp>(trigger);
		var bed = Obj("Spike Bed", board.transform, 2, 0, 0);
		Box(bed, 8, 4, 6, true);
		Add<SpikeCollider_CSharp>(bed);
		Add<SpikeScale_CSharp>(bed);
	}

	static void MovingPlatform(float x)
	{
		var halo = Obj("Moving Platform halo");
		Mesh(halo);
		Host.Resources["Moving Platform halo"] = Host.Prefab(halo);
		var caution = Obj("Moving Platform Caution");
		Mesh(caution);
		Host.Resources["Moving Platform Caution"] = Host.Prefab(caution);

		var section = Obj("Platform Section", null, x, 0, 0);
		var rig = Obj("Platform Rig", section.transform, 0, 20, 30);
		var platform = Obj("Moving Platform", rig.transform);
		Box(platform, 20, 2, 10);
		Add<MovingPlatform_CSharp>(platform);
		var spawn = Obj("Platform Blocks", section.transform, -100, 0, 0);
		Box(spawn, 10, 40, 40, true);
		for (int i = 0; i < 3; i++) Mesh(Obj("Block " + i, spawn.transform, 100 + i * 10, 25, 30));
		Add<PlatformSpawn_CSharp>(spawn);
		Add<HangingBox_CSharp>(Obj("Hanging Box", section.transform, 40, 30, 20));
	}

	static void Acceltron(float x)
	{
		var acc = Obj("Acceltron", null, x, 0, 0);
		var a = acc.transform;
		foreach (string turret in new[] { "Turret 1", "Turret 2" })
		{
			var t = Obj(turret, a, 0, 0, turret == "Turret 1" ? -14 : 14);
			var rotator = Obj("Base Rotator", t.transform);
			var pivot = Obj("Speed Buster Pivot", rotator.transform);
			var rotorPivot = Obj("Rotor Pivot", pivot.transform);
			var extension = Obj("Rotor Extension", Obj("Rotor Barrel", Obj("Rotor Holder", rotorPivot.transform).transform).transform);
			Obj("Rotor", extension.transform).transform.localScale = new Vector3(0.1f, 0.1f, 0.02f);
			Add<SpeedBuster_CSharp>(rotator);
		}
		// The wall waits under the middle lane near the trigger's end; it rises while the bike rides
		// through, so a bike that is too slow meets it.
		var wall = Obj("Acceltron Wall", a, 40, -30, 0);
		Box(wall, 4, 10, 4);
		var strips = new[] { Obj("Strip 1", wall.transform), Obj("Strip 2", wall.transform), Obj("Strip 3", wall.transform) };
		foreach (var s in strips) Mesh(s);
		Add<AcceltronMove_CSharp>(wall).AcceltronMoveAnimation = strips.Select(s => s.transform).ToArray();
		var block = Obj("Acceltron Road Block", a, 0, 0, 1000);
		Add<Acceltron_Tag_CSharp>(block);
		Box(block, 4, 4, 4);
		var smoke = Obj("Acceltron Smoke");
		Host.Prefab(smoke);
		Add<AcceltronParticles_CSharp>(block).accSmokePrefab = Add<ParticleEmitter>(smoke);
		var trigger = Obj("Acceltron Trigger", a, 0, 0, 0);
		Box(trigger, 100, 20, 24, true);
		Add<AcceltronTrigger_CSharp>(trigger);
	}

	static GameObject TwisterPrefab()
	{
		var twister = Obj("Twister");
		// It falls onto the road from where it spawns.
		Body(twister, mass: 2f).useGravity = true;
		Box(twister, 6, 3, 3);
		var move = Add<TwisterMovement_CSharp>(twister);
		var colliders = new List<WheelCollider>();
		foreach (string n in new[] { "Front Wheel", "Rear Left Wheel", "Rear Right Wheel" })
		{
			var w = Add<WheelCollider>(Obj(n, twister.transform, n == "Front Wheel" ? 2 : -2, -1, n.Contains("Left") ? 1 : n.Contains("Right") ? -1 : 0));
			w.radius = 0.5f;
			colliders.Add(w);
			Add<TwisterWheelAllignment_CSharp>(Obj(n + " Mesh", twister.transform)).CorrespondingCollider = w;
		}
		move.frontWheelCollider = colliders[0];
		move.rearLWheelCollider = colliders[1];
		move.rearRWheelCollider = colliders[2];

		// The projectiles' masses and the guns' rest poses make the shots land on the road behind the
		// twister, in the bike's path.
		var grenade = Obj("Grenade");
		Body(grenade, mass: 10f);
		Box(grenade, 2, 2, 2);
		Add<GrenadeBehaviour_CSharp>(grenade);
		Host.Prefab(grenade);
		Add<GrenadeShoot_CSharp>(Gun("Grenade Gun", twister.transform, new Vector3(0, 84, -30))).GrenadePrefab = grenade.GetComponent<Rigidbody>();

		var purge = Obj("Purge");
		Body(purge, mass: 10f);
		Box(purge, 1, 1, 1);
		var sparkRight = Obj("Spark Right", purge.transform);
		// Each spark meets a side of the road; the shock, stretched back from the right side, spans the road.
		Box(sparkRight, 1, 1, 1, true);
		var scale = Obj("PurgeScalePivot", sparkRight.transform, 0, 2, 0);
		var shock = Obj("Purge Shock", scale.transform, 0, 0, 0.5f);
		// The shock's collider is on only while the shock pulses.
		Box(shock, 1, 1, 1, true).enabled = false;
		Mesh(shock);
		Add<PurgeShockActivate_CSharp>(shock);
		Add<PurgeActivate_CSharp>(sparkRight).speed = 40f;
		var sparkLeft = Obj("Spark Left", purge.transform);
		Box(sparkLeft, 1, 1, 1, true);
		Add<PurgeActivate_CSharp>(sparkLeft).speed = -40f;
		var behaviour = Add<PurgeBehaviour_CSharp>(purge);
		behaviour.sparkRight = sparkRight.transform;
		behaviour.sparkLeft = sparkLeft.transform;
		Add<ShockMove_CSharp>(Obj("Shock Glow", purge.transform)).gameObject.AddComponent<MeshRenderer>();
		Host.Prefab(purge);
		Add<PurgeShoot_CSharp>(Gun("Purge Gun", twister.transform, new Vector3(0, 75, 10))).PurgePrefab = purge.GetComponent<Rigidbody>();
		return Host.Prefab(twister);
	}

	// A gun above the twister; its rest pose turns the aimed barrel back along the road, a little up.
	static GameObject Gun(string name, Transform parent, Vector3 rest)
	{
		var gun = Obj(name, parent, 0, 3, 0);
		gun.transform.localRotation = Quaternion.Euler(rest);
		var arm = Obj("Arm Krank Outer Pivot", gun.transform);
		var pivot = Obj("Gun Pivot", arm.transform);
		Obj("Barrel", pivot.transform, 1, 0, 0);
		return gun;
	}

	// A track section that streams in the next one at its "Level End" and cleans itself up.
	static GameObject SectionObject(string name, float x)
	{
		var section = Obj(name, null, x, 0, 0);
		var trigger = Obj("Section Trigger", section.transform);
		Box(trigger, 10, 40, 40, true);
		Add<Choose_Section_CSharp>(trigger);
		Obj("Level End", section.transform, 200, 0, 0);
		var clean = Obj("Clean Up", section.transform, 20, 0, 0);
		Box(clean, 10, 40, 40, true);
		Add<Clean_Up_CSharp>(clean);
		var debris = Obj("Debris", section.transform, 60, 0, 30);
		Mesh(debris);
		Add<PositionDestruction_CSharp>(debris);
		var arrows = Obj("Road Arrows", section.transform, 100, -3, 0);
		Mesh(arrows);
		Add<TexMoveAnim_CSharp>(arrows);
		return section;
	}

	static void Section()
	{
		var a = Host.Prefab(SectionObject("Section A", 0));
		var b = Host.Prefab(SectionObject("Section B", 0));
		var sections = new[] { a.transform, b.transform };
		foreach (var prefab in sections)
			prefab.Find("Section Trigger").GetComponent<Choose_Section_CSharp>().phase1Sections = sections;
		UnityEngine.Object.Instantiate(a, new Vector3(2450, 0, 0), Quaternion.identity).name = "Section A";
	}

	// ---- the audio demo ----

	static void AudioDemoScene()
	{
		Camera("Main Camera", 0, 1, -15);
		var explosion = Obj("Explosion");
		Add<ParticleSystem>(explosion).duration = 0.5f;
		Add<MA_DestroyFinishedParticle>(explosion);
		Host.Prefab(explosion);

		var enemy = Obj("Enemy");
		Body(enemy);
		Box(enemy, 1, 1, 1);
		Add<MA_EnemyOne>(enemy).ExplosionParticlePrefab = explosion;
		Host.Prefab(enemy);

		var laser = Obj("Laser");
		Body(laser);
		Box(laser, 0.2f, 1, 1);
		Add<MA_Laser>(laser);
		Host.Prefab(laser);

		var player = Obj("Player", null, 0, -4, 0);
		Body(player);
		Box(player, 1, 1, 1);
		Add<MA_PlayerControl>(player).ProjectilePrefab = laser;
		Add<MA_PlayerSpawnerControl>(Obj("Player Spawner")).Player = player;
		Add<MA_EnemySpawner>(Obj("Enemy Spawner", null, 0, 6, 0)).Enemy = enemy;
		Add<MA_TestUI>(Obj("UI"));
	}
}
