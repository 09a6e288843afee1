/*
 * Creates the shared service objects once. When no Platform instance exists yet, it instantiates
 * the console, platform, display, mouse, keyboard and strings prefabs, then deactivates its own
 * object.
 */
using System;
using UnityScript.Lang;
[Serializable]
public class Base : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject consolePrefab;
    public UnityEngine.GameObject platformPrefab;
    public UnityEngine.GameObject displayPrefab;
    public UnityEngine.GameObject mousePrefab;
    public UnityEngine.GameObject keyboardPrefab;
    public UnityEngine.GameObject stringsPrefab;

    public virtual void Awake()
    {
        // Platform.Awake sets Platform.instance and keeps its object across scene loads, so a Base
        // in a later scene skips this block.
        if (!Platform.instance)
        {
            UnityEngine.Object.Instantiate(this.consolePrefab);
            UnityEngine.Object.Instantiate(this.platformPrefab);
            UnityEngine.Object.Instantiate(this.displayPrefab);
            UnityEngine.Object.Instantiate(this.mousePrefab);
            UnityEngine.Object.Instantiate(this.keyboardPrefab);
            UnityEngine.Object.Instantiate(this.stringsPrefab);
            this.gameObject.SetActive(false);
            UnityEngine.Debug.Log("Base ready.");
        }
    }
}
