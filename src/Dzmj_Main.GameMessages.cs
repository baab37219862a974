/*
 * Handles the game-server messages for a four-seat mahjong table. Each public handler casts its
 * object argument to byte[], parses it with DataParse.AnalysisData into a DzmjDataClass or
 * MessageStruct struct, and then updates two things: the value lists (MyListMajiang,
 * MyListLanPaiMJs) and the tile GameObjects (MyShouPai and the other seats' hands). It then draws
 * tiles, plays sounds and starts coroutines, so animations run after short delays. Most in-game
 * handlers return at once while GlobalClass.IsReconnect is set. The handlers share the
 * IsBuPaiReducePaiQiang flag: flower and kong handlers set it, and the next draw (ChuPaiDelay or
 * DelayOtherSendPai) uses the replacement-draw wall reduction and then clears it. LiuJu, HuPaiEnd
 * and ZiMoEnd parse end-of-hand data, post a chat summary and, on a win, start GameOver after a
 * delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;


public partial class Dzmj_Main : GameParent
{

    #region 游戏初始连接
    /// <summary>
    /// 确定座位后，开始游戏
    /// </summary>
    public void GameStart(object message)
    {
        // The message must be a byte[]; any other object makes the cast throw InvalidCastException
        // before any state changes.
        DzmjDataClass.GameStart gameStart = DataParse.AnalysisData<DzmjDataClass.GameStart>((byte[])message);

        {
            // The east seat index is stored first, and then its direction relative to the local
            // player is passed to DongNanXiBei; only after that is gameStatus switched to Gameing.
            EastDeskIndex = gameStart.eastIndex;
            DongNanXiBei(getPlayerDirection(gameStart.eastIndex));
            gameStatus = GameStatus.Gameing;
        }

        // The hand skin is applied only when the ThreeDhand setting is on; the colour recovery
        // coroutine runs one second later either way.
        if (ConstString.ThreeDhand)
        {
            ShowHandSkin();
        }
        StartCoroutine(RecoverNormalColor(1.0f));

        #region 闪任务栏
        Common.FlashWindow();

        #endregion

    }
    #endregion



    #region 发牌动画
    /// <summary>
    /// Plays a seat's flower tile out and replaces it during play. During reconnect nothing is
    /// applied, so the flag and GangNum stay unchanged.
    /// </summary>
    public void SendCardBuHua(object message)
    {
        if (GlobalClass.IsReconnect)
        {
            return;
        }
        DzmjDataClass.ChuPai sendCardBuHua =
            DataParse.AnalysisData<DzmjDataClass.ChuPai>((byte[])message);
        EnableTimer();
        int deskIndex = sendCardBuHua.deskStation;
        MaJiang huaPai = new MaJiang(sendCardBuHua.mjNum);

        DeskDircetion direction = getPlayerDirection(deskIndex);
        StartCoroutine(LanPaiTishiFlash("buhua", direction));
        if (ConstString.HumanSound)
        {
            PlayerAction action = PlayerAction.补花;
            PlayerActionSound(action, deskIndex);
        }
        // For the local seat, the tile removed is MyWillOutMj: its value leaves MyListMajiang, its
        // object leaves MyShouPai and is destroyed, and then the hand is re-sorted. Other seats
        // have hidden hands, so RandReduceShopPai takes one tile object from that seat's list.
        switch (direction)
        {
            case DeskDircetion.当前:
                MyListMajiang.Remove(MyWillOutMj.GetComponent<MjValueAttribute>().MjAttribute);
                MyShouPai.Remove(MyWillOutMj);
                GameObject.Destroy(MyWillOutMj);
                ShouPaiPaiXu(false);
                break;
            case DeskDircetion.对面:
                RandReduceShopPai(DmShouPai, direction, true);
                break;
            case DeskDircetion.右边:
                RandReduceShopPai(RightShouPai, direction, true);
                break;
            case DeskDircetion.左边:
                RandReduceShopPai(LeftShouPai, direction, true);
                break;
        }

        // The single flower is wrapped in a one-element list so DrawHuaPaiList, which also serves
        // BuHua, can draw it.
        List<MaJiang> huaPaiList = new List<MaJiang> { huaPai };
        GameObject huaMj = DrawHuaPaiList(direction, huaPaiList);
        // Deactivates the new flower tile so it is hidden until HandPutOutHuaPai plays its
        // animation. A null return from DrawHuaPaiList skips both.
        if (huaMj != null)
        {
            huaMj.active = false;
            StartCoroutine(HandPutOutHuaPai(huaMj, direction));
        }

        // GangNum is incremented for a flower as well as being a kong-related counter here.
        GangNum++;

        // Makes the next draw by any seat take the replacement-draw wall reduction instead of the
        // normal one.
        IsBuPaiReducePaiQiang = true;
    }
    #endregion

    #region 发牌动画
    public void SendCard(object message)
    {
        // A non-empty hand on any seat means tiles from the previous hand are still on the table;
        // all of them are destroyed and ClearData runs before the new deal is parsed.
        if (MyShouPai.Count > 0 || LeftShouPai.Count > 0 || DmShouPai.Count > 0 || RightShouPai.Count > 0)
        {
            List<GameObject> mjList = new List<GameObject>();
            mjList.AddRange(GetAllMJGameObject());
            DestroyMj(mjList);

            ClearData();
        }

        DzmjDataClass.SendCard sendCard =
            DataParse.AnalysisData<DzmjDataClass.SendCard>((byte[])message);

        // ZhuangjiaUser is resolved here from the dealer index, and ShowFengJu reads it next, so
        // this order must be kept.
        ShaiZiNum = sendCard.shaizi;
        ZhuangJiaIndex = sendCard.zhuangjia;

        ZhuangjiaUser = GetUserByDeskIndex(ZhuangJiaIndex);
        DisPlayerInfo(GlobalClass.CurrentPlayer);

        // The consecutive-dealer counter exists only in the IsYiQuanSai mode.
        if (GlobalClass.IsYiQuanSai)
        {
            int lianNum = sendCard.lianCount;
            ShowFengJu(lianNum);
        }

        // mymjs is a fixed-size char array padded with '\0'; trimming those characters at both
        // ends leaves only the tile text for StringToMaJiangList.
        string shouPaiList = new string(sendCard.mymjs).Trim(new char[] { '\0' });
        MyListMajiang.AddRange(StringToMaJiangList(shouPaiList));

        // The dealt tiles have been added to MyListMajiang, but the wall animation that shows them
        // starts only after 1.5 seconds.
        StartCoroutine(StartPaiQiangDonghua(1.5f));
    }

    /// <summary>
    /// The seat texture key is ZhuangjiaUser.Eswn plus "_yqs", so ZhuangjiaUser must be set first.
    /// A lianNum of 0 or less hides LianNum and empties the label; 3 shows the label with "3".
    /// </summary>
    public void ShowFengJu(int lianNum)
    {
        yqs_dangqianwanjia.renderer.material.SetTexture("_MainTex", Texture_Feng[ZhuangjiaUser.Eswn + "_yqs"]);
        if (lianNum <= 0)
        {
            LianNum.SetActive(false);
            yqs_jushunum.GetComponent<SpriteText>().Text = string.Empty;
        }
        else
        {
            LianNum.SetActive(true);
            yqs_jushunum.GetComponent<SpriteText>().Text = lianNum.ToString();
        }
    }

    #endregion


    #region 自己摸牌
    /// <summary>
    /// Handles the local player's draw. Under reconnect it returns before any flag or timer
    /// changes.
    /// </summary>
    public void MySendPai(object message)
    {

        if (GlobalClass.IsReconnect)
        {
            return;
        }
        // The taskbar is flashed only when the player is choosing by hand, not in trustee or ready
        // mode.
        if (!IsTuoGuanIng && !IsTingPaiIng)
        {
            Common.FlashWindow();
        }

        SetAllButtonEnable();

        DzmjDataClass.SendPai sendPaiMessage = DataParse.AnalysisData<DzmjDataClass.SendPai>((byte[])message);

        MaJiang mj = new MaJiang(sendPaiMessage.num);
        MaJiang caishen = new MaJiang(0);

        // The whole hand plus the drawn tile is scanned, not only the new tile. The first HuaSe
        // tile found becomes caishen and is handed on as the flower to play out.
        bool isHua = false;
        List<MaJiang> zhuaPaiList = new List<MaJiang>(MyListMajiang);
        zhuaPaiList.Add(mj);
        foreach (var item in zhuaPaiList)
        {
            if (item.Suite == Suite.HuaSe)
            {
                isHua = true;
                caishen = item;
                break;
            }
        }
        // Only a non-flower draw becomes MustOutPai and resets DropHuPai, and only then is the
        // local desk marked as the one to act.
        if (!isHua)
        {
            MustOutPai = mj;
            DropHuPai = false;
            OutCardIndex = (int)GlobalClass.CurrentPlayer.DeskIndex;
        }

        StartCoroutine(ChuPaiDelay(mj, caishen, isHua));

    }

    /// <summary>
    /// Waits for the draw animation and then decides whether the turn is played automatically or
    /// offered to the player. IsShowZhuaPaiAtOnce starts the slow 1.5 second wait only once; it is
    /// never reset here, so every later draw waits 1 second.
    /// </summary>
    public IEnumerator ChuPaiDelay(MaJiang zhuaPai, MaJiang huaPai, bool isHuaPai)
    {
        //等待牌抓取动画
        if (IsShowZhuaPaiAtOnce == false)         //第一张牌，摸牌速度慢
        {
            IsShowZhuaPaiAtOnce = true;
            yield return new WaitForSeconds(1.5f);
        }
        else
            yield return new WaitForSeconds(1f);

        ChangeLightColor((int)GlobalClass.CurrentPlayer.DeskIndex, DeskDircetion.当前);
        #region 播开局摸牌声音
        // The draw sound plays only for an ordinary draw; replacement draws after a kong or flower
        // are silent.
        if (IsBuPaiReducePaiQiang == false)
        {
            TishiMusicObject.audio.PlayOneShot(TishiMusicClip["mopai"]);
        }
        #endregion

        // Consumes the flag set by a flower or kong handler. The flag is cleared only on the
        // replacement path, so exactly one draw uses ReducePaiQiangByOneBuPai.
        if (IsBuPaiReducePaiQiang == false)
        {
            ReducePaiQiangByOne();
        }
        else
        {
            ReducePaiQiangByOneBuPai();
            IsBuPaiReducePaiQiang = false;
        }

        // The win check uses the hand before the drawn tile is added, plus the claimed sets and
        // the drawn tile.
        bool IsCanHu = Dzmj_LanPaiRule.IsHuPai(MyListMajiang, MyListLanPaiMJs, zhuaPai);
        // && binds tighter than ||, so this reads isHuaPai || (IsTuoGuanIng && !IsTingPaiIng &&
        // !IsCanHu). A flower, or trustee mode without a win, is drawn and then played
        // automatically by TuoGuan after 1 second.
        if (isHuaPai || IsTuoGuanIng && !IsTingPaiIng && !IsCanHu)
        {
            DrawMyZhuaPai(zhuaPai, true);

            if (isHuaPai)
            {
                StartCoroutine(TuoGuan(huaPai, 1f, false));
            }
            else
            {
                StartCoroutine(TuoGuan(new MaJiang(0), 1f, false));
            }
        }
        else
        {
            // The ready-tile list is computed only in manual play; in trustee or ready mode it
            // stays empty, so the tile is drawn with false below.
            List<MaJiang> tingPaiList = new List<MaJiang>();
            if (!IsTingPaiIng && !IsTuoGuanIng)
            {
                tingPaiList = Dzmj_LanPaiRule.TingPai(MyListMajiang, zhuaPai);
            }
            bool IsAnGang = false;
            bool IsLanPai = false;

            // Reports whether a claim is available and, through the ref argument, whether it is a
            // concealed kong; IsAnGang is used below to stop the automatic discard.
            IsLanPai = LanPaiAction(zhuaPai, IsCanHu, tingPaiList, ref IsAnGang);
            //听牌
            if (tingPaiList.Count > 0)
            {
                DrawMyZhuaPai(zhuaPai, true);
            }
            else
            {
                DrawMyZhuaPai(zhuaPai, false);
            }

            bool IsTuoguan = IsTuoGuanIng && !IsTingPaiIng;

            // This reads (IsLanPai && !IsTuoguan) || IsCanHu. A possible win in trustee mode
            // starts the automatic win timer; otherwise the claim timer starts. With nothing to
            // claim in manual play, a discard timer starts after 0.5 seconds.
            if (IsLanPai && !IsTuoguan || IsCanHu)
            {
                if (IsCanHu && IsTuoGuanIng)
                    ZiDongHuTimer(zhuaPai, true);
                else
                    LanPaiTimer(true);
            }
            else if (!IsLanPai && !IsTingPaiIng && !IsTuoGuanIng)
            {
                StartCoroutine(DelayeChuPaiTimer(new MaJiang(0), 0.5f));
            }

            // In ready mode the drawn tile is discarded automatically unless it wins or gives a
            // concealed kong.
            if (IsTingPaiIng && !IsCanHu && !IsAnGang)
            {
                StartCoroutine(TuoGuan(new MaJiang(0), 1f, false));
            }

            // The winning-tile hints are opened only in manual play.
            if (!IsTingPaiIng && !IsTuoGuanIng)
            {
                OpenDoorHuPaiTip();
            }

        }

    }
    #endregion

    #region 游戏配置
    /// <summary>
    /// Shows the base stake only in the IsYiQuanSai mode. If no object named "yqs_roombeilv"
    /// exists, nothing is shown and nothing throws.
    /// </summary>
    public override void SetGameConfigData()
    {
        if (GlobalClass.IsYiQuanSai)
        {
            GameObject containner = GameObject.Find("yqs_roombeilv");
            if (containner != null)
            {
                containner.GetComponent<SpriteText>().Text = GlobalClass.ConfigData.diZhu.ToString();
                containner.SetActive(true);
            }
        }
    }
    #endregion

    #region 其他人发牌
    public void OtherSendPai(object message)
    {
        if (GlobalClass.IsReconnect)
        {
            return;
        }

        DzmjDataClass.SendPai oherSendPaiMessage =
            DataParse.AnalysisData<DzmjDataClass.SendPai>((byte[])message);
        // For this message the num field carries the drawing player's desk index, not a tile
        // value.
        int otherDeskindex = oherSendPaiMessage.num;

        // Returns before any highlight or state change when the seat's direction has the
        // underlying value 0.
        if (getPlayerDirection(otherDeskindex) == 0)
        {
            return;
        }


        StartCoroutine(ChangeLightColor(otherDeskindex, getPlayerDirection(otherDeskindex), 0.5f));

        // Marks the other seat as the one to act and blocks local discards until the turn returns.
        OutCardIndex = otherDeskindex;
        CanOutCard = false;

        StartCoroutine(DelayOtherSendPai(otherDeskindex));

    }

    /// <summary>
    /// The 0.5 second delay lets the drawn tile appear on the table before the wall shrinks. The
    /// wall uses the same flag rule as ChuPaiDelay, so a kong or flower by any seat changes the
    /// next draw's reduction.
    /// </summary>
    public IEnumerator DelayOtherSendPai(int deskIndex)
    {
        //已倒计时方式出现桌面，以便做出反应
        yield return new WaitForSeconds(0.5f);
        DisSignMj(deskIndex, new MaJiang(17), false);

        if (IsBuPaiReducePaiQiang == false)
        {
            ReducePaiQiangByOne();
        }
        else
        {
            ReducePaiQiangByOneBuPai();
            IsBuPaiReducePaiQiang = false;
        }

    }
    #endregion

    #region 补牌
    public void BuPai(object message)
    {
        DzmjDataClass.PaiData bupaiMsg =
            DataParse.AnalysisData<DzmjDataClass.PaiData>((byte[])message);

        // Flower values are removed from MyListMajiang by walking the tile objects in MyShouPai;
        // the objects themselves are left in MyShouPai here.
        foreach (GameObject go in MyShouPai)
        {
            MaJiang maJiang = go.GetComponent<MjValueAttribute>().MjAttribute;
            if (maJiang.Suite == Suite.HuaSe)
            {
                MyListMajiang.Remove(maJiang);
            }
        }
        // Example: "12,,34\0\0" trims to "12,,34" and splits into "12", "" and "34". The empty
        // entry fails the length test and any non-numeric entry fails TryParse, so only 12 and 34
        // are added.
        string buPaiListStr = new string(bupaiMsg.mjList).Trim(new char[] { '\0' });
        string[] PaiArray = buPaiListStr.Split(new char[] { ',' });

        List<MaJiang> zhuaPaiList = new List<MaJiang>();
        for (int i = 0; i < PaiArray.Length; i++)
        {
            int PaiValue = 0;
            if (PaiArray[i].Length > 0 && int.TryParse(PaiArray[i], out PaiValue))
            {
                zhuaPaiList.Add(new MaJiang(PaiValue));
            }
        }

        MyListMajiang.AddRange(zhuaPaiList);
        ShouPaiPaiXu(false);
    }
    #endregion

    #region 补花
    /// <summary>
    /// Unlike SendCardBuHua, this handler runs during reconnect and does not set
    /// IsBuPaiReducePaiQiang. Instead, the wall shrinks by one for each flower value it parses.
    /// </summary>
    public void BuHua(object message)
    {
        DzmjDataClass.PaiData buhuaMsg =
            DataParse.AnalysisData<DzmjDataClass.PaiData>((byte[])message);


        string buPaiListStr = new string(buhuaMsg.mjList).Trim(new char[] { '\0' });
        string[] PaiArray = buPaiListStr.Split(new char[] { ',' });

        List<MaJiang> huaList = new List<MaJiang>();
        for (int i = 0; i < PaiArray.Length; i++)
        {
            int huaValue = 0;
            if (PaiArray[i].Length > 0 && int.TryParse(PaiArray[i], out huaValue))
            {
                huaList.Add(new MaJiang(huaValue));
                // Each parsed flower removes one tile from the wall, so "5,6" reduces it twice and
                // an empty list not at all.
                ReducePaiQiangByOne();
            }

        }
        int deskStation = buhuaMsg.deskStation;
        DeskDircetion direction = getPlayerDirection(deskStation);
        DrawHuaPaiList(direction, huaList);

    }

    #endregion

    #region 吃碰杠胡
    /// <summary>
    /// 出牌消息
    /// </summary>
    /// <param name="message"></param>
    public void ChuPai(object message)
    {
        if (GlobalClass.IsReconnect)
        {
            return;
        }
        // The discarded tile and its seat are kept in LastPlayerOutMj and LastOutPlayerDeskIndex;
        // IEHuPaiEnd later compares LastOutPlayerDeskIndex with the local desk to choose its
        // effects.
        DzmjDataClass.ChuPai chupai =
            DataParse.AnalysisData<DzmjDataClass.ChuPai>((byte[])message);
        EnableTimer();
        int index = chupai.deskStation;
        MaJiang outMj = new MaJiang(chupai.mjNum);

        LastPlayerOutMj = outMj;
        LastOutPlayerDeskIndex = index;
        DisSignMj(index, outMj, true);
        if (ConstString.HumanSound)
        {
            ChuPaiSound(outMj.ToInt().ToString(), index);
        }

        #region 快速出牌纠错处理


        // The local player's own discard comes back from the server. Other players' claim checks
        // are skipped because of the return at the end of this block.
        if (index == (int)GlobalClass.CurrentPlayer.DeskIndex)
        {

            // A count of 3n+2 (2, 5, 8, 11 or 14) means the discarded tile has not been taken out
            // of MyListMajiang locally yet, so it is drawn as an outgoing tile now.
            if (MyListMajiang.Count == 14 || MyListMajiang.Count == 11 || MyListMajiang.Count == 8 || MyListMajiang.Count == 5 || MyListMajiang.Count == 2)
            {

                DrawMyOutMj(outMj);

            }
            else if (!JustOutMaJiang.Equals(outMj))
            {
                Common.Log("快速出牌纠错处理错误牌：" + JustOutMaJiang + "__正确牌：" + outMj);

                MyListMajiang.Remove(outMj);
                MyListMajiang.Add(JustOutMaJiang);
                ShouPaiPaiXu(false);

                MJCreater.Draw(outMj, MyOutMJs["MyOutMJ_" + (MyOutMJs.Count - 1)], Texture_MaJiang);
            }

            return;
        }

        // When DropHuPai is set, the win check on other players' discards is skipped, so no win
        // can be offered on this discard.
        if (DropHuPai)
        {
            IsCanHuPai = false;
        }
        else
        {
            IsCanHuPai = Dzmj_LanPaiRule.IsHuPai(MyListMajiang, MyListLanPaiMJs, outMj);
        }
        // The current hand lists are passed to the delayed handler together with the win result
        // found here.
        StartCoroutine(DelayOtherChuPai(index, outMj, IsCanHuPai, MyListMajiang, MyListLanPaiMJs));
        #endregion

    }

    #region 吃牌
    public void ChiPai(object message)
    {
        if (GlobalClass.IsReconnect)
        {
            return;
        }

        // For a chow, mj1 and mj2 are passed to DrawChiPaiMjs in that order; their roles are
        // decided there.
        DzmjDataClass.LanPaiAction chiMessage =
            DataParse.AnalysisData<DzmjDataClass.LanPaiAction>((byte[])message);
        int deskIndex = chiMessage.deskStation;
        DeskDircetion direction = getPlayerDirection(deskIndex);

        OutCardIndex = deskIndex;

        // A claim by another seat blocks local discards; a local claim leaves CanOutCard as it is,
        // so the player can discard next.
        if (DeskDircetion.当前 != direction)
        {
            CanOutCard = false;
        }

        ChangeLightColor(deskIndex, direction);

        StartCoroutine(LanPaiTishiFlash("chi", direction));
        if (ConstString.HumanSound)
        {
            PlayerAction action = PlayerAction.吃;
            PlayerActionSound(action, deskIndex);

        }
        StartCoroutine(LanpaiSound());
        MaJiang huaMj = new MaJiang(chiMessage.mj1);
        MaJiang resultMj = new MaJiang(chiMessage.mj2);

        StartCoroutine(DrawChiPaiMjs(huaMj, resultMj, direction));
    }
    #endregion

    #region 碰牌
    public void PengPai(object message)
    {
        if (GlobalClass.IsReconnect)
        {
            return;
        }
        DzmjDataClass.LanPaiAction pengMessage =
            DataParse.AnalysisData<DzmjDataClass.LanPaiAction>((byte[])message);
        int deskIndex = pengMessage.deskStation;
        MaJiang pengMj = new MaJiang(pengMessage.mj1);
        DeskDircetion direction = getPlayerDirection(deskIndex);

        if (DeskDircetion.当前 != direction)
        {
            CanOutCard = false;
        }
        OutCardIndex = deskIndex;
        StartCoroutine(LanPaiTishiFlash("peng", direction));

        StartCoroutine(LanpaiSound());

        if (ConstString.HumanSound)
        {
            PlayerAction action = PlayerAction.碰;
            PlayerActionSound(action, deskIndex);
        }

        ChangeLightColor(deskIndex, direction);
        // The first argument 0 selects the pung drawing; MingGang passes 1 for an exposed kong.
        StartCoroutine(DrawPengOrGangPaiMjs(0, direction, deskIndex, pengMj));

        DestoryHuPaiTiShi();

        // When another seat claims, the local buttons and timer are reset and leftover
        // concealed-kong choices are removed, because the local turn chance is gone.
        if (direction != DeskDircetion.当前)
        {
            SetAllButtonEnable();
            EnableTimer();
            DestoryMoreAnGang();
        }
    }
    #endregion


    #region 杠牌

    /// <summary>
    /// 托管动作
    /// </summary>
    /// <param name="message"></param>
    public void TuoGuanAction(object message)
    {
        MessageStruct.TrusteeAction tuoGuanAction =
            DataParse.AnalysisData<MessageStruct.TrusteeAction>((byte[])message);

        // Only trustee changes for the local desk are applied; messages for other seats are
        // ignored.
        if (tuoGuanAction.station == (int)GlobalClass.CurrentPlayer.DeskIndex)
        {
            // trustee 1 turns trustee mode on: every hand tile is tinted with KouTingColor, moved
            // to height 1.35, and loses its DZMJ_MjAction component so it stops taking input. Any
            // other value turns trustee mode off.
            if (tuoGuanAction.trustee == 1)
            {
                #region 托管
                EnableTimer();
                SetAllButtonEnable(); //使得手牌-按钮可用

                IsTuoGuanIng = true;

                MyShouPai.ForEach(item =>
                {
                    item.renderer.material.SetColor("_Color", ConstString.KouTingColor);
                    item.renderer.material.SetFloat("_Emission", ConstString.KouTingEmission);
                    item.transform.position = new Vector3(item.transform.position.x, 1.35f, item.transform.position.z);
                    DZMJ_MjAction dzmj_dg = item.GetComponent<DZMJ_MjAction>();
                    if (dzmj_dg != null)
                    {
                        GameObject.Destroy(dzmj_dg);
                    }
                });
                TuoGuangButton.SetActive(true);
                TuoGuanGO = GameObject.Instantiate(_TuoGuanPrefab) as GameObject;

                Common.SetButtonEnable(TuoGuangButton, () => { CancelTuoGuangHelp(); }, true);
                #endregion

            }
            else
            {
                // 取消托管
                Color normalColor = Color.white;
                // The normal colour and emission are copied from the first tile of the left seat's
                // hand. If that hand is empty they fall back to white and 0.
                float emission = 0;
                if (LeftShouPai.Count > 0 && LeftShouPai[0] != null)
                {
                    normalColor = LeftShouPai[0].renderer.materials[0].color; //这里写死  
                    emission = LeftShouPai[0].renderer.material.GetFloat("_Emission");
                }
                TuoGuangButton.SetActive(false);

                IsTuoGuanIng = false;

                MyShouPai.ForEach(item =>
                {
                    item.renderer.material.SetColor("_Color", normalColor);
                    item.renderer.material.SetFloat("_Emission", emission);
                    // DZMJ_MjAction is added back only where it is missing, so a tile never gets
                    // two copies.
                    if (item.GetComponent<DZMJ_MjAction>() == null)
                    {
                        item.AddComponent<DZMJ_MjAction>();
                    }
                });

                if (TuoGuanGO != null)
                {
                    GameObject.Destroy(TuoGuanGO);
                }

            }
        }
    }

    /// <summary>
    /// 明杠牌
    /// </summary>
    /// <param name="message"></param>
    public void MingGang(object message)
    {
        // Exposed kong by any seat. Besides drawing it, this handler sets the replacement-draw
        // flag so the next draw shrinks the wall by the kong rule.
        if (GlobalClass.IsReconnect)
        {
            return;
        }
        DzmjDataClass.LanPaiAction mingGangMessage =
            DataParse.AnalysisData<DzmjDataClass.LanPaiAction>((byte[])message);
        int deskIndex = mingGangMessage.deskStation;
        MaJiang gangMj = new MaJiang(mingGangMessage.mj1);
        DeskDircetion direction = getPlayerDirection(deskIndex);

        if (DeskDircetion.当前 != direction)
        {
            CanOutCard = false;
        }
        OutCardIndex = deskIndex;
        StartCoroutine(LanPaiTishiFlash("minggang", direction));

        StartCoroutine(LanpaiSound());

        if (ConstString.HumanSound)
        {
            PlayerAction action = PlayerAction.杠;
            PlayerActionSound(action, deskIndex);
        }

        ChangeLightColor(deskIndex, direction);
        StartCoroutine(DrawPengOrGangPaiMjs(1, direction, deskIndex, gangMj));

        DestoryHuPaiTiShi();

        if (direction != DeskDircetion.当前)
        {
            SetAllButtonEnable();
            EnableTimer();
            DestoryMoreAnGang();
        }
        IsBuPaiReducePaiQiang = true;
    }

    /// <summary>
    /// 碰杠牌
    /// </summary>
    /// <param name="message"></param>
    public void JianGang(object message)
    {
        // Adding a tile to an existing pung: unlike PengPai and MingGang, this handler leaves
        // OutCardIndex and CanOutCard unchanged.
        if (GlobalClass.IsReconnect)
        {
            return;
        }
        DzmjDataClass.LanPaiAction jianGangMessage =
            DataParse.AnalysisData<DzmjDataClass.LanPaiAction>((byte[])message);
        int deskIndex = jianGangMessage.deskStation;
        int jianGangValue = jianGangMessage.mj1;
        DeskDircetion direction = getPlayerDirection(deskIndex);


        StartCoroutine(LanPaiTishiFlash("jiangang", direction));

        StartCoroutine(LanpaiSound());

        if (ConstString.HumanSound)
        {
            PlayerAction action = PlayerAction.杠;
            PlayerActionSound(action, deskIndex);
        }

        MaJiang com = new MaJiang(jianGangValue);
        JianGangAction(direction, com);

        // For the local seat, one copy of the tile is taken from the hand values. For any other
        // seat, the added tile is checked as a win for the local player, which offers the claim
        // timer.
        if (deskIndex == (int)GlobalClass.CurrentPlayer.DeskIndex)
        {
            MyListMajiang.Remove(com);
            ShouPaiPaiXu(false);
        }
        else
        {

            if (Dzmj_LanPaiRule.IsHuPai(MyListMajiang, MyListLanPaiMJs, com))
            {
                LanPaiTimer();
                HuPaiActionBefore(false, 1, false);
            }
        }
        IsBuPaiReducePaiQiang = true;

    }

    /// <summary>
    /// 自己暗杠
    /// </summary>
    /// <param name="message"></param>
    public void GeneralMyAnGang(object message)
    {
        // Both concealed-kong messages share AnGangHelp; the flag tells it to use the local desk
        // instead of the message's seat.
        AnGangHelp(message, true);
    }

    /// <summary>
    /// 其他人暗杠
    /// </summary>
    /// <param name="message"></param>
    public void GeneralOtherAnGang(object message)
    {
        AnGangHelp(message, false);
    }

    /// <summary>
    /// Draws a concealed kong for one seat and sets the replacement-draw flag for the following
    /// draw.
    /// </summary>
    private void AnGangHelp(object message, bool isMyAnGang)
    {
        if (GlobalClass.IsReconnect)
        {
            return;
        }
        DzmjDataClass.AnGangAction angam =
            DataParse.AnalysisData<DzmjDataClass.AnGangAction>((byte[])message);
        int deskIndex = angam.deskStation;

        if (isMyAnGang)
        {
            deskIndex = (int)GlobalClass.CurrentPlayer.DeskIndex;
        }

        int type = angam.type; //0弹起手暗杠   1扣听暗杠

        List<MaJiang> kouTingAnGangMajiang = new List<MaJiang>();

        // Only type 1 sends the four tile values to show face up; type 0 is drawn face down by
        // DrawAnGang, so its values are not read.
        if (type == 1)
        {
            MaJiang mj1 = new MaJiang(angam.mj1);
            MaJiang mj2 = new MaJiang(angam.mj2);
            MaJiang mj3 = new MaJiang(angam.mj3);
            MaJiang mj4 = new MaJiang(angam.mj4);

            kouTingAnGangMajiang.Add(mj1);
            kouTingAnGangMajiang.Add(mj2);
            kouTingAnGangMajiang.Add(mj3);
            kouTingAnGangMajiang.Add(mj4);
        }

        DeskDircetion direction = getPlayerDirection(deskIndex);

        StartCoroutine(LanPaiTishiFlash("angang", direction));

        StartCoroutine(LanpaiSound());

        if (ConstString.HumanSound)
        {
            PlayerAction action = PlayerAction.杠;
            PlayerActionSound(action, deskIndex);
        }

        if (type == 0)
        {
            DrawAnGang(direction, true);
        }
        else
        {
            DrawKouTingAnGang(direction, kouTingAnGangMajiang);
        }

        IsBuPaiReducePaiQiang = true;

        // After a local concealed kong while ready, the winning-tile hints are cleared because the
        // hand has changed.
        if (direction == DeskDircetion.当前 && IsTingPaiIng)
        {
            HuListTip.Clear();
        }
    }

    #endregion

    #region 流局
    /// <summary>
    /// Drawn game: trustee is hidden, gameStatus moves to Ending, and every player gets a zero
    /// score line in the chat.
    /// </summary>
    public void LiuJu(object message)
    {
        Common.FlashWindow();
        SetAllButtonEnable();

        TuoGuangButton.SetActive(false);
        gameStatus = GameStatus.Ending;
        Common.FlashWindow();
        // The chat line lists the local, left, opposite and right players in that order, all with
        // 0.
        string info = GlobalClass.CurrentPlayer.NickName + " : 0     " +
                      LeftPlayer.NickName + " : 0    " +
                      DmPlayer.NickName + " : 0     " +
                      RightPlayer.NickName + " : 0";
        PublicChat.AddPublicJiesuanMessage(info);

        DestoryHuPaiTiShi();

        //隐藏用户信息面板
        foreach (var item in PlayerInfoObject.Values)
        {
            item.SetActive(false);
        }
        StartCoroutine(IELiuJu(message));


    }
    #endregion

    #region 赢牌

    /// <summary>
    /// Ends a hand won on another player's discard. SetShouPaiDown and the status change happen
    /// before the settlement is parsed.
    /// </summary>
    IEnumerator IEHuPaiEnd(object message)
    {
        Common.FlashWindow();
        SetShouPaiDown();
        DzmjDataClass.HuPaiEnd hu =
            DataParse.AnalysisData<DzmjDataClass.HuPaiEnd>((byte[])message);
        gameStatus = GameStatus.Ending;

        DZMJ_UIwindows.ShowUserInfo = false;
        Common.FlashWindow();

        MaJiang hupai = new MaJiang(hu.laiZi);

        string shoupai = new string(hu.spList).Trim(new char[] { '\0' });

        List<MaJiang> shouPaiList = new List<MaJiang>();
        shouPaiList.AddRange(StringToMaJiangList(shoupai));
        shouPaiList.Sort();
        string lanpai = new string(hu.lpList).Trim(new char[] { '\0' });

        List<MaJiang> lanPaiList = new List<MaJiang>();

        lanPaiList.AddRange(StringToMaJiangList(lanpai));

        string fanxings = new string(hu.fanNames).Trim(new char[] { '\0' });

        // fanXings, fanShus, endpointList, endwalletList, minggang and angang are appended to
        // here, not replaced; this coroutine does not clear them first.
        fanXings.AddRange(StringToIntList(fanxings));

        string actionListStr = new string(hu.actionListStr).Trim(new char[] { '\0' });

        string fanshus = new string(hu.fanNums).Trim(new char[] { '\0' });

        fanShus.AddRange(StringToIntList(fanshus));

        endpointList.AddRange(hu.changPoint.ToList());

        endwalletList.AddRange(hu.changeWallet.ToList());

        // endwalletList is indexed by desk index, so it needs one entry for each desk that is read
        // here.
        string info = GlobalClass.CurrentPlayer.NickName + " : " + endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex] + "     " +
                              LeftPlayer.NickName + " : " + endwalletList[(int)LeftPlayer.DeskIndex] + "    " +
                              DmPlayer.NickName + " : " + endwalletList[(int)DmPlayer.DeskIndex] + "     " +
                              RightPlayer.NickName + " : " + endwalletList[(int)RightPlayer.DeskIndex];
        PublicChat.AddPublicJiesuanMessage(info);

        int winindex = hu.wDeskStation;
        int loseindex = hu.lDeskStation;
        minggang.AddRange(hu.mingGangNum.ToList());
        angang.AddRange(hu.anGangNum.ToList());

        int qiangHu = hu.qiangGangHu;

        string anGangListStr = new string(hu.anGangListStr).Trim(new char[] { '\0' });


        // When an action list string is present, its shatter animation finishes and 0.6 seconds
        // pass before the winner's hand is shown.
        if (actionListStr.Length > 0)
        {
            yield return StartCoroutine(FenSuiAnimation(actionListStr));

            yield return new WaitForSeconds(0.6f);
        }
        else
        {
            yield return new WaitForSeconds(0);
        }

        ShowAnGangNum(anGangListStr);
        //更新胡牌玩家的手牌和亮牌
        WinDeskindex = winindex;

        DeskDircetion direction = getPlayerDirection(winindex);

        KouTingQiPai(direction);

        System.Random mm = new System.Random();

        //随机播放一个放炮动画
        int dianpao = 0;
        // fanShus[0] needs at least one entry. Next has an exclusive upper bound, so a first value
        // of 4 or more picks animation 4 to 6, and a lower value picks 3 to 6.
        if (fanShus[0] >= 4)
        {
            dianpao = mm.Next(4, 7);
        }
        else
        {
            dianpao = mm.Next(3, 7);
        }

        // A robbed-kong win (qiangHu 1) instead plays animation 3 at PengGangPos after 0.6
        // seconds.
        if (qiangHu == 1)
        {
            StartCoroutine(LanPaiAnimation(3, PengGangPos, 0.6f));
        }
        else
        {
            LanPaiAnimation(dianpao);
        }

        //显示提示

        if (LastOutPlayerDeskIndex == (int)GlobalClass.CurrentPlayer.DeskIndex)
        {
            StartCoroutine(LanPaiTishiFlash("dianpao", direction));
        }
        else
        {
            StartCoroutine(LanPaiTishiFlash("hu", direction));
        }

        EnableTimer();
        SetAllButtonEnable();
        DestoryMoreAnGang();

        #region 播放胡牌声音

        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["tinghu"]);

        if (ConstString.HumanSound)
        {
            PlayerAction action = PlayerAction.胡;
            PlayerActionSound(action, winindex);
        }

        #endregion

        HuPaiShow(new string(hu.shouPaiListStr).Trim(new char[] { '\0' }));
        StartCoroutine(FanPai(winindex, 3));

        // The final screen opens 6.5 seconds later; the last argument false separates a discard
        // win from the self-drawn call in ZiMoEnd.
        StartCoroutine(GameOver(shouPaiList, lanPaiList, hupai, winindex, loseindex, 6.5f, false));

        // The loss music plays once, only when the local player discarded and someone else won.
        if (winindex != (int)GlobalClass.CurrentPlayer.DeskIndex && LastOutPlayerDeskIndex == (int)GlobalClass.CurrentPlayer.DeskIndex)
        {
            BGMusicObject.audio.clip = BGClip["lost"];
            BGMusicObject.audio.Play();
            BGMusicObject.audio.loop = false;
        }

        //胡牌结束以后隐藏用户信息框
        foreach (var item in PlayerInfoObject.Values)
        {
            item.SetActive(false);
        }

    }

    /// <summary>
    /// Buttons and the trustee button are disabled at once; the rest of the win handling runs in
    /// IEHuPaiEnd.
    /// </summary>
    public void HuPaiEnd(object message)
    {
        SetAllButtonEnable();
        TuoGuangButton.SetActive(false);

        StartCoroutine(IEHuPaiEnd(message));

    }

    /// <summary>
    /// 自摸胡牌
    /// </summary>
    /// <param name="message"></param>
    public void ZiMoEnd(object message)
    {

        Common.FlashWindow();
        SetAllButtonEnable();
        TuoGuangButton.SetActive(false);
        // Only the point and wallet lists are cleared before appending; the fan and kong lists are
        // appended to as in IEHuPaiEnd.
        endpointList.Clear();
        endwalletList.Clear();
        SetShouPaiDown();
        DzmjDataClass.HuPaiEnd ziMohu =
            DataParse.AnalysisData<DzmjDataClass.HuPaiEnd>((byte[])message);
        gameStatus = GameStatus.Ending;

        DZMJ_UIwindows.ShowUserInfo = false;
        Common.FlashWindow();

        MaJiang hupai = new MaJiang(ziMohu.laiZi);

        string shoupai = new string(ziMohu.spList).Trim(new char[] { '\0' });

        List<MaJiang> shouPaiList = new List<MaJiang>();
        shouPaiList.AddRange(StringToMaJiangList(shoupai));
        shouPaiList.Sort();
        string lanpai = new string(ziMohu.lpList).Trim(new char[] { '\0' });

        List<MaJiang> lanPaiList = new List<MaJiang>();

        lanPaiList.AddRange(StringToMaJiangList(lanpai));

        string fanxings = new string(ziMohu.fanNames).Trim(new char[] { '\0' });

        fanXings.AddRange(StringToIntList(fanxings));

        string fanshus = new string(ziMohu.fanNums).Trim(new char[] { '\0' });

        fanShus.AddRange(StringToIntList(fanshus));

        endpointList.AddRange(ziMohu.changPoint.ToList());

        endwalletList.AddRange(ziMohu.changeWallet.ToList());

        string info = GlobalClass.CurrentPlayer.NickName + " : " + endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex] + "     " +
                             LeftPlayer.NickName + " : " + endwalletList[(int)LeftPlayer.DeskIndex] + "    " +
                             DmPlayer.NickName + " : " + endwalletList[(int)DmPlayer.DeskIndex] + "     " +
                             RightPlayer.NickName + " : " + endwalletList[(int)RightPlayer.DeskIndex];
        PublicChat.AddPublicJiesuanMessage(info);

        int winindex = ziMohu.wDeskStation;
        int loseindex = ziMohu.lDeskStation;
        minggang.AddRange(ziMohu.mingGangNum.ToList());
        angang.AddRange(ziMohu.anGangNum.ToList());

        int qiangHu = ziMohu.qiangGangHu;

        string anGangListStr = new string(ziMohu.anGangListStr).Trim(new char[] { '\0' });

        ShowAnGangNum(anGangListStr);
        //更新自摸玩家的手牌和亮牌
        WinDeskindex = winindex;

        DeskDircetion direction = getPlayerDirection(winindex);

        KouTingQiPai(direction);

        EnableTimer();
        SetAllButtonEnable();

        //显示提示
        StartCoroutine(LanPaiTishiFlash("zimo", direction));

        #region 播放自摸声音

        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["tinghu"]);
        BGMusicObject.audio.Stop();

        if (ConstString.HumanSound)
        {
            PlayerAction action = PlayerAction.自摸;
            PlayerActionSound(action, winindex);
        }
        #endregion

        // From here on the local desk counts as the last discarder for any code that reads
        // LastOutPlayerDeskIndex.
        LastOutPlayerDeskIndex = (int)GlobalClass.CurrentPlayer.DeskIndex;

        StartCoroutine(ZiMoTeXiao(direction, shouPaiList, hupai, winindex));

        HuPaiShow(new string(ziMohu.shouPaiListStr).Trim(new char[] { '\0' }));
        StartCoroutine(FanPai(winindex, 3));


        // IsTing is set from the ready flag of the winner's seat. A ready winner gets 7 seconds
        // before GameOver, any other winner 5 seconds.
        bool IsTing = false;

        if (IsTingPaiIng || DmPlayerTingPai || LeftPlayerTingPai || RightPlayerTingPai)
        {
            switch (direction)
            {
                case DeskDircetion.当前:
                    if (IsTingPaiIng)
                    {
                        IsTing = true;
                    }
                    break;
                case DeskDircetion.右边:
                    if (RightPlayerTingPai)
                    {
                        IsTing = true;
                    }
                    break;
                case DeskDircetion.对面:
                    if (DmPlayerTingPai)
                    {
                        IsTing = true;
                    }
                    break;
                case DeskDircetion.左边:
                    if (LeftPlayerTingPai)
                    {
                        IsTing = true;
                    }
                    break;
            }
        }

        if (IsTing)
        {
            StartCoroutine(GameOver(shouPaiList, lanPaiList, hupai, winindex, loseindex, 7f, true));
        }
        else
        {
            StartCoroutine(GameOver(shouPaiList, lanPaiList, hupai, winindex, loseindex, 5, true));
        }

        //胡牌结束以后隐藏用户信息框
        foreach (var item in PlayerInfoObject.Values)
        {
            item.SetActive(false);
        }



    }
    #endregion

    #endregion

}
