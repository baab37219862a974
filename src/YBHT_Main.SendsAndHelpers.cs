/*
 * Builds and sends this game's requests to the server, and turns server card data into scene
 * objects for the two-seat table. Every send tags its message with RequestID.ROK_YBHT plus a
 * YBHTRequestOPT sub-code; notices with no body use the overload without a message object. Seat
 * logic finds the local player's desk index on first use and maps any seat to a relative
 * direction, which other methods use to pick users, prefabs and positions. Hand and table card
 * strings arrive as ';'-separated numbers and become YBHTCard arrays before drawing; table
 * grouping strings ('|' between groups, ':' between slot and cards) drive tweening or reconnect
 * rebuilding of stacked common cards. It also animates won money and chips, and stores two sound
 * settings in PlayerPrefs.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;//引用它才能够使用StringBuilder
using System.Collections.Generic;
using System.Linq;

public partial class YBHT_Main : GameParent {

    #region 发送数据


    /// <summary>
    /// Packs the three hand-card indices into a BOMB message in the order given and sends it with
    /// the OPT_YBHT_BOMB sub-code.
    /// </summary>
    void SendBoomCard(byte card1, byte card2, byte card3) {//特殊牌出牌
        YBHTDataClass.BOMB msg = new YBHTDataClass.BOMB();
        msg.cardIndex1 = card1;
        msg.cardIndex2 = card2;
        msg.cardIndex3 = card3;
        SendData(msg, (int)RequestID.ROK_YBHT, (int)YBHTRequestOPT.OPT_YBHT_BOMB);
        Debug.Log("=====boom==发送手牌中的炸弹牌==" + msg.cardIndex1 + "========cardIndex2=====" + msg.cardIndex2 + "===cardIndex3====" + msg.cardIndex3);

    }

    /// <summary>
    /// Sends a notice with no body; only the sub-code tells the server to resend this player's
    /// hand.
    /// </summary>
    void SendRefreshmycard() {
        SendData((int)RequestID.ROK_YBHT, (int)YBHTRequestOPT.OPT_YBHT_REFRECHMYCARD);
        Debug.Log("=======打出奖励牌抓牌后通知刷新手牌=========");

    }

    void SendRefreshTableCard_Second()//第二局后刷新公共牌
    {
        // Body-less notice asking the server to regroup the common cards; the reply is handled by
        // the table-card reset path further down.
        SendData((int)RequestID.ROK_YBHT, (int)YBHTRequestOPT.OPT_YBHT_REFRSCHTABLECARD);
        Debug.Log("=======第二局以后通知整理公共牌=========");
    }

    /// <summary>
    /// 发送晃牌数据
    /// </summary>
    void SendHuangCard(byte card1, byte card2, byte card3) {
        // Same three-index layout as SendBoomCard, but sent with the OPT_YBHT_SENDSHAKE sub-code.
        YBHTDataClass.SENDSHAKE msg = new YBHTDataClass.SENDSHAKE();
        msg.cardIndex1 = card1;
        msg.cardIndex2 = card2;
        msg.cardIndex3 = card3;
        SendData(msg, (int)RequestID.ROK_YBHT, (int)YBHTRequestOPT.OPT_YBHT_SENDSHAKE);
        Debug.Log("=======发送晃牌==" + msg.cardIndex1 + "========cardIndex2=====" + msg.cardIndex2 + "===cardIndex3====" + msg.cardIndex3);

    }


    void SendHuangCardchaoshi(byte card) {
        // Single-card variant of the shake message, sent with its own sub-code
        // OPT_YBHT_SENDSHAKECS.
        YBHTDataClass.SENDSHAKECHAOSHI msg = new YBHTDataClass.SENDSHAKECHAOSHI();

        msg.cardIndex = card;

        SendData(msg, (int)RequestID.ROK_YBHT, (int)YBHTRequestOPT.OPT_YBHT_SENDSHAKECS);
        Debug.Log("=======发送晃牌1111==" + msg.cardIndex);

    }


    /// <summary>
    /// 发送菊花根转换信息
    /// </summary>
    void GEN_CHANGE(byte isChanged) {
        // The byte is forwarded unchanged, so the caller decides which value means a conversion.
        YBHTDataClass.GEN_CHANGE msg = new YBHTDataClass.GEN_CHANGE();
        msg.isChanged = isChanged;
        SendData(msg, (int)RequestID.ROK_YBHT, (int)YBHTRequestOPT.OPT_YBHT_GEN_CHANGE);
        Debug.Log("=======将菊花根转成皮或不转换==" + msg.isChanged);

    }
    void SENDPRESIDENT(byte isPresident) {
        // Forwards the caller's byte unchanged with the OPT_YBHT_SENDPRESIDENT sub-code.
        YBHTDataClass.SENDPRESIDENT msg = new YBHTDataClass.SENDPRESIDENT();
        msg.isPresident = isPresident;
        SendData(msg, (int)RequestID.ROK_YBHT, (int)YBHTRequestOPT.OPT_YBHT_SENDPRESIDENT);
        Debug.Log("=======发送总统选择==" + msg.isPresident);

    }



    /// <summary>
    /// 发送托管消息
    /// </summary>
    void SendTuoGuan() {
        // IsTuoGuan is not changed here, unlike in SendCancelTuoGuan.
        SendData((int)RequestID.ROK_YBHT, (int)YBHTRequestOPT.OPT_YBHT_TuoGuan);
        Debug.Log("====================发送托管消息===========================");
    }

    /// <summary>
    /// 发送取消托管消息
    /// </summary>
    void SendCancelTuoGuan() {
        SendData((int)RequestID.ROK_YBHT, (int)YBHTRequestOPT.OPT_YBHT_CancelTuoGuan);
        // The local flag is cleared as soon as the request is sent, without waiting for a server
        // reply.
        IsTuoGuan = false;
        Debug.Log("====================发送取消托管消息===========================");
    }

    /// <summary>
    /// 请求比较牌
    /// </summary>
    void GET_COMPARE_CARD_INFO() {
        YBHTDataClass.GET_COMPARE_CARD_INFO msg = new YBHTDataClass.GET_COMPARE_CARD_INFO();
        // Sends the local player's own seat number, narrowed to a byte, as the location.
        msg.location = (byte)GlobalClass.CurrentPlayer.DeskIndex;
        SendData(msg, (int)RequestID.ROK_YBHT, (int)YBHTRequestOPT.OPT_YBHT_CompareCard);
        Debug.Log("=======请求比较牌======请求比较牌请求比较牌请求比较牌请求比较牌请求比较牌===");

    }


    #region 动作 

    //检查
    void ACS_CHECK() {

        // Body-less action request; the server works out the player from the connection.
        SendData((int)RequestID.ROK_YBHT, (int)YBHTRequestOPT.OPT_YBHT_CHECK);

    }

    //弃牌
    public void ACS_FOLD() {
        Debug.Log("弃牌请求4_不玩了!");

        // Body-less fold request; no local state is changed here.
        SendData((int)RequestID.ROK_YBHT, (int)YBHTRequestOPT.OPT_YBHT_FOLD);

    }

    //发送游戏金币数
    void ACS_GAMEMONEY() {
        Debug.Log("玩家准备后发送的游戏金币!");
        YBHTDataClass.GameMoney gm = new YBHTDataClass.GameMoney();
        // SendMoney is read when this runs, so it must be set before the call.
        gm.money = SendMoney;
        Debug.Log("Money" + gm.money);
        SendData(gm, (int)RequestID.ROK_YBHT, (int)YBHTRequestOPT.GAMEMONEY);


    }
    #endregion



    #endregion

    #region 逻辑处理
    /// <summary>
    /// 每一家座位的方向，当前客户端的方向是当前位置，其他玩家的位置相对于当前位置是确定的
    /// </summary>
    YBHTDeskDircetion GetYBHTDirection(int playIndex) {
        // Lazy seat lookup: while the local seat is still DeskPosition.Init, the desk user list is
        // scanned for the entry with the same UserID and its DeskIndex is written back onto
        // CurrentPlayer. Null slots are skipped. After that the lookup does not run again.
        if (GlobalClass.CurrentPlayer.DeskIndex == DeskPosition.Init) {
            foreach (UserInfo user in GlobalClass.CurrenDeskInfo.UserList) {
                if (user == null) continue;

                if (user.UserID == GlobalClass.CurrentPlayer.UserID) {
                    GlobalClass.CurrentPlayer.DeskIndex = user.DeskIndex;
                }
            }

        }
        if ((int)GlobalClass.CurrentPlayer.DeskIndex == playIndex) {
            return YBHTDeskDircetion.当前位置;
        } else {
            // Relative seat for a two-seat table: adding 2 keeps the left side non-negative before
            // the modulo. Example: local seat 1 and playIndex 0 give (0 - 1 + 2) % 2 = 1, which is
            // cast to YBHTDeskDircetion.
            int dir = (playIndex - (int)GlobalClass.CurrentPlayer.DeskIndex + 2) % 2;
            return (YBHTDeskDircetion)dir;
        }
    }

    public YBHTKind GetYBHTKind(byte cardIndex) {
        // A card found in none of the lists stays 光. The lists are checked in a fixed order and a
        // later match overwrites an earlier one, so BoomList wins over PiList, PiList over DiList,
        // DiList over GenList, and GenList over GuangList.
        YBHTKind kind = YBHTKind.光;
        for (int i = 0; i < GuangList.Count; i++) {
            if (GuangList[i] == cardIndex) {
                kind = YBHTKind.光;
            }
        }

        for (int i = 0; i < GenList.Count; i++) {
            if (GenList[i] == cardIndex) {
                kind = YBHTKind.根;
            }
        }


        for (int i = 0; i < DiList.Count; i++) {
            if (DiList[i] == cardIndex) {
                kind = YBHTKind.地;
            }
        }


        for (int i = 0; i < PiList.Count; i++) {
            if (PiList[i] == cardIndex) {
                kind = YBHTKind.皮;
            }
        }


        for (int i = 0; i < BoomList.Count; i++) {
            if (BoomList[i] == cardIndex) {
                kind = YBHTKind.特殊;
            }

        }

        return kind;
    }


    /// <summary>
    /// 在手牌中找到相对应的晃牌
    /// </summary>
    private Dictionary<int, YBHTCard> BooMCardlsit(YBHTCard card) {
        // Matching is by Suits only. Each hit is keyed by its index in the transform array.
        // GetComponentsInChildren includes MyShouPai itself at index 0, and the loop stops before
        // the last transform, so the last one is never examined.
        Dictionary<int, YBHTCard> lsit = new Dictionary<int, YBHTCard>();
        Transform[] child = MyShouPai.GetComponentsInChildren<Transform>();
        for (int i = 0; i < child.Length - 1; i++) {
            if (child[i].gameObject.GetComponent<CardDataValue>() != null) {
                if (child[i].gameObject.GetComponent<CardDataValue>().Data.Suits == card.Suits) {

                    lsit.Add( i, child[i].gameObject.GetComponent<CardDataValue>().Data);
                     { 
                        Debug.Log("===BooMCardlsit[" + i + "==========" + lsit[i].ToString());
                    }
                }
            }
        }
        return lsit;
    }


    void refreshcountAni(GameObject go) {

        // Restarts every TweenScale under go from its start, so the counter pulse replays even if
        // a previous run has not finished.
        TweenScale[] scale = go.GetComponentsInChildren<TweenScale>();
        for (int i = 0; i < scale.Length; i++) {
            scale[i].ResetToBeginning();
            scale[i].Play();
        }

        int my_pi = 0;
        int DM_pi = 0;
        if (MY_pi_count.activeInHierarchy) {
            // Reads the count back from the label text, and only while the counter object is
            // active. Convert.ToInt32 throws on text that is not an integer.
            my_pi = Convert.ToInt32(MY_pi_count.GetComponentInChildren<UILabel>().text);
        }




        // Counts above nine are reduced to count minus nine and smaller counts become 0. Example:
        // 12 gives 3, 5 gives 0.
        if (my_pi - 10 + 1 < 0) {
            my_pi = 0;
        } else {
            my_pi = my_pi - 10 + 1;
        }

        // Point labels are not overwritten at game end or during a reconnect, so the values shown
        // then come from elsewhere.
        if (gameStatus != GameStatus.Ending && !GlobalClass.IsReconnect) {
            Point_lable_my.GetComponent<UILabel>().text = gendiguangpoint_my.ToString();

        }



        if (DM_pi_count.activeInHierarchy) {
            DM_pi = Convert.ToInt32(DM_pi_count.GetComponentInChildren<UILabel>().text);
        }
        // Same clamp as for the local counter: 10 gives 1, 9 or less gives 0.
        if (DM_pi - 10 + 1 < 0) {
            DM_pi = 0;
        } else {
            DM_pi = DM_pi - 10 + 1;
        }

        if (gameStatus != GameStatus.Ending && !GlobalClass.IsReconnect) {
            Point_lable_DM.GetComponent<UILabel>().text = gendiguangpoint_DM.ToString();
            Debug.Log("====refreshcountAni======refreshcountAni=====refreshcountAni============gendiguangpoint_DM===" + gendiguangpoint_DM);

        }



    }


    void DXCenterCardAni(byte[] cardData) {



        // Restores the center cards after a reconnect. Each non-zero byte in cardData is drawn as
        // a big card, using prefab "fapai" plus its 1-based slot. Zero bytes are empty slots and
        // are skipped.
        GameObject CenterCard = GameObject.Find("centercard");

        GameObject go;
        Vector3 vet3 = Vector3.zero;

        Quaternion rot;
        rot = new Quaternion();
        // All center cards share this rotation and the scale below; only the position differs per
        // slot.
        rot.eulerAngles = new Vector3(273.7512f, 168.895f, 185.747f);



        Vector3 sostr;
        sostr = new Vector3(6.127915f, 5.330679f, 5.330681f);
        foreach (byte s in cardData) {
            Debug.Log("断线重连公共牌数据：" + s);

        }
        for (int i = 0; i < cardData.Length; i++) {
            if (cardData[i] != 0) {
                go = Instantiate(AssetsLoader.HTRes.prefab["fapai" + (i + 1)]) as GameObject;
                YBHTCardStructure.DrawBigCard(go, new YBHTCard(cardData[i]), false);
                // Turns is raised for slots 0, 3 and 4 when they hold a card, so a full five-card
                // restore adds 3. An index above 4 matches no case and reuses the previous card's
                // position, because vet3 is not reset.
                switch (i) {
                    case 0:
                        
                        vet3 = new Vector3(35.52404f, 3.688181f, -11.24189f);
                        Turns++;

                        break;
                    case 1:
                        
                        vet3 = new Vector3(37.19643f, 3.716707f, -11.11305f);

                        break;
                    case 2:
                        
                        vet3 = new Vector3(38.92683f, 3.630478f, -10.91967f);

                        break;
                    case 3:
                        Turns++;
                        
                        vet3 = new Vector3(40.67619f, 3.621696f, -10.75541f);
                      

                        break;
                    case 4:
                        Turns++;

                        vet3 = new Vector3(42.42593f, 3.538383f, -10.58622f);
                        break;
                }
                go.transform.position = vet3;
                go.transform.localScale = sostr;
                go.transform.rotation = rot;
                // Parented under the "centercard" object found by name and recorded in
                // CenterCardObject, so other code can find and clear them later.
                go.transform.parent = CenterCard.transform;
                CenterCardObject.Add(go);
            }
        }



    }

    //点击下注按钮弹出下注栏
    void MyBetAction(int lessMoney, bool bXiaZhu) {
        // Plays the "up" animation only while the control panel sits at or below y = -296, so a
        // panel that is already raised is not animated again.
        if (ControlButtonObject.transform.localPosition.y <= -296f) {
            ControlButtonObject.animation.Play("ngui-uicontrol up");
        }

        GameObject bet_label = FindChild(ControlButtonObject, "bet_label");

        GameObject bet_Num = FindChild(ControlButtonObject, "bet_Num");
        // bCanQuitBet simply mirrors bXiaZhu, and the minimum bet is stored for later checks.
        if (bXiaZhu) {
            bCanQuitBet = true;
        } else {
            bCanQuitBet = false;
        }
        LessBetMoney = lessMoney;
    }



    public UserInfo GetUserbyDeskIndex(int deskIndx) {
        // GetYBHTDirection may set the local seat as a side effect. Only the local and 一号位置
        // directions map to a user; any other direction, or a null user, returns null.
        YBHTDeskDircetion direct = GetYBHTDirection(deskIndx);

        switch (direct) {
            case YBHTDeskDircetion.当前位置:
                if (GlobalClass.CurrentPlayer != null) {
                    return GlobalClass.CurrentPlayer;
                }

                break;
            case YBHTDeskDircetion.一号位置:
                if (OnePlayer != null) {
                    return OnePlayer;
                }
                break;
        }

        return null;
    }


    #endregion

    #region  动画
    /// <summary>
    ///动态下掉筹码
    /// </summary>
    public void ChipDropDown(GameObject chipParent, float addY) {
        // Runs the drop as a coroutine on this behaviour, so it stops if the behaviour is disabled
        // or destroyed before the delay ends.
        StartCoroutine(ChouMaDropDown(chipParent, addY));

    }

    public IEnumerator ChouMaDropDown(GameObject ob, float addY) {
        // After 0.41 s the object moves down by addY in world space; a negative addY moves it up.
        yield return new WaitForSeconds(0.41f);
        Vector3 vet = ob.transform.position;
        ob.transform.position = new Vector3(vet.x, vet.y - addY, vet.z);
    }


    void RecoverShouPai(byte deskIndex) {
        YBHTDeskDircetion direct = GetYBHTDirection(deskIndex);

        GameObject ShouPai = GameObject.Find("shoupai");
        // The prefab key is "wanjiafapai" followed by the direction's integer value, so each seat
        // direction needs its own prefab entry.
        GameObject go = Instantiate(AssetsLoader.HTRes.prefab["wanjiafapai" + (int)direct]) as GameObject;

        Vector3 vet3 = Vector3.zero;
        Vector3 vet4 = Vector3.zero;
        Quaternion rot;
        rot = new Quaternion();

        rot.eulerAngles = Vector3.zero;

        Quaternion rot1;
        rot1 = new Quaternion();
        rot1.eulerAngles = Vector3.zero;




        Vector3 sostr = new Vector3(6.12792f, 5.33068f, 5.33068f);

        // Picks two anchor positions and two rotations per seat direction; any other direction
        // keeps zero vectors.
        switch (direct) {
            case YBHTDeskDircetion.当前位置:
                vet3 = new Vector3(39.3204f, 6.291966f, -15.87975f);
                vet4 = new Vector3(40.17825f, 6.558022f, -15.88834f);
                rot.eulerAngles = new Vector3(324.544f, 164.9869f, 349.2879f);
                rot1.eulerAngles = new Vector3(322.5173f, 166.4536f, 9.134f);
                break;
            case YBHTDeskDircetion.一号位置:
                vet3 = new Vector3(23.271f, 4.172663f, -4.126879f);
                vet4 = new Vector3(23.58924f, 4.179762f, -4.017542f);
                rot.eulerAngles = new Vector3(84.15471f, 342.2123f, 13.18131f);
                rot1.eulerAngles = new Vector3(84.15478f, 342.2122f, 22.53171f);
                break;
        }

    }



    /// <summary>
    /// 飞出的赢取金钱字
    /// </summary>
    public void CenterAnimation(int money) {
        // CenterMoney keeps a running total over calls, while FlyMoney holds only the latest
        // amount.
        CenterMoney += money;
        FlyMoney = money;
        Cmoney.transform.localPosition = Vector3.zero;
        // Tweens left from an earlier call are destroyed before new ones are added, so calling
        // again quickly does not stack animations on Fmoney.
        if (Fmoney.GetComponent<TweenPosition>() != null)
            Destroy(Fmoney.GetComponent<TweenPosition>());
        if (Fmoney.GetComponent<TweenColor>() != null)
            Destroy(Fmoney.GetComponent<TweenColor>());
        TweenPosition tween = Fmoney.AddComponent<TweenPosition>();
        TweenColor color = Fmoney.AddComponent<TweenColor>();
        tween.method = UITweener.Method.EaseInOut;
        tween.style = UITweener.Style.Once;
        // Only from.x is set; the slide starts from x = -1000 and runs to the tween's default
        // target over 0.7 s. NGUI then sends the "Att" message when it finishes.
        tween.from.x = -1000;
        tween.steeperCurves = true;
        tween.duration = 0.7f;
        tween.callWhenFinished = "Att";
        color.method = UITweener.Method.EaseInOut;
        color.style = UITweener.Style.Once;
        color.duration = 1f;
        // From and to keep the same RGB, so only alpha changes, to 0 at the end of the 1 s color
        // tween.
        color.from.r = 250 / 255f;
        color.from.g = 80 / 255f;
        color.from.b = 255 / 255f;
        color.from.a = 255;
        color.to.r = 250 / 255f;
        color.to.g = 80 / 255f;
        color.to.b = 255 / 255f;
        color.to.a = 0;
        // The 0.7 s delay matches the slide duration, so the shrink on Cmoney starts as the flying
        // text arrives.
        Invoke("delaymoney", 0.7f);

    }

    public void delaymoney() {
        // Replaces any earlier TweenScale, then shrinks Cmoney from 41 to 21 on x and y over 0.5
        // s; z is left at the tween's default.
        if (Cmoney.GetComponent<TweenScale>() != null)
            Destroy(Cmoney.GetComponent<TweenScale>());
        TweenScale scale = Cmoney.AddComponent<TweenScale>();
        scale.method = UITweener.Method.EaseInOut;
        scale.style = UITweener.Style.Once;
        scale.duration = 0.5f;
        scale.from.x = 41;
        scale.from.y = 41;
        scale.to.x = 21;
        scale.to.y = 21;
    }


    #endregion


    #region 公共处理逻辑代码

    /// <summary>
    /// 获取公共牌数据
    /// </summary>
    private List<byte> CharArrayToByteList(char[] btStr) {

        // An array of zero or one char returns an empty list, so a lone digit is not converted.
        List<byte> byteList = new List<byte>();
        if (btStr.Length <= 1) {
            return byteList;
        }

        // Each decimal-digit char becomes one byte from 0 to 9 and every other char is skipped, so
        // multi-digit numbers split. Example: "12;3" gives [1, 2, 3].
        foreach (char bt in btStr) {
            //添加空白判断
            if (bt.ToString().Length <= 0) {
                continue;
            }
            //数字判断
            int digital = 0;
            //不是数字
            if (!int.TryParse(bt.ToString(), out digital)) {
                continue;
            }
            byteList.Add(Convert.ToByte(digital));
        }
        return byteList;
    }
    #endregion

    #region 游戏本身过程（非IUpdatebale接收网络数据）
    /// <summary>
    /// 保存游戏设置
    /// </summary>
    private void SaveGameSetting() {
        // Stored format is "<HTRensheng>|<HTTexiaoyin>" under one PlayerPrefs key; GetGameSetting
        // reads it back in the same order.
        string spli = "|";
        StringBuilder sb = new StringBuilder();

        sb.Append(ConstString.HTRensheng);

        sb.Append(spli + ConstString.HTTexiaoyin);


        PlayerPrefs.SetString("PlayerYbhtGameSetting", sb.ToString());

    }
    /// <summary>
    /// 注册表中获取游戏设置
    /// </summary>
    private void GetGameSetting() {
        if (PlayerPrefs.HasKey("PlayerYbhtGameSetting")) {
            string gameSeting = PlayerPrefs.GetString("PlayerYbhtGameSetting");
            Debug.Log("==从注册表中获取游戏设置====gameSeting=" + gameSeting);
            if (gameSeting != null && gameSeting.Length > 0) {
                // Example: "1|0" sets HTRensheng to 1 and HTTexiaoyin to 0. Fewer than two fields
                // ignores the stored value entirely, and a third field is only logged.
                string[] settings = gameSeting.Split('|');
                if (settings.Length >= 2) {



                    if (settings.Length == 3) {
                        Debug.Log("=== 从注册表中获取游戏设置=====settings.Length==" + settings.Length + "===settings[0]==" + settings[0] + "====settings[1]===" + settings[1] + "===" + settings[2]);

                    }
                    int Rensheng = 0;
                    // A field that does not parse leaves the current ConstString value unchanged,
                    // and that value is still copied into the sound fields below.
                    if (Int32.TryParse(settings[0], out Rensheng)) {
                        ConstString.HTRensheng = Rensheng;
                    }
                    int Texiaoyin = 0;
                    if (Int32.TryParse(settings[1], out Texiaoyin)) {
                        ConstString.HTTexiaoyin = Texiaoyin;
                    }

                    // The sound fields are filled from ConstString, not straight from the parsed
                    // numbers, so they also hold the earlier values when parsing fails.
                    setHuaTusound = ConstString.HTRensheng;

                    isOpenSound = ConstString.HTTexiaoyin;


                    Debug.Log("===从注册表中获取游戏设置=====HTSound==" + Rensheng + "=========HTtexiaosound==" + Texiaoyin);
                }
            }
        }
    }

    public void EnableTimer() {
        // Stops the countdown and clears OnTimeStop, so a stopped timer cannot later fire a
        // callback left over from the last turn.
        TimeCount.GetComponent<HTCountdowntimer>().StopToCount();
        TimeCount.GetComponent<HTCountdowntimer>().OnTimeStop = null;
    }

    //手牌
    void FaPaiAni(object message) {
        // Decodes the raw server bytes into a SEND_HAND_CARD message; only its hand-card string is
        // used for drawing.
        YBHTDataClass.SEND_HAND_CARD SC = DataParse.AnalysisData<YBHTDataClass.SEND_HAND_CARD>((byte[])message);
        Debug.Log("========FaPaiAni=====" + SC.remainingDealerNum + "====FaPaiAni====" + SC.handCardListString);

        Darwshoupai(SC.handCardListString);

    }
    void Darwshoupai(string shoupai) {
        YBHTCard[] Magicdata = new YBHTCard[10];


        GameObject ShouPai = GameObject.Find("MyShouPai");//手牌

        List<byte> shoupaipai = new List<byte>();
        // Expects a ';'-terminated list; the empty segment after the last ';' is skipped. Each
        // field must be 0 to 255, or Convert.ToByte throws. Example: "4;17;...;" gives bytes 4, 17
        // and so on.
        string[] s1 = shoupai.Split(';');
        for (int i = 0; i < s1.Length - 1; i++) {
            shoupaipai.Add(Convert.ToByte(s1[i]));


        }
        // Exactly the first 10 values become cards. A string with fewer than 10 fields makes the
        // list indexer throw, and any extra values are ignored.
        for (int i = 0; i < 10; i++) {
            Magicdata[i] = new YBHTCard(shoupaipai[i]);
        }


        //init
        for (int index = 0; index < 2; ++index) {

            YBHTDeskDircetion direct = GetYBHTDirection(index);  //其他玩家位置

            InitShouPai((byte)index, MyShouPai);

            if (direct == YBHTDeskDircetion.当前位置) {
                Debug.Log("==发手牌动画====发手牌动画===发手牌动画=11111111=");

                DrawShouPai(YBHTDeskDircetion.当前位置, Magicdata);

            }
        }

    }

    void FaGonggongPaiAni(object message) {//没有刷新公共牌
        YBHTDataClass.SEND_TABLE_CARD SC = DataParse.AnalysisData<YBHTDataClass.SEND_TABLE_CARD>((byte[])message);
        Debug.Log("=======SC.tableCardListString.Length===" + SC.tableCardListString.Length);
        // A short table string (under 10 chars) also triggers a compare-card request, and
        // processing then continues.
        if (SC.tableCardListString.Length < 10) {
            GET_COMPARE_CARD_INFO();
        }


        // Keeps the first 24 chars, room for eight ';'-terminated fields when the values are
        // short. Substring throws if the string is shorter than 24.
        SC.tableCardListString = SC.tableCardListString.Substring(0, 24);


        YBHTCard[] Magicdata = new YBHTCard[8];


        GameObject ShouPai = GameObject.Find("CommonCard");
        fpggp = new List<byte>();
        string[] s1 = SC.tableCardListString.Split(';');

        // Fills the shared fpggp list, replacing the earlier list object, with the parsed bytes;
        // the first 8 become the drawn table cards.
        for (int i = 0; i < s1.Length - 1; i++) {
            fpggp.Add(Convert.ToByte(s1[i]));


        }
        for (int i = 0; i < 8; i++) {
            Magicdata[i] = new YBHTCard(fpggp[i]);
        }


        // Registers CommonCard under the local direction before drawing. GgCardreSort clears the
        // collection before adding again, but this path does not.
        GonggiongPaiObject.Add(YBHTDeskDircetion.当前位置, CommonCard);
        DrawGonggongPai(YBHTDeskDircetion.当前位置, Magicdata);

    }

    void GgCardreSort(object message) {

        YBHTDataClass.RESET_TABLE_CARD RTC = DataParse.AnalysisData<YBHTDataClass.RESET_TABLE_CARD>((byte[])message);

        Debug.Log("====RTC.tableCardListString====" + RTC.tableCardListString + "======tableCardString===" + RTC.tableCardString);

        // Server text may be padded with NUL chars, so these are trimmed along with whitespace
        // before splitting into '|' groups for SortCommCardPosion.
        outhts = (new String(RTC.tableCardListString.ToCharArray()).Trim('\0').Trim()).Split('|');



        // Unlike FaGonggongPaiAni, the string is cut only when longer than 24, so a shorter one is
        // parsed whole.
        if (RTC.tableCardString.Length > 24) {
            RTC.tableCardString = RTC.tableCardString.Substring(0, 24);
        }

        GonggiongPaiObject.Clear();
        YBHTCard[] Magicdata = new YBHTCard[8];
        GameObject ShouPai = GameObject.Find("CommonCard");
        List<byte> shoupaipai = new List<byte>();
        string[] s1 = RTC.tableCardString.Split(';');
        for (int i = 0; i < s1.Length - 1; i++) {
            shoupaipai.Add(Convert.ToByte(s1[i]));
        }
        // GongGongPaiList is keyed by table slot 0 to 7. SortCommCardPosion uses it to match scene
        // children by Suits, so it must be filled before the coroutine runs.
        for (int i = 0; i < 8; i++) {
            Magicdata[i] = new YBHTCard(shoupaipai[i]);
            GongGongPaiList.Add(i,  Magicdata[i]);
        }

        // The first game waits 2 s before regrouping, and later games regroup at once.
        if (GameCount > 0) {
            StartCoroutine(SortCommCardPosion(outhts, 0, Magicdata));
        } else {
            StartCoroutine(SortCommCardPosion(outhts, 2, Magicdata));
        }


    }



    IEnumerator SortCommCardPosion(string[] GGPstring, float time, YBHTCard[] card1) {
        yield return new WaitForSeconds(time);

        // Draws the eight table cards after the delay, then groups cards that share a slot by
        // tweening them onto stack planes.
        GonggiongPaiObject.Add(YBHTDeskDircetion.当前位置, CommonCard);
        DrawGonggongPai(YBHTDeskDircetion.当前位置, card1);



        Ggsortlist.Clear();
        Ggsortlist = new Dictionary<int, List<YBHTCard>>();

        // Each group looks like "slot:cards" and the last split segment is skipped, so the string
        // is expected to end with '|'. Example: a group "3:..." stores the text after the colon in
        // GgpList[3] and its parsed cards in Ggsortlist under the loop index.
        for (int i = 0; i < GGPstring.Length - 1; i++) {
            string[] outMj = GGPstring[i].Split(':');
            if (outMj[0].Length > 0) {
                GgpList[int.Parse(outMj[0])] = outMj[1];
                Ggsortlist.Add(i, StringToHuaTuList(outMj[1]));
            }

            // The exact texts "92" and "93" are cleared to empty in GgpList; Ggsortlist keeps
            // their parsed cards.
            if (GgpList[i].Equals("92") || GgpList[i].Equals("93"))
            {
                GgpList[i] = string.Empty;
            }
            // Only slots holding two or more cards are regrouped. Table children whose slot card
            // matches a card in the group by Suits are tweened, except the child already at this
            // slot.
            if (Ggsortlist[i].Count > 1) {

                Transform[] child = CommonCard.GetComponentsInChildren<Transform>();
                List<GameObject> golist1 = new List<GameObject>();
                for (int j = 0; j < child.Length - 1; j++) {
                    foreach (YBHTCard card in Ggsortlist[i]) {
                        if (GongGongPaiList[j ].Suits == card.Suits) {
                            int jk = j + 1;
                            int ik = i + 1;
                            GameObject go = FindChild(CommonCard, (jk).ToString());
                            GameObject to = FindChild(CommonCard1, "Plane" + ik);
                            GameObject to1 = FindChild(CommonCard2, "Plane" + ik);
                            GameObject to2 = FindChild(CommonCard3, "Plane" + ik);

                            if (i != j && go != null) {
                                golist1.Add(go);
                                go.AddComponent<TweenTransform>();
                                go.GetComponent<TweenTransform>().from = go.transform;
                                // Moved cards stack by arrival order: the first goes to
                                // Plane(slot) under CommonCard1, the second under CommonCard2, the
                                // third under CommonCard3. Each is renamed to the slot number so
                                // later lookups by name treat it as part of that slot.
                                if (golist1.Count == 2) {
                                    go.GetComponent<TweenTransform>().to = FindChild(CommonCard2, "Plane" + ik).transform;
                                    go.name = ik.ToString();
                                } else if (golist1.Count == 3) {
                                    go.GetComponent<TweenTransform>().to = to2.transform;
                                    go.name = ik.ToString();
                                    Debug.Log("==333=====go.name====" + go.name + "===num1=====" + ik);

                                } else {
                                    go.GetComponent<TweenTransform>().to = to.transform;
                                    go.name = ik.ToString();
                                }
                                // Each moved card plays one 1 s TweenTransform from where it is to
                                // the chosen plane.
                                go.GetComponent<TweenTransform>().style = UITweener.Style.Once;
                                go.GetComponent<TweenTransform>().duration = 1f;

                            }
                        }
                    }
                }
            }
        }


    }
    //断线重连
    IEnumerator SortCommCardPosionReconnect(string[] GGPstring, float time) {
        // Rebuilds the table after a reconnect without tweening. It parses the same "slot:cards"
        // groups as SortCommCardPosion, then sets each slot's cards in place.
        yield return new WaitForSeconds(time);

        Ggsortlist.Clear();
        Ggsortlist = new Dictionary<int, List<YBHTCard>>();

        for (int i = 0; i < GGPstring.Length - 1; i++) {
            string[] outMj = GGPstring[i].Split(':');
            if (outMj[0].Length > 0) {
                GgpList[int.Parse(outMj[0])] = outMj[1];
                Ggsortlist.Add(i, StringToHuaTuList(outMj[1]));

            }
            if (GgpList[i].Equals("92") || GgpList[i].Equals("93")) {
                GgpList[i] = string.Empty;
            }
            Transform[] child = CommonCard.GetComponentsInChildren<Transform>();
            // A slot with no cards has its child, named slot+1, destroyed.
            if (Ggsortlist[i].Count == 0) {
                NGUITools.Destroy(FindChild(CommonCard, (i + 1).ToString()));
            }
            if (Ggsortlist[i].Count > 0) {
                int num1 = i + 1;
                // The existing child keeps the slot's first card. The second, third and fourth
                // cards get new "duanxianGGpai" objects placed on Plane(slot+1) under CommonCard1,
                // CommonCard2 and CommonCard3.
                FindChild(CommonCard, (i + 1).ToString()).GetComponent<CardDataValue>().Data = Ggsortlist[i][0];
                YBHTCardStructure.DrawBigCard(FindChild(CommonCard, (i + 1).ToString()), Ggsortlist[i][0], false);
                Debug.Log("==断线重连刷新公共牌======FindChild(CommonCard, (" + i + " + 1)).name=" + FindChild(CommonCard, (i + 1).ToString()).name);

                if (Ggsortlist[i].Count >= 2) {
                    GameObject GGP = null;
                    GGP = ((GameObject)Instantiate(AssetsLoader.HTRes.prefab["duanxianGGpai"] as GameObject));
                    GGP.transform.parent = CommonCard.transform;
                    GGP.transform.localPosition = FindChild(CommonCard1, "Plane" + num1).transform.localPosition;
                    GGP.transform.localScale = FindChild(CommonCard1, "Plane" + num1).transform.localScale;
                    GGP.GetComponent<CardDataValue>().Data = Ggsortlist[i][1];
                    // Extra cards share the slot's name, matching the renaming done in the tweened
                    // path. Cards past the fourth in a group are not drawn.
                    GGP.name = num1.ToString();
                    YBHTCardStructure.DrawBigCard(GGP, Ggsortlist[i][1], false);
                }

                if (Ggsortlist[i].Count >= 3) {
                    GameObject GGP = null;
                    GGP = ((GameObject)Instantiate(AssetsLoader.HTRes.prefab["duanxianGGpai"] as GameObject));
                    GGP.transform.parent = CommonCard.transform;
                    GGP.transform.localPosition = FindChild(CommonCard2, "Plane" + num1).transform.localPosition;
                    GGP.transform.localScale = FindChild(CommonCard2, "Plane" + num1).transform.localScale;
                    GGP.GetComponent<CardDataValue>().Data = Ggsortlist[i][2];
                    GGP.name = num1.ToString();
                    YBHTCardStructure.DrawBigCard(GGP, Ggsortlist[i][2], false);
                }
                if (Ggsortlist[i].Count >= 4) {
                    GameObject GGP = null;
                    GGP = ((GameObject)Instantiate(AssetsLoader.HTRes.prefab["duanxianGGpai"] as GameObject));
                    GGP.transform.parent = CommonCard.transform;
                    GGP.transform.localPosition = FindChild(CommonCard3, "Plane" + num1).transform.localPosition;
                    GGP.transform.localScale = FindChild(CommonCard3, "Plane" + num1).transform.localScale;
                    GGP.GetComponent<CardDataValue>().Data = Ggsortlist[i][3];
                    GGP.name = num1.ToString();
                    YBHTCardStructure.DrawBigCard(GGP, Ggsortlist[i][3], false);
                }
            }

        }

    }
    #endregion
}
