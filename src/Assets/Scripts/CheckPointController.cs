/*
 * Marks a restart point. Start registers it with the HUD Checkpoints list when that HUD is active,
 * then calls Reset. The first time the player enters the trigger, SetAsRestart hands this position
 * and a camera angle to PlayerController, the show and hide objects fade, the callback runs and
 * the particles appear. Later entries do nothing until Reset clears marked.
 */
using UnityEngine;

[System.Serializable]
public class CheckPointController : MonoBehaviour {
	
	public bool useAsDefault;
	public GameObject showObject;
	public GameObject hideObject;
	public float showTime = 3;
	public Camera targetCamera;
	public GameObject particles;
	
	private bool marked;
	private Boo.Lang.ICallable callbackFunction;
	private GameObject player;
	private Checkpoints checkpoints;
	
	private Vector3 position;
	
	
	public virtual void Awake()
	{
		player = PlayerController.instance.Target();
		particles.SetActive(false);
		position = Vector3.zero;
	}
	
	
	public virtual void Start()
	{
		GameObject CPHud = GameObject.Find("HUD/Checkpoints");
		if(CPHud && CPHud.activeInHierarchy)
		{
			checkpoints = CPHud.GetComponent( typeof(Checkpoints) ) as Checkpoints;
			
			if(checkpoints)
				checkpoints.AddCheckpoint(this);
		}
		Reset ();
	}
	
	public virtual void SetAsRestart()
	{
		position = transform.position;
		
		// A default checkpoint also becomes the origin, besides being the restart point.
		if(useAsDefault)
			PlayerController.instance.SetOriginPosition( position );
		
		PlayerController.instance.SetRestartPosition( position );
		
		// Uses this checkpoint's own camera pose if one is assigned, otherwise the main camera's
		// angles at the moment of marking.
		Vector3 camEulerAngles = targetCamera ? 
								 targetCamera.transform.eulerAngles : 	
								 Camera.main.transform.eulerAngles;
		
		if(useAsDefault)
			PlayerController.instance.SetOriginAngles( camEulerAngles );
		
		PlayerController.instance.SetRestartAngles( camEulerAngles );
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if(other.gameObject == player)
		{
			if(!marked)
			{
				SetAsRestart();
				marked = true;
				
				if(hideObject)
					iTween.FadeTo(hideObject, 0, showTime);
				
				if(showObject)
					iTween.FadeTo(showObject, 1, showTime);
				
				if(callbackFunction != null)
					callbackFunction.Call(new object[0]);
				
				if(particles)
					particles.SetActive(true);
			}	
		}
	}
	
	public virtual void SetCallback(Boo.Lang.ICallable f)
	{
		callbackFunction = f;
	}
	
	public virtual void Reset()
	{
		// A default checkpoint reinstates itself as the restart point, so a reset puts restarts
		// back here.
		if(useAsDefault)
			SetAsRestart();
		
		if(showObject)
			iTween.FadeTo(showObject, 0, 0);
		if(hideObject)
			iTween.FadeTo(hideObject, 1, 0);
			
		marked = false;
		
		particles.animation.Rewind();
		particles.SetActive(false);
	}
}
