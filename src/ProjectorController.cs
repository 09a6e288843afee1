using System;
using UnityEngine;
[Serializable]
public class ProjectorController : MonoBehaviour
{
	public float OffsetY;
	public GameObject target;
	private GameObject player;
	public ProjectorController()
	{
		OffsetY = 0.7f;
	}
	public virtual void Awake()
	{
		if (target == null)
		{
			target = PlayerController.instance.Target();
		}
	}
	public virtual void Start()
	{
		PlayerController.instance.SetProjector(gameObject);
	}
	public virtual void Update()
	{
		transform.position = target.transform.position;
		float _tweenArg0 = (transform.position.y + OffsetY);
		var _tweenArg1 = transform.position;
		_tweenArg1.y = _tweenArg0;
		var __tweenArg0 = _tweenArg1;
		transform.position = __tweenArg0;
	}
	public virtual void Main()
	{
	}
}
