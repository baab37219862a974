/*
 * Updates the taken-card display for both players and animates the local player's pi cards being
 * taken. A REFRESH_TAKEN_CARD message is parsed from bytes into counts and card strings. Its
 * counts become a point total on either the local or the opponent label, and the card strings go
 * to a coroutine that rebuilds the taken-card areas. gen, di and guang count in full, but pi count
 * only beyond the ninth. The second coroutine shows one to four of the local player's pi cards for
 * 0.4 seconds, each with a TweenTransform target in the opponent's pi row, then lowers the local
 * pi-count label and gendiguangpoint_my and plays a sound.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;



/// <summary>
/// Game YBHT main.
/// </summary>
public partial class YBHT_Main : GameParent
{
    /// <summary>
    /// Handles a REFRESH_TAKEN_CARD message whose payload must be a byte array, since the cast
    /// fails for anything else. The message's playerIndex picks the branch, so each message updates
    /// one side's point label and gen field. Both sides' card strings are then always handed to
    /// delayrefreshpiqu.
    /// </summary>
    public void REFRESH_TAKEN_CARD(object message)
    {
        YBHTDataClass.REFRESH_TAKEN_CARD dd = DataParse.AnalysisData<YBHTDataClass.REFRESH_TAKEN_CARD>((byte[])message);
        Debug.Log("==REFRESH_TAKEN_CARD==" + dd.playerIndex + "=picount==" + dd.picount + "=gencount==" + dd.gencount + "=dicount==" + dd.dicount + "=guangcount==" + dd.guangcount +
            "==RTC.guangcardString==" + dd.guangcardString + "==gencardString=" + dd.gencardString + "==dicardString=" + dd.dicardString + "=picardString=" + dd.picardString + "=dmpicardString=" + dd.dmpicardString +
            "=dmguangcardString=" + dd.dmguangcardString + "=dmgencardString=" + dd.dmgencardString + "=dmdicardString=" + dd.dmdicardString);
        // DeskIndex is cast to byte before the comparison, and any index other than the local one
        // is treated as the opponent.
        if ((byte)GlobalClass.CurrentPlayer.DeskIndex == dd.playerIndex)
        {
            int mypicount = System.Convert.ToInt32(dd.picount);

            // Only pi beyond the ninth add to points, so the value becomes picount - 9 with a
            // floor of zero. For example, picount 12 gives 3, picount 9 gives 0 through the else
            // branch, and picount 5 gives 0 through the first branch.
            if (mypicount - 10 + 1 < 0)
            {
                mypicount = 0;
            }
            else
            {
                mypicount = mypicount - 10 + 1;
            }

            // The total is gen + di + guang + adjusted pi. For example, gen 2, di 1, guang 0 and
            // pi 12 give 2 + 1 + 0 + 3 = 6. It is kept in gendiguangpoint_my so that
            // delayqiangpiboomOther can lower it later.
            gendiguangpoint_my = System.Convert.ToInt32(dd.gencount) + System.Convert.ToInt32(dd.dicount) + System.Convert.ToInt32(dd.guangcount) + mypicount;
            Point_lable_my.GetComponent<UILabel>().text = gendiguangpoint_my.ToString();
            // genpoint_my keeps the raw gen count apart from the combined total.
            genpoint_my = System.Convert.ToInt32(dd.gencount);

            // The pi badge coroutine gets the raw picount, not the adjusted value. When picount is
            // zero the call is skipped, so the badge keeps whatever it showed before.
            if (dd.picount > 0)
            {
                StartCoroutine(dealysetuppicount(MY_pi_count, dd.picount));
            }
        }
        else
        {
            // Same pi rule as the local branch (picount - 9, floored at zero), but the results go
            // to the opponent fields gendiguangpoint_DM and genpoint_DM.
            int dmpicount = System.Convert.ToInt32(dd.picount);

            if (dmpicount - 10 + 1 < 0)
            {
                dmpicount = 0;
            }
            else
            {
                dmpicount = dmpicount - 10 + 1;
            }

            gendiguangpoint_DM = System.Convert.ToInt32(dd.gencount) + System.Convert.ToInt32(dd.dicount) + System.Convert.ToInt32(dd.guangcount) + dmpicount;
            UnityEngine.Debug.Log("====refreshcountAni======refreshcountAni=====refreshcountAni============gendiguangpoint_DM===" + gendiguangpoint_DM);
            // The opponent's label shows the same combined total that the local branch computes
            // for its own label.
            Point_lable_DM.GetComponent<UILabel>().text = gendiguangpoint_DM.ToString();
            genpoint_DM = System.Convert.ToInt32(dd.gencount);

            if (dd.picount > 0)
            {
                // As on the local side, the opponent badge is refreshed only when picount is above
                // zero and receives the unadjusted count.
                StartCoroutine(dealysetuppicount(DM_pi_count, dd.picount));
            }
        }
        // Runs after either branch and passes all eight card strings, the plain ones and the
        // dm-prefixed ones, together with playerIndex.
        StartCoroutine(delayrefreshpiqu(dd.picardString, dd.dmpicardString, dd.playerIndex, dd.guangcardString, dd.dicardString, dd.gencardString, dd.dmguangcardString, dd.dmgencardString, dd.dmdicardString));
    }
    /// <summary>
    /// 强杠飞机，多个的时候
    /// </summary>
    /// <returns>The boomOther.</returns>
    /// <param name="boompilist">Boompilist.</param>
    /// <param name="boompilocation">Boompilocation.</param>
    IEnumerator delayqiangpiboomOther(List<byte> boompilist, List<byte> boompilocation)
    {
        // WaitForSeconds(0) still suspends the coroutine, so everything below runs on a later
        // frame and not inside the call that started it.
        yield return new WaitForSeconds(0);
        // counttext stays empty when MY_pi_count is inactive. In that case each branch skips the
        // label and point updates after its animation, but the cards are still shown and the sound
        // still plays.
        string counttext = string.Empty;
        if (MY_pi_count.activeInHierarchy)
        {
            counttext = MY_pi_count.GetComponentInChildren<UILabel>().text;
        }
        // Only lists of one to four cards are handled. Any other size, including an empty list,
        // goes straight to the sound. boompilocation must have at least as many entries as
        // boompilist.
        if (boompilist.Count == 1)
        {
            GameObject aa = null;
            // Locations are zero-based, but the slot children are named from 1. For example,
            // location 0 places the card on child "MyChiCard_pi1".
            int positionsd = System.Convert.ToInt32(boompilocation[0]) + 1;
            // The single-card case uses the "myoutcard" prefab, while the two- to four-card cases
            // use "huangcard". Every copy gets the same scale and parent.
            GameObject qiangpiob = Instantiate(AssetsLoader.HTRes.prefab["myoutcard"] as GameObject) as GameObject;
            qiangpiob.transform.parent = MyChiCard_pi.transform;
            qiangpiob.transform.localScale = new Vector3(4.7F, 1F, 7.40F);
            // The copy takes the slot's local x and y under MyChiCard_pi, and z is fixed at -0.9
            // for every card.
            qiangpiob.transform.localPosition = new Vector3(FindChild(MyChiCard_pi, "MyChiCard_pi" + positionsd).transform.localPosition.x, FindChild(MyChiCard_pi, "MyChiCard_pi" + positionsd).transform.localPosition.y, -0.9F);
            // Scans the opponent slots from 24 down to 1 and takes the highest-numbered one whose
            // renderer is enabled, which is the last visible card in the opponent's pi row, as the
            // tween target.
            for (int i = 24; i > 0; i--)
            {
                if (FindChild(DMChiCard_pi, "DMChiCard_pi" + i).renderer.enabled)
                {
                    aa = FindChild(DMChiCard_pi, "DMChiCard_pi" + i);
                    qiangpiob.GetComponent<TweenTransform>().to = FindChild(DMChiCard_pi, "DMChiCard_pi" + i).transform;
                    break;
                }
            }
            // If no opponent slot is visible, the target falls back to slot 1.
            if (qiangpiob.GetComponent<TweenTransform>().to == null)
            {
                qiangpiob.GetComponent<TweenTransform>().to = FindChild(DMChiCard_pi, "DMChiCard_pi" + 1).transform;
            }
            // The card value is stored on CardDataValue first, and DrawBigCard is then given that
            // stored value to draw the face.
            qiangpiob.GetComponent<CardDataValue>().Data = new YBHTCard(boompilist[0]);
            YBHTCardStructure.DrawBigCard(qiangpiob, qiangpiob.GetComponent<CardDataValue>().Data, false);
            // The temporary card exists for 0.4 seconds and is then destroyed. The count label
            // changes only after this wait.
            yield return new WaitForSeconds(0.4F);
            NGUITools.Destroy(qiangpiob);
            // The new value comes from the label text read at the start, not from a field, so it
            // reflects what was shown before the wait. For example, "12" becomes "11".
            if (counttext != string.Empty && System.Convert.ToInt32(counttext) - 1 >= 0)
            {
                MY_pi_count.GetComponentInChildren<UILabel>().text = (System.Convert.ToInt32(counttext) - 1).ToString();
                // Mirrors the pi rule in REFRESH_TAKEN_CARD, where a removed pi lowers points only
                // if the shown count was above nine. With counttext "12" the total drops by one.
                // With "9" the label still becomes "8", but 9 - 10 + 1 = 0 is not above zero, so
                // the total stays the same.
                if (gendiguangpoint_my > 0 && System.Convert.ToInt32(counttext) - 10 + 1 > 0)
                {
                    gendiguangpoint_my -= 1;
                }
                if (gendiguangpoint_my < 0)
                {
                    gendiguangpoint_my = 0;
                }

                // refreshcountAni receives the badge only after both its text and
                // gendiguangpoint_my have been updated.
                refreshcountAni(MY_pi_count);
            }
        }
        else if (boompilist.Count == 2)
        {
            GameObject aa = null;
            GameObject bb = null;
            int positionsd = System.Convert.ToInt32(boompilocation[0]) + 1;
            int positionsd2 = System.Convert.ToInt32(boompilocation[1]) + 1;
            // Both cards use "huangcard", and each takes its own slot from boompilocation[0] and
            // boompilocation[1].
            GameObject qiangpiob = Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject) as GameObject;
            GameObject qiangpiob1 = Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject) as GameObject;
            qiangpiob.transform.parent = MyChiCard_pi.transform;
            qiangpiob.transform.localScale = new Vector3(4.7F, 1F, 7.40F);
            qiangpiob1.transform.parent = MyChiCard_pi.transform;
            qiangpiob1.transform.localScale = new Vector3(4.7F, 1F, 7.40F);
            qiangpiob.transform.localPosition = new Vector3(FindChild(MyChiCard_pi, "MyChiCard_pi" + positionsd).transform.localPosition.x, (FindChild(MyChiCard_pi, "MyChiCard_pi" + positionsd)).transform.localPosition.y, -0.9F);
            qiangpiob1.transform.localPosition = new Vector3(FindChild(MyChiCard_pi, "MyChiCard_pi" + positionsd2).transform.localPosition.x, (FindChild(MyChiCard_pi, "MyChiCard_pi" + positionsd2)).transform.localPosition.y, -0.9F);
            // Both scans run the same test over slots that have not changed, so both cards get the
            // same target, the highest visible opponent slot.
            for (int i = 24; i > 0; i--)
            {
                if (FindChild(DMChiCard_pi, "DMChiCard_pi" + i).renderer.enabled)
                {
                    aa = FindChild(DMChiCard_pi, "DMChiCard_pi" + i);
                    qiangpiob.GetComponent<TweenTransform>().to = FindChild(DMChiCard_pi, "DMChiCard_pi" + i).transform;
                    break;
                }
            }
            for (int i = 24; i > 0; i--)
            {
                if (FindChild(DMChiCard_pi, "DMChiCard_pi" + i).renderer.enabled)
                {
                    bb = FindChild(DMChiCard_pi, "DMChiCard_pi" + (i + 1));
                    qiangpiob1.GetComponent<TweenTransform>().to = FindChild(DMChiCard_pi, "DMChiCard_pi" + i).transform;
                    break;
                }
            }
            // These fallbacks apply only when no opponent slot is visible: the first card goes to
            // slot 1 and the second to slot 2.
            if (qiangpiob.GetComponent<TweenTransform>().to == null)
            {
                qiangpiob.GetComponent<TweenTransform>().to = FindChild(DMChiCard_pi, "DMChiCard_pi" + 1).transform;
            }
            if (qiangpiob1.GetComponent<TweenTransform>().to == null)
            {
                qiangpiob1.GetComponent<TweenTransform>().to = FindChild(DMChiCard_pi, "DMChiCard_pi" + 2).transform;
            }

            qiangpiob.GetComponent<CardDataValue>().Data = new YBHTCard(boompilist[0]);
            YBHTCardStructure.DrawBigCard(qiangpiob, qiangpiob.GetComponent<CardDataValue>().Data, false);

            qiangpiob1.GetComponent<CardDataValue>().Data = new YBHTCard(boompilist[1]);
            YBHTCardStructure.DrawBigCard(qiangpiob1, qiangpiob1.GetComponent<CardDataValue>().Data, false);

            yield return new WaitForSeconds(0.4F);
            NGUITools.Destroy(qiangpiob);
            NGUITools.Destroy(qiangpiob1);

            if (counttext != string.Empty && System.Convert.ToInt32(counttext) - 1 >= 0)
            {
                // The label drops by the number of cards, so "5" becomes "3".
                MY_pi_count.GetComponentInChildren<UILabel>().text = (System.Convert.ToInt32(counttext) - 2).ToString();

                // Unlike the single-card case, the total drops by the full card count whatever the
                // shown pi count was, and is then clamped at zero. For example, a total of 1 minus
                // 2 gives -1, which is reset to 0.
                if (gendiguangpoint_my > 0)
                {
                    gendiguangpoint_my -= 2;
                }
                if (gendiguangpoint_my < 0)
                {
                    gendiguangpoint_my = 0;
                }

                refreshcountAni(MY_pi_count);
            }
        }

        else if (boompilist.Count == 3)
        {
            GameObject aa = null;
            GameObject bb = null;
            GameObject cc = null;
            int positionsd = System.Convert.ToInt32(boompilocation[0]) + 1;
            int positionsd2 = System.Convert.ToInt32(boompilocation[1]) + 1;
            int positionsd3 = System.Convert.ToInt32(boompilocation[2]) + 1;
            // The three-card case repeats the two-card steps with a third card at
            // boompilocation[2], whose fallback target is slot 3.
            GameObject qiangpiob = Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject) as GameObject;
            GameObject qiangpiob1 = Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject) as GameObject;
            GameObject qiangpiob2 = Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject) as GameObject;
            qiangpiob.transform.parent = MyChiCard_pi.transform;
            qiangpiob.transform.localScale = new Vector3(4.7F, 1F, 7.40F);
            qiangpiob1.transform.parent = MyChiCard_pi.transform;
            qiangpiob1.transform.localScale = new Vector3(4.7F, 1F, 7.40F);
            qiangpiob2.transform.parent = MyChiCard_pi.transform;
            qiangpiob2.transform.localScale = new Vector3(4.7F, 1F, 7.40F);
            qiangpiob.transform.localPosition = new Vector3(FindChild(MyChiCard_pi, "MyChiCard_pi" + positionsd).transform.localPosition.x, (FindChild(MyChiCard_pi, "MyChiCard_pi" + positionsd)).transform.localPosition.y, -0.9F);
            qiangpiob1.transform.localPosition = new Vector3(FindChild(MyChiCard_pi, "MyChiCard_pi" + positionsd2).transform.localPosition.x, (FindChild(MyChiCard_pi, "MyChiCard_pi" + positionsd2)).transform.localPosition.y, -0.9F);
            qiangpiob2.transform.localPosition = new Vector3(FindChild(MyChiCard_pi, "MyChiCard_pi" + positionsd3).transform.localPosition.x, (FindChild(MyChiCard_pi, "MyChiCard_pi" + positionsd3)).transform.localPosition.y, -0.9F);
            // As in the other cases, all three scans settle on the same visible opponent slot.
            for (int i = 24; i > 0; i--)
            {
                if (FindChild(DMChiCard_pi, "DMChiCard_pi" + i).renderer.enabled)
                {
                    aa = FindChild(DMChiCard_pi, "DMChiCard_pi" + i);
                    qiangpiob.GetComponent<TweenTransform>().to = FindChild(DMChiCard_pi, "DMChiCard_pi" + i).transform;
                    break;
                }
            }
            for (int i = 24; i > 0; i--)
            {
                if (FindChild(DMChiCard_pi, "DMChiCard_pi" + i).renderer.enabled)
                {
                    bb = FindChild(DMChiCard_pi, "DMChiCard_pi" + (i + 1));
                    qiangpiob1.GetComponent<TweenTransform>().to = FindChild(DMChiCard_pi, "DMChiCard_pi" + i).transform;
                    break;
                }
            }
            for (int i = 24; i > 0; i--)
            {
                if (FindChild(DMChiCard_pi, "DMChiCard_pi" + i).renderer.enabled)
                {
                    cc = FindChild(DMChiCard_pi, "DMChiCard_pi" + (i + 2));
                    qiangpiob2.GetComponent<TweenTransform>().to = FindChild(DMChiCard_pi, "DMChiCard_pi" + i).transform;
                    break;
                }
            }
            if (qiangpiob.GetComponent<TweenTransform>().to == null)
            {
                qiangpiob.GetComponent<TweenTransform>().to = FindChild(DMChiCard_pi, "DMChiCard_pi" + 1).transform;
            }
            if (qiangpiob1.GetComponent<TweenTransform>().to == null)
            {
                qiangpiob1.GetComponent<TweenTransform>().to = FindChild(DMChiCard_pi, "DMChiCard_pi" + 2).transform;
            }
            if (qiangpiob2.GetComponent<TweenTransform>().to == null)
            {
                qiangpiob2.GetComponent<TweenTransform>().to = FindChild(DMChiCard_pi, "DMChiCard_pi" + 3).transform;
            }

            qiangpiob.GetComponent<CardDataValue>().Data = new YBHTCard(boompilist[0]);
            YBHTCardStructure.DrawBigCard(qiangpiob, qiangpiob.GetComponent<CardDataValue>().Data, false);
            qiangpiob1.GetComponent<CardDataValue>().Data = new YBHTCard(boompilist[1]);
            YBHTCardStructure.DrawBigCard(qiangpiob1, qiangpiob1.GetComponent<CardDataValue>().Data, false);
            qiangpiob2.GetComponent<CardDataValue>().Data = new YBHTCard(boompilist[2]);
            YBHTCardStructure.DrawBigCard(qiangpiob2, qiangpiob2.GetComponent<CardDataValue>().Data, false);

            yield return new WaitForSeconds(0.4F);
            NGUITools.Destroy(qiangpiob);
            NGUITools.Destroy(qiangpiob1);
            NGUITools.Destroy(qiangpiob2);
            if (counttext != string.Empty && System.Convert.ToInt32(counttext) - 1 >= 0)
            {
                // Label and total are each lowered by 3, with the total clamped at zero, so a
                // total of 2 becomes 0.
                MY_pi_count.GetComponentInChildren<UILabel>().text = (System.Convert.ToInt32(counttext) - 3).ToString();
                if (gendiguangpoint_my > 0)
                {
                    gendiguangpoint_my -= 3;
                }
                if (gendiguangpoint_my < 0)
                {
                    gendiguangpoint_my = 0;
                }

                refreshcountAni(MY_pi_count);
            }
        }
        else if (boompilist.Count == 4)
        {
            GameObject aa = null;
            GameObject bb = null;
            GameObject cc = null;
            GameObject dd = null;
            int positionsd = System.Convert.ToInt32(boompilocation[0]) + 1;
            int positionsd2 = System.Convert.ToInt32(boompilocation[1]) + 1;
            int positionsd3 = System.Convert.ToInt32(boompilocation[2]) + 1;
            int positionsd4 = System.Convert.ToInt32(boompilocation[3]) + 1;
            // The four-card case follows the same pattern: the fourth card falls back to slot 4,
            // and the label and the total are each lowered by 4.
            GameObject qiangpiob = Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject) as GameObject;
            GameObject qiangpiob1 = Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject) as GameObject;
            GameObject qiangpiob2 = Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject) as GameObject;
            GameObject qiangpiob3 = Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject) as GameObject;
            qiangpiob.transform.parent = MyChiCard_pi.transform;
            qiangpiob.transform.localScale = new Vector3(4.7F, 1F, 7.40F);
            qiangpiob1.transform.parent = MyChiCard_pi.transform;
            qiangpiob1.transform.localScale = new Vector3(4.7F, 1F, 7.40F);
            qiangpiob2.transform.parent = MyChiCard_pi.transform;
            qiangpiob2.transform.localScale = new Vector3(4.7F, 1F, 7.40F);
            qiangpiob3.transform.parent = MyChiCard_pi.transform;
            qiangpiob3.transform.localScale = new Vector3(4.7F, 1F, 7.40F);
            qiangpiob.transform.localPosition = new Vector3(FindChild(MyChiCard_pi, "MyChiCard_pi" + positionsd).transform.localPosition.x, (FindChild(MyChiCard_pi, "MyChiCard_pi" + positionsd)).transform.localPosition.y, -0.9F);
            qiangpiob1.transform.localPosition = new Vector3(FindChild(MyChiCard_pi, "MyChiCard_pi" + positionsd2).transform.localPosition.x, (FindChild(MyChiCard_pi, "MyChiCard_pi" + positionsd2)).transform.localPosition.y, -0.9F);
            qiangpiob2.transform.localPosition = new Vector3(FindChild(MyChiCard_pi, "MyChiCard_pi" + positionsd3).transform.localPosition.x, (FindChild(MyChiCard_pi, "MyChiCard_pi" + positionsd3)).transform.localPosition.y, -0.9F);
            qiangpiob3.transform.localPosition = new Vector3(FindChild(MyChiCard_pi, "MyChiCard_pi" + positionsd4).transform.localPosition.x, (FindChild(MyChiCard_pi, "MyChiCard_pi" + positionsd4)).transform.localPosition.y, -0.9F);
            // All four scans pick the same highest visible opponent slot, so every card gets one
            // shared target.
            for (int i = 24; i > 0; i--)
            {
                if (FindChild(DMChiCard_pi, "DMChiCard_pi" + i).renderer.enabled)
                {
                    aa = FindChild(DMChiCard_pi, "DMChiCard_pi" + i);
                    qiangpiob.GetComponent<TweenTransform>().to = FindChild(DMChiCard_pi, "DMChiCard_pi" + i).transform;
                    break;
                }
            }
            for (int i = 24; i > 0; i--)
            {
                if (FindChild(DMChiCard_pi, "DMChiCard_pi" + i).renderer.enabled)
                {
                    bb = FindChild(DMChiCard_pi, "DMChiCard_pi" + (i + 1));
                    qiangpiob1.GetComponent<TweenTransform>().to = FindChild(DMChiCard_pi, "DMChiCard_pi" + i).transform;
                    break;
                }
            }
            for (int i = 24; i > 0; i--)
            {
                if (FindChild(DMChiCard_pi, "DMChiCard_pi" + i).renderer.enabled)
                {
                    cc = FindChild(DMChiCard_pi, "DMChiCard_pi" + (i + 2));
                    qiangpiob2.GetComponent<TweenTransform>().to = FindChild(DMChiCard_pi, "DMChiCard_pi" + i).transform;
                    break;
                }
            }
            for (int i = 24; i > 0; i--)
            {
                if (FindChild(DMChiCard_pi, "DMChiCard_pi" + i).renderer.enabled)
                {
                    dd = FindChild(DMChiCard_pi, "DMChiCard_pi" + (i + 3));
                    qiangpiob3.GetComponent<TweenTransform>().to = FindChild(DMChiCard_pi, "DMChiCard_pi" + i).transform;
                    break;
                }
            }
            if (qiangpiob.GetComponent<TweenTransform>().to == null)
            {
                qiangpiob.GetComponent<TweenTransform>().to = FindChild(DMChiCard_pi, "DMChiCard_pi" + 1).transform;
            }
            if (qiangpiob1.GetComponent<TweenTransform>().to == null)
            {
                qiangpiob1.GetComponent<TweenTransform>().to = FindChild(DMChiCard_pi, "DMChiCard_pi" + 2).transform;
            }
            if (qiangpiob2.GetComponent<TweenTransform>().to == null)
            {
                qiangpiob2.GetComponent<TweenTransform>().to = FindChild(DMChiCard_pi, "DMChiCard_pi" + 3).transform;
            }
            if (qiangpiob3.GetComponent<TweenTransform>().to == null)
            {
                qiangpiob3.GetComponent<TweenTransform>().to = FindChild(DMChiCard_pi, "DMChiCard_pi" + 4).transform;
            }

            qiangpiob.GetComponent<CardDataValue>().Data = new YBHTCard(boompilist[0]);
            YBHTCardStructure.DrawBigCard(qiangpiob, qiangpiob.GetComponent<CardDataValue>().Data, false);
            qiangpiob1.GetComponent<CardDataValue>().Data = new YBHTCard(boompilist[1]);
            YBHTCardStructure.DrawBigCard(qiangpiob1, qiangpiob1.GetComponent<CardDataValue>().Data, false);
            qiangpiob2.GetComponent<CardDataValue>().Data = new YBHTCard(boompilist[2]);
            YBHTCardStructure.DrawBigCard(qiangpiob2, qiangpiob2.GetComponent<CardDataValue>().Data, false);
            qiangpiob3.GetComponent<CardDataValue>().Data = new YBHTCard(boompilist[3]);
            YBHTCardStructure.DrawBigCard(qiangpiob3, qiangpiob3.GetComponent<CardDataValue>().Data, false);
            yield return new WaitForSeconds(0.4F);
            NGUITools.Destroy(qiangpiob);
            NGUITools.Destroy(qiangpiob1);
            NGUITools.Destroy(qiangpiob2);
            NGUITools.Destroy(qiangpiob3);
            if (counttext != string.Empty && System.Convert.ToInt32(counttext) - 1 >= 0)
            {
                MY_pi_count.GetComponentInChildren<UILabel>().text = (System.Convert.ToInt32(counttext) - 4).ToString();
                if (gendiguangpoint_my > 0)
                {
                    gendiguangpoint_my -= 4;
                }
                if (gendiguangpoint_my < 0)
                {
                    gendiguangpoint_my = 0;
                }

                refreshcountAni(MY_pi_count);
            }
        }

        // An isOpenSound of 0 selects the "chicard" clip and 1 clears the clip. Any other value
        // keeps whatever clip was set before.
        if (isOpenSound == 0)
        {
            Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["chicard"] as AudioClip;
        }
        if (isOpenSound == 1)
        {
            Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
        }
        // Play is called in every case, including list sizes outside one to four, using whichever
        // clip was left in place above.
        Sound_Texiao.GetComponent<UIPlaySound>().Play();
    }

}
