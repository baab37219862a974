/*
 * Handles listen (ting) announcements from the server and builds this client's outgoing requests
 * for discards, melds, wins and test tile setups. Incoming handlers such as KouTing, PiaoTing,
 * RestoreShouPai and RequestSp decode byte payloads with DataParse.AnalysisData, then update the
 * hand, the listen flags and the effects. Each request method fills a YbmjDataClass struct and
 * passes it to SendData under its own request ID. SendTingPaiAction and SendPiaoTingAction set the
 * pending-listen flags and start TingPaiTimer, and the matching server message in KouTing or
 * PiaoTing stops that timer. LanPaiAction and DelayOtherChuPai decide, for a drawn tile and for
 * another seat's discard, which prompts to raise or which requests to send at once. They base this
 * on the hand, the meld list, GangNum and PaiQiangNum.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public partial class Main : GameParent
{
    /// <summary>
    /// 扣听
    /// </summary>
    /// <param name="message"></param>
    public void KouTing(object message)
    {
        // Only a payload whose type is 1 has any effect; any other type leaves the method without
        // touching state.
        YbmjDataClass.TingPai TingPai = DataParse.AnalysisData<YbmjDataClass.TingPai>((byte[])message);
        int player = TingPai.deskStation;   //扣听玩家的位置
        if (TingPai.type == 1)
        {
            // The listen is now confirmed, so the timer started by SendTingPaiAction is stopped;
            // its timeout would otherwise clear IsTuoGuanIng and IsTingPaiIng.
            if (TingPaiTimer != null)
            {
                TingPaiTimer.StopTimer();
            }

            // For this client's own seat, the held JustOutMaJiang is sent as a plain discard with
            // the hand count reported as MyListMajiang.Count + 1, e.g. 13 when the list holds 12.
            if (player == (int)GlobalClass.CurrentPlayer.DeskIndex)
            {
                MyOutMJAction(JustOutMaJiang, false, MyListMajiang.Count + 1);
            }
            // The flash effect name is chosen from piaoTingType; any value not matched below,
            // including 无, falls through to the plain kouting effect.
            if (TingPai.piaoTingType == YbmjDataClass.PiaoTingType.扣听_清一色)
            {
                StartCoroutine(LanPaiTishiFlash("qingyisekouting", getPlayerDirection(player)));
            }
            else if (TingPai.piaoTingType == YbmjDataClass.PiaoTingType.扣听_混一色)
            {
                StartCoroutine(LanPaiTishiFlash("hunyisekouting", getPlayerDirection(player)));
            }
            else if (TingPai.piaoTingType == YbmjDataClass.PiaoTingType.扣听_飘)
            {
                StartCoroutine(LanPaiTishiFlash("piaokouting", getPlayerDirection(player)));
            }
            else if (TingPai.piaoTingType == YbmjDataClass.PiaoTingType.扣听_清一色_飘)
            {
                StartCoroutine(LanPaiTishiFlash("qingyisepiaokouting", getPlayerDirection(player)));
            }
            else if (TingPai.piaoTingType == YbmjDataClass.PiaoTingType.扣听_混一色_飘)
            {
                StartCoroutine(LanPaiTishiFlash("hunyisepiaokouting", getPlayerDirection(player)));
            }
            else
            {
                StartCoroutine(LanPaiTishiFlash("kouting", getPlayerDirection(player)));

            }
            Common.Log("=======================扣听type================is" + TingPai.piaoTingType);
            // Only a variant listen records the type, plays the face animation and may remove the
            // firework; a plain 无 listen skips all of this.
            if (TingPai.piaoTingType != YbmjDataClass.PiaoTingType.无)
            {
                // PiaoTingIngType is kept only for the local seat, because LanPaiAction and
                // DelayOtherChuPai read it as this client's own state, with -1 meaning none.
                if (player == (int)GlobalClass.CurrentPlayer.DeskIndex)
                {
                    PiaoTingIngType = TingPai.piaoTingType;
                }

                StartCoroutine(MianPianAnimation(getPlayerDirection(player), 0.1f, TingPai.piaoTingType));




                // Direction 0 is the only direction for which the existing Firewall object is
                // destroyed and nulled, and the firework switched off.
                if (getPlayerDirection(player) == 0)
                {
                    if (Firewall != null)
                    {
                        Destroy(Firewall);
                        Firewall = null;
                    }
                    Firework(false);
                }
            }
            //听牌声音
            if (ConstString.HumanSound)
            {
                PlayerAction pa = PlayerAction.听牌;
                PlayerActionSound(pa, player);
            }
            // With float bounds Random.Range returns a float and the int cast truncates, so 2.7
            // picks tingpai2; results run from tingpai1 to tingpai3, and tingpai4 only if the
            // value lands exactly on 4.
            BGMusicObject.audio.clip = BGClip["tingpai" + (int)UnityEngine.Random.Range(1f, 4f)];
            BGMusicObject.audio.Play();

            StartCoroutine(PengSound());
            // Only the direction is passed here, whereas PiaoTing also passes false and its type.
            SetPlayerTing(getPlayerDirection(player));
            Common.Log("=============================>MyShouPai.Count=" + MyShouPai.Count);
        }
    }

    /// <summary>
    /// 飘听
    /// </summary>
    /// <param name="message"></param>
    public void PiaoTing(object message)
    {
        // Unlike KouTing there is no type gate: every PiaoTing payload stops the timer, marks the
        // seat as listening and plays the sounds.
        YbmjDataClass.PiaoTing PiaoTing = DataParse.AnalysisData<YbmjDataClass.PiaoTing>((byte[])message);
        int player = PiaoTing.deskStation;   //听牌玩家的位置

        if (TingPaiTimer != null)
        {
            TingPaiTimer.StopTimer();
        }

        // As in KouTing, the local seat's held tile goes out as a discard, reporting one more than
        // the current hand count.
        if (player == (int)GlobalClass.CurrentPlayer.DeskIndex)
        {
            MyOutMJAction(JustOutMaJiang, false, MyListMajiang.Count + 1);
        }

        // Only the five 飘 types listed get a flash; any other type shows none but still gets the
        // sound, the animation and the listen state.
        if (PiaoTing.type == YbmjDataClass.PiaoTingType.飘_清一色)
        {
            StartCoroutine(LanPaiTishiFlash("qingyise", getPlayerDirection(player)));
        }
        else if (PiaoTing.type == YbmjDataClass.PiaoTingType.飘_混一色)
        {
            StartCoroutine(LanPaiTishiFlash("hunyise", getPlayerDirection(player)));
        }
        else if (PiaoTing.type == YbmjDataClass.PiaoTingType.飘)
        {
            StartCoroutine(LanPaiTishiFlash("piao", getPlayerDirection(player)));
        }
        else if (PiaoTing.type == YbmjDataClass.PiaoTingType.飘_清一色_飘)
        {
            StartCoroutine(LanPaiTishiFlash("qingyisepiao", getPlayerDirection(player)));
        }
        else if (PiaoTing.type == YbmjDataClass.PiaoTingType.飘_混一色_飘)
        {
            StartCoroutine(LanPaiTishiFlash("hunyisepiao", getPlayerDirection(player)));
        }


        //听牌声音
        if (ConstString.HumanSound)
        {
            PlayerAction pa = PlayerAction.听牌;
            PlayerActionSound(pa, player);
        }
        // MianPianAnimation runs for every type here, whereas KouTing runs it only when the type
        // is not 无.
        StartCoroutine(MianPianAnimation(getPlayerDirection(player), 0.1f, PiaoTing.type));




        BGMusicObject.audio.clip = BGClip["tingpai" + (int)UnityEngine.Random.Range(1f, 4f)];
        BGMusicObject.audio.Play();

        StartCoroutine(PengSound());
        SetPlayerTing(getPlayerDirection(player), false, PiaoTing.type);
        Common.Log("=============================>MyShouPai.Count=" + MyShouPai.Count);
    }

    /// <summary>
    /// 恢复手牌
    /// </summary>
    /// <param name="message"></param>
    public void RestoreShouPai(object message)
    {
        YbmjDataClass.PaiData PD = DataParse.AnalysisData<YbmjDataClass.PaiData>((byte[])message);
        Debug.Log("重新恢复手牌-------------------------------");
        // mjList is a fixed char buffer, so trailing '\0' padding is trimmed before splitting;
        // empty or non-numeric pieces are skipped, e.g. "11,,12" yields two tiles.
        string str = new string(PD.mjList).Trim('\0');
        string[] strArr = str.Split(',');
        List<MaJiang> mj = new List<MaJiang>();
        for (int i = 0; i < strArr.Length; i++)
        {
            int temp;
            if (strArr[i].Length > 0 && int.TryParse(strArr[i], out temp))
            {
                mj.Add(new MaJiang(temp));
            }
        }
        // The decoded list replaces the whole hand rather than merging with it, and then
        // ShouPaiPaiXu(false) runs on the new list.
        CanOutCard = true;
        MyListMajiang.Clear();
        MyListMajiang.AddRange(mj);
        ShouPaiPaiXu(false);
    }

    /// <summary>
    /// 请求其他玩家手牌
    /// </summary>
    public void RequestSp(object message)
    {
        Debug.Log("=======流局胡牌后接收其他玩家手牌============");
        YbmjDataClass.REOtherSP RSP = DataParse.AnalysisData<YbmjDataClass.REOtherSP>((byte[])message);
        // The array is only stored in requestother; nothing in this method reads it.
        requestother = RSP.otherSpList;
        Debug.Log("=流局胡牌后接收其他玩家手牌==RSP.otherSpList===" + RSP.otherSpList + "==RSP.otherSpList.Length=" + RSP.otherSpList.Length);
    }

    /// <summary>
    /// 我打牌的动作
    /// </summary>
    /// <param name="mj">要打出的麻将牌</param>
    public void MyOutMJAction(MaJiang mj, bool isTimeUp)
    {
        // This overload reports the current hand size, while KouTing and PiaoTing call the
        // three-argument form with one more.
        MyOutMJAction(mj, isTimeUp, MyListMajiang.Count);
    }
    public void MyOutMJAction(MaJiang mj, bool isTimeUp, int shouCount)
    {
        // LastOutPlayerDeskIndex is set locally when the request is sent, before any server reply.
        LastOutPlayerDeskIndex = (int)GlobalClass.CurrentPlayer.DeskIndex;

        YbmjDataClass.ChuPaiReq CPR = new YbmjDataClass.ChuPaiReq();
        CPR.mjNum = mj.ToByte();
        // The hand count is narrowed to a byte for the request, and isTimeUp travels as 1 or 0.
        CPR.mjCount = (byte)shouCount;
        CPR.isTimeUp = (byte)(isTimeUp ? 1 : 0);
        // Every request in this file passes 302 as the first argument; the requests differ only in
        // payload and request ID.
        SendData<YbmjDataClass.ChuPaiReq>(CPR, 302, (int)YbmjMessageID.RequestID.ASS_REQUEST_CHUPAI);
    }

    //吃牌操作
    public void ChiPaiAction(MaJiang mj1, MaJiang mj2)
    {
        YbmjDataClass.LanPaiReq CPR = new YbmjDataClass.LanPaiReq();
        CPR.mjNum1 = mj1.ToByte();
        CPR.mjNum2 = mj2.ToByte();
        SendData<YbmjDataClass.LanPaiReq>(CPR, 302, (int)YbmjMessageID.RequestID.ASS_REQUEST_CHIPAI);
    }

    //碰牌操作
    void PengPaiAction()
    {
        // The peng request and the MingGangPaiActionOne request both carry an empty LanPaiReq with
        // no tile fields set.
        YbmjDataClass.LanPaiReq CPR = new YbmjDataClass.LanPaiReq();
        SendData<YbmjDataClass.LanPaiReq>(CPR, 302, (int)YbmjMessageID.RequestID.ASS_REQUEST_PENGPAI);
    }

    //暗碰杠牌操作
    void MingGangPaiActionOne()
    {
        YbmjDataClass.LanPaiReq CPR = new YbmjDataClass.LanPaiReq();
        SendData<YbmjDataClass.LanPaiReq>(CPR, 302, (int)YbmjMessageID.RequestID.ASS_REQUEST_MINGGANG);
    }

    //明杠牌操作
    public void MingGangPaiActionTwo(MaJiang mj)
    {
        YbmjDataClass.LanPaiReq CPR = new YbmjDataClass.LanPaiReq();
        CPR.mjNum1 = mj.ToByte();
        SendData<YbmjDataClass.LanPaiReq>(CPR, 302, (int)YbmjMessageID.RequestID.ASS_REQUEST_JIANGANG);
    }
    /// <summary>
    /// This is a coroutine form of the same JIANGANG request, sent after a delay in seconds;
    /// LanPaiAction starts it with a delay of 1 in the end-of-wall case.
    /// </summary>
    public IEnumerator MingGangPaiActionTwo(MaJiang mj, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        YbmjDataClass.LanPaiReq CPR = new YbmjDataClass.LanPaiReq();
        CPR.mjNum1 = mj.ToByte();
        SendData<YbmjDataClass.LanPaiReq>(CPR, 302, (int)YbmjMessageID.RequestID.ASS_REQUEST_JIANGANG);
    }

    //海底暗杠牌操作
    public IEnumerator HaiDiAnGangPaiAction(List<MaJiang> mjList, float seconds)
    {
        // After the delay, the first four tiles are sent, so mjList must hold at least four
        // entries; extra entries are ignored, and KtAnGang records the first tile.
        yield return new WaitForSeconds(seconds);
        YbmjDataClass.LanPaiReq CPR = new YbmjDataClass.LanPaiReq();
        CPR.mjNum1 = mjList[0].ToByte();
        CPR.mjNum2 = mjList[1].ToByte();
        CPR.mjNum3 = mjList[2].ToByte();
        CPR.mjNum4 = mjList[3].ToByte();

        SendData<YbmjDataClass.LanPaiReq>(CPR, 302, (int)YbmjMessageID.RequestID.ASS_REQUEST_ANGANG);
        KtAnGang = mjList[0];
    }

    //暗杠牌操作
    public void AnGangPaiAction(List<MaJiang> mjList)
    {
        // Needs at least four tiles in mjList; only indexes 0 to 3 are sent, and KtAnGang keeps
        // the first one.
        YbmjDataClass.LanPaiReq CPR = new YbmjDataClass.LanPaiReq();
        CPR.mjNum1 = mjList[0].ToByte();
        CPR.mjNum2 = mjList[1].ToByte();
        CPR.mjNum3 = mjList[2].ToByte();
        CPR.mjNum4 = mjList[3].ToByte();
        SendData<YbmjDataClass.LanPaiReq>(CPR, 302, (int)YbmjMessageID.RequestID.ASS_REQUEST_ANGANG);
        KtAnGang = mjList[0];
    }

    /// <summary>
    /// 扣听暗杠
    /// </summary>
    /// <param name="listMj"></param>
    public void KouTingAnGangPaiAction(List<MaJiang> listMj)
    {
        // The payload is the same four tiles as AnGangPaiAction, sent under the KTANGANG request
        // ID; LanPaiAction calls it directly for the end-of-wall 扣听 kong.
        YbmjDataClass.LanPaiReq CPR = new YbmjDataClass.LanPaiReq();
        CPR.mjNum1 = listMj[0].ToByte();
        CPR.mjNum2 = listMj[1].ToByte();
        CPR.mjNum3 = listMj[2].ToByte();
        CPR.mjNum4 = listMj[3].ToByte();
        SendData<YbmjDataClass.LanPaiReq>(CPR, 302, (int)YbmjMessageID.RequestID.ASS_REQUEST_KTANGANG);
        KtAnGang = listMj[0];
    }


    //弃牌操作
    private void LanPaiDropAction()
    {
        // Passing while a win on another seat's discard was possible sets DropHuPai; passing when
        // OutCardIndex is this seat does not.
        if (IsCanHuPai && OutCardIndex != (int)GlobalClass.CurrentPlayer.DeskIndex)
        {
            DropHuPai = true;
        }
        Debug.Log("12312344444++++++++++++++++++++++++++++=DropHuPai=====" + DropHuPai);
        SendData(302, (int)YbmjMessageID.RequestID.ASS_REQUEST_QUIT);
    }

    private void HuPaiAction(MaJiang mj)
    {
        Common.Log("请求胡牌————————————————————————————-");
        SendData(302, (int)YbmjMessageID.RequestID.ASS_REQUEST_HUPAI);
    }

    /// <summary>
    /// 自摸执行方法
    /// </summary>
    /// <param name="mj"></param>
    /// <returns></returns>
    private IEnumerator ZiMoAction(MaJiang mj, float seconds)
    {
        // The coroutine waits before building the request; the one-argument overload starts it
        // with 0, which still resumes on a later frame rather than at once.
        Common.Log("==============================请求自摸");
        yield return new WaitForSeconds(seconds);
        YbmjDataClass.ZiMoReq CPR = new YbmjDataClass.ZiMoReq();
        CPR.mjNum = mj.ToByte();
        SendData<YbmjDataClass.ZiMoReq>(CPR, 302, (int)YbmjMessageID.RequestID.ASS_REQUEST_ZIMO);
    }

    private void ZiMoAction(MaJiang mj)
    {
        StartCoroutine(ZiMoAction(mj, 0));
    }
    /// <summary>
    /// 听牌操作
    /// </summary>
    /// <param name="isTing">true则打出扣听的牌，false打出普通出的牌</param>
    /// <param name="mj"></param>
    public void SendTingPaiAction(bool isTing, MaJiang mj)
    {
        YbmjDataClass.TingPai TingPai = new YbmjDataClass.TingPai();
        // The seat is cast through int to byte; type 1 marks a 扣听 discard and type 0 a plain one.
        TingPai.deskStation = (byte)(int)GlobalClass.CurrentPlayer.DeskIndex;
        TingPai.majiang = mj.ToByte();
        if (isTing)
        {
            TingPai.type = (byte)1;
        }
        else
        {
            TingPai.type = (byte)0;
        }
        // Only a 扣听 sets IsTuoGuanIng and IsTingPaiIng, and it does so before the server answers.
        if (isTing)
        {
            IsTuoGuanIng = true;
            IsTingPaiIng = true;
        }
        // A new timer replaces TingPaiTimer on every call, but it is started only when isTing is
        // true; its timeout undoes both flags unless KouTing stops it first.
        TingPaiTimer = new MyTimer(5, false);
        if (isTing)
        {
            TingPaiTimer.OnTimeOut = () => { IsTuoGuanIng = false; IsTingPaiIng = false; Debug.Log("扣听失败----------"); };
            TingPaiTimer.StartTimer();
        }
        Common.Log("=======================打出的麻将" + TingPai.majiang);
        SendData<YbmjDataClass.TingPai>(TingPai, 302, (int)YbmjMessageID.RequestID.ASS_REQUEST_TING);
    }

    /// <summary>
    /// 飘听
    /// </summary>
    /// <param name="mj"></param>
    /// <param name="i">飘听类型</param>
    public void SendPiaoTingAction(MaJiang mj, int i)
    {
        // No deskStation is set in this payload, unlike in SendTingPaiAction.
        YbmjDataClass.PiaoTing TingPai = new YbmjDataClass.PiaoTing();
        TingPai.majiang = mj.ToByte();
        TingPai.type = (byte)i;
        IsTuoGuanIng = true;
        // PiaoTingIngType and IsTuoGuanIng are set at send time; the timeout restores -1 and
        // clears IsTuoGuanIng unless PiaoTing stops the timer first.
        PiaoTingIngType = (byte)i;
        TingPaiTimer = new MyTimer(5, false);
        TingPaiTimer.OnTimeOut = () => { IsTuoGuanIng = false; PiaoTingIngType = -1; Debug.Log("飘听失败----------"); };
        TingPaiTimer.StartTimer();
        Common.Log("=======================打出的麻将" + TingPai.majiang + "==============================飘听类型" + TingPai.type);
        SendData<YbmjDataClass.PiaoTing>(TingPai, 302, (int)YbmjMessageID.RequestID.ASS_REQUEST_TINGPAI);
    }

    /// <summary>
    /// 配手牌
    /// </summary>
    /// <param name="newMaJiangList"></param>
    public void PeiShouPai(List<MaJiang> newMaJiangList)
    {
        YbmjDataClass.PaiData Data = new YbmjDataClass.PaiData();
        string str = null;
        // Builds a comma-separated list of ToInt values with no trailing comma, e.g. tiles with
        // values 11, 12 and 13 give "11,12,13".
        for (int i = 0; i < newMaJiangList.Count; i++)
        {
            if (i < newMaJiangList.Count - 1)
            {
                str += newMaJiangList[i].ToInt().ToString() + ",";
            }
            else
            {
                str += newMaJiangList[i].ToInt().ToString();
            }
        }
        // The text is copied into a 45-char buffer pre-filled with 'a', so "11,12,13" fills 8
        // chars followed by 37 'a's; the text must be at most 45 chars long.
        char[] disName = new char[45];
        for (int j = 0; j < 45; j++)
        {
            disName[j] = 'a';
        }
        char[] packageName = str.ToCharArray();
        for (int x = 0; x < packageName.Length; x++)
        {
            disName[x] = packageName[x];
        }
        Data.mjList = disName;
        SendData<YbmjDataClass.PaiData>(Data, 302, (int)YbmjMessageID.RequestID.ASS_REQUEST_PEISHOUPAI);
    }

    /// <summary>
    /// 配默认单牌
    /// </summary>
    /// <param name="danPaiList"></param>
    public void PeiDanPai(List<MaJiang> danPaiList)
    {
        // Uses the same comma list and 'a'-padded 45-char encoding as PeiShouPai, sent under the
        // PEIDANPAI request ID.
        YbmjDataClass.PaiData Data = new YbmjDataClass.PaiData();
        string str = null;
        for (int i = 0; i < danPaiList.Count; i++)
        {
            if (i < danPaiList.Count - 1)
            {
                str += danPaiList[i].ToInt().ToString() + ",";
            }
            else
            {
                str += danPaiList[i].ToInt().ToString();
            }
        }
        char[] disName = new char[45];
        for (int j = 0; j < 45; j++)
        {
            disName[j] = 'a';
        }
        char[] packageName = str.ToCharArray();
        for (int x = 0; x < packageName.Length; x++)
        {
            disName[x] = packageName[x];
        }
        Data.mjList = disName;
        SendData<YbmjDataClass.PaiData>(Data, 302, (int)YbmjMessageID.RequestID.ASS_REQUEST_PEIDANPAI);
    }
    /// <summary>
    /// 发送牌型
    /// </summary>
    /// <param name="danPaiList"></param>
    public void PeiPai(List<MaJiang> danPaiList, byte deskIndex, byte currentDeskIndex)
    {
        YbmjDataClass.PeiDanPaiData gpd = new YbmjDataClass.PeiDanPaiData();
        // The byte array holds four tiles at most: entries past the fourth are dropped and unused
        // slots stay 0.
        gpd.maJiangList = new byte[4];
        for (int i = 0; i < danPaiList.Count; i++)
        {
            if (i > 3)
                break;
            gpd.maJiangList[i] = danPaiList[i].ToByte();
        }
        // Nothing is sent without a MAC address; otherwise the address goes through InitCharArray
        // with length 40 and fill character ' '.
        string mac = Common.GetMacAddressByNetworkInformation();
        if (string.IsNullOrEmpty(mac))
        {
            return;
        }
        gpd.mac = DataParse.InitCharArray(mac.ToCharArray(), 40, ' ');//数据封包
        if (deskIndex < 0)
        {
            return;
        }
        gpd.deskIndex = deskIndex;
        gpd.currentDeskIndex = currentDeskIndex;
        SendData<YbmjDataClass.PeiDanPaiData>(gpd, 302, (int)YbmjMessageID.RequestID.ASS_GAME_PEIPAI);
    }

    /// <summary>
    /// 请求其他玩家牌信息
    /// </summary>
    /// <param name="currentDeskIndex"></param>
    public void RequestOtherSp(byte currentDeskIndex)
    {
        // Only the seat index is placed in the request.
        YbmjDataClass.RequsetOtherSP gpd = new YbmjDataClass.RequsetOtherSP();
        gpd.currentDeskIndex = currentDeskIndex;
        SendData<YbmjDataClass.RequsetOtherSP>(gpd, 302, (int)YbmjMessageID.RequestID.ASS_REQUEST_OTHERSP);
        Debug.Log("==请求====Rsp.currentDeskIndex====" + gpd.currentDeskIndex);
    }


    /// <summary>
    /// 再次请求发牌
    /// </summary>
    public void RequestSendCard()
    {
        SendData(302, (int)YbmjMessageID.RequestID.ASS_REQUEST_SENDLASTCARD);
    }

    #region 那牌的一系列方法

    /// <summary>
    /// 根据之前的手牌，判断是否是暗杠
    /// </summary>
    /// <param name="shoupai"></param>
    /// <param name="anGangList"></param>
    /// <param name="mj"></param>
    /// <returns></returns>
    private List<MaJiang> GetCanAnGangCollections(List<MaJiang> shoupai, List<MaJiang> anGangList, MaJiang mj)
    {
        //1、如果不是4的倍数直接返回
        if (!(anGangList.Count > 0))
            return new List<MaJiang>();
        // Together with the empty check above, this means a list of 0 tiles or, say, 7 tiles
        // yields no candidates, while 8 tiles give two groups to test.
        if (!(anGangList.Count % 4 == 0))
            return new List<MaJiang>();
        //2、循环所有的可暗杠的牌
        int times = anGangList.Count / 4;
        //其余牌的克隆
        List<MaJiang> otherClone = new List<MaJiang>();
        // otherClone starts as a copy of MyListLanPaiMJs, so each test can add a concealed kong
        // without touching the real melds.
        otherClone.AddRange(MyListLanPaiMJs);
        List<MaJiang> resultList = new List<MaJiang>();
        for (int index = 0; index < times; index++)
        {
            // Take followed by Skip selects one group: with 8 tiles, index 1 takes the first 8 and
            // skips 4, leaving elements 4 to 7.
            List<MaJiang> temp_ganglist = anGangList.Take(((index + 1) * 4)).Skip(index * 4).ToList();
            // Each tile becomes a new MaJiang with AnGang set and joins otherClone, while the
            // original is removed from shoupai; the caller's list is changed during the test.
            temp_ganglist.ForEach(item =>
            {
                MaJiang lanMj = new MaJiang(item.ToInt());
                lanMj.AnGang = true;
                otherClone.Add(lanMj);
                shoupai.Remove(item);
            });
            // PiaoTingIngType -1 means no 飘听, so the plain TingPaiAnGang check applies; otherwise
            // PiaoTingAnGang also receives the type.
            if (PiaoTingIngType == -1)
            {
                if (HuPaiRule.Default.TingPaiAnGang(shoupai, otherClone))
                {
                    resultList.AddRange(temp_ganglist);
                }
            }
            else
            {
                if (HuPaiRule.Default.PiaoTingAnGang(shoupai, otherClone, PiaoTingIngType))
                {
                    resultList.AddRange(temp_ganglist);
                }
            }
            //返回克隆状态
            otherClone.RemoveAll(item => temp_ganglist.Contains(item));
            // The group is appended back to shoupai, so the list regains its tiles but not
            // necessarily its order; resultList holds the four tiles of each passing group in
            // sequence.
            shoupai.AddRange(temp_ganglist);
        }
        return resultList;
    }


    /// <summary>
    /// 那牌的方法
    /// </summary>
    /// <param name="mj">出牌</param>
    /// <param name="isHuPai">是否能胡牌</param>
    /// <param name="tingPai">是否可听</param>
    /// <param name="isAnGang">是否可暗杠</param>
    /// <param name="isjianggang">是否可捡杠</param>
    /// <returns></returns>
    bool LanPaiAction(MaJiang mj, bool isHuPai, List<MaJiang> tingPai, out bool isAnGang, out bool isjianggang)
    {
        // Both out flags start false and are set only when the matching prompt is raised.
        isAnGang = false;
        isjianggang = false;
        int getCont = 0;//玩家操作类型数
        bool OperateTingPai = false;//操作听牌
        bool IsHaiDi = false;//是否是海底操作
        // withNewHandList is a sorted copy of the hand plus the drawn tile mj, so the kong checks
        // leave MyListMajiang unchanged.
        List<MaJiang> withNewHandList = new List<MaJiang>(MyListMajiang);
        withNewHandList.Add(mj);
        withNewHandList.Sort();
        List<MaJiang> withNewAnGangList = HuPaiRule.Default.ShouPaiAnGang(withNewHandList);
        //海底的CD时间为1秒（海底其余操作）
        if (((GangNum % 2 == 0 && PaiQiangNum <= 3) || (GangNum % 2 == 1 && PaiQiangNum <= 4)))
        {
            // This is the end of the wall: PaiQiangNum at most 3 for even GangNum, or at most 4
            // for odd. Kongs found here are sent after 1 second with no prompt, and the method
            // returns false.
            IsHaiDi = true;
            // This part applies only while listening or with fewer than 13 tiles in hand; a
            // 13-tile hand that is not listening falls through to the 扣听 checks below.
            if (IsTingPaiIng || MyListMajiang.Count < 13)
            {
                //首先判断是不是海底暗杠
                List<MaJiang> haiDiAnGangList = HuPaiRule.Default.HaiDiAnGang(MyListMajiang, mj);
                List<MaJiang> HaidiAnGangListTwo = new List<MaJiang>();
                // With no listen state, an end-of-wall concealed kong is sent at once, trimmed to
                // its first four tiles when several groups were found.
                if (haiDiAnGangList.Count > 0 && !IsTingPaiIng && PiaoTingIngType == -1)
                {
                    if (haiDiAnGangList.Count > 4)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            HaidiAnGangListTwo.Add(haiDiAnGangList[i]);
                        }
                    }
                    else
                    {
                        HaidiAnGangListTwo.AddRange(haiDiAnGangList);
                    }

                    StartCoroutine(HaiDiAnGangPaiAction(HaidiAnGangListTwo, 1));
                    Debug.Log("海底暗杠1111111=============");
                    return false;
                }
                // While listening or in 飘听, the end-of-wall kong is sent only if
                // GetCanAnGangCollections finds a group that keeps the hand listening.
                List<MaJiang> HaidiAnGangResultList = GetCanAnGangCollections(withNewHandList, haiDiAnGangList, mj);
                if (haiDiAnGangList.Count > 0)
                {
                    if (IsTingPaiIng || PiaoTingIngType != -1)
                    {
                        if (HaidiAnGangResultList.Count > 0)
                        {
                            if (haiDiAnGangList.Count > 4)
                            {
                                for (int i = 0; i < 4; i++)
                                {
                                    HaidiAnGangListTwo.Add(haiDiAnGangList[i]);
                                }
                            }
                            else
                            {
                                HaidiAnGangListTwo.AddRange(haiDiAnGangList);
                            }

                            StartCoroutine(HaiDiAnGangPaiAction(HaidiAnGangListTwo, 1));
                            Debug.Log("海底暗杠22222=============");
                            return false;
                        }
                    }
                }
                // An added kong on an existing meld is checked last and is sent using the first
                // tile found.
                List<MaJiang> jianGangList = HuPaiRule.Default.JianGang(mj, MyListLanPaiMJs);

                if (jianGangList.Count > 0)
                {

                    StartCoroutine(MingGangPaiActionTwo(jianGangList[0], 1));
                    Debug.Log("海底捡杠=============");
                    return false;
                }
            }
        }
        // Outside the end of the wall, a kong needs PaiQiangNum of at least 5 for odd GangNum or
        // at least 6 for even; e.g. GangNum 0 with PaiQiangNum 5 fits neither this nor the
        // end-of-wall path.
        bool IsCanAngang = ((GangNum % 2 == 1 && PaiQiangNum >= 5) || (GangNum % 2 == 0 && PaiQiangNum >= 6));
        bool anGangChecked = false;//听牌或者飘听时已判断过暗杠
        // In a listen or 飘听 state only kongs that keep the hand listening are offered, and once
        // they are checked anGangChecked skips the block below.
        if (IsTingPaiIng || PiaoTingIngType != -1)
        {
            //听牌或者飘听时判断暗杠
            if (withNewAnGangList.Count > 0 && IsCanAngang)
            {
                List<MaJiang> anGangList = GetCanAnGangCollections(withNewHandList, withNewAnGangList, mj);

                if (anGangList.Count > 0)
                {
                    getCont++;
                    isAnGang = true;
                    AnGangActionBefore(getCont, anGangList);
                }
                anGangChecked = true;
            }
        }
        if (!anGangChecked)
        {
            //不听牌  暗杠  捡杠  扣听   顺序：暗杠，检杠，扣听  
            if (!IsTingPaiIng && MyListMajiang.Count < 13)
            {
                //暗杠判断
                if (IsCanAngang && withNewAnGangList.Count > 0)
                {
                    // Without a listen, any concealed kong in the hand plus mj is offered
                    // unfiltered; the prompts follow the order concealed kong, added kong, then
                    // listen.
                    getCont++;
                    isAnGang = true;
                    AnGangActionBefore(getCont, withNewAnGangList);
                }
                //检杠的判断
                List<MaJiang> anGangListClone = new List<MaJiang>(MyListMajiang);
                // Added kongs are looked up against the melds and the hand plus mj; with 飘听 active
                // they are offered only if some candidate still leaves a listening hand.
                anGangListClone.Add(mj);
                List<MaJiang> jianGangList = HuPaiRule.Default.JianGang(MyListLanPaiMJs, anGangListClone);
                if (jianGangList.Count > 0 && IsCanAngang)
                {
                    if (PiaoTingIngType == -1)//判断是否飘听，无飘听直接检杠
                    {
                        getCont++;
                        isjianggang = true;
                        JianGangAction(jianGangList, getCont);
                    }
                    else//飘听是要检测检杠以后是否听牌，听牌的可以检杠
                    {
                        List<MaJiang> lazerShouClone = new List<MaJiang>(MyListMajiang);
                        lazerShouClone.Add(mj);
                        List<MaJiang> danPaiClone = new List<MaJiang>(MyListLanPaiMJs);
                        bool canTingPaiAferJianGang = false;
                        foreach (var item in jianGangList)
                        {
                            MaJiang mjTemp = item;
                            // Each tile is checked against its own copy of the hand, which lacks
                            // only that candidate.
                            List<MaJiang> handAfterJianGang = new List<MaJiang>(lazerShouClone);
                            // The loop stops at the first candidate that passes, and a single pass
                            // is enough to offer the whole jianGangList.
                            handAfterJianGang.RemoveAll(i => i.Equals(mjTemp));
                            canTingPaiAferJianGang = HuPaiRule.Default.IsTingPai(handAfterJianGang, danPaiClone);
                            if (canTingPaiAferJianGang)
                                break;
                        }
                        if (canTingPaiAferJianGang)
                        {
                            getCont++;
                            isjianggang = true;
                            JianGangAction(jianGangList, getCont);
                        }
                    }
                }
                //听牌判断
                if (!IsTuoGuanIng && !IsHaiDi && tingPai.Count > 0)//判断是否托管，托管后就不可以扣听了
                {

                    // The 飘听 prompt appears only when not auto-playing, not at the end of the
                    // wall, and when listen tiles are available.
                    getCont++;
                    PiaoTingActionBefore(tingPai, getCont);

                }
            }
            else if (!IsTingPaiIng)//听牌的话不能有操作
            {
                // This covers 13 or more tiles with no listen; the 扣听 concealed kong is checked
                // only when the hand has exactly 13 tiles.
                if (IsCanAngang || IsHaiDi)
                {
                    if (MyListMajiang.Count == 13)
                    {
                        List<MaJiang> anGangList = GetCanAnGangCollections(withNewHandList, withNewAnGangList, mj);

                        //海底的扣听暗杠直接操作
                        if (anGangList.Count > 0)
                        {
                            // At the end of the wall, the 扣听 kong is sent without a prompt and
                            // getCont is not raised, so on its own it does not make the method
                            // return true.
                            if (IsHaiDi)
                            {
                                List<MaJiang> kouTingAnGangList = new List<MaJiang>();
                                if (anGangList.Count > 4)
                                {
                                    for (int i = 0; i < 4; i++)
                                    {
                                        kouTingAnGangList.Add(anGangList[i]);
                                    }
                                }
                                else
                                {
                                    kouTingAnGangList.AddRange(anGangList);
                                }
                                Debug.Log("海底扣听暗杠");
                                KouTingAnGangPaiAction(kouTingAnGangList);
                            }
                            else if (!IsTuoGuanIng)
                            {
                                getCont++;
                                isAnGang = true;
                                OperateTingPai = true;
                                // OperateTingPai records that the 扣听 kong prompt already covers
                                // the listen, so the separate 扣听 prompt below is skipped.
                                KouTingAnGangBefore(anGangList, getCont);
                            }
                        }

                    }
                }
                // This path uses TingPaiActionBefore, while the path for fewer than 13 tiles uses
                // PiaoTingActionBefore.
                if (!IsHaiDi && !IsTuoGuanIng && tingPai.Count > 0 && !OperateTingPai)//如果可暗杠已经执行了扣听了，也不需要执行下面的命令
                {
                    getCont++;
                    TingPaiActionBefore(tingPai, getCont);
                }
            }

        }

        //胡牌判断
        if (isHuPai)
        {
            // The win prompt is added last; its final argument says whether tingPai is non-empty.
            getCont++;//是否胡牌
            if (tingPai.Count > 0)
            {
                HuPaiActionBefore(true, getCont, true);
            }
            else
            {
                HuPaiActionBefore(true, getCont, false);
            }
        }
        // True means at least one prompt was raised, e.g. a concealed kong plus a win gives
        // getCont 2; every early return for an end-of-wall send gives false.
        if (getCont > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 延迟执行上家出牌
    /// <param name="shouPai">手牌</param>
    /// <param name="lanPai">栏牌</param>
    /// </summary>
    IEnumerator DelayOtherChuPai(int deskIndex, MaJiang mj, bool IsCanHuPai, List<MaJiang> shouPai, List<MaJiang> lanPai)
    {
        // Waits 0.4 seconds before evaluating another seat's discard mj.
        yield return new WaitForSeconds(0.4f);
        int lanpainum = 0;
        // Kong candidates are found first, because each automatic pass below happens only when no
        // kong is possible.
        List<MaJiang> gangList = HuPaiRule.Default.GangPai(shouPai, mj, 0);
        //判断上家是否出牌，可进行玩家操作
        if ((int)GlobalClass.CurrentPlayer.DeskIndex - deskIndex == 1 || deskIndex - (int)GlobalClass.CurrentPlayer.DeskIndex == 3)
        {
            // Chi applies only to the previous seat: this seat is one above deskIndex, or wraps
            // around, e.g. own seat 0 and deskIndex 3 give 3 − 0 = 3.
            List<MaJiang> chiList = HuPaiRule.Default.ChiPai(shouPai, mj);//-------------------可以吃
            // Two tiles mean a single chi option; more than two tiles start the multi-choice timer
            // and ChiPaiBefore2 instead.
            if (chiList.Count >= 2 && !IsTuoGuanIng)//15.1.9号不再考虑扣听问题
            {
                Common.FlashWindow();//窗体闪烁
                lanpainum++;
                if (chiList.Count > 2)
                {
                    DuoChiLanPaiTimer();
                    ChiPaiBefore2(chiList);
                }
                else
                {
                    LanPaiTimer(true);
                    ChiPaiBefore(chiList[0], chiList[1]);
                }
                LanPaiAnimation(0);
            }
            else if (chiList.Count >= 2 && IsTuoGuanIng && !IsCanHuPai && PiaoTingIngType == -1 && gangList.Count == 0)
            {

                // While auto-playing, with no win, no 飘听 and no kong possible, a possible chi is
                // passed automatically.
                LanPaiDropAction();
            }
        }
        //碰牌判断
        bool isPeng = HuPaiRule.Default.PengPai(shouPai, mj);//-------------------can peng
        // Peng is checked for any discarding seat, and the running lanpainum is passed to
        // PengPaiBefore.
        if (isPeng && !IsTuoGuanIng)//15.1.9号不再考虑扣听问题
        {
            Common.FlashWindow();
            LanPaiTimer();
            lanpainum++;
            PengPaiBefore(lanpainum);
            LanPaiAnimation(0);
        }
        else if (isPeng && IsTuoGuanIng && !IsCanHuPai && PiaoTingIngType == -1 && gangList.Count == 0)
        {

            LanPaiDropAction();
        }
        //杠牌判断
        if (gangList.Count > 0)//-------------------can gang
        {
            // Uses the same wall threshold as LanPaiAction: at least 5 for odd GangNum, at least 6
            // for even.
            bool IsCanangan = ((GangNum % 2 == 1 && PaiQiangNum >= 5) || (GangNum % 2 == 0 && PaiQiangNum >= 6));
            if (IsCanangan)
            {
                if (PiaoTingIngType != -1 || IsTingPaiIng)
                {
                    // While listening, the hand is tested as if the kong were made: every copy of
                    // mj leaves the hand and four MingGang copies join the melds, and the kong is
                    // offered only if the hand still listens.
                    List<MaJiang> lazerShou = new List<MaJiang>(MyListMajiang);
                    lazerShou.RemoveAll(item => item.Equals(mj));
                    List<MaJiang> danPai = new List<MaJiang>(MyListLanPaiMJs);
                    // One MaJiang object is added four times, so all four entries share its
                    // MingGang flag.
                    MaJiang dp = new MaJiang(mj.ToByte());
                    dp.MingGang = true;
                    for (int i = 0; i < 4; i++)
                    {
                        danPai.Add(dp);
                    }

                    if (HuPaiRule.Default.IsTingPai(lazerShou, danPai))
                    {
                        Common.FlashWindow();
                        LanPaiTimer();
                        lanpainum++;
                        GangPaiActionBefore(1, lanpainum);
                        LanPaiAnimation(0);
                    }
                    else if (!IsCanHuPai)
                    {
                        // Otherwise the kong is passed automatically, unless a win on this tile is
                        // still possible.
                        LanPaiDropAction();
                    }
                }
                else
                {
                    Common.FlashWindow();
                    LanPaiTimer();
                    lanpainum++;
                    GangPaiActionBefore(1, lanpainum);
                    LanPaiAnimation(0);
                }

            }
        }
        //胡牌判断
        if (IsCanHuPai)//-------------------can hu
        {
            Common.FlashWindow();
            // While auto-playing, the win goes to ZiDongHuTimer instead of the normal prompt
            // timer; the win prompt is raised in either case.
            if (IsTuoGuanIng)
            {
                ZiDongHuTimer(mj, false);
            }
            else
            {
                LanPaiTimer();
            }
            lanpainum++;
            HuPaiActionBefore(false, lanpainum, false);
            LanPaiAnimation(0);
        }
    }

    /// <summary>
    /// 吃牌前的准备
    /// </summary>
    /// <param name="mj1"></param>
    /// <param name="mj2"></param>
    void ChiPaiBefore(MaJiang mj1, MaJiang mj2)
    {
        // Shows the chi and cancel buttons; both handlers clear the hints, disable the buttons and
        // call EnableTimer, and differ only in sending ChiPaiAction or LanPaiDropAction.
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["chipenggangtishi"]);
        SetButton("chi_button", "chi_flash", "chi_flash", true);
        SetButton("quxiao_button", "quxiao_button", true);
        Common.SetButtonEnable(Button_LanPai["chi_button"], delegate
        {
            DestoryHuPaiTiShi();
            ChiPaiAction(mj1, mj2);
            SetAllButtonEnable();
            EnableTimer();
        }, true);
        Common.SetButtonEnable(Button_LanPai["quxiao_button"], delegate
        {
            DestoryHuPaiTiShi();
            SetAllButtonEnable();
            LanPaiDropAction();
            EnableTimer();
        }, true);
        // Hovering the chi button tints the first hand objects matching mj1 and mj2 with
        // LanPaiColor; leaving restores the colour taken from LeftShouPai[0].
        Button_LanPai["chi_button"].GetComponent<ButtonAction>().OnMouseEntered = () => { MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj1)).renderer.material.color = ConstString.LanPaiColor; MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj2)).renderer.material.color = ConstString.LanPaiColor; };
        Button_LanPai["chi_button"].GetComponent<ButtonAction>().OnMouseExited = () => { MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj1)).renderer.material.color = LeftShouPai[0].renderer.material.color; MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj2)).renderer.material.color = LeftShouPai[0].renderer.material.color; };
    }
    #endregion
}
