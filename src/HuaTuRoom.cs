/*
 * Runs the lobby screen of a game room whose desks each have two seats. RoomDeskInfo decodes the
 * server's desk list into GlobalClass.RoomDeskList and marks each known user's desk, seat and
 * ready state in GlobalClass.RoomUsersList. ShowDesktopsList then redraws the desk grid from those
 * two lists on every GUI call and sends a join request when a free seat is clicked. JoinDeskResult
 * handles the server's answer: on success it makes the GameRes object that ShowLoading waits on,
 * then LoadGameLevel switches scenes; on failure it clears IsJoinDeskIng and queues an error
 * message.
 */
using System;
using UnityEngine;
using System.Collections;
using static AssetsLoader;
using System.Collections.Generic;

//画图房间页面逻辑
public class HuaTuRoom : RoomParent
{
    HTRes GameRes;

    public HuaTuRoom ()
    {
    }

    public override void  Awake ()
    {
        // Adds no setup of its own; all initialisation comes from RoomParent.Awake.
        base.Awake ();

    }

    //重写房间列表清单信息
    public override void  OnRoomList (Hashtable roomList)
    {
        // Leaves list handling entirely to the base class and only adds a log line.
        base.OnRoomList (roomList);

        Debug.Log ("===重写OnRoomList====重写OnRoomList===========");
    }
    //重写回到房间的桌子信息
    public override void  RoomDeskInfo (object message)
    {
        // The desk list is rebuilt from scratch on every update, so desks missing from a new
        // message disappear from the grid.
        GlobalClass.RoomDeskList.Clear ();

        List<MessageStruct.YNHTDeskInfo> deskList = DataParse.ByteListToStructList<MessageStruct.YNHTDeskInfo> ((byte[])message);
        foreach (MessageStruct.YNHTDeskInfo item in deskList) {

            // The rest of this class treats UserList as two seats, indices 0 and 1.
            ClientDeskInfo tempDesk = new ClientDeskInfo (2);
            tempDesk.DeskID = item.deskId;
            tempDesk.deskPwd = item.deskPwd;
            tempDesk.deskStatus = item.deskStatus;
            tempDesk.moneylimi = item.moenylimi;

            // The wire fields are bytes: only the value 1 turns a flag on, and any other value
            // turns it off.
            if (item.bJiaBei == 1)
                tempDesk.bJiabei = true;
            else
                tempDesk.bJiabei = false;

            if (item.isGuiBin == 1)
                tempDesk.guiBin = true;
            else
                tempDesk.guiBin = false;

            // new char[1] holds a single '\0', so this trims the NUL padding of the fixed-size
            // char array on both ends.
            string cRs_sDeskUser = new string (item.deskPlayersInfo).Trim (new char[1]);
            Debug.Log ("strDeskUser:" + cRs_sDeskUser.Length + "====" + cRs_sDeskUser);

            // An empty player string leaves every seat on this desk null.
            if (!string.IsNullOrEmpty (cRs_sDeskUser))
            {
                // The string is a run of "seat,userId,status;" records ending in ';'. That last
                // character is dropped before splitting, so no empty record results. Example:
                // "0,123,3;1,456,0;" becomes ["0,123,3", "1,456,0"].
                string[] strUsers = cRs_sDeskUser.Substring (0, cRs_sDeskUser.Length - 1).Split (new char[] {
                    ';'
                });
                foreach (string strSingleUser in strUsers)
                {
                    string[] userInfo = strSingleUser.Split (new char[] {
                        ','
                    });


                    // Matches on the user ID in the second field. int.Parse runs again for each
                    // user compared, and it throws if the field is not a number.
                    UserInfo info = GlobalClass.RoomUsersList.Find (user => {
                        return user.UserID == int.Parse (userInfo [1]);
                    });
                    // Players the client does not know from RoomUsersList are skipped, so their
                    // seat stays null.
                    if (info == null)
                        continue;
                    info.DeskNumber = item.deskId;
                    // Only status "3" counts as ready; every other value clears the flag.
                    info.IsReady = userInfo [2] == "3" ? true : false;
                    info.DeskIndex = (DeskPosition)int.Parse (userInfo [0]);
                    // The same UserInfo object is shared by RoomUsersList and the desk's seat
                    // list, so later changes to the user show up in both.
                    tempDesk.UserList [int.Parse (userInfo [0])] = info;
                }
            }

            // Any entry equal to the new desk under ClientDeskInfo's equality is removed first, so
            // at most one such entry is added per pass.
            if (GlobalClass.RoomDeskList.Contains (tempDesk))
            {
                GlobalClass.RoomDeskList.Remove (tempDesk);
            }
            GlobalClass.RoomDeskList.Add (tempDesk);
        }
        flg = false;

        MessageBufferStruct mbs = new MessageBufferStruct ();
        mbs.MsgType = MsgDialogType.Infomation;
        // The notice tells the player that each finished game costs at least the room's Tax in
        // gold. It is queued again after every desk list update.
        mbs.Msg = "在本游戏房间中，每局游戏结束后您将至少消耗" + GlobalClass.CurrentRoomInfo.Tax + "金币";
        mbs.ZheZhao = 2;
        GlobalClass.MsgBox.AddToBuffer (mbs);
    }

    /// <summary>
    /// This is immediate-mode GUI code. Every call redraws the whole grid, and GUI.Button returns
    /// true only during the event in which it was clicked.
    /// </summary>
    protected override void  ShowDesktopsList ()
    {
        if (GlobalClass.CurrentRoomInfo.bMatchRoom)
            return;

        if (GlobalClass.CurrentHallState != CurrentState.DeskSelect || GlobalClass.CurrentRoomInfo == null)
            return;

        // With exactly one entry in AllRoomList, no desks are drawn.
        if (AllRoomList.Count == 1) {
            return;
        }

        int TotalDesk = GlobalClass.RoomDeskList.Count;
        int row = 4;
        // This is the row count, rounded up. Example: 10 desks gives 10/4 = 2 plus 1 for the
        // remainder, so 3 rows, and the scroll content is 200 * (3 + 1) = 800 pixels tall.
        int line = TotalDesk / 4 + (TotalDesk % 4 == 0 ? 0 : 1);

        Common.ScrollBackGround(new Rect(681, 267, 23, 468), CoomonRes.images["table_scroll"] as Texture2D);
        deskScrollPosition = GUI.BeginScrollView(new Rect(16, 267, 685, 468),
                                                 deskScrollPosition, new Rect(0, 8, 667, 200 * (line + 1)));

        // This value is the first argument to SetFontStyle for every nickname label, while the
        // desk number label uses 12.
        int iIndex = 13;

        //绘制桌子列表
        for (int l = 0; l < line; l++)
        {

            for (int c = 0; c < row; c++)
            {
                // DeskNum is 1-based for display, and the desk IDs and user DeskNumber are
                // 0-based. Example: row l = 1, column c = 2 gives DeskNum 7, which is desk ID 6.
                // It is a member field, not a local, so a later value can replace it.
                DeskNum = l * 4 + 1 + c;
                if (DeskNum >= TotalDesk + 1)
                    break;

                List<UserInfo> tempUsers = GlobalClass.RoomUsersList.FindAll(item => {
                    return item.DeskNumber == DeskNum - 1;
                });

                bool IsHaveVIPUser = false;
                foreach (UserInfo ui in tempUsers) {
                    // Only an IsVIP value of 3 switches the desk to the yellow style variants,
                    // while the nickname colour below uses IsVIP > 0.
                    if (ui.IsVIP == 3) {
                        IsHaveVIPUser = true;
                        break;
                    }
                }

                // desk is used below without a null check, so this expects every ID from 0 to
                // TotalDesk - 1 to be in RoomDeskList.
                ClientDeskInfo desk = GlobalClass.RoomDeskList.Find(item => {
                    return item.DeskID == (byte)(DeskNum - 1);
                });

                // With fewer than two seated users a seat is open, so a sit button may be drawn.
                // With two or more, only the grey button is shown.
                if (tempUsers.Count < 2)
                {
                    //桌子切割没人，有人等待玩，禁止
                    if (tempUsers.Count == 0) {
                        GUI.Label(new Rect(8 + c * 164, 13 + l * 188, 159, 184), string.Empty, GameSkin.GetStyle("emptyDesk"));
                    } else {
                        if (!IsHaveVIPUser) {
                            GUI.Label(new Rect(8 + c * 164, 13 + l * 188, 159, 184), string.Empty, GameSkin.GetStyle("waiting"));
                        } else {
                            // A plain string style is looked up in the active GUI.skin through
                            // GUIStyle's implicit conversion, not in GameSkin.
                            GUI.Label(new Rect(8 + c * 164, 13 + l * 188, 159, 184), string.Empty, "waiting_huang");
                        }
                    }

                    //未连接其它服务器 并且 未再入桌中
                    if (!IsConnectIngAnotherServer && !IsJoinDeskIng && !GlobalClass.CurrentRoomInfo.bMatchRoom)
                    {
                        if (GUI.Button(new Rect (63 + c * 165, 108 + l * 188, 50, 25), string.Empty, "cone_btn4"))
                        {
                            string badUserName = string.Empty;
                            byte backdeskID = (byte)(DeskNum - 1);

                            // Checks both seats and keeps the nickname of the first occupant who
                            // is on the player's blacklist.
                            for (int i = 0; i < 2; i++)
                            {
                                if (desk.UserList [i] != null)
                                {
                                    if (GlobalClass.MyBlackList.Exists(item => { return item.userId == desk.UserList[i].UserID; })) {
                                        badUserName = desk.UserList [i].NickName;
                                        break;
                                    }
                                }
                            }

                            if (!badUserName.Equals(string.Empty))
                            {
                                MessageBufferStruct mbs = new MessageBufferStruct ();
                                mbs.MsgType = MsgDialogType.Question;
                                mbs.Msg = badUserName + "是您的黑名单用户，您是否要坐在此桌？";

                                // Cancelling the question does nothing, so the player stays
                                // unseated.
                                mbs.MsgEscCallBack = () => {

                                };

                                // The callback runs later, after the dialog is answered. It
                                // therefore uses backdeskID, fixed at click time, rather than the
                                // DeskNum field, which the drawing loop keeps overwriting.
                                mbs.MsgOKCallback = () => {
                                    if (ChatWindow.ShowLabaWindow)
                                        return;

                                    // Seat 0 is chosen if it is empty or its occupant is not among
                                    // the users currently found at this desk; otherwise seat 1 is
                                    // checked. If neither qualifies, ss stays -1, which the
                                    // unchecked cast below sends as 255.
                                    int ss = -1;
                                    if (desk.UserList [0] == null || !tempUsers.Contains(desk.UserList [0])) {
                                        ss = 0;
                                    } else if (desk.UserList [1] == null || !tempUsers.Contains(desk.UserList [1])) {
                                        ss = 1;
                                    }



                                    MessageStruct.JoinDesk joindesk = new MessageStruct.JoinDesk ();
                                    joindesk.deskId = backdeskID;
                                    joindesk.lookMode = 0;
                                    joindesk.station = (byte)ss;
                                    joindesk.quickJoin = 0;
                                    joindesk.password = "sqgam".ToCharArray ();
                                    joindesk.moenylimi = 1;

                                    // On a guiBin desk with deskPwd 1, the password window is
                                    // opened instead of joining directly.
                                    if (desk.guiBin && desk.deskPwd == 1) {
                                        BPaswindow = true;
                                        return;
                                    }
                                    Joindesk (joindesk);
                                };
                                GlobalClass.MsgBox.AddToBuffer(mbs);
                            } else {
                                // While the ChatWindow.ShowLabaWindow window is open, a click on
                                // the sit button does nothing.
                                if (ChatWindow.ShowLabaWindow)
                                {
                                    Debug.Log ("------------------");
                                    return;
                                }

                                // Chooses the seat the same way as the confirmation callback, but
                                // runs right away, so reading DeskNum directly here still gives
                                // this desk.
                                int ss = -1;
                                if (desk.UserList [0] == null || !tempUsers.Contains(desk.UserList [0]))
                                {
                                    ss = 0;
                                } else if (desk.UserList [1] == null || !tempUsers.Contains(desk.UserList [1]))
                                {
                                    ss = 1;
                                }

                                MessageStruct.JoinDesk joindesk = new MessageStruct.JoinDesk ();
                                joindesk.deskId = (byte)(DeskNum - 1);
                                Debug.Log ("==========joindesk.deskId=" + joindesk.deskId);
                                joindesk.lookMode = 0;
                                joindesk.station = (byte)ss;
                                joindesk.quickJoin = 0;
                                joindesk.password = "sqgam".ToCharArray ();
                                joindesk.moenylimi = 1;

                                // This direct path opens the password window for any non-zero
                                // deskPwd on a guiBin desk.
                                if (desk.guiBin && desk.deskPwd != 0) {
                                    BPaswindow = true;
                                    return;
                                }
                                Joindesk (joindesk);
                            }
                        }
                    }
                    else
                    {
                        GUI.Label(new Rect(63 + c * 165, 108 + l * 188, 50, 25), string.Empty, "cone_btngry");
                    }


                }
                else
                {
                    // Picks the style name. Waiting is the default, the yellow variant applies
                    // when an IsVIP 3 user is present, and deskStatus 1 switches to the playing
                    // variants.
                    string texname = "waiting";
                    if (IsHaveVIPUser) {
                        texname = "waiting_huang";
                    }
                    if (desk.deskStatus == 1)
                    {
                        if (IsHaveVIPUser) {
                            texname = "playing_huang";
                        } else {
                            texname = "playing";
                        }
                    }

                    // The yellow styles come from the active GUI.skin by name, and the others from
                    // GameSkin.
                    if (IsHaveVIPUser) {
                        GUI.Label(new Rect(8 + c * 164, 13 + l * 188, 159, 184), string.Empty, texname);
                    } else {
                        GUI.Label(new Rect(8 + c * 164, 13 + l * 188, 159, 184), string.Empty, GameSkin.GetStyle(texname));
                    }

                    //桌子两个人，禁止再次点击坐下
                    GUI.Label(new Rect(63 + c * 165, 108 + l * 188, 50, 25), string.Empty, "cone_btngry");
                }

                //输出每个玩家信息
                foreach (UserInfo ui in tempUsers)
                {
                    // Looks up the desk again for each user. deskStatus 1 counts as playing, which
                    // hides the ready marker.
                    bool isDeskPlaying = GlobalClass.RoomDeskList.Find (item => {
                        return item.DeskID == ui.DeskNumber;
                    }).deskStatus == 1 ? true : false;

                    // DeskIndex 0 draws on the left (x 25) and 1 on the right (x 116). Any other
                    // value draws nothing for that user.
                    switch ((int)ui.DeskIndex)
                    {
                    case 0: // 玩家A
                        {
                            if (ui.Sex == true) //男
                            {
                                if (GUI.Button(new Rect(25 + c * 165, 75 + l * 188, 34, 34), string.Empty, "table_boy"))
                                {
                                    // In a match room, clicking an avatar returns from the whole
                                    // drawing method instead of opening details.
                                    if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                                        return;
                                    hrnav.GetDetialInfo (ui.NickName);
                                }
                            } else {
                                if (GUI.Button(new Rect(25 + c * 165, 75 + l * 188, 34, 34), string.Empty, "table_girl"))
                                {
                                    if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                                        return;
                                    hrnav.GetDetialInfo (ui.NickName);
                                }
                            }

                            // In match rooms real nicknames are hidden and fixed "Player A" or
                            // "Player B" labels are shown, still coloured by VIP state.
                            if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
                            {
                                // Any IsVIP above 0 makes the name red; others use a blue-grey of
                                // RGB 129, 138, 212.
                                if (ui.IsVIP > 0) {
                                    GUI.Label(new Rect(17 + c * 164, 49 + l * 188, 55, 40), ui.NickName + string.Empty, 
                                              SetGUIStyle.SetFontStyle(iIndex, Color.red, FontStyle.Normal, true));
                                } else {
                                    GUI.Label(new Rect(17 + c * 164, 49 + l * 188, 55, 40), ui.NickName + string.Empty, 
                                              SetGUIStyle.SetFontStyle(iIndex, new Color(129f / 255f, 138f / 255f, 212f / 255f), FontStyle.Normal, true));
                                }
                            } else {
                                if (ui.IsVIP > 0) {
                                    GUI.Label(new Rect(17 + c * 164, 49 + l * 188, 55, 40), "玩家A", 
                                              SetGUIStyle.SetFontStyle(iIndex, Color.red, FontStyle.Normal, true));
                                } else {
                                    GUI.Label(new Rect(17 + c * 164, 49 + l * 188, 55, 40), "玩家A", 
                                              SetGUIStyle.SetFontStyle(iIndex, new Color(129f / 255f, 138f / 255f, 212f / 255f), FontStyle.Normal, true));
                                }
                            }
                            if (ui.IsReady == true && isDeskPlaying == false) // 准备标志
                            {
                                GUI.Label(new Rect(58 + c * 165, 84 + l * 188, 13, 14), string.Empty, "ready_indesktop");
                            }
                        }
                        break;
                    case 1: // 玩家B
                        {
                            if (ui.Sex == true) //男
                            {
                                if (GUI.Button(new Rect(116 + c * 165, 75 + l * 188, 34, 34), string.Empty, "table_boy"))
                                {
                                    if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                                        return;
                                    hrnav.GetDetialInfo (ui.NickName);
                                }
                            } else {
                                if (GUI.Button(new Rect(116 + c * 165, 75 + l * 188, 34, 34), string.Empty, "table_girl"))
                                {
                                    if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                                        return;
                                    hrnav.GetDetialInfo (ui.NickName);
                                }
                            }
                            if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
                            {
                                if (ui.IsVIP > 0) {
                                    GUI.Label(new Rect(90 + c * 164, 49 + l * 188, 55, 40), ui.NickName + string.Empty, 
                                              SetGUIStyle.SetFontStyle(iIndex, Color.red, FontStyle.Normal, true));
                                } else {
                                    GUI.Label(new Rect(90 + c * 164, 49 + l * 188, 55, 40), ui.NickName + string.Empty, 
                                              SetGUIStyle.SetFontStyle(iIndex, new Color(129f / 255f, 138f / 255f, 212f / 255f), FontStyle.Normal, true));
                                }
                            } else {
                                if (ui.IsVIP > 0) {
                                    GUI.Label(new Rect(90 + c * 164, 49 + l * 188, 55, 40), "玩家B", 
                                              SetGUIStyle.SetFontStyle(iIndex, Color.red, FontStyle.Normal, true));
                                } else {
                                    GUI.Label(new Rect(90 + c * 164, 49 + l * 188, 55, 40), "玩家B", 
                                              SetGUIStyle.SetFontStyle(iIndex, new Color(129f / 255f, 138f / 255f, 212f / 255f), FontStyle.Normal, true));
                                }
                            }
                            if (ui.IsReady == true && isDeskPlaying == false) // 准备标志
                            {
                                GUI.Label(new Rect(102 + c * 165, 84 + l * 188, 13, 14), string.Empty, "ready_indesktop");
                            }
                        }
                        break;
                    }
                }

                if (desk.deskStatus == 1)
                {
                    // Desk numbers are padded to two digits, so 7 shows as "07". They are white
                    // while the desk is playing and grey otherwise.
                    GUI.Label(new Rect(25 + c * 163, 23 + l * 188, 155, 190), DeskNum.ToString().PadLeft(2, '0'),
                              SetGUIStyle.SetFontStyle(12, Color.white, FontStyle.Bold
                                                      ));
                } else {
                    GUI.Label(new Rect(25 + c * 163, 23 + l * 188, 155, 190), DeskNum.ToString().PadLeft(2, '0'),
                              SetGUIStyle.SetFontStyle(12, new Color(120f / 255f, 120f / 255f, 120f / 255f), FontStyle.Bold
                                                      ));
                }
                //比赛房间特殊标志
                if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                    GUI.Label(new Rect(8 + c * 164, 13 + l * 188, 158, 183), string.Empty, "match_table");

                //加倍IP防作弊
                if (desk.bJiabei)
                {
                    // The bJiabei icon takes priority over the guiBin icon below, so a desk shows
                    // this same icon in one position only.
                    GUI.Label(new Rect (122 + c * 165, 24 + l * 188, 14, 14), string.Empty, "VIPguibinjiabei");
                }
                //密码
                if (desk.deskPwd == 1)
                {
                    // Only deskPwd exactly 1 shows the lock icon.
                    GUI.Label(new Rect (141 + c * 165, 23 + l * 188, 12, 15), string.Empty, "VIPpasicon");
                }
                //防作弊归并标志
                if (desk.guiBin && !desk.bJiabei)
                {
                    GUI.Label(new Rect (102 + c * 165, 23 + l * 188, 16, 16), string.Empty, "VIPguibinjiabei");
                }
            }
        }
        GUI.EndScrollView();
    }

    public override void  ShowLoading ()
    {

        // Nothing is drawn until JoinDeskResult has created GameRes.
        if (GameRes != null)
        {

            // Keeps drawing the full-screen 1024 by 768 loading frame until
            // GlobalClass.LoadYanBianHuaTuRes is true. After that, each call goes to
            // LoadGameLevel.
            if (!GlobalClass.LoadYanBianHuaTuRes)
            {
                int i = (int)(GameRes.LoadingProgress * 8);

                GUI.contentColor = Color.white;
                GUI.DrawTexture(new Rect(0, 0, 1024, 768), LoadingRes.images["loading_0" + index.ToString()] as Texture);
            } else {
                LoadGameLevel();
            }

            Debug.Log("=======huatu ===加载资源====");
        }


    }

    //接收回到房间通知
    public void JoinDeskResult (object message)
    {
        // Decodes the raw bytes into the join result struct and casts its numeric result to the
        // JoinDeskError enum.
        MessageStruct.JoinGameDeskResult joindeskResult = DataParse.AnalysisData<MessageStruct.JoinGameDeskResult> ((byte[])message);

        RoomDeskID.JoinDeskError joinDeskResult = (RoomDeskID.JoinDeskError)joindeskResult.result;
        Debug.Log ("画图入桌结果：" + joinDeskResult.ToString ());
        if (joinDeskResult == RoomDeskID.JoinDeskError.成功坐下)
        {
            // Records the joined desk as the current desk before the game scene is loaded.
            ClientDeskInfo clientDesk = GlobalClass.RoomDeskList.Find(item => {
                return item.DeskID == joindeskResult.deskId;
            });
            GlobalClass.CurrenDeskInfo = clientDesk;
            GameRes = new HTRes();

            // If resources are not loaded yet, the load runs as a coroutine and ShowLoading waits
            // on it. If they are already loaded, the scene switches at once.
            if (!GlobalClass.LoadYanBianHuaTuRes)
            {
                flag = false;
                StartCoroutine(GameRes.Load());
            }
            else
            {
                LoadGameLevel();
            }
        } else {
            // Clearing this flag lets the sit buttons appear again on the next GUI pass.
            IsJoinDeskIng = false;

            MessageBufferStruct mbs = new MessageBufferStruct ();
            mbs.MsgType = MsgDialogType.Infomation;
            // Codes 65 and 53 get specific texts: a player at the desk has blacklisted you, or a
            // player with the same IP is already seated. Any other code shows the enum name.
            if (joindeskResult.result == 65) {
                mbs.Msg = "对不起，本桌有玩家将您加入了黑名单，请选择其它桌就座。";
            } else if (joindeskResult.result == 53) {
                mbs.Msg = "此桌已有相同IP玩家，请选择其他游戏桌！";
            } else {
                mbs.Msg = joinDeskResult.ToString();
            }
            GlobalClass.MsgBox.AddToBuffer(mbs);
        }
    }

    void LoadGameLevel()
    {
        //开启发心跳开关
        GlobalClass.IsStartHeartSend = true;
        // The target scene name is stored before the MJ_Loading scene is loaded, so code running
        // in that scene can read it.
        GlobalClass.LoadLevelName = "HuaTuMain";
        Application.LoadLevel("MJ_Loading");
        
        Debug.Log("=======huatu ===跳转游戏场景====");
    }

    string ParSubString(string str)
    {
        // Names longer than 10 UTF-16 characters are cut to 10 and get ".." added. Example: a
        // 12-character name shows its first 10 characters followed by "..".
        if (str.Length > 10)
        {
            return str.Substring(0, 10) + "..";
        }
        return str;
    }
}
