/*
 * Handles the end-of-round side of the card game: redrawing the local player's hand, briefly
 * replaying the previous round's plays, running the settlement sequence, and drawing the
 * immediate-mode GUI windows. Hand redraws rebuild MyCardsDic from MyListCards, so the list holds
 * the cards and the dictionary holds only their scene objects. ShangYiLun and JieSuanAction are
 * coroutines and only work when started with StartCoroutine. JieSuanAction moves gameStatus to
 * Ending and then Waiting, works through the queued kick, leave and enter messages, and wires the
 * start button so a click calls ContinueGame, which clears round data and sends the ready signal.
 * OnGUI runs every GUI pass and hosts the settings and exit windows, which share volume values
 * through DDZMemory and AllSoundvolume.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SmartFoxClientAPI;
using SmartFoxClientAPI.Data;
using UnityEngine;

/*
 * 斗地主主流程类
 */

public partial class DDZ_Main : GameParent
{
    /***************方法区 begin*****************/

    //动画播放完毕操作
    public void FaPaiAniEndRedrawSelfCards()
    {

        // Sorting first ties each dictionary key and CardAttribute.Num to the card's position in
        // the sorted hand, so index i always means the i-th card in sorted order.
        MyListCards.Sort();
        //删除已有的牌对象
        foreach (GameObject go in MyCardsDic.Values)
            GameObject.Destroy(go);
        // Every old card object is destroyed before the dictionary is cleared, so no orphaned card
        // objects stay in the scene. MyPaiBeiList is emptied too, because it may still point at
        // objects that no longer exist.
        MyCardsDic.Clear();
        MyPaiBeiList.Clear();
        //牌的起始位置
        Vector3 PaiBeginPos = new Vector3(-2.174853F, -0.61F, -5.95F);
        //居中处理
        int CenterVal = 20 - MyListCards.Count;
        // The row is shifted by 0.06 for each card short of 20. For example, 17 cards give
        // CenterVal 3, so x becomes -2.174853 + 0.18 = -1.994853. With 20 cards there is no shift,
        // and with more than 20 the shift is negative.
        PaiBeginPos.x += 0.06F * CenterVal;
        for (int i = 0; i < MyListCards.Count; i++)
        {
            // A new object is created from the shared "Carder" prefab for each card. Only z
            // changes between cards inside this loop; x and y stay the same for all of them.
            GameObject prefabObj = AssetsLoader.CoomonRes.prefab["Carder"] as GameObject;
            GameObject myCard = (GameObject)GameObject.Instantiate(prefabObj);
            myCard.name = "mycards_" + i;
            myCard.transform.position = PaiBeginPos;
            myCard.AddComponent<CardAttribute>();
            // GetComponent returns the CardAttribute that was just added on the line above.
            CardAttribute attr = myCard.GetComponent<CardAttribute>();
            attr.MyAttribute = MyListCards[i];
            attr.Num = i;
            CardCreater.DrawBigCard(myCard, MyListCards[i],false);
            myCard.transform.parent = SelfCardsParent.transform;
            // The key is the card's index as a string ("0", "1", ...). This matches attr.Num and
            // the "mycards_i" object name.
            MyCardsDic.Add(i.ToString(), myCard);
            // Each card gets a z 0.0004 smaller than the one before, so the cards are layered in a
            // fixed order by hand position.
            PaiBeginPos.z += -0.0004F;
        }
        // Click and selection handling is attached only after the whole dictionary is rebuilt.
        AddCardAction(MyCardsDic);
    }

    //我的出牌结果(出牌 提示)
    void MyChuPaiResult(List<Card> OutCards)
    {
        // List.Remove drops the first matching card for each card played. A card that is not in
        // the hand is ignored, and duplicate cards remove one copy each.
        OutCards.ForEach(item => MyListCards.Remove(item));
        // Redrawing from the trimmed list rebuilds the objects, so dictionary keys shift down to
        // match the new indices.
        ReDrawSelfCards(MyListCards);
    }

    //上一轮动画
    IEnumerator ShangYiLun()
    {
        if (SYLCards.Count <= 3)
        {
            yield return null;
        }
        // One list per seat collects the cards to show for that seat in the previous round.
        List<Card> SYL_Seft_PlayerOutPai = new List<Card>();
        List<Card> SYL_Right_PlayerOutPai = new List<Card>();
        List<Card> SYL_Left_PlayerOutPai = new List<Card>();

        // All out-card parents are hidden first so the current round's plays do not overlap the
        // replay.
        SelfOutCardsParent.SetActiveRecursively(false);
        SelfOutCardsParentBegin.SetActiveRecursively(false);
        RightOutCardsParent.SetActiveRecursively(false);
        LeftOutCardsParent.SetActiveRecursively(false);

        int self = 0;
        int right = 0;
        int left = 0;

        // The scan runs from newest to oldest and skips the last three entries of SYLCards. For
        // example, with 7 entries it visits indices 3, 2, 1, 0.
        for (int i = SYLCards.Count - 4; i >= 0; i--)
        {
            // The scan stops after three non-empty plays have been counted, whichever seats they
            // came from.
            if (self + right + left >= 3)
            {
                break;
            }
            DeskDircetion dir = GetDirection(SYLCards[i].DeskIndex);
            switch (dir)
            {
                case DeskDircetion.当前:
                    // Empty entries (passes) use continue, so they are skipped without being
                    // counted toward the limit of three.
                    if (SYLCards[i].ShangYILunCards.Count == 0)
                    {
                        continue;
                    }
                    //判断上一轮是否有牌
                    if (self <= 0)
                    {
                        // Only the newest non-empty play of each seat is copied. An older play by
                        // the same seat still raises the counter but adds no cards.
                        SYL_Seft_PlayerOutPai.AddRange(SYLCards[i].ShangYILunCards);
                    }
                    self++;
                    break;
                case DeskDircetion.右边:
                    if (SYLCards[i].ShangYILunCards.Count == 0)
                    {
                        continue;
                    }
                    if (right <= 0)
                    {
                        SYL_Right_PlayerOutPai.AddRange(SYLCards[i].ShangYILunCards);
                    }
                    right++;
                    break;
                case DeskDircetion.左边:
                    if (SYLCards[i].ShangYILunCards.Count == 0)
                    {
                        continue;
                    }
                    if (left <= 0)
                    {
                        SYL_Left_PlayerOutPai.AddRange(SYLCards[i].ShangYILunCards);
                    }
                    left++;
                    break;
            }
        }

        //自己已出的牌
        Vector3 myPos = new Vector3(-1.04F, 0.2770259F, -5.95F);

        List<GameObject> selfOutCards = new List<GameObject>();
        // The row is centred on the base x by shifting left half the card count times the 0.1
        // step. For example, 4 cards start at -1.04 - 0.2 = -1.24 and sit at -1.24, -1.14, -1.04
        // and -0.94.
        float count = (float)SYL_Seft_PlayerOutPai.Count / 2F;
        myPos.x -= count * 0.1F;
        if (SYL_Seft_PlayerOutPai.Count > 0)
        {
            //用设置父节点在当前节点之前的方式，实现之前出的牌在当前出的牌的下面
            SelfOutCardsParent.SetActiveRecursively(false);
            // Setting active on the parent alone turns only the parent back on. Its existing
            // children stay hidden from the recursive call, while the newly created replay cards
            // stay visible.
            SelfOutCardsParent.active = true;

            for (int i = 0; i < SYL_Seft_PlayerOutPai.Count; i++)
            {
                GameObject prefabObj = AssetsLoader.CoomonRes.prefab["Carder"] as GameObject;
                GameObject myCard = (GameObject)GameObject.Instantiate(prefabObj);
                myCard.name = "SYLSelfOutCards_" + i;
                myCard.transform.position = myPos;
                //玩家A
                CardCreater.DrawSmallCard(myCard, SYL_Seft_PlayerOutPai[i],false);

                myCard.transform.parent = SelfOutCardsParent.transform;
                // Replay cards are tinted with a fixed colour so they look different from live
                // plays.
                myCard.renderer.material.color = new Color(0.35546875F, 0.390625F, 0.50980395F, 1f);
                selfOutCards.Add(myCard);
                myPos.x += 0.1F;
                // Each card's z is 0.001 smaller than the previous one, so later cards in the row
                // are layered in a fixed order.
                myPos.z += -0.001F;
            }
        }
        //右边已出的牌
        myPos = new Vector3(0.083F, 1.122566F, -5.95F);
        List<GameObject> rightOutCards = new List<GameObject>();
        count = (float)SYL_Right_PlayerOutPai.Count / 2F;
        myPos.x -= count * 0.1F;
        if (SYL_Right_PlayerOutPai.Count > 0)
        {
            RightOutCardsParent.SetActiveRecursively(false);
            RightOutCardsParent.active = true;

            for (int i = 0; i < SYL_Right_PlayerOutPai.Count; i++)
            {
                GameObject prefabObj = AssetsLoader.CoomonRes.prefab["Carder"] as GameObject;
                GameObject myCard = (GameObject)GameObject.Instantiate(prefabObj);
                myCard.name = "SYLRightOutCards_" + i;
                myCard.transform.position = myPos;
                //玩家B
                CardCreater.DrawSmallCard(myCard, SYL_Right_PlayerOutPai[i],false);
                myCard.transform.parent = RightOutCardsParent.transform;
                myCard.renderer.material.color = new Color(0.35546875F, 0.390625F, 0.50980395F, 1f);
                rightOutCards.Add(myCard);
                myPos.x += 0.1F;
                myPos.z += -0.001F;
            }
        }
        //左边已出的牌
        myPos = new Vector3(-2F, 1.11635F, -5.95F);
        count = (float)SYL_Left_PlayerOutPai.Count / 2F;
        myPos.x -= count * 0.1F;
        List<GameObject> leftOutCards = new List<GameObject>();
        if (SYL_Left_PlayerOutPai.Count > 0)
        {
            LeftOutCardsParent.SetActiveRecursively(false);
            LeftOutCardsParent.active = true;
            for (int i = 0; i < SYL_Left_PlayerOutPai.Count; i++)
            {
                GameObject prefabObj = AssetsLoader.CoomonRes.prefab["Carder"] as GameObject;
                GameObject myCard = (GameObject)GameObject.Instantiate(prefabObj);
                myCard.name = "SYLLeftOutCards_" + i;
                myCard.transform.position = myPos;
                //玩家C
                CardCreater.DrawSmallCard(myCard, SYL_Left_PlayerOutPai[i],false);

                myCard.transform.parent = LeftOutCardsParent.transform;
                myCard.renderer.material.color = new Color(0.35546875F, 0.390625F, 0.50980395F, 1);
                leftOutCards.Add(myCard);
                myPos.x += 0.1F;
                myPos.z += -0.001F;
            }
        }
        // Each replay card is scheduled for destruction after 2 seconds, which matches the wait
        // below.
        foreach (GameObject go in selfOutCards)
        {
            Destroy(go, 2);
        }
        foreach (GameObject go in rightOutCards)
        {
            Destroy(go, 2);
        }
        foreach (GameObject go in leftOutCards)
        {
            Destroy(go, 2);
        }

        // After the replay shows for two seconds, every out-card parent and its children are
        // reactivated. bSYLOpen is then set back to true.
        yield return new WaitForSeconds(2);
        SelfOutCardsParent.SetActiveRecursively(true);
        SelfOutCardsParentBegin.SetActiveRecursively(true);
        RightOutCardsParent.SetActiveRecursively(true);
        LeftOutCardsParent.SetActiveRecursively(true);
        bSYLOpen = true;
    }

    //结算
    IEnumerator JieSuanAction(DDZDataClass.ST_GameResult SG)
    {
        //隐藏特殊牌型按钮
        bOpenRightBut = false;
        // gameStatus stays Ending for the whole settlement sequence and is set to Waiting only
        // near its end.
        gameStatus = GameStatus.Ending;

        // Find is called twice: once to test whether the object exists and once to get it for
        // Destroy. Each seat's pass marker is removed this way.
        if (GameObject.Find("Me_buchu") != null)
            Destroy(GameObject.Find("Me_buchu"));
        if (GameObject.Find("Right_buchu") != null)
            Destroy(GameObject.Find("Right_buchu"));
        if (GameObject.Find("Left_buchu") != null)
            Destroy(GameObject.Find("Left_buchu"));
        IsGaming = false;
        GameObject spring = null;
        //正常结算
        if (SG.byGameEndMode == 0)
        {
            //yellow
            Color yellow = new Color(0.898F, 0.69F, 0.043F);
            //grey
            Color grey = new Color(0.819F, 0.352F, 0.031F);
            //最后一手播放的飞机
            if (bLastPlane)
            {
                // If the last hand played was a plane, the settlement waits two seconds so its
                // animation can finish, then clears the flag.
                yield return new WaitForSeconds(2);
                bLastPlane = !bLastPlane;
            }
            UnistallAllCards();
            UninstallObjects(LeftCardsParent);
            UninstallObjects(RightCardsParent);
            MusicObjects["Others_Music"].audio.Stop();

            // A bySpring value of 1 or 2 creates the spring effect. The same test later decides
            // whether to destroy it, and otherwise spring stays null.
            if (SG.bySpring == 1 || SG.bySpring == 2)
            {
                spring = GameObject.Instantiate(AssetsLoader.DouDiZhuRes.Prefabs["Spring"] as GameObject) as GameObject;
            }
            //结算动画按钮载入
            foreach (GameObject go in JieSuanObjects.Values)
            {
                go.active = true;
            }

            //倍数显示
            JieSuanObjects["Player0_isdouble"].active = true;
            JieSuanObjects["Player1_isdouble"].active = true;
            JieSuanObjects["Player2_isdouble"].active = true;
            //战况表显示税收
            JieSuanObjects["paymoney"].GetComponent<TextMesh>().text = SG.nTax.ToString();
            //公告战绩
            string jiesuan_Msg = string.Empty;
            // Builds a one-line result summary in the form "name : money" for the local, left and
            // right players in that order, separated by spaces.
            jiesuan_Msg = GlobalClass.CurrentPlayer.NickName + " : " + SG.nMoney[SelfPlayerIndex].ToString()
                + "     " + LeftPlayer.NickName + " : " + SG.nMoney[LeftPlayerIndex].ToString()
                + "     " + RightPlayer.NickName + " : " + SG.nMoney[RightPlayerIndex].ToString();

            PublicChat.AddPublicJiesuanMessage(jiesuan_Msg);
            //当前玩家输赢动画
            if (SG.nMoney[SelfPlayerIndex] > 0)
            {
                JieSuanObjects["Player0"].renderer.material.mainTexture = AssetsLoader.DouDiZhuRes.Images["ddz_js_win"] as Texture;
                JieSuanObjects["Player0"].renderer.material.SetTexture("_DecalTex", AssetsLoader.DouDiZhuRes.Images["ddz_win_flash"] as Texture);

                MusicObjects["Bg_Music"].audio.loop = false;
                MusicObjects["Bg_Music"].audio.Stop();
                MusicObjects["Bg_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_WIN"] as AudioClip);
            }
            else
            {
                JieSuanObjects["Player0"].renderer.material.mainTexture = AssetsLoader.DouDiZhuRes.Images["ddz_js_lost"] as Texture;
                JieSuanObjects["Player0"].renderer.material.SetTexture("_DecalTex", null);

                MusicObjects["Bg_Music"].audio.loop = false;
                MusicObjects["Bg_Music"].audio.Stop();
                MusicObjects["Bg_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_LOSE"] as AudioClip);
            }
            //名称
            JieSuanObjects["Player0_name"].GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.NickName;
            //经验
            if (SG.nExpValue[SelfPlayerIndex] >= 0)
            {
                JieSuanObjects["Player0_jy"].GetComponent<SpriteText>().color = yellow;
                JieSuanObjects["Player0_jy"].GetComponent<SpriteText>().Text = "+" + SG.nExpValue[SelfPlayerIndex];
            }
            else
            {
                JieSuanObjects["Player0_jy"].GetComponent<SpriteText>().color = grey;
                JieSuanObjects["Player0_jy"].GetComponent<SpriteText>().Text = SG.nExpValue[SelfPlayerIndex].ToString();
            }
            //倍数
            if (SG.byAddDouble[SelfPlayerIndex] != 2)
            {
                if ((int)GlobalClass.CurrentPlayer.DeskIndex == DiZhuIndex)
                {
                    JieSuanObjects["Player0_isdouble"].active = false;
                }
                else
                    JieSuanObjects["Player0_isdouble"].renderer.material.mainTexture = AssetsLoader.DouDiZhuRes.Images["jiabei_no_tex"] as Texture;
            }
            else
            {
                JieSuanObjects["Player0_isdouble"].renderer.material.mainTexture = AssetsLoader.DouDiZhuRes.Images["jiabei_yes_tex"] as Texture;
            }
            //输赢金豆
            if (SG.nMoney[SelfPlayerIndex] >= 0)
            {
                JieSuanObjects["Player0_jb"].GetComponent<SpriteText>().color = yellow;
                JieSuanObjects["Player0_jb"].GetComponent<SpriteText>().Text = "+" + SG.nMoney[SelfPlayerIndex];
            }
            else
            {
                JieSuanObjects["Player0_jb"].GetComponent<SpriteText>().color = grey;
                JieSuanObjects["Player0_jb"].GetComponent<SpriteText>().Text = SG.nMoney[SelfPlayerIndex].ToString();
            }

            //右边玩家结算
            UninstallObjects(RightOutCardsParent);
            EndDrawLeftOrRightCards(RightPlayerIndex, SG);

            if (SG.nMoney[RightPlayerIndex] > 0)
            {
                JieSuanObjects["Player1"].renderer.material.mainTexture = AssetsLoader.DouDiZhuRes.Images["ddz_js_win"] as Texture;
                JieSuanObjects["Player1"].renderer.material.SetTexture("_DecalTex", AssetsLoader.DouDiZhuRes.Images["ddz_win_flash"] as Texture);
            }
            else
            {
                JieSuanObjects["Player1"].renderer.material.mainTexture = AssetsLoader.DouDiZhuRes.Images["ddz_js_lost"] as Texture;
                JieSuanObjects["Player1"].renderer.material.SetTexture("_DecalTex", null);
            }
            //名称
            JieSuanObjects["Player1_name"].GetComponent<TextMesh>().text = RightPlayer.NickName;
            //经验
            if (SG.nExpValue[RightPlayerIndex] >= 0)
            {
                JieSuanObjects["Player1_jy"].GetComponent<SpriteText>().color = yellow;
                JieSuanObjects["Player1_jy"].GetComponent<SpriteText>().Text = "+" + SG.nExpValue[RightPlayerIndex];
            }
            else
            {
                JieSuanObjects["Player1_jy"].GetComponent<SpriteText>().color = grey;
                JieSuanObjects["Player1_jy"].GetComponent<SpriteText>().Text = SG.nExpValue[RightPlayerIndex].ToString();
            }
            //倍数
            if (SG.byAddDouble[RightPlayerIndex] != 2)
            {
                if ((int)RightPlayer.DeskIndex == DiZhuIndex)
                {
                    JieSuanObjects["Player1_isdouble"].active = false;
                }
                else
                    JieSuanObjects["Player1_isdouble"].renderer.material.mainTexture = AssetsLoader.DouDiZhuRes.Images["jiabei_no_tex"] as Texture;
            }
            else
            {
                JieSuanObjects["Player1_isdouble"].renderer.material.mainTexture = AssetsLoader.DouDiZhuRes.Images["jiabei_yes_tex"] as Texture;
            }
            //输赢金豆
            if (SG.nMoney[RightPlayerIndex] >= 0)
            {
                JieSuanObjects["Player1_jb"].GetComponent<SpriteText>().color = yellow;
                JieSuanObjects["Player1_jb"].GetComponent<SpriteText>().Text = "+" + SG.nMoney[RightPlayerIndex];
            }
            else
            {
                JieSuanObjects["Player1_jb"].GetComponent<SpriteText>().color = grey;
                JieSuanObjects["Player1_jb"].GetComponent<SpriteText>().Text = SG.nMoney[RightPlayerIndex].ToString();
            }


            //左边玩家结算
            UninstallObjects(LeftOutCardsParent);
            EndDrawLeftOrRightCards(LeftPlayerIndex, SG);

            if (SG.nMoney[LeftPlayerIndex] > 0)
            {
                JieSuanObjects["Player2"].renderer.material.mainTexture = AssetsLoader.DouDiZhuRes.Images["ddz_js_win"] as Texture;
                JieSuanObjects["Player2"].renderer.material.SetTexture("_DecalTex", AssetsLoader.DouDiZhuRes.Images["ddz_win_flash"] as Texture);
            }
            else
            {
                JieSuanObjects["Player2"].renderer.material.mainTexture = AssetsLoader.DouDiZhuRes.Images["ddz_js_lost"] as Texture;
                JieSuanObjects["Player2"].renderer.material.SetTexture("_DecalTex", null);
            }
            //名称
            JieSuanObjects["Player2_name"].GetComponent<TextMesh>().text = LeftPlayer.NickName;
            //经验
            if (SG.nExpValue[LeftPlayerIndex] >= 0)
            {
                JieSuanObjects["Player2_jy"].GetComponent<SpriteText>().color = yellow;
                JieSuanObjects["Player2_jy"].GetComponent<SpriteText>().Text = "+" + SG.nExpValue[LeftPlayerIndex];
            }
            else
            {
                JieSuanObjects["Player2_jy"].GetComponent<SpriteText>().color = grey;
                JieSuanObjects["Player2_jy"].GetComponent<SpriteText>().Text = SG.nExpValue[LeftPlayerIndex].ToString();
            }
            //倍数
            if (SG.byAddDouble[LeftPlayerIndex] != 2)
            {
                if ((int)LeftPlayer.DeskIndex == DiZhuIndex)
                {
                    JieSuanObjects["Player2_isdouble"].active = false;
                }
                else
                    JieSuanObjects["Player2_isdouble"].renderer.material.mainTexture = AssetsLoader.DouDiZhuRes.Images["jiabei_no_tex"] as Texture;
            }
            else
            {
                JieSuanObjects["Player2_isdouble"].renderer.material.mainTexture = AssetsLoader.DouDiZhuRes.Images["jiabei_yes_tex"] as Texture;
            }
            //输赢金豆
            if (SG.nMoney[LeftPlayerIndex] >= 0)
            {
                JieSuanObjects["Player2_jb"].GetComponent<SpriteText>().color = yellow;
                JieSuanObjects["Player2_jb"].GetComponent<SpriteText>().Text = "+" + SG.nMoney[LeftPlayerIndex];
            }
            else
            {
                JieSuanObjects["Player2_jb"].GetComponent<SpriteText>().color = grey;
                JieSuanObjects["Player2_jb"].GetComponent<SpriteText>().Text = SG.nMoney[LeftPlayerIndex].ToString();
            }
            //播放战绩表格
            JieSuanObjects["JieSuan"].animation.Play();

            // The total display time is GameSettings.byResultDlgTime: one second here plus
            // byResultDlgTime - 1 below. The kick animations play between the two waits.
            yield return new WaitForSeconds(1f);

            if (UserKickList.Count > 0)
            {
                foreach (System.Object subsp in UserKickList)
                {
                    // Each queued kick message is a byte array parsed into KickPlayerResult.
                    // station2 picks the seat where the gun animation and its sound are played.
                    MessageStruct.KickPlayerResult kick = DataParse.AnalysisData<MessageStruct.KickPlayerResult>((byte[])subsp);
                    DeskDircetion Dr = GetDirection((int)kick.station2);
                    GUN_ani(Dr);
                    MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Gun"] as AudioClip);
                }
            }

            yield return new WaitForSeconds(GameSettings.byResultDlgTime - 1f);

            if (SG.bySpring == 1 || SG.bySpring == 2)
            {
                // The spring effect created at the start of settlement is destroyed under the same
                // bySpring test.
                GameObject.Destroy(spring);
            }
            //战况表隐藏移除动画载入
            foreach (GameObject go in JieSuanObjects.Values)
            {
                go.active = false;
            }
            // The base-card frame is moved to y = 4 while its x and z are kept.
            DiPaiKuangObjects["BaseCards_bg"].transform.position = new Vector3(DiPaiKuangObjects["BaseCards_bg"].transform.position.x, 4, DiPaiKuangObjects["BaseCards_bg"].transform.position.z);
            FaPaiJi["Card_Modle"].renderer.enabled = false;
            // The extra 1.5 second pause comes before player info is redrawn.
            yield return new WaitForSeconds(1.5f);
            //显示玩家信息
            DisPlayerInfo(GlobalClass.CurrentPlayer);
            DisPlayerInfo(LeftPlayer);
            DisPlayerInfo(RightPlayer);

            //玩家离开桌面
            foreach (System.Object obj in UserLeaveList)
            {
                UserLeaveHelp(obj);
            }
            //玩家进入
            foreach (System.Object obj in UserEnterList)
            {
                UserEnterHelp(obj);
            }
            //清理自己的牌面
            UnistallAllCards();
            //设置自动托管取消
            ButtonRender br = RightButtons["btn_tuoguan"].GetComponent<ButtonRender>();
            // Managed play is switched off only if it was on. This resets the button row, destroys
            // its indicator object and clears the flag.
            if (TuoGuan)
            {
                br.CurrentRowIndex = 4;
                if (TuoGuanObject != null)
                {
                    GameObject.Destroy(TuoGuanObject);
                }
                TuoGuanObject = null;
                TuoGuan = false;
            }

            //托管图标
            if (Userinfo["tuoguan_0"].renderer.enabled)
            {
                Userinfo["tuoguan_0"].renderer.enabled = false;
            }
            if (Userinfo["tuoguan_1"].renderer.enabled)
            {
                Userinfo["tuoguan_1"].renderer.enabled = false;
            }
            if (Userinfo["tuoguan_2"].renderer.enabled)
            {
                Userinfo["tuoguan_2"].renderer.enabled = false;
            }

            gameStatus = GameStatus.Waiting;
            // Round data is cleared and the start button is animated, but the ready signal is sent
            // only when the start button is clicked.
            ContinueGameDataClear();
            StartCoroutine(SetButtonEnable(Buttons["StartButton"], true, 0));
            Buttons["StartButton"].animation.Play("Rotation");
            Buttons["start_smoke1"].particleEmitter.emit = false;
            Buttons["start_smoke2"].particleEmitter.emit = false;

            // The click handler runs NoMoneyQuitRoom before ContinueGame, rewinds a running
            // Startpush animation, disables the start button and stops the animation music.
            Common.SetButtonEnable(Buttons["btn_start"], () =>
            {
                NoMoneyQuitRoom("DdzRoom");
                ContinueGame();
                if (Buttons["StartButton"].GetComponent<Animation>() != null && Buttons["StartButton"].animation.IsPlaying("Startpush"))
                {
                    Buttons["StartButton"].animation.Rewind("Startpush");
                }
                StartCoroutine(SetButtonEnable(Buttons["StartButton"], false, 0));
                //停止动画音乐
                MusicObjects["Animation_Music"].audio.clip = null;
                MusicObjects["Animation_Music"].audio.Stop();
            }, true);
            // WaitToReady is started as a separate coroutine, so it runs alongside the wait for
            // the player's click.
            StartCoroutine(WaitToReady());
        }
        //强退结算
        else if (SG.byGameEndMode == 1)
        {
            //设置自动托管取消
            ButtonRender br = RightButtons["btn_tuoguan"].GetComponent<ButtonRender>();
            if (TuoGuan)
            {
                br.CurrentRowIndex = 4;
                if (TuoGuanObject != null)
                {
                    GameObject.Destroy(TuoGuanObject);
                }
                TuoGuanObject = null;
                TuoGuan = false;
            }

            //托管图标
            if (Userinfo["tuoguan_0"].renderer.enabled)
            {
                Userinfo["tuoguan_0"].renderer.enabled = false;
            }
            if (Userinfo["tuoguan_1"].renderer.enabled)
            {
                Userinfo["tuoguan_1"].renderer.enabled = false;
            }
            if (Userinfo["tuoguan_2"].renderer.enabled)
            {
                Userinfo["tuoguan_2"].renderer.enabled = false;
            }

            gameStatus = GameStatus.Waiting;

            //玩家离开桌面
            foreach (System.Object obj in UserLeaveList)
            {
                UserLeaveHelp(obj);
            }

            Common.SetButtonEnable(Buttons["btn_start"], () =>
            {
                NoMoneyQuitRoom("DdzRoom");
                ContinueGame();
                if (Buttons["StartButton"].GetComponent<Animation>() != null && Buttons["StartButton"].animation.IsPlaying("Startpush"))
                {
                    Buttons["StartButton"].animation.Rewind("Startpush");
                }
                StartCoroutine(SetButtonEnable(Buttons["StartButton"], false, 0));
                //停止动画音乐
                MusicObjects["Animation_Music"].audio.clip = null;
                MusicObjects["Animation_Music"].audio.Stop();
            }, true);
            StartCoroutine(WaitToReady());
        }
    }

    //继续游戏
    public void ContinueGame()
    {
        // Background music is restarted on a loop only if it is not already playing, so a track
        // that is still playing is not cut off.
        if (!MusicObjects["Bg_Music"].audio.isPlaying)
        {
            MusicObjects["Bg_Music"].audio.clip = AssetsLoader.DouDiZhuRes.Sounds["DDZ_BG1"] as AudioClip;
            MusicObjects["Bg_Music"].audio.loop = true;
            MusicObjects["Bg_Music"].audio.Play();
        }
        ContinueGameDataClear();
        //战况表隐藏
        foreach (GameObject go in JieSuanObjects.Values)
        {
            go.active = false;
        }
        // The dealer model is switched back on, because settlement disabled its renderer.
        FaPaiJi["Card_Modle"].active = true;
        // The ready signal goes out last, after local round state and the panel have been reset.
        SendReady();
    }

    // OnGUI 重置
    void OnGUI()
    {
        // The broadcast and public chat are drawn every GUI pass before any window. Chat uses
        // ChatSkin.
        DDZ_announcementView.ShowBroadcast();

        GUI.skin = ChatSkin;
        PublicChat.Draw();

        if (ShowExitDiag)
        {
            // The exit dialog is window id 2 and the settings window is id 5. ExitRect_DDz and
            // SetupRect are written back each pass so a dragged position is kept.
            ExitRect_DDz = GUI.Window(2, ExitRect_DDz, ExitWindow, string.Empty, "NormalExit");
        }
        RightItems.ShowRightClickItem();

        if (ShowSetup)
        {
            // WindowAbs adjusts SetupRect through ref before the window is drawn.
            UICommon.WindowAbs(ref SetupRect);
            SetupRect = GUI.Window(5, SetupRect, DDZ_Setup, string.Empty, "Setupmenu");
        }

        if (ShowSoundslider)
        {
            GUI.Label(new Rect(Screen.width - 100 - 55, 30, 26, 95), string.Empty, "volume");
            // The slider's top value is 0 and its bottom is 1, and stored volumes are 1 minus its
            // value. For example, a slider value of 0.25 sets both background and effect volume to
            // 0.75.
            AllSoundvolume = GUI.VerticalSlider(new Rect(Screen.width - 93 - 55, 32, 10, 91), AllSoundvolume, 0, 1.0f);
            if (GUI.changed)
            {
                SetGameSetting();
                // Background and effect volume are both set from the one slider and then saved.
                DDZMemory.Bgvolume = 1 - AllSoundvolume;
                DDZMemory.Effectvolume = 1 - AllSoundvolume;
                SaveGameSetting();
            }
        }
        GameInvateShow.ShowInvateWindow();
        if (GUI.Button(SuonaBtn, string.Empty, "DZ_Laba_BT"))
        {
            GameInvateShow.ShowAskWindow = false;
            // Clicking the horn button closes the invite ask window, runs LaBaAction and draws its
            // window. ShowLaBaWindow is also called on every pass below.
            LaBaInvateShow.LaBaAction();
            LaBaInvateShow.ShowLaBaWindow();
        }
        LaBaInvateShow.ShowLaBaWindow();

        GlobalClass.MsgBox.Show();

        // Desk switching is handled at the end of each GUI pass.
        ChangeDesk();
    }

    //设置界面
    void DDZ_Setup(int id)
    {
        GUI.DragWindow(new Rect(0, 0, 240, 30));
        // The sliders write straight to DDZMemory, so changes take effect live through
        // SetGameSetting before they are confirmed.
        DDZMemory.Bgvolume = GUI.HorizontalSlider(new Rect(114, 46, 100, 25), DDZMemory.Bgvolume, 0, 1.0f);
        DDZMemory.Effectvolume = GUI.HorizontalSlider(new Rect(114, 76, 100, 25), DDZMemory.Effectvolume, 0, 1.0f);
        if (GUI.changed)
        {
            SetGameSetting();
            // The shared slider value is 1 minus the average of the two volumes. For example,
            // background 0.6 and effect 0.8 give 1 - 0.7 = 0.3.
            AllSoundvolume = 1 - (DDZMemory.Effectvolume + DDZMemory.Bgvolume) / 2;
        }
        //确定
        if (GUI.Button(new Rect(70, 180, 71, 25), string.Empty, "qd"))
        {
            MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Ensure"] as AudioClip);
            // Confirm saves the live values and then applies them again.
            SaveGameSetting();
            SetGameSetting();
            ShowSetup = false;
        }
        //取消
        if (GUI.Button(new Rect(148, 180, 71, 25), string.Empty, "qx"))
        {
            MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Ensure"] as AudioClip);
            // Cancel reloads the saved settings, overwriting the live slider edits, then applies
            // them.
            GetGameSetting();
            SetGameSetting();
            ShowSetup = false;
        }
    }

    // 退出窗口
    void ExitWindow(int ID)
    {
        // Only the top 428 by 35 strip of the window can be used to drag it.
        GUI.DragWindow(new Rect(0, 0, 428, 35));

        // 确定
        if (GUI.Button(new Rect(56, 123, 71, 25), string.Empty, "SetSure"))
        {
            // 退出房间,全屏时恢复窗口
            ForceUserLeave();
            if (IsFullScrren)
            {
                Common.FillScreen();
            }
            UserLeaveDataClear((int)GlobalClass.CurrentPlayer.DeskIndex, 4);
            LostConnectType = 2;
            BackToHall();
            ShowExitDiag = false;
        }
        // 取消
        if (GUI.Button(new Rect(201, 123, 71, 25), string.Empty, "SetCancel"))
        {
            // Cancel only closes the dialog and changes no game state.
            ShowExitDiag = false;
        }
    }

    /***************方法区 end*****************/
}
