/*
 * Handles the play phase of a three-seat card table on the client. It decodes server messages for
 * plays, passes, settlement and reconnection, and sends bids, doubling choices, plays and passes
 * back through SendData. GetDirection turns server seat numbers into 当前, 右边 or 左边, and that
 * direction picks which out-card area, draw coroutine and player record a play updates. The most
 * recent real play is held in LastPlayerOutPai: ChuPaiResult replaces it, a pass leaves it
 * unchanged, a leading turn clears it, and the play, tip and trustee handlers read it. Local plays
 * are only sent, and the hand and table change when the server's reply reaches ChuPaiResult.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public partial class DDZ_Main : GameParent
{
    /// <summary>
    /// 出牌操作
    /// </summary>
    /// <param name="message"></param>
    public void ChuPaiResult(object message)
    {

        // sex is filled from the seat that made the play and later picks between the b-prefixed
        // clips (true) and the g-prefixed clips (false).
        bool sex = false;
        DDZDataClass.ST_GiveCards SG = DataParse.AnalysisData<DDZDataClass.ST_GiveCards>((byte[])message);
        // The server seat number becomes a table direction first, because every branch below picks
        // its out-card area and player by direction; TimerStop runs for that seat on both plays
        // and passes.
        DeskDircetion dir = GetDirection(SG.station);
        TimerStop(dir);
        // A card count of zero or less is a pass, which is exactly what RequestBuChuPai sends.
        // This branch clears that seat's out-card area, plays a pass clip and records the pass. It
        // then returns without touching LastPlayerOutPai, so the next player still has to beat the
        // last real play.
        if (SG.byCardsCount <= 0)
        {
            switch (dir)
            {
                case DeskDircetion.当前:
                    UninstallObjects(SelfOutCardsParent);
                    SetButtonEnable(Buttons["bt_ChuPai"], false);
                    sex = GlobalClass.CurrentPlayer.Sex;
                    break;
                case DeskDircetion.右边:
                    UninstallObjects(RightOutCardsParent);
                    sex = RightPlayer.Sex;
                    break;
                case DeskDircetion.左边:
                    UninstallObjects(LeftOutCardsParent);
                    sex = LeftPlayer.Sex;
                    break;
            }
            int RandomNum = 0;
            // Unity's integer Random.Range excludes the upper bound, so RandomNum is 1 or 2 and
            // picks one of two pass clips for the chosen voice.
            RandomNum = UnityEngine.Random.Range(1, 3);
            if (sex)
                MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_bPass" + RandomNum] as AudioClip);
            else
                MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_gPass" + RandomNum] as AudioClip);
            StartCoroutine(BuChuTip(dir));
            // A pass is still logged in SYLCards, as an entry holding only the seat index and no
            // cards.
            ShangYILun TempSylc = new ShangYILun();
            TempSylc.DeskIndex = SG.station;
            SYLCards.Add(TempSylc);
            return;
        }

        // LastPlayerOutPai is rebuilt from only the first byCardsCount bytes of byCards, so any
        // bytes past that count are ignored.
        LastPlayerOutPai.Clear();
        for (int i = 0; i < SG.byCardsCount; i++)
        {
            LastPlayerOutPai.Add(new Card(SG.byCards[i]));
        }
        DdzRule.CardPatterns patterns = DdzRule.GetPatterns(LastPlayerOutPai);
        // Each bomb or king bomb doubles BeiShu and refreshes the times_num label; a multiplier of
        // 3 becomes 6 after one bomb and 12 after a second.
        if (patterns == DdzRule.CardPatterns.Bomb || patterns == DdzRule.CardPatterns.King_bomb)
        {
            BeiShu *= 2;
            DiPaiKuangObjects["times_num"].GetComponent<SpriteText>().Text = BeiShu.ToString();
        }
        // Every real play is appended to SYLCards as its own copy of the cards plus the seat
        // index. The entry therefore keeps its cards after LastPlayerOutPai is cleared or rebuilt.
        ShangYILun SYLC = new ShangYILun();
        SYLC.ShangYILunCards.AddRange(LastPlayerOutPai);
        SYLC.DeskIndex = SG.station;
        SYLCards.Add(SYLC);
        // Each direction clears its old out-card area before its draw coroutine starts, so the
        // previous play does not stay under the new one. The local seat updates through
        // MyChuPaiResult. The side seats go through LeftOrRightChuPaiResult, with 1 for 右边 and 2
        // for 左边, and also start PlaySound with their PaiBei list.
        switch (dir)
        {
            case DeskDircetion.当前:
                SetButtonEnable(Buttons["bt_ChuPai"], false);
                UninstallObjects(SelfOutCardsParent);
                StartCoroutine(DrawSelfOutCards(LastPlayerOutPai, patterns, dir));
                MyChuPaiResult(LastPlayerOutPai);
                sex = GlobalClass.CurrentPlayer.Sex;
                break;
            case DeskDircetion.右边:
                UninstallObjects(RightOutCardsParent);
                StartCoroutine(DrawRightOutCards(LastPlayerOutPai, patterns, dir));
                LeftOrRightChuPaiResult(LastPlayerOutPai, 1);
                StartCoroutine(PlaySound(RightPlayer, RightPaiBeiList));
                SetButtonEnable(Buttons["bt_ChuPai"], false);
                sex = RightPlayer.Sex;
                break;
            case DeskDircetion.左边:
                UninstallObjects(LeftOutCardsParent);
                StartCoroutine(DrawLeftOutCards(LastPlayerOutPai, patterns, dir));
                LeftOrRightChuPaiResult(LastPlayerOutPai, 2);
                StartCoroutine(PlaySound(LeftPlayer, LeftPaiBeiList));
                SetButtonEnable(Buttons["bt_ChuPai"], false);
                sex = LeftPlayer.Sex;
                break;
        }
        // The voice is chosen only after LastPlayerOutPai holds the new play, because
        // PlayOutCardVoice reads the pattern from that list. tempLastPlayerOutPai is cleared only
        // after the voice has compared against it.
        PlayOutCardVoice(sex, SG);
        tempLastPlayerOutPai.Clear();
    }
    public void ChuPaiError(object message)
    {
        DDZDataClass.ST_GiveCardsFail SGF = DataParse.AnalysisData<DDZDataClass.ST_GiveCardsFail>((byte[])message);
    }
    public void JieSuan(object message)
    {
        Common.FlashWindow();
        DDZDataClass.ST_GameResult R = DataParse.AnalysisData<DDZDataClass.ST_GameResult>((byte[])message);
        // The three seat index fields are refreshed from the player records before the settlement
        // coroutine starts, so JieSuanAction works with the current seating.
        SelfPlayerIndex = (int)GlobalClass.CurrentPlayer.DeskIndex;
        RightPlayerIndex = (int)RightPlayer.DeskIndex;
        LeftPlayerIndex = (int)LeftPlayer.DeskIndex;

        StartCoroutine(JieSuanAction(R));
    }
    public void ReConnectHuifu(object message)
    {
        DDZDataClass.ST_GameRestoreData R = DataParse.AnalysisData<DDZDataClass.ST_GameRestoreData>((byte[])message);
        DataRecoverry(R);
    }
    /// <summary>
    /// Fen is the bid from the bid buttons: 1, 2 or 3, or 0 from button_bujiao. Bids, doubling
    /// choices and plays all go out through SendData with first code 302, and second codes 150, 151
    /// and 152 respectively.
    /// </summary>
    public void RequestJiaoFen(byte Fen)
    {
        DDZDataClass.ST_Common SC;
        SC = new DDZDataClass.ST_Common();
        SC.station = (short)GlobalClass.CurrentPlayer.DeskIndex;
        SC.flag = Fen;
        SendData<DDZDataClass.ST_Common>(SC, 302, 150);
    }
    /// <summary>
    /// jiaBei is 1 from button_jiabei and 0 from button_fangqi.
    /// </summary>
    public void RequestJiaBei(byte jiaBei)
    {
        DDZDataClass.ST_Common SC;
        SC = new DDZDataClass.ST_Common();
        SC.flag = jiaBei;
        SendData<DDZDataClass.ST_Common>(SC, 302, 151);
    }
    public void RequestChuPai(DDZDataClass.ST_GiveCards Sgc)
    {
        SendData<DDZDataClass.ST_GiveCards>(Sgc, 302, 152);
    }
    /// <summary>
    /// A pass is sent as a ST_GiveCards with byCardsCount 0 and no card array. The server's echo of
    /// it lands in the pass branch of ChuPaiResult.
    /// </summary>
    public void RequestBuChuPai()
    {
        DDZDataClass.ST_GiveCards SG;
        SG = new DDZDataClass.ST_GiveCards();
        SG.station = (short)(int)GlobalClass.CurrentPlayer.DeskIndex;
        SG.byCardsCount = 0;
        RequestChuPai(SG);
    }
    /// <summary>
    /// First plays one of three generic card clips, since Random.Range(1, 4) gives 1 to 3. It then
    /// plays a voice clip chosen by the pattern and the player's sex. Single, Pair and Three append
    /// the first card byte modulo 16 to the clip name, so a first byte of 35 gives suffix 3.
    /// </summary>
    public void PlayOutCardVoice(bool UserSex, DDZDataClass.ST_GiveCards SG)
    {
        int RandomNumber = UnityEngine.Random.Range(1, 4);
        MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["Chupai" + RandomNumber.ToString()] as AudioClip);
        // The pattern is recomputed from LastPlayerOutPai, so this must run after that list holds
        // the play; SG supplies only the first card and the count.
        DdzRule.CardPatterns patterns = DdzRule.GetPatterns(LastPlayerOutPai);
        if (UserSex)
        {
            switch (patterns)
            {
                case DdzRule.CardPatterns.None:
                    break;

                case DdzRule.CardPatterns.Single:
                    MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_b" + SG.byCards[0] % 16] as AudioClip);
                    break;

                case DdzRule.CardPatterns.Pair:
                    MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_bDou" + SG.byCards[0] % 16] as AudioClip);
                    break;


                // Combination patterns compare against the pattern of tempLastPlayerOutPai. None
                // plays the named clip for this pattern, and the same pattern plays the Guanshang
                // clip. Any other pattern adds no voice clip beyond the generic one.
                case DdzRule.CardPatterns.Sister:
                    if (DdzRule.GetPatterns(tempLastPlayerOutPai) == DdzRule.CardPatterns.None)
                        MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_bS"] as AudioClip);
                    else if (DdzRule.GetPatterns(tempLastPlayerOutPai) == DdzRule.CardPatterns.Sister)
                    {
                        MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_bGuanshang"] as AudioClip);
                    }
                    break;

                case DdzRule.CardPatterns.Pairs:
                    if (DdzRule.GetPatterns(tempLastPlayerOutPai) == DdzRule.CardPatterns.None)
                        MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_bDouS"] as AudioClip);
                    else if (DdzRule.GetPatterns(tempLastPlayerOutPai) == DdzRule.CardPatterns.Pairs)
                    {
                        MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_bGuanshang"] as AudioClip);
                    }
                    break;

                case DdzRule.CardPatterns.Three:
                    MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_bThr" + SG.byCards[0] % 16] as AudioClip);
                    break;

                case DdzRule.CardPatterns.Three_one:
                    if (DdzRule.GetPatterns(tempLastPlayerOutPai) == DdzRule.CardPatterns.None)
                        MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_b3D1"] as AudioClip);
                    else if (DdzRule.GetPatterns(tempLastPlayerOutPai) == DdzRule.CardPatterns.Three_one)
                    {
                        MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_bGuanshang"] as AudioClip);
                    }
                    break;

                case DdzRule.CardPatterns.Three_pair:
                    if (DdzRule.GetPatterns(tempLastPlayerOutPai) == DdzRule.CardPatterns.None)
                        MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_b3D2"] as AudioClip);
                    else if (DdzRule.GetPatterns(tempLastPlayerOutPai) == DdzRule.CardPatterns.Three_pair)
                    {
                        MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_bGuanshang"] as AudioClip);
                    }
                    break;

                // Threes, like None, plays only the generic clip.
                case DdzRule.CardPatterns.Threes:
                    break;

                case DdzRule.CardPatterns.Plane:
                    MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_bPlane"] as AudioClip);
                    break;

                case DdzRule.CardPatterns.Four_two:
                    if (DdzRule.GetPatterns(tempLastPlayerOutPai) == DdzRule.CardPatterns.None)
                    {
                        // Four_two picks its clip by card count: six cards or fewer plays 4d2, and
                        // more plays 4d2d, so an eight-card play chooses 4d2d.
                        if (SG.byCardsCount <= 6)
                            MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_b4d2"] as AudioClip);
                        else
                            MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_b4d2d"] as AudioClip);
                    }
                    else if (DdzRule.GetPatterns(tempLastPlayerOutPai) == DdzRule.CardPatterns.Four_two)
                    {
                        MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_bGuanshang"] as AudioClip);
                    }
                    break;

                case DdzRule.CardPatterns.Bomb:
                    MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_bBomb"] as AudioClip);
                    break;

                case DdzRule.CardPatterns.King_bomb:
                    MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_bHuojian"] as AudioClip);
                    break;
            }
        }
        else
        {
            // This branch mirrors the one above case by case, using g-prefixed clip names.
            switch (patterns)
            {
                case DdzRule.CardPatterns.None:
                    break;

                case DdzRule.CardPatterns.Single:
                    MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_g" + SG.byCards[0] % 16] as AudioClip);
                    break;

                case DdzRule.CardPatterns.Pair:
                    MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_gDou" + SG.byCards[0] % 16] as AudioClip);
                    break;


                case DdzRule.CardPatterns.Sister:
                    if (DdzRule.GetPatterns(tempLastPlayerOutPai) == DdzRule.CardPatterns.None)
                        MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_gS"] as AudioClip);
                    else if (DdzRule.GetPatterns(tempLastPlayerOutPai) == DdzRule.CardPatterns.Sister)
                    {
                        MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_gGuanshang"] as AudioClip);
                    }
                    break;

                case DdzRule.CardPatterns.Pairs:
                    if (DdzRule.GetPatterns(tempLastPlayerOutPai) == DdzRule.CardPatterns.None)
                        MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_gDouS"] as AudioClip);
                    else if (DdzRule.GetPatterns(tempLastPlayerOutPai) == DdzRule.CardPatterns.Pairs)
                    {
                        MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_gGuanshang"] as AudioClip);
                    }
                    break;

                case DdzRule.CardPatterns.Three:
                    MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_gThr" + SG.byCards[0] % 16] as AudioClip);
                    break;

                case DdzRule.CardPatterns.Three_one:
                    if (DdzRule.GetPatterns(tempLastPlayerOutPai) == DdzRule.CardPatterns.None)
                        MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_g3D1"] as AudioClip);
                    else if (DdzRule.GetPatterns(tempLastPlayerOutPai) == DdzRule.CardPatterns.Three_one)
                    {
                        MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_gGuanshang"] as AudioClip);
                    }
                    break;

                case DdzRule.CardPatterns.Three_pair:
                    if (DdzRule.GetPatterns(tempLastPlayerOutPai) == DdzRule.CardPatterns.None)
                        MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_g3D2"] as AudioClip);
                    else if (DdzRule.GetPatterns(tempLastPlayerOutPai) == DdzRule.CardPatterns.Three_pair)
                    {
                        MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_gGuanshang"] as AudioClip);
                    }
                    break;

                case DdzRule.CardPatterns.Threes:
                    break;

                case DdzRule.CardPatterns.Plane:
                    MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_gPlane"] as AudioClip);
                    break;

                case DdzRule.CardPatterns.Four_two:
                    if (DdzRule.GetPatterns(tempLastPlayerOutPai) == DdzRule.CardPatterns.None)
                    {
                        if (SG.byCardsCount <= 6)
                            MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_g4d2"] as AudioClip);
                        else
                            MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_g4d2d"] as AudioClip);
                    }
                    else if (DdzRule.GetPatterns(tempLastPlayerOutPai) == DdzRule.CardPatterns.Four_two)
                    {
                        MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_gGuanshang"] as AudioClip);
                    }
                    break;

                case DdzRule.CardPatterns.Bomb:
                    MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_gBomb"] as AudioClip);
                    break;

                case DdzRule.CardPatterns.King_bomb:
                    MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_gHuojian"] as AudioClip);
                    break;
            }
        }
    }

    protected override void LostConnectDeal()
    {
        // Losing the connection only clears the continue-game data here.
        ContinueGameDataClear();
    }

    /// <summary>
    /// The coroutine form waits the given seconds, then activates or deactivates the button
    /// together with all of its children. The click handlers start it with 0 seconds.
    /// </summary>
    IEnumerator SetButtonEnable(GameObject button, bool enable, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        if (enable)
            button.SetActiveRecursively(true);
        else
            button.SetActiveRecursively(false);
    }
    /// <summary>
    /// SetActiveRecursively changes the button and every child, so enabling a panel also turns back
    /// on any child that an earlier call hid.
    /// </summary>
    void SetButtonEnable(GameObject button, bool enable)
    {
        if (enable)
            button.SetActiveRecursively(true);
        else
            button.SetActiveRecursively(false);
    }
    /// <summary>
    /// 显示叫分按钮
    /// </summary>
    /// <param name="Num"></param>
    void ShowJiaoFenButton(int Num)
    {
        // The whole bid panel is activated recursively first, which turns every child back on. The
        // lines after it then hide whatever does not apply, so reversing the order would leave
        // stale buttons visible.
        SetButtonEnable(Buttons["Button_jiaofen"], true);
        Buttons["button_1fenShow"].active = false;
        Buttons["button_2fenShow"].active = false;
        Buttons["button_3fenShow"].active = false;
        // Num 1 hides button_1fen and shows button_1fenShow. Num 2 also hides button_2fen, shows
        // button_2fenShow and leaves button_3fen available. Num 3 also hides button_3fen, which
        // has no Show counterpart.
        if (Num >= 1)
        {
            Buttons["button_1fen"].active = false;
            Buttons["button_1fenShow"].active = true;
        }
        if (Num >= 2)
        {
            Buttons["button_2fen"].active = false;
            Buttons["button_2fenShow"].active = true;
        }
        if (Num >= 3)
        {
            Buttons["button_3fen"].active = false;
        }

        // Each bid button sends its value, plays the confirm clip and hides the bid panel through
        // the zero-delay coroutine.
        Common.SetButtonEnable(Buttons["button_1fen"], delegate()
        {
            RequestJiaoFen(1);
            MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Ensure"] as AudioClip);
            StartCoroutine(SetButtonEnable(Buttons["Button_jiaofen"], false, 0f));
        }, true);//设置按钮事件
        Common.SetButtonEnable(Buttons["button_2fen"], delegate()
        {
            RequestJiaoFen(2);
            MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Ensure"] as AudioClip);
            StartCoroutine(SetButtonEnable(Buttons["Button_jiaofen"], false, 0f));
        }, true);//设置按钮事件
        Common.SetButtonEnable(Buttons["button_3fen"], delegate()
        {
            RequestJiaoFen(3);
            MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Ensure"] as AudioClip);
            StartCoroutine(SetButtonEnable(Buttons["Button_jiaofen"], false, 0f));
        }, true);//设置按钮事件
        Common.SetButtonEnable(Buttons["button_bujiao"], delegate()
        {
            RequestJiaoFen(0);
            MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Ensure"] as AudioClip);
            StartCoroutine(SetButtonEnable(Buttons["Button_jiaofen"], false, 0f));
        }, true);//设置按钮事件
    }
    /// <summary>
    /// 显示加倍按钮
    /// </summary>
    void ShowJiaBeiButton()
    {
        SetButtonEnable(Buttons["Button_Jiabei"], true);
        // Both handlers hide Button_Jiabei right after sending; only the give-up handler plays the
        // confirm clip.
        Common.SetButtonEnable(Buttons["button_jiabei"], delegate()
        {
            RequestJiaBei(1);
            SetButtonEnable(Buttons["Button_Jiabei"], false);
        }, true);//设置按钮事件

        Common.SetButtonEnable(Buttons["button_fangqi"], delegate()
        {
            MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Ensure"] as AudioClip);
            RequestJiaBei(0);
            SetButtonEnable(Buttons["Button_Jiabei"], false);
        }, true);//设置按钮事件

    }
    /// <summary>
    /// 显示出牌按钮
    /// </summary>
    /// <param name="flag">  1 首家出牌  0 跟牌</param>
    void ShowChuPaiButton(byte flag)
    {
        // bt_ChuPai is activated recursively and btn_fangqiShow is then hidden, so each turn
        // starts with the real pass button unless flag 1 swaps it below.
        SetButtonEnable(Buttons["bt_ChuPai"], true);
        Buttons["btn_fangqiShow"].active = false;
        Common.SetButtonEnable(Buttons["btn_chupai"], delegate()
        {
            MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Ensure"] as AudioClip);
            // A manual play resets AutoGivingCardCount before the selection is checked and sent.
            AutoGivingCardCount = 0;
            MyChuPaiAction(flag);
        }, true);

        // isTishi, tempCardList and hisp are locals captured by the tip handler and passed by ref.
        // Tips_Method can therefore keep its progress in them across repeated presses of btn_tishi
        // during this turn. They are read from LastPlayerOutPai before the leading case clears
        // that list.
        bool isTishi = false;
        List<Card> tempCardList = new List<Card>();
        tempCardList.AddRange(LastPlayerOutPai);
        DdzRule.CardPatterns hisp = DdzRule.GetPatterns(LastPlayerOutPai);
        Common.SetButtonEnable(Buttons["btn_tishi"], delegate()
        {
            MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Ensure"] as AudioClip);
            Tips_Method(ref hisp, ref tempCardList, ref isTishi, LastPlayerOutPai);
        }, true);
        // flag 1 means this seat leads. LastPlayerOutPai is cleared so that MyChuPaiAction and the
        // trustee handler see no play to beat, and the pass button is swapped for its Show
        // counterpart.
        if (flag == 1)
        {
            LastPlayerOutPai.Clear();
            Buttons["btn_fangqi"].active = false;
            Buttons["btn_fangqiShow"].active = true;
        }
        else
        {
            // Passing stops the local timer, lowers any raised cards, sends the pass and hides the
            // play panel.
            Common.SetButtonEnable(Buttons["btn_fangqi"], delegate()
            {
                TimerStop(DeskDircetion.当前);
                BuChuPai();
                RequestBuChuPai();
                StartCoroutine(SetButtonEnable(Buttons["bt_ChuPai"], false, 0f));
            }, true);
        }
    }
    /// <summary>
    /// 按下不出按钮 按钮由上家产生
    /// </summary>
    void BuChuPai()
    {
        // Every active card whose CardAction is raised is marked not raised and moved down, and
        // the raise count iCount goes back to 0.
        foreach (GameObject card in MyCardsDic.Values)
        {
            if (card.GetComponent<CardAction>() == null || !card.active) continue;
            CardAction CA = card.GetComponent<CardAction>();
            if (CA.isOut)
            {
                CA.isOut = false;
                CA.SetCardsDown();
            }
        }
        iCount = 0;
    }
    /// <summary>
    /// 右下角的按钮
    /// </summary>
    void RightBtn()
    {
        // Each press flips TuoGuan and sets CurrentRowIndex to 4 when turning off or 5 when
        // turning on. It also creates or destroys the tuoguan prefab instance and reports the
        // state with SendTrustee. Every handler except btn_yaoqing does nothing while
        // bOpenRightBut is false.
        Common.SetButtonEnable(RightButtons["btn_tuoguan"], delegate()
            {
                if (bOpenRightBut)
                {
                    ButtonRender buttonRender = RightButtons["btn_tuoguan"].GetComponent<ButtonRender>();
                    if (TuoGuan)
                    {
                        TuoGuan = false;
                        MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_AutoCancel"] as AudioClip);
                        buttonRender.CurrentRowIndex = 4;
                        if (TuoGuanObject != null) Destroy(TuoGuanObject);
                        TuoGuanObject = null;
                        SendTrustee(0);
                    }
                    else
                    {
                        TuoGuan = true;
                        MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Auto"] as AudioClip);
                        buttonRender.CurrentRowIndex = 5;
                        if (TuoGuanObject == null)
                        {
                            TuoGuanObject = (GameObject)Instantiate(AssetsLoader.DouDiZhuRes.Prefabs["tuoguan"] as GameObject);
                        }
                        SendTrustee(1);
                        // Turning trustee on during this seat's turn plays at once. With no play
                        // to beat, every card sharing the Level of the last card in MyListCards is
                        // sent, so three cards of that Level all go out together. Otherwise the
                        // tip logic raises a choice and MyChuPaiAction(0) checks and sends it, or
                        // returns if nothing was raised.
                        if (DdzRule.GetPatterns(LastPlayerOutPai) == DdzRule.CardPatterns.None && Buttons["bt_ChuPai"].active)
                        {
                            SetButtonEnable(Buttons["bt_ChuPai"], false);
                            var CS = MyListCards.FindAll(item => item.Level == MyListCards[MyListCards.Count - 1].Level);
                            var OsendCard = CS.Select((card) => card.ToByte()).ToArray();
                            DDZDataClass.ST_GiveCards sc = new DDZDataClass.ST_GiveCards();
                            sc.byCards = OsendCard;
                            sc.station = (short)GlobalClass.CurrentPlayer.DeskIndex;
                            sc.byCardsCount = (byte)sc.byCards.Length;
                            RequestChuPai(sc);
                            
                        }else if (Buttons["bt_ChuPai"].active)
                        {
                            bool isTishi = false;
                            List<Card> tempCardList = new List<Card>();
                            tempCardList.AddRange(LastPlayerOutPai);
                            DdzRule.CardPatterns hisp = DdzRule.GetPatterns(LastPlayerOutPai);
                            Tips_Method(ref hisp, ref tempCardList, ref isTishi, LastPlayerOutPai);
                            MyChuPaiAction(0);
                            
                        }
                    }
                    AutoGivingCardCount = 0;
                }
            }, true);
        // sort is captured by the handler and starts false, so the first press uses
        // Logic.SortCardByTypeNum and the next returns to MyListCards.Sort(), alternating after
        // that. An empty hand returns after the confirm clip, with no sort or redraw.
        bool sort = false;
        Common.SetButtonEnable(RightButtons["btn_paixu"], delegate()
        {
            if (bOpenRightBut)
            {
                MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Ensure"] as AudioClip);
                if (MyListCards.Count <= 0) return;
                if (sort)
                {
                    MyListCards.Sort();
                    sort = false;
                }
                else
                {
                    Logic logic = new Logic();
                    MyListCards = logic.SortCardByTypeNum(MyListCards);
                    sort = true;
                }
                ReDrawSelfCards(MyListCards);
            }
        }, true);
        Common.SetButtonEnable(RightButtons["btn_shangyilun"], delegate()
        {
            if (bOpenRightBut)
            {
                MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Ensure"] as AudioClip);
                
                 // bSYLOpen is cleared as the ShangYiLun coroutine starts, so further presses do
                 // nothing until it is set true again.
                 if (bSYLOpen)
                    {
                        StartCoroutine(ShangYiLun());
                        bSYLOpen = false;
                    }
            }
        }, true);

        Common.SetButtonEnable(RightButtons["btn_yaoqing"], delegate()
        {
            // The invite button ignores bOpenRightBut.
            MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Ensure"] as AudioClip);
            GameInvateShow.Invate();

        }, true);
    }
   

    /// <summary>
    /// Maps a server seat from 0 to 2 to a direction relative to the local seat: (self + 1) % 3 is
    /// 右边 and (self + 2) % 3 is 左边. With local seat 2, for example, seat 0 is 右边 and seat 1 is 左边.
    /// </summary>
    DeskDircetion GetDirection(int playIndex)//获取绝对方位
    {

        // While the local seat is still DeskPosition.Init, it is first filled in from the desk's
        // user list by matching UserID, skipping null entries.
        if (GlobalClass.CurrentPlayer.DeskIndex == DeskPosition.Init)
        {
            foreach (var UserInfo in GlobalClass.CurrenDeskInfo.UserList)
            {
                if (UserInfo == null) continue;
                if (UserInfo.UserID == GlobalClass.CurrentPlayer.UserID)
                    GlobalClass.CurrentPlayer.DeskIndex = UserInfo.DeskIndex;
            }
        }
        if ((int)GlobalClass.CurrentPlayer.DeskIndex == playIndex) return DeskDircetion.当前;
        switch ((int)GlobalClass.CurrentPlayer.DeskIndex)
        {
            case 0:
                if (playIndex == 1)
                    return DeskDircetion.右边;
                if (playIndex == 2)
                    return DeskDircetion.左边;
                break;
            case 1:
                if (playIndex == 0)
                    return DeskDircetion.左边;
                if (playIndex == 2)
                    return DeskDircetion.右边;
                break;
            case 2:
                if (playIndex == 0)
                    return DeskDircetion.右边;
                if (playIndex == 1)
                    return DeskDircetion.左边;
                break;
        }
        // An index that matches no case, or a local seat outside 0 to 2, falls back to 当前.
        return DeskDircetion.当前;
    }
    /// <summary>
    /// 我出牌的操作
    /// </summary>
    /// <param name="flag">0 要提示 1不要提示</param>
    public void MyChuPaiAction(byte flag)
    {
        // The selection is every active CardAction card marked isOut; with none, the method
        // returns without sending anything.
        List<GameObject> selList = new List<GameObject>();
        foreach (GameObject card in MyCardsDic.Values)
        {
            if (card.GetComponent<CardAction>() == null || !card.active) continue;
            CardAction CA = card.GetComponent<CardAction>();
            if (CA.isOut)
            {
                selList.Add(card);
            }
        }
        if (selList.Count <= 0)
        {
            return;
        }
        List<Card> outcardsdatalist = new List<Card>();
        selList.ForEach(item =>
                            {
                                outcardsdatalist.Add(item.GetComponent<CardAttribute>().MyAttribute);
                            }
        );//获取已选牌数据
        // A selection that forms no pattern goes to Cardruleout and is not sent, whatever the
        // flag.
        if (DdzRule.GetPatterns(outcardsdatalist) == DdzRule.CardPatterns.None)
        {
            Cardruleout();
            return;
        }
        DdzRule.CardPatterns cardPatterns;
        // flag 0 also requires the selection to beat LastPlayerOutPai through DdzRule.IsReady.
        // flag 1, used when leading, needs only a valid pattern.
        if (flag == 0)
        {
            if (!DdzRule.IsReady(outcardsdatalist, LastPlayerOutPai, out cardPatterns))
            {
                Common.Log("不符合出牌规则提示：");
                Cardruleout();
                return;
            }

        }
        // The panel is hidden before the request goes out. The hand is not changed here; it
        // changes when the server's reply reaches ChuPaiResult.
        SetButtonEnable(Buttons["bt_ChuPai"], false);
        DDZDataClass.ST_GiveCards sendCard = new DDZDataClass.ST_GiveCards();
        var osendCard = outcardsdatalist.Select((card) => card.ToByte()).ToArray();
        sendCard.byCards = osendCard;
        sendCard.station = (short)GlobalClass.CurrentPlayer.DeskIndex;
        sendCard.byCardsCount = (byte)sendCard.byCards.Length;
        RequestChuPai(sendCard);
        iCount = 0;
    }
    public void RestoreSelfCard()
    {
        // GetComponentsInChildren(false) skips inactive cards, so only active raised cards under
        // SelfCardsParent are lowered.
        foreach (CardAction card in SelfCardsParent.GetComponentsInChildren<CardAction>(false))
        {
            if (card.isOut)
                card.SetCardsDown();
        }
    }
}
