/*
 * Counts clicks: two clicks within 0.3 seconds call M.RestoreSelfCard and reset the count. Every
 * click also hides the sound slider.
 */
using UnityEngine;
using System.Collections;

public class DDZ_DouClickEven : MonoBehaviour {
	
	int ClickCount;
	DDZ_Main M;
	
	// Use this for initialization
	void Awake () {
	M = Camera.mainCamera.GetComponent<DDZ_Main>();
	}
	
	
	void OnMouseDown()
	{
		ClickCount ++;
		M.ShowSoundslider = false;//当点击斗地主时让音量管理界面自动打包;

		StartCoroutine(ReturnClick());

		if(ClickCount >= 2)
		{
			ClickCount = 0;
			M.RestoreSelfCard();
		}
	}
	
	IEnumerator ReturnClick()
	{
		yield return new WaitForSeconds(0.3f);
		ClickCount = 0;
	}

}
