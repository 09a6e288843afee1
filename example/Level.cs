// The level scene "Nivel1".."Nivel18". Objects are made in the order they must wake and start: the
// ball before what asks PlayerController for it; the music before the camera that holds it
// (CameraController2 turns its camera off in Awake); the checkpoints before the HUD (Checkpoints
// lays them out in Start) and both before LevelStart, whose Start slides the HUD in.
// The path runs along +z: an upper floor (top y 0) to z 20, a step down to a lower one (top y -2)
// to z 56, the goal at z 50; leaving the floor's sides drops the ball out of the death box.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class Scenes
{
	static float Floor(float z) { return z < 20 ? 0 : -2; }

	static GameObject Box(string name, GameObject parent, Vector3 center, Vector3 size, bool trigger = false)
	{
		var go = Make(name, parent);
		go.transform.position = center;
		Add<BoxCollider>(go, b => { b.size = size; b.isTrigger = trigger; });
		if (!trigger)
			Add<Renderer>(go, r => r.size = size);
		return go;
	}

	// Mechanisms.cs adds the level's mechanisms under the level's root.
	static partial void Mechanisms(int n, GameObject root);

	static void Level(int n)
	{
		Add<c>(Make("c"));
		Add<LevelReset>(Make("LevelReset"));

		var ball = Make("Bolondro");
		ball.transform.position = new Vector3(0, 0.5f, 0);
		Add<Rigidbody>(ball, r => { r.mass = 5; r.drag = 1; });
		Add<SphereCollider>(ball);
		Add<Renderer>(ball);
		Add<PlayerController>(ball);
		var hit = Make("HitParticles");
		Add<ParticleSystem>(hit);
		Add<DamageController>(ball, d => d.particles = hit);
		Add<BallFXController>(ball);
		Add<Trackpad>(ball);
		Add<ExcludeFromAreas>(ball);
		var trail = Make("Trail");
		Add<ParticleSystem>(trail);
		Add<Renderer>(trail);
		Add<BolondroTrailController>(trail);
		Add<ExcludeFromAreas>(trail);
		var death = Make("BolondroDeath");
		Add<Animation>(death);
		var explosion = Make("Explosion", death);
		Add<ParticleEmitter>(explosion);
		Add<BolondroDeath>(death, d => { d.explosion = explosion; d.trail = trail; });
		var projector = Make("Projector");
		Add<Projector>(projector);
		Add<ProjectorController>(projector);
		Add<ShadowController>(Make("Shadow"), s => s.target = ball);

		var level = Make("Level");
		Box("Suelo1", level, new Vector3(0, -0.5f, 7.5f), new Vector3(8, 1, 25)).layer = 8;
		Box("Suelo2", level, new Vector3(0, -2.5f, 38), new Vector3(8, 1, 36)).layer = 8;
		// Obstacles named as DamageController knows them: the box and the nut only sound, the hammer's
		// head takes ten times the speed it is hit at; rolling down the step is a hard landing.
		Box("Caja", level, new Vector3(2.5f, 0.5f, 10), Vector3.one);
		Box("Tuerca", level, new Vector3(-2.5f, -1.5f, 30), Vector3.one);
		Box("martillo.martillo0", level, new Vector3(2.5f, -1.5f, 28), Vector3.one);
		int count = GameSettings.instance.GetSettingsForLevel(n).checkpoints;
		for (int i = 0; i < count; i++)
		{
			float z = 6 + 38f * i / (count - 1);
			var cp = Box("CheckPoint" + (i + 1), level, new Vector3(0, Floor(z) + 1, z), new Vector3(8, 2, 1), true);
			var particles = Make("Particles", cp);
			Add<ParticleSystem>(particles);
			Add<Animation>(particles);
			Add<CheckPointController>(cp, c => c.particles = particles);
		}
		var goal = Box("Goal", level, new Vector3(0, -1, 50), new Vector3(2, 2, 2), true);
		var goalParticles = Make("GoalParticles", goal, false);
		Add<ParticleSystem>(goalParticles);
		var border = Make("Border", goal);
		Add<Renderer>(border);
		Add<Animation>(border);
		Add<GoalAnimation>(border);
		Add<GoalController>(goal, g => { g.particles = goalParticles; g.border = border; });
		Add<AudioSource>(goal);
		Add<FXController>(goal, f => f.playOnFirstTrigger = true);
		Add<DeathController>(Box("Death", level, new Vector3(0, 7.5f, 25), new Vector3(40, 25, 80), true));
		Add<AreaController>(Box("Area1", level, new Vector3(0, 0, 8.5f), new Vector3(20, 20, 31), true), a => a.visibleAtStart = true);
		Add<AreaController>(Box("Area2", level, new Vector3(0, 0, 38), new Vector3(20, 20, 40), true));

		// The on-screen keys wake and update before the controllers: BallController_VKeys moves by
		// what VKeys read, then BallController_Keys reads the real keyboard.
		var right = Add<VKeys>(Make("VKeysR"), k => k.leftHanded = false).gameObject;
		var left = Add<VKeys>(Make("VKeysL")).gameObject;
		var controllers = Make("Controllers");
		Add<BallController_VKeys>(controllers, c => { c.target = ball; c.frontendR = right; c.frontendL = left; });
		Add<BallController_Keys>(controllers, c => c.target = ball);
		Add<BallController_Mouse>(controllers, c => c.target = ball);
		Add<BallController_VTouchpad>(controllers, c => c.target = ball);
		Add<BallController_Accelerometer>(controllers, c => c.target = ball);

		var music = Music(null, false);
		Add<AudioController>(music.gameObject);
		var camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 3.5f, -6);
		camera.transform.eulerAngles = new Vector3(20, 0, 0);
		Add<Camera>(camera);
		Add<CameraController2>(camera);
		music.transform.parent = camera.transform;

		var hud = Make("HUD");
		// Timer's pause button is its texture less 60 pixels each way, 45 above the screen: the art is
		// given a size that leaves a button to click.
		var timer = Add<Timer>(Make("Timer", hud), t =>
		{
			t.pauseOnTexture = new Texture2D(180, 180) { name = "Timer.pauseOnTexture" };
			t.pauseOffTexture = new Texture2D(180, 180) { name = "Timer.pauseOffTexture" };
		});
		var energy = Add<Energy>(Make("Energy", hud));
		var checkpoints = Add<Checkpoints>(Make("Checkpoints", hud));
		Add<HUD>(hud, h => { h.timer = timer; h.energy = energy; h.checkpoints = checkpoints; });
		Add<Countdown>(Make("Countdown"));
		Add<Teletype>(Make("Teletype"));
		Add<FXPlayQueue>(Make("FXPlayQueue"));
		MenuSystem2(Make("MenuSystem2"));
		var flyby = Make("FlybyCamera");
		flyby.transform.position = new Vector3(0, 15, -15);
		flyby.transform.eulerAngles = new Vector3(40, 0, 0);
		var activator = Make("Activator", flyby);
		activator.transform.position = new Vector3(0, 3, 0);
		Add<SphereCollider>(activator, s => s.isTrigger = true);
		Add<Rigidbody>(activator, r => r.isKinematic = true);
		var flybyCamera = Add<Camera>(flyby);
		Add<LevelStart>(Make("LevelStart"), l => l.flybyCamera = flybyCamera);

		Mechanisms(n, level);
	}

	static void MenuSystem2(GameObject go)
	{
		var pause = Woken("PauseMenu", go, menu =>
		{
			string[] ids = { "PAUSE_RESUME", "PAUSE_OPTIONS", "PAUSE_EXIT", "REPEAT" };
			for (int i = 0; i < ids.Length; i++)
				Option<MenuOption1>(menu, ids[i], i);
		});
		var failed = Woken("FailedMenu", go, menu =>
		{
			Option<MenuOption1>(menu, "REPEAT", 0);
			Option<MenuOption1>(menu, "EXIT", 1);
		});
		var completed = Woken("CompletedMenu", go, menu =>
		{
			Option<MenuTitle>(menu, "COMPLETED_TITLE", 0);
			Option<MenuSubtitle>(menu, "COMPLETED_SUBTITLE", 1);
			Option<MenuOption4>(menu, "TIME", 2);
			Option<MenuOption5>(menu, "CHECKPOINTS", 3);
			Option<MenuOption1>(menu, "REPEAT", 4);
			Option<MenuOption1>(menu, "NEXT", 5);
			Icons(Option<MenuOption2>(menu, "EXIT", 6, o => { o.bottomAligned = true; o.oddOption = true; }), "ExitArrow");
		});
		var options = OptionsMenu(go);
		Add<MenuSystem2>(go, m =>
		{
			m.pauseMenu = pause;
			m.optionsMenu = options;
			m.failedMenu = failed;
			m.completedMenu = completed;
		});
	}

	// A menu that wakes with the scene, as MenuSystem2 reads its options before it shows it (and
	// Game.RestartLevel reaches MenuSubtitle.instance). Its options are made before the Menu's object,
	// so that they wake before the Menu lays them out, as they do when a menu is switched on.
	static Menu Woken(string name, GameObject parent, Action<Menu> options)
	{
		var made = NewMenu(name, null);
		options(made);
		var menu = Add<Menu>(Make(name, parent));
		foreach (Transform t in made.transform)
			t.parent = menu.transform;
		Object.DestroyImmediate(made.gameObject);
		return menu;
	}
}
