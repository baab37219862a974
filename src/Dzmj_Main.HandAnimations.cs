/*
 * Drives the 3D hand animations that move tiles on a four-seat mahjong table: discarding, showing
 * melds, adding a fourth tile to a meld, and putting out flower tiles. Each animation method picks
 * the seat's hand model by DeskDircetion and places the hand relative to the tile. It then
 * reparents the tile under a named slot in the hand rig so the tile follows the clip, and stores
 * the seat and tile in shared fields. A matching public XieZai method later reads those fields and
 * reparents the tile onto a table group at its final position. For discards and shown melds, a
 * delayed coroutine does the same placement if that has not happened within a set time.
 * MoveEndUpDate is a per-frame step that eases one side hand toward its end position and then
 * starts drawing that seat's hand tiles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

/// <summary>
/// 广东麻将
/// </summary>
public partial class Dzmj_Main : GameParent
{
    /// <summary>
    /// 在update方法里面判断是否有牌需要进行二次移动
    /// </summary>
    void MoveEndUpDate()
    {
        // Only one hand moves per call because of the else-if chain: the right hand has priority,
        // then DmHand, then LeftHand. The seat's own hand is never moved here.
        if (MoveRightHand)
        {
            // Lerp with t = deltaTime*10 closes a fixed fraction of the remaining gap each frame,
            // about 1/6 at 60 fps, so the hand slows as it nears the end point and never lands
            // exactly on it.
            RightHand.transform.position = Vector3.Lerp(RightHand.transform.position, RightHandEndPos, Time.deltaTime * 10);
            // A squared distance below 0.01 means the hand is within 0.1 units; it is left there
            // rather than snapped to the end position.
            if ((RightHand.transform.position - RightHandEndPos).sqrMagnitude < 0.01f)
            {
                MoveRightHand = false;
                // The draw coroutine starts only when RightMoveListSP is empty; otherwise the move
                // flag is still cleared and nothing is drawn.
                if (RightMoveListSP.Count <= 0)
                {
                    StartCoroutine(DrawRightShouPai(0.7f));
                }
            }
        }
        else if (MoveDmHand)
        {
            DmHand.transform.position = Vector3.Lerp(DmHand.transform.position, DmHandEndPos, Time.deltaTime * 10);
            if ((DmHand.transform.position - DmHandEndPos).sqrMagnitude < 0.01f)
            {
                MoveDmHand = false;
                // Same rule as the right hand: drawing starts only when DmMoveListSP is empty.
                if (DmMoveListSP.Count <= 0)
                {
                    StartCoroutine(DrawDmShouPai(0.7f));
                }
            }
        }
        else if (MoveLeftHand)
        {
            LeftHand.transform.position = Vector3.Lerp(LeftHand.transform.position, LeftHandEndPos, Time.deltaTime * 10);
            if ((LeftHand.transform.position - LeftHandEndPos).sqrMagnitude < 0.01f)
            {
                MoveLeftHand = false;
                // Same rule again, checked against LeftMoveListSP.
                if (LeftMoveListSP.Count <= 0)
                {
                    StartCoroutine(DrawLeftShouPai(0.7f));
                }
            }
        }
    }

    /// <summary>
    /// 亮牌动画
    /// </summary>
    /// <returns></returns>
    IEnumerator HandLanPai(DeskDircetion dir, List<GameObject> mjObjectList, int lanPaiPos,int lanpaiType)
    {
        // The recorded fields below are shared with LanPaiGuaZai and LanPaiXieZai, so they only
        // ever describe the most recent meld.
        yield return new WaitForSeconds(0.4f);
        //记录原始牌的位置
        LanPaiMjVet3 = new List<Vector3>();
        // World positions are captured in the same order as the tiles, so LanPaiXieZai can pair
        // each tile with its start position by index.
        mjObjectList.ForEach(item => { LanPaiMjVet3.Add(item.transform.position); });
        //记录原始牌实体
        LanPaiMjList = new List<GameObject>();
        // A new list is filled here, so later changes to the caller's list do not change which
        // tiles get attached.
        LanPaiMjList.AddRange(mjObjectList);
        //记录亮牌的位置
        LanPaiDirection = dir;
        LanPaiPos = lanPaiPos;
        LanPaiType = lanpaiType;
        GameObject outHandObject = null;
        // Each seat uses its own LanPaiLength on the axis its meld row runs along, with a fixed 50
        // on the other axis. Type 0 puts the hand 2 units further along the row than other types.
        // For example, MyLanPaiLength 20 gives x = -12.05 for type 0 and -10.05 otherwise.
        switch (dir)
        {
            case DeskDircetion.当前:
                outHandObject = SelfHand;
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
        //播放动画
        outHandObject.animation.Play("pair");
        yield return new WaitForSeconds(0.3f);
        mjObjectList.ForEach(item => { item.SetActive(true); });
        //播放音效
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["chipenggangdaopai"]);
    }

    /// <summary>
    /// 亮牌挂载
    /// </summary>
    public void LanPaiGuaZai()
    {
        Transform parent = null;//亮牌的父控件
        //把原始亮牌的牌隐藏
        int OrigPos = LanPaiPos;
        // LanPaiPos 0 and 1 are swapped to pick the slot group (0 uses group 1, 1 uses group 0);
        // any other value is used unchanged as the group number.
        if (LanPaiPos == 0)
        {
            OrigPos = 1;
        }
        if (LanPaiPos == 1)//如果是坐在左边 就是亮中间的牌
        {
            OrigPos = 0;
        }
        // For types 0 and 1, pairIndex counts down from 2, so tiles 0, 1, 2 go to pairN_2,
        // pairN_1, pairN_0 (reversed) and a fourth tile (i == 3) goes to pairN_3. Types 2 and 3
        // use gang1_0 to gang1_3 in order, whatever LanPaiPos is.
        int pairIndex = 2;
        for(int i =0;i< LanPaiMjList.Count;i++)
        {
            switch (LanPaiDirection)
            {
                case DeskDircetion.当前:
                    if (LanPaiType == 0 || LanPaiType == 1)
                    {
                        if (i == 3)
                            parent = SelfHandParent["pair" + OrigPos + "_" + 3].transform;
                        else
                            parent = SelfHandParent["pair" + OrigPos + "_" + pairIndex].transform;
                    }
                    else if (LanPaiType == 2 || LanPaiType == 3)
                    {
                        parent = SelfHandParent["gang" + 1 + "_" + i].transform;
                    }
                    break;
                case DeskDircetion.右边:
                    if (LanPaiType == 0 || LanPaiType == 1)
                    {
                        if (i == 3)
                            parent = RightHandParent["pair" + OrigPos + "_" + 3].transform;
                        else
                            parent = RightHandParent["pair" + OrigPos + "_" + pairIndex].transform;
                    }
                    else if (LanPaiType == 2 || LanPaiType == 3)
                    {
                        parent = RightHandParent["gang" + 1 + "_" + i].transform;
                    }
                    break;
                case DeskDircetion.对面:
                    if (LanPaiType == 0 || LanPaiType == 1)
                    {
                        if (i == 3)
                            parent = DmHandParent["pair" + OrigPos + "_" + 3].transform;
                        else
                            parent = DmHandParent["pair" + OrigPos + "_" + pairIndex].transform;
                    }
                    else if (LanPaiType == 2 || LanPaiType == 3)
                    {
                        parent = DmHandParent["gang" + 1 + "_" + i].transform;
                    }
                    break;
                case DeskDircetion.左边:
                    if (LanPaiType == 0 || LanPaiType == 1)
                    {
                        if (i == 3)
                            parent = LeftHandParent["pair" + OrigPos + "_" + 3].transform;
                        else
                            parent = LeftHandParent["pair" + OrigPos + "_" + pairIndex].transform;
                    }
                    else if (LanPaiType == 2 || LanPaiType == 3)
                    {
                        parent = LeftHandParent["gang" + 1 + "_" + i].transform;
                    }
                    break;
            }
            // The rotation is set on the slot, and the tile's local rotation is reset to identity
            // below, so the tile takes on the slot's orientation. Type 3 flips every slot 180°
            // about z. Type 2 flips only the middle two slots for 当前 and sets every slot upright
            // for the other seats. Types 0 and 1 leave each slot's rotation as it was.
            if (LanPaiType == 3)
            {
                MyRotation.eulerAngles = new Vector3(0, 0, 180);
                parent.localRotation = MyRotation;
            }
            else if (LanPaiType == 2)
            {
                if (LanPaiDirection == DeskDircetion.当前)
                {
                    if (i == 0 || i == 3)
                    {
                        MyRotation.eulerAngles = new Vector3(0, 0, 0);
                    }
                    else
                    {
                        MyRotation.eulerAngles = new Vector3(0, 0, 180);
                    }
                }
                else
                {
                    MyRotation.eulerAngles = new Vector3(0, 0, 0);
                }
                parent.localRotation = MyRotation;
            }
            LanPaiMjList[i].transform.parent = parent;
            pairIndex--;
            // Zeroing local position and rotation snaps the tile exactly onto its slot, so it
            // moves with the hand clip from here on.
            LanPaiMjList[i].transform.localPosition = Vector3.zero;
            LanPaiMjList[i].transform.localRotation = Quaternion.identity;
        }
        // The flag is cleared before the fallback starts, so DelayLanPaiXieZai places the tiles
        // after 1.5 s unless LanPaiXieZai has run first and set the flag.
        IsXieZaiLanPai = false;
        StartCoroutine(DelayLanPaiXieZai());
    }

    /// <summary>
    /// Detaches the meld tiles from the hand rig and puts each on the seat's meld group at its
    /// recorded starting position, shifted 5.2 units along that seat's row (+x for 当前, +z for 右边,
    /// -x for 对面, -z for 左边). It relies on LanPaiMjList and LanPaiMjVet3 having been filled
    /// together by HandLanPai with matching indices. Setting IsXieZaiLanPai first makes a pending
    /// fallback skip. Rotation is not touched, so each tile keeps the world orientation it had on
    /// the slot.
    /// </summary>
    public void LanPaiXieZai()
    {
        IsXieZaiLanPai = true;
        for (int i = 0; i < LanPaiMjList.Count; i++)
        {
            switch (LanPaiDirection)
            {
                case DeskDircetion.当前:
                    LanPaiMjList[i].transform.parent = MyLanPaiParent.transform;
                    LanPaiMjList[i].transform.position = new Vector3(LanPaiMjVet3[i].x + 5.2f, LanPaiMjVet3[i].y, LanPaiMjVet3[i].z);
                    break;
                case DeskDircetion.右边:
                    LanPaiMjList[i].transform.parent = RightLanPaiParent.transform;
                    LanPaiMjList[i].transform.position = new Vector3(LanPaiMjVet3[i].x, LanPaiMjVet3[i].y, LanPaiMjVet3[i].z + 5.2f);
                    break;
                case DeskDircetion.对面:
                    LanPaiMjList[i].transform.parent = DmLanPaiParent.transform;
                    LanPaiMjList[i].transform.position = new Vector3(LanPaiMjVet3[i].x - 5.2f, LanPaiMjVet3[i].y, LanPaiMjVet3[i].z);
                    break;
                case DeskDircetion.左边:
                    LanPaiMjList[i].transform.parent = LeftLanPaiParent.transform;
                    LanPaiMjList[i].transform.position = new Vector3(LanPaiMjVet3[i].x, LanPaiMjVet3[i].y, LanPaiMjVet3[i].z - 5.2f);
                    break;
            }
        }
    }

    /// <summary>
    /// Fallback for meld placement: after 1.5 s it places the tiles only if LanPaiXieZai has not
    /// run since LanPaiGuaZai cleared the flag.
    /// </summary>
    IEnumerator DelayLanPaiXieZai()
    {
        yield return new WaitForSeconds(1.5f);
        if (!IsXieZaiLanPai)
        {
            LanPaiXieZai();
        }
    }

    /// <summary>
    /// 检 杠牌
    /// </summary>
    /// <param name="gangObject"></param>
    /// <param name="direction"></param>
    /// <returns></returns>
    IEnumerator JianGangHand(GameObject gangObject, DeskDircetion direction)
    {
        // The seat is stored so JianGangXieZai later empties the same seat's pick4card slot.
        JianGangDirection = direction;
        GameObject handObject = null;
        Transform gangCardParent = null;
        // The hand's offset from the tile is the same pair of numbers turned a quarter turn per
        // seat: (-15.9, -25.2) for 当前, mirrored for 对面, and with the axes swapped for 左边 and 右边.
        // Height is fixed at 12.82.
        switch (direction)
        {
            case DeskDircetion.当前:
                handObject = SelfHand;
                handObject.transform.position = new Vector3(gangObject.transform.position.x - 15.9f, 12.82f, gangObject.transform.position.z - 25.2f);
                gangCardParent = SelfHandParent["pick4card"].transform;
                break;
            case DeskDircetion.对面:
                handObject = DmHand;
                handObject.transform.position = new Vector3(gangObject.transform.position.x + 15.9f, 12.82f, gangObject.transform.position.z + 25.2f);
                gangCardParent = DmHandParent["pick4card"].transform;
                break;
            case DeskDircetion.左边:
                handObject = LeftHand;
                handObject.transform.position = new Vector3(gangObject.transform.position.x - 25.2f, 12.82f, gangObject.transform.position.z + 15.9f);
                gangCardParent = LeftHandParent["pick4card"].transform;
                break;
            case DeskDircetion.右边:
                handObject = RightHand;
                handObject.transform.position = new Vector3(gangObject.transform.position.x + 25.2f, 12.82f, gangObject.transform.position.z - 15.9f);
                gangCardParent = RightHandParent["pick4card"].transform;
                break;
        }
        // The tile is snapped to the pick4card slot and turned 180° about the vertical axis
        // relative to it, so it follows the "jiangang" clip.
        gangObject.transform.parent = gangCardParent;
        gangObject.transform.localPosition = Vector3.zero;
        MyRotation.eulerAngles = new Vector3(0, 180, 0);
        gangObject.transform.localRotation = MyRotation;
        handObject.animation.Play("jiangang");
        AnimationState anstate = handObject.animation["jiangang"];
        // A speed of 0.8 plays the clip at 80%; the sound plays 0.3 s after the clip starts.
        anstate.speed = 0.8f;
        yield return new WaitForSeconds(0.3f);
        //播放音效
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["chipenggangdaopai"]);
    }

    /// <summary>
    /// Moves everything under the recorded seat's pick4card slot onto that seat's meld group,
    /// keeping world x and z and setting the height to 0.8.
    /// </summary>
    public void JianGangXieZai()
    {
        GameObject cardParent = null, allCardParent = null;
        switch (JianGangDirection)
        {
            case DeskDircetion.当前:
                allCardParent = MyLanPaiParent;
                cardParent = SelfHandParent["pick4card"];
                break;
            case DeskDircetion.左边:
                allCardParent = LeftLanPaiParent;
                cardParent = LeftHandParent["pick4card"];
                break;
            case DeskDircetion.对面:
                allCardParent = DmLanPaiParent;
                cardParent = DmHandParent["pick4card"];
                break;
            case DeskDircetion.右边:
                allCardParent = RightLanPaiParent;
                cardParent = RightHandParent["pick4card"];
                break;
        }

        // A direction that matches no case leaves cardParent null, so the method returns without
        // moving anything.
        if (cardParent == null)
            return;
        // GetComponentsInChildren returns the slot itself plus all active descendants, which is
        // why the slot is skipped by name. Any child transforms of a tile would be moved as well.
        Transform[] trsList = cardParent.GetComponentsInChildren<Transform>();
        for (int index = 0; index < trsList.Length; index++)
        {
            GameObject target = trsList[index].gameObject;
            if (target.name.Equals("pick4card"))
            {
                continue;
            }
            target.transform.parent = allCardParent.transform;
            target.transform.position = new Vector3(target.transform.position.x, 0.8f, target.transform.position.z);
        }
    }

    IEnumerator HandPutOutHuaPai(GameObject gameObj ,DeskDircetion direction)
    {
        // The seat is stored so OutHuaPaiXieZai later empties the same seat's putcard01 slot.
        BuHuaDirection = direction;
        GameObject handObject = null;
        Transform parent = null;
        switch (direction)
        {
            case DeskDircetion.当前:
                handObject = SelfHand;
                handObject.transform.position = new Vector3(gameObj.transform.position.x - 22.1f, 12.82f, gameObj.transform.position.z - 27.6f);
                parent = SelfHandParent["putcard01"].transform;
                break;
            case DeskDircetion.对面:
                handObject = DmHand;
                handObject.transform.position = new Vector3(gameObj.transform.position.x + 22.1f, 12.82f, gameObj.transform.position.z + 27.6f);
                parent = DmHandParent["putcard01"].transform;
                break;
            case DeskDircetion.左边:
                handObject = LeftHand;
                handObject.transform.position = new Vector3(gameObj.transform.position.x - 27.6f, 12.82f, gameObj.transform.position.z + 22.1f);
                parent = LeftHandParent["putcard01"].transform;
                break;
            case DeskDircetion.右边:
                handObject = RightHand;
                handObject.transform.position = new Vector3(gameObj.transform.position.x + 27.6f, 12.82f, gameObj.transform.position.z - 22.1f);
                parent = RightHandParent["putcard01"].transform;
                break;
        }
        gameObj.transform.parent = parent;
        gameObj.transform.localPosition = Vector3.zero;
        MyRotation.eulerAngles = new Vector3(0, 0, 180);
        gameObj.transform.localRotation = MyRotation;
        // Next(1, 3) excludes its upper bound, so num is 1 or 2 and the clip is "buhua_01" or
        // "buhua_02".
        System.Random rand = new System.Random();
        int num = rand.Next(1, 3);
        // The tile is switched on and the clip started 0.6 s after attaching. The sound and
        // PengAni follow 0.4 s later, with PengAni given the tile's world x and z at that moment.
        yield return new WaitForSeconds(0.6f);
        gameObj.SetActive(true);
        handObject.animation.Play("buhua_0" + num);
        yield return new WaitForSeconds(0.4f);
        //播放音效
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["chipenggangdaopai"]);
        StartCoroutine(PengAni(gameObj.transform.position.x, 0.1f, gameObj.transform.position.z,0.4f));
    }

    /// <summary>
    /// Places flower tiles from the seat's putcard01 slot into that seat's flower row. The row's
    /// parent object is looked up by name with GameObject.Find, which returns null when no active
    /// object has that name.
    /// </summary>
    public void OutHuaPaiXieZai()
    {
        GameObject allCardParent = null, cardParent = null;
        switch (BuHuaDirection)
        {
            case DeskDircetion.当前:
                allCardParent = GameObject.Find("SelfHuaPaiParent");
                cardParent = SelfHandParent["putcard01"];
                break;
            case DeskDircetion.左边:
                allCardParent = GameObject.Find("LeftHuaPaiParent");
                cardParent = LeftHandParent["putcard01"];
                break;
            case DeskDircetion.对面:
                allCardParent = GameObject.Find("DMHuaPaiParent");
                cardParent = DmHandParent["putcard01"];
                break;
            case DeskDircetion.右边:
                allCardParent = GameObject.Find("RightHuaPaiParent");
                cardParent = RightHandParent["putcard01"];
                break;
        }
        if (cardParent == null)
            return;
        // As in JianGangXieZai, the slot itself is in this array and is skipped by name.
        Transform[] trsList = cardParent.GetComponentsInChildren<Transform>();
        for (int index = 0; index < trsList.Length; index++)
        {
            GameObject target = trsList[index].gameObject;
            if (target.name.Equals("putcard01"))
            {
                continue;
            }
            target.transform.parent = allCardParent.transform;
            // Each seat's row starts near a table corner and steps 2.07 units per tile already in
            // that seat's list. For example, 当前 with MyHuaPaiList.Count 3 gives x = 22.2 - 6.21 =
            // 15.99 at z -22.35. The count is read here but not changed.
            Vector3 pos = Vector3.zero;
            switch (BuHuaDirection)
            {
                case DeskDircetion.当前:
                    pos = new Vector3(22.2f - MyHuaPaiList.Count * 2.07f, 0.8f, -22.35f);
                    break;
                case DeskDircetion.左边:
                    pos = new Vector3(-22.35f, 0.8f, -22.2f + LeftHuaPaiList.Count * 2.07f);
                    break;
                case DeskDircetion.对面:
                    pos = new Vector3(-22.2f + DmHuaPaiList.Count * 2.07f, 0.8f, 22.35f);
                    break;
                case DeskDircetion.右边:
                    pos = new Vector3(22.35f, 0.8f, 22.2f - RightHuaPaiList.Count * 2.07f);
                    break;
            }
            target.transform.position = pos;
        }
    }

    /// <summary>
    /// 手出牌
    /// </summary>
    /// <param name="outMj">出牌的实体牌</param>
    /// <param name="direction">出牌的方向</param>
    public void HandPutOutMj(GameObject outMj, DeskDircetion direction)
    {
        // Range(1, 8) on ints excludes 8, giving 1 to 7. Mapping 6 to 3 leaves 1, 2, 3, 4, 5 and
        // 7, with 3 twice as likely (2 in 7).
        int num = UnityEngine.Random.Range(1, 8);
        if(num ==6)
        {
            num = 3;
        }
        
        // These fields are shared with OutMjXieZai, which places the tile, so they track only the
        // latest discard. DelayXieZai gets its own copies as arguments.
        OutMjObject = outMj;
        OutMjDirection = direction;
        OutMjPos = outMj.transform.position;
        GameObject handObject = null;//手出牌实体
        Transform parent = null;//眼睛出牌空间models
        AnimationState asata = null;

        switch (direction)
        {
            case DeskDircetion.当前:
                handObject = SelfHand;
                // The hand starts 42 units from the tile toward the seat and 5.7 to one side. When
                // the seat's KouTingHelp2 flag is set, num becomes 8, the hand moves to the other
                // side (5.1), and the non-girl clip is forced.
                handObject.transform.position = new Vector3(outMj.transform.position.x + 5.7f, 12.718154f, outMj.transform.position.z - 42);
                // The checks here are exclusive: KouTing wins first. Next, 12 or more discards
                // with num 1 switches to clip 2. Last, 18 or more discards while
                // PaiQiangReduceDirection is this seat switches to 5. So Count 20 with num 1 gives
                // 2, not 5. Each seat swaps clip 1 for a different number: 2, 3, 4 or 5.
                if (KouTingHelp2[0])
                {
                    num = 8;
                    handObject.transform.position = new Vector3(outMj.transform.position.x - 5.1f, 12.718154f, outMj.transform.position.z - 42);
                }
                else if (MyOutMJs.Count >= 12 && num == 1)
                {//如果已经超出了这个数,就换成最小弧度的动画
                    num = 2;
                }
                else if (MyOutMJs.Count >= 18 && PaiQiangReduceDirection == DeskDircetion.当前)
                {
                    num = 5;
                }
                // The slot name follows num, so a KouTing discard uses "putcard08".
                parent = SelfHandParent["putcard0" + num].transform;
                // The flag is cleared before DelayXieZai starts, so the 3 s fallback places the
                // tile unless OutMjXieZai sets the flag first.
                IsXieZaiMj_self = false;
                StartCoroutine(DelayXieZai(DeskDircetion.当前,num,OutMjPos,outMj));
                // asata keeps the chosen clip's state so its speed can be set after the switch,
                // once the tile has been attached.
                if (GlobalClass.CurrentPlayer.Sex||KouTingHelp2[0])
                {
                    handObject.animation.Play("putcard0" + num);
                    asata = handObject.animation["putcard0" + num];
                }
                else
                {
                    handObject.animation.Play("girl_putcard0" + num);
                    asata = handObject.animation["girl_putcard0" + num];
                }
                break;
            case DeskDircetion.右边:
                handObject = RightHand;
                handObject.transform.position = new Vector3(outMj.transform.position.x + 42, 12.718154f, outMj.transform.position.z + 5.6f);
                if (KouTingHelp2[1])
                {
                    num = 8;
                    handObject.transform.position = new Vector3(outMj.transform.position.x + 42, 12.718154f, outMj.transform.position.z - 5.1f);
                }
                else if (RightPlayerOutMJs.Count >= 12 && num == 1)
                {//如果已经超出了这个数,就换成最小弧度的动画
                    num = 3;
                }
                else if (RightPlayerOutMJs.Count >= 18 && PaiQiangReduceDirection == DeskDircetion.右边)
                {
                    num = 5;
                }
                parent = RightHandParent["putcard0" + num].transform;//眼睛出牌空间models
                IsXieZaiMj_right = false;
                StartCoroutine(DelayXieZai(DeskDircetion.右边, num, OutMjPos, outMj));
                if (RightPlayer.Sex || KouTingHelp2[1])
                {
                    handObject.animation.Play("putcard0" + num);
                    asata = handObject.animation["putcard0" + num];
                }
                else
                {
                    handObject.animation.Play("girl_putcard0" + num);
                    asata = handObject.animation["girl_putcard0" + num];
                }
                break;
            case DeskDircetion.对面:
                handObject = DmHand;
                handObject.transform.position = new Vector3(outMj.transform.position.x - 5.7f, 12.718154f, outMj.transform.position.z + 42);
                if (KouTingHelp2[2])
                {
                    num = 8;
                    handObject.transform.position = new Vector3(outMj.transform.position.x + 5.1f, 12.718154f, outMj.transform.position.z + 42);
                }
                else if (OppositePlayerOutMJs.Count >= 12 && num == 1)
                {//如果已经超出了这个数,就换成最小弧度的动画
                    num = 4;
                }
                else if (OppositePlayerOutMJs.Count >= 18 && PaiQiangReduceDirection == DeskDircetion.对面)
                {
                    num = 5;
                }
                
                parent = DmHandParent["putcard0" + num].transform;//眼睛出牌空间models
                IsXieZaiMj_dm = false;
                StartCoroutine(DelayXieZai(DeskDircetion.对面, num, OutMjPos, outMj));
                if (DmPlayer.Sex || KouTingHelp2[2])
                {
                    handObject.animation.Play("putcard0" + num);
                    asata = handObject.animation["putcard0" + num];
                }
                else
                {
                    handObject.animation.Play("girl_putcard0" + num);
                    asata = handObject.animation["girl_putcard0" + num];
                }
                break;
            case DeskDircetion.左边:
                handObject = LeftHand;
                handObject.transform.position = new Vector3(outMj.transform.position.x - 42, 12.718154f, outMj.transform.position.z - 5.6f);
                if (KouTingHelp2[3])
                {
                    num = 8;
                    handObject.transform.position = new Vector3(outMj.transform.position.x - 42, 12.718154f, outMj.transform.position.z + 5.1f);
                }
                if (LeftPlayerOutMJs.Count >= 12 && num == 1)
                {
                    num = 5;
                }
                if (LeftPlayerOutMJs.Count >= 18 && PaiQiangReduceDirection == DeskDircetion.左边)
                {
                    num = 5;
                }
                parent = LeftHandParent["putcard0" + num].transform;//眼睛出牌空间models
                IsXieZaiMj_left = false;
                StartCoroutine(DelayXieZai(DeskDircetion.左边, num, OutMjPos, outMj));
                if (LeftPlayer.Sex || KouTingHelp2[3])
                {
                    handObject.animation.Play("putcard0" + num);
                    asata = handObject.animation["putcard0" + num];
                }
                else
                {
                    handObject.animation.Play("girl_putcard0" + num);
                    asata = handObject.animation["girl_putcard0" + num];
                }
                break;
        }
        outMj.transform.parent = parent;
        // Clip 7 plays at 1.1×; every other clip plays at 1.4×.
        if(num==7)
        {
            asata.speed = 1.1f;
        }
        else
        {
            asata.speed = 1.4f;
        }
        // After reparenting, the tile sits at the slot's origin, flipped 180° about z relative to
        // the slot.
        outMj.transform.localPosition = Vector3.zero;
        MyRotation.eulerAngles = new Vector3(0, 0, 180);
        outMj.transform.localRotation = MyRotation;
        // MusicType records the clip number, and OutMjXieZai uses it to choose the landing offset.
        MusicType = num;
        DestoryHuPaiTiShi();
    }
   
    /// <summary>
    /// 出牌卸载挂点
    /// </summary>
    public void OutMjXieZai()
    {
        // The landing offset comes from MusicType. 5 gives 0 and 4 gives 0.3. Any other value
        // gives 0, or, on a 50% chance (Range(0, 2) yields 0 or 1), a random value from 0 to 0.3.
        // The offset moves the tile back along the seat's discard axis from OutMjPos.
        float num =0f;
        if (MusicType == 5)
        {
            num = 0;
        }
        else if (MusicType == 4)
        {
            num = 0.3f;
        }
        else
        {
            int rand = UnityEngine.Random.Range(0,2);
            if(rand==1)
            {
                num = UnityEngine.Random.Range(0.0f, 0.3f);//往后退
            }
        }
        bool isSetCoroutine = false;
        // The normal yaw per seat is 0, 270, 180 and 90 for 当前, 右边, 对面 and 左边. A KouTing discard
        // is turned a further -90° (270, 180, 90, 0), and its flag is cleared so the seat's next
        // discard is normal.
        switch (OutMjDirection)
        {
            case DeskDircetion.当前:
                OutMjObject.transform.parent = MyOutPaiParent.transform;
                if(KouTingHelp2[0])
                {
                    KouTingHelp2[0] = false;
                    MyRotation.eulerAngles = new Vector3(0, 270, 180);
                }
                else
                {
                    MyRotation.eulerAngles = new Vector3(0, 0, 180);
                }
                OutMjObject.transform.position = new Vector3(OutMjPos.x - num, OutMjPos.y, OutMjPos.z);
                IsXieZaiMj_self = true;
                break;
            case DeskDircetion.右边:
                OutMjObject.transform.parent = RightOutPaiParent.transform;
                if (KouTingHelp2[1])
                {
                    // Only the three other seats set isSetCoroutine, so KouTingDaoPai starts at
                    // the end for them but not for 当前.
                    isSetCoroutine = true;
                    KouTingHelp2[1] = false;
                    MyRotation.eulerAngles = new Vector3(0, 180, 180);
                }
                else
                {
                    MyRotation.eulerAngles = new Vector3(0, 270, 180);
                }
                OutMjObject.transform.position = new Vector3(OutMjPos.x, OutMjPos.y, OutMjPos.z - num);
                // When IsNeedChaPai is set, InsertMJ starts for this seat's hand tiles, using the
                // shared OutPaiPos and OutPaiName. 当前 never starts it here.
                if (IsNeedChaPai)
                {
                    StartCoroutine(InsertMJ(OutPaiPos, RightShouPai, OutMjDirection,OutPaiName));
                }
                IsXieZaiMj_right = true;
                break;
            case DeskDircetion.对面:
                OutMjObject.transform.parent = DmOutPaiParent.transform;
                if (KouTingHelp2[2])
                {
                    isSetCoroutine = true;
                    KouTingHelp2[2] = false;
                    MyRotation.eulerAngles = new Vector3(0, 90, 180);
                }
                else
                {
                    MyRotation.eulerAngles = new Vector3(0, 180, 180);
                }
                OutMjObject.transform.position = new Vector3(OutMjPos.x + num, OutMjPos.y, OutMjPos.z);
                if (IsNeedChaPai)
                {
                    StartCoroutine(InsertMJ(OutPaiPos, DmShouPai, OutMjDirection,OutPaiName));
                }
                IsXieZaiMj_dm = true;
                break;
            case DeskDircetion.左边:
                OutMjObject.transform.parent = LeftOutPaiParent.transform;
                if (KouTingHelp2[3])
                {
                    isSetCoroutine = true;
                    KouTingHelp2[3] = false;
                    MyRotation.eulerAngles = new Vector3(0, 0, 180);
                }
                else
                {
                    MyRotation.eulerAngles = new Vector3(0, 90, 180);
                }
                OutMjObject.transform.position = new Vector3(OutMjPos.x, OutMjPos.y, OutMjPos.z + num);
                if (IsNeedChaPai)
                {
                    StartCoroutine(InsertMJ(OutPaiPos, LeftShouPai, OutMjDirection,OutPaiName));
                }
                IsXieZaiMj_left = true;
                break;
        }
        // The rotation is applied in world space after the switch, so the yaw does not depend on
        // the discard group's own rotation.
        OutMjObject.transform.rotation = MyRotation;
        // A BoxCollider and a Rigidbody are added only when missing, so placing the same tile
        // again does not add a second one. The friction material and a mass of 20 are set every
        // time.
        if (OutMjObject.GetComponent<BoxCollider>() == null)
        {
            OutMjObject.AddComponent<BoxCollider>();
        }
        if (OutMjObject.GetComponent<Rigidbody>() == null)
        {
            OutMjObject.AddComponent<Rigidbody>();
        }
        OutMjObject.GetComponent<BoxCollider>().material = Frictionforce;
        OutMjObject.GetComponent<Rigidbody>().mass = 20f;
        if (isSetCoroutine)
        {
            StartCoroutine(KouTingDaoPai(OutMjDirection,1F));
        }
    }
    /// <summary>
    /// Fallback placement for a discard. After 3 s it puts the tile on the seat's discard group at
    /// pos, with the seat's normal yaw and the same physics setup. It does this only if OutMjXieZai
    /// has not set that seat's flag and neither the plain nor the girl clip for animationtype is
    /// still playing. It applies no landing offset and no KouTing rotation.
    /// </summary>
    IEnumerator DelayXieZai(DeskDircetion dir,int animationtype,Vector3 pos,GameObject xieZaiObject)
    {
        yield return new WaitForSeconds(3f);
        switch (dir)
        {
            case DeskDircetion.当前:
                if (!IsXieZaiMj_self && !SelfHand.animation.IsPlaying("putcard0" + animationtype) && !SelfHand.animation.IsPlaying("girl_putcard0" + animationtype))
                {
                    xieZaiObject.transform.parent = MyOutPaiParent.transform;
                    MyRotation.eulerAngles = new Vector3(0, 0, 180);
                    IsXieZaiMj_self = true;
                    xieZaiObject.transform.position = pos;
                    xieZaiObject.transform.rotation = MyRotation;
                    if (xieZaiObject.GetComponent<BoxCollider>() == null)
                    {
                        xieZaiObject.AddComponent<BoxCollider>();
                    }
                    if (xieZaiObject.GetComponent<Rigidbody>() == null)
                    {
                        xieZaiObject.AddComponent<Rigidbody>();
                    }
                    xieZaiObject.GetComponent<BoxCollider>().material = Frictionforce;
                    xieZaiObject.GetComponent<Rigidbody>().mass = 20f;
                }
                break;
            case DeskDircetion.右边:
                if (!IsXieZaiMj_right && !RightHand.animation.IsPlaying("putcard0" + animationtype) && !RightHand.animation.IsPlaying("girl_putcard0" + animationtype))
                {
                    xieZaiObject.transform.parent = RightOutPaiParent.transform;
                    MyRotation.eulerAngles = new Vector3(0, 270, 180);
                    IsXieZaiMj_right = true;
                    xieZaiObject.transform.position = pos;
                    xieZaiObject.transform.rotation = MyRotation;
                    if (xieZaiObject.GetComponent<BoxCollider>() == null)
                    {
                        xieZaiObject.AddComponent<BoxCollider>();
                    }
                    if (xieZaiObject.GetComponent<Rigidbody>() == null)
                    {
                        xieZaiObject.AddComponent<Rigidbody>();
                    }
                    xieZaiObject.GetComponent<BoxCollider>().material = Frictionforce;
                    xieZaiObject.GetComponent<Rigidbody>().mass = 20f;
                }
                break;
            case DeskDircetion.对面:
                if (!IsXieZaiMj_dm && !DmHand.animation.IsPlaying("putcard0" + animationtype) && !DmHand.animation.IsPlaying("girl_putcard0" + animationtype))
                {
                    xieZaiObject.transform.parent = DmOutPaiParent.transform;
                    MyRotation.eulerAngles = new Vector3(0, 180, 180);
                    IsXieZaiMj_dm = true;
                    xieZaiObject.transform.position = pos;
                    xieZaiObject.transform.rotation = MyRotation;
                    if (xieZaiObject.GetComponent<BoxCollider>() == null)
                    {
                        xieZaiObject.AddComponent<BoxCollider>();
                    }
                    if (xieZaiObject.GetComponent<Rigidbody>() == null)
                    {
                        xieZaiObject.AddComponent<Rigidbody>();
                    }
                    xieZaiObject.GetComponent<BoxCollider>().material = Frictionforce;
                    xieZaiObject.GetComponent<Rigidbody>().mass = 20f;
                }
                break;
            case DeskDircetion.左边:
                if (!IsXieZaiMj_left && !LeftHand.animation.IsPlaying("putcard0" + animationtype) && !LeftHand.animation.IsPlaying("girl_putcard0" + animationtype))
                {
                    xieZaiObject.transform.parent = LeftOutPaiParent.transform;
                    MyRotation.eulerAngles = new Vector3(0, 90, 180);
                    IsXieZaiMj_left = true;
                    xieZaiObject.transform.position = pos;
                    xieZaiObject.transform.rotation = MyRotation;
                    if (xieZaiObject.GetComponent<BoxCollider>() == null)
                    {
                        xieZaiObject.AddComponent<BoxCollider>();
                    }
                    if (xieZaiObject.GetComponent<Rigidbody>() == null)
                    {
                        xieZaiObject.AddComponent<Rigidbody>();
                    }
                    xieZaiObject.GetComponent<BoxCollider>().material = Frictionforce;
                    xieZaiObject.GetComponent<Rigidbody>().mass = 20f;
                }
                break;
        }
    }
}
