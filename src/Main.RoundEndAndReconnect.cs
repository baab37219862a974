/*
 * Handles the server messages that close a hand, and those that restore a table after a reconnect,
 * as methods of the partial Main class. LiuJu, HuPaiEnd (through the IEHuPaiEnd coroutine) and
 * ZiMoEnd each decode a byte-array message with DataParse and set gameStatus to Ending. Each of
 * them appends gang counts and point and wallet changes to shared lists, posts a settlement line
 * to public chat and starts the reveal and tile-flip coroutines. The two win paths also start
 * GameOver. CircleEnd copies per-seat totals into four fresh lists. RecomeInfo rebuilds seats,
 * discards, hands and ting state from a ReconnectInfo snapshot and ends in SetGameState, while
 * RecomeFail leaves the room.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;


public partial class Main : GameParent
{
    /// <summary>
    /// 流局
    /// </summary>
    /// <param name="message"></param>
    public void LiuJu(object message)
    {
        // Resets the buttons, hides TuoGuangButton and sets the round to Ending around decoding
        // the message. Settlement text, hand reveal and tile flip follow. The argument must be the
        // raw byte[] payload, or the cast below throws.
        Debug.Log("=========liuju=====1111111111111=====");
        SetAllButtonEnable();
        Debug.Log("=========liuju=====22222222222=====");
        TuoGuangButton.SetActive(false);
        Debug.Log("=========liuju=====333333333=====");
        YbmjDataClass.LiuJuEnd msg = DataParse.AnalysisData<YbmjDataClass.LiuJuEnd>((byte[])message);
        Debug.Log("=========liuju=====444444444444=====");
        DestoryFire();
        Debug.Log("=========liuju=====55555555555555=====");
        gameStatus = GameStatus.Ending;
        Common.FlashWindow();
        Debug.Log("=========liuju=====666666666666666=====");

		Debug.Log("============liuju.mingGangNum================" + msg.mingGangNum);
		Debug.Log("============liuju.anGangNum================" + msg.anGangNum);
		Debug.Log("============liuju.changePoint================" + msg.changePoint);
		Debug.Log("============liuju.changeWallet================" + msg.changeWallet);
		Debug.Log("============liuju.anGangListStr================" + msg.anGangListStr);

        // CharArrayToByteList adds one entry per character of mingGangNum and anGangNum. The gang
        // lists are appended to and not cleared here, so entries from earlier calls stay unless
        // something else clears them.
        minggang.AddRange(CharArrayToByteList(msg.mingGangNum.ToCharArray()));
        angang.AddRange(CharArrayToByteList(msg.anGangNum.ToCharArray()));
        // endwalletList is indexed by seat below, so changeWallet must parse to at least the
        // highest DeskIndex plus one values. If the list still held older entries, AddRange would
        // put the new values after them and the seat lookups would read the old ones.
        endpointList.AddRange(StringToIntList(msg.changePoint));
        endwalletList.AddRange(StringToIntList(msg.changeWallet));
        string jiesuanmessage = string.Empty;
        // Outside match rooms every seat is shown by nickname. In match rooms the other three
        // seats show as 玩家 plus their numeric DeskDirection, so only the local nickname appears.
        // Example: local player at seat 0 with wallet values 10,-5,0,-5 starts the line with that
        // nickname and 10, then left, opposite and right, each with its own seat's value.
        if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
        {
            jiesuanmessage = GlobalClass.CurrentPlayer.NickName + " : " +
                    endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex] + "     "
                    + LeftPlayer.NickName + " : " +
                    endwalletList[(int)LeftPlayer.DeskIndex] + "    " + DmPlayer.NickName
                    + " : " + endwalletList[(int)DmPlayer.DeskIndex] + "     "
                    + RightPlayer.NickName + " : " +
                    endwalletList[(int)RightPlayer.DeskIndex];
        }
        else
        {
            jiesuanmessage = GlobalClass.CurrentPlayer.NickName + " : " +
                    endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex] + "     玩家"
                    + (int)LeftPlayer.DeskDirection + " : " +
                    endwalletList[(int)LeftPlayer.DeskIndex] + "   玩家" +
                    (int)DmPlayer.DeskDirection
                    + " : " + endwalletList[(int)DmPlayer.DeskIndex] + "     玩家"
                    + (int)RightPlayer.DeskDirection + " : " +
                    endwalletList[(int)RightPlayer.DeskIndex];
        }
        PublicChat.AddPublicJiesuanMessage(jiesuanmessage);
        RoomTaskInstance.UpdateTaskContent();
        // ShowAnGangNum takes the raw anGangListStr, which is separate from the per-character
        // anGangNum parsed above.
        ShowAnGangNum(msg.anGangListStr);
        DestoryHuPaiTiShi();
        // Player info panels are hidden at the end of all three result handlers in this file.
        foreach (var itr in PlayerInfoObject.Values)
        {
            itr.SetActive(false);
        }
        // Starts the parameterless LiuJu overload as a coroutine; it is a different method from
        // this handler.
        StartCoroutine(LiuJu());
        // Guards the hand string. A null shouPaiList throws at Length and lands in the catch. A
        // string longer than 168 characters keeps only its first 168, so 200 characters become
        // 168.
        try
        {
            Debug.Log("============liuju.shouPaiList================" + msg.shouPaiList + "====liuju.shouPaiList.Length===" + msg.shouPaiList.Length);
            if(msg.shouPaiList.Length > 168)
            {
                
                msg.shouPaiList = msg.shouPaiList.Substring(0, 168);
            }
        }
        catch (Exception ex)
        {
            Debug.Log("===流局=ex=111=" + ex);
            // On failure the client requests the hand of its own seat again and substitutes the
            // fixed string "12,", so IEHuPaiShow below still gets a non-null list.
            RequestOtherSp((byte)GlobalClass.CurrentPlayer.DeskIndex);
            msg.shouPaiList = "12,";
            Debug.Log("===流局=ex=222=");
        }
    
        // IEHuPaiShow and FanPai start without waiting and run alongside the LiuJu coroutine.
        // FanPai gets -1 and 4 here, where the win paths pass the winner's seat and 3.
        StartCoroutine(IEHuPaiShow(msg.shouPaiList));
       
        StartCoroutine(FanPai(-1, 4));
        Debug.Log("=========liuju=====99999=====");
    }
   

    /// <summary>
    /// Coroutine behind HuPaiEnd for a win on another player's discard. Unity runs it synchronously
    /// up to its first yield, so parsing, settlement text and list updates finish inside the
    /// HuPaiEnd call. Animations, sounds and GameOver start only after the optional FenSuiAnimation
    /// wait. It multiplies into AllFanShu and appends to endpointList and endwalletList without
    /// resetting them.
    /// </summary>
    IEnumerator IEHuPaiEnd(object message)
    {
        YbmjDataClass.HuPaiEnd msg = DataParse.AnalysisData<YbmjDataClass.HuPaiEnd>((byte[])message);
        Debug.Log("==========IEHuPaiEnd===111111111111==");

        SetShouPaiDown();

        Debug.Log("==========IEHuPaiEnd===22222222222222==");
        gameStatus = GameStatus.Ending;

        Debug.Log("==========IEHuPaiEnd===333333333333333==");
        DestoryFire();

        Debug.Log("==========IEHuPaiEnd===4444444444444==");

        // Same guard as in LiuJu but on otherSpList. A null value falls to the catch, and anything
        // over 168 characters is cut to 168.
        try
        {
            Debug.Log("============hu.otherSpList=========" + msg.otherSpList + "====hu.otherSpList.Length)=====" + msg.otherSpList.Length);

            if (msg.otherSpList.Length > 168)
            {
                msg.otherSpList = msg.otherSpList.Substring(0, 168);
            }


        }
        catch (Exception ex)
        {
            Debug.Log("===胡牌=ex=111=" + ex);
            // The fallback string keeps HuPaiShow from receiving null while the own seat's hand is
            // requested again.
            RequestOtherSp((byte)GlobalClass.CurrentPlayer.DeskIndex);
            msg.otherSpList = "12,";
            Debug.Log("===胡牌=ex=222=");
        }

        // HuPaiShow starts before the settlement work, so the reveal runs while the rest of the
        // method continues. wDeskStation passes the winner's seat.
        StartCoroutine(HuPaiShow(msg.otherSpList, false,msg.wDeskStation));

        Debug.Log("==========IEHuPaiEnd===5555555555555==");
        UIwindows.ShowUserInfo = false;

        Common.FlashWindow();

        
        Debug.Log("==========IEHuPaiEnd===666666666666==");

        // The tile built from laiZi is handed to GameOver as its hupai argument.
        MaJiang hupai = new MaJiang((int)msg.laiZi);

        List<MaJiang> shouPaiList = StringToMaJiangList(msg.spList);
        List<MaJiang> lanPaiList;

        Debug.Log("============hu.spList=========" + msg.spList);
        Debug.Log("============hu.lpList=========" + msg.lpList);

        lanPaiList = StringToMaJiangList(msg.lpList);

        

        fanXings = StringToIntList(msg.fanNames);

        Debug.Log("============hu.fanNames=========" + msg.fanNames);

        Debug.Log("============hu.fanNums=========" + msg.fanNums);

        fanShus = StringToIntList(msg.fanNums);
        // AllFanShu is multiplied, never reset here, so the result depends on its prior value. If
        // it was 1 and fanNums parses to 2 and 3, it ends at 6; if it was 0 it stays 0. The
        // foreach converts each value to byte before multiplying.
        foreach (byte fan in fanShus)
        {
            AllFanShu *= fan;
        }
        

        // These appends must happen before the settlement text below, which indexes endwalletList
        // by each seat's DeskIndex.
        endpointList.AddRange(StringToIntList(msg.changPoint));
        Debug.Log("============hu.changPoint=========" + msg.changPoint);
        endwalletList.AddRange(StringToIntList(msg.changeWallet));
        Debug.Log("============hu.changeWallet=========" + msg.changeWallet);


        string jiesumessage = string.Empty;
        if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
        {
            jiesumessage = GlobalClass.CurrentPlayer.NickName + " : " +
                           endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex] + "     "
                           + LeftPlayer.NickName + " : " +
                           endwalletList[(int)LeftPlayer.DeskIndex] + "    " + DmPlayer.NickName
                           + " : " + endwalletList[(int)DmPlayer.DeskIndex] + "     "
                           + RightPlayer.NickName + " : " +
                           endwalletList[(int)RightPlayer.DeskIndex];
        }
        else
        {
            jiesumessage = GlobalClass.CurrentPlayer.NickName + " : " +
                           endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex] + "     玩家"
                           + (int)LeftPlayer.DeskDirection + " : " +
                           endwalletList[(int)LeftPlayer.DeskIndex] + "    玩家" +
                           (int)DmPlayer.DeskDirection
                           + " : " + endwalletList[(int)DmPlayer.DeskIndex] + "     玩家"
                           + (int)RightPlayer.DeskDirection + " : " +
                           endwalletList[(int)RightPlayer.DeskIndex];
        }
        PublicChat.AddPublicJiesuanMessage(jiesumessage);

        int winindex = (int)msg.wDeskStation;

        int loseindex = (int)msg.lDeskStation;

        // As in LiuJu, one gang entry is added per character of the two count strings.
        minggang.AddRange(CharArrayToByteList(msg.mingGangNum.ToCharArray()));
        Debug.Log("======hu.mingGangNum===========" + msg.mingGangNum);
        angang.AddRange(CharArrayToByteList(msg.anGangNum.ToCharArray()));
        Debug.Log("======hu.anGangNum===========" + msg.anGangNum);
        // A qiangGangHu of 1 later selects the three-argument LanPaiAnimation coroutine at
        // PengGangPos instead of the random count.
        int qiangHu = msg.qiangGangHu;
        Debug.Log("======hu.anGangNum===========" + msg.anGangNum);
        bool bFenSui = false;
        Debug.Log("===========qiangHur============" + qiangHu); 
        // Converting a char to a string always gives length 1, so bFenSui becomes true as soon as
        // actionListStr has any character. An empty string leaves it false.
        foreach (char itr in msg.actionListStr.ToCharArray()) 
        {
            if (itr.ToString().Length > 0)
            {
                bFenSui = true;
                break;
            }
        }
        
        // With actions present, the coroutine waits for FenSuiAnimation to finish and then 0.6
        // seconds more before showing results. Otherwise it yields a zero-second wait and
        // continues.
        if (bFenSui)
        {
            Debug.Log("===========bFenSui============" + bFenSui);

            //分随动画
            yield return StartCoroutine(FenSuiAnimation(msg.actionListStr));
            yield return new WaitForSeconds(0.6f);
        }
        else
        {
            yield return new WaitForSeconds(0f);
        }

        // Everything from here runs after the wait. getPlayerDirection maps the winner's seat
        // index to a side of the local view, and KouTingQiPai and the hint flash use that side.
        ShowAnGangNum(msg.anGangListStr);
        WinDeskindex = winindex;
        DeskDircetion direction = getPlayerDirection(winindex);
        KouTingQiPai(direction);

        // dianpao is used only on the non-qiangHu path. With AllFanShu at least 4, the float from
        // Random.Range(7f, 10f) is truncated, e.g. 8.7 gives 8, so the result is 7 to 9, and 10
        // only if Range returns its inclusive upper bound. Below 4 the range starts at 3.
        int dianpao = 0;
        if (AllFanShu >= 4)
        {
            dianpao = (int)(UnityEngine.Random.Range(7f, 10f));
        }
        else
        {
            dianpao = (int)(UnityEngine.Random.Range(3f, 10f)); 
        }

        //兰牌动画
        if (qiangHu == 1)
        {
            StartCoroutine(LanPaiAnimation(3, PengGangPos, 0));
        }
        else
        {
            // This overload is called directly, not through StartCoroutine.
            LanPaiAnimation(dianpao);
        }
        
        //显示胡牌提示
        if (LastOutPlayerDeskIndex == (int)GlobalClass.CurrentPlayer.DeskIndex)
        {
            StartCoroutine(LanPaiTishiFlash("dianpao", direction));
        }
        else
        {
            StartCoroutine(LanPaiTishiFlash("hu", direction));
        }
        
        // FanPai gets the winner's seat and 3, while LiuJu passes -1 and 4.
        StartCoroutine(FanPai(winindex, 3));
        EnableTimer();
        SetAllButtonEnable();
        DestoryMoreAnGang();
        // The tinghu clip always plays. The spoken action and stopping the background music depend
        // on ConstString.HumanSound.
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["tinghu"]);
        if (ConstString.HumanSound)
        {
            PlayerAction action = PlayerAction.胡;
            PlayerActionSound(action, winindex);
            BGMusicObject.audio.Stop();
        }
        // GameOver gets both parsed tile lists, the laiZi tile, the winner and loser seats, 6.5
        // and false. ZiMoEnd passes 7 or 5 and true.
        StartCoroutine(GameOver(shouPaiList, lanPaiList, hupai, winindex, loseindex, 6.5f, false));

        foreach (var itr in PlayerInfoObject.Values)
        {
            itr.SetActive(false);
        }
        Debug.Log("==========IEHuPaiEnd===endendendendend==");

    }
    /// <summary>
    /// 胡牌
    /// </summary>
    /// <param name="message"></param>
    public void HuPaiEnd(object message)
    {
        // The button reset and hiding TuoGuangButton happen before the coroutine starts. Because
        // the coroutine runs to its first yield inside StartCoroutine, its parsing also completes
        // before this method returns.
        SetAllButtonEnable();
        TuoGuangButton.SetActive(false);
        StartCoroutine(IEHuPaiEnd(message));
        
    }

    public void ZiMoEnd(object message) 
    {
        // Handles a self-drawn win with the same HuPaiEnd message type but no coroutine, so
        // nothing waits for an action animation. Unlike LiuJu and IEHuPaiEnd, it clears
        // endpointList and endwalletList first, so the seat lookups below read only this message's
        // values.
        YbmjDataClass.HuPaiEnd msg = DataParse.AnalysisData<YbmjDataClass.HuPaiEnd>((byte[])message);

        Debug.Log("==========自摸===111111111111==");

        SetShouPaiDown();

        SetAllButtonEnable();
        TuoGuangButton.SetActive(false);

        endpointList.Clear();
        endwalletList.Clear();
        gameStatus = GameStatus.Ending;

        DestoryFire();

        Debug.Log("==========自摸===222222222222==");

        UIwindows.ShowUserInfo = false;

        Common.FlashWindow();

        // Same 168-character cap and "12," fallback as the other result handlers.
        try
        {
            Debug.Log("============hu.otherSpList==" + msg.otherSpList + "======hu.otherSpList.Length)===" + msg.otherSpList.Length);

            if (msg.otherSpList.Length > 168)
            {
                msg.otherSpList = msg.otherSpList.Substring(0, 168);
            }
        }
        catch(Exception ex)
        {
            Debug.Log("===自摸=ex=111=" + ex);
            RequestOtherSp((byte)GlobalClass.CurrentPlayer.DeskIndex);
            msg.otherSpList = "12,";
            Debug.Log("===自摸=ex=222=");
        }
        
        StartCoroutine(HuPaiShow(msg.otherSpList,false, msg.wDeskStation));

        Debug.Log("==========自摸===333333333333==");

        MaJiang hupai = new MaJiang((int)msg.laiZi);

        List<MaJiang> shouPaiList = StringToMaJiangList(msg.spList);

        List<MaJiang> lanPaiList = StringToMaJiangList(msg.lpList);

        fanXings = StringToIntList(msg.fanNames);

        fanShus = StringToIntList(msg.fanNums);

        // AllFanShu is multiplied onto its existing value, as in IEHuPaiEnd.
        foreach (byte fan in fanShus)
        {
            AllFanShu *= fan;
        }

        endpointList.AddRange(StringToIntList(msg.changPoint));
        Debug.Log("============hu.changPoint=========" + msg.changPoint);
        endwalletList.AddRange(StringToIntList(msg.changeWallet));
        Debug.Log("============hu.changeWallet=========" + msg.changeWallet);

        string jiesumessage = string.Empty;
        if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
        {
            jiesumessage = GlobalClass.CurrentPlayer.NickName + " : " +
                           endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex] + "     "
                           + LeftPlayer.NickName + " : " +
                           endwalletList[(int)LeftPlayer.DeskIndex] + "    " + DmPlayer.NickName
                           + " : " + endwalletList[(int)DmPlayer.DeskIndex] + "     "
                           + RightPlayer.NickName + " : " +
                           endwalletList[(int)RightPlayer.DeskIndex];
        }
        else
        {
            jiesumessage = GlobalClass.CurrentPlayer.NickName + " : " +
                           endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex] + "     玩家"
                           + (int)LeftPlayer.DeskDirection + " : " +
                           endwalletList[(int)LeftPlayer.DeskIndex] + "    玩家" +
                           (int)DmPlayer.DeskDirection
                           + " : " + endwalletList[(int)DmPlayer.DeskIndex] + "     玩家"
                           + (int)RightPlayer.DeskDirection + " : " +
                           endwalletList[(int)RightPlayer.DeskIndex];
        }

        PublicChat.AddPublicJiesuanMessage(jiesumessage);

        int winindex = (int)msg.wDeskStation;

        int loseindex = (int)msg.lDeskStation;

        minggang.AddRange(CharArrayToByteList(msg.mingGangNum.ToCharArray()));
        Debug.Log("======hu.mingGangNum===========" + msg.mingGangNum);
        angang.AddRange(CharArrayToByteList(msg.anGangNum.ToCharArray()));
        Debug.Log("======hu.anGangNum===========" + msg.anGangNum);
        int qiangHu = msg.qiangGangHu;
        ShowAnGangNum(msg.anGangListStr);

        WinDeskindex = winindex;

        DeskDircetion direction = getPlayerDirection(winindex);
        KouTingQiPai(direction);
        EnableTimer();
        SetAllButtonEnable();
        // The hint here is always "zimo" at the winner's side, with no choice based on the last
        // discard.
        StartCoroutine(LanPaiTishiFlash("zimo", direction));
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["tinghu"]);
        // Background music is stopped here whether or not HumanSound is on.
        BGMusicObject.audio.Stop();
        if (ConstString.HumanSound)
        {
            PlayerAction action = PlayerAction.自摸;
            PlayerActionSound(action, winindex);
            BGMusicObject.audio.Stop();
        }

        // This is set after the hint and sounds have started, so it does not affect the hint
        // choice made above.
        LastOutPlayerDeskIndex = (int)GlobalClass.CurrentPlayer.DeskIndex;

        // ZiMoTeXiao gets the same hand list and laiZi tile objects that GameOver receives below.
        StartCoroutine(ZiMoTeXiao(direction,shouPaiList, hupai, winindex));
        StartCoroutine(FanPai(winindex, 3));


        // tingflag picks GameOver's delay argument. It is true when the winner's side is in ting
        // state; for the right, opposite and left sides that side must also not be piaoting, while
        // the local side checks IsTingPaiIng alone. Example: winner on the right with
        // RightPlayerTingPai true and rightPlayerPiaoTing false gives 7; with piaoting true it
        // gives 5.
        bool tingflag = false;
        // When no side is in ting state, the switch is skipped and the flag stays false.
        if (IsTingPaiIng || DmPlayerTingPai || LeftPlayerTingPai || RightPlayerTingPai)
        { 
            switch (direction)
            {
                case DeskDircetion.当前:
                    if (IsTingPaiIng)
                    {
                        tingflag = true;
                    }

                    break;
                case DeskDircetion.右边:
                    if (RightPlayerTingPai && !rightPlayerPiaoTing)
                    {
                        tingflag = true;
                    }

                    break;
                case DeskDircetion.对面:

                    if (DmPlayerTingPai && !DmPlayerPiaoTing)
                    {
                        tingflag = true;
                    }
                    break;
                case DeskDircetion.左边:

                    if (LeftPlayerTingPai && !leftPlayerPiaoTing)
                    {
                        tingflag = true;
                    }
                    break;
            }
        }
        if (tingflag)
        {
            StartCoroutine(GameOver(shouPaiList, lanPaiList, hupai, winindex, loseindex, 7, true));
        }
        else
        {
            StartCoroutine(GameOver(shouPaiList, lanPaiList, hupai, winindex, loseindex, 5, true));
        }

        foreach (var itr in PlayerInfoObject.Values)
        {
            itr.SetActive(false);
        }

    }

///<summary>
    /// 一圈结束
    /// </summary>
    /// <param name="message"></param>
    public void CircleEnd(object message)
    {
        // Marks the circle as ended before decoding, then copies each seat's totals into its own
        // list. Each list gets seven values in a fixed order: crank, wlchip, wlwallet, exper,
        // lottery, level and deskStation, all from index i. Every array therefore needs at least
        // four entries.
        IsCircleEnd = true;

        YbmjDataClass.CircleEnd msg = DataParse.AnalysisData<YbmjDataClass.CircleEnd>((byte[])message);

        // New lists replace the old ones rather than clearing them, so any reference taken earlier
        // keeps the previous circle's values.
        FirstPlayer = new List<int>();
        SecondPlayer = new List<int>();
        ThirdPlayer = new List<int>();
        ForthPlayer = new List<int>();
        // The switch only routes index 0 to FirstPlayer, 1 to SecondPlayer, 2 to ThirdPlayer and 3
        // to ForthPlayer.
        for (int i = 0; i < 4; i++)
        {
            switch (i)
            {
                case 0:

                    FirstPlayer.Add(msg.crank[i]);
                    FirstPlayer.Add(msg.wlchip[i]);
                    FirstPlayer.Add(msg.wlwallet[i]);
                    FirstPlayer.Add(msg.exper[i]);
                    FirstPlayer.Add(msg.lottery[i]);
                    FirstPlayer.Add(msg.level[i]);
                    FirstPlayer.Add(msg.deskStation[i]);

                    break;

                case 1:
                    SecondPlayer.Add(msg.crank[i]);
                    SecondPlayer.Add(msg.wlchip[i]);
                    SecondPlayer.Add(msg.wlwallet[i]);
                    SecondPlayer.Add(msg.exper[i]);
                    SecondPlayer.Add(msg.lottery[i]);
                    SecondPlayer.Add(msg.level[i]);
                    SecondPlayer.Add(msg.deskStation[i]);
                    break;

                case 2:

                    ThirdPlayer.Add(msg.crank[i]);
                    ThirdPlayer.Add(msg.wlchip[i]);
                    ThirdPlayer.Add(msg.wlwallet[i]);
                    ThirdPlayer.Add(msg.exper[i]);
                    ThirdPlayer.Add(msg.lottery[i]);
                    ThirdPlayer.Add(msg.level[i]);
                    ThirdPlayer.Add(msg.deskStation[i]);
                    break;

                case 3:
                    ForthPlayer.Add(msg.crank[i]);
                    ForthPlayer.Add(msg.wlchip[i]);
                    ForthPlayer.Add(msg.wlwallet[i]);
                    ForthPlayer.Add(msg.exper[i]);
                    ForthPlayer.Add(msg.lottery[i]);
                    ForthPlayer.Add(msg.level[i]);
                    ForthPlayer.Add(msg.deskStation[i]);
                    break;
            }
        }
    }


    /// <summary>
    /// 断线重连
    /// </summary>
    /// <param name="message"></param>
    //1、这里是断线重连状态，分为玩家在等待设置中退出或者玩家发牌过程中和出牌过程中退出这个比较复杂，需要区别对待。
    //2、当断线退出，返回来重连的时候根据gamestatus判断
    public void RecomeInfo(object message)//这个好比“模子”一样：这里是：断线重连时服务端把信息交()出来，然后客户端从这里取出信息
    {
        // Decodes the reconnect snapshot and branches on gamestatus. Values 0 and 5 rebuild the
        // seats as a waiting table; any other value rebuilds a game in progress from the snapshot
        // strings and ends in SetGameState. Both paths then run the shared lighting, hand skin,
        // colour and effect calls.
        YbmjDataClass.ReconnectInfo msg = DataParse.AnalysisData<YbmjDataClass.ReconnectInfo>((byte[])message);

		Common.Log("===========================断线重连状态：" + msg.gamestatus);

        // The reconnect flag is cleared before the rest of the snapshot is read.
        GlobalClass.IsReconnect = false;

        Debug.Log("XXXX currenPlayIndex:" + msg.currenPlayIndex + "_gamestatus:" + msg.gamestatus
            + " _shaizi:" + msg.shaizi
            + " _waittime" + msg.waittime + " _leftnum" + msg.leftnum + " _lastmj:" + msg.lastmj +
            " _myDeskIndex:" + msg.myDeskIndex +
            " _liancount:" + msg.liancount +
            " _eastIndex:" + msg.eastIndex +
            " _zhuangIndex" + msg.zhuangIndex + " _mymjs:"
            + msg.mymjs + " _outmjs:"
            + msg.outmjs + " _lanpaimjs:"
            + msg.lanpaimjs + " _lanpais:"
            + msg.lanpais + "========msg.spcounts" + msg.spcounts 
            + "msg.istings " + msg.istings + "msg.ispiaoting" +  msg.ispiaoting 
            + "----==");

        int gamestate = msg.gamestatus;

        int myindex = msg.myDeskIndex;

        if (gamestate == 0 || gamestate == 5)
        {
            gameStatus = GameStatus.Waiting;

            // Seat and direction are set before AddUserInfo, so the local player is placed by its
            // own index. When bGameReConnect is true, the local player is not added again.
            GlobalClass.CurrentPlayer.DeskIndex = (DeskPosition)myindex;

            GlobalClass.CurrentPlayer.DeskDirection = getPlayerDirection(myindex);
            if (!bGameReConnect)
            {
                AddUserInfo(GlobalClass.CurrentPlayer);
            }

            // The if-chain adds deskinfo.UserList[i] for every seat but the local one, so UserList
            // must hold four entries indexed by seat.
            ClientDeskInfo deskinfo = GlobalClass.RoomDeskList[GlobalClass.Src_DeskNum];
            for (int i = 0; i < 4; i++)
            {
                if (i == myindex)
                {
                    continue;
                }

                if (i == 0)
                {
                    AddUserInfo(deskinfo.UserList[0]);
                }
                else if (i == 1)
                {
                    AddUserInfo(deskinfo.UserList[1]);
                }
                else if (i == 2)
                {
                    AddUserInfo(deskinfo.UserList[2]);
                }
                else if (i == 3)
                {
                    AddUserInfo(deskinfo.UserList[3]);
                }
            }
            // The continue button appears after 0.7 seconds except in IsYiQuanSai mode.
            if (!GlobalClass.IsYiQuanSai)
            {
                StartCoroutine(ContinueButton(0.7f));
            }
        }
        else
        {
            gameStatus = GameStatus.Gameing;

            //当前玩家索引
            OutCardIndex = (int)msg.currenPlayIndex;

            // CanOutCard is set true only when the current seat is the local one; otherwise it
            // keeps its previous value.
            if (OutCardIndex == (int)GlobalClass.CurrentPlayer.DeskIndex)
            {
                CanOutCard = true;
            }

            // The seat before the current one is taken as last discarder, wrapping 0 to 3. Current
            // index 0 gives -1, which is reset to 3; index 2 gives 1.
            LastOutPlayerDeskIndex = OutCardIndex - 1;

            if (LastOutPlayerDeskIndex < 0)
            {
                LastOutPlayerDeskIndex = 3;
            }

            //摇的骰子是几

            ShaiZiNum = (int)msg.shaizi;

            //剩余时间
            int waittime = msg.waittime;

            //剩余牌墙牌数
            PaiQiangNum = (int)msg.leftnum;

            // lian stays 0 unless IsYiQuanSai is set, and it is passed to SetGameState at the end.
            int lian = 0;

            //连赢次数
            if (GlobalClass.IsYiQuanSai)
            {
                lian = (int)msg.liancount;
            }
            //最后出牌者打出的牌
            LastPlayerOutMj = new MaJiang((int)msg.lastmj);

            //东家索引

            EastDeskIndex = msg.eastIndex;

            //庄家索引
            ZhuangJiaIndex = (int)msg.zhuangIndex;


            //自己的牌
            string mystr = msg.mymjs;

            //所有玩家的出牌
            string[] outpaistr = new string[4];

            // outmjs is stripped of NUL padding and whitespace, split into entries on '|', and
            // each entry split on ':' into a seat number and its discard string. Example:
            // "0:aa|2:bb" fills slots 0 and 2 and leaves 1 and 3 null. int.Parse throws if a seat
            // field is not a number.
            string[] temp = new string(msg.outmjs.ToCharArray()).Trim('\0').Trim().Split('|');

            for (int i = 0; i < temp.Length; i++)
            {
                if (temp[i].Length > 0)
                {
                    string[] temp1 = temp[i].Split(':');
                    outpaistr[int.Parse(temp1[0])] = temp1[1];
                }
            }

            //所有玩家的兰牌/歪牌
            string[] lanpaistr = new string[4];

            // Same format as outmjs, but an entry whose seat field is empty is skipped instead of
            // parsed.
            string[] templan = new string(msg.lanpaimjs.ToCharArray()).Trim('\0').Trim()
                .Split('|');

            for (int i = 0; i < templan.Length; i++)
            {
                if (templan[i].Length > 0)
                {
                    string[] temp1 = templan[i].Split(':');
                    if (temp1[0].Length > 0)
                    {
                        lanpaistr[int.Parse(temp1[0])] = temp1[1];
                    }
                }
            }

            Debug.Log("== StringToIntList(msg.istings)[myDeskIndex]==" +
                      StringToIntList(msg.istings)[(int)myindex]);
            // istings must parse to at least myindex plus one values; a value of 1 at the local
            // seat marks ting.
            IsTingPaiIng = (StringToIntList(msg.istings)[(int)myindex] == 1);
            Debug.Log("==============111111=============断线重连状态：" + msg.gamestatus + "===IsTingPaiIng===" + IsTingPaiIng);
            // PiaoTingIngType changes only when the local value is not -1. Otherwise it keeps
            // whatever it held, and the check below reads that kept value.
            if (StringToIntList(msg.ispiaoting)[(int)myindex] != -1) //断线重连值255为没有飘听，为0表示玩家暴牌飘听
            {
                PiaoTingIngType = StringToIntList(msg.ispiaoting)[(int)myindex];
                Debug.Log("==============2222222222=============断线重连状态：" + msg.gamestatus);
            }
            Debug.Log("========StringToIntList(msg.ispiaoting)[myDeskIndex]=================" + StringToIntList(msg.ispiaoting)[(int)myindex] +
			          "========StringToIntList(msg.ispiaoting)[myDeskIndex] ===========" + StringToIntList(msg.ispiaoting)[(int)myindex]);
            // Either ting state turns on IsTuoGuanIng and sets the local side's KouTingHelp2 to
            // false and KouTingHelp to 2. The same pair is set for the other sides further down.
            if (IsTingPaiIng ||PiaoTingIngType!=-1)
            {
                IsTuoGuanIng = true;
                KouTingHelp2[(int) DeskDircetion.当前] = false;
                KouTingHelp[(int)DeskDircetion.当前] = 2;
            }
            //我方兰牌
            Dictionary<int, int> lianpai = new Dictionary<int, int>();

            //所有玩家的兰牌/歪牌
            string[] Otherlanpaistr = new string[4];


            // lanpais uses '%' between seats and ':' after the seat number; each seat's part is
            // later split on '|'.
            string[] temp2 = new string(msg.lanpais.ToCharArray()).Trim('\0').Trim().Split('%');

            for (int i = 0; i < temp2.Length; i++)
            {
                if (temp2[i].Length > 0)
                {
                    string[] temp1 = temp2[i].Split(':');

                    if (temp1[0].Length > 0)
                    {
                        Otherlanpaistr[int.Parse(temp1[0])] = temp1[1];
                    }

                }
            }

            // For the local seat, any non-empty part is parsed. Each '|' item gives a key from its
            // first two characters and a value from the character at index 3, so "23,1" maps 23 to
            // 1. A repeated key keeps its first value, and an item shorter than four characters
            // makes Substring throw.
            if (Otherlanpaistr[myindex].Length > 0)
            {
                string[] temp3 = Otherlanpaistr[myindex].Split('|');

                foreach (string itr in temp3)
                {
                    if (itr.Length > 0)
                    {
                        if (!lianpai.ContainsKey(int.Parse(itr.Substring(0, 2))))
                        {
                            lianpai.Add(int.Parse(itr.Substring(0, 2)), int.Parse(itr.Substring(3, 1)));
                        }
                    }
                }
            }

            // lanpaiIndex maps seat numbers to names as seat:name items joined by '|'.
            // Dictionary.Add throws on a repeated seat, and an item without ':' throws when
            // pair[1] is read.
            string lanpaiword = msg.lanpaiIndex;

            Dictionary<int, string> wipaiIndex = new Dictionary<int, string>();
            if (!string.IsNullOrEmpty(lanpaiword))
            {
                string[] temp4 = lanpaiword.Split('|');
                if (temp4.Length > 0)
                {
                    foreach (var i in temp4)
                    {
                        string[] pair = i.Split(':');
                        wipaiIndex.Add(int.Parse(pair[0]), pair[1]);
                    }
                }
            }

            GlobalClass.CurrentPlayer.IsReady = true;

            GlobalClass.CurrentPlayer.DeskIndex = (DeskPosition)myindex;

            GlobalClass.CurrentPlayer.DeskDirection = getPlayerDirection(myindex);
            if (!bGameReConnect)
            {
                AddUserInfo(GlobalClass.CurrentPlayer);
            }
            string lanpainame = string.Empty;
            if (wipaiIndex.ContainsKey((int)GlobalClass.CurrentPlayer.DeskIndex))
            {
                lanpainame = wipaiIndex[(int)GlobalClass.CurrentPlayer.DeskIndex];
            }
            // The local side is restored in this order: discards, then the hand from mymjs, then
            // melds using the lianpai map built above. Other seats get a tile count instead of
            // their tiles.
            RecovertOutPai(DeskDircetion.当前, outpaistr[myindex], lanpainame);

            RecoverMyShouPai(mystr);

            JieXiLanPai(lanpaistr[myindex], DeskDircetion.当前, (int)GlobalClass.CurrentPlayer.DeskIndex, lianpai);

            // A local piaoting value other than -1 starts MianPianAnimation for the local side,
            // passing that value.
            if (StringToIntList(msg.ispiaoting)[(int)myindex] != -1) //断线重连值255为没有飘听，为0表示玩家暴牌飘听
            {
                StartCoroutine(MianPianAnimation(getPlayerDirection((int)myindex), 0.1f, StringToIntList(msg.ispiaoting)[(int)myindex]));
            }
            //除了我方私有信息，其他的公有广播
            ClientDeskInfo deskinfo = GlobalClass.RoomDeskList[GlobalClass.Src_DeskNum];

            // For each other seat the loop adds the user and restores its discards, with its
            // lanpaiIndex name if any. It then shows its hand from the spcounts tile count,
            // rebuilds its melds and applies its ting state.
            for (int i = 0; i < 4; i++)
            {
                if (i == myindex)
                {
                    continue;
                }

                if (i == 0)
                {
                    AddUserInfo(deskinfo.UserList[0]);
                }
                else if (i == 1)
                {
                    AddUserInfo(deskinfo.UserList[1]);
                }
                else if (i == 2)
                {
                    AddUserInfo(deskinfo.UserList[2]);
                }
                else if (i == 3)
                {
                    AddUserInfo(deskinfo.UserList[3]);
                }

                int count = StringToIntList(msg.spcounts)[i];

                Debug.Log("========shouPaiCount===========" + count);

                DeskDircetion direction = getPlayerDirection(i);

                string lanpainame2 = string.Empty;
                if (wipaiIndex.ContainsKey(i))
                {
                    lanpainame2 = wipaiIndex[i];
                }

                RecovertOutPai(direction, outpaistr[i], lanpainame2);

                RecoverShouPai(count, direction);

                // lianpai is reused from the local seat, so it is cleared before each seat is
                // parsed.
                lianpai.Clear();

                // Other seats need more than two characters here, while the local seat needed only
                // one. A seat absent from lanpais leaves a null slot, which throws at Length.
                if (Otherlanpaistr[i].Length > 2)
                {
                    string[] temp3 = Otherlanpaistr[i].Split('|');

                    foreach (string itr in temp3)
                    {
                        if (itr.Length > 0)
                        {
                            if (!lianpai.ContainsKey(int.Parse(itr.Substring(0, 2))))
                            {
                                lianpai.Add(int.Parse(itr.Substring(0, 2)), int.Parse(itr.Substring(3, 1)));
                            }
                        }
                    }

                }

                JieXiLanPai(lanpaistr[i], direction, i, lianpai);

                Debug.Log("=====================StringToIntList(msg.ispiaoting)[i]============="
                                 + i + "wei" + StringToIntList(msg.ispiaoting)[i]);

                // Piaoting is applied first, through SetPlayerTing with false and the value, then
                // plain ting through the one-argument SetPlayerTing. A seat can receive both
                // calls.
                if (StringToIntList(msg.istings)[i] == 1 || StringToIntList(msg.ispiaoting)[i] != -1)
                {
                    //抓取听牌信息

                    if (StringToIntList(msg.ispiaoting)[i] != -1) //断线重连值255为没有飘听，为0表示玩家暴牌飘听
                    {
                        SetPlayerTing(direction, false, StringToIntList(msg.ispiaoting)[(int)i]);
                        StartCoroutine(MianPianAnimation(
                            getPlayerDirection((int) i), 0.1f, StringToIntList(msg.ispiaoting)[(int) i]));

                    }

                    if (StringToIntList(msg.istings)[i] == 1)
                    {
                        SetPlayerTing(direction);
                    }
                    // For a ting or piaoting side, the KouTing pair is set and every hand tile of
                    // that side gets a fixed Y rotation: 90 degrees right, 180 opposite, 270 left.
                    // The local case does nothing because it was handled above.
                    switch (direction)
                    {
                        case DeskDircetion.当前:
                            break;
                        case DeskDircetion.右边:
                            KouTingHelp2[(int)DeskDircetion.右边] = false;
                            KouTingHelp[(int)DeskDircetion.右边] = 2;
                            MyRotation.eulerAngles = new Vector3(0, 90, 0);
                            foreach (GameObject itr in RightShouPai)
                            {
                                itr.transform.rotation = MyRotation;
                            }
                            break;
                        case DeskDircetion.对面:
                            KouTingHelp2[(int)DeskDircetion.对面] = false;
                            KouTingHelp[(int)DeskDircetion.对面] = 2;
                            MyRotation.eulerAngles = new Vector3(0, 180, 0);
                            foreach (GameObject itr in DmShouPai)
                            {
                                itr.transform.rotation = MyRotation;
                            }
                            break;
                        case DeskDircetion.左边:
                            KouTingHelp2[(int)DeskDircetion.左边] = false;
                            KouTingHelp[(int)DeskDircetion.左边] = 2;
                            MyRotation.eulerAngles = new Vector3(0, 270, 0);
                            foreach (GameObject itr in LeftShouPai)
                            {
                                itr.transform.rotation = MyRotation;
                            }
                            break;
                    }
                }
            }

            // ZhuangjiaUser is looked up only after all users have been added. RecoverPaiQaing and
            // SetGameState come last so they see the restored table.
            ZhuangjiaUser = GetUserByDeskIndex(ZhuangJiaIndex);

            RecoverPaiQaing();

            SetGameState(gamestate, waittime, lian);
        }

        // All four seats are lit in both branches.
        for (int i = 0; i < 4; i++)
        {
            LightColor(i, true);
        }

        if (ConstString.ThreeDhand)
        {
            ShowHandSkin();
        }

        StartCoroutine(RecoverNormalColor(0));

        Firework(false);

        StartCoroutine(HongDianJiaBei(2));

        // Reset last, so the bGameReConnect checks earlier in this call still see its incoming
        // value.
        bGameReConnect = false;
    }

    public void RecomeFail(object message)
    {

        // A failed reconnect logs and leaves through ProcessQuit, which receives ShowExitDiag by
        // reference and may change it.
        Common.Log("断线重连失败==================");
        ProcessQuit(ref ShowExitDiag, "YbmjRoom", false);

    }

}
