/*
 * Coordinates the enter and exit transitions of the timer, energy and checkpoints widgets as one
 * HUD. Enter and Exit forward to each assigned widget whose show or hide flag is set. Update then
 * polls until every such widget reports Done and switches the HUD to Done. Flags default to true
 * and are read both when a transition starts and during polling, so set them before Enter or Exit.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
	
[Serializable]
public class HUD : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; if several HUDs wake, the last one wins.
	/// </summary>
	[NonSerialized]
	public static HUD instance;
	public Timer timer;
	public Energy energy;
	public Checkpoints checkpoints;
	private HUDStates state = HUDStates.None;
	private bool cameraFadeAdded = false;
	private bool hideTimer = true;
	private bool showTimer = true;
	private bool hideEnergy = true;
	private bool showEnergy = true;
	private bool hideCheckpoints = true;
	private bool showCheckpoints = true;
	
	public virtual void Awake()
	{
		instance = this;
	}
	
	public virtual void Start()
	{
		// Starting in Done makes Done() true before any transition.
		state = HUDStates.Done;
	}
	
	public virtual void OnGUI()
	{
	}
	
	public virtual void Update()
	{
		switch(state)
		{
			case HUDStates.Enter:
			{
				// A widget counts as finished when unassigned, Done, or not flagged, which mirrors
				// the checks in Enter so skipped widgets never block. Changing flags
				// mid-transition changes what is waited on.
				if((timer == null) || timer.Done() || !showTimer)
				{
					if((energy == null) || energy.Done() || !showEnergy)
					{
						if((checkpoints == null) || checkpoints.Done() || !showCheckpoints)
						{
							state = HUDStates.Done;
						}
					}
				}
				break;
			}
			case HUDStates.Exit:
			{
				if((timer == null) || timer.Done() || !hideTimer)
				{
					if((energy == null) || energy.Done() || !hideEnergy)
					{
						if((checkpoints == null) || checkpoints.Done() || !hideCheckpoints)
						{
							state = HUDStates.Done;
						}
					}
				}
				break;
			}
			case HUDStates.Done:
			{
				break;
			}
		}
	}
	
	public virtual void Enter()
	{
		if((timer != null) && showTimer)
		timer.Enter();
		if((energy != null) && showEnergy)
		energy.Enter();
		if((checkpoints != null) && showCheckpoints)
		checkpoints.Enter();
		state = HUDStates.Enter;
	}
	
	public virtual void Exit()
	{
		if((timer != null) && hideTimer)
		timer.Exit();
		if((energy != null) && hideEnergy)
		energy.Exit();
		if((checkpoints != null) && hideCheckpoints)
		checkpoints.Exit();
		state = HUDStates.Exit;
	}
	
	/// <summary>
	/// Adds the camera fade only once. The timer is toggled only after the game has started, and it
	/// must be assigned here since it is not null-checked.
	/// </summary>
	public virtual void TogglePause()
	{
		if(!cameraFadeAdded)
		{
			iTween.CameraFadeAdd();
			cameraFadeAdded = true;
		}
		if(Game.instance.started)
		timer.TogglePause();
	}
	
	public virtual bool Done()
	{
		return state == HUDStates.Done;
	}
	
	public virtual void SetExitFlags(bool hideTimer, bool hideEnergy, bool hideCheckpoints)
	{
		this.hideTimer = hideTimer;
		this.hideEnergy = hideEnergy;
		this.hideCheckpoints = hideCheckpoints;
	}
	
	public virtual void SetEnterFlags(bool showTimer, bool showEnergy, bool showCheckpoints)
	{
		this.showTimer = showTimer;
		this.showEnergy = showEnergy;
		this.showCheckpoints = showCheckpoints;
	}
	
}
