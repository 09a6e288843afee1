/*
 * Shows or hides its GameObject once, in Awake, by the platform the game runs on, using one
 * inspector flag per target; every flag defaults to true.
 */
using UnityEngine;

[System.Serializable]
public class ActiveOnTarget : MonoBehaviour {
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
		// Retina tests come before the plain Mac and iPad branches, which would also match retina
		// devices; if no platform matches, the active state is left as it was.
		if (Platform.mac && VScreen.retina) {
			gameObject.SetActive(macRetina);
		}
		else if (Platform.mac) {
			gameObject.SetActive(mac);
		}
		else if (Platform.iPhone) {
			gameObject.SetActive(iPhone4);
		}
		else if (Platform.iPad && VScreen.retina) {
			gameObject.SetActive(iPad3);
		}
		else if (Platform.iPad) {
			gameObject.SetActive(iPad2);
		}
		else if (Platform.windows) {
			gameObject.SetActive(windows);
		}
		else if (Platform.android) {
			gameObject.SetActive(android);
		}
	}
}
