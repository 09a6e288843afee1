using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;
/// <summary>
/// Acts as a one-shot switch the player activates by entering its trigger. It fades hideObject out
/// and showObject in over showTime seconds, enables particles and calls callbackFunction if one is
/// set. ResetState re-arms it at once, and Awake calls ResetState so the switch starts with
/// showObject invisible.
/// </summary>
[Serializable]
public class SwitchController : MonoBehaviour
{
	public GameObject showObject;
	public GameObject hideObject;
	public float showTime;
	public GameObject particles;
	private bool activated;
	private GameObject player;
	private ICallable callbackFunction;
	public SwitchController()
	{
		showTime = 3;
	}
	public virtual void Awake()
	{
		player = PlayerController.instance.Target();
		ResetState();
	}
	public virtual void OnTriggerEnter(Collider other)
	{
		// activated blocks repeat triggers until ResetState.
		if (other.gameObject == player && !activated)
		{
			activated = true;
			iTween.FadeTo(hideObject, 0, showTime);
			iTween.FadeTo(showObject, 1, showTime);
			particles.SetActive(true);
			if (callbackFunction != null) callbackFunction.Call(new object[0]);
		}
	}
	public virtual void ResetState()
	{
		activated = false;
		// A zero duration applies the fades immediately.
		iTween.FadeTo(showObject, 0, 0);
		iTween.FadeTo(hideObject, 1, 0);
		particles.animation.Rewind();
		particles.SetActive(false);
	}
}
