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
		cpRect = new Rect(0f, 0f, (float)cpOnTexture.width, (float)cpOnTexture.height);
	}

	public override void SetupTextures()
	{
		if (VScreen.retina)
		{
			baseTexture1 = ((!(bool)baseTexture1_2x) ? baseTexture1 : baseTexture1_2x);
			baseTexture2 = ((!(bool)baseTexture2_2x) ? baseTexture2 : baseTexture2_2x);
			baseTexture3 = ((!(bool)baseTexture3_2x) ? baseTexture3 : baseTexture3_2x);
			lineTexture = ((!(bool)lineTexture_2x) ? lineTexture : lineTexture_2x);
			cpOnTexture = ((!(bool)cpOnTexture_2x) ? cpOnTexture : cpOnTexture_2x);
			cpOffTexture = ((!(bool)cpOffTexture_2x) ? cpOffTexture : cpOffTexture_2x);
			iconTexture = ((!(bool)iconTexture_2x) ? iconTexture : iconTexture_2x);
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
		int num = VScreen.ppu;
		float x = GetX();
		float y = GetY();
		float num2 = (float)VScreen.width;
		float num3 = (float)((float)num2 / 2f - (float)(settings.checkpoints * 64 * num) / 2f + (float)(27 * num));
		int num4 = settings.checkpoints;
		int num5 = status.checkpoints;
		cpRect.y = y + (93 * num / 2f - 64 * num / 2f) - (float)(4 * num);
		cpRect.x = num3;
		for (int i = 0; i < num4; i++)
		{
			Texture texture = (i >= num5) ? cpOffTexture : cpOnTexture;
			GUI.DrawTexture(cpRect, texture);
			cpRect.x = cpRect.x + (float)(64 * num);
		}
	}

	public override void SetY(float y)
	{
		base.SetY(y);
		int num = VScreen.ppu;
		float num2 = (float)(GetWidth() * num);
		float num3 = (float)(GetHeight() * num);
		float num4 = (float)VScreen.width;
		int num5 = 60 * num;
		baseRect1 = new Rect(0f, y - (float)(30 * num), (float)baseTexture1.width, (float)baseTexture1.height);
		baseRect2 = new Rect(0f, y - (float)(30 * num), (float)baseTexture2.width, (float)baseTexture2.height);
		baseRect3 = new Rect(0f, y - (float)(30 * num), (float)baseTexture3.width, (float)baseTexture3.height);
		SetOriginX((float)(-(num2 * 2f)) - (float)(118 * num));
		SetEndX(num4 / 2f - num2 / 2f);
		lineRect = new Rect(0f, y + num3 / 2f - (float)((float)lineTexture.height / 2f) - (float)(5 * num), num4 / 2f - num2 / 2f + (float)num5 + (float)(22 * num), (float)lineTexture.height);
		lineOffsetX = (float)((float)(0f - (num4 / 2f - num2 / 2f)) - num5 - 1 * num);
	}
}
