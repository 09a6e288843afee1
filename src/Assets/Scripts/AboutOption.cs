/*
 * Shows a block of localized text as centered label lines. Awake splits the string for this
 * option's id on '$', picks a color for each line and measures it. SetY stacks the lines downward,
 * and DrawText paints them, while the glow and base passes draw nothing. Awake must run before
 * SetY or DrawText, because it builds the parallel arrays they index.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class AboutOption : MenuOption3
{
	UnityScript.Lang.Array textLines;
	Color[] textColors;
	Rect[] textRects;
	
	GUIStyle thisStyle;
	
	public override void Awake ()
	{
		thisStyle = new GUIStyle();
		string fontName = "Fonts/SpaceAge" + (!VScreen.retina ? "30" : "60");
		thisStyle.font = Resources.Load(fontName) as Font;
		string txt = Strings.instance.Get(id);
		textLines = (UnityScript.Lang.Array) txt.Split("$"[0]);
		textColors = new Color[textLines.length];
		textRects = new Rect[textLines.length];
		for (int i = 0; i < textLines.length; i++)
		{
			string text = textLines[i] as string;
			text = text.Trim();
			// Only lines with a leading '#' are stored trimmed and without the marker, and they
			// get the accent color. Other lines keep their text as split, surrounding spaces
			// included, and that text is what gets measured and drawn.
			if (text.Length > 0 && text.StartsWith("#"))
			{
				textLines[i] = text.Substring(1);
				textColors[i] = new Color(0.76862746f, 0.56078434f, 0, 1);
			}
			else
			{
				textColors[i] = new Color(1, 1, 1, 1);
			}
			text = textLines[i] as string;
			Vector2 size = thisStyle.CalcSize(new GUIContent(text));
			textRects[i] = new Rect(VScreen.width / 2 - size.x / 2, 0, size.x, size.y);
		}
	}
	
	public override void Init ()
	{
	}

	public override void DrawGlow ()
	{

	}

	public override void DrawBase ()
	{

	}
	
	public override void SetY(float y)
	{
		base.SetY(y);
		// A gap of -1 starts each line one pixel above the previous line's bottom, e.g. from y=100
		// with heights of 40 the lines sit at 100, 139 and 178.
		int gap = -1;
		for (int i = 0; i < textLines.length; i++)
		{
			textRects[i].y = y;
			y += textRects[i].height + gap;
		}
	}
	
	public override void DrawText ()
	{
		for (int i = 0; i < textLines.length; i++)
		{
			string text = textLines[i] as string;
			Rect rect = textRects[i];
			Color c = textColors[i];
			thisStyle.normal.textColor = c;
			GUI.Label(rect, text, thisStyle);
		}
	}
}
