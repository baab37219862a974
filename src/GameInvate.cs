/*
 * Shows a draggable invitation window that lists room players not seated at any desk, lets the
 * user pick at most one, and sends that player an invite to the current desk. Invate or HTInvate
 * rebuilds the candidate list and toggles ShowAskWindow. ShowInvateWindow must then run inside
 * OnGUI each frame, where AskWindow draws the rows and buttons. RoomPlayersInfo and SelectPlayers
 * are parallel lists that share indexes, so both are refilled together. Only Invate updates
 * iplayer, which swaps the submit button for a plain label.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 游戏邀请类
/// </summary>
public class GameInvate
{
    CommonParent CP;
    public bool iplayer;   //判断这局游戏是否已经开始

    private GUISkin YaoQingSkin;
  
    //拖动窗口的矩形区域
    public Rect RectDragWindow;

    //滑动界面的矩形区域
    public Rect RectBeginScrollView;
    //房间玩家列表的视口大小
    public Rect ViewRect;
    //可选玩家的列表矩形区域
    public Rect RectSelectPlayers;
    //性别的显示矩形
    public Rect RectSex;
    //名记的显示矩形
    public Rect RectVipName;
    //等级的显示矩形
    public Rect RectLevel;
    //金币的显示矩形
    public Rect RectJinBi;
    //遮罩的显示矩形
    public Rect RectZheZhao;
    //提交按钮的矩形区域
    public Rect RectBtnSubmit;
    //取消按钮的矩形区域
    public Rect RectBtnCancel;
    //提醒窗口
    public Rect AskRect = new Rect(Screen.width / 2 - 158, Screen.height / 2 - 155, 283, 295);
    //屏幕坐标（UnityGUI坐标系）
    public Rect CurrectRect;

    /// <summary>
    /// Toggled by Invate and HTInvate and cleared by submit or cancel; ShowInvateWindow draws
    /// nothing while it is false.
    /// </summary>
    public bool ShowAskWindow;

    //房间玩家列表的ScrollView的位置
    public Vector2 PlayerScrollPostion = new Vector2(0, 0);
    //可邀请的玩家列表
    public List<UserInfo> RoomPlayersInfo;

    //玩家选中列表
    public List<bool> SelectPlayers = new List<bool>();

    /// <summary>
    /// Row-element rectangles are relative to the top of a row inside the scroll view; AskWindow
    /// shifts each one down by 30 pixels per row index.
    /// </summary>
    public GameInvate(CommonParent CP, GUISkin skin)
    {
        YaoQingSkin = skin;
        this.CP = CP;

        RectDragWindow = new Rect(0, 0, 240, 25);
        RectBeginScrollView = new Rect(10, 38, 262, 215);
        RectSelectPlayers = new Rect(2, 17, 15, 15);
        ViewRect = new Rect(0, 0, 240, 30);
        RectSex = new Rect(20, 18, 8, 12);
        RectVipName = new Rect(35, 19, 110, 30);
        RectLevel = new Rect(135, 19, 40, 30);
        RectJinBi = new Rect(175, 19, 40, 30);
        RectZheZhao = new Rect(1, 10, 245, 30);
        RectBtnSubmit = new Rect(60, 263, 71, 25);
        RectBtnCancel = new Rect(158, 263, 71, 25);

    }
  
    //显示邀请窗口
    public void Invate()
    {
        // The candidate list is replaced with a new one while SelectPlayers is cleared in place,
        // so both start empty before the same loop fills them.
        RoomPlayersInfo = new List<UserInfo>();
        SelectPlayers.Clear();
        //判断这局游戏是否已经开始
        if (GlobalClass.CurrenDeskInfo.UserList[0] != null && GlobalClass.CurrenDeskInfo.UserList[1]!=null && GlobalClass.CurrenDeskInfo.UserList[2]!=null)
        {
            if (GlobalClass.CurrentRoomInfo.GameID != 10000300)
            {
              if (GlobalClass.CurrenDeskInfo.UserList[3] != null)
              {
                iplayer = true;
              }
              else
              {
                iplayer = false;
              }
            }
            else 
            {
                iplayer = true;
            }      
        }
        else
        {
            iplayer = false;
        }
        // Skips the current player by account and keeps only users whose DeskNumber is -1, the
        // value UserInfo's constructor gives.
        for (int i = 0; i < GlobalClass.RoomUsersList.Count; i++)
        {
            if (!GlobalClass.CurrentPlayer.Account.Equals(GlobalClass.RoomUsersList[i].Account) && GlobalClass.RoomUsersList[i].DeskNumber == -1)
            {
                    RoomPlayersInfo.Add(GlobalClass.RoomUsersList[i]);
                    SelectPlayers.Add(false);
            }
        } 
        // Calling this again while the window is open closes it instead.
        ShowAskWindow = ShowAskWindow ? false : true;
        
    }

    //显示邀请窗口
    public void HTInvate()
    {
        // Same list rebuild as Invate, but iplayer is left as the last Invate call set it, or
        // false if Invate never ran.
        RoomPlayersInfo = new List<UserInfo>();
        SelectPlayers.Clear();
        for (int i = 0; i < GlobalClass.RoomUsersList.Count; i++)
        {
            if (!GlobalClass.CurrentPlayer.Account.Equals(GlobalClass.RoomUsersList[i].Account) && GlobalClass.RoomUsersList[i].DeskNumber == -1)
            {
                    RoomPlayersInfo.Add(GlobalClass.RoomUsersList[i]);
                    SelectPlayers.Add(false);
            }
        } 
        ShowAskWindow = ShowAskWindow ? false : true;

    }

    //显示邀请窗口
    public void ShowInvateWindow()
    {
        if (ShowAskWindow )
        {
            UICommon.WindowAbs(ref AskRect);
            if (YaoQingSkin == null)
            {
                Debug.Log("ShowInvateWindow XXXXXXXXXXXXXXXXXXX BBBBBBBBBBBBBBBBBB ShowInvateWindow XXXXXXXXXXXXXXXXXXXXXXXXXXXXXX ShowInvateWindow");
            }

            // Window id 6 must differ from other GUI.Window ids drawn in the same frame; GameRank
            // uses 16 and LaBaInvate 18.
            AskRect = GUI.Window(6, AskRect, AskWindow, string.Empty, YaoQingSkin.GetStyle("AskWindow"));
        }
    }

    //执行邀请程序
    void AskWindow(int id)
    {
        GUI.DragWindow(RectDragWindow);

        // Content height grows by 30 pixels per candidate. For example, 10 players give a
        // 300-pixel view inside the 215-pixel scroll area, so it scrolls.
        ViewRect.height =  RoomPlayersInfo.Count*30;
        PlayerScrollPostion = GUI.BeginScrollView(RectBeginScrollView, PlayerScrollPostion, ViewRect);
        for (int i = 0; i < RoomPlayersInfo.Count; i++)
        {
            // Row offset: row 2 draws its selection mark at y = 17 + 60 = 77.
            int temp = i * 30;
            //是否选中
            CurrectRect = RectSelectPlayers;
            CurrectRect.y = RectSelectPlayers.y + temp;

            if (SelectPlayers[i])
            {
                GUI.Label(CurrectRect, string.Empty, YaoQingSkin.GetStyle("SelectPlayers"));
            }
            else
            {
                GUI.Label(CurrectRect, string.Empty, YaoQingSkin.GetStyle("NotSelectPlayers"));
            }
            //性别
            CurrectRect = RectSex;
            CurrectRect.y = RectSex.y + temp;
            if (RoomPlayersInfo[i].Sex == true)
            {
                GUI.Label(CurrectRect, string.Empty, YaoQingSkin.GetStyle("boy"));
            }
            else
            {
                GUI.Label(CurrectRect, string.Empty, YaoQingSkin.GetStyle("girl"));
            }
       
           
            //名字
            CurrectRect = RectVipName;
            CurrectRect.y = RectVipName.y + temp;
            if (RoomPlayersInfo[i].IsVIP > 0)
            {
                GUI.Label(CurrectRect, RoomPlayersInfo[i].NickName, YaoQingSkin.GetStyle("VipName"));
            }
            else
            {
                GUI.Label(CurrectRect, RoomPlayersInfo[i].NickName, YaoQingSkin.GetStyle("NormalName"));
            }
          
            //等级
            CurrectRect = RectLevel;
            CurrectRect.y = RectLevel.y + temp;
            GUI.Label(CurrectRect, Common.GetExperienceLevelHelp(GlobalClass.CurrentRoomInfo.GameID, RoomPlayersInfo[i].Experience), YaoQingSkin.GetStyle("DengJi"));
            
            //金币
            CurrectRect = RectJinBi;
            CurrectRect.y = RectJinBi.y + temp;
            GUI.Label(CurrectRect, RoomPlayersInfo[i].WalletMoney.ToString("N0"), YaoQingSkin.GetStyle("JinBi"));
         
            //遮罩的显示矩形
             CurrectRect = RectZheZhao;
             CurrectRect.y = RectZheZhao.y + temp;
            // The overlay button spans the whole row. A click on it clears every other selection
            // and flips this one, so at most one player is ever selected.
            if (GUI.Button(CurrectRect, string.Empty, YaoQingSkin.GetStyle("zhezhao")))
            {
                for (int j = 0; j < SelectPlayers.Count; j++)
                {
                    if (j != i)
                    {
                        SelectPlayers[j] = false;
                    }
                }
                SelectPlayers[i] = SelectPlayers[i] ? false : true;
            }
     

        }

        GUI.EndScrollView();

        //判断这局游戏是不是正在进行 false 没有开始   true 已经开始
        if (iplayer == false)
        {
            if (GUI.Button(RectBtnSubmit, string.Empty, YaoQingSkin.GetStyle("yq")))
            {
                // Since selection is exclusive, the loop stops at the first checked row and sends
                // one invite. With nothing checked, no invite goes out, but the window still
                // closes.
                for (int i = 0; i < SelectPlayers.Count; i++)
                {
                    if (SelectPlayers[i])
                    {
                        SendInvate(RoomPlayersInfo[i].Account);
                        break;
                    }
                }

                for (int i = 0; i < SelectPlayers.Count; i++)
                {
                    SelectPlayers[i] = false;
                }

                ShowAskWindow = false;
            }
        }
        else
        {
            GUI.Label(RectBtnSubmit, string.Empty, YaoQingSkin.GetStyle("yq1"));
        }

        if (GUI.Button(RectBtnCancel, string.Empty, YaoQingSkin.GetStyle("qx")))
        {
            ShowAskWindow = false;
        }

    }



    //发送邀请
    public void SendInvate(string Account)
    {
        MessageStruct.InvitePlayerGameWithMe inviteInfo;

        inviteInfo = new MessageStruct.InvitePlayerGameWithMe();
        // The trimmed account is passed to DataParse.InitCharArray with length 32 and a space as
        // fill, and the result fills the message's loginName field.
        inviteInfo.loginName = DataParse.InitCharArray(Account.Trim().ToCharArray(), 32, ' ');
        inviteInfo.deskIndex = GlobalClass.CurrenDeskInfo.DeskID;
        Debug.Log("发送游戏邀请，账号为:" + Account + "  桌子号为" + inviteInfo.deskIndex);

        //发游戏邀请信息
        SmartFox sf = new SmartFox();
        // When not connected, the invite is dropped with nothing logged or shown.
        if (sf.IsConnected)
        {
            sf.SendData(inviteInfo, 200, 418);
        }
    }

}
