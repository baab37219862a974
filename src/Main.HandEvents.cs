/*
 * Moves tile objects between each seat's hand row, anchor points on the animated hand models, and
 * meld slots, with seats chosen by an int code or a DeskDircetion value. InsertMJ picks a random
 * landing slot and stores, per seat, the landing and hand end positions, the tile to insert, and
 * the tiles that must shift. It then starts a hand clip, and GuaMj, XieZai and MoveEnd later act
 * on those stored fields. Per-frame methods ease the hand and the shifting group toward their end
 * points and then start a Draw*ShouPai coroutine. HandLanPai stores a meld in shared LanPai*
 * fields that LanPaiGuaZai reads afterwards. MyRotation is a shared rotation field that several
 * methods overwrite before use.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Vector3=UnityEngine.Vector3;


/// <summary>
/// 游戏内跟UI逻辑相关的单例类
/// </summary>
public partial class Main :GameParent{


    #region 呈牌管理
    /// <summary>
    /// 按下各种牌
    /// </summary>
    /// <param name="type"></param>
    public void GuaPaiEvent(int type)
    {
        // This face-down rotation (0,0,180) is applied only in the single-tile branches. The
        // four-tile branches set no rotation, so those tiles keep their world rotation when
        // reparented.
        MyRotation.eulerAngles = new Vector3(0, 0, 180f);
        // type picks the seat: 0 uses the My* objects, 1 Right*, 2 Dm* and 3 Left*. Each case runs
        // the same steps on that seat's objects, and any other value does nothing.
        switch (type)
        {
            case 0:
                // A counter of 4 selects the lone tile at index 12 and the single "pushcard"
                // anchor. Any other value selects a block of four tiles.
                if (QiPaiSelfNum == 4)
                {
                    MyShouPai[12].active = true;
                    MyShouPai[12].transform.parent = SelfHandParent["pushcard"].transform;
                    MyShouPai[12].transform.localPosition = new Vector3(0, 0, 0);
                    MyShouPai[12].transform.localRotation = MyRotation;
                }
                else
                {
                    // Block n covers indices (n-1)*4 to (n-1)*4+3; for example, a counter of 2
                    // gives tiles 4 to 7. The counter must be 1 to 3 here to stay inside the list.
                    for (int i = (QiPaiSelfNum - 1) * 4; i < (QiPaiSelfNum - 1) * 4 + 4; i++)
                    {
                        MyShouPai[i].active = true;
                        // i % 4 + 1 maps each tile of the block to anchors "pushcard01" to
                        // "pushcard04" in order, so tile 6 goes to "pushcard03". The zero local
                        // position snaps the tile onto its anchor so it follows the hand as it
                        // animates.
                        MyShouPai[i].transform.parent = SelfHandParent["pushcard0" + (i % 4 + 1)].transform;
                        MyShouPai[i].transform.localPosition = new Vector3(0, 0, 0);
                    }
                }
                break;
            case 1:
                if (QiPaiRightNum == 4)
                {
                    RightShouPai[12].active = true;
                    RightShouPai[12].transform.parent = RightHandParent["pushcard"].transform;
                    RightShouPai[12].transform.localPosition = new Vector3(0, 0, 0);
                    RightShouPai[12].transform.localRotation = MyRotation;
                }
                else
                {
                    for (int i = (QiPaiRightNum - 1) * 4; i < (QiPaiRightNum - 1) * 4 + 4; i++)
                    {
                        RightShouPai[i].active = true;
                        RightShouPai[i].transform.parent = RightHandParent["pushcard0" + (i % 4 + 1)].transform;
                        RightShouPai[i].transform.localPosition = new Vector3(0, 0, 0);
                    }
                }
                break;
            case 2:
                if (QiPaiDmNum == 4)
                {
                    DmShouPai[12].active = true;
                    DmShouPai[12].transform.parent = DmHandParent["pushcard"].transform;
                    DmShouPai[12].transform.localPosition = new Vector3(0, 0, 0);
                    DmShouPai[12].transform.localRotation = MyRotation;
                }
                else
                {
                    for (int i = (QiPaiDmNum - 1) * 4; i < (QiPaiDmNum - 1) * 4 + 4; i++)
                    {
                        DmShouPai[i].active = true;
                        DmShouPai[i].transform.parent = DmHandParent["pushcard0" + (i % 4 + 1)].transform;
                        DmShouPai[i].transform.localPosition = new Vector3(0, 0, 0);
                    }
                }
                break;
            case 3:
                if (QiPaiLeftNum == 4)
                {
                    LeftShouPai[12].active = true;
                    LeftShouPai[12].transform.parent = LeftHandParent["pushcard"].transform;
                    LeftShouPai[12].transform.localPosition = new Vector3(0, 0, 0);
                    LeftShouPai[12].transform.localRotation = MyRotation;
                }
                else
                {
                    for (int i = (QiPaiLeftNum - 1) * 4; i < (QiPaiLeftNum - 1) * 4 + 4; i++)
                    {
                        LeftShouPai[i].active = true;
                        LeftShouPai[i].transform.parent = LeftHandParent["pushcard0" + (i % 4 + 1)].transform;
                        LeftShouPai[i].transform.localPosition = new Vector3(0, 0, 0);
                    }
                }
                break;
        }
    }
    /// <summary>
    /// 按下各种牌向下放置
    /// </summary>
    /// <param name="type"></param>
    public void XiaPaiEvent(int type)
    {
        // This reverses GuaPaiEvent. The same block, chosen by the same QiPai*Num counter (which
        // must still hold the same value), is taken off the hand anchors and laid into the seat's
        // row.
        switch (type)
        {
            case 0:
                if (QiPaiSelfNum == 4)
                {
                    // For the self seat, the lone tile 12 is only reparented. It keeps the world
                    // position and rotation it had on the hand anchor, whereas the other seats set
                    // both.
                    MyShouPai[12].transform.parent = MySPParent.transform;
                }
                else
                {
                    for (int i = (QiPaiSelfNum - 1) * 4; i < (QiPaiSelfNum - 1) * 4 + 4; i++)
                    {
                        MyShouPai[i].transform.parent = MySPParent.transform;
                        // The self row runs along x at z = -25 with 2 units per slot: slot i sits
                        // at x = -12 + 2i, so tile 0 is at -12 and tile 12 at 12. No rotation is
                        // set for this seat.
                        MyShouPai[i].transform.position = new Vector3(-12 + i * 2f, 1.35f, -25);
                    }
                }
                break;
            case 1:
                // MyRotation is overwritten here with the lying rotation for the right row. On
                // every seat, the lone tile 12 lands exactly where the loop formula would put
                // index 12, at the far end of a 13-slot row spanning -12 to 12.
                MyRotation.eulerAngles = new Vector3(270f, 90f, 0);
                if (QiPaiRightNum == 4)
                {
                    RightShouPai[12].transform.parent = RightSPParent.transform;
                    RightShouPai[12].transform.position = new Vector3(25f, 1.35f, 12f);
                    RightShouPai[12].transform.rotation = MyRotation;
                }
                else
                {
                    for (int i = (QiPaiRightNum - 1) * 4; i < (QiPaiRightNum - 1) * 4 + 4; i++)
                    {
                        RightShouPai[i].transform.parent = RightSPParent.transform;
                        // The right row runs along z at x = 25 with z = -12 + 2i, so tile 5 lands
                        // at z = -2.
                        RightShouPai[i].transform.position = new Vector3(25f, 1.35f, -12 + i * 2f);
                        RightShouPai[i].transform.rotation = MyRotation;
                    }
                }
                break;
            case 2:
                MyRotation.eulerAngles = new Vector3(270f, 0f, 0f);
                if (QiPaiDmNum == 4)
                {
                    DmShouPai[12].transform.parent = DmSPParent.transform;
                    DmShouPai[12].transform.position = new Vector3(-12f, 1.35f, 25f);
                    DmShouPai[12].transform.rotation = MyRotation;
                }
                else
                {
                    for (int i = (QiPaiDmNum - 1) * 4; i < (QiPaiDmNum - 1) * 4 + 4; i++)
                    {
                        DmShouPai[i].transform.parent = DmSPParent.transform;
                        // The opposite row runs the other way along x at z = 25, with x = 12 - 2i:
                        // index 0 is at x = 12 and index 12 at x = -12.
                        DmShouPai[i].transform.position = new Vector3(12 - i * 2f, 1.35f, 25f);
                        DmShouPai[i].transform.rotation = MyRotation;
                    }
                }
                break;
            case 3:
                MyRotation.eulerAngles = new Vector3(270f, 270f, 0);
                if (QiPaiLeftNum == 4)
                {
                    LeftShouPai[12].transform.parent = LeftSPParent.transform;
                    LeftShouPai[12].transform.position = new Vector3(-25f, 1.35f, -12f);
                    LeftShouPai[12].transform.rotation = MyRotation;
                }
                else
                {
                    for (int i = (QiPaiLeftNum - 1) * 4; i < (QiPaiLeftNum - 1) * 4 + 4; i++)
                    {
                        LeftShouPai[i].transform.parent = LeftSPParent.transform;
                        // The left row runs along z at x = -25, reversed, with z = 12 - 2i.
                        LeftShouPai[i].transform.position = new Vector3(-25f, 1.35f, 12 - i * 2f);
                        LeftShouPai[i].transform.rotation = MyRotation;
                    }
                }
                break;
        }
    }
    #endregion

    #region 手牌处理

    #region 服务器下发出牌
    /// <summary>
    /// 服务器下发出牌
    /// </summary>
    /// <param name="outPos"></param>
    /// <param name="ShouPai"></param>
    /// <param name="direction"></param>
    /// <param name="outMjName"></param>
    /// <returns></returns>
    IEnumerator InsertMJ(Vector3 outPos, List<GameObject> ShouPai, DeskDircetion direction, string outMjName)
    {
        // This coroutine pauses, picks a random landing slot, records where the tile will go and
        // where the hand ends, and moves the tiles that must make room under the seat's move
        // parent. It then starts the hand clip; the motion itself is done later by MoveEndUpDate,
        // GuaMj, XieZai and Move*ShouPai, which read the fields set here. Only the right, opposite
        // and left seats are handled.
        yield return new WaitForSeconds(1f);//演示摸牌时间
        System.Random r = new System.Random();
        // insertIndex is uniform over 0 to Count-1. The seat list read below must hold at least
        // two tiles, since its last two entries are indexed.
        int insertIndex = r.Next(0, ShouPai.Count);
        AnimationState animationSpeed = null;
        AnimationState animationSpeed2 = null;
        // max and second_max are the row coordinates of the seat list's last tile and the one
        // before it. Comparing them shows whether the last tile sits at normal row spacing.
        float max;
        float second_max; ;
        switch (direction)
        {
            case DeskDircetion.右边:
                // The landing slot uses the same z = -12 + 2i layout as XiaPaiEvent, so
                // insertIndex 4 gives z = -4. The hand's end point starts directly outward at x =
                // 50, height 12.14, before the per-branch offsets are added.
                RightInsertPos = new Vector3(25f, 1.35f, -12f + insertIndex * 2f);
                RightHandEndPos = new Vector3(50f, 12.14f, -12f + insertIndex * 2f);
                // The list's last entry is kept as RightJustMj; this is the tile GuaMj and XieZai
                // later move.
                RightJustMj = RightShouPai[RightShouPai.Count - 1];
                max = RightJustMj.transform.position.z;
                second_max = RightShouPai[RightShouPai.Count - 2].transform.position.z;
                // Slots are 2 units apart, so a gap under 2.5 means the last tile is adjacent to
                // its neighbour. In that case no insert clip is chosen: the hand goes to the end
                // slot, every tile from OutRand onward is queued to slide one slot back (z - 2),
                // and the tidy clip plays at the faster speed.
                if (max - second_max < 2.5f)
                {
                    RightHand.transform.position = new Vector3(51.5f, 12.14f, -12f + (RightShouPai.Count - 1) * 2f);
                    // IndexOf gives each tile's position in ShouPai, which the slot test below
                    // uses. Matching tiles are parented under RightMoveParent so that moving that
                    // one parent moves them all together in MoveRightShouPai.
                    foreach (GameObject ob in ShouPai)
                    {
                        int index = ShouPai.IndexOf(ob);
                        if (index >= OutRand)
                        {
                            ob.transform.parent = RightMoveParent.transform;
                            RightMoveListSP.Add(ob);
                        }
                    }
                    // The end point is relative to RightMoveParent's current position, and nothing
                    // here resets that parent. Each shift is therefore measured from wherever the
                    // previous one stopped.
                    RightParentEndPos = new Vector3(RightMoveParent.transform.position.x, RightMoveParent.transform.position.y, RightMoveParent.transform.position.z - 2);
                    RightHand.animation.Play("right_tidycard03");
                    animationSpeed2 = RightHand.animation["right_tidycard03"];
                }
                else
                {
                    // Here the last tile is set apart from the row, so the hand starts 6.4 units
                    // before it along z. One of three insert clips is then chosen by where
                    // insertIndex falls relative to OutRand.
                    RightHand.transform.position = new Vector3(50f, 12.14f, RightJustMj.transform.position.z - 6.4f);
                    // When the indices are equal, no tiles are queued to shift. Only the hand end
                    // point is nudged by fixed offsets for the insertcard02 clip.
                    if (insertIndex == OutRand)
                    {
                        // Sex true selects the clip without the girl_ prefix; both variants fill
                        // the same speed handle.
                        if (RightPlayer.Sex)
                        {
                            RightHand.animation.Play("right_insertcard02");
                            animationSpeed = RightHand.animation["right_insertcard02"];
                        }
                        else
                        {
                            RightHand.animation.Play("girl_right_insertcard02");
                            animationSpeed = RightHand.animation["girl_right_insertcard02"];
                        }
                        RightHandEndPos.z -= 2.34f;
                        RightHandEndPos.y += 1.13f;
                        RightHandEndPos.x -= 0.3f;
                    }
                    else if (OutRand > insertIndex)
                    {
                        // insertIndex is below OutRand: tiles in [insertIndex, OutRand) move one
                        // slot up the row (z + 2). For example, insertIndex 2 with OutRand 5 moves
                        // tiles 2, 3 and 4.
                        foreach (GameObject ob in ShouPai)
                        {
                            int index = ShouPai.IndexOf(ob);
                            if (index < OutRand && index >= insertIndex)
                            {
                                ob.transform.parent = RightMoveParent.transform;
                                RightMoveListSP.Add(ob);

                            }
                        }
                        RightHandEndPos.z -= 5.1f;
                        RightParentEndPos = new Vector3(RightMoveParent.transform.position.x, RightMoveParent.transform.position.y, RightMoveParent.transform.position.z + 2);
                        if (RightPlayer.Sex)
                        {
                            RightHand.animation.Play("right_insertcard01");
                            animationSpeed2 = RightHand.animation["right_insertcard01"];
                        }
                        else
                        {
                            RightHand.animation.Play("girl_right_insertcard01");
                            animationSpeed2 = RightHand.animation["girl_right_insertcard01"];
                        }
                    }
                    else if (OutRand < insertIndex)
                    {
                        // insertIndex is above OutRand: tiles in [OutRand, insertIndex) move one
                        // slot down the row (z - 2). For example, OutRand 3 with insertIndex 7
                        // moves tiles 3 to 6.
                        foreach (GameObject ob in ShouPai)
                        {
                            int index = ShouPai.IndexOf(ob);
                            if (index >= OutRand && index < insertIndex)
                            {
                                ob.transform.parent = RightMoveParent.transform;
                                RightMoveListSP.Add(ob);

                            }
                        }
                        RightHandEndPos.z -= 8.75f;
                        RightHandEndPos.x += 0.4f;
                        RightHandEndPos.y += 0.61f;
                        RightParentEndPos = new Vector3(RightMoveParent.transform.position.x, RightMoveParent.transform.position.y, RightMoveParent.transform.position.z - 2); ;
                        if (RightPlayer.Sex)
                        {
                            RightHand.animation.Play("right_insertcard03");
                            animationSpeed = RightHand.animation["right_insertcard03"];
                        }
                        else
                        {
                            RightHand.animation.Play("girl_right_insertcard03");
                            animationSpeed = RightHand.animation["girl_right_insertcard03"];
                        }
                    }
                }
                break;
            case DeskDircetion.对面:
                // The opposite row is laid out as x = 12 - 2i, so the landing x falls as
                // insertIndex rises; insertIndex 4 gives x = 4, with the hand end out at z = 50.
                DmInsertPos = new Vector3(12 - insertIndex * 2f, 1.35f, 25f);
                DmHandEndPos = new Vector3(12 - insertIndex * 2f, 12.14f, 50f);
                DmJustMj = DmShouPai[DmShouPai.Count - 1];
                max = DmJustMj.transform.position.x;
                second_max = DmShouPai[DmShouPai.Count - 2].transform.position.x;
                // Because x decreases along this row, the gap is second_max - max. Under 2.5, the
                // same tidy path as the right seat runs, shifting tiles from OutRand onward by x +
                // 2, one slot toward index 0.
                if (second_max - max < 2.5f)
                {
                    DmHand.transform.position = new Vector3(12f - (DmShouPai.Count - 1) * 2f, 12.14f, 51.5f);
                    foreach (GameObject ob in ShouPai)
                    {
                        int index = ShouPai.IndexOf(ob);
                        if (index >= OutRand)
                        {
                            ob.transform.parent = DmMoveParent.transform;
                            DmMoveListSP.Add(ob);
                        }
                    }
                    DmParentEndPos = new Vector3(DmMoveParent.transform.position.x + 2, DmMoveParent.transform.position.y, DmMoveParent.transform.position.z);
                    DmHand.animation.Play("dm_tidycard03");
                    animationSpeed2 = DmHand.animation["dm_tidycard03"];
                }
                else if (OutRand == insertIndex)
                {
                    // Unlike the right seat, each branch here sets its own hand start point,
                    // offset in +x from the last tile (5.1, 7.8 or 5.1 units).
                    DmHand.transform.position = new Vector3(DmJustMj.transform.position.x + 5.1f, 12.14f, 50f);
                    if (DmPlayer.Sex)
                    {
                        DmHand.animation.Play("dm_insertcard02");
                        animationSpeed = DmHand.animation["dm_insertcard02"];
                    }
                    else
                    {
                        DmHand.animation.Play("girl_dm_insertcard02");
                        animationSpeed = DmHand.animation["girl_dm_insertcard02"];
                    }
                    DmHandEndPos.x += 2.34f;
                    DmHandEndPos.y += 1.13f;
                    DmHandEndPos.z -= 0.3f;
                }
                else if (insertIndex > OutRand)
                {
                    // insertIndex is above OutRand: tiles in [OutRand, insertIndex) shift by x +
                    // 2, one slot toward the start, and the insertcard03 clip plays at the slower
                    // speed.
                    DmHand.transform.position = new Vector3(DmJustMj.transform.position.x + 7.8f, 12.14f, 50f);
                    foreach (GameObject ob in ShouPai)
                    {
                        int index = ShouPai.IndexOf(ob);
                        if (index >= OutRand && index < insertIndex)
                        {
                            ob.transform.parent = DmMoveParent.transform;
                            DmMoveListSP.Add(ob);

                        }
                    }
                    DmHandEndPos.x += 8.55f;
                    DmParentEndPos = new Vector3(DmMoveParent.transform.position.x + 2, DmMoveParent.transform.position.y, DmMoveParent.transform.position.z);
                    if (DmPlayer.Sex)
                    {
                        DmHand.animation.Play("dm_insertcard03");
                        animationSpeed = DmHand.animation["dm_insertcard03"];
                    }
                    else
                    {
                        DmHand.animation.Play("girl_dm_insertcard03");
                        animationSpeed = DmHand.animation["girl_dm_insertcard03"];
                    }
                }
                else if (insertIndex < OutRand)
                {
                    // insertIndex is below OutRand: tiles in [insertIndex, OutRand) shift by x -
                    // 2, one slot toward the end, and the insertcard01 clip plays at the faster
                    // speed.
                    DmHand.transform.position = new Vector3(DmJustMj.transform.position.x + 5.1f, 12.14f, 50f);
                    foreach (GameObject ob in ShouPai)
                    {
                        int index = ShouPai.IndexOf(ob);
                        if (index >= insertIndex && index < OutRand)
                        {
                            ob.transform.parent = DmMoveParent.transform;
                            DmMoveListSP.Add(ob);

                        }
                    }
                    DmHandEndPos.x += 5.7f;
                    DmParentEndPos = new Vector3(DmMoveParent.transform.position.x - 2, DmMoveParent.transform.position.y, DmMoveParent.transform.position.z);
                    if (DmPlayer.Sex)
                    {
                        DmHand.animation.Play("dm_insertcard01");
                        animationSpeed2 = DmHand.animation["dm_insertcard01"];
                    }
                    else
                    {
                        DmHand.animation.Play("girl_dm_insertcard01");
                        animationSpeed2 = DmHand.animation["girl_dm_insertcard01"];
                    }
                }
                break;
            case DeskDircetion.左边:
                // The left row is z = 12 - 2i, so insertIndex 4 gives z = 4, with the hand end out
                // at x = -50.
                LeftInsertPos = new Vector3(-25f, 1.35f, 12f - insertIndex * 2f);
                LeftHandEndPos = new Vector3(-50f, 12.14f, 12f - insertIndex * 2f);
                LeftJustMj = LeftShouPai[LeftShouPai.Count - 1];
                max = LeftJustMj.transform.position.z;
                second_max = LeftShouPai[LeftShouPai.Count - 2].transform.position.z;
                // As on the opposite seat, z falls along this row, so the gap test subtracts the
                // last tile's coordinate from the one before. The tidy shift here is z + 2.
                if (second_max - max < 2.5f)
                {
                    LeftHand.transform.position = new Vector3(-51.5f, 12.14f, 12f - (LeftShouPai.Count - 1) * 2f);
                    foreach (GameObject ob in ShouPai)
                    {
                        int index = ShouPai.IndexOf(ob);
                        if (index >= OutRand)
                        {
                            ob.transform.parent = LeftMoveParent.transform;
                            LeftMoveListSP.Add(ob);
                        }
                    }
                    LeftParentEndPos = new Vector3(LeftMoveParent.transform.position.x, LeftMoveParent.transform.position.y, LeftMoveParent.transform.position.z + 2);
                    LeftHand.animation.Play("left_tidycard03");
                    animationSpeed2 = LeftHand.animation["left_tidycard03"];
                }
                else
                {
                    // The hand starts 6.4 units past the last tile in +z, mirroring the right
                    // seat's -6.4. The end-point offsets in the first two branches are the right
                    // seat's with the z and x signs flipped.
                    LeftHand.transform.position = new Vector3(-50f, 12.14f, LeftJustMj.transform.position.z + 6.4f);
                    if (insertIndex == OutRand)
                    {
                        if (LeftPlayer.Sex)
                        {
                            LeftHand.animation.Play("left_insertcard02");
                            animationSpeed = LeftHand.animation["left_insertcard02"];
                        }
                        else
                        {
                            LeftHand.animation.Play("girl_left_insertcard02");
                            animationSpeed = LeftHand.animation["girl_left_insertcard02"];
                        }
                        LeftHandEndPos.z += 2.34f;
                        LeftHandEndPos.y += 1.13f;
                        LeftHandEndPos.x += 0.3f;
                    }
                    else if (insertIndex < OutRand)
                    {
                        foreach (GameObject ob in ShouPai)
                        {
                            int index = ShouPai.IndexOf(ob);
                            // insertIndex is below OutRand: tiles in [insertIndex, OutRand) shift
                            // by z - 2, one slot toward the end of this reversed row.
                            if (index < OutRand && index >= insertIndex)
                            {
                                ob.transform.parent = LeftMoveParent.transform;
                                LeftMoveListSP.Add(ob);

                            }
                        }
                        LeftHandEndPos.z += 5.1f;
                        LeftParentEndPos = new Vector3(LeftMoveParent.transform.position.x, LeftMoveParent.transform.position.y, LeftMoveParent.transform.position.z - 2);
                        if (LeftPlayer.Sex)
                        {
                            LeftHand.animation.Play("left_insertcard01");
                            animationSpeed2 = LeftHand.animation["left_insertcard01"];
                        }
                        else
                        {
                            LeftHand.animation.Play("girl_left_insertcard01");
                            animationSpeed2 = LeftHand.animation["girl_left_insertcard01"];
                        }
                    }
                    else if (OutRand < insertIndex)
                    {
                        foreach (GameObject ob in ShouPai)
                        {
                            int index = ShouPai.IndexOf(ob);
                            // insertIndex is above OutRand: tiles in [OutRand, insertIndex) shift
                            // by z + 2, one slot toward the start.
                            if (index >= OutRand && index < insertIndex)
                            {
                                ob.transform.parent = LeftMoveParent.transform;
                                LeftMoveListSP.Add(ob);
                            }
                        }
                        LeftHandEndPos.z += 8.75f;
                        LeftParentEndPos = new Vector3(LeftMoveParent.transform.position.x, LeftMoveParent.transform.position.y, LeftMoveParent.transform.position.z + 2);
                        if (LeftPlayer.Sex)
                        {
                            LeftHand.animation.Play("left_insertcard03");
                            animationSpeed = LeftHand.animation["left_insertcard03"];
                        }
                        else
                        {
                            LeftHand.animation.Play("girl_left_insertcard03");
                            animationSpeed = LeftHand.animation["girl_left_insertcard03"];
                        }
                    }
                }
                break;
        }
        // The insertcard02 and insertcard03 clips run at 1.2, while the tidy and insertcard01
        // clips run at 2.5. Each path sets only one of the two handles, and for the self seat both
        // stay null, so no clip speed changes.
        if (animationSpeed != null)
        {
            animationSpeed.speed = 1.2f;
        }
        if (animationSpeed2 != null)
        {
            animationSpeed2.speed = 2.5f;
        }
    }
    #endregion



    #region 根据AI提示进行插牌
    /// <summary>
    /// 根据AI提示进行插牌
    /// </summary>
    /// <param name="type"></param>
    public void GuaMj(int type)
    {
        // type encodes seat and anchor together: 1-3 right, 4-6 opposite, 7-9 left, each triple
        // mapping to "insertcard01" to "insertcard03". Other values do nothing. The seat's *JustMj
        // tile set by InsertMJ is snapped onto the anchor so it moves with the insert clip.
        switch (type)
        {
            case 1:
                RightJustMj.transform.parent = RightHandParent["insertcard01"].transform;
                RightJustMj.transform.localPosition = new Vector3(0, 0, 0);
                break;
            case 2:
                RightJustMj.transform.parent = RightHandParent["insertcard02"].transform;
                RightJustMj.transform.localPosition = new Vector3(0, 0, 0);
                break;
            case 3:
                RightJustMj.transform.parent = RightHandParent["insertcard03"].transform;
                RightJustMj.transform.localPosition = new Vector3(0, 0, 0);
                break;
            case 4:
                DmJustMj.transform.parent = DmHandParent["insertcard01"].transform;
                DmJustMj.transform.localPosition = new Vector3(0, 0, 0);
                break;
            case 5:
                DmJustMj.transform.parent = DmHandParent["insertcard02"].transform;
                DmJustMj.transform.localPosition = new Vector3(0, 0, 0);
                break;
            case 6:
                DmJustMj.transform.parent = DmHandParent["insertcard03"].transform;
                DmJustMj.transform.localPosition = new Vector3(0, 0, 0);
                break;
            case 7:
                LeftJustMj.transform.parent = LeftHandParent["insertcard01"].transform;
                LeftJustMj.transform.localPosition = new Vector3(0, 0, 0);
                break;
            case 8:
                LeftJustMj.transform.parent = LeftHandParent["insertcard02"].transform;
                LeftJustMj.transform.localPosition = new Vector3(0, 0, 0);
                break;
            case 9:
                LeftJustMj.transform.parent = LeftHandParent["insertcard03"].transform;
                LeftJustMj.transform.localPosition = new Vector3(0, 0, 0);
                break;
        }
    }
    #endregion

    #region 摸牌后，以四人麻将方式和手牌进行合牌
    /// <summary>
    /// 摸牌后，以四人麻将方式和手牌进行合牌
    /// </summary>
    /// <param name="type">1右边2对面3左边</param>
    public void XieZai(int type)
    {
        // This places the seat's *JustMj tile into its row at the *InsertPos stored by InsertMJ,
        // with the row's lying rotation. type 1-3 has to name the same seat InsertMJ ran for.
        switch (type)
        {
            case 1:
                RightJustMj.transform.parent = RightSPParent.transform;
                RightJustMj.transform.position = RightInsertPos;
                // An x of -90 gives the same orientation as the 270 used for the right row in
                // XiaPaiEvent, so the inserted tile matches its neighbours.
                RightRotation.eulerAngles = new Vector3(-90, 90f, 0);
                RightJustMj.transform.rotation = RightRotation;
                break;
            case 2:
                DmJustMj.transform.parent = DmSPParent.transform;
                DmJustMj.transform.position = DmInsertPos;
                DmRotation.eulerAngles = new Vector3(270f, 0, 0);
                DmJustMj.transform.rotation = DmRotation;
                break;
            case 3:
                LeftJustMj.transform.parent = LeftSPParent.transform;
                LeftJustMj.transform.position = LeftInsertPos;
                LeftRotation.eulerAngles = new Vector3(-90, 270f, 0);
                LeftJustMj.transform.rotation = LeftRotation;
                break;
        }
    }
    #endregion

    /// <summary>
    /// This is the per-frame step for the right seat's shift. It eases RightMoveParent toward
    /// RightParentEndPos; on arrival, it gives the queued tiles back to the row, clears
    /// IsMoveRightShouPai, and starts the redraw.
    /// </summary>
    void MoveRightShouPai()
    {
        // An empty queue, as after an equal-index insert or a finished shift, clears the flag at
        // once and starts no redraw.
        if (RightMoveListSP.Count <= 0)
        {
            IsMoveRightShouPai = false;
            return;
        }
        // A Lerp factor of deltaTime * 8 covers a fixed fraction of the remaining distance each
        // frame, about 13% at 60 fps. The parent therefore eases in and never quite reaches the
        // end point, which is why the threshold test below is needed.
        RightMoveParent.transform.position = Vector3.Lerp(RightMoveParent.transform.position, RightParentEndPos, Time.deltaTime * 8.0f);
        // A sqrMagnitude under 0.001 means the parent is within about 0.03 units. It is not
        // snapped to the exact end point.
        if ((RightMoveParent.transform.position - RightParentEndPos).sqrMagnitude < 0.001f)
        {
            IsMoveRightShouPai = false;
            try
            {
                // Setting transform.parent keeps each tile's world position, so the tiles stay at
                // their shifted slots once back under RightSPParent. An exception here is only
                // logged, and the list is cleared either way.
                RightMoveListSP.ForEach(item => { item.transform.parent = RightSPParent.transform; });
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(("==手牌移动在update中运行==111===" + e));
            }
            RightMoveListSP.Clear();
            // The redraw starts after 0.5 s, compared with 0.7 s when the hand finishes and no
            // shift is queued.
            StartCoroutine(DrawRightShouPai(0.5f));
        }
    }
    /// <summary>
    /// This runs the same steps as MoveRightShouPai, using the opposite seat's queue, move parent,
    /// end point and flag.
    /// </summary>
    void MoveDmShouPai()
    {
        if (DmMoveListSP.Count <= 0)
        {
            IsMoveDmShouPai = false;
            return;
        }
        DmMoveParent.transform.position = Vector3.Lerp(DmMoveParent.transform.position, DmParentEndPos, Time.deltaTime * 8.0f);
        if ((DmMoveParent.transform.position - DmParentEndPos).sqrMagnitude < 0.001f)
        {
            IsMoveDmShouPai = false;
            try
            {
                DmMoveListSP.ForEach(item => { item.transform.parent = DmSPParent.transform; });
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(("==手牌移动在update中运行==222===" + e));
            }
            DmMoveListSP.Clear();
            StartCoroutine(DrawDmShouPai(0.5f));
        }
    }
    /// <summary>
    /// This runs the same steps as MoveRightShouPai, using the left seat's queue, move parent, end
    /// point and flag.
    /// </summary>
    void MoveLeftShouPai()
    {
        if (LeftMoveListSP.Count <= 0)
        {
            IsMoveLeftShouPai = false;
            return;
        }
        LeftMoveParent.transform.position = Vector3.Lerp(LeftMoveParent.transform.position, LeftParentEndPos, Time.deltaTime * 8.0f);
        if ((LeftMoveParent.transform.position - LeftParentEndPos).sqrMagnitude < 0.001f)
        {
            IsMoveLeftShouPai = false;
            try
            {
                LeftMoveListSP.ForEach(item => { item.transform.parent = LeftSPParent.transform; });
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(("==手牌移动在update中运行==333===" + e));
            }
            LeftMoveListSP.Clear();
            StartCoroutine(DrawLeftShouPai(0.5f));
        }
    }
    /// <summary>
    /// 移动到结束点
    /// </summary>
    /// <param name="type"></param>
    public void MoveEnd(int type)
    {
        // This only raises a per-seat flag (1 right, 2 opposite, 3 left); the hand actually moves
        // in MoveEndUpDate. Other values do nothing.
        switch (type)
        {
            case 1:
                MoveRightHand = true;
                break;
            case 2:
                MoveDmHand = true;
                break;
            case 3:
                MoveLeftHand = true;
                break;
        }
    }
    /// <summary>
    /// This is the per-frame hand motion. The else-if chain moves one hand per call, in priority
    /// right, opposite, left, so a later seat's hand waits until the earlier flagged ones have
    /// arrived.
    /// </summary>
    void MoveEndUpDate()
    {
        if (MoveRightHand)
        {
            // A factor of 10 eases faster than the tile shift's 8, and arrival counts at within
            // 0.1 units (sqrMagnitude 0.01).
            RightHand.transform.position = Vector3.Lerp(RightHand.transform.position, RightHandEndPos, Time.deltaTime * 10f);
            if ((RightHand.transform.position - RightHandEndPos).sqrMagnitude < 0.01f)
            {
                MoveRightHand = false;
                // If tiles are still queued, the redraw is left to MoveRightShouPai when that
                // shift ends; otherwise it starts here after 0.7 s. The other two seats follow the
                // same rule.
                if (RightMoveListSP.Count <= 0)
                    StartCoroutine(DrawRightShouPai(0.7f));
            }
        }
        else if (MoveDmHand)
        {
            DmHand.transform.position = Vector3.Lerp(DmHand.transform.position, DmHandEndPos, Time.deltaTime * 10f);
            if ((DmHand.transform.position - DmHandEndPos).sqrMagnitude < 0.01f)
            {
                MoveDmHand = false;
                if (DmMoveListSP.Count <= 0)
                    StartCoroutine(DrawDmShouPai(0.7f));
            }
        }
        else if (MoveLeftHand)
        {
            LeftHand.transform.position = Vector3.Lerp(LeftHand.transform.position, LeftHandEndPos, Time.deltaTime * 10f);
            if ((LeftHand.transform.position - LeftHandEndPos).sqrMagnitude < 0.01f)
            {
                MoveLeftHand = false;
                if (LeftMoveListSP.Count <= 0)
                    StartCoroutine(DrawLeftShouPai(0.7f));
            }
        }
    }
    #endregion

    #region 碰牌和杠牌
    /// <summary>
    /// This meld coroutine records the meld tiles, their world positions, the seat, LanPaiPos and
    /// LanPaiType into shared LanPai* fields that LanPaiGuaZai reads later. It then places the
    /// seat's hand beside the existing melds and plays its "pair" clip. These fields hold one meld
    /// at a time, so a later call overwrites them.
    /// </summary>
    IEnumerator HandLanPai(DeskDircetion dir, List<GameObject> mjObjectList, int lanPaiPos, int lanpaiType)
    {
        yield return new WaitForSeconds(0.4f);
        // New lists are built instead of clearing the old ones, so a reference to a previous list
        // keeps its contents. The tile objects themselves are shared with mjObjectList.
        LanPaiMjVet3 = new List<Vector3>();
        mjObjectList.ForEach(item => { LanPaiMjVet3.Add(item.transform.position); });
        LanPaiMjList = new List<GameObject>();
        LanPaiMjList.AddRange(mjObjectList);
        LanPaiDirection = dir;
        LanPaiPos = lanPaiPos;
        LanPaiType = lanpaiType;
        GameObject outHandObject = null;
        switch (dir)
        {
            case DeskDircetion.当前:
                outHandObject = SelfHand;
                // A non-zero lanpaiType puts the hand 2 units further along (9.95 versus 7.95).
                // For the self seat with MyLanPaiLength 6 and type 0, x = -6 + 7.95 = 1.95. Every
                // seat applies the same offsets along its own axis and sign.
                if (lanpaiType != 0)
                {
                    outHandObject.transform.position = new Vector3(-MyLanPaiLength + 9.95f, 12.5f, -50);
                }
                else
                {
                    outHandObject.transform.position = new Vector3(-MyLanPaiLength + 7.95f, 12.5f, -50);
                }
                break;
            case DeskDircetion.右边:
                outHandObject = RightHand;
                if (lanpaiType != 0)
                {
                    outHandObject.transform.position = new Vector3(50, 12.5f, -RightLanPaiLength + 9.95f);
                }
                else
                {
                    outHandObject.transform.position = new Vector3(50, 12.5f, -RightLanPaiLength + 7.95f);
                }
                break;
            case DeskDircetion.对面:
                outHandObject = DmHand;
                if (lanpaiType != 0)
                {
                    outHandObject.transform.position = new Vector3(DmLanPaiLength - 9.95f, 12.5f, 50);
                }
                else
                {
                    outHandObject.transform.position = new Vector3(DmLanPaiLength - 7.95f, 12.5f, 50);
                }
                break;
            case DeskDircetion.左边:
                outHandObject = LeftHand;
                if (lanpaiType != 0)
                {
                    outHandObject.transform.position = new Vector3(-50, 12.5f, LeftLanPaiLength - 9.95f);
                }
                else
                {
                    outHandObject.transform.position = new Vector3(-50, 12.5f, LeftLanPaiLength - 7.95f);
                }
                break;
        }
        // The tiles are switched on 0.3 s into the clip, and then the cue sound plays. Attaching
        // them to the hand is left to LanPaiGuaZai.
        outHandObject.animation.Play("pair");
        yield return new WaitForSeconds(0.3f);
        mjObjectList.ForEach(item => { item.active = true; });
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["chipenggangdaopai"]);
    }
    /// <summary>
    /// 碰杠牌挂载进程
    /// </summary>
    public void LanPaiGuaZai()
    {
        // Each stored meld tile is attached to a slot anchor on the seat's hand, and then
        // DelayLanPaiXieZai is started. This relies on HandLanPai having filled LanPaiMjList,
        // LanPaiDirection, LanPaiPos and LanPaiType.
        Transform parnet = null;
        int pairPos = LanPaiPos;
        // pairPos swaps 0 and 1 and passes any other LanPaiPos through unchanged, so LanPaiPos 0
        // uses the "pair1_" anchors and 1 uses "pair0_".
        if (LanPaiPos == 0)
        {
            pairPos = 1;
        }
        if (LanPaiPos == 1)
        {
            pairPos = 0;
        }
        // index counts down 2, 1, 0 as tiles are placed, so in the pair path the first three tiles
        // fill the anchors in reverse order. For example, LanPaiPos 0 with four tiles gives
        // pair1_2, pair1_1, pair1_0 and then pair1_3.
        int index = 2;
        for (int i = 0; i < LanPaiMjList.Count; i++)
        {
            if (LanPaiType == 0 || LanPaiType == 1)//碰,杠，补杠
			{
                switch (LanPaiDirection)
                {
                    case DeskDircetion.当前:
                        // The fourth tile uses anchor _3 no matter what index holds; by then index
                        // would be -1.
                        if (i == 3)
                        {
                            parnet = SelfHandParent["pair" + pairPos + "_" + 3].transform;
                        }
                        else
                        {
                            parnet = SelfHandParent["pair" + pairPos + "_" + index].transform;
                        }
                        break;
                    case DeskDircetion.右边:
                        if (i == 3)
                        {
                            parnet = RightHandParent["pair" + pairPos + "_" + 3].transform;
                        }
                        else
                        {
                            parnet = RightHandParent["pair" + pairPos + "_" + index].transform;
                        }
                        break;
                    case DeskDircetion.对面:
                        if (i == 3)
                        {
                            parnet = DmHandParent["pair" + pairPos + "_" + 3].transform;
                        }
                        else
                        {
                            parnet = DmHandParent["pair" + pairPos + "_" + index].transform;
                        }
                        break;
                    case DeskDircetion.左边:
                        if (i == 3)
                        {
                            parnet = LeftHandParent["pair" + pairPos + "_" + 3].transform;
                        }
                        else
                        {
                            parnet = LeftHandParent["pair" + pairPos + "_" + index].transform;
                        }
                        break;
                }
            }
            else if (LanPaiType == 2 || LanPaiType == 3)//暗杠
            {
                // Types 2 and 3 use the "gang1_" anchors in list order, gang1_0 to gang1_3, and
                // set each anchor's rotation. The tile's own local rotation is reset to identity
                // below.
                switch (LanPaiDirection)
                {
                    case DeskDircetion.当前:
                        parnet = SelfHandParent["gang1_" + i].transform;
                        break;
                    case DeskDircetion.右边:
                        parnet = RightHandParent["gang1_" + i].transform;
                        break;
                    case DeskDircetion.对面:
                        parnet = DmHandParent["gang1_" + i].transform;
                        break;
                    case DeskDircetion.左边:
                        parnet = LeftHandParent["gang1_" + i].transform;
                        break;
                }
                // Type 3 turns each anchor to (0,0,180), the same face-down rotation GuaPaiEvent
                // uses.
                if (LanPaiType == 3)//明杠
                {
                    MyRotation.eulerAngles = new Vector3(0, 0, 180f);
                    parnet.localRotation = MyRotation;
                }
                else if (LanPaiType == 2)//暗杠0
                {
                    // For type 2 on the seat whose enum value is 0, the outer tiles 0 and 3 get
                    // rotation 0 and the inner two get 180. Every other seat gets rotation 0 for
                    // all its tiles.
                    if ((int)LanPaiDirection == 0)
                    {
                        if (i == 0 || i == 3)
                        {
                            MyRotation.eulerAngles = new Vector3(0, 0, 0);
                        }
                        else
                        {
                            MyRotation.eulerAngles = new Vector3(0, 0, 180f);
                        }
                    }else{
                        MyRotation.eulerAngles = new Vector3(0, 0, 0);
                    }
                    parnet.localRotation = MyRotation;
                }
            }
            // The tile is reparented first, so the zero position and identity rotation that follow
            // are relative to the new anchor. Each tile thus takes the anchor's exact pose, with
            // all orientation coming from the anchor.
            LanPaiMjList[i].transform.parent = parnet;
            index--;
            LanPaiMjList[i].transform.localPosition = Vector3.zero;
            LanPaiMjList[i].transform.localRotation = Quaternion.identity;
        }
        // Clearing IsXieZaiLanPai ends this attach step, and DelayLanPaiXieZai carries out the
        // next stage.
        IsXieZaiLanPai = false;
        StartCoroutine(DelayLanPaiXieZai());
    }

    #endregion
}
