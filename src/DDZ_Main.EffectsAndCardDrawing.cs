/*
 * Draws the card objects of a three-seat table game and plays the timed effects that go with them.
 * Seat direction comes from GetDirection or a DeskDircetion argument, and each case (当前, 右边, 左边)
 * picks hard-coded world positions and the matching parent container or player-info object. Most
 * visual steps are coroutines that wait on WaitForSeconds between steps, and some start further
 * coroutines. The two bomb effects draw their own copies of the played cards and reparent them
 * into the seat's out-cards parent before destroying the effect object. Shared state lives in
 * class fields: DipaiList, MyCardsDic, SelfCardsPos, the RightPaiBeiList and LeftPaiBeiList
 * back-card lists, and the JiShuQi counters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//游戏窗口，用于加载窗口后执行的脚本
public partial class DDZ_Main : GameParent
{
    /// <summary>
    /// 地主底牌飞行动画
    /// </summary>
    /// <param name="index"></param>
    /// <param name="time"></param>
    /// <returns></returns>
    private System.Collections.IEnumerator DipaiFly_Ani(int index, float time)
    {
        // The whole sequence starts only after the caller's delay; at that point index is turned
        // into a seat direction.
        yield return new WaitForSeconds(time);
        // Target pose for the three base cards as they fly. A 180° turn about Y flips each card
        // around.
        Quaternion rotation = new Quaternion {eulerAngles = new Vector3(0, 180, 0)};
        // For the 当前 seat this stays at the origin, so the three cards fly to the world origin.
        Vector3 pos = Vector3.zero;
        Vector3 scale = new Vector3(0.3977845f, 0.5637699f, 0.5718963f);
        DeskDircetion dir = GetDirection(index);
        GameObject ob = null;
        // Each seat shows the Dz_logo prefab with a sound for 0.4 s, then enables that seat's
        // dizhu_N marker. If dir is none of the three cases, no logo or marker appears and pos
        // stays zero.
        switch (dir)
        {
            case DeskDircetion.当前:
                ob = (GameObject)Instantiate(AssetsLoader.DouDiZhuRes.Prefabs["Dz_logo"], new Vector3(0, 0, 0), Quaternion.identity);
                MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_DZWordMuise"] as AudioClip);
                yield return new WaitForSeconds(0.4f);
                Destroy(ob);
                Userinfo["dizhu_0"].renderer.enabled = true;
                break;
            case DeskDircetion.右边:
                pos = new Vector3(0.5156171f, 1.775162f, -6.560699f);
                ob = (GameObject)Instantiate(AssetsLoader.DouDiZhuRes.Prefabs["Dz_logo"], new Vector3(-0.77f, 2.22f, 0), Quaternion.identity);
                MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_DZWordMuise"] as AudioClip);
                yield return new WaitForSeconds(0.4f);
                Destroy(ob);
                Userinfo["dizhu_1"].renderer.enabled = true;
                break;
            case DeskDircetion.左边:
                pos = new Vector3(-2.754423f, 1.775162f, -6.560699f);
                ob = (GameObject)Instantiate(AssetsLoader.DouDiZhuRes.Prefabs["Dz_logo"], new Vector3(-2.55f, 2.22f, 0), Quaternion.identity);
                MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_DZWordMuise"] as AudioClip);
                yield return new WaitForSeconds(0.4f);
                Destroy(ob);
                Userinfo["dizhu_2"].renderer.enabled = true;
                break;
        }
        // The three base cards tween together over 0.5 s and fan out 0.1 apart on x. Example for
        // 右边: x = 0.5156171, 0.6156171, 0.7156171.
        for (int i = 0; i < 3; i++)
        {
            iTween.RotateTo(DipaiList[i], rotation.eulerAngles, 0.5f);
            iTween.ScaleTo(DipaiList[i], scale, 0.5f);
            iTween.MoveTo(DipaiList[i], pos, 0.5f);
            pos.x += 0.1f;
        }
        // Waits for the 0.5 s tweens to finish before the base cards are hidden and the back cards
        // are rebuilt.
        yield return new WaitForSeconds(0.5f);
        // Only an opponent seat rebuilds its back-card row: flag 1 is the right row, flag 2 the
        // left row. The 当前 seat needs no rebuild here.
        switch (dir)
        {
            case DeskDircetion.当前:
                break;
            case DeskDircetion.右边:
                ReDrawDizhuCards(1);
                break;
            case DeskDircetion.左边:
                ReDrawDizhuCards(2);
                break;
        }
        // The flown cards are hidden, not destroyed, so DipaiList keeps its three entries for
        // ShowDiPai to destroy later.
        for (int i = 0; i < 3; i++)
        {
            DipaiList[i].renderer.enabled = false;
        }
    }
    /// <summary>
    /// Waits 0.5 s, then calls DestroyReady once.
    /// </summary>
    private System.Collections.IEnumerator DestroyZhunBei()
    {
        yield return new WaitForSeconds(0.5f);
        DestroyReady();
    }
    /// <summary>
    /// 显示地主底牌
    /// </summary>
    /// <param name="time">显示地主头像和倍数的时间</param>
    /// <returns></returns>

    public System.Collections.IEnumerator ShowDiPai(float time)
    {
        // The fixed 2 s is added on top of the caller's time before the base cards are shown.
        yield return new WaitForSeconds(2f + time);
        Vector3 pos = new Vector3(-0.06095309f, -0.02462887f, -0.09273195f);
        // Expects DipaiList to hold at least three objects, since indexes 0–2 are destroyed
        // without a check. The list is then replaced with a fresh one.
        for (int i = 0; i < 3; i++)
        {
            Destroy(DipaiList[i]);
        }
        DipaiList = new List<GameObject>();
        // Builds three mini cards under DipaiParent from DiPai[0..2], spaced 0.060762066 apart on
        // local x. They start hidden, and DipaiFly_Ani later moves and hides these same objects.
        for (int i = 0; i < 3; i++)
        {
            GameObject myCard = (GameObject)Instantiate(AssetsLoader.CoomonRes.prefab["MiniCarder"]);
            myCard.name = "Dipai_" + i;
            myCard.transform.parent = DiPaiKuangObjects["DipaiParent"].transform;
            myCard.transform.localPosition = pos;
            CardCreater.DrawMiniCard(myCard, DiPai[i]);
            DipaiList.Add(myCard);
            pos.x += 0.060762066f;
            DipaiList[i].renderer.enabled = false;
        }
        // The BaseCards animation and sound play once the three hidden cards exist.
        DiPaiKuangObjects["BaseCards"].animation.Play();
        MusicObjects["Others_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["Xilakuang"] as AudioClip);
        // Sets bOpenRightBut only if it is still false, so repeated calls leave it true.
        if (!bOpenRightBut)
        {
            bOpenRightBut = true;
        }
    }
    #region 炸弹&火箭动画
    /// <summary>
    /// Bomb effect: draws four played cards inside the effect prefab, plays it, then keeps the
    /// cards on the table. OutCards must hold at least four cards.
    /// </summary>
    private System.Collections.IEnumerator Boom_King(DeskDircetion Dr, List<Card> OutCards) //炸弹动画
    {
        Vector3 BoomPos = Vector3.zero;
        // The effect position depends on the seat. For an unknown direction it stays at the
        // origin.
        switch (Dr)
        {
            case DeskDircetion.当前:
                BoomPos = new Vector3(-0.08325249f, -0.1666508f, -0.3427858f);
                break;
            case DeskDircetion.右边:
                BoomPos = new Vector3(0.6382911f, 0.6608915f, -0.3733177f);
                break;
            case DeskDircetion.左边:
                BoomPos = new Vector3(-0.9997337f, 0.6548395f, -0.4275522f);
                break;
        }
        GameObject boom = Instantiate((GameObject)AssetsLoader.DouDiZhuRes.Prefabs["Boom_King"], BoomPos,Quaternion.identity) as GameObject;
        Dictionary<string, GameObject> DicObjects = new Dictionary<string, GameObject>();
        // Maps every transform under the prefab, including its root, by object name so the card
        // slots can be looked up. Add throws if two children share a name.
        Transform[] bombObjects = boom.GetComponentsInChildren<Transform>();
        foreach (Transform tf in bombObjects)
        {
            DicObjects.Add(tf.gameObject.name, tf.gameObject);
        }
        // The four KingCarder slots show OutCards[0..3] in that order.
        CardCreater.DrawSmallCard(DicObjects["KingCarder1"], OutCards[0], false);
        CardCreater.DrawSmallCard(DicObjects["KingCarder2"], OutCards[1], false);
        CardCreater.DrawSmallCard(DicObjects["KingCarder3"], OutCards[2], false);
        CardCreater.DrawSmallCard(DicObjects["KingCarder4"], OutCards[3], false);
        // On reconnect the cards are drawn but the sound and animation are skipped, so restored
        // state appears without the effect.
        if (!GlobalClass.IsReconnect)
        {
            MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Bomb"] as AudioClip);
            boom.animation.Play();
        }
        // Holds for 3 s while the animation runs, then moves the four slots out of the prefab.
        yield return new WaitForSeconds(3f);
        // Reparenting to the seat's out-cards parent keeps the four card objects alive after
        // Destroy(boom). Without it they would be destroyed with the effect. For an unknown
        // direction they are not moved.
        switch (Dr)
        {
            case DeskDircetion.当前:
                DicObjects["KingCarder1"].transform.parent =  SelfOutCardsParent.transform;
                DicObjects["KingCarder2"].transform.parent = SelfOutCardsParent.transform;
                DicObjects["KingCarder3"].transform.parent = SelfOutCardsParent.transform;
                DicObjects["KingCarder4"].transform.parent = SelfOutCardsParent.transform;
                break;
            case DeskDircetion.右边:
                DicObjects["KingCarder1"].transform.parent = RightOutCardsParent.transform;
                DicObjects["KingCarder2"].transform.parent = RightOutCardsParent.transform;
                DicObjects["KingCarder3"].transform.parent = RightOutCardsParent.transform;
                DicObjects["KingCarder4"].transform.parent = RightOutCardsParent.transform;
                break;
            case DeskDircetion.左边:
                DicObjects["KingCarder1"].transform.parent = LeftOutCardsParent.transform;
                DicObjects["KingCarder2"].transform.parent = LeftOutCardsParent.transform;
                DicObjects["KingCarder3"].transform.parent = LeftOutCardsParent.transform;
                DicObjects["KingCarder4"].transform.parent = LeftOutCardsParent.transform;
                break;
        }
        Destroy(boom);
    }
    /// <summary>
    /// Rocket effect: the same pattern as Boom_King with two cards and a 2.1 s hold. Here the sound
    /// plays even on reconnect.
    /// </summary>
    private System.Collections.IEnumerator Boom_Rockey(DeskDircetion Dr,List<Card> OutCards) //火箭动画
    {
        Vector3 BoomPos = Vector3.zero;
        switch (Dr)
        {
            case DeskDircetion.当前:
                BoomPos = new Vector3(-0.08909583f, -0.16f - 0.0041169f, -0.3305845f);
                break;
            case DeskDircetion.右边:
                BoomPos = new Vector3(0.6381121f, 0.6112577f + 0.05f, -0.4146175f);
                break;
            case DeskDircetion.左边:
                BoomPos = new Vector3(-1.013113f, 0.6526799f, -0.3949616f);
                break;
        }
        // The rocket sound plays before the reconnect check, unlike Boom_King.
        MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Bomb"] as AudioClip);
        GameObject rocket = (GameObject)Instantiate(AssetsLoader.DouDiZhuRes.Prefabs["Boom_Rocket"], BoomPos, Quaternion.identity);
        // The two card slots are found by name across the whole scene rather than under rocket.
        // This relies on the instantiated rocket supplying the active objects with these names.
        GameObject card1 = GameObject.Find("RocketCarder1");
        GameObject card2 = GameObject.Find("RocketCarder2");
        // OutCards must hold at least two cards.
        CardCreater.DrawSmallCard(card1,OutCards[0],false);
        CardCreater.DrawSmallCard(card2, OutCards[1], false);
        if (!GlobalClass.IsReconnect)
        {
            rocket.animation.Play();
            // Both lights are turned on only when CurrentDay is 2, and explicitly turned off
            // otherwise.
            Lights[0].renderer.enabled = CurrentDay == 2;
            Lights[1].renderer.enabled = CurrentDay == 2;
            // The camera shake is delayed 0.1 s through Invoke, which calls ShakeCamera by name,
            // so renaming that method breaks this call.
            Invoke("ShakeCamera", 0.1f);
        }
        yield return new WaitForSeconds(2.1f);
        // As in Boom_King, moving the two cards out before Destroy(rocket) keeps them on the
        // table.
        switch (Dr)
        {
            case DeskDircetion.当前:
                card1.transform.parent = SelfOutCardsParent.transform;
                card2.transform.parent = SelfOutCardsParent.transform;
                break;
            case DeskDircetion.右边:
                card1.transform.parent = RightOutCardsParent.transform;
                card2.transform.parent = RightOutCardsParent.transform;
                break;
            case DeskDircetion.左边:
                card1.transform.parent = LeftOutCardsParent.transform;
                card2.transform.parent = LeftOutCardsParent.transform;
                break;
        }
        Destroy(rocket);
    }
    #endregion

    /// <summary>
    /// Plays the plane sound and spawns the plane effect at the seat's position. Unity destroys it
    /// after 3 s, so no coroutine is needed.
    /// </summary>
    private void Plane_ani(DeskDircetion Dr)
    {
        Vector3 BoomPos = Vector3.zero;
        switch (Dr)
        {
            case DeskDircetion.当前:
                BoomPos = new Vector3(-0.08909583f, -0.1641169f, -0.3005845f-0.03f);
                break;
            case DeskDircetion.右边:
                BoomPos = new Vector3(0.6381121f, 0.6077021f, -0.4146175f);
                break;
            case DeskDircetion.左边:
                BoomPos = new Vector3(-1.013113f, 0.6077021f, -0.9352689f);
                break;
        }
        MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Plane"] as AudioClip);
        GameObject plane = (GameObject)Instantiate(AssetsLoader.DouDiZhuRes.Prefabs["Plane_anima"], BoomPos, Quaternion.identity);
        Destroy(plane,3f);
    }
    /// <summary>
    /// Plays the seat-specific shoot clip on that seat's player-info object. Any other direction
    /// does nothing.
    /// </summary>
    private void GUN_ani(DeskDircetion Dr)
    {
        switch (Dr)
        {
            case DeskDircetion.当前:
                Userinfo["SelfPlayerInfo"].animation.Play("Shoot_self");
                break;
            case DeskDircetion.右边:
                Userinfo["RightPlayerInfo"].animation.Play("Shoot_right");
                break;
            case DeskDircetion.左边:
                Userinfo["LeftPlayerInfo"].animation.Play("Shoot_left");
                break;
        }
    }

    /// <summary>
    /// Called by name through Invoke from Boom_Rockey.
    /// </summary>
    private void ShakeCamera()
    {
        MainCameraObject.animation.Play("shock_camera");
    }

    /// <summary>
    /// 理牌动画
    /// </summary>
    /// <returns></returns>
    public System.Collections.IEnumerator LiPai_Ani()
    {
        // Gather step: cards "16" down to "0" each start a 0.5 s tween to the first slot,
        // staggered by 0.015 s. MyCardsDic must hold keys "0" to "16" and SelfCardsPos at least 17
        // entries.
        for (int i = 16; i >= 0; i--)
        {
            yield return new WaitForSeconds(0.015f);
            iTween.MoveTo(MyCardsDic[i.ToString()], SelfCardsPos[0], 0.5f);
        }
        // Waits so the gather tweens are mostly done before the hand is redrawn.
        yield return new WaitForSeconds(0.3f);
        // The redraw runs between gather and spread, so the spread tweens below act on whatever
        // objects MyCardsDic holds after the redraw.
        FaPaiAniEndRedrawSelfCards();
        // Spread step: each card tweens back to its own slot SelfCardsPos[i], again from the last
        // card to the first.
        for (int i = 16; i >= 0; i--)
        {
            yield return new WaitForSeconds(0.015f);
            iTween.MoveTo(MyCardsDic[i.ToString()], SelfCardsPos[i], 0.5f);
        }
    }

    /// <summary>
    /// 初始化卡片
    /// </summary>
    /// <param name="reconnect"></param>
    /// <param name="selfCardsCount"></param>
    /// <param name="RightCardsCount"></param>
    /// <param name="leftCardsCount"></param>
    private void DrawCards(bool reconnect,int selfCardsCount,int RightCardsCount,int leftCardsCount)
    {
        // 自己手上的牌
        #region ownCards
        SelfCardsPos = new List<Vector3>();
        // On reconnect the old opponent back cards are destroyed and both lists replaced, so the
        // loops below start from empty lists.
        if (reconnect)
        {
            foreach (GameObject temp in RightPaiBeiList)
            {
               Destroy(temp);
            }
            foreach (GameObject temp in LeftPaiBeiList)
            {
                Destroy(temp);
            }
            RightPaiBeiList = new List<GameObject>();
            LeftPaiBeiList = new List<GameObject>();
        }
        Vector3 LeftCardsPos = new Vector3(-2.996026f, 1.826134f, -6.318875f); //左边剩下的牌位置
        Vector3 RightCardsPos = new Vector3(1.00011f, 1.826134f, -6.315f);
        Vector3 StartPos = new Vector3(-2.174853f, -0.61f, -5.95f);//手上的牌起始位置
        Vector3 cardScale = new Vector3(0.9174201f, 0.9174201f, 0.9174201f);//手上牌以及对家剩余牌的缩放
        Quaternion rotation = Quaternion.identity;
        rotation.eulerAngles = new Vector3(0, 0, 0);
        // Centres the hand. Each missing card below 20 shifts the start by half the 0.12 card
        // spacing. Example: 17 cards gives Count 3, so x = -2.174853 + 0.18 = -1.994853.
        int Count = 20 - selfCardsCount;
        StartPos.x += 0.06f*Count;
        for (int i = 0; i < selfCardsCount; i++)
        {
            // On reconnect this breaks on the first pass, so no own hand cards are created here.
            if (reconnect || selfCardsCount==0)
            {
                break;
            }
            GameObject myCard = (GameObject)Instantiate(AssetsLoader.CoomonRes.prefab["Carder"]);
            myCard.name = "mycards_" + i;
            myCard.transform.position = StartPos;
            myCard.AddComponent<CardAttribute>();
            // Each card object carries its Card value in CardAttribute. MyListCards must hold at
            // least selfCardsCount items.
            myCard.GetComponent<CardAttribute>().MyAttribute = MyListCards[i];
            CardCreater.DrawBigCard(myCard, MyListCards[i], false);
            myCard.transform.parent = SelfCardsParent.transform;
            if (MyCardsDic.ContainsKey(myCard.name))
            {
                Destroy(MyCardsDic[myCard.name]);
                MyCardsDic.Remove(myCard.name);
            }
            MyPaiBeiList.Add(myCard);
            // Cards are keyed "0", "1", … in MyCardsDic, the keys LiPai_Ani looks up. SelfCardsPos
            // records each slot in the same order.
            MyCardsDic.Add(i.ToString(), myCard);
            SelfCardsPos.Add(StartPos);
            // Hand cards are created inactive.
            myCard.active = false;
            // Cards step 0.12 right and 0.0004 down in z, so each later card sits at a slightly
            // different depth from its neighbour.
            StartPos.x += 0.12f;
            StartPos.z -= 0.0004f;
        }

        // Right opponent backs: the PaiPeiMaterial material, Card(13) drawn with the last flag
        // true, stepping 0.04 to the left. The local RightCardsPos is the moving position, while
        // this.RightCardsPos is the class-level list that records each one.
        for (int i = 0; i < RightCardsCount; i++) //右边剩下的牌
        {
            GameObject rightPBs = (GameObject)Instantiate(AssetsLoader.CoomonRes.prefab["Carder"]);
            rightPBs.name = "rightPBs_" + i;
            rightPBs.GetComponent<MeshRenderer>().material = PaiPeiMaterial;
            rightPBs.transform.position = RightCardsPos;
            rightPBs.transform.localScale = cardScale;
            CardCreater.DrawBigCard(rightPBs, new Card(13), true);
            rightPBs.transform.parent = RightCardsParent.transform;
            RightPaiBeiList.Add(rightPBs);
            this.RightCardsPos.Add(RightCardsPos);
            // Outside reconnect the backs start inactive. On reconnect they are visible at once.
            if (!reconnect)
            {
                rightPBs.active = false;
            }
            RightCardsPos.x -= 0.04f;
        }
        // Left opponent backs mirror the right ones, stepping 0.04 to the right and recorded in
        // the class-level LeftCardsPos list.
        for (int i = 0; i < leftCardsCount; i++) //左边剩下的牌
        {
            GameObject leftPBs = (GameObject)Instantiate(AssetsLoader.CoomonRes.prefab["Carder"]);
            leftPBs.transform.parent = LeftCardsParent.transform;
            leftPBs.name = "leftPBs_" + i;
            leftPBs.GetComponent<MeshRenderer>().material = PaiPeiMaterial;
            leftPBs.transform.position = LeftCardsPos;
            leftPBs.transform.localScale = cardScale;
            CardCreater.DrawBigCard(leftPBs, new Card(13), true);
            LeftPaiBeiList.Add(leftPBs);
            this.LeftCardsPos.Add(LeftCardsPos);
            if (!reconnect)
            {
                leftPBs.active = false;
            }
            LeftCardsPos.x += 0.04f;
        }
        // Only on reconnect are the counters set here: JiShuQi[0] shows the right count and
        // JiShuQi[1] the left.
        if (reconnect)
        {
            JiShuQi[0].GetComponent<SpriteText>().Text = RightPaiBeiList.Count.ToString();
            JiShuQi[1].GetComponent<SpriteText>().Text = LeftPaiBeiList.Count.ToString();
        }
        #endregion
    }
    /// <summary>
    /// 如果左边或者右边是地主，重新初始化卡片
    //  防止看到地主的牌，如果出牌后重绘几张牌
    /// </summary>
    /// <param name="flag"></param>
    private void ReDrawDizhuCards(int flag)
    {
        // Flag 1 clears the right back-card list and flag 2 the left. Any other flag clears
        // nothing, creates nothing and leaves both counters unchanged.
        if (flag==1)
        {
            foreach (GameObject game in RightPaiBeiList)
            {
                Destroy(game);
            }
            RightPaiBeiList.Clear();
        }
        else if (flag==2)
        {
            foreach (GameObject game in LeftPaiBeiList)
            {
                Destroy(game);
            }
            LeftPaiBeiList.Clear();
        }
        Vector3 LeftCardsPos = new Vector3(-2.996026f, 1.826134f, -6.318875f); //左边剩下的牌位置
        Vector3 RightCardsPos = new Vector3(1.00011f, 1.826134f, -6.315f);
        Vector3 cardScale = new Vector3(0.9174201f, 0.9174201f, 0.9174201f);//手上牌以及对家剩余牌的缩放
        Quaternion rotation = Quaternion.identity;
        rotation.eulerAngles = new Vector3(90, 180, 0);
        // Always builds 20 backs for the chosen side, spaced 0.035, which is tighter than
        // DrawCards' 0.04. Unlike DrawCards, no card face is drawn and no positions are recorded
        // in the class-level lists.
        for (int i = 0; i < 20; i++) //右边剩下的牌
        {
            if (flag == 1)
            {
                GameObject rightPBs = (GameObject)Instantiate(AssetsLoader.CoomonRes.prefab["Carder"]);
                rightPBs.name = "rightPBs_" + i;
                rightPBs.GetComponent<MeshRenderer>().material = PaiPeiMaterial;
                rightPBs.transform.position = RightCardsPos;
                rightPBs.transform.localScale = cardScale;
                rightPBs.transform.parent = RightCardsParent.transform;
                RightPaiBeiList.Add(rightPBs);
                RightCardsPos.x -= 0.035f ;
            }
            else if (flag == 2)
            {
                GameObject leftPBs = (GameObject)Instantiate(AssetsLoader.CoomonRes.prefab["Carder"]);
                leftPBs.transform.parent = LeftCardsParent.transform;
                leftPBs.name = "leftPBs_" + i;
                leftPBs.GetComponent<MeshRenderer>().material = PaiPeiMaterial;
                leftPBs.transform.position = LeftCardsPos;
                leftPBs.transform.localScale = cardScale;
                LeftPaiBeiList.Add(leftPBs);
                LeftCardsPos.x += 0.035f;
            }
        }
        // The matching counter is set from the rebuilt list, so it reads 20.
        if (flag == 1)
        {
            JiShuQi[0].GetComponent<SpriteText>().Text = RightPaiBeiList.Count.ToString();
        }
        else if (flag == 2)
        {
            JiShuQi[1].GetComponent<SpriteText>().Text = LeftPaiBeiList.Count.ToString();
        }
    }
    /// <summary>
    /// 显示自己出的牌卡片
    /// </summary>
    /// <param name="OutCards"></param>
    /// <param name="hisp"></param>
    /// <param name="dir"></param>
    /// <returns></returns>
    private System.Collections.IEnumerator DrawSelfOutCards(List<Card> OutCards, DdzRule.CardPatterns hisp,DeskDircetion dir)
    {
        // Start of the row laid under SelfOutCardsParentBegin. It shifts right by 0.12 per half
        // card. Example: 5 cards gives count 2.5, so x = -1.04 + 0.3 = -0.74.
        Vector3 myPos = new Vector3(-1.04f, 0.2770259f, -5.95f);
        Quaternion quaternion = Quaternion.identity;
        quaternion.eulerAngles = new Vector3(90, 180, 0);
        List<GameObject> MyOutCards = new List<GameObject>();
        float count = OutCards.Count / 2f;
        myPos.x += count * 0.12f;
        // For every pattern except Plane, a hidden copy of each card is placed under
        // SelfOutCardsParentBegin.
        if (hisp != DdzRule.CardPatterns.Plane)
        {
            for (int i = 0; i < OutCards.Count; i++)
            {
                GameObject outMyCard1 = (GameObject)Instantiate(AssetsLoader.CoomonRes.prefab["Carder"]);
                outMyCard1.name = "SelfOutCards_" + i;
                outMyCard1.transform.position = myPos;
                CardCreater.DrawSmallCard(outMyCard1, OutCards[i], false);
                outMyCard1.renderer.enabled = false;
                MyOutCards.Add(outMyCard1);
                outMyCard1.transform.parent = SelfOutCardsParentBegin.transform;
            }
        }
        // Each branch first redraws the visible row through the two-argument overload, then starts
        // the pattern's effect. The bomb effects run as separate coroutines, so this one does not
        // wait for them.
        switch (hisp)
        {
            case DdzRule.CardPatterns.Plane:
                DrawSelfOutCards(OutCards, hisp);
                Plane_ani(dir);
                foreach (GameObject go in MyOutCards)
                {
                    yield return new WaitForSeconds(0.05f);
                    go.renderer.enabled = true;
                }
                break;
            case DdzRule.CardPatterns.Bomb:
                DrawSelfOutCards(OutCards, hisp);
                StartCoroutine(Boom_King(dir, OutCards)); 
                break;
            case DdzRule.CardPatterns.King_bomb:
                DrawSelfOutCards(OutCards, hisp);
                StartCoroutine(Boom_Rockey(dir, OutCards));
                break;
            default:
                // Other patterns pass None, so the overload leaves every card visible.
                DrawSelfOutCards(OutCards, DdzRule.CardPatterns.None);
                break;
        }
        // The short final wait keeps callers that yield on this coroutine paused for 0.1 s after
        // the cards are laid out.
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Replaces the self out-cards row. Everything under SelfOutCardsParent is removed first, so
    /// cards reparented there by an earlier bomb effect are cleared too.
    /// </summary>
    private void DrawSelfOutCards(List<Card> OutCards, DdzRule.CardPatterns hisp)
    {
        UninstallObjects(SelfOutCardsParent);

        Vector3 myPos = new Vector3(-1.04f, 0.2770259f, -5.95f);
        float count = OutCards.Count /2f;
        // Centres the row on -1.04. Example: 4 cards gives x starting at -1.04 - 0.2 = -1.24, then
        // -1.147, -1.054, -0.961 with 0.093 spacing.
        myPos.x -= count * 0.1f;
        for (int i = 0; i < OutCards.Count; i++)
        {
            GameObject outMyCard = (GameObject)Instantiate(AssetsLoader.CoomonRes.prefab["Carder"]);
            outMyCard.name = "SelfOutCards_" + i;
            outMyCard.transform.position = myPos;
            CardCreater.DrawSmallCard(outMyCard, OutCards[i], false);  
            // Bomb and rocket cards are drawn hidden because Boom_King and Boom_Rockey show their
            // own copies and reparent them into SelfOutCardsParent once the effect ends.
            if (hisp==DdzRule.CardPatterns.King_bomb || hisp==DdzRule.CardPatterns.Bomb)
            {
                outMyCard.renderer.enabled = false;
            }
            outMyCard.transform.parent = SelfOutCardsParent.transform;
            myPos.x += 0.093f;
            myPos.z -= 0.0004f;
        }
    }
    /// <summary>
    /// 显示出牌的卡片
    /// </summary>
    /// <param name="OutCards"></param>
    /// <param name="hisp"></param>
    /// <param name="dir"></param>
    /// <returns></returns>
    private System.Collections.IEnumerator DrawRightOutCards(List<Card> OutCards, DdzRule.CardPatterns hisp, DeskDircetion dir)
    {
        // Lays out the right seat's played cards, centred the same way around 0.083. Existing
        // children of RightOutCardsParent are not cleared here.
        Vector3 myPos = new Vector3(0.083f, 1.122566f, -5.95f);
        List<GameObject> rightOutCards = new List<GameObject>();
        float count = OutCards.Count/2f;
        myPos.x -= count * 0.1f;
        for (int i = 0; i < OutCards.Count; i++)
        {
            GameObject myCard = (GameObject)Instantiate(AssetsLoader.CoomonRes.prefab["Carder"]);
            myCard.name = "RightOutCards_" + i;
            myCard.transform.position = myPos;
            CardCreater.DrawSmallCard(myCard, OutCards[i], false);
            myCard.transform.parent = RightOutCardsParent.transform;
            // Plane, bomb and rocket cards start hidden. Plane cards are revealed below, and bomb
            // cards are replaced by the effect's own copies.
            if (hisp==DdzRule.CardPatterns.Plane || hisp==DdzRule.CardPatterns.Bomb || hisp==DdzRule.CardPatterns.King_bomb)
            {
                myCard.renderer.enabled = false;
            }
            rightOutCards.Add(myCard);
            myPos.x += 0.093f;
            myPos.z -= 0.0004f;
        }
        // Plane: starts the plane effect, then reveals one card every 0.1 s. bLastPlane is set
        // only after all cards are shown.
        if (hisp==DdzRule.CardPatterns.Plane)
        {
            Plane_ani(dir);
            foreach (GameObject go in rightOutCards)
            {
                go.renderer.enabled = true;
                yield return new WaitForSeconds(0.1f);
            }
            bLastPlane = true;
        }
        else if (hisp==DdzRule.CardPatterns.Bomb)
        {
            StartCoroutine(Boom_King(dir, OutCards));  
        }
        else if (hisp==DdzRule.CardPatterns.King_bomb)
        {
            StartCoroutine(Boom_Rockey(dir, OutCards)); 
        }
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Left-seat version of DrawRightOutCards, centred around -2, with each card's local scale set
    /// to 1 after positioning. Unlike the right seat it never sets bLastPlane.
    /// </summary>
    private System.Collections.IEnumerator DrawLeftOutCards(List<Card> OutCards, DdzRule.CardPatterns hisp, DeskDircetion dir)
    {
        Vector3 myPos = new Vector3(-2f, 1.11635f, -5.95f);
        Vector3 scale = new Vector3(1, 1, 1);
        List<GameObject> leftOutCards = new List<GameObject>();
        float count = OutCards.Count/2f;
        myPos.x -= count * 0.1f;
        for (int i = 0; i < OutCards.Count; i++)
        {
            GameObject myCard = (GameObject)Instantiate(AssetsLoader.CoomonRes.prefab["Carder"]);
            myCard.name = "LeftOutCards_" + i;
            myCard.transform.position = myPos;
            myCard.transform.localScale = scale;
            CardCreater.DrawSmallCard(myCard, OutCards[i], false);
            myCard.transform.parent = LeftOutCardsParent.transform;
            if (hisp == DdzRule.CardPatterns.Plane || hisp == DdzRule.CardPatterns.Bomb || hisp == DdzRule.CardPatterns.King_bomb)
            {
                myCard.renderer.enabled = false;
            }
            leftOutCards.Add(myCard);
            myPos.x += 0.093f;
            myPos.z -= 0.0004f;
        }
        if (hisp == DdzRule.CardPatterns.Plane)
        {
            Plane_ani(dir);
            foreach (GameObject go in leftOutCards)
            {
                go.renderer.enabled = true;
                yield return new WaitForSeconds(0.1f);
            }
        }
        else if (hisp == DdzRule.CardPatterns.Bomb)
        {
            StartCoroutine(Boom_King(dir, OutCards));
        }
        else if (hisp == DdzRule.CardPatterns.King_bomb)
        {
            StartCoroutine(Boom_Rockey(dir, OutCards));
        }
        yield return new WaitForSeconds(0.1f);
    }
    /// <summary>
    /// 游戏结束后重绘左边和右边卡牌
    /// </summary>
    /// <param name="deskIndex"></param>
    /// <param name="SG"></param>
    private void EndDrawLeftOrRightCards(int deskIndex,DDZDataClass.ST_GameResult SG)
    {
        // Maps deskIndex to that seat's byte array and count in the game result. An index outside
        // 0–2 leaves count at 0, so nothing is drawn.
        DeskDircetion dir = GetDirection(deskIndex);
        List<Card> cards = new List<Card>();
        int count = 0;
        byte[] pbCards = null;
        if (deskIndex == 0)
        {
            pbCards = SG.byCards0;
            count = SG.byCardsCount[0];
        }
        else if (deskIndex == 1)
        {
            pbCards = SG.byCards1;
            count = SG.byCardsCount[1];
        }
        else if (deskIndex == 2)
        {
            pbCards = SG.byCards2;
            count = SG.byCardsCount[2];
        }
        bool drawFlag = false;
        // Each byte becomes a Card, and the list is sorted by Card's own ordering before layout.
        for (int i = 0; i < count; i++)
        {
            cards.Add(new Card(pbCards[i]));
        }
        cards.Sort();
        Vector3 LpBsPos = new Vector3(-3.47f, 1.11635f, -6.315f);
        Vector3 RpBsPos = new Vector3(0.287f, 1.11635f, -6.315f);
        // Only a 右边 or 左边 seat is drawn. A 当前 seat gets no cards from this method.
        if (dir == DeskDircetion.右边)
        {
            for (int i = 0; i < cards.Count; i++)
            {
                // After 11 cards the row wraps once to a second row at y 0.758006, with x reset to
                // the row start. Example: 17 cards gives 11 on top (right seat x 0.287 to 1.287)
                // and 6 below.
                if (i >= 11 && !drawFlag)
                {
                    RpBsPos.x = 0.287f;
                    RpBsPos.y = 0.758006f;
                    RpBsPos.z = -6.32826f;
                    drawFlag = true;
                }

                // Face-up big cards are placed under the seat's out-cards parent, 0.1 apart with a
                // 0.0004 z step.
                GameObject rightCards = (GameObject)Instantiate(AssetsLoader.CoomonRes.prefab["Carder"]);
                rightCards.name = "RightOutCards_" + i;
                rightCards.transform.position = RpBsPos;
                CardCreater.DrawBigCard(rightCards, cards[i], false);
                rightCards.transform.parent = RightOutCardsParent.transform;
                RpBsPos.x += 0.1f;
                RpBsPos.z -= 0.0004f;
            }
        }
        else if (dir == DeskDircetion.左边)
        {
            for (int i = 0; i < cards.Count; i++)
            {
                if (i >= 11 && !drawFlag)
                {
                    LpBsPos.x = -3.47f;
                    LpBsPos.y = 0.758006f;
                    LpBsPos.z = -6.326451f;
                    drawFlag = true;
                }
                GameObject leftCards = (GameObject)Instantiate(AssetsLoader.CoomonRes.prefab["Carder"]);
                leftCards.name = "LeftOutCards_" + i;
                leftCards.transform.position = LpBsPos;
                CardCreater.DrawBigCard(leftCards, cards[i], false);
                leftCards.transform.parent = LeftOutCardsParent.transform;
                LpBsPos.x += 0.1f;
                LpBsPos.z -= 0.0004f;
            }
        }
    }

    /// <summary>
    ///理牌动画结束后重画自己手上的牌
    /// </summary>
    /// <param name="Cards"></param>
    private void ReDrawSelfCards(List<Card> Cards)
    {
        // Every object in MyCardsDic is destroyed and the dictionary emptied before the hand is
        // rebuilt, so old keys cannot collide with the new "0".."n-1" keys.
        foreach (GameObject card in MyCardsDic.Values)
        {
            Destroy(card);
        }
        MyCardsDic.Clear();
        Vector3 StartPos = new Vector3(-2.174853f, -0.61f, -5.95f);
        // Uses the same centring as DrawCards. Example: 20 cards gives Count 0, so the row starts
        // at -2.174853.
        int Count = 20 - Cards.Count;
        StartPos.x += 0.06f * Count;
        for (int i = 0; i < Cards.Count; i++)
        {
            GameObject myCard = (GameObject)Instantiate(AssetsLoader.CoomonRes.prefab["Carder"]);
            myCard.name = "mycards_" + i;
            myCard.transform.position = StartPos;
            myCard.AddComponent<CardAttribute>();
            CardAttribute ca = myCard.GetComponent<CardAttribute>();
            // The attribute value comes from MyListCards[i] while the face is drawn from Cards[i],
            // so MyListCards must hold at least Cards.Count items. Num records the slot index.
            ca.MyAttribute = MyListCards[i];
            ca.Num = i;
            CardCreater.DrawBigCard(myCard, Cards[i], false);
            myCard.transform.parent = SelfCardsParent.transform;
            // Unlike DrawCards, this neither fills SelfCardsPos nor adds to MyPaiBeiList, and the
            // new cards stay active.
            MyCardsDic.Add(i.ToString(), myCard);
            StartPos.x += 0.12f;
            StartPos.z -= 0.0004f;
        }
        // AddCardAction receives the rebuilt dictionary once all cards exist.
        AddCardAction(MyCardsDic);
    }
}
