using System;
using Boo.Lang.Runtime;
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

	private float lineOffsetX;

	public override void Start()
	{
		base.Start();
		SetupTextures();
		timeStyle = new GUIStyle();
		string name = RuntimeServices.op_Addition("Fonts/SpaceAge", !VScreen.retina ? "46" : "92");
		timeStyle.font = (Resources.Load(name) as Font);
		timeColor1 = new Color(1f, 1f, 1f, 1f);
		timeColor2 = Utilities.NewColorRGB(131, 144, 156);
		Vector2 vector = timeStyle.CalcSize(new GUIContent("000\"0n"));
		timeRect1 = new Rect(0f, 0f, vector.x, vector.y);
		vector = timeStyle.CalcSize(new GUIContent("-000.0n"));
		timeRect2 = new Rect(0f, 0f, vector.x, vector.y);
		status = GameStatus.instance.currentStatus;
		settings = GameSettings.instance.GetSettingsForCurrentLevel();
		kingRect = new Rect(0f, 0f, (float)((float)kingTexture.width * 0.8f), (float)((float)kingTexture.height * 0.8f));
	}

	public override void SetupTextures()
	{
		if (VScreen.retina)
		{
			baseTexture1 = ((!(bool)baseTexture12x) ? baseTexture1 : baseTexture12x);
			baseTexture2 = ((!(bool)baseTexture22x) ? baseTexture2 : baseTexture22x);
			baseTexture3 = ((!(bool)baseTexture32x) ? baseTexture3 : baseTexture32x);
			lineTexture = ((!(bool)lineTexture2x) ? lineTexture : lineTexture2x);
			kingTexture = ((!(bool)kingTexture2x) ? kingTexture : kingTexture2x);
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
		float num2 = GetX();
		float num3 = GetY();
		float num4 = num2 + (float)(125 * num);
		timeString1 = Utilities.PreciseRaceTimeToString(status.time);
		timeString1 = timeString1.Substring(0, timeString1.Length - 1);
		Vector2 vector = timeStyle.CalcSize(new GUIContent(timeString1));
		timeRect1.y = num3 + (float)(21 * num);
		float num5 = GameStatus.instance.oldBestTime;
		float num6 = status.time - num5;
		bool flag = !(status.time - settings.bestTime > 0f);
		if (flag)
		{
			flag = ((float)status.checkpoints == settings.checkpoints);
		}
		bool flag2 = flag;
		int num7 = (!flag2) ? 0 : (-30 * num);
		string text = (!(num6 <= 0f)) ? "+" : "-";
		text = ((num6 != 0f) ? text : string.Empty);
		timeString2 = RuntimeServices.op_Addition(text, Utilities.PreciseRaceTimeToString(Mathf.Abs(num6)));
		timeString2 = timeString2.Substring(0, timeString2.Length - 1);
		timeRect2.y = num3 + (float)(21 * num);
		float num8 = vector.x + timeStyle.CalcSize(new GUIContent(timeString2)).x + (float)(10 * num);
		int num9 = 35 * num;
		timeRect1.x = (float)num7 + num4 + (timeRect1.width + (float)num9 + timeRect2.width) / 2f - num8 / 2f;
		timeRect2.x = timeRect1.x + (float)num9 + vector.x;
		timeStyle.normal.textColor = timeColor1;
		GUI.Label(timeRect1, timeString1, timeStyle);
		timeStyle.normal.textColor = timeColor2;
		GUI.Label(timeRect2, timeString2, timeStyle);
		if (flag2)
		{
			kingRect.y = num3 + (float)(16 * num);
			kingRect.x = num4 + timeRect1.width + timeRect2.width - (float)(12 * num);
			GUI.DrawTexture(kingRect, kingTexture);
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
