using UnityEngine;

/// <summary>
/// Wraps chip tween and spring components so animation events can drive them by method name.
/// </summary>
public class ChipAnimation : MonoBehaviour {
	public TweenAlpha ta0;
	public TweenAlpha ta1;
	public SpringPosition sp;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void EnableSpringPosition()
	{
		// Reads SpringPosition from this object, not the sp field.
		GetComponent<SpringPosition>().enabled = true;
	}
	public void DestroyThis()
	{
		Destroy(transform.gameObject);
	}
	public void ShowTA()
	{
		ta1.enabled = true;
	}
}
