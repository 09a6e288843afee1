/*
 * Draws one results row: three base textures side by side, a faint horizontal line, the run's
 * time, its difference from the previous best time, and a crown texture when the run earns it.
 * Start picks textures, loads the time font, sizes the label and crown rectangles and caches the
 * current level status and settings. SetY lays out the rectangles from texture sizes and the
 * screen width; DrawBase and DrawText then only move them along x and draw. SetY reads texture
 * sizes, so the layout matches the retina textures only after SetupTextures has run.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MenuOption4 : MenuOption
{
	public Texture baseTexture1;

	public Texture baseTexture12x;

	public Texture baseTexture2;

	public Texture baseTexture22x;

	public Texture baseTexture3;

	public Texture baseTexture32x;

	public Texture lineTexture;

	public Texture lineTexture2x;

	public Texture kingTexture;

	public Texture kingTexture2x;

	private Rect baseRect1;

	private Rect baseRect2;

	private Rect baseRect3;

	private Rect lineRect;

	private Rect timeRect1;

	private Rect timeRect2;

	private GUIStyle timeStyle;

	private Color timeColor1;

	private Color timeColor2;

	private string timeString1;

	private string timeString2;

	private Rect kingRect;

	private LevelStatus status;

	private LevelSettings settings;

	/// <summary>
	/// Distance from the first base rectangle's left edge to the line's left edge; negative, so the
	/// line starts left of the row.
	/// </summary>
	private float lineOffsetX;

	public override void Start()
	{
		base.Start();
		SetupTextures();
		timeStyle = new GUIStyle();
		string fontPath = "Fonts/SpaceAge" + (!VScreen.retina ? "46" : "92");
		timeStyle.font = (Resources.Load(fontPath) as Font);
		timeColor1 = new Color(1f, 1f, 1f, 1f);
		timeColor2 = Utilities.NewColorRGB(131, 144, 156);
		// Label rectangles are sized once from fixed sample strings, so they keep a stable width
		// while the times change; DrawText still measures the real strings for centring.
		Vector2 textSize = timeStyle.CalcSize(new GUIContent("000\"0n"));
		timeRect1 = new Rect(0f, 0f, textSize.x, textSize.y);
		textSize = timeStyle.CalcSize(new GUIContent("-000.0n"));
		timeRect2 = new Rect(0f, 0f, textSize.x, textSize.y);
		status = GameStatus.instance.currentStatus;
		settings = GameSettings.instance.GetSettingsForCurrentLevel();
		// The crown is drawn at 80% of the size of the texture already chosen by SetupTextures.
		kingRect = new Rect(0f, 0f, kingTexture.width * 0.8f, kingTexture.height * 0.8f);
	}

	public override void SetupTextures()
	{
		// On retina screens each texture is replaced by its 2x counterpart only when one is
		// assigned; the 2x references are cleared in every mode, so a second call leaves the
		// textures as they are.
		if (VScreen.retina)
		{
			baseTexture1 = ((!baseTexture12x) ? baseTexture1 : baseTexture12x);
			baseTexture2 = ((!baseTexture22x) ? baseTexture2 : baseTexture22x);
			baseTexture3 = ((!baseTexture32x) ? baseTexture3 : baseTexture32x);
			lineTexture = ((!lineTexture2x) ? lineTexture : lineTexture2x);
			kingTexture = ((!kingTexture2x) ? kingTexture : kingTexture2x);
		}
		baseTexture12x = null;
		baseTexture22x = null;
		baseTexture32x = null;
		lineTexture2x = null;
		kingTexture2x = null;
	}

	public override void DrawBase()
	{
		baseRect1.x = GetX();
		GUI.DrawTexture(baseRect1, baseTexture1);
		baseRect2.x = baseRect1.x + baseRect1.width;
		GUI.DrawTexture(baseRect2, baseTexture2);
		baseRect3.x = baseRect2.x + baseRect2.width;
		GUI.DrawTexture(baseRect3, baseTexture3);
		// The line is drawn at 35% opacity, then GUI alpha is set to 1 rather than to its earlier
		// value, so later drawing is opaque.
		float a = 0.35f;
		Color color = GUI.color;
		color.a = a;
		GUI.color = color;
		lineRect.x = baseRect1.x + lineOffsetX;
		GUI.DrawTexture(lineRect, lineTexture);
		color = GUI.color;
		color.a = 1f;
		GUI.color = color;
	}

	public override void DrawText()
	{
		int ppu = VScreen.ppu;
		float x = GetX();
		float y = GetY();
		float timesX = x + 125 * ppu;
		timeString1 = Utilities.PreciseRaceTimeToString(status.time);
		// The last character of each formatted time is dropped before display.
		timeString1 = timeString1.Substring(0, timeString1.Length - 1);
		Vector2 time1Size = timeStyle.CalcSize(new GUIContent(timeString1));
		timeRect1.y = y + 21 * ppu;
		float diffTime = status.time - GameStatus.instance.oldBestTime;
		// The crown needs a time no greater than the level's best time and every checkpoint
		// reached: 59.8 against a best of 60.0 with 3 of 3 checkpoints is crowned, the same time
		// with 2 of 3 is not.
		bool crowned = !(status.time - settings.bestTime > 0f);
		if (crowned)
		{
			crowned = (status.checkpoints == settings.checkpoints);
		}
		// With a crown the pair of times moves 30 units left (60 pixels at ppu 2).
		int kingShift = (!crowned) ? 0 : (-30 * ppu);
		// 61.2 against an old best of 62.0 gives a difference of -0.8, shown as - and 0.8; a
		// slower time gets +, and an exact tie gets no sign.
		string sign = (!(diffTime <= 0f)) ? "+" : "-";
		sign = ((diffTime != 0f) ? sign : string.Empty);
		timeString2 = sign + Utilities.PreciseRaceTimeToString(Mathf.Abs(diffTime));
		timeString2 = timeString2.Substring(0, timeString2.Length - 1);
		timeRect2.y = y + 21 * ppu;
		float timesWidth = time1Size.x + timeStyle.CalcSize(new GUIContent(timeString2)).x + 10 * ppu;
		int timeGap = 35 * ppu;
		// Centres the measured text (both string widths plus 10 units) inside the span of the two
		// fixed rectangles plus the 35-unit gap, starting at timesX; the second label follows the
		// first's measured width plus that gap.
		timeRect1.x = kingShift + timesX + (timeRect1.width + timeGap + timeRect2.width) / 2f - timesWidth / 2f;
		timeRect2.x = timeRect1.x + timeGap + time1Size.x;
		timeStyle.normal.textColor = timeColor1;
		GUI.Label(timeRect1, timeString1, timeStyle);
		timeStyle.normal.textColor = timeColor2;
		GUI.Label(timeRect2, timeString2, timeStyle);
		if (crowned)
		{
			kingRect.y = y + 16 * ppu;
			// The crown's x ignores kingShift and the measured widths, so it sits after the two
			// fixed-width rectangles.
			kingRect.x = timesX + timeRect1.width + timeRect2.width - 12 * ppu;
			GUI.DrawTexture(kingRect, kingTexture);
		}
	}

	public override void SetY(float y)
	{
		base.SetY(y);
		int ppu = VScreen.ppu;
		float width = GetWidth() * ppu;
		float height = GetHeight() * ppu;
		float sw = VScreen.width;
		int hgap = 60 * ppu;
		// All three base rectangles sit 30 units above y; their x is set in each DrawBase.
		baseRect1 = new Rect(0f, y - 30 * ppu, baseTexture1.width, baseTexture1.height);
		baseRect2 = new Rect(0f, y - 30 * ppu, baseTexture2.width, baseTexture2.height);
		baseRect3 = new Rect(0f, y - 30 * ppu, baseTexture3.width, baseTexture3.height);
		// The start position is off screen to the left by two widths plus 118 units; the end
		// position centres the row's width on screen.
		SetOriginX(-(width * 2f) - 118 * ppu);
		SetEndX(sw / 2f - width / 2f);
		lineRect = new Rect(0f, y + height / 2f - lineTexture.height / 2f - 5 * ppu, sw / 2f - width / 2f + hgap + 22 * ppu, lineTexture.height);
		// When GetX returns the end x, the line runs from just past the left screen edge to 21
		// units inside the row: with sw 1024, width 400 and ppu 1, end x is 312 and the line spans
		// -61 to 333.
		lineOffsetX = 0f - (sw / 2f - width / 2f) - hgap - 1 * ppu;
	}
}
