/*
 * Tests of the level's moving parts and of the visibility helpers. The level tests drive the ball
 * with RollTo, which keeps it in a lane clear of the obstacles and stops once it is past a given
 * z. At each stop they check sounds, material alphas, animations and velocities. Each check
 * depends on the stops coming in order along the level. The last three tests skip Level1 and build
 * their own objects with Make and Add on the menu scene, so each exercises one component alone.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

public class MechanismTests
{
	static Vector3 Ball { get { return PlayerController.instance.Target().transform.position; } }
	static Rigidbody Body { get { return PlayerController.instance.Target().rigidbody; } }

	// Rolls the ball forward until it is past z, steering it back to the lane at x 1.2 (clear of
	// the obstacles).
	static void RollTo(Play play, float z)
	{
		// Each 0.05-second hold steers right when x is below 0.9, left when it is above 1.5, and
		// straight up otherwise. The 300-step cap means a ball that stops short fails the checks
		// that follow instead of hanging the test.
		for (int i = 0; i < 300 && Ball.z < z; i++)
			play.Do("hold " + (Ball.x < 0.9f ? "Right" : Ball.x > 1.5f ? "Left" : "Up") + "Arrow 0.05");
	}

	static bool Playing(string name) { return GameObject.Find(name).audio.isPlaying; }

	[Fact]
	public void TheUpperFloorBlowsPlaysPushesSwitchesAndTurnsTheCamera()
	{
		using var play = LevelTests.Level1();
		GameObject shown = GameObject.Find("PuenteNuevo"), hidden = GameObject.Find("PuenteViejo"), flag = GameObject.Find("BanderaVerde");
		// The green flag starts fully transparent. Past z 9.2 it is partly faded in, and the red
		// flag's alpha is its complement to three decimals.
		Assert.Equal(0, flag.renderer.material.color.a);
		RollTo(play, 2.8f);
		// Speed along z is sampled and must have grown five frames later, which shows the blower
		// pushing.
		float v = Body.velocity.z;
		play.Do("frames 5");
		Assert.True(Body.velocity.z > v, "blower");
		// The entry sound starts only once the ball passes z 4.2, and the exit sound only past z
		// 9.2.
		Assert.False(Playing("SonidoEntrada"));
		RollTo(play, 4.2f);
		Assert.True(Playing("SonidoEntrada"));
		Assert.False(Playing("SonidoSalida"));
		RollTo(play, 9.2f);
		Assert.True(Playing("SonidoSalida"));
		Assert.InRange(flag.renderer.material.color.a, 0.1f, 0.9f);
		Assert.Equal(1 - flag.renderer.material.color.a, GameObject.Find("BanderaRoja").renderer.material.color.a, 3);
		RollTo(play, 12.5f);
		v = Body.velocity.z;
		play.Do("frames 5");
		Assert.True(Body.velocity.z > v, "arrows");
		// The arrows' texture offset must have scrolled in x.
		Assert.True(GameObject.Find("Flechas").renderer.material.GetTextureOffset("_MainTex").x > 0);
		var sparks = GameObject.Find("Interruptor").transform.Find("Chispas").gameObject;
		// The sparks stay inactive until the ball passes the switch near z 15.2, and then play
		// with their sound.
		Assert.False(sparks.activeSelf);
		Assert.Equal(0, shown.renderer.material.color.a);
		RollTo(play, 15.2f);
		Assert.True(sparks.activeSelf && sparks.animation.isPlaying && Playing("SonidoChispas"));
		RollTo(play, 18.2f);
		play.Do("wait 0.5");
		var rig = CameraController2.instance.CamRef().transform;
		// Past z 18.2 the camera rig turns to a yaw between 1 and 19 degrees while the new bridge
		// fades in over the old one. Past z 22.2 the rig settles at 20 degrees of pitch with no
		// yaw.
		Assert.InRange(rig.eulerAngles.y, 1, 19);
		Assert.InRange(shown.renderer.material.color.a, 0.1f, 0.9f);
		Assert.Equal(1 - shown.renderer.material.color.a, hidden.renderer.material.color.a, 3);
		RollTo(play, 22.2f);
		play.Do("wait 2.5");
		Assert.True(Quaternion.Angle(rig.rotation, Quaternion.Euler(20, 0, 0)) < 0.1f);
	}

	/// <summary>
	/// Searches every object the host holds, inactive ones included: Bautista is found here while
	/// it is not active.
	/// </summary>
	static GameObject Get(string name) { return Host.Objects.First(o => o.name == name); }

	[Fact]
	public void TheLowerFloorShowsItsAreaAndItsButtonsStartWhatTheyHoldUntilTheRestart()
	{
		using var play = LevelTests.Level1();
		GameObject arrows = Get("Flechas"), bautista = Get("Bautista"), rail = Get("Rail3");
		// Flechas belongs to area 1 and Bautista to area 2. Bautista starts hidden and only
		// appears once the ball reaches its area.
		Assert.Equal(1, arrows.GetComponent<AreaItem>().mask);
		Assert.Equal(2, bautista.GetComponent<AreaItem>().mask);
		Assert.False(bautista.activeSelf);
		bautista.transform.position += Vector3.forward * 3;
		RollTo(play, 18.2f);
		Assert.True(bautista.activeSelf && arrows.activeSelf);
		Assert.Equal(26, bautista.transform.position.z);
		Assert.True(Get("RestauraBola").animation.isPlaying);
		var border = Get("Border").transform;
		var turned = border.rotation;
		// Within three frames of reaching z 18.2, the border must have turned by more than 5
		// degrees.
		play.Do("frames 3");
		Assert.True(Quaternion.Angle(turned, border.rotation) > 5);
		RollTo(play, 25);
		Assert.False(arrows.activeSelf);
		RollTo(play, 27.6f);
		Assert.True(Get("railnew03anim").animation.isPlaying && Get("enganche3").animation.isPlaying);
		// The rail's renderer is off when its animation starts and back on within 0.6 seconds.
		Assert.False(rail.renderer.enabled);
		play.Do("wait 0.6");
		Assert.True(rail.renderer.enabled);
		RollTo(play, 31.6f);
		Assert.True(Get("railnew02anim").animation.isPlaying);
		RollTo(play, 35.6f);
		Assert.True(Get("Suelo_mov_lateral3").animation.isPlaying);
		RollTo(play, 41.6f);
		Assert.True(Playing("Campana"));
		// Pausing and pressing Backspace restarts the level. The rail is hidden, the arrows are
		// shown, Bautista is hidden again, and the bridges go back to the new one at alpha 0 and
		// the old one at 1.
		play.Do("key P", "wait 1", "key Backspace", "wait 3");
		Assert.False(rail.renderer.enabled);
		Assert.True(arrows.activeSelf);
		Assert.False(bautista.activeSelf);
		Assert.Equal(0, Get("PuenteNuevo").renderer.material.color.a);
		Assert.Equal(1, Get("PuenteViejo").renderer.material.color.a);
	}

	static string Energy(Play play) { return play.Labels.First(l => l.EndsWith("%")); }

	[Fact]
	public void TheEvilBallWakesNearTheBallRoamsOverTheFloorAttacksAndGoesBackOnRestart()
	{
		using var play = LevelTests.Level1();
		// A fixed seed makes the evil ball's roaming the same from run to run.
		Random.seed = 7;
		var evil = Get("BolaSangrienta");
		RollTo(play, 38);
		Assert.Equal(new Vector3(-8, -1.5f, 42), evil.transform.position);
		string energy = Energy(play);
		// Chases the evil ball along the larger axis of the gap, one 0.05-second step at a time,
		// until energy changes or 300 steps pass. The evil ball must stay at height -1.5 the whole
		// time.
		for (int i = 0; i < 300 && Energy(play) == energy; i++)
		{
			var d = evil.transform.position - Ball;
			play.Do("hold " + (Mathf.Abs(d.x) > Mathf.Abs(d.z) ? (d.x < 0 ? "Left" : "Right") : (d.z < 0 ? "Down" : "Up")) + "Arrow 0.05");
			Assert.Equal(-1.5f, evil.transform.position.y, 2);
		}
		Assert.NotEqual(energy, Energy(play));
		Assert.NotEqual(new Vector3(-8, -1.5f, 42), evil.transform.position);
		var shadow = evil.transform.Find("SombraBola").position;
		Assert.Equal(evil.transform.position.x, shadow.x, 3);
		// The shadow sits under the evil ball in x, at y -2.05, which is 0.55 below it.
		Assert.Equal(-2.05f, shadow.y, 3);
		play.Do("key P", "wait 1", "key Backspace", "wait 2");
		Assert.Equal(new Vector3(-8, -1.5f, 42), evil.transform.position);
	}

	[Fact]
	public void PropsTurnAndPlayAndTheLevelTakesHdMaterialsTexturesAndTheWindowsObjects()
	{
		// Before waking, Pared gets two material slots that share one material. After the level
		// loads, both slots must read Metal HD.
		using var play = LevelTests.Level1(null, false, go => { if (go.name == "Pared") go.renderer.sharedMaterials = new[] { go.renderer.sharedMaterial, go.renderer.sharedMaterial }; });
		Transform mill = Get("Molinete").transform, light = Get("Luz").transform;
		Quaternion millStart = mill.rotation, lightStart = light.rotation;
		play.Do("wait 1");
		Assert.True(Quaternion.Angle(millStart, mill.rotation) > 10 && Quaternion.Angle(lightStart, light.rotation) > 10);
		var wheel = Get("Rueda").animation;
		foreach (AnimationState state in wheel)
			Assert.Equal(3, state.speed);
		wheel.Play();
		play.Do("wait 0.2");
		wheel.SendMessage("ResetAnimation");
		play.Do("wait 0.2");
		Assert.True(wheel.isPlaying);
		var hammer = Get("Martillo");
		hammer.SendMessage("sonidoPlay");
		Assert.True(hammer.audio.isPlaying);
		// The hammer's sound plays with a pitch between 0.9 and 1.1.
		Assert.InRange(hammer.audio.pitch, 0.9f, 1.1f);
		Assert.Equal(new[] { "Metal HD", "Metal HD" }, Get("Pared").renderer.materials.Select(m => m.name));
		Assert.Equal("Texture_wood.texture", TextureLibrary.instance.GetTexture("wood").name);
		// An unknown texture id gives null and logs an error line.
		Assert.Null(TextureLibrary.instance.GetTexture("stone"));
		Assert.Contains("error: No texture with id 'stone' found.", play.Log);
		// The platform-only objects start inactive, except SoloOrdenador. Activating SoloMoviles
		// recursively also reaches Cartel, which then counts as active in the hierarchy.
		Assert.False(Get("SoloMac").activeSelf || Get("SoloMoviles").activeSelf || Get("Cartel").activeSelf);
		var mobile = Get("SoloMoviles");
		mobile.GetComponent<ActiveRecursivelyOnTarget>().SetActiveRecursively(mobile.transform, true);
		Assert.True(Get("Cartel").activeInHierarchy);
		Assert.True(Get("SoloOrdenador").activeSelf);
	}

	// An object with a renderer (and a box collider) at a point of the current scene.
	static GameObject Prop(string name, float x)
	{
		var go = Make(name);
		go.transform.position = new Vector3(x, 0, 0);
		Add<Renderer>(go);
		Add<BoxCollider>(go);
		return go;
	}

	[Fact]
	public void TrackpadControllerPushesTheBallAsTheMouseMoves()
	{
		using var play = new Play();
		play.Do("wait 4");
		Add<Camera>(Make("Camera")).tag = "MainCamera";
		var ball = Make("Ball");
		Add<Rigidbody>(ball);
		Add<PlayerController>(ball);
		// Made inactive so that target can be set before the controller wakes, then activated.
		var go = Make("Trackpad", null, false);
		Add<BallController_Trackpad>(go, t => t.target = ball);
		go.SetActive(true);
		// Mouse moves before Game.started leave the ball still. Once the game has started, a move
		// of +100 in x and +50 in y must give positive x and z velocity.
		play.Do("mouse 700 450", "frames 2");
		Assert.Equal(Vector3.zero, ball.rigidbody.velocity);
		Game.instance.started = true;
		play.Do("mouse 800 500", "frames 2");
		Assert.True(ball.rigidbody.velocity.x > 0 && ball.rigidbody.velocity.z > 0);
	}

	[Fact]
	public void VisibilityManagerPutsStubsInPlaceOfWhatIsDrawn()
	{
		using var play = new Play();
		play.Do("wait 4");
		var ball = Prop("Ball", 0);
		var wall = Prop("Wall", 5);
		wall.transform.localScale = new Vector3(2, 3, 1);
		var stub = Make("Stub");
		Add<VisibilityController>(stub);
		// Made inactive so that character and stubPrefab are set before the manager wakes.
		var go = Make("VisibilityManager", null, false);
		Add<VisibilityManager>(go, v =>
		{
			v.character = ball;
			v.stubPrefab = Host.Prefab(stub);
		});
		go.SetActive(true);
		// One frame later the ball stays active and the wall is swapped for a stub clone. The
		// clone is linked to the wall and copies its position and scale. The manager object then
		// tests false.
		play.Do("frames 1");
		Assert.True(ball.activeSelf);
		Assert.False(wall.activeSelf);
		var clone = GameObject.Find("Wall (Clone)");
		Assert.Equal(wall, clone.GetComponent<VisibilityController>().linkedObject);
		Assert.Equal(new Vector3(5, 0, 0), clone.transform.position);
		Assert.Equal(new Vector3(2, 3, 1), clone.transform.localScale);
		Assert.False(go);
	}

	[Fact]
	public void RVisibleAreaShowsOnlyWhatIsNearItsReference()
	{
		using var play = new Play();
		play.Do("wait 4");
		var ball = Make("Ball");
		Add<Renderer>(ball);
		var area = Make("Area", null, false);
		// A trigger cube 6 units wide around the area's reference. Near, at x 2, lies inside it
		// and Far, at x 12, outside. With the ball moved to x 11 the cube spans x 8 to 14, so Far
		// shows and Near hides.
		Add<BoxCollider>(area, c => { c.isTrigger = true; c.size = new Vector3(6, 6, 6); });
		Add<Rigidbody>(area, r => r.isKinematic = true);
		// The ball is both the reference and the ignored object, so its own renderer stays
		// enabled.
		Add<RVisibleArea>(area, a => { a.reference = ball; a.ignore = ball; });
		var near = Prop("Near", 2);
		var far = Prop("Far", 12);
		foreach (var go in new[] { near, far })
			Add<RVisibilityController>(go, r => r.area = area);
		area.SetActive(true);
		RVisibleArea.instance.Init();
		Assert.True(near.renderer.enabled && ball.renderer.enabled);
		Assert.False(far.renderer.enabled);
		ball.transform.position = new Vector3(11, 0, 0);
		play.Do("frames 3");
		Assert.False(near.renderer.enabled);
		Assert.True(far.renderer.enabled);
	}
}
