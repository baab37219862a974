/*
 * Plays the end-of-hand tile-push animations for one seat and handles the scene's Unity lifecycle
 * and server callbacks. ZiMoTuiPai and KouTingDaoPai place the hand models against the outermost
 * tile of a seat, play the push clips and a delayed sound, and store KTHuPaiDirection (and HuType)
 * in shared fields. CardPushGuaZai, KouTingGuaZai and KouTingXieZai read those fields, so they
 * only act on the seat that was last animated and must run after the coroutine has set it. Awake
 * checks the connection and requests game data, and Update polls per-frame animation flags. The
 * message handlers turn byte payloads into structs, queue joins and leaves during some game
 * states, parse prop strings and show filtered chat bubbles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;


public partial class Main :GameParent
{

    #region 免洗牌
    /// <summary>
    /// Waits `seconds`, then records the seat and win type in KTHuPaiDirection and HuType for
    /// CardPushGuaZai. It sets the hand pose from the seat's tiles, plays the push clips, and may
    /// start the DelaySanDian effect.
    /// </summary>
    private IEnumerator ZiMoTuiPai(DeskDircetion direction,bool isZiMo,List<MaJiang> mjlist,float seconds)
    {
        yield return new WaitForSeconds(seconds);
        if (ConstString.ThreeDhand)
        {
            ShowHandSkin();
        }
        KTHuPaiDirection = direction;
        HuType = isZiMo;

        // A copy, so that dropping the drawn tile below leaves the seat's own tile list unchanged;
        // the copy is only used later for the left-hand count check.
        List<GameObject> shouPaiList = new List<GameObject>();
        GameObject rightTuiPaiHand = null;
        float LimitPos;
        switch (direction)
        {
            case DeskDircetion.当前:
                rightTuiPaiHand = SelfHand;
                shouPaiList.AddRange(MyShouPai); 
                if(isZiMo)
                {
                    // On a self-drawn win the last tile is left out of the count. This assumes the
                    // seat's list is not empty, since RemoveAt(-1) would throw.
                    shouPaiList.RemoveAt(shouPaiList.Count - 1);
                }

                MyRotation.eulerAngles = new Vector3(0,0,0);
                // The right hand is placed at a fixed distance from the largest x of this seat's
                // tiles. For example, LimitPos 30 on a self-drawn win puts it at x = 30 - 19.428 =
                // 10.572.
                LimitPos = MyShouPai.Max(item => item.transform.position.x);
                Debug.Log("===LimitPos=LimitPos==LimitPos===="+LimitPos);
                {

                    if (isZiMo)
                    {
                        rightTuiPaiHand.transform.position = new Vector3(LimitPos - 19.428f, 12.810759f, -49.97456f);
                        LeftHandMan.transform.position = new Vector3(-6.9f, 12.727f, -50f);
                        // The effect needs both the full untrimmed hand size (14 with the drawn
                        // tile, 13 without) and at least 4 in AllFanShu; the same rule repeats for
                        // every seat.
                        if (MyShouPai.Count == 14 && AllFanShu >= 4)
                        {
                            StartCoroutine(DelaySanDian(direction, isZiMo));
                        }
                    }
                    else
                    {
                        rightTuiPaiHand.transform.position = new Vector3(LimitPos - 12.78f, 12.810759f, -49.97456f);
                        LeftHandMan.transform.position = new Vector3(-7.17f, 12.727f, -50f);
                        if (MyShouPai.Count == 13 && AllFanShu >= 4)
                        {
                            StartCoroutine(DelaySanDian(direction, isZiMo));
                        }
                    }
                }
                break;
             case DeskDircetion.右边:
                rightTuiPaiHand = RightHand;
                shouPaiList.AddRange(RightShouPai);
                if (isZiMo)
                {
                    shouPaiList.RemoveAt(shouPaiList.Count - 1);
                }

                MyRotation.eulerAngles = new Vector3(0, 270, 0);//270
                // This seat's tiles run along z, so the hand is measured from the largest z rather
                // than x.
                LimitPos = RightShouPai.Max(item => item.transform.position.z);
                if (isZiMo)
                {
                    // A count of 1 after trimming means the seat held two tiles; the hand is then
                    // placed 2 units nearer (15.4279 instead of 17.4279).
                    if (shouPaiList.Count == 1)
                    {
                        rightTuiPaiHand.transform.position = new Vector3(49.97456f, 12.810759f, LimitPos - 15.4279f);
                        LeftHandMan.transform.position = new Vector3(50f, 12.78f,1.5f);
                    }
                    else
                    {
                        rightTuiPaiHand.transform.position = new Vector3(49.97456f, 12.810759f, LimitPos - 17.4279f);
                        LeftHandMan.transform.position = new Vector3(50f, 12.78f, 1.5f);
                    }
                    if (RightShouPai.Count == 14 && AllFanShu >= 4)
                    {
                        StartCoroutine(DelaySanDian(direction, isZiMo));
                    }
                }                     
                else
                {
                    rightTuiPaiHand.transform.position = new Vector3(49.97456f, 12.810759f, LimitPos - 12.77748f);
                    LeftHandMan.transform.position = new Vector3(50f, 12.78f, 0f);
                    if (RightShouPai.Count == 13 && AllFanShu >= 4)
                    {
                        StartCoroutine(DelaySanDian(direction, isZiMo)); 
                    }
                }
                break;
            case DeskDircetion.对面:
                rightTuiPaiHand = DmHand;
                shouPaiList.AddRange(DmShouPai);
                if (isZiMo)
                {
                    shouPaiList.RemoveAt(shouPaiList.Count - 1);
                }

                MyRotation.eulerAngles = new Vector3(0, 180, 0);//180

                // The opposite seat is mirrored: it uses the smallest x and adds the offsets
                // instead of subtracting them.
                LimitPos = DmShouPai.Min(item => item.transform.position.x);
                if (isZiMo)
                {
                    if (shouPaiList.Count == 1)
                    {
                        rightTuiPaiHand.transform.position = new Vector3(LimitPos + 15.4279f, 12.810759f, 49.97456f);
                        LeftHandMan.transform.position = new Vector3(-6.1f, 12.810759f, 50f);
                    }
                    else
                    {
                        rightTuiPaiHand.transform.position = new Vector3(LimitPos + 17.4279f, 12.810759f, 49.97456f);
                        LeftHandMan.transform.position = new Vector3(2.5f, 12.810759f, 50f);
                    }
                    if (DmShouPai.Count == 14 && AllFanShu >= 4)
                    {
                        StartCoroutine(DelaySanDian(direction, isZiMo));
                    }
                }
                else
                {
                    rightTuiPaiHand.transform.position = new Vector3(LimitPos + 12.77748f, 12.810759f, 49.97456f);
                    LeftHandMan.transform.position = new Vector3(0, 12.810759f, 50f);
                    if (DmShouPai.Count == 13 && AllFanShu >= 4)
                    {
                        StartCoroutine(DelaySanDian(direction, isZiMo));
                    }
                }
                break;
            case DeskDircetion.左边:
                rightTuiPaiHand = LeftHand;
                shouPaiList.AddRange(LeftShouPai);
                if (isZiMo)
                {
                    shouPaiList.RemoveAt(shouPaiList.Count - 1);
                }
                MyRotation.eulerAngles = new Vector3(0, 90, 0);//90

                // The left seat uses the smallest z and adds the offsets, mirroring the right
                // seat.
                LimitPos = LeftShouPai.Min(item => item.transform.position.z);
                if (isZiMo)
                {
                    if (shouPaiList.Count == 1)
                    {
                        rightTuiPaiHand.transform.position = new Vector3(-49.97456f, 12.810759f, LimitPos+15.4279f);
                        LeftHandMan.transform.position = new Vector3(-50, 12.918154f, -1.5f);
                    }
                    else
                    {
                        rightTuiPaiHand.transform.position = new Vector3(-49.97456f, 12.810759f, LimitPos + 17.4279f);
                        LeftHandMan.transform.position = new Vector3(-50, 12.918154f, -1.5f);
                    }
                    if (LeftShouPai.Count == 14 && AllFanShu >= 4)
                    {
                        StartCoroutine(DelaySanDian(direction, isZiMo));
                    }
                }
                else
                {
                    rightTuiPaiHand.transform.position = new Vector3(-49.97456f, 12.810759f, LimitPos + 12.77748f);
                    LeftHandMan.transform.position = new Vector3(-50, 12.918154f, 0);
                    if (LeftShouPai.Count == 13 && AllFanShu >= 4)
                    {
                        StartCoroutine(DelaySanDian(direction, isZiMo));
                    }
                }
                break;
        }
        // MyRotation is a shared field that every case above overwrites, so the left hand always
        // faces the seat chosen in this call.
        LeftHandMan.transform.rotation = MyRotation;
        // The legacy Animation component on the chosen hand plays the push clip; the left hand
        // only joins in when the trimmed copy still holds more than 3 tiles.
        rightTuiPaiHand.animation.Play("wincardpush");
        if (shouPaiList.Count > 3)
        {
            LeftHandMan.animation.Play("wincardpush_left");
        }
        
        // The fall sound is started 0.6 s later through its own coroutine, so this method does not
        // wait for it.
        StartCoroutine(WaitToplayDaopaiMusic());
    }

    /// <summary>
    /// Moves the winning seat's tiles onto numbered "wincardpush" anchors under that seat's hand
    /// parent, using the KTHuPaiDirection and HuType stored by ZiMoTuiPai.
    /// </summary>
    public void CardPushGuaZai()
    {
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
                // Leaves the drawn tile where it is, matching the trimmed count used in
                // ZiMoTuiPai.
                shouPaiList.RemoveAt(shouPaiList.Count - 1);//自摸胡
            }


            GameObject yupaidi = null;

            // Tiles are walked from last to first, and tile index - i goes to anchor 12 - i. With
            // 13 tiles, tile 12 goes to wincardpush12 and tile 0 to wincardpush0; with 10 tiles,
            // tile 9 goes to 12 and tile 0 to 3.
            int index = shouPaiList.Count - 1;
            for (int i = 0; i <= shouPaiList.Count - 1; i++)
            {
                // On a discard win by the 当前 seat, its tiles are set to layer 0 and copy the color
                // and _Emission of LeftShouPai[0], so they look like another seat's tiles. This
                // needs LeftShouPai to be non-empty.
                if(KTHuPaiDirection==DeskDircetion.当前 && !HuType)//自己按到牌的
                {
                    shouPaiList[index - i].layer = 0;
                    shouPaiList[index - i].renderer.material.SetColor("_Color", LeftShouPai[0].renderer.material.color);
                    shouPaiList[index - i].renderer.material.SetFloat("_Emission", LeftShouPai[0].renderer.material.GetFloat("_Emission"));
                }
                switch (KTHuPaiDirection)
                {
                    case DeskDircetion.当前:
                        yupaidi = SelfHandParent["wincardpush" + (12 - i)];
                        break;
                    case DeskDircetion.右边:
                        yupaidi = RightHandParent["wincardpush" + (12 - i)];
                        break;
                    case DeskDircetion.对面:
                        yupaidi = DmHandParent["wincardpush" + (12 - i)];
                        break;
                    case DeskDircetion.左边:
                        yupaidi = LeftHandParent["wincardpush" + (12 - i)];
                        break;
                }
                MyRotation.eulerAngles = new Vector3(90,0,0);
                // Once parented, the zero local position puts the tile exactly on the anchor, and
                // it follows the anchor's transform from then on.
                shouPaiList[index - i].transform.parent = yupaidi.transform;
                shouPaiList[index - i].transform.localPosition = Vector3.zero;
            }
        }
    }
    #endregion

    #region 下(左)抠听、摊牌、推倒动画
    /// <summary>
    /// PlayOneShot lets this clip overlap whatever the shared audio source is already playing.
    /// </summary>
    IEnumerator WaitToplayDaopaiMusic()
    {
        yield return new WaitForSeconds(0.6f);
        AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["daopai"]);
    }

    /// <summary>
    /// Plays the "mjpengzhuang" clip 0.5 s after the coroutine starts, on the same audio source as
    /// the fall sound.
    /// </summary>
    IEnumerator PengSound()
    {
        yield return new WaitForSeconds(0.5f);
        AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["mjpengzhuang"]);
    }

    //延迟三点  zimo true ，hupai false
    public IEnumerator DelaySanDian(DeskDircetion desk,bool zimo)
    {       
        // After 0.8 s, spawns the effect prefab next to a tile near the end of the seat's hand. It
        // uses the second-to-last tile when zimo is false; when zimo is true, x and y come from
        // the third-to-last tile, which skips the drawn one.
        yield return new WaitForSeconds(0.8f);
        GameObject TopSanDian = GameObject.Instantiate(AssetsLoader.MaJiangRes.spare2["MJ_ZMSD"]) as GameObject;
        if (!zimo)
        {
            switch (desk)
            {
                case DeskDircetion.当前:
                    // For example, a tile at (20, 10, -48) puts the effect at (5.2, 10.41,
                    // -45.64).
                    TopSanDian.transform.position = new Vector3(MyShouPai[MyShouPai.Count - 2].transform.position.x - 14.8f, MyShouPai[MyShouPai.Count - 2].transform.position.y + 0.41f, MyShouPai[MyShouPai.Count - 2].transform.position.z + 2.36f);
                    break;
                case DeskDircetion.右边:
                    // Only the right and left seats turn the effect 90 degrees about y; the other
                    // two keep the prefab's rotation.
                    TopSanDian.transform.eulerAngles = new Vector3(0, 90, 0);
                    TopSanDian.transform.position = new Vector3(RightShouPai[RightShouPai.Count - 2].transform.position.x + 2.4f, RightShouPai[RightShouPai.Count - 2].transform.position.y + 0.3f, RightShouPai[RightShouPai.Count - 2].transform.position.z - 4.86f);
                    break;
                case DeskDircetion.对面:
                    TopSanDian.transform.position = new Vector3(DmShouPai[DmShouPai.Count - 2].transform.position.x + 5f, DmShouPai[DmShouPai.Count - 2].transform.position.y + 0.26f, DmShouPai[DmShouPai.Count - 2].transform.position.z + 2.5f);
                    break;
                case DeskDircetion.左边:
                    TopSanDian.transform.eulerAngles = new Vector3(0, 90, 0);
                    TopSanDian.transform.position = new Vector3(LeftShouPai[LeftShouPai.Count - 2].transform.position.x + 2.4f, LeftShouPai[LeftShouPai.Count - 2].transform.position.y + 0.3f, LeftShouPai[LeftShouPai.Count - 2].transform.position.z + 14.8f);
                    break;
            }
        }
        else
        {
            switch (desk)
            {
                case DeskDircetion.当前:
                    TopSanDian.transform.position = new Vector3(MyShouPai[MyShouPai.Count - 3].transform.position.x - 14.8f, MyShouPai[MyShouPai.Count - 3].transform.position.y + 0.41f, MyShouPai[MyShouPai.Count - 3].transform.position.z + 2.36f);
                    break;
                case DeskDircetion.右边:
                    TopSanDian.transform.eulerAngles = new Vector3(0, 90, 0);
                    TopSanDian.transform.position = new Vector3(RightShouPai[RightShouPai.Count - 3].transform.position.x + 2.4f, RightShouPai[RightShouPai.Count - 3].transform.position.y + 0.3f, RightShouPai[RightShouPai.Count - 2].transform.position.z - 4.86f);
                    break;
                case DeskDircetion.对面:
                    TopSanDian.transform.position = new Vector3(DmShouPai[DmShouPai.Count - 3].transform.position.x + 5f, DmShouPai[DmShouPai.Count - 3].transform.position.y + 0.26f, DmShouPai[DmShouPai.Count - 2].transform.position.z + 2.5f);
                    break;
                case DeskDircetion.左边:
                    TopSanDian.transform.eulerAngles = new Vector3(0, 90, 0);
                    TopSanDian.transform.position = new Vector3(LeftShouPai[LeftShouPai.Count - 3].transform.position.x + 2.4f, LeftShouPai[LeftShouPai.Count - 3].transform.position.y + 0.3f, LeftShouPai[LeftShouPai.Count - 2].transform.position.z + 14.8f);
                    break;
            }
        }    
        // Setting audio.clip and calling Play replaces whatever that source was playing, unlike
        // the PlayOneShot calls above.
        yield return new WaitForSeconds(0.5f);
        AnimationMusicObject.audio.clip = AnimationMusicClip["shandian"];
        AnimationMusicObject.audio.Play();       
        // The effect is destroyed 2.2 s after the sound, so it lives 2.7 s in all.
        yield return new WaitForSeconds(2.2f);
        UnityEngine.GameObject.Destroy(TopSanDian);
    }

    /// <summary>
    /// Waits about a second, records the seat in KTHuPaiDirection for KouTingGuaZai and
    /// KouTingXieZai, and plays the tile-turning clips for the 右边, 对面 or 左边 seat. HuType is left
    /// unchanged.
    /// </summary>
    private IEnumerator KouTingDaoPai(DeskDircetion direction,float seconds)
    {
        if(direction == DeskDircetion.当前)
        {
            yield return new WaitForSeconds(0);
        }
        yield return new WaitForSeconds(1f);
        GameObject rightTuiPaiHand = null;
        KTHuPaiDirection = direction;
        bool bMoveLeftHand = false;
        float LimitPos;
        switch(direction)
        {           
            case DeskDircetion.右边:
                rightTuiPaiHand = RightHand;
                MyRotation.eulerAngles = new Vector3(0, 270, 0);//270
                // The hand offset here is a flat 9 units from the extreme tile; for example,
                // LimitPos 20 puts the right hand at z = 11.
                LimitPos= RightShouPai.Max(item => item.transform.position.z);
                  
                rightTuiPaiHand.transform.position = new Vector3(49.97456f, 12.810759f, LimitPos - 9f);
                LeftHandMan.transform.position = new Vector3(50, 12.9f,2.7f);
                // This uses the seat's full tile count, since nothing is trimmed in this path; the
                // left-hand clip plays only when more than 3 tiles remain.
                if (RightShouPai.Count > 3)
                {
                    bMoveLeftHand = true;
                }
                break;
            case DeskDircetion.对面:
                rightTuiPaiHand = DmHand;
                MyRotation.eulerAngles = new Vector3(0, 180, 0);//180 
                LimitPos = DmShouPai.Min(item => item.transform.position.x);

                rightTuiPaiHand.transform.position = new Vector3(LimitPos + 9f, 12.810759f, 49.97456f);
                LeftHandMan.transform.position = new Vector3(2.7f, 12.9f, 50);
                if (DmShouPai.Count > 3)
                {
                    bMoveLeftHand = true;
                }
                break;
            case DeskDircetion.左边:
                rightTuiPaiHand = LeftHand;
                MyRotation.eulerAngles = new Vector3(0, 90, 0);//90
                LimitPos = LeftShouPai.Min(item => item.transform.position.z);
                
                rightTuiPaiHand.transform.position = new Vector3(-49.97456f, 12.810759f, LimitPos + 9f);
                LeftHandMan.transform.position = new Vector3(-50, 12.9f, 2.7f);
                if (LeftShouPai.Count > 3)
                {
                    bMoveLeftHand = true;
                }
                break;
        }
        // MyRotation holds the angle set by the matching case above, so the left hand turns to
        // face that seat.
        LeftHandMan.transform.rotation = MyRotation;
        rightTuiPaiHand.animation.Play("rightbackcard");
        if (bMoveLeftHand)
        {
            LeftHandMan.animation.Play("leftbackcard");
        }
        StartCoroutine(WaitToplayDaopaiMusic());
    }

    /// <summary>
    /// Puts the tiles of the seat stored in KTHuPaiDirection onto its "losecardpush" anchors; the
    /// 当前 seat returns at once and leaves its tiles untouched.
    /// </summary>
    public void KouTingGuaZai()
    {
        List<GameObject> shouPaiList = new List<GameObject>();
        switch (KTHuPaiDirection)
        {
            case DeskDircetion.当前:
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

        GameObject yupaidi = null;

        // The post-decrement in the anchor name hands out 12, 11, 10, and so on, starting from the
        // last tile. For example, with 5 tiles, tile 4 goes to losecardpush12 and tile 0 to
        // losecardpush8.
        int index = 12;
        for (int i = shouPaiList.Count - 1; i >= 0; i--)
        {
            switch (KTHuPaiDirection)
            {
                case DeskDircetion.右边:
                    yupaidi = RightHandParent["losecardpush" + index--];
                    break;
                case DeskDircetion.对面:
                    yupaidi = DmHandParent["losecardpush" + index--];
                    break;
                case DeskDircetion.左边:
                    yupaidi = LeftHandParent["losecardpush" + index--];
                    break;
            }
            // Each tile is snapped onto its anchor's origin, so it then moves with that anchor.
            shouPaiList[i].transform.parent = yupaidi.transform;
            shouPaiList[i].transform.localPosition = Vector3.zero;
        }
    }

    //抠听牌变为正常手把牌
    public void KouTingXieZai()
    {
        // Moves every tile of the stored seat back under its normal hand parent and resets its
        // local rotation to that seat's angle; the 当前 seat matches no case and nothing changes.
        // ForEach runs the delegate right away, so every tile gets the MyRotation set just before
        // it.
        switch (KTHuPaiDirection)
        {
            case DeskDircetion.右边:
                MyRotation.eulerAngles = new Vector3(0, 270, 0);//270
                RightShouPai.ForEach(delegate(GameObject item)
                {
                    item.transform.parent = RightSPParent.transform;
                    item.transform.localRotation = MyRotation;
                });
                break;
            case DeskDircetion.对面:
                MyRotation.eulerAngles = new Vector3(0, 180, 0);//180
                DmShouPai.ForEach(delegate(GameObject item)
                {
                    item.transform.parent = DmSPParent.transform;
                    item.transform.localRotation = MyRotation;
                });
                break;
            case DeskDircetion.左边:
                MyRotation.eulerAngles = new Vector3(0, 90, 0);//90                              
                LeftShouPai.ForEach(delegate(GameObject item)
                {
                    item.transform.parent = LeftSPParent.transform;
                    item.transform.localRotation = MyRotation;
                });        
                break;
        }
    }
    #endregion

    void Awake()
    {
        Application.targetFrameRate = 60;
        // runInBackground keeps the scene updating while the window is not focused.
        Application.runInBackground = true;
        QualitySettings.antiAliasing = 2;
        // Outside the editor, a lost connection disconnects and returns here, before started is
        // set and before Init runs.
        if (!SmartClient.IsConnected() && !Application.isEditor)
        {
            Common.Log("进入游戏丢失链接.......");
            Common.DisConnectServer();
            return;
        }
        // Game data is only requested when the YiQuanSai flag and the reconnect flag are both off.
        if (!GlobalClass.IsYiQuanSai && !GlobalClass.IsReconnect)
        {
            Common.Log("请求游戏数据");
            SendData(301, 51);
        }
        started = true;
        Init();
        GlobalClass.IsStartHeartSend = false;
        StartCoroutine(YBMJ_announcementView.ReBroadcast());
    }

    public override void OnApplicationQuit()
    {
        base.OnApplicationQuit();
        CloseHelp();
    }

    void Update()
    {
        // TheTime cycles 0 to 3, one step per changeInterval seconds. For example, with
        // changeInterval 0.5 and Time.time 3.2, (int)6.4 = 6, and 6 % 4 = 2.
        TheTime = (int)(Time.time / changeInterval) % 4;
        // Escape returns to a 1024x768 window only when the width differs, then starts
        // ChangeRightPos.
        if (Input.GetKeyDown(KeyCode.Escape) && Screen.width != 1024)
        {
            Screen.SetResolution(1024, 768, false);
            StartCoroutine(ChangeRightPos());
        }
        // Each per-frame step below runs only while its flag is set, except the wall update and
        // MoveEndUpDate, which run every frame.
        PlayingPaiQiang();
        if (IsEndTouzi)
        {
            ShouPaiDonghua();
        }
        if (IsMoveRightShouPai)
        {
            MoveRightShouPai();
        }
        if (IsMoveLeftShouPai)
        {
            MoveLeftShouPai();
        }
        if (IsMoveDmShouPai)
        {
            MoveDmShouPai();
        }
        MoveEndUpDate();
        // A right-click on an avatar opens the menu at a fixed screen rectangle per seat:
        // player_11 goes with RightPlayer, player_22 with DmPlayer and player_33 with LeftPlayer.
        if (RightItems.IsEnter && Input.GetKeyDown(KeyCode.Mouse1))
        {
            if (MouserEnterObjName.Equals("player_11"))
            {
                RightItems.RightClickItemSetup(new Rect(Screen.width - 156, Screen.height - 500, 116, 127), RightPlayer, PublicSkin);
            }
            else if (MouserEnterObjName.Equals("player_22"))
            {
                RightItems.RightClickItemSetup(new Rect(Screen.width / 2, 40, 116, 127), DmPlayer, PublicSkin);
            }
            else if (MouserEnterObjName.Equals("player_33"))
            {
                RightItems.RightClickItemSetup(new Rect(40, Screen.height - 500, 116, 127), LeftPlayer, PublicSkin);
            }
        }
    }

    public override void OnConnectionLost()
    {
        base.OnConnectionLost();
    }

    public override void UserForceExit(object message)
    {
    }

    public override void UserJoin(object message)
    {
        // While a hand is ending, join messages are stored in UserEnterList rather than handled at
        // once.
        if (gameStatus == GameStatus.Ending)
        {
            UserEnterList.Add(message);
            return;
        }
        UserEnterHelp(message);
    }

    public override void UserLeave(object message)
    {
        MessageStruct.UserAction userAction = DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);
        // When station 0 leaves a guiBin desk, a notice is queued and, outside match rooms, the
        // room text is updated after 2 s.
        if (userAction.station == 0 && GlobalClass.CurrenDeskInfo.guiBin)
        {
            MessageBufferStruct msgBuffer = new MessageBufferStruct();
            msgBuffer.MsgType = MsgDialogType.Infomation;
            msgBuffer.Msg = "房主已离开本桌，本房间已不在是贵宾房";
            GlobalClass.MsgBox.AddToBuffer(msgBuffer);
            if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
            {
                StartCoroutine(ChangDeskInfo(RoomText, 2f));
            }
        }
        // Leaves are handled at once only in the Free state; in any other state the raw message is
        // stored in UserLeaveList.
        if (gameStatus != GameStatus.Free)
        {
            UserLeaveList.Add(message);
        }
        else
        {
            UserLeaveHelp(message);
        }
    }

    public override void LeaveDeskResult(object message)
    {
        MessageStruct.UserLeftAction leftAction = DataParse.AnalysisData<MessageStruct.UserLeftAction>((byte[])message);
        bool isStatusTwo = false;
        // A status of 2 is passed on to ProcessQuit as a flag.
        if (leftAction.status == 2)
        {
            isStatusTwo = true;
        }
        if (GlobalClass.IsYiQuanSai)
        {
            ProcessQuit(ref ShowExitDiag, "Hall", isStatusTwo);
        }
        else if (!BChangeDesk)
        {
            ProcessQuit(ref ShowExitDiag, "YbmjRoom", isStatusTwo);
        }
        else
        {
            for (int i = 0; i < GlobalClass.CurrenDeskInfo.UserList.Length; i++)
            {
                // Only the other seats that hold a user are cleared; the player's own DeskIndex is
                // skipped.
                if (GlobalClass.CurrenDeskInfo.UserList[i] != null && (int)GlobalClass.CurrentPlayer.DeskIndex != i)
                {
                    DestoryHand(i);
                    UserLeave(i);
                }
            }
            if (LeftHandMan != null)
            {
                Destroy(LeftHandMan);
            }
            if (LeftHandWoman != null)
            {
                Destroy(LeftHandWoman);
            }
            // quickJoin is set to 1 in the join request sent after the desk is cleared.
            MessageStruct.JoinDesk joinDesk = new MessageStruct.JoinDesk();
            joinDesk.quickJoin = 1;
            SendData(joinDesk, 300, 30);
        }
    }

    public override void UserCut(object message)
    {
    }

    public override void UserReady(object message)
    {
        MessageStruct.UserAction userAction = DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);
        // The station is mapped to a seat direction so that the right player object is marked
        // ready; the ready flash is skipped in YiQuanSai mode.
        LightColor(userAction.station, true);
        DeskDircetion direction = getPlayerDirection(userAction.station);
        if (!GlobalClass.IsYiQuanSai)
        {
            StartCoroutine(LanPaiTishiFlash("ready", direction));
        }
        switch (direction)
        {
            case DeskDircetion.当前:
                GlobalClass.CurrentPlayer.IsReady = true;
                break;
            case DeskDircetion.左边:
                LeftPlayer.IsReady = true;
                break;
            case DeskDircetion.对面:
                DmPlayer.IsReady = true;
                break;
            case DeskDircetion.右边:
                RightPlayer.IsReady = true;
                break;
        }
    }

    public override void UserEnterRoom(object message)
    {
        base.UserEnterRoom(message);
    }

    public override void UserProp(object message)
    {
        YbmjDataClass.UserPropInfo propInfo = DataParse.AnalysisData<YbmjDataClass.UserPropInfo>((byte[])message);
        // The text has the form "station:type|value,type|value;station:...". For example,
        // "2:5|1,6|3;" gives InitProp(2,5,1) and InitProp(2,6,3), and the empty piece after the
        // last ';' is skipped.
        string propText = new string(propInfo.propInfo).Trim('\0');
        // The list is cleared before parsing, so only the props in this message remain.
        PropObjList.Clear();
        if (propText.Length > 0)
        {
            Common.Log("道具信息：" + propText);
            string[] groups = propText.Split(';');
            foreach (string group in groups)
            {
                if (group.Length > 0)
                {
                    string[] groupParts = group.Split(':');
                    // Each non-empty group needs a ':' and each prop needs a '|', or the [1] index
                    // throws; the parts must also be integers for int.Parse.
                    if (groupParts[0].Length > 0 && groupParts[1].Length > 0)
                    {
                        int station = int.Parse(groupParts[0]);
                        string[] props = groupParts[1].Split(',');
                        foreach (string prop in props)
                        {
                            if (prop.Length > 0)
                            {
                                string[] propParts = prop.Split('|');
                                if (propParts[0].Length > 0 && propParts[1].Length > 0)
                                {
                                    int propType = int.Parse(propParts[0]);
                                    int propValue = int.Parse(propParts[1]);
                                    InitProp(station, propType, propValue);
                                }
                            }
                        }
                    }
                }
            }
        }
        // When ThreeDhand is off, the hand props just listed are hidden.
        if (!ConstString.ThreeDhand)
        {
            Common.ShowOrHideHandProp(false, PropObjList);
        }
    }

    public override void UpdateSingleInfo(object message)
    {
        base.UpdateSingleInfo(message);
        MessageStruct.PlayerList playerInfo = DataParse.AnalysisData<MessageStruct.PlayerList>((byte[])message);
        // Only the three other seats are matched by userId; the same id may match more than one
        // seat, and each match is updated.
        if (RightPlayer != null && RightPlayer.UserID == playerInfo.userId)
        {
            UpdateDeskOtherUserInfo(playerInfo, RightPlayer);
        }
        if (DmPlayer != null && DmPlayer.UserID == playerInfo.userId)
        {
            UpdateDeskOtherUserInfo(playerInfo, DmPlayer);
        }
        if (LeftPlayer != null && LeftPlayer.UserID == playerInfo.userId)
        {
            UpdateDeskOtherUserInfo(playerInfo, LeftPlayer);
        }
    }

    public override void RoomGeneralMsg(object message)
    {
        base.RoomGeneralMsg(message);
        // Bubbles only appear while the chat window is closed. A sender whose nickname matches no
        // seated player keeps index -1 and gets no bubble.
        if (!PublicChat.ShowChatWindow)
        {
            MessageStruct.ChatMessageResult chatResult = DataParse.AnalysisData<MessageStruct.ChatMessageResult>((byte[])message);
            string loginName = new string(chatResult.loginname).Trim('\0');
            int qiPaoIndex = -1;
            if (loginName.Equals(GlobalClass.CurrentPlayer.NickName))
            {
                qiPaoIndex = 0;
            }
            else if (RightPlayer != null && loginName.Equals(RightPlayer.NickName))
            {
                qiPaoIndex = 1;
            }
            else if (DmPlayer != null && loginName.Equals(DmPlayer.NickName))
            {
                qiPaoIndex = 2;
            }
            else if (LeftPlayer != null && loginName.Equals(LeftPlayer.NickName))
            {
                qiPaoIndex = 3;
            }
            if (qiPaoIndex >= 0)
            {
                ChatQiPao[qiPaoIndex].SetActiveRecursively(true);
                GameObject chatText = GameObject.Find("chattext_" + qiPaoIndex);
                chatText.GetComponent<TextMesh>().fontSize = 12;
                string chatMsg = new string(chatResult.msg).Trim('\0');
                // GameFilter holds words separated by '|'. Each non-empty word is replaced by the
                // same number of '*', so "abc" becomes "***".
                string[] filterWords = GlobalClass.GameFilter.Split('|');
                for (int i = 0; i < filterWords.Length; i++)
                {
                    if (filterWords[i].Length > 0)
                    {
                        chatMsg = chatMsg.Trim('\0').Replace(filterWords[i], new string('*', filterWords[i].Length));
                    }
                }
                // The length is checked without trailing spaces. Text longer than 12 keeps its
                // first 11 characters plus "...", so a 15-character message shows as 14
                // characters.
                if (chatMsg.TrimEnd().Length > 12)
                {
                    chatMsg = chatMsg.Substring(0, 11) + "...";
                }
                chatText.GetComponent<TextMesh>().text = chatMsg;
                // Each message starts its own 3-second timer that hides the bubble.
                StartCoroutine(SetQiPaoFalse(ChatQiPao[qiPaoIndex]));
            }
        }
    }

    IEnumerator SetQiPaoFalse(GameObject qipao)
    {
        yield return new WaitForSeconds(3f);
        qipao.SetActiveRecursively(false);
    }
}
