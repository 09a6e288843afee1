/*
 * Scrolls lines of text loaded from a Resources text asset upward across the screen. LoadText
 * fills parallel arrays of lines, colours and rectangles and adds up the total block height th.
 * Each Scroll call moves the block up by speed*ppu until its end is near the screen centre, and
 * DrawText draws every line at the current alpha.
 */
using UnityEngine;

[System.Serializable]
public class ScrollText : ScriptableObject
{
    public float speed;
    public float lineGap;
    public float alpha;

    private string[] textLines;
    private Color[] textColors;
    private Rect[] textRects;
    private GUIStyle style;
    private Color color1;
    private Color color2;
    private float oy;
    private float cy;
    private float th;

    public static ScrollText NewInstance()
    {
        // CreateInstance runs Awake, which sets the font, colours, start position and defaults
        // such as speed 0.5.
        return ScriptableObject.CreateInstance("ScrollText") as ScrollText;
    }

    void Awake()
    {
        style = new GUIStyle();
        string fontPath = VScreen.retina ? "Fonts/SpaceAge78" : "Fonts/SpaceAge39";
        style.font = Resources.Load(fontPath) as Font;
        color1 = Utilities.NewColorRGB(196, 143, 0);
        color2 = Utilities.NewColorRGB(255, 255, 255);
        // Scrolling starts with the top of the block 50*ppu below the bottom of the screen.
        oy = VScreen.height + 50 * VScreen.ppu;
        speed = 0.5f;
        cy = oy;
        alpha = 1f;
    }

    public void LoadText(string path)
    {
        TextAsset asset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        if (asset == null)
        {
            Debug.Log("Text file '" + path + "' not found in Assets/Resources");
            return;
        }
        string text = asset.text;
        textLines = text.Split('\n');
        textColors = new Color[textLines.Length];
        textRects = new Rect[textLines.Length];
        for (int i = 0; i < textLines.Length; i++)
        {
            string line = textLines[i].Trim();
            // Lines that start with '#' after trimming are shown without the '#' in color1. Other
            // lines keep their untrimmed text and use color2.
            if (line.Length > 0 && line.StartsWith("#"))
            {
                textLines[i] = line.Substring(1);
                textColors[i] = color1;
            }
            else
            {
                textColors[i] = color2;
            }
            line = textLines[i];
            Vector2 size = style.CalcSize(new GUIContent(line));
            textRects[i] = new Rect(VScreen.width / 2 - size.x / 2, 0f, size.x, size.y);
            // th counts one lineGap after every line, including the last.
            th += size.y + lineGap * VScreen.ppu;
        }
    }

    public void DrawText()
    {
        Color guiColor = GUI.color;
        guiColor.a = alpha;
        GUI.color = guiColor;
        for (int i = 0; i < textLines.Length; i++)
        {
            style.normal.textColor = textColors[i];
            GUI.Label(textRects[i], textLines[i], style);
        }
        guiColor = GUI.color;
        guiColor.a = 1f;
        GUI.color = guiColor;
    }

    public void Scroll()
    {
        // Stops once cy + th reaches height/2 + 30*ppu, that is, when the end of the block sits
        // 30*ppu below the screen centre.
        if (!(cy > 0 - th + VScreen.height / 2 + 30 * VScreen.ppu)) return;
        cy -= speed * VScreen.ppu;
        float lineY = cy;
        for (int i = 0; i < textLines.Length; i++)
        {
            textRects[i].y = lineY;
            lineY += textRects[i].height + lineGap * VScreen.ppu;
        }
    }
}
