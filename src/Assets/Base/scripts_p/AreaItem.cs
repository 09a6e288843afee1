using System;
using UnityScript.Lang;
using Prelude = UnityScript.Lang.Extensions;
[Serializable]
public class AreaItem : UnityEngine.MonoBehaviour
{
    public bool excluded;

    public int mask;
}
