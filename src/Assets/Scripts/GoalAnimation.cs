using UnityEngine;

[System.Serializable]
public class GoalAnimation : MonoBehaviour
{
	float tocameelprepucio;
	
	public virtual void Start ()
	{
		
	}
	
	public virtual void Update ()
	{
		gameObject.transform.localScale = new Vector3(0.6f + Mathf.Sin(tocameelprepucio) / 15, 0, 0.6f + Mathf.Sin(tocameelprepucio) / 15);
		gameObject.transform.Rotate(0, 200 * Time.deltaTime, 0);
		tocameelprepucio += Time.deltaTime * 10;
	}
	
}
