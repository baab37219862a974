using UnityEngine;

public class DestroyObj: MonoBehaviour
{
	private float timeCounter = 0;
	public float destroyTime = 3f;
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{
		// Counts seconds since Start; the object is destroyed on the first frame past destroyTime.
		timeCounter+=Time.deltaTime;
		if(timeCounter > destroyTime)
		{
			Destroy(gameObject);
		}
	}
}
