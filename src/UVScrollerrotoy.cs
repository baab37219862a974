/*
 * Scrolls the main texture vertically by elapsed seconds times ScrollSpeed, one texture height per
 * second at speed 1.
 */
using UnityEngine;

public class UVScrollerrotoy : MonoBehaviour {
	public float ScrollSpeed=1;
	void Update () {
            float currScroll= ( Time.time * ScrollSpeed);
		renderer.material.SetTextureOffset("_MainTex",new Vector2(0,currScroll));
	}
}
