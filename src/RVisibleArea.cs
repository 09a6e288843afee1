/*
 * Keeps a trigger volume centred on the reference object each frame and toggles the renderers of
 * objects as they enter or leave it. Init hides every renderer in the scene whose bounds miss this
 * object's collider, skipping objects under the ignore root; it needs reference assigned before it
 * runs.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class RVisibleArea : MonoBehaviour {
	[System.NonSerialized]
	public static RVisibleArea instance;
	
	public GameObject reference;

	public GameObject ignore;
	
	private Array gos = new Array();
	
	public void  Awake ()
	{
		instance = this;
	}
	
	public void  Init ()
	{
		
		// posicionar
		transform.position = reference.transform.position;

		// obtener todos los objetos
		gos = FindObjectsOfType(typeof(GameObject));
		
		// ocultar
		for (int i = 0; i < gos.length; i++) {
			GameObject go = gos[i] as GameObject;
			if ((ignore && go.transform.root == ignore.transform) || go.renderer == null) {
				continue;
			}
			
			// Objects already inside keep their renderers; later trigger events take over as the
			// area moves.
			if (!collider.bounds.Intersects(go.renderer.bounds)) {
				if (go.renderer) {
					go.renderer.enabled = false;
				}
			}
		}
	}


	
	public void Update ()
	{
		// mte la posicion del muñeco
		transform.position = reference.transform.position;
	}
	
	public void OnTriggerExit (Collider other)
	{
		if (other.gameObject.renderer) {
			other.gameObject.renderer.enabled = false;
		}
	}
	
	public void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.renderer) {
			other.gameObject.renderer.enabled = true;
		}
	}
}
