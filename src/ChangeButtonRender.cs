/*
 * Waits 0.1 seconds, then re-renders the sibling ButtonRender at x 0.75, keeping its OffsetY; Br
 * is assigned during that wait.
 */
using UnityEngine;
using System.Collections;

public class ChangeButtonRender : MonoBehaviour {
	
	ButtonRender Br;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine(ChangeBtColumns());
		Br = GetComponent<ButtonRender>();
	}
	
	IEnumerator ChangeBtColumns()
	{
		yield return new WaitForSeconds (0.1f);
		Br.RenderBtn(new Vector2(0.75f,Br.OffsetY));
	}
	
}
