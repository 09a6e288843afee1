/*
 * Holds two small animation helpers. RuedaConfig sets every animation state on its object to three
 * times normal speed once at Awake. RunSoundAndAnimation restarts its object's animation and the
 * sound on soundFX each time it is enabled.
 */
using System;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class RuedaConfig : MonoBehaviour
{
	public virtual void Awake()
	{
		// Goes through every AnimationState in the object's Animation component.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(animation);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			var animationState = current as AnimationState;
			UnityRuntimeServices.Update(enumerator, current);
			animationState.speed = 3f;
		}
	}
}
[Serializable]
public class RunSoundAndAnimation : MonoBehaviour
{
	public GameObject soundFX;
	public RunSoundAndAnimation()
	{
	}
	public virtual void OnEnable()
	{
		// Rewinding first makes each enable start from the first frame.
		animation.Rewind();
		animation.Play();
		soundFX.audio.Stop();
		soundFX.audio.Play();
	}
}
