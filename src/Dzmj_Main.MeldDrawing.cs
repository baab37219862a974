/*
 * Handles the table side of play: it moves my chosen tile from the hand into the discard grid,
 * adds drawn tiles to each player's hand, and lays out chi, peng and gang melds on each of the
 * four sides. Each side keeps a running meld length (LeftLanPaiLength, DmLanPaiLength,
 * RightLanPaiLength, MyLanPaiLength). Every new meld starts where the previous one ended, and the
 * length grows as tiles are added. Meld tiles are registered in per-side dictionaries under
 * generated names and created inactive. They are then handed, as an ordered list, to the
 * HandLanPai coroutine together with the index of the sideways tile. The discard name kept in
 * LastPlayerOutMjName links a discard to a later claim, which finds it by name, flags it LanPai
 * and fades it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class Dzmj_Main : GameParent
{
    #region 把我的牌和而外增加的牌放到我的牌里
   
    /// <summary>
    /// 具体出牌动画
    /// </summary>
    /// <param name="mj"></param>
    public void DrawMyOutMj(MaJiang mj)
    {
        // myoutnum is the count before this tile is added, so the first discard is slot 0. It
        // picks the column (myoutnum % 6) and the row (myoutnum / 6), and it also forms the
        // "MyOutMJ_" key used in MyOutMJs.
        int myoutnum = MyOutMJs.Count;
        #region 从玩家手牌先把待画出来的宋第移出去m
        // Base position of slot 0. x and z are adjusted below, and z stays -8 unless a later row
        // is chosen.
        Vector3 pos = new Vector3(-5f, 0.74f, -8f);
        // The first discard made while IsTingPaiIng is set and KouTingHelp[0] is still 0 sets both
        // flags. It is also turned 270° about y instead of the usual 0, so it lies crosswise.
        if (IsTingPaiIng&&KouTingHelp[0] == 0)
        {
            KouTingHelp2[0] = true;
            KouTingHelp[0] = 1;
            MyRotation.eulerAngles = new Vector3(0f, 270f, 180f);
        }
        else
        {
            MyRotation.eulerAngles = new Vector3(0f, 0f, 180f);
        }

        // When no tile is preselected, the first hand object whose MjAttribute equals mj is used.
        // Such a tile must exist, because its component is read on the next lines.
        if (MyWillOutMj == null)
        {
            MyWillOutMj = MyShouPai.Find(delegate(GameObject item) { return item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj); });
        }

        // The value and the object leave both hand lists before layout, so the ShouPaiPaiXu call
        // at the end sees the reduced hand.
        MyListMajiang.Remove(MyWillOutMj.GetComponent<MjValueAttribute>().MjAttribute);
        MyShouPai.Remove(MyWillOutMj);
        #endregion

        #region 过于丑陋的算法
        // Column x: each of the first four rows starts at -5 and each later column adds 2. Slots
        // 24 and up continue 12 units further right. Example: myoutnum 8 gives 8 % 6 = 2, so x =
        // -5 + 4 = -1. myoutnum 24 falls to the last branch, so x = -5 + 0 + 12 = 7.
        if (myoutnum % 6 == 0 && myoutnum<24)
        {
                // While KouTingHelp2[0] is set, every tile shifts 0.4 right, so a row starts at
                // -4.6 instead of -5.
                if(KouTingHelp2[0]==true)
                {
                pos.x = -4.6f;
                }
            else if(KouTingHelp[0]==1)
            {
                // At a row start with KouTingHelp[0] == 1 and KouTingHelp2[0] false, the flag
                // advances to 2. From this slot on, the 0.8 shift in the branches below no longer
                // applies.
                KouTingHelp[0] = 2;
            pos.x = -5f;
            }
            else
            {
                pos.x = -5f;
            }       
        }
        else if(myoutnum<24)
        {

            // Same three-way choice as at a row start: add 0.4 while KouTingHelp2[0] is set, 0.8
            // while KouTingHelp[0] is 1, and nothing otherwise.
            if (KouTingHelp2[0] == true)
            {
                pos.x = pos.x + 2f * (myoutnum % 6) + 0.4f;
            }
            else if(KouTingHelp[0]==1)
            {
            pos.x = pos.x + 2f * (myoutnum % 6) +0.8f;
            }
            else
            {
            pos.x = pos.x + 2f * (myoutnum % 6);
            }
          
        }
        else
        {
            // Slots 24 and up. Example: myoutnum 25 gives 25 % 6 = 1, so x = -5 + 2 + 12 = 9 when
            // neither flag adds an offset.
            if (KouTingHelp2[0] == true)
            {
                pos.x = pos.x + 2f * (myoutnum % 6) + 12.4f;
            }
            else if(KouTingHelp[0]==1)
            {
            pos.x = pos.x + 2f * (myoutnum % 6) + 12.8f;
            }
            else
            {
            pos.x = pos.x + 2f * (myoutnum % 6) +12f;
            }
        }
        #endregion

        #region 过于丑陋的算法2

        // Row z follows myoutnum / 6: 1 gives -10.75, 2 gives -13.5, and 3 or 4 give -16.25, a
        // step of 2.75 per row. Quotient 0 keeps -8. Example: myoutnum 8 has quotient 1, so slot 8
        // lands at (-1, 0.74, -10.75). Slot 25 has quotient 4 and sits beside slots 18 to 23.
        if (myoutnum / 6==1)
        {pos.z = -10.75f;}
        else if (myoutnum / 6 == 2)
        {
            pos.z = -13.5f;
        }
        else if (myoutnum / 6 == 3 || myoutnum / 6 ==4)
        {
            pos.z = -16.25f;
        }
        #endregion

        // The name is set before cloning because CreatePai receives it and the copy keeps it.
        // LastPlayerOutMjName then lets the chi and peng coroutines find this discard with
        // GameObject.Find.
        MyWillOutMj.name = "MyOutMJ_" + myoutnum;
        MyWillOutMj.tag = "MyOutMJ";
        // Position and rotation are written to the hand tile first so that the copy built from its
        // transform inherits them.
        MyWillOutMj.transform.position = pos;      
        MyWillOutMj.transform.localRotation = MyRotation;
        MyWillOutMj.gameObject.layer = 0;
        LastPlayerOutMjName = MyWillOutMj.name;
        // The discard on the table is a new object on layer 15 that carries the same tile value.
        // The hand object is destroyed only after the copy is registered.
        GameObject useMj = CreatePai(MyWillOutMj.transform.position, MyWillOutMj.transform.rotation, MyWillOutMj.name);
        useMj.layer = 15;
        useMj.AddComponent<MjValueAttribute>().MjAttribute = MyWillOutMj.GetComponent<MjValueAttribute>().MjAttribute;
        MJCreater.Draw(MyWillOutMj.GetComponent<MjValueAttribute>().MjAttribute, useMj, Texture_MaJiang);
        // HandPutOutMj receives the new tile with the 当前 direction. MyOutMJs stores it under the
        // same "MyOutMJ_" name, and Dictionary.Add throws if that key already exists.
        HandPutOutMj(useMj,DeskDircetion.当前);
        MyOutMJs.Add(MyWillOutMj.name, useMj);
        Destroy(MyWillOutMj);
        //恢复牌的颜色
        foreach (GameObject item in TheSameMjs)
        {
            // Destroyed entries are skipped. Every other entry takes the color of the first
            // left-hand tile's material, so LeftShouPai must not be empty when a highlight list
            // has entries.
            if (item == null)
                continue;
            item.renderer.material.color = LeftShouPai[0].renderer.materials[0].color;
        }
        //恢复牌的颜色
        foreach (GameObject item in NearMjs)
        {
            if (item == null)
                continue;
            item.renderer.material.color = LeftShouPai[0].renderer.materials[0].color;
        }

        // Both highlight lists are cleared after their colors are restored. MyWillOutMj is reset
        // so the next call falls back to the Find above.
        TheSameMjs.Clear();
        NearMjs.Clear();
        ShouPaiPaiXu(false);
        MyWillOutMj = null;
    }

    /// <summary>
    /// Adds one hidden tile to the right player's hand, 3 units beyond the largest z among the
    /// current tiles. Max throws on an empty list, so at least one tile must exist. The name uses
    /// the count before adding, so 12 tiles give "RightSP_12".
    /// </summary>
    private void DrawRightZhuaPai()
    {
        float xpos = RightShouPai.Max(item => item.transform.position.z);
        Vector3 pos = new Vector3(25, 1.35f, xpos+ 3);
        RightRotation.eulerAngles = new Vector3(270, 90, 0);
        GameObject card = CreatePai(pos, RightRotation, RightSPParent.transform, "RightSP", "RightSP_" + RightShouPai.Count, true);
        card.transform.parent = RightSPParent.transform;
        RightShouPai.Add(card);
    }

    private void DrawLeftZhuaPai()
    {
        // The left hand grows toward -z, 3 units below the last list entry's z, so the list order
        // must match the order on the table. An empty list makes the index throw.
        float zpos =LeftShouPai[LeftShouPai.Count - 1].transform.position.z;
        Vector3 pos = new Vector3(-25, 1.35f, zpos-3);
         LeftRotation.eulerAngles = new Vector3(270, 270, 0);
         GameObject card = CreatePai(pos, LeftRotation, LeftSPParent.transform, "LeftSP", "LeftSP_" + LeftShouPai.Count, true);
         card.transform.parent = LeftSPParent.transform;
         LeftShouPai.Add(card);
    }

    private void DrawDmZhuaPai()
    {
        // The opposite hand grows toward -x, 3 units from the last entry. CreatePai receives
        // DmPQParent, but the parent is set to DmSPParent right after, so the tile ends up under
        // DmSPParent.
        float xpos = DmShouPai[DmShouPai.Count - 1].transform.position.x;
        Vector3 pos = new Vector3(xpos - 3, 1.35f, 25);
        DmRotation.eulerAngles = new Vector3(270, 0, 0);
        GameObject card = CreatePai(pos, DmRotation, DmPQParent.transform, "DmSP", "DmSP_" + DmShouPai.Count, true);
        card.transform.parent = DmSPParent.transform;
        DmShouPai.Add(card);
    }

    /// <summary>
    /// Builds my newly drawn tile as a hand object with a collider and a tile value, then plays the
    /// draw animation on its holder.
    /// </summary>
    private void DrawMyZhuaPai(MaJiang mj, bool isTing)
    {
        // The holder shifts left 2 units for each tile the hand has below 13. With 10 tiles
        // already in hand, x = -(13 - 10) * 2 = -6. The count is taken before this tile is added.
        FaPaiParent.transform.position = new Vector3(-(13 - MyShouPai.Count) * 2, 0, 0);
        MyRotation.eulerAngles = new Vector3(270, 180, 0);
        Vector3 pos = new Vector3(7f, 1.35f, -25);
        // 创建静态麻将牌
        GameObject card = CreatePai(pos, MyRotation, FaPaiParent.transform, "MySP", "single_mj");
        // Set as a local position after creation, so the tile sits at (7, 1.35, -25) relative to
        // the shifted holder.
        card.transform.localPosition = pos;
        card.layer = 10;
        card.AddComponent<BoxCollider>();
        card.AddComponent<MjValueAttribute>().MjAttribute = mj;
        // DZMJ_MjAction is attached only when isTing is false and IsTuoGuanIng is off. Otherwise
        // the tile gets the collider and the value but not that component.
        if (!isTing)
        {
            if (!IsTuoGuanIng)
            {
                DZMJ_MjAction action2 = card.AddComponent<DZMJ_MjAction>();
            }
        }
        // The value and the object are appended together. DrawMyOutMj removes them together, which
        // keeps MyListMajiang and MyShouPai in step.
        MyListMajiang.Add(mj);
        MyShouPai.Add(card);
        MJCreater.Draw(mj, card, Texture_MaJiang);
        // The animation is chosen by IsTingPaiIng, not by the isTing argument. The ting version
        // also plays the "mopaitexie" clip.
        if (!IsTingPaiIng)
        {
            FaPaiParent.animation.Play("fapaidonghua");
        }
        else
        {
            FaPaiParent.animation.Play("tingpaidonghua");
            AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["mopaitexie"]);
        }
    }

    private void DrawMyZhuaPai(MaJiang mj)
    {
        DrawMyZhuaPai(mj, false);
    }
    #endregion

    //以下是吃碰杠的代码
    #region 该吃的时候显示吃牌
    IEnumerator DrawChiPaiMjs(MaJiang mj1, MaJiang mj2, DeskDircetion playDirection)
    {
        #region 把吃的牌放到lanpai里
        // mjList holds [last discard, mj2, mj1]. Each loop walks it from index 2 down, so mj1 is
        // laid first and the claimed discard last, turned sideways.
        List<MaJiang> mjList = new List<MaJiang>();
        List<GameObject> mjObjList = new List<GameObject>();
        GameObject lastOutMj = GameObject.Find(LastPlayerOutMjName);
        mjList.Add(LastPlayerOutMj);
        // The 0.8 s wait happens before any meld tile is built, so the discard stays visible for
        // that time.
        yield return new WaitForSeconds(0.8f);
        mjList.Add(mj2);
        mjList.Add(mj1);
        switch (playDirection)
        {
            case DeskDircetion.左边:
                MyRotation.eulerAngles = new Vector3(0, 90, 180);
                // Left side example, starting from LeftLanPaiLength L: mj1 goes to z = -17 + L +
                // 2, mj2 to -17 + L + 4, and the sideways discard to -17 + L + 6.38 at x -26.9.
                // The +0.38 after the loop leaves L + 6.76 as the start of the next meld.
                for (int i = 2; i >= 0; i--)
                {
                    Vector3 pos = new Vector3(-26.5f, 0.8f, -17);
                    if (i == 0)
                    { MyRotation.eulerAngles = new Vector3(0, 0, 180);
                     pos.x = -26.9f;
                     LeftLanPaiLength += 2.38f;
                     }
                    else
                    { LeftLanPaiLength += 2f; }
                    pos.z = pos.z + LeftLanPaiLength;
                    GameObject chiPai = CreatePai(pos, MyRotation, LeftLanPaiParent.transform, "LeftLanPai", "LeftLanPai_" + LeftLanPaiMJs.Count);
                    chiPai.layer = 15;
                    chiPai.AddComponent<MjValueAttribute>().MjAttribute = mjList[i];
                    LeftLanPaiMJs.Add(chiPai.name, chiPai);
                    MJCreater.Draw(mjList[i], chiPai, Texture_MaJiang);
                    // The opponent's hand loses two objects, for mj1 and mj2. Index 0 is the
                    // claimed tile, which came from the discard pool.
                    if (i != 0)
                    {
                        Destroy(LeftShouPai[LeftShouPai.Count - 1]);
                        LeftShouPai.RemoveAt(LeftShouPai.Count - 1);
                    }
                    // Meld tiles are created inactive and collected in laying order. HandLanPai
                    // receives this list once the switch finishes.
                    chiPai.active = false;
                    mjObjList.Add(chiPai);
                }
                LeftLanPaiLength += 0.38f;
                break;
            case DeskDircetion.对面:
                MyRotation.eulerAngles = new Vector3(0, 180, 180);
                for (int i = 2; i >= 0; i--)
                {
                    Vector3 pos = new Vector3(-17, 0.8f, 26.5f);
                    if (i == 0)
                    {
                        MyRotation.eulerAngles = new Vector3(0, 90, 180);
                        pos.z = 26.9f;
                        DmLanPaiLength += 2.38f;
                    }
                    else
                    { DmLanPaiLength += 2f; }
                        // The opposite side mirrors the left: the meld runs along +x from -17,
                        // with the sideways tile at z 26.9.
                        pos.x = pos.x + DmLanPaiLength;
                    GameObject chiPai = CreatePai(pos, MyRotation, DmLanPaiParent.transform, "DmLanPai", "DmLanPai_" + DmLanPaiMJs.Count);
                    chiPai.layer = 15;
                    chiPai.AddComponent<MjValueAttribute>().MjAttribute = mjList[i];
                    DmLanPaiMJs.Add(chiPai.name, chiPai);
                    MJCreater.Draw(mjList[i], chiPai, Texture_MaJiang);
                    if (i != 0)
                    {
                        Destroy(DmShouPai[DmShouPai.Count - 1]);
                        DmShouPai.RemoveAt(DmShouPai.Count - 1);
                    }
                    chiPai.active = false;
                    mjObjList.Add(chiPai);
                }
                DmLanPaiLength +=  0.38f;
                break;
            case DeskDircetion.右边:
                MyRotation.eulerAngles = new Vector3(0, 270, 180);
                for (int i = 2; i >= 0; i--)
                {
                    Vector3 pos = new Vector3(26.5f, 0.8f, 17);
                    if (i == 0)
                    { MyRotation.eulerAngles = new Vector3(0, 180, 180);
                   pos.x = 26.9f;
                   RightLanPaiLength += 2.38f;
                    }
                    else
                    { RightLanPaiLength += 2f; }
                    // The right side runs along -z from 17, with the sideways tile at x 26.9.
                    pos.z = pos.z - RightLanPaiLength;
                    GameObject chiPai = CreatePai(pos, MyRotation, RightLanPaiParent.transform, "RightLanPai", "RightLanPai_" + RightLanPaiMJs.Count);
                    chiPai.layer = 15;
                    chiPai.AddComponent<MjValueAttribute>().MjAttribute = mjList[i];
                    RightLanPaiMJs.Add(chiPai.name, chiPai);
                    MJCreater.Draw(mjList[i], chiPai, Texture_MaJiang);
                    if (i != 0)
                    {
                        Destroy(RightShouPai[RightShouPai.Count - 1]);
                        RightShouPai.RemoveAt(RightShouPai.Count - 1);
                    }
                    chiPai.active = false;
                    mjObjList.Add(chiPai);
                }
                RightLanPaiLength += 0.38f;
                break;
          
            case DeskDircetion.当前:
                MyRotation.eulerAngles = new Vector3(0, 0, 180);
                // For my own chi, only the value list is trimmed: the first match by ToInt for mj1
                // and for mj2. No hand GameObject is destroyed here, and ShouPaiPaiXu(false) runs
                // after the meld is built.
                MyListMajiang.Remove(MyListMajiang.Find((delegate(MaJiang item) { return item.ToInt() == mj1.ToInt(); })));
                MyListMajiang.Remove(MyListMajiang.Find((delegate(MaJiang item) { return item.ToInt() == mj2.ToInt(); })));
                for (int i = 2; i >= 0; i--)
                {
                    Vector3 pos = new Vector3(17, 0.8f, -26.5f);
                    if (i == 0)
                    {
                        MyRotation.eulerAngles = new Vector3(0, 270, 180);
                        pos.z = -26.9f;
                        MyLanPaiLength += 2.38f;
                    }
                    else
                    {
                        MyLanPaiLength += 2f;
                    }
                   // My side runs along -x from 17, with the sideways tile at z -26.9.
                   pos.x = pos.x - MyLanPaiLength;
                    GameObject chiPai = CreatePai(pos, MyRotation, MyLanPaiParent.transform, "MyLanPai", "MyLanPai_" + MyLanPaiMJs.Count);
                    chiPai.layer = 15;
                    chiPai.AddComponent<MjValueAttribute>().MjAttribute = mjList[i];
                    MyLanPaiMJs.Add(chiPai.name, chiPai);
                    // Each laid value gets Chi = true before it goes into MyListLanPaiMJs, which
                    // holds the values of my exposed melds next to the objects in MyLanPaiMJs.
                    MaJiang mj=mjList[i];
                    mj.Chi=true;
                    MyListLanPaiMJs.Add(mj);
                    MJCreater.Draw(mjList[i], chiPai, Texture_MaJiang);
                    chiPai.active = false;
                    mjObjList.Add(chiPai);
                }
                MyLanPaiLength +=  0.38f;
                ShouPaiPaiXu(false);
                OpenDoorHuPaiTip();
                ChiPengGangChuPaiHelper();
                break;
        }
        #endregion
        
       // The third argument is 2 because the sideways discard is laid last and sits at index 2 of
       // mjObjList. The fourth argument is 0, the chi case.
       StartCoroutine(HandLanPai(playDirection, mjObjList,2,0));
       // The discard found under LastPlayerOutMjName is flagged LanPai and faded to alpha 0.4
       // instead of being removed. The Find must return an object, or the GetComponent call fails.
       lastOutMj.GetComponent<MjValueAttribute>().MjAttribute.LanPai = true;
        Color oldColor = lastOutMj.renderer.material.color;
    lastOutMj.renderer.material.color = new UnityEngine.Color(oldColor.r, oldColor.g, oldColor.b, 0.4f);
    }
    #endregion

    #region 碰牌动画
    /// <summary>
    /// 复制一张麻将牌
    /// </summary>
    private GameObject CloneOneMj(GameObject mj, Vector3 pos, Quaternion quater, string tab, string name, Transform parent)
    {
        // Copies an existing tile object, then names, places and parents it. Its rotation comes
        // from the shared MyRotation field, not from the quater argument.
        GameObject item = (GameObject)Instantiate(mj);
        item.name = name;
        item.tag = tag;
        item.transform.localRotation = MyRotation;
        item.transform.position = pos;
        item.transform.parent = parent;
        return item;
    }
    ///  <summary>
    ///麻将表明玩家选择的是碰牌，得弃两张牌，放3张图案牌到Lan牌组下，之后出牌的就是别人了
    ///   0穿碰1明杠2暗杠3补杠
    ///  </summary>
    ///  <param name="mj"></param>
    private IEnumerator DrawPengOrGangPaiMjs(int type, DeskDircetion playDirection, int deskDesk, MaJiang mj)
    {
        // Only type 1 clears IsShowZhuaPaiAtOnce, before the 0.8 s wait.
        if (type == 1)
        {
            IsShowZhuaPaiAtOnce = false;
        }
        yield return new WaitForSeconds(0.8f);
        List<GameObject> mjObjList = new List<GameObject>();
        // Type 0 lays three tiles, and every other type lays four.
        int num = type == 0 ? 3 : 4;
        int outPlayer = 0;
        // outPlayer is the index of the tile turned sideways, derived from the desk-index
        // difference. Example: LastOutPlayerDeskIndex 3 and deskDesk 0 give temp 3, so index 2. A
        // difference of ±2 gives 1, and 1 or -3 gives 0. Any other value, such as 0, leaves 0.
        var temp = LastOutPlayerDeskIndex - deskDesk;
        if (Math.Abs(temp) == 2)
        {
            outPlayer = 1;
        }
        else if (temp == 3 || temp == -1)
        {
            outPlayer = 2;
        }
        else if (temp == 1 || temp == -3)
        {
            outPlayer = 0;
        }
        switch (playDirection)
        {
            case DeskDircetion.左边:
                for (int i = 0; i < num; i++)
                {
                    //重新判断牌的位置
                    MyRotation.eulerAngles = new Vector3(0, 90, 180);
                    Vector3 pos = new Vector3(-26.5f, 0.8f, -17);
                    // MaJiang is a struct, so each tile stores its own copy: PengEd is true on the sideways tile alone.
                    mj.PengEd = false;
                    // The sideways tile advances the length by 2.38, then by 0.38 more once
                    // placed, so the tiles after it keep that gap. Example with outPlayer 1 from
                    // length L: offsets L+2, L+4.38, L+6.76, and the length ends at L+6.76.
                    if (i == outPlayer)
                    {
                        MyRotation.eulerAngles = new Vector3(0, 0, 180);
                        pos.x = -26.9f;
                        LeftLanPaiLength+=2.38f;
                        mj.PengEd = true;
                    }
                    else
                    {
                        LeftLanPaiLength+=2f; }
                    // The fourth tile of a type 1 gang undoes its own 2-unit advance and sits at x
                    // -24.9, at the sideways tile's z, so the meld keeps the length of three
                    // tiles. mjObjList[outPlayer] already exists because outPlayer is at most 2.
                    if (type == 1 && i == 3)
                    {
                        MyRotation.eulerAngles = new Vector3(0, 0, 180);
                        LeftLanPaiLength-=2f;
                        pos.x = -24.9f;
                        pos.z = mjObjList[outPlayer].transform.position.z;
                    }
                    else
                    {pos.z = pos.z + LeftLanPaiLength; }
                    if (i == outPlayer){LeftLanPaiLength+=0.38f; }
                    GameObject peng = CreatePai(pos, MyRotation, LeftLanPaiParent.transform, "LeftLanPai", "LeftLanPai_" + LeftLanPaiMJs.Count);
                    peng.layer = 15;
                    peng.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    MJCreater.Draw(mj, peng, Texture_MaJiang);
                    peng.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    LeftLanPaiMJs.Add(peng.name, peng);
                    // The opponent's hand loses two objects for type 0 and three for type 1. Types
                    // 2 and 3 remove none in this method.
                    if (i < 2 && type == 0 || (type == 1 && i < 3))
                    {
                        Destroy(LeftShouPai[LeftShouPai.Count - 1]);
                        LeftShouPai.RemoveAt(LeftShouPai.Count - 1);
                    }
                    // Called for every tile, but only some type and index pairs start an
                    // animation.
                    PengOrGaneFlash(pos, type, i);
                    peng.active = false;
                    mjObjList.Add(peng);
                }
                break;
            case DeskDircetion.对面:      
                for (int i = 0; i < num; i++)
                {
                    //重新判断牌的位置
                    MyRotation.eulerAngles = new Vector3(0, 180, 180);
                    // The opposite side runs along +x from -17. The sideways tile sits at z 26.9,
                    // and a fourth ming-gang tile at z 24.9 takes the sideways tile's x.
                    Vector3 pos = new Vector3(-17, 0.8f, 26.5f);
                    mj.PengEd = false;
                    if (i == outPlayer)
                    {
                    mj.PengEd=true;
                        MyRotation.eulerAngles = new Vector3(0, 90, 180);
                        pos.z = 26.9f;
                        DmLanPaiLength+=2.38f;
                    }
                    else
                    {
                        DmLanPaiLength+=2f; }
                    if (type == 1 && i == 3)
                    {
                        MyRotation.eulerAngles = new Vector3(0, 90, 180);
                        DmLanPaiLength -= 2f;
                        pos.z = 24.9f;
                        pos.x = mjObjList[outPlayer].transform.position.x;
                    }
                    else
                    {
                        pos.x = pos.x + DmLanPaiLength;
                    }
                    if (i == outPlayer){DmLanPaiLength+=0.38f; }
                    GameObject peng = CreatePai(pos, MyRotation, DmLanPaiParent.transform, "DmLanPai", "DmLanPai_" + DmLanPaiMJs.Count);
                    peng.layer = 15;
                    peng.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    DmLanPaiMJs.Add(peng.name, peng);
                    MJCreater.Draw(mj, peng, Texture_MaJiang);
                    peng.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    if (i < 2 && type == 0 || (type == 1 && i < 3))
                    {
                        Destroy(DmShouPai[DmShouPai.Count - 1]);
                        DmShouPai.RemoveAt(DmShouPai.Count - 1);
                    }
                    PengOrGaneFlash(pos, type, i);
                    peng.active = false;
                    mjObjList.Add(peng);
                }
                break;

            case DeskDircetion.右边:
                for (int i = 0; i < num; i++)
                {
                    //重新判断牌的位置
                    MyRotation.eulerAngles = new Vector3(0, 270, 180);
                    // The right side runs along -z from 17. The sideways tile sits at x 26.9, and
                    // a fourth ming-gang tile at x 24.9 takes the sideways tile's z.
                    Vector3 pos = new Vector3(26.5f, 0.8f, 17);
                    mj.PengEd = false;
                    if (i == outPlayer)
                    {
                    mj.PengEd=true;
                        MyRotation.eulerAngles = new Vector3(0, 180, 180);
                        pos.x = 26.9f;
                        RightLanPaiLength+=2.38f;
                    }
                    else
                    {
                        RightLanPaiLength+=2f;}
                    if (type == 1 && i == 3)
                    {
                        MyRotation.eulerAngles = new Vector3(0, 180, 180);
                        RightLanPaiLength -= 2f;
                        pos.x = 24.9f;
                        pos.z = mjObjList[outPlayer].transform.position.z;
                    }
                    else
                    {
                        pos.z = pos.z - RightLanPaiLength;
                    }
                    if (i == outPlayer){RightLanPaiLength+=0.38f; }
                    GameObject peng = CreatePai(pos, MyRotation, RightLanPaiParent.transform, "RightLanPai", "RightLanPai_" + RightLanPaiMJs.Count);
                    peng.layer = 15;
                    peng.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    RightLanPaiMJs.Add(peng.name, peng);
                    MJCreater.Draw(mj, peng, Texture_MaJiang);
                    peng.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    if (i < 2 && type == 0 || (type == 1 && i < 3))
                    {
                        Destroy(RightShouPai[RightShouPai.Count - 1]);
                        RightShouPai.RemoveAt(RightShouPai.Count - 1);
                    }
                    PengOrGaneFlash(pos, type, i);
                    peng.active = false;
                    mjObjList.Add(peng);
                }
                break;
            case DeskDircetion.当前:
                #region 画牌
                for (int i = 0; i < num; i++)
                {
                    //重新判断牌的位置
                    MyRotation.eulerAngles = new Vector3(0, 0, 180);
                    // My side runs along -x from 17. The sideways tile sits at z -26.9, and a
                    // fourth ming-gang tile at z -24.9 takes the sideways tile's x.
                    Vector3 pos = new Vector3(17, 0.8f, -26.5f);
                    mj.PengEd = false;
                    if (i == outPlayer)
                    {
                    mj.PengEd=true;
                        MyRotation.eulerAngles = new Vector3(0, 270, 180);
                        pos.z = -26.9f;
                        MyLanPaiLength+=2.38f;
                    }
                    else
                    {MyLanPaiLength+=2f; }
                    if (type == 1 && i == 3)
                    {
                        MyRotation.eulerAngles = new Vector3(0, 270, 180);
                        MyLanPaiLength -= 2f;
                        pos.z= -24.9f;
                        pos.x = mjObjList[outPlayer].transform.position.x;
                    }
                    else
                    { pos.x = pos.x - MyLanPaiLength; }
                    if (i == outPlayer){MyLanPaiLength+=0.38f; }
                    GameObject peng = CreatePai(pos, MyRotation, MyLanPaiParent.transform, "MyLanPai", "MyLanPai_" + MyLanPaiMJs.Count);
                    peng.layer = 15;
                    peng.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    MJCreater.Draw(mj, peng, Texture_MaJiang);
                    peng.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    MyLanPaiMJs.Add(peng.name, peng);
                    // My value list loses num - 1 copies matched by ToInt: two for type 0 and
                    // three for the four-tile types. The one left over is the claimed tile.
                    if (i < num-1)
                    {
                        MyListMajiang.Remove(MyListMajiang.Find((delegate(MaJiang item) { return item.ToInt() == mj.ToInt(); })));
                    }
                    // Peng or MingGang is set after this iteration's component value was assigned.
                    // The flagged value is what goes into MyListLanPaiMJs.
                    if (type == 0)
                        mj.Peng = true;
                    else if (type == 1)
                        mj.MingGang = true;
                    MyListLanPaiMJs.Add(mj);
                    PengOrGaneFlash(pos, type, i);
                    peng.active = false;
                    mjObjList.Add(peng);
                }
                ShouPaiPaiXu(false);
                OpenDoorHuPaiTip();
                // ChiPengGangChuPaiHelper runs after a type 0 meld only. The other types skip it.
                if (type == 0)
                    ChiPengGangChuPaiHelper();
                break;
                #endregion
        }
        // Only type 1 counts toward GangNum here. DrawAnGang adds its own increment.
        if (type == 1)
        {            GangNum++;        }
        // HandLanPai receives the sideways index and the type, so it gets the same tile order used
        // above.
        StartCoroutine(HandLanPai(playDirection, mjObjList,outPlayer,type));
        // Same lookup and fade as in the chi coroutine. It runs after all meld tiles are created.
        GameObject lastOutMj=GameObject.Find(LastPlayerOutMjName);
        lastOutMj.GetComponent<MjValueAttribute>().MjAttribute.LanPai = true;
        Color objectColor=lastOutMj.renderer.material.color;
    lastOutMj.renderer.material.color = new UnityEngine.Color(objectColor.r, objectColor.g, objectColor.b, 0.4f);
    }
    #endregion

    #region 闪动动画
    /// <summary>
    /// Only two cases start LanPaiAnimation, both at the second tile: type 0 with argument 1, and
    /// type 3 with argument 2. Every other type, including the 2 passed by DrawAnGang and type 1,
    /// shows nothing.
    /// </summary>
    private void PengOrGaneFlash(Vector3 pos, int type, int i)
    {
        if (type == 0 && i == 1)
            StartCoroutine(LanPaiAnimation(1, pos, 0.8f));
        if (type == 3 && i == 1)
            StartCoroutine(LanPaiAnimation(2, pos, 0.8f));      
    }
    #endregion

    #region 暗杠时候阻止showzhuapai动画
    private void DrawAnGang(DeskDircetion playDirection,bool isKoutingAngang)
    {
        GameObject mjObj;
        Vector3 pos;
        List<GameObject> mjObjList = new List<GameObject>();
        switch (playDirection)
        {
            case DeskDircetion.左边:
                #region 画牌
                // Opponent tiles carry new MaJiang(0) with AnGang set and are never passed to
                // MJCreater.Draw. Their rotation has no 180° roll, unlike the other meld tiles.
                // Each tile adds 2 with no sideways gap, so four tiles advance the length by 8.
                // Four hand objects are removed.
                MyRotation.eulerAngles = new Vector3(0, 90, 0);
                for (int i = 0; i < 4; i++)
                {
                    pos = new Vector3(-26.13f, 0.8f, -17);
                    LeftLanPaiLength += 2f;
                    pos.z = pos.z + LeftLanPaiLength;
                    mjObj = CreatePai(pos, MyRotation, LeftLanPaiParent.transform, "LeftLanPai", "LeftLanPai_" + LeftLanPaiMJs.Count);
                  
                    mjObj.layer = 15;
                    mjObj.AddComponent<MjValueAttribute>().MjAttribute = new MaJiang(0);
                    mjObj.GetComponent<MjValueAttribute>().MjAttribute.AnGang = true;
                    LeftLanPaiMJs.Add(mjObj.name, mjObj);
                    Destroy(LeftShouPai[LeftShouPai.Count - 1]);
                    LeftShouPai.RemoveAt(LeftShouPai.Count - 1);
                    PengOrGaneFlash(pos, 2, i);
                    mjObj.active = false;
                    mjObjList.Add(mjObj);
                }
                #endregion
                break;
            case DeskDircetion.对面:
                #region 画牌
                // The opposite side runs along +x from -17 at z 26.13, following the same
                // four-tile pattern.
                MyRotation.eulerAngles = new Vector3(0, 180, 0);
                for (int i = 0; i < 4; i++)
                {
                    pos = new Vector3(-17, 0.8f, 26.13f);
                    DmLanPaiLength += 2f;
                    pos.x = pos.x + DmLanPaiLength;
                    mjObj = CreatePai(pos, MyRotation, DmLanPaiParent.transform, "DmLanPai", "DmLanPai_" + DmLanPaiMJs.Count);
                    
                    mjObj.layer = 15;
                    mjObj.AddComponent<MjValueAttribute>().MjAttribute = new MaJiang(0);
                    mjObj.GetComponent<MjValueAttribute>().MjAttribute.AnGang = true;
                    DmLanPaiMJs.Add(mjObj.name, mjObj);
                    Destroy(DmShouPai[DmShouPai.Count - 1]);
                    DmShouPai.RemoveAt(DmShouPai.Count - 1);
                    PengOrGaneFlash(pos, 2, i);
                    mjObj.active = false;
                    mjObjList.Add(mjObj);
                }
                #endregion
                break;

            case DeskDircetion.右边:
                #region 画牌
                // The right side runs along -z from 17 at x 26.13, following the same four-tile
                // pattern.
                MyRotation.eulerAngles = new Vector3(0, 270, 0);
                for (int i = 0; i < 4; i++)
                {
                    pos = new Vector3(26.13f, 0.8f, 17);
                    RightLanPaiLength += 2f;
                    pos.z = pos.z - RightLanPaiLength;
                    mjObj = CreatePai(pos, MyRotation, RightLanPaiParent.transform, "RightLanPai", "RightLanPai_" + RightLanPaiMJs.Count);
                    
                    mjObj.layer = 15;
                    mjObj.AddComponent<MjValueAttribute>().MjAttribute = new MaJiang(0);
                    mjObj.GetComponent<MjValueAttribute>().MjAttribute.AnGang = true;
                    RightLanPaiMJs.Add(mjObj.name, mjObj);
                    Destroy(RightShouPai[RightShouPai.Count - 1]);
                    RightShouPai.RemoveAt(RightShouPai.Count - 1);
                    PengOrGaneFlash(pos, 2, i);
                    mjObj.active = false;
                    mjObjList.Add(mjObj);
                }

                #endregion
                break;
           
            case DeskDircetion.当前:
                #region 画牌
                MyRotation.eulerAngles = new Vector3(0,0,  180);
            LeftRotation.eulerAngles = new Vector3(0, 0, 0);
                // My own concealed gang uses KtAnGang. Each iteration removes one value matched by
                // ToInt from MyListMajiang, four in all, and appends the value with AnGang set to
                // MyListLanPaiMJs.
                MaJiang angang = KtAnGang;
                for (int i = 0; i < 4; i++)
                {
                    pos = new Vector3(17, 0.8f, -26.13f);
                    MyLanPaiLength += 2f;
                    pos.x = pos.x - MyLanPaiLength;
                    MyListMajiang.Remove(MyListMajiang.Find((delegate(MaJiang item) { return item.ToInt() == angang.ToInt(); })));
                    // The end tiles 0 and 3 use LeftRotation, set to (0,0,0) just above. The
                    // middle two use MyRotation with a 180° roll, so the ends and the middle lie
                    // with opposite rolls.
                    if (i == 0 ||i ==3)
                    {
                        mjObj = CreatePai(pos, LeftRotation, MyLanPaiParent.transform, "MyLanPai", "MyLanPai_" + MyLanPaiMJs.Count);
                    }
                    else
                    {
                         mjObj = CreatePai(pos, MyRotation, MyLanPaiParent.transform, "MyLanPai", "MyLanPai_" + MyLanPaiMJs.Count);
                    }
                    mjObj.layer = 15;
                    angang.AnGang = true;
                    MyListLanPaiMJs.Add(angang);
                    MyLanPaiMJs.Add(mjObj.name, mjObj);
                    MJCreater.Draw(angang, mjObj, Texture_MaJiang);
                    mjObj.active = false;
                    mjObjList.Add(mjObj);
                }
                ShouPaiPaiXu(false);
                #endregion
                break;
        }
        // Index 0 and type 2 are passed even though no tile here is turned sideways.
        StartCoroutine(HandLanPai(playDirection, mjObjList, 0, 2));
        GangNum++;
    }
    #endregion


    /// <summary>
    /// Adds one tile for the given side through DrawPengGang and returns it. Any other direction
    /// returns null.
    /// </summary>
    private GameObject DrawPlayerPengGang(DeskDircetion playDirection,MaJiang mj)
    {
        GameObject peng = null;
        switch (playDirection)
        {
            case DeskDircetion.左边:
                // Opponents lose one hand object before the tile is built. My branch destroys none
                // and appends mj to MyListLanPaiMJs instead.
                Destroy(LeftShouPai[LeftShouPai.Count - 1]);
                LeftShouPai.RemoveAt(LeftShouPai.Count - 1);
                peng = DrawPengGang(mj, LeftLanPaiMJs, playDirection);
                // The tile is registered only if DrawPengGang returned one whose name is not yet a
                // key, so this Add cannot throw on a duplicate.
                if (peng != null && !LeftLanPaiMJs.ContainsKey(peng.name))
                {
                    LeftLanPaiMJs.Add(peng.name, peng);
                }
                break;
            case DeskDircetion.对面:
                Destroy(DmShouPai[DmShouPai.Count - 1]);
                DmShouPai.RemoveAt(DmShouPai.Count - 1);
                peng = DrawPengGang(mj, DmLanPaiMJs, playDirection);
                if (peng != null && !DmLanPaiMJs.ContainsKey(peng.name))
                {
                    DmLanPaiMJs.Add(peng.name, peng);
                }
                break;
            case DeskDircetion.右边:
                Destroy(RightShouPai[RightShouPai.Count - 1]);
                RightShouPai.RemoveAt(RightShouPai.Count - 1);
                peng = DrawPengGang(mj, RightLanPaiMJs, playDirection);
                if (peng != null && !RightLanPaiMJs.ContainsKey(peng.name))
                {
                    RightLanPaiMJs.Add(peng.name, peng);
                }
                break;
            case DeskDircetion.当前:
                peng = DrawPengGang(mj, MyLanPaiMJs, playDirection);
                if (peng != null && !MyLanPaiMJs.ContainsKey(peng.name))
                {
                    MyLanPaiMJs.Add(peng.name, peng);
                }
                MyListLanPaiMJs.Add(mj);
                break;
            default:
                break;
        }
        return peng;
    }

  
}
