/*
 * Shows a player's information panel while the mouse is over that player's object, and reports the
 * hover to Dzmj_Main. Each instance sits on an object named player_0 to player_3 and maps that
 * name to the matching information_float panel. Outside the Gameing state, hovering also hides the
 * player's feng marker.
 */
using UnityEngine;

public class DZMJ_UIwindows : MonoBehaviour
{

    /// <summary>
    /// Static, so one switch turns the hover panels on or off for every player object at once.
    /// </summary>
    public static bool ShowUserInfo = true;
    public Transform[] allChildren;
    private Dzmj_Main m;
    GameObject PlayInfo0;
    GameObject PlayInfo1;
    GameObject PlayInfo2;
    GameObject PlayInfo3;
    string ObjectName = string.Empty;

    void Awake()
    {
        ObjectName = gameObject.name;
        // GameObject.Find only returns active objects, so the camera and the four panels must be
        // active when Awake runs, or the later calls fail on null.
        m = GameObject.Find("Main Camera").GetComponent<Dzmj_Main>();
        PlayInfo0 = GameObject.Find("information_float0");
        PlayInfo1 = GameObject.Find("information_float1");
        PlayInfo2 = GameObject.Find("information_float2");
        PlayInfo3 = GameObject.Find("information_float3");
    }

    void OnMouseEnter()
    {
        m.RightItems.IsEnter = true;
        // The name is left set on exit; only IsEnter is cleared there.
        m.MouserEnterObjName = gameObject.name;
        if (ShowUserInfo)
        {
            if (ObjectName.Equals("player_0"))
            {
                PlayInfo0.SetActiveRecursively(true);
                // The feng marker hidden here is not re-shown on exit.
                if (m.gameStatus != GameStatus.Gameing)
                    m.PlayerInfo["feng_0"].gameObject.active = false;
            }
            else if (ObjectName.Equals("player_1"))
            {
                PlayInfo1.SetActiveRecursively(true);
                if (m.gameStatus != GameStatus.Gameing)
                    m.PlayerInfo["feng_1"].gameObject.active = false;
            }
            else if (ObjectName.Equals("player_2"))
            {
                PlayInfo2.SetActiveRecursively(true);
                if (m.gameStatus != GameStatus.Gameing)
                    m.PlayerInfo["feng_2"].gameObject.active = false;
            }
            else if (ObjectName.Equals("player_3"))
            {
                PlayInfo3.SetActiveRecursively(true);
                if (m.gameStatus != GameStatus.Gameing)
                    m.PlayerInfo["feng_3"].gameObject.active = false;
            }
        }
    }

    void OnMouseExit()
    {
        m.RightItems.IsEnter = false;
        if (ShowUserInfo)
        {
            if (ObjectName.Equals("player_0"))
                PlayInfo0.SetActiveRecursively(false);
            else if (ObjectName.Equals("player_1"))
                PlayInfo1.SetActiveRecursively(false);
            else if (ObjectName.Equals("player_2"))
                PlayInfo2.SetActiveRecursively(false);
            else if (ObjectName.Equals("player_3"))
                PlayInfo3.SetActiveRecursively(false);
        }
    }
}
