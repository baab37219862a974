/*
 * Lays out and repaints cards on a Unity/NGUI table. Server strings of the form "key:comma list"
 * become card lists, are matched against scene objects through their CardDataValue data, and those
 * objects are moved, scaled and redrawn. A timed coroutine flies one card from the common row into
 * the first free slot of the local or the opposing pile, and a turn banner is shown and then
 * cleared in two Invoke steps. After that, hint markers are colored over the local hand. Most
 * loops start at index 1 because GetComponentsInChildren<Transform> returns the root's own
 * transform at index 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
// This file is the card-layout part of YBHT_Main (its callers are all in YBHT_Main*.cs) under other names.
using BELRANOCard = YBHTCard;
using BELRANOCardStructure = YBHTCardStructure;
using BELRANODeskDircetion = YBHTDeskDircetion;

public partial class YBHT_Main : GameParent
{
    /// <summary>
    /// Coroutine that clears GGOBlist before its delay, so the old groups are gone during the wait.
    /// For each entry it then gathers the common-card objects whose Level matches one of the parsed
    /// cards. Groups of one, two or three objects are snapped onto Plane n under CommonCard0,
    /// CommonCard1 and CommonCard2. Groups of any other size stay where they are.
    /// </summary>
    private IEnumerator SortCommCardPosion1(string[] GGPstring,float time)
    {
        GGOBlist.Clear();
        yield return new WaitForSeconds(time);
        Dictionary<int, List<BELRANOCard>> ggpsortlist = new Dictionary<int, List<BELRANOCard>>();
        List<GameObject> golist = new List<GameObject>();
        Transform[] child = CommonCard.GetComponentsInChildren<Transform>();
        Debug.Log("====SortCommCardPosion1===child.Length======" + child.Length);
        // The loop stops at Length - 1, so the last element of GGPstring is never parsed.
        for (int i = 0; i < GGPstring.Length - 1; i++)
        {
            // Each entry is split at ':'. For example "3:12,15" stores "12,15" in GgpList[3], and
            // ggpsortlist[i] gets the cards built from 12 and 15. An entry without ':' throws on
            // outMj[1].
            string[] outMj = GGPstring[i].Split(':');
            // n is one-based, so entry 0 is placed on "Plane1".
            int n = i + 1;
            GgpList[int.Parse(outMj[0])] = outMj[1];
            ggpsortlist.Add(i, StringToHuaTuList(outMj[1]));
            // Child order decides the order in golist, so the first match goes to CommonCard0. A
            // child that matches two cards in the list is added twice and counts twice toward the
            // group size.
            for (int j = 1; j < child.Length; j++)
            {
                foreach (BELRANOCard card in ggpsortlist[i])
                {
                    if (child[j].GetComponent<CardDataValue>().Data.Level == card.Level)
                    {
                        golist.Add(child[j].gameObject);
                    }
                }
            }
            // Remove followed by Add replaces any group already stored under i. The copy into a
            // new list keeps that group intact when golist is cleared at the end of the iteration.
            GGOBlist.Remove(i);
            GGOBlist.Add(i, new List<GameObject>(golist));
            if (GGOBlist[i].Count > 0)
            {
                // Each slot copies both localPosition and localScale from its plane. The card
                // lands at the plane's size only because the card and plane share a parent space.
                if (GGOBlist[i].Count == 1)
                {
                    GGOBlist[i][0].transform.localPosition = FindChild(CommonCard0, "Plane" + n).transform.localPosition;
                    GGOBlist[i][0].transform.localScale = FindChild(CommonCard0, "Plane" + n).transform.localScale;
                }
                if (GGOBlist[i].Count == 2)
                {
                    GGOBlist[i][0].transform.localPosition = FindChild(CommonCard0, "Plane" + n).transform.localPosition;
                    GGOBlist[i][1].transform.localPosition = FindChild(CommonCard1, "Plane" + n).transform.localPosition;
                    GGOBlist[i][0].transform.localScale = FindChild(CommonCard0, "Plane" + n).transform.localScale;
                    GGOBlist[i][1].transform.localScale = FindChild(CommonCard1, "Plane" + n).transform.localScale;
                }
                if (GGOBlist[i].Count == 3)
                {
                    GGOBlist[i][0].transform.localPosition = FindChild(CommonCard0, "Plane" + n).transform.localPosition;
                    GGOBlist[i][1].transform.localPosition = FindChild(CommonCard1, "Plane" + n).transform.localPosition;
                    GGOBlist[i][2].transform.localPosition = FindChild(CommonCard2, "Plane" + n).transform.localPosition;
                    GGOBlist[i][0].transform.localScale = FindChild(CommonCard0, "Plane" + n).transform.localScale;
                    GGOBlist[i][1].transform.localScale = FindChild(CommonCard1, "Plane" + n).transform.localScale;
                    GGOBlist[i][2].transform.localScale = FindChild(CommonCard2, "Plane" + n).transform.localScale;
                }
            }
            // golist is reused across entries, so it must be emptied here or cards from earlier
            // entries would be added to the next group.
            golist.Clear();
        }
    }
    /// <summary>
    /// Coroutine that waits, then makes a flying copy of a common card at the slot named
    /// cardlocation + 1 and removes the original. It tweens the copy to the first hidden slot (1 to
    /// 24) of MyChiCard_pi when the local seat equals ZhuangIndex, and of DMChiCard_pi otherwise.
    /// After 1.5 s the copy is destroyed and the target slot is shown.
    /// </summary>
    private IEnumerator spcelani(float time, byte cardindex, byte cardlocation, bool issecond)
    {
        yield return new WaitForSeconds(time);
        Debug.Log("===spcelani===spcelani======spcelani=====spcelani========spcelani====spcelani=="+"cardlocation="+cardlocation);
        GameObject spcelcard = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["myoutcard"] as GameObject);
        // The copy is parented to MyChiCard_pi on both branches. Its position and scale are copied
        // from the common card's local values, which assumes matching local spaces.
        spcelcard.transform.parent = MyChiCard_pi.transform;
        // Slot children are named by one-based position: cardlocation 0 reads the child named "1".
        spcelcard.transform.localPosition = FindChild(CommonCard, (cardlocation + 1).ToString()).transform.localPosition;
        spcelcard.transform.localScale = FindChild(CommonCard, (cardlocation + 1).ToString()).transform.localScale;
        BELRANOCardStructure.DrawBigCard(spcelcard, new BELRANOCard(cardindex), false);
        // Destroyed only after its position and scale have been copied to the flying card.
        NGUITools.Destroy(FindChild(CommonCard, (cardlocation + 1).ToString()));
        if ((byte)GlobalClass.CurrentPlayer.DeskIndex == ZhuangIndex)
        {
            for (int j = 1; j < 25; j++)
            {
                // A hidden renderer marks a free slot. The slot is filled with data and drawn
                // while still hidden, and becomes visible only after the tween time.
                if (!FindChild(MyChiCard_pi, "MyChiCard_pi" + j).renderer.enabled)
                {
                    // When issecond is set, the target is the slot after the first free one. For
                    // example, with slots 1 to 3 visible, j is 4 and the card goes to slot 5, and
                    // the counter shows 5. When j is 24, this reads slot 25.
                    if (issecond)
                    {
                        spcelcard.GetComponent<TweenTransform>().to = FindChild(MyChiCard_pi, "MyChiCard_pi" + (j + 1)).transform;
                        // Data is set before the slot is shown, so the check methods below see the
                        // card as soon as its renderer is enabled.
                        FindChild(MyChiCard_pi, "MyChiCard_pi" + (j + 1)).GetComponent<CardDataValue>().Data = new BELRANOCard(cardindex);
                        BELRANOCardStructure.DrawBigCard(FindChild(MyChiCard_pi, "MyChiCard_pi" + (j + 1)), new BELRANOCard(cardindex), false);
                        NGUITools.SetActive(MY_pi_count, true);
                        MY_pi_count.GetComponentInChildren<UILabel>().text = 5.ToString();
                        yield return new WaitForSeconds(1.5f);
                        NGUITools.Destroy(spcelcard);
                        
                        FindChild(MyChiCard_pi, "MyChiCard_pi" + (j + 1)).renderer.enabled = true;
                        break;
                    }
                    spcelcard.GetComponent<TweenTransform>().to = FindChild(MyChiCard_pi, "MyChiCard_pi" + j).transform;
                    FindChild(MyChiCard_pi, "MyChiCard_pi" + j).GetComponent<CardDataValue>().Data = new BELRANOCard(cardindex);
                    BELRANOCardStructure.DrawBigCard(FindChild(MyChiCard_pi, "MyChiCard_pi" + j), new BELRANOCard(cardindex), false);
                    NGUITools.SetActive(MY_pi_count, true);
                    // The counter shows 2 when cardindex is 92 and 3 for any other card.
                    if (cardindex == 92)
                    {
                        MY_pi_count.GetComponentInChildren<UILabel>().text = 2.ToString();
                    }
                    else
                    {
                        MY_pi_count.GetComponentInChildren<UILabel>().text = 3.ToString();
                    }
                    refreshcountAni(MY_pi_count);
                    yield return new WaitForSeconds(1.5f);
                    NGUITools.Destroy(spcelcard);
                    FindChild(MyChiCard_pi, "MyChiCard_pi" + j).renderer.enabled = true;
                    // The break stops the scan, so only one slot is filled per call. If slots 1 to
                    // 24 are all visible, no slot is touched and the flying copy is not destroyed.
                    break;
                }
            }
        }
        else
        {
            // Same procedure on the opposing pile, except that the issecond branch here also calls
            // refreshcountAni.
            for (int j = 1; j < 25; j++)
            {
                if (!FindChild(DMChiCard_pi, "DMChiCard_pi" + j).renderer.enabled)
                {
                    if (issecond)
                    {
                        spcelcard.GetComponent<TweenTransform>().to = FindChild(DMChiCard_pi, "DMChiCard_pi" + (j + 1)).transform;
                        FindChild(DMChiCard_pi, "DMChiCard_pi" + (j + 1)).GetComponent<CardDataValue>().Data = new BELRANOCard(cardindex);
                        BELRANOCardStructure.DrawBigCard(FindChild(DMChiCard_pi, "DMChiCard_pi" + (j + 1)), new BELRANOCard(cardindex), false);
                        NGUITools.SetActive(DM_pi_count, true);
                        DM_pi_count.GetComponentInChildren<UILabel>().text = 5.ToString();
                        refreshcountAni(DM_pi_count);
                        yield return new WaitForSeconds(1.5f);
                        NGUITools.Destroy(spcelcard);
                        FindChild(DMChiCard_pi, "DMChiCard_pi" + (j + 1)).renderer.enabled = true;
                        break;
                    }
                    spcelcard.GetComponent<TweenTransform>().to = FindChild(DMChiCard_pi, "DMChiCard_pi" + j).transform;
                    FindChild(DMChiCard_pi, "DMChiCard_pi" + j).GetComponent<CardDataValue>().Data = new BELRANOCard(cardindex);
                    BELRANOCardStructure.DrawBigCard(FindChild(DMChiCard_pi, "DMChiCard_pi" + j), new BELRANOCard(cardindex), false);
                    NGUITools.SetActive(DM_pi_count, true);
                    if (cardindex == 92)
                    {
                        DM_pi_count.GetComponentInChildren<UILabel>().text = 2.ToString();
                    }
                    else
                    {
                        DM_pi_count.GetComponentInChildren<UILabel>().text = 3.ToString();
                    }
                    refreshcountAni(DM_pi_count);
                    yield return new WaitForSeconds(1.5f);
                    NGUITools.Destroy(spcelcard);
                    FindChild(DMChiCard_pi, "DMChiCard_pi" + j).renderer.enabled = true;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 将转换后的YBHTString转换为YBHTList
    /// </summary>
    /// <param name="htStr"></param>
    /// <returns></returns>
    ///     
    private List<BELRANOCard> StringToHuaTuList(string htStr)
    {
        // Splits on commas and keeps each piece that parses as an integer, skipping empty or
        // non-numeric pieces. For example "12,,x,7" gives cards 12 and 7. Convert.ToByte throws
        // OverflowException for a value outside 0 to 255.
        List<BELRANOCard> list = new List<BELRANOCard>();

        // Trim runs before the null check, so a null argument throws there. Any string of one
        // character or less after trimming returns an empty list, so a single-digit value such as
        // "5" yields no card.
        if (htStr.Trim().Length <= 1 || string.IsNullOrEmpty(htStr))
        {
            return list;
        }
        string[] tmp = htStr.Split(','); //轉換成Csring[]
        foreach (string item in tmp)
        {
            if (item.Length > 0)
            {
                int value = 0;
                if (int.TryParse(item, out value))
                {
                    list.Add(new BELRANOCard(Convert.ToByte(value)));
                }

            }

        }
        return list;
    }




    /// <summary>
    /// Maps the seat to a direction and registers MyShouPai under it; the parent argument is not
    /// used. Dictionary.Add throws if that direction is already registered, so each direction must
    /// be initialised once before DrawShouPai uses it.
    /// </summary>
    private void InitShouPai(byte stations, GameObject parent)
    {
        
        BELRANODeskDircetion dir = GetYBHTDirection(stations);
        ShouPaiObject.Add(dir, MyShouPai);
        Debug.Log("===ShouPaiObject.Count======"+ShouPaiObject.Count);
    }


    private void DrawShouPai(BELRANODeskDircetion dir, BELRANOCard[] cards)
    {
        Debug.Log("======DrawShouPai======");

        // Throws KeyNotFoundException unless InitShouPai has registered dir.
        Transform[] child = ShouPaiObject[dir].GetComponentsInChildren<Transform>();
        // cards is indexed by child position, so skipped children still use up a slot. With
        // children root, A, "myoutcard", B, A gets cards[0] and B gets cards[2]. cards must hold
        // at least child.Length - 1 entries.
        for (int i = 1; i < child.Length; i++)
        {
            if (child[i].name.Equals(ShouPaiObject[dir].name))
            {
                continue;
            }
            if (child[i].name.Equals("myoutcard"))
            {
                continue;
            }
            // Data and bShouPai are stored on the object before drawing, so the hint and check
            // methods read the same card that is shown.
            child[i].GetComponent<CardDataValue>().Data = cards[i - 1] ;
            child[i].GetComponent<CardDataValue>().bShouPai = true;
            BELRANOCardStructure.DrawBigCard(child[i].gameObject, cards[i - 1], false);
        }
    }
    private void DrawGonggongPai(BELRANODeskDircetion dir, BELRANOCard[] cards)
    {
        // Works like DrawShouPai on the object registered in GonggiongPaiObject for dir, without
        // the "myoutcard" skip.
        Transform[] child = GonggiongPaiObject[dir].GetComponentsInChildren<Transform>();
        for (int i = 1; i < child.Length; i++)
        {
            if (child[i].name.Equals(GonggiongPaiObject[dir].name))
            {
                continue;
            }
            child[i].GetComponent<CardDataValue>().Data = cards[i - 1] ;
            child[i].GetComponent<CardDataValue>().bShouPai = true;

            BELRANOCardStructure.DrawBigCard(child[i].gameObject, cards[i - 1], false);
        }
    }
    private void DrawPiPai(GameObject go, BELRANOCard[] cards)
    {
        // Works like DrawGonggongPai on any given object. Children must carry a CardDataValue, and
        // cards must cover every index up to child.Length - 1.
        Transform[] child = go.GetComponentsInChildren<Transform>();
        for (int i = 1; i < child.Length; i++)
        {
            if (child[i].name.Equals(go.name))
            {
                continue;
            }
            child[i].GetComponent<CardDataValue>().Data = cards[i - 1] ;
            child[i].GetComponent<CardDataValue>().bShouPai = true;

            BELRANOCardStructure.DrawBigCard(child[i].gameObject, cards[i - 1], false);
        }
    }

    private void XianShouAni(byte station)
    {

        Debug.Log("======(byte)GlobalClass.CurrentPlayer.DeskIndex====" + (byte)GlobalClass.CurrentPlayer.DeskIndex + "==station=======" + station);
        // The local seat gets prefab "xianshou1" near the bottom (y -325.9) and the other seat
        // gets "xianshou2" near the top (y 247.0019), both with the same x and scale. Both are
        // parented to the object named "Camera".
        if (((byte)GlobalClass.CurrentPlayer.DeskIndex== station))
        {
            xianshouani = Instantiate(AssetsLoader.HTRes.prefab["xianshou1"]) as GameObject;
            xianshouani.transform.parent = GameObject.Find("Camera").transform;
            xianshouani.transform.localPosition = new Vector3(-103.217f, -325.9f, -0.09984f);
            xianshouani.transform.localScale = new Vector3(4.70016f, 1, 7.400064f);
            NGUITools.SetActive(xianshou_my, true);
        }
        else
        {
            xianshouani = Instantiate(AssetsLoader.HTRes.prefab["xianshou2"]) as GameObject;
            xianshouani.transform.parent = GameObject.Find("Camera").transform;
            xianshouani.transform.localPosition = new Vector3(-103.217f, 247.0019f, -0.09984f);
            xianshouani.transform.localScale = new Vector3(4.70016f, 1, 7.400064f);
            NGUITools.SetActive(xianshou_DM, true);
        }
        // Invoke calls these methods by string name, so renaming either one stops the call without
        // a compile error. Indicators are cleared at 2 s and the banner at 4 s.
        Invoke("destroyyuefen", 2f);
        Invoke("destroyXianshou", 4f);
    }
    /// <summary>
    /// Removes the two indicator objects and deactivates the children "1" to "8" of
    /// CommonCard_back.
    /// </summary>
    private void destroyyuefen()
    {
        NGUITools.Destroy(fanpaizhishi1);
        NGUITools.Destroy(fanpaizhishi2);
        for (int i = 1; i < 9; i++)
        {
            NGUITools.SetActive(FindChild(CommonCard_back, string.Empty + i), false);
        }
    }
    private void destroyXianshou()
    {
        // xianshouani must have been set by XianShouAni before this runs. The banner is destroyed
        // only while it is active in the hierarchy.
        if (xianshouani.activeInHierarchy)
        {
            NGUITools.Destroy(xianshouani);
        }
        // Only when the local seat equals ZhuangIndex are the hand hint markers shown and
        // recomputed.
        if ((byte)GlobalClass.CurrentPlayer.DeskIndex == ZhuangIndex)
        {
            NGUITools.SetActive(MyShouPaiTip, true);
            ShouPaiTiShi(true);
        }

    }

    /// <summary>
    /// Returns true if any visible card in the four local groups (pi, gen, di, guang) has a Level
    /// equal to the argument. Hidden slots are ignored. The loops do not stop early, so every child
    /// must carry a CardDataValue.
    /// </summary>
    private bool checkmymissioncard(int suit)
    {
        bool ismissioncard = false;
        Transform[] mychi = MyChiCard_pi.GetComponentsInChildren<Transform>();
        Transform[] mygen = MyChiCard_gen.GetComponentsInChildren<Transform>();
        Transform[] mydi = MyChiCard_di.GetComponentsInChildren<Transform>();
        Transform[] myguang = MyChiCard_guang.GetComponentsInChildren<Transform>();
        for (int i = 1; i < mychi.Length; i++)
        {
            if (mychi[i].gameObject.GetComponent<CardDataValue>().Data.Level == suit && mychi[i].gameObject.renderer.enabled)
            {
                ismissioncard = true;
            }
        }
        for (int i = 1; i < mygen.Length; i++)
        {
            if (mygen[i].gameObject.GetComponent<CardDataValue>().Data.Level == suit && mygen[i].gameObject.renderer.enabled)
            {
                ismissioncard = true;
            }
        }

        for (int i = 1; i < mydi.Length; i++)
        {
            if (mydi[i].gameObject.GetComponent<CardDataValue>().Data.Level == suit && mydi[i].gameObject.renderer.enabled)
            {
                ismissioncard = true;
            }
        }

        for (int i = 1; i < myguang.Length; i++)
        {
            if (myguang[i].gameObject.GetComponent<CardDataValue>().Data.Level == suit && myguang[i].gameObject.renderer.enabled)
            {
                ismissioncard = true;
            }
        }
        return ismissioncard;
    }

    /// <summary>
    /// Same test as checkmymissioncard over the four opposing groups.
    /// </summary>
    private bool checkDMmissioncard(int suit)
    {
        bool ismissioncard = false;
        Transform[] mychi = DMChiCard_pi.GetComponentsInChildren<Transform>();
        Transform[] mygen = DMChiCard_gen.GetComponentsInChildren<Transform>();
        Transform[] mydi = DMChiCard_di.GetComponentsInChildren<Transform>();
        Transform[] myguang = DMChiCard_guang.GetComponentsInChildren<Transform>();
        for (int i = 1; i < mychi.Length; i++)
        {
            if (mychi[i].gameObject.GetComponent<CardDataValue>().Data.Level == suit && mychi[i].gameObject.renderer.enabled)
            {
                ismissioncard = true;
            }
        }
        for (int i = 1; i < mygen.Length; i++)
        {
            if (mygen[i].gameObject.GetComponent<CardDataValue>().Data.Level == suit && mygen[i].gameObject.renderer.enabled)
            {
                ismissioncard = true;
            }
        }

        for (int i = 1; i < mydi.Length; i++)
        {
            if (mydi[i].gameObject.GetComponent<CardDataValue>().Data.Level == suit && mydi[i].gameObject.renderer.enabled)
            {
                ismissioncard = true;
            }
        }

        for (int i = 1; i < myguang.Length; i++)
        {
            if (myguang[i].gameObject.GetComponent<CardDataValue>().Data.Level == suit && myguang[i].gameObject.renderer.enabled)
            {
                ismissioncard = true;
            }
        }
        return ismissioncard;
    }



    /// <summary>
    /// Returns true if any visible card in all eight local and opposing groups has Suits equal to
    /// the argument. Unlike the two methods above, it compares Suits rather than Level.
    /// </summary>
    private bool checkblackbiao(int suit)
    {
        bool ismissioncard = false;
        Transform[] mychi = MyChiCard_pi.GetComponentsInChildren<Transform>();
        Transform[] mygen = MyChiCard_gen.GetComponentsInChildren<Transform>();
        Transform[] mydi = MyChiCard_di.GetComponentsInChildren<Transform>();
        Transform[] myguang = MyChiCard_guang.GetComponentsInChildren<Transform>();


        Transform[] dmchi = DMChiCard_pi.GetComponentsInChildren<Transform>();
        Transform[] dmgen = DMChiCard_gen.GetComponentsInChildren<Transform>();
        Transform[] dmdi = DMChiCard_di.GetComponentsInChildren<Transform>();
        Transform[] dmguang = DMChiCard_guang.GetComponentsInChildren<Transform>();
        for (int i = 1; i < mychi.Length; i++)
        {
            if (mychi[i].gameObject.GetComponent<CardDataValue>().Data.Suits == suit && mychi[i].gameObject.renderer.enabled)
            {
                ismissioncard = true;
            }
        }
        for (int i = 1; i < mygen.Length; i++)
        {
            if (mygen[i].gameObject.GetComponent<CardDataValue>().Data.Suits == suit && mygen[i].gameObject.renderer.enabled)
            {
                ismissioncard = true;
            }
        }

        for (int i = 1; i < mydi.Length; i++)
        {
            if (mydi[i].gameObject.GetComponent<CardDataValue>().Data.Suits == suit && mydi[i].gameObject.renderer.enabled)
            {
                ismissioncard = true;
            }
        }

        for (int i = 1; i < myguang.Length; i++)
        {
            if (myguang[i].gameObject.GetComponent<CardDataValue>().Data.Suits == suit && myguang[i].gameObject.renderer.enabled)
            {
                ismissioncard = true;
            }
        }
        for (int i = 1; i < dmchi.Length; i++)
        {
            if (dmchi[i].gameObject.GetComponent<CardDataValue>().Data.Suits == suit && dmchi[i].gameObject.renderer.enabled)
            {
                ismissioncard = true;
            }
        }
        for (int i = 1; i < dmgen.Length; i++)
        {
            if (dmgen[i].gameObject.GetComponent<CardDataValue>().Data.Suits == suit && dmgen[i].gameObject.renderer.enabled)
            {
                ismissioncard = true;
            }
        }

        for (int i = 1; i < dmdi.Length; i++)
        {
            if (dmdi[i].gameObject.GetComponent<CardDataValue>().Data.Suits == suit && dmdi[i].gameObject.renderer.enabled)
            {
                ismissioncard = true;
            }
        }

        for (int i = 1; i < dmguang.Length; i++)
        {
            if (dmguang[i].gameObject.GetComponent<CardDataValue>().Data.Suits == suit && dmguang[i].gameObject.renderer.enabled)
            {
                ismissioncard = true;
            }
        }
        return ismissioncard;
    }

    /// <summary>
    /// Recomputes the hint marker over each hand card in three passes, and each pass can overwrite
    /// what an earlier pass set. Tip i is the child named "mycardTip" + i under MyShouPaiTip and
    /// belongs to hand child i. Nothing happens while IsTuoGuan is set.
    /// </summary>
    private void ShouPaiTiShi(bool enable)
    {
        if(IsTuoGuan)
        {
            return;
        }
        Transform[] child = MyShouPai.GetComponentsInChildren<Transform>();
        Transform[] common = CommonCard.GetComponentsInChildren<Transform>();
        for (int i = 1; i < child.Length; i++)
        {
            // NGUI click and hover events need a collider, so a missing one is added with size 10
            // x 0 x 10.
            if (child[i].GetComponent<BoxCollider>() == null)
            {
                child[i].gameObject.AddComponent<BoxCollider>();
                child[i].gameObject.GetComponent<BoxCollider>().size = new Vector3(10, 0, 10);
            }

            // Each hand card is renamed to its index, keeping its name in step with tip i.
            child[i].name = i.ToString();
            UIEventListener.Get(child[i].gameObject).onClick = SelectShouPai;
            UIEventListener.Get(child[i].gameObject).onHover = HoverShouPai;

          
            BELRANOCard outMj = child[i].gameObject.GetComponent<CardDataValue>().Data;
            // First pass: a hand card whose suit appears among the common cards gets its tip
            // enabled according to the argument. The tip uses "shuopaiTip", or "shuopaiTip1" when
            // checkblackbiao finds that suit among the visible picked cards.
            for (int j = 1; j < common.Length; j++)
            {
                BELRANOCard mj1 = common[j].gameObject.GetComponent<CardDataValue>().Data;
                if (mj1.Suits == outMj.Suits)
                {
                    FindChild(MyShouPaiTip, "mycardTip"+i).renderer.enabled = enable;
                    // Assigning renderer.material gives each tip its own material instance,
                    // whereas the third pass assigns sharedMaterial.
                    FindChild(MyShouPaiTip, "mycardTip"+i).renderer.material = AssetsLoader.HTRes.materials["shuopaiTip"] as Material;
                    if (checkblackbiao(outMj.Suits))
                    {
                        FindChild(MyShouPaiTip, "mycardTip" + i).renderer.material = AssetsLoader.HTRes.materials["shuopaiTip1"] as Material;
                    }

                }
            }
			for (int p= 1; p < common.Length; p++)
            {BELRANOCard mj2 = common[p].gameObject.GetComponent<CardDataValue>().Data;
                // The bound keeps p + 2 inside common. Three consecutive common cards with the
                // hand card's suit, such as suits 6, 6, 6 for a hand 6, switch the tip to
                // "shuopaiTip1".
                if ( p< common.Length - 2)
                {
                    
                    if (mj2.Suits==outMj.Suits&&common[p].gameObject.GetComponent<CardDataValue>().Data.Suits == common[p+1].gameObject.GetComponent<CardDataValue>().Data.Suits 
                        && common[p].gameObject.GetComponent<CardDataValue>().Data.Suits == common[p+2].gameObject.GetComponent<CardDataValue>().Data.Suits 
                        && common[p].gameObject.GetComponent<CardDataValue>().Data.Suits == child[i].gameObject.GetComponent<CardDataValue>().Data.Suits)
                    {
                       FindChild(MyShouPaiTip, "mycardTip"+i).renderer.material = AssetsLoader.HTRes.materials["shuopaiTip1"] as Material;

                        Debug.Log("====shuopaiTip11======shuopaiTip11======shuopaiTip11=shuopaiTip11==");
                    }

                }
            }
        }

        // Second pass: neighbouring hand cards with the same suit get "shuopaiTip2" on both tips.
        // This happens when checkblackbiao finds that suit, and these tips are enabled even when
        // the argument is false.
        for (int i = 1; i < child.Length; i++)
        {
            // The bound keeps i + 1 inside child. For hand suits 4, 4, 7, only tips 1 and 2 form a
            // pair.
            if (i < child.Length - 1)
            {
                if (child[i].gameObject.GetComponent<CardDataValue>().Data.Suits == child[i + 1].gameObject.GetComponent<CardDataValue>().Data.Suits)
                {
                    if (checkblackbiao(child[i].gameObject.GetComponent<CardDataValue>().Data.Suits))
                    {
                        FindChild(MyShouPaiTip, "mycardTip"+i).renderer.enabled = true;
                        FindChild(MyShouPaiTip, "mycardTip"+(i+1)).renderer.enabled = true;
                        FindChild(MyShouPaiTip, "mycardTip" + i).renderer.material = AssetsLoader.HTRes.materials["shuopaiTip2"] as Material;
                        FindChild(MyShouPaiTip,"mycardTip"+(i+1)).renderer.material = AssetsLoader.HTRes.materials["shuopaiTip2"] as Material;
                        Debug.Log("====shuopaiTip2======shuopaiTip2======shuopaiTip2=shuopaiTip2=");

                    }


                    for (int j = 1; j < common.Length; j++)
                    {

                      
                        
                        // Additionally needs two neighbouring common cards of the pair's suit.
                        // Because the checkblackbiao test is also required, this sets the same
                        // tips and material as the check above.
                        if (j < common.Length - 1)
                        {
                            if (common[j].gameObject.GetComponent<CardDataValue>().Data.Suits == common[j + 1].gameObject.GetComponent<CardDataValue>().Data.Suits && child[i].gameObject.GetComponent<CardDataValue>().Data.Suits == common[j].gameObject.GetComponent<CardDataValue>().Data.Suits && checkblackbiao(child[i].gameObject.GetComponent<CardDataValue>().Data.Suits))
                            {
                                FindChild(MyShouPaiTip, "mycardTip"+i).renderer.enabled = true;
                        FindChild(MyShouPaiTip, "mycardTip"+(i+1)).renderer.enabled = true;
                                FindChild(MyShouPaiTip, "mycardTip" + i).renderer.material = AssetsLoader.HTRes.materials["shuopaiTip2"] as Material;
                                FindChild(MyShouPaiTip, "mycardTip" + (i+1)).renderer.material = AssetsLoader.HTRes.materials["shuopaiTip2"] as Material;

                                Debug.Log("====shuopaiTip222===shuopaiTip222======shuopaiTip222=shuopaiTip222=");
                            }
                        }

                    }

                }
            }
        }

        // Third pass over runs of three hand cards. The bound keeps i + 2 inside child.
        for (int i = 1; i < child.Length; i++)
        {
            if (i< child.Length - 2)
            {
                for (int j = 1; j < common.Length; j++)
                {
                    BELRANOCard mj3 = common[j].gameObject.GetComponent<CardDataValue>().Data;
                    // Three hand cards of one suit that also appears among the common cards get
                    // "shuopaiTip_boom", unless that suit equals isHuang_MY_Suits.
                    if (child[i].gameObject.GetComponent<CardDataValue>().Data.Suits == child[i + 1].gameObject.GetComponent<CardDataValue>().Data.Suits && child[i].gameObject.GetComponent<CardDataValue>().Data.Suits == child[i + 2].gameObject.GetComponent<CardDataValue>().Data.Suits && child[i].gameObject.GetComponent<CardDataValue>().Data.Suits == mj3.Suits&&mj3.Suits!=isHuang_MY_Suits)
                    {
                        FindChild(MyShouPaiTip, "mycardTip"+i).renderer.sharedMaterial=AssetsLoader.HTRes.materials["shuopaiTip_boom"] as Material;
                        FindChild(MyShouPaiTip, "mycardTip"+(i+1)).renderer.sharedMaterial=AssetsLoader.HTRes.materials["shuopaiTip_boom"] as Material;
                        FindChild(MyShouPaiTip, "mycardTip"+(i+2)).renderer.sharedMaterial = AssetsLoader.HTRes.materials["shuopaiTip_boom"] as Material;

                    }

                    // A run whose three suits are all in zongtonglist gets "shuopaiTip_boom"
                    // whatever the common cards hold. This test does not depend on j and is
                    // repeated for each common card.
                    if (zongtonglist.Contains( child[i].gameObject.GetComponent<CardDataValue>().Data.Suits) && zongtonglist.Contains(child[i + 1].gameObject.GetComponent<CardDataValue>().Data.Suits) && zongtonglist.Contains(child[i + 2].gameObject.GetComponent<CardDataValue>().Data.Suits) )
                    {
                        FindChild(MyShouPaiTip, "mycardTip"+i).renderer.sharedMaterial=AssetsLoader.HTRes.materials["shuopaiTip_boom"] as Material;
                        FindChild(MyShouPaiTip, "mycardTip"+(i+1)).renderer.sharedMaterial=AssetsLoader.HTRes.materials["shuopaiTip_boom"] as Material;
                        FindChild(MyShouPaiTip, "mycardTip"+(i+2)).renderer.sharedMaterial = AssetsLoader.HTRes.materials["shuopaiTip_boom"] as Material;

                    }
                    
                        // Runs last for each common card, so hiding wins over the boom material.
                        // It hides all three tips when their shared suit matches a common card,
                        // equals isHuang_MY_Suits and is not in zongtonglist.
                        if (child[i].gameObject.GetComponent<CardDataValue>().Data.Suits == child[i + 1].gameObject.GetComponent<CardDataValue>().Data.Suits && child[i].gameObject.GetComponent<CardDataValue>().Data.Suits == child[i + 2].gameObject.GetComponent<CardDataValue>().Data.Suits && child[i].gameObject.GetComponent<CardDataValue>().Data.Suits == mj3.Suits && mj3.Suits == isHuang_MY_Suits&&!zongtonglist.Contains(child[i].gameObject.GetComponent<CardDataValue>().Data.Suits))
                        {
                            FindChild(MyShouPaiTip, "mycardTip"+i).renderer.enabled=false;
                                FindChild(MyShouPaiTip, "mycardTip"+(i+1)).renderer.enabled=false;
                                FindChild(MyShouPaiTip, "mycardTip"+(i+2)).renderer.enabled=false;
                        }
                    

                }
            }
        }
        // The null checks allow this method to run after fapai1 or fapai2 has already been
        // removed.
        if (fapai1 != null) { NGUITools.Destroy(fapai1); }
        if (fapai2 != null) { NGUITools.Destroy(fapai2); }
    }
}
