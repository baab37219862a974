/*
 * Plays a multiplier animation: StartMultipleAnim shows sprite "D"+multi on the DoubleCenter
 * object and starts its tweens. MoveScaleDoubleCenter and RestoreGameObject each run their second
 * step one second later through Invoke, and the restore path sends ShowChangeMultiple to UI Root
 * both before and after the reset.
 */
using UnityEngine;

public class DoubleAnimation : MonoBehaviour {
	public TweenScale tscale1;
	public TweenScale tscale2;
	public TweenAlpha talpha;
	public SpringPosition sPos;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//更改位置播放double2
	public void MoveScaleDoubleCenter()
	{
		//延时
		Invoke ("MoveScaleDoubleCenter1",1);

	}
	/// <summary>
	/// Called through Invoke by its name, so renaming it stops the delayed step from running.
	/// </summary>
	void MoveScaleDoubleCenter1()
	{
		gameObject.transform.GetComponent<SpringPosition>().enabled = true;
		tscale2.enabled = true;
	}
	//结束后恢复物体状态
	public void RestoreGameObject()
	{
		GameObject.Find("UI Root").SendMessage("ShowChangeMultiple");
		Invoke ("RestoreGameObject1",1);
	}
	public void RestoreGameObject1()
	{
		// Returns the object to (0, 23, 0) at unit scale and rewinds all three tweens so they can
		// play again.
		transform.localPosition = new Vector3(0, 23, 0);
		transform.localScale = new Vector3 (1, 1, 1);
		tscale1.ResetToBeginning ();
		tscale2.ResetToBeginning ();
		talpha.ResetToBeginning ();
		sPos.enabled = false;
		GameObject.Find("UI Root").SendMessage("ShowChangeMultiple");
	}
	//播放倍动画
	public void StartMultipleAnim(int multi)
	{	
		string sName = "D" + multi;
		GameObject.Find("DoubleCenter").GetComponent<UISprite>().spriteName = sName;
		GameObject.Find("DoubleCenter").GetComponent<UISprite>().enabled = true;
		tscale1.enabled = true;
		GameObject.Find("DoubleCenter").GetComponent<TweenAlpha>().enabled = true;
	}
}
