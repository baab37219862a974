/*
 * Builds and animates the four tile walls, and drives the hand-model animations used when a hand
 * wins or is revealed. CreatePaiQiang makes 36 tile objects per seat and calls PaiQaingDongHua,
 * which raises a flag. PlayingPaiQiang then moves the wall parents and the portal_strips object a
 * little on each call until CreateShouPai runs. The ZiMo, push-down and KouTing sequences share
 * one pattern: a method or coroutine records the seat and case in fields (ZiMoObject,
 * ZimoDirection, KTHuPaiDirection, HuType), positions a hand model and plays its clip. Separate
 * public methods with no parameters then read those fields to reparent tiles onto named bones, so
 * they must run after the method that set them. Discard sounds and landing effects go through
 * OutMjMusic, PengSound and PengAni.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
/// <summary>
/// 打筑麻将主游戏场景
/// </summary>
public partial class Dzmj_Main : GameParent
{
    #region 公有字段

    /// <summary>
    /// Smoking reads this object's position to place the landing effect, so it must be assigned
    /// before Smoking runs or the dereference fails.
    /// </summary>
    private GameObject OutMjObject;  //打出的麻将

    #endregion


    #region 右手打麻将到桌上
    /// <summary>
    /// 绑定刚体
    /// </summary>
    /// <returns></returns>
    public IEnumerator BindRighdbody()
    {
        // The three-second wait lets any physics motion of the discarded tiles play out before
        // they are frozen.
        yield return new WaitForSeconds(3f);
        // Only the discard row of the seat in OutMjDirection is frozen; the 当前 case and any other
        // value do nothing.
        switch (OutMjDirection)
        {
            case DeskDircetion.当前:

                break;
            case DeskDircetion.右边:
                foreach (GameObject ob in RightPlayerOutMJs.Values)
                {
                    if (ob.GetComponent<Rigidbody>() != null)
                    {
                        // With isKinematic set, physics no longer moves the tile while it stays in
                        // the scene; tiles with no Rigidbody are skipped by the check above.
                        ob.rigidbody.isKinematic = true;
                    }
                }
                break;
            case DeskDircetion.对面:
                foreach (GameObject ob in OppositePlayerOutMJs.Values)
                {
                    if (ob.GetComponent<Rigidbody>() != null)
                    {
                        ob.rigidbody.isKinematic = true;
                    }
                }
                break;
            case DeskDircetion.左边:
                foreach (GameObject ob in LeftPlayerOutMJs.Values)
                {
                    if (ob.GetComponent<Rigidbody>() != null)
                    {
                        ob.rigidbody.isKinematic = true;
                    }
                }
                break;

            default:
                break;
    }
    }

    /// <summary>
    /// 播放出牌声音
    /// </summary>
    public void OutMjMusic()
    {

        int n = 1;
        // MusicType 1 to 3 and 6 pick dapai1..dapai12, because the integer Random.Range excludes
        // its upper bound (Range(1, 13) gives 1..12, so for example "dapai7"). Type 5 picks only
        // dapai1..dapai3, type 4 always uses zhongdapai, and type 7 leaves TishiMusicObject's clip
        // unchanged. Any other value sets no clip, so both sources replay whatever they last held.
        switch (MusicType)
        {
            case 1:
                n = UnityEngine.Random.Range(1, 13);
                HandOutMJMusicObject.audio.clip = HandOutMjClip["dapai" + n.ToString()];
                TishiMusicObject.audio.clip = TishiMusicClip["mocha"];
                break;
            case 2:
                n = UnityEngine.Random.Range(1, 13);
                HandOutMJMusicObject.audio.clip = HandOutMjClip["dapai" + n.ToString()];
                TishiMusicObject.audio.clip = TishiMusicClip["mocha"];
                break;
            case 3:
                n = UnityEngine.Random.Range(1, 13);
                HandOutMJMusicObject.audio.clip = HandOutMjClip["dapai" + n.ToString()];
                TishiMusicObject.audio.clip = TishiMusicClip["mocha"];
                break;
            case 4:
                HandOutMJMusicObject.audio.clip = HandOutMjClip["zhongdapai"];
                TishiMusicObject.audio.clip = TishiMusicClip["mocha"];
                break;
            case 5:
                n = UnityEngine.Random.Range(1, 4);
                HandOutMJMusicObject.audio.clip = HandOutMjClip["dapai" + n.ToString()];
                TishiMusicObject.audio.clip = TishiMusicClip["mocha"];
                break;
            case 6:
                n = UnityEngine.Random.Range(1, 13);
                HandOutMJMusicObject.audio.clip = HandOutMjClip["dapai" + n.ToString()];
                TishiMusicObject.audio.clip = TishiMusicClip["mocha"];
                break;
            case 7:
                n = UnityEngine.Random.Range(1, 13);
                HandOutMJMusicObject.audio.clip = HandOutMjClip["dapai" + n.ToString()];
                break;
        }
        // Both sources start together; PengSound adds the impact sound half a second later.
        TishiMusicObject.audio.Play();
        HandOutMJMusicObject.audio.Play();
        StartCoroutine(PengSound());
    }

    /// <summary>
    /// 打出的牌落桌动画
    /// </summary>
    public void Smoking()
    {
        //动画
        StartCoroutine(PengAni(
            OutMjObject.transform.position.x + ((float)2),
            OutMjObject.transform.position.y,
            OutMjObject.transform.position.z, 0.3f));

    }

    /// <summary>
    /// 自摸
    /// </summary>
    /// <param name="ziMoMj"></param>
    /// <param name="direction"></param>
    void ZiMoZaPai(GameObject ziMoMj, DeskDircetion direction)
    {
        // Scale is reset to 1 before the tile is attached to the hand bone, so a scale set when
        // the tile was created does not carry over onto the bone.
        ziMoMj.transform.localScale = new Vector3(1, 1, 1);
        // Stored so that ZMXieZai and ZMMaoYan, which take no parameters, can find this tile and
        // its seat later.
        ZiMoObject = ziMoMj;
        ZimoDirection = direction;
        GameObject ZmHand = null;
        Transform WinCard = null;
        switch (direction)
        {
            case DeskDircetion.当前:
                WinCard = SelfHandParent["wincard"].transform;
                ZmHand = SelfHand;
                // The hand is placed at a fixed offset from the tile, and each seat uses the same
                // offsets turned to its side. This seat uses x−11 and z−24; 右边 uses +24/−18, 对面
                // +18/+24 and 左边 −24/+18, all at height 12.718154.
                ZmHand.transform.position = new Vector3(ziMoMj.transform.position.x - 11, 12.718154f, ziMoMj.transform.position.z - 24);
                break;
            case DeskDircetion.右边:
                WinCard = RightHandParent["wincard"].transform;
                ZmHand = RightHand;
                ZmHand.transform.position = new Vector3(ziMoMj.transform.position.x + 24, 12.718154f, ziMoMj.transform.position.z - 18);

                break;
            case DeskDircetion.对面:
                WinCard = DmHandParent["wincard"].transform;
                ZmHand = DmHand;
                ZmHand.transform.position = new Vector3(ziMoMj.transform.position.x + 18, 12.718154f, ziMoMj.transform.position.z + 24);
                break;
            case DeskDircetion.左边:
                ZmHand = LeftHand;
                WinCard = LeftHandParent["wincard"].transform;
                ZmHand.transform.position = new Vector3(ziMoMj.transform.position.x - 24, 12.718154f, ziMoMj.transform.position.z + 18);
                break;

        }
        // The tile follows the wincard clip because it is parented to the wincard bone at zero
        // local offset on the next lines.
        ZmHand.animation.Play("wincard");
        ziMoMj.transform.parent = WinCard;
        ziMoMj.transform.localPosition = Vector3.zero;
        // MyRotation is a shared field used as scratch by many methods here, so its value is only
        // good until the next method overwrites it; this sets a 180° z turn relative to the bone.
        MyRotation.eulerAngles = new Vector3(0f, 0f, 180f);
        ziMoMj.transform.localRotation = MyRotation;
    }
    /// <summary>
    /// 自摸  胡牌出现
    /// </summary>
    public void ZMXieZai()
    {
        // Moves the tile from the hand bone to the seat's hand-tile parent. Assigning
        // Transform.parent keeps the world pose, so the tile stays where the animation left it.
        // ZiMoZaPai must have run first, or ZiMoObject is unset.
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
    }
    /// <summary>
    /// 自摸  铿锵声
    /// </summary>
    public void ZMMaoYan()
    {
        //播放音效
        HandOutMJMusicObject.audio.PlayOneShot(HandOutMjClip["zhongdapai3"]);
        //播放动画
        StartCoroutine(PengAni(
            ZiMoObject.transform.position.x + ((float)2),
            ZiMoObject.transform.position.y,
            ZiMoObject.transform.position.z, 0.6f));

    }
    #endregion

    #region 摆牌  扣牌
    /// <summary>
    /// Coroutine that waits `seconds`, then pushes down a winning hand. It positions the seat's
    /// right-hand model and LeftHandMan beside the outer edge tile of that seat's hand and plays
    /// the push clips.
    /// </summary>
    private IEnumerator ZiMoTuiPai(DeskDircetion direction, bool isZiMo, List<MaJiang> mjlist, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        if (ConstString.ThreeDhand)
        {
            ShowHandSkin();
        }
        // These two fields are the only way CardPushGuaZai, which runs later with no arguments,
        // learns which seat and case to handle.
        KTHuPaiDirection = direction;
        HuType = isZiMo;
        List<GameObject> shouPaiList = new List<GameObject>();
        GameObject rightTuiPaiHand = null;
        float LimitPos;
        switch (direction)
        {
            case DeskDircetion.当前:
                rightTuiPaiHand = SelfHand;
                shouPaiList.AddRange(MyShouPai);
                if (isZiMo)
                {
                    // On ZiMo the last entry is dropped from the count. shouPaiList is a new list
                    // holding the same references, so MyShouPai itself keeps all its tiles.
                    shouPaiList.RemoveAt(shouPaiList.Count - 1);
                }
                MyRotation.eulerAngles = new Vector3(0f, 0f, 0f);
                
                // LimitPos is the hand's outer edge along its row: max x here, max z for 右边, min x
                // for 对面 and min z for 左边. LINQ Max/Min throw on an empty sequence, so the hand
                // must hold tiles. For example, with the edge tile at x = 10 on ZiMo, the right
                // hand goes to 10 − 19.428 = −9.428.
                LimitPos = MyShouPai.Max(item => item.transform.position.x);
                if (isZiMo)
                {
                    rightTuiPaiHand.transform.position = new Vector3(LimitPos - 19.428f, 12.810759f, -49.97456f);
                    LeftHandMan.transform.position = new Vector3(-6.9f, 12.727f, -50);
                }
                else
                {
                    rightTuiPaiHand.transform.position = new Vector3(LimitPos - 12.78f, 12.810759f, -49.97456f);
                    LeftHandMan.transform.position = new Vector3(-7.17f, 12.727f, -50);
                }
                break;
            case DeskDircetion.右边:
                rightTuiPaiHand = RightHand;
                shouPaiList.AddRange(RightShouPai);
                if (isZiMo)
                {
                    shouPaiList.RemoveAt(shouPaiList.Count - 1);
                }
                MyRotation.eulerAngles = new Vector3(0, 270f, 0f);
       
                LimitPos = RightShouPai.Max(item => item.transform.position.z);
                if (isZiMo)
                {
                    // If one tile remains after the drawn tile is dropped, the offset is 15.4279
                    // instead of 15.63; non-ZiMo uses 12.77748.
                    if (shouPaiList.Count == 1)
                    {
                        rightTuiPaiHand.transform.position = new Vector3(49.97456f, 12.810759f, LimitPos - 15.42790f);
                        LeftHandMan.transform.position = new Vector3(50, 12.78f, 1.5f);
                    }
                    else
                    {
                        rightTuiPaiHand.transform.position = new Vector3(49.97456f, 12.810759f, LimitPos - 15.63f);
                        LeftHandMan.transform.position = new Vector3(50, 12.78f, 1.5f);
                    }
                }
                else
                {
                    rightTuiPaiHand.transform.position = new Vector3(49.97456f, 12.810759f, LimitPos - 12.77748f);
                    LeftHandMan.transform.position = new Vector3(50, 12.78f, 0);
                }
                break;
            case DeskDircetion.对面:
                rightTuiPaiHand = DmHand;
                shouPaiList.AddRange(DmShouPai);
                if (isZiMo)
                {
                    shouPaiList.RemoveAt(shouPaiList.Count - 1);
                }
                MyRotation.eulerAngles = new Vector3(0f, 180f, 0f);
               
                LimitPos = DmShouPai.Min(item => item.transform.position.x);
                if (isZiMo)
                {
                    if (shouPaiList.Count == 1)
                    {
                        rightTuiPaiHand.transform.position = new Vector3(LimitPos + 15.42790f, 12.810759f, 49.97456f);
                        LeftHandMan.transform.position = new Vector3(-6.1f, 12.810759f, 50);
                    }
                    else
                    {
                        rightTuiPaiHand.transform.position = new Vector3(LimitPos + 15.63f, 12.810759f, 49.97456f);
                        LeftHandMan.transform.position = new Vector3(-6.1f, 12.810759f, 50);
                    }
                }
                else
                {
                    rightTuiPaiHand.transform.position = new Vector3(LimitPos + 12.77748f, 12.810759f, 49.97456f);
                    LeftHandMan.transform.position = new Vector3(0, 12.810759f, 50);
                }
                break;
            case DeskDircetion.左边:
                rightTuiPaiHand = LeftHand;
                shouPaiList.AddRange(LeftShouPai);
                if (isZiMo)
                {
                    shouPaiList.RemoveAt(shouPaiList.Count - 1);
                }
                MyRotation.eulerAngles = new Vector3(0f, 90f, 0f);
          
                LimitPos = LeftShouPai.Min(item => item.transform.position.z);
                if (isZiMo)
                {
                    if (shouPaiList.Count == 1)
                    {
                        rightTuiPaiHand.transform.position = new Vector3(-49.97456f, 12.810759f, LimitPos + 15.42790f);
                        LeftHandMan.transform.position = new Vector3(-50f, 12.918154f, -1.5f);
                    }
                    else
                    {
                        rightTuiPaiHand.transform.position = new Vector3(-49.97456f, 12.810759f, LimitPos + 15.63f);
                        LeftHandMan.transform.position = new Vector3(-50f, 12.918154f, -1.5f);
                    }
                }
                else
                {
                    rightTuiPaiHand.transform.position = new Vector3(-49.97456f, 12.810759f, LimitPos + 12.77748f);
                    LeftHandMan.transform.position = new Vector3(-50f, 12.918154f, 0);
                }
                break;
        }
        // Only LeftHandMan takes the seat rotation chosen in the switch; the right-hand models
        // keep their own rotation.
        LeftHandMan.transform.rotation = MyRotation;
        rightTuiPaiHand.animation.Play("wincardpush");
        // The left hand joins only when more than three tiles are pushed: a 4-tile hand uses both
        // hands, a 3-tile hand only the right.
        if (shouPaiList.Count > 3)
        {
            LeftHandMan.animation.Play("wincardpush_left");
        }
        // The daopai sound follows 0.6 s after the push clips start.
        StartCoroutine(WaitToplayDaopaiMusic());
    }

    /// <summary>
    /// Attaches each pushed tile to a numbered wincardpush bone of the seat's hand so it follows
    /// the push animation. It rebuilds the same tile list that ZiMoTuiPai used, from
    /// KTHuPaiDirection and HuType.
    /// </summary>
    public void CardPushGuaZai()
    {
        List<GameObject> shouPaiList = new List<GameObject>();
        switch (KTHuPaiDirection)
        {
            case DeskDircetion.当前:
                shouPaiList.AddRange(MyShouPai);
                break;
            case DeskDircetion.右边:
                shouPaiList.AddRange(RightShouPai);
                break;
            case DeskDircetion.对面:
                shouPaiList.AddRange(DmShouPai);
                break;
            case DeskDircetion.左边:
                shouPaiList.AddRange(LeftShouPai);
                break;
        }
        if (HuType)
        {
            shouPaiList.RemoveAt(shouPaiList.Count - 1);
        }
        GameObject FatherObj = null;
        // i stays at the last index while j counts up, so tiles are taken from last to first and
        // bone numbers fall from 12. With 4 tiles, tile 3 goes to wincardpush12, tile 2 to 11,
        // tile 1 to 10 and tile 0 to 9.
        for (int i = shouPaiList.Count - 1, j = 0; j <= i; j++)
        {
            // Only for the local seat's non-ZiMo win, each tile is moved to layer 0 and given the
            // color and _Emission of LeftShouPai[0]'s material, so LeftShouPai must not be empty.
            if (KTHuPaiDirection == DeskDircetion.当前 && !HuType)
            {
                shouPaiList[i - j].layer = 0;
                shouPaiList[i - j].renderer.material.SetColor("_Color", LeftShouPai[0].renderer.material.color);
                shouPaiList[i - j].renderer.material.SetFloat("_Emission", LeftShouPai[0].renderer.material.GetFloat("_Emission"));
            }
            switch (KTHuPaiDirection)
            {
                case DeskDircetion.当前:
                    FatherObj = SelfHandParent["wincardpush" + (12 - j)];
                    break;
                case DeskDircetion.右边:
                    FatherObj = RightHandParent["wincardpush" + (12 - j)];
                    break;
                case DeskDircetion.对面:
                    FatherObj = DmHandParent["wincardpush" + (12 - j)];
                    break;
                case DeskDircetion.左边:
                    FatherObj = LeftHandParent["wincardpush" + (12 - j)];
                    break;
            }

            MyRotation.eulerAngles = new Vector3(90f, 0f, 0f);

            // Local position is zeroed so the tile sits exactly on its bone; its rotation is left
            // unchanged.
            shouPaiList[i - j].transform.parent = FatherObj.transform;
            shouPaiList[i - j].transform.localPosition = Vector3.zero;



        }
    }

    /// <summary>
    /// Delays the daopai sound so it plays partway into the push or reveal animation instead of at
    /// once.
    /// </summary>
    IEnumerator WaitToplayDaopaiMusic()
    {
        yield return new WaitForSeconds(0.6f);
        AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["daopai"]);
    }

    /// <summary>
    /// Plays the impact sound half a second after OutMjMusic starts the discard sound.
    /// </summary>
    IEnumerator PengSound()
    {
        yield return new WaitForSeconds(0.5f);
        AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["mjpengzhuang"]);
    }

    /// <summary>
    /// 扣听牌
    /// </summary>
    /// <param name="direction"></param>
    /// <param name="seconds"></param>
    /// <returns></returns>
    private IEnumerator KouTingDaoPai(DeskDircetion direction, float seconds)
    {
        if (DeskDircetion.当前 == direction)
        {
            yield return new WaitForSeconds(0);
        }
        yield return new WaitForSeconds(1f);

        GameObject rightTuiPaiHand = null;
        // KouTingGuaZai and KouTingXieZai take no arguments and read this field to find the seat.
        KTHuPaiDirection = direction;
        bool needLeftHand = false;

        float LimitPos;
        switch (direction)
        {
            case DeskDircetion.当前:
                // The local seat plays no reveal here; after the wait the coroutine ends, having
                // only set KTHuPaiDirection.
                yield break;
            case DeskDircetion.右边:
                rightTuiPaiHand = RightHand;
                MyRotation.eulerAngles = new Vector3(0, 270f, 0f);
                LimitPos = RightShouPai.Max(item => item.transform.position.z);
                // The left hand is used only for hands of more than five tiles: 6 tiles needs both
                // hands, 5 only the right.
                if (RightShouPai.Count > 5)
                {
                    needLeftHand = true;
                }
                // The right hand sits 9 units in from the edge tile; for example, with the edge at
                // z = 8 it goes to z = −1.
                rightTuiPaiHand.transform.position = new Vector3(50f, 12.810759f, LimitPos - 9f);
                LeftHandMan.transform.position = new Vector3(50f, 12.9f, 2.7f);
                break;
            case DeskDircetion.对面:
                rightTuiPaiHand = DmHand;
                MyRotation.eulerAngles = new Vector3(0, 180f, 0f);
                LimitPos = DmShouPai.Min(item => item.transform.position.x);
                if (DmShouPai.Count > 5)
                {
                    needLeftHand = true;
                }
                rightTuiPaiHand.transform.position = new Vector3(LimitPos + 9f, 12.810759f, 50f);
                LeftHandMan.transform.position = new Vector3(2.7f, 12.9f, 50);
                break;
            case DeskDircetion.左边:
                rightTuiPaiHand = LeftHand;
                MyRotation.eulerAngles = new Vector3(0f, 90f, 0f);
                LimitPos = LeftShouPai.Min(item => item.transform.position.z);
                if (LeftShouPai.Count > 5)
                {
                    needLeftHand = true;
                }
                rightTuiPaiHand.transform.position = new Vector3(-50f, 12.810759f, LimitPos + 9f);
                LeftHandMan.transform.position = new Vector3(-50f, 12.9f, 2.7f);
                break;
        }
        LeftHandMan.transform.rotation = MyRotation;
        // The reveal clips take the place of the wincardpush clips used by ZiMoTuiPai; the daopai
        // sound again follows 0.6 s later.
        rightTuiPaiHand.animation.Play("rightbackcard");
        if (needLeftHand)
        {
            LeftHandMan.animation.Play("leftbackcard");
        }
        StartCoroutine(WaitToplayDaopaiMusic());


    }

    /// <summary>
    /// 将手牌悬挂前面再出现
    /// </summary>
    public void KouTingGuaZai()
    {
        // Does the same bone-attachment step as CardPushGuaZai, but uses losecardpush bones and
        // the full hand with no tile dropped.
        List<GameObject> shouPaiList = new List<GameObject>();
        switch (KTHuPaiDirection)
        {
            case DeskDircetion.当前:
                // The local seat's tiles are never attached, in line with KouTingDaoPai, which
                // plays nothing for that seat.
                return;

            case DeskDircetion.右边:
                shouPaiList.AddRange(RightShouPai);
                break;
            case DeskDircetion.对面:
                shouPaiList.AddRange(DmShouPai);
                break;
            case DeskDircetion.左边:
                shouPaiList.AddRange(LeftShouPai);
                break;
        }
        GameObject FatherObj = null;
        // j starts at 12 and falls by one per tile, so the last tile goes to losecardpush12 and
        // the one before to 11. For example, 5 tiles use bones 12 down to 8.
        int j = 12;
        for (int i = shouPaiList.Count - 1; i >= 0; i--)
        {
            switch (KTHuPaiDirection)
            {
                case DeskDircetion.右边:
                    FatherObj = RightHandParent["losecardpush" + (j--)];
                    break;
                case DeskDircetion.对面:
                    FatherObj = DmHandParent["losecardpush" + (j--)];
                    break;
                case DeskDircetion.左边:
                    FatherObj = LeftHandParent["losecardpush" + (j--)];
                    break;
            }

            shouPaiList[i].transform.parent = FatherObj.transform;
            shouPaiList[i].transform.localPosition = Vector3.zero;
        }

    }

    /// <summary>
    /// 显示手牌
    /// </summary>
    public void KouTingXieZai()
    {
        // Returns each tile from its losecardpush bone to the seat's hand-tile parent and resets
        // its local rotation to the seat's facing. The parent setter keeps the world position the
        // animation left.
        switch (KTHuPaiDirection)
        {
            case DeskDircetion.当前:
                break;
            case DeskDircetion.右边:
                MyRotation.eulerAngles = new Vector3(0f, 270f, 0f);
                RightShouPai.ForEach(item =>
                {
                    item.transform.parent = RightSPParent.transform;
                    item.transform.localRotation = MyRotation;
                });
                break;
            case DeskDircetion.对面:
                MyRotation.eulerAngles = new Vector3(0f, 180f, 0f);
                DmShouPai.ForEach(item =>
                {
                    item.transform.parent = DmSPParent.transform;
                    item.transform.localRotation = MyRotation;
                });
                break;
            case DeskDircetion.左边:
                MyRotation.eulerAngles = new Vector3(0f, 90f, 0f);
                LeftShouPai.ForEach(item =>
                {
                    item.transform.parent = LeftSPParent.transform;
                    item.transform.localRotation = MyRotation;
                });
                break;
        }

    }
    #endregion

    #region 创建牌墙
    /// <summary>
    /// Builds four walls of 36 tiles, 18 stacks of two per seat, each under its seat's wall parent,
    /// and then starts the wall animation.
    /// </summary>
    private void CreatePaiQiang()
    {
        Vector3 BeginPosMy = new Vector3(-16.2f, -3.1f, -22.34f);
        Vector3 BeginPosLeft = new Vector3(-22.19f, -3.1f, 16.17f);
        Vector3 BeginPosRight = new Vector3(22.19f, -3.1f, -16.17f);
        Vector3 BeginPosDm = new Vector3(16.2f, -3.1f, 22.34f);

        MyRotation.eulerAngles = new Vector3(0, 0f, 0f);
        LeftRotation.eulerAngles = new Vector3(0f, 90f, 0f);
        RightRotation.eulerAngles = new Vector3(0, 270f, 0f);
        DmRotation.eulerAngles = new Vector3(0f, 180f, 0f);


        // Even i is the bottom tile (y = −3.1) and odd i the top (y = −1.68). The row advances 1.9
        // before each new pair, so i = 0 and 1 share a column, i = 2 and 3 sit 1.9 further on, and
        // the last pair sits 17 × 1.9 = 32.3 from the start.
        for (int i = 0; i < 36; i++)
        {
            if (i % 2 == 0)
            {
                BeginPosMy.y = -3.1f;
            }
            else
            {
                BeginPosMy.y = -1.68f;
            }
            if (i > 0 && i % 2 == 0)
            {
                BeginPosMy.x += 1.9f;
            }
            // Inserting at 0 reverses creation order, so index k of MyPaiQiang holds the tile
            // named MyMJ_k; i = 35 makes MyMJ_0, which ends up first.
            MyPaiQiang.Insert(0,
            CreatePaiQiangMaJiang(
                  BeginPosMy,
                  MyRotation,
                  MyPQParent.transform, "MyMJ", "MyMJ_" + (35 - i)));
        }
        for (int i = 0; i < 36; i++)
        {
            if (i % 2 == 0)
            {
                BeginPosLeft.y = -3.1f;//第一个麻将
            }
            else
            {
                BeginPosLeft.y = -1.68f;//第二个麻将
            }
            if (i > 0 && i % 2 == 0)
            {
                // Each seat steps along its own axis and sign: Left −z, Right +z, Dm −x and My +x.
                BeginPosLeft.z -= 1.9f;
            }
            LeftPaiQiang.Insert(0,
            CreatePaiQiangMaJiang(
                  BeginPosLeft,
                  LeftRotation,
                  LeftPQParent.transform,
                   "LeftMJ",
                   "LeftMJ_" + (35 - i)));
        }
        for (int i = 0; i < 36; i++)
        {
            if (i % 2 == 0)
            {
                BeginPosRight.y = -3.1f;
            }
            else
            {
                BeginPosRight.y = -1.68f;
            }
            if (i > 0 && i % 2 == 0)
            {
                BeginPosRight.z += 1.9f;
            }
            RightPaiQiang.Insert(0,
            CreatePaiQiangMaJiang(
                  BeginPosRight,
                  RightRotation,
                  RightPQParent.transform,
                   "RightMJ",
                   "RightMJ_" + (35 - i)));
        }
        for (int i = 0; i < 36; i++)
        {
            if (i % 2 == 0)
            {
                BeginPosDm.y = -3.1f;
            }
            else
            {
                BeginPosDm.y = -1.68f;
            }
            if (i > 0 && i % 2 == 0)
            {
                BeginPosDm.x -= 1.9f;
            }
            DmPaiQiang.Insert(0,
           CreatePaiQiangMaJiang(
                 BeginPosDm,
                 DmRotation,
                 DmPQParent.transform, "DmMJ", "DmMJ_" + (35 - i)));
        }

        // The walls must exist before this call, because PaiQaingDongHua's jitter step reads
        // children of the wall parents.
        PaiQaingDongHua();
    }

    /// <summary>
    /// Same as the five-argument overload below, but the caller chooses isPaiBei.
    /// </summary>
    private GameObject CreatePai(Vector3 position, Quaternion rotation, Transform parent, string tag, string namePrefix, bool isPaiBei)
    {
        GameObject prefab = CreatePai(position, rotation, namePrefix, isPaiBei);
        prefab.tag = tag;
        // The parent is set after the world position; Unity keeps the world pose, so the tile
        // stays where it was placed.
        prefab.transform.parent = parent;
        return prefab;
    }

    /// <summary>
    /// 创建牌墙上麻将
    /// </summary>
    /// <param name="position"></param>
    /// <param name="rotation"></param>
    /// <param name="parent"></param>
    /// <param name="tag"></param>
    /// <param name="namePrefix"></param>
    /// <returns></returns>
    private GameObject CreatePaiQiangMaJiang(Vector3 position, Quaternion rotation, Transform parent, string tag, string namePrefix)
    {
       
        // Wall tiles use PaiQiangMaJiangScale, whereas tiles from CreatePai use ConstString.Scale;
        // both get Mj_Texture.
        GameObject prefab = (GameObject)Instantiate(Mj);   //克隆麻将
        prefab.name = namePrefix;                                   //命名
        prefab.transform.position = position;                       //设置坐标
        prefab.transform.rotation = rotation;                       //设置角度
        prefab.transform.localScale = PaiQiangMaJiangScale;       //设置缩放
        // Reading renderer.material gives the clone its own material instance in Unity, so this
        // texture is set per tile.
        prefab.gameObject.renderer.material.mainTexture = Mj_Texture;
        prefab.tag = tag;
        prefab.transform.parent = parent;
        return prefab;
    }
    /// <summary>
    /// 创建手上的麻将
    /// </summary>
    /// <param name="position"></param>
    /// <param name="rotation"></param>
    /// <param name="parent"></param>
    /// <param name="tag"></param>
    /// <param name="namePrefix"></param>
    /// <returns></returns>
    private GameObject CreatePai(Vector3 position, Quaternion rotation, Transform parent, string tag, string namePrefix)
    {
        GameObject prefab = CreatePai(position, rotation, namePrefix, false);
        prefab.tag = tag;
        prefab.transform.parent = parent;
        return prefab;
    }
    /// <summary>
    /// Core of the CreatePai overloads: it clones Mj and sets name, world pose, ConstString.Scale
    /// and texture. The other overloads add a tag and parent or pass isPaiBei as false.
    /// </summary>
    private GameObject CreatePai(Vector3 position, Quaternion rotation, string namePrefix, bool isPaiBei)
    {
        GameObject prefab = null;
        if (isPaiBei)//克隆牌背
        {
            prefab = (GameObject)Instantiate(Mj);

        }
        else
        {
            prefab = (GameObject)Instantiate(Mj);//克隆麻将
        }
        prefab.name = namePrefix;                                   //命名
        prefab.transform.position = position;                       //设置坐标
        prefab.transform.rotation = rotation;                       //设置角度
        prefab.transform.localScale = ConstString.Scale;         //设置缩放
        prefab.gameObject.renderer.material.mainTexture = Mj_Texture;
        return prefab;
    }
    private GameObject CreatePai(Vector3 position, Quaternion rotation, string namePrefix)
    {
        return CreatePai(position, rotation, namePrefix, false);
    }
    /// <summary>
    /// Starts the wall animation. It moves portal_strips to its start position, jitters the wall
    /// tiles and raises the step-1 flag that PlayingPaiQiang checks. GameObject.Find returns null
    /// when no object has that name, so the scene must contain portal_strips.
    /// </summary>
    private void PaiQaingDongHua()
    {
        PaiDian = GameObject.Find("portal_strips");
        PaiDianEndPos = new Vector3(0f, -4.34f, -7.63f);
        PaiDian.transform.position = PaiDianEndPos;
        ChangLittlePos();
        IsPlayPaiQaingstep1 = true;
        AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["chumj"]);
    }
    /// <summary>
    /// Moves by Time.deltaTime, so each call advances one frame. Step 1 eases the wall parents to
    /// their first targets. Step 2 raises them and portal_strips together, then calls
    /// CreateShouPai.
    /// </summary>
    private void PlayingPaiQiang()
    {
        if (IsPlayPaiQaingstep1)
        {
            Vector3 posMy = new Vector3(0, 1.12f, 2.86f);
            Vector3 posLeft = new Vector3(2.93f, 1.12f, -0.75f);
            Vector3 posRight = new Vector3(-3.23f, 1.12f, -0.75f);
            Vector3 posDm = new Vector3(0, 1.12f, -4.2f);
            // Lerp with t = deltaTime × speedPaiQaing covers a fixed share of the remaining
            // distance each call, so motion slows near the target and never quite reaches it. For
            // example, at 60 fps with speedPaiQaing of 6, t = 0.1 and each frame covers 10% of
            // what remains.
            MyPQParent.transform.position = Vector3.Lerp(MyPQParent.transform.position, posMy, Time.deltaTime * speedPaiQaing);
            DmPQParent.transform.position = Vector3.Lerp(DmPQParent.transform.position, posDm, Time.deltaTime * speedPaiQaing);
            LeftPQParent.transform.position = Vector3.Lerp(LeftPQParent.transform.position, posLeft, Time.deltaTime * speedPaiQaing);
            RightPQParent.transform.position = Vector3.Lerp(RightPQParent.transform.position, posRight, Time.deltaTime * speedPaiQaing);
            // Only MyPQParent's distance decides the switch: squared distance under 0.1, about
            // 0.32 units. The other three parents stay wherever they had reached.
            if ((MyPQParent.transform.position - posMy).sqrMagnitude < 0.1f)
            {
                IsPlayPaiQaingstep1 = false;
                IsPlayPaiQaingstep2 = true;
                // FengJuAni plays only when GlobalClass.IsYiQuanSai is set, once, at the switch to
                // step 2.
                if (GlobalClass.IsYiQuanSai)
                {
                    FengJuAni();
                }
            }
        }
        if (IsPlayPaiQaingstep2)
        {
            Vector3 posMy = new Vector3(0, 3.812f, 2.7f);
            Vector3 posLeft = new Vector3(2.8f, 3.812f, 0f);
            Vector3 posRight = new Vector3(-3f, 3.812f, 0);
            Vector3 posDm = new Vector3(0, 3.812f, -2.9f);
            MyPQParent.transform.position = Vector3.Lerp(MyPQParent.transform.position, posMy, Time.deltaTime * speedPaiQaing);
            DmPQParent.transform.position = Vector3.Lerp(DmPQParent.transform.position, posDm, Time.deltaTime * speedPaiQaing);
            LeftPQParent.transform.position = Vector3.Lerp(LeftPQParent.transform.position, posLeft, Time.deltaTime * speedPaiQaing);
            RightPQParent.transform.position = Vector3.Lerp(RightPQParent.transform.position, posRight, Time.deltaTime * speedPaiQaing);


            Vector3 posPaiDian = new Vector3(0, -0.5f, 0f);

            PaiDian.transform.position = Vector3.Lerp(PaiDian.transform.position, posPaiDian, Time.deltaTime * speedPaiQaing);
            // Snapping once the squared distance drops below 0.001 lets the equality test below
            // pass, which Lerp alone would not achieve.
            if ((PaiDian.transform.position - posPaiDian).sqrMagnitude < 0.001f)
            {
                PaiDian.transform.position = posPaiDian;
            }

            if (PaiDian.transform.position == posPaiDian)
            {
                IsPlayPaiQaingstep2 = false;
                // CreateShouPai runs once because the step-2 flag is cleared just before it. The
                // wall parents are not snapped, so they may still be short of their step-2
                // targets.
                CreateShouPai(MyListMajiang);
            }
        }
    }
    private void ChangLittlePos()
    {
        // A new System.Random is made on each call; NextDouble() / 10 gives offsets in [0, 0.1).
        System.Random random = new System.Random();
        for (int i = 0; i < 34; i++)
        {
            // The same offset is applied to child i of all four walls, across each row: along z
            // for My and Dm, whose rows run in x, and along x for Left and Right, whose rows run
            // in z. Only the first 34 children of each parent are shifted, always in the positive
            // direction.
            float random1 = (float)random.NextDouble() / 10f;
            Transform child = MyPQParent.transform.GetChild(i);
            child.position = new Vector3(child.position.x, child.position.y, child.position.z + random1);
            Transform child1 = LeftPQParent.transform.GetChild(i);
            child1.position = new Vector3(child1.position.x + random1, child1.position.y, child1.position.z);

            Transform child2 = RightPQParent.transform.GetChild(i);
            child2.position = new Vector3(child2.position.x + random1, child2.position.y, child2.position.z);

            Transform child3 = DmPQParent.transform.GetChild(i);
            child3.position = new Vector3(child3.position.x, child3.position.y, child3.position.z + random1);
        }
    }
    #endregion
}
