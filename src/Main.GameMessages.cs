/*
 * Handles the server's in-round game messages for the table. Each handler takes a byte[] payload,
 * parses it with DataParse.AnalysisData into a message struct, then updates the local hand lists,
 * turn flags, lights, sounds and tile drawing, often through coroutines that add short delays.
 * Most in-round handlers return at once while GlobalClass.IsReconnect is set. The gang handlers
 * set IsBuPaiReducePaiQiang, and the next draw (ChuPaiDelay for the local player,
 * DelayOtherSendPai for others) reads it to choose between ReducePaiQiangByOneBuPai and
 * ReducePaiQiangByOne, then clears it. A check on the parity of GangNum against PaiQiangNum recurs
 * in several handlers to mark the end-of-wall state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class Main : GameParent
{

    /// <summary>
    /// 当拉牌的时候点击听牌按钮之后对应点击出牌的权限
    /// </summary>
    public bool CanOutCard = true;      //出牌权限

    /// <summary>
    /// 利用剩余牌数换算本局扑朔迷离值,可以做为无花最后一圈开始的操作依据
    /// 当无花换牌的时候不需要对数量进行缩减
    /// 闲家明杠时服务器要求是缩减两个
    /// </summary>
    private int PaiQiangNum;
    /// <summary>
    /// 自摸等情况下的强制胡牌
    /// </summary>
    private MaJiang MustOutPai;

    /// <summary>
    /// Desk index of the east seat, taken from GameStart; stays -1 until the first GameStart
    /// message arrives.
    /// </summary>
    private int EastDeskIndex = -1;

    /// <summary>
    /// 连
    /// </summary>
    private GameObject LianNum;
    /// <summary>
    /// 动画音乐
    /// </summary>
    private GameObject AnimationMusicObject;
    /// <summary>
    /// 提示音乐
    /// </summary>
    private GameObject TishiMusicObject;

    /// <summary>
    /// 是否立即显示 自己抓的牌  用于处理发牌后或者摸牌后抓牌时间为1。5s还是0。45s的操作
    /// </summary>
    bool IsShowZhuaPaiAtOnce = false;

    /// <summary>
    /// 通知庄家Item
    /// </summary>
    UserInfo ZhuangjiaUser;

    /// <summary>
    /// Copied from the SendCard message's shaizi field on every deal; -1 until the first deal.
    /// </summary>
    private int ShaiZiNum = -1;

    /// <summary>
    /// Dealer desk index from SendCard, used at once to look up ZhuangjiaUser, whose Eswn value
    /// ShowFengJu needs for its texture key.
    /// </summary>
    private int ZhuangJiaIndex = -1;

    /// <summary>
    /// 圈风显示
    /// </summary>
    private GameObject yqs_dangqianwanjia;
    /// <summary>
    /// 局数显示
    /// </summary>
    private GameObject yqs_jushunum;

    /// <summary>
    /// -1 means no type is in effect; handlers compare against -1 to pick PiaoTing suggestions,
    /// auto-discard and tip clearing, and the value is passed straight into
    /// HuPaiRule.Default.PiaoTingHu.
    /// </summary>
    int PiaoTingIngType = -1;

    /// <summary>
    /// Only the parity is read here: even GangNum makes PaiQiangNum &lt;= 3 the end-of-wall
    /// condition, odd makes it PaiQiangNum &lt;= 4. For example, GangNum 1 with PaiQiangNum 4 meets
    /// it, while GangNum 2 with PaiQiangNum 4 does not.
    /// </summary>
    int GangNum = 0;

    /// <summary>
    /// Stores the parsed level, win money and match count in GlobalClass, then writes them into
    /// RoomText as rank "level/matchCount" followed by the coin result.
    /// </summary>
    public override void UserRank(object message)
    {
        MessageStruct.UserRank rankInfo = DataParse.AnalysisData<MessageStruct.UserRank>(message as byte[]);

        GlobalClass.Level = rankInfo.level;
        GlobalClass.WinMoney = rankInfo.winMoney;
        GlobalClass.MatchCount = rankInfo.matchCount;

        RoomText.GetComponent<TextMesh>().text = "目前排名：" + GlobalClass.Level + "/" + GlobalClass.MatchCount + "  输赢金币：" + GlobalClass.WinMoney;

    }

    protected override void SendReady()
    {
        // Sends a ready request with ready set to 1 through SendData.
        MessageStruct.RequestReady req = new MessageStruct.RequestReady();
        req.ready = 1;
        SendData<MessageStruct.RequestReady>(req, 301, 54);
    }

    protected override void SendUserLeave()
    {
        base.SendUserLeave();
    }

    /// <summary>
    /// Round start: records the east seat, orients the direction labels from that seat's local
    /// direction, switches gameStatus to Gameing, removes any match tip, and shows the desk info at
    /// once (delay 0) only for non-match rooms.
    /// </summary>
    public void GameStart(object message)
    {
        YbmjDataClass.GameStart GameStartInfo = DataParse.AnalysisData<YbmjDataClass.GameStart>(message as byte[]);
        EastDeskIndex = GameStartInfo.eastIndex;
        DongNanXiBei(getPlayerDirection(GameStartInfo.eastIndex));
        gameStatus = GameStatus.Gameing;
        if (ConstString.ThreeDhand)
        {
            ShowHandSkin();
        }

        StartCoroutine(RecoverNormalColor(1.0f));
        if (MatchTip != null)
        {
            GameObject.Destroy(MatchTip);
        }

        //显示牌桌编号
        if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
        {
            StartCoroutine(ChangDeskInfo(RoomText, 0.0f));
        }

        Common.FlashWindow();
    }

    public void SendCard(object message)
    {
        // Any leftover tile objects in the four hand lists mean a previous round is still on the
        // table, so all mahjong objects are destroyed and the data cleared before the new deal is
        // parsed.
        if (MyShouPai.Count > 0 || LeftShouPai.Count > 0 || DmShouPai.Count > 0 || RightShouPai.Count > 0)
        {
            List<GameObject> shouPais = new List<GameObject>();
            shouPais.AddRange(GetAllMJGameObject());
            DestroyMj(shouPais);
            ClearData();
        }

        YbmjDataClass.SendCard SendCardInfo = DataParse.AnalysisData<YbmjDataClass.SendCard>(message as byte[]);
        ShaiZiNum = SendCardInfo.shaizi;
        ZhuangJiaIndex = SendCardInfo.zhuangjia;
        // ZhuangjiaUser must be set before ShowFengJu runs, because ShowFengJu reads its Eswn
        // value.
        ZhuangjiaUser = GetUserByDeskIndex(ZhuangJiaIndex);

        DisPlayerInfo(GlobalClass.CurrentPlayer);

        #region 显示圈风
        if (GlobalClass.IsYiQuanSai)
        {
            int lianNum = SendCardInfo.lianCount;
            ShowFengJu(lianNum);
        }
        #endregion

        // mymjs is a fixed-size char array, so '\0' padding is trimmed before StringToMaJiangList
        // parses the tiles.
        string shoupai = new string(SendCardInfo.mymjs).Trim(new char[] { '\0' });
        Debug.Log("手牌：" + shoupai);
        MyListMajiang.AddRange(StringToMaJiangList(shoupai));

        // The wall animation starts after 1.5 seconds; the dealt tiles were only added to
        // MyListMajiang above, not drawn yet.
        StartCoroutine(StartPaiQiangDonghua(1.5f));
    }

    /// <summary>
    /// Builds the wind texture key from the dealer's Eswn plus "_yqs". A lianNum of 0 or less hides
    /// LianNum and clears the count text; a value such as 2 shows LianNum with the text "2".
    /// </summary>
    public void ShowFengJu(int lianNum)
    {
        yqs_dangqianwanjia.renderer.material.SetTexture("_MainTex", Texture_Feng[ZhuangjiaUser.Eswn + "_yqs"]);
        if (lianNum <= 0)
        {
            LianNum.active = false;
            yqs_jushunum.GetComponent<SpriteText>().Text = string.Empty;
        }
        else
        {
            LianNum.active = true;
            yqs_jushunum.GetComponent<SpriteText>().Text = lianNum.ToString();
        }
    }

    /// <summary>
    /// The local player drew a tile. The window flashes only when the player is neither in trustee
    /// mode nor in ting mode, and all buttons are reset before the hand is rebuilt.
    /// </summary>
    public void MySendPai(object message)
    {
        if (GlobalClass.IsReconnect)
        {
            return;
        }

        if (!IsTuoGuanIng && !IsTingPaiIng)
        {
            Common.FlashWindow();
        }

        SetAllButtonEnable();
        YbmjDataClass.SendPai SendPaiInfo = DataParse.AnalysisData<YbmjDataClass.SendPai>(message as byte[]);
        MaJiang zhuaPai = new MaJiang(SendPaiInfo.num);

        ///发牌与明杠时的数据手牌数据是错误的  所以直接使用服务器发送来的数据而不采用本地删除的方式
        MyListMajiang.Clear();
        MyListMajiang.AddRange(StringToMaJiangList(SendPaiInfo.shouPai));

        // The hand is rebuilt from the server string and re-sorted before the drawn tile is
        // handled, so the later hu and ting checks see the server's hand and not a locally edited
        // one.
        ShouPaiPaiXu(false);

        // The drawn tile is kept in MustOutPai, DropHuPai is reset for the new turn, and
        // OutCardIndex is set to the local desk so the turn belongs to this player.
        MustOutPai = zhuaPai;
        DropHuPai = false;
        OutCardIndex = (int)GlobalClass.CurrentPlayer.DeskIndex;

        StartCoroutine(ChuPaiDelay(zhuaPai));

    }

    /// <summary>
    /// The first call, while IsShowZhuaPaiAtOnce is false, waits 1.5 seconds and sets the flag;
    /// calls after that wait 0.45 seconds. It then decides hu, builds suggestion lists, takes a
    /// tile off the wall, and starts the fitting timer or auto action.
    /// </summary>
    public IEnumerator ChuPaiDelay(MaJiang ZhuaPai)
    {
        if (!IsShowZhuaPaiAtOnce)
        {
            IsShowZhuaPaiAtOnce = true;
            yield return new WaitForSeconds(1.5f);
        }
        else
        {
            yield return new WaitForSeconds(0.45f);
        }

        bool isCanhu;
        // By this point IsShowZhuaPaiAtOnce has been set to true, so the check comes down to a
        // 13-tile hand outside ting mode, which never asks the hu rule.
        if (!IsTingPaiIng && MyListMajiang.Count == 13 && IsShowZhuaPaiAtOnce)
        {
            isCanhu = false;
        }
        else
        {
            isCanhu = HuPaiRule.Default.PiaoTingHu(MyListMajiang, MyListLanPaiMJs, ZhuaPai, PiaoTingIngType);
        }

        #region 找建议牌
        List<MaJiang> tingPaiList = new List<MaJiang>();
        List<MaJiang> piaoTingList = new List<MaJiang>();
        // A 13-tile hand outside ting mode gets TingPai suggestions from the hand plus the drawn
        // tile; otherwise, only while PiaoTingIngType is -1, PiaoTing is run on the hand together
        // with the melds.
        if (MyListMajiang.Count == 13 && !IsTingPaiIng)
        {
            tingPaiList = HuPaiRule.Default.TingPai(MyListMajiang, ZhuaPai);
        }
        else if (PiaoTingIngType == -1)         //两种情况分开处理，因为它们在提示时是采取不同的算法，采用的数据也不一致
        {
            // A copy is used so that adding the drawn tile for the PiaoTing check leaves
            // MyListMajiang at its current count, which the later count checks rely on.
            List<MaJiang> tempShouPai = new List<MaJiang>(MyListMajiang);
            tempShouPai.Add(ZhuaPai);
            piaoTingList = HuPaiRule.Default.PiaoTing(tempShouPai, MyListLanPaiMJs);
        }
        #endregion

        #region 只有在摸牌是才扣墙  杠牌后补牌不扣墙
        //由于杠前杠后是一次通知发送的，所以处理规则是先扣墙，到发牌之前再显示出补牌（小朋友：杠牌后并不直接给该数据显示的机会，而是在发牌数据到达之后进行显示）
        if (!IsBuPaiReducePaiQiang)
        {
            ReducePaiQiangByOne();
        }
        else
        {
            // A replacement draw after a gang uses the bupai reduction, and the flag is cleared
            // here so the next ordinary draw goes back to ReducePaiQiangByOne.
            ReducePaiQiangByOneBuPai();
            IsBuPaiReducePaiQiang = false;
        }
        #endregion

        ChangeLightColor((int)GlobalClass.CurrentPlayer.DeskIndex, DeskDircetion.当前);

        bool isLanPai = false;  //是否拉牌    
        bool isFenZhang = false;
        // End-of-wall test shared with the gang handlers. For example, GangNum 0 with PaiQiangNum
        // 3 gives isFenZhang true, while GangNum 0 with PaiQiangNum 4 gives false.
        if ((((GangNum % 2 == 0) && PaiQiangNum <= 3) || (GangNum % 2 == 1 && PaiQiangNum <= 4)))
        {
            isFenZhang = true;
            isLanPai = false;
        }
        else
        {
            isFenZhang = false;
        }

        bool isAnGang = false;
        bool isJianGang = false;

        // At the end of the wall a winning draw goes straight to ZiMoAction after 1 second.
        // Otherwise LanPaiAction receives the ting list for a 13-tile hand or the piaoting list
        // for a smaller one, and reports through its out parameters whether an an-gang or
        // jian-gang is possible.
        if (isFenZhang && isCanhu)
        {
            StartCoroutine(ZiMoAction(ZhuaPai, 1.0f));
        }
        else if (MyListMajiang.Count == 13)
        {
            isLanPai = LanPaiAction(ZhuaPai, isCanhu, tingPaiList, out isAnGang, out isJianGang);
        }
        else
        {
            isLanPai = LanPaiAction(ZhuaPai, isCanhu, piaoTingList, out isAnGang, out isJianGang);
        }

        //智能听牌预制之前的高亮显示 （一定要放在这个地方的原因是方便计时器对它的判断和处理）
        if (tingPaiList.Count > 0 || piaoTingList.Count > 0)
        {
            // The highlight flag is true when either suggestion list has entries; per the existing
            // note, this must stay after LanPaiAction because the timer checks it.
            DrawMyZhuaPai(ZhuaPai, true);
        }
        else
        {
            DrawMyZhuaPai(ZhuaPai, false);
        }

        if (!IsBuPaiReducePaiQiang)
        {
            TishiMusicObject.audio.PlayOneShot(TishiMusicClip["mopai"]);
        }

        #region 拉牌行为处理 注：自摸处理会自动解决这个问题
        // Any available action starts a timer: a possible hu under trustee mode starts the
        // automatic hu timer with the drawn tile, and every other case uses LanPaiTimer. Only a
        // plain manual turn with no action, no ting, no trustee, not at the end of the wall and no
        // piaoting type starts the normal discard timer after 0.5 seconds.
        if ((isLanPai && !IsTuoGuanIng) || isCanhu || isAnGang || isJianGang)
        {
            if (isCanhu && IsTuoGuanIng)       //杠与暗杠的操作都需要确认请求才能打开卡牌的触发
            {
                ZiDongHuTimer(ZhuaPai, true);
            }
            else
            {
                LanPaiTimer(true);
            }
        }
        else if (!isLanPai && !IsTingPaiIng && !IsTuoGuanIng && !isFenZhang && PiaoTingIngType == -1)
        {
            StartCoroutine(DelayeChuPaiTimer(new MaJiang(0), 0.5f));
        }
        #endregion 

        //智能听牌预制打开后的出牌设置
        if (IsTingPaiIng || PiaoTingIngType != -1 || IsTuoGuanIng)
        {
            // In ting, piaoting or trustee mode, a draw that offers no hu, gang or end-of-wall
            // case is discarded automatically through the TuoGuan coroutine after 1 second.
            if (!isCanhu && !isAnGang && !isFenZhang && !isJianGang)
            {
                StartCoroutine(TuoGuan(new MaJiang(0), 1.0f, false));
            }
        }

        #region 说明：判断出牌和拉牌的条件都是手牌 未打开胡牌窗口
        // A hand under 13 tiles means melds are laid down, so the hu tip is opened when neither
        // ting nor trustee mode is on.
        if (MyListMajiang.Count < 13 && !IsTingPaiIng && !IsTuoGuanIng)
        {
            OpenDoorHuPaiTip();
        }
        #endregion
    }

    public override void SetGameConfigData()
    {
        // Only in YiQuanSai mode; if no object named yqs_roombeilv exists, nothing is shown.
        if (GlobalClass.IsYiQuanSai)
        {
            GameObject yqs_roombeilv = GameObject.Find("yqs_roombeilv");
            if (yqs_roombeilv != null)
            {
                yqs_roombeilv.GetComponent<SpriteText>().Text = GlobalClass.ConfigData.diZhu.ToString();
                yqs_roombeilv.active = true;
            }
        }
    }

    /// <summary>
    /// Another player drew a tile. A message naming the local seat is ignored, since MySendPai
    /// handles that case. Otherwise the turn passes to that desk and local discarding is switched
    /// off.
    /// </summary>
    public void OtherSendPai(object message)
    {
        if (GlobalClass.IsReconnect)
        {
            return;
        }

        YbmjDataClass.SendOtherPai item = DataParse.AnalysisData<YbmjDataClass.SendOtherPai>(message as byte[]);
        int deskIndex = item.num;

        if (getPlayerDirection(deskIndex) == DeskDircetion.当前)
        {
            return;
        }

        StartCoroutine(ChangeLightColor(deskIndex, getPlayerDirection(deskIndex), 0.4f));

        OutCardIndex = deskIndex;
        CanOutCard = false;
        StartCoroutine(DelayOtherSendPai(deskIndex));
    }

    /// <summary>
    /// Waits 0.4 seconds, then draws a tile for that seat and reduces the wall the same way
    /// ChuPaiDelay does; a replacement draw after a gang waits another 0.4 seconds before its bupai
    /// reduction and clears the flag.
    /// </summary>
    public IEnumerator DelayOtherSendPai(int deskIndex)
    {
        yield return new WaitForSeconds(0.4f);
        DisSignMj(deskIndex, new MaJiang(17), false);

        #region 只有在摸牌是才扣墙  杠牌后补牌不扣墙
        //由于杠前杠后是一次通知发送的，所以处理规则是先扣墙，到发牌之前再显示出补牌（小朋友：杠牌后并不直接给该数据显示的机会，而是在发牌数据到达之后进行显示）
        if (!IsBuPaiReducePaiQiang)
        {
            ReducePaiQiangByOne();
        }
        else
        {
            yield return new WaitForSeconds(0.4f);
            ReducePaiQiangByOneBuPai();
            IsBuPaiReducePaiQiang = false;
        }
        #endregion
    }

    /// <summary>
    /// A discard broadcast. The tile and desk are stored as the last discard, so later claims refer
    /// to them, and the discard is drawn for the seat before the local hu check.
    /// </summary>
    public void ChuPai(object message)
    {
        if (GlobalClass.IsReconnect)
        {
            return;
        }

        YbmjDataClass.ChuPai result = DataParse.AnalysisData<YbmjDataClass.ChuPai>(message as byte[]);
        EnableTimer();

        int deskIndex = result.deskStation;
        MaJiang outMajiang = new MaJiang(result.mjNum);

        Debug.Log("出牌方向：" + getPlayerDirection(deskIndex) + "____结果：" + outMajiang);

        LastPlayerOutMj = outMajiang;

        LastOutPlayerDeskIndex = deskIndex;

        DisSignMj(deskIndex, outMajiang, true);     //SendOut

        #region 出牌人声音
        if (ConstString.HumanSound)
        {
            ChuPaiSound(outMajiang.ToInt().ToString(), deskIndex);
        }
        #endregion

        // For the local player's own discard, a count of 14, 11, 8, 5 or 2 means the hand still
        // holds the discarded tile, so it is only drawn as discarded. Any other count means the
        // client already removed JustOutMaJiang; if the server names a different tile, that tile
        // is taken out of the hand, JustOutMaJiang is put back, and the last discard slot is
        // redrawn with the server's tile.
        if (deskIndex == (int)GlobalClass.CurrentPlayer.DeskIndex)
        {
            //二期快速出牌行为纠错处理
            if (MyListMajiang.Count == 14 || MyListMajiang.Count == 11 ||
                MyListMajiang.Count == 8 || MyListMajiang.Count == 5 || MyListMajiang.Count == 2)
            {
                DrawMyOutMj(outMajiang);
            }
            else if (!JustOutMaJiang.Equals(outMajiang))
            {
                Common.Log("快速出牌纠错处理错误牌：" + JustOutMaJiang + "__正确牌：" + outMajiang);
                MyListMajiang.Remove(outMajiang);
                MyListMajiang.Add(JustOutMaJiang);
                ShouPaiPaiXu(false);
                MJCreater.Draw(outMajiang, MyOutMJs["MyOutMJ_" + (MyOutMJs.Count - 1)], Texture_MaJiang);
            }

            return;                                 //对于自己出牌的情况，StopTime当中发起重置计时器 不需要执行下面的计算
        }

        // The local player may claim the discard for hu only in ting mode or with melds down, and
        // not after DropHuPai was set. The result is kept in IsCanHuPai and passed on to
        // DelayOtherChuPai together with the hand and melds.
        if (!IsTingPaiIng && MyListMajiang.Count == 13)
        {
            IsCanHuPai = false;
        }
        else if (DropHuPai)
        {
            IsCanHuPai = false;
        }
        else
        {
            IsCanHuPai = HuPaiRule.Default.PiaoTingHu(MyListMajiang, MyListLanPaiMJs, outMajiang, PiaoTingIngType);
        }

        StartCoroutine(DelayOtherChuPai(deskIndex, outMajiang, IsCanHuPai, MyListMajiang, MyListLanPaiMJs));
    }

    /// <summary>
    /// A chi by the given desk: turn ownership moves to it, local discarding is blocked when it is
    /// another seat, and the two tiles from the message are drawn as the meld.
    /// </summary>
    public void ChiPai(object message)
    {
        if (GlobalClass.IsReconnect)
        {
            return;
        }

        YbmjDataClass.LanPaiAction item = DataParse.AnalysisData<YbmjDataClass.LanPaiAction>(message as byte[]);
        int deskIndex = item.deskStation;
        DeskDircetion deskdircetionIndex = getPlayerDirection(deskIndex);
        OutCardIndex = deskIndex;

        if (deskdircetionIndex != DeskDircetion.当前)
        {
            CanOutCard = false;
        }

        ChangeLightColor(deskIndex, deskdircetionIndex);

        StartCoroutine(LanPaiTishiFlash("chi", deskdircetionIndex));

        #region 吃碰杠胡行为语音
        if (ConstString.HumanSound)
        {
            PlayerAction playerAction = PlayerAction.吃;
            PlayerActionSound(playerAction, deskIndex);
        }
        #endregion

        StartCoroutine(LanpaiSound());

        MaJiang mj1 = new MaJiang(item.mj1);
        MaJiang mj2 = new MaJiang(item.mj2);
        StartCoroutine(DrawChiPaiMjs(mj1, mj2, deskdircetionIndex));
    }

    /// <summary>
    /// A peng by the given desk. It passes 0 as the first argument of DrawPengOrGangPaiMjs, where
    /// MingGang passes 1.
    /// </summary>
    public void PengPai(object message)
    {
        if (GlobalClass.IsReconnect)
        {
            return;
        }

        YbmjDataClass.LanPaiAction item = DataParse.AnalysisData<YbmjDataClass.LanPaiAction>(message as byte[]);
        int deskIndex = item.deskStation;
        MaJiang mj = new MaJiang(item.mj1);
        DeskDircetion pengCard = getPlayerDirection(deskIndex);

        if (pengCard != DeskDircetion.当前)
        {
            CanOutCard = false;
        }

        OutCardIndex = deskIndex;

        StartCoroutine(LanPaiTishiFlash("peng", pengCard));
        StartCoroutine(LanpaiSound());

        #region 吃碰杠胡行为语音
        if (ConstString.HumanSound)
        {
            PlayerAction playerAction = PlayerAction.碰;
            PlayerActionSound(playerAction, deskIndex);
        }
        #endregion

        ChangeLightColor(deskIndex, pengCard);

        StartCoroutine(DrawPengOrGangPaiMjs(0, pengCard, deskIndex, mj));

        #region 拉（碰、杠、吃）牌行为相关
        DestoryHuPaiTiShi();
        // When another seat claims the tile, any pending local choice is withdrawn: buttons reset,
        // the timer is stopped, and extra an-gang options are removed.
        if (pengCard != DeskDircetion.当前)
        {
            SetAllButtonEnable();
            EnableTimer();
            DestoryMoreAnGang();
        }
        #endregion
    }

    /// <summary>
    /// Applies only when the station is the local desk. Turning trustee on stops the timer, resets
    /// buttons, dims the hand with the KouTing color and emission, lifts each tile to y 1.35,
    /// removes MjAction, and shows a cancel button wired to CancelTuoGuangHelp.
    /// </summary>
    public override void TuoGuanAction(object message)
    {
        MessageStruct.TrusteeAction res = DataParse.AnalysisData<MessageStruct.TrusteeAction>(message as byte[]);

        if (res.station == (int)GlobalClass.CurrentPlayer.DeskIndex)
        {
            if (res.trustee == 1)
            {
                EnableTimer();
                //放弃综合行为处理 ,放弃换牌操作处理
                SetAllButtonEnable();

                IsTuoGuanIng = true;

                #region 托管中牌颜色变化
                MyShouPai.ForEach(item => 
                {
                    item.renderer.material.SetColor("_Color", ConstString.KouTingColor);
                    item.renderer.material.SetFloat("_Emission", ConstString.KouTingEmission);
                    item.transform.position = new Vector3(item.transform.position.x, 1.35f, item.transform.position.z);
                    MjAction ma = item.GetComponent<MjAction>();
                    if (ma != null)
                    {
                        Destroy(ma);
                    }
                });
                #endregion

                TuoGuangButton.active = true;
                TuoGuanGO = Instantiate(_TuoGuanPrefab) as GameObject;
                Common.SetButtonEnable(TuoGuangButton, () =>
                {
                    CancelTuoGuangHelp();
                }, true);
            }
            else
            {
                // Turning trustee off copies the color and emission from the first left-hand tile
                // when one exists, otherwise it uses white and 0, and adds MjAction back to any
                // tile that lacks it.
                Color normalColor = Color.white;
                float emission = 0.0f;
                if (LeftShouPai.Count > 0 && LeftShouPai[0] != null)
                {
                    normalColor = LeftShouPai[0].renderer.materials[0].color;
                    emission = LeftShouPai[0].renderer.material.GetFloat("_Emission");
                }

                TuoGuangButton.active = false;
                IsTuoGuanIng = false;
                MyShouPai.ForEach(item => 
                {
                    item.renderer.material.SetColor("_Color", normalColor);
                    item.renderer.material.SetFloat("_Emission", emission);

                    if (item.GetComponent<MjAction>() == null)
                    {
                        item.AddComponent<MjAction>();
                    }
                });

                if (TuoGuanGO != null)
                {
                    Destroy(TuoGuanGO);
                }
            }
        }
    }

    /// <summary>
    /// A ming gang. lanPaiPiaoTingType values 0 to 4 choose a typed flash effect and any other
    /// value uses "minggang"; every value except 255 also marks the player as ting with that type,
    /// plays the face animation and switches the background track.
    /// </summary>
    public void MingGang(object message)
    {
        if (GlobalClass.IsReconnect)
        {
            return;
        }

        YbmjDataClass.LanPaiAction item = DataParse.AnalysisData<YbmjDataClass.LanPaiAction>(message as byte[]);
        int deskIndex = item.deskStation;
        MaJiang mj = new MaJiang(item.mj1);
        DeskDircetion mingGangPai = getPlayerDirection(deskIndex);

        if (mingGangPai != DeskDircetion.当前)
        {
            CanOutCard = false;
        }    

        OutCardIndex = deskIndex;

        if (item.lanPaiPiaoTingType == 0)
        {
            StartCoroutine(LanPaiTishiFlash("qingyisegang", mingGangPai));
        }
        else if (item.lanPaiPiaoTingType == 1)
        {
            StartCoroutine(LanPaiTishiFlash("hunyisegang", mingGangPai));
        }
        else if (item.lanPaiPiaoTingType == 2)
        {
            StartCoroutine(LanPaiTishiFlash("piaogang", mingGangPai));
        }
        else if (item.lanPaiPiaoTingType == 3)
        {
            StartCoroutine(LanPaiTishiFlash("qingyisepiaogang", mingGangPai));
        }
        else if (item.lanPaiPiaoTingType == 4)
        {
            StartCoroutine(LanPaiTishiFlash("hunyisepiaogang", mingGangPai));
        }
        else
        {
            StartCoroutine(LanPaiTishiFlash("minggang", mingGangPai));
        }

        // The local player's own gang while in ting or piaoting mode removes the Firewall object.
        if (PiaoTingIngType != -1 || IsTingPaiIng)
        {
            if (mingGangPai == DeskDircetion.当前)
            {
                Destroy(Firewall);
            }
        }

        if (item.lanPaiPiaoTingType != 255)
        {
            SetPlayerTing(getPlayerDirection(deskIndex), false, (int)item.lanPaiPiaoTingType);
            StartCoroutine(MianPianAnimation(getPlayerDirection(deskIndex), 0.1f, item.lanPaiPiaoTingType));
            // The int cast truncates the random float, so a roll of 2.7 selects "tingpai2".
            BGMusicObject.audio.clip = BGClip["tingpai" + (int)UnityEngine.Random.Range(1f, 4f)];
            BGMusicObject.audio.Play();
        }

        StartCoroutine(LanpaiSound());

        #region 吃碰杠胡行为语音
        if (ConstString.HumanSound)
        {
            PlayerAction playerAction = PlayerAction.杠;
            PlayerActionSound(playerAction, deskIndex);
        }
        #endregion

        ChangeLightColor(deskIndex, mingGangPai);

        StartCoroutine(DrawPengOrGangPaiMjs(1, mingGangPai, deskIndex, mj));
        
        #region 拉（碰、杠、吃）牌行为相关
        DestoryHuPaiTiShi();
        if (mingGangPai != DeskDircetion.当前)
        {
            SetAllButtonEnable();
            EnableTimer();
            DestoryMoreAnGang();
        }

        #region 补牌扣墙
        // Set so the next draw, the gang's replacement tile, uses the bupai wall reduction.
        IsBuPaiReducePaiQiang = true;
        #endregion

        #region 清除可听牌提示
        if (mingGangPai == DeskDircetion.当前)
        {
            if (PiaoTingIngType != -1 || IsTingPaiIng)
            {
                HuListTip.Clear();
            }
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// A jian gang. It is animated and applied through JianGangAction. The local player's tile
    /// leaves the hand; for other seats the local player is checked for a hu on that tile.
    /// </summary>
    public void JianGang(object message)
    {
        if (GlobalClass.IsReconnect)
        {
            return;
        }

        YbmjDataClass.LanPaiAction item = DataParse.AnalysisData<YbmjDataClass.LanPaiAction>(message as byte[]);
        int deskIndex = item.deskStation;
        int mj = item.mj1;

        DeskDircetion jianGangPai = getPlayerDirection(deskIndex);
        StartCoroutine(LanPaiTishiFlash("jiangang", jianGangPai));
        StartCoroutine(LanpaiSound());

        #region 吃碰杠胡行为语音
        if (ConstString.HumanSound)
        {
            PlayerAction playerAction = PlayerAction.杠;
            PlayerActionSound(playerAction, deskIndex);
        }
        #endregion

        ////处理表现逻辑与数据逻辑
        MaJiang jianGangMajiang = new MaJiang(mj);
        JianGangAction(jianGangPai, jianGangMajiang);

        #region 闲家杠牌判断胡牌
        if (deskIndex == (int)GlobalClass.CurrentPlayer.DeskIndex)
        {
            MyListMajiang.Remove(jianGangMajiang);
            ShouPaiPaiXu(false);
            if (PiaoTingIngType != -1)
            {
                HuListTip.Clear();
            }
        }
        else
        {
            bool isCanhu = false;
            // Hu on another seat's jian gang is not allowed for a 13-tile hand outside ting mode,
            // after DropHuPai, or at the end of the wall; otherwise PiaoTingHu decides, and a hu
            // starts the trustee or manual timer before HuPaiActionBefore.
            if (!IsTingPaiIng && MyListMajiang.Count == 13)
            {
                isCanhu = false;
            }
            else if (DropHuPai)
            {
                isCanhu = false;
            }
            else if ((((GangNum % 2 == 0) && PaiQiangNum <= 3) || (GangNum % 2 == 1 && PaiQiangNum <= 4)))
            {
                isCanhu = false;
            }
            else
            {
                isCanhu = HuPaiRule.Default.PiaoTingHu(MyListMajiang, MyListLanPaiMJs, jianGangMajiang, PiaoTingIngType);
            }

            if (isCanhu)
            {
                if (IsTuoGuanIng)
                {
                    ZiDongHuTimer(jianGangMajiang, false);
                }
                else
                {
                    LanPaiTimer();
                }
                HuPaiActionBefore(false, 1, false);
            } 
        }
        #endregion 

        #region 补牌扣墙
        IsBuPaiReducePaiQiang = true;
        #endregion

        // At the end of the wall the gang is recorded for that desk in haidigang.
        if ((((GangNum % 2 == 0) && PaiQiangNum <= 3) || (GangNum % 2 == 1 && PaiQiangNum <= 4)))
        {
            haidigang[deskIndex] = true;
        }
    }

    /// <summary>
    /// Stores hongdian for HongDianJiaBei. The liuju effect is created only when liuju is 1 and it
    /// is not already on screen; on reconnect it is also skipped if the hongdian effect is present.
    /// </summary>
    public void LiuJuJiaBei(object message)
    {
        YbmjDataClass.LiuJuHongDian item = DataParse.AnalysisData<YbmjDataClass.LiuJuHongDian>(message as byte[]);

        int result = item.liuju;
        hongdian = item.hongdian;

        Debug.Log("=======================================================" + "LiujJu:" + result + "=================" + "hongdian" + hongdian);

        GameObject jb2 = GameObject.Find("hongdianjiabei(Clone)");
        GameObject jb1 = GameObject.Find("liujujiabei(Clone)");
        if (result == 1 && jb1 == null)
        {
            if (GlobalClass.IsReconnect && jb2 != null)
            {
                return;
            }
            jb1 = Instantiate(AssetsLoader.MaJiangRes.spare1["liujujiabei"]) as GameObject;
            AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["kaiju"]);

            //适应于不同屏幕
            StartCoroutine(DelayLiuJuPos());
        }
    }

    /// <summary>
    /// Repositions an effect after 3.5 seconds unless the screen is 1024 wide. The liuju effect is
    /// moved only when the hongdian effect is absent. For example, 1920x1080 gives 1.78, which is
    /// over 1.7 and uses x -25.83, while 1280x800 gives exactly 1.6, which matches neither range
    /// and leaves the position unchanged.
    /// </summary>
    public IEnumerator DelayLiuJuPos()
    {
        GameObject jb2 = GameObject.Find("hongdianjiabei(Clone)");
        GameObject jb1 = GameObject.Find("liujujiabei(Clone)");

        if (Screen.width != 1024)
        {
            float res = (float)Screen.width / (float)Screen.height;
            if (res > 1.7)
            {
                if (jb1 != null && jb2 == null)
                {
                    yield return new WaitForSeconds(3.5f);
                    jb1.transform.position = new Vector3(-25.83018f, 21.60792f, -23.63105f);
                }
                else if (jb2 != null)
                {
                    yield return new WaitForSeconds(3.5f);
                    jb2.transform.position = new Vector3(-25.83018f, 21.60792f, -23.63105f);
                }
            }
            else if (res > 1.6 && res < 1.7)
            {
                if (jb1 != null && jb2 == null)
                {
                    yield return new WaitForSeconds(3.5f);
                    jb1.transform.position = new Vector3(-23.83018f, 21.60792f, -23.63105f);
                }
                else if (jb2 != null)
                {
                    yield return new WaitForSeconds(3.5f);
                    jb2.transform.position = new Vector3(-23.83018f, 21.60792f, -23.63105f);
                }
            }
        }
    }

    /// <summary>
    /// After the given seconds, creates the hongdian effect only when hongdian is 1 and none exists
    /// yet, then positions it through DelayLiuJuPos.
    /// </summary>
    public IEnumerator HongDianJiaBei(int delay)
    {
        yield return new WaitForSeconds(delay);

        if (hongdian == 1)
        {
            GameObject jb1 = GameObject.Find("liujujiabei(Clone)");
            GameObject jb2 = GameObject.Find("hongdianjiabei(Clone)");
            if (jb2 == null)
            {
                jb2 = Instantiate(AssetsLoader.MaJiangRes.spare1["hongdianjiabei"]) as GameObject;
                AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["kaiju"]);

                //适应于不同屏幕
                StartCoroutine(DelayLiuJuPos());
            }
        }
    }

    public void DestroyJiaBei()
    {
        GameObject jb1 = GameObject.Find("liujujiabei(Clone)");
        GameObject jb2 = GameObject.Find("hongdianjiabei(Clone)");

        if (jb1 != null)
        {
            Destroy(jb1);
        }

        if (jb2 != null)
        {
            Destroy(jb2);
        }
    }

    /// <summary>
    /// These wrappers route every an-gang message to AnGangHelp and every kouting an-gang message
    /// to KoutingAnGangHelp.
    /// </summary>
    public void SpecialAnGang(object message)
    {
        AnGangHelp(message);
    }

    public void SpecialKouTingAnGang(object message)
    {
        KoutingAnGangHelp(message);
    }

    public void GeneralMyAnGang(object message)
    {
        AnGangHelp(message);
    }

    public void GeneralOtherAnGang(object message)
    {
        AnGangHelp(message);
    }

    public void GeneralMyKTAnGang(object message)
    {
        KoutingAnGangHelp(message);
    }

    public void GeneralOtherKTAnGang(object message)
    {
        KoutingAnGangHelp(message);
    }

    /// <summary>
    /// Type 1 carries four tiles, drawn through DrawKouTingAnGang; type 0 draws a plain an gang.
    /// piaoTingType 0 to 4 picks the flash effect. The typed ting is set only for the local seat,
    /// while the animation runs for any seat when the type is not 255. Unlike AnGangHelp, the
    /// background track always switches here, and every seat is then marked ting through the
    /// SetPlayerTing overload.
    /// </summary>
    private void KoutingAnGangHelp(object message)
    {
        if (GlobalClass.IsReconnect)
        {
            return;
        }

        YbmjDataClass.AnGangAction item = DataParse.AnalysisData<YbmjDataClass.AnGangAction>(message as byte[]);
        int deskIndex = item.deskStation;
        int type = item.type;
        List<MaJiang> mjs = new List<MaJiang>();
        if (type == 1)
        {
            MaJiang mj1 = new MaJiang(item.mj1);
            MaJiang mj2 = new MaJiang(item.mj2);
            MaJiang mj3 = new MaJiang(item.mj3);
            MaJiang mj4 = new MaJiang(item.mj4);
            mjs.Add(mj1); mjs.Add(mj2); mjs.Add(mj3); mjs.Add(mj4);
        }

        DeskDircetion kouTingAnGangPai = getPlayerDirection(deskIndex);

        if (item.piaoTingType == 0)
        {
            StartCoroutine(LanPaiTishiFlash("qingyisekoutingangang", kouTingAnGangPai));
        }
        else if (item.piaoTingType == 1)
        {
            StartCoroutine(LanPaiTishiFlash("hunyisekoutingangang", kouTingAnGangPai));
        }
        else if (item.piaoTingType == 2)
        {
            StartCoroutine(LanPaiTishiFlash("piaokoutingangang", kouTingAnGangPai));
        }
        else if (item.piaoTingType == 3)
        {
            StartCoroutine(LanPaiTishiFlash("qingyisepiaokoutingangang", kouTingAnGangPai));
        }
        else if (item.piaoTingType == 4)
        {
            StartCoroutine(LanPaiTishiFlash("hunyisepiaokoutingangang", kouTingAnGangPai));
        }
        else
        {
            StartCoroutine(LanPaiTishiFlash("koutingangang", kouTingAnGangPai));
        }

        if (item.piaoTingType != 255 && (int)GlobalClass.CurrentPlayer.DeskIndex == deskIndex)
        {
            SetPlayerTing(kouTingAnGangPai, false, (int)item.piaoTingType);
        }

        if (item.piaoTingType != 255)
        {
            StartCoroutine(MianPianAnimation(getPlayerDirection(deskIndex), 0.1f, item.piaoTingType));
        }
        StartCoroutine(LanpaiSound());

        if (ConstString.HumanSound)
        {
            PlayerAction playerAction = PlayerAction.扣听暗杠;
            PlayerActionSound(playerAction, deskIndex);
        }

        //扣听音乐切换
        BGMusicObject.audio.clip = BGClip["tingpai" + (int)UnityEngine.Random.Range(1f, 4f)];
        BGMusicObject.audio.Play();

        if (type == 0)
        {
            DrawAnGang(kouTingAnGangPai, true);
        }
        else
        {
            DrawKouTingAnGang(kouTingAnGangPai, mjs);
        }

        //扣听暗杠时把听牌提示打开(从抓牌里的听牌提示进来的用户属于特殊用户，应该不允许重新开启)

        SetPlayerTing(kouTingAnGangPai);

        #region 补牌扣墙
        IsBuPaiReducePaiQiang = true;
        #endregion

        if ((((GangNum % 2 == 0) && PaiQiangNum <= 3) || (GangNum % 2 == 1 && PaiQiangNum <= 4)))
        {
            haidigang[deskIndex] = true;
        }
    }

    /// <summary>
    /// Same tile and flash handling as KoutingAnGangHelp, with an-gang effect names. A type other
    /// than 255 marks ting for any seat. A local an gang in ting or piaoting mode clears HuListTip,
    /// destroys and nulls Firewall, and calls Firework with false.
    /// </summary>
    private void AnGangHelp(object message)
    {
        if (GlobalClass.IsReconnect)
        {
            return;
        }

        YbmjDataClass.AnGangAction item = DataParse.AnalysisData<YbmjDataClass.AnGangAction>(message as byte[]);
        int deskIndex = item.deskStation;
        int type = item.type;
        List<MaJiang> mjs = new List<MaJiang>();
        if (type == 1)
        {
            MaJiang mj1 = new MaJiang(item.mj1);
            MaJiang mj2 = new MaJiang(item.mj2);
            MaJiang mj3 = new MaJiang(item.mj3);
            MaJiang mj4 = new MaJiang(item.mj4);
            mjs.Add(mj1); mjs.Add(mj2); mjs.Add(mj3); mjs.Add(mj4);
        }

        DeskDircetion angangPai = getPlayerDirection(deskIndex);

        if (item.piaoTingType == 0)
        {
            StartCoroutine(LanPaiTishiFlash("qingyiseangang", angangPai));
        }
        else if (item.piaoTingType == 1)
        {
            StartCoroutine(LanPaiTishiFlash("hunyiseangang", angangPai));
        }
        else if (item.piaoTingType == 2)
        {
            StartCoroutine(LanPaiTishiFlash("piaoangang", angangPai));
        }
        else if (item.piaoTingType == 3)
        {
            StartCoroutine(LanPaiTishiFlash("qingyisepiaoangang", angangPai));
        }
        else if (item.piaoTingType == 4)
        {
            StartCoroutine(LanPaiTishiFlash("hunyisepiaoangang", angangPai));
        }
        else
        {
            StartCoroutine(LanPaiTishiFlash("angang", angangPai));
        }

        StartCoroutine(LanpaiSound());

        if (item.piaoTingType != 255)
        {
            SetPlayerTing(getPlayerDirection(deskIndex), false, (int)item.piaoTingType);
            StartCoroutine(MianPianAnimation(getPlayerDirection(deskIndex), 0.1f, item.piaoTingType));
            BGMusicObject.audio.clip = BGClip["tingpai" + (int)UnityEngine.Random.Range(1f, 4f)];
            BGMusicObject.audio.Play();
        }

        if (ConstString.HumanSound)
        {
            PlayerAction playerAction = PlayerAction.杠;
            PlayerActionSound(playerAction, deskIndex);
        }

        if (type == 0)
        {
            DrawAnGang(angangPai, true);
        }
        else
        {
            DrawKouTingAnGang(angangPai, mjs);
        }

        #region 补牌扣墙
        IsBuPaiReducePaiQiang = true;
        #endregion

        if (angangPai == DeskDircetion.当前)
        {
            if (IsTingPaiIng || PiaoTingIngType != -1)
            {
                HuListTip.Clear();
                Destroy(Firewall);
                Firewall = null;
                Firework(false);
            }
        }

        // The same end-of-wall test as in the other gang handlers marks haidigang for the desk.
        if ((((GangNum % 2 == 0) && PaiQiangNum <= 3) || (GangNum % 2 == 1 && PaiQiangNum <= 4)))
        {
            haidigang[deskIndex] = true;
        }
    }
}
