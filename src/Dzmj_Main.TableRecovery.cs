/*
 * Rebuilds a mahjong table's visible tiles for the four seats from server strings, and draws live
 * discards and draws for the three other seats. RecovertOutPai places each seat's discards through
 * the per-seat DrawXOutPai methods and dims the ones whose positions are listed. RecoverMyShouPai
 * and RecoverShouPai rebuild hands: the local hand from tile values, the other seats as rows of
 * tiles with no value attached. JieXiLanPai decodes packed integers into groups and passes them to
 * RecoverChiAnGang or RecoverPengMGang, which lay tiles along a seat's edge and advance that
 * seat's shared LanPaiLength field so the next group starts after the last. The rotation fields,
 * the tile dictionaries keyed by object name and the KouTingHelp arrays are shared state that each
 * placement reads or overwrites.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
public partial class Dzmj_Main : GameParent {

    /// <summary>
    /// Re-places one seat's discards in list order, so each DrawXOutPai call takes its grid slot
    /// from the seat's current discard count. It expects that count to start at zero for a full
    /// rebuild. lanPaiIndex must not be null because its Length is read; an empty string means no
    /// tile is dimmed.
    /// </summary>
    void RecovertOutPai(DeskDircetion pos, string outMjs, string lanPaiIndex) //恢复出来已经打出的牌
    {
        // outMjs is parsed by StringToMaJiangList; lanPaiIndex is parsed separately as
        // comma-separated positions into that parsed list, not into the seat's overall discard
        // count.
        var mjs = StringToMaJiangList(outMjs);
        GameObject mj = null;
        string[] serverIndex;
        List<int> lanPaiI = new List<int>();
        // Each comma-separated entry must be an integer, because int.Parse throws on anything
        // else, including an empty entry.
        if (lanPaiIndex.Length > 0)
        {
            serverIndex = lanPaiIndex.Split(',');
            foreach (var item in serverIndex)
            {
                lanPaiI.Add(int.Parse(item));
            }
        }
        // Example: with five parsed tiles and lanPaiIndex "0,3", the tiles at loop positions 0 and
        // 3 are dimmed through SetMaJiangTouMing and the other three stay opaque.
        switch (pos)
        {
            // No collider or rigidbody is added in this branch, because DrawMyOutPai already adds
            // both and sets the friction material and mass.
            case DeskDircetion.当前:
                for (int i = 0; i < mjs.Count; i++)
                {
                    mj = DrawMyOutPai(mjs[i]);
                    if (lanPaiI.Contains(i)) 
                    {
                        SetMaJiangTouMing(mj);
                    }
                }
                break;
            case DeskDircetion.右边:

                // DrawRightOutPai, DrawDmOutPai and DrawLeftOutPai add no physics components, so
                // each of the three other-seat branches adds the BoxCollider and Rigidbody here.
                // The mass and friction match DrawMyOutPai, so restored discards behave alike on
                // every seat.
                for (int i = 0; i < mjs.Count; i++)
                {
                    mj = DrawRightOutPai(mjs[i]);
                    if (mj.GetComponent<BoxCollider>() == null)
                    {
                        mj.AddComponent<BoxCollider>();
                    }
                    if (mj.GetComponent<Rigidbody>() == null)
                    {
                        mj.AddComponent<Rigidbody>();
                    }
                    mj.GetComponent<BoxCollider>().material = Frictionforce;//对麻将桌面摩擦力的设置
                    mj.rigidbody.mass = 20;
                    // The check uses i, the position within this call's list, so the indices must
                    // be counted from the start of outMjs.
                    if (lanPaiI.Contains(i))
                    {
                        SetMaJiangTouMing(mj);
                    }
                }
                break;
            case DeskDircetion.对面:
                for (int i = 0; i < mjs.Count; i++)
                {
                    mj = DrawDmOutPai(mjs[i]);

                    if (mj.GetComponent<BoxCollider>() == null)
                    {
                        mj.AddComponent<BoxCollider>();
                    }
                    if (mj.GetComponent<Rigidbody>() == null)
                    {
                        mj.AddComponent<Rigidbody>();
                    }
                    mj.GetComponent<BoxCollider>().material = Frictionforce;//对麻将桌面摩擦力的设置
                    mj.rigidbody.mass = 20;
                    if (lanPaiI.Contains(i))
                    {
                        SetMaJiangTouMing(mj);
                    }
                }
                break;
            case DeskDircetion.左边:
                for (int i = 0; i < mjs.Count; i++)
                {
                    mj = DrawLeftOutPai(mjs[i]);
                    if (mj.GetComponent<BoxCollider>() == null)
                    {
                        mj.AddComponent<BoxCollider>();
                    }
                    if (mj.GetComponent<Rigidbody>() == null)
                    {
                        mj.AddComponent<Rigidbody>();
                    }
                    mj.GetComponent<BoxCollider>().material = Frictionforce;//对麻将桌面摩擦力的设置
                    mj.rigidbody.mass = 20;
                    if (lanPaiI.Contains(i))
                    {
                        SetMaJiangTouMing(mj);
                    }
                }
                break;
        }
    }


    /// <summary>
    /// Sets the LanPai flag on the tile's stored data and lowers its colour alpha to 0.4. The tile
    /// must already carry a MjValueAttribute, which each DrawXOutPai method adds; otherwise
    /// GetComponent returns null and the first line throws.
    /// </summary>
    private void SetMaJiangTouMing(GameObject mj)
    {
        mj.GetComponent<MjValueAttribute>().MjAttribute.LanPai = true;
        var color = mj.renderer.material.color;
        // Only alpha changes; r, g and b are kept. Reading renderer.material gives this object its
        // own material instance in Unity, so other tiles sharing the material are not dimmed.
        mj.renderer.material.color = new Color(color.r, color.g, color.b, 0.4f);
    }

    /// <summary>
    /// Places the local seat's next discard in a grid of six per row, with the slot taken from
    /// MyOutMJs.Count before the new tile is added. It also attaches the tile data, draws the face,
    /// registers the object by name, and adds a collider and rigidbody.
    /// </summary>
    GameObject DrawMyOutPai(MaJiang mj)//打出手牌
    {
        int index = MyOutMJs.Count;
        // The row starts at x -5, and each column adds 2 units. Row 0 keeps z at -8.
        Vector3 position = new Vector3(-5, 0.74f, -8);
        // MyRotation is a shared field that other methods also overwrite, so it is set again right
        // before CreatePai uses it.
        MyRotation.eulerAngles = new Vector3(0, 0, 180);
        // Example: index 8 gives column 2 and row 1, so x = -5 + 4 = -1 and z = -10.75. Index 0,
        // 6, 12 and 18 all start at x -5.
        if (index % 6 == 0 && index < 24)
        {
            position.x = -5;
        }
        else if (index < 24)
        {
            position.x += 2 * (index % 6);
        }
        else
        {
            // From index 24 on, the column offset gets an extra 12. Index 24 lands at x 7 and
            // index 29 at x 17, beside the six tiles of row 3 instead of on a new line.
            position.x = position.x + 2 * (index % 6) + 12f;
        }

        // index / 6 picks the z of the row: 1 gives -10.75 and 2 gives -13.5. Both 3 and 4 give
        // -16.25, so indices 18 to 29 form one long line. From index 30 on, no branch matches and
        // z stays at -8.
        if (index / 6 == 1)//折行，首位
        {
            position.z = -10.75f;
        }
        else if (index / 6 == 2)//这个参数是摆牌的行数（不用理解成麻将数）
        {
            position.z = -13.5f;
        }
        else if (index / 6 == 3 || index / 6 == 4)
        {
            position.z = -16.25f;
        }
        // The object name carries the index so that it is unique as the key of MyOutMJs.
        // Dictionary.Add throws if a name is already present.
        GameObject OutedMj = CreatePai(position, MyRotation, MyOutPaiParent.transform, "MyOutMJ", "MyOutMJ_" + index);
        OutedMj.layer = 15;
        OutedMj.AddComponent<MjValueAttribute>().MjAttribute = mj;//把该麻将数据存在该游戏物体（麻将）上
        MJCreater.Draw(mj, OutedMj, Texture_MaJiang);
        // Registering the tile raises MyOutMJs.Count, which sets the slot of the next discard.
        MyOutMJs.Add(OutedMj.name, OutedMj);
        // The components are added only when missing. The friction material and mass of 20 are
        // then set in either case.
        if (OutedMj.GetComponent<BoxCollider>() == null)
        {
            OutedMj.AddComponent<BoxCollider>();
        }
        if (OutedMj.GetComponent<Rigidbody>() == null)
        {
            OutedMj.AddComponent<Rigidbody>();
        }
        OutedMj.GetComponent<BoxCollider>().material = Frictionforce;//对麻将桌面摩擦力的设置
        OutedMj.rigidbody.mass = 20;
        return OutedMj;
    }
    //恢复自己的手牌
    private void RecoverMyShouPai(string myMJs)
    {
        // Appends the parsed values to MyListMajiang without clearing it first, so calling this
        // twice adds the tiles twice. ShouPaiPaiXu(false) runs only after all tiles are added.
        List<int> mjs = StringToIntList(myMJs);
        mjs.ForEach(item =>
        {
            MyListMajiang.Add(new MaJiang(item));
        });
        ShouPaiPaiXu(false);
    }
    //恢复其他玩家的手牌
    private void RecoverShouPai(int count, DeskDircetion pos)
    {
        // Each seat has its own starting corner. Consecutive tiles step 2 units: right along +z,
        // opposite along -x, left along -z. Example: three right-seat tiles land at z -12, -10 and
        // -8.
        Vector3 positionLeft = new Vector3(-25, 1.35f, 12);
        Vector3 positionRight = new Vector3(25f, 1.35f, -12f);
        Vector3 positionDm = new Vector3(12f, 1.35f, 25);
        LeftRotation.eulerAngles = new Vector3(270, 270, 0);
        RightRotation.eulerAngles = new Vector3(270, 90, 0);
        DmRotation.eulerAngles = new Vector3(270, 0, 0);
        // DeskDircetion.当前 has no case here, so nothing is created for the local seat. These tiles
        // get no MjValueAttribute, unlike discards and groups.
        switch (pos)
        {
            case DeskDircetion.右边:
                for (int i = 0; i < count; i++)
                {
                    GameObject shouPaiRight = CreatePai(positionRight, RightRotation, RightSPParent.transform, "RightSP", "RightSP_" + i, true);
                    RightShouPai.Add(shouPaiRight);
                    // The hand lists keep creation order. RandReduceShopPai later treats the last
                    // element as the most recently added tile.
                    positionRight.z += 2;
                }
                break;
            case DeskDircetion.对面:
                for (int i = 0; i < count; i++)
                {
                    GameObject shouPaiDm = CreatePai(positionDm, DmRotation, DmSPParent.transform, "DmSP", "DmSP_" + i, true);
                    DmShouPai.Add(shouPaiDm);
                    positionDm.x -= 2;
                }
                break;
            case DeskDircetion.左边:
                for (int i = 0; i < count; i++)
                {
                    GameObject shouPaiLeft = CreatePai(positionLeft, LeftRotation, LeftSPParent.transform, "LeftSP", "LeftSP_" + i, true);
                    LeftShouPai.Add(shouPaiLeft);
                    positionLeft.z -= 2;
                }
                break;
        }
    }

    /// <summary>
    /// Each integer in lanmjs carries a tile value in its low byte (mask 0x00ff) and a group kind
    /// in bits 0x0f00. Each group takes three or four consecutive integers, so the loop advances i
    /// inside the switch rather than in the for header.
    /// </summary>
    void JieXiLanPai(string lanmjs, DeskDircetion pos, int deskIndex, Dictionary<int, int> pengInfo)
    {
        List<int> mjs = StringToIntList(lanmjs);
        int type;
        int beipengType;
        MaJiang tmpMj;
        List<MaJiang> tmpMjList = new List<MaJiang>();
        // Only the four handled kind values advance i, so every integer read at i must carry one
        // of them. A group's trailing integers must also be present, because they are read as
        // mjs[i + 1] to mjs[i + 3].
        for (int i = 0; i < mjs.Count; )
        {
            // Example: 0x0205 gives type 0x05 and beipengType 0x0200, which is the peng case, so
            // three integers are consumed.
            type = mjs[i] & 0x00ff;
            beipengType = mjs[i] & 0x0f00;
            tmpMj = new MaJiang(type);
            switch (beipengType)
            {
                case 0x0100://吃
                    // Chi and concealed-gang tiles are built from the full integer, including the
                    // kind bits. Peng and exposed gang build a single tile from the masked low
                    // byte.
                    tmpMjList.Add(new MaJiang(mjs[i]));
                    tmpMjList.Add(new MaJiang(mjs[i + 1]));
                    tmpMjList.Add(new MaJiang(mjs[i + 2]));
                    RecoverChiAnGang(0, tmpMjList, pos);
                    tmpMjList.Clear();
                    i += 3;
                    break;
                case 0x0200://碰
                    tmpMj.Peng = true;
                    // Only one tile is passed, because RecoverPengMGang draws three or four copies
                    // of it. The seat is chosen from deskIndex rather than pos. pengInfo must
                    // contain tmpMj.ToInt(), or the indexer throws KeyNotFoundException.
                    RecoverPengMGang(0, deskIndex, pengInfo[tmpMj.ToInt()], tmpMj);
                    i += 3;
                    break;
                case 0x0400://明杠
                    tmpMj.MingGang = true;
                    RecoverPengMGang(1, deskIndex, pengInfo[tmpMj.ToInt()], tmpMj);
                    i += 4;
                    // GangNum is increased once per exposed or concealed gang group, never per
                    // tile.
                    GangNum++;
                    break;
                case 0x0800://暗杠
                    tmpMjList.Add(new MaJiang(mjs[i]));
                    tmpMjList.Add(new MaJiang(mjs[i + 1]));
                    tmpMjList.Add(new MaJiang(mjs[i + 2]));
                    tmpMjList.Add(new MaJiang(mjs[i + 3]));
                    RecoverChiAnGang(1, tmpMjList, pos);
                    tmpMjList.Clear();
                    i += 4;
                    GangNum++;
                    break;
            }
        }

    }

    /// <summary>
    /// Lays out a chi group (type 0) or a concealed gang (any other type) along pos's edge. It
    /// starts from a fixed corner per seat and subtracts or adds that seat's running LanPaiLength,
    /// so groups already restored by either recover method are skipped over.
    /// </summary>
    void RecoverChiAnGang(int type, List<MaJiang> listMj, DeskDircetion pos)
    {
        Vector3 mjPositionLeft = Vector3.zero;
        Vector3 mjPositionRight = Vector3.zero;
        Vector3 mjPositionDm = Vector3.zero;
        Vector3 mjPositionMy = Vector3.zero;
        GameObject LanMj = null;
        for (int i = 0; i < listMj.Count; i++)
        {
            MaJiang mj = listMj[i];
            // The flag is set on the list element before placement, because the position and
            // rotation branches below read mj.Chi and mj.AnGang.
            if (type == 0)
            {
                mj.Chi = true;
            }
            else
            {
                mj.AnGang = true;
            }
            switch (pos)
            {
                case DeskDircetion.当前:
                    // The position is rebuilt on each pass, so only the running MyLanPaiLength
                    // moves tiles along x.
                    mjPositionMy = new Vector3(20.2f, 0.8f, -26.5f);
                    MyRotation.eulerAngles = new Vector3(0, 0, 180);
                    // The third tile of a chi is turned sideways (y 270) and moved 0.4 outward in
                    // z. It gets 0.38 extra gap before it and 0.38 after it, advancing 2.76
                    // instead of 2.
                    if (mj.Chi && i == 2)
                    {
                        MyLanPaiLength += 0.38f;
                        mjPositionMy.z = -(26.5f + 0.4f);
                        MyRotation.eulerAngles = new Vector3(0, 270, 180);
                    }
                    // Example starting from MyLanPaiLength 0: tile 0 at x 20.2, tile 1 at 18.2,
                    // tile 2 at 20.2 - 4.38 = 15.82. The length ends at 6.76, so the next group
                    // starts at x 13.44.
                    mjPositionMy.x -= MyLanPaiLength;
                    if (mj.Chi && i == 2) { MyLanPaiLength += 2.38f; }
                    else { MyLanPaiLength += 2f; }
                    LanMj = CreatePai(mjPositionMy, MyRotation, MyLanPaiParent.transform, "MyLanPai", "MyLanPai_" + MyLanPaiMJs.Count);
                    LanMj.layer = 15;
                    LanMj.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    MyLanPaiMJs.Add(LanMj.name, LanMj);
                    // Only the local seat also records tile data in MyListLanPaiMJs; the other
                    // three seats keep just the objects.
                    MyListLanPaiMJs.Add(mj); //记录每张拦牌的麻将数据
                    break;
                case DeskDircetion.右边:
                    mjPositionRight = new Vector3(26.5f, 0.8f, 20.2f);
                    // The rotation is chosen from the whole list, not from i, so all four tiles of
                    // a concealed gang share it. Only when listMj[0] equals both listMj[1] and
                    // listMj[2] does the z angle become 0 instead of 180. Chi tiles always use
                    // 180.
                    if (mj.AnGang)
                    {
                        if (listMj[0].Equals(listMj[1]))
                        {
                            if (listMj[0].Equals(listMj[2]))
                            {
                                RightRotation.eulerAngles = new Vector3(0, 270, 0);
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
                    }
                    else
                    {
                        RightRotation.eulerAngles = new Vector3(0, 270, 180);
                    }
                    // Same sideways rule as the local seat, but the tile is pushed outward along
                    // +x and the row runs toward -z.
                    if (mj.Chi && i == 2)
                    {
                        RightLanPaiLength += 0.38f;
                        mjPositionRight.x = 26.5f + 0.4f;
                        RightRotation.eulerAngles = new Vector3(0, 180, 180);
                    }
                    mjPositionRight.z -= RightLanPaiLength;
                    if (mj.Chi && i == 2) { RightLanPaiLength += 2.38f; }
                    else { RightLanPaiLength += 2f; }
                    LanMj = CreatePai(mjPositionRight, RightRotation, RightLanPaiParent.transform, "RightLanPai", "RightLanPai_" + RightLanPaiMJs.Count);
                    LanMj.layer = 15;
                    LanMj.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    RightLanPaiMJs.Add(LanMj.name, LanMj);
                    break;
                case DeskDircetion.对面:
                    // The opposite seat's row runs toward +x from -20.2, so DmLanPaiLength is
                    // added rather than subtracted.
                    mjPositionDm = new Vector3(-20.2f, 0.8f, 26.5f);
                    if (mj.AnGang)
                    {
                        if (listMj[0].Equals(listMj[1]))
                        {
                            if (listMj[0].Equals(listMj[2]))
                            {
                                DmRotation.eulerAngles = new Vector3(0, 180, 0);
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
                    }
                    else
                    {
                        DmRotation.eulerAngles = new Vector3(0, 180, 180);
                    }
                    if (mj.Chi && i == 2)
                    {
                        DmLanPaiLength += 0.38f;
                        mjPositionDm.z = 26.5f + 0.4f;
                        DmRotation.eulerAngles = new Vector3(0, 90, 180);
                    }
                    mjPositionDm.x += DmLanPaiLength;
                    if (mj.Chi && i == 2) { DmLanPaiLength += 2.38f; }
                    else { DmLanPaiLength += 2f; }
                    LanMj = CreatePai(mjPositionDm, DmRotation, DmLanPaiParent.transform, "DmLanPai", "DmLanPai_" + DmLanPaiMJs.Count);
                    LanMj.layer = 15;
                    LanMj.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    DmLanPaiMJs.Add(LanMj.name, LanMj);
                    break;
                case DeskDircetion.左边:
                    // The left seat's row runs toward +z from -20.2, and a sideways chi tile is
                    // pushed outward to x -26.9.
                    mjPositionLeft = new Vector3(-26.5f, 0.8f, -20.2f);
                    if (mj.AnGang)
                    {
                        if (listMj[0].Equals(listMj[1]))
                        {
                            if (listMj[0].Equals(listMj[2]))
                            {
                                LeftRotation.eulerAngles = new Vector3(0, 90, 0);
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
                    }
                    else
                    {
                        LeftRotation.eulerAngles = new Vector3(0, 90, 180);
                    }
                    if (mj.Chi && i == 2)
                    {
                        LeftLanPaiLength += 0.38f;
                        mjPositionLeft.x = -26.5f - 0.4f;
                        LeftRotation.eulerAngles = new Vector3(0, 180, 180);
                    }
                    mjPositionLeft.z += LeftLanPaiLength;
                    if (mj.Chi && i == 2) { LeftLanPaiLength += 2.38f; }
                    else { LeftLanPaiLength += 2f; }
                    LanMj = CreatePai(mjPositionLeft, LeftRotation, LeftLanPaiParent.transform, "LeftLanPai", "LeftLanPai_" + LeftLanPaiMJs.Count);
                    LanMj.layer = 15;
                    LanMj.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    LeftLanPaiMJs.Add(LanMj.name, LanMj);
                    break;
            }
            // The face is drawn after the switch, once LanMj holds the object created for this
            // tile's seat.
            MJCreater.Draw(mj, LanMj, Texture_MaJiang);
        }
    }
    /// <summary>
    /// Draws a peng (type 0, three tiles) or an exposed gang (type 1, four tiles) of one tile value
    /// on the edge of the seat at beiPengIndex. It advances the same LanPaiLength fields as
    /// RecoverChiAnGang, so both kinds of group line up in one row.
    /// </summary>
    void RecoverPengMGang(int type, int beiPengIndex, int pengIndex, MaJiang mj)
    {
        GameObject LanMjs;
        Vector3 mjPosition;
        List<GameObject> tempPaiList = new List<GameObject>();
        // Any type other than 0 is treated as a gang and draws four tiles.
        int typeCountArray = type == 0 ? 3 : 4;
        int pengWeiZhi = 0;
        // The difference of the two indices picks which slot is turned sideways. ±2 gives slot 1,
        // 3 or -1 gives slot 2, and 1 or -3 gives slot 0. Any other difference, such as 0, keeps
        // the initial 0. Example: beiPengIndex 1 and pengIndex 0 give -1, so the third tile is
        // sideways.
        int RePosition = pengIndex - beiPengIndex;
        if (Math.Abs(RePosition) == 2)
        {
            pengWeiZhi = 1;
        }
        else if (RePosition == 3 || RePosition == -1)
        {
            pengWeiZhi = 2;
        }
        else if (RePosition == 1 || RePosition == -3)
        {
            pengWeiZhi = 0;
        }
        // The seat comes from getPlayerDirection on beiPengIndex. Every branch uses MyRotation as
        // a scratch rotation, not the seat's own rotation field.
        DeskDircetion direction = getPlayerDirection(beiPengIndex);
        switch (direction)
        {
            //左边
            case DeskDircetion.左边:
                for (int i = 0; i < typeCountArray; i++)//碰的牌在容器中的上家位置
                {
                    // Rotation and position are reset each pass, so only the running
                    // LeftLanPaiLength and the choice of sideways slot carry between tiles.
                    MyRotation.eulerAngles = new Vector3(0, 90, 180);
                    mjPosition = new Vector3(-26.5F, 0.8f, -(20f + 2.2f));
                    // MaJiang is a struct, so each tile stores its own copy: PengEd is true on the sideways tile alone.
                    mj.PengEd = false;
                    // The sideways tile advances 2.38 before it is placed and 0.38 after, against
                    // 2 for an upright tile, matching the sideways chi tile in RecoverChiAnGang.
                    if (i == pengWeiZhi)
                    {
                        MyRotation.eulerAngles = new Vector3(0, 0, 180);
                        mjPosition.x = -26.5f - 0.4f;
                        LeftLanPaiLength += 2.38f;
                        mj.PengEd = true;
                    }
                    else
                    {
                        LeftLanPaiLength += 2f;
                    }
                    // The fourth tile of an exposed gang sits on the sideways tile's coordinate
                    // along the edge and 1.6 inward, so the row does not grow. Its +2 is taken
                    // back here, because i 3 is never the sideways slot. tempPaiList[pengWeiZhi]
                    // already exists, since pengWeiZhi is at most 2.
                    if (type == 1 && i == 3)//明杠置顶处理
                    {
                        MyRotation.eulerAngles = new Vector3(0, 0, 180);
                        LeftLanPaiLength -= 2;
                        mjPosition.x = -24.9F;
                        mjPosition.z = tempPaiList[pengWeiZhi].transform.position.z;
                    }
                    else
                    {
                        // Example on the local seat with MyLanPaiLength 0 and pengWeiZhi 1: tiles
                        // at x 20.2, 17.82 (sideways, z -26.9) and 15.44. The length ends at 6.76.
                        mjPosition.z = mjPosition.z + LeftLanPaiLength;
                    }
                    if (i == pengWeiZhi)
                    {
                        LeftLanPaiLength += 0.38f;
                    }
                    LanMjs = CreatePai(mjPosition, MyRotation, LeftLanPaiParent.transform, "LeftLanPai", "LeftLanPai_" + LeftLanPaiMJs.Count);
                    LanMjs.layer = 15;
                    LanMjs.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    MJCreater.Draw(mj, LanMjs, Texture_MaJiang);
                    LeftLanPaiMJs.Add(LanMjs.name, LanMjs);
                    tempPaiList.Add(LanMjs);
                }
                break;
            //对面
            case DeskDircetion.对面:
                for (int i = 0; i < typeCountArray; i++)//碰的牌在容器中的上家位置
                {
                    // The opposite seat mirrors the left seat's steps: the row grows toward +x,
                    // the sideways tile moves to z 26.9, and a gang's fourth tile goes to z 24.9.
                    MyRotation.eulerAngles = new Vector3(0, 180, 180);
                    mjPosition = new Vector3(-(20f + 2.2f), 0.8f, 26.5f);
                    mj.PengEd = false;
                    if (i == pengWeiZhi)
                    {
                        mj.PengEd = true;
                        MyRotation.eulerAngles = new Vector3(0, 90, 180);
                        mjPosition.z = 26.5f + 0.4f;
                        DmLanPaiLength += 2.38f;
                    }
                    else
                    {
                        DmLanPaiLength += 2f;
                    }
                    if (type == 1 && i == 3)//明杠置顶处理
                    {
                        MyRotation.eulerAngles = new Vector3(0, 90, 180);
                        DmLanPaiLength -= 2;
                        mjPosition.z = 24.9F;
                        mjPosition.x = tempPaiList[pengWeiZhi].transform.position.x;
                    }
                    else
                    {
                        mjPosition.x = mjPosition.x + DmLanPaiLength;
                    }
                    if (i == pengWeiZhi)
                    {
                        DmLanPaiLength += 0.38f;
                    }
                    LanMjs = CreatePai(mjPosition, MyRotation, DmLanPaiParent.transform, "DmLanPai", "DmLanPai_" + DmLanPaiMJs.Count);
                    LanMjs.layer = 15;
                    LanMjs.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    DmLanPaiMJs.Add(LanMjs.name, LanMjs);
                    MJCreater.Draw(mj, LanMjs, Texture_MaJiang);
                    LanMjs.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    tempPaiList.Add(LanMjs);
                }
                break;
            //右边
            case DeskDircetion.右边:
                for (int i = 0; i < typeCountArray; i++)//碰的牌在容器中的上家位置
                {
                    // The right seat's row grows toward -z from 22.2, and the sideways tile moves
                    // outward to x 26.9.
                    MyRotation.eulerAngles = new Vector3(0, 270, 180);
                    mjPosition = new Vector3(26.5f, 0.8f, 20f + 2.2f);
                    mj.PengEd = false;
                    if (i == pengWeiZhi)
                    {
                        mj.PengEd = true;
                        MyRotation.eulerAngles = new Vector3(0, 180, 180);
                        mjPosition.x = 26.5f + 0.4f;
                        RightLanPaiLength += 2.38f;
                    }
                    else
                    {
                        RightLanPaiLength += 2f;
                    }
                    if (type == 1 && i == 3)//明杠置顶处理
                    {
                        MyRotation.eulerAngles = new Vector3(0, 180, 180);
                        RightLanPaiLength -= 2;
                        mjPosition.x = 24.9F;
                        mjPosition.z = tempPaiList[pengWeiZhi].transform.position.z;
                    }
                    else
                    {
                        mjPosition.z = mjPosition.z - RightLanPaiLength;
                    }
                    if (i == pengWeiZhi)
                    {
                        RightLanPaiLength += 0.38f;
                    }
                    LanMjs = CreatePai(mjPosition, MyRotation, RightLanPaiParent.transform, "RightLanPai", "RightLanPai_" + RightLanPaiMJs.Count);
                    LanMjs.layer = 15;
                    LanMjs.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    RightLanPaiMJs.Add(LanMjs.name, LanMjs);
                    MJCreater.Draw(mj, LanMjs, Texture_MaJiang);
                    LanMjs.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    tempPaiList.Add(LanMjs);
                }
                break;
            //当前玩家
            case DeskDircetion.当前:
                for (int i = 0; i < typeCountArray; i++)//碰的牌在容器中的上家位置
                {
                    // The local seat's row grows toward -x from 22.2. This branch also records
                    // each tile's data in MyListLanPaiMJs, as RecoverChiAnGang does for this seat.
                    MyRotation.eulerAngles = new Vector3(0, 0, 180);
                    mjPosition = new Vector3(20f + 2.2f, 0.8f, -26.5f);
                    mj.PengEd = false;
                    if (i == pengWeiZhi)
                    {
                        mj.PengEd = true;
                        MyRotation.eulerAngles = new Vector3(0, 270, 180);
                        mjPosition.z = -(26.5f + 0.4f);
                        MyLanPaiLength += 2.38f;
                    }
                    else
                    {
                        MyLanPaiLength += 2f;
                    }
                    if (type == 1 && i == 3)//明杠置顶处理
                    {
                        MyRotation.eulerAngles = new Vector3(0, 270, 180);
                        MyLanPaiLength -= 2;
                        mjPosition.z = -24.9F;
                        mjPosition.x = tempPaiList[pengWeiZhi].transform.position.x;
                    }
                    else
                    {
                        mjPosition.x = mjPosition.x - MyLanPaiLength;
                    }
                    if (i == pengWeiZhi)
                    {
                        MyLanPaiLength += 0.38f;
                    }
                    LanMjs = CreatePai(mjPosition, MyRotation, MyLanPaiParent.transform, "MyLanPai", "MyLanPai_" + MyLanPaiMJs.Count);
                    LanMjs.layer = 15;
                    LanMjs.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    MJCreater.Draw(mj, LanMjs, Texture_MaJiang);
                    MyLanPaiMJs.Add(LanMjs.name, LanMjs);
                    MyListLanPaiMJs.Add(mj);
                    tempPaiList.Add(LanMjs);
                }
                break;
        }

    }

    /// <summary>
    /// Routes a live event for another seat: isOut true shows a discard, false shows a draw. The
    /// local seat (当前) has no case, so nothing happens for it here.
    /// </summary>
    void DisSignMj(int outDeskIndex, MaJiang mj, bool isOut)
    {
        DeskDircetion direction = getPlayerDirection(outDeskIndex);
        switch (direction)
        {
            //右边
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
            //对面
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
            //左边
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
    /// 右边，出牌
    /// </summary>
    void DisRightOutMj(MaJiang mj)
    {
        // The order matters: a hand tile is removed first, then the discard is placed with a slot
        // from the current discard count, and then its name is stored. LastPlayerOutMjName holds
        // the dictionary key of the newest discard.
        RandReduceShopPai(RightShouPai, DeskDircetion.右边, RightPlayerTingPai);
        GameObject temMj = DrawRightOutPai(mj);
        HandPutOutMj(temMj, DeskDircetion.右边);
        LastPlayerOutMjName = temMj.name;
    }
    /// <summary>
    /// Places the right seat's next discard in rows of six running along +z from z -5, with rows
    /// stepping outward in x. It works like DrawMyOutPai, plus a shift and turn tied to the
    /// KouTingHelp[1] and KouTingHelp2[1] state.
    /// </summary>
    GameObject DrawRightOutPai(MaJiang mj)
    {
        Vector3 position = new Vector3(8f, 0.74f, -5f);
        int index = RightPlayerOutMJs.Count;
        // The first discard made while RightPlayerTingPai is true and KouTingHelp[1] is 0 is
        // turned to y 180 and sets both markers. Nothing in this file clears KouTingHelp2[1], so
        // from then on the first position branch is taken for later tiles too.
        if (RightPlayerTingPai && KouTingHelp[1] == 0)
        {
            KouTingHelp2[1] = true;
            KouTingHelp[1] = 1;
            RightRotation.eulerAngles = new Vector3(0, 180, 180);
        }
        else
        {
            RightRotation.eulerAngles = new Vector3(0, 270, 180);
        }
        // Example for column 0: with KouTingHelp2[1] set, z is -4.6 instead of -5. The
        // KouTingHelp[1] == 1 branch only runs when KouTingHelp2[1] is false, and it moves the
        // value on to 2.
        if (index % 6 == 0 && index < 24)
        {
            if (KouTingHelp2[1])
            {
                position.z = -(5f - 0.4f);
            }
            else if (KouTingHelp[1] == 1)
            {
                KouTingHelp[1] = 2;
                position.z = -5f;
            }
            else
            {
                position.z = -5f;
            }
        }
        else if (index < 24)
        {
            // Example: index 7 is column 1, giving z -3 with no markers, -2.6 with
            // KouTingHelp2[1], or -2.2 when KouTingHelp[1] is 1.
            if (KouTingHelp2[1])
            {
                position.z = position.z + 2 * (index % 6) + 0.4f;
            }
            else if (KouTingHelp[1] == 1)
            {
                position.z = position.z + 2 * (index % 6) + 0.8f;
            }
            else
            {
                position.z = position.z + 2 * (index % 6);
            }
        }
        else
        {
            // Indices 24 and up add 12 more, continuing the row-3 line of x 16.25 farther along z,
            // as in DrawMyOutPai.
            if (KouTingHelp2[1])
            {
                position.z = position.z + 2 * (index % 6) + 12.4f;
            }
            else if (KouTingHelp[1] == 1)
            {
                position.z = position.z + 2 * (index % 6) + 12.8f;
            }
            else
            {
                position.z = position.z + 2 * (index % 6) + 12f;
            }
        }

        // Row 0 keeps x at 8. Rows 3 and 4 share x 16.25, and index 30 and up match no branch and
        // stay at x 8.
        if (index / 6 == 1)//折行，首位
        {
            position.x = 10.75f;
        }
        else if (index / 6 == 2)
        {
            position.x = 13.5f;
        }
        else if (index / 6 == 3 || index / 6 == 4)
        {
            position.x = 16.25f;
        }
        // No collider or rigidbody is added here. RecovertOutPai adds them when restoring; the
        // live path through DisRightOutMj does not.
        GameObject mjObj = CreatePai(position, RightRotation, RightOutPaiParent.transform, "RightOutMJ", "RightOutMJ_" + index);
        mjObj.layer = 15;
        MJCreater.Draw(mj, mjObj, Texture_MaJiang);
        mjObj.AddComponent<MjValueAttribute>().MjAttribute = mj;
        RightPlayerOutMJs.Add(mjObj.name, mjObj);
        return mjObj;
    }

    void DisDmOutMj(MaJiang mj)
    {
        // Same order as DisRightOutMj: remove a hand tile, place the discard, then store its name
        // as the latest discard.
        RandReduceShopPai(DmShouPai, DeskDircetion.对面, DmPlayerTingPai);
        GameObject temMj = DrawDmOutPai(mj);
        HandPutOutMj(temMj, DeskDircetion.对面);
        LastPlayerOutMjName = temMj.name;
    }

    /// <summary>
    /// The opposite seat's discards run toward -x from x 5, with rows stepping to larger z, and use
    /// KouTingHelp[2] and KouTingHelp2[2].
    /// </summary>
    GameObject DrawDmOutPai(MaJiang mj)
    {
        Vector3 position = new Vector3(5f, 0.74f, 8f);
        int index = OppositePlayerOutMJs.Count;
        // On the first discard made while DmPlayerTingPai is true, the tile is turned to y 90 and
        // the shift markers are set.
        if (DmPlayerTingPai && KouTingHelp[2] == 0)
        {
            KouTingHelp2[2] = true;
            KouTingHelp[2] = 1;
            DmRotation.eulerAngles = new Vector3(0, 90, 180);
        }
        else
        {
            DmRotation.eulerAngles = new Vector3(0, 180, 180);
        }
        // The same tile shifts apply as on the right seat but are subtracted, because this row
        // grows toward -x. Example: index 7 with no markers gives x 3.
        if (index % 6 == 0 && index < 24)
        {
            if (KouTingHelp2[2])
            {
                position.x = 5f - 0.4f;
            }
            else if (KouTingHelp[2] == 1)
            {
                KouTingHelp[2] = 2;
                position.x = 5f;
            }
            else
            {
                position.x = 5f;
            }
        }
        else if (index < 24)
        {
            if (KouTingHelp2[2])
            {
                position.x = position.x - 2 * (index % 6) - 0.4f;
            }
            else if (KouTingHelp[2] == 1)
            {
                position.x = position.x - 2 * (index % 6) - 0.8f;
            }
            else
            {
                position.x = position.x - 2 * (index % 6);
            }
        }
        else
        {
            if (KouTingHelp2[2])
            {
                position.x = position.x - 2 * (index % 6) - 12.4f;
            }
            else if (KouTingHelp[2] == 1)
            {
                position.x = position.x - 2 * (index % 6) - 12.8f;
            }
            else
            {
                position.x = position.x - 2 * (index % 6) - 12f;
            }
        }

        // Rows 1 to 4 set z to 10.75, 13.5 and 16.25, and indices 24 to 29 extend the 16.25 line
        // by a further 12 toward -x.
        if (index / 6 == 1)//折行，首位
        {
            position.z = 10.75f;
        }
        else if (index / 6 == 2)
        {
            position.z = 13.5f;
        }
        else if (index / 6 == 3 || index / 6 == 4)
        {
            position.z = 16.25f;
        }
        GameObject mjObj = CreatePai(position, DmRotation, DmOutPaiParent.transform, "DmOutMJ", "DmOutMJ_" + index);
        mjObj.layer = 15;
        mjObj.AddComponent<MjValueAttribute>().MjAttribute = mj;
        MJCreater.Draw(mj, mjObj, Texture_MaJiang);
        OppositePlayerOutMJs.Add(mjObj.name, mjObj);
        return mjObj;
    }
    void DisLeftOutMj(MaJiang mj)
    {
        // Same order as the other seats: remove a hand tile, place the discard, then store its
        // name as the latest discard.
        RandReduceShopPai(LeftShouPai, DeskDircetion.左边, LeftPlayerTingPai);
        GameObject temMj = DrawLeftOutPai(mj);
        HandPutOutMj(temMj, DeskDircetion.左边);
        LastPlayerOutMjName = temMj.name;
    }

    /// <summary>
    /// The left seat's discards run toward -z from z 5, with rows stepping to more negative x, and
    /// use KouTingHelp[3] and KouTingHelp2[3].
    /// </summary>
    GameObject DrawLeftOutPai(MaJiang mj)
    {
        Vector3 position = new Vector3(-8f, 0.74f, 5f);
        int index = LeftPlayerOutMJs.Count;
        if (LeftPlayerTingPai && KouTingHelp[3] == 0)
        {
            KouTingHelp2[3] = true;
            KouTingHelp[3] = 1;
            LeftRotation.eulerAngles = new Vector3(0, 0, 180);
        }
        else
        {
            LeftRotation.eulerAngles = new Vector3(0, 90, 180);
        }
        // The shifts are subtracted because the row grows toward -z. Example: index 7 with no
        // markers gives z 3, and with KouTingHelp2[3] set it gives 2.6.
        if (index % 6 == 0 && index < 24)
        {
            if (KouTingHelp2[3])
            {
                position.z = 5f - 0.4f;
            }
            else if (KouTingHelp[3] == 1)
            {
                KouTingHelp[3] = 2;
                position.z = 5f;
            }
            else
            {
                position.z = 5f;
            }
        }
        else if (index < 24)
        {
            if (KouTingHelp2[3])
            {
                position.z = position.z - 2 * (index % 6) - 0.4f;
            }
            else if (KouTingHelp[3] == 1)
            {
                position.z = position.z - 2 * (index % 6) - 0.8f;
            }
            else
            {
                position.z = position.z - 2 * (index % 6);
            }
        }
        else
        {
            if (KouTingHelp2[3])
            {
                position.z = position.z - 2 * (index % 6) - 12.4f;
            }
            else if (KouTingHelp[3] == 1)
            {
                position.z = position.z - 2 * (index % 6) - 12.8f;
            }
            else
            {
                position.z = position.z - 2 * (index % 6) - 12f;
            }
        }
        if (index / 6 == 1)//折行，首位
        {
            position.x = -10.75f;
        }
        else if (index / 6 == 2)
        {
            position.x = -13.5f;
        }
        else if (index / 6 == 3 || index / 6 == 4)
        {
            position.x = -16.25f;
        }
        // LeftPlayerOutMJs.Count still equals index here, because nothing is added between reading
        // it and naming the tile.
        GameObject mjObj = CreatePai(position, LeftRotation, LeftOutPaiParent.transform, "LeftOutMJ", "LeftOutMJ_" + LeftPlayerOutMJs.Count);
        mjObj.layer = 15;
        mjObj.AddComponent<MjValueAttribute>().MjAttribute = mj;
        MJCreater.Draw(mj, mjObj, Texture_MaJiang);
        LeftPlayerOutMJs.Add(mjObj.name, mjObj);
        return mjObj;
    }


    /// <summary>
    /// Removes and destroys one hand tile of another seat when it discards. It takes the last tile
    /// when isLast is true or when the seat's list holds exactly two tiles, and a random one
    /// otherwise. IsNeedChaPai ends false whenever the last tile is taken, and true otherwise.
    /// </summary>
    void RandReduceShopPai(List<GameObject> otherShouPai, DeskDircetion direction, bool isLast)
    {
        //随机出的一个牌的GameObject

        System.Random rd = new System.Random();
        // The hand must not be empty: with a count of 0, Next(0, 0) returns 0 and indexing element
        // 0 throws.
        int numHand = otherShouPai.Count;
        // Next's upper bound is exclusive, so randNum is always a valid index. Example: with five
        // tiles it is 0 to 4.
        int randNum = rd.Next(0, numHand);//随机数

        GameObject out_Rand = null;
        //判断哪个方向要打出的牌，然后给麻将牌赋值
        switch (direction)
        {
            //如果是右边
            case DeskDircetion.右边:
                IsNeedChaPai = true;
                // The switch reads the seat's own list (RightShouPai here), while the removal
                // below uses otherShouPai, so callers pass the matching list.
                if (isLast || RightShouPai.Count == 2) //如果是将要打出的牌，那么就不判断是不是刚刚抓到的牌
                {
                    out_Rand = RightShouPai[RightShouPai.Count - 1];//取出右边玩家手里最后的一张麻将牌
                    IsNeedChaPai = false; //这里注意顺序
                }
                else
                {
                    out_Rand = RightShouPai[randNum];//取出右边玩家随机的一张麻将牌
                    // A random pick that lands on the last element is treated like taking the last
                    // tile, so IsNeedChaPai is cleared here too.
                    if (randNum == RightShouPai.Count - 1)//如果随机的是最后一张
                    {
                        IsNeedChaPai = false;
                    }
                }
                // OutRand stores randNum even when the last tile was taken, so it can differ from
                // the removed tile's index.
                OutRand = randNum;
                break;
            //如果是对面的玩家
            case DeskDircetion.对面:
                IsNeedChaPai = true;//判断是否是刚刚抓到的手牌
                if (isLast || DmShouPai.Count == 2)//如果是刚刚摸的牌
                {
                    out_Rand = DmShouPai[DmShouPai.Count - 1];
                    IsNeedChaPai = false;
                }
                else
                {
                    out_Rand = DmShouPai[randNum];
                    if (randNum == DmShouPai.Count - 1)//如果随机的是最后一张
                    {
                        IsNeedChaPai = false;
                    }
                }
                OutRand = randNum;
                break;
            //如果是左边玩家，随机打一张
            case DeskDircetion.左边:
                IsNeedChaPai = true;
                if (isLast || LeftShouPai.Count == 2)
                {
                    out_Rand = LeftShouPai[LeftShouPai.Count - 1];
                    IsNeedChaPai = false;
                }
                else
                {
                    out_Rand = LeftShouPai[randNum];
                    if (randNum == LeftShouPai.Count - 1)//如果随机的是最后一张
                    {
                        IsNeedChaPai = false;
                    }
                }
                OutRand = randNum;
                break;
        }

        // The tile is taken out of the list before Destroy, so the list never refers to a
        // destroyed object. Unity's Destroy removes the object at the end of the current frame.
        otherShouPai.Remove(out_Rand);//移除这张麻将
        Destroy(out_Rand);
    }
}
