/*
 * Shakes a panel when M is held or Shake is called. Starting at intensity 0.2 and falling by 0.01
 * per frame, each frame jitters the local position around where the shake began and squeezes x and
 * y scale at random. When the shake ends, the panel returns to the position recorded in Start.
 */
using UnityEngine;

public class ShakePanel : MonoBehaviour {
	
	private Vector3 originPosition;
	private float shake_decay;
	private float shake_intensity;
	Vector3 oriPos;
	// Use this for initialization
	void Start () {
		oriPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKey (KeyCode.M))
		{
			Shake();
		}
		
		if (shake_intensity > 0)
		{
			transform.localPosition = originPosition + Random.insideUnitSphere * shake_intensity * 10;
			// At intensity 0.2, each axis scale lies between 0.94 and 1; the next Shake call sets
			// the scale back to 1.
			transform.localScale = new Vector3( 1f - Random.Range(0f, 1f) * shake_intensity * 0.3f,
			                                   1f - Random.Range(0f, 1f) * shake_intensity * 0.3f, 1);
			shake_intensity -= shake_decay;
		}
		
		if (shake_intensity <= 0)
		{
			// Restores oriPos from Start, not originPosition, so the panel snaps back to where it
			// was when the scene began.
			transform.localPosition = oriPos;
		}
	}
	
	public void Shake()
	{
		transform.localScale = new Vector3( 1, 1, 1);
		originPosition = transform.localPosition;
		shake_intensity = .2f;
		shake_decay = 0.01f;
	}
}
