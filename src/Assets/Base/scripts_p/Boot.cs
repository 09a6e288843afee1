/*
 * Runs a startup state machine that advances one step per frame. On a Mac running fullscreen whose
 * last listed resolution is wider than 2048 pixels, it leaves fullscreen for one frame and then
 * returns to it. It then loads nextLevel.
 */
using System;
using UnityScript.Lang;
[Serializable]
public class Boot : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// A negative value counts back from the end: -1 with 5 levels loads index 4.
    /// </summary>
    public int nextLevel;

    private BootStates state;

    public Boot()
    {
        this.nextLevel = 1;
    }

    public virtual void Start()
    {
        this.state = BootStates.Enter;
    }

    /// <summary>
    /// Always false off the Mac. On the Mac it needs fullscreen, a non-empty resolution list, and a
    /// last entry wider than 2048.
    /// </summary>
    public virtual bool RetinaHackRequired()
    {
        bool required = default(bool);
        if (!Platform.mac)
        {
            required = false;
        }
        else
        {
            UnityEngine.Resolution[] resolutions = UnityEngine.Screen.resolutions;
            required = UnityEngine.Screen.fullScreen;
            if (required)
            {
                required = Extensions.get_length(resolutions) > 0;
            }

            if (required)
            {
                required = resolutions[Extensions.get_length(resolutions) - 1].width > 2048;
            }
        }

        return required;
    }

    public virtual void Update()
    {
        switch (this.state)
        {
            case BootStates.Enter:
                UnityEngine.Debug.Log("Booting...");
                this.state = !this.RetinaHackRequired() ? BootStates.Exit : BootStates.DoHack;
                break;
            case BootStates.DoHack:
                UnityEngine.Debug.Log("Retina hack required.");
                // Fullscreen is switched off and then back on, one frame apart, in the next state.
                UnityEngine.Screen.fullScreen = false;
                this.state = BootStates.FinishHack;
                break;
            case BootStates.FinishHack:
                UnityEngine.Screen.fullScreen = true;
                this.state = BootStates.Exit;
                break;
            case BootStates.Exit:
                UnityEngine.Application.LoadLevel(this.nextLevel < 0
                    ? UnityEngine.Application.levelCount + this.nextLevel
                    : this.nextLevel);
                break;
        }
    }
}
