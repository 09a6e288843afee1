using System;
using UnityScript.Lang;
using Prelude = UnityScript.Lang.Extensions;
[Serializable]
public class Boot : UnityEngine.MonoBehaviour
{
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

    public virtual bool RetinaHackRequired()
    {
        bool flag = default(bool);
        if (!Platform.mac)
        {
            flag = false;
        }
        else
        {
            UnityEngine.Resolution[] resolutions = UnityEngine.Screen.resolutions;
            flag = UnityEngine.Screen.fullScreen;
            if (flag)
            {
                flag = Prelude.get_length(resolutions) > 0;
            }

            if (flag)
            {
                flag = resolutions[Prelude.get_length(resolutions) - 1].width > 2048;
            }
        }

        return flag;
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
