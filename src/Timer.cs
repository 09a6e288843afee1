/*
 * Counts down a level's time limit and draws it as a HUD widget: a pause button, a three-part
 * frame, a bar clipped to the share of time left, and the time as text. Reset sets the limit and
 * danger threshold and leaves the count paused. Enter and Exit slide the widget in from the left
 * or back out, in real time. Update ticks the count, triggers danger music and red pulsing text,
 * and flags a timeout at zero; OnGUI draws the widget and handles pause input.
 */
using UnityEngine;

[System.Serializable]
public class Timer : MonoBehaviour
{
	public Texture baseLeft = null;
	public Texture baseLeft2x = null;
	
	public Texture baseCenter = null;
	public Texture baseCenter2x = null;
	
	public Texture baseRight = null;
	public Texture baseRight2x = null;
	
	public Texture bar = null;
	public Texture bar2x = null;
	
	public Texture pauseOnTexture = null;
	public Texture pauseOnTexture2x = null;
	
	public Texture pauseOffTexture = null;
	public Texture pauseOffTexture2x = null;
	
	public AudioClip pauseAudio = null;
	
	private float x = 0;
	private float y = 0;
	
	private bool paused = true;
	
	GUIStyle style = null;
	Rect timeRect;
	
	float timeLeft = 0;
	float dangerTime = 0;
	string timeString = null;
	Color color, frontColor, shadowColor, finalColor;
	RectOffset labelOffset = null;
	
	Rect pauseRect;
	RectOffset pauseOffset = null;
	
	Rect buttonRect;
	
	Vector2 mousePosition = new Vector2(0,0);
	
	float nextTime = 0;
	float pauseAlpha = 0;
	
	TimerStates state = TimerStates.None;
	float startTime = 0;
	
	float ox = 0;
	
	float ex = 0;
	float sx = 0;
	float dx = 0;
	float dt = 0;
	
	void Awake ()
	{
		// Must run first, because the rects below take their sizes from whichever textures
		// SetupTextures leaves in place.
		SetupTextures ();
	
		int multiplier = VScreen.retina ? 2 : 1;
		
		visible = true;
		y = 47 * multiplier;
		// Nominal inner width that the bar and the text centering are measured against: 209, or
		// 418 on retina.
		w = 209 * multiplier;
		
		baseLeftRect = new Rect (0, y, baseLeft.width, baseLeft.height);
		baseCenterRect = new Rect (0, y, w - baseLeft.width - baseRight.width + 15 * multiplier, baseCenter.height);
		baseRightRect = new Rect (0, y, baseRight.width, baseRight.height);
		
		barRect = new Rect (0, 0, bar.width, bar.height);
		clipRect = new Rect (0, y, bar.width, bar.height);
		
		timeRect = new Rect (0, 8 * multiplier, 0, 0);
		
		style = new GUIStyle ();
		
		string font = "Fonts/SpaceAge" + (VScreen.retina ? "80" : "40");
		
		style.font = Resources.Load (font) as Font;
		frontColor = new Color (1, 1, 1, 1);
		shadowColor = new Color (0, 0, 0, 1);
		finalColor = new Color (1.0f, 0, 0, 1);
		style.normal.textColor = frontColor;
		
		paused = true;
		
		pauseRect = new Rect (0, -45 * multiplier, pauseOffTexture.width, pauseOffTexture.height);
		pauseOffset = new RectOffset ( 180 * multiplier, 0, 0, 0);
		
		buttonRect = new Rect (0, -45 * multiplier, pauseOnTexture.width - 60 * multiplier, pauseOnTexture.height - 60 * multiplier);
		
		mousePosition = new Vector2 (0, 0);
		
		// Hidden position 640 (1280 on retina) to the left of the on-screen position 0; Enter and
		// Exit ease x between the two.
		ox = -640 * multiplier;
		ex = 0;
	}
	
	/// <summary>
	/// On retina, swaps in each 2x texture that is assigned and keeps the standard one otherwise.
	/// It then clears all 2x references so only the chosen set stays referenced.
	/// </summary>
	public void SetupTextures ()
	{
		if (VScreen.retina) {
			baseLeft = baseLeft2x == null ? baseLeft : baseLeft2x;
			baseCenter = baseCenter2x == null ? baseCenter : baseCenter2x;
			baseRight = baseRight2x == null ? baseRight : baseRight2x;
			bar = bar2x == null ? bar : bar2x;
			pauseOnTexture = pauseOnTexture2x == null ? pauseOnTexture : pauseOnTexture2x;
			pauseOffTexture = pauseOffTexture2x == null ? pauseOffTexture : pauseOffTexture2x;
		}
	
		baseLeft2x = null;
		baseCenter2x = null;
		baseRight2x = null;
		bar2x = null;
		pauseOnTexture2x = null;
		pauseOffTexture2x = null;
	}
	
	void Start ()
	{
	}
	
	void Update ()
	{
		// Share of the limit still left, from 0 to 100: 30 s left of a 60 s limit gives 50.
		drawPercent = ((timeLeft * 100) / resetTime);
		
		timeString = Utilities.RaceTimeToString(timeLeft);
		
		timeRect.width = style.CalcSize (new GUIContent(timeString)).x;
		
		if (timeLeft > 0)
		{
			if (!paused)
				timeLeft -= Time.deltaTime;
				
			if (timeLeft <= dangerTime)
			{
				if (!MusicController.instance.PlayingDanger() && !Game.instance.levelCompleted)
					MusicController.instance.PlayDanger();
					
				color.r = 0.9f;
				// Green and blue follow the fractional second minus 0.05, so the text fades toward
				// red once per second; at 7.6 s left both are 0.55.
				color.g = color.b = (timeLeft - Mathf.FloorToInt(timeLeft)) - 0.05f;
			}
			
			style.normal.textColor = color;
		} else {
			color = finalColor;
			
			// Reaching zero reports the timeout only once, guarded by Game.instance.timedOut.
			if (!Game.instance.timedOut)
				Game.instance.SetTimedOut();
				
		}
		
		switch (state) {
			case TimerStates.Enter:
			case TimerStates.Exit:
				float t = Time.realtimeSinceStartup - startTime;
				// Elapsed time is clamped to dt so x lands exactly on sx + dx when the slide ends;
				// after an Exit the widget is hidden.
				x = Utilities.EaseOutQuad (sx, dx, t <= dt ? t : dt, dt);
				
				if (t >= dt) {
					visible = state == TimerStates.Enter;
					state = TimerStates.Done;
				}
				break;
				
			case TimerStates.Done:
				break;
		}
		
		// OnGUI can run several times per frame, so the key state is captured once here and
		// consumed there.
		pauseKeyPressed = Input.GetKeyUp(KeyCode.P);
	}
	
	bool pauseKeyPressed = false;
	bool visible = false;
	
	float w = 0;
	
	float resetTime = 0;
	
	Rect baseLeftRect, baseCenterRect, baseRightRect;
	Rect barRect, clipRect;
	
	float smooth = 20;
	float drawPercent = 0;
	
	void OnGUI ()
	{
		if (!visible)
			return;
	
		int multiplier = VScreen.retina ? 2 : 1;
	
		switch (state) {
			case TimerStates.Enter:
			case TimerStates.Exit:
			case TimerStates.Done:
	
				bool mouseOver;
	
				if (Platform.computer)
					mouseOver = buttonRect.Contains(Mouse.currentPosition) && Screen.showCursor;
				else
					mouseOver = VScreen.FingerDown() && buttonRect.Contains (VScreen.currentPosition);
					
				mouseOver = mouseOver && !Game.instance.timedOut && !Game.instance.levelCompleted;
	
				pauseRect.x = x - 3 * multiplier;
				GUI.DrawTexture (pauseRect, mouseOver ? pauseOnTexture : pauseOffTexture);
				
				baseLeftRect.x = x + 184 * multiplier;
				GUI.DrawTexture (baseLeftRect, baseLeft);
				
				baseCenterRect.x = baseLeftRect.x + baseLeftRect.width;
				GUI.DrawTexture (baseCenterRect, baseCenter);
				
				baseRightRect.x = baseCenterRect.x + baseCenterRect.width;
				GUI.DrawTexture (baseRightRect, baseRight);
					
				clipRect.x = baseLeftRect.x + 8 * multiplier;
				// The clip width grows with drawPercent: with multiplier 1, w of 209 and 50 %
				// left, it is 8 + 104.5 = 112.5.
				clipRect.width = (8 * multiplier) + (((w * drawPercent) / 100));
				
				GUI.BeginGroup (clipRect);
				
					// Shifts the bar left by as much as the clip narrowed: the offset is -8 at 100
					// % and -8 - 104.5 = -112.5 at 50 %.
					barRect.x = -8 * multiplier - (w - clipRect.width + (8 * multiplier));
					GUI.DrawTexture (barRect, bar);
				
				GUI.EndGroup ();
			
				break;
		}
		
		switch (state) {
			case TimerStates.Enter:
			case TimerStates.Exit:
			case TimerStates.Done:			
				timeRect.x = baseLeftRect.x + (10 * multiplier) + (w/2) - (timeRect.width/2);
				timeRect.y = 12 * multiplier;
				
				if (Platform.computer) {
					// Draw Shadow
					
					style.normal.textColor = shadowColor;
					// The shadow is drawn only on computers; the front pass below is shifted up
					// and left by 2 (times multiplier) to sit over it.
					GUI.Label (timeRect, timeString, style);
				}
				
				// Secons pass
				
				timeRect.x = timeRect.x - 2 * multiplier;
				timeRect.y = timeRect.y - 2 * multiplier;
				
				style.normal.textColor = color;
				GUI.Label (timeRect, timeString, style);
				
				break;
		}
		
		// Pause input counts only after the slide has finished and while the level is neither
		// completed nor timed out. On computers that means a click on the invisible button while
		// the cursor shows, or the P key; on touch, a finger lifted inside the button rect.
		if (state == TimerStates.Done)
		if (!Game.instance.levelCompleted && !Game.instance.timedOut) 
		if ((Platform.computer && (GUI.Button (buttonRect, string.Empty, style) && Screen.showCursor || pauseKeyPressed)) 
			|| (!Platform.computer && VScreen.FingerJustUp() && buttonRect.Contains(VScreen.currentPosition)))
		{
			// Cleared so that one P release toggles pause only once.
			pauseKeyPressed = false;
			FXController.PlayFX (pauseAudio);
			Game.instance.TogglePause ();
			
			if (!Platform.computer)
				VScreen.Reset ();
		}
	}
	
	#region public interface
	
	public Rect GetButtonRect ()
	{
		return buttonRect;
	}
	
	public void Reset (float time, float danger)
	{
		resetTime = timeLeft = time;
		dangerTime = danger;
		paused = true;
		
		// A sample string is measured only for its height, which sets the text row height.
		Vector2 size = style.CalcSize (new GUIContent ("000\"0"));
		
		timeRect.height = size.y;
		drawPercent = 100;
		
		color = frontColor;
	}
	
	public void Enter ()
	{
		sx = ox;
		// Enter slides from the hidden offset to 0 over 1 s; Exit reverses this in 0.5 s.
		dx = ex - ox;
		dt = 1;
		
		startTime = Time.realtimeSinceStartup;
		state = TimerStates.Enter;
		visible = true;
	}
	
	public void Exit ()
	{
		sx = ex;
		dx = ox - ex;
		dt = 0.5f;
	
		startTime = Time.realtimeSinceStartup;
		state = TimerStates.Exit;
		visible = true;
	}
	
	public bool Done ()
	{
		return state == TimerStates.Done;
	}
	
	public bool Paused ()
	{
		return paused;
	}
	
	public void SetPaused (bool paused)
	{
		this.paused = paused;
	}
	
	public void TogglePause ()
	{
		paused = !paused;
	}
	
	public float GetTimeLeft ()
	{
		return timeLeft;
	}
	public float GetPlayerTime ()
	{
		// Time used so far: a 60 s limit with 12.5 s left gives 47.5.
		return resetTime - timeLeft;
	}
	#endregion public interface
}
