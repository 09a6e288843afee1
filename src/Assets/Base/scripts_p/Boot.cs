using System;
using UnityScript.Lang;
using Prelude = UnityScript.Lang.Extensions;
[Serializable]
public class Boot : UnityEngine.MonoBehaviour
{
    public int nextLevel;

    private int state;

    public Boot()
    {
        this.nextLevel = 1;
    }

    public virtual void Start()
    {
        this.state = 0;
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
        int num = this.state;
        switch (num)
        {
            case 0:
                UnityEngine.Debug.Log("Booting...");
                this.state = !this.RetinaHackRequired() ? 3 : 1;
                break;
            case 1:
                UnityEngine.Debug.Log("Retina hack required.");
                UnityEngine.Screen.fullScreen = false;
                this.state = 2;
                break;
            case 2:
                UnityEngine.Screen.fullScreen = true;
                this.state = 3;
                break;
            case 3:
                UnityEngine.Application.LoadLevel(this.nextLevel < 0
                    ? UnityEngine.Application.levelCount + this.nextLevel
                    : this.nextLevel);
                break;
        }
    }

    public new void Main() { }
}
