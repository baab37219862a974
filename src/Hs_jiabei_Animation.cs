/*
 * Cycles the renderer through the materials array over time, with index 9 acting as a stop value
 * that freezes both the recalculation and the assignment.
 */
using UnityEngine;

public class Hs_jiabei_Animation : MonoBehaviour {
    public Material[] materials;
    public int index;
    public float changeInterval = 0.4f;
	// Use this for initialization
	void Start () {
       
	}

	// Update is called once per frame
	void Update () {
        if (materials.Length == 0)
            return;
        if (index == 9)
            return; 
        // Elapsed time times changeInterval wraps over the array length; e.g. 10 s × 0.4 = 4, and
        // with 3 materials 4 % 3 = 1.
        index = (int)(Time.time * changeInterval % materials.Length);
	}

    void OnGUI()
    {
        if (index != 9)
            renderer.sharedMaterial = materials[index];
    }
}
