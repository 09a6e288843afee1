/*
 * Captures every Unity log message into a rolling buffer of the last maxLines entries and shows it
 * in a scrollable panel. A small button in the bottom-right corner toggles the panel. Awake
 * registers HandleLog and keeps the object across scene loads. Start lays out the switch, box,
 * viewport and content rects. HandleLog appends the text and a colour tag and scrolls to the end.
 * OnGUI draws one label per line in its tag's colour, and OnDestroy unregisters the callback.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public class Console : UnityEngine.MonoBehaviour
{
    [NonSerialized] public static Console instance;

    public UnityEngine.Color logColor;
    public UnityEngine.Color errorColor;
    public UnityEngine.Color warningColor;
    private UnityEngine.Rect switchRect;
    private UnityEngine.Font font;
    private bool showConsole;
    private UnityEngine.Rect consoleRect;
    private UnityEngine.Vector2 scrollPosition;
    private UnityEngine.Rect contentRect;
    /// <summary>
    /// lines and colors stay index-aligned because they are always shifted and pushed together.
    /// </summary>
    private UnityScript.Lang.Array lines;
    private UnityScript.Lang.Array colors;
    private int currentLine;
    private int maxLines;
    private UnityEngine.GUIStyle style;
    private float lineGap;
    private UnityEngine.Rect lineRect;
    private float gap;
    private UnityEngine.Rect boxRect;
    private UnityEngine.Vector2 charSize;

    public Console()
    {
        this.logColor = UnityEngine.Color.white;
        this.errorColor = UnityEngine.Color.red;
        this.warningColor = UnityEngine.Color.yellow;
        this.maxLines = 20;
    }

    public virtual void Awake()
    {
        UnityEngine.Object.DontDestroyOnLoad(this);
        this.gameObject.name = "Console";
        Console.instance = this;
        // Registration comes before Start sets charSize, so messages logged before Start,
        // including the one at the end of Awake, compute the scroll position with a zero line
        // height.
        UnityEngine.Application.RegisterLogCallback(this.HandleLog);
        string path = "Fonts/Arial15";
        font = UnityEngine.Resources.Load(path) as UnityEngine.Font;
        this.style = new UnityEngine.GUIStyle();
        this.style.font = font;
        this.lines = new UnityScript.Lang.Array();
        this.colors = new UnityScript.Lang.Array();
        UnityEngine.Debug.Log("Console initialized");
    }

    public virtual void Start()
    {
        float width = VScreen.width;
        float screenHeight = VScreen.height;
        int ppu = VScreen.ppu;
        int switchWidth = 30 * ppu;
        int switchHeight = 30 * ppu;
        this.gap = 10 * ppu;
        this.switchRect = new UnityEngine.Rect(width - switchWidth - this.gap, screenHeight - switchHeight - this.gap, switchWidth,
            switchHeight);
        // The box is a quarter of the screen high and sits one gap above the switch button;
        // consoleRect is the box inset by one gap on each side.
        float height = screenHeight / 4;
        this.boxRect = new UnityEngine.Rect(this.gap, screenHeight - this.gap * 2 - height - switchHeight, width - this.gap * 2, height);
        this.consoleRect = new UnityEngine.Rect(this.boxRect.x + this.gap, this.boxRect.y + this.gap,
            this.boxRect.width - this.gap * 2, this.boxRect.height - this.gap * 2);
        // The height of "A" in the console font is the unit for line height.
        this.charSize = style.CalcSize(new UnityEngine.GUIContent("A"));
        this.lineGap = 2 * ppu;
        // With ppu 1, lineGap 2 and a line height of 18, the content is 18 * (20 + 2) = 396 high;
        // each drawn line below takes 18 + 2 = 20.
        this.contentRect = new UnityEngine.Rect(0, 0, this.consoleRect.width - switchWidth,
            this.charSize.y * (this.maxLines + this.lineGap));
        this.scrollPosition = new UnityEngine.Vector2(0, 0);
        this.lineRect = new UnityEngine.Rect(0, 0, this.contentRect.width, this.charSize.y + this.lineGap);
    }

    public virtual void HandleLog(string logString, string stackTrace, UnityEngine.LogType type)
    {
        // Once 20 entries are held, each new message drops the oldest.
        if (this.lines.length >= this.maxLines)
        {
            this.lines.Shift();
            this.colors.Shift();
        }

        this.lines.Push(logString);
        // Uses the length after the push, so the newest line is scrolled into view.
        this.scrollPosition.y =
            this.charSize.y * (this.lines.length + this.lineGap) - this.consoleRect.height;
        switch (type)
        {
            case UnityEngine.LogType.Error:
                this.colors.Push("error");
                break;
            case UnityEngine.LogType.Warning:
                this.colors.Push("warning");
                break;
            default:
                this.colors.Push("log");
                break;
        }
    }

    public virtual void OnDestroy()
    {
        UnityEngine.Application.RegisterLogCallback(null);
    }

    public virtual void OnGUI()
    {
        UnityEngine.GUI.depth = 0;
        if (UnityEngine.GUI.Button(this.switchRect, string.Empty)) this.showConsole = !this.showConsole;
        if (!this.showConsole) return;
        UnityEngine.GUI.Box(this.boxRect, string.Empty);
        scrollPosition =
            UnityEngine.GUI.BeginScrollView(this.consoleRect, this.scrollPosition, this.contentRect);
        float y = 0;
        for (int i = 0; i < this.lines.length; i++)
        {
            string line = this.lines[i] as string;
            string colorName = this.colors[i] as string;
            // Any tag other than "error" or "warning" uses logColor.
            if (colorName == "error")
            {
                this.style.normal.textColor = this.errorColor;
            }
            else if (colorName == "warning")
            {
                this.style.normal.textColor = this.warningColor;
            }
            else
            {
                this.style.normal.textColor = this.logColor;
            }

            // Lines are stacked top to bottom, each lineRect.height below the one before.
            this.lineRect.y = y;
            UnityEngine.GUI.Label(this.lineRect, line, this.style);
            y += this.lineRect.height;
        }

        UnityEngine.GUI.EndScrollView();
    }
}
