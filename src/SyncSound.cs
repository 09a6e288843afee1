using System;
using UnityEngine;
[Serializable]
public class SyncSound : MonoBehaviour
{
	public float pitchFactor;
	public SyncSound()
	{
	}
	/// <summary>
	/// Plays the object's sound with a random pitch. Muting follows the fx preference even when the
	/// game has timed out and nothing plays; pitch spans 1 ± pitchFactor/2, so 0.4 gives 0.8 to
	/// 1.2.
	/// </summary>
	public virtual void sonidoPlay()
	{
		gameObject.audio.mute = Preferences.instance.fx == 1;
		if (Game.instance.timedOut)
		{
			return;
		}
		gameObject.audio.pitch = (1 + pitchFactor * (UnityEngine.Random.value - 0.5f));
		gameObject.audio.Play();
	}
}
