/*
 * Saves and restores the two volume levels through PlayerPrefs, runs a three-phase day cycle,
 * toggles the auto-play markers, and rebuilds the table after a reconnect. It also shows and
 * clears tip prefabs for ready, bid, double and pass, and plays the dealing-machine and
 * bottom-card reveal animations. In a restore, DataRecoverry reads the snapshot's per-seat arrays
 * through GetShouPaiCards, GetOutCards and GetSYLCards. It fills MyListCards, DiPai, DipaiList,
 * SYLCards and LastPlayerOutPai, then starts the turn timer and DayChange. Tip objects live in
 * ReadyObject, JiaofenObject and JiaBeiOjbect until the matching Destroy methods run.
 * GetGameSetting must run before SetGameSetting for stored volumes to take effect, and
 * RotateToShowDiPai falls back on DiPai when DipaiList is empty.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// 斗地主
/// </summary>
public partial class DDZ_Main : GameParent {
    #region 成员函数

    #region 存储游戏设置信息
    /// <summary>
    /// 存储游戏设置信息
    /// </summary>
    void SaveGameSetting()
    {
        //存在本地的设置格式：音效音量 + | + 背景音量
        string str = "|";
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append(DDZMemory.Effectvolume);
        sb.Append(str + DDZMemory.Bgvolume);
        // The same key is read back by GetGameSetting, so the two must agree; an effect volume of
        // 0.5 and a background volume of 0.8 are stored as "0.5|0.8".
        PlayerPrefs.SetString("playerddzgamesetting", sb.ToString());
    }
    /// <summary>
    /// 游戏运行中获取游戏设置信息
    /// </summary>
    void GetGameSetting()
    {
        // When the key has never been written, both volumes and AllSoundvolume keep their current
        // values.
        if (PlayerPrefs.HasKey("playerddzgamesetting"))
        {
            string s = PlayerPrefs.GetString("playerddzgamesetting");
            if (s != null && s.Length > 0)
            {
                string[] ss = s.Split('|');
                // With fewer than two parts both volumes stay as they were. float.TryParse writes
                // 0 into its out field on failure, so a part that does not parse sets that volume
                // to zero.
                if (ss.Length >= 2)
                {
                    float.TryParse(ss[0], out DDZMemory.Effectvolume);
                    float.TryParse(ss[1], out DDZMemory.Bgvolume);
                }
            }
            // This runs whenever the key exists, even if the string was empty. AllSoundvolume is
            // one minus the mean of the two volumes: 0.5 and 0.8 give 1 - 0.65 = 0.35.
            AllSoundvolume = 1 - (DDZMemory.Effectvolume + DDZMemory.Bgvolume) / 2;
        }
    }
    /// <summary>
    /// 将获取到的游戏设置信息设置到具体游戏中
    /// </summary>
    void SetGameSetting()
    {
        // Each lookup throws KeyNotFoundException if MusicObjects lacks that key. The background
        // source takes Bgvolume and the other four sources all take Effectvolume.
        MusicObjects["Bg_Music"].GetComponent<AudioSource>().volume  = DDZMemory.Bgvolume;
        MusicObjects["Animation_Music"].GetComponent<AudioSource>().volume = DDZMemory.Effectvolume;
        MusicObjects["Chupai_Music"].GetComponent<AudioSource>().volume = DDZMemory.Effectvolume;
        MusicObjects["Others_Music"].GetComponent<AudioSource>().volume = DDZMemory.Effectvolume;
        MusicObjects["Heart_Music"].GetComponent<AudioSource>().volume = DDZMemory.Effectvolume;
    }
    #endregion

    #region 时间变换
    /// <summary>
    /// Endless coroutine that moves one phase every 60 seconds, cycling i % 3 through 0, 1, 2, 0
    /// and so on. Phase 0 makes both lights fully transparent, phase 1 spawns a halo copy, and
    /// phase 2 makes the lights opaque. Phase 1 does not touch the lights, so they keep phase 0's
    /// transparency.
    /// </summary>
    IEnumerator DayChange()
    {
        int i = 0;
        GameObject myguangyun = null;
        while (true)
        {
            CurrentDay = i % 3;
            if (CurrentDay == 0)
            {
                Lights[0].GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
                Lights[1].GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
            }
            else if (CurrentDay == 1)
            {
                // The copy lives only for this 60-second phase; it is destroyed after the wait at
                // the end of the loop body.
                myguangyun = (GameObject)Instantiate(GuangYun);
                (myguangyun.GetComponent("Renderer") as Renderer).enabled = true;
                GuangYun.GetComponent<Animation>().Play();
            }
            else if (CurrentDay == 2)
            {
                Lights[0].GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
                Lights[1].GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
            }
            // The clip name is built from the phase, so phase 2 plays "timechange02"; the
            // background animation needs clips for 00, 01 and 02.
            Main_Background.GetComponent<Animation>().Play("timechange0" + CurrentDay.ToString());
            yield return new WaitForSeconds(60);
            // Resetting to null means phases 0 and 2, which spawn nothing, leave no stale halo
            // reference for the next pass.
            Destroy(myguangyun);
            myguangyun = null;
            i++;
        }
    }

    /// <summary>
    /// Reapplies the light alpha for the phase DayChange last set: opaque only in phase 2,
    /// transparent in phases 0 and 1, matching what the coroutine leaves.
    /// </summary>
    public void SetLight()
    {
        if (CurrentDay == 2)
        {
            Lights[0].GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
            Lights[1].GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
        }
        else
        {
            Lights[0].GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
            Lights[1].GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
        }
    }
    #endregion

    #region 托管
    /// <summary>
    /// 托管/取消托管
    /// </summary>
    /// <param name="TA">消息结构体</param>
    void TuaGuan(MessageStruct.TrusteeAction TA)
    {
        // The seat number is turned into a table side. trustee 0 clears the marker and 1 sets it;
        // any other value changes nothing. Only the local seat also switches the button row,
        // manages the overlay object and flips TuoGuan. Markers are tuoguan_0 for self, _1 for the
        // right and _2 for the left.
        DeskDircetion Direction = GetDirection(TA.station);
        ButtonRender br = RightButtons["btn_tuoguan"].GetComponent<ButtonRender>();
        if (TA.trustee == 0)
        {
            switch (Direction)
            {
                case DeskDircetion.当前:
                    // Row 4 of the button sprite goes with auto-play off and row 5 with auto-play
                    // on.
                    br.CurrentRowIndex = 4;
                    if (TuoGuanObject != null)
                    {
                        Destroy(TuoGuanObject);
                    }
                    TuoGuanObject = null;
                    Userinfo["tuoguan_0"].GetComponent<Renderer>().enabled = false;
                    TuoGuan = false;
                    break;
                case DeskDircetion.右边:
                    Userinfo["tuoguan_1"].GetComponent<Renderer>().enabled = false;
                    break;
                case DeskDircetion.左边:
                    Userinfo["tuoguan_2"].GetComponent<Renderer>().enabled = false;
                    break;
            }
        }
        else if (TA.trustee == 1)
        {
            switch (Direction)
            {
                case DeskDircetion.当前:
                    br.CurrentRowIndex = 5;
                    // The null check keeps a repeated "on" message from spawning a second overlay;
                    // the "off" path destroys it and nulls the field, so the pair stays balanced.
                    if (TuoGuanObject == null)
                    {
                        TuoGuanObject = (GameObject)Instantiate(AssetsLoader.DouDiZhuRes.Prefabs["tuoguan"] as GameObject);
                    }
                    Userinfo["tuoguan_0"].GetComponent<Renderer>().enabled = true;

                    TuoGuan = true;
                    break;
                case DeskDircetion.右边:
                    Userinfo["tuoguan_1"].GetComponent<Renderer>().enabled = true;
                    break;
                case DeskDircetion.左边:
                    Userinfo["tuoguan_2"].GetComponent<Renderer>().enabled = true;
                    break;
            }
        }
    }
    #endregion

    #region 数据恢复
    /// <summary>
    /// 断线重连
    /// </summary>
    public void DataRecoverry(DDZDataClass.ST_GameRestoreData SC)
    {
        RightBtn();
        bOpenRightBut = true;
        // On this path the seats are rebuilt from the room list. Src_DeskIndex is parsed into
        // DeskPosition via its string form, and all three users of the desk are added before any
        // seat numbers are read below.
        if (!bGameReConnect)
        {
            ClientDeskInfo tempDesk = GlobalClass.RoomDeskList[GlobalClass.Src_DeskNum];
            GlobalClass.CurrentPlayer.DeskIndex = (DeskPosition)Enum.Parse(typeof(DeskPosition), (GlobalClass.Src_DeskIndex).ToString());
            AddUserInfo(tempDesk.UserList[0]);
            AddUserInfo(tempDesk.UserList[1]);
            AddUserInfo(tempDesk.UserList[2]);
        }

        // These seat numbers index every per-seat array in the snapshot, so RightPlayer and
        // LeftPlayer must already be assigned here.
        int iSelfStation = (int)GlobalClass.CurrentPlayer.DeskIndex;
        int iRStation = (int)RightPlayer.DeskIndex;
        int iLStation = (int)LeftPlayer.DeskIndex;

        Common.Log("===============游戏状态：" + SC.gameStatus);
        // Statuses 0 and 27 are both treated as waiting; every other value goes down the in-game
        // restore path.
        if (SC.gameStatus == 0 || SC.gameStatus == 27)//等待状态
        {
            gameStatus = GameStatus.Waiting;
            ContinueGameDataClear();

            StartCoroutine(SetButtonEnable(Buttons["StartButton"], true, 0));
            Buttons["StartButton"].GetComponent<Animation>().Play("Rotation");
            Buttons["start_smoke1"].GetComponent<ParticleEmitter>().emit = false;
            Buttons["start_smoke2"].GetComponent<ParticleEmitter>().emit = false;
            // Pressing start continues the game, rewinds a running "Startpush" clip and disables
            // the button again. It also clears and stops the animation music so no leftover clip
            // replays.
            Common.SetButtonEnable(Buttons["btn_start"], () =>
            {
                ContinueGame();

                if (Buttons["StartButton"].GetComponent<Animation>() != null)
                {
                    if (Buttons["StartButton"].GetComponent<Animation>().IsPlaying("Startpush"))
                    {
                        Buttons["StartButton"].GetComponent<Animation>().Rewind("Startpush");
                    }
                }
                StartCoroutine(SetButtonEnable(Buttons["StartButton"], false, 0));
                MusicObjects["Animation_Music"].GetComponent<AudioSource>().clip = null;
                MusicObjects["Animation_Music"].GetComponent<AudioSource>().Stop();

            }, true);
            StartCoroutine(WaitToReady());
        }
        else//游戏开始
        {
            gameStatus = GameStatus.Gameing;
            List<Card> tempCards = new List<Card>();

            // The banker seat is stored in DiZhuIndex and later compared with the local seat in
            // RotateToShowDiPai; here it only lights the landlord badge on the matching side.
            DiZhuIndex = SC.banker;
            DeskDircetion DiZhuStation = GetDirection(DiZhuIndex);
            switch (DiZhuStation)
            {
                case DeskDircetion.当前:
                    Userinfo["dizhu_0"].GetComponent<Renderer>().enabled = true;
                    break;
                case DeskDircetion.右边:
                    Userinfo["dizhu_1"].GetComponent<Renderer>().enabled = true;
                    break;
                case DeskDircetion.左边:
                    Userinfo["dizhu_2"].GetComponent<Renderer>().enabled = true;
                    break;
            }

            byte[] sss = new byte[20];
            MyListCards = new List<Card>();
            // The returned array replaces the fresh one. Only the first byCardsCount entries for
            // this seat are read, so any later bytes are ignored.
            sss = GetShouPaiCards(SC, iSelfStation);
            for (int i = 0; i < SC.byCardsCount[iSelfStation]; i++)
            {
                MyListCards.Add(new Card(sss[i]));
            }
            // Opponents are drawn as card backs using only their counts; their card values are not
            // read from the snapshot for drawing.
            DrawCards(true, 0, SC.byCardsCount[iRStation], SC.byCardsCount[iLStation]);
            
            foreach (GameObject item in RightPaiBeiList)
            {
                item.active = true;
            }
            foreach (GameObject item in LeftPaiBeiList)
            {
                item.active = true;
            }
            //修改背牌的数量
            int newCardsCount = 0;
            // A count above 17 goes with the landlord's larger hand. ReDrawDizhuCards redraws that
            // side, then 20 minus the remaining count is trimmed from the back list: with 18 cards
            // left, two back objects are removed. The counter then shows the list's final size.
            if (SC.byCardsCount[iLStation] > 17)
            {
                ReDrawDizhuCards(2);
                newCardsCount = 20 - SC.byCardsCount[iLStation];
                for (int i = 0; i < newCardsCount; i++)
                {
                    // Each pass destroys the last still-active back object and drops the list's
                    // last entry. JiShuQi[1] is the left counter and JiShuQi[0] the right one.
                    Destroy(LeftPaiBeiList.Where(item => item.active == true).Last());
                    LeftPaiBeiList.RemoveAt(LeftPaiBeiList.Count - 1);
                }
                JiShuQi[1].GetComponent<SpriteText>().Text = LeftPaiBeiList.Count.ToString();
            }
            if (SC.byCardsCount[iRStation] > 17)
            {
                ReDrawDizhuCards(1);
                newCardsCount = 20 - SC.byCardsCount[iRStation];
                for (int i = 0; i < newCardsCount; i++)
                {
                    Destroy(RightPaiBeiList.Where(item => item.active == true).Last());
                    RightPaiBeiList.RemoveAt(RightPaiBeiList.Count - 1);
                }
                JiShuQi[0].GetComponent<SpriteText>().Text = RightPaiBeiList.Count.ToString();
            }

            // The hand is sorted with Card's own ordering before the self cards are redrawn.
            MyListCards.Sort();
            ReDrawSelfCards(MyListCards);

            DiPai = new List<Card>();
            // Starting local position of the first bottom card; each following card moves right by
            // 0.060762066 on x.
            Vector3 OutPos = new Vector3(-0.06095309f, -0.02462887f, -0.09273195f);

            foreach (byte b in SC.byBaseCards)
            {
                // Zero bytes are empty slots. Mini cards are built only when exactly three real
                // bottom cards arrive, and they start hidden until the reveal animation shows
                // them.
                if (b.Equals(0))
                {
                    continue;
                }
                DiPai.Add(new Card(b));
            }
            if (DiPai.Count.Equals(3))
            {
                for (int i = 0; i < 3; i++)
                {
                    GameObject soloCard = (GameObject)Instantiate(AssetsLoader.CoomonRes.prefab["MiniCarder"]);
                    soloCard.name = "Dipai_" + i.ToString();
                    soloCard.transform.parent = DiPaiKuangObjects["DipaiParent"].transform;
                    soloCard.transform.localPosition = OutPos;
                    CardCreater.DrawMiniCard(soloCard, DiPai[i]);
                    // DipaiList is appended to rather than cleared here, so it must hold no
                    // earlier bottom cards if indices 0 to 2 are to match this round.
                    DipaiList.Add(soloCard);
                    OutPos.x += 0.060762066f;
                    DipaiList[i].GetComponent<Renderer>().enabled = false;
                }
                DiPaiKuangObjects["BaseCards"].GetComponent<Animation>().Play();
            }

            // Each seat's played cards are the first byGiveCardsCount bytes of its give array,
            // classified by DdzRule.GetPatterns. The local seat is drawn at once and the two
            // opponents through coroutines.
            DdzRule.CardPatterns pattern = DdzRule.CardPatterns.None;
            sss = new byte[20];
            sss = GetOutCards(SC, iSelfStation);
            tempCards = new List<Card>();
            for (int i = 0;  i < SC.byGiveCardsCount[iSelfStation]; i++)
            {
                tempCards.Add(new Card(sss[i]));
            }
            pattern = DdzRule.GetPatterns(tempCards);
            DrawSelfOutCards(tempCards, pattern);

            sss = new byte[20];
            sss = GetOutCards(SC, iRStation);
            tempCards = new List<Card>();
            for (int i = 0; i < SC.byGiveCardsCount[iRStation]; i++)
            {
                tempCards.Add(new Card(sss[i]));
            }
            pattern = DdzRule.GetPatterns(tempCards);
            StartCoroutine(DrawRightOutCards(tempCards, pattern, DeskDircetion.右边));

            sss = new byte[20];
            sss = GetOutCards(SC, iLStation);
            tempCards = new List<Card>();
            for (int i = 0; i < SC.byGiveCardsCount[iLStation]; i++)
            {
                tempCards.Add(new Card(sss[i]));
            }
            pattern = DdzRule.GetPatterns(tempCards);
            StartCoroutine(DrawLeftOutCards(tempCards, pattern, DeskDircetion.左边));

            #region 上一轮恢复

            // Adds one ShangYILun per seat in the order self, right, left. Cards are filled only
            // when byLastNoGiveCards is 1; otherwise the entry keeps its seat index and an empty
            // card list.
            ShangYILun tempCs = new ShangYILun();

            sss = new byte[20];
            sss = GetSYLCards(SC, iSelfStation);
            tempCards = new List<Card>();
            tempCs.DeskIndex = (int)GlobalClass.CurrentPlayer.DeskIndex;
            if (SC.byLastNoGiveCards[iSelfStation] == 1)
            {
                for (int i = 0; i < SC.byLastCardsCount[iSelfStation]; i++)
                {
                    tempCards.Add(new Card(sss[i]));
                }
                tempCs.ShangYILunCards.AddRange(tempCards);

            }
            SYLCards.Add(tempCs);

            sss = new byte[20];
            sss = GetSYLCards(SC, iRStation);
            tempCs = new ShangYILun();
            tempCs.DeskIndex = (int)RightPlayer.DeskIndex;
            tempCards = new List<Card>();
            if (SC.byLastNoGiveCards[iRStation] == 1)
            {
                for (int i = 0; i < SC.byLastCardsCount[iRStation]; i++)
                {
                    tempCards.Add(new Card(sss[i]));
                }
                tempCs.ShangYILunCards.AddRange(tempCards);
            }
            SYLCards.Add(tempCs);

            sss = new byte[20];
            sss = GetSYLCards(SC, iLStation);
            tempCards = new List<Card>();
            tempCs = new ShangYILun();
            tempCs.DeskIndex = (int)LeftPlayer.DeskIndex;
            if (SC.byLastNoGiveCards[iLStation] == 1)
            {
                for (int i = 0; i < SC.byLastCardsCount[iLStation]; i++)
                {
                    tempCards.Add(new Card(sss[i]));
                }
                tempCs.ShangYILunCards.AddRange(tempCards);

            }
            SYLCards.Add(tempCs);
            // One more empty instance is created and added three times, so the last three of the
            // six appended entries are the same object.
            tempCs = new ShangYILun();
            SYLCards.Add(tempCs);
            SYLCards.Add(tempCs);
            SYLCards.Add(tempCs);
            #endregion

            // The points box shows the bid recorded for the banker's seat.
            DiPaiKuangObjects["points_num"].GetComponent<SpriteText>().Text = SC.byJiaoFen[SC.banker].ToString();
            // The multiplier is twice the total bomb count: counts 1, 0 and 2 give 6. With no
            // bombs it falls back to 1 so the display never shows 0.
            BeiShu = SC.byBombCount[0] * 2 + SC.byBombCount[1] * 2 + SC.byBombCount[2] * 2;
            if (BeiShu == 0)
            {
                BeiShu = 1;
            }
            DiPaiKuangObjects["times_num"].GetComponent<SpriteText>().Text = BeiShu.ToString();
            
            // The turn timer resumes on the seat the server names, using the server's remaining
            // time. LastPlayerOutPai holds the first byLastGiveCount bytes of byLastGive, the
            // cards the next play is measured against.
            DeskDircetion ChuPaiStation = GetDirection(SC.whoIsOnturn);
            LastPlayerOutPai = new List<Card>();
            for (int i = 0; i < SC.byLastGiveCount; i++)
            {
                LastPlayerOutPai.Add(new Card(SC.byLastGive[i]));
            }
            
            ChuPaiTimer(ChuPaiStation, true, SC.nTime);
        }
        // Both branches end here, clearing the reconnect flags and starting a new DayChange
        // coroutine.
        GlobalClass.IsReconnect = false;
        StartCoroutine(DayChange());
        bGameReConnect = false;
    }
    /// <summary>
    /// 根据座位号获得相应的明牌
    /// </summary>
    byte[] GetShouPaiCards(DDZDataClass.ST_GameRestoreData SC, int deskIndex)
    {
        // Seats 0 to 2 return the snapshot's own hand array. Any other seat returns a zeroed
        // 20-byte array, and callers read only as many bytes as the seat's count.
        byte[] SSC = new byte[20];
        switch (deskIndex)
        {
            case 0: SSC = SC.byCards0; break;
            case 1: SSC = SC.byCards1; break;
            case 2: SSC = SC.byCards2; break;
        }
        return SSC;
    }
    /// <summary>
    /// 根据座位号获得相应的牌
    /// </summary>
    byte[] GetOutCards(DDZDataClass.ST_GameRestoreData SC, int deskIndex)
    {
        // Same seat dispatch as the hand lookup, over the arrays of cards played this round; an
        // unknown seat yields 20 zero bytes.
        byte[] SSC = new byte[20];
        switch (deskIndex)
        {
            case 0: SSC = SC.byGiveCards0; break;
            case 1: SSC = SC.byGiveCards1; break;
            case 2: SSC = SC.byGiveCards2; break;
        }
        return SSC;
    }
    /// <summary>
    /// 根据座位号获得上一轮的牌
    /// </summary>
    byte[] GetSYLCards(DDZDataClass.ST_GameRestoreData SC, int deskIndex)
    {
        // Same dispatch over the previous round's arrays, read by DataRecoverry only for seats
        // whose byLastNoGiveCards is 1.
        byte[] SSC = new byte[20];
        switch (deskIndex)
        {
            case 0: SSC = SC.byLastGiveCards0; break;
            case 1: SSC = SC.byLastGiveCards1; break;
            case 2: SSC = SC.byLastGiveCards2; break;
        }
        return SSC;
    }

    #endregion

    #region 提示语
    /// <summary>
    /// 没有更大的牌的提示
    /// </summary>
    private void NoBigCard()
    {
        // The prompt removes itself after two seconds, and iCount is reset so the next search
        // starts again from zero.
        GameObject bigcard = (GameObject)Instantiate(AssetsLoader.DouDiZhuRes.Prefabs["Nocardbig"]);
        Destroy(bigcard, 2);

        iCount = 0;
    }
    /// <summary>
    /// 出牌不符合规则的提示
    /// </summary>
    private void Cardruleout()
    {
        // The selected cards are always put back down; the sound and the rule prompt appear only
        // while bCurChupai is set.
        RestoreSelfCard();
        if (bCurChupai)
        {
            MusicObjects["Chupai_Music"].GetComponent<AudioSource>().PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_noRule"] as AudioClip);
            GameObject cardruleout = (GameObject)Instantiate(AssetsLoader.DouDiZhuRes.Prefabs["Cardruleout"]);
            Destroy(cardruleout, 2);
        }
    }
    /// <summary>
    /// 显示准备已经准备的提示语
    /// </summary>
    private void ReadyAfterTip(DeskDircetion dir)
    {
        // Dictionary.Add throws if the key already exists, so a seat's ready tip must be cleared
        // by DestroyReady before it is shown again. An unrecognised direction leaves the name
        // empty and spawns nothing.
        string prefabName = string.Empty;
        switch (dir)
        {
            case DeskDircetion.当前:
                prefabName = "Me_ready";
                break;
            case DeskDircetion.右边:
                prefabName = "Right_ready";
                break;
            case DeskDircetion.左边:
                prefabName = "Left_ready";
                break;
        }

        GameObject go = null;
        if (prefabName != string.Empty)
        {
            go = (GameObject)Instantiate(AssetsLoader.DouDiZhuRes.Prefabs[prefabName]);
            ReadyObject.Add(prefabName, go);
        }
    }
    /// <summary>
    /// 显示准备前的提示语
    /// </summary>
    private void ReadyBeforeTip(DeskDircetion dir)
    {
        // The static tips use different keys from the animated ready tips, so both can be held in
        // ReadyObject for the same seat at once.
        string prefabName = string.Empty;
        switch (dir)
        {
            case DeskDircetion.当前:
                prefabName = "static_me_ready";
                break;
            case DeskDircetion.右边:
                prefabName = "static_right_ready";
                break;
            case DeskDircetion.左边:
                prefabName = "static_left_ready";
                break;
        }

        GameObject go = null;
        if (prefabName != string.Empty)
        {
            go = (GameObject)Instantiate(AssetsLoader.DouDiZhuRes.Prefabs[prefabName]);
            ReadyObject.Add(prefabName, go);
        }
    }
    /// <summary>
    /// 显示叫分之后的提示语
    /// </summary>
    private void JiaoFenTip(DeskDircetion dir, DDZDataClass.ST_Common result)
    {
        // flag 0 to 3 picks the "no bid" or 1-, 2- or 3-point prefab for the side. For the local
        // seat the bid button is also disabled. The object is kept in JiaofenObject until
        // DestroyJiaofen.
        bool b = false;
        string prefabName = string.Empty;
        switch (dir)
        {
            case DeskDircetion.当前:
                b = GlobalClass.CurrentPlayer.Sex;
                SetButtonEnable(Buttons["Button_jiaofen"], false);
                switch (result.flag)
                {
                    case 0: prefabName = "Me_bujiao"; break;
                    case 1: prefabName = "Me_1fen"; break;
                    case 2: prefabName = "Me_2fen"; break;
                    case 3: prefabName = "Me_3fen"; break;
                }
                break;
            case DeskDircetion.右边:
                b = RightPlayer.Sex;
                switch (result.flag)
                {
                    case 0: prefabName = "Right_bujiao"; break;
                    case 1: prefabName = "Right_1fen"; break;
                    case 2: prefabName = "Right_2fen"; break;
                    case 3: prefabName = "Right_3fen"; break;
                }
                break;
            case DeskDircetion.左边:
                b = LeftPlayer.Sex;
                switch (result.flag)
                {
                    case 0: prefabName = "Left_bujiao"; break;
                    case 1: prefabName = "Left_1fen"; break;
                    case 2: prefabName = "Left_2fen"; break;
                    case 3: prefabName = "Left_3fen"; break;
                }
                break;
        }
        // The player's Sex chooses the "b" or "g" clip set. flag 2 plays "DDZ_b2f" or "DDZ_g2f",
        // and flag 0 plays the matching "Bj" clip.
        if (b)
        {
            if (result.flag != 0)
            {
                MusicObjects["Chupai_Music"].GetComponent<AudioSource>().PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_b" + result.flag + "f"] as AudioClip);
            }
            else
            {
                MusicObjects["Chupai_Music"].GetComponent<AudioSource>().PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_bBj"] as AudioClip);
            }
        }
        else
        {
            if (result.flag != 0)
            {
                MusicObjects["Chupai_Music"].GetComponent<AudioSource>().PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_g" + result.flag + "f"] as AudioClip);
            }
            else
            {
                MusicObjects["Chupai_Music"].GetComponent<AudioSource>().PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_gBj"] as AudioClip);
            }
        }

        GameObject go = null;
        if (prefabName != string.Empty)
        {
            go = (GameObject)Instantiate(AssetsLoader.DouDiZhuRes.Prefabs[prefabName]);
            JiaofenObject.Add(go);
        }
    }
    /// <summary>
    /// 显示加倍之后的提示语
    /// </summary>
    private void JiaBeiTip(DeskDircetion dir, DDZDataClass.ST_Common result)
    {
        // The seat's double text is shown for any flag. Only flag 1 adds a prefab and plays the
        // voice picked by Sex; flag 0 shows the text alone.
        string prefabName = string.Empty;
        switch (dir)
        {
            case DeskDircetion.当前:
                SetButtonEnable(Buttons["Button_Jiabei"], false);
                Userinfo["JiabeiText_0"].GetComponent<Renderer>().enabled = true;
                switch (result.flag)
                {
                    case 0: break;
                    case 1:
                        prefabName = "Me_jiabei";
                        if (GlobalClass.CurrentPlayer.Sex)
                        {
                            MusicObjects["Chupai_Music"].GetComponent<AudioSource>().PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_bJiabei"] as AudioClip);
                        }
                        else
                        {
                            MusicObjects["Chupai_Music"].GetComponent<AudioSource>().PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_gJiabei"] as AudioClip);
                        }
                        break;
                }
                break;
            case DeskDircetion.右边:
                Userinfo["JiabeiText_1"].GetComponent<Renderer>().enabled = true;
                switch (result.flag)
                {
                    case 0: break;
                    case 1:
                        prefabName = "Right_jiabei";
                        if (RightPlayer.Sex)
                        {
                            MusicObjects["Chupai_Music"].GetComponent<AudioSource>().PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_bJiabei"] as AudioClip);
                        }
                        else
                        {
                            MusicObjects["Chupai_Music"].GetComponent<AudioSource>().PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_gJiabei"] as AudioClip);
                        }
                        break;
                }
                break;
            case DeskDircetion.左边:
                Userinfo["JiabeiText_2"].GetComponent<Renderer>().enabled = true;
                switch (result.flag)
                {
                    case 0: break;
                    case 1:
                        prefabName = "Left_jiabei";
                        if (LeftPlayer.Sex)
                        {
                            MusicObjects["Chupai_Music"].GetComponent<AudioSource>().PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_bJiabei"] as AudioClip);
                        }
                        else
                        {
                            MusicObjects["Chupai_Music"].GetComponent<AudioSource>().PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_gJiabei"] as AudioClip);
                        }
                        break;
                }
                break;
        }

        GameObject go = null;
        if (prefabName != string.Empty)
        {
            go = (GameObject)Instantiate(AssetsLoader.DouDiZhuRes.Prefabs[prefabName]);
            JiaBeiOjbect.Add(go);
        }
    }
    /// <summary>
    /// 显示不出牌的提示语
    /// </summary>
    private IEnumerator BuChuTip(DeskDircetion dir)
    {
        // Waits 0.4 seconds before showing the pass tip. The spawned object is named after its
        // prefab and is not stored in any collection here.
        yield return new WaitForSeconds(0.4f);
        string buchuPrefab = string.Empty;
        switch (dir)
        {
            case DeskDircetion.当前:
                buchuPrefab = "Me_buchu";
                break;
            case DeskDircetion.右边:
                buchuPrefab = "Right_buchu";
                break;
            case DeskDircetion.左边:
                buchuPrefab = "Left_buchu";
                break;
        }

        GameObject ob = null;
        // ob is always null at this point, so only an empty prefab name, from an unrecognised
        // direction, skips the sound and the tip.
        if (buchuPrefab != string.Empty && ob == null)
        {
            MusicObjects["Chupai_Music"].GetComponent<AudioSource>().PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Pass"] as AudioClip);
            ob = (GameObject)Instantiate(AssetsLoader.DouDiZhuRes.Prefabs[buchuPrefab]);
            ob.name = buchuPrefab;
        }
    }
    /// <summary>
    /// 销毁指定位置的准备提示语
    /// </summary>
    private void DestroyReady(int index)
    {
        // Removes both the animated and the static ready tip for that seat; keys that are missing
        // are simply skipped.
        DeskDircetion dir = GetDirection(index);
        string prefabName = string.Empty;
        string prefabName2 = string.Empty;
        switch (dir)
        {
            case DeskDircetion.当前:
                prefabName = "Me_ready";
                prefabName2 = "static_me_ready";
                break;
            case DeskDircetion.右边:
                prefabName = "Right_ready";
                prefabName2 = "static_right_ready";
                break;
            case DeskDircetion.左边:
                prefabName = "Left_ready";
                prefabName2 = "static_left_ready";
                break;
        }
        if (ReadyObject.ContainsKey(prefabName))
        {
            Destroy(ReadyObject[prefabName]);
            ReadyObject.Remove(prefabName);
        }
        if (ReadyObject.ContainsKey(prefabName2))
        {
            Destroy(ReadyObject[prefabName2]);
            ReadyObject.Remove(prefabName2);
        }
    }
    /// <summary>
    /// 销毁所有准备提示语
    /// </summary>
    private void DestroyReady()
    {
        // Entries whose object is already destroyed compare equal to null under Unity and are
        // skipped. The dictionary is then cleared so later Add calls cannot hit a stale key.
        if (ReadyObject.Count <= 0)
        {
            return;
        }
        foreach (GameObject item in ReadyObject.Values)
        {
            if (item != null)
            {
                Destroy(item);
            }
        }
        ReadyObject.Clear();
    }
    /// <summary>
    /// 销毁所有叫分提示语
    /// </summary>
    private void DestroyJiaofen()
    {
        // Same pattern as clearing the ready tips, for bid tips: destroy each living object, then
        // empty the list.
        if (JiaofenObject.Count <= 0)
        {
            return;
        }
        JiaofenObject.ForEach(item =>
        {
            if (item != null)
            {
                Destroy(item);
            }
        });
        JiaofenObject.Clear();
    }
    /// <summary>
    /// 销毁所有加倍提示语
    /// </summary>
    private void DestroyJiaBei()
    {
        // Same pattern for the double tips held in JiaBeiOjbect.
        if (JiaBeiOjbect.Count <= 0)
        {
            return;
        }
        JiaBeiOjbect.ForEach(item =>
        {
            if (item != null)
            {
                Destroy(item);
            }
        });
        JiaBeiOjbect.Clear();
    }
    #endregion

    #region 发牌机动画
    /// <summary>
    /// 发牌机头
    /// </summary>
    public IEnumerator FapaiAni()
    {

        // Plays the start sound, then the belt, the card stack and the machine clips, each 0.1
        // seconds after the previous one.
        MusicObjects["Others_Music"].GetComponent<AudioSource>().PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["FapaijiStart"] as AudioClip);
        FaPaiJi["daizi_0"].GetComponent<Animation>().Play("daizi_ready");
        yield return new WaitForSeconds(0.1f);
        FaPaiJi["Card_Modle"].GetComponent<Renderer>().enabled = true;
        FaPaiJi["Card_Modle"].GetComponent<Animation>().Play("CardsUp");
        yield return new WaitForSeconds(0.1f);
        FaPaiJi["sendcard1"].GetComponent<Animation>().Play("machine_ready");

    }

    /// <summary>
    /// 发牌机尾
    /// </summary>
    public IEnumerator FapaiEndAni()
    {

        // Winds down in reverse: the belt scroll stops first, then the sending clip, then the
        // closing clips, with 0.1-second gaps.
        FaPaiJi["Dummy01"].GetComponent<UVScrollerrotoy1>().ScrollSpeed = 0;
        yield return new WaitForSeconds(0.1f);
        FaPaiJi["sendcard1"].GetComponent<Animation>().Stop("machine_sendcard");
        yield return new WaitForSeconds(0.1f);
        FaPaiJi["daizi_0"].GetComponent<Animation>().Play("daizi_over");
        yield return new WaitForSeconds(0.1f);
        FaPaiJi["sendcard1"].GetComponent<Animation>().Play("machine_over");
    }
    #endregion

    #region 翻底牌
    /// <summary>
    /// 翻底牌
    /// </summary>
    /// <param name="Cards">底牌集合</param>
    public IEnumerator RotateToShowDiPai(List<Card> Cards, short index)
    {
        Debug.Log("底牌数据数量："+Cards.Count);
        Debug.Log("底牌对象数量："+DipaiList.Count);
        // When no mini cards exist yet, three are built from DiPai rather than from Cards, so
        // DiPai must already hold three cards here.
        if (DipaiList.Count == 0)
        {
            Vector3 pos = new Vector3(-0.06095309f, -0.02462887f, -0.09273195f);
            for (int i = 0; i < 3; i++)
            {
                GameObject myCard = (GameObject)Instantiate(AssetsLoader.CoomonRes.prefab["MiniCarder"]);
                myCard.name = "Dipai_" + i.ToString();
                myCard.transform.parent = DiPaiKuangObjects["DipaiParent"].transform;
                myCard.transform.localPosition = pos;

                CardCreater.DrawMiniCard(myCard, DiPai[i]);
                DipaiList.Add(myCard);
                pos.x += 0.060762066f;
                DipaiList[i].GetComponent<Renderer>().enabled = false;
            }
        }
        // Cards must have at least three entries; the minis are redrawn with full faces before
        // they flip.
        CardCreater.DrawCard(DipaiList[0], Cards[0]);
        CardCreater.DrawCard(DipaiList[1], Cards[1]);
        CardCreater.DrawCard(DipaiList[2], Cards[2]);
        // Cards flip from index 2 down to 0, each 0.2 seconds after the last. Components are added
        // on every call, so the CardAttribute and Animation read back are whichever GetComponent
        // finds.
        for (int i = 2; i >= 0; i--)
        {
            DipaiList[i].AddComponent<CardAttribute>();
            DipaiList[i].GetComponent<CardAttribute>().MyAttribute = Cards[i];
            DipaiList[i].AddComponent<Animation>();
            DipaiList[i].GetComponent<Animation>().playAutomatically = false;
            DipaiList[i].GetComponent<Animation>().clip = AssetsLoader.DouDiZhuRes.Animations["CardRotate"] as AnimationClip;
            DipaiList[i].GetComponent<Animation>().AddClip(AssetsLoader.DouDiZhuRes.Animations["CardRotate"] as AnimationClip,
                "CardRotate");
            DipaiList[i].GetComponent<Animation>().Play("CardRotate");
            yield return new WaitForSeconds(0.2f);
        }
        for (int i = 0; i < 3; i++)
        {
            // For a bottom card whose ToInt is 14 or 15, its "Cardstar" child emits particles and
            // plays a sound for one second.
            if (Cards[i].ToInt() == 14 || Cards[i].ToInt() == 15)
            {
                Transform[] tempTf = DipaiList[i].GetComponentsInChildren<Transform>();
                foreach (var tf in tempTf)
                {
                    if (tf.gameObject.name.Equals("Cardstar"))
                    {
                        tf.gameObject.GetComponent<ParticleEmitter>().emit = true;
                        MusicObjects["Chupai_Music"].GetComponent<AudioSource>().PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Dipai"] as AudioClip);
                        yield return new WaitForSeconds(1f);
                        tf.gameObject.GetComponent<ParticleEmitter>().emit = false;
                    }
                }
            }
        }
        yield return new WaitForSeconds(0.5f);
        // Only when the local seat is the banker is the hand redrawn. Cards equal to a bottom card
        // are then raised, using Card equality through DiPai.Contains.
        if ((int)GlobalClass.CurrentPlayer.DeskIndex == DiZhuIndex)
        {
            ReDrawSelfCards(MyListCards);
            foreach (GameObject go in MyCardsDic.Values)
            {
                Card cardAtttribute = go.GetComponent<CardAttribute>().MyAttribute;
                CardAction ca = go.GetComponent<CardAction>();
                if (DiPai.Contains(cardAtttribute))
                {
                    ca.SetCardsUp();
                }
            }
        }
    }
    #endregion

    #endregion
}
