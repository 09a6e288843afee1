using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Prelude = UnityScript.Lang.Extensions;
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
        ((UnityEngine.Object) ((UnityEngine.Component) this).gameObject).name = "Console";
        Console.instance = this;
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
        float num = VScreen.height;
        int pPU = VScreen.ppu;
        int num2 = 30 * pPU;
        int num3 = 30 * pPU;
        this.gap = 10 * pPU;
        this.switchRect = new UnityEngine.Rect(width - num2 - this.gap, num - num3 - this.gap, (float) num2,
            (float) num3);
        float height = num / 4;
        this.boxRect = new UnityEngine.Rect(this.gap, num - this.gap * 2 - height - num3, width - this.gap * 2, height);
        this.consoleRect = new UnityEngine.Rect(this.boxRect.x + this.gap, this.boxRect.y + this.gap,
            this.boxRect.width - this.gap * 2, this.boxRect.height - this.gap * 2);
        this.charSize = style.CalcSize(new UnityEngine.GUIContent("A"));
        this.lineGap = 2 * pPU;
        this.contentRect = new UnityEngine.Rect(0, 0, this.consoleRect.width - num2,
            this.charSize.y * (this.maxLines + this.lineGap));
        this.scrollPosition = new UnityEngine.Vector2(0, 0);
        this.lineRect = new UnityEngine.Rect(0, 0, this.contentRect.width, this.charSize.y + this.lineGap);
    }

    public virtual void HandleLog(string logString, string stackTrace, UnityEngine.LogType type)
    {
        if (this.lines.length >= this.maxLines)
        {
            this.lines.Shift();
            this.colors.Shift();
        }

        this.lines.Push(logString);
        this.scrollPosition.y =
            this.charSize.y * (this.lines.length + this.lineGap) - this.consoleRect.height;
        UnityEngine.LogType num = type;
        switch (num)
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

    public virtual void OnDestrroy()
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
        float num = 0;
        for (int num2 = 0; num2 < this.lines.length; num2++)
        {
            string text = this.lines[num2] as string;
            string text2 = this.colors[num2] as string;
            if (text2 == "error")
            {
                this.style.normal.textColor = this.errorColor;
            }
            else if (text2 == "warning")
            {
                this.style.normal.textColor = this.warningColor;
            }
            else
            {
                this.style.normal.textColor = this.logColor;
            }

            this.lineRect.y = num;
            UnityEngine.GUI.Label(this.lineRect, text, this.style);
            num += this.lineRect.height;
        }

        UnityEngine.GUI.EndScrollView();
    }

    public new void Main() { }
}
