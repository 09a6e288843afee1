using System;
using UnityEngine;
[Serializable]
public class ShadowControllerCalnonix : MonoBehaviour
{
	public float offsetY;
	private float y;
	public ShadowControllerCalnonix()
	{
		offsetY = -0.55f;
	}
	public virtual void Awake()
	{
		y = (transform.position.y + offsetY);
	}
	public virtual void Update()
	{
		float _tweenArg0 = y;
		var _tweenArg1 = gameObject.transform.position;
		_tweenArg1.y = _tweenArg0;
		var __tweenArg0 = _tweenArg1;
		gameObject.transform.position = __tweenArg0;
	}
	public virtual void Main()
	{
	}
}
