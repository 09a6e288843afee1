/*
 * Marker component: AreaController.Start never gives objects that carry it an AreaItem.
 */
using System;
using UnityScript.Lang;
[Serializable]
public class ExcludeFromAreas : UnityEngine.MonoBehaviour
{
}
