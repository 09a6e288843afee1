/*
 * Records which area bits an object belongs to, and whether it is left out of area handling.
 */
using System;
using UnityScript.Lang;
[Serializable]
public class AreaItem : UnityEngine.MonoBehaviour
{
    public bool excluded;

    public int mask;
}
