/*
 * Turns server messages about table cards into scene changes: each handler parses its byte payload
 * with DataParse.AnalysisData, then builds, moves or redraws card GameObjects under MyShouPai,
 * DMShouPai and the CommonCard containers. A drawn card is held in the GGP field, turned by
 * delayfaggp through iTween, and ggpOnFinishd adds the leaf effect and sound when the turn ends.
 * Discards move a new card to a stack layer chosen by the length of that location's GgpList
 * string, then append the card's Level to it. Several handlers share the HTCountdowntimer on
 * TimeCount, each overwriting its index, WaitTime and OnTimeStop, and they start or stop the
 * coroutines that drive auto-play.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class YBHT_Main : GameParent
{
    /// <summary>
    /// Passes the raw message to GgCardreSort without parsing it, so the payload format is whatever
    /// GgCardreSort expects.
    /// </summary>
    public void RESET_TABLE_CARD(object message)
    {
        GgCardreSort(message);
    }

    /// <summary>
    /// Waits four seconds and then arms the shared countdown. The index 0 branch runs only when
    /// IsTuoGuan is off and the local desk is ZhuangIndex. The index 1 branch runs only when
    /// IsDMTuoguan is off and the local desk is not ZhuangIndex. Any other combination arms no
    /// countdown, and at most the EnableTimer call below runs.
    /// </summary>
    IEnumerator delaytimecount(int index)
    {
        //时间当用户点托管按钮之后也会走以下方法
        if (IsTuoGuan || IsDMTuoguan)
        {
            // Either auto-play flag calls EnableTimer before any wait; the branches below may
            // still both be skipped.
            this.EnableTimer();
        }

        // The snapshot is taken before the wait and captured by the expiry delegate, so cards
        // added to MyShouPai afterwards are not disabled when the timer runs out.
        Transform[] child1 = MyShouPai.GetComponentsInChildren<Transform>();
        if (!IsTuoGuan && index == 0 && (byte)GlobalClass.CurrentPlayer.DeskIndex == this.ZhuangIndex)
        {
            yield return new WaitForSeconds(4f);
            UnityEngine.Debug.Log("=====出牌定时器==出牌定时器==出牌定时器==" + ZhuangIndex);
            // TimeCount's timer is shared with the other handlers, so these assignments replace
            // whatever index, wait time and callback another handler set, such as the 10 second
            // callback in CHOOSE_TABLE_CARD.
            TimeCount.GetComponent<HTCountdowntimer>().index = index;
            TimeCount.GetComponent<HTCountdowntimer>().BeginToCount();
            TimeCount.GetComponent<HTCountdowntimer>().WaitTime = 5.0f;
            // On expiry the hand cards stop taking clicks and ZongTong is destroyed if it is
            // active. The callback then clears itself, so a later stop of the same timer does not
            // run it again.
            TimeCount.GetComponent<HTCountdowntimer>().OnTimeStop = delegate ()
            {
                //托管之后不再显示牌禁用事件
                for (int i = 1; i < child1.Length; i++)
                {
                    child1[i].gameObject.GetComponent<BoxCollider>().enabled = false;
                }
                if (ZongTong != null)
                {
                    if (ZongTong.activeInHierarchy)
                    {
                        NGUITools.Destroy(ZongTong);
                    }
                }

                UnityEngine.Debug.Log("=//时间到响应事件======//时间到响应事件====//时间到响应事件===//时间到响应事件=");
                TimeCount.GetComponent<HTCountdowntimer>().OnTimeStop = null;
            };
        }

        //出盟牌定时器
        if (!IsDMTuoguan && index == 1 && (byte)GlobalClass.CurrentPlayer.DeskIndex != this.ZhuangIndex)
        {
            // The non-dealer countdown has the same 4 s delay and 5 s wait, but its callback only
            // logs and clears itself; the hand stays clickable.
            yield return new WaitForSeconds(4f);
            TimeCount.GetComponent<HTCountdowntimer>().index = index;
            TimeCount.GetComponent<HTCountdowntimer>().BeginToCount();
            TimeCount.GetComponent<HTCountdowntimer>().WaitTime = 5.0f;
            TimeCount.GetComponent<HTCountdowntimer>().OnTimeStop = delegate ()
            {
                UnityEngine.Debug.Log("=//时间到响应事件======//时间到响应事件====//时间到响应事件===//时间到响应事件=");
                TimeCount.GetComponent<HTCountdowntimer>().OnTimeStop = null;
            };
        }
    }


    /// <summary>
    /// 给当前玩家抓牌：生成公共牌，并在短暂延时后按抓牌位置播放翻转动画。
    /// </summary>
    /// <param name="message"></param>
    public void DRAW_ALL_PLAYERS(object message)
    {
        // Handles a drawn common card: hides the chi selector, parses the payload, spawns a
        // Gongongpai card under CommonCard, shows its face, and starts delayfaggp to turn it
        // toward the draw location.
        UnityEngine.Debug.Log("=给当前玩家抓牌===DRAW_ALL_PLAYERS====");
        if (selectchicard.activeInHierarchy)
        {
            NGUITools.SetActive(selectchicard, false);
        }

        // The time string is used only in the log below. Hour, minute and second are padded to two
        // digits, so hour 9 becomes "09".
        string str = "   ";
        str += DateTime.Now.Hour > 9 ? DateTime.Now.Hour.ToString() : "0" + DateTime.Now.Hour.ToString();
        str += ":";
        str += DateTime.Now.Minute > 9 ? DateTime.Now.Minute.ToString() : "0" + DateTime.Now.Minute.ToString();
        str += ":";
        str += DateTime.Now.Second > 9 ? DateTime.Now.Second.ToString() : "0" + DateTime.Now.Second.ToString();
        str += ":";
        str += DateTime.Now.Second > 9 ? DateTime.Now.Second.ToString() : "0" + DateTime.Now.Millisecond.ToString();

        // The message must be the serialized DRAW_ALL_PLAYERS byte array; cardIndex gives the card
        // value and location selects the rotation.
        YBHTDataClass.DRAW_ALL_PLAYERS DCP = DataParse.AnalysisData<YBHTDataClass.DRAW_ALL_PLAYERS>((byte[])message);
        UnityEngine.Debug.Log("===给当前玩家抓牌====给当前玩家抓牌===给当前玩家抓牌==11111111111==" + str);
        UnityEngine.Debug.Log("====DCP.cardIndex====" + DCP.cardIndex + "=====DCP.location========" + DCP.location);
        // GGP is a field, so a second draw before the first turn finishes replaces it, and both
        // delayfaggp and ggpOnFinishd then act on the newest card.
        GGP = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["Gongongpai"] as GameObject);
        GGP.transform.parent = CommonCard.transform;
        GGP.transform.localScale = new UnityEngine.Vector3(4.70016f, 1f, 7.400064f);
        GGP.transform.localPosition = new UnityEngine.Vector3(-135.3999f, -12.17011f, -300f);
        // Data is set before drawing because OBTAIN_TABLE_CARD later finds CommonCard children by
        // comparing CardDataValue.Data.Level.
        GGP.GetComponent<CardDataValue>().Data = new YBHTCard(DCP.cardIndex);
        YBHTCardStructure.DrawBigCard(GGP, new YBHTCard(DCP.cardIndex), false);


        StartCoroutine(delayfaggp(DCP.cardIndex, DCP.location));
    }

    /// <summary>
    /// After 0.5 s, turns GGP about its local z axis to 1440 + location * 90 degrees. For location
    /// 3 the target is 1710, which is four full turns plus 270. A location outside 0 to 9 matches
    /// no pass of the loop, so no tween starts and ggpOnFinishd is never called.
    /// </summary>
    IEnumerator delayfaggp(byte cardIndex, byte location)
    {
        yield return new UnityEngine.WaitForSeconds(0.5f);

        int n = 0;
        // The loop covers 0 to 9, and location can equal only one of those values, so at most one
        // tween starts.
        while (n <= 9)
        {

            if (location == n)
            {
                // iTween calls ggpOnFinishd on this gameObject by name when the tween completes,
                // so renaming that method would silently drop the effect and the sound.
                iTween.RotateTo(GGP, iTween.Hash(
                        "islocal", true,
                     //横的
                     "z", 1440 + n * 90f,
                     "time", 0.3f,
                     "oncomplete", "ggpOnFinishd",
                     "oncompletetarget", gameObject
                ));
            }
            n++;
        }
    }

    /// <summary>
    /// On the first call while isfirstchi is set, shows selectchicard1 to the chooser or
    /// OtherShowchipai to everyone else, and starts a 10 second countdown. Later calls either start
    /// delayshowchiselect for the chooser or show OtherShowchipai to the others.
    /// </summary>
    public void CHOOSE_TABLE_CARD(object message)
    {
        YBHTDataClass.CHOOSE_TABLE_CARD CTC = DataParse.AnalysisData<YBHTDataClass.CHOOSE_TABLE_CARD>((byte[])message);
        // drawLocation must be a valid index into GgpList, because the log below reads
        // GgpList[drawLocation] before anything is shown.
        int drawLocation = Convert.ToInt32(CTC.drawLocation);
        UnityEngine.Debug.Log("======CHOOSE_TABLE_CARD===选择发牌吃的牌====" + CTC.drawLocation + "=====CTC.cardindex======" + CTC.cardindex);
        UnityEngine.Debug.Log("==给当前玩家抓牌====GgpList[n]==" + GgpList[drawLocation]);
        if (isfirstchi)
        {
            if ((byte)GlobalClass.CurrentPlayer.DeskIndex == CTC.playerIndex)
            {
                NGUITools.SetActive(selectchicard1, true);
            }
            else
            {
                NGUITools.SetActive(OtherShowchipai, true);
            }

            TimeCount.GetComponent<HTCountdowntimer>().index = 0;
            TimeCount.GetComponent<HTCountdowntimer>().BeginToCount();
            TimeCount.GetComponent<HTCountdowntimer>().WaitTime = 10.0f;
            // Timeout hides only selectchicard1; OtherShowchipai shown to other players stays
            // active.
            TimeCount.GetComponent<HTCountdowntimer>().OnTimeStop = delegate ()
            {
                UnityEngine.Debug.Log("=//时间到响应事件======//时间到响应事件====//时间到响应事件===//时间到响应事件111=");
                NGUITools.SetActive(selectchicard1, false);

                UnityEngine.Debug.Log("=//时间到响应事件======//时间到响应事件====//时间到响应事件===//时间到响应事件222=");
                TimeCount.GetComponent<HTCountdowntimer>().OnTimeStop = null;
            };
            // Cleared after the first selection, so the following calls take the else branch.
            isfirstchi = false;

            UnityEngine.Debug.Log("===选择公共吃的牌=======1111111111111====");
        }
        else
        {
            if ((byte)GlobalClass.CurrentPlayer.DeskIndex == CTC.playerIndex)
            {
                // The chooser's selector is opened through a coroutine and receives drawLocation
                // and the flag true.
                StartCoroutine(delayshowchiselect(0, string.Empty, drawLocation, true));
            }
            else
            {
                NGUITools.SetActive(OtherShowchipai, true);
            }
            UnityEngine.Debug.Log("===选择公共吃的牌=======22222222222222====");
        }



    }
    /// <summary>
    /// +>方 法 名：
    //  +>功 能：  重新刷新第二次发牌时自己手牌的显示数据信息
    //  +>此方法由服务器向本客户端下发手牌数据信息，在有吃牌杠牌发生时都会进行刷新
    /// </summary>
    /// <param name="message"></param>
    public void REFRESH_HAND_CARD(object message)
    {
        // Rebuilds the local hand from a ';'-separated list. For "12;5;33;" Split gives four
        // pieces, the last one empty, and the loop stops at Length - 1, so three cards are read.
        // Without a trailing ';' the final card would be dropped.
        YBHTDataClass.REFRESH_HAND_CARD handCard = DataParse.AnalysisData<YBHTDataClass.REFRESH_HAND_CARD>((byte[])message);
        UnityEngine.Debug.Log("=========RHD.handCardListString======" + handCard.handCardListString + "==RHD.isboom)====" + handCard.isboom);
        Transform[] child1 = MyShouPai.GetComponentsInChildren<Transform>();
        // Show_card has ten slots, so more than ten parsed cards would throw an
        // IndexOutOfRangeException in the fill loop.
        YBHTCard[] Show_card = new YBHTCard[10];
        List<byte> MyShouPaiList = new List<byte>();
        string[] havecardlist = handCard.handCardListString.Split(';');
        for (int i = 0; i < havecardlist.Length - 1; i++)
        {
            MyShouPaiList.Add(Convert.ToByte(havecardlist[i]));
        }
        // Each existing hand card gets its own instance of the Center_card9 material and is made
        // visible. The child whose index equals havecardlist.Length is destroyed. With "12;5;33;"
        // that is child 4, the fourth card object, leaving three.
        for (int i = 1; i < child1.Length; i++)
        {
            child1[i].gameObject.renderer.sharedMaterial = Instantiate(AssetsLoader.HTRes.materials["Center_card9"] as Material) as Material;
            child1[i].renderer.enabled = true;
            if (i == havecardlist.Length)
            {
                NGUITools.Destroy(child1[i].gameObject);
            }
        }

        for (int i = 0; i < MyShouPaiList.Count; i++)
        {
            Show_card[i] = new YBHTCard(MyShouPaiList[i]);
        }
        // ShouPaiObject is reset to a single entry that maps 当前位置 to MyShouPai.
        this.ShouPaiObject.Clear();
        ShouPaiObject.Add(YBHTDeskDircetion.当前位置, MyShouPai);
        // The children are read again after the destroy, so this loop works on the current hand
        // objects.
        Transform[] Prefabchild1 = MyShouPai.GetComponentsInChildren<Transform>();

        // Child i gets parsed card i - 1, so the server's order becomes the left-to-right object
        // order. Children beyond the parsed count would receive null entries.
        for (int i = 1; i < Prefabchild1.Length; i++)
        {
            Prefabchild1[i].GetComponent<CardDataValue>().Data = Show_card[i - 1];
            Prefabchild1[i].GetComponent<CardDataValue>().bShouPai = true;
            YBHTCardStructure.DrawBigCard(Prefabchild1[i].gameObject, Show_card[i - 1], false);
        }
        UnityEngine.Debug.Log("===REFRESH_HAND_CARD==OVER==");


    }
    /// <summary>
    /// 当翻转完成之后 显示场景翻转的特效
    /// </summary>
    void ggpOnFinishd()
    {
        // Called by iTween when GGP's rotation ends. Spawns Leaf_ani under CommonCard1 at GGP's
        // local x and y. GGP belongs to CommonCard, so the effect lines up only if both containers
        // share a local frame.
        GameObject leaf_Animation = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["Leaf_ani"] as GameObject);
        leaf_Animation.transform.parent = CommonCard1.transform;
        leaf_Animation.transform.localPosition = new UnityEngine.Vector3(GGP.transform.localPosition.x, GGP.transform.localPosition.y, -0.1f);
        leaf_Animation.transform.localScale = new UnityEngine.Vector3(4.70016f, 1f, 7.400064f);
        // isOpenSound 0 plays outcard_nochi and 1 plays silence. Any other value keeps the
        // previous clip, and Play still runs.
        if (isOpenSound == 0)
        {
            Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["outcard_nochi"] as AudioClip;
        }
        if (isOpenSound == 1)
        {
            Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
        }
        Sound_Texiao.GetComponent<UIPlaySound>().Play();
    }

    /// <summary>
    /// +>方法名：
    /// +>功  能：指示当前出牌位置下发
    /// +>此消息由服务器向客户端下发，播客户端收到此消息后， 需要知道通知为了检查当前出牌玩家位置数据是否是自己，
    ///   当不是自己时， 说明玩家打出过牌，此时需要根据下发的玩家打出的牌值在当前视图上绘制已打出的牌， 绘制位置按该位置已有的牌数决定放在哪一层
    /// </summary>
    public void DISCARD_ALL_PLAYERS(object message)
    {
        // Handles a discard from any seat. For other seats it replaces the top DM card with a
        // face-up card, sends that card to a layer at its location, and records it in GgpList. For
        // the local seat or status 3 it only stores the status. Afterwards it may start auto-play
        // for the local seat.
        YBHTDataClass.DISCARD_ALL_PLAYERS DAP = DataParse.AnalysisData<YBHTDataClass.DISCARD_ALL_PLAYERS>((byte[])message);
        UnityEngine.Debug.Log("==通知所有人当前玩家出牌的消息通知所有人当前玩家出牌的消息==DAP.cardIndex=======" + DAP.cardIndex
            + "======DAP.location=====" + DAP.location + "=======DAP.dir======" + DAP.dir + "=DAP.discardStatusd==" + DAP.discardStatusd);

        string str = "   ";
        str += DateTime.Now.Hour > 9 ? DateTime.Now.Hour.ToString() : "0" + DateTime.Now.Hour.ToString();
        str += ":";
        str += DateTime.Now.Minute > 9 ? DateTime.Now.Minute.ToString() : "0" + DateTime.Now.Minute.ToString();
        str += ":";
        str += DateTime.Now.Second > 9 ? DateTime.Now.Second.ToString() : "0" + DateTime.Now.Second.ToString();
        str += ":";
        str += DateTime.Now.Second > 9 ? DateTime.Now.Second.ToString() : "0" + DateTime.Now.Millisecond.ToString();
        UnityEngine.Debug.Log("======通知所有人当前玩家出牌的消息===DISCARD_ALL_PLAYERS====111111111111===" + str);

        // drawLocation picks both the GgpList entry and the PlaneN target; location 0 maps to
        // Plane1.
        int drawLocation = Convert.ToInt32(DAP.location);
        // index1 is the descendant count minus the root, so with five cards it looks up "Dmcard5".
        // The cards are expected to be named Dmcard1 to DmcardN in order.
        Transform[] child1 = DMShouPai.GetComponentsInChildren<Transform>();
        int index1 = child1.Length - 1;
        //桌子出的牌
        GameObject DMdrawcard = FindChild(DMShouPai, "Dmcard" + index1);
        //获取出牌玩家id

        CurrentOutCardPlayerIndex = DAP.dir;
        // Status 0 also calls StopAllCoroutines, which ends every coroutine on this behaviour,
        // including pending delayfaggp and chipai_ani animations.
        EnableTimer();
        if (DAP.discardStatusd == 0)
        {
            StopAllCoroutines();
        }

        //自己出牌之后不走这个方法
        if ((byte)GlobalClass.CurrentPlayer.DeskIndex != DAP.dir
            && DAP.discardStatusd != 3)
        {
            // Runs only when another seat discarded and the status is not 3.
            this.EnableTimer();
            // delaytimecount is started by name and delaytimecountnextplay is kept in nextplayTimer,
            // so both pending countdowns are stopped here.
            StopCoroutine("delaytimecount");
            if (nextplayTimer != null) StopCoroutine(nextplayTimer);

            // The new card takes the scale and x/y of the DM card it replaces, with z -0.9 to
            // bring it forward. The DM card is destroyed afterwards, so it is read first.
            GameObject newcard = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["Dmoutcard"] as GameObject);
            newcard.transform.parent = CommonCard.transform;
            newcard.transform.localScale = DMdrawcard.transform.localScale;
            newcard.transform.localPosition = new Vector3(DMdrawcard.transform.localPosition.x, DMdrawcard.transform.localPosition.y, -0.9f);
            newcard.GetComponent<CardDataValue>().Data = new YBHTCard(DAP.cardIndex);
            YBHTCardStructure.DrawBigCard(newcard, newcard.GetComponent<CardDataValue>().Data, false);

            NGUITools.Destroy(DMdrawcard);

            // A cardIndex of 99 is removed through delayDestoryBoomcard with no delay and is never
            // added to GgpList.
            if (DAP.cardIndex == 99)
            {
                StartCoroutine(delayDestoryBoomcard(newcard, 0.0f));
            }
            else
            {
                // GgpList[drawLocation] grows by "Level," for each card, so its length counts
                // stacked cards when levels have two digits. For example "12,34,56," has length 9
                // and the card goes to CommonCard3. Length 12 or more also uses CommonCard3. A
                // length that matches no branch, such as 2 from a one-digit level, leaves the
                // tween target unchanged, but the card is still appended.
                if (GgpList[drawLocation].Length == 0)
                {
                    // The card is renamed to the same number as its target plane, such as "1" for
                    // Plane1.
                    newcard.GetComponent<TweenTransform>().to = FindChild(CommonCard0, "Plane" + (drawLocation + 1)).transform;
                    newcard.name = "" + (drawLocation + 1);
                    // The first card at a location plays outcard_nochi; stacked cards play
                    // outcard_chi.
                    if (isOpenSound == 0)
                    {
                        Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["outcard_nochi"] as AudioClip;
                    }
                    if (isOpenSound == 1)
                    {
                        Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
                    }
                    Sound_Texiao.GetComponent<UIPlaySound>().Play();


                }
                else if (GgpList[drawLocation].Length == 3)
                {
                    newcard.GetComponent<TweenTransform>().to = FindChild(CommonCard1, "Plane" + (drawLocation + 1)).transform;
                    newcard.name = "" + (drawLocation + 1);
                    if (isOpenSound == 0)
                    {
                        Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["outcard_chi"] as AudioClip;
                    }
                    if (isOpenSound == 1)
                    {
                        Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
                    }
                    Sound_Texiao.GetComponent<UIPlaySound>().Play();
                }
                else if (GgpList[drawLocation].Length == 6)
                {
                    newcard.GetComponent<TweenTransform>().to = FindChild(CommonCard2, "Plane" + (drawLocation + 1)).transform;
                    newcard.name = "" + (drawLocation + 1);
                    if (isOpenSound == 0)
                    {
                        Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["outcard_chi"] as AudioClip;
                    }
                    if (isOpenSound == 1)
                    {
                        Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
                    }
                    Sound_Texiao.GetComponent<UIPlaySound>().Play();
                }
                else if (GgpList[drawLocation].Length == 9)
                {
                    newcard.GetComponent<TweenTransform>().to = FindChild(CommonCard3, "Plane" + (drawLocation + 1)).transform;
                    newcard.name = "" + (drawLocation + 1);
                    if (isOpenSound == 0)
                    {
                        Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["outcard_chi"] as AudioClip;
                    }
                    if (isOpenSound == 1)
                    {
                        Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
                    }
                    Sound_Texiao.GetComponent<UIPlaySound>().Play();
                }
                else if (GgpList[drawLocation].Length >= 12)
                {
                    newcard.GetComponent<TweenTransform>().to = FindChild(CommonCard3, "Plane" + (drawLocation + 1)).transform;
                    newcard.name = "" + (drawLocation + 1);
                    if (isOpenSound == 0)
                    {
                        Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["outcard_chi"] as AudioClip;
                    }
                    if (isOpenSound == 1)
                    {
                        Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
                    }
                    Sound_Texiao.GetComponent<UIPlaySound>().Play();
                }
                // This string is what later discards measure to choose the next layer.
                GgpList[drawLocation] += newcard.GetComponent<CardDataValue>().Data.Level + ",";
            }

            // Other seats' status goes to discardDMStatusd, while the local or status 3 path
            // stores discardStatusd.
            discardDMStatusd = DAP.discardStatusd;
        }
        else
        {
            // Both pending timers are cancelled here too, except delaytimecount, which is stopped
            // only in the other branch and in the auto-play coroutines.
            discardStatusd = DAP.discardStatusd;
            this.EnableTimer();
            if (nextplayTimer != null) StopCoroutine(nextplayTimer);
        }

        //托管之后由客户端代替打牌
        if ((byte)GlobalClass.CurrentPlayer.DeskIndex == DAP.dir && IsTuoGuan)
        {
            // Under IsTuoGuan the client plays the card named by the server for the local seat. If
            // the status is also 1, delaychaoshichupai starts as well, so both coroutines run.
            StartCoroutine(delaytuoguanchupai(DAP.cardIndex));
        }
        if ((byte)GlobalClass.CurrentPlayer.DeskIndex == DAP.dir && DAP.discardStatusd == 1)
        {
            StartCoroutine(delaychaoshichupai(DAP.cardIndex));
        }
    }

    /// <summary>
    /// After 0.1 s, selects the first hand card whose Level equals cardIndex. If none matches,
    /// nothing is selected, but the timer is still re-enabled and delaytimecount stopped.
    /// </summary>
    IEnumerator delaytuoguanchupai(byte cardIndex)
    {
        yield return new WaitForSeconds(0.1f);
        UnityEngine.Debug.Log("====tuoguan====111111111111=====");
        Transform[] child1 = MyShouPai.GetComponentsInChildren<Transform>();
        for (int i = 1; i < child1.Length; i++)
        {
            if (child1[i].GetComponent<CardDataValue>().Data.Level == cardIndex)
            {
                this.SelectShouPai(child1[i].gameObject);
                UnityEngine.Debug.Log("====tuoguan====222222222222=====" + child1[i].gameObject.name);
                break;
            }
        }
        this.EnableTimer();
        StopCoroutine("delaytimecount");
    }
    /// <summary>
    /// Same search as delaytuoguanchupai, but the found card goes to SelectShouPaiChaoShi for the
    /// status 1 path.
    /// </summary>
    IEnumerator delaychaoshichupai(byte cardIndex)
    {
        yield return new WaitForSeconds(0.1f);
        UnityEngine.Debug.Log("====chaoshi====111111111111=====");
        Transform[] child1 = MyShouPai.GetComponentsInChildren<Transform>();
        for (int i = 1; i < child1.Length; i++)
        {
            if (child1[i].GetComponent<CardDataValue>().Data.Level == cardIndex)
            {
                this.SelectShouPaiChaoShi(child1[i].gameObject);
                UnityEngine.Debug.Log("====chaoshi====222222222222=====" + child1[i].gameObject.name);
                break;
            }
        }
        this.EnableTimer();
        StopCoroutine("delaytimecount");
    }
    /// <summary>
    /// +>方 法 名：
    /// +>功  能：吃牌动画
    /// +>此消息由服务器向客户端下发， 客户端尔后会将可以吃的牌的位置下发给客户端， 客户端收到此消息后，
    ///   需要立即判断出牌的人是否是自己， 如果是自己应将吃牌特效消除， 否则应播放该牌的吃特效， 此消息将牌值列表拼接字符串下发， 在拼接过程中每一张牌使用， 分割符进行分割， 
    ///   所以一个发牌吃牌的动画处理流程可能会走多次
    /// </summary>
    /// <param name="message"></param>
    public void OBTAIN_TABLE_CARD(object message)
    {
        // Handles an eat: parses the discard-side and draw-side card lists, collects the
        // CommonCard objects whose Level matches, animates both groups with chipai_ani, and marks
        // matching mission cards for the eating player.
        YBHTDataClass.OBTAIN_TABLE_CARD Cp = DataParse.AnalysisData<YBHTDataClass.OBTAIN_TABLE_CARD>((byte[])message);

        UnityEngine.Debug.Log("==OTC.playerIndex===" + Cp.playerIndex + "====OTC.discardLocation====" + Cp.discardLocation + "====OTC.discardLocationCardListString==="
            + Cp.discardLocationCardListString + "===OTC.drawLocation==" + Cp.drawLocation + "=======OTC.DrawLocationCardListString===" + Cp.DrawLocationCardListString);
        UnityEngine.Debug.Log("===OTC.discardLocationCardListString.Length=" + Cp.discardLocationCardListString.Length.ToString());
        // Keeps the first 18 characters. With seven two-digit entries the result is
        // "11;22;33;44;55;66;", and the parse loop skips the final empty piece, giving six cards
        // to fit the six-slot Cpcards.
        if (Cp.discardLocationCardListString.Length > 18)
        {
            Cp.discardLocationCardListString = Cp.discardLocationCardListString.Substring(0, 18);
        }
        if (selectchicard.activeInHierarchy)
        {
            NGUITools.SetActive(selectchicard, false);
        }
        if (OtherShowchipai.activeInHierarchy)
        {
            NGUITools.SetActive(OtherShowchipai, false);
        }
        //吃牌数组
        YBHTCard[] Cpcards = new YBHTCard[6];
        // The draw-side list is not trimmed, so it must hold at most six cards or the fill loop
        // throws.
        YBHTCard[] Gpcards = new YBHTCard[6];

        List<byte> CpcardsList = new List<byte>();
        List<byte> GpcardsList = new List<byte>();
        Dictionary<int, YBHTCard> Cpcharacter_name = new Dictionary<int, YBHTCard>();
        Dictionary<int, YBHTCard> Gpcharacter_name = new Dictionary<int, YBHTCard>();
        bool isOneChi = false;


        // Split on an empty string returns one empty piece, and the Length - 1 loops then add no
        // cards.
        string[] Cpcardlist = Cp.discardLocationCardListString.Split(';');
        string[] Gpcardlist = Cp.DrawLocationCardListString.Split(';');


        for (int i = 0; i < Cpcardlist.Length - 1; i++)
        {
            CpcardsList.Add(Convert.ToByte(Cpcardlist[i]));
        }

        for (int i = 0; i < CpcardsList.Count; i++)
        {
            Cpcards[i] = new YBHTCard(CpcardsList[i]);
            Cpcharacter_name.Add(i, Cpcards[i]);
        }

        Transform[] Cp1child = CommonCard.GetComponentsInChildren<Transform>();
        List<GameObject> Cpobj = new List<GameObject>();
        List<GameObject> Gpobj = new List<GameObject>();
        // Every CommonCard descendant must carry CardDataValue. An object is added once for each
        // listed entry with its Level, so a repeated level adds the same object twice, and every
        // object sharing a level is collected.
        for (int i = 1; i < Cp1child.Length; i++)
        {
            for (int j = 0; j < CpcardsList.Count; j++)
            {
                if (Cp1child[i].gameObject.GetComponent<CardDataValue>().Data.Level == Cpcharacter_name[j].Level)
                {
                    Cpobj.Add(Cp1child[i].gameObject);
                }

            }
        }

        if (Gpcardlist.Length > 0)
        {
            for (int i = 0; i < Gpcardlist.Length - 1; i++)
            {
                GpcardsList.Add(Convert.ToByte(Gpcardlist[i]));
            }
            //桌面扣到的时候
            for (int i = 0; i < GpcardsList.Count; i++)
            {
                Gpcards[i] = new YBHTCard(GpcardsList[i]);
                Gpcharacter_name.Add(i, Gpcards[i]);
            }

            for (int i = 1; i < Cp1child.Length; i++)
            {
                for (int j = 0; j < GpcardsList.Count; j++)
                {
                    if (Cp1child[i].gameObject.GetComponent<CardDataValue>().Data.Level == Gpcharacter_name[j].Level)
                    {
                        Gpobj.Add(Cp1child[i].gameObject);
                    }

                }
            }
            UnityEngine.Debug.Log("Cp.Length====Cp.Length======Cp.Length====Cp.Length==1111111111==" + Cpcardlist.Length);
            if (Cpcardlist.Length < 1)
            {
                isOneChi = true;
                UnityEngine.Debug.Log("===Cp.Length====Cp.Length======Cp.Length====Cp.Length==2222==" + Cpcardlist.Length);
            }
            // Both chipai_ani calls start in the same frame, draw side with true and discard side
            // with false, so the two groups animate at the same time.
            StartCoroutine(chipai_ani(Gpobj, true, Cp.playerIndex, isOneChi));
        }
        StartCoroutine(chipai_ani(Cpobj, false, Cp.playerIndex, false));


        // For the eating player, matched mission cards get the (0, 1, 0.298) color at 315 degrees.
        // For others they get (0, 0.42, 1) at 135 degrees.
        if ((byte)GlobalClass.CurrentPlayer.DeskIndex == Cp.playerIndex)
        {
            if (misCardlsit != null)
            {
                Quaternion question = Quaternion.identity;
                // Each matched object is compared with missioncard1 to missioncardN, where N is
                // misCardlsit.Count. Only the first four positions have icons, so later matches
                // show nothing.
                for (int j = 0; j < Cpobj.Count; j++)
                {
                    question.eulerAngles = new Vector3(0, 0, 315);
                    for (int i = 0; i < misCardlsit.Count; i++)
                    {
                        if (FindChild(Mission, "missioncard" + (i + 1)).GetComponent<CardDataValue>().Data.Level == Cpobj[j].GetComponent<CardDataValue>().Data.Level)
                        {
                            if (i == 0)
                            {
                                NGUITools.SetActive(miscompleticon1, true);
                                miscompleticon1.GetComponent<UISprite>().color = new Color(0f, 1f, 0.29803923f);
                                miscompleticon1.transform.localRotation = question;
                            }
                            if (i == 1)
                            {
                                NGUITools.SetActive(miscompleticon2, true);
                                miscompleticon2.GetComponent<UISprite>().color = new Color(0f, 1f, 0.29803923f);
                                miscompleticon2.transform.localRotation = question;
                            }
                            if (i == 2)
                            {
                                NGUITools.SetActive(miscompleticon3, true);
                                miscompleticon3.GetComponent<UISprite>().color = new Color(0f, 1f, 0.29803923f);
                                miscompleticon3.transform.localRotation = question;
                            }
                            if (i == 3)
                            {
                                NGUITools.SetActive(miscompleticon4, true);
                                miscompleticon4.GetComponent<UISprite>().color = new Color(0f, 1f, 0.29803923f);
                                miscompleticon4.transform.localRotation = question;
                            }
                        }
                    }

                }
                if (Gpobj != null)
                {
                    // Repeats the mission check for the draw-side objects with the same color and
                    // rotation.
                    for (int k = 0; k < Gpobj.Count; k++)
                    {
                        question.eulerAngles = new Vector3(0, 0, 315);
                        for (int z = 0; z < misCardlsit.Count; z++)
                        {
                            if (FindChild(Mission, "missioncard" + (z + 1)).GetComponent<CardDataValue>().Data.Level == Gpobj[k].GetComponent<CardDataValue>().Data.Level)
                            {
                                if (z == 0)
                                {
                                    NGUITools.SetActive(miscompleticon1, true);
                                    miscompleticon1.GetComponent<UISprite>().color = new Color(0f, 1f, 0.29803923f);
                                    miscompleticon1.transform.localRotation = question;
                                }
                                if (z == 1)
                                {
                                    NGUITools.SetActive(miscompleticon2, true);
                                    miscompleticon2.GetComponent<UISprite>().color = new Color(0f, 1f, 0.29803923f);
                                    miscompleticon2.transform.localRotation = question;
                                }
                                if (z == 2)
                                {
                                    NGUITools.SetActive(miscompleticon3, true);
                                    miscompleticon3.GetComponent<UISprite>().color = new Color(0f, 1f, 0.29803923f);
                                    miscompleticon3.transform.localRotation = question;
                                }
                                if (z == 3)
                                {
                                    NGUITools.SetActive(miscompleticon4, true);
                                    miscompleticon4.GetComponent<UISprite>().color = new Color(0f, 1f, 0.29803923f);
                                    miscompleticon4.transform.localRotation = question;
                                }
                            }
                        }


                    }
                }
            }
        }
        else
        {
            // For another player's eat, the same icons are marked but with the other color and
            // angle, so the two sides can be told apart.
            if (misCardlsit != null)
            {
                Quaternion question2 = Quaternion.identity;
                for (int j = 0; j < Cpobj.Count; j++)
                {

                    for (int i = 0; i < misCardlsit.Count; i++)
                    {
                        if (FindChild(Mission, "missioncard" + (i + 1)).GetComponent<CardDataValue>().Data.Level == Cpobj[j].GetComponent<CardDataValue>().Data.Level)
                        {
                            question2.eulerAngles = new Vector3(0, 0, 135);
                            if (i == 0)
                            {
                                NGUITools.SetActive(miscompleticon1, true);
                                miscompleticon1.GetComponent<UISprite>().color = new Color(0f, 0.41960785f, 1f);
                                miscompleticon1.transform.localRotation = question2;
                            }
                            if (i == 1)
                            {
                                NGUITools.SetActive(miscompleticon2, true);
                                miscompleticon2.GetComponent<UISprite>().color = new Color(0f, 0.41960785f, 1f);
                                miscompleticon2.transform.localRotation = question2;
                            }
                            if (i == 2)
                            {
                                NGUITools.SetActive(miscompleticon3, true);
                                miscompleticon3.GetComponent<UISprite>().color = new Color(0f, 0.41960785f, 1f);
                                miscompleticon3.transform.localRotation = question2;
                            }
                            if (i == 3)
                            {
                                NGUITools.SetActive(miscompleticon4, true);
                                miscompleticon4.GetComponent<UISprite>().color = new Color(0f, 0.41960785f, 1f);
                                miscompleticon4.transform.localRotation = question2;
                            }
                        }
                    }

                }
                if (Gpobj != null)
                {
                    for (int k = 0; k < Gpobj.Count; k++)
                    {

                        // Draw-side matches for another player use the same second color and 135
                        // degree rotation.
                        for (int z = 0; z < misCardlsit.Count; z++)
                        {
                            if (FindChild(Mission, "missioncard" + (z + 1)).GetComponent<CardDataValue>().Data.Level == Gpobj[k].GetComponent<CardDataValue>().Data.Level)
                            {
                                question2.eulerAngles = new Vector3(0, 0, 135);
                                if (z == 0)
                                {
                                    NGUITools.SetActive(miscompleticon1, true);
                                    miscompleticon1.GetComponent<UISprite>().color = new Color(0f, 0.41960785f, 1f);
                                    miscompleticon1.transform.localRotation = question2;
                                }
                                if (z == 1)
                                {
                                    NGUITools.SetActive(miscompleticon2, true);
                                    miscompleticon2.GetComponent<UISprite>().color = new Color(0f, 0.41960785f, 1f);
                                    miscompleticon2.transform.localRotation = question2;
                                }
                                if (z == 2)
                                {
                                    NGUITools.SetActive(miscompleticon3, true);
                                    miscompleticon3.GetComponent<UISprite>().color = new Color(0f, 0.41960785f, 1f);
                                    miscompleticon3.transform.localRotation = question2;
                                }
                                if (z == 3)
                                {
                                    NGUITools.SetActive(miscompleticon4, true);
                                    miscompleticon4.GetComponent<UISprite>().color = new Color(0f, 0.41960785f, 1f);
                                    miscompleticon4.transform.localRotation = question2;
                                }
                            }
                        }


                    }
                }
            }
        }
    }
}
