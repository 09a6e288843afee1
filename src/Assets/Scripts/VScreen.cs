/*
 * Holds persistent display and touch state in statics. Awake caps the frame rate at 60, records
 * screen size, orientation and retina scale, and seeds the pointer positions. Each frame, Update
 * copies the mouse position into currentPosition with y flipped to top-down and keeps the previous
 * one. It also tracks whether the first touch is down, for the just-down and just-up edges, and
 * sets swipeDelta only on frames where that touch moves. The other static queries read
 * Input.touches directly.
 */
using UnityEngine;

[System.Serializable]
public class VScreen : MonoBehaviour {
	
	[System.NonSerialized]
	public static VScreen instance = null;

	[System.NonSerialized]
	public static bool retina;
	
	[System.NonSerialized]
	public static float width;
	
	[System.NonSerialized]
	public static float height;
	
	[System.NonSerialized]
	public static int ppu;
	
	[System.NonSerialized]
	public static bool portrait;
	
	[System.NonSerialized]
	public static Vector2 center;
	
	[System.NonSerialized]
	public static Vector2 swipeDelta;
	
	[System.NonSerialized]
	public static Vector2 currentPosition;
	
	[System.NonSerialized]
	public static Vector2 lastPosition;
	
	[System.NonSerialized]
	private static Vector2 touchPosition;
	
	private bool fingerDown;
	private bool fingerWasDown;
	
	
	public virtual void Awake()
	{
		DontDestroyOnLoad( this );
		gameObject.name = "Display";
		
		instance = this;
		
		Application.targetFrameRate = 60;
		
		InitDisplayProperties();
		
		InitTouchControl();
		
		string text = width + ", " + height;
		text += (retina == true) ? " (Retina)" : string.Empty;
		Debug.Log ("Display initialized: " + text );
	}
	
	public virtual void InitDisplayProperties()
	{
		width = Screen.width;
		height = Screen.height;
		portrait = width < height ? true : false;
		
		center = new Vector2(width/2, height/2);
		
		// Retina is decided only on mac or iPad, by a width of 2048 pixels or more; elsewhere it
		// keeps its previous value, and ppu follows it as 2 or 1.
		if(Platform.mac)
			retina = width >= 2048 ? true : false;
		else if(Platform.iPad)
			retina = width >= 2048 ? true : false;
		
		ppu = (retina == true) ? 2 : 1;
	}
	
	public virtual void InitTouchControl()
	{
		touchPosition = Vector2.zero;
		currentPosition = Vector2.zero;
		currentPosition.x = Input.mousePosition.x;
		// GUI coordinates start at the top and input coordinates at the bottom, so mouse y 100 on
		// a 768-high screen becomes 668.
		currentPosition.y = height - Input.mousePosition.y;
		lastPosition = Vector2.zero;
		swipeDelta = Vector2.zero;
	}
	
	public virtual void Update()
	{
		lastPosition.x = currentPosition.x;
		lastPosition.y = currentPosition.y;
		currentPosition.x = Input.mousePosition.x;
		currentPosition.y = height - Input.mousePosition.y;
		
		fingerWasDown = fingerDown;
		fingerDown = FingerDown();
		
		if(FingerSwiped())
		{
			// swipeDelta keeps its last value while the finger rests, because it is only written
			// on Moved frames.
			swipeDelta.x = currentPosition.x - lastPosition.x;
			swipeDelta.y = currentPosition.y - lastPosition.y;
		}
	}
	
	
	static public bool FingerDown()
	{
		if(Input.touches.Length > 0)
		{
			Touch touch = Input.touches[0];
		
			if(touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended)
				return true;
		}
		return false;
	}
	
	static public bool AllFingersUp()
	{
		if(Input.touches.Length > 0)
		{
			Touch touch = Input.touches[0];
		
			if(touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended)
				return false;
		}
		return true;
	}
	
	static public bool FingerSwiped()
	{
		if(Input.touches.Length > 0)
		{
			Touch touch = Input.touches[0];
		
			return touch.phase == TouchPhase.Moved;
		}
		return false;
	}
	
	/// <summary>
	/// Both edge checks reflect the state from the latest VScreen Update, so they need an instance
	/// in the scene.
	/// </summary>
	static public bool FingerJustDown()
	{
		return (instance.fingerDown && !instance.fingerWasDown);	
	}
	
	static public bool FingerJustUp()
	{
		return (!instance.fingerDown && instance.fingerWasDown);	
	}
	
	static public void Reset()
	{
		instance.fingerDown = false;
		instance.fingerWasDown = false;
	}
	
	/// <summary>
	/// Checks every touch, not only the first, with y flipped like currentPosition. Ended or
	/// cancelled touches never count.
	/// </summary>
	static public bool FingerDownInRect(Rect rect)
	{
		Touch[] touches = Input.touches;
		foreach(Touch touch in touches)
		{
			touchPosition.x = touch.position.x;
			touchPosition.y = height - touch.position.y;
			switch(touch.phase)
			{
				case TouchPhase.Began:
				case TouchPhase.Moved:
				case TouchPhase.Stationary:
					if(rect.Contains(touchPosition))
						return true;
					break;
			}
		}
		return false;
	}
	
	static public int FingersDownCount()
	{
		int count = 0;
		Touch[] touches = Input.touches;
		foreach(Touch touch in touches)
		{
			switch(touch.phase)
			{
				case TouchPhase.Began:
				case TouchPhase.Moved:
				case TouchPhase.Stationary:
					++count;
					break;
			}
		}
		return count;
	}
}
