/*
 * Handles the table's NEXT and ROB server messages and animates cards moving between the two
 * players' captured rows and hands. NEXT parses its byte payload, clears the rob flag and hides
 * two panels right away. After a 1.5 s delay it stores the new ZhuangIndex, locks or unlocks the
 * local hand, and starts a countdown coroutine. ROB parses semicolon-terminated card and location
 * lists and sets isRobRenWuCard when any card is in misCardlsit. It then starts delayqiangpiboom
 * or delayqiangpiboomOther, depending on whether the local desk index equals ZhuangIndex. The
 * shared state includes ZhuangIndex, isOpenSound, the two count labels and the gendiguangpoint
 * counters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class YBHT_Main : GameParent
{
    /// <summary>
    /// Moves the highest-numbered visible card of the DMChiCard_pi row into the first hidden slot
    /// of the MyChiCard_pi row. It then lowers the DM count label. The label text is read before
    /// anything changes.
    /// </summary>
    IEnumerator delayqiangpi(byte robbedCardIndex)
    {
        // Stays empty when the count label is inactive, which skips the whole count update after
        // the animation.
        string huangsuan5_DMcount = string.Empty;
        if (DM_pi_count.activeInHierarchy)
        {
            huangsuan5_DMcount = DM_pi_count.GetComponentInChildren<UILabel>().text;
        }

        GameObject obj = null;
        // A temporary flying copy of the card, parented to the source row so its local position
        // can be taken straight from a source slot.
        GameObject qiangpiob = (GameObject)GameObject.Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject);
        qiangpiob.transform.parent = DMChiCard_pi.transform;
        qiangpiob.transform.localScale = new Vector3(4.7f, 1.0f, 7.4f);

        // Scans slots 24 down to 1. The first visible slot is the last card shown, so it is hidden
        // and the copy takes its x/y, with z -0.9 drawing it in front of the row.
        for (int j = 24; j > 0; --j)
        {
            if (FindChild(DMChiCard_pi, "DMChiCard_pi" + j).renderer.enabled)
            {
                qiangpiob.transform.localPosition = new Vector3(FindChild(DMChiCard_pi, "DMChiCard_pi" + j).transform.localPosition.x, FindChild(DMChiCard_pi, "DMChiCard_pi" + j).transform.localPosition.y, -0.9f);
                FindChild(DMChiCard_pi, "DMChiCard_pi" + j).renderer.enabled = false;
                break;
            }
        }

        // Scans the target row from 1 up; the first hidden slot becomes both the tween target and
        // obj, the slot that receives the card data.
        for (int n = 1; n < 25; ++n)
        {
            if (!FindChild(MyChiCard_pi, "MyChiCard_pi" + n).renderer.enabled)
            {
                obj = FindChild(MyChiCard_pi, "MyChiCard_pi" + n);
                qiangpiob.GetComponent<TweenTransform>().to = FindChild(MyChiCard_pi, "MyChiCard_pi" + n).transform;
                break;
            }
        }
        {
            qiangpiob.GetComponent<CardDataValue>().Data = new YBHTCard(robbedCardIndex);
            // Special-kind cards get their own instance of the Center_card9 material, so changes
            // to this renderer leave the loaded asset untouched.
            if (GetYBHTKind(robbedCardIndex) == YBHTKind.特殊)
            {
                qiangpiob.renderer.sharedMaterial = GameObject.Instantiate(AssetsLoader.HTRes.materials["Center_card9"]) as Material;
            }
            YBHTCardStructure.DrawBigCard(qiangpiob, qiangpiob.GetComponent<CardDataValue>().Data, false);

            // The target slot gets the card data before the pause, so it is ready when the flying
            // copy is removed.
            obj.GetComponent<CardDataValue>().Data = new YBHTCard(robbedCardIndex);
            YBHTCardStructure.DrawBigCard(obj, obj.GetComponent<CardDataValue>().Data, false);
            // The 1.5 s wait gives the TweenTransform time to carry the copy onto its target
            // before it is destroyed.
            yield return new WaitForSeconds(1.5f);

            NGUITools.Destroy(qiangpiob);

            // Requires the saved text to be non-empty and at least 1; Convert.ToInt32 throws on
            // non-numeric text. Example: a label of "5" becomes "2" for card 93, "3" for 92 and
            // "4" for any other card.
            if (huangsuan5_DMcount != string.Empty && Convert.ToInt32(huangsuan5_DMcount) - 1 >= 0)
            {
                if (robbedCardIndex == 93)//ff过滤特殊牌
                {
                    DM_pi_count.GetComponentInChildren<UILabel>().text = (Convert.ToInt32(huangsuan5_DMcount) - 3).ToString();
                    // The counter is lowered by the same step as the label, but only when it is
                    // positive beforehand.
                    if (gendiguangpoint_DM > 0)
                    {
                        gendiguangpoint_DM -= 3;
                    }
                }
                else if (robbedCardIndex == 92)
                {
                    DM_pi_count.GetComponentInChildren<UILabel>().text = (Convert.ToInt32(huangsuan5_DMcount) - 2).ToString();
                    if (gendiguangpoint_DM > 0)
                    {
                        gendiguangpoint_DM -= 2;
                    }
                }
                else
                {
                    DM_pi_count.GetComponentInChildren<UILabel>().text = (Convert.ToInt32(huangsuan5_DMcount) - 1).ToString();
                    if (gendiguangpoint_DM > 0)
                    {
                        gendiguangpoint_DM -= 1;
                    }
                }
                // Runs only when the label was updated, so an inactive or zero count gets no
                // refresh animation.
                refreshcountAni(DM_pi_count);
            }

            //播放音效
            if (isOpenSound == 0)
            {
                Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["chicard"] as AudioClip;
            }
            if (isOpenSound == 1)
            {
                Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
            }

            // Play is called whatever the setting: 0 loads the chicard clip, 1 clears the clip,
            // and any other value replays the last clip assigned.
            Sound_Texiao.GetComponent<UIPlaySound>().Play();
        }
    }

    /// <summary>
    /// Mirror of delayqiangpi with the rows swapped: a card leaves MyChiCard_pi, lands in
    /// DMChiCard_pi, and lowers MY_pi_count and gendiguangpoint_my.
    /// </summary>
    IEnumerator delayqiangpiOther(byte robbedCardIndex)
    {
        string myfhytcount = string.Empty;
        if (MY_pi_count.activeInHierarchy)
        {
            myfhytcount = MY_pi_count.GetComponentInChildren<UILabel>().text;
        }

        GameObject obj = null;
        GameObject qiangpiob = (GameObject)GameObject.Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject);
        qiangpiob.transform.parent = MyChiCard_pi.transform;
        qiangpiob.transform.localScale = new Vector3(4.7f, 1.0f, 7.4f);

        // Same reverse scan as the other direction: the highest visible local slot is hidden and
        // supplies the start position.
        for (int j = 24; j > 0; --j)
        {
            if (FindChild(MyChiCard_pi, "MyChiCard_pi" + j).renderer.enabled)
            {
                qiangpiob.transform.localPosition = new Vector3(FindChild(MyChiCard_pi, "MyChiCard_pi" + j).transform.localPosition.x, FindChild(MyChiCard_pi, "MyChiCard_pi" + j).transform.localPosition.y, -0.9f);
                FindChild(MyChiCard_pi, "MyChiCard_pi" + j).renderer.enabled = false;
                break;
            }
        }

        // The first hidden DM slot is the landing spot.
        for (int n = 1; n < 25; ++n)
        {
            if (!FindChild(DMChiCard_pi, "DMChiCard_pi" + n).renderer.enabled)
            {
                obj = FindChild(DMChiCard_pi, "DMChiCard_pi" + n);
                qiangpiob.GetComponent<TweenTransform>().to = FindChild(DMChiCard_pi, "DMChiCard_pi" + n).transform;
                break;
            }
        }
        {
            qiangpiob.GetComponent<CardDataValue>().Data = new YBHTCard(robbedCardIndex);
            if (GetYBHTKind(robbedCardIndex) == YBHTKind.特殊)
            {
                qiangpiob.renderer.sharedMaterial = GameObject.Instantiate(AssetsLoader.HTRes.materials["Center_card9"]) as Material;
            }
            YBHTCardStructure.DrawBigCard(qiangpiob, qiangpiob.GetComponent<CardDataValue>().Data, false);

            obj.GetComponent<CardDataValue>().Data = new YBHTCard(robbedCardIndex);
            YBHTCardStructure.DrawBigCard(obj, obj.GetComponent<CardDataValue>().Data, false);
            yield return new WaitForSeconds(1.5f);

            NGUITools.Destroy(qiangpiob);

            // Same guard and steps as the DM side. Example: "4" becomes "1" for card 93.
            if (myfhytcount != string.Empty && Convert.ToInt32(myfhytcount) - 1 >= 0)
            {
                if (robbedCardIndex == 93)//ff过滤特殊牌
                {
                    MY_pi_count.GetComponentInChildren<UILabel>().text = (Convert.ToInt32(myfhytcount) - 3).ToString();
                    if (gendiguangpoint_my > 0)
                    {
                        gendiguangpoint_my -= 3;
                    }
                }
                else if (robbedCardIndex == 92)
                {
                    MY_pi_count.GetComponentInChildren<UILabel>().text = (Convert.ToInt32(myfhytcount) - 2).ToString();
                    if (gendiguangpoint_my > 0)
                    {
                        gendiguangpoint_my -= 2;
                    }
                }
                else
                {
                    MY_pi_count.GetComponentInChildren<UILabel>().text = (Convert.ToInt32(myfhytcount) - 1).ToString();
                    if (gendiguangpoint_my > 0)
                    {
                        gendiguangpoint_my -= 1;
                    }
                }
                // Only this direction clamps its counter. For example, a counter of 2 minus 3 for
                // card 93 gives -1, which is reset to 0.
                if (gendiguangpoint_my < 0)
                {
                    gendiguangpoint_my = 0;
                }
                refreshcountAni(MY_pi_count);
            }

            //播放音效
            if (isOpenSound == 0)
            {
                Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["chicard"] as AudioClip;
            }
            if (isOpenSound == 1)
            {
                Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
            }

            Sound_Texiao.GetComponent<UIPlaySound>().Play();
        }
    }

    /// <summary>
    /// After 0.9 s, animates one card from the centre pile into the hand of the player whose turn
    /// it is.
    /// </summary>
    IEnumerator delayspecelcardfanpai(byte handCardIndex)
    {
        yield return new WaitForSeconds(0.9f);

        // For the local turn, a face-up card is built from handCardIndex. The opponent only ever
        // gets a back-style object without card data.
        if ((byte)GlobalClass.CurrentPlayer.DeskIndex == ZhuangIndex)
        {
            GameObject outcard = (GameObject)GameObject.Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject);
            outcard.transform.parent = MyShouPai.transform;
            outcard.transform.localScale = CenterPaiDui.transform.localScale;
            outcard.transform.localPosition = new Vector3(CenterPaiDui.transform.localPosition.x, CenterPaiDui.transform.localPosition.y, -0.9f);
            outcard.name = "mycardspecelGGp";
            outcard.GetComponent<CardDataValue>().Data = new YBHTCard(handCardIndex);
            YBHTCardStructure.DrawBigCard(outcard, outcard.GetComponent<CardDataValue>().Data, false);

            // Counted after outcard was parented, and the array includes MyShouPai itself, so
            // Length - 1 is the new card's own slot. Example: 3 held cards give Length 5 and
            // target mycard_p4.
            Transform[] cardchild = MyShouPai.GetComponentsInChildren<Transform>();
            Debug.Log("=LUCKY====MyShouPai==child.Length====" + cardchild.Length);
            outcard.GetComponent<TweenTransform>().to = FindChild(MyShouPai_position, "mycard_p" + (cardchild.Length - 1)).transform;

            yield return new WaitForSeconds(1.5f);

            // Waits for the tween to finish, then refreshes the hand, and half a second later
            // shows the hand tips.
            SendRefreshmycard();
            yield return new WaitForSeconds(0.5f);
            NGUITools.SetActive(MyShouPaiTip, true);
            ShouPaiTiShi(true);
        }
        else
        {
            // Counted before the new object is added; with the parent included this is again the
            // new card's slot number. Example: 3 cards give 4, so the card is named Dmcard4 and
            // tweens to Dmcard_p4.
            Transform[] child = DMShouPai.GetComponentsInChildren<Transform>();
            int childnumber = child.Length;

            GameObject obj = (GameObject)GameObject.Instantiate(AssetsLoader.HTRes.prefab["DmGGp"] as GameObject);
            obj.transform.parent = DMShouPai.transform;
            obj.transform.localPosition = new Vector3(CenterPaiDui.transform.localPosition.x, CenterPaiDui.transform.localPosition.y, -0.9f);
            obj.name = "Dmcard" + childnumber;
            // Takes the material of the target placeholder slot, so the new card looks like that
            // slot.
            obj.renderer.sharedMaterial = FindChild(DMShouPai_position, "Dmcard_p" + child.Length).renderer.sharedMaterial;
            Debug.Log("=LUCKY====DMShouPai==child.Length====" + child.Length);
            obj.GetComponent<TweenTransform>().to = FindChild(DMShouPai_position, "Dmcard_p" + childnumber).transform;
        }
    }
    public void NEXT(object message)//通知下一个进行操作
    {
        // The payload arrives as a byte array and is parsed into the NEXT structure. The turn
        // switch itself is delayed, but the rob flag reset and panel hiding below happen at once.
        YBHTDataClass.NEXT PDNEXT = DataParse.AnalysisData<YBHTDataClass.NEXT>((byte[])message);//通知下一个进行操作
        Debug.Log("====NEXT=======NE.playerIndex==" + PDNEXT.playerIndex);
        StartCoroutine(delaynextpalyerindex(PDNEXT.playerIndex));
        isRobRenWuCard = false;//恢复初始化
        if (OtherShowHuang.activeInHierarchy)
        {
            NGUITools.SetActive(OtherShowHuang, false);
        }
        if (selectchicard.activeInHierarchy)
        {
            NGUITools.SetActive(selectchicard, false);
        }
    }
    /// <summary>
    /// Applies the turn change after 1.5 s, so earlier animations can finish first.
    /// </summary>
    IEnumerator delaynextpalyerindex(byte playerIndex)
    {
        yield return new WaitForSeconds(1.5f);
        ZhuangIndex = playerIndex;
        // Index 0 of this array is MyShouPai itself, so the loops below start at 1 and touch only
        // the cards.
        Transform[] child = MyShouPai.GetComponentsInChildren<Transform>();
        if ((byte)GlobalClass.CurrentPlayer.DeskIndex == ZhuangIndex)
        {
            // On the local turn every card's BoxCollider is enabled so it can be clicked to play.
            for (int j = 1; j < child.Length; ++j)
            {
                ((Collider)child[j].gameObject.GetComponent<BoxCollider>()).enabled = true;//出牌
            }
            NGUITools.SetActive(Myspui_san, true);
            NGUITools.SetActive(Dmspui_san, false);

            NGUITools.SetActive(MyShouPaiTip, true);
            ShouPaiTiShi(true);
            // nextplayTimer keeps the running enumerator. Index 0 marks the local turn and index 1
            // the opponent's; both use a 2.5 s delay before counting.
            StartCoroutine(nextplayTimer = delaytimecountnextplay(0, 2.5f));
        }
        else
        {
            for (int j = 1; j < child.Length; ++j)
            {
                ((Collider)child[j].gameObject.GetComponent<BoxCollider>()).enabled = false;
            }

            // When it is not the local turn, all ten tip slots are hidden.
            for (int ww = 1; ww < 11; ++ww)
            {
                FindChild(MyShouPaiTip, "mycardTip" + ww).renderer.enabled = false;
            }

            NGUITools.SetActive(Myspui_san, false);
            NGUITools.SetActive(Dmspui_san, true);

            StartCoroutine(nextplayTimer = delaytimecountnextplay(1, 2.5f));
        }

        // Same sound rule as the card moves, using the myturn clip.
        if (isOpenSound == 0)
        {
            Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["myturn"] as AudioClip;
        }
        if (isOpenSound == 1)
        {
            Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
        }

        Sound_Texiao.GetComponent<UIPlaySound>().Play();
    }

    /// <summary>
    /// Starts the shared 5 s countdown after a delay, but only if the turn state still matches when
    /// the delay ends.
    /// </summary>
    IEnumerator delaytimecountnextplay(int index, float time)
    {
        // Captured before the wait, so a timeout disables only the cards held when this coroutine
        // started.
        Transform[] child = MyShouPai.GetComponentsInChildren<Transform>();

        yield return new WaitForSeconds(time);

        // Needs the local side not to be on auto-play, ZhuangIndex still to be the local desk, and
        // the opponent's indicator to be inactive.
        if (!IsTuoGuan && index == 0)
        {
            if ((byte)GlobalClass.CurrentPlayer.DeskIndex == ZhuangIndex)
            {
                if (!Dmspui_san.activeInHierarchy)
                {
                    Debug.Log("=====出牌定时器==出牌定时器==出牌定时器==" + ZhuangIndex);
                    TimeCount.GetComponent<HTCountdowntimer>().index = index;
                    TimeCount.GetComponent<HTCountdowntimer>().BeginToCount();
                    TimeCount.GetComponent<HTCountdowntimer>().WaitTime = 5f;
                    // On timeout the local hand is locked again and the handler removes itself, so
                    // it runs once per countdown.
                    TimeCount.GetComponent<HTCountdowntimer>().OnTimeStop = delegate()
                    {
                        for (int j = 1; j < child.Length; ++j)
                        {
                            ((Collider)child[j].gameObject.GetComponent<BoxCollider>()).enabled = false;
                        }
                        Debug.Log("=//时间到响应事件======//时间到响应事件====//时间到响应事件===//时间到响应事件=");
                        TimeCount.GetComponent<HTCountdowntimer>().OnTimeStop = null;
                    };
                }
            }
        }
        // The opponent's countdown mirrors the local one but only unregisters its handler when
        // time runs out.
        if (!IsDMTuoguan && index == 1)
        {
            if ((byte)GlobalClass.CurrentPlayer.DeskIndex != ZhuangIndex)
            {
                if (!Myspui_san.activeInHierarchy)
                {
                    TimeCount.GetComponent<HTCountdowntimer>().index = index;
                    TimeCount.GetComponent<HTCountdowntimer>().BeginToCount();
                    TimeCount.GetComponent<HTCountdowntimer>().WaitTime = 5f;
                    TimeCount.GetComponent<HTCountdowntimer>().OnTimeStop = delegate()
                    {
                        TimeCount.GetComponent<HTCountdowntimer>().OnTimeStop = null;
                    };
                }
            }
        }

    }

    public void ROB(object message)//抢牌
    {
        // The payload arrives as a byte array and is parsed into the ROB structure.
        YBHTDataClass.ROB Rb = DataParse.AnalysisData<YBHTDataClass.ROB>((byte[])message);//抢牌

        Debug.Log("==ROBROBROB=========RB.robPlayerIndex==" + Rb.robPlayerIndex + "==RB.robbedPlayerIndex=" + Rb.robbedPlayerIndex + "==RB.cardListString=" + Rb.cardListString +
            "=locationListString=" + Rb.locationListString);

        List<byte> boompilist = new List<byte>();
        List<byte> boomlocationlist = new List<byte>();

        string[] lis = Rb.cardListString.Split(new char[] { ';' });
        string[] loclis = Rb.locationListString.Split(new char[] { ';' });
        // Both strings end with ';', so the last split piece is empty and is skipped. Example:
        // "12;45;" splits into three pieces and yields 12 and 45. Convert.ToByte throws on values
        // above 255 or non-numeric text.
        for (int oe = 0; oe < lis.Length - 1; ++oe)
        {
            boompilist.Add(Convert.ToByte(lis[oe]));
            Debug.Log("=ROB=====boompilist+[" + oe + "]==" + boompilist[oe]);
        }
        for (int oe = 0; oe < loclis.Length - 1; ++oe)
        {
            boomlocationlist.Add(Convert.ToByte(loclis[oe]));
            Debug.Log("=ROB=====boomlocationlist+[" + oe + "]==" + boomlocationlist[oe]);
        }

        // Sets isRobRenWuCard when any robbed card appears in misCardlsit. Nothing here clears it;
        // NEXT resets it.
        if (misCardlsit != null)
        {
            for (int no = 0; no < boompilist.Count; ++no)
            {
                for (int jr = 0; jr < misCardlsit.Count; ++jr)
                {
                    if (boompilist[no] == misCardlsit[jr])
                    {
                        isRobRenWuCard = true;
                    }
                }
            }
        }

        // The local desk index compared with ZhuangIndex picks which of the two rob animations
        // runs.
        if ((byte)GlobalClass.CurrentPlayer.DeskIndex == ZhuangIndex)
        {
            StartCoroutine(delayqiangpiboom(boompilist, boomlocationlist));
        }
        else
        {
            StartCoroutine(delayqiangpiboomOther(boompilist, boomlocationlist));
        }
    }
}
