/*
 * Draws the desk-selection grid of a room and handles taking a seat at a desk. ShowDesktopsList
 * runs as Unity immediate-mode GUI code, so it rebuilds the whole grid on every GUI pass from
 * GlobalClass.RoomUsersList and MagicJoker.GlobalEngin.botsInfo, drawing up to five human or bot
 * occupants per desk and a join button while seats are free. A click builds a JoinDesk request and
 * hands it to Joindesk, first asking for confirmation when a blacklisted player sits there.
 * JoinDeskResult turns a raw result message into either an error dialog or the current desk plus
 * the JoinRoom coroutine, which fills GameRes, waits for GlobalClass.LoadMJokerRes and loads a
 * scene, while ShowLoading draws the loading screen from GameRes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

/// <summary>
/// Room screen built on RoomParent; it uses inherited members such as DeskNum, deskScrollPosition,
/// IsJoinDeskIng, IsConnectIngAnotherServer, GameSkin, hrnav, index and Joindesk, which hold the
/// state shared between the grid, the join flow and the loading screen.
/// </summary>
public class MagicJokerRoom : RoomParent {
    #region Private Global Var
    /// <summary>
    /// Resource loader for the game scene; it stays null until JoinRoom creates it, and while it is
    /// null ShowLoading draws nothing.
    /// </summary>
    private AssetsLoader.MJokerRes GameRes;
    #endregion End Private Global Var

    #region Public Global Var
    //桌面背景
    public Texture2D deskbg;

    #endregion End Public Global Var

    #region Private Method
    private static MessageDialog.QuestionMsgCancelDelegate air;

    #endregion End Private Method

    #region Unity Event Method
    public override void Awake() {

        // Runs the RoomParent setup before this class touches any of its inherited state.
        base.Awake();
        // Sets the inherited flg field; the per-desk flg inside ShowDesktopsList is a separate
        // local that shadows it.
        flg = false;
    }


    #endregion End Unity Event Method

    #region
    /// <summary>
    /// 显示桌子列表
    /// </summary>
    protected override void ShowDesktopsList() {
        // The grid is drawn only in the desk-select hall state, and only for a known room that is
        // not a match room.
        if (GlobalClass.CurrentHallState != CurrentState.DeskSelect
            || GlobalClass.CurrentRoomInfo == null
            || GlobalClass.CurrentRoomInfo.bMatchRoom) {
            // Returning here happens before BeginScrollView, so no scroll view is left open.
            return;
        }

        //一共60桌, 每行4桌
        int allDeskNum = 60;
        // Desks per row; the DeskNum formula and the horNum division also use the literal 4, so a
        // different row width has to change all three places.
        int verNum = 4;
        // Row count is the ceiling of desks over row width: 60 / 4 = 15 with remainder 0, so 15
        // rows.
        int horNum = allDeskNum / 4 + (allDeskNum % 4 == 0 ? 0 : 1);

        //桌子显示区域
        Common.ScrollBackGround(new Rect(681, 267, 23, 468), AssetsLoader.CoomonRes.images["table_scroll"] as Texture2D);
        // The viewport is 685 by 468 pixels; the content is 200 * (horNum + 1) tall, 3200 for 15
        // rows, so it scrolls vertically. deskScrollPosition is a field so the scroll offset
        // survives between GUI passes.
        deskScrollPosition = GUI.BeginScrollView(new Rect(16, 267, 685, 468), deskScrollPosition, new Rect(0, 8, 667, 200 * (horNum + 1)));
        //坐在此桌上的文字大小
        int username_fontsize = 13;
        // i is the row and j the column; each desk cell is placed at multiples of 164 or 165
        // pixels across and 188 pixels down.
        for (int i = 0; i < horNum; i++)
        {
            for (int j = 0; j < verNum; j++) {
                // DeskNum is 1-based while the server desk id is DeskNum - 1. Example: row 2,
                // column 3 gives 2 * 4 + 1 + 3 = 12, so desk id 11.
                DeskNum = i * 4 + 1 + j;
                // Stops the last row early when the desk count is not a multiple of the row width;
                // with 60 and 4 it is never hit.
                if (DeskNum >= allDeskNum + 1)
                    break;

                //求出桌子上坐的人
                List<UserInfo> userList = GlobalClass.RoomUsersList.FindAll(delegate (UserInfo item) {
                    return item.DeskNumber == (DeskNum - 1);
                });
                //获取桌子上坐的机器人
                List<MagicJoker.BotInfoClass> botList = MagicJoker.GlobalEngin.botsInfo.FindAll(item => {
                    return item.roomId == (DeskNum - 1);
                });
                int botCount = 0;
                if (botList != null) {
                    botCount = botList.Count;
                }
                // Becomes true when any human or bot on this desk has VIP level 3; it only picks
                // the full-desk artwork below.
                bool flg = false;
                foreach (UserInfo info in userList) {
                    if (info.IsVIP == 3) {
                        flg = true;
                        break;
                    }
                }
                if (botList != null) {
                    foreach (MagicJoker.BotInfoClass info in botList) {
                        if (info.vip == 3) {
                            flg = true;
                            break;
                        }
                    }
                }
                //桌子上面小于5个玩家，可以点击
                if ((userList.Count + botCount) < 5) {
                    // Both branches draw the same background, so empty and partly filled desks
                    // look alike here.
                    if (userList.Count + botCount == 0) {
                        GUI.DrawTexture(new Rect(7 + j * 164, 13 + i * 188, 159, 184), deskbg);
                    } else {
                        GUI.DrawTexture(new Rect(7 + j * 164, 13 + i * 188, 159, 184), deskbg);
                    }
                    // While another server connection or a join is in progress the button is
                    // swapped for a label with the same style, so a second join cannot start.
                    if (!IsConnectIngAnotherServer && !IsJoinDeskIng) {
                        // The button returns true only on the GUI pass where the click happens, so
                        // the join code below runs once per click.
                        if (GUI.Button(new Rect(62 + j * 165, 114 + i * 188, 50, 25), string.Empty, "cone_btn4")) {
                            // Stays empty unless someone at the desk is in the local blacklist; an
                            // empty value means no confirmation is needed.
                            string strBlackUser = string.Empty;
                            // Copied into a local because the OK callback runs later, after the
                            // loop has moved DeskNum on to other desks.
                            byte backdeskID = (byte)(DeskNum - 1);
                            // The first occupant whose UserID is in GlobalClass.MyBlackList
                            // supplies the nickname shown in the prompt.
                            foreach (UserInfo info in userList) {
                                if (GlobalClass.MyBlackList.Exists(delegate (MessageStruct.FriendInfo item) { return item.userId == info.UserID; })) {
                                    strBlackUser = info.NickName;
                                    break;
                                }
                            }
                            // Stays -1 if no seat is free; the later cast to byte turns that into
                            // 255.
                            int deskposition = -1;
                            // Picks the lowest seat held by neither a human (DeskIndex) nor a bot
                            // (siteNum). Example: humans on 0 and 2 and a bot on 1 give seat 3.
                            for (int n = 0; n < 5; n++) {
                                //没有玩家在该位置上坐
                                if (!userList.Exists(delegate (UserInfo item) { return (int)item.DeskIndex == n; })) {
                                    if (botList != null) {
                                        if (botList.Find(item => {
                                            return item.siteNum == n;
                                        }) == null) {
                                            deskposition = n;
                                            break;
                                        }
                                    } else {
                                        deskposition = n;
                                        break;
                                    }
                                }
                            }
                            //坐黑名单用户桌子
                            if (!strBlackUser.Equals(string.Empty)) {
                                MessageBufferStruct bufStruct = new MessageBufferStruct();
                                bufStruct.MsgType = MsgDialogType.Question;
                                bufStruct.Msg = strBlackUser + "是您的黑名单用户，您是否要坐在此桌？";
                                // Cancelling does nothing, so no join is sent and no state
                                // changes.
                                bufStruct.MsgEscCallBack = delegate { };
                                // Runs when the player confirms; it uses the captured backdeskID
                                // and deskposition of the clicked desk.
                                bufStruct.MsgOKCallback = delegate {
                                    // Confirmation is ignored while ChatWindow.ShowLabaWindow is
                                    // set, and the dialog has already been taken from the queue.
                                    if (ChatWindow.ShowLabaWindow) {
                                        return;
                                    }
                                    // The engine's selected desk is set before the request is
                                    // sent; the direct path below does the same.
                                    MagicJoker.GlobalEngin.selectedRoomIndex = backdeskID;
                                    MessageStruct.JoinDesk desk = new MessageStruct.JoinDesk();
                                    desk.deskId = backdeskID;
                                    desk.lookMode = 0;
                                    desk.station = (byte)deskposition;
                                    desk.quickJoin = 0;
                                    desk.password = new char[] { 's', 'q', 'g', 'a', 'm' };
                                    ClientDeskInfo info = new ClientDeskInfo(4);
                                    Joindesk(desk);
                                };
                                // The dialog is queued on GlobalClass.MsgBox rather than shown
                                // inside this GUI pass.
                                GlobalClass.MsgBox.AddToBuffer(bufStruct);
                            }
                            //入桌
                            else {
                                MessageStruct.JoinDesk desk = new MessageStruct.JoinDesk();
                                // Same request as the confirmed path, but sent at once; DeskNum
                                // here is still the clicked desk because this runs in the same
                                // loop pass.
                                MagicJoker.GlobalEngin.selectedRoomIndex = DeskNum - 1;
                                desk.deskId = (byte)(DeskNum - 1);
                                desk.lookMode = 0;
                                desk.station = (byte)deskposition;
                                desk.quickJoin = 0;
                                desk.password = new char[] { 's', 'q', 'g', 'a', 'm' };
                                // Logs the desk id and chosen seat of each direct join request.
                                Debug.Log("====joindesk.deskId========" + desk.deskId + "===joindesk.station==" + desk.station);
                                Joindesk(desk);
                            }
                        }
                    }
                    else {
                        // Drawn as a label while joining or connecting, so the slot shows the
                        // button art but does not react to clicks.
                        GUI.Label(new Rect(62 + j * 165, 114 + i * 188, 50, 25), string.Empty, "cone_btn4");
                    }
                }
                else  //桌子坐满了
                {
                    // A desk with five or more occupants gets waiting artwork and a grey button
                    // art label, with no way to join.
                    string waitStyle = "waiting_3p";
                    if (flg) {
                        waitStyle = "waiting_huang_3p";
                    }
                    // With a VIP-3 occupant the style name is passed as a string, which Unity
                    // turns into a style from the current GUI skin; otherwise the style is looked
                    // up in GameSkin.
                    if (flg) {
                        GUI.Label(new Rect(7 + j * 164, 13 + i * 188, 159, 184), string.Empty, waitStyle);
                    }
                    else {
                        GUI.Label(new Rect(7 + j * 164, 13 + i * 188, 159, 184), string.Empty, GameSkin.GetStyle(waitStyle));
                    }
                    // The grey join art is a plain label, so a full desk cannot be clicked.
                    GUI.Label(new Rect(62 + j * 165, 114 + i * 188, 50, 25), string.Empty, "cone_btngry");
                }

                // Red name style for VIP occupants, built once per desk and reused by every name
                // label of humans and bots on it.
                GUIStyle vipMoneyStyle = SetGUIStyle.SetFontStyle(username_fontsize, Color.red, FontStyle.Normal, true);
                // Each human is drawn at the slot given by DeskIndex; a value outside 0 to 4
                // matches no case and draws nothing.
                foreach (UserInfo userinfo in userList) {

                    // The five cases share one pattern: avatar button picked by sex, name label
                    // styled by VIP status, and a ready icon; they differ only in pixel offsets
                    // within the desk cell.
                    switch ((int)userinfo.DeskIndex)
                    {
                        //桌子右下角的2点钟位置玩家的头像，按钮，准备图标
                        case 0:
                            if (userinfo.Sex)
                            {
                                // Slot 0 avatar sits at (21 + j * 165, 65 + i * 188); for column
                                // 1, row 0 that is x 186, y 65.
                                if (GUI.Button(new Rect(21 + j * 165, 65 + i * 188, 34, 34), string.Empty, "table_boy"))
                                {
                                    //比赛房里不弹出
                                    if (GlobalClass.CurrentRoomInfo.bMatchRoom) {
                                        return;
                                    }
                                    // Clicking an avatar asks hrnav for details of that nickname;
                                    // in a match room the click returns from ShowDesktopsList
                                    // without this request.
                                    hrnav.GetDetialInfo(userinfo.NickName);
                                }
                            }
                            else
                            {
                                  //比赛房里不弹出
                                    if (GUI.Button(new Rect(21 + j*165, 65 + i*188, 34, 34), string.Empty, "table_girl"))
                                    {
                                        if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                                        {
                                            return;
                                        }
                                        hrnav.GetDetialInfo(userinfo.NickName);
                                    }
                            }

                            // Any VIP level above 0 gets the red style; others get a blue-grey
                            // style built fresh on each pass.
                            if (userinfo.IsVIP > 0) {
                                GUI.Label(new Rect(13 + j * 165, 48 + i * 188, 100, 20), userinfo.NickName + string.Empty, vipMoneyStyle);
                            } else {
                                GUI.Label(new Rect(13 + j * 165, 48 + i * 188, 100, 20), userinfo.NickName + string.Empty, SetGUIStyle.SetFontStyle(username_fontsize, new Color(0.5058824f, 0.5450981f, 0.8313726f), FontStyle.Normal, true));
                            }
                            // The ready icon shows for players who are ready but not yet in a
                            // game.
                            if (userinfo.IsReady && !userinfo.IsGaming) {

                                GUI.Label(new Rect(52 + j * 165, 86 + i * 188, 13, 14), string.Empty, "ready_indesktop");
                            }
                            break;
                        // Slot 1 uses the same x as slot 0 but sits 48 pixels lower.
                        case 1:
                            //桌子右下角的4点钟位置玩家的头像，按钮，准备图标
                            if (userinfo.Sex) {
                                if (GUI.Button(new Rect(21 + j * 165, 113 + i * 188, 34, 34), string.Empty, "table_boy")) {
                                    if (GlobalClass.CurrentRoomInfo.bMatchRoom) {
                                        return;
                                    }
                                    hrnav.GetDetialInfo(userinfo.NickName);
                                }
                            }
                            else {
                                if (GUI.Button(new Rect(21 + j * 165, 113 + i * 188, 34, 34), string.Empty, "table_girl")) {
                                    if (GlobalClass.CurrentRoomInfo.bMatchRoom) {
                                        return;
                                    }
                                    hrnav.GetDetialInfo(userinfo.NickName);
                                }
                            }


                            if (userinfo.IsVIP > 0) {
                                GUI.Label(new Rect(13 + j * 165, 96 + i * 188, 60, 40), userinfo.NickName + string.Empty, vipMoneyStyle);
                            } else {
                                GUI.Label(new Rect(13 + j * 165, 96 + i * 188, 60, 40), userinfo.NickName + string.Empty, SetGUIStyle.SetFontStyle(username_fontsize, new Color(0.5058824f, 0.5450981f, 0.8313726f), FontStyle.Normal, true));
                            }

                            if (userinfo.IsReady && !userinfo.IsGaming) {

                                GUI.Label(new Rect(52 + j * 165, 134 + i * 188, 13, 14), string.Empty, "ready_indesktop");
                            }

                            break;
                        //桌子右下角的5点钟位置玩家的头像，按钮，准备图标
                        case 2:
                            // Slot 2 is centred lower on the desk, around x 67 and y 147.
                            if (userinfo.Sex) {
                                if (GUI.Button(new Rect(67 + j * 165, 147 + i * 188, 34, 34), string.Empty, "table_boy")) {
                                    if (GlobalClass.CurrentRoomInfo.bMatchRoom) {
                                        return;
                                    }
                                    hrnav.GetDetialInfo(userinfo.NickName);
                                }
                            }
                            else {
                                if (GUI.Button(new Rect(67 + j * 165, 147 + i * 188, 34, 34), string.Empty, "table_girl")) {
                                    if (GlobalClass.CurrentRoomInfo.bMatchRoom) {
                                        return;
                                    }
                                    hrnav.GetDetialInfo(userinfo.NickName);
                                }
                            }


                            if (userinfo.IsVIP > 0) {
                                GUI.Label(new Rect(59 + j * 165, 130 + i * 188, 60, 40), userinfo.NickName + string.Empty, vipMoneyStyle);
                            } else {
                                GUI.Label(new Rect(59 + j * 165, 130 + i * 188, 60, 40), userinfo.NickName + string.Empty, SetGUIStyle.SetFontStyle(username_fontsize, new Color(0.5058824f, 0.5450981f, 0.8313726f), FontStyle.Normal, true));
                            }

                            if (userinfo.IsReady && !userinfo.IsGaming) {

                                GUI.Label(new Rect(98 + j * 165, 168 + i * 188, 13, 14), string.Empty, "ready_indesktop");
                            }
                            break;
                        //桌子右下角的7点钟位置玩家的头像，按钮，准备图标
                        case 3:
                            // Slot 3 mirrors slot 1 on the other side, around x 112.
                            if (userinfo.Sex) {
                                if (GUI.Button(new Rect(112 + j * 165, 115 + i * 188, 34, 34), string.Empty, "table_boy")) {
                                    if (GlobalClass.CurrentRoomInfo.bMatchRoom) {
                                        return;
                                    }
                                    hrnav.GetDetialInfo(userinfo.NickName);
                                }
                            }
                            else {
                                if (GUI.Button(new Rect(112 + j * 165, 115 + i * 188, 34, 34), string.Empty, "table_girl")) {
                                    if (GlobalClass.CurrentRoomInfo.bMatchRoom) {
                                        return;
                                    }
                                    hrnav.GetDetialInfo(userinfo.NickName);
                                }
                            }


                            if (userinfo.IsVIP > 0) {
                                GUI.Label(new Rect(104 + j * 165, 98 + i * 188, 60, 40), userinfo.NickName + string.Empty, vipMoneyStyle);
                            } else {
                                GUI.Label(new Rect(104 + j * 165, 98 + i * 188, 60, 40), userinfo.NickName + string.Empty, SetGUIStyle.SetFontStyle(username_fontsize, new Color(0.5058824f, 0.5450981f, 0.8313726f), FontStyle.Normal, true));
                            }
                            if (userinfo.IsReady && !userinfo.IsGaming) {

                                GUI.Label(new Rect(143 + j * 165, 136 + i * 188, 13, 14), string.Empty, "ready_indesktop");
                            }

                            break;
                        //桌子右下角的9点钟位置玩家的头像，按钮，准备图标
                        case 4:
                            // Slot 4 mirrors slot 0 on the other side, around x 113 and y 65.
                            if (userinfo.Sex) {
                                if (GUI.Button(new Rect(113 + j * 165, 65 + i * 188, 34, 34), string.Empty, "table_boy")) {
                                    if (GlobalClass.CurrentRoomInfo.bMatchRoom) {
                                        return;
                                    }
                                    hrnav.GetDetialInfo(userinfo.NickName);
                                }
                            }
                            else {
                                if (GUI.Button(new Rect(113 + j * 165, 65 + i * 188, 34, 34), string.Empty, "table_girl")) {
                                    if (GlobalClass.CurrentRoomInfo.bMatchRoom) {
                                        return;
                                    }
                                    hrnav.GetDetialInfo(userinfo.NickName);
                                }
                            }


                            if (userinfo.IsVIP > 0) {
                                GUI.Label(new Rect(105 + j * 165, 48 + i * 188, 60, 40), userinfo.NickName + string.Empty, vipMoneyStyle);
                            } else {
                                GUI.Label(new Rect(105 + j * 165, 48 + i * 188, 60, 40), userinfo.NickName + string.Empty, SetGUIStyle.SetFontStyle(username_fontsize, new Color(0.5058824f, 0.5450981f, 0.8313726f), FontStyle.Normal, true));
                            }
                            if (userinfo.IsReady && !userinfo.IsGaming) {

                                GUI.Label(new Rect(144 + j * 165, 86 + i * 188, 13, 14), string.Empty, "ready_indesktop");
                            }
                            break;
                    }
                }

                //机器人
                if (botList != null) {
                    // Bots are drawn after humans with the same slot positions, so a bot sharing a
                    // seat number with a human is drawn over it.
                    foreach (MagicJoker.BotInfoClass info in botList) {
                        // Bots use siteNum for the slot, name for the label and detail request,
                        // and vip for the style.
                        switch (info.siteNum) {
                            //桌子右下角的2点钟位置玩家的头像，按钮，准备图标
                            case 0:
                                if (info.sex) {
                                    if (GUI.Button(new Rect(21 + j * 165, 65 + i * 188, 34, 34), string.Empty, "table_boy")) {
                                        //比赛房里不弹出
                                        if (GlobalClass.CurrentRoomInfo.bMatchRoom) {
                                            return;
                                        }
                                        hrnav.GetDetialInfo(info.name);
                                    }
                                }
                                else {
                                    //比赛房里不弹出
                                    if (GUI.Button(new Rect(21 + j * 165, 65 + i * 188, 34, 34), string.Empty, "table_girl")) {
                                        if (GlobalClass.CurrentRoomInfo.bMatchRoom) {
                                            return;
                                        }
                                        hrnav.GetDetialInfo(info.name);
                                    }
                                }

                                if (info.vip > 0) {
                                    GUI.Label(new Rect(13 + j * 165, 48 + i * 188, 100, 20), info.name + string.Empty, vipMoneyStyle);
                                } else {
                                    GUI.Label(new Rect(13 + j * 165, 48 + i * 188, 100, 20), info.name + string.Empty, SetGUIStyle.SetFontStyle(username_fontsize, new Color(0.5058824f, 0.5450981f, 0.8313726f), FontStyle.Normal, true));
                                }
                                // Bots have no ready flag; the ready icon shows for any bot that
                                // is not playing.
                                if (!info.isPlaying) {
                                    GUI.Label(new Rect(52 + j * 165, 86 + i * 188, 13, 14), string.Empty, "ready_indesktop");
                                }
                                break;
                            case 1:
                                //桌子右下角的4点钟位置玩家的头像，按钮，准备图标
                                if (info.sex) {
                                    if (GUI.Button(new Rect(21 + j * 165, 113 + i * 188, 34, 34), string.Empty, "table_boy")) {
                                        if (GlobalClass.CurrentRoomInfo.bMatchRoom) {
                                            return;
                                        }
                                        hrnav.GetDetialInfo(info.name);
                                    }
                                }
                                else {
                                    if (GUI.Button(new Rect(21 + j * 165, 113 + i * 188, 34, 34), string.Empty, "table_girl")) {
                                        if (GlobalClass.CurrentRoomInfo.bMatchRoom) {
                                            return;
                                        }
                                        hrnav.GetDetialInfo(info.name);
                                    }
                                }

                                if (info.vip > 0) {
                                    GUI.Label(new Rect(13 + j * 165, 96 + i * 188, 60, 40), info.name + string.Empty, vipMoneyStyle);
                                } else {
                                    GUI.Label(new Rect(13 + j * 165, 96 + i * 188, 60, 40), info.name + string.Empty, SetGUIStyle.SetFontStyle(username_fontsize, new Color(0.5058824f, 0.5450981f, 0.8313726f), FontStyle.Normal, true));
                                }

                                if (!info.isPlaying) {
                                    GUI.Label(new Rect(52 + j * 165, 134 + i * 188, 13, 14), string.Empty, "ready_indesktop");
                                }

                                break;
                            //桌子右下角的5点钟位置玩家的头像，按钮，准备图标
                            case 2:
                                if (info.sex) {
                                    if (GUI.Button(new Rect(67 + j * 165, 147 + i * 188, 34, 34), string.Empty, "table_boy")) {
                                        if (GlobalClass.CurrentRoomInfo.bMatchRoom) {
                                            return;
                                        }
                                        hrnav.GetDetialInfo(info.name);
                                    }
                                }
                                else {
                                    if (GUI.Button(new Rect(67 + j * 165, 147 + i * 188, 34, 34), string.Empty, "table_girl")) {
                                        if (GlobalClass.CurrentRoomInfo.bMatchRoom) {
                                            return;
                                        }
                                        hrnav.GetDetialInfo(info.name);
                                    }
                                }


                                if (info.vip > 0) {
                                    GUI.Label(new Rect(59 + j * 165, 130 + i * 188, 60, 40), info.name + string.Empty, vipMoneyStyle);
                                } else {
                                    GUI.Label(new Rect(59 + j * 165, 130 + i * 188, 60, 40), info.name + string.Empty, SetGUIStyle.SetFontStyle(username_fontsize, new Color(0.5058824f, 0.5450981f, 0.8313726f), FontStyle.Normal, true));
                                }

                                if (!info.isPlaying) {
                                    GUI.Label(new Rect(98 + j * 165, 168 + i * 188, 13, 14), string.Empty, "ready_indesktop");
                                }
                                break;
                            //桌子右下角的7点钟位置玩家的头像，按钮，准备图标
                            case 3:
                                if (info.sex) {
                                    if (GUI.Button(new Rect(112 + j * 165, 115 + i * 188, 34, 34), string.Empty, "table_boy")) {
                                        if (GlobalClass.CurrentRoomInfo.bMatchRoom) {
                                            return;
                                        }
                                        hrnav.GetDetialInfo(info.name);
                                    }
                                }
                                else {
                                    if (GUI.Button(new Rect(112 + j * 165, 115 + i * 188, 34, 34), string.Empty, "table_girl")) {
                                        if (GlobalClass.CurrentRoomInfo.bMatchRoom) {
                                            return;
                                        }
                                        hrnav.GetDetialInfo(info.name);
                                    }
                                }

                                if (info.vip > 0) {
                                    GUI.Label(new Rect(104 + j * 165, 98 + i * 188, 60, 40), info.name + string.Empty, vipMoneyStyle);
                                } else {
                                    GUI.Label(new Rect(104 + j * 165, 98 + i * 188, 60, 40), info.name + string.Empty, SetGUIStyle.SetFontStyle(username_fontsize, new Color(0.5058824f, 0.5450981f, 0.8313726f), FontStyle.Normal, true));
                                }
                                if (!info.isPlaying) {
                                    GUI.Label(new Rect(143 + j * 165, 136 + i * 188, 13, 14), string.Empty, "ready_indesktop");
                                }

                                break;
                            //桌子右下角的9点钟位置玩家的头像，按钮，准备图标
                            case 4:
                                if (info.sex) {
                                    if (GUI.Button(new Rect(113 + j * 165, 65 + i * 188, 34, 34), string.Empty, "table_boy")) {
                                        if (GlobalClass.CurrentRoomInfo.bMatchRoom) {
                                            return;
                                        }
                                        hrnav.GetDetialInfo(info.name);
                                    }
                                }
                                else {
                                    if (GUI.Button(new Rect(113 + j * 165, 65 + i * 188, 34, 34), string.Empty, "table_girl")) {
                                        if (GlobalClass.CurrentRoomInfo.bMatchRoom) {
                                            return;
                                        }
                                        hrnav.GetDetialInfo(info.name);
                                    }
                                }


                                if (info.vip > 0) {
                                    GUI.Label(new Rect(105 + j * 165, 48 + i * 188, 60, 40), info.name + string.Empty, vipMoneyStyle);
                                } else {
                                    GUI.Label(new Rect(105 + j * 165, 48 + i * 188, 60, 40), info.name + string.Empty, SetGUIStyle.SetFontStyle(username_fontsize, new Color(0.5058824f, 0.5450981f, 0.8313726f), FontStyle.Normal, true));
                                }
                                if (!info.isPlaying) {
                                    GUI.Label(new Rect(144 + j * 165, 86 + i * 188, 13, 14), string.Empty, "ready_indesktop");
                                }

                                break;
                        }
                    }
                }
            }
            
        }
       
        // Closes the scroll view opened before the loops.
        GUI.EndScrollView();
    }


    /// <summary>
    /// 坐桌的结果
    /// </summary>
    /// <param name="message"></param>
    public void JoinDeskResult(object message) {
        // The message arrives as raw bytes and is parsed into the join-result struct before
        // anything is read.
        MessageStruct.JoinGameDeskResult data = DataParse.AnalysisData<MessageStruct.JoinGameDeskResult>((byte[])message);
        // The numeric result is cast to the error enum; values with no enum member still compare
        // and print as numbers.
        RoomDeskID.JoinDeskError result = (RoomDeskID.JoinDeskError)data.result;
        // Only the success member leads into the game; every other code shows a dialog.
        if (result == RoomDeskID.JoinDeskError.成功坐下) {
            // Looks up the desk by DeskID in GlobalClass.RoomDeskList; List.Find yields null if
            // the desk is not listed, and that null becomes the current desk.
            ClientDeskInfo deskInfo = GlobalClass.RoomDeskList.Find(delegate (ClientDeskInfo item) { return item.DeskID == data.deskId; });
            GlobalClass.CurrenDeskInfo = deskInfo;
            // The coroutine is started by name, so the string must match the JoinRoom method
            // exactly.
            StartCoroutine("JoinRoom");
        } else {
            // Clearing the flag brings the join buttons back in ShowDesktopsList so another desk
            // can be chosen.
            IsJoinDeskIng = false;
            MessageBufferStruct bufStruct = new MessageBufferStruct();
            bufStruct.MsgType = MsgDialogType.Infomation;
            // Result 65 means someone at the desk has blacklisted the player, and 53 means a
            // player with the same IP is already seated, as the messages say.
            if (data.result == 65) {
                bufStruct.Msg = "对不起，本桌有玩家将您加入了黑名单，请选择其它桌就座。";
            } else if (data.result == 53) {
                bufStruct.Msg = "此桌已有相同IP玩家，请选择其他游戏桌！";
            } else {
                // Any other failure shows the enum member name, or the bare number when it has no
                // member.
                bufStruct.Msg = result.ToString();
            }
            // Failures are reported through the shared message box queue like the blacklist
            // prompt.
            GlobalClass.MsgBox.AddToBuffer(bufStruct);
        }
    }

    /// <summary>
    /// Runs after a successful join: creates the loader, lets it load in its own coroutine, and
    /// polls the global loaded flag.
    /// </summary>
    IEnumerator JoinRoom() {
        // Assigning GameRes here is what makes ShowLoading start drawing the loading screen.
        GameRes = new AssetsLoader.MJokerRes();
        Debug.Log("=====JoinRoom============");
        StartCoroutine(GameRes.Load());
        // Polls every 0.1 seconds; if the flag never becomes true the scene never changes.
        while (!GlobalClass.LoadMJokerRes) {
            yield return new WaitForSeconds(0.1f);
        }
        // Loads the game scene directly once the resources report done.
        Application.LoadLevel("MagicJoker");
    }

    /// <summary>
    /// Draws the loading screen while GameRes is loading and switches level once
    /// GlobalClass.LoadMJokerRes is set.
    /// </summary>
    public override void ShowLoading() {
        // Before a successful join GameRes is null and nothing is drawn.
        if (GameRes != null) {
            if (!GlobalClass.LoadMJokerRes) {
                int count = (int)(GameRes.LoadingProgress * 8);
                    GUI.contentColor = Color.white;
                    // Covers a 1024 by 768 screen with a loading frame whose key is "loading_0"
                    // followed by the inherited index value.
                    GUI.DrawTexture(new Rect(0, 0, 1024, 768), AssetsLoader.LoadingRes.images["loading_0" + index] as Texture);
            } else {
                // Reached on any pass after loading finishes, so this and JoinRoom can both ask
                // for a level change.
                LoadGameLevel();
            }
        }
    }
    private void LoadGameLevel() {
        // Turns on the global heartbeat flag before leaving the room scene.
        GlobalClass.IsStartHeartSend = true;
        GlobalClass.LoadLevelName = "MagicJoker";
        // Records "MagicJoker" as the target level and then opens the MJ_Loading scene instead.
        Application.LoadLevel("MJ_Loading");
    }
    #endregion
}
