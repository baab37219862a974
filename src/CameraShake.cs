using UnityEngine;

public class CameraShake : MonoBehaviour {
	
	private Vector3 originPosition;
	private Quaternion originRotation;
	private float shake_decay;
	private float shake_intensity;

	void Update () {
		
		if (Input.GetKey (KeyCode.I)) {
			Shake();
		}
		
		if (shake_intensity > 0){
			transform.localPosition = originPosition + Random.insideUnitSphere * shake_intensity * 10;
			// With intensity 0.1 the size lies between 0.97 and 1.
			transform.camera.orthographicSize = 1 - Random.Range(0f, 1f) * shake_intensity * 0.3f;
			// From 0.1 at 0.005 per frame, intensity reaches zero after about twenty frames.
			shake_intensity -= shake_decay;
		}
		
		if (shake_intensity <= 0){
			transform.localPosition = Vector3.zero;
			transform.rotation = Quaternion.identity;
		}
	}
	public void Shake() {
		transform.camera.orthographicSize = 1f;
		originPosition = transform.localPosition;
		originRotation = transform.rotation;
		shake_intensity = .1f;
		shake_decay = 0.005f;
	}
}
