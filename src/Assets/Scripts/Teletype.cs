/*
 * Shows the level intro as typewriter text in the lower left. Awake builds the lines from Strings
 * entries with "%1" replaced by the level, title, max time, checkpoints and best mark. Print
 * resets the cursor, then OnGUI types one character per delay using Time.time, draws a block
 * cursor and plays a typing sound, and moves the finished lines up by one line height after each
 * line. Exit eases x off to the left over 0.5 s of real time in Update, and after that Done
 * reports true. While the game is paused or the exit is running, the text is drawn at 10% alpha.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Teletype : MonoBehaviour
{
    [System.NonSerialized]
    public static Teletype instance;

    public Texture blockTexture;
    public Texture blockTexture2x;
    public AudioClip typeAudio;

    private float delay = 0.05f;
    private float blockDelay = 0.01f;
    private TTStates state;
    private List<string> texts;
    private Rect textRect;
    private float x;
    private float y;
    private GUIStyle style;
    private float vgap;
    private float startTime;
    private float startTime2;
    private float sx;
    private float dx;
    private float ox;
    private float ex;
    private float dt;
    private int ci;
    private float oy;
    private int completed;
    private float h;
    private float cy;
    private int col;
    private float w;
    private Rect blockRect;
    private int blockFlag;

    /// <summary>
    /// Sets the layout in ppu units: an 800-unit line width, text starting just above the bottom
    /// margin, an on-screen x of ex = margin, and an exit target of ox = -2w.
    /// </summary>
    void Awake()
    {
        instance = this;
        SetupTextures();
        int ppu = VScreen.ppu;
        w = 800 * ppu;
        float screenHeight = VScreen.height;
        vgap = 6 * ppu;
        int margin = 30 * ppu;
        x = -w - margin;
        style = new GUIStyle();
        string fontPath = "Fonts/SpaceAge" + (VScreen.retina ? "60" : "30");
        style.font = Resources.Load(fontPath) as Font;
        style.normal.textColor = new Color(0f, 1f, 0f, 1f);
        // The height and cursor width come from one "0" glyph in the loaded font.
        Vector2 charSize = style.CalcSize(new GUIContent("0"));
        h = charSize.y;
        textRect = new Rect(0f, 0f, w, h);
        oy = screenHeight - margin - h + vgap;
        ox = -w * 2;
        ex = margin;
        blockRect = new Rect(0f, 0f, charSize.x, h);

        LevelSettings settings = GameSettings.instance.GetSettingsForCurrentLevel();
        LevelStatus status = GameStatus.instance.currentStatus;
        GameStatus.instance.InitCurrentLevelStatus();
        texts = new List<string>();
        AddText("TT_LEVEL", "" + GameStatus.instance.currentLevel);
        AddText("TT_TITLE", settings.title);
        AddText("TT_MAX_TIME", "" + Utilities.RaceTimeToString(settings.maxTime));
        string checkpoints = Utilities.NewStringByRepeating("}", settings.checkpoints);
        AddText("TT_CHECKPOINTS", checkpoints);
        checkpoints = Utilities.NewStringByRepeating("}", settings.checkpoints);
        // The recorded time replaces the settings' best only when that run covered all checkpoints
        // and was faster. With 5 of 5 checkpoints, 41.2 beats a best of 45.0; with 4 of 5, 45.0 is
        // kept.
        float bestTime = (status.checkpoints == settings.checkpoints && status.time < settings.bestTime) ? status.time : settings.bestTime;
        string bestMark = "" + Utilities.PreciseRaceTimeToString(bestTime) + " / " + checkpoints;
        AddText("TT_BEST_MARK", bestMark);
        AddText("TT_EOF", "");
    }

    public void SetupTextures()
    {
        if (VScreen.retina) blockTexture = blockTexture2x != null ? blockTexture2x : blockTexture;
        blockTexture2x = null;
    }

    /// <summary>
    /// Looks up key in Strings and replaces "%1" with param.
    /// </summary>
    private void AddText(string key, string param)
    {
        string text = Strings.instance.Get(key);
        texts.Add(text.Replace("%1", param));
    }

    void Start()
    {
        state = TTStates.None;
    }

    /// <summary>
    /// Only the Exit state animates here. Elapsed is capped at dt, so x ends exactly at sx + dx =
    /// ox.
    /// </summary>
    void Update()
    {
        float elapsed = Time.realtimeSinceStartup - startTime;
        switch (state)
        {
            case TTStates.Printing:
                return;
            case TTStates.Exit:
                x = Utilities.EaseOutQuad(sx, dx, elapsed <= dt ? elapsed : dt, dt);
                if (elapsed >= dt) state = TTStates.Done;
                break;
        }
    }

    void OnGUI()
    {
        int ppu = VScreen.ppu;
        GUI.depth = 1;
        Color guiColor;
        if (Game.instance.paused || state == TTStates.Exit)
        {
            guiColor = GUI.color;
            guiColor.a = 0.1f;
            GUI.color = guiColor;
        }

        // Finished lines are drawn downward from cy. cy drops by one line per finished line, so
        // the block moves up.
        float lineY = cy;
        string line = null;
        for (int i = 0; i < completed; i++)
        {
            line = texts[i];
            textRect.x = x;
            textRect.width = w;
            textRect.y = lineY;
            lineY += h + vgap;
            GUI.Label(textRect, line, style);
        }

        // The line being typed is drawn as its typed prefix followed by the block cursor. Spaces
        // take a fixed 10*ppu width in this layout.
        if (ci < texts.Count)
        {
            line = texts[ci];
            float offset = 0f;
            if (col > 0)
            {
                string typed = line.Substring(0, col);
                offset = style.CalcSize(new GUIContent(typed)).x;
                textRect.x = x;
                textRect.y = lineY;
                textRect.width = offset;
                GUI.Label(textRect, typed, style);
                if (typed.EndsWith(" ")) offset += 10 * ppu;
            }
            blockRect.x = x + offset;
            blockRect.y = lineY;
            float elapsed = Time.time - startTime;
            // Adds one character every delay (0.05 s). When col reaches the line length, the line
            // counts as completed and the next line starts, and the block shifts up unless that
            // was the last line.
            if (elapsed >= delay)
            {
                textRect.x = x + offset;
                col++;
                if (col == line.Length)
                {
                    completed++;
                    col = 0;
                    ci++;
                    if (ci < texts.Count) cy -= h + vgap;
                }
                else
                {
                    string character = line.Substring(col, 1);
                    if (character != " ") offset = style.CalcSize(new GUIContent(character)).x;
                    else offset = 10 * ppu;
                    textRect.width = offset;
                    GUI.Label(textRect, character, style);
                    blockRect.x = blockRect.x + offset;
                    FXController.PlayFX(typeAudio);
                }
                startTime = Time.time;
            }
            GUI.DrawTexture(blockRect, blockTexture);
        }

        guiColor = GUI.color;
        guiColor.a = 1f;
        GUI.color = guiColor;
    }

    /// <summary>
    /// Restarts typing from the first line with the text at its on-screen x.
    /// </summary>
    public void Print()
    {
        state = TTStates.Printing;
        ci = 0;
        completed = 0;
        cy = oy;
        col = 0;
        startTime = Time.time;
        startTime2 = Time.time;
        x = ex;
    }

    /// <summary>
    /// Uses real time so the slide-out also runs while the game is paused.
    /// </summary>
    public void Exit()
    {
        sx = ex;
        dx = ox - ex;
        dt = 0.5f;
        startTime = Time.realtimeSinceStartup;
        state = TTStates.Exit;
    }

    public bool Done()
    {
        return state == TTStates.Done;
    }
}
