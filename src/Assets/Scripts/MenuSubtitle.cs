/*
 * Shows one centred line of text under the menu: a game-completed message on the last level, or a
 * Strings template with %nl replaced by a level number while the next level or the last one is
 * locked. UpdateText and UpdateText2 set the text and recentre textRect; DrawText only draws it.
 * The static instance field holds the most recently woken subtitle.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MenuSubtitle : MenuOption
{
	[NonSerialized]
	public static MenuSubtitle instance;

	public Color color;

	[NonSerialized]
	private static GUIStyle titleStyle;

	private Rect textRect;

	private GUIStyle style;

	private bool initialized;

	private bool lastLevelUnlocked;

	public MenuSubtitle() => color = Color.white;

	public override void Awake()
	{
		instance = this;
		// The font is loaded once into a static style shared by every subtitle; each instance's
		// own style copies that font and this instance's colour.
		if (titleStyle == null)
		{
			titleStyle = new GUIStyle();
			string name = "Fonts/SpaceAge" + (!VScreen.retina ? "30" : "60");
			titleStyle.font = (Resources.Load(name) as Font);
		}
		if (style == null)
		{
			style = new GUIStyle();
			style.font = titleStyle.font;
			style.normal.textColor = color;
		}
		float width = VScreen.width;
		textRect = new Rect(0f, 0f, 0f, 0f);
		SetOriginX(width * 2f);
		SetEndX(0f);
		// True when the level numbered maxLevel is already unlocked.
		lastLevelUnlocked = !GameStatus.instance.GetStatusForLevelNumber(GameSettings.instance.maxLevel).locked;
	}

	public override void DrawText() => GUI.Label(textRect, GetText(), style);

	public override void SetY(float y)
	{
		base.SetY(y);
		textRect.y = y;
	}

	public override void UpdateText()
	{
		int currentLevel = GameStatus.instance.currentLevel;
		int maxLevel = GameSettings.instance.maxLevel;
		if (RuntimeServices.EqualityOperator(lastLevelUnlocked, 0) && currentLevel != maxLevel)
			return;
		LevelStatus levelStatus = null;
		if (currentLevel == maxLevel)
			SetText(Strings.instance.Get("GAME_COMPLETED"));
		else if (currentLevel == maxLevel - 1)
			SetText(string.Empty);
		else
		{
			levelStatus = GameStatus.instance.GetStatusForLevelNumber(currentLevel + 1);
			if (levelStatus.locked)
			{
				string text = Strings.instance.Get(GetId());
				// On level 4, for example, the placeholder becomes 5, the locked next level.
				SetText(text.Replace("%nl", string.Empty + (currentLevel + 1)));
			}
			else
				SetText(string.Empty);
		}
		// Recentres the rectangle from the measured text; the early return above skips this and
		// keeps the previous position.
		Vector2 size = style.CalcSize(new GUIContent(GetText()));
		float width = VScreen.width;
		textRect.x = (float)(width / 2.0 - size.x / 2.0);
		textRect.width = size.x;
		textRect.height = size.y;
	}

	public override void UpdateText2()
	{
		int currentLevel = GameStatus.instance.currentLevel;
		int maxLevel = GameSettings.instance.maxLevel;
		string text = GetText();
		if (currentLevel == maxLevel)
			return;
		// Once the last level is unlocked the message is cleared, and textRect keeps its old size
		// and position.
		if (lastLevelUnlocked)
			SetText(string.Empty);
		else
		{
			if (text != string.Empty)
				return;
			// Only an empty subtitle is replaced; with no crowns left the message names maxLevel
			// and lastLevelUnlocked is set, so the next call clears it.
			if (GameStatus.instance.crownsLeft == 0)
			{
				text = Strings.instance.Get(GetId());
				SetText(text.Replace("%nl", string.Empty + maxLevel));
				lastLevelUnlocked = true;
			}
			Vector2 size = style.CalcSize(new GUIContent(GetText()));
			float width = VScreen.width;
			textRect.x = (float)(width / 2.0 - size.x / 2.0);
			textRect.width = size.x;
			textRect.height = size.y;
		}
	}
}
