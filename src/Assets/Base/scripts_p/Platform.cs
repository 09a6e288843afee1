/*
 * Persistent singleton that sets static platform flags. Awake calls SetPlatformFromBuildFlags,
 * derives computer from mac or windows and sets mobile as its opposite, then logs a platform name.
 * As written, only windows is set, so computer is true, mobile is false and "Windows" is logged.
 */
using System;
using UnityScript.Lang;
[Serializable]
public class Platform : UnityEngine.MonoBehaviour
{
    [NonSerialized] public static Platform instance;

    [NonSerialized] public static bool computer;

    [NonSerialized] public static bool mobile;

    [NonSerialized] public static bool mac;

    [NonSerialized] public static bool iPhone;

    [NonSerialized] public static bool iPad;

    [NonSerialized] public static bool windows;

    [NonSerialized] public static bool android;

    public virtual void Awake()
    {
        UnityEngine.Object.DontDestroyOnLoad(this);
        this.gameObject.name = "Platform";
        Platform.instance = this;
        this.SetPlatformFromBuildFlags();
        bool computer = Platform.mac;
        if (!computer)
        {
            computer = Platform.windows;
        }

        Platform.computer = computer;
        Platform.mobile = !Platform.computer;
        // If several flags were set, the last one in the order mac, iPhone, iPad, windows, android
        // would decide the logged name.
        string platformName = !Platform.mac ? string.Empty : "Mac";
        platformName = !Platform.iPhone ? platformName : "iPhone";
        platformName = !Platform.iPad ? platformName : "iPad";
        platformName = !Platform.windows ? platformName : "Windows";
        platformName = !Platform.android ? platformName : "Android";
        UnityEngine.Debug.Log("Platform initialized: " + platformName);
    }

    /// <summary>
    /// Virtual, so a subclass can set different flags before Awake derives computer and mobile.
    /// </summary>
    public virtual void SetPlatformFromBuildFlags()
    {
        Platform.windows = true;
    }
}
