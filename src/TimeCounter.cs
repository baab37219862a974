/*
 * Shows a countdown sprite at one of five seat positions. SetTimeCounter moves it, picks sprite
 * "T"+value, enables it and replays its scale tween from the start; HideTimeCounter only disables
 * the sprite.
 */
using UnityEngine;

public class TimeCounter : MonoBehaviour {
	bool animFlag = false;
	float timeCounter = 0;
	float oriCounter = 0;
	UnityEngine.Vector3[] timeCountTexturePos;//time counter texturePos
	
	// Use this for initialization
	void Start () {
		timeCountTexturePos = new UnityEngine.Vector3[5];
		timeCountTexturePos[0] = new UnityEngine.Vector3(-5, -77, 0);
		timeCountTexturePos[1] = new UnityEngine.Vector3(135, 0, 0);
		timeCountTexturePos[2] = new UnityEngine.Vector3(135, 190, 0);
		timeCountTexturePos[3] = new UnityEngine.Vector3(-135, 190, 0);
		timeCountTexturePos[4] = new UnityEngine.Vector3(-135, 0, 0);
	}
	
	// Update is called once per frame
	void Update () {

	}
	public void SetTimeCounter(int uid, int tVal)
	{
		// uid is a seat index from 0 to 4, and the positions are filled in Start, so a call before
		// Start finds a null array.
		transform.localPosition = timeCountTexturePos[uid];
		transform.GetComponent<UISprite>().spriteName = "T"+tVal.ToString();
		transform.GetComponent<UISprite>().enabled = true;
		// Rewinding before enabling replays the pulse for each new value, for example "T5" then
		// "T4".
		transform.GetComponent<TweenScale>().ResetToBeginning();
		transform.GetComponent<TweenScale>().enabled = true;
	}
	public void HideTimeCounter()
	{
		transform.GetComponent<UISprite>().enabled = false;
	}
}
