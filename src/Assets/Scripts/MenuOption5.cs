/*
 * Draws a row of checkpoint icons over the same three-part base and faint line as MenuOption4: a
 * lit icon for each checkpoint reached, then unlit icons up to the level's total. Awake swaps in
 * retina textures and sizes the icon rectangle; Start caches the current level status and settings
 * that DrawText reads on every call; SetY places the base and the line.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuOption5 : MenuOption
{
	public Texture baseTexture1;

	public Texture baseTexture1_2x;

	public Texture baseTexture2;

	public Texture baseTexture2_2x;

	public Texture baseTexture3;

	public Texture baseTexture3_2x;

	public Texture lineTexture;

	public Texture lineTexture_2x;

	public Texture cpOnTexture;

	public Texture cpOnTexture_2x;

	public Texture cpOffTexture;

	public Texture cpOffTexture_2x;

	public Texture iconTexture;

	public Texture iconTexture_2x;

	private Rect baseRect1;

	private Rect baseRect2;

	private Rect baseRect3;

	private Rect lineRect;

	private Rect cpRect;

	private LevelStatus status;

	private LevelSettings settings;

	private float lineOffsetX;

	public override void Awake()
	{
		base.Awake();
		SetupTextures();
		// The icon rectangle takes the lit texture's size after the swap, and both icon states are
		// drawn at that size.
		cpRect = new Rect(0f, 0f, cpOnTexture.width, cpOnTexture.height);
	}

	public override void SetupTextures()
	{
		if (VScreen.retina)
		{
			baseTexture1 = ((!baseTexture1_2x) ? baseTexture1 : baseTexture1_2x);
			baseTexture2 = ((!baseTexture2_2x) ? baseTexture2 : baseTexture2_2x);
			baseTexture3 = ((!baseTexture3_2x) ? baseTexture3 : baseTexture3_2x);
			lineTexture = ((!lineTexture_2x) ? lineTexture : lineTexture_2x);
			cpOnTexture = ((!cpOnTexture_2x) ? cpOnTexture : cpOnTexture_2x);
			cpOffTexture = ((!cpOffTexture_2x) ? cpOffTexture : cpOffTexture_2x);
			iconTexture = ((!iconTexture_2x) ? iconTexture : iconTexture_2x);
		}
		baseTexture1_2x = null;
		baseTexture2_2x = null;
		baseTexture3_2x = null;
		lineTexture_2x = null;
		cpOnTexture_2x = null;
		cpOffTexture_2x = null;
		iconTexture_2x = null;
	}

	public override void Start()
	{
		base.Start();
		status = GameStatus.instance.currentStatus;
		settings = GameSettings.instance.GetSettingsForCurrentLevel();
	}

	public override void DrawBase()
	{
		baseRect1.x = GetX();
		GUI.DrawTexture(baseRect1, baseTexture1);
		baseRect2.x = baseRect1.x + baseRect1.width;
		GUI.DrawTexture(baseRect2, baseTexture2);
		baseRect3.x = baseRect2.x + baseRect2.width;
		GUI.DrawTexture(baseRect3, baseTexture3);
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
		float y = GetY();
		// Centres a run of 64-unit slots on screen and shifts it 27 units right: with 3
		// checkpoints, ppu 1 and a 1024-wide screen it starts at 512 - 96 + 27 = 443, giving icons
		// at 443, 507 and 571.
		float startX = VScreen.width / 2f - settings.checkpoints * 64 * ppu / 2f + 27 * ppu;
		int totalCheckpoints = settings.checkpoints;
		int completedCheckpoints = status.checkpoints;
		// Half the difference between 93 and 64 units, minus 4: 10.5 units below y at ppu 1.
		cpRect.y = y + (93 * ppu / 2f - 64 * ppu / 2f) - 4 * ppu;
		cpRect.x = startX;
		for (int i = 0; i < totalCheckpoints; i++)
		{
			// Indices below the completed count get the lit icon; with 1 of 3 completed only the
			// first is lit.
			Texture texture = (i >= completedCheckpoints) ? cpOffTexture : cpOnTexture;
			GUI.DrawTexture(cpRect, texture);
			cpRect.x = cpRect.x + 64 * ppu;
		}
	}

	/// <summary>
	/// Same layout as MenuOption4.SetY: base rectangles 30 units above y, origin off screen to the
	/// left, end centred, and a line reaching from the left edge into the row.
	/// </summary>
	public override void SetY(float y)
	{
		base.SetY(y);
		int ppu = VScreen.ppu;
		float width = GetWidth() * ppu;
		float height = GetHeight() * ppu;
		float sw = VScreen.width;
		int hgap = 60 * ppu;
		baseRect1 = new Rect(0f, y - 30 * ppu, baseTexture1.width, baseTexture1.height);
		baseRect2 = new Rect(0f, y - 30 * ppu, baseTexture2.width, baseTexture2.height);
		baseRect3 = new Rect(0f, y - 30 * ppu, baseTexture3.width, baseTexture3.height);
		SetOriginX(-(width * 2f) - 118 * ppu);
		SetEndX(sw / 2f - width / 2f);
		lineRect = new Rect(0f, y + height / 2f - lineTexture.height / 2f - 5 * ppu, sw / 2f - width / 2f + hgap + 22 * ppu, lineTexture.height);
		lineOffsetX = 0f - (sw / 2f - width / 2f) - hgap - 1 * ppu;
	}
}
