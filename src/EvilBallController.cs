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

	private int state;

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
		int num = this.state;
		if (num != 0)
		{
			if (num == 1)
			{
				if (this.IsFlying())
				{
					this.state = 3;
				}
				float num2 = UnityEngine.Random.value - 0.5f;
				if (this.PlayerOnRadius(this.attackDistance + num2) && this.AttackIsSafe())
				{
					this.Attack();
					this.ResetTimer();
					this.state = 2;
				}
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
				float num3 = Time.time - this.st;
				if (num3 >= this.moveTime)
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
			else if (num == 2)
			{
				if (this.IsFlying())
				{
					this.state = 3;
				}
				if (!this.DirectionIsSafe())
				{
					this.ProposeDirection();
					if (this.ProposalIsSafe())
					{
						this.MoveToProposal();
						this.ResetTimer();
					}
				}
				float num3 = Time.time - this.st;
				if (num3 >= this.moveTime)
				{
					this.state = 1;
				}
			}
		}
		else if (this.PlayerOnRadius(this.minDistance))
		{
			this.ProposeDirection();
			if (this.ProposalIsSafe())
			{
				this.MoveToProposal();
				this.ResetTimer();
				this.state = 1;
			}
		}
	}

	public virtual void ProposeDirection()
	{
		float num = UnityEngine.Random.value - 0.5f;
		Vector2 vector = UnityEngine.Random.insideUnitCircle * this.attackDistance * (1f + num);
		this.propDirection.x = vector.x;
		this.propDirection.y = 0f;
		this.propDirection.z = vector.y;
	}

	public virtual void ResetState()
	{
		this.state = 0;
		this.rigidbody.Sleep();
		this.moveTime = 0f;
	}

	public virtual bool ProposalIsSafe()
	{
		Vector3 vector = this.transform.position + this.propDirection;
		Vector3 end = vector - this.vertDirection;
		int layerMask = 256;
		return Physics.Linecast(vector, end, layerMask);
	}

	public virtual void MoveToProposal()
	{
		this.moveDirection.x = this.propDirection.x;
		this.moveDirection.y = 0f;
		this.moveDirection.z = this.propDirection.z;
		this.rigidbody.AddForce(this.moveDirection * (float)this.forceFactor);
	}

	public virtual bool IsFlying()
	{
		Vector3 position = this.transform.position;
		return !Physics.Linecast(position, position - this.vertDirection);
	}

	public virtual bool DirectionIsSafe()
	{
		Vector3 vector = this.transform.position + this.rigidbody.velocity.normalized;
		Vector3 end = vector - this.vertDirection;
		int layerMask = 256;
		return Physics.Linecast(vector, end, layerMask);
	}

	public virtual void ResetTimer()
	{
		this.st = Time.time;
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
		Vector3 position2 = this.player.transform.position;
		this.attackDirection = position2 - position;
		float d = Vector3.Distance(position, position2);
		return !(d > radius);
	}

	public virtual bool AttackIsSafe()
	{
		Vector3 vector = this.transform.position + this.attackDirection / 2f;
		Vector3 end = vector - this.vertDirection;
		int layerMask = 256;
		return Physics.Linecast(vector, end, layerMask);
	}

	public virtual void Attack()
	{
		this.moveDirection.x = this.attackDirection.x;
		this.moveDirection.y = 0f;
		this.moveDirection.z = this.attackDirection.z;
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
			}
			else if (a == "Tuerca" || a == "Tornillo" || a == "collider.tobera" || a == "collider.tuberiaC" || a == "collider.tuberiaR" || a == "Rueda dentada" || a == "Barandilla nueva" || a == "collider.martillo" || a == "collider.rueda" || a == "torretilla.collider" || a == "molinete3:Layer1")
			{
				this.ManageHit(collision, true);
			}
			else if (a == "rueda2:Layer2")
			{
				this.ManageHit(collision, false);
			}
			else if (a == "collider.aspa1.molinete1:Layer2" || a == "collider.aspa2.molinete1:Layer2")
			{
				this.ManageHit(collision, true);
			}
			else if (a == "martillo.martillo0" || a == "martillo.martillo90" || a == "ambrosio2:Layer5" || a == "ambrosio2:Layer7" || a == "Bautista.collider")
			{
				this.ManageHit(collision, true);
			}
			else if (a == "molinete3:Layer2" || a == "molinete3:Layer3" || a == "molinete3:Layer4" || a == "molinete3:Layer5" || a == "calnonix:Layer1" || a == "BolaSangrienta" || a == "BolaSangrienta1" || a == "BolaSangrienta2" || a == "BolaSangrienta3" || a == "BolaSangrienta4" || a == "BolaSangrienta5")
			{
				this.ManageHit(collision, true);
			}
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
		float volume = num / 2f;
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
