/*
 * Turns scroll-wheel events into forces on this object's own rigidbody when control preference 1
 * is chosen, clamping each scroll delta to plus or minus limit.
 */
using UnityEngine;

[System.Serializable]
public class Trackpad : MonoBehaviour {
	
	public float force = 3000.0f;
	public float limit = 3;
	private Transform cam; 
	
	public void  Update ()
	{
	}
	
	public void  OnGUI ()
	{
		
		if (Preferences.instance.control != 1) {
			return ;
		}
		
		Event e = Event.current;
		if (e.type != EventType.ScrollWheel) {
			return ;
		}
		
		UnityEngine.Vector2 d = e.delta;
		
		

		if (PlayerController.instance.Dying()) {
			return;
		}
		if (Game.instance.timedOut) {
			return;
		}
		if (Game.instance.levelCompleted) {
			return;
		}
		if (!Game.instance.started) {
			return;
		}
		// Clamp to the range from -limit to limit: with limit 3, a delta of 5 becomes 3 and -7
		// becomes -3.
		float dx = (d.x >= -1 * limit) ? d.x : -1 * limit;
		dx = (dx <= limit) ? dx : limit;
		float dy = (d.y >= -1 * limit) ? d.y : -1 * limit;
		dy = (dy <= limit) ? dy : limit;

		
		cam = Camera.main.transform;
		
		
		Vector3 forward = cam.TransformDirection(0, 0, 1);
		forward.y = 0;
		
		Vector3 right = cam.TransformDirection(1, 0, 0);
		right.y = 0;


		float theForce = force * Time.deltaTime;
		
		// ForceMode.Acceleration ignores the body's mass; scroll y is negated for the forward
		// push.
		if (dy != 0)
		rigidbody.AddForce(forward * theForce  *  -dy * Time.deltaTime, ForceMode.Acceleration);
		if (dx != 0)
		rigidbody.AddForce(right * theForce * dx * Time.deltaTime, ForceMode.Acceleration);
	}
}
