/*
 * Keeps a static reference to itself, set in Awake; if several instances exist, the last one
 * awakened wins.
 */
using UnityEngine;

[System.Serializable]
public class AudioController : MonoBehaviour {
	
	[System.NonSerialized]
	public static AudioController instance;
	
	public void  Awake ()
	{
		instance = this;
	}
}
