/*
 * Switches this object's renderer between preset materials: each StateN method assigns entry N of
 * the materials array as the shared material, replacing whatever was there.
 */
using UnityEngine;

public class Hs_Jiabei : MonoBehaviour {
    /// <summary>
    /// Must hold at least nine entries for State8 to work; calling StateN when the array has fewer
    /// than N+1 entries throws IndexOutOfRangeException.
    /// </summary>
    public Material[] materials;
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    //设置贴图状态0
    public void State0()
    {
        // sharedMaterial assigns the material asset itself, so no per-renderer copy is created.
        renderer.sharedMaterial = materials[0];
    }

    //设置贴图状态1
    public void State1()
    {
        renderer.sharedMaterial = materials[1];
    }

    //设置贴图状态2
    public void State2()
    {
        renderer.sharedMaterial = materials[2];
    }

    //设置贴图状态3
    public void State3()
    {
        renderer.sharedMaterial = materials[3];
    }

    //设置贴图状态4
    public void State4()
    {
        renderer.sharedMaterial = materials[4];
    }

    //设置贴图状态5
    public void State5()
    {
        renderer.sharedMaterial = materials[5];
    }

    //设置贴图状态6
    public void State6()
    {
        renderer.sharedMaterial = materials[6];
    }

    //设置贴图状态7
    public void State7()
    {
        renderer.sharedMaterial = materials[7];
    }

    public void State8()
    {
        renderer.sharedMaterial = materials[8];
    }
}
