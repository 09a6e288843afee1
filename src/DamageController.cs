/*
 * Turns collisions of its rigidbody into hit effects and energy damage. OnCollisionEnter sorts the
 * other object by its exact name. Each listed group gets particles and a plain or metal hit sound
 * through ManageHit, and some groups also take energy damage scaled by relative speed. A name in
 * any group returns before the generic fall check. That check measures time in the air from the
 * contact time that OnCollisionStay stamps every frame. Update hides the particles 0.5 seconds
 * after the last hit.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public class DamageController : MonoBehaviour
{
	public float damageThreshold;

	public float allowedFlightTime;

	public GameObject particles;

	public AudioClip hitClip;

	private float hitThreshold;

	private float lastVelocity;

	private float lastDamageTime;

	private float lastCollisionTime;

	private DamageStates state;

	private float st;

	private GameObject player;

	/// <summary>
	/// Inspector values for the public fields replace these defaults.
	/// </summary>
	public DamageController()
	{
		this.damageThreshold = 5f;
		this.allowedFlightTime = 0.5f;
		this.hitThreshold = 0.1f;
	}

	public virtual void Awake()
	{
		this.player = PlayerController.instance.Target();
		this.particles.SetActive(false);
	}

	public virtual void Update()
	{
		if (this.state == DamageStates.Emitting)
		{
			float elapsedTime = Time.time - this.st;
			if (elapsedTime > 0.5f)
			{
				this.particles.SetActive(false);
				this.state = DamageStates.None;
			}
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		float magnitude = collision.relativeVelocity.magnitude;
		string name = collision.gameObject.name;
		if (name != null)
		{
			if (name == "Caja" || name == "Caja grande" || name == "Pared 1" || name == "Pared nueva" || name == "Pared nueva - Agujero" || name == "Pared nueva - Desconchon" || name == "Pared nueva - Hexagono" || name == "Pared nueva - Rota" || name == "Pared nueva - Rota enganche 1" || name == "Pared nueva - Rota enganche 2")
			{
				this.ManageHit(collision, false);
				return;
			}
			if (name == "Tuerca" || name == "Tornillo" || name == "collider.tobera" || name == "collider.tuberiaC" || name == "collider.tuberiaR" || name == "Rueda dentada" || name == "Barandilla nueva" || name == "collider.martillo" || name == "collider.rueda" || name == "torretilla.collider" || name == "molinete3:Layer1")
			{
				this.ManageHit(collision, true);
				return;
			}
			// The multipliers are 1x here, then 2x, 10x and 5x below; for example, a hit at
			// relative speed 4 here costs 4 energy.
			if (name == "rueda2:Layer2")
			{
				this.ManageHit(collision, false);
				HUD.instance.energy.ApplyDamage(magnitude * 1f);
				return;
			}
			if (name == "collider.aspa1.molinete1:Layer2" || name == "collider.aspa2.molinete1:Layer2")
			{
				this.ManageHit(collision, true);
				HUD.instance.energy.ApplyDamage(magnitude * 2f);
				return;
			}
			if (name == "martillo.martillo0" || name == "martillo.martillo90" || name == "ambrosio2:Layer5" || name == "ambrosio2:Layer7" || name == "Bautista.collider")
			{
				this.ManageHit(collision, true);
				HUD.instance.energy.ApplyDamage(magnitude * 10f);
				return;
			}
			if (name == "molinete3:Layer2" || name == "molinete3:Layer3" || name == "molinete3:Layer4" || name == "molinete3:Layer5" || name == "calnonix:Layer1" || name == "BolaSangrienta" || name == "BolaSangrienta1" || name == "BolaSangrienta2" || name == "BolaSangrienta3" || name == "BolaSangrienta4" || name == "BolaSangrienta5")
			{
				this.ManageHit(collision, true);
				HUD.instance.energy.ApplyDamage(magnitude * 5f);
				return;
			}
			// Returns with no sound and no damage.
			if (name == "DeathBox")
			{
				return;
			}
		}
		// Example: landing after 1 s in the air at relative speed 8 plays a floor hit at 4, passes
		// the 0.5 s flight limit and the threshold of 5, and applies 8 damage.
		float flightTime = Time.time - this.lastCollisionTime;
		if (flightTime >= 0.2f && !PlayerController.instance.Dying())
		{
			BallFXController.instance.PlayFloorHit(flightTime * 4f);
		}
		if (Time.time - this.lastCollisionTime <= this.allowedFlightTime)
		{
			return;
		}
		// Skips a repeat of exactly the same speed within half a second of the last damage.
		if (magnitude == this.lastVelocity && Time.time - this.lastDamageTime <= 0.5f)
		{
			return;
		}
		if (collision.relativeVelocity.magnitude <= this.damageThreshold)
		{
			return;
		}
		this.lastDamageTime = Time.time;
		this.lastVelocity = magnitude;
		if (HUD.instance && HUD.instance.energy)
		{
			HUD.instance.energy.ApplyDamage(magnitude);
		}
	}

	public virtual void ManageHit(Collision collision, bool metal)
	{
		float speed = collision.relativeVelocity.magnitude;
		// Adds this body's own speed; for example, 3 + 1 gives 4, which makes a volume of 2.
		speed += this.rigidbody.velocity.magnitude;
		if (speed <= this.hitThreshold)
		{
			return;
		}
		ContactPoint contactPoint = collision.contacts[0];
		// There is only one particle object, so each hit moves it and restarts the 0.5 s timer in
		// Update.
		this.particles.transform.position = contactPoint.point;
		this.particles.SetActive(true);
		this.state = DamageStates.Emitting;
		this.st = Time.time;
		float volume = speed / 2f;
		if (metal)
		{
			BallFXController.instance.PlayHitMetal(volume);
		}
		else
		{
			BallFXController.instance.PlayHit(volume);
		}
	}

	public virtual void OnCollisionStay(Collision collision)
	{
		this.lastCollisionTime = Time.time;
	}

	public virtual void OnCollisionExit(Collision collision)
	{
	}
}
