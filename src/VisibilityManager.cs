/*
 * Replaces each active rendered object in the scene, except the character, cameras and objects
 * with ExcludeFromAreas, by a stub from stubPrefab sized to its renderer bounds and linked back to
 * it. It then deactivates the originals, hides the prefab and destroys itself, so it runs only
 * once.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class VisibilityManager : MonoBehaviour {
	public GameObject character;
	public GameObject stubPrefab;
	private Array gos = new Array();
	
	public void  Awake ()
	{
		gos = FindObjectsOfType(typeof(GameObject));
		for (int i = 0; i < gos.length; i++) {
			GameObject go = gos[i] as GameObject;
			if (go == character || go == gameObject) {
				continue;
			}
			
			if (!go.activeInHierarchy || go.camera) {
				continue;
			}

			
			ExcludeFromAreas exclude = (ExcludeFromAreas)go.GetComponent("ExcludeFromAreas");
			if (exclude != null) {
				continue;
			}
			
			if (go.renderer) {
				GameObject goStub = (GameObject)Object.Instantiate(stubPrefab);
				goStub.name = go.name + " (Clone)";
				goStub.layer = go.layer;
				goStub.transform.position = go.transform.position;
				goStub.transform.localScale = go.renderer.bounds.size;
				VisibilityController stubController = (VisibilityController)goStub.GetComponent("VisibilityController");
			 	stubController.linkedObject = go;
				go.SetActive(false);
			}
		}
		// Deactivating stubPrefab stops the source object from rendering itself; clones made above
		// keep their own active state.
		stubPrefab.SetActive(false);
		Destroy(gameObject);
	}
}
