/*
 * Shows a death effect at the player target. Awake detaches and hides this object and registers it
 * with PlayerController. Explode hides the trail, jumps to the target, asks PlayerController to
 * reset for a restart and starts emitting. Update then steps a small timer state machine: emission
 * stops 0.1 s after Explode, and the trail returns 0.5 s after that, about 0.6 s in all.
 */
using UnityEngine;

[System.Serializable]
public class BolondroDeath : MonoBehaviour {
	
	public GameObject explosion;
	public GameObject trail;
	
	private GameObject target;
	
	private DeathStates state;
	private float st;
	
	public virtual void Awake()
	{
		transform.parent = null;
		PlayerController.instance.SetDyingTarget( this );
		
		animation.wrapMode = WrapMode.Once;
		foreach(AnimationState s in animation)
		{
			s.speed = 0.7f;
		}
		
		gameObject.SetActive(false);
		// The target is cached only here, so Explode jumps to whatever object PlayerController
		// returned at Awake time.
		target = PlayerController.instance.Target ();
	}
	
	public virtual void Explode()
	{
		st = Time.time;
		state = DeathStates.Explosion;
		
		ParticleSystem particles = (ParticleSystem)trail.GetComponent(typeof(ParticleSystem));
		particles.Stop();
		trail.renderer.enabled = false;
		
		if(!Game.instance.timedOut && !Game.instance.levelCompleted)
			BallFXController.instance.PlayExplosion();
		
		transform.position = target.transform.position;
		
		PlayerController.instance.ResetToRestart();
		
		gameObject.SetActive(true);
		explosion.particleEmitter.emit = true;
		explosion.particleEmitter.useWorldSpace = false;
		animation.Play();
	}
	
	public virtual void Update()
	{
		float timeSinceStart;
		switch(state)
		{
		case DeathStates.Explosion:
			timeSinceStart = Time.time - st;
			if(timeSinceStart >= 0.1f)
			{
				explosion.particleEmitter.emit = false;
				state = DeathStates.Clear;
				st = Time.time;
			}
			break;
		case DeathStates.Clear:
			timeSinceStart = Time.time - st;
			if(timeSinceStart >= 0.5f)
			{
				trail.renderer.enabled = true;
				ParticleSystem particles = (ParticleSystem)trail.GetComponent(typeof(ParticleSystem));
				particles.Play();
				
				state = DeathStates.None;
			}
			break;	
		}
	}
}
