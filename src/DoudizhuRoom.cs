/*
 * Draws the Doudizhu desk-selection lobby as a scrolling grid of three-seat tables and handles the
 * player's request to sit down and the server's reply. A click in ShowDesktopsList builds a
 * JoinDesk message and passes it to Joindesk. The server's answer arrives in JoinDeskResult, which
 * records the chosen desk and creates GameRes. It then either starts loading the game resources in
 * a coroutine or goes straight to LoadGameLevel. While GameRes exists and GlobalClass.LoadDdzRes
 * is false, ShowLoading draws a full-screen loading image, and it calls LoadGameLevel once that
 * flag turns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Timers;

public class DoudizhuRoom : RoomParent
{
    /// <summary>
    /// Stays null until a successful join, so ShowLoading draws nothing before then; each
    /// successful join replaces it with a fresh instance.
    /// </summary>
    AssetsLoader.DouDiZhuRes GameRes;

    static MessageDialog.QuestionMsgCancelDelegate wf;

    public DoudizhuRoom()
	{

	}
    public override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Runs inside OnGUI-style immediate mode, so the whole grid is rebuilt and every button is
    /// polled on each GUI pass.
    /// </summary>
    protected override void ShowDesktopsList()
    {
        // Only draws in desk-select state for a non-match room, and the null check on
        // CurrentRoomInfo must come before reading bMatchRoom.
        if (GlobalClass.CurrentHallState != CurrentState.DeskSelect || GlobalClass.CurrentRoomInfo == null || GlobalClass.CurrentRoomInfo.bMatchRoom)
            return;

        if (AllRoomList.Count == 1)
            return;

        // Rows are rounded up, so 10 desks give 10 / 4 = 2 plus 1 for the remainder, making 3
        // rows.
        int DeskCount = GlobalClass.RoomDeskList.Count;

        int LineCount = DeskCount / 4 + ((DeskCount % 4 == 0) ? 0 : 1);
        //每行4个桌子
        int ColCount = 4;
        Common.ScrollBackGround(new Rect(681, 267, 23, 468), AssetsLoader.CoomonRes.images["table_scroll"] as Texture2D);
        // The content height is 200 per row plus one spare row, which leaves room to scroll past
        // the last 188-pixel row.
        deskScrollPosition = GUI.BeginScrollView(new Rect(16, 267, 685, 468), deskScrollPosition, new Rect(0, 8, 667, 200 * (LineCount + 1)));
        int fontSize = 13;
        for (int i = 0; i < LineCount; i++)
        {
            for (int j = 0; j < ColCount; j++)
            {
                // DeskNum is 1-based for display, and DeskNum - 1 is the desk ID used in every
                // lookup and message. With 10 desks, row 2 column 1 gives 10 and column 2 gives
                // 11, which triggers the break below.
                DeskNum = i * 4 + 1 + j;
                if (DeskNum == DeskCount + 1)
                    break;

                // The users drawn on a desk come from the room user list, matched by DeskNumber,
                // not from the desk's own UserList.
                List<UserInfo> tempUsers = GlobalClass.RoomUsersList.FindAll(item => item.DeskNumber == DeskNum - 1);
                // Set when any seated user has IsVIP equal to 3; the desk then uses the *_huang
                // style names instead of the GameSkin styles.
                bool bHuangMenDesk = false;
                foreach (UserInfo per in tempUsers)
                {
                    if (per.IsVIP == 3)
                    {
                        bHuangMenDesk = true;
                        break;
                    }
                }
                ClientDeskInfo desk = GlobalClass.RoomDeskList.Find(item => item.DeskID == (byte)(DeskNum - 1));

                // A desk with fewer than three room users counts as joinable; three or more get
                // the occupied or playing picture and a grey seat button.
                if (tempUsers.Count < 3)
                {
                    if (tempUsers.Count == 0)
                        GUI.Label(new Rect(7.0f + j * 164, 13.0f + i * 188, 159, 184), string.Empty, GameSkin.GetStyle("empty_3p"));
                    else if (bHuangMenDesk)
                        GUI.Label(new Rect(7.0f + j * 164, 13.0f + i * 188, 159, 184), string.Empty, "waiting_huang_3p");
                    else
                        GUI.Label(new Rect(7.0f + j * 164, 13.0f + i * 188, 159, 184), string.Empty, GameSkin.GetStyle("waiting_3p"));

                    // The join button is hidden behind an inert label of the same style while a
                    // server switch or a join request is pending, which stops double requests.
                    if (IsConnectIngAnotherServer == false && IsJoinDeskIng == false)
                    {

                        if (GUI.Button(new Rect(62.0f + j * 165, 114.0f + i * 188, 50, 25), string.Empty, "cone_btn4"))
                        {
                            // Only the first three entries of desk.UserList are checked against
                            // the player's blacklist, and the first match's nickname is used in
                            // the prompt.
                            string blackUser = string.Empty;
                            byte backdeskID = (byte)(DeskNum - 1);
                            for (int k = 0; k < 3; k++)
                            {
                                if (desk.UserList[k] != null && GlobalClass.MyBlackList.Exists(item => item.userId == desk.UserList[k].UserID))
                                {
                                    blackUser = desk.UserList[k].NickName;
                                    break;
                                }
                            }

                            // When a blacklisted player sits here, the join is deferred to the OK
                            // callback of a queued question dialog; cancelling does nothing.
                            if (!blackUser.Equals(string.Empty))
                            {
                                MessageBufferStruct var = new MessageBufferStruct();
                                var.MsgType = MsgDialogType.Question;
                                var.Msg = blackUser + "是您的黑名单用户，您是否要坐在此桌？";
                                var.MsgEscCallBack = delegate() { };
                                // The callback captures desk, tempUsers and backdeskID from this
                                // pass, so it acts on the state as it was when the button was
                                // clicked.
                                var.MsgOKCallback = delegate()
                                {
                                    // If the laba chat window is open when OK is pressed, the join
                                    // is dropped silently.
                                    if (ChatWindow.ShowLabaWindow)
                                        return;

                                    // Picks the first seat that is empty or whose occupant is not
                                    // among this desk's room users. If no seat qualifies, app
                                    // stays -1, and the byte cast below turns that into 255.
                                    int app = -1;
                                    if (desk.UserList[0] == null || !tempUsers.Contains(desk.UserList[0]))
                                    {
                                        app = 0;
                                    }
                                    else if (desk.UserList[1] == null || !tempUsers.Contains(desk.UserList[1]))
                                    {
                                        app = 1;
                                    }
                                    else if (desk.UserList[2] == null || !tempUsers.Contains(desk.UserList[2]))
                                    {
                                        app = 2;
                                    }
                                    else if (desk.UserList[3] == null || !tempUsers.Contains(desk.UserList[3]))
                                    {
                                        app = 3;
                                    }
                                    MessageStruct.JoinDesk joindesk = new MessageStruct.JoinDesk();
                                    joindesk.deskId = backdeskID;
                                    joindesk.lookMode = (byte)0; //0坐下，1为旁观，2:匹配
                                    joindesk.station = (byte)app;
                                    joindesk.quickJoin = (byte)0;
                                    // The join request always carries five 'x' characters as the
                                    // password and quickJoin 0.
                                    joindesk.password = new char[5] { 'x', 'x', 'x', 'x', 'x' };
                                    ClientDeskInfo curMyIndeskInfo = new ClientDeskInfo(4);
                                    Joindesk(joindesk);
                                };
                                GlobalClass.MsgBox.AddToBuffer(var);
                            }
                            else
                            {
                                // Same seat choice as in the dialog callback: the lowest seat that
                                // is empty or held by someone not listed on this desk.
                                int chari = -1;
                                if (desk.UserList[0] == null ||!tempUsers.Contains(desk.UserList[0]))
                                {
                                    chari = 0;
                                }
                                else if (desk.UserList[1] == null || !tempUsers.Contains(desk.UserList[1]))
                                {
                                    chari = 1;
                                }
                                else if (desk.UserList[2] == null || !tempUsers.Contains(desk.UserList[2]))
                                {
                                    chari = 2;
                                }
                                else if (desk.UserList[3] == null || !tempUsers.Contains(desk.UserList[3]))
                                {
                                    chari = 3;
                                }

                                MessageStruct.JoinDesk joindesk = new MessageStruct.JoinDesk();
                                joindesk.deskId = (byte)(DeskNum - 1);
                                joindesk.lookMode = (byte)0; //0坐下，1为旁观，2:匹配
                                joindesk.station = (byte)chari;
                                joindesk.quickJoin = (byte)0;
                                joindesk.password = new char[5] { 'x', 'x', 'x', 'x', 'x' };
                                Joindesk(joindesk);
                            }
                        }
                    }
                    else
                    {
                        GUI.Label(new Rect(62.0f + j * 165, 114.0f + i * 188, 50, 25), string.Empty, "cone_btn4");
                    }
                }
                else
                {

                    // For an occupied desk, deskStatus 1 switches to the playing picture; any
                    // other status keeps the waiting picture.
                    string tempName = "waiting_3p";
                    if (bHuangMenDesk)
                        tempName = "waiting_huang_3p";

                    if (desk.deskStatus == 1)
                    {
                        if (bHuangMenDesk)
                            tempName = "playing_huang";
                        else
                            tempName = "playing";
                    }

                    if (bHuangMenDesk)
                        GUI.Label(new Rect(7.0f + j * 164, 13.0f + i * 188, 159, 184), string.Empty, tempName);
                    else
                        GUI.Label(new Rect(7.0f + j * 164, 13.0f + i * 188, 159, 184), string.Empty, GameSkin.GetStyle(tempName));
                    GUI.Label(new Rect(62.0f + j * 165, 114.0f + i * 188, 50, 25), string.Empty, "cone_btngry");
                }

                // Red style for VIP nicknames; non-VIP names are drawn with a fresh blue-grey
                // style built on each use.
                GUIStyle style = SetGUIStyle.SetFontStyle(fontSize, Color.red, FontStyle.Normal, true);

                foreach (UserInfo item in tempUsers)
                {
                    // DeskIndex picks the avatar position: 0 at the top of the table, 1 at the
                    // lower right and 2 at the lower left. Any other index draws nothing.
                    switch ((int)item.DeskIndex)
                    {
                        case 0:
                            // Sex true shows the boy avatar and false the girl avatar. Clicking
                            // either one asks hrnav for that player's details, except in match
                            // rooms.
                            if (item.Sex)
                            {
                                if (GUI.Button(new Rect(65f + j * 165, 66.0f + i * 188, 34, 34), string.Empty, "table_boy"))
                                {
                                    if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                                        return;
                                    hrnav.GetDetialInfo(item.NickName);
                                }
                            }
                            else
                            {
                                if (GUI.Button(new Rect(65f + j * 165, 66.0f + i * 188, 34, 34), string.Empty, "table_girl"))
                                {
                                    if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                                        return;
                                    hrnav.GetDetialInfo(item.NickName);
                                }
                            }
                            
                            
                            if (item.IsVIP > 0)
                                GUI.Label(new Rect(57f + j * 165, 49.0f + i * 188, 100, 20), item.NickName + string.Empty, style);
                            else
                                GUI.Label(new Rect(57f + j * 165, 49.0f + i * 188, 100, 20), item.NickName + string.Empty, SetGUIStyle.SetFontStyle(fontSize, new Color(0.5058824f, 0.54509807f, 0.83137256f), FontStyle.Normal, true));

                            // The small ready mark shows only for players who are ready but not
                            // yet in a game.
                            if (item.IsReady && !item.IsGaming)
                                GUI.Label(new Rect(96f + j * 165, 87f + i * 188, 13, 14), string.Empty, "ready_indesktop");
                            
                            break;
                        case 1:
                            if (item.Sex)
                            {
                                if(GUI.Button(new Rect(116f + j * 165, 122f + i * 188, 34, 34), string.Empty, "table_boy"))
                                {
                                    if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                                        return;
                                    hrnav.GetDetialInfo(item.NickName);
                                }
                                    
                            }
                            else
                            {
                                if (GUI.Button(new Rect(116f + j * 165, 122f + i * 188, 34, 34), string.Empty, "table_girl"))
                                {
                                    if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                                        return;
                                    hrnav.GetDetialInfo(item.NickName);
                                }
                            }
                            if (item.IsVIP > 0)
                                GUI.Label(new Rect(90f + j * 165, 154f + i * 188, 60, 40), item.NickName + string.Empty, style);
                            else
                                GUI.Label(new Rect(90f + j * 165, 154f + i * 188, 60, 40), item.NickName + string.Empty, SetGUIStyle.SetFontStyle(fontSize, new Color(0.5058824f, 0.54509807f, 0.83137256f), FontStyle.Normal, true));

                            // Same ready-mark rule as seat 0, placed beside the lower-right
                            // avatar.
                            if (item.IsReady && !item.IsGaming)
                                GUI.Label(new Rect(102f + j * 165, 139f + i * 188, 13, 14), string.Empty, "ready_indesktop");
                            break;
                        case 2:
                            if (item.Sex)
                            {
                                if (GUI.Button(new Rect(25f + j * 165, 122f + i * 188, 34, 34), string.Empty, "table_boy"))
                                {
                                    if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                                        return;
                                    hrnav.GetDetialInfo(item.NickName);
                                }
                                    
                            }
                            else
                            {
                                if (GUI.Button(new Rect(25f + j * 165, 122f + i * 188, 34, 34), string.Empty, "table_girl"))
                                {
                                    if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                                        return;
                                    hrnav.GetDetialInfo(item.NickName);
                                }
                            }
                            if (item.IsVIP > 0)
                                GUI.Label(new Rect(15f + j * 165, 154f + i * 188, 60, 40), item.NickName + string.Empty, style);
                            else    
                                GUI.Label(new Rect(15f + j * 165, 154f + i * 188, 60, 40), item.NickName + string.Empty, SetGUIStyle.SetFontStyle(fontSize, new Color(0.5058824f, 0.54509807f, 0.83137256f), FontStyle.Normal, true));

                            // Same ready-mark rule, placed beside the lower-left avatar.
                            if (item.IsReady && !item.IsGaming)
                                GUI.Label(new Rect(57f + j * 165, 139f + i * 188, 13, 14), string.Empty, "ready_indesktop");
                            break;
                        default:
                            break;
                    }
                }

                // The desk number is zero-padded to two digits, so desk 7 shows "07". It is white
                // while the desk is playing and grey otherwise.
                if (desk.deskStatus == 1)
                    GUI.Label(new Rect(25f + j * 163, 23.0f + i * 188, 155, 190), DeskNum.ToString().PadLeft(2, '0'), SetGUIStyle.SetFontStyle(12, Color.white, FontStyle.Bold));
                else
                    GUI.Label(new Rect(25f + j * 163, 23.0f + i * 188, 155, 190), DeskNum.ToString().PadLeft(2, '0'), SetGUIStyle.SetFontStyle(12, new Color(0.47058824f, 0.47058824f, 0.47058824f), FontStyle.Bold));
            }
        }
        // Closes the scroll view opened above, so all desk drawing must stay between the two
        // calls.
        GUI.EndScrollView();
    }

    public override void ShowLoading()
    {
        // Before any successful join there is nothing loading, so the screen is left to other GUI
        // code.
        if (GameRes == null)
            return;

        if (GlobalClass.LoadDdzRes == false)
        {
            int count = (int)(GameRes.LoadingProgress * 8.0f);
            GUI.contentColor = Color.white;
            // Draws the loading image over the whole 1024x768 area each GUI pass until the
            // resource flag turns true.
            GUI.DrawTexture(new Rect(0, 0, 1024, 768), AssetsLoader.LoadingRes.images["loading_0" + index] as Texture);
        }
        else
        {
            // Once resources are marked loaded, moves on to the game scene; this is how the
            // coroutine path started in JoinDeskResult finishes.
            LoadGameLevel();
        }
    }

    /// <summary>
    /// Handles the server's reply to a JoinDesk request; message must be the raw byte array of a
    /// JoinGameDeskResult.
    /// </summary>
    public void JoinDeskResult(object message)
    {
        MessageStruct.JoinGameDeskResult res = DataParse.AnalysisData<MessageStruct.JoinGameDeskResult>((Byte[])message);
        // The result byte is read as a JoinDeskError, and the success value is the one named 成功坐下.
        RoomDeskID.JoinDeskError error = (RoomDeskID.JoinDeskError)res.result;
        if (error == RoomDeskID.JoinDeskError.成功坐下)
        {
            // The seated desk is looked up by the reply's deskId, not by the request, and becomes
            // GlobalClass.CurrenDeskInfo. If no desk matches, it is set to null.
            ClientDeskInfo curDesk = GlobalClass.RoomDeskList.Find(item => item.DeskID == res.deskId);
            GlobalClass.CurrenDeskInfo = curDesk;

            GameRes = new AssetsLoader.DouDiZhuRes();

            // If the resources are not loaded yet, the load runs as a coroutine and ShowLoading
            // later calls LoadGameLevel. Otherwise the scene change happens at once.
            if (GlobalClass.LoadDdzRes == false)
            {
                flag = false;
                StartCoroutine(GameRes.Load());
            }
            else
            {
                LoadGameLevel();
            }

        }
        else
        {
            // Clearing IsJoinDeskIng brings the join buttons back so the player can try another
            // desk.
            IsJoinDeskIng = false;
            MessageBufferStruct msgBuffer = new MessageBufferStruct();
            msgBuffer.MsgType = MsgDialogType.Infomation;
            // Result 65 gets a blacklist message and 53 a same-IP message. Any other failure shows
            // the enum member's name, or the bare number if it has no name.
            if (res.result == 65)
            {
                msgBuffer.Msg = "对不起，本桌有玩家将您加入了黑名单，请选择其它桌就座。";
            }else if (res.result == 53)
            {
                msgBuffer.Msg = "此桌已有相同IP玩家，请选择其他游戏桌！";
            }
            else
            {
                msgBuffer.Msg = error.ToString();
            }
            GlobalClass.MsgBox.AddToBuffer(msgBuffer);
        }
    }

    /// <summary>
    /// Turns on the heartbeat flag and sets the target level name before loading the MJ_Loading
    /// scene. Application.LoadLevel switches scenes after the current frame, so this room's GUI
    /// stops drawing.
    /// </summary>
    private void LoadGameLevel()
    {
        GlobalClass.IsStartHeartSend = true;
        GlobalClass.LoadLevelName = "DdzMain";
        Application.LoadLevel("MJ_Loading");
    }
}
