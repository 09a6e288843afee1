/*
 * Pushes the target rigidbody using the direction flags of the static Keyboard class, refreshed
 * from the real keyboard each frame, only while a level is running and not paused.
 */
using UnityEngine;

[System.Serializable]
public class BallController_Keys : MonoBehaviour {
	
	public GameObject target;
	public float force = 3000.0f;
	private Keyboard keyboard;
	
	private Rigidbody rb;
	
	public void  Awake ()
	{
	}
	
	public void  Start ()
	{
		rb = target.rigidbody;
		
	}
	
	public void  Update ()
	{
		if (PlayerController.instance.Dying()) {
			return;
		}
		if (Game.instance.timedOut) {
			return;
		}
		if (Game.instance.levelCompleted) {
			return;
		}
		if (Game.instance.paused) {
			return;
		}
		if (!Game.instance.started) {
			return;
		}
		
		Transform theCamera = Camera.main.transform;
		float theForce = force * Time.deltaTime;
		
		Keyboard.UpdateFromRealKeyboard();
		
		// Zeroing y keeps pushes horizontal; the vector is not renormalised, so a camera pitched
		// further down gives a weaker push.
		Vector3 forward = theCamera.TransformDirection(0, 0, 1);
		forward.y = 0.0f;
		if (Keyboard.upPressed) {
			rb.AddForce(forward * theForce);
		}
		if (Keyboard.downPressed) {
			rb.AddForce(forward * -theForce);
		}
		
		Vector3 right = theCamera.TransformDirection(1, 0, 0);
		right.y = 0.0f;
		if (Keyboard.rightPressed) {
			rb.AddForce(right * theForce);
		}
		if (Keyboard.leftPressed) {
			rb.AddForce(right * -theForce);
		}
	}
}
