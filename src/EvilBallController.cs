/*
 * Drives an enemy rigidbody that wanders near the player and lunges at it, refusing moves that
 * would leave the ground. Update runs a state machine. Stopped waits for the player to come within
 * 5 units. Moving pushes in random horizontal directions every 1 to 4 seconds and attacks when the
 * player is about attackDistance away. Attacking only steers until its timer ends. Flying, set
 * when nothing lies one unit below, has no branch, so the ball does nothing until ResetState.
 * Collisions, matched by object name, play plain or metal hit sounds on its own AudioSource.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public class EvilBallController : MonoBehaviour
{
	public float attackDistance;

	public float attackForceFactor;

	public AudioClip hitClip;

	public AudioClip metalClip;

	private float minDistance;

	private GameObject player;

	private bool attacking;

	private Vector3 moveDirection;

	private Vector3 propDirection;

	private Vector3 vertDirection;

	private Vector3 attackDirection;

	private float moveTime;

	private float st;

	private int forceFactor;

	private EvilBallStates state;

	private AudioSource hitAudio;

	private float hitThreshold;

	public EvilBallController()
	{
		this.attackDistance = 2f;
		this.attackForceFactor = 150f;
		this.forceFactor = 3500;
		this.hitThreshold = 0.1f;
	}

	public virtual void Start()
	{
		this.player = PlayerController.instance.Target();
		this.moveDirection = new Vector3(0f, 0f, 0f);
		this.propDirection = new Vector3(0f, 0f, 0f);
		this.vertDirection = new Vector3(0f, 1f, 0f);
		this.rigidbody.mass = 50f;
		this.minDistance = 5f;
		this.ResetState();
		this.hitAudio = ((AudioSource)this.gameObject.AddComponent(typeof(AudioSource)));
	}

	public virtual void Update()
	{
		if (this.state != EvilBallStates.Stopped)
		{
			if (this.state == EvilBallStates.Moving)
			{
				// The Moving branch keeps running after switching to Flying, so an attack or a
				// push can still happen in this frame.
				if (this.IsFlying())
				{
					this.state = EvilBallStates.Flying;
				}
				// Jitter lies between -0.5 and 0.5, so with attackDistance 2 an attack starts
				// anywhere from 1.5 to 2.5 units away.
				float jitter = UnityEngine.Random.value - 0.5f;
				// PlayerOnRadius has to run first, because it sets the attackDirection that
				// AttackIsSafe and Attack read.
				if (this.PlayerOnRadius(this.attackDistance + jitter) && this.AttackIsSafe())
				{
					this.Attack();
					this.ResetTimer();
					this.state = EvilBallStates.Attacking;
				}
				// If the current heading leads off the ground, the ball tries a new random
				// direction and stops if that one is unsafe too.
				if (!this.DirectionIsSafe())
				{
					this.ProposeDirection();
					if (this.ProposalIsSafe())
					{
						this.MoveToProposal();
						this.ResetTimer();
					}
					else
					{
						this.Brake();
					}
				}
				float elapsedTime = Time.time - this.st;
				if (elapsedTime >= this.moveTime)
				{
					this.ProposeDirection();
					if (this.ProposalIsSafe())
					{
						this.MoveToProposal();
						this.ResetTimer();
					}
					else
					{
						this.Brake();
					}
				}
			}
			else if (this.state == EvilBallStates.Attacking)
			{
				if (this.IsFlying())
				{
					this.state = EvilBallStates.Flying;
				}
				// Attacking steers away from edges but never brakes, and it returns to Moving when
				// the timer started at the attack runs out.
				if (!this.DirectionIsSafe())
				{
					this.ProposeDirection();
					if (this.ProposalIsSafe())
					{
						this.MoveToProposal();
						this.ResetTimer();
					}
				}
				float elapsedTime = Time.time - this.st;
				if (elapsedTime >= this.moveTime)
				{
					this.state = EvilBallStates.Moving;
				}
			}
		}
		else if (this.PlayerOnRadius(this.minDistance))
		{
			// If no safe direction is found, the ball stays Stopped and retries next frame.
			this.ProposeDirection();
			if (this.ProposalIsSafe())
			{
				this.MoveToProposal();
				this.ResetTimer();
				this.state = EvilBallStates.Moving;
			}
		}
	}

	public virtual void ProposeDirection()
	{
		float jitter = UnityEngine.Random.value - 0.5f;
		// insideUnitCircle has length up to 1, so with attackDistance 2 the offset is at most 3
		// units. Its y becomes z, which keeps the proposal horizontal.
		Vector2 offset = UnityEngine.Random.insideUnitCircle * this.attackDistance * (1f + jitter);
		this.propDirection.x = offset.x;
		this.propDirection.y = 0f;
		this.propDirection.z = offset.y;
	}

	public virtual void ResetState()
	{
		this.state = EvilBallStates.Stopped;
		this.rigidbody.Sleep();
		this.moveTime = 0f;
	}

	public virtual bool ProposalIsSafe()
	{
		Vector3 start = this.transform.position + this.propDirection;
		Vector3 end = start - this.vertDirection;
		// Mask 256 limits the cast to layer 8. The point counts as safe when that layer has a
		// collider within one unit below it.
		int layerMask = 256;
		return Physics.Linecast(start, end, layerMask);
	}

	public virtual void MoveToProposal()
	{
		this.moveDirection.x = this.propDirection.x;
		this.moveDirection.y = 0f;
		this.moveDirection.z = this.propDirection.z;
		// The offset length also sets the push strength, so a 3-unit proposal gives a force of
		// 10500.
		this.rigidbody.AddForce(this.moveDirection * this.forceFactor);
	}

	public virtual bool IsFlying()
	{
		Vector3 position = this.transform.position;
		// This cast has no layer mask, so any collider within one unit below counts as ground.
		return !Physics.Linecast(position, position - this.vertDirection);
	}

	public virtual bool DirectionIsSafe()
	{
		// With zero velocity the normalized vector is zero, and the check then looks below the
		// current position.
		Vector3 start = this.transform.position + this.rigidbody.velocity.normalized;
		Vector3 end = start - this.vertDirection;
		int layerMask = 256;
		return Physics.Linecast(start, end, layerMask);
	}

	public virtual void ResetTimer()
	{
		this.st = Time.time;
		// Gives a moveTime between 1 and 4 seconds.
		this.moveTime = 1f + UnityEngine.Random.value * 3f;
	}

	public virtual void Brake()
	{
		if (this.rigidbody.velocity.magnitude > 5f)
		{
			this.rigidbody.Sleep();
		}
		this.rigidbody.velocity = Vector3.zero;
	}

	public virtual bool PlayerOnRadius(float radius)
	{
		Vector3 position = this.transform.position;
		Vector3 playerPosition = this.player.transform.position;
		this.attackDirection = playerPosition - position;
		float d = Vector3.Distance(position, playerPosition);
		// Inclusive, so a distance equal to radius returns true.
		return !(d > radius);
	}

	public virtual bool AttackIsSafe()
	{
		// Checks the ground halfway to the player, not at the player.
		Vector3 start = this.transform.position + this.attackDirection / 2f;
		Vector3 end = start - this.vertDirection;
		int layerMask = 256;
		return Physics.Linecast(start, end, layerMask);
	}

	public virtual void Attack()
	{
		this.moveDirection.x = this.attackDirection.x;
		this.moveDirection.y = 0f;
		this.moveDirection.z = this.attackDirection.z;
		// Example: with the player 2 units away and a mass of 50, the velocity changes by 2 * 150
		// / 50 = 6 units per second.
		this.rigidbody.AddForce(this.moveDirection * this.attackForceFactor, ForceMode.Impulse);
	}

	public virtual void PlayHit(float volume)
	{
		if (!this.hitClip)
		{
			return;
		}
		this.hitAudio.volume = volume;
		this.hitAudio.clip = this.hitClip;
		this.hitAudio.loop = false;
		// Muted when the fx preference is 1, when the game has timed out, or when it has not
		// started. Both clips share one source, so a new hit cuts off the previous one.
		this.hitAudio.mute = ((Preferences.instance.fx != 1) ? ((!Game.instance.timedOut) ? ((Game.instance.started) ? false : true) : true) : true);
		this.hitAudio.Play();
	}

	public virtual void PlayHitMetal(float volume)
	{
		if (!this.metalClip)
		{
			return;
		}
		this.hitAudio.volume = volume;
		this.hitAudio.clip = this.metalClip;
		this.hitAudio.loop = false;
		this.hitAudio.mute = ((Preferences.instance.fx != 1) ? ((!Game.instance.timedOut) ? ((Game.instance.started) ? false : true) : true) : true);
		this.hitAudio.Play();
	}

	/// <summary>
	/// Uses the same name groups as DamageController but only plays sound; unlisted names do
	/// nothing.
	/// </summary>
	public virtual void OnCollisionEnter(Collision collision)
	{
		float magnitude = collision.relativeVelocity.magnitude;
		string name = collision.gameObject.name;
		if (name != null)
		{
			if (name == "Caja" || name == "Caja grande" || name == "Pared 1" || name == "Pared nueva" || name == "Pared nueva - Agujero" || name == "Pared nueva - Desconchon" || name == "Pared nueva - Hexagono" || name == "Pared nueva - Rota" || name == "Pared nueva - Rota enganche 1" || name == "Pared nueva - Rota enganche 2")
			{
				this.ManageHit(collision, false);
			}
			else if (name == "Tuerca" || name == "Tornillo" || name == "collider.tobera" || name == "collider.tuberiaC" || name == "collider.tuberiaR" || name == "Rueda dentada" || name == "Barandilla nueva" || name == "collider.martillo" || name == "collider.rueda" || name == "torretilla.collider" || name == "molinete3:Layer1")
			{
				this.ManageHit(collision, true);
			}
			else if (name == "rueda2:Layer2")
			{
				this.ManageHit(collision, false);
			}
			else if (name == "collider.aspa1.molinete1:Layer2" || name == "collider.aspa2.molinete1:Layer2")
			{
				this.ManageHit(collision, true);
			}
			else if (name == "martillo.martillo0" || name == "martillo.martillo90" || name == "ambrosio2:Layer5" || name == "ambrosio2:Layer7" || name == "Bautista.collider")
			{
				this.ManageHit(collision, true);
			}
			else if (name == "molinete3:Layer2" || name == "molinete3:Layer3" || name == "molinete3:Layer4" || name == "molinete3:Layer5" || name == "calnonix:Layer1" || name == "BolaSangrienta" || name == "BolaSangrienta1" || name == "BolaSangrienta2" || name == "BolaSangrienta3" || name == "BolaSangrienta4" || name == "BolaSangrienta5")
			{
				this.ManageHit(collision, true);
			}
		}
	}

	public virtual void ManageHit(Collision collision, bool metal)
	{
		float speed = collision.relativeVelocity.magnitude;
		speed += this.rigidbody.velocity.magnitude;
		if (speed <= this.hitThreshold)
		{
			return;
		}
		ContactPoint contactPoint = collision.contacts[0];
		// Volume is half the combined relative and own speed; for example, 4 gives 2.
		float volume = speed / 2f;
		if (metal)
		{
			this.PlayHitMetal(volume);
		}
		else
		{
			this.PlayHit(volume);
		}
	}
}
