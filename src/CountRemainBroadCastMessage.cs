/*
 * Shows how many characters are left out of 90 in a broadcast message field, as a green-coloured
 * label; Start finds both labels by path.
 */
using UnityEngine;

public class CountRemainBroadCastMessage : MonoBehaviour {
	UILabel lbl_RemainStr;
	UILabel lbl_ContainerLabel;
	// Use this for initialization
	void Start () {
		lbl_RemainStr = GameObject.Find("UIBroadCastWindowPanel/Lbl_RemainStr").GetComponent<UILabel>();
		lbl_ContainerLabel = GameObject.Find("UIBroadCastWindowPanel/Container/Label").GetComponent<UILabel>();
	}

	// Update is called once per frame
	void Update () {
	
	}
	public void OnChangeCountRemainStr()
	{
		// With 72 characters typed, the label reads "[00ff00]18"; past 90 characters the number
		// goes negative.
		lbl_RemainStr.text = "[00ff00]"+(90-lbl_ContainerLabel.text.Length).ToString();
	}
}
