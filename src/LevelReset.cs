/*
 * Collects game objects and, on Reset, sends each one ResetComponent and then ResetState; objects
 * without a handler are skipped. The latest Awake becomes the shared instance and starts with an
 * empty list.
 */
using UnityEngine;

using UnityScript.Lang;

[System.Serializable]
public class LevelReset : MonoBehaviour
{
	[System.NonSerialized] public static LevelReset instance = null;
	
	Array objects;
	
	void Awake ()
	{
		instance = this;
		objects = new Array ();
	}
	
	#region public interface
	
	public void AddObject (GameObject go)
	{
		objects.Push (go);
	}
	
	public void Reset ()
	{
		foreach (GameObject go in objects) {
			go.SendMessage ("ResetComponent", null, SendMessageOptions.DontRequireReceiver);
			go.SendMessage ("ResetState", null, SendMessageOptions.DontRequireReceiver);
		}
	}
	#endregion public interface
}
