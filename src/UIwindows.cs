/*
 * Handles hover on the four seat objects. Entering a seat's collider tells Main that the pointer
 * is over the UI and records the object's name. While ShowUserInfo is on, it also shows that
 * seat's info panel if the seat's player object is active, and leaving hides the panel again.
 * Seats other than player_00 are skipped in match rooms, and outside play the seat's wind marker
 * is hidden on hover.
 */
using UnityEngine;

public class UIwindows : MonoBehaviour
{
    public Transform[] allChildren;
    /// <summary>
    /// 鼠标进入或离开UI 是否弹出玩家个人信息界面
    /// </summary>
    public static bool ShowUserInfo = true;
    //Main类
    Main m;

    GameObject PlayInfo0;
    GameObject PlayInfo1;
    GameObject PlayInfo2;
    GameObject PlayInfo3;
    /// <summary>
    /// Cached in Awake, so renaming the object later does not change which seat it handles.
    /// </summary>
    string ObjectName = string.Empty;  //当前碰撞对象的名称

    void Awake()
    {
        ObjectName =  this.gameObject.name;
        // Needs an object named "Main Camera" holding Main; both hover methods use m without a
        // check.
        m = GameObject.Find("Main Camera").GetComponent<Main>();

        PlayInfo0 = GameObject.Find("information_float0");
        PlayInfo1 = GameObject.Find("information_float1");
        PlayInfo2 = GameObject.Find("information_float2");
        PlayInfo3 = GameObject.Find("information_float3");
    }

    void OnMouseEnter()
    {
        // These two updates come before any early return below, so they apply on every enter, even
        // for non-seat objects or inactive players.
        m.RightItems.IsEnter = true;

        m.MouserEnterObjName = this.gameObject.name;

        if (ShowUserInfo)
        {
            if (ObjectName.Equals("player_00"))
            {
                // The active check uses PlayerInfo keys like "player_0", built from "player_" + 0,
                // not the object name "player_00".
                if (!m.PlayerInfo["player_" + 0].activeInHierarchy) { return; }
                m.PlayerInfo["information_float0"].SetActiveRecursively(true);
                if (m.gameStatus != GameStatus.Gameing)
                {
                    m.PlayerInfo["feng_0"].gameObject.active = false;
                }
            }
            else if (ObjectName.Equals("player_11"))
            {
                // In match rooms the other seats show no panel, and the exit handler returns early
                // for the same seats.
                if (GlobalClass.CurrentRoomInfo.bMatchRoom) { return; }
                if (!m.PlayerInfo["player_" + 1].activeInHierarchy) { return; }
                m.PlayerInfo["information_float1"].SetActiveRecursively(true);
                if (m.gameStatus != GameStatus.Gameing)
                {
                    m.PlayerInfo["feng_1"].gameObject.active = false;
                }
            }
            else if (ObjectName.Equals("player_22"))
            {
                if (GlobalClass.CurrentRoomInfo.bMatchRoom) { return; }
                if (!m.PlayerInfo["player_" + 2].activeInHierarchy) { return; }
                m.PlayerInfo["information_float2"].SetActiveRecursively(true);
                if (m.gameStatus != GameStatus.Gameing)
                {
                    m.PlayerInfo["feng_2"].gameObject.active = false;
                }
            }
            else if (ObjectName.Equals("player_33"))
            {
                if (GlobalClass.CurrentRoomInfo.bMatchRoom) { return; }
                if (!m.PlayerInfo["player_" + 3].activeInHierarchy) { return; }
                m.PlayerInfo["information_float3"].SetActiveRecursively(true);
                if (m.gameStatus != GameStatus.Gameing)
                {
                    m.PlayerInfo["feng_3"].gameObject.active = false;
                }
            }
        }
    }

    void OnMouseExit()
    {
        m.RightItems.IsEnter = false;
        if (ShowUserInfo)
        {
            if (ObjectName.Equals("player_00"))
            {
                // The own seat hides its panel without a match-room check, as the enter handler
                // shows it without one.
                m.PlayerInfo["information_float0"].SetActiveRecursively(false); 
            }
            else if (ObjectName.Equals("player_11"))
            {
                if (GlobalClass.CurrentRoomInfo.bMatchRoom) { return; }
                m.PlayerInfo["information_float1"].SetActiveRecursively(false);
            }
            else if (ObjectName.Equals("player_22"))
            {
                if (GlobalClass.CurrentRoomInfo.bMatchRoom) { return; }
                m.PlayerInfo["information_float2"].SetActiveRecursively(false);
            }
            else if (ObjectName.Equals("player_33"))
            {
                if (GlobalClass.CurrentRoomInfo.bMatchRoom) { return; }
                m.PlayerInfo["information_float3"].SetActiveRecursively(false);
            }
        }
    }
}
