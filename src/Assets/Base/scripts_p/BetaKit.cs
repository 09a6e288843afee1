/*
 * Draws a vertical watermark and handles two test hotkeys on key release. Ctrl+M toggles a note
 * text area and pauses the game while it is open. Ctrl+S saves a screenshot and shows a fading
 * "saved" notice. Ctrl+Backspace clears the note. Start lays everything out in VScreen pixels
 * scaled by ppu. Update animates the notice's alpha from real time, and OnGUI does all drawing and
 * key handling.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public class BetaKit : UnityEngine.MonoBehaviour
{
    public string betamark;
    public UnityEngine.Color color;

    private bool snapshotKeyPressed;
    private bool messageKeyPressed;
    private bool showMessage;
    private UnityEngine.Rect messageRect;
    private string message;
    private float alpha;
    private bool showSaveInfo;
    private float st;
    private UnityEngine.Rect saveRect;
    private UnityEngine.GUIStyle style;
    private UnityEngine.Rect betaRect;
    private UnityEngine.Vector2 pivot;
    private bool cursorToEnd;
    private UnityEngine.Font font;

    public BetaKit()
    {
        this.betamark = "© 2019 CONTOSO STUDIO - BETA VERSION - ONLY FOR TESTING PURPOSES";
        this.color = UnityEngine.Color.red;
    }

    public virtual void Start()
    {
        int ppu = VScreen.ppu;

        // The retina build loads the double-size font, in line with the larger ppu.
        string path = !VScreen.retina ? "Fonts/Arial15" : "Fonts/Arial30";
        font = UnityEngine.Resources.Load(path) as UnityEngine.Font;
        this.message = string.Empty;
        this.messageRect = new UnityEngine.Rect(5 * ppu, VScreen.height - 42 * ppu,
            VScreen.width - 10 * ppu, 37 * ppu);
        this.saveRect = new UnityEngine.Rect(5 * ppu, VScreen.height - 64 * ppu, VScreen.width - 10 * ppu,
            20 * ppu);
        // The rect is VScreen.height wide and centred exactly on pivot, so after the 270-degree
        // rotation in OnGUI it runs the full screen height along the right edge, 10*ppu in from
        // it.
        this.betaRect = new UnityEngine.Rect(VScreen.width - VScreen.height / 2f - 10 * ppu,
            VScreen.height / 2f - 10 * ppu, VScreen.height, 20 * ppu);
        this.pivot = new UnityEngine.Vector2(VScreen.width - 10 * ppu, VScreen.height / 2f);
        this.alpha = 1;
        this.style = new UnityEngine.GUIStyle();
        this.style.alignment = UnityEngine.TextAnchor.MiddleCenter;
    }

    public virtual void Update()
    {
        if (!this.showSaveInfo) return;
        // Real time is used because Ctrl+M can set timeScale to 0, and the fade must still run
        // while paused.
        float elapsed = UnityEngine.Time.realtimeSinceStartup - this.st;
        // Timeline: alpha starts at 0 on save, becomes 1 at 0.5 s, stays 1 until 1 s, then falls
        // linearly to 0 at 3 s, when the notice is hidden. At 2 s alpha is 0.5.
        if (!(elapsed < 0.5f)) this.alpha = 1;
        if (!(elapsed < 3)) this.showSaveInfo = false;
        if (elapsed < 1) return;
        this.alpha = 1 - (elapsed - 1) / 2;
    }

    public virtual void OnGUI()
    {
        UnityEngine.GUI.depth = 0;
        this.style.normal.textColor = this.color;
        UnityEngine.GUI.skin.font = font;
        UnityEngine.GUI.skin.settings.cursorFlashSpeed = 1;
        // The rotation is undone right after the label so that later GUI calls are drawn upright.
        UnityEngine.GUIUtility.RotateAroundPivot(270, this.pivot);
        UnityEngine.GUI.Label(this.betaRect, this.betamark, this.style);
        UnityEngine.GUIUtility.RotateAroundPivot(-270, this.pivot);
        UnityEngine.GUI.color = UnityEngine.Color.white;
        if (this.showMessage)
        {
            // Focus is forced every frame while the note is open, so typing goes to the text area.
            UnityEngine.GUI.FocusControl("message");
            UnityEngine.GUI.SetNextControlName("message");
            this.message = UnityEngine.GUI.TextArea(this.messageRect, this.message, 1024);
            UnityEngine.GUI.FocusControl("message");
            // cursorToEnd is set once and not cleared here, so the caret jumps to the end of the
            // text only on the first frame the note is drawn; the far-off position clamps to the
            // end.
            if (!this.cursorToEnd)
            {
                UnityEngine.TextEditor editor = UnityEngine.GUIUtility.GetStateObject(typeof(UnityEngine.TextEditor),
                    UnityEngine.GUIUtility.keyboardControl) as UnityEngine.TextEditor;
                if (!RuntimeServices.EqualityOperator(editor, null))
                    editor.MoveCursorToPosition(new UnityEngine.Vector2(5555, 5555));
                this.cursorToEnd = true;
            }
        }

        UnityEngine.Event current = UnityEngine.Event.current;
        // Keys act on release, so holding a combination does not repeat its action.
        if (current.type == UnityEngine.EventType.KeyUp)
        {
            if (current.keyCode == UnityEngine.KeyCode.M && current.control)
            {
                this.showMessage = !this.showMessage;
                if (this.showMessage) UnityEngine.GUI.FocusControl("message");
                int timeScale = default(int);
                // Opening the note freezes scaled game time; closing it restores normal speed.
                if (this.showMessage) timeScale = 0;
                else timeScale = 1;
                UnityEngine.Time.timeScale = timeScale;
            }

            if (current.keyCode == UnityEngine.KeyCode.S && current.control)
            {
                this.SaveSnapshot();
                // Resetting alpha to 0 and stamping st restarts the fade timeline in Update.
                this.alpha = 0;
                this.showSaveInfo = true;
                this.st = UnityEngine.Time.realtimeSinceStartup;
            }

            if (current.keyCode == UnityEngine.KeyCode.Backspace && current.control) this.message = string.Empty;
        }

        if (!this.showSaveInfo) return;
        UnityEngine.Color color = UnityEngine.GUI.color;
        color.a = this.alpha;
        UnityEngine.GUI.color = color;
        UnityEngine.GUI.Label(this.saveRect, "SCREENSHOT SAVED", this.style);
        // Alpha is restored to 1 so GUI drawn after this is not faded.
        color = UnityEngine.GUI.color;
        color.a = 1f;
        UnityEngine.GUI.color = color;
    }

    private string SaveSnapshot()
    {
        // The name is game time to two decimals, so a save at 12.5 s gives "12.50.png".
        string fileName = UnityEngine.Time.time.ToString("f2");
        fileName = fileName + ".png";
        UnityEngine.Application.CaptureScreenshot("../../" + fileName);
        UnityEngine.Debug.Log(fileName);
        return fileName;
    }
}
