using System;
using UnityScript.Lang;
using Prelude = UnityScript.Lang.Extensions;
[Serializable]
public class ExcludeFromAreas : UnityEngine.MonoBehaviour
{
}
