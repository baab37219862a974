/*
 * Stores the starting local positions of the throw, pass and auto buttons in a static array when
 * the scene starts. Any script can then read them.
 */
using UnityEngine;
public class GlobalUIScript : MonoBehaviour
{

    public static Vector3[] controlButtonPos = null;
    public const string throwButtonName = "UIButtonContainer/Btn_Throw";
    public const string passButtonName = "UIButtonContainer/Btn_Pass";
    public const string autoButtonName = "UIButtonContainer/Btn_Auto";
    public const string readyButtonName = "UIButtonContainer/Btn_Ready";
    // Use this for initialization
    void Start()
    {
        // Index 0 is throw, 1 is pass and 2 is auto. The array is null until Start runs, and a
        // missing path makes the .transform access throw.
        controlButtonPos = new Vector3[3];
        controlButtonPos[0] = GameObject.Find(throwButtonName).transform.localPosition;
        controlButtonPos[1] = GameObject.Find(passButtonName).transform.localPosition;
        controlButtonPos[2] = GameObject.Find(autoButtonName).transform.localPosition;
    }
	
    // Update is called once per frame
    void Update()
    {
	
    }
}
