/*
 * Keeps a persistent keyboard object and four static direction flags. UpdateFromRealKeyboard sets
 * the flags from the Horizontal and Vertical input axes, and Reset clears them.
 */
using System;
using UnityScript.Lang;
[Serializable]
public class Keyboard : UnityEngine.MonoBehaviour
{
    [NonSerialized] public static bool upPressed;
    [NonSerialized] public static bool downPressed;
    [NonSerialized] public static bool leftPressed;
    [NonSerialized] public static bool rightPressed;
    [NonSerialized] public static Keyboard instance;

    [NonSerialized] private static string hAxisId = "Horizontal";

    [NonSerialized] private static string vAxisId = "Vertical";

    public virtual void Awake()
    {
        UnityEngine.Object.DontDestroyOnLoad(this);
        this.gameObject.name = "Keyboard";
        Keyboard.instance = this;
        UnityEngine.Debug.Log("Keyboard initialized");
    }

    public static void UpdateFromRealKeyboard()
    {
        // The sign of each axis sets the flag, so a zero axis leaves both opposite flags false; a
        // vertical value of -0.3 sets only downPressed.
        Keyboard.upPressed = UnityEngine.Input.GetAxis(Keyboard.vAxisId) > 0;
        Keyboard.downPressed = UnityEngine.Input.GetAxis(Keyboard.vAxisId) < 0;
        Keyboard.leftPressed = UnityEngine.Input.GetAxis(Keyboard.hAxisId) < 0;
        Keyboard.rightPressed = UnityEngine.Input.GetAxis(Keyboard.hAxisId) > 0;
    }

    public static void Reset()
    {
        Keyboard.upPressed = false;
        Keyboard.downPressed = false;
        Keyboard.leftPressed = false;
        Keyboard.rightPressed = false;
    }

    public static bool AnyKeyDown()
    {
        return UnityEngine.Input.anyKeyDown;
    }
}
