/*
 * Ends a level when the player enters the goal trigger. OnTriggerEnter pauses the timer, records
 * the run time in GameStatus and starts a one-second pull of the player toward the goal. Update
 * then stops the player and opens the completed menu. ResetState hides the particles and restarts
 * the border animation.
 */
using UnityEngine;

[System.Serializable]
public class GoalController : MonoBehaviour
{
	[System.NonSerialized]
	public static GoalController instance;
	
	public float time = 2;
	public GameObject particles;
	public GameObject border;
	
	GameObject player;
	float startTime;
	GoalStates state;
	Vector3 p0;
	
	public virtual void Awake ()
	{
		instance = this;
		// PlayerController.instance must already be set when this Awake runs.
		player = PlayerController.instance.Target();
		state = GoalStates.None;
	}
	
	public virtual void Start ()
	{
		
	}
	
	public virtual void Update ()
	{
		switch (state)
		{
			case GoalStates.Animating:
				p0 = transform.position;
				Vector3 p1 = player.transform.position;
				p0.y = p1.y;
				// The offset from the player to the goal center is taken at the player's height,
				// so the pull is horizontal only.
				Vector3 a = p0 - p1;
				float d = a.magnitude;
				if (d > 0) player.rigidbody.AddForce(1000 * a / d * d);
				player.rigidbody.velocity = Vector3.zero;
				// Measured in game time from the trigger moment, so the pull lasts one second.
				float t = Time.time - startTime;
				if (t >= 1)
				{
					state = GoalStates.Done;
				}
				break;
			// Runs once, since the state returns to None right after the menu is entered.
			case GoalStates.Done:
				player.rigidbody.Sleep();
				player.rigidbody.velocity = Vector3.zero;
				MenuSystem2.instance.EnterCompleted();
				state = GoalStates.None;
				break;
		}
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		// Ignored after a timeout, while dying, or once the level is completed, so the goal fires
		// at most once per run.
		if (Game.instance.timedOut || PlayerController.instance.Dying() || Game.instance.levelCompleted) return;
		if (other.gameObject == player)
		{
			Game.instance.SetLevelCompleted();
			HUD.instance.timer.SetPaused(true);
			GameStatus gs = GameStatus.instance;
			// The stored record is copied before currentStatus.time receives this run's time.
			float oldBestTime = gs.GetStatusForLevelNumber(gs.currentLevel).time;
			gs.oldBestTime = oldBestTime;
			gs.currentStatus.time = HUD.instance.timer.GetPlayerTime();
			state = GoalStates.Animating;
			particles.SetActive(true);
			(particles.GetComponent(typeof(ParticleSystem)) as ParticleSystem).Play();
			startTime = Time.time;
			border.animation.Stop();
			border.renderer.material.color = Color.green;
			HUD.instance.energy.Exit();
			HUD.instance.checkpoints.Exit();
			HUD.instance.timer.Exit();
		}
	}
	
	public virtual void ResetState ()
	{
		particles.SetActive(false);
		border.animation.Play();
	}
}
