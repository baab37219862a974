using UnityEngine;

public class colorLeaf : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Removes only the first object named "Leaf_ani(Clone)". Other clones stay.
	/// </summary>
	public void  colorleaf(){
			Destroy(GameObject.Find ("Leaf_ani(Clone)"));
	}
}
