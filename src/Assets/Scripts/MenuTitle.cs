/*
 * Draws a menu heading as a centred text label sitting on a half-transparent line that spans the
 * screen width, animated from x at twice the screen width to 0. SetY prepares the shared font,
 * this instance's style and both rectangles, and replaces "%l" with the current level number.
 * DrawBase draws the line, plus the label when sticky. DrawText draws the label when not sticky.
 */
using UnityEngine;

[System.Serializable]
public class MenuTitle : MenuOption
{
    [System.NonSerialized]
    private static GUIStyle titleStyle;

    public Texture lineTexture;
    public Texture lineTexture2x;
    public Color color = Color.white;

    private Rect lineRect;
    private Rect textRect;
    private GUIStyle style;

    public override void Awake()
    {
        base.Awake();
        SetupTextures();
    }

    /// <summary>
    /// On retina screens, uses the 2x texture when one is set. The 2x reference is cleared either
    /// way.
    /// </summary>
    public virtual void SetupTextures()
    {
        if (VScreen.retina) lineTexture = lineTexture2x != null ? lineTexture2x : lineTexture;
        lineTexture2x = null;
    }

    public override void DrawBase()
    {
        Color guiColor = GUI.color;
        guiColor.a = 0.5f;
        GUI.color = guiColor;
        lineRect.x = GetX();
        GUI.DrawTexture(lineRect, lineTexture);
        guiColor = GUI.color;
        guiColor.a = 1f;
        GUI.color = guiColor;
        if (sticky) GUI.Label(textRect, GetText(), style);
    }

    public override void DrawText()
    {
        if (!sticky) GUI.Label(textRect, GetText(), style);
    }

    /// <summary>
    /// The font is loaded once into the static titleStyle and shared by all titles. Each instance's
    /// style copies the font and color on its first call only. "%l" is replaced in the stored text,
    /// so later calls keep the first level number.
    /// </summary>
    public override void SetY(float y)
    {
        base.SetY(y);
        int ppu = VScreen.ppu;
        if (titleStyle == null)
        {
            titleStyle = new GUIStyle();
            string fontPath = "Fonts/SpaceAge" + (VScreen.retina ? "104" : "52");
            titleStyle.font = Resources.Load(fontPath) as Font;
        }
        if (style == null)
        {
            style = new GUIStyle();
            style.font = titleStyle.font;
            style.normal.textColor = color;
        }
        float width = VScreen.width;
        string level = "" + GameStatus.instance.currentLevel;
        SetText(GetText().Replace("%l", level));
        Vector2 size = style.CalcSize(new GUIContent(GetText()));
        // Centres the label horizontally. With a width of 1024 and text 400 wide, x is 312.
        textRect = new Rect(width / 2 - size.x / 2, y, size.x, size.y);
        // The line is placed 5*ppu above the bottom of the text.
        lineRect = new Rect(0f, y + size.y - 5 * ppu, width, lineTexture.height);
        SetOriginX(width * 2);
        SetEndX(0f);
    }
}
