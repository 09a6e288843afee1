/*
 * Draws a horizontal menu button built from a left piece, a stretched center piece and a right
 * piece, in three layers: a glow behind it (skipped on iPhone and Android), the base with a faint
 * connecting line, and a hover overlay shown while the pointer or finger is over it. SetY does the
 * layout: it picks retina textures, builds every rect at the given y, sets the origin and end x
 * positions, and chooses a scale mode for each center piece. The Draw methods only move rects to
 * GetX each frame, so SetY must run before drawing. The Set* overrides let a subclass replace
 * rects and offsets after layout.
 */
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class MenuOption1 : MenuOption {

	/// <summary>
	/// Shared by every instance and built once in RectForButtonText, so its font follows
	/// VScreen.retina as it was at the first layout.
	/// </summary>
	private static GUIStyle optionStyle = null;

	/// <summary>
	/// Each piece has a 2x variant; SetupTextures swaps it in on retina screens when assigned and
	/// then clears every 2x field.
	/// </summary>
	public Texture leftTexture;
	public Texture leftTexture2x;
	public Texture leftHoverTexture;
	public Texture leftHoverTexture2x;
	public Texture leftGlowTexture;
	public Texture leftGlowTexture2x;
	public Texture centerTexture;
	public Texture centerTexture2x;
	public Texture centerHoverTexture;
	public Texture centerHoverTexture2x;
	public Texture centerGlowTexture;
	public Texture centerGlowTexture2x;
	public Texture rightTexture;
	public Texture rightTexture2x;
	public Texture rightHoverTexture;
	public Texture rightHoverTexture2x;
	public Texture rightGlowTexture;
	public Texture rightGlowTexture2x;
	public Texture lineTexture;
	public Texture lineTexture2x;
	/// <summary>
	/// Chooses the side in SetY: odd options get an origin x beyond the right screen edge and an
	/// end x half a gap left of the centered position; the others start at a negative x and end
	/// half a gap right of it.
	/// </summary>
	public bool oddOption = false;
	/// <summary>
	/// When false, DrawHover returns before SetFocused, and touch selection in IsSelected fails at
	/// once.
	/// </summary>
	public bool selectable = true;

	private Rect textRect;
	private Rect buttonRect;

	private Rect leftRect;
	private Rect centerRect;
	private Rect rightRect;

	private Rect leftHoverRect;
	private Rect centerHoverRect;
	private Rect rightHoverRect;

	private Rect lineRect;
	/// <summary>
	/// Distance from leftRect.x to the line start; for odd options it is width plus 1 unit, so the
	/// line begins just past the right edge, and for the others it is negative, so the line ends 1
	/// unit before the left edge.
	/// </summary>
	private float lineOffset;

	private Rect leftGlowRect;
	private Rect centerGlowRect;
	private Rect rightGlowRect;
	private float glowOffsetX;
	private float glowOffsetY;

	private Rect iconRect;
	private float iconOffsetX;
	private float iconOffsetY;
	/// <summary>
	/// Filled once in Awake; iconsCount guards DrawIcon against an empty set.
	/// </summary>
	private Array thisIcons;
	private int iconsCount;
	private float iconWidth;
	
	private GUIStyle style;
	private string thisText;
	private float sw;
	private float hgap;

	private float leftHoverOffsetX;

	/// <summary>
	/// Each is StretchToFill when its center rect is at least as wide as its texture, else
	/// ScaleAndCrop; set in SetY and again by the matching Set*Rects method.
	/// </summary>
	private ScaleMode glowScaleMode;
	private ScaleMode hoverScaleMode;
	private ScaleMode baseScaleMode;

	public override void Awake ()
	{
		base.Awake ();
		thisIcons = GetIcons ();
		iconsCount = thisIcons.length;
	}
	
	public override void  SetupTextures ()
	{
		// Example: on retina with leftTexture2x assigned, leftTexture becomes the 2x texture; when
		// it is unassigned the 1x one stays. Because the 2x fields are nulled afterwards, the
		// repeat call from each SetY keeps the choice already made.
		if (VScreen.retina) {
			leftTexture = (!leftTexture2x)?leftTexture:leftTexture2x;
			leftHoverTexture = (!leftHoverTexture2x)?leftHoverTexture:leftHoverTexture2x;
			leftGlowTexture = (!leftGlowTexture2x)?leftGlowTexture:leftGlowTexture2x;
			centerTexture = (!centerTexture2x)?centerTexture:centerTexture2x;
			centerHoverTexture = (!centerHoverTexture2x)?centerHoverTexture:centerHoverTexture2x;
			centerGlowTexture = (!centerGlowTexture2x)?centerGlowTexture:centerGlowTexture2x;
			rightTexture = (!rightTexture2x)?rightTexture:rightTexture2x;
			rightHoverTexture = (!rightHoverTexture2x)?rightHoverTexture:rightHoverTexture2x;
			rightGlowTexture = (!rightGlowTexture2x)?rightGlowTexture:rightGlowTexture2x;
			lineTexture = (!lineTexture2x)?lineTexture:lineTexture2x;
		}
		leftTexture2x = null;
		leftHoverTexture2x = null;
		leftGlowTexture2x = null;
		centerTexture2x = null;
		centerHoverTexture2x = null;
		centerGlowTexture2x = null;
		rightTexture2x = null;
		rightHoverTexture2x = null;
		rightGlowTexture2x = null;
		lineTexture2x = null;
	}
	
	public override void Init ()
	{
		base.Init ();
		// RectForButtonText measures thisText, so the text rect is only right if this runs before
		// SetY.
		thisText = GetText ();
	}
	
	public override void DrawGlow ()
	{
		if (Platform.iPhone || Platform.android)
			return;
		// The left glow starts glowOffsetX (56 units) left of the button so the glow spills past
		// it; each later piece starts at the previous piece's right edge.
		leftGlowRect.x = GetX() - glowOffsetX;
		GUI.DrawTexture (leftGlowRect, leftGlowTexture);
		if (centerGlowTexture) {
			centerGlowRect.x = leftGlowRect.x + leftGlowRect.width;
			GUI.DrawTexture (centerGlowRect, centerGlowTexture, glowScaleMode);
		}
		if (rightGlowTexture) {
			// Chained from centerGlowRect even when the center glow is not drawn, so its width set
			// in SetY still moves the right piece.
			rightGlowRect.x = centerGlowRect.x + centerGlowRect.width;
			GUI.DrawTexture (rightGlowRect, rightGlowTexture);
		}
	}
	
	public override void DrawBase ()
	{
		// Pieces are laid edge to edge from GetX; the rect sizes come from SetY.
		leftRect.x = GetX ();
		GUI.DrawTexture (leftRect, leftTexture);
		if (centerTexture) {
			centerRect.x = leftRect.x + leftRect.width;
			GUI.DrawTexture (centerRect, centerTexture, baseScaleMode);
		}
		if (rightTexture) {
			rightRect.x = centerRect.x + centerRect.width;
			GUI.DrawTexture (rightRect, rightTexture);
		}
		if (lineTexture) {
			// The line is drawn at 30% alpha, and GUI.color alpha is then set to 1 rather than
			// back to its earlier value.
			float alpha = 0.3f;
			Color color = GUI.color;
			GUI.color = color = new Color (color.r, color.g, color.b, alpha);
			lineRect.x = leftRect.x + lineOffset;
			GUI.DrawTexture (lineRect, lineTexture);
			alpha = 1f;
			color = GUI.color;
			GUI.color = color = new Color (color.r, color.g, color.b, alpha);
		}
	}
	
	public override void DrawHover ()
	{
		if (!selectable)
			return;
		bool focused = false;
		// On computers hovering is enough; on other platforms the finger must be down inside
		// buttonRect, so the hover shows only during a touch.
		if (Platform.computer)
			focused = buttonRect.Contains (Mouse.currentPosition);
		else {
			bool input = VScreen.FingerDown ();
			if (input)
				input = buttonRect.Contains (VScreen.currentPosition);
			focused = input;
		}
		// Called every frame; IsSelected on computers reads this focus state.
		SetFocused (focused);
		if (focused) {
			// leftHoverOffsetX is -109 units for odd options, so their hover starts left of the
			// base; the center hover begins at the left hover's right edge.
			leftHoverRect.x = leftRect.x + leftHoverOffsetX;
			GUI.DrawTexture (leftHoverRect, leftHoverTexture);
			if (centerHoverTexture) {
				centerHoverRect.x = leftRect.x + (leftHoverRect.width + leftHoverOffsetX);
				GUI.DrawTexture (centerHoverRect, centerHoverTexture, hoverScaleMode);
			}
			if (rightHoverTexture) {
				rightHoverRect.x = centerHoverRect.x + centerHoverRect.width;
				GUI.DrawTexture (rightHoverRect, rightHoverTexture);
			}
		}
	}
	
	public override bool IsSelected ()
	{
		bool selected;
		// Computer: focused, button just released, and pointer still inside. Touch: selectable,
		// finger just lifted, and its last position inside; focus is not consulted.
		if (Platform.computer) {
			selected = IsFocused ();
			if (selected)
				selected = Mouse.ButtonJustReleased ();
			if (selected)
				selected = buttonRect.Contains (Mouse.currentPosition);
		} else {
			selected = selectable;
			if (selected)
				selected = VScreen.FingerJustUp ();
			if (selected)
				selected = buttonRect.Contains (VScreen.currentPosition);
		}
		return selected;
	}

	public override void DrawText ()
	{
		GUI.Label (textRect, thisText, style);
	}
	
	public override void DrawIcon ()
	{
		if (thisIcons != null && iconsCount > 0) {
			// For even options SetY sets iconOffsetX to width minus 86 units, putting the icon
			// near the right end; odd options keep 23 units.
			iconRect.x = GetX () + iconOffsetX;
			Texture icon = GetCurrentIcon ();
			GUI.DrawTexture (iconRect, icon);
		}
	}
	
	public override void SetY (float y)
	{
		// Runs first so the texture sizes read below come from the chosen 1x or 2x textures.
		SetupTextures ();
		base.SetY (y);
		// GetWidth and GetHeight are in design units; ppu scales them, and the constant offsets
		// below, to pixels.
		int ppu = VScreen.ppu;
		float width = GetWidth () * ppu;
		float height = GetHeight () * ppu;
		
		iconOffsetX = (23) * ppu;
		iconOffsetY = (15) * ppu;
		iconWidth = (64) * ppu;
        hgap = (60) * ppu;
		
		sw = VScreen.width;
		// Rect sizes are taken straight from texture pixel sizes.
		leftRect = new Rect(0, y, leftTexture.width, leftTexture.height);
		int rightTextureWidth = (!rightTexture)?0:rightTexture.width;
		int rightTextureHeight = (!rightTexture)?0:rightTexture.height;
		// The center fills what the end pieces leave: width 650, left 40, right 40 gives 570; if
		// the ends are wider than the button the result is clamped to 0.
		float centerTextureWidth = width - leftTexture.width - rightTextureWidth;
		centerTextureWidth = ((centerTextureWidth <= 0)?0:centerTextureWidth);
		int centerTextureHeight = (!centerTexture)?0:centerTexture.height;
		centerRect = new Rect(0, y, centerTextureWidth, centerTextureHeight);
		rightRect = new Rect(0, y, rightTextureWidth, rightTextureHeight);
		
		glowOffsetX = (56) * ppu;
		glowOffsetY = (56) * ppu;
		leftGlowRect = new Rect(0, y - glowOffsetY, leftGlowTexture.width, leftGlowTexture.height);
		int rightGlowTextureWidth = (!rightGlowTexture)?0:rightGlowTexture.width;
		int rightGlowTextureHeight = (!rightGlowTexture)?0:rightGlowTexture.height;
		// Example with ppu 1, width 650, left glow 100, right glow 100: 650 - 100 - (100 - 90) +
		// 102 = 642.
		float centerGlowTextureWidth = width - leftGlowTexture.width - (rightGlowTextureWidth - (90 * ppu)) + (102 * ppu);
		centerGlowTextureWidth = ((centerGlowTextureWidth <= 0)?0:centerGlowTextureWidth);
		int centerGlowTextureHeight = (!centerGlowTexture)?0:centerGlowTexture.height;
		centerGlowRect = new Rect(0, y - glowOffsetY, centerGlowTextureWidth, centerGlowTextureHeight);
		rightGlowRect = new Rect(0, y - glowOffsetY, rightGlowTextureWidth, rightGlowTextureHeight);
		
        int rightHoverTextureWidth = (!rightHoverTexture) ? 0 : rightHoverTexture.width;
		int rightHoverTextureHeight = (!rightHoverTexture)?0:rightHoverTexture.height;
        int centerHoverTextureHeight = (!centerHoverTexture) ? 0 : centerHoverTexture.height;
		float centerHoverTextureWidth;
		if (oddOption) {
			SetOriginX ((sw + hgap / 2) * 2);
			SetEndX (sw / 2 - width / 2 - hgap / 2 + (4 * ppu));
			// Example with width 650, left hover 200, right hover 50: center hover is 650 - (200 -
			// 109) - 50 = 509.
			leftHoverOffsetX = -(109) * ppu;
			leftHoverRect = new Rect(0, y, leftHoverTexture.width, leftHoverTexture.height);
			centerHoverTextureWidth = width - (leftHoverTexture.width + leftHoverOffsetX) - rightHoverTextureWidth;
			centerHoverRect = new Rect(0, y, centerHoverTextureWidth, centerHoverTextureHeight);
			rightHoverRect = new Rect(0, y, rightHoverTextureWidth, rightHoverTextureHeight);
			lineOffset = width + (1) * ppu;
		} else {
			SetOriginX (-(width + hgap / 2) * 2);
			SetEndX (VScreen.width / 2f - width / 2 + hgap / 2 - (5) * ppu);
			leftHoverOffsetX = 0;
            leftHoverRect = new Rect(0, y, leftHoverTexture.width, leftHoverTexture.height);
			// Example with the same sizes: 650 - 200 - (50 - 109) = 509.
			centerHoverTextureWidth = width - leftHoverTexture.width - (rightHoverTextureWidth - (109) * ppu);
			centerHoverRect = new Rect(0, y, centerHoverTextureWidth, centerHoverTextureHeight);
			rightHoverRect = new Rect(0, y, rightHoverTextureWidth, rightHoverTextureHeight);
			lineOffset = -(sw / 2 - width / 2) - (hgap) - (1 * ppu);
			SetIconOffsetX(width - (86 * ppu));
		}
		
		int centerGlowTextureTextureWidth = (!centerGlowTexture)?0:centerGlowTexture.width;
		if (centerGlowRect.width >= centerGlowTextureTextureWidth) {
			glowScaleMode = ScaleMode.StretchToFill;
		} else {
			glowScaleMode = ScaleMode.ScaleAndCrop;
		}
		int centerTextureTextureWidth = (!centerTexture)?0:centerTexture.width;
		if (centerRect.width >= centerTextureTextureWidth) {
			baseScaleMode = ScaleMode.StretchToFill;
		} else {
			baseScaleMode = ScaleMode.ScaleAndCrop;
		}
		int centerHoverTextureTextureWidth = (!centerHoverTexture)?0:centerHoverTexture.width;
		if (centerHoverRect.width >= centerHoverTextureTextureWidth) {
			hoverScaleMode = ScaleMode.StretchToFill;
		} else {
			hoverScaleMode = ScaleMode.ScaleAndCrop;
		}
		
		// Placed at the end x, so hit tests use the resting position whatever GetX is during the
		// frame.
		buttonRect = new Rect(0, y, width, height);
		buttonRect.x = GetEndX();
		// The line is centered vertically on the button and spans from the screen middle region to
		// the button plus one gap.
		lineRect = new Rect(0, y + height/2 - lineTexture.height/2f, sw / 2 - width / 2 + hgap, lineTexture.height);
		textRect = RectForButtonText (thisText, buttonRect);
		// Square icon of iconWidth (64 units), iconOffsetY below the top.
		iconRect = new Rect(0, y + iconOffsetY, iconWidth, iconWidth);
	}
	
	private Rect RectForButtonText (string text, Rect buttonRect)
	{
		if (optionStyle == null) {
			optionStyle = new GUIStyle();
			// 42 or 84 is chosen by retina at first use only.
			string fontPath = "Fonts/SpaceAge" + ((!VScreen.retina)?"42":"84");
			optionStyle.font = Resources.Load(fontPath) as Font;
			optionStyle.normal.textColor = Color.white;
		}
		style = optionStyle;
		Vector2 textSize = style.CalcSize (new GUIContent(thisText));
		// Centered horizontally on the screen (sw / 2), not on buttonRect, and vertically on
		// buttonRect.
		return new Rect(sw / 2 - textSize.x / 2, buttonRect.y + buttonRect.height / 2 - textSize.y / 2, textSize.x, textSize.y);
	}
	
	/// <summary>
	/// Replaces the base rects and reapplies the stretch-or-crop rule for the new center width.
	/// </summary>
	public override void SetBaseRects (Rect leftRect, Rect centerRect, Rect rightRect)
	{
		this.leftRect = leftRect;
		this.centerRect = centerRect;
		this.rightRect = rightRect;
		
		int centerTextureTextureWidth = (!centerTexture)?0:centerTexture.width;
		if (centerRect.width >= centerTextureTextureWidth) {
			baseScaleMode = ScaleMode.StretchToFill;
		} else {
			baseScaleMode = ScaleMode.ScaleAndCrop;
		}
	}
	
	public override void SetHoverRects (Rect leftHoverRect, Rect centerHoverRect, Rect rightHoverRect)
	{
		this.leftHoverRect = leftHoverRect;
		this.centerHoverRect = centerHoverRect;
		this.rightHoverRect = rightHoverRect;
		
		int centerHoverTextureTextureWidth = (!centerHoverTexture)?0:centerHoverTexture.width;
		if (centerHoverRect.width >= centerHoverTextureTextureWidth) {
			hoverScaleMode = ScaleMode.StretchToFill;
		} else {
			hoverScaleMode = ScaleMode.ScaleAndCrop;
		}
	}
	
	public override void SetGlowRects (Rect leftGlowRect, Rect centerGlowRect, Rect rightGlowRect)
	{
		this.leftGlowRect = leftGlowRect;
		this.centerGlowRect = centerGlowRect;
		this.rightGlowRect = rightGlowRect;
		
		int centerGlowTextureTextureWidth = (!centerGlowTexture)?0:centerGlowTexture.width;
		if (centerGlowRect.width >= centerGlowTextureTextureWidth) {
			glowScaleMode = ScaleMode.StretchToFill;
		} else {
			glowScaleMode = ScaleMode.ScaleAndCrop;
		}
	}
	
	/// <summary>
	/// Only hit testing moves; textRect from SetY is left where it was.
	/// </summary>
	public override void SetButtonRect (Rect buttonRect)
	{
		this.buttonRect = buttonRect;
	}
	
	public override void SetLineOffset (float lineOffset)
	{
		this.lineOffset = lineOffset;
	}
	
	/// <summary>
	/// Changes only the width; the line's x still comes from lineOffset.
	/// </summary>
	public override void SetLineWidth (float lineWidth)
	{
		lineRect.width = lineWidth;
	}
	
	public override Rect GetIconRect ()
	{
		return iconRect;
	}
	
	public override float GetIconOffsetX ()
	{
		return iconOffsetX;
	}
	
	public override float GetIconOffsetY ()
	{
		return iconOffsetY;
	}
	
	public override void SetIconOffsetX (float iconOffsetX)
	{
		this.iconOffsetX = iconOffsetX;
	}
	
	public override void SetLeftHoverOffsetX (float leftHoverOffsetX)
	{
		this.leftHoverOffsetX = leftHoverOffsetX;
	}
	
	public override bool IsOddOption ()
	{
		return oddOption;
	}
}
