/*
 * Shows a floating list of the tiles that would complete the player's hand, and marks any tile
 * whose four copies are all visible on the table. It also runs camera moves and voice clips, and
 * rebuilds the round state and the tile wall from stored counters. The hint is built from template
 * objects in DuoXuan: slot 0 reuses the templates, and every extra slot is a clone kept in
 * HuPaiTipOjbect until RemoveHuPaiTiShi destroys it. HuPaiTiShi and TingPaiAfterTip shift the
 * "right_hu" background relative to its current place, so RemoveHuPaiTiShi must reset it between
 * builds. Wall recovery picks the starting side from the dice and dealer, fills up to four sides
 * in turn, then rebuilds DicPaiQaing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Dzmj_Main : GameParent
{
    //胡牌提示
    public void HuPaiTiShi(GameObject mjObject)
    {
        //去掉麻将后的集合
        List<MaJiang> MyList = new List<MaJiang>(MyListMajiang);
        // The hovered tile's value is taken out of a copy of the hand. List.Remove drops only the
        // first equal element, so a pair in hand still leaves one copy for TingPai to evaluate.
        MaJiang jiang = mjObject.GetComponent<MjValueAttribute>().MjAttribute;
        MyList.Remove(jiang);
        // Winning tiles are computed for the hand as it would be after discarding the hovered
        // tile, together with the player's exposed melds.
        List<MaJiang> HuList = Dzmj_LanPaiRule.TingPai(MyList, MyListLanPaiMJs);

        #region 胡牌提示位置偏移
        //注意胡牌提示的位置，需要根据指向的牌位置来确定
        //如果指向的是排面手牌，就等于14张，提示牌居中，如果排面手牌等于11张，就需要靠左
        if (MyShouPai.IndexOf(mjObject) > 9)
        {
            // Hovered tiles past index 9 sit near the right edge, so the hint is pulled left as
            // the list grows. For example, with three winning tiles, x = tile x + 4 - (3 - 2) * 2
            // = tile x + 2.
            DuoXuan["hupaitishi"].transform.position = new Vector3(
                    mjObject.transform.position.x + 4f - (HuList.Count - 2) * 2f, 5.936298f, -34);

        }
        else
        {
            // This branch also covers a tile that is not in MyShouPai, because IndexOf then
            // returns -1.
            DuoXuan["hupaitishi"].transform.position = new Vector3(
                mjObject.transform.position.x + 6.3f, 5.936298f, -34);
        }
        #endregion

        //设置胡牌提示牌背景的宽度
        Vector3 loc = DuoXuan["right_hu"].transform.localPosition;
        // The shift is added to the current local position, not to a fixed base. Calling this
        // twice without RemoveHuPaiTiShi widens the background twice. Example: 4 tiles add (4 - 1)
        // * 7.5 = 22.5.
        DuoXuan["right_hu"].transform.localPosition = new Vector3(loc.x + (HuList.Count - 1) * 7.5f, loc.y, loc.z);

        //计算 “胡牌 ” 文字的位置，默认胡只会有10张，超过10张计算方法需要重新编写
        float male = 0;
        // Both branches equal -7.431234 + (Count - 1) * 0.75, which centres the title over tiles
        // spaced 1.5 apart. For 4 tiles: -7.431234 + 2 * 1.5 - 0.75 = -5.181234. For 3 tiles:
        // -7.431234 + 1 * 1.5 = -5.931234. With zero tiles the even branch gives -8.181234, and no
        // tiles are drawn.
        if (HuList.Count % 2 == 0)
        {
            male = -7.431234f + (HuList.Count / 2) * 1.5f - 0.75f;
        }
        else
        {
            male = -7.431234f + ((HuList.Count - 1) / 2) * 1.5f;
        }
        DuoXuan["title_hu"].transform.localPosition = new Vector3(male, 1.172481f, 0.4705009f);


        // The whole hint tree is switched on first. The slot-0 marker is then turned off again, so
        // it only appears if the check below sets it.
        DuoXuan["hupaitishi"].SetActiveRecursively(true);
        DuoXuan["nopai"].active = false;

        for (int i = 0; i < HuList.Count; i++)
        {
            #region 画胡的牌

            // Slot 0 draws into the template objects themselves. Every later slot clones the
            // template and reads its local position, so the template must stay at the first slot's
            // place.
            if (i == 0)
            {
                // The atlas column comes from Num over nine columns: Num 1 gives u = 0, and Num 9
                // gives u = 8/9.
                DuoXuan["tishipai"].renderer.material.SetTextureOffset("_MainTex",
                                               new Vector2((HuList[i].Num - 1) / 9.0f, (80 - HuList[i].Suite) / 16 / 5.0f));

                //如果不存在该牌，显示为不存在
                if (IsExistPai(HuList[i]))
                {
                    // IsExistPai returns true when four copies are already counted, so the marker
                    // flags a winning tile that can no longer be drawn.
                    DuoXuan["nopai"].active = true;
                }

            }
            else
            {
                // Each extra slot sits 1.5 units further along x than the template. Slot 3 is at
                // template x + 4.5.
                Vector3 postion = DuoXuan["tishipai"].transform.localPosition;
                postion.x += 1.5f * i;
                GameObject go = (GameObject)Instantiate(DuoXuan["tishipai"]);
                go.transform.parent = DuoXuan["hupaitishi"].transform;
                go.transform.localPosition = postion;
                go.name = "hupaiTip_" + i;
                //将每一个实例化的提示牌存储到集合中，以便后续的操作
                HuPaiTipOjbect.Add(go);

                go.renderer.material.SetTextureOffset("_MainTex",
                    new Vector2((HuList[i].Num - 1) / 9.0f, (80 - HuList[i].Suite) / 16 / 5.0f));

                //如果不存在该牌，显示为不存在
                if (IsExistPai(HuList[i]))
                {
                    // The marker clone is named "nopai_" plus the slot index. TingPaiAfterTip
                    // looks up that name to avoid creating a second marker for the same slot.
                    GameObject obj = (GameObject)Instantiate(DuoXuan["nopai"]);
                    obj.transform.parent = DuoXuan["hupaitishi"].transform;
                    Vector3 nopos = DuoXuan["nopai"].transform.localPosition;
                    nopos.x += 1.5f * i;
                    obj.transform.localPosition = nopos;
                    obj.name = "nopai_" + i;
                    HuPaiTipOjbect.Add(obj);
                }

            }
            #endregion
        }

        //如果手牌为14张，并且当前鼠标放置的为第14牌，则需要居中显示
        if (MyShouPai.Count == 14 && mjObject.Equals(MyShouPai[MyShouPai.Count - 1]))
        {
            // The last tile of a 14-tile hand gets an absolute x instead of the offsets above. For
            // example, two winning tiles give 9 - 2 * 1.5 = 6.
            float posx = 9f - HuList.Count * 1.5f;
            DuoXuan["hupaitishi"].transform.position = new Vector3(posx,
                                    DuoXuan["hupaitishi"].transform.position.y,
                                    DuoXuan["hupaitishi"].transform.position.z);
        }

    }

    /// <summary>
    /// Counts copies of mj across the player's hand, melds and discards, and each opponent's
    /// discards and melds. It returns true as soon as the running total reaches 4.
    /// </summary>
    private bool IsExistPai(MaJiang mj)
    {
        bool bl = false;
        // A single counter runs across all sources, so copies seen in different places add up.
        // Each match adds 1, so the check cannot skip past 4.
        int count = 0;

        //自己手牌
        foreach (MaJiang item in MyListMajiang)
        {
            if (item.Equals(mj))
            {
                count++;
            }

            if (count == 4)
            {
                return true;
            }
        }

        //自己碰杠的牌
        foreach (MaJiang item in MyListLanPaiMJs)
        {
            if (item.Equals(mj))
            {
                count++;
            }
            if (count == 4)
            {
                return true;
            }
        }

        //自己打出的牌
        foreach (GameObject item in MyOutMJs.Values)
        {
            // Discards flagged LanPai are not counted here. The opponents' meld collections below
            // are counted with no such check.
            if (item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj) &&
                !item.GetComponent<MjValueAttribute>().MjAttribute.LanPai)
            {
                count++;
            }

            if (count == 4)
            {
                return true;
            }
        }

        //右边玩家打出的牌
        foreach (GameObject item in RightPlayerOutMJs.Values)
        {
            if (item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj) &&
                !item.GetComponent<MjValueAttribute>().MjAttribute.LanPai)
            {
                count++;
            }

            if (count == 4)
            {
                return true;
            }
        }

        //右边玩家碰杠的牌
        foreach (GameObject item in RightLanPaiMJs.Values)
        {
            // Every matching object in an opponent's meld collection counts, whatever its LanPai
            // flag.
            if (item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj))
            {
                count++;
            }
            if (count == 4)
            {
                return true;
            }
        }

        //对面玩家打出的牌
        foreach (GameObject item in OppositePlayerOutMJs.Values)
        {
            if (item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj) &&
                !item.GetComponent<MjValueAttribute>().MjAttribute.LanPai)
            {
                count++;
            }

            if (count == 4)
            {
                return true;
            }
        }

        //对面碰杠的牌
        foreach (GameObject item in DmLanPaiMJs.Values)
        {
            if (item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj))
            {
                count++;
            }
            if (count == 4)
            {
                return true;
            }
        }

        //左边玩家打出的牌
        foreach (GameObject item in LeftPlayerOutMJs.Values)
        {
            if (item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj) &&
                !item.GetComponent<MjValueAttribute>().MjAttribute.LanPai)
            {
                count++;
            }

            if (count == 4)
            {
                return true;
            }
        }

        //左边玩家碰杠的牌
        foreach (GameObject item in LeftLanPaiMJs.Values)
        {
            if (item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj))
            {
                count++;
            }
            if (count == 4)
            {
                return true;
            }
        }

        // bl is never set, so the result is false whenever fewer than four copies are found.
        return bl;
    }

    /// <summary>
    /// 隐藏胡牌提示
    /// </summary>
    public void RemoveHuPaiTiShi()
    {
        // Only the clones are destroyed. The template objects stay and are just hidden by the
        // recursive deactivation below.
        foreach (GameObject go in HuPaiTipOjbect)
        {
            Destroy(go);
        }
        // Clearing the list keeps the next build from destroying objects that are already gone.
        // The fixed position below is the base that the width shifts are added to.
        HuPaiTipOjbect.Clear();
        //重置“胡牌”背景位置
        DuoXuan["right_hu"].transform.localPosition = new Vector3(11.20027f, 0, 2.755455f);
        DuoXuan["hupaitishi"].SetActiveRecursively(false);
    }

    /// <summary>
    /// 每局开场提示玩家能胡哪些牌
    /// </summary>
    private void OpenDoorHuPaiTip()
    {
        // This uses the rule's HuPaiTiShi on the full hand, not TingPai, and it ignores melds.
        List<MaJiang> HuList = Dzmj_LanPaiRule.HuPaiTiShi(MyListMajiang);
        if (HuList.Count <= 0)
        {
            return;
        }
        List<MaJiang> CopyList = new List<MaJiang>();
        foreach (GameObject item in MyShouPai)
        {
            MaJiang mj = item.GetComponent<MjValueAttribute>().MjAttribute;
            if (HuList.Contains(mj))
            {
                // The action component is added on demand, so a tile object that lacks it still
                // gets the flag. Tiles whose values are not in HuList are left as they are.
                if (item.GetComponent<DZMJ_MjAction>() == null)
                {
                    item.AddComponent<DZMJ_MjAction>();
                }
                DZMJ_MjAction action = item.GetComponent<DZMJ_MjAction>();
                action.IsHuPaiTiShi = true;
            }
            CopyList.Add(mj);
        }
    }

    /// <summary>
    /// 听牌后仍不停的提示听哪些牌
    /// </summary>
    public void TingPaiAfterTip()
    {
        #region 胡牌提示
        // HuListTip acts as a cache. While it is empty the hint is built from scratch, and once it
        // is filled later calls only re-show the hint and refresh the markers.
        if (HuListTip.Count == 0)
        {
            // Calling RemoveHuPaiTiShi first destroys any hover clones and resets the background,
            // so the width shift below starts from the base position.
            RemoveHuPaiTiShi();
            // If TingPai returns nothing, HuListTip stays empty and the next call rebuilds again.
            HuListTip = Dzmj_LanPaiRule.TingPai(MyListMajiang, MyListLanPaiMJs);
            // After a ting the hint is pinned to one fixed screen position instead of following a
            // hovered tile.
            DuoXuan["hupaitishi"].transform.position = new Vector3(
            -13.7f, 5.936298f, -34);
            //设置胡牌提示牌背景的宽度
            Vector3 loc = DuoXuan["right_hu"].transform.localPosition;
            DuoXuan["right_hu"].transform.localPosition = new Vector3(loc.x + (HuListTip.Count - 1) * 7.5f,
                loc.y, loc.z);

            //计算 “胡牌 ” 文字的位置，默认胡只会有10张，超过10张计算方法需要重新编写
            float male = 0;
            // This is the same title centring as in HuPaiTiShi, -7.431234 + (Count - 1) * 0.75.
            if (HuListTip.Count % 2 == 0)
            {
                male = -7.431234f + (HuListTip.Count / 2) * 1.5f - 0.75f;
            }
            else
            {
                male = -7.431234f + ((HuListTip.Count - 1) / 2) * 1.5f;
            }
            DuoXuan["title_hu"].transform.localPosition = new Vector3(male, 1.172481f, 0.4705009f);

            DuoXuan["hupaitishi"].SetActiveRecursively(true);
            DuoXuan["nopai"].active = false;

            for (int i = 0; i < HuListTip.Count; i++)
            {
                #region 画胡的牌

                if (i == 0)
                {
                    DuoXuan["tishipai"].renderer.material.SetTextureOffset("_MainTex",
                                                   new Vector2((HuListTip[i].Num - 1) / 9.0f,
                                                   (80 - HuListTip[i].Suite) / 16 / 5.0f));

                    //如果不存在该牌，显示为不存在
                    if (IsExistPai(HuListTip[i]))
                    {
                        DuoXuan["nopai"].active = true;
                    }

                }
                else
                {
                    Vector3 postion = DuoXuan["tishipai"].transform.localPosition;
                    postion.x += 1.5f * i;
                    GameObject go = (GameObject)Instantiate(DuoXuan["tishipai"]);
                    go.transform.parent = DuoXuan["hupaitishi"].transform;
                    go.transform.localPosition = postion;
                    go.name = "hupaiTip_" + i;
                    //将每一个实例化的提示牌存储到集合中，以便后续的操作
                    HuPaiTipOjbect.Add(go);

                    go.renderer.material.SetTextureOffset("_MainTex",
                                                    new Vector2((HuListTip[i].Num - 1) / 9.0f,
                                                    (80 - HuListTip[i].Suite) / 16 / 5.0f));

                    //如果不存在该牌，显示为不存在
                    if (IsExistPai(HuListTip[i]))
                    {
                        GameObject obj = (GameObject)Instantiate(DuoXuan["nopai"]);
                        obj.transform.parent = DuoXuan["hupaitishi"].transform;
                        Vector3 nopos = DuoXuan["nopai"].transform.localPosition;
                        nopos.x += 1.5f * i;
                        obj.transform.localPosition = nopos;
                        obj.name = "nopai_" + i;
                        HuPaiTipOjbect.Add(obj);
                    }

                }
                #endregion
            }


        }
        else
        {
              // The cached branch does not recreate tile clones. It relies on the clones from the
              // first build still being in HuPaiTipOjbect and only refreshes the unavailable
              // markers.
              DuoXuan["hupaitishi"].SetActiveRecursively(true);
              DuoXuan["nopai"].active = false;
             for (int i= 0; i<HuListTip.Count; i++)
            {
                // Slot 0 uses the template marker, which was just switched off. It is turned back
                // on when all four copies are now visible.
                if (i == 0 &&  IsExistPai(HuListTip[i]) && !DuoXuan["nopai"].active)
                {
                    DuoXuan["nopai"].active = true;
                }
                //如果不存在该牌，显示为不存在
                if (IsExistPai(HuListTip[i]) && HuPaiTipOjbect.Find(item => item.name == "nopai_" + i) == null)
                {
                    // A marker is created only when no object named "nopai_" plus this index is
                    // already tracked. Markers from earlier calls are never removed here.
                    GameObject obj = (GameObject)Instantiate(DuoXuan["nopai"]);
                    obj.transform.parent = DuoXuan["hupaitishi"].transform;
                    Vector3 nopos = DuoXuan["nopai"].transform.localPosition;
                    nopos.x += 1.5f * i;
                    obj.transform.localPosition = nopos;
                    obj.name = "nopai_" + i;
                    HuPaiTipOjbect.Add(obj);
                }

            }
        }
       
        #endregion
    }

    /// <summary>
    /// 当打出听牌后管事关闭胡牌提示
    /// </summary>
    public void TingPaiTipBind()
    {
        // This only deactivates the tree. The clones stay in HuPaiTipOjbect, so the cached branch
        // of TingPaiAfterTip can show them again.
        DuoXuan["hupaitishi"].SetActiveRecursively(false);
    }
    #region 摄像机动画事件

    /// <summary>
    /// Timeline: wait the given delay, then play the entry sound. Blur is on for the 0.5 s tween of
    /// this component's object to the target, then the move holds for 3 s. The exit sound plays and
    /// CameraBack starts.
    /// </summary>
    IEnumerator CameraMoveTo(Vector3 targetpos, Quaternion rotate, float WaitforSeconds)
    {
        yield return new WaitForSeconds(WaitforSeconds);
        BGMusicObject.audio.PlayOneShot(BGClip["jintoulajin"]);
        MainCam.GetComponent<MotionBlur>().enabled = true;
        iTween.RotateTo(gameObject, rotate.eulerAngles, 0.5f);
        iTween.MoveTo(gameObject, targetpos, 0.5f);
        yield return new WaitForSeconds(0.5f);
        MainCam.GetComponent<MotionBlur>().enabled = false;
        yield return new WaitForSeconds(3f);
        BGMusicObject.audio.PlayOneShot(BGClip["jintoulikai"]);
        StartCoroutine(CameraBack());
    }

    /// <summary>
    /// The rotation tween lasts 0.6 s, but blur is switched off after 0.5 s. The end music for
    /// WinDeskindex plays once the move back is done.
    /// </summary>
    IEnumerator CameraBack()
    {
        MainCam.GetComponent<MotionBlur>().enabled = true;
        iTween.RotateTo(gameObject, CameraRotate["NormalRotate"].eulerAngles, 0.6f);
        iTween.MoveTo(gameObject, CameraPos["NormalPos"], 0.5f);
        yield return new WaitForSeconds(0.5f);
        MainCam.GetComponent<MotionBlur>().enabled = false;
        PlayEndMusic(WinDeskindex);
    }
    /// <summary>
    /// Runs the main camera animation, turns blur off after 0.5 s, and after another 0.5 s chooses
    /// between reconnect, manual ready and automatic ready.
    /// </summary>
    IEnumerator ShowHands()
    {
        MainCam.animation.Play();
        yield return new WaitForSeconds(0.5f);
        MainCam.GetComponent<MotionBlur>().enabled = false;
        yield return new WaitForSeconds(0.5f);
        // On reconnect it joins a room only if none is active, then requests the saved round data.
        // Neither ready path below runs.
        if (GlobalClass.IsReconnect)
        {
            if (SmartClient.GetActiveRoom() == null)
            {
                SmartClient.AutoJoin();
            }
            Common.Log("请求断线重连数据");
            SendData(301, 52);
        }
        // In an ordinary game the ready button is shown. Clicking it starts the timer, sends
        // ready, lights this player's seat and hides the button.
        if (!GlobalClass.IsReconnect && !GlobalClass.IsYiQuanSai)
        {
            Button_LanPai["zhunbei_button"].active = true;
            Common.SetButtonEnable(Button_LanPai["zhunbei_button"], delegate
            {
                EnableTimer();
                SendReady();
                LightColor((int)GlobalClass.CurrentPlayer.DeskIndex, true);
                Button_LanPai["zhunbei_button"].active = false;

            }, true);
        }
        else if (GlobalClass.IsYiQuanSai && !GlobalClass.IsReconnect)
        {

            // In YiQuanSai mode ready is sent at once without the button, and all four seats are
            // initialised before the deal.
            SendReady();
            LightColor((int)GlobalClass.CurrentPlayer.DeskIndex, true);
            Button_LanPai["zhunbei_button"].active = false;
            //在发牌前显示叫牌
            InitHand(GlobalClass.CurrentPlayer);
            InitHand(RightPlayer);
            InitHand(DmPlayer);
            InitHand(LeftPlayer);
        }
        SetGameSetting(false);
        BGMusicObject.audio.clip = BGClip["background"];
        BGMusicObject.audio.Play();
        // The timeout timer runs only in an ordinary game that is not reconnecting, the same case
        // that shows the ready button.
        if (!GlobalClass.IsYiQuanSai && !GlobalClass.IsReconnect)
        {
            SetTimeOutTimer(true);
        }
    }
    //播放碰杠音效
    IEnumerator LanpaiSound()
    {
        // The 0.4 s delay lets the claim sound follow the claim animation instead of playing at
        // the same moment.
        yield return new WaitForSeconds(0.4f);
        AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["chipenggang"]);
    }
    #endregion

    #region 播放人声事件
    /// <summary>
    /// The clip key is "sex_voice_tile_variant". Sex is "1" when the seat's Sex flag is true and
    /// "0" otherwise, and it is looked up by seat direction. The voice part is looked up by the raw
    /// seat index.
    /// </summary>
    void ChuPaiSound(string mj, int index)
    {
        string clipName = string.Empty;
        DeskDircetion Dicrection = getPlayerDirection(index);
        // Random.Next excludes its upper bound, so the variant is 0 or 1.
        int num = Rand.Next(0, 2);
        switch (Dicrection)
        {
            case DeskDircetion.当前:
                if (GlobalClass.CurrentPlayer.Sex)
                {
                    clipName = "1";
                }
                else
                {
                    clipName = "0";
                }
                break;
            case DeskDircetion.右边:
                if (RightPlayer.Sex)
                {
                    clipName = "1";
                }
                else
                {
                    clipName = "0";
                }
                break;
            case DeskDircetion.对面:
                if (DmPlayer.Sex)
                {
                    clipName = "1";
                }
                else
                {
                    clipName = "0";
                }
                break;
            case DeskDircetion.左边:
                if (LeftPlayer.Sex)
                {
                    clipName = "1";
                }
                else
                {
                    clipName = "0";
                }
                break;
        }

        // The voice part is 1 for the second male or female voice and 0 for any other choice.
        int yy = 0;
        //当选择男声二或者女声二的时候显示yy=1;
        if (YuYinShound[index] == HuMenSoundEnum.男声二 || YuYinShound[index] == HuMenSoundEnum.女声二)
        {
            yy = 1;
        }
        // Example: a seat with Sex true, using the second voice, with variant 1, gives "1_1_" + mj
        // + "_1". If the direction matches no case, the key starts with "_".
        clipName = clipName + "_" + yy + "_" + mj + "_" + num;
        HumanSoundObject.audio.PlayOneShot(HumanSoundClip[clipName]);
    }

    /// <summary>
    /// This builds a key like ChuPaiSound, with the action name in place of the tile: for example a
    /// claim by a seat with Sex false and default voice gives "0_0_peng_0" or "0_0_peng_1".
    /// </summary>
    void PlayerActionSound(PlayerAction action, int deskIndex)
    {
        string clipname = string.Empty;
        DeskDircetion Dicrection = getPlayerDirection(deskIndex);
        switch (Dicrection)
        {
            case DeskDircetion.当前:
                if (GlobalClass.CurrentPlayer.Sex)
                {
                    clipname = "1";
                }
                else
                {
                    clipname = "0";
                }
                break;
            case DeskDircetion.右边:
                if (RightPlayer.Sex)
                {
                    clipname = "1";
                }
                else
                {
                    clipname = "0";
                }
                break;
            case DeskDircetion.对面:
                if (DmPlayer.Sex)
                {
                    clipname = "1";
                }
                else
                {
                    clipname = "0";
                }
                break;
            case DeskDircetion.左边:
                if (LeftPlayer.Sex)
                {
                    clipname = "1";
                }
                else
                {
                    clipname = "0";
                }
                break;

        }
        int yy = 0;
        //当选择男声二或者女声二的时候显示yy=1;
        if (YuYinShound[deskIndex] == HuMenSoundEnum.男声二 || YuYinShound[deskIndex] == HuMenSoundEnum.女声二)
        {
            yy = 1;
        }

        clipname = clipname + "_" + yy + "_";
        // An action that is not listed adds nothing, which leaves a key such as "1_0__0".
        switch (action)
        {
            case PlayerAction.吃:
                clipname += "chi";
                break;
            case PlayerAction.碰:
                clipname += "peng";
                break;
            case PlayerAction.杠:
                clipname += "gang";
                break;
            case PlayerAction.听牌:
                clipname += "ting";
                break;
            case PlayerAction.补花:
                clipname += "buhua";
                break;
            case PlayerAction.扣听:
                clipname += "kting";
                break;
            case PlayerAction.胡:
                clipname += "hu";
                break;
            case PlayerAction.自摸:
                clipname += "zimo";
                break;
        }
        int num = 0;
        //判断音效
        if (action == PlayerAction.胡 || action == PlayerAction.自摸)
        {
            // Win and self-draw have three recorded variants (0 to 2), and the other actions have
            // two.
            num = Rand.Next(0, 3);
        }
        else
        {
            num = Rand.Next(0, 2);
        }
        clipname = clipname + "_" + num;
        HumanSoundObject.audio.PlayOneShot(HumanSoundClip[clipname]);

    }
    #endregion

    //恢复游戏状态
    private void SetGameState(int gamestatus, int waitTime,int lianNum)
    {
        // Restores the table display from fields that are already filled: the discard-seat light,
        // the dice, the wind compass, the dealer marker and the last-discard name.
        StartCoroutine(ChangeLightColor(OutCardIndex, getPlayerDirection(OutCardIndex), 1.5f));

        ChangeShaiZiEulerAngles(ShaiZiNum);
        DongNanXiBei(getPlayerDirection(EastDeskIndex));
        //设置一圈赛连局次数
        if (GlobalClass.IsYiQuanSai)
        {
            ShowFengJu(lianNum);
        }
        #region 显示庄家信息

        // Only the dealer's seat button gets the red texture, keyed by its Eswn value plus "_red".
        switch (ZhuangjiaUser.DeskDirection)
        {
            case DeskDircetion.当前:
                Btn_Feng_0141.renderer.material.mainTexture = Texture_Feng[ZhuangjiaUser.Eswn.ToString() + "_red"];
                break;
            case DeskDircetion.右边:
                Btn_Feng_0143.renderer.material.mainTexture = Texture_Feng[ZhuangjiaUser.Eswn.ToString() + "_red"];
                break;
            case DeskDircetion.对面:
                Btn_Feng_0145.renderer.material.mainTexture = Texture_Feng[ZhuangjiaUser.Eswn.ToString() + "_red"];
                break;
            case DeskDircetion.左边:

                Btn_Feng_0147.renderer.material.mainTexture = Texture_Feng[ZhuangjiaUser.Eswn.ToString() + "_red"];
                break;
        }

        #endregion
        ShiWei.active = true;
        GeWei.active = true;
        // PaiQiangNum is increased before PaiQiangJiShuQi runs, so that call sees the new value.
        PaiQiangNum++;
        PaiQiangJiShuQi();
        //判断最后出牌的人以及标识
        if (RightPlayerOutMJs.Count > 0 && LastPlayerOutMj.Equals(RightPlayerOutMJs["RightOutMJ_" + (RightPlayerOutMJs.Count - 1)].GetComponent<MjValueAttribute>().MjAttribute))
        {
            // The newest discards are checked right, then opposite, then left, by key suffix Count
            // - 1. This assumes each dictionary's keys run from 0 with no gaps. The first side
            // whose newest discard equals LastPlayerOutMj wins.
            LastPlayerOutMjName = RightPlayerOutMJs["RightOutMJ_" + (RightPlayerOutMJs.Count - 1)].name;
        }
        else if (OppositePlayerOutMJs.Count > 0 && LastPlayerOutMj.Equals(OppositePlayerOutMJs["DmOutMJ_" + (OppositePlayerOutMJs.Count - 1)].GetComponent<MjValueAttribute>().MjAttribute))
        {
            LastPlayerOutMjName = OppositePlayerOutMJs["DmOutMJ_" + (OppositePlayerOutMJs.Count - 1)].name;
        }
        else if (LeftPlayerOutMJs.Count > 0 && LastPlayerOutMj.Equals(LeftPlayerOutMJs["LeftOutMJ_" + (LeftPlayerOutMJs.Count - 1)].GetComponent<MjValueAttribute>().MjAttribute))
        {
            LastPlayerOutMjName = LeftPlayerOutMJs["LeftOutMJ_" + (LeftPlayerOutMJs.Count - 1)].name;
        }
        else if (MyOutMJs.Count > 0)
        {
            // This fallback takes the player's own newest discard without comparing it to
            // LastPlayerOutMj.
            LastPlayerOutMjName = MyOutMJs["MyOutMJ_" + (MyOutMJs.Count - 1)].name;
        }

    }

    //恢复牌墙
    private void RecoverPaiQaing(int leftPQNum)
    {
        //以庄家为基准
        DeskDircetion Dircetion = getPlayerDirection(ZhuangJiaIndex);
        // num is the number of tiles left in the opening wall segment (ShaiZiNum * 2 - GangNum).
        // position, ShaiZiNum plus the dealer's direction value, picks the side where drawing
        // starts. The remaining leftPQNum tiles are then placed there and on the following sides.
        Common.Log("GangNum:" + GangNum);
        //计算开口数
        int num = ShaiZiNum * 2 - GangNum;
        //计算开口
        int position = ShaiZiNum + (int)Dircetion;
        Common.Log("position:" + position);
        Common.Log("ShaiZiNum：" + ShaiZiNum);
        Common.Log("zhuangjiaindex:" + ZhuangJiaIndex);
        Common.Log("leftNum:" + PaiQiangNum);
        Common.Log("currentindex:" + (int)GlobalClass.CurrentPlayer.DeskIndex);
        // The sides are chosen by position modulo 4: 1 is the player's own wall, 2 the right, 3
        // the opposite and 0 the left. Any other value, such as 0, 1 or above 15, restores no
        // wall, but DicPaiQaing is still rebuilt.
        if (position == 5 || position == 9 || position == 13)
        {
            //查询方向
            PaiQiangReduceDirection = DeskDircetion.当前;
            //摸牌方向
            Direction = 0;
            //如果剩余牌数大于开口数，开始恢复我这边的牌墙
            if (leftPQNum > num)
            {
                // Example with ShaiZiNum 7, GangNum 1 and leftPQNum 60: num = 13, so 13 tiles
                // start at slot 18 - 7 + 0 = 11. The right side gets 36, because 60 - 13 = 47 >
                // 36. The opposite side gets 60 - 36 - 13 = 11, and PaiQiangIndex becomes 2.
                RecoverMyPaiQiang(18 - ShaiZiNum + (GangNum / 2), num, true);
                num = leftPQNum - (ShaiZiNum * 2 - GangNum);
                //如果大于一圈，开始恢复右边的牌墙
                if (num > 36)
                {
                    RecoverRightPaiQiang(0, 36, false);
                    num = leftPQNum - 36 - (ShaiZiNum * 2 - GangNum);
                    if (num > 36)
                    {
                        RecoverDmPaiQiang(0, 36, false);
                        num = leftPQNum - 72 - (ShaiZiNum * 2 - GangNum);
                        RecoverLeftPaiQiang(0, num, false);
                        // PaiQiangIndex records the side holding the last remaining tiles. The
                        // third side after the opening one receives the rest with no 36 cap.
                        PaiQiangIndex = 3;
                    }
                    else
                    {
                        RecoverDmPaiQiang(0, num, false);
                        PaiQiangIndex = 2;
                    }

                }
                else
                {
                    RecoverRightPaiQiang(0, num, false);
                    PaiQiangIndex = 1;
                }

            }
            else
            {
                // When no more tiles are left than the opening segment holds, only the opening
                // side is rebuilt, with exactly leftPQNum tiles.
                RecoverMyPaiQiang(18 - ShaiZiNum + (GangNum / 2), leftPQNum, true);
                PaiQiangIndex = 0;
            }

        }
        else if (position == 3 || position == 7 || position == 11 || position == 15)
        {
            // From the opposite side the fill order continues left, then own, then right, matching
            // Direction values 2, 3, 0, 1.
            PaiQiangReduceDirection = DeskDircetion.对面;
            Direction = 2;
            if (leftPQNum > num)
            {
                // For the opposite and left sides the half gang count is subtracted from the start
                // slot. For the own and right sides it is added.
                RecoverDmPaiQiang(18 - ShaiZiNum - (GangNum / 2), num, true);
                num = leftPQNum - (ShaiZiNum * 2 - GangNum);
                if (num > 36)
                {
                    RecoverLeftPaiQiang(0, 36, false);
                    num = leftPQNum - 36 - (ShaiZiNum * 2 - GangNum);
                    if (num > 36)
                    {
                        RecoverMyPaiQiang(0, 36, false);
                        num = leftPQNum - 72 - (ShaiZiNum * 2 - GangNum);
                        RecoverRightPaiQiang(0, num, false);
                        PaiQiangIndex = 1;
                    }
                    else
                    {
                        RecoverMyPaiQiang(0, num, false);
                        PaiQiangIndex = 0;
                    }
                }
                else
                {
                    RecoverLeftPaiQiang(0, num, false);
                    PaiQiangIndex = 3;
                }


            }
            else
            {
                RecoverDmPaiQiang(18 - ShaiZiNum - (GangNum / 2), leftPQNum, true);
                PaiQiangIndex = 2;
            }
        }
        else if (position == 2 || position == 6 || position == 10 || position == 14)
        {
            PaiQiangReduceDirection = DeskDircetion.右边;
            Direction = 1;
            if (leftPQNum > num)
            {
                RecoverRightPaiQiang(18 - ShaiZiNum + (GangNum / 2), num, true);
                num = leftPQNum - (ShaiZiNum * 2 - GangNum);
                if (num > 36)
                {
                    RecoverDmPaiQiang(0, 36, false);
                    num = leftPQNum - 36 - (ShaiZiNum * 2 - GangNum);
                    if (num > 36)
                    {
                        RecoverLeftPaiQiang(0, 36, false);
                        num = leftPQNum - 72 - (ShaiZiNum * 2 - GangNum);
                        RecoverMyPaiQiang(0, num, false);
                        PaiQiangIndex = 0;
                    }
                    else
                    {
                        RecoverLeftPaiQiang(0, num, false);
                        PaiQiangIndex = 3;
                    }
                }
                else
                {
                    RecoverDmPaiQiang(0, num, false);
                    PaiQiangIndex = 2;
                }

            }
            else
            {
                RecoverRightPaiQiang(18 - ShaiZiNum + (GangNum / 2), leftPQNum, true);
                PaiQiangIndex = 1;
            }
        }
        else if (position == 4 || position == 8 || position == 12)
        {
            PaiQiangReduceDirection = DeskDircetion.左边;
            Direction = 3;
            if (leftPQNum > num)
            {
                RecoverLeftPaiQiang(18 - ShaiZiNum - (GangNum / 2), num, true);
                num = leftPQNum - (ShaiZiNum * 2 - GangNum);
                if (num > 36)
                {
                    RecoverMyPaiQiang(0, 36, false);
                    num = leftPQNum - 36 - (ShaiZiNum * 2 - GangNum);
                    if (num > 36)
                    {
                        RecoverRightPaiQiang(0, 36, false);

                        num = leftPQNum - 72 - (ShaiZiNum * 2 - GangNum);
                        RecoverDmPaiQiang(0, num, false);
                        PaiQiangIndex = 2;
                    }
                    else
                    {
                        RecoverRightPaiQiang(0, num, false);
                        PaiQiangIndex = 1;
                    }
                }
                else
                {
                    RecoverMyPaiQiang(0, num, false);
                    PaiQiangIndex = 0;
                }

            }
            else
            {
                RecoverLeftPaiQiang(18 - ShaiZiNum - (GangNum / 2), leftPQNum, true);
                PaiQiangIndex = 3;
            }
        }
        // The keys match the Direction values set above: 0 own, 1 right, 2 opposite and 3 left.
        DicPaiQaing.Clear();
        DicPaiQaing.Add(0, MyPaiQiang);
        DicPaiQaing.Add(1, RightPaiQiang);
        DicPaiQaing.Add(2, DmPaiQiang);
        DicPaiQaing.Add(3, LeftPaiQiang);
    }
    /// <summary>
    ///恢复自己的牌墙
    /// </summary>
    /// <param name="startPos"></param>牌墙开始处
    /// <param name="num"></param> 恢复牌张的数目
    /// <param name="isFirst"></param>是否来自恢复的第一步，也就是说当杠为单数的时候，需要增加恢复的牌数
    private void RecoverMyPaiQiang(int startPos, int num, bool isFirst)
    {
        // Tiles are laid in two-high stacks starting at x = -15.9 + startPos * 2. For example,
        // startPos 11 gives x = 6.1.
        Vector3 startPosition = new Vector3(-15.9f, 0.68f, -19.512f);
        MyRotation.eulerAngles = new Vector3(0, 0, 0);
        startPosition.x += startPos * 2;
        for (int i = 0; i < num; i++)
        {

            // Even i goes on the bottom layer and odd i on the top layer, so each pair of i fills
            // one stack.
            if (i % 2 == 0)
            {
                startPosition.y = 0.68f;
            }
            else
            {
                startPosition.y = 2.1f;
            }
            // A new stack starts 1.9 units along on every even i after the first.
            if (i > 0 && i % 2 == 0) { startPosition.x += 1.9f; }
            //如果杠数为单数，那么第一张牌墙的位置只生成一张牌
            if (i == 0 && GangNum % 2 == 1 && isFirst)
            {
                // With an odd gang count, the first stack of the opening segment gets a single
                // tile. i jumps to 1 after the bottom height is set, so the tile sits on the
                // bottom layer and takes the top tile's name. num grows by one, so the total
                // number created stays the same.
                i++;
                num++;
            }
            // Each tile is inserted at the front, so the list ends in reverse creation order.
            // Names count down from MyMJ_35, or from MyMJ_34 when the first bottom tile was
            // skipped.
            MyPaiQiang.Insert(0, CreatePaiQiangMaJiang(startPosition, MyRotation, MyPQParent.transform, "MyMJ", "MyMJ_" + (35 - i)));

        }
    }

    private void RecoverLeftPaiQiang(int startPos, int num, bool isFirst)
    {
        // The left wall runs along z, starting at 16.17 - startPos * 2 and moving toward negative
        // z. It uses a 90-degree rotation, and otherwise stacks and names tiles as
        // RecoverMyPaiQiang does.
        Vector3 startPosition = new Vector3(-19.512f, 0.68f, 16.17f);
        startPosition.z -= startPos * 2;
        LeftRotation.eulerAngles = new Vector3(0, 90, 0);
        for (int i = 0; i < num; i++)
        {

            if (i % 2 == 0)
            {
                startPosition.y = 0.68f;
            }
            else
            {
                startPosition.y = 2.1f;
            }
            if (i > 0 && i % 2 == 0) { startPosition.z -= 1.9f; }
            //如果杠数为单数，那么第一张牌墙的位置只生成一张牌
            if (i == 0 && GangNum % 2 == 1 && isFirst)
            {
                i++;
                num++;
            }
            LeftPaiQiang.Insert(0, CreatePaiQiangMaJiang(startPosition, LeftRotation, LeftPQParent.transform, "LeftMJ", "LeftMJ_" + (35 - i)));

        }
    }

    private void RecoverDmPaiQiang(int startPos, int num, bool isFirst)
    {
        // The opposite wall starts at x = 15.8 - startPos * 2, moves toward negative x and is
        // rotated 180 degrees.
        Vector3 startPosition = new Vector3(15.8f, 0.68f, 19.512f);
        startPosition.x -= startPos * 2;
        DmRotation.eulerAngles = new Vector3(0, 180, 0);
        for (int i = 0; i < num; i++)
        {

            if (i % 2 == 0)
            {
                startPosition.y = 0.68f;
            }
            else
            {
                startPosition.y = 2.1f;
            }
            if (i > 0 && i % 2 == 0) { startPosition.x -= 1.9f; }
            //如果杠数为单数，那么第一张牌墙的位置只生成一张牌
            if (i == 0 && GangNum % 2 == 1 && isFirst)
            {
                i++;
                num++;
            }
            DmPaiQiang.Insert(0, CreatePaiQiangMaJiang(startPosition, DmRotation, DmPQParent.transform, "DmMJ", "DmMJ_" + (35 - i)));
        }
    }

    private void RecoverRightPaiQiang(int startPos, int num, bool isFirst)
    {
        // The right wall starts at z = -15.83 + startPos * 2, moves toward positive z and is
        // rotated 270 degrees.
        Vector3 startPosition = new Vector3(19.512f, 0.68f, -15.83f);
        startPosition.z += startPos * 2;
        RightRotation.eulerAngles = new Vector3(0, 270, 0);
        for (int i = 0; i < num; i++)
        {

            if (i % 2 == 0)
            {
                startPosition.y = 0.68f;
            }
            else
            {
                startPosition.y = 2.1f;
            }
            if (i > 0 && i % 2 == 0) { startPosition.z += 1.9f; }
            //如果杠数为单数，那么第一张牌墙的位置只生成一张牌
            if (i == 0 && GangNum % 2 == 1 && isFirst)
            {
                i++;
                num++;
            }
            RightPaiQiang.Insert(0, CreatePaiQiangMaJiang(startPosition, RightRotation, RightPQParent.transform, "RightMJ", "RightMJ_" + (35 - i)));
        }
    }


}
