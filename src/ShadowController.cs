using System;
using UnityEngine;
[Serializable]
public class ShadowController : MonoBehaviour
{
	public float OffsetY;
	public GameObject target;
	private GameObject player;
	public ShadowController()
	{
		OffsetY = -0.25f;
	}
	public virtual void Update()
	{
		gameObject.transform.position = target.transform.position;
		float _tweenArg0 = (gameObject.transform.position.y + OffsetY);
		var _tweenArg1 = gameObject.transform.position;
		_tweenArg1.y = _tweenArg0;
		var __tweenArg0 = _tweenArg1;
		gameObject.transform.position = __tweenArg0;
	}
	public virtual void Main()
	{
	}
}
