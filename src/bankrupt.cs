/*
 * Holding the 0 key spawns a bankrupt marker on the next seat's card panel, at most once per
 * second. The marker tweens toward that seat's end position, and a second later the seat's panel
 * is shaken through its ShakePanel component.
 */
using UnityEngine;

public class bankrupt : MonoBehaviour {
	public UnityEngine.Transform bankruptObj;
	Vector3[] lastBankruptPos;
	int idx = 0;
	UnityEngine.GameObject obj;
	private bool flag = false;
	private float timecount = 0;
	// Use this for initialization
	void Start () {
		lastBankruptPos = new Vector3[5];
		lastBankruptPos[0] = new Vector3(0, -160, 0);
		// Seats 1 and 2 share one end position, and seats 3 and 4 share another.
		lastBankruptPos[1] = lastBankruptPos[2] = new Vector3(160, -32, 0);
		lastBankruptPos[3] = lastBankruptPos[4] = new Vector3(-80, -32, 0);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.Alpha0)&&timecount>1)
		{
			timecount = 0;
			flag = true;
		}
		if(flag)
		{
			obj = Instantiate(bankruptObj.gameObject) as UnityEngine.GameObject;
			obj.transform.parent = GameObject.Find ("PlayerThema"+idx+"/CardPanel/").transform;
			obj.transform.localPosition = Vector3.zero;
			obj.GetComponent<TweenPosition>().to = lastBankruptPos[idx];
			// idx cycles through seats 0 to 4 and wraps back to 0 after seat 4.
			idx++;
			if(idx>4)
				idx=0;
			flag = false;
			
			Invoke ("ShakePanel",1);
		}
		timecount +=  Time.deltaTime;
	}
	void ShakePanel()
	{
		// The card panel's parent, the PlayerThema object, must carry a ShakePanel component.
		obj.transform.parent.parent.GetComponent<ShakePanel>().Shake();
	}
	void OnGUI()
	{
		
	}
}
