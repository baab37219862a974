/*
 * Fills a UIGrid with fifteen copies of the Item prefab and labels each copy's child UILabel 0 to
 * 14, then lays out the grid.
 */
using UnityEngine;

public class AddPlayers : MonoBehaviour {
	public UnityEngine.GameObject Item;

	// Use this for initialization
	void Start () {
		InitItem ();
	}
	
	void InitItem ()
	{
		for (int i = 0; i < 15; i++) {
			UnityEngine.GameObject uObj = Instantiate(Item, new Vector3(0, 0, 0), Quaternion.identity) as UnityEngine.GameObject;
			uObj.transform.parent = transform;
			uObj.transform.localScale = new Vector3(1, 1, 1);
			uObj.GetComponentInChildren<UILabel>().text = i.ToString();
		}
		// Reposition runs once, after all fifteen children are parented, so the grid arranges the
		// full set in one pass.
		GetComponent<UIGrid>().Reposition();
	}
}
