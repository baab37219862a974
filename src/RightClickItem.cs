/*
 * Reports hover to DDZ_Main: entering sets RightItems.IsEnter and records this object's name,
 * while exiting clears IsEnter only.
 */
using UnityEngine;

public class RightClickItem : MonoBehaviour {
	
	DDZ_Main DDZ_M;
	// Use this for initialization
	void Start () 
	{
		DDZ_M = Camera.mainCamera.GetComponent<DDZ_Main>();
	}
	
	void OnMouseEnter()
	{
		DDZ_M.RightItems.IsEnter = true;
		DDZ_M.MouserEnterObjName = gameObject.name;
	}
	
	void OnMouseExit()
	{
		DDZ_M.RightItems.IsEnter = false;
	}
	
}
