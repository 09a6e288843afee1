/*
 * Keeps the screen awake, targets 60 fps, caps frame delta at one second, then initializes Game.
 */
using UnityEngine;

[System.Serializable]
public class c : MonoBehaviour
{
	void Awake ()
	{
		Screen.sleepTimeout = -1; // NeverSleep
		Application.targetFrameRate = 60;
		Time.maximumDeltaTime = 1.0f;
		
		Game.instance.Init ();
	}
	
	void OnApplicationQuit ()
	{
	}
} // c
