/*
 * Persistent mouse tracker with static per-frame state. It keeps the position with the origin at
 * the top left, the previous frame's position, the raw axis delta and the drag delta. It holds the
 * left-button state on the single instance so that press and release edges can be derived. Update
 * shifts current into last, so the edge and drag queries describe the change since the previous
 * frame. It can hide the cursor after inactivityThreshold seconds without movement.
 */
using System;
using UnityScript.Lang;
[Serializable]
public class Mouse : UnityEngine.MonoBehaviour
{
    public bool hideCursorOnInactivity;
    public float inactivityThreshold;

    [NonSerialized] public static Mouse instance;
    [NonSerialized] public static UnityEngine.Vector2 dragDelta;
    [NonSerialized] public static UnityEngine.Vector2 delta;
    [NonSerialized] public static UnityEngine.Vector2 currentPosition;
    [NonSerialized] public static UnityEngine.Vector2 lastPosition;
    private bool buttonPressed;
    private bool buttonWasPressed;
    private bool dragging;
    private float timeWithoutMovement;

    public Mouse()
    {
        this.inactivityThreshold = 2;
    }

    public virtual void Awake()
    {
        UnityEngine.Object.DontDestroyOnLoad(this);
        this.gameObject.name = "Mouse";
        Mouse.instance = this;
        Mouse.currentPosition = new UnityEngine.Vector2(0, 0);
        Mouse.currentPosition.x = UnityEngine.Input.mousePosition.x;
        // Input.mousePosition has its origin at the bottom left; with a height of 768, raw y 700
        // becomes 68.
        Mouse.currentPosition.y = VScreen.height - UnityEngine.Input.mousePosition.y;
        Mouse.lastPosition = new UnityEngine.Vector2(0, 0);
        Mouse.dragDelta = new UnityEngine.Vector2(0, 0);
        Mouse.delta = new UnityEngine.Vector2(0, 0);
        // If the cursor is already hidden, the timer starts at the threshold so the cursor stays
        // hidden.
        this.timeWithoutMovement = !UnityEngine.Screen.showCursor ? this.inactivityThreshold : 0;
        UnityEngine.Debug.Log("Mouse initialized");
    }

    public virtual void Update()
    {
        // ManageCursor reads delta before it is refreshed below, so it acts on the previous
        // frame's movement.
        if (hideCursorOnInactivity) this.ManageCursor();
        else this.timeWithoutMovement = this.inactivityThreshold;
        Mouse.lastPosition.x = Mouse.currentPosition.x;
        Mouse.lastPosition.y = Mouse.currentPosition.y;
        Mouse.currentPosition.x = UnityEngine.Input.mousePosition.x;
        Mouse.currentPosition.y = VScreen.height - UnityEngine.Input.mousePosition.y;
        this.buttonWasPressed = this.buttonPressed;
        this.buttonPressed = UnityEngine.Input.GetMouseButton(0);
        if (Mouse.Dragged())
        {
            // dragDelta changes only while dragging; otherwise it keeps the last drag's value.
            Mouse.dragDelta.x = Mouse.currentPosition.x - Mouse.lastPosition.x;
            Mouse.dragDelta.y = Mouse.currentPosition.y - Mouse.lastPosition.y;
        }

        Mouse.delta.x = UnityEngine.Input.GetAxis("Mouse X");
        Mouse.delta.y = UnityEngine.Input.GetAxis("Mouse Y");
    }

    private void ManageCursor()
    {
        // While the game is paused the cursor is always shown.
        if (UnityEngine.Time.timeScale == 0) UnityEngine.Screen.showCursor = true;
        else if (Mouse.delta.x == 0 && Mouse.delta.y == 0)
        {
            this.timeWithoutMovement += UnityEngine.Time.deltaTime;
            // With the default threshold of 2, the cursor hides after 2 seconds without movement.
            UnityEngine.Screen.showCursor = this.timeWithoutMovement < this.inactivityThreshold;
        }
        else
        {
            UnityEngine.Screen.showCursor = true;
            this.timeWithoutMovement = 0;
        }
    }

    /// <summary>
    /// Clearing both states means no press or release edge is reported until Update reads the
    /// button again.
    /// </summary>
    public static void Reset()
    {
        Mouse.instance.buttonPressed = false;
        Mouse.instance.buttonWasPressed = false;
    }

    /// <summary>
    /// True only when the button is held and the position changed between the last two Updates.
    /// </summary>
    public static bool Dragged()
    {
        bool dragged = Mouse.instance.buttonPressed;
        if (dragged)
        {
            dragged = Mouse.currentPosition != Mouse.lastPosition;
        }

        return dragged;
    }

    public static bool ButtonJustReleased()
    {
        // True only in the first frame after the button goes from held to released.
        bool justReleased = !Mouse.instance.buttonPressed;
        if (justReleased)
        {
            justReleased = Mouse.instance.buttonWasPressed;
        }

        return justReleased;
    }

    public static bool ButtonPressed()
    {
        return Mouse.instance.buttonPressed;
    }

    public static bool ButtonJustPressed()
    {
        // True only in the first frame after the button goes from released to held.
        bool justPressed = Mouse.instance.buttonPressed;
        if (justPressed)
        {
            justPressed = !Mouse.instance.buttonWasPressed;
        }

        return justPressed;
    }

    public virtual void SetHideCursorOnInactivity(bool hide)
    {
        // Turning hiding on starts the timer at zero so the cursor stays visible for the full
        // threshold; turning it off holds the timer at the threshold.
        this.timeWithoutMovement = !hide ? this.inactivityThreshold : 0;
        hideCursorOnInactivity = hide;
    }
}
