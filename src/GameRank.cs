/*
 * Draws the match ranking: a side button that opens a draggable, scrollable window listing
 * GlobalClass.RoomMatchRank in order, plus a label showing the match time left. ShowRank must be
 * called inside OnGUI each frame. bShowRank switches between the button and the window, and the
 * close button in RankWindow clears it again.
 */
using System;
using UnityEngine;

///<summary>
///筹码场比赛排名界面
///</summary>
public class GameRank
{
    GameParent GameMain;
    GUISkin RankSkin;
    bool bShowRank = false;

    Rect RankRect;
    Rect viewRect;
    Rect RectBeginScrollView;

    //房间玩家列表的ScrollView的位置
    Vector2 PlayerScrollPostion = new Vector2(0, 0);

    public GameRank(GameParent gameMain,GUISkin skin)
    {
        GameMain = gameMain;
        RankSkin = skin;
        RankRect = new Rect(Screen.width / 2 - 140, Screen.height / 2 - 150, 283, 295);
        RectBeginScrollView = new Rect(10,50, 263, 226);
        viewRect = new Rect(0, 0, 240, 500);
    }
    /// <summary>
    /// 显示排名
    /// </summary>
    public void ShowRank()
    {
        // With an empty ranking neither the button nor the window is drawn, but the time label
        // below still is.
        if (GlobalClass.RoomMatchRank.Count > 0)
        {
            if (bShowRank)
            {
                UICommon.WindowAbs(ref RankRect);

                RankRect = GUI.Window(16, RankRect, RankWindow, string.Empty, RankSkin.GetStyle("rank_bg"));
            }
            else
            {
                if (GUI.Button(new Rect(Screen.width - 32, 45, 32, 123), string.Empty, RankSkin.GetStyle("rank_button")))
                {
                    bShowRank = true;
                }
            }
        }
        // Splits the remaining seconds into hours, minutes and seconds; for an integer value of
        // 3725 this reads 1 hour, 2 minutes, 5 seconds.
        string timeLeft = "比赛剩余时间："+GlobalClass.MatchLeftTime / 3600 + "小时" + GlobalClass.MatchLeftTime % 3600 / 60 + "分" + GlobalClass.MatchLeftTime % 60 + "秒";
        // The position scales with the screen, at 25/1024 of its width and 50/768 of its height.
        GUI.Label(new Rect(Screen.width * 25 / 1024, Screen.height * 50 / 768, 300, 50), timeLeft, SetGUIStyle.SetFontStyle(14, Color.red));




    }


    void RankWindow(int windowID)
    {
        GUI.DragWindow(new Rect(0, 0, 263, 30));

        if (GUI.Button(new Rect(265, 4, 12, 12), string.Empty, RankSkin.GetStyle("bt_close")))
        {
            bShowRank = false;
        }

        
        PlayerScrollPostion = GUI.BeginScrollView(RectBeginScrollView, PlayerScrollPostion, viewRect,false,true);
        for (int i = 0; i < GlobalClass.RoomMatchRank.Count; i++)
        {
            // Rank numbers are 1-based list positions, so the list order itself is the ranking;
            // rows are spaced 23 pixels apart.
            GUI.Label(new Rect(15, 7 + (i * 23), 20, 20), (i + 1).ToString(), SetGUIStyle.SetFontStyle(12, new Color(135f / 255, 200f / 255, 233f / 255), FontStyle.Bold));

            Rect winMoneyRect = new Rect(120, 5 + (i * 23), 95, 22);
            MessageStruct.MatchRank tempRank = GlobalClass.RoomMatchRank[i];
            GUI.Label(winMoneyRect, tempRank.WinMoney.ToString("N0"), SetGUIStyle.SetFontStyle(12, Color.yellow, 0, TextAnchor.UpperRight));

            // The nickname char array becomes a string with its null padding trimmed from both
            // ends.
            GUI.Label(new Rect(60, 8 + (i * 23), 102, 25), new string(GlobalClass.RoomMatchRank[i].nickName).Trim(new char[] { '\0' }), SetGUIStyle.SetFontStyle(12, Color.red));
        }


        GUI.EndScrollView();
    }


}
