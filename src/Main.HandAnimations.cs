/*
 * Drives the hand animations for the four table seats: putting meld tiles down, the gang pick-up,
 * discards, self-draw wins and their sounds. Each action has a start method that stores the tile,
 * its seat and a chosen clip number in shared fields (OutMjObject, OutMjDirection, OutMjPos,
 * MusicType, ZiMoObject, ZimoDirection, JianGangDirection). It then positions that seat's hand
 * model, parents the tile to a named mount under the hand and plays a legacy Animation clip. A
 * matching XieZai method later reads those fields and puts the tile down under the seat's table
 * parent. For discards and melds, delayed coroutines do the same placement only if a per-seat flag
 * shows it has not happened yet. Each field holds one pending action, so a second start call
 * before the put-down replaces what the put-down acts on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class Main : GameParent
{
    /////////////////////我是分隔线/////////////////////
    #region 描述：拦牌放到桌面
    public void LanPaiXieZai()
    {
        // The flag is set before any tile moves, so a pending DelayLanPaiXieZai sees it and skips
        // a second placement.
        IsXieZaiLanPai = true;

        // LanPaiMjVet3 is indexed in step with LanPaiMjList, so it needs at least as many entries;
        // tile i lands at saved point i.
        for (int i = 0; i < LanPaiMjList.Count;i++)
        {
            switch (LanPaiDirection)
            {
                // Each seat shifts the saved point 5.2 units along one table axis, with the sign
                // set by the seat: 当前 +x, 右边 +z, 对面 -x, 左边 -z. For example, a saved point (10, 1,
                // 3) on the 右边 seat becomes (10, 1, 8.2).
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
    /// After 1.5 s this places the meld tiles only if LanPaiXieZai has not already run and set
    /// IsXieZaiLanPai; this coroutine only reads the flag and never clears it.
    /// </summary>
    private IEnumerator DelayLanPaiXieZai()
    {
        yield return new WaitForSeconds(1.5f);
        if (!IsXieZaiLanPai)
        {
            LanPaiXieZai();
        }
    }
    #endregion

    #region 描述：夹手 操作手
    /// <summary>
    /// JianGangDirection is stored first so that JianGangXieZai later knows which seat's pick4card
    /// mount and meld parent to use.
    /// </summary>
    private IEnumerator JianGangHand(GameObject gangObject, DeskDircetion direction)
    {
        JianGangDirection = direction;
        GameObject handObject = null;
        Transform gangCardParent = null;
        switch (direction)
        {
            // The hand is placed at a fixed height of 12.818154 and offset from the gang tile by
            // 15.9 and 25.2 units; the axes and signs rotate with the seat. For example, 当前 uses
            // x-15.9, z-25.2 and 对面 the mirrored x+15.9, z+25.2.
            case DeskDircetion.当前:
                handObject = SelfHand;
                handObject.transform.position = new Vector3(gangObject.transform.position.x- 15.9f, 12.818154f, gangObject.transform.position.z- 25.2f);
                gangCardParent = SelfHandParent["pick4card"].transform;
                break;
            case DeskDircetion.对面:
                handObject = DmHand;
                handObject.transform.position = new Vector3(gangObject.transform.position.x + 15.9f, 12.818154f, gangObject.transform.position.z + 25.2f);
                gangCardParent = DmHandParent["pick4card"].transform;
                break;
            case DeskDircetion.左边:
                handObject = LeftHand;
                handObject.transform.position = new Vector3(gangObject.transform.position.x - 25.2f, 12.818154f, gangObject.transform.position.z + 15.9f);
                gangCardParent = LeftHandParent["pick4card"].transform;
                break;
            case DeskDircetion.右边:
                handObject = RightHand;
                handObject.transform.position = new Vector3(gangObject.transform.position.x + 25.2f, 12.818154f, gangObject.transform.position.z -15.9f);
                gangCardParent = RightHandParent["pick4card"].transform;
                break;
        }
        // The tile goes under the hand's pick4card mount with a zeroed local position, so from
        // here on it follows the animated hand.
        gangObject.transform.parent = gangCardParent;
        gangObject.transform.localPosition = Vector3.zero;
        // MyRotation is a shared scratch rotation; every method here rewrites its angles just
        // before use, so no value carries over between calls.
        MyRotation.eulerAngles = new Vector3(0, 180, 0);
        gangObject.transform.localRotation = MyRotation;
        handObject.animation.Play("jiangang");
        // Speed is set on the same state after Play, so the clip runs at half speed.
        handObject.animation["jiangang"].speed = 0.5f;
        // The sound starts 0.3 s after the clip does and is the only step that waits.
        yield return new WaitForSeconds(0.3f);
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["chipenggangdaopai"]);
    }

    /// <summary>
    /// Every object under the stored seat's pick4card mount moves to that seat's meld parent.
    /// </summary>
    public void JianGangXieZai()
    {
        GameObject handParent = null;
        GameObject parent = null;
        switch (JianGangDirection)
        {
            case DeskDircetion.当前:
                parent = MyLanPaiParent;
                handParent = SelfHandParent["pick4card"];
                break;
            case DeskDircetion.左边:
                parent = LeftLanPaiParent;
                handParent = LeftHandParent["pick4card"];
                break;
            case DeskDircetion.对面:
                parent = DmLanPaiParent;
                handParent = DmHandParent["pick4card"];
                break;
            case DeskDircetion.右边:
                parent = RightLanPaiParent;
                handParent = RightHandParent["pick4card"];
                break;
        }
        // handParent stays null when JianGangDirection matches none of the four seats, or when the
        // mount entry itself is null; in that case nothing moves.
        if (handParent == null)
        {
            return;
        }
        // GetComponentsInChildren returns the mount's own Transform and all deeper descendants
        // (active ones by default), so the mount is skipped by name below and nested children move
        // too. The array is a snapshot, so reparenting inside the loop does not disturb the
        // iteration.
        Transform[] cards=handParent.GetComponentsInChildren<Transform>();
        for (int i = 0; i < cards.Length;i++)
        {
            GameObject ob = cards[i].gameObject;
            if (ob.name.Equals("pick4card"))
            {
                continue;
            }
            else
            {
                ob.transform.parent = parent.transform;
                // World x and z are kept from the hand's last pose; only the height is flattened
                // to 0.8.
                ob.transform.position = new Vector3(ob.transform.position.x , 0.8f, ob.transform.position.z);
            }
        }
    }
    #endregion

    #region 描述：出牌动画排序顺序以及动画方向
    /// <summary>
    /// Picks a clip number, records the tile, seat and start position for OutMjXieZai and the
    /// sound, mounts the tile on the hand and arms a 3 s DelayXieZai for the same tile.
    /// </summary>
    public void HandPutOutMj(GameObject outMj, DeskDircetion direction)
    {
        // Random.Range with ints excludes the upper bound, so this yields 1 to 7. Folding 6 into 3
        // leaves 1, 2, 3, 4, 5 or 7 before the seat overrides.
        int animationtype = (int)UnityEngine.Random.Range(1, 8);
        if (animationtype == 6)
        {
            animationtype = 3;
        }
        OutMjObject = outMj;
        OutMjDirection = direction;
        // The start position is saved before the tile is reparented to the moving hand, so the
        // put-down methods can return it to where it began.
        OutMjPos = outMj.transform.position;
        GameObject hand = null;
        Transform outmj = null;
        AnimationState ani = null;
        switch (direction)
        {
            case DeskDircetion.当前:
                hand = SelfHand;
                hand.transform.position = new Vector3(outMj.transform.position.x+5.7f, 12.718154f, outMj.transform.position.z- 42);
                // Override order matters. A set KouTingHelp2 entry forces 8 and moves the hand to
                // the other side of the tile. Otherwise 12 or more discards with clip 1 swaps the
                // clip. Only when neither applies, 18 or more discards on the
                // PaiQiangReduceDirection seat forces 5.
                if (KouTingHelp2[0]==true)
                {
                    animationtype = 8;
                    hand.transform.position = new Vector3(outMj.transform.position.x - 5.1f, 12.718154f, outMj.transform.position.z - 42);
                }else if (MyOutMJs.Count >= 12 && animationtype == 1)
                {
                    // Example: with 20 discards and a roll of 1, this branch gives 2 and the
                    // 18-discard branch is never checked. With a roll of 3 it falls through and
                    // can become 5.
                    animationtype = 2;
                }
                else if (MyOutMJs.Count >= 18 && PaiQiangReduceDirection == DeskDircetion.当前)
                {
                    animationtype = 5;
                }
                // The mount name follows the final clip number, so SelfHandParent must hold
                // putcard01 to putcard05, putcard07 and putcard08.
                outmj = SelfHandParent["putcard0" + animationtype].transform;
                // Clearing the flag before starting DelayXieZai means that coroutine lands the
                // tile unless OutMjXieZai sets the flag again within 3 s.
                IsXieZaiMj_self = false;
                StartCoroutine(DelayXieZai(DeskDircetion.当前, animationtype, OutMjPos, outMj));
                // A true Sex flag or a set KouTingHelp2 entry plays the plain clip; otherwise the
                // girl_ variant of the same number plays. Clip 8 therefore only ever uses the
                // plain name.
                if (GlobalClass.CurrentPlayer.Sex || KouTingHelp2[0] == true)
                {
                    hand.animation.Play("putcard0" + animationtype, PlayMode.StopSameLayer);
                    ani = hand.animation["putcard0" + animationtype];

                    if (KouTingHelp2[0] == true)
                    {
                        // Only the 当前 seat calls Firework on this path.
                        Firework(false);

                    }   
                }
                else
                {
                    hand.animation.Play("girl_putcard0" + animationtype, PlayMode.StopSameLayer);
                    ani = hand.animation["girl_putcard0" + animationtype];
                }
                break;
            case DeskDircetion.右边:
                hand = RightHand;
                hand.transform.position = new Vector3(outMj.transform.position.x+42, 12.718154f, outMj.transform.position.z + 5.6f);
                if (KouTingHelp2[1] == true)
                {
                    animationtype = 8;
                    hand.transform.position = new Vector3(outMj.transform.position.x + 42, 12.718154f, outMj.transform.position.z - 5.1f);
                }
                else if (RightPlayerOutMJs.Count >= 12 && animationtype == 1)
                {
                    // The 右边 seat swaps clip 1 to 3 here, where 当前 uses 2, 对面 uses 4 and 左边 uses
                    // 5.
                    animationtype = 3;
                }
                else if (RightPlayerOutMJs.Count >= 18 && PaiQiangReduceDirection == DeskDircetion.右边)
                {
                    animationtype = 5;
                }
                outmj = RightHandParent["putcard0" + animationtype].transform;
                IsXieZaiMj_right = false;
                StartCoroutine(DelayXieZai(DeskDircetion.右边, animationtype, OutMjPos, outMj));
                if (RightPlayer.Sex || KouTingHelp2[1] == true)
                {
                    hand.animation.Play("putcard0" + animationtype, PlayMode.StopSameLayer);
                    ani = hand.animation["putcard0" + animationtype];
                }
                else
                {
                    hand.animation.Play("girl_putcard0" + animationtype, PlayMode.StopSameLayer);
                    ani = hand.animation["girl_putcard0" + animationtype];
                }
                break;
            case DeskDircetion.对面:
                hand = DmHand;
                hand.transform.position =  new Vector3(outMj.transform.position.x - 5.7f, 12.718154f, outMj.transform.position.z + 42);
                if (KouTingHelp2[2] == true)
                {
                    animationtype = 8;
                    hand.transform.position = new Vector3(outMj.transform.position.x + 5.1f, 12.718154f, outMj.transform.position.z + 42);
                }
                else if (OppositePlayerOutMJs.Count >= 12 && animationtype == 1)
                {
                    animationtype = 4;
                }
                else if (OppositePlayerOutMJs.Count >= 18 && PaiQiangReduceDirection == DeskDircetion.对面)
                {
                    animationtype = 5;
                }
                outmj = DmHandParent["putcard0" + animationtype].transform;
                IsXieZaiMj_dm = false;
                StartCoroutine(DelayXieZai(DeskDircetion.对面, animationtype, OutMjPos, outMj));
                if (DmPlayer.Sex || KouTingHelp2[2] == true)
                {
                    hand.animation.Play("putcard0" + animationtype, PlayMode.StopSameLayer);
                    ani = hand.animation["putcard0" + animationtype];
                }
                else
                {
                    hand.animation.Play("girl_putcard0" + animationtype, PlayMode.StopSameLayer);
                    ani = hand.animation["girl_putcard0" + animationtype];
                }
                break;
            case DeskDircetion.左边:
                hand = LeftHand;
                hand.transform.position = new Vector3(outMj.transform.position.x -42, 12.718154f, outMj.transform.position.z -5.6f);
                if (KouTingHelp2[3] == true)
                {
                    animationtype = 8;
                    hand.transform.position = new Vector3(outMj.transform.position.x -42, 12.718154f, outMj.transform.position.z + 5.1f);
                }
                else if (LeftPlayerOutMJs.Count >= 12 && animationtype == 1)
                {
                    // On the 左边 seat both override branches give 5.
                    animationtype = 5;
                }
                else if (LeftPlayerOutMJs.Count >= 18 && PaiQiangReduceDirection == DeskDircetion.左边)
                {
                    animationtype = 5;
                }
                outmj = LeftHandParent["putcard0" + animationtype].transform;
                IsXieZaiMj_left = false;
                StartCoroutine(DelayXieZai(DeskDircetion.左边, animationtype, OutMjPos, outMj));
                if (LeftPlayer.Sex || KouTingHelp2[3] == true)
                {
                    hand.animation.Play("putcard0" + animationtype, PlayMode.StopSameLayer);
                    ani = hand.animation["putcard0" + animationtype];
                }
                else
                {
                    hand.animation.Play("girl_putcard0" + animationtype, PlayMode.StopSameLayer);
                    ani = hand.animation["girl_putcard0" + animationtype];
                }
                break;
        }
        // Parenting happens after the switch, so the tile follows whichever mount the final clip
        // number chose.
        outMj.transform.parent = outmj;

        //挥手看牌和飞牌动画速度调整
        if (animationtype == 7)
        {
            ani.speed = 1.1f;
        }
        else
        {
            ani.speed = 1.4f;
        }
        
        // Zeroing the local position and applying (0,0,180) after parenting pins the tile to the
        // mount with the same flipped pose for every seat.
        outMj.transform.localPosition = Vector3.zero;
        MyRotation.eulerAngles = new Vector3(0, 0, 180);
        outMj.transform.localRotation = MyRotation;
        // MusicType carries the clip number to OutMjXieZai, which uses it for the landing offset,
        // and to OutMjMusic, which uses it to pick sounds.
        MusicType = animationtype;
        DestoryHuPaiTiShi();//出牌说明不仅自己不能胡，其他人也不能胡我的牌了
    }
    /// <summary>
    /// Works out a small sideways offset, reparents the discard to the seat's discard parent, sets
    /// the lying rotation, adds physics parts and may start InsertMJ or KouTingDaoPai.
    /// </summary>
    public void OutMjXieZai()
    {
        float distanceX = 0;
        if (MusicType == 5)//用花式动画时把牌落在中间
        {
            distanceX = 0;
        }
        else if (MusicType == 4)//中打牌，偏右一点好认为打出的牌
        {
            distanceX = 0.3f;
        }else{
            // For other clip numbers, Range(0, 2) gives 0 or 1, so about half the time there is no
            // offset; otherwise it is a float from 0 to 0.3 inclusive.
            int value = UnityEngine.Random.Range(0, 2);
            if (value == 1)
            {
                distanceX = UnityEngine.Random.Range(0, 0.3f);
            }
        }
        bool isKouTing = false;
        switch (OutMjDirection)
        {
            case DeskDircetion.当前:
                OutMjObject.transform.parent = MyOutPaiParent.transform;
                // The KouTingHelp2 entry is cleared here, so the turned rotation applies to this
                // one discard only. The 当前 seat does not set isKouTing, so KouTingDaoPai never
                // starts for it.
                if (KouTingHelp2[0] == true)
                {
                    KouTingHelp2[0] = false;
                    MyRotation.eulerAngles = new Vector3(0, 270, 180);
                }
                else
                {
                    MyRotation.eulerAngles = new Vector3(0, 0, 180);
                }
                // The offset is applied along one axis with a sign per seat: 当前 -x, 右边 -z, 对面 +x,
                // 左边 +z. With MusicType 4 on 对面, a saved x of 10 lands at 10.3.
                OutMjObject.transform.position = new Vector3(OutMjPos.x - distanceX, OutMjPos.y, OutMjPos.z);
                IsXieZaiMj_self = true;
                break;
            case DeskDircetion.右边:
                OutMjObject.transform.parent = RightOutPaiParent.transform;
                if (KouTingHelp2[1] == true)
                {
                    isKouTing = true;
                    KouTingHelp2[1] = false;
                    MyRotation.eulerAngles = new Vector3(0, 180, 180);//口听牌
                }
                else
                {
                    MyRotation.eulerAngles = new Vector3(0, 270, 180);
                }
                OutMjObject.transform.position = new Vector3(OutMjPos.x, OutMjPos.y, OutMjPos.z - distanceX);
                // Only the three other seats may start InsertMJ, passing the shared OutPaiPos and
                // OutPaiName together with that seat's hand list.
                if (IsNeedChaPai)
                {
                    StartCoroutine(InsertMJ(OutPaiPos,RightShouPai, OutMjDirection, OutPaiName));
                }
                IsXieZaiMj_right = true;
                break;
            case DeskDircetion.对面:
                OutMjObject.transform.parent = DmOutPaiParent.transform;
                if (KouTingHelp2[2] == true)
                {
                    isKouTing = true;
                    KouTingHelp2[2] = false;
                    MyRotation.eulerAngles = new Vector3(0, 90, 180);
                }
                else
                {
                    MyRotation.eulerAngles = new Vector3(0, 180, 180);
                }
                OutMjObject.transform.position = new Vector3(OutMjPos.x + distanceX, OutMjPos.y, OutMjPos.z);
                if (IsNeedChaPai)
                {
                    StartCoroutine(InsertMJ(OutPaiPos, DmShouPai, OutMjDirection, OutPaiName));
                }
                IsXieZaiMj_dm = true;
                break;
            case DeskDircetion.左边:
                OutMjObject.transform.parent = LeftOutPaiParent.transform;
                if (KouTingHelp2[3] == true)
                {
                    isKouTing = true;
                    KouTingHelp2[3] = false;
                    MyRotation.eulerAngles = new Vector3(0, 0, 180);
                }
                else
                {
                    MyRotation.eulerAngles = new Vector3(0, 90, 180);
                }
                OutMjObject.transform.position = new Vector3(OutMjPos.x, OutMjPos.y, OutMjPos.z + distanceX);
                if (IsNeedChaPai)
                {
                    StartCoroutine(InsertMJ(OutPaiPos,LeftShouPai, OutMjDirection, OutPaiName));
                }
                IsXieZaiMj_left = true;
                break;
        }
        // The rotation is applied once after the switch, using whatever angles the chosen case
        // left in MyRotation.
        OutMjObject.transform.rotation = MyRotation;
        // Components are added only when missing, so landing the same tile twice (here and in
        // DelayXieZai) does not stack colliders or bodies.
        if (OutMjObject.GetComponent<BoxCollider>()==null)
        {
            OutMjObject.AddComponent<BoxCollider>();
        }
        if (OutMjObject.GetComponent<Rigidbody>()==null)
        {
            OutMjObject.AddComponent<Rigidbody>();
        }
        // Material and mass are reassigned on every landing, whether or not the parts were just
        // added.
        OutMjObject.GetComponent<BoxCollider>().material = Frictionforce;
        OutMjObject.GetComponent<Rigidbody>().mass = 20;
        if (isKouTing)
        {
            // This starts only after physics is set up, with a 1 s argument, and only for the
            // three non-当前 seats.
            StartCoroutine(KouTingDaoPai(OutMjDirection, 1f));
        }
    }

    /// <summary>
    /// 为了避免因为做牌动画而影响对动画的删除（注意这个方法也许有后遗症，需要经常性的用该机制对动画中凌乱的牌收拾下，至少我就遇到它会忘记收拾哪玩家的牌，如果出现这种情况，废弃该机制）
    /// </summary>
    /// <param name="dir"></param>
    /// <param name="animationtype"></param>
    /// <param name="pos"></param>
    /// <param name="xieZaiObject"></param>
    /// <returns></returns>
    private IEnumerator DelayXieZai(DeskDircetion dir, int animationtype, Vector3 pos, GameObject xieZaiObject)
    {
        // After 3 s the tile is landed only if the seat flag is still false and neither the plain
        // nor the girl_ clip of that number is playing. Otherwise OutMjXieZai has already handled
        // it, or the hand is still moving.
        yield return new WaitForSeconds(3f);
        switch (dir)
        {
            case DeskDircetion.当前:
                if (IsXieZaiMj_self == false && SelfHand.animation.IsPlaying("putcard0" + animationtype) == false && SelfHand.animation.IsPlaying("girl_putcard0" + animationtype)==false)
                {
                    // Unlike OutMjXieZai, this uses the saved position with no offset and the
                    // seat's plain rotation, because no KouTingHelp2 check is made here.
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
                    xieZaiObject.GetComponent<Rigidbody>().mass = 20;
                }
                break;
            case DeskDircetion.右边:
                if (IsXieZaiMj_right == false && RightHand.animation.IsPlaying("putcard0" + animationtype) == false && RightHand.animation.IsPlaying("girl_putcard0" + animationtype)==false)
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
                    xieZaiObject.GetComponent<Rigidbody>().mass = 20;
                }
                break;
            case DeskDircetion.对面:
                if (IsXieZaiMj_dm == false && DmHand.animation.IsPlaying("putcard0" + animationtype) == false && DmHand.animation.IsPlaying("girl_putcard0" + animationtype)==false)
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
                    xieZaiObject.GetComponent<Rigidbody>().mass = 20;
                }
                break;
            case DeskDircetion.左边:
                if (IsXieZaiMj_left == false && LeftHand.animation.IsPlaying("putcard0" + animationtype) == false && LeftHand.animation.IsPlaying("girl_putcard0" + animationtype)==false)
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
                    xieZaiObject.GetComponent<Rigidbody>().mass = 20;
                }
                break;
        }
    }
    /// <summary>
    /// 关掉非玩家出牌的物理属性
    /// </summary>
    /// <returns></returns>
    public IEnumerator BindRighdbody()
    {
        // OutMjDirection is read after the 3 s wait, so the seat acted on is that of the latest
        // discard at that moment, not when the coroutine started.
        yield return new WaitForSeconds(3f);
        switch (OutMjDirection)
        {
            // The 当前 seat is left unchanged, so its discards keep simulated physics.
            case DeskDircetion.当前:
                break;
            case DeskDircetion.右边:
                foreach (GameObject ob in RightPlayerOutMJs.Values)
                {
                    // Only tiles that have a Rigidbody are switched to kinematic, which stops
                    // physics from moving them. Every tile in that seat's discard collection is
                    // visited, not just the newest.
                    if (ob.GetComponent<Rigidbody>()!=null)
                    {
                        ob.rigidbody.isKinematic = true;
                    }
                    
                }
                break;
            case DeskDircetion.对面:
                foreach (GameObject ob in OppositePlayerOutMJs.Values)
                {
                    if (ob.GetComponent<Rigidbody>()!=null)
                    {
                        ob.rigidbody.isKinematic = true;
                    }
                }
                break;
            case DeskDircetion.左边:
                foreach (GameObject ob in LeftPlayerOutMJs.Values)
                {
                    if (ob.GetComponent<Rigidbody>()!=null)
                    {
                        ob.rigidbody.isKinematic = true;
                    }
                }
                break;
        }
    }
    #endregion
    /////////////////////我是分隔线/////////////////////

    #region 描述：出牌音效
    public void OutMjMusic()
    {
        // value starts at 1, but each case that uses it assigns a new roll first.
        int value = 1;
        
        // Clip numbers 1, 2, 3 and 6 behave the same. 4 always uses zhongdapai, 5 rolls from a
        // smaller set and 7 leaves TishiMusicObject's clip unchanged. 8 matches no case, so both
        // sources keep the clips they already hold.
        switch (MusicType)
        {
            case 1:
                // Int Range(1, 13) yields 1 to 12, so HandOutMjClip needs the keys dapai1 to
                // dapai12.
                value = UnityEngine.Random.Range(1, 13);
                HandOutMJMusicObject.audio.clip = HandOutMjClip["dapai" + value];
                TishiMusicObject.audio.clip = TishiMusicClip["mocha"];
                break;
            case 2:
                value = UnityEngine.Random.Range(1, 13);
                HandOutMJMusicObject.audio.clip = HandOutMjClip["dapai" + value];
                TishiMusicObject.audio.clip = TishiMusicClip["mocha"];
                break;
            case 3:
                value = UnityEngine.Random.Range(1, 13);
                HandOutMJMusicObject.audio.clip = HandOutMjClip["dapai" + value];
                TishiMusicObject.audio.clip = TishiMusicClip["mocha"];
                break;
            case 4:
                HandOutMJMusicObject.audio.clip = HandOutMjClip["zhongdapai"];
                TishiMusicObject.audio.clip = TishiMusicClip["mocha"];
                break;
            case 5:
                // Range(1, 4) yields 1 to 3, drawing only from dapai1 to dapai3.
                value =UnityEngine.Random.Range(1, 4);
                HandOutMJMusicObject.audio.clip = HandOutMjClip["dapai" + value];
                TishiMusicObject.audio.clip = TishiMusicClip["mocha"];
                break;
            case 6:
                value = UnityEngine.Random.Range(1, 13);
                HandOutMJMusicObject.audio.clip = HandOutMjClip["dapai" + value];
                TishiMusicObject.audio.clip = TishiMusicClip["mocha"];
                break;
            case 7:
                value = UnityEngine.Random.Range(1, 13);
                HandOutMJMusicObject.audio.clip = HandOutMjClip["dapai" + value];
                break;
        }
        // Both sources play together once the clips are set, and then PengSound is started.
        TishiMusicObject.audio.Play();
        HandOutMJMusicObject.audio.Play();
        StartCoroutine(PengSound());
    }
    #endregion

    #region 描述：抽烟时播放抽烟动画
    public void Smoking()
    {
        // PengAni gets the discard's current world position and 0.3, read from OutMjObject at call
        // time, so it uses whatever tile was last stored there.
        StartCoroutine(PengAni(OutMjObject.transform.position.x, OutMjObject.transform.position.y, OutMjObject.transform.position.z, 0.3f));
    }
    #endregion
    /////////////////////我是分隔线/////////////////////

    #region 描述：自摸摸牌
    private void ZiMoZaPai(GameObject ziMoMj, DeskDircetion direction,bool JintouTexiao)
    {
        
        // Stores the tile, seat and effect flag for ZMXieZai and ZMMaoYan. It then places the hand
        // by a seat-rotated offset (11 and 24 for 当前, 24 and 18 for the others) at a fixed height
        // and mounts the tile on wincard.
        ZiMoObject = ziMoMj;
        ZimoDirection = direction;
        GameObject hand = null;
        Transform outmj = null;
        JingTouTeXiao = JintouTexiao;
        switch (direction)
        {
            case DeskDircetion.当前:
                outmj = SelfHandParent["wincard"].transform;
                hand = SelfHand;
                hand.transform.position = new Vector3(ziMoMj.transform.position.x- 11, 12.718154f, ziMoMj.transform.position.z - 24);
                break;
            case DeskDircetion.右边:
                outmj = RightHandParent["wincard"].transform;
                hand = RightHand;
                hand.transform.position = new Vector3(ziMoMj.transform.position.x + 24, 12.718154f, ziMoMj.transform.position.z - 18);
                break;
            case DeskDircetion.对面:
                outmj = DmHandParent["wincard"].transform;
                hand = DmHand;
                hand.transform.position = new Vector3(ziMoMj.transform.position.x + 18, 12.718154f, ziMoMj.transform.position.z + 24);
                break;
            case DeskDircetion.左边:
                hand = LeftHand;
                outmj = LeftHandParent["wincard"].transform;
                hand.transform.position = new Vector3(ziMoMj.transform.position.x - 24, 12.718154f, ziMoMj.transform.position.z + 18);
                break;
        }
        // The hand clip is skipped only when the effect flag is on and AllFanShu is 4 or more. For
        // example, flag on with AllFanShu 3 still plays, but flag on with 5 does not. The tile is
        // mounted either way.
        if ((JintouTexiao == false) || (JingTouTeXiao==true && AllFanShu < 4))
        {
            hand.animation.Play("wincard");
            Debug.Log("====================bifangle===================AllFanShu"+AllFanShu+"===========JintouTexiao"+JintouTexiao);
        }
        
        // Mounting uses the same zeroed pose and (0,0,180) rotation as a discard.
        ziMoMj.transform.parent = outmj;
        ziMoMj.transform.localPosition = Vector3.zero;
        MyRotation.eulerAngles = new Vector3(0, 0, 180);
        ziMoMj.transform.localRotation = MyRotation;
    }

    /// <summary>
    /// 杠之后立刻自摸时调用
    /// </summary>
    /// <param name="ziMoMj"></param>
    /// <param name="direction"></param>
    /// <param name="seconds"></param>
    private void ZiMoZaPai(GameObject ziMoMj, DeskDircetion direction, float seconds)
    {
        // Unlike the other overload, this one neither moves the hand nor touches JingTouTeXiao, so
        // the hand stays at its last position and ZMMaoYan uses the last stored flag.
        ZiMoObject = ziMoMj;
        ZimoDirection = direction;
        GameObject hand = null;
        Transform outmj = null;
        switch (direction)
        {
            case DeskDircetion.当前:
                outmj = SelfHandParent["wincard"].transform;
                hand = SelfHand;
                break;
            case DeskDircetion.右边:
                outmj = RightHandParent["wincard"].transform;
                hand = RightHand;
                break;
            case DeskDircetion.对面:
                outmj = DmHandParent["wincard"].transform;
                hand = DmHand;
                break;
            case DeskDircetion.左边:
                hand = LeftHand;
                outmj = LeftHandParent["wincard"].transform;
                break;
        }
        // The state's time is set to seconds before Play is called on it, and the hand clip plays
        // regardless of AllFanShu.
        hand.animation["wincard"].time = seconds;
        hand.animation.Play("wincard");
        ziMoMj.transform.parent = outmj;
        ziMoMj.transform.localPosition = Vector3.zero;
        MyRotation.eulerAngles = new Vector3(0, 0, 180);
        ziMoMj.transform.localRotation = MyRotation;
    }
    public void ZMXieZai()
    {
        // Moves the stored self-draw tile under the SP parent of the stored seat; setting parent
        // keeps its world position.
        switch (ZimoDirection)
        {
            case DeskDircetion.当前:
                ZiMoObject.transform.parent = MySPParent.transform;
                break;
            case DeskDircetion.右边:
                ZiMoObject.transform.parent = RightSPParent.transform;
                break;
            case DeskDircetion.对面:
                ZiMoObject.transform.parent = DmSPParent.transform;
                break;
            case DeskDircetion.左边:
                ZiMoObject.transform.parent = LeftSPParent.transform;
                break;
        }
        // Assigning parent keeps world scale by adjusting local scale, so local scale is reset to
        // 1 to match the new parent.
        ZiMoObject.transform.localScale = new Vector3(1f, 1f, 1f);
    }
    public void ZMMaoYan()
    {
        // The pick-up sound plays only when the effect flag is off; PengAni runs in both cases at
        // the tile's current position with 0.6.
        if (!JingTouTeXiao)
        {
            HandOutMJMusicObject.audio.PlayOneShot(HandOutMjClip["zhongdapai3"]);// 取牌地声音
        }
        StartCoroutine(PengAni(ZiMoObject.transform.position.x, ZiMoObject.transform.position.y, ZiMoObject.transform.position.z, 0.6f));
    }
    #endregion
    /////////////////////我是分隔线/////////////////////
}
