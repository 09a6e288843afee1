/*
 * Tests of energy and death on level 1. Each test starts a fresh Play through LevelTests.Level1
 * and drives it with typed commands. Energy is read from the HUD label that ends in a percent
 * sign. UntilDying steps one frame at a time until PlayerController reports dying. Some tests skip
 * input and call the collision and trigger handlers directly, so that one hit or one exit can be
 * checked on its own.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DeathTests
{
	/// <summary>
	/// Advances one frame before reading GUI.screen, so the label is the one drawn after the latest
	/// commands, for example "100%". First throws if no label ends in %.
	/// </summary>
	static string Energy(Play play)
	{
		play.Do("frames 1");
		return play.Labels.First(l => l.EndsWith("%"));
	}

	static void UntilDying(Play play)
	{
		// Capped at 300 single frames, so a ball that never dies fails the assert below instead of
		// hanging the test.
		for (int i = 0; i < 300 && !PlayerController.instance.Dying(); i++)
			play.Do("frames 1");
		Assert.True(PlayerController.instance.Dying());
	}

	[Fact]
	public void ACheckpointLightsCountsAndIsWhereTheBallComesBack()
	{
		using var play = LevelTests.Level1();
		// Holding up for a second reaches the first checkpoint. The status line then counts one,
		// and the screen lists the checkpoint's on and light textures.
		play.Do("hold UpArrow 1", "wait 0.5");
		string screen = play.Do("status", "screen");
		Assert.Contains("checkpoints=1", screen);
		Assert.Contains("Checkpoints.checkpointOn", screen);
		Assert.Contains("Checkpoints.checkpointLight", screen);
		// After rolling right and dying, the ball comes back at the checkpoint, z 6, with energy
		// refilled.
		play.Do("hold RightArrow 1.5");
		UntilDying(play);
		play.Do("wait 2");
		Assert.Contains("player=0.00,0.50,6.00 checkpoints=1", play.Do("status"));
		Assert.Equal("100%", Energy(play));
	}

	[Fact]
	public void CheckpointsStartWhenTheHudHasNoCheckpointCounter()
	{
		// The object named Checkpoints is deactivated before it wakes; the level must still start
		// without logging an error line.
		using var play = LevelTests.Level1(null, true, go => { if (go.name == "Checkpoints") go.SetActive(false); });
		Assert.DoesNotContain("error:", play.Log);
	}

	[Fact]
	public void HardHitsTakeEnergyAndLeavingTheLevelExplodesTheBallTillAClick()
	{
		using var play = LevelTests.Level1();
		play.Do("hold UpArrow 2.5", "wait 1.2");
		// The energy label without its % sign. The climb and landing must cost between 1 and 20
		// points.
		int landed = int.Parse(Energy(play).TrimEnd('%'));
		Assert.InRange(landed, 80, 99);
		play.Do("hold RightArrow 0.8", "wait 1");
		// The hit to the right must cost more than 30 further points.
		Assert.True(int.Parse(Energy(play).TrimEnd('%')) < landed - 30);
		play.Do("hold LeftArrow 2");
		UntilDying(play);
		Assert.True(GameObject.Find("BolondroDeath").activeSelf);
		// A click after the death effect ends dying and puts the ball back at the start, at height
		// 1, with full energy.
		play.Do("wait 0.6", "click 700 500");
		Assert.False(PlayerController.instance.Dying());
		Assert.Contains("player=0.00,1.00,6.00", play.Do("status"));
		Assert.Equal("100%", Energy(play));
	}

	[Theory]
	[InlineData("Caja", 8, "100%")]
	[InlineData("martillo.martillo0", 5, "49%")]
	[InlineData("BolaSangrienta", 4, "79%")]
	[InlineData("Pared", 20, "100%")]
	public void DamageGoesByWhatTheBallHitsAndHowHard(string name, float speed, string energy)
	{
		using var play = LevelTests.Level1();
		// An object named after each obstacle kind is hit at the given speed along z. The energy
		// expected after 2.5 seconds shows how both the name and the speed set the damage.
		var other = Scenes.Add<BoxCollider>(Scenes.Make(name));
		var ball = PlayerController.instance.Target();
		ball.GetComponent<DamageController>().OnCollisionEnter(new Collision { collider = other, relativeVelocity = new Vector3(0, 0, speed), contacts = new[] { new ContactPoint() } });
		var fx = BallFXController.instance;
		// A hit or metal clip must be playing on the ball for every name except Pared.
		Assert.Equal(name != "Pared", ball.GetComponents(typeof(AudioSource)).Cast<AudioSource>().Any(a => a.isPlaying && (a.clip == fx.hitClip || a.clip == fx.metalClip)));
		play.Do("wait 2.5");
		Assert.Equal(energy, Energy(play));
	}

	[Fact]
	public void DeathComesWhenEnergyRunsOutOrTheBallHasLeftEveryDeathVolume()
	{
		using var play = LevelTests.Level1();
		// A 99-point hit leads to dying within 2.5 seconds, and a second later energy shows 100%
		// again.
		HUD.instance.energy.ApplyDamage(99);
		play.Do("wait 2.5");
		Assert.True(PlayerController.instance.Dying());
		play.Do("wait 1");
		Assert.Equal("100%", Energy(play));
		// One enter followed by one exit leaves the ball alive. Only the extra exit, with no enter
		// to match it, makes the ball die.
		var ball = PlayerController.instance.Target().collider;
		DeathController.instance.OnTriggerEnter(ball);
		DeathController.instance.OnTriggerExit(ball);
		Assert.False(PlayerController.instance.Dying());
		DeathController.instance.OnTriggerExit(ball);
		Assert.True(PlayerController.instance.Dying());
	}
}
