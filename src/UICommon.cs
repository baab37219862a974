using System;
using UnityEngine;
using static MessageStruct;

/// <summary>
/// Lobby drawing helpers shared by the hall screens. Every method here issues IMGUI calls, so it
/// must run inside OnGUI, and it repaints every frame.
/// </summary>
public class UICommon
{
    private static volatile UICommon _default;
    private int TimeIndex;

    public UICommon()
    {
    }

    private static object lockob = new object();
    /// <summary>
    /// 初始化 UICommon 的新实例。
    /// </summary>
    public static UICommon Default
    {
        get
        {
            // Double-checked lock. The volatile field lets the unlocked first read see a fully
            // built instance, and the second check stops two threads that both saw null from each
            // creating one.
            if (_default == null)
            {
                lock (lockob)
                {
                    if (_default == null)
                    {
                        _default = new UICommon();
                    }
                }
            }

            return _default;
        }
    }

    /// <summary>
    /// 大厅上面显示个人信息的界面
    /// </summary>
    public void ShowMyInfo(CommonParent transform)
    {
        GUI.Label(new Rect(716, 60, 300, 134), string.Empty, "PlayerInfoBG");

        GUI.contentColor = Color.white;
        // The avatar is drawn as a button, but clicking it does nothing.
        if (GUI.Button(new Rect(718, 80, 90, 112.5F), GlobalClass.CurrentPlayer.Head))
        {
        }

        if (GlobalClass.CurrentPlayer.IsVIP > 0)
        {
            // IsVIP 1 picks the blue badge style, 2 the red one, and any value above 2 the crown.
            // Values of 0 or below draw no badge.
            string _tmpVipTable = GlobalClass.CurrentPlayer.IsVIP == 1 ? "lanzuan" :
                                    (GlobalClass.CurrentPlayer.IsVIP == 2) ? "hongzuan" : "huangguan";
            GUI.Label(new Rect(807, 84, 16, 16), string.Empty, _tmpVipTable);
            Vector2 _tmpPos = Event.current.mousePosition;
            // The hit box is a hand-made hover test over the 16x16 badge. It is one pixel narrower
            // than the badge (807 to 822).
            if ((_tmpPos.x >= 807 && _tmpPos.x <= (807 + 15)) && (_tmpPos.y >= 84 && _tmpPos.y <= (84 + 16)))
            {
                GUI.Label(new Rect(802, 66, 181, 18), string.Empty, "vip_Mouse_over");
                Rect _tmpVIPTimeRect = new Rect(893, 66, 63, 14);
                // Convert.ToDateTime throws FormatException if VipEndTime does not parse, and that
                // happens only while the mouse is over the badge.
                DateTime _time = Convert.ToDateTime(GlobalClass.CurrentPlayer.VipEndTime);
                GUI.Label(_tmpVIPTimeRect, _time.ToString("yyyy.MM.dd"), SetGUIStyle.SetFontStyle(12, Color.black, FontStyle.Normal));
            }
            // The red tint reaches only the nickname label below, because the colour is reset to
            // white right after.
            GUI.contentColor = Color.red;
        }
        GUI.Label(new Rect(823, 83, 120, 20), GlobalClass.CurrentPlayer.NickName, "PlayerInfo");
        if (!GlobalClass.IsCircleBaoMing)
        {
            #region 显示未读消息的按钮
            // With unread messages the bubble style name cycles with transform.TheTime, for
            // example "popo_3". With none it stays on "popo_0".
            if (GUI.Button(new Rect(938, 86, 17, 16), string.Empty, GlobalClass.CurrentPlayer.NotReadmsgCount > 0 ? "popo_" + transform.TheTime : "popo_0"))
            {
                // Both the list and the counter are checked, since either one can be empty while
                // the other is not.
                if (GlobalClass.ChatMessageResultList.Count <= 0 || GlobalClass.CurrentPlayer.NotReadmsgCount <= 0)
                {
                    return;
                }
                FriendInfo fi = new FriendInfo();

                int n = 0;
                // Only the first queued message decides who the dialog opens for. The sender name
                // is a fixed-size char array padded with '\0', which is why it is trimmed.
                string sendname = new string(GlobalClass.ChatMessageResultList[n].loginname).Trim('\0');
                bool IsAdmin = false;
                if (!sendname.Equals("admin"))
                {
                    Common.Log("登陆名：" + sendname);
                    // Find returns the default FriendInfo when the sender is not a friend. The
                    // dialog then opens with its empty fields, and a userId of default.
                    fi = GlobalClass.MyFriendList.Find(delegate(MessageStruct.FriendInfo item)
                    {
                        return new string(item.loginName).Trim('\0').Equals(sendname);
                    });
                    transform.GetUserDetailInfo(fi.userId);
                }
                else
                {
                    IsAdmin = true;
                    // Admin messages have no friend entry, so a FriendInfo is built with only the
                    // login name filled in.
                    fi.loginName = new char[] { 'a', 'd', 'm', 'i', 'n' };
                }

                // When a dialog is already open the click does nothing, and the counter and queue
                // stay unchanged.
                if (transform.PrivateDialogBox == null)
                {
                    string talkToWho = string.Empty;

                    if (fi.isVip > 0)
                    {
                        transform.PrivateDialogBox = new TalkBoxToFriend(fi, transform, () => { transform.VipCannotAddToBlackList(fi); }, IsAdmin);
                    }
                    else
                    {
                        transform.PrivateDialogBox = new TalkBoxToFriend(fi, transform, () => { transform.ActionAddToBlackList(fi); }, IsAdmin);
                    }
                    int count = GlobalClass.ChatMessageResultList.Count;
                    // The counter drops by one per click, even though the loop below can take
                    // several messages off the queue.
                    GlobalClass.CurrentPlayer.NotReadmsgCount -= 1;
                    // Every pass reads index 0 and removes it only when it matches the first
                    // sender. Once another sender reaches the front, the remaining passes leave
                    // the queue as it is.
                    for (int i = 0; i < count; i++)
                    {
                        if (i == 0)
                        {
                            talkToWho = new string(GlobalClass.ChatMessageResultList[0].loginname).Trim('\0');
                        }
                        if (talkToWho.Equals(new string(GlobalClass.ChatMessageResultList[0].loginname).Trim('\0')))
                        {
                            transform.PrivateDialogBox.AddChatMessage(new string(fi.userNick).Trim('\0'), new string(GlobalClass.ChatMessageResultList[0].msg).Trim('\0'), false);
                            GlobalClass.ChatMessageResultList.RemoveAt(0);
                        }
                    }
                }
            }
            #endregion
        }
        GUI.contentColor = Color.white;
        GUI.Label(new Rect(956, 83, 20, 20), "(" + GlobalClass.CurrentPlayer.NotReadmsgCount.ToString() + ")");
        if (!GlobalClass.IsCircleBaoMing)
        {
            #region 按钮
            if (GUI.Button(new Rect(968, 110, 35, 18), string.Empty, "huoqubtn"))
            {
                LoginSite.JumpUrl(UrlConfig.Instance.GetNode("URlConfig/IndexUrl") + Config.GetInstance().GetNodeValue("Config/Hall/PayCenterUrl"));
            }
            if (GUI.Button(new Rect(968, 135, 35, 18), string.Empty, "chongzhibtn"))
            {
                LoginSite.JumpUrl(UrlConfig.Instance.GetNode("URlConfig/IndexUrl") + Config.GetInstance().GetNodeValue("Config/Hall/PayCenterUrl"));
            }
            if (GUI.Button(new Rect(968, 159, 35, 18), string.Empty, "duihuanbtn"))
            {
                LoginSite.JumpUrl(UrlConfig.Instance.GetNode("URlConfig/IndexUrl") + Config.GetInstance().GetNodeValue("Config/Hall/PrizeUrl"));
            }

            // TheTime % 2 switches between "liwu_0" and "liwu_1", which makes the gift icon blink
            // while gifts are waiting.
            if (GUI.Button(new Rect(988, 83, 19, 19), string.Empty, transform.Present.Count > 0 ? "liwu_" + transform.TheTime % 2 : "liwu_0"))
            {
                #region 礼物事件
                // Each click shows one gift notice and removes the gift at the front, so the gifts
                // are shown oldest first.
                if (transform.Present.Count <= 0)
                {
                    return;
                }
                MessageBufferStruct _tmpMessage = new MessageBufferStruct();
                _tmpMessage.MsgType = MsgDialogType.Infomation; //赠送
                _tmpMessage.Msg = new string(transform.Present[0].nickName).Trim('\0') + "：赠送给我《" + new string(transform.Present[0].propName).Trim('\0') + "》道具,请重新登录,到我的物品查收.";
                GlobalClass.MsgBox.AddToBuffer(_tmpMessage);

                transform.Present.RemoveAt(0);
                #endregion
            }
            #endregion
        }

        GUI.contentColor = Color.yellow;
        GUI.Label(new Rect(876, 110, 100, 22), GlobalClass.CurrentPlayer.WalletMoney.ToString("N0"), "PlayerInfo");
        GUI.contentColor = Color.white;
        string _tmpCoinStr = GlobalClass.CurrentPlayer.ShenqiBi.ToString();
        // A ".0" is added when the coin text has no decimal point, so 12 is shown as "12.0".
        _tmpCoinStr = _tmpCoinStr.IndexOf('.') == -1 ? _tmpCoinStr.Insert(_tmpCoinStr.Length, ".0") : _tmpCoinStr;
        // The button width follows the text at 9 px per character. "12.0" gives 36 px.
        if (GUI.Button(new Rect(876, 135, _tmpCoinStr.Length * 9,22), _tmpCoinStr, "PlayerInfo"))
        {
            LoginSite.JumpUrl(UrlConfig.Instance.GetNode("URlConfig/IndexUrl") + Config.GetInstance().GetNodeValue("Config/Hall/PayCenterUrl"));
        }
        string placeholder = string.Empty;
        // The underline is one underscore longer than the coin text, so "12.0" gets 5 underscores.
        for (int i = 0; i < _tmpCoinStr.Length + 1; i++)
        {
            placeholder += "_";
        }
        GUI.Label(new Rect(876, 131, 100, 22), placeholder);//临时
        // The width is counted from the "N0" text, which includes group separators, but the label
        // shows the plain number with "个" after it. 1234 gives 2 + 5×10 = 52 px.
        if (GUI.Button(new Rect(876, 163, 2 + GlobalClass.CurrentPlayer.JiangJuan.ToString("N0").Length * 10, 22), GlobalClass.CurrentPlayer.JiangJuan.ToString() + "个", "PlayerInfo"))
        {
            LoginSite.JumpUrl(UrlConfig.Instance.GetNode("URlConfig/IndexUrl"));
        }
        placeholder = string.Empty;
        for (int i = 0; i < GlobalClass.CurrentPlayer.JiangJuan.ToString("N0").Length + 1; i++)
        {
            placeholder += "_";
        }
        GUI.Label(new Rect(876, 159, 100, 22), placeholder);//临时
    }


    /// <summary>
    /// 显示大厅上边公用的元素
    /// </summary>
    public void ShowPublicElement()
    {
        if (Debug.isDebugBuild)
        {
            GUI.Label(new Rect(60, 0, 500, 30), "测试版-4.0-20120117");
        }
        if (!GlobalClass.IsCircleBaoMing)
        {
            // There are 16 ring frames at 0.08 s each, so one full turn of the ring takes 1.28 s.
            // The frame index keys the Ring bundle as the text "0" to "15".
            TimeIndex = (int)(Time.time / 0.08f)%16;
            // This needs LoadingRes to have finished loading Ring, otherwise Ring is null.
            GUI.DrawTexture(new Rect(374,49,69,64),AssetsLoader.LoadingRes.Ring[string.Empty+TimeIndex] as Texture);
            if (GUI.Button(new Rect(375, 50, 67, 62), string.Empty, "Website"))
            {
                LoginSite.JumpUrl(UrlConfig.Instance.GetNode("URlConfig/IndexUrl"));
            }
            if (GUI.Button(new Rect(445, 50, 67, 62), string.Empty, "VIP"))
            {
                LoginSite.JumpUrl(UrlConfig.Instance.GetNode("URlConfig/IndexUrl") + Config.GetInstance().GetNodeValue("Config/Hall/BlueDiamondMemberUrl"));
            }
            if (GUI.Button(new Rect(515, 50, 67, 62), string.Empty, "CZ"))
            {
                LoginSite.JumpUrl(UrlConfig.Instance.GetNode("URlConfig/IndexUrl") + Config.GetInstance().GetNodeValue("Config/Hall/PayCenterUrl"));
            }
            if (GUI.Button(new Rect(585, 50, 67, 62), string.Empty, "BBS"))
            {
                LoginSite.JumpUrl(Config.GetInstance().GetNodeValue("Config/Hall/BBSrUrl"));
            }
        }
        else
        {
            GUI.Label(new Rect(425, 50, 67, 62), string.Empty, "Website");
            GUI.Label(new Rect(495, 50, 67, 62), string.Empty, "VIP");
            GUI.Label(new Rect(565, 50, 67, 62), string.Empty, "CZ");
        }
        GUI.Label(new Rect(10, 197, 703, 550), string.Empty, "table_bk");
        // The online-player count is drawn only on the home page and the room list. The desk list
        // gets one tall background instead.
        if (GlobalClass.CurrentHallState == CurrentState.HomePage || GlobalClass.CurrentHallState == CurrentState.RoomSelect)
        {
            GUI.Label(new Rect(10, 197, 181, 36), string.Empty, "zaixianrenshu");
            GUI.Label(new Rect(105, 205, 70, 25), GlobalClass.HallInfo.onlinePlayers.ToString(), SetGUIStyle.SetFontStyle(18,Color.white,FontStyle.Bold,TextAnchor.UpperRight)); //显示房间在线人数
            if (GlobalClass.CurrentHallState == CurrentState.HomePage)
            {
                #region 背景桌子
                //添加大厅界面的背景痕迹
                GUI.Label(new Rect(16, 242, 688, 370), string.Empty, "bailan");
                GUI.Label(new Rect(16, 618, 688, 120), string.Empty, "bailan");

                #endregion
            }
            else
            {
                GUI.Label(new Rect(16, 618, 688, 120), string.Empty, "bailan");
                GUI.Label(new Rect(16, 242, 688, 370), string.Empty, "fangjian_bg");
                GUI.Label(new Rect(285, 276, 413, 332), string.Empty, "bailan");
            }
        }
        else if (GlobalClass.CurrentHallState == CurrentState.DeskSelect)
        {
            GUI.Label(new Rect(16, 242, 688, 495), string.Empty, "bailan");
        }
    }

    /// <summary>
    /// This moves the window back toward the screen by 10 px per call, so an off-screen window
    /// takes several frames to return. If a window is larger than the screen, the lower-bound test
    /// wins each frame and it keeps moving.
    /// </summary>
    public static void WindowAbs(ref Rect rect)
    {
        if (rect.x < 0)
        {
            rect.x += 10;
        }
        else if (rect.x > Screen.width - rect.width)
        {
            rect.x -= 10;
        }
        if (rect.y < 0)
        {
            rect.y += 10;
        }
        else if (rect.y > Screen.height - rect.height)
        {
            rect.y -= 10;
        }
    }


}
