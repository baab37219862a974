/*
 * Decodes this client's incoming mahjong table messages into table state and scene objects, and
 * builds and sends request structs back over the game channel. The handled messages are round
 * results, a reconnect snapshot, a reconnect failure, listen announcements and a hand restore. The
 * sent requests are discards, claims, kongs, wins, listen declarations and tile-arrangement
 * requests. Reconnect restoration first parses several NUL-padded text fields into per-seat
 * arrays, then redraws discards, hands, claimed sets and flower tiles from them. Claim detection
 * counts the options that are available, passes the running count to each UI setup method, and the
 * buttons' handlers then call the send methods. Shared fields such as MyListMajiang, IsTingPaiIng,
 * IsTuoGuanIng and CanOutCard tie the receive, detect and send paths together.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public partial class Dzmj_Main : GameParent
{
    #region 接受数据

    /// <summary>
    /// 游戏结束
    /// </summary>
    /// <param name="message"></param>
    public void CircleEnd(object message)
    {
        // Marks the round as ended before the result payload is unpacked.
        IsCircleEnd = true;
        
        DzmjDataClass.CircleEnd circleEnd = DataParse.AnalysisData<DzmjDataClass.CircleEnd>((byte[])message);
        // New lists are assigned rather than cleared, so a list reference taken earlier keeps the
        // previous round's values. Each list ends with seven entries: the six named in the comment
        // below, plus the seat number at index 6.
        FirstPlayer = new List<int>();
        SecondPlayer = new List<int>();
        ThirdPlayer = new List<int>();
        ForthPlayer = new List<int>();
        //依次添加先财富,筹码,钱夹,经验,漂数,等级
        for (int i = 0; i < 4; i++)
        {
            // Each case reads column i of the same seven arrays, so every array must hold at least
            // four entries. For example, column 2 of each array lands in ThirdPlayer.
            switch (i)
            {
                case 0: FirstPlayer.Add(circleEnd.crank[i]);
                    FirstPlayer.Add(circleEnd.wlchip[i]);
                    FirstPlayer.Add(circleEnd.wlwallet[i]);
                    FirstPlayer.Add(circleEnd.exper[i]);
                    FirstPlayer.Add(circleEnd.lottery[i]);
                    FirstPlayer.Add(circleEnd.level[i]);
                    FirstPlayer.Add(circleEnd.deskStation[i]);
                    break;
                case 1: SecondPlayer.Add(circleEnd.crank[i]);
                    SecondPlayer.Add(circleEnd.wlchip[i]);
                    SecondPlayer.Add(circleEnd.wlwallet[i]);
                    SecondPlayer.Add(circleEnd.exper[i]);
                    SecondPlayer.Add(circleEnd.lottery[i]);
                    SecondPlayer.Add(circleEnd.level[i]);
                    SecondPlayer.Add(circleEnd.deskStation[i]);
                    break;
                case 2: ThirdPlayer.Add(circleEnd.crank[i]);
                    ThirdPlayer.Add(circleEnd.wlchip[i]);
                    ThirdPlayer.Add(circleEnd.wlwallet[i]);
                    ThirdPlayer.Add(circleEnd.exper[i]);
                    ThirdPlayer.Add(circleEnd.lottery[i]);
                    ThirdPlayer.Add(circleEnd.level[i]);
                    ThirdPlayer.Add(circleEnd.deskStation[i]);
                    break;
                case 3: ForthPlayer.Add(circleEnd.crank[i]);
                    ForthPlayer.Add(circleEnd.wlchip[i]);
                    ForthPlayer.Add(circleEnd.wlwallet[i]);
                    ForthPlayer.Add(circleEnd.exper[i]);
                    ForthPlayer.Add(circleEnd.lottery[i]);
                    ForthPlayer.Add(circleEnd.level[i]);
                    ForthPlayer.Add(circleEnd.deskStation[i]);
                    break;
            }
        }
        
            
    }

    /// <summary>
    /// 重连信息返回
    /// </summary>
    public void RecomeInfo(object message)
    {
        DzmjDataClass.ReconnectInfo reInfo = DataParse.AnalysisData<DzmjDataClass.ReconnectInfo>((byte[])message);
        int gamestatus = reInfo.gamestatus;
        int mydeskIndex = reInfo.myDeskIndex;
        // Status values 0 and 5 are both restored as a waiting table, where only seats and chips
        // are rebuilt. Any other value rebuilds a hand in progress.
        if (gamestatus == 0 || gamestatus == 5)
        {
            gameStatus = GameStatus.Waiting;
            GlobalClass.CurrentPlayer.DeskIndex = (DeskPosition)mydeskIndex;
            GlobalClass.CurrentPlayer.DeskDirection = getPlayerDirection(mydeskIndex);
            GlobalClass.CurrentPlayer.ChouMa = reInfo.chips[mydeskIndex];
            // While bGameReConnect is set, the current player is not added again; the flag is
            // cleared at the end of this method.
            if (!bGameReConnect)
            {
                AddUserInfo(GlobalClass.CurrentPlayer);
            }
            // Other seats come from the locally cached desk at Src_DeskNum. UserList is indexed by
            // seat, so each branch below amounts to UserList[i] with its chips taken from the
            // snapshot.
            ClientDeskInfo cdInfo = GlobalClass.RoomDeskList[GlobalClass.Src_DeskNum];
            for (int i = 0; i < 4; i++)
            {
                if (i != mydeskIndex)
                {
                    if (i == 0)
                    {
                        cdInfo.UserList[0].ChouMa = reInfo.chips[i];
                        AddUserInfo(cdInfo.UserList[0]);
                    }
                    else if (i == 1)
                    {
                        cdInfo.UserList[1].ChouMa = reInfo.chips[i];
                        AddUserInfo(cdInfo.UserList[1]);
                    }
                    else if (i == 2)
                    {
                        cdInfo.UserList[2].ChouMa = reInfo.chips[i];
                        AddUserInfo(cdInfo.UserList[2]);
                    }
                    else if (i == 3)
                    {
                        cdInfo.UserList[3].ChouMa = reInfo.chips[i];
                        AddUserInfo(cdInfo.UserList[3]);
                    }
                }
            }
            // In IsYiQuanSai mode no continue button is scheduled; otherwise the coroutine starts
            // with a 0.7 second delay.
            if (!GlobalClass.IsYiQuanSai)
            {
                StartCoroutine(ContinueButton(0.7f));
            }
        }
        else
        {
            gameStatus = GameStatus.Gameing;
            GlobalClass.IsReconnect = false;//如果重连，设置还原
            // Uses OutCardIndex as it stands before it is overwritten from the snapshot further
            // down. A value of 0 gives -1, which wraps to seat 3.
            LastOutPlayerDeskIndex =  OutCardIndex- 1;//上个出牌玩家的索引
            if (LastOutPlayerDeskIndex < 0) { LastOutPlayerDeskIndex = 3; }
            ShaiZiNum = reInfo.shaizi;
            int waittimer = reInfo.waittime;
            PaiQiangNum = reInfo.leftnum;
            // Stays 0 outside IsYiQuanSai mode, and that 0 is what SetGameState receives.
            int liancount = 0;
           

            LastPlayerOutMj = new MaJiang(reInfo.lastmj);
            if (GlobalClass.IsYiQuanSai)
            {
                liancount = reInfo.liancount;
                GlobalClass.CurrentPlayer.ChouMa = reInfo.chips[mydeskIndex];
            }
            EastDeskIndex = reInfo.eastIndex;
            ZhuangJiaIndex = reInfo.zhuangIndex;
            // Char-array fields arrive padded with NUL characters; Trim((char)0) strips them so
            // only the payload text remains.
            string player = new string(reInfo.mymjs).Trim((char)0);
            
            string[] playerDesk = new string[4];
            // outmjs holds '|'-separated "seat:tiles" entries. For example, an entry "2:abc"
            // stores "abc" in playerDesk[2]. Empty segments are skipped, and seats without an
            // entry stay null.
            string[] deskInfo = (new string(reInfo.outmjs).Trim((char)0)).Trim().Split('|');
            for (int i = 0; i < deskInfo.Length; i++)
            {
                if (deskInfo[i].Length > 0)
                {
                    string[] newShouPai = deskInfo[i].Split(':');
                    playerDesk[int.Parse(newShouPai[0])] = newShouPai[1];
                }
            }
            string[] newCard = new string[4];
            // lanpaimjs uses the same "seat:text" format, filling newCard. This loop also skips
            // entries whose seat part is empty.
            string[] newInfo = (new string(reInfo.lanpaimjs).Trim((char)0)).Trim().Split('|');
            for (int i = 0; i < newInfo.Length; i++)
            {
                if (newInfo[i].Length > 0)
                {
                    string[] newShouPai = newInfo[i].Split(':');
                    if (newShouPai[0].Length > 0)
                    {
                        newCard[int.Parse(newShouPai[0])] = newShouPai[1];
                    }
                }
            }
            // A listening player is also put into auto-play, the same pairing SendTingPaiAction
            // sets when listen is declared.
            IsTingPaiIng = reInfo.istings[mydeskIndex] == 1 ? true : false;
            IsTuoGuanIng = IsTingPaiIng;
            //如果玩家已听牌
            if (IsTingPaiIng)
            {
                // Slot 0 of both KouTingHelp arrays belongs to the current player. The direction
                // switch further down uses slots 1, 2 and 3 for right, opposite and left.
                KouTingHelp2[0] = false;
                KouTingHelp[0] = 2;
            }
            Dictionary<int, int> newLanPai = new Dictionary<int, int>();
            string[] newShouPai1 = new string[4];
            // lanpais separates seats with '%' and puts ':' after the seat number. Each seat's
            // payload is split again on '|' further down.
            string[] newInfo1 = (new string(reInfo.lanpais).Trim((char)0)).Trim().Split('%');
            for (int i = 0; i < newInfo1.Length; i++)
            {
                if (newInfo1[i].Length > 0)
                {
                    string[] newShouPai = newInfo1[i].Split(':');
                    if (newShouPai[0].Length > 0)
                    {
                        newShouPai1[int.Parse(newShouPai[0])] = newShouPai[1];
                    }
                }
            }
            // Only the own seat's entries fill newLanPai here. The first two characters of each
            // item become the key and the single character at position 3 becomes the value, with
            // position 2 skipped. For example, an item "12x3" maps 12 to 3. A repeated key keeps
            // its first value.
            if (newShouPai1[mydeskIndex].Length>0)
            {
                string[] cardtemp = newShouPai1[mydeskIndex].Split('|');
                foreach (string c in cardtemp)
                {
                    if (c.Length > 0)
                    {
                        if (!newLanPai.ContainsKey(int.Parse(c.Substring(0, 2))))
                        {
                            newLanPai.Add(int.Parse(c.Substring(0, 2)), int.Parse(c.Substring(3, 1)));
                        }
                    }
                }
            }
            // lanpaiIndex holds '|'-separated "seat:text" pairs. Each seat may appear only once,
            // since Dictionary.Add throws on a repeated key. An empty field leaves the dictionary
            // empty, so every seat gets an empty string below.
            string haipaiindex =(new string(reInfo.lanpaiIndex).Trim((char)0));
            Dictionary<int, string> lastPaiIndexList = new Dictionary<int, string>();
            if (!string.IsNullOrEmpty(haipaiindex))
            {
                string[] hapaiList = haipaiindex.Split('|');
                foreach (string c in hapaiList)
                {
                    string[] d = c.Split(':');
                    lastPaiIndexList.Add(int.Parse(d[0]), d[1]);
                }
            }
            // Own seat, direction and chips are restored before the redraw calls below, which read
            // DeskIndex.
            GlobalClass.CurrentPlayer.IsReady = true;
            GlobalClass.CurrentPlayer.DeskIndex = (DeskPosition)mydeskIndex;
            GlobalClass.CurrentPlayer.DeskDirection = getPlayerDirection(mydeskIndex);
            GlobalClass.CurrentPlayer.ChouMa = reInfo.chips[mydeskIndex];
            if (!bGameReConnect)
            {
                AddUserInfo(GlobalClass.CurrentPlayer);
            }
            string indexDesk = string.Empty;
            if (lastPaiIndexList.ContainsKey((int)GlobalClass.CurrentPlayer.DeskIndex))
                indexDesk = lastPaiIndexList[(int)GlobalClass.CurrentPlayer.DeskIndex];
            // Redraws the own discards, then the hand, then the claimed sets. JieXiLanPai receives
            // the map built from the own seat's entries.
            RecovertOutPai(DeskDircetion.当前, playerDesk[mydeskIndex], indexDesk);//当前玩家打出的牌
            RecoverMyShouPai(player);//恢复当前玩家的手牌
            JieXiLanPai(newCard[mydeskIndex], DeskDircetion.当前, (int)GlobalClass.CurrentPlayer.DeskIndex, newLanPai);//自己蓝牌
            ClientDeskInfo cdInfo = GlobalClass.RoomDeskList[GlobalClass.Src_DeskNum];
            // For each other seat, the steps run in this order: chips and user info, discards with
            // their index text, a face-down hand of spcounts[i] tiles, claimed sets, then the
            // listen display.
            for (int i = 0; i < 4; i++)
            {
                if (i != mydeskIndex)
                {
                    if (i == 0)
                    {
                        cdInfo.UserList[0].ChouMa = reInfo.chips[i];
                        AddUserInfo(cdInfo.UserList[0]);
                    }
                    else if (i == 1)
                    {
                        cdInfo.UserList[1].ChouMa = reInfo.chips[i];
                        AddUserInfo(cdInfo.UserList[1]);
                    }
                    else if (i == 2)
                    {
                        cdInfo.UserList[2].ChouMa = reInfo.chips[i];
                        AddUserInfo(cdInfo.UserList[2]);
                    }
                    else if (i == 3)
                    {
                        cdInfo.UserList[3].ChouMa = reInfo.chips[i];
                        AddUserInfo(cdInfo.UserList[3]);
                    }
                    int cardcount = reInfo.spcounts[i];
                    DeskDircetion deskDrection = getPlayerDirection(i);//玩家方向

                    string nIndexInfo = string.Empty;
                    if (lastPaiIndexList.ContainsKey(i))
                        nIndexInfo = lastPaiIndexList[i];

                    RecovertOutPai(deskDrection, playerDesk[i], nIndexInfo);//其他玩家打出的牌
                    RecoverShouPai(cardcount, deskDrection);
                    // The same dictionary is reused for every seat, so it is cleared first. Here a
                    // seat's payload must be longer than 2 characters, while the own seat only
                    // needed non-empty text.
                    newLanPai.Clear();
                    if (newShouPai1[i].Length > 2)
                    {
                        string[] cardtemp = newShouPai1[i].Split('|');
                        foreach (string c in cardtemp)
                        {
                            if (c.Length > 0)
                            {
                                if (!newLanPai.ContainsKey(int.Parse(c.Substring(0, 2))))
                                {
                                    newLanPai.Add(int.Parse(c.Substring(0, 2)), int.Parse(c.Substring(3, 1)));
                                }
                            }
                        }
                    }
                    JieXiLanPai(newCard[i], deskDrection,  i, newLanPai);

                    //该玩家已听牌
                    if (reInfo.istings[i] == 1)
                    {
                        SetPlayerTing(deskDrection);
                        // For a listening opponent, that direction's KouTingHelp slots are set and
                        // every tile in that side's hand is rotated to 90, 180 or 270 degrees
                        // around Y.
                        switch (deskDrection)
                        {
                            case DeskDircetion.当前: break;
                            case DeskDircetion.右边: KouTingHelp2[1] = false; KouTingHelp[1] = 2;
                                MyRotation.eulerAngles = new Vector3(0, 90, 0);
                                foreach (GameObject go in RightShouPai) { go.transform.rotation = MyRotation; } break;
                            case DeskDircetion.对面: KouTingHelp2[2] = false; KouTingHelp[2] = 2;
                                MyRotation.eulerAngles = new Vector3(0, 180, 0);
                                foreach (GameObject go in DmShouPai) { go.transform.rotation = MyRotation; } break;
                            case DeskDircetion.左边: KouTingHelp2[3] = false; KouTingHelp[3] = 2;
                                MyRotation.eulerAngles = new Vector3(0, 270, 0);
                                foreach (GameObject go in LeftShouPai) { go.transform.rotation = MyRotation; } break;
                        }
                    }
                }
            }
            // The current turn is taken from the snapshot; only when it equals the own seat is
            // discarding enabled.
            OutCardIndex = reInfo.currenPlayIndex;
            if (OutCardIndex == (int)GlobalClass.CurrentPlayer.DeskIndex)
            {
                CanOutCard = true;
            }
            // Flower tiles arrive as '|'-separated "seat:n,n,..." entries. For example, "1:5,6"
            // draws two MaJiang built from 5 and 6 on seat 1's side. Entries with an empty seat or
            // an empty tile list are skipped.
            string[] newHuaPai = (new string(reInfo.huaPaiListstr).Trim((char)0)).Split('|');
            for (int i = 0; i < newHuaPai.Length; i++)
            {
                if (newHuaPai[i].Length > 0)
                {
                    string[] newShouPai = newHuaPai[i].Split(':');
                    if (newShouPai[0].Length > 0 && newShouPai[1].Length > 0)
                    {
                        List<MaJiang> backList = new List<MaJiang>();
                        DeskDircetion deskDrection = getPlayerDirection(int.Parse(newShouPai[0]));//玩家方向

                        string[] backCard = newShouPai[1].Split(',');
                        for (int j = 0; j < backCard.Length; j++)
                        {
                            if (backCard[j].Length > 0)
                                backList.Add(new MaJiang(int.Parse(backCard[j])));
                        }
                        DrawHuaPaiList(deskDrection, backList);
                    }
                }
            }

            // The dealer is resolved once every seat has been added through AddUserInfo above.
            ZhuangjiaUser = GetUserByDeskIndex(ZhuangJiaIndex);

            // The wall is redrawn from the remaining count, then SetGameState gets the raw status,
            // the wait time and liancount.
            RecoverPaiQaing(PaiQiangNum);
            //设置玩家状态
            SetGameState(gamestatus, waittimer, liancount);
        }
        // Runs after both branches. All four seats are lit, the 3D hand skin is applied if
        // enabled, and colors are restored with no delay. bGameReConnect is then cleared, so a
        // later snapshot adds the current player again.
        for (int i = 0; i < 4; i++)
        {
            LightColor(i, true);
        }
        if (ConstString.ThreeDhand)
        {
            ShowHandSkin();
        }
        StartCoroutine(RecoverNormalColor(0));
        bGameReConnect = false;
    }

    /// <summary>
    /// 断线重连回退
    /// </summary>
    /// <param name="message"></param>
    public void RecomeFail(object message)
    {
        // On reconnect failure the client leaves through ProcessQuit toward "DzmjRoom", passing
        // the ShowExitDiag field by reference.
        ProcessQuit(ref ShowExitDiag, "DzmjRoom", false);
    }

    /// <summary>
    /// 听牌的信息
    /// </summary>
    /// <param name="message"></param>
    public void KouTing(object message)
    {
        DzmjDataClass.TingPai tingpai = DataParse.AnalysisData<DzmjDataClass.TingPai>((byte[])message);
        int deskStation = tingpai.deskStation;
        // Only type 1 is acted on. The steps are the visual prompt, the voice if HumanSound is on,
        // the "tingpai" background clip, the PengSound coroutine, and finally marking that seat as
        // listening.
        if (tingpai.type == 1)
        {
            StartCoroutine(LanPaiTishiFlash("kouting", getPlayerDirection( deskStation)));

            if (ConstString.HumanSound)
            {
                PlayerAction pa = PlayerAction.听牌;
                PlayerActionSound(pa, deskStation);//听牌--声音
            }
            BGMusicObject.audio.clip = (AudioClip)BGClip["tingpai"];
            BGMusicObject.audio.Play();
            StartCoroutine(PengSound());
            SetPlayerTing(getPlayerDirection(deskStation));
        }
    }

    /// <summary>
    /// 恢复玩家手牌列表
    /// </summary>
    /// <param name="message"></param>
    public void RestoreShouPai(object message)
    {
        DzmjDataClass.PaiData data = DataParse.AnalysisData<DzmjDataClass.PaiData>((byte[])message);
        // Comma-separated tile numbers. Empty or non-numeric pieces, such as one after a trailing
        // comma, are dropped by the TryParse check.
        string[] newShouPai = new string(data.mjList).Trim((char)0).Split(',');
        List<MaJiang> newMJList = new List<MaJiang>();
        for (int i = 0; i < newShouPai.Length; i++)
        {
            int newInt;
            if (newShouPai[i].Length > 0 && int.TryParse(newShouPai[i], out newInt))
            {
                newMJList.Add(new MaJiang(newInt));
            }
        }
        // The whole hand is replaced rather than merged, and discarding is enabled before the hand
        // is sorted and redrawn.
        CanOutCard = true;
        MyListMajiang.Clear();
        MyListMajiang.AddRange(newMJList);
        ShouPaiPaiXu(false);
    }

    #endregion


    #region 发送出牌数据

    /// <summary>
    /// 出牌
    /// </summary>
    public void MyOutMJAction(MaJiang mj, bool isTimeUp)
    {
        // The own seat is recorded as the last discarder before the request is sent, without
        // waiting for the server's reply.
        LastOutPlayerDeskIndex = (int)GlobalClass.CurrentPlayer.DeskIndex;//记录下当前玩家的索引
        DzmjDataClass.ChuPaiReq chupaiData = new DzmjDataClass.ChuPaiReq();
        chupaiData.mjNum = mj.ToByte();
        // The number of tiles in hand at the moment of sending, cast to byte.
        chupaiData.mjCount = (byte)MyListMajiang.Count;
        chupaiData.isTimeUp = (byte)(isTimeUp ? 1 : 0);

        SendData<DzmjDataClass.ChuPaiReq>(chupaiData, (int)H0502.MdmGame, (int)DzmjMessageID.RequestID.ASS_REQUEST_CHUPAI);
    }

    #endregion

    #region 发送蓝牌数据

    /// <summary>
    /// 吃牌：会话=302（蓝牌类型）=2（吃牌）
    /// </summary>
    public void ChiPaiAction(MaJiang mj1, MaJiang mj2)
    {
        // Carries the two hand tiles that are to join the discarded tile; the other tile fields
        // keep their defaults.
        DzmjDataClass.LanPaiReq lanPai = new DzmjDataClass.LanPaiReq();

        lanPai.mjNum1 = mj1.ToByte();
        lanPai.mjNum2 = mj2.ToByte();

        SendData<DzmjDataClass.LanPaiReq>(lanPai, (int)H0502.MdmGame, (int)DzmjMessageID.RequestID.ASS_REQUEST_CHIPAI);
    }

    /// <summary>
    /// 碰牌
    /// </summary>
    private void PengPaiAction()
    {
        // No tile field is set; only the request ID tells this apart from the other empty
        // LanPaiReq sends.
        DzmjDataClass.LanPaiReq lanPai = new DzmjDataClass.LanPaiReq();

        SendData<DzmjDataClass.LanPaiReq>(lanPai, (int)H0502.MdmGame, (int)DzmjMessageID.RequestID.ASS_REQUEST_PENGPAI);
    }

    /// <summary>
    /// 手中已经有三个，直接明杠
    /// </summary>
    private void MingGangPaiActionOne()
    {
        DzmjDataClass.LanPaiReq lanPai = new DzmjDataClass.LanPaiReq();

        SendData<DzmjDataClass.LanPaiReq>(lanPai, (int)H0502.MdmGame, (int)DzmjMessageID.RequestID.ASS_REQUEST_MINGGANG);
    }

    /// <summary>
    /// 碰牌摸到第四个，再明杠
    /// </summary>
    public void MingGangPaiActionTwo(MaJiang mj)
    {
        // An added kong sends the single drawn tile in mjNum1.
        DzmjDataClass.LanPaiReq lanPai = new DzmjDataClass.LanPaiReq();

        lanPai.mjNum1 = mj.ToByte();

        SendData<DzmjDataClass.LanPaiReq>(lanPai, (int)H0502.MdmGame, (int)DzmjMessageID.RequestID.ASS_REQUEST_JIANGANG);
    }

    /// <summary>
    /// 暗杠
    /// </summary>
    public void AnGangPaiAction(List<MaJiang> mjList)
    {
        // The list must hold at least four tiles, and only the first four are sent. The first tile
        // is kept in KtAnGang after sending.
        DzmjDataClass.LanPaiReq lanPai = new DzmjDataClass.LanPaiReq();

        lanPai.mjNum1 = mjList[0].ToByte();
        lanPai.mjNum2 = mjList[1].ToByte();
        lanPai.mjNum3 = mjList[2].ToByte();
        lanPai.mjNum4 = mjList[3].ToByte();
        SendData<DzmjDataClass.LanPaiReq>(lanPai, (int)H0502.MdmGame, (int)DzmjMessageID.RequestID.ASS_REQUEST_ANGANG);

        KtAnGang = mjList[0];
    }

    /// <summary>
    /// 听牌筹码已经一圈，摸到一个暗杠的进行暗杠
    /// </summary>
    public void KouTingAnGangPaiAction(List<MaJiang> listMj)
    {
        // Same body as AnGangPaiAction, sent under a different request ID; the first tile is
        // likewise kept in KtAnGang.
        DzmjDataClass.LanPaiReq lanPai = new DzmjDataClass.LanPaiReq();

        lanPai.mjNum1 = listMj[0].ToByte();
        lanPai.mjNum2 = listMj[1].ToByte();
        lanPai.mjNum3 = listMj[2].ToByte();
        lanPai.mjNum4 = listMj[3].ToByte();
        SendData<DzmjDataClass.LanPaiReq>(lanPai, (int)H0502.MdmGame, (int)DzmjMessageID.RequestID.ASS_REQUEST_KTANGANG);

        KtAnGang = listMj[0];
    }

    /// <summary>
    /// 不抢=点击archerBtn按钮。放弃蓝牌操作
    /// </summary>
    private void LanPaiDropAction()
    {
        // DropHuPai records that this pass also gave up an available win. The pass request is sent
        // with no body.
        if (IsCanHuPai)
        {
            DropHuPai = true;
        }
        SendData((int)H0502.MdmGame, (int)DzmjMessageID.RequestID.ASS_REQUEST_QUIT);
    }

    /// <summary>
    /// 胡牌数据发送
    /// </summary>
    /// <param name="mj"></param>
    private void HuPaiAction(MaJiang mj)
    {
        // Sent with no body, only the message IDs.
        SendData((int)H0502.MdmGame, (int)DzmjMessageID.RequestID.ASS_REQUEST_HUPAI);
    }

    /// <summary>
    /// 自摸牌
    /// </summary>
    IEnumerator ZiMoAction(MaJiang mj, float seconds)
    {
        // Waits the given seconds before building the request; the overload below starts this
        // coroutine with a delay of 0.
        yield return new WaitForSeconds(seconds);
        DzmjDataClass.ZiMoReq zimo = new DzmjDataClass.ZiMoReq();
        zimo.mjNum = mj.ToByte();

        SendData<DzmjDataClass.ZiMoReq>(zimo, (int)H0502.MdmGame, (int)DzmjMessageID.RequestID.ASS_REQUEST_ZIMO);
    }
    private void ZiMoAction(MaJiang mj)
    {
        StartCoroutine(ZiMoAction(mj, 0));
    }
    #endregion

    #region 发送听牌数据
    /// <summary>
    /// 听牌数据请求
    /// </summary>
    public void SendTingPaiAction(bool isTing)
    {
        DzmjDataClass.TingPai TingPai = new DzmjDataClass.TingPai();
        // The seat enum is cast through int to byte for the wire field.
        TingPai.deskStation = (byte)(int)GlobalClass.CurrentPlayer.DeskIndex;
        if (isTing)
        {
            TingPai.type = 1;
        }
        else
        {
            TingPai.type = 0;
        }
        // Only declaring listen sets the local flags; sending type 0 leaves IsTingPaiIng and
        // IsTuoGuanIng as they were.
        if (isTing)
        {
            //听牌托管
            IsTuoGuanIng = IsTingPaiIng = true;
        }
        SendData<DzmjDataClass.TingPai>(TingPai, (int)H0502.MdmGame, (int)DzmjMessageID.RequestID.ASS_REQUEST_TING);
    }
    #endregion

    #region 调试作弊

    /// <summary>
    /// 配牌请求
    /// </summary>
    public void PeiShouPai(List<MaJiang> newMaJiangList)
    {
        DzmjDataClass.PaiData pai = new DzmjDataClass.PaiData();
        // Joins tile numbers with commas and no trailing comma; for example, tiles 11, 12 and 13
        // give "11,12,13".
        string newSMJ = null;
        for (int i = 0; i < newMaJiangList.Count; i++)
        {
            if (i < newMaJiangList.Count - 1) { newSMJ += newMaJiangList[i].ToInt().ToString() + ","; }
            else { newSMJ += newMaJiangList[i].ToInt().ToString(); }
        }
        // A 60-character buffer is filled with 'a', then overwritten from the start by the joined
        // text. The text must fit in 60 characters, or the copy loop runs past the array.
        char[] mjList = new char[60];
        for (int i = 0; i < 60; i++)
        {
            mjList[i] = 'a';
        }
        char[] newarray = newSMJ.ToCharArray();
        for (int i = 0; i < newarray.Length; ++i)
        {
            mjList[i] = newarray[i];
        }
        pai.mjList = mjList;
        pai.deskStation = 0;
        SendData<DzmjDataClass.PaiData>(pai, (int)H0502.MdmGame, (int)DzmjMessageID.RequestID.ASS_REQUEST_PEISHOUPAI);
    }

    /// <summary>
    /// 配剩下的牌
    /// </summary>
    public void PeiDanPai(List<MaJiang> danPaiList)
    {
        // Same encoding as PeiShouPai into a 60-character buffer, sent under the PEIDANPAI request
        // ID.
        DzmjDataClass.PaiData pai = new DzmjDataClass.PaiData();
        string newSMJ = null;
        for (int i = 0; i < danPaiList.Count; i++)
        {
            if (i < danPaiList.Count - 1) { newSMJ += danPaiList[i].ToInt().ToString() + ","; }
            else { newSMJ += danPaiList[i].ToInt().ToString(); }
        }
        char[] mjList = new char[60];
        for (int i = 0; i < 60; i++)
        {
            mjList[i] = 'a';
        }
        char[] newarray = newSMJ.ToCharArray();
        for (int i = 0; i < newarray.Length; ++i)
        {
            mjList[i] = newarray[i];
        }
        pai.mjList = mjList;
        pai.deskStation = 0;
        SendData<DzmjDataClass.PaiData>(pai, (int)H0502.MdmGame, (int)DzmjMessageID.RequestID.ASS_REQUEST_PEIDANPAI);
    }
    #endregion

    #region 判断哪些牌可以蓝

    /// <summary>
    /// 哪些牌可以蓝判断器（自摸牌）
    /// </summary>
    /// <param name="mj">听牌的那张牌，如果没有胡牌状态则为null</param>
    /// <param name="isHuPai">玩家可以胡牌，则按钮应该加flash效果</param>
    private bool LanPaiAction(MaJiang mj, bool isHuPai, List<MaJiang> tingPai, ref bool isAnGang)
    {
        // Counts the options offered, and each setup call receives the count so far. For example,
        // a concealed kong plus a win pass 1 and then 2.
        int lanPaiNum = 0;

        //开启托管牌桌不是听牌状态时

        if (IsTuoGuanIng && !IsTingPaiIng && !isHuPai)
        {
            // In auto-play without listening and without a win, no option is offered and the
            // caller gets false.
            return false;
        }
        // Works on a copy so MyListMajiang is untouched; the drawn tile is added and the copy
        // sorted before the concealed kong check.
        List<MaJiang> newMjList = new List<MaJiang>(MyListMajiang);
        newMjList.Add(mj);
        newMjList.Sort();
        List<MaJiang> agMj = Dzmj_LanPaiRule.ShouPaiAnGang(newMjList);//手中可暗杠牌
        if (agMj.Count > 0)
        {
            lanPaiNum++;
            isAnGang = true;
            AnGangActionBefore(lanPaiNum, agMj);//暗杠判断
        }
        // An added kong is offered only while not listening. It is checked against the claimed
        // sets in MyListLanPaiMJs, using an unsorted copy of the hand plus the drawn tile.
        if (!IsTingPaiIng)
        {
            List<MaJiang> c = new List<MaJiang>(MyListMajiang);
            c.Add(mj);
            List<MaJiang> _jmj = Dzmj_LanPaiRule.JianGang(MyListLanPaiMJs, c);
            if (_jmj.Count > 0)
            {
                lanPaiNum++;
                JianGangAction(_jmj, lanPaiNum);
            }
        }
        // A non-empty tingPai list offers the listen option.
        if (tingPai.Count > 0)
        {
            lanPaiNum++;
            TingPaiActionBefore(tingPai, lanPaiNum);//听牌
        }
        if (isHuPai)
        {
            lanPaiNum++;
            // The first argument is true on this self-draw path and false in DelayOtherChuPai. The
            // third argument tells whether the listen option was offered as well.
            if (tingPai.Count > 0)
            {
                HuPaiActionBefore(true, lanPaiNum, true);
            }
            else
            {
                HuPaiActionBefore(true, lanPaiNum, false);
            }
        }
        // True whenever at least one option was set up.
        if (lanPaiNum > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 蓝牌判断 --其他玩家出牌 -- 
    /// </summary>
    /// <param name="deskIndex">其他玩家打出牌者的位置</param>
    /// <param name="mj">其他玩家打出的牌</param>
    /// <param name="IsCanHuPai">可以胡牌--按钮加入flash效果</param>
    IEnumerator DelayOtherChuPai(int deskIndex, MaJiang mj, bool IsCanHuPai, List<MaJiang> shouPai, List<MaJiang> lanPai)
    {
        // Checks begin 0.4 seconds after the discard; lanPaiNum counts the options offered.
        yield return new WaitForSeconds(0.4f);
        int lanPaiNum = 0;
        //别人打出牌只有上家有吃牌的权限
        if (((int)GlobalClass.CurrentPlayer.DeskIndex - deskIndex == 1) || ((deskIndex - (int)GlobalClass.CurrentPlayer.DeskIndex) == 3))
        {
            // Chi is checked only for the seat one below the discarder, wrapping around. For
            // example, own seat 2 with discarder 1 gives 1, and own seat 0 with discarder 3 gives
            // 3.
            List<MaJiang> chiList = Dzmj_LanPaiRule.ChiPai(shouPai, mj);

            // More than two tiles in chiList takes the multi-choice path, and exactly two takes
            // the single path. In auto-play without a win, a possible chi is passed instead.
            if (chiList.Count >= 2 && !IsTuoGuanIng)
            {
                Common.FlashWindow();
                lanPaiNum++;
                if (chiList.Count > 2)
                {
                    DuoChiLanPaiTimer();
                    ChiPaiBefore2(chiList);
                }

                else
                {
                    LanPaiTimer(true);//蓝牌倒计时
                    ChiPaiBefore(chiList[0], chiList[1]);//吃牌判断
                }
                LanPaiAnimation(0);
            }
            else if (chiList.Count >= 2 && IsTuoGuanIng && !IsCanHuPai)
            {
                LanPaiDropAction();
            }
        }
        //玩家可以碰牌吗
        bool isPeng = Dzmj_LanPaiRule.PengPai(shouPai, mj);
        // Peng is offered manually outside auto-play. In auto-play it is passed unless a win is
        // available, in which case the win branch handles the discard.
        if (isPeng && !IsTuoGuanIng)
        {
            Common.FlashWindow();
            LanPaiTimer();
            lanPaiNum++;
            PengPaiBefore(lanPaiNum);
            LanPaiAnimation(0);
        }
        else if (isPeng && IsTuoGuanIng && !IsCanHuPai)
        {
            LanPaiDropAction();
        }
        //可以直接明杠吗
        List<MaJiang> j = shouPai.FindAll(delegate(MaJiang item)
        {
             return item.Equals(mj);
        });
        // j holds the hand tiles equal to the discard. Three or more offer a direct exposed kong
        // through GangPaiActionBefore with 1, under the same auto-play rule as peng.
        if (j.Count >= 3 && !IsTuoGuanIng)
        {
            Common.FlashWindow();
            LanPaiTimer();
            lanPaiNum++;
            GangPaiActionBefore(1, lanPaiNum);
            LanPaiAnimation(0);
        }
        else if (j.Count >= 3 && IsTuoGuanIng && !IsCanHuPai)
        {
            LanPaiDropAction();
        }
        //能胡牌吗
        if (IsCanHuPai)
        {
            // In auto-play a win goes through ZiDongHuTimer with the discard; otherwise the normal
            // claim countdown starts. HuPaiActionBefore then runs with false for the discard path.
            Common.FlashWindow();
            if (IsTuoGuanIng)
            {
                ZiDongHuTimer(mj, false);
            }
            else
            {
                LanPaiTimer();
            }
            lanPaiNum++;
            //检测能否胡牌
            HuPaiActionBefore(false, lanPaiNum, false);
            LanPaiAnimation(0);
        }
    }


    /// <summary>
    /// 吃牌判断器
    /// </summary>
    private void ChiPaiBefore(MaJiang mj1, MaJiang mj2)
    {
        // Plays the prompt sound and shows the chi and cancel buttons before their handlers are
        // bound.
        TishiMusicObject.audio.PlayOneShot((AudioClip)TishiMusicClip["chipenggangtishi"]);
        SetButton("chi_button", "chi_flash", "chi_flash", true);
        SetButton("quxiao_button", "quxiao_button", true);
        // Clicking chi removes the win hint, sends the two tiles, greys the buttons, stops the
        // timer and updates the claim hint text.
        Common.SetButtonEnable(Button_LanPai["chi_button"], delegate
        {
            DestoryHuPaiTiShi();//销毁胡牌提示图片
            ChiPaiAction(mj1, mj2);
            SetAllButtonEnable();//3d和UI按钮置灰控制
            EnableTimer();//游戏完成
            ChiPengGangHelp();//吃碰杠提示信息字符串辅助
        }, true);
        // Cancel goes through LanPaiDropAction, so it also records a dropped win when IsCanHuPai
        // is set.
        Common.SetButtonEnable(Button_LanPai["quxiao_button"], delegate
        {
            DestoryHuPaiTiShi();//销毁胡牌提示图片
            SetAllButtonEnable();
            LanPaiDropAction();
            EnableTimer();//游戏完成
        }, true);

        // On hover, the first hand object matching each chi tile is tinted with LanPaiColor.
        Button_LanPai["chi_button"].GetComponent<ButtonAction>().OnMouseEntered = delegate
        {
            MyShouPai.Find(delegate(GameObject item) { return item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj1); })
                            .renderer.material.color = ConstString.LanPaiColor;
            MyShouPai.Find(delegate(GameObject item) { return item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj2); })
                           .renderer.material.color = ConstString.LanPaiColor;
        };
        // On exit, both tiles take the color of LeftShouPai[0], which serves as the normal tile
        // color.
        Button_LanPai["chi_button"].GetComponent<ButtonAction>().OnMouseExited = delegate
        {
            MyShouPai.Find(delegate(GameObject item) { return item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj1); })
                            .renderer.material.color = LeftShouPai[0].renderer.material.color;
            MyShouPai.Find(delegate(GameObject item) { return item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj2); })
                           .renderer.material.color = LeftShouPai[0].renderer.material.color;
        };
    }
    #endregion
}
