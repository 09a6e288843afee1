// The level's mechanisms, one of each, along the ball's path (+z at x 0: the upper floor to z 20,
// the lower one from there), with the props they move, show, play or reset, and the overlays.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Places a named object at (x, y, z) under parent; drawn false leaves out the Renderer, as for
	/// the cameras, the light and the animated objects below.
	/// </summary>
	static GameObject Prop(string name, GameObject parent, float x, float y, float z, bool drawn = true)
	{
		var go = Make(name, parent);
		go.transform.position = new Vector3(x, y, z);
		if (drawn)
			Add<Renderer>(go);
		return go;
	}

	static GameObject Animated(string name, GameObject parent, float x, float z)
	{
		// Half a unit above the floor's top at z: at z 28 Floor gives -2, so y is -1.5; at z 7 it
		// gives 0, so y is 0.5.
		var go = Prop(name, parent, x, Floor(z) + 0.5f, z, false);
		Add<Animation>(go);
		return go;
	}

	// A trigger across the path at z, on the floor there.
	static GameObject Across(string name, GameObject parent, float z, float depth = 1)
	{
		// Eight wide like the floors and two tall, standing on the floor at z: at z 3 it spans y 0
		// to 2, at z 22 it spans y -2 to 0.
		return Box(name, parent, new Vector3(0, Floor(z) + 1, z), new Vector3(8, 2, depth), true);
	}

	/// <summary>
	/// Returns the same object, so the call can wrap Across or Make and pass the result on.
	/// </summary>
	static GameObject Sound(GameObject go)
	{
		Add<AudioSource>(go);
		return go;
	}

	static partial void Mechanisms(int n, GameObject root)
	{
		// Level makes the ball, active, before it calls this, so the ball is there to be found by
		// name.
		var ball = GameObject.Find("Bolondro");

		// Upper floor: a blower, the first checkpoint's flags, sound triggers, conveyor arrows, a
		// switch, props that turn or play, a camera switcher.
		Add<ToberaController>(Across("Tobera", root, 3, 2));
		// Level made the checkpoints under this root, and the flags go on whichever is found
		// first; the two lines below need at least one checkpoint in the level's settings.
		var checkpoint = (CheckPointController)root.GetComponentInChildren(typeof(CheckPointController));
		checkpoint.showObject = Prop("BanderaVerde", root, -3.5f, 0.5f, 5.5f);
		checkpoint.hideObject = Prop("BanderaRoja", root, -3.5f, 0.5f, 6.5f);
		Add<SoundTrigger_Enter>(Sound(Across("SonidoEntrada", root, 5)), s => s.disparador = ball);
		Add<SoundTrigger_Exit>(Sound(Across("SonidoSalida", root, 8)), s => s.disparador = ball);
		var arrows = Across("Flechas", root, 13, 2);
		arrows.transform.eulerAngles = new Vector3(0, -90, 0);
		Add<Renderer>(arrows);
		Add<flachasazules>(arrows, f => f.fuerza = 10);
		var sw = Across("Interruptor", root, 16);
		Add<AutoReset>(sw);
		var sparks = Animated("Chispas", sw, 3.5f, 16);
		Add<RunSoundAndAnimation>(sparks, r => r.soundFX = Sound(Make("SonidoChispas", sw)));
		// The new bridge at x 3.5 and the old one at x -3.5, both at z 17 just past the switch,
		// are given as its show and hide objects, with the switch's sparks as its particles.
		Add<SwitchController>(sw, s =>
		{
			s.showObject = Prop("PuenteNuevo", root, 3.5f, 0.5f, 17);
			s.hideObject = Prop("PuenteViejo", root, -3.5f, 0.5f, 17);
			s.particles = sparks;
		});
		Add<Rotate>(Prop("Molinete", root, 3.5f, 0.5f, 6));
		var wheel = Animated("Rueda", root, 3.5f, 7);
		Add<RuedaConfig>(wheel);
		Add<AnimLooper>(wheel);
		Add<SyncSound>(Sound(Animated("Martillo", root, -3.5f, 7)), s => s.pitchFactor = 0.2f);
		// Beside the path near the upper floor's end, turned 30 degrees down and 20 toward +x; the
		// trigger at z 18.5, just before the step at z 20, names this camera with time 2.
		var camera1 = Prop("Camara1", root, 4, 4, 14, false);
		camera1.transform.eulerAngles = new Vector3(30, 20, 0);
		Add<CameraController1>(camera1, c => c.target = ball);
		var target1 = Add<Camera>(camera1);
		Add<CameraSwitcher1>(Across("CambioCamara1", root, 18.5f), s => { s.targetCamera = target1; s.time = 2; });

		// Lower floor: a second switcher, Bautista, the buttons, the evil ball on a side floor, a bell.
		var camera2 = Prop("Camara2", root, 0, 2, 16, false);
		camera2.transform.eulerAngles = new Vector3(20, 0, 0);
		var target2 = Add<Camera>(camera2);
		// The second switcher stands at z 22, just past the step, and names the camera made at (0,
		// 2, 16).
		Add<CameraSwitcher2>(Across("CambioCamara2", root, 22), s => { s.targetCamera1 = target2; s.time = 2; });
		// On the lower floor: y -1.5 is half a unit above its top at -2, as Animated places
		// things.
		var bautista = Prop("Bautista", root, -3, -1.5f, 26);
		Add<Seguirbautista>(bautista);
		Add<RestauraBola>(Animated("RestauraBola", root, -3.5f, 25), r => r.bola = bautista);
		var button1 = Across("Boton1", root, 28);
		Add<AutoReset>(button1);
		Add<boton1n11>(button1, b =>
		{
			b.railnew03anim = Animated("railnew03anim", root, 3.5f, 28);
			b.railObject = Prop("Rail3", root, 3.5f, -1.5f, 29);
			b.enganche3 = Animated("enganche3", root, 3.5f, 30);
		});
		var button2 = Across("Boton2", root, 32);
		Add<AutoReset>(button2);
		Add<boton2n11>(button2, b =>
		{
			b.railnew02anim = Animated("railnew02anim", root, 3.5f, 32);
			b.railObject = Prop("Rail2", root, 3.5f, -1.5f, 33);
			b.enganche2 = Animated("enganche2", root, 3.5f, 34);
		});
		// A moving piece just off the main floor's left edge: the floor spans x -4 to 4, this one
		// x -6 to -4 and z 35 to 37, on layer 8 like the floors. Add returns the Animation, hence
		// .gameObject.
		Add<Animation>(Box("Suelo_mov_lateral3", root, new Vector3(-5, -2.5f, 36), new Vector3(2, 1, 2))).gameObject.layer = 8;
		Add<boton3n11>(Across("Boton3", root, 36));
		// The side floor spans x -12 to -4 and z 38 to 46, meeting the main floor's left edge; the
		// evil ball starts at its middle, half a unit above its top.
		Box("SueloLateral", root, new Vector3(-8, -2.5f, 42), new Vector3(8, 1, 8)).layer = 8;
		var evil = Prop("BolaSangrienta", root, -8, -1.5f, 42);
		Add<Rigidbody>(evil, r => r.drag = 1);
		Add<SphereCollider>(evil);
		Add<EvilBallController>(evil);
		Add<AutoReset>(evil);
		// The shadow is a child of the evil ball, made at the ball's own position.
		Add<ShadowControllerCalnonix>(Prop("SombraBola", evil, -8, -1.5f, 42));
		Add<FXController>(Sound(Across("Campana", root, 42)), f => f.playOnEveryTrigger = true);
		// Add returns the Light, whose gameObject then takes LightRotate.
		Add<LightRotate>(Add<Light>(Prop("Luz", root, 0, 4, 30, false)).gameObject);

		// HD materials, the texture library, what the Windows build keeps or drops.
		var metal = new Material { name = "Metal" };
		// Add returns the Renderer, so the wall is placed through its transform, at x -4.5 beyond
		// the floor's left edge; MaterialSwitcher gets this same Material object.
		Add<Renderer>(Make("Pared", root), r => r.sharedMaterial = metal).transform.position = new Vector3(-4.5f, 0.5f, 10);
		Add<MaterialSwitcher>(Make("MaterialSwitcher", root), m => { m.material = metal; m.materialHD = new Material { name = "Metal HD" }; });
		var library = Make("TextureLibrary", root);
		// The texture sets exist as children before TextureLibrary is added to their parent.
		foreach (var id in new[] { "wood", "metal" })
			Add<TextureSet>(Make("Texture_" + id, library), t => t.id = id);
		Add<TextureLibrary>(library);
		// SoloMac clears windows, SoloOrdenador clears android and SoloMoviles clears both windows
		// and mac in one chained assignment; every other flag keeps its default.
		Add<ActiveOnTarget>(Make("SoloMac", root), a => a.windows = false);
		Add<ActiveOnTarget>(Make("SoloOrdenador", root), a => a.android = false);
		var mobile = Make("SoloMoviles", root);
		Make("Cartel", mobile);
		Add<ActiveRecursivelyOnTarget>(mobile, a => a.windows = a.mac = false);
		Add<ActiveOnEditor>(Make("Ayudas", root));

		// These two go at the scene's top, not under the level's root.
		Add<Stats>(Make("Stats"));
		Add<BetaKit>(Make("BetaKit"));
	}
}
