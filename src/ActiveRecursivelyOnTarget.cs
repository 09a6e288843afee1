/*
 * Picks one inspector flag by platform in Awake, testing retina Mac and iPad before their plain
 * variants, and applies it to the object and every descendant rather than to the object alone; a
 * disabled component does nothing.
 */
using UnityEngine;

[System.Serializable]
public class ActiveRecursivelyOnTarget : MonoBehaviour {
	public bool mac = true;
	public bool macRetina = true;
	public bool iPhone4 = true;
	public bool iPad2 = true;
	public bool iPad3 = true;
	public bool windows = true;
	public bool android = true;
	
	
	public void  Awake ()
	{
		if (enabled == false) {
			return;
		}
		if (Platform.mac && VScreen.retina) {
			SetActiveRecursively(transform, macRetina);
		}
		else if (Platform.mac) {
			SetActiveRecursively(transform, mac);
		}
		else if (Platform.iPhone) {
			SetActiveRecursively(transform, iPhone4);
		}
		else if (Platform.iPad && VScreen.retina) {
			SetActiveRecursively(transform, iPad3);
		}
		else if (Platform.iPad) {
			SetActiveRecursively(transform,iPad2);
		}
		else if (Platform.windows) {
			SetActiveRecursively(transform, windows);
		}
		else if (Platform.android) {
			SetActiveRecursively(transform, android);
		}
	}
	
	/// <summary>
	/// Depth-first walk: sets the parent, then recurses into each child transform, so each
	/// descendant gets the flag set explicitly even where an ancestor's state would already hide
	/// it.
	/// </summary>
	public void  SetActiveRecursively (Transform parent, bool active_p)
	{
		parent.gameObject.SetActive(active_p);
		Transform tgo;
		foreach (object child in parent) {
			tgo = child as Transform;
			if (tgo.gameObject != null) {
				SetActiveRecursively(tgo, active_p);
				tgo.gameObject.SetActive(active_p);
			}
		}
	}
}
