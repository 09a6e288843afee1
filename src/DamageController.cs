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

	private int state;

	private float st;

	private GameObject player;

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
		int num = this.state;
		if (num == 1)
		{
			float num2 = Time.time - this.st;
			if (num2 > 0.5f)
			{
				this.particles.SetActive(false);
				this.state = 0;
			}
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		float magnitude = collision.relativeVelocity.magnitude;
		string name = collision.gameObject.name;
		string a = name;
		if (a != null)
		{
			if (a == "Caja" || a == "Caja grande" || a == "Pared 1" || a == "Pared nueva" || a == "Pared nueva - Agujero" || a == "Pared nueva - Desconchon" || a == "Pared nueva - Hexagono" || a == "Pared nueva - Rota" || a == "Pared nueva - Rota enganche 1" || a == "Pared nueva - Rota enganche 2")
			{
				this.ManageHit(collision, false);
				return;
			}
			if (a == "Tuerca" || a == "Tornillo" || a == "collider.tobera" || a == "collider.tuberiaC" || a == "collider.tuberiaR" || a == "Rueda dentada" || a == "Barandilla nueva" || a == "collider.martillo" || a == "collider.rueda" || a == "torretilla.collider" || a == "molinete3:Layer1")
			{
				this.ManageHit(collision, true);
				return;
			}
			if (a == "rueda2:Layer2")
			{
				this.ManageHit(collision, false);
				HUD.instance.energy.ApplyDamage(magnitude * 1f);
				return;
			}
			if (a == "collider.aspa1.molinete1:Layer2" || a == "collider.aspa2.molinete1:Layer2")
			{
				this.ManageHit(collision, true);
				HUD.instance.energy.ApplyDamage(magnitude * 2f);
				return;
			}
			if (a == "martillo.martillo0" || a == "martillo.martillo90" || a == "ambrosio2:Layer5" || a == "ambrosio2:Layer7" || a == "Bautista.collider")
			{
				this.ManageHit(collision, true);
				HUD.instance.energy.ApplyDamage(magnitude * 10f);
				return;
			}
			if (a == "molinete3:Layer2" || a == "molinete3:Layer3" || a == "molinete3:Layer4" || a == "molinete3:Layer5" || a == "calnonix:Layer1" || a == "BolaSangrienta" || a == "BolaSangrienta1" || a == "BolaSangrienta2" || a == "BolaSangrienta3" || a == "BolaSangrienta4" || a == "BolaSangrienta5")
			{
				this.ManageHit(collision, true);
				HUD.instance.energy.ApplyDamage(magnitude * 5f);
				return;
			}
			if (a == "DeathBox")
			{
				return;
			}
		}
		float num = Time.time - this.lastCollisionTime;
		if (num >= 0.2f && !PlayerController.instance.Dying())
		{
			BallFXController.instance.PlayFloorHit(num * 4f);
		}
		if (Time.time - this.lastCollisionTime <= this.allowedFlightTime)
		{
			return;
		}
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
		float num = collision.relativeVelocity.magnitude;
		num += this.rigidbody.velocity.magnitude;
		if (num <= this.hitThreshold)
		{
			return;
		}
		ContactPoint contactPoint = collision.contacts[0];
		this.particles.transform.position = contactPoint.point;
		this.particles.SetActive(true);
		this.state = 1;
		this.st = Time.time;
		float volume = num / 2f;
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
