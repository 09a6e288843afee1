/*
 * Turns the three-piece button into a level tile: for a nonzero level it shows the level number
 * over the icon, checkpoint markers, the best time and a king marker, and a locked level shows
 * only a dimmed number with no hover or selection. Awake loads fonts and reads the level's status
 * and settings; SetY lets MenuOption1 lay out first and then shifts origin and end x by half the
 * button width so head and non-head options sit side by side. bottomAligned options are pinned
 * near the screen bottom and skip all level content.
 */
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class MenuOption2 : MenuOption1 {
    
	public int level = 0;
	public bool bottomAligned = false;
	public bool isHead = false;

	private Rect numberRect;
	private GUIStyle numberStyle;
	private string numberString;

	private Rect starRect;
	public Texture checkpointOn;
	public Texture checkpointOn2x;
	public Texture checkpointOff;
	public Texture checkpointOff2x;

	private Rect timeRect1;
	private GUIStyle timeStyle;
	private Color timeColor1;
	private Color timeColor2;
	private Color timeColor3;
	private string timeString1;
	public Texture kingOn;
	public Texture kingOn2x;
	public Texture kingOff;
	public Texture kingOff2x;
	private Rect kingRect;

	private LevelStatus status;
	private LevelSettings settings;

	private Rect crownsRect;
	private Color crownsColor;
	private GUIStyle crownsStyle;

	public override void Awake() {
		base.Awake ();
		SetupTextures();
		// vSpace is kept only for odd non-heads and even heads.
		if (IsOddOption ()) {
			if (isHead)
				vSpace = 0;
		} else {
			if (!isHead)
				vSpace = 0;
		}
		// These options get no status, styles or rects; IsSelected and DrawHover treat a null
		// status as unlocked.
		if (bottomAligned)
			return;
		if (level == 0)
			return;

		numberStyle = new GUIStyle();
		string fontPath = "Fonts/SpaceAge" + ((!VScreen.retina)?"39":"78");
		numberStyle.font = Resources.Load(fontPath) as Font;
		numberStyle.normal.textColor = Color.white;
		numberString = "" + level;
		starRect = new Rect(0, 0, checkpointOn.width, checkpointOn.height);
		timeStyle = new GUIStyle();
		fontPath = "Fonts/SpaceAge" + ((!VScreen.retina)?"28":"56");
		timeStyle.font = Resources.Load(fontPath) as Font;
		timeColor1 = new Color(1, 1, 1, 1);
		timeColor2 = Utilities.NewColorRGB(255, 255, 255);
		timeColor3 = Utilities.NewColorRGB(22, 119, 191);
		// Measured on a fixed sample string so the rect has the same size for any time value.
		Vector2 txtSize = timeStyle.CalcSize(new GUIContent("000\"0"));
		timeRect1 = new Rect(0, 0, txtSize.x, txtSize.y);
		// The king marker is drawn at 80% of its texture size.
		kingRect = new Rect(0, 0, kingOn.width * 0.8f, kingOn.height * 0.8f);

		status = GameStatus.instance.GetStatusForLevelNumber(level);
		settings = GameSettings.instance.GetSettingsForLevel(level);
		
		crownsStyle = new GUIStyle();
		fontPath = "Fonts/SpaceAge" + ((!VScreen.retina)?"24":"48");
		crownsStyle.font = Resources.Load(fontPath) as Font;
		txtSize = crownsStyle.CalcSize(new GUIContent("00"));
		crownsRect = new Rect(0, 0, txtSize.x, txtSize.y);
		crownsColor = Utilities.NewColorRGB(53, 55, 58);
	}

	public override void SetupTextures ()
	{
		base.SetupTextures ();
		if (VScreen.retina) {
			checkpointOn = (!checkpointOn2x)?checkpointOn:checkpointOn2x;
			checkpointOff = (!checkpointOff2x)?checkpointOff:checkpointOff2x;
			
			kingOn = (!kingOn2x)?kingOn:kingOn2x;
			kingOff = (!kingOff2x)?kingOff:kingOff2x;
		}
		checkpointOn2x = null;
		checkpointOff2x = null;

		kingOn2x = null;
		kingOff2x = null;
	}

	public override void DrawGlow ()
	{
		if (bottomAligned) {
			// Bottom-aligned glow is drawn at 60% alpha; alpha is set to 1 afterwards in both
			// cases.
			float alpha = 0.6f;
			Color color = GUI.color;
			GUI.color = color = new Color(color.r, color.g, color.b, alpha);
		}
		base.DrawGlow ();
		float alpha2 = 1f;
		Color color2 = GUI.color;
		GUI.color = color2 = new Color(color2.r, color2.g, color2.b, alpha2);
	}
	
	public override void DrawText ()
	{
		// Offsets in this class scale by t, which is 2 on retina and 1 otherwise.
		int t = (!VScreen.retina)?1:2;
		if (bottomAligned)
			return;

		float x = GetX ();
		float y = GetY ();

		if (status.locked) {
			float alpha = 0.4f;
			Color color = GUI.color;
			GUI.color = color = new Color(color.r, color.g, color.b, alpha);
			GUI.Label (numberRect, numberString, numberStyle);
			float alpha2 = 1f;
			Color color2 = GUI.color;
			GUI.color = color2 = new Color(color2.r, color2.g, color2.b, alpha2);
		} else {
			GUI.Label (numberRect, numberString, numberStyle);

			// Example, non-retina even option with 3 checkpoints and 2 done: markers at x+35 and
			// x+65 are on, x+95 is off.
			float starsX = x + ((!IsOddOption())?(35):(128)) * t;
			starRect.y = y + (49) * t;
			
			int totalCheckpoints = settings.checkpoints;
			int completedCheckpoints = status.checkpoints;
			for (int i = 0; i < totalCheckpoints; i++) {
				starRect.x = starsX;
				Texture icon = (i < completedCheckpoints)?checkpointOn:checkpointOff;
				GUI.DrawTexture (starRect, icon);
				starsX += 30 * t;
			}

			timeRect1.y = y + (13) * t;
			timeRect1.x = x + ((!IsOddOption())?(40):(132)) * t;
			timeString1 = "--.-";
			timeStyle.normal.textColor = timeColor1;
			float diffTime = 0;
			if (status.completed) {
				float time1 = status.time;
				// Positive when the recorded time is slower than settings.bestTime.
				diffTime = time1 - settings.bestTime;
				timeStyle.normal.textColor = timeColor1;
				timeString1 = Utilities.PreciseRaceTimeToString(time1);
				// Completed times drop their last character; uncompleted levels show the
				// placeholder.
				timeString1 = timeString1.Substring(0, timeString1.Length - 1);
			}
			
			// The current level's time is drawn in timeColor3 unless this is the first play.
			if (GameStatus.instance.currentLevel == level && !GameStatus.instance.firstPlay)
				timeStyle.normal.textColor = timeColor3;

			GUI.Label (timeRect1, timeString1, timeStyle);
			
			kingRect.y = timeRect1.y - (2) * t;
			kingRect.x = timeRect1.x + timeRect1.width + (14) * t;
			// On only when completed, not slower than bestTime, and every checkpoint collected:
			// time 41.0 against best 42.0 with 3 of 3 gives kingOn.
			Texture icon2 = (status.completed && !(diffTime > 0) && status.checkpoints == settings.checkpoints)?kingOn:kingOff;
			GUI.DrawTexture (kingRect, icon2);
		}
	}
	
	public override void DrawIcon ()
	{
		int t = (!VScreen.retina)?1:2;
		if (bottomAligned)
			base.DrawIcon ();
		else if (status.locked) {
			// Locked tiles move the icon to 30 or 225 units from the left edge.
			SetIconOffsetX((!IsOddOption())?(30 * t):(225 * t));
			base.DrawIcon ();
			int crownsCount = GameStatus.instance.crownsLeft;
			// Only level 18 also shows the crowns left beside an off king; cw is the pair's width,
			// and cw/2 - ts/2 shifts it by the text width.
			if (level == 18) {
				kingRect.y = GetY() + 30 * t;
				crownsRect.y = kingRect.y + (4) * t;
				float cw = crownsRect.width + 30 * t;
				string crownsString = "" + crownsCount;
				float ts = crownsStyle.CalcSize(new GUIContent(crownsString)).x;
				kingRect.x = GetX () + (130) * t + (cw / 2 - ts / 2);
				crownsRect.x = kingRect.x + 30 * t;
				GUI.DrawTexture (kingRect, kingOff);
				crownsStyle.normal.textColor = crownsColor;
				GUI.Label (crownsRect, crownsString, crownsStyle);
			}
		}
	}

	public override bool IsSelected ()
	{
		return (!status || !status.locked) && base.IsSelected ();
	}

	public override void DrawHover ()
	{
		if (!status || !status.locked)
			base.DrawHover ();
	}

	public override void SetY (float y)
	{
		base.SetY (y);
		int t = (!VScreen.retina)?1:2;
		// Example non-retina, screen height 1000, button height 100: h is capped to 900, so y
		// becomes 900 - 100 - 20 = 780 and MenuOption1 lays out again there.
		if (bottomAligned) {
			float h = VScreen.height;
			int fh = (900) * t;
			h = (h <= fh)?h:fh;
			float tbh = GetHeight () * t;
			int tbo = (20) * t;
			base.SetY(h - tbh - tbo);
		}
        // Half of the button width; heads and non-heads move in opposite directions by it.
        float w2 = GetWidth() * t / 2;
        int hgap = 20 * t;
		if (IsOddOption()) {
			if (isHead) {
				float leftOffset = (!bottomAligned)?0:-334;
				leftOffset = ((leftOffset * t));
				SetOriginX(GetOriginX() - w2 - leftOffset);
				SetEndX(GetEndX() - w2 - hgap / 2 - leftOffset);
				SetLineWidth(hgap * 2 - 20 * t);
			} else {
				float rightOffset = (!bottomAligned)?0:337;
				rightOffset = ((rightOffset * t));
				SetOriginX(GetOriginX() + w2 + ((rightOffset)));
				SetEndX(GetEndX() + w2 + hgap / 2 + ((rightOffset)));
			}
			if (bottomAligned)
				SetLeftHoverOffsetX(((0)));
		} else {
			if (!isHead) {
				float leftOffset = (!bottomAligned)?0:335;
				leftOffset = ((leftOffset * t));
				// Even non-heads and even heads start a further 650 units left.
				SetOriginX(GetOriginX() - w2 - leftOffset - (650 * t));
				SetEndX(GetEndX() - w2 - hgap / 2 - leftOffset);
			} else {
				float rightOffset = (!bottomAligned)?0:335;
				rightOffset = ((rightOffset * t));
				SetOriginX(GetOriginX() + w2 + ((rightOffset)) - (650 * t));
				SetEndX(GetEndX() + w2 + hgap / 2 + ((rightOffset)));
				int lw = (hgap * 2) - (16 * t);
				// Line width and offset are shortened so the line fills the gap between the paired
				// tiles.
				SetLineWidth(lw - 5 * t);
				SetLineOffset(-lw + 5 * t);
			}
		}
		
		// Replaces the ppu-scaled button rect with one scaled by t at the new end x.
		Rect currentButtonRect = new Rect(GetEndX(), GetY(), GetWidth() * t, GetHeight() * t);
		SetButtonRect(currentButtonRect);
		Rect iconRect = GetIconRect();
		if (bottomAligned)
			return;
		// The number is centered on the icon rect, then raised 1 unit.
		Vector2 numberTxtSize = numberStyle.CalcSize(new GUIContent(numberString));
		numberRect = new Rect(GetEndX() + GetIconOffsetX() + (iconRect.width / 2 - numberTxtSize.x / 2), 
		                      y + GetIconOffsetY() + (iconRect.height / 2 - numberTxtSize.y / 2) - (1 * t), 
		                      numberTxtSize.x, numberTxtSize.y);
	}
}
