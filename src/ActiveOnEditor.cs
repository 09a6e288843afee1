/*
 * Empty MonoBehaviour with no fields or methods, so attaching it adds no behaviour by itself.
 */
using UnityEngine;

[System.Serializable]
public class ActiveOnEditor : MonoBehaviour {
	
}
