/*
 * Drives the target rigidbody from device tilt when the accelerometer control is selected. Start
 * takes the current tilt as a neutral baseline; Update measures tilt against it and pushes along
 * the camera's horizontal forward and right axes. When tilt stays steady longer than
 * recalibrationTime the baseline is taken again, so a resting hand position becomes neutral. OnGUI
 * shows the raw readings.
 */
using UnityEngine;

[System.Serializable]
public class BallController_Accelerometer : MonoBehaviour {
	
	public GameObject target;
	public float force = 15000.0f;
	public float accelerationLimit = 12.0f;
	public float velocityLimit = 12.0f;
	public float threshold = 0.25f;
	public float recalibrationTime = 1.0f;
	
	private Rigidbody rb;
	private float odx;
	private float ody;
	private float ldx;
	private float ldy;
	private float st;
	
	private Rect rectX;
	private Rect rectY;
	
	public void  Start ()
	{
		rb = target.rigidbody;
		// Axes are swapped: negative device y serves as the sideways input and device x as the
		// forward input, matching how dx and dy are used in Update.
		odx = - Input.acceleration.y;
		ody = Input.acceleration.x;
		int ppu = VScreen.ppu;
		rectX = new Rect(VScreen.width - 160 * ppu, VScreen.height - 75 * ppu, 55 * ppu, 30 * ppu);
		rectY = new Rect(rectX.x + 80 * ppu, rectX.y, rectX.width, rectX.height);
		odx = - Input.acceleration.y;
		ody = Input.acceleration.x;
	}

	
 	public void  Update ()
	{
		if (Preferences.instance.control != (int)MobileControls.Accelerometer) {
			return;
		}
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
		if (rb.velocity.magnitude > velocityLimit) {
		 	return ;
		}
 		float dx = -Input.acceleration.y - odx;
 		float dy = Input.acceleration.x - ody;
 		

 		// ddx and ddy measure how much tilt changed since the last frame, not the tilt itself; dx
 		// moving from 0.1 to 0.5 gives 0.4, above the 0.25 threshold, so force is applied.
 		float ddx = Mathf.Abs(dx - ldx);
 		float ddy = Mathf.Abs(dy - ldy);
 		
 		if (ddx > threshold || !(ddy <= threshold)) {
	 		float theForce = force * Time.deltaTime;
 			Transform theCamera = Camera.main.transform;
 			Vector3 forward = theCamera.TransformDirection(Vector3.forward);
 			forward.y = 0.0f;
 			forward = Vector3.ClampMagnitude(forward, accelerationLimit);
 			rb.AddForce(forward * theForce * dy);

 			 
 			Vector3 right = theCamera.TransformDirection(Vector3.right);
 			right.y = 0.0f;
 			right = Vector3.ClampMagnitude(right, accelerationLimit);
 			rb.AddForce(right * theForce * dx);

 			st = Time.time;
 		}
 		else
 		{
 			// Steady tilt: once st is older than recalibrationTime, the current reading becomes
 			// the new zero and the timer restarts.
 			if (Time.time - st > recalibrationTime) {
 				odx = - Input.acceleration.y;
 				ody = Input.acceleration.x;
 				st = Time.time;
 			}
 		}
 		ldx = dx;
 		ldy = dy;
	}

	
	public void  OnGUI ()
	{
		if (Preferences.instance.control != (int)MobileControls.Accelerometer) {
			return ;
		}
		
		GUI.Label(rectX, (-Input.acceleration.y).ToString());
		GUI.Label(rectY, Input.acceleration.x.ToString());
	}
}
