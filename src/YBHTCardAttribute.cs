/*
 * Attaches a YBHTCard to a GameObject; Num starts at -1.
 */
using UnityEngine;

public class YBHTCardAttribute : MonoBehaviour {

	public YBHTCard MyAttribute;
	public int  Num = -1;
	
	void Start () {}
}
