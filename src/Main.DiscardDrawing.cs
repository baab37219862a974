/*
 * Builds the table models for the three other seats and the local player: tiles they discard,
 * tiles they draw, and the open melds laid down for peng, exposed gang and chi. Each seat has its
 * own parent transform, a name-keyed dictionary of placed tiles and a running length or count, and
 * every position is worked out from that count. Shared fields carry state between calls:
 * LastPlayerOutMjName records the newest discard so DrawChiPaiMjs can find it, KouTingHelp and
 * KouTingHelp2 track the sideways tile after a ting, and MyWillOutMj is the hand tile DrawMyOutMj
 * moves to the discard area. Seat indexes into these arrays are 0 for the local player, 1 right, 2
 * opposite and 3 left.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class Main : GameParent
{
    /// <summary>
    /// 杠后重新缓冲蓝牌
    /// </summary>
    /// <param name="type">型 =0 碰 =1 明杠</param>
    private void RecoverPengMGang(int type, int beiPengIndex, int pengIndex, MaJiang mj)
    {
        // Lays len face-up tiles (3 for peng, 4 for exposed gang) in the meld area of the seat
        // given by beiPengIndex, advancing that seat's LanPaiLength. One tile, at showIndex, is
        // turned sideways to mark which seat the tile came from. For an exposed gang the fourth
        // tile does not extend the row; it sits beside the sideways tile.
        GameObject obj;
        Vector3 vec;
        var listPgangMj = new List<GameObject>();
        var len = (type == 0) ? 3 : 4;
        var showIndex = 0;
        
        // The seat difference picks the sideways slot: a difference of 2 either way gives the
        // middle tile (1), 3 or -1 gives the last tile (2), and 1 or -3 gives the first tile (0).
        // Example: pengIndex 1 and beiPengIndex 3 give cha -2, so showIndex is 1. Any other
        // difference, such as 0, leaves showIndex at 0.
        int cha = pengIndex - beiPengIndex;
        if (Math.Abs(cha) == 2)
        {
            showIndex = 1;
        }
        else if(cha==3||cha==-1)
        {
            showIndex = 2;
        }else if(cha==1||cha==-3)
        {
            showIndex = 0;
        }
        // Only the four seat directions have cases, so a direction outside them places nothing and
        // changes no length.
        DeskDircetion playDirection = getPlayerDirection(beiPengIndex);
        switch (playDirection)
        {
            case DeskDircetion.左边:
                for (int i = 0; i < len; i++)
                {
                    MyRotation.eulerAngles = new Vector3(0, 90, 180);
                    vec = new Vector3(-26.13f, 0.8f, -22.20f);
                    // MaJiang is a struct, so each tile stores its own copy: PengEd is true on the sideways tile alone.
                    mj.PengEd = false;
                    // A normal tile advances the row by 2 units. The sideways tile advances it by
                    // 2.38 before it is placed and 0.38 more after, so it gets 2.38 of spacing on
                    // both sides.
                    if (i == showIndex)
                    {
                        MyRotation.eulerAngles = new Vector3(0, 0, 180);
                        vec.x = -26.43f;
                        LeftLanPaiLength += 2.38f;
                        mj.PengEd = true;
                    }
                    else
                    {
                        LeftLanPaiLength += 2;
                    }

                    // The fourth gang tile cancels its own 2-unit advance, so the row length
                    // equals a three-tile meld. It is turned sideways 2 units further in than the
                    // sideways tile and copies that tile's z. This needs listPgangMj to already
                    // hold the tile at showIndex, which is true because showIndex is at most 2 and
                    // i is 3 here.
                    if (type == 1 && i == 3)
                    {
                        MyRotation.eulerAngles = new Vector3(0, 0, 180);
                        LeftLanPaiLength -= 2;
                        vec.x = -24.43f;
                        vec.z = listPgangMj[showIndex].transform.position.z;
                    }
                    else
                    {
                        // Worked trace with LeftLanPaiLength starting at 0 and showIndex 1: tile 0
                        // reaches length 2 at z -20.2. Tile 1 reaches 4.38 at z -17.82, then 4.76.
                        // Tile 2 reaches 6.76 at z -15.44. A gang's tile 3 leaves the length at
                        // 6.76 and takes z -17.82.
                        vec.z = vec.z + LeftLanPaiLength;
                    }

                    if (i == showIndex)
                    {
                        LeftLanPaiLength += 0.38f;
                    }

                    // The name suffix is the dictionary count before the add, so names in this
                    // meld area run 0, 1, 2 without repeats, and Add does not throw on a duplicate
                    // key.
                    obj = CreatePai(vec, MyRotation, LeftLanPaiParent.transform, "LeftLanPai", "LeftLanPai_" + LeftLanPaiMJs.Count);
                    obj.layer = 15;
                    obj.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    MJCreater.Draw(mj, obj, Texture_MaJiang);
                    LeftLanPaiMJs.Add(obj.name, obj);
                    listPgangMj.Add(obj);
                }
                break;
            case DeskDircetion.对面:
                for (int i = 0; i < len; i++)
                {
                    // The opposite seat mirrors the left layout with x and z swapped. The row
                    // grows along +x from -22.20, and the sideways tile sits at z 26.43.
                    MyRotation.eulerAngles = new Vector3(0, 180, 180);
                    vec = new Vector3(-22.20f, 0.8f, 26.13f);
                    mj.PengEd = false;
                    if (i == showIndex)
                    {
                        mj.PengEd = true;
                        MyRotation.eulerAngles = new Vector3(0, 90, 180);
                        vec.z = 26.43f;
                        DmLanPaiLength += 2.38f;
                    }
                    else
                    {

                        DmLanPaiLength += 2;
                    }
                    if (type == 1 && i == 3)
                    {
                        MyRotation.eulerAngles = new Vector3(0, 90, 180);
                        DmLanPaiLength -= 2;
                        vec.z = 24.43f;
                        vec.x = listPgangMj[showIndex].transform.position.x;
                    }
                    else
                    {
                        vec.x = vec.x + DmLanPaiLength;
                    }
                    if (i == showIndex)
                    {
                        DmLanPaiLength += 0.38f;
                    }

                    obj = CreatePai(vec, MyRotation, DmLanPaiParent.transform, "DmLanPai", "DmLanPai_" + DmLanPaiMJs.Count);
                    obj.layer = 15;
                    obj.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    DmLanPaiMJs.Add(obj.name, obj);
                    MJCreater.Draw(mj, obj, Texture_MaJiang);
                    obj.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    listPgangMj.Add(obj);
                }
                break;
            case DeskDircetion.右边:
                for (int i = 0; i < len; i++)
                {
                    // The right seat's row grows toward -z from 22.20, and the sideways tile sits
                    // at x 26.43.
                    MyRotation.eulerAngles = new Vector3(0, 270, 180);
                    vec = new Vector3(26.13f, 0.8f, 22.20f);
                    mj.PengEd = false;
                    if (i == showIndex)
                    {
                        mj.PengEd = true;
                        MyRotation.eulerAngles = new Vector3(0, 180, 180);
                        vec.x = 26.43f;
                        RightLanPaiLength += 2.38f;
                    }
                    else
                    {
                        RightLanPaiLength += 2;
                    }

                    if (type == 1 && i == 3)
                    {
                        MyRotation.eulerAngles = new Vector3(0, 180, 180);
                        RightLanPaiLength -= 2;
                        vec.x = 24.43f;
                        vec.z = listPgangMj[showIndex].transform.position.z;
                    }
                    else
                    {
                        vec.z = vec.z - RightLanPaiLength;
                    }

                    if (i == showIndex)
                    {
                        RightLanPaiLength += 0.38f;
                    }

                    obj = CreatePai(vec, MyRotation, RightLanPaiParent.transform, "RightLanPai", "RightLanPai_" + RightLanPaiMJs.Count);
                    obj.layer = 15;
                    obj.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    RightLanPaiMJs.Add(obj.name, obj);
                    MJCreater.Draw(mj, obj, Texture_MaJiang);
                    obj.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    listPgangMj.Add(obj);
                }
                break;
            case DeskDircetion.当前:
                for (int i = 0; i < len; i++)
                {
                    // The local seat's row grows toward -x from 22.20, and the sideways tile sits
                    // at z -26.43.
                    MyRotation.eulerAngles = new Vector3(0, 0, 180);
                    vec = new Vector3(22.20f, 0.8f, -26.13f);
                    mj.PengEd = false;
                    if (i == showIndex)
                    {
                        mj.PengEd = true;
                        MyRotation.eulerAngles = new Vector3(0, 270, 180);
                        vec.z = -26.43f;
                        MyLanPaiLength += 2.38f;
                    }
                    else
                    {
                        MyLanPaiLength += 2;
                    }
                    if (type == 1 && i == 3)
                    {
                        MyRotation.eulerAngles = new Vector3(0, 270, 180);
                        MyLanPaiLength -= 2;
                        vec.z = -24.43f;
                        vec.x = listPgangMj[showIndex].transform.position.x;
                    }
                    else
                    {
                        vec.x = vec.x - MyLanPaiLength;
                    }
                    if (i == showIndex)
                    {
                        MyLanPaiLength += 0.38f;
                    }
                    obj = CreatePai(vec, MyRotation, MyLanPaiParent.transform, "MyLanPai", "MyLanPai_" + MyLanPaiMJs.Count);
                    obj.layer = 15;
                    obj.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    MJCreater.Draw(mj, obj, Texture_MaJiang);
                    MyLanPaiMJs.Add(obj.name, obj);
                    // Only the local seat also records each meld tile's value in MyListLanPaiMJs,
                    // including its PengEd flag; the other seats keep only the GameObjects.
                    MyListLanPaiMJs.Add(mj);
                    listPgangMj.Add(obj);
                }
                break;
        }
    }

    /// <summary>
    /// 别人出牌
    /// </summary>
    /// <param name="outDeskIndex"></param>
    /// <param name="mj"></param>
    /// <param name="isOut"></param>
    private void DisSignMj(int outDeskIndex, MaJiang mj, bool isOut)
    {
        // Handles the three other seats only. isOut chooses between showing a discard of mj and
        // adding a face-down drawn tile. A direction of 当前 falls through the switch and does
        // nothing.
        DeskDircetion playDirection = getPlayerDirection(outDeskIndex);
        switch (playDirection)
        {
            case DeskDircetion.右边:
                if (isOut)
                {
                    DisRightOutMj(mj);
                }
                else
                {
                    DrawRightZhuaPai();
                }
                break;
            case DeskDircetion.对面:
                if (isOut)
                {
                    DisDmOutMj(mj);
                }
                else
                {
                    DrawDmZhuaPai();
                }
                break;

            case DeskDircetion.左边:
                if (isOut)
                {
                    DisLeftOutMj(mj);
                }
                else
                {
                    DrawLeftZhuaPai();
                }
                break;
        }
    }

    /// <summary>
    /// 右边出牌
    /// </summary>
    /// <param name="mj"></param>
    private void DisRightOutMj(MaJiang mj)
    {
        // Order matters: one face-down hand tile is removed first, then the face-up discard is
        // built. The new discard's name is stored last, so a later chi can find it with
        // GameObject.Find.
        RandReduceShopPai(RightShouPai, DeskDircetion.右边);
        GameObject outobj = DrawRightOutPai(mj);
        HandPutOutMj(outobj, DeskDircetion.右边);
        LastPlayerOutMjName = outobj.name;
    }

    /// <summary>
    /// 右边出牌
    /// </summary>
    /// <param name="mj"></param>
    /// <returns></returns>
    private GameObject DrawRightOutPai(MaJiang mj)
    {
        // Discards lie in rows of 6. The row offset along the row is 2 units per tile, counted
        // from z -5. The row (len / 6) moves x outward from 8 to 10.75, 13.5 and then 16.25.
        Vector3 vec = new Vector3(8f, 0.74f, -5f);
        var len = RightPlayerOutMJs.Count;
        // On the first discard after this seat declares ting (KouTingHelp[1] still 0), the tile is
        // turned sideways. KouTingHelp2[1] is set so that later tiles leave room for its extra
        // width. Every other discard uses the normal rotation.
        if (RightPlayerTingPai)
        {
            if (KouTingHelp[1] == 0)
            {
                KouTingHelp2[1] = true;
                KouTingHelp[1] = 1;
                RightRotation.eulerAngles = new Vector3(0, 180, 180);
            }
            else
            {
                RightRotation.eulerAngles = new Vector3(0, 270, 180);
            }
        }
        else
        {
            RightRotation.eulerAngles = new Vector3(0, 270, 180);
        }

        // A row start normally takes z -5. While KouTingHelp2 is set, it takes -4.6 instead, which
        // is 0.4 further along. If KouTingHelp2 has been cleared while KouTingHelp is still 1,
        // this row start moves KouTingHelp to 2, so later rows go back to plain spacing.
        if (len % 6 == 0 && len<24)
        {
            if (KouTingHelp2[1])
            {
                vec.z = -4.6f;
            }
            else if (KouTingHelp[1] == 1)
            {
                KouTingHelp[1] = 2;
                vec.z = -5f;
            }
            else
            {

                vec.z = -5f;
            }
        }
        else if (len < 24)
        {
            if (KouTingHelp2[1])
            {
                // Mid-row offsets add 0.4 while KouTingHelp2 is set. They add 0.8 when only
                // KouTingHelp is 1, which holds until the next row start moves it to 2. Example:
                // len 8 with neither flag gives z = -5 + 2*2 = -1 on row 1.
                vec.z = vec.z + 2f * (len % 6) + 0.4f;
            }
            else if (KouTingHelp[1] == 1)
            {
                vec.z = vec.z + 2f * (len % 6) + 0.8f;
            }
            else
            {
                vec.z = vec.z + 2f * (len % 6);
            }
        }
        else
        {
            if (KouTingHelp2[1])
            {
                // From 24 discards on, len / 6 is 4, which shares row 3's x. The extra 12 places
                // these tiles after row 3's six tiles. Example: len 24 gives z = -5 + 0 + 12 = 7,
                // just past row 3's last tile at z 5.
                vec.z = vec.z + 2f * (len % 6) + 12.4f;
            }
            else if (KouTingHelp[1] == 1)
            {
                vec.z = vec.z + 2f * (len % 6) + 12.8f;
            }
            else
            {
                vec.z = vec.z + 2f * (len % 6) + 12f;
            }
        }

        // Row 0 keeps the starting x of 8. Rows 3 and 4 both use 16.25, so tiles 24 and up extend
        // row 3 rather than starting a new row.
        if (len / 6 == 1)
        {
            vec.x = 10.75f;
        }
        else if (len / 6 == 2)
        {
            vec.x = 13.5f;
        }
        else if ((len / 6 == 3) || (len / 6 == 4))
        {
            vec.x = 16.25f;
        }
        // The discard is named by the dictionary count before it is added, which keeps keys unique
        // and gives LastPlayerOutMjName a stable lookup name.
        GameObject Go = CreatePai(vec, RightRotation, RightOutPaiParent.transform, "RightOutMJ", "RightOutMJ_" + len);
        Go.layer = 15;
        MJCreater.Draw(mj, Go, Texture_MaJiang);
        Go.AddComponent<MjValueAttribute>().MjAttribute = mj;
        RightPlayerOutMJs.Add(Go.name, Go);
        return Go;
    }

    /// <summary>
    /// 对面出牌
    /// </summary>
    /// <param name="mj"></param>
    private void DisDmOutMj(MaJiang mj)
    {
        RandReduceShopPai(DmShouPai, DeskDircetion.对面);
        GameObject outobj = DrawDmOutPai(mj);
        HandPutOutMj(outobj, DeskDircetion.对面);
        LastPlayerOutMjName = outobj.name;
    }

    /// <summary>
    /// 对面出牌
    /// </summary>
    /// <param name="mj"></param>
    /// <returns></returns>
    private GameObject DrawDmOutPai(MaJiang mj)
    {
        // Mirrors DrawRightOutPai for the opposite seat, using KouTingHelp slot 2. Rows run toward
        // -x from x 5, and the row index moves z outward from 8.
        Vector3 vec = new Vector3(5f, 0.74f, 8f);
        var len = OppositePlayerOutMJs.Count;
        if (DmPlayerTingPai)
        {
            if (KouTingHelp[2] == 0)
            {
                KouTingHelp2[2] = true;
                KouTingHelp[2] = 1;
                DmRotation.eulerAngles = new Vector3(0, 90, 180);
            }
            else
            {
                DmRotation.eulerAngles = new Vector3(0, 180, 180);
            }
        }
        else
        {
            DmRotation.eulerAngles = new Vector3(0, 180, 180);
        }

        if (len % 6 == 0 && len<24)
        {
            if (KouTingHelp2[2])
            {
                vec.x = 4.6f;
            }
            else if (KouTingHelp[2] == 1)
            {
                KouTingHelp[2] = 2;
                vec.x = 5f;
            }
            else
            {

                vec.x = 5f;

            }
        }
        else if (len < 24)
        {
            if (KouTingHelp2[2])
            {
                // The ting spacing is subtracted here because this seat's rows run toward -x.
                // Example: len 3 with no flags gives x = 5 - 6 = -1.
                vec.x = vec.x - 2f * (len % 6) - 0.4f;
            }
            else if (KouTingHelp[2] == 1)
            {
                vec.x = vec.x - 2f * (len % 6) - 0.8f;
            }
            else
            {
                vec.x = vec.x - 2f * (len % 6);
            }

        }
        else
        {
            if (KouTingHelp2[2])
            {
                vec.x = vec.x - 2f * (len % 6) - 12.4f;
            }
            else if (KouTingHelp[2] == 1)
            {
                vec.x = vec.x - 2f * (len % 6) - 12.8f;
            }
            else
            {
                vec.x = vec.x - 2f * (len % 6) - 12f;
            }
        }

        if (len / 6 == 1)
        {
            vec.z = 10.75f;
        }

        else if (len / 6 == 2)
        {
            vec.z = 13.5f;
        }
        else if ((len / 6 == 3) || (len / 6 == 4))
        {
            vec.z = 16.25f;
        }

        GameObject Go = CreatePai(vec, DmRotation, DmOutPaiParent.transform, "DmOutMJ", "DmOutMJ_" + len);
        Go.layer = 15;
        Go.AddComponent<MjValueAttribute>().MjAttribute = mj;
        MJCreater.Draw(
        mj, Go, Texture_MaJiang);
        OppositePlayerOutMJs.Add(Go.name, Go);
        return Go;
    }

    /// <summary>
    /// 左边出牌
    /// </summary>
    /// <param name="mj"></param>
    private void DisLeftOutMj(MaJiang mj)
    {
        RandReduceShopPai(LeftShouPai, DeskDircetion.左边);
        GameObject outobj = DrawLeftOutPai(mj);
        HandPutOutMj(outobj, DeskDircetion.左边);
        LastPlayerOutMjName = outobj.name;
    }

    /// <summary>
    /// 左边出牌
    /// </summary>
    /// <param name="mj"></param>
    /// <returns></returns>
    private GameObject DrawLeftOutPai(MaJiang mj)
    {
        // Mirrors DrawRightOutPai for the left seat, using KouTingHelp slot 3. Rows run toward -z
        // from z 5, and the row index moves x outward from -8.
        Vector3 vec = new Vector3(-8f, 0.74f, 5f);
        var len = LeftPlayerOutMJs.Count;
        if (LeftPlayerTingPai)
        {
            if (KouTingHelp[3] == 0)
            {
                KouTingHelp2[3] = true;
                KouTingHelp[3] = 1;
                LeftRotation.eulerAngles = new Vector3(0, 0, 180);
            }
            else
            {
                LeftRotation.eulerAngles = new Vector3(0, 90, 180);
            }
        }
        else
        {
            LeftRotation.eulerAngles = new Vector3(0, 90, 180);
        }

        if (len % 6 == 0 && len<24)
        {
            if (KouTingHelp2[3])
            {
                vec.z = 4.6f;

            }
            else if (KouTingHelp[3] == 1)
            {
                KouTingHelp[3] = 2;
                vec.z = 5f;
            }
            else
            {

                vec.z = 5f;

            }
        }
        else if (len < 24)
        {
            if (KouTingHelp2[3])
            {
                vec.z = vec.z - 2f * (len % 6) - 0.4f;
            }

            else if (KouTingHelp[3] == 1)
            {
                vec.z = vec.z - 2f * (len % 6) - 0.8f;
            }
            else
            {
                vec.z = vec.z - 2f * (len % 6);
            }
        }
        else
        {
            if (KouTingHelp2[3])
            {
                vec.z = vec.z - 2f * (len % 6) - 12.4f;
            }
            else if (KouTingHelp[3] == 1)
            {
                vec.z = vec.z - 2f * (len % 6) - 12.8f;
            }
            else
            {
                vec.z = vec.z - 2f * (len % 6) - 12f;
            }
        }
        if (len / 6 == 1)
        {
            vec.x = -10.75f;
        }
        else if (len / 6 == 2)
        {
            vec.x = -13.5f;
        }
        else if ((len / 6 == 3) || (len / 6 == 4))
        {
            vec.x = -16.25f;
        }

        GameObject Go = CreatePai(vec, LeftRotation, LeftOutPaiParent.transform, "LeftOutMJ", "LeftOutMJ_" + LeftPlayerOutMJs.Count);
        Go.layer = 15;
        Go.AddComponent<MjValueAttribute>().MjAttribute = mj;
        MJCreater.Draw(mj, Go, Texture_MaJiang);
        LeftPlayerOutMJs.Add(Go.name, Go);
        return Go;
    }

    /// <summary>
    /// 随机减少其它玩家牌
    /// </summary>
    /// <param name="otherShouPai"></param>
    /// <param name="direction"></param>
    private void RandReduceShopPai(List<GameObject> otherShouPai, DeskDircetion direction)
    {
        // Removes one face-down tile from another seat's hand to match a discard. It also sets
        // IsNeedChaPai to false only when the removed tile is the last one in the list. A new
        // System.Random is created on each call.
        System.Random rand = new System.Random();
        var max = otherShouPai.Count;
        var randIndex = rand.Next(0, max);
        GameObject outGo = null;
        switch (direction)
        {
            case DeskDircetion.右边:
                IsNeedChaPai = true;
                // A seat that is in ting, or that holds only 2 tiles, always gives up its last
                // tile, so IsNeedChaPai is false. Otherwise a random index from 0 to Count-1 is
                // chosen. Example: Count 5 and randIndex 4 takes the last tile, so IsNeedChaPai
                // ends false.
                if (RightPlayerTingPai || RightShouPai.Count == 2)
                {
                    outGo = RightShouPai[RightShouPai.Count - 1];
                    IsNeedChaPai = false;
                }
                else
                {
                    outGo = RightShouPai[randIndex];
                    if (randIndex == RightShouPai.Count - 1)
                    {
                        IsNeedChaPai = false;
                    }
                }
                // OutRand keeps the random index even when the last tile was taken instead.
                OutRand = randIndex;
                break;
            case DeskDircetion.对面:
                IsNeedChaPai = true;
                if (DmPlayerTingPai || DmShouPai.Count == 2)
                {
                    outGo = DmShouPai[DmShouPai.Count - 1];
                    IsNeedChaPai = false;
                }
                else
                {
                    outGo = DmShouPai[randIndex];
                    if (randIndex == DmShouPai.Count - 1)
                    {
                        IsNeedChaPai = false;
                    }
                }
                OutRand = randIndex;
                break;
            case DeskDircetion.左边:
                IsNeedChaPai = true;
                if (LeftPlayerTingPai || LeftShouPai.Count == 2)
                {
                    outGo = LeftShouPai[LeftShouPai.Count - 1];
                    IsNeedChaPai = false;
                }
                else
                {
                    outGo = LeftShouPai[randIndex];
                    if (randIndex == LeftShouPai.Count - 1)
                    {
                        IsNeedChaPai = false;
                    }
                }
                OutRand = randIndex;
                break;
        }
        // The tile is removed from the list before the object is destroyed, so the list never
        // holds a destroyed entry.
        otherShouPai.Remove(outGo);
        Destroy(outGo);
    }

    /// <summary>
    /// 我出牌
    /// </summary>
    /// <param name="mj"></param>
    public void DrawMyOutMj(MaJiang mj)
    {
        // Moves the local player's chosen hand tile into the discard area. It uses the same
        // 6-per-row layout as the other seats, along +x from x -5, with rows moving z to -10.75,
        // -13.5 and -16.25. The sideways-tile rules use KouTingHelp slot 0.
        var outPai = MyOutMJs.Count;
        Vector3 vec = new Vector3(-5f, 0.74f, -8f);
        // Either a ting in progress or a PiaoTingIngType other than -1 turns the first discard
        // after it sideways. Both branches set the same flags.
        if (IsTingPaiIng)
        {
            if (KouTingHelp[0] == 0)
            {
                KouTingHelp2[0] = true;
                KouTingHelp[0] = 1;
                MyRotation.eulerAngles = new Vector3(0, 270, 180);
            }
            else
            {
                MyRotation.eulerAngles = new Vector3(0, 0, 180);
            }
        }
        else if (PiaoTingIngType != -1)
        {
            if (KouTingHelp[0] == 0)
            {
                KouTingHelp2[0] = true;
                KouTingHelp[0] = 1;
                MyRotation.eulerAngles = new Vector3(0, 270, 180);
            }
            else
            {
                MyRotation.eulerAngles = new Vector3(0, 0, 180);
            }
        }
        else
        {
            MyRotation.eulerAngles = new Vector3(0, 0, 180);
        }

        GameObject mygo = null;
        // If no tile was chosen beforehand, the first hand tile whose value equals mj is used.
        // Duplicate values therefore resolve to the earliest matching tile in MyShouPai.
        if (MyWillOutMj == null)
        {
            MyWillOutMj = MyShouPai.Find(item => { return item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj); });
        }
        // The value and the hand object are both removed before the layout runs, so MyListMajiang
        // and MyShouPai stay in step.
        MyListMajiang.Remove(MyWillOutMj.GetComponent<MjValueAttribute>().MjAttribute);
        MyShouPai.Remove(MyWillOutMj);
        if (outPai % 6 == 0 && outPai < 24)
        {
            if (KouTingHelp2[0])
            {
                vec.x = -4.6f;
            }
            else if (KouTingHelp[0] == 1)
            {
                KouTingHelp[0] = 2;
                vec.x = -5f;
            }
            else
            {

                vec.x = -5f;

            }
        }
        else if (outPai < 24)
        {
            if (KouTingHelp2[0])
            {
                vec.x = vec.x + 2f * (outPai % 6) + 0.4f;
            }
            else if (KouTingHelp[0] == 1)
            {
                vec.x = vec.x + 2f * (outPai % 6) + 0.8f;
            }
            else
            {
                vec.x = vec.x + 2f * (outPai % 6);
            }

        }
        else
        {
            if (KouTingHelp2[0])
            {
                vec.x = vec.x + 2f * (outPai % 6) + 12.4f;
            }
            else if (KouTingHelp[0] == 1)
            {
                vec.x = vec.x + 2f * (outPai % 6) + 12.8f;
            }
            else
            {
                vec.x = vec.x + 2f * (outPai % 6) + 12f;
            }
        }
        if (outPai / 6 == 1)
        {
            vec.z = -10.75f;
        }
        else if (outPai / 6 == 2)
        {
            vec.z = -13.5f;
        }
        else if ((outPai / 6 == 3) || (outPai / 6 == 4))
        {
            vec.z = -16.25f;
        }

        // The hand tile is renamed, posed and moved to layer 0 first. LastPlayerOutMjName then
        // takes the new discard name.
        MyWillOutMj.name = "MyOutMJ_" + outPai;
        MyWillOutMj.tag = "MyOutMJ";
        MyWillOutMj.transform.position = vec;
        MyWillOutMj.transform.localRotation = MyRotation;
        MyWillOutMj.gameObject.layer = 0;
        LastPlayerOutMjName = MyWillOutMj.name;

        // A new tile object is built at the chosen pose under the same name and stored in
        // MyOutMJs, and the original hand object is destroyed. GameObject.Find by that name
        // therefore finds the new object.
        mygo = CreatePai(MyWillOutMj.transform.position, MyWillOutMj.transform.rotation, MyWillOutMj.name);
        mygo.layer = 15;
        mygo.AddComponent<MjValueAttribute>().MjAttribute = MyWillOutMj.GetComponent<MjValueAttribute>().MjAttribute;
        MJCreater.Draw(MyWillOutMj.GetComponent<MjValueAttribute>().MjAttribute, mygo, Texture_MaJiang);

        HandPutOutMj(mygo, DeskDircetion.当前);

        MyOutMJs.Add(MyWillOutMj.name, mygo);
        Destroy(MyWillOutMj);
        // Tiles highlighted in TheSameMjs and NearMjs get their colour reset to that of the left
        // seat's first hand tile. Null entries are skipped, since listed tiles may already have
        // been destroyed, and both lists are cleared afterwards.
        foreach (var item in TheSameMjs)
        {
            if (item == null)
            {
                continue;
            }
            item.renderer.material.color = LeftShouPai[0].renderer.materials[0].color;
        }

        foreach (var item in NearMjs)
        {
            if (item == null)
            {
                continue;
            }
            item.renderer.material.color = LeftShouPai[0].renderer.materials[0].color;
        }
        TheSameMjs.Clear();
        NearMjs.Clear();
        // The remaining hand is re-sorted. MyWillOutMj is cleared last, so the next call looks up
        // its tile by value unless a tile has been chosen in between.
        ShouPaiPaiXu(false);
        MyWillOutMj = null;
    }

    /// <summary>
    /// 右边摸牌
    /// </summary>
    /// <returns></returns>
    private void DrawRightZhuaPai()
    {
        // The new tile's position is taken from the last hand tile, so an empty hand places
        // nothing.
        if (RightShouPai.Count == 0)
        {
            return;
        }
        float zpos = RightShouPai[RightShouPai.Count - 1].transform.position.z;

        // The drawn tile goes 3 units past the last hand tile along the right seat's row, which
        // leaves a gap that marks it as newly drawn.
        Vector3 vec = new Vector3(25f, 1.35f, zpos + 3f);


        RightRotation.eulerAngles = new Vector3(-90 + 360, 90, 0);
        GameObject Go = CreatePai(vec, RightRotation, RightSPParent.transform, "RightSP", "RightSP_" + RightShouPai.Count, true);

        Go.transform.parent = RightSPParent.transform;
        RightShouPai.Add(Go);        
    }

    /// <summary>
    /// 左摸牌
    /// </summary>
    private void DrawLeftZhuaPai()
    {
        if (LeftShouPai.Count == 0)
        {
            return;
        }

        // The left hand runs toward -z, so the drawn tile goes 3 units below the last tile's z.
        float zpos = LeftShouPai[LeftShouPai.Count - 1].transform.position.z;

        Vector3 vec = new Vector3(-25f, 1.35f, zpos - 3f);

        LeftRotation.eulerAngles = new Vector3(-90 + 360, 90 + 180, 0);
        GameObject Go = CreatePai(vec, LeftRotation, LeftSPParent.transform, "LeftSP", "LeftSP_" + LeftShouPai.Count, true);

        Go.transform.parent = LeftSPParent.transform;
        LeftShouPai.Add(Go);
    }

    /// <summary>
    /// 对面摸牌
    /// </summary>
    private void DrawDmZhuaPai()
    {
        if (DmShouPai.Count == 0)
        {
            return;
        }
        // The opposite hand runs toward -x, so the drawn tile goes 3 units below the last tile's
        // x.
        float xpos = DmShouPai[DmShouPai.Count - 1].transform.position.x;

        Vector3 vec = new Vector3(xpos - 3f, 1.35f, 25f);

        DmRotation.eulerAngles = new Vector3(-90 + 360, 0, 0);
        GameObject Go = CreatePai(vec, DmRotation, DmPQParent.transform, "DmSP", "DmSP_" + DmShouPai.Count, true);

        Go.transform.parent = DmSPParent.transform;
        DmShouPai.Add(Go);
    }


    /// <summary>
    /// 我摸牌
    /// </summary>
    /// <param name="mj"></param>
    /// <param name="isTing"></param>
    private void DrawMyZhuaPai(MaJiang mj, bool isTing)
    {
        // FaPaiParent is shifted left 2 units for each tile the hand holds below 13, so the drawn
        // tile sits just after the hand. Example: 10 tiles in hand give x = -(13 - 10) * 2 = -6.
        FaPaiParent.transform.position = new Vector3(-(13 - MyShouPai.Count) * 2f, 0f, 0f);
        MyRotation.eulerAngles = new Vector3(-90f + 360, 180, 0);
        Vector3 vec = new Vector3(7f, 1.35f, -25f);
        GameObject Go = CreatePai(vec, MyRotation, FaPaiParent.transform, "MySP", "single_mj");
        Go.transform.localPosition = vec;
        Go.layer = 10;
        Go.AddComponent<BoxCollider>();
        Go.AddComponent<MjValueAttribute>().MjAttribute = mj;
        // MjAction is added only when this draw is not in ting and auto-play is off. A tile drawn
        // in either state gets no MjAction component.
        if (!isTing && !IsTuoGuanIng)
        {
            Go.AddComponent<MjAction>();
        }
        // The value is added to MyListMajiang and the object to MyShouPai together, which keeps
        // both hand lists the same length.
        MyListMajiang.Add(mj);
        MyShouPai.Add(Go);
        MJCreater.Draw(mj, Go, Texture_MaJiang);

        if (!IsTingPaiIng && PiaoTingIngType == -1)
        {
            // Animations play only while enough wall tiles remain: more than 3 when GangNum is
            // even and more than 4 when it is odd. Example: GangNum 1 with PaiQiangNum 4 plays
            // nothing. Ting or piao-ting draws use the other animation and a sound.
            if ((GangNum % 2 == 0 && PaiQiangNum > 3) || (GangNum % 2 == 1 && PaiQiangNum > 4))
            {
                FaPaiParent.animation.Play("fapaidonghua");
            }
        }
        else
        {
            if ((GangNum % 2 == 0 && PaiQiangNum > 3) || (GangNum % 2 == 1 && PaiQiangNum > 4))
            {
                FaPaiParent.animation.Play("tingpaidonghua");
                AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["mopaitexie"]);
            }
        }

    }

    /// <summary>
    /// 摸牌
    /// </summary>
    /// <param name="mj"></param>
    private void DrawMyZhuaPai(MaJiang mj)
    {
        // Treats the draw as not in ting, so the tile gets MjAction unless auto-play is on.
        DrawMyZhuaPai(mj, false);
    }

    /// <summary>
    /// 吃牌
    /// 上家出的牌放在队尾
    /// </summary>
    /// <param name="mj1"></param>
    /// <param name="mj2"></param>
    /// <param name="playDirection"></param>
    /// <returns></returns>
    IEnumerator DrawChiPaiMjs(MaJiang mj1, MaJiang mj2, DeskDircetion playDirection)
    {
        // mjList holds the taken discard at index 0, then mj2 and mj1. The loop runs from index 2
        // down, so mj1 is placed first and the taken tile last, sideways.
        List<MaJiang> mjList = new List<MaJiang>();
        List<GameObject> mjObjList = new List<GameObject>();
        // The discard object is looked up by name before the wait, so later changes to
        // LastPlayerOutMjName during the wait do not change which tile gets dimmed.
        GameObject lastOutMj = GameObject.Find(LastPlayerOutMjName);
        mjList.Add(LastPlayerOutMj);
        // The coroutine pauses here before any meld tiles are built. LastPlayerOutMj is read
        // before the pause, while mj1 and mj2 were fixed when the coroutine started.
        yield return new WaitForSeconds(0.7614f);
        mjList.Add(mj2);
        mjList.Add(mj1);

        Vector3 pos;
        bool temp;
        switch (playDirection)
        {
            case DeskDircetion.左边:
                MyRotation.eulerAngles = new Vector3(0, 90, 180);

                for (int i = 2; i >= 0; i--)
                {
                    pos = new Vector3(-26.13f, 0.7614f, -17.00f);
                    if (i == 0)
                    {
                        MyRotation.eulerAngles = new Vector3(0, 0, 180);
                        pos.x = -26.43f;
                        LeftLanPaiLength += 2.38f;
                    }
                    else
                    {
                        LeftLanPaiLength += 2f;
                    }
                    // Worked trace for the left seat with LeftLanPaiLength 0: mj1 at z -15, mj2 at
                    // z -13, then the sideways taken tile at z -10.62 and x -26.43. The 0.38 added
                    // after the loop brings the length to 6.76.
                    pos.z = pos.z + LeftLanPaiLength;
                    GameObject chiPai = CreatePai(pos, MyRotation, LeftLanPaiParent.transform, "LeftLanPai", "LeftLanPai_" + LeftLanPaiMJs.Count);
                    chiPai.layer = 15;
                    chiPai.AddComponent<MjValueAttribute>().MjAttribute = mjList[i];
                    LeftLanPaiMJs.Add(chiPai.name, chiPai);
                    MJCreater.Draw(mjList[i], chiPai, Texture_MaJiang);
                    // Another seat gives up two face-down tiles for the two tiles it supplied from
                    // its hand. The taken discard did not come from its hand, so index 0 removes
                    // nothing.
                    if (i != 0)
                    {
                        Destroy(LeftShouPai[LeftShouPai.Count - 1]);
                        LeftShouPai.RemoveAt(LeftShouPai.Count - 1);
                    }

                    // Meld tiles are created hidden, and the list of them is passed to HandLanPai
                    // after the switch.
                    chiPai.active = false;
                    mjObjList.Add(chiPai);
                }
                LeftLanPaiLength += 0.38f;
                break;
            case DeskDircetion.对面:
                MyRotation.eulerAngles = new Vector3(0, 180, 180);

                for (int i = 2; i >= 0; i--)
                {
                    pos = new Vector3(-17.00f, 0.7614f, 26.13f);
                    if (i == 0)
                    {
                        MyRotation.eulerAngles = new Vector3(0, 90, 180);
                        pos.z = 26.43f;
                        DmLanPaiLength += 2.38f;
                    }
                    else
                    {
                        DmLanPaiLength += 2f;
                    }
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
                DmLanPaiLength += 0.38f;
                break;
            case DeskDircetion.右边:
                MyRotation.eulerAngles = new Vector3(0, 270, 180);
                for (int i = 2; i >= 0; i--)
                {
                    pos = new Vector3(26.13f, 0.7614f, 17.00f);
                    if (i == 0)
                    {
                        MyRotation.eulerAngles = new Vector3(0, 180, 180);
                        pos.x = 26.43f;
                        RightLanPaiLength += 2.38f;
                    }
                    else
                    {
                        RightLanPaiLength += 2f;
                    }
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
                // The local hand drops one value matching mj1 and one matching mj2 by ToInt. The
                // taken discard was never in MyListMajiang.
                MyListMajiang.Remove(MyListMajiang.Find((item) => { return item.ToInt() == mj1.ToInt(); }));
                MyListMajiang.Remove(MyListMajiang.Find((item) => { return item.ToInt() == mj2.ToInt(); }));
                for (int i = 2; i >= 0; i--)
                {
                    pos = new Vector3(17.00f, 0.7614f, -26.13f);
                    if (i == 0)
                    {
                        MyRotation.eulerAngles = new Vector3(0, 270, 180);
                        pos.z = -26.43f;
                        MyLanPaiLength += 2.38f;
                    }
                    else
                    {
                        MyLanPaiLength += 2f;
                    }
                    pos.x = pos.x - MyLanPaiLength;
                    GameObject chiPai = CreatePai(pos, MyRotation, MyLanPaiParent.transform, "MyLanPai", "MyLanPai_" + MyLanPaiMJs.Count);
                    chiPai.layer = 15;
                    chiPai.AddComponent<MjValueAttribute>().MjAttribute = mjList[i];
                    MyLanPaiMJs.Add(chiPai.name, chiPai);
                    // mj is a local copy of the list entry with Chi set, and that copy is what
                    // goes into MyListLanPaiMJs.
                    MaJiang mj = mjList[i];
                    mj.Chi = true;
                    MyListLanPaiMJs.Add(mj);
                    MJCreater.Draw(mjList[i], chiPai, Texture_MaJiang);

                    chiPai.active = false;
                    mjObjList.Add(chiPai);
                }
                MyLanPaiLength += 0.38f;
                ShouPaiPaiXu(false);
                // After sorting, OpenDoorPiaoTing decides whether the local player goes on to
                // discard. When it returns false, a discard timer of 1.5 seconds starts.
                temp = OpenDoorPiaoTing();
                if (!temp)
                {
                    StartCoroutine(DelayeChuPaiTimer(new MaJiang(), 1.5f));
                }
                break;
        }

        // The last two arguments passed to HandLanPai are the literals 2 and 0.
        StartCoroutine(HandLanPai(playDirection, mjObjList, 2, 0));
        Common.Log("==> in DrawChiPaiMjs ,LastPlayerOutMjName:" + LastPlayerOutMjName);
        // The taken discard stays on the table but is flagged LanPai and dimmed to 40% alpha. Its
        // RGB colour is kept.
        lastOutMj.GetComponent<MjValueAttribute>().MjAttribute.LanPai = true;
        Color oldColor = lastOutMj.renderer.material.color;
        lastOutMj.renderer.material.color = new Color(oldColor.r, oldColor.g, oldColor.b, 0.4f);
    }
}
