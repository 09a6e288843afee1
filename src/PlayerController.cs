/*
 * Controls the player's ball through its death, restart and special movement modes. Other scripts
 * register the projector, trail and death effect, and the restart spot, angles and callbacks,
 * through the setters. DestroyPlayer hides the ball and explodes the death effect. Update then
 * waits up to one second and calls RestartPlayer, which can also come early if the player taps or
 * clicks after half a second. RestartPlayer puts the ball back at the restart position, restores
 * visuals and camera rotation, and fires every registered callback. Between deaths, Update can
 * push the ball upward or turn the camera slowly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;
using Boo.Lang;
using Array = UnityScript.Lang.Array;
[Serializable]
public class PlayerController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so Target() and the setters can be reached through it only once this component
	/// has woken.
	/// </summary>
	[NonSerialized]
	public static PlayerController instance;
	
	private GameObject target;
	private Vector3 restartPosition;
	private Vector3 originPosition;
	private Vector3 restartAngles;
	private Vector3 originAngles;
	private bool initialized;
	private ICallable callbackFunction;
	/// <summary>
	/// Filled by AddCallback; FireCallbacks calls every entry after each restart, and nothing here
	/// removes entries.
	/// </summary>
	private Array callbacks;
	private BolondroDeath dyingTarget;
	private GameObject projector;
	private GameObject trail;
	private bool dying;
	/// <summary>
	/// Time.time of the last DestroyPlayer; Update measures the death delay from it.
	/// </summary>
	private float startTime;
	private bool elevating;
	private bool flyAround;
	public virtual void Awake()
	{
		instance = this;
		callbacks = new Array();
		target = gameObject;
		restartPosition = target.transform.position;
		originPosition = restartPosition;
		// Gravity stays off until the first RestartPlayer turns it on.
		target.rigidbody.useGravity = false;
	}
	public virtual GameObject Target()
	{
		return target;
	}
	public virtual void SetRestartPosition(Vector3 position)
	{
		restartPosition = position;
	}
	public virtual void SetRestartAngles(Vector3 angles)
	{
		restartAngles = angles;
	}
	public virtual void SetOriginPosition(Vector3 position)
	{
		originPosition = position;
	}
	public virtual void SetOriginAngles(Vector3 angles)
	{
		originAngles = angles;
	}
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
		// This branch runs only while the death effect is set and active; RestartPlayer
		// deactivates it, which ends the countdown.
		if (dyingTarget && dyingTarget.gameObject.activeInHierarchy)
		{
			float elapsedTime = (Time.time - startTime);
			if (elapsedTime >= 1f)
			{
				RestartPlayer();
			}
			else
			{
				// From 0.5 s to 1 s the player may skip the rest of the wait; before 0.5 s input
				// is ignored.
				if (elapsedTime >= 0.5f)
				{
					if (PlayerCancelledDeath())
					{
						RestartPlayer();
					}
				}
			}
		}
		else
		{
			if (elevating)
			{
				// Applied every frame in Update, not FixedUpdate, until RestartPlayer or
				// DestroyPlayer clears elevating.
				target.rigidbody.AddForce(Vector3.up * 80);
			}
			else
			{
				if (flyAround)
				{
					var camera = CameraController2.instance.CamRef();
					var eulerAngles = camera.transform.eulerAngles;
                    // Turns the camera pivot 0.05 degrees of yaw per frame.
                    var y = camera.transform.eulerAngles.y + 0.05f;
					eulerAngles.y = y;
					camera.transform.eulerAngles = eulerAngles;
				}
			}
		}
	}
	public virtual bool PlayerCancelledDeath()
	{
		// Touch platforms use a finger on the virtual screen; computers use a fresh mouse press.
		return !Platform.computer ? VScreen.FingerDown() : Mouse.ButtonJustPressed();
	}
	public PlayerController()
	{
	}
	public virtual void RestartPlayer()
	{
		// Undoes the area-update switch-off made in DestroyPlayer.
		AreaController.enableUpdate = true;
		AreaController.UpdateVisibility();
		GameObject camPivot = CameraController2.instance.CamRef();
		// On the first restart the pivot's current rotation becomes both restart and origin
		// angles, so SetRestartToOrigin only restores angles after this.
		if (!initialized)
		{
			initialized = true;
			var v = camPivot.transform.eulerAngles;
			restartAngles = new Vector3(v.x, v.y, v.z);
			originAngles = restartAngles;
		}
		iTween.RotateTo(camPivot, new Hash{
				{"time", 4f},
				{"rotation", restartAngles}
			});
		dying = false;
		elevating = false;
		// After a timeout the camera keeps circling through the restart.
		if (!Game.instance.timedOut)
		{
			flyAround = false;
		}
		if (dyingTarget)
		{
			dyingTarget.gameObject.SetActive(false);
			dyingTarget.explosion.particleEmitter.emit = false;
		}
		target.renderer.enabled = true;
		// Projector and trail must already be set through SetProjector and SetTrail.
		projector.SetActive(true);
		trail.SetActive(true);
		trail.renderer.enabled = true;
		((ParticleSystem)trail.GetComponent(typeof(ParticleSystem))).Play();
		target.transform.position = restartPosition;
		target.rigidbody.velocity = Vector3.zero;
		target.rigidbody.angularVelocity = Vector3.zero;
		target.rigidbody.useGravity = true;
		// Setting FreezeAll and then None leaves the body with no constraints.
		target.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		target.rigidbody.constraints = RigidbodyConstraints.None;
		HUD.instance.energy.RestoreSpeed();
		// Callbacks run last, after the ball is fully reset.
		FireCallbacks();
	}
	public virtual void DestroyPlayer()
	{
		// With no death effect set, the player cannot die.
		if (!dyingTarget)
		{
			return;
		}
		AreaController.enableUpdate = false;
		startTime = Time.time;
		dying = true;
		target.renderer.enabled = false;
		dyingTarget.Explode();
		projector.SetActive(false);
		elevating = false;
	}
	public virtual void AddCallback(ICallable f)
	{
		callbacks.push(f);
	}
	private void FireCallbacks()
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(callbacks);
		while (enumerator.MoveNext())
		{
			object callback = enumerator.Current;
			var f = callback as ICallable;
			UnityRuntimeServices.Update(enumerator, callback);
			// Each callback is called with no arguments, in the order it was added.
			f.Call(new object[0]);
		}
	}
	public virtual void SetDyingTarget(BolondroDeath dyingTarget)
	{
		this.dyingTarget = dyingTarget;
	}
	public virtual void SetProjector(GameObject projector)
	{
		this.projector = projector;
	}
	public virtual void SetTrail(GameObject trail)
	{
		this.trail = trail;
	}
	public virtual bool Dying()
	{
		return dying;
	}
	public virtual void SetRestartToOrigin()
	{
		SetRestartPosition(originPosition);

		// originAngles holds nothing useful until RestartPlayer's first call has captured it.
		if (initialized) SetRestartAngles(originAngles);
	}
	/// <summary>
	/// Moves the ball only; visuals, camera and callbacks are left as they are.
	/// </summary>
	public virtual void ResetToRestart()
	{
		target.transform.position = restartPosition;
		target.rigidbody.velocity = Vector3.zero;
		target.rigidbody.angularVelocity = Vector3.zero;
		target.rigidbody.useGravity = true;
	}
	public virtual void Elevate()
	{
		// Spins the ball at 4 rad/s about the world up axis while Update lifts it.
		target.rigidbody.angularVelocity = (Vector3.up * 4);
		elevating = true;
		if (BallFXController.instance.elevateClip) FXController.PlayFX(BallFXController.instance.elevateClip);
	}
	public virtual void StartFlyAround()
	{
		flyAround = true;
	}
}
