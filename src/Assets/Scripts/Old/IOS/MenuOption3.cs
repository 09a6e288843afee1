/*
 * Draws a plain two-piece button from a left and a right texture, with matching glow pieces behind
 * it off phones. SetY uses a fixed width of 650 and gap of 60 to put the origin x beyond the right
 * edge and the end x half a gap left of center; each rect is rebuilt only when its texture is
 * assigned, so a missing texture keeps its earlier rect.
 */
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class MenuOption3 : MenuOption {
    
	public Texture leftTexture;
	public Texture leftGlowTexture;
	public Texture rightTexture;
	public Texture rightGlowTexture;
	
	private Rect leftRect;
	private Rect rightRect;
	
	private Rect leftGlowRect;
	private Rect rightGlowRect;
	private float glowOffsetX;
	private float glowOffsetY;

	private float sw;
	private float hgap;

	public override void Awake () {
		base.Awake();
	}

	public override void DrawGlow ()
	{
		if (Platform.iPhone || Platform.android)
			return;
		// The right glow and right base pieces start at their left piece's right edge.
		leftGlowRect.x = GetX() - glowOffsetX;
		GUI.DrawTexture (leftGlowRect, leftGlowTexture);
		rightGlowRect.x = leftGlowRect.x + leftGlowRect.width;
		GUI.DrawTexture (rightGlowRect, rightGlowTexture);
	}

	public override void DrawBase ()
	{
		leftRect.x = GetX ();
		GUI.DrawTexture (leftRect, leftTexture);
		rightRect.x = leftRect.x + leftRect.width;
		GUI.DrawTexture (rightRect, rightTexture);
	}

	public override void SetY (float y)
	{
		base.SetY (y);
		int width = 650;
		hgap = 60;
		sw = VScreen.width;
		SetOriginX ((sw + hgap / 2) * 2);
		SetEndX (sw / 2 - width / 2 - hgap / 2);
		
		if (leftGlowTexture)
			leftGlowRect = new Rect(0, y - glowOffsetY, leftGlowTexture.width, leftGlowTexture.height);
		if (rightGlowTexture)
			rightGlowRect = new Rect (0, y - glowOffsetY, rightGlowTexture.width, rightGlowTexture.height);
		if (leftTexture)
			leftRect = new Rect(0, y, leftTexture.width, leftTexture.height);
		if (rightTexture)
			rightRect = new Rect (0, y, rightTexture.width, rightTexture.height);
	}
}
