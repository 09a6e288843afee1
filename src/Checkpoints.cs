/*
 * Draws the HUD row of checkpoint icons and the race time in the top-right corner. Checkpoint
 * objects register through AddCheckpoint, which hooks CheckpointReached as their callback. Each
 * hit raises the shared checkpoint count in GameStatus and starts a one-second glow on the newest
 * lit icon. Enter and Exit slide the row on or off screen with an ease-out in real time. Update
 * advances that slide, OnGUI draws icons, glow and time text at the current x, and Done reports
 * when the slide has finished.
 */
using UnityEngine;

[System.Serializable]
public class Checkpoints : MonoBehaviour
{
	public Texture checkpointOn;
	public Texture checkpointOn2x;
	public Texture checkpointOff;
	public Texture checkpointOff2x;
	public Texture checkpointLight;
	public Texture checkpointLight2x;
	
	Rect rect = new Rect();
	RectOffset margins;
	float x;
	float oy;
	float ex;
	float ox;
	float gap;
	float w;
	float h;
	
	UnityScript.Lang.Array checkpoints = new UnityScript.Lang.Array();
	
	int totalCheckpoints;
	
	float startTime;
	
	//0 - default
	//1 - transition enter
	//2 - transition exit
	//3 - done
	CheckpointsStates state;
	float sx;
	float dx;
	float dt;
	float tx;
	
	GUIStyle style2;
	Rect timeRect2;
	string timeString2;
	Color frontColor;
	Color shadowColor;
	
	bool justReached;
	float st2;
	
	bool visible;

	/// <summary>
	/// Wraps a plain System.Action as the Boo callable that CheckPointController.SetCallback takes;
	/// Call ignores its arguments and returns null.
	/// </summary>
	public class CallableAction : Boo.Lang.ICallable
	{
		System.Action action;

		public CallableAction (System.Action action)
		{
			this.action = action;
		}

		public object Call (object[] args)
		{
			action();
			return null;
		}
	}

	public virtual void Awake ()
	{
		SetupTextures();
		int mul = !VScreen.retina ? 1 : 2;
		visible = true;
		margins = new RectOffset(0, 20 * mul, 25 * mul, 0);
		rect = new Rect(0, margins.top, checkpointOn.width, checkpointOn.height);
		// A negative gap overlaps neighboring icons by 20 pixels, or 40 on retina.
		gap = -20 * mul;
		// ex is the row's on-screen left edge and ox its off-screen one; both start at the right
		// margin and are widened for each checkpoint in Start.
		ex = VScreen.width - margins.right;
		ox = VScreen.width + margins.right;
		frontColor = new Color(1, 1, 1, 1);
		shadowColor = new Color(0, 0, 0, 1);
		style2 = new GUIStyle();
		string fontName = "Fonts/SpaceAge" + (!VScreen.retina ? "24" : "48");
		style2.font = Resources.Load(fontName) as Font;
		style2.normal.textColor = Color.white;
		timeRect2 = new Rect(0, 14, 0, 0);
	}

	public virtual void SetupTextures ()
	{
		if (VScreen.retina)
		{
			// On retina, the double-size textures replace the base ones where assigned; the 2x
			// fields are cleared either way.
			checkpointOn = !checkpointOn2x ? checkpointOn : checkpointOn2x;
			checkpointOff = !checkpointOff2x ? checkpointOff : checkpointOff2x;
			checkpointLight = !checkpointLight2x ? checkpointLight : checkpointLight2x;
		}
		checkpointOn2x = null;
		checkpointOff2x = null;
		checkpointLight2x = null;
	}
	
	public virtual void AddCheckpoint (CheckPointController checkpoint)
	{
		// Null or destroyed checkpoints are skipped, so totalCheckpoints counts only registered
		// ones.
		if (checkpoint)
		{
			checkpoints.push(checkpoint);
			checkpoint.SetCallback(new CallableAction(this.CheckpointReached));
			totalCheckpoints++;
		}
	}
	
	public virtual void Start ()
	{
		foreach (object o in checkpoints)
		{
			// Checkpoints added after Start are drawn but do not widen the slide range. E.g. with
			// 64-wide icons, no retina, a screen width of 1024 and three checkpoints, each step is
			// 44, so ex goes from 1004 to 872 and ox from 1044 to 1176.
			ex -= checkpointOn.width + gap;
			ox += checkpointOn.width + gap;
		}
	}

	public virtual void CheckpointReached ()
	{
		GameStatus.instance.currentStatus.checkpoints = GameStatus.instance.currentStatus.checkpoints + 1;
		justReached = true;
		st2 = Time.time;
	}

	public virtual void Update ()
	{
		timeString2 = Utilities.RaceTimeToString(HUD.instance.timer.GetPlayerTime());
		timeRect2.width = style2.CalcSize(new GUIContent(timeString2)).x;
		Vector2 textSize = style2.CalcSize(new GUIContent(timeString2));
		timeRect2.height = textSize.y;
		timeRect2.width = textSize.x;
		float elapsed = Time.realtimeSinceStartup - startTime;
		switch (state)
		{
			case CheckpointsStates.Enter:
			case CheckpointsStates.Exit:
				// Elapsed is clamped to dt, so x stops at sx + dx. The clock is real time, so the
				// slide ignores time scale.
				x = Utilities.EaseOutQuad(sx, dx, (elapsed <= dt) ? elapsed : dt, dt);
				if (elapsed >= dt)
				{
					// After an Exit the row hides, and after an Enter it stays shown.
					visible = state == CheckpointsStates.Enter;
					state = CheckpointsStates.Done;
				}
				break;
			case CheckpointsStates.Done:
				break;
		}
	}

	public virtual void OnGUI ()
	{
		if (!visible) return;
		int mul = !VScreen.retina ? 1 : 2;
		Color c;
			float alpha = 1.0f;
			c = GUI.color;
			c.a = alpha;
			GUI.color = c;
		int checkpointsDone = GameStatus.instance.currentStatus.checkpoints;
			float _x = x;
			for (int i = 0; i < totalCheckpoints; i++)
			{
				rect.x = _x;
				// Icons below the reached count are lit, and before the game starts all are shown
				// off.
				Texture t = i >= checkpointsDone ? checkpointOff : checkpointOn;

				if (!Game.instance.started) t = checkpointOff;

				GUI.DrawTexture(rect, t);
				_x += checkpointOn.width + gap;
			}

			// The glow sits over the newest lit icon and fades linearly from full to zero over one
			// second after the hit. Once alpha reaches zero the glow ends, and GUI alpha is
			// restored to full after drawing.
			if (justReached)
			{
				rect.x = x + (checkpointsDone - 1) * (checkpointOn.width + gap);
				float dt = Time.time - st2;
				alpha = 1.0f - dt <= 0 ? 0 : 1.0f - dt;
				c = GUI.color;
				c.a = alpha;
				GUI.color = c;
				if (GUI.color.a == 0) justReached = false;
				GUI.DrawTexture(rect, checkpointLight);
				alpha = 1.0f;
				c = GUI.color;
				c.a = alpha;
				GUI.color = c;
			} 

			// The time text is right-aligned to the end of the icon row. On computers a black
			// shadow is drawn first, and the white text is then drawn 2 × mul up and left of it.
			timeRect2.x = _x - timeRect2.width + 4 * mul;
			timeRect2.y = 16 * mul;
			if (Platform.computer)
			{
				style2.normal.textColor = shadowColor;
				GUI.Label(timeRect2, timeString2, style2);
			}
			timeRect2.x = timeRect2.x - 2 * mul;
			timeRect2.y = timeRect2.y - 2 * mul;
			style2.normal.textColor = frontColor;
			GUI.Label(timeRect2, timeString2, style2);
	}

	public virtual void Enter ()
	{
		// Slides from ox to ex over 1 second, while Exit goes back over 0.5 seconds.
		sx = ox;
		dx = ex - ox;
		dt = 1;
		startTime = Time.realtimeSinceStartup;
		state = CheckpointsStates.Enter;
		visible = true;
	}

	public virtual void Exit ()
	{
		sx = ex;
		dx = ox - ex;
		dt = 0.5f;
		startTime = Time.realtimeSinceStartup;
		state = CheckpointsStates.Exit;
		visible = true;
	}

	public virtual bool Done ()
	{
		return state == CheckpointsStates.Done;
	}

	public virtual void Reset ()
	{
		// Resets each registered checkpoint and leaves the shared count in GameStatus as it is.
		foreach (object o in checkpoints)
		{
			CheckPointController cp = o as CheckPointController;
			cp.Reset();
		}
	}
}
