/*
 * Helpers for the mahjong table scene: they restore saved sound and quality settings, handle seats
 * joining or leaving, and drive tile visuals around claims, tile selection, settlement and
 * reconnection. Several methods parse short server strings built from seat numbers and tile data
 * split on ';', ',' and ':', map each seat number to a table direction with getPlayerDirection,
 * and then act on that direction's tile lists. The per-direction hand lists, claimed-tile
 * dictionaries and discard dictionaries are shared state. GetAllMJGameObject gathers them so
 * LostConnectDeal can destroy them, FindAllTheSamePai tints entries and records them in TheSameMjs
 * and NearMjs for ForeachRecoverColor to reset, and KouTingQiPai and FanPai overwrite the shared
 * rotation fields before applying them. Timed work runs as coroutines, and FenSuiAnimation waits
 * on each flash so its effects play one after another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Timers;

public partial class Dzmj_Main : GameParent
{
    /// <summary>
    /// Reads the saved settings string, stored as five '|'-separated fields: effect volume,
    /// background volume, human-voice flag, 3D-hand flag and quality level. A string with fewer
    /// than five fields changes no setting.
    /// </summary>
    private void GetGameSetting()
    {
        if (PlayerPrefs.HasKey("playerybmjgamesetting"))
        {
            string setting = PlayerPrefs.GetString("playerybmjgamesetting");
            if (setting != null && setting.Length > 0)
            {
                // For example "0.2|0.4|1|0|2" gives effect 0.2, background 0.4, voice on, 3D hand
                // off and Fantastic quality.
                string[] settings = setting.Split(new char[] { '|' });
                if (settings.Length >= 5)
                {
                    // float.TryParse sets its out value to 0 when parsing fails, so a malformed
                    // volume field resets that volume to 0 rather than keeping the old value.
                    float.TryParse(settings[0], out ConstString.Effectvolume);
                    float.TryParse(settings[1], out ConstString.Bgvolume);
                    int tempInt = 0;
                    if (int.TryParse(settings[2], out tempInt))
                    {
                        ConstString.HumanSound = (tempInt == 1 ? true : false);
                    }
                    if (int.TryParse(settings[3], out tempInt))
                    {
                        ConstString.ThreeDhand = (tempInt == 1 ? true : false);
                    }

                    // 0 selects Simple and 1 selects Good; any other parsed number, negative ones
                    // included, falls through to Fantastic. Each choice updates both the game's
                    // own enum and Unity's quality level.
                    if (int.TryParse(settings[4], out tempInt))
                    {
                        if (tempInt == 0)
                        {
                            ConstString.ShowQuality = ShowQualityEnum.Simple;
                            QualitySettings.currentLevel = QualityLevel.Simple;
                        }
                        else if (tempInt == 1)
                        {
                            ConstString.ShowQuality = ShowQualityEnum.Good;
                            QualitySettings.currentLevel = QualityLevel.Good;
                        }
                        else
                        {
                            ConstString.ShowQuality = ShowQualityEnum.Fantastic;
                            QualitySettings.currentLevel = QualityLevel.Fantastic;
                        }
                    }
                }
            }
            // Computed whenever the key exists, even when the fields were not applied, so it then
            // uses the current ConstString volumes. With effect 0.2 and background 0.4 it is 1 -
            // 0.6 / 2 = 0.7.
            AllSoundvolume = 1 - (ConstString.Effectvolume + ConstString.Bgvolume) / 2;
        }
    }

    /// <summary>
    /// Decodes the raw message bytes into a UserAction and clears the leaving seat's info, its data
    /// and its hand objects, in that order, all keyed by the message's station.
    /// </summary>
    private void UserLeaveHelp(object message)
    {
        var user = DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);
        UserLeave((int)user.station);
        UserLeaveDataClear(user.station, 4);
        DestoryHand((int)user.station);
    }


    /// <summary>
    /// 获取全部的麻将
    /// </summary>
    /// <returns></returns>
    private List<GameObject> GetAllMJGameObject()
    {
        // Gathers every tile GameObject on the table into one new list: the four hands, the four
        // walls, the four flower lists, and the values of the claimed-tile, discard and
        // PengGangList dictionaries. The source collections are left unchanged, and
        // LostConnectDeal uses the result to destroy everything.
        List<GameObject> result = new List<GameObject>();
        result.AddRange(MyShouPai);
        result.AddRange(RightShouPai);
        result.AddRange(DmShouPai);
        result.AddRange(LeftShouPai);

        result.AddRange(MyPaiQiang);
        result.AddRange(LeftPaiQiang);
        result.AddRange(DmPaiQiang);
        result.AddRange(RightPaiQiang);

        result.AddRange(MyHuaPaiList);
        result.AddRange(LeftHuaPaiList);
        result.AddRange(RightHuaPaiList);
        result.AddRange(DmHuaPaiList);


        result.AddRange(MyLanPaiMJs.Values);
        result.AddRange(LeftLanPaiMJs.Values);
        result.AddRange(DmLanPaiMJs.Values);
        result.AddRange(RightLanPaiMJs.Values);

        result.AddRange(MyOutMJs.Values);
        result.AddRange(RightPlayerOutMJs.Values);
        result.AddRange(LeftPlayerOutMJs.Values);
        result.AddRange(OppositePlayerOutMJs.Values);

        result.AddRange(PengGangList.Values);

        return result;
    }

    /// <summary>
    /// 翻牌
    /// </summary>
    public void KouTingQiPai(DeskDircetion direction)
    {
        // The local seat is never changed here. Each other seat is changed only while its ting
        // flag is set, and then every tile in its hand gets one shared rotation with x at 270 and
        // a y that depends on the side.
        switch (direction)
        {
            case DeskDircetion.当前:
                break;
            case DeskDircetion.右边:
                if (this.RightPlayerTingPai)
                {
                    RightRotation.eulerAngles = new Vector3(270, 90, 0);
                    for (var i = 0; i < RightShouPai.Count; i++)
                    {
                        RightShouPai[i].transform.rotation = RightRotation;
                    }
                }
                break;
            case DeskDircetion.对面:
                if (this.DmPlayerTingPai)
                {
                    DmRotation.eulerAngles = new Vector3(270, 0, 0);
                    for (var i = 0; i < DmShouPai.Count; i++)
                    {
                        DmShouPai[i].transform.rotation = DmRotation;
                    }
                }
                break;
            case DeskDircetion.左边:
                if (this.LeftPlayerTingPai)
                {
                    LeftRotation.eulerAngles = new Vector3(270, 270, 0);
                    for (var i = 0; i < LeftShouPai.Count; i++)
                    {
                        LeftShouPai[i].transform.rotation = LeftRotation;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 结算时的分碎环节动画
    /// </summary>
    /// <param name="actionListStr">桌位号:级别,桌位号:级别</param>
    /// <returns></returns>
    private IEnumerator FenSuiAnimation(string actionListStr)
    {
        // An empty string yields one zero-length wait and then goes on; splitting "" gives a
        // single empty entry, which the loop skips, so nothing plays.
        if (actionListStr.Length <= 0)
        {
            yield return new WaitForSeconds(0f);
        }

        // Input looks like "2:3,0:1": seat 2 at level 3, then seat 0 at level 1.
        string[] userActions = actionListStr.Split(new char[] { ',' });
        for (var i = 0; i < userActions.Length; i++)
        {
            if (userActions[i].Length <= 0)
            {
                continue;
            }
            string[] userAction = userActions[i].Split(new char[] { ':' });
            int deskIndex = 0;
            int level = 0;
            // An entry plays only if both its seat and its level parse as integers; any other
            // entry is skipped silently.
            if (int.TryParse(userAction[0], out deskIndex) && int.TryParse(userAction[1], out level))
            {
                DeskDircetion direction = getPlayerDirection(deskIndex);
                // 0 or 1 chooses the voice clip variant, set to 1 when the player at that
                // direction has Sex true. For the local seat the flag comes from
                // GlobalClass.CurrentPlayer rather than a seat field.
                int sex = 0;
                switch (direction)
                {
                    case DeskDircetion.当前:
                        if (GlobalClass.CurrentPlayer.Sex)
                        {
                            sex = 1;
                        }
                        break;
                    case DeskDircetion.对面:
                        if (DmPlayer.Sex)
                        {
                            sex = 1;
                        }
                        break;
                    case DeskDircetion.右边:
                        if (RightPlayer.Sex)
                        {
                            sex = 1;
                        }
                        break;
                    case DeskDircetion.左边:
                        if (LeftPlayer.Sex)
                        {
                            sex = 1;
                        }
                        break;
                }
                // Levels 1, 2 and 3 pick the chi, peng and gang clip and flash effect. For "2:3"
                // with Sex true at that seat, it plays "fensui_gang_1" and then the "fx_gang"
                // flash. Other levels do nothing.
                switch (level)
                {
                    case 1:
                        HumanSoundObject.audio.PlayOneShot(HumanSoundClip["fensui_chi_" + sex]);
                        // Yielding the started coroutine makes this loop wait until the flash
                        // ends, so several entries animate in turn instead of at the same time.
                        yield return StartCoroutine(LanPaiTishiFlash("fx_chi", direction));
                        break;
                    case 2:
                        HumanSoundObject.audio.PlayOneShot(HumanSoundClip["fensui_peng_" + sex]);
                        yield return StartCoroutine(LanPaiTishiFlash("fx_peng", direction));
                        break;
                    case 3:
                        HumanSoundObject.audio.PlayOneShot(HumanSoundClip["fensui_gang_" + sex]);
                        yield return StartCoroutine(LanPaiTishiFlash("fx_gang", direction));
                        break;
                }
            }
        }
    }

    #region 补花

    #region  结算展示暗杠的牌

    /// <summary>
    /// 展示全部的暗杠牌
    /// </summary>
    /// <param name="anGangListStr">"11:23,45,56;01:24,65,55"</param>
    private void ShowAnGangNum(string anGangListStr)
    {
        // Input such as "11:23,45;01:24" gives, for each seat, the tile values of its concealed
        // kongs. Each listed value stands for four tiles.
        if (anGangListStr.Length <= 0)
        {
            return;
        }
        Common.Log("显示所有的暗杠列表 anGangListStr：" + anGangListStr);
        string[] anGangListStrArray = anGangListStr.Split(new char[] { ';' });
        for (var i = 0; i < anGangListStrArray.Length; i++)
        {
            string[] anGangListStrOne = anGangListStrArray[i].Split(new char[] { ':' });
            if (anGangListStrOne[0].Length > 0)
            {
                // Only entries with a non-empty seat part are handled. int.Parse throws on a seat
                // that is not numeric.
                DeskDircetion direction = getPlayerDirection(int.Parse(anGangListStrOne[0]));
                List<int> gangList = new List<int>();
                string[] gangListStr = anGangListStrOne[1].Split(new char[] { ',' });
                for (var j = 0; j < gangListStr.Length; j++)
                {
                    if (gangListStr[j].Length > 0)
                    {
                        // k runs 0 to 3, adding each tile value four times. "11:23,45" therefore
                        // gives [23,23,23,23,45,45,45,45].
                        for (var k = 0; k <= 3; k++)//暗杠数量是4
                        {
                            gangList.Add(int.Parse(gangListStr[j]));
                        }
                    }
                }

                List<GameObject> lanPaiList = new List<GameObject>();
                Dictionary<string, GameObject> peopleLanPaiList = new Dictionary<string, GameObject>();
                if (gangList.Count > 0)
                {
                    switch (direction)
                    {
                        case DeskDircetion.当前:
                            // Here continue applies to the outer seat loop, so the local seat's
                            // concealed kongs are never redrawn and the next seat entry is
                            // handled.
                            continue;
                        case DeskDircetion.右边:
                            MyRotation.eulerAngles = new Vector3(0, 270, 180);
                            peopleLanPaiList = RightLanPaiMJs;

                            break;
                        case DeskDircetion.对面:
                            MyRotation.eulerAngles = new Vector3(0, 180, 180);
                            peopleLanPaiList = DmLanPaiMJs;
                            break;
                        case DeskDircetion.左边:
                            MyRotation.eulerAngles = new Vector3(0, 90, 180);
                            peopleLanPaiList = LeftLanPaiMJs;
                            break;
                    }
                    foreach (GameObject item in peopleLanPaiList.Values)
                    {

                        // Picks the claimed tiles that are flagged AnGang and still have no face
                        // value (ToInt() <= 0), which are the face-down kong tiles waiting to be
                        // drawn. They are taken in dictionary enumeration order.
                        if (item.GetComponent<MjValueAttribute>().MjAttribute.AnGang && item.GetComponent<MjValueAttribute>().MjAttribute.ToInt() <= 0)//暗杠
                        {
                            lanPaiList.Add(item);
                        }
                    }
                    // The count of face-down kong tiles must equal four times the number of listed
                    // kongs. On a mismatch the whole method returns, and seats later in the string
                    // are not drawn either.
                    if (lanPaiList.Count != gangList.Count)
                    {
                        Common.Log("结算显示所有暗杠出错，lanPaiList.Coun：" + lanPaiList.Count + " gangList.Count：" + gangList.Count);
                        return;
                    }
                    for (var j = 0; j < gangList.Count; j++)
                    {
                        MJCreater.Draw(gangList[j], lanPaiList[j],
                        Texture_MaJiang);

                        // Within each group of four, indices 1 and 2 (the middle pair) get
                        // MyRotation, set above for this side. With two kongs, positions 1, 2, 5
                        // and 6 are turned and 0, 3, 4 and 7 keep their rotation.
                        if (j % 4 == 1 || j % 4 == 2)
                        {
                            lanPaiList[j].transform.rotation = MyRotation;
                        }
                    }
                }
            }
        }
    }

    #endregion

    #region 选中牌后其他的牌变色  以及颜色恢复

    /// <summary>
    /// 寻找所有相同的牌或者相邻的牌
    /// </summary>
    /// <param name="ob"></param>
    public void FindAllTheSamePai(GameObject ob)
    {
        // Tints matching and adjacent tiles in all four discard areas and all four claimed-tile
        // areas, but not in hands or walls. The tinted objects pile up in TheSameMjs and NearMjs
        // until ForeachRecoverColor clears them.
        MaJiang mj = ob.GetComponent<MjValueAttribute>().MjAttribute;
        ForeachChangColor(MyOutMJs, mj);
        ForeachChangColor(RightPlayerOutMJs, mj);
        ForeachChangColor(OppositePlayerOutMJs, mj);
        ForeachChangColor(LeftPlayerOutMJs, mj);
        ForeachChangColor(MyLanPaiMJs, mj);
        ForeachChangColor(RightLanPaiMJs, mj);
        ForeachChangColor(DmLanPaiMJs, mj);
        ForeachChangColor(LeftLanPaiMJs, mj);
    }

    /// <summary>
    /// Skips objects without MjValueAttribute, tiles flagged LanPai, and AnGang tiles whose value
    /// is below 65.
    /// </summary>
    private void ForeachChangColor(Dictionary<string, GameObject> dicMj, MaJiang mj)
    {
        foreach (GameObject item in dicMj.Values)
        {
            MjValueAttribute value = item.GetComponent<MjValueAttribute>();
            if (value == null || value.MjAttribute.LanPai || (value.MjAttribute.AnGang && value.MjAttribute.ToInt() < 65))
            {
                continue;
            }
            // A tile equal to the selected one gets SameMjColor and is recorded for later reset.
            if (value.MjAttribute.Equals(mj))
            {
                item.renderer.material.color = ConstString.SameMjColor;
                TheSameMjs.Add(item);
            }
            // Adjacency is by integer value alone. If the selected tile is 23, tiles valued 22 and
            // 24 get NearMjColor, since this test only compares ToInt.
            if (value.MjAttribute.ToInt() == mj.ToInt() - 1 || value.MjAttribute.ToInt() == mj.ToInt() + 1)
            {
                item.renderer.material.color = ConstString.NearMjColor;
                NearMjs.Add(item);
            }
        }
    }

    /// <summary>
    /// Resets every tile tinted by ForeachChangColor and empties both lists, so the next selection
    /// starts from an untinted table.
    /// </summary>
    public void ForeachRecoverColor()
    {
        foreach (GameObject item in TheSameMjs)
        {
            // A tile destroyed since it was tinted compares equal to null in Unity and is skipped
            // rather than throwing.
            if (item == null)
            {
                continue;
            }
            if (item.GetComponent<MjValueAttribute>().MjAttribute.LanPai)
            {
                // Tiles whose LanPai flag is set at reset time get the normal colour at 0.65
                // alpha, so they stay semi-transparent. Other tiles get the normal colour as it
                // is.
                item.renderer.material.color = new Color(ConstString.MjNormalColor.r, ConstString.MjNormalColor.g, ConstString.MjNormalColor.b, 0.65f);
            }
            else
            {
                item.renderer.material.color = ConstString.MjNormalColor;
            }
        }
        foreach (GameObject item in NearMjs)
        {
            if (item == null)
            {
                continue;
            }
            if (item.GetComponent<MjValueAttribute>().MjAttribute.LanPai)
            {
                item.renderer.material.color = new Color(ConstString.MjNormalColor.r, ConstString.MjNormalColor.g, ConstString.MjNormalColor.b, 0.65f);
            }
            else
            {
                item.renderer.material.color = ConstString.MjNormalColor;
            }
        }
        TheSameMjs.Clear();
        NearMjs.Clear();
    }

    #endregion

    #region 明杠
    /// <summary>
    /// 建杠请求的响应
    /// </summary>
    /// <param name="direction"></param>
    /// <param name="peng"></param>
    private void JianGangAction(DeskDircetion direction, MaJiang peng)
    {
        // Draws the added-kong tile for the given direction first, then starts the hand animation
        // on the object that drawing returned. The animation needs that object, so the two steps
        // must stay in this order.
        GameObject pengGameObject = DrawPlayerPengGang(direction, peng);
        StartCoroutine(JianGangHand(pengGameObject, direction));
    }
    #endregion
    #endregion

    #region 碰杠信息提取处理

    /// <summary>
    /// 顺序显示吃碰杠和听牌
    /// </summary>
    public void ChiPengGangHelp()
    {
        // The real checks run in a coroutine because they begin with a two-second delay.
        StartCoroutine(ChiPengGangHelp2());
    }

    /// <summary>
    /// After the delay, and only if the game is not ending, checks the local hand for a concealed
    /// kong, an added kong and a ready hand. lanPaiNum counts the options found so far and is
    /// passed to each, so the third option found receives 3.
    /// </summary>
    private IEnumerator ChiPengGangHelp2()
    {
        yield return new WaitForSeconds(2f);
        if (gameStatus != GameStatus.Ending)
        {
            int lanPaiNum = 0;
            // Sorting a copy leaves the order of MyListMajiang itself unchanged. The
            // concealed-kong and ting checks read this sorted copy.
            List<MaJiang> shoupai_clone = new List<MaJiang>(MyListMajiang);
            shoupai_clone.Sort();
            var anGangList = Dzmj_LanPaiRule.ShouPaiAnGang(shoupai_clone);
            if (anGangList.Count > 0)
            {
                lanPaiNum++;
                AnGangActionBefore(lanPaiNum, anGangList);
            }
            // The added-kong check uses the unsorted hand together with the local player's claimed
            // tiles.
            List<MaJiang> pengGangList = HuPaiRule.Default.JianGang(MyListLanPaiMJs, MyListMajiang);
            if (pengGangList.Count > 0)
            {
                lanPaiNum++;
                JianGangAction(pengGangList, lanPaiNum);
            }
            List<MaJiang> tingPaiList = new List<MaJiang>();
            tingPaiList = (Dzmj_LanPaiRule.TingPai(shoupai_clone));
            if (tingPaiList.Count > 0)
            {
                lanPaiNum++;
                TingPaiActionBefore(tingPaiList, lanPaiNum);
            }
        }
    }

    #endregion

    #region 设置全部玩家的准备状态

    /// <summary>
    /// Sets one shared ready flag on the local player and the three other seats.
    /// </summary>
    private void setAllPlayerReadyStatus(bool isReady)
    {
        GlobalClass.CurrentPlayer.IsReady = isReady;
        LeftPlayer.IsReady = isReady;
        RightPlayer.IsReady = isReady;
        DmPlayer.IsReady = isReady;
    }

    #endregion

    #region 结算用户计算胜负利的辅助函数

    /// <summary>
    /// A positive wallet change counts a win, zero counts toward MidCount, and a negative one
    /// counts a loss. Exactly one counter goes up per call.
    /// </summary>
    private void CalculateUserWinLostHelp(UserInfo user, int winLostWallet)
    {
        if (winLostWallet > 0)
        {
            user.WinCount += 1;
        }
        else if (winLostWallet == 0)
        {
            user.MidCount += 1;
        }
        else
        {
            user.LoseCount += 1;
        }
    }

    #endregion

    /// <summary>
    /// After a claim, checks whether the hand holds a tile whose Suite is 96. If it does, the first
    /// such tile goes to TuoGuan after 2.5 seconds. Otherwise the discard timer starts after 1.5
    /// seconds with MaJiang(0).
    /// </summary>
    private void ChiPengGangChuPaiHelper()
    {
        bool isLanZi = false;
        MaJiang lanZi = new MaJiang(0);
        foreach (var item in MyListMajiang)
        {
            if (item.Suite == 96)
            {
                isLanZi = true;
                lanZi = item;
                break;
            }
        }
        if (isLanZi)
        {
            StartCoroutine(TuoGuan(lanZi, 2.5f, false));
        }
        else
        {
            StartCoroutine(DelayeChuPaiTimer(new MaJiang(0), 1.5f));
        }
    }

    /// <summary>
    /// Puts every hand tile of all four seats at height 1.35 and keeps its x and z.
    /// </summary>
    private void SetShouPaiDown()
    {
        List<GameObject> AllShouPai = new List<GameObject>();
        AllShouPai.AddRange(MyShouPai);
        AllShouPai.AddRange(LeftShouPai);
        AllShouPai.AddRange(RightShouPai);
        AllShouPai.AddRange(DmShouPai);
        AllShouPai.ForEach(item =>
        {
            // The exact float comparison only skips reassigning tiles already at 1.35; the result
            // is the same either way.
            if (item.transform.position.y != 1.35f)
            {
                item.transform.position = new Vector3(item.transform.position.x, 1.35f, item.transform.position.z);
            }
        });
    }


    #region 离开房间的接口

    /// <summary>
    /// Always runs the base close logic. The leave steps run only while still connected:
    /// Application.CancelQuit cancels an application quit in progress, then the room is left and a
    /// leave message is sent.
    /// </summary>
    public override void CloseHelp()
    {
        base.CloseHelp();
        if (!IsLostConnect)
        {
            Application.CancelQuit();
            NoMoneyQuitRoom("DzmjRoom");
            SendUserLeave();
        }
    }

    #endregion

    /// <summary>
    /// 用户进入桌子
    /// </summary>
    /// <param name="message"></param>
    private void UserEnterHelp(object message)
    {
        // Decodes the raw message into a UserAction, then makes the desk with that deskID the
        // current desk. The RoomDeskList entry found is shared, so later edits to desk also change
        // GlobalClass.CurrenDeskInfo.
        var ua = DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);

        GlobalClass.CurrenDeskInfo = GlobalClass.RoomDeskList.Find(item => { return item.DeskID == ua.deskID; });
        ClientDeskInfo desk = GlobalClass.CurrenDeskInfo;
        int userChouma = 0;
        PublicChat.SelectFriendName = string.Empty;

        // Outside circle-match mode userChouma stays 0, and that 0 is still assigned to every user
        // added below.
        if (GlobalClass.IsYiQuanSai)
        {
            userChouma = GlobalClass.CircleRoomInfo
                      .Find(item => { return item.uRoomID == GlobalClass.CurrentRoomInfo.RoomID; }).chip;
        }
        // DeskPosition.Init means the local player has no seat yet. The loop then finds the local
        // player in the desk's user list by UserID and copies its seat index and direction.
        if (GlobalClass.CurrentPlayer.DeskIndex == DeskPosition.Init)
        {
            foreach (var user in desk.UserList)
            {
                if (user == null)
                    continue;
                if (user.UserID == GlobalClass.CurrentPlayer.UserID)
                {
                    GlobalClass.CurrentPlayer.DeskIndex = user.DeskIndex;
                    GlobalClass.CurrentPlayer.DeskDirection = getPlayerDirection((int)GlobalClass.CurrentPlayer.DeskIndex);
                    break;
                }
            }
            // After a desk change the ready button is shown again. Pressing it starts the timer,
            // sends ready, lights the local seat and hides the button. The 20-second timeout timer
            // also starts, and the flag is cleared so this runs only once per change.
            if (BChangeDesk)
            {
                Button_LanPai["zhunbei_button"].active = true;
                Common.SetButtonEnable(Button_LanPai["zhunbei_button"], () =>
                {
                    EnableTimer();
                    SendReady();
                    LightColor((int)GlobalClass.CurrentPlayer.DeskIndex, true);
                    Button_LanPai["zhunbei_button"].active = false;
                }, true);
                SetTimeOutTimer(true);
                BChangeDesk = false;
                // DeskID is shown plus one: with Coin 100, room name "A" and DeskID 4 the text
                // reads "100金币场-A-5桌".
                GameObject.Find("Roominformation_text").GetComponent<TextMesh>().text = GlobalClass.CurrentRoomInfo.Coin + "金币场-" + GlobalClass.CurrentRoomInfo.RoomName + "-" + (GlobalClass.CurrenDeskInfo.DeskID + 1) + "桌";
            }
        }
        // When the entering station is the local seat, the local player object is put in its slot
        // and every occupied seat is added. Otherwise only the newcomer is announced with a system
        // message and a sound, then added.
        if ((int)GlobalClass.CurrentPlayer.DeskIndex == ua.station)
        {
            desk.UserList[(int)GlobalClass.CurrentPlayer.DeskIndex] = GlobalClass.CurrentPlayer;
            foreach (UserInfo user in desk.UserList)
            {
                if (user != null)
                {
                    user.ChouMa = userChouma;
                    AddUserInfo(user);
                }
            }
        }
        else
        {
            UserInfo user = desk.UserList[ua.station];
            PublicChat.AddSystemMessage(user.NickName + "已进入");
            TishiMusicObject.audio.PlayOneShot(AssetsLoader.LoadingRes.Sounds["ssg_fx_User_in"] as AudioClip);
            user.ChouMa = userChouma;
            AddUserInfo(user);
        }
    }
    /// <summary>
    /// Starts a 20-second countdown at a fixed scene position with the time line hidden; showTime
    /// decides whether the digits are visible.
    /// </summary>
    private void SetTimeOutTimer(bool showTime)
    {
        TimeCount.GetComponent<DZMJ_Countdowntimer>().BeginToCount(new Vector3(-7.17f, 12.3f, -34.5f));
        TimeCount.GetComponent<DZMJ_Countdowntimer>().ShowTimeLine = false;
        TimeCount.GetComponent<DZMJ_Countdowntimer>().WaitTime = 20f;
        TimeCount.GetComponent<DZMJ_Countdowntimer>().ShowTime = showTime;
        // When the countdown runs out the local player leaves the room through CloseHelp and the
        // kick tip is set to NoFreeTime. The callback then removes itself, so it fires only once
        // per SetTimeOutTimer call.
        TimeCount.GetComponent<DZMJ_Countdowntimer>().OnTimeStop = () =>
        {
            CloseHelp();
            GlobalClass.KickUserTip = TipsType.NoFreeTime;
            TimeCount.GetComponent<DZMJ_Countdowntimer>().OnTimeStop = null;
        };
    }

    /// <summary>
    /// 取消托光的处理函数
    /// </summary>
    private void CancelTuoGuangHelp()
    {
        // While a ready hand is in progress trusteeship is not cancelled, and neither the button
        // nor the server is touched.
        if (IsTingPaiIng)
        {
            return;
        }
        TuoGuangButton.active = false;
        MessageStruct.TrusteeAction request;
        request = new MessageStruct.TrusteeAction();
        // trustee 0 asks the server to turn trusteeship off for the local seat. The button is
        // already hidden before the reply.
        request.station = (short)GlobalClass.CurrentPlayer.DeskIndex;
        request.trustee = 0;
        SendData(request, (int)MainGame.ACTION_TOPUBLIC, (int)DzmjMessageID.RequestID.ASS_REQUEST_TRUSTEE);
    }
    /// <summary>
    /// 延时几秒后恢复正常颜色互动
    /// </summary>
    /// <param name="seconds"></param>
    /// <returns></returns>
    private IEnumerator RecoverNormalColor(float seconds)
    {
        // After the delay, for each of the four players, turns on that direction's seat light
        // (keyed "lights_" plus the direction number) if it is off, then restores that seat's
        // colour by seat index and direction.
        yield return new WaitForSeconds(seconds);
        if (PlayerLights["lights_" + (int)GlobalClass.CurrentPlayer.DeskDirection].active == false)
        {
            PlayerLights["lights_" + (int)GlobalClass.CurrentPlayer.DeskDirection].active = true;
        }
        RecoverColor((int)GlobalClass.CurrentPlayer.DeskIndex, GlobalClass.CurrentPlayer.DeskDirection, true, true);

        if (PlayerLights["lights_" + (int)LeftPlayer.DeskDirection].active == false)
        {
            PlayerLights["lights_" + (int)LeftPlayer.DeskDirection].active = true;
        }
        RecoverColor((int)LeftPlayer.DeskIndex, LeftPlayer.DeskDirection, true, true);
        if (PlayerLights["lights_" + (int)RightPlayer.DeskDirection].active == false)
        {
            PlayerLights["lights_" + (int)RightPlayer.DeskDirection].active = true;
        }
        RecoverColor((int)RightPlayer.DeskIndex, RightPlayer.DeskDirection, true, true);
        if (PlayerLights["lights_" + (int)DmPlayer.DeskDirection].active == false)
        {
            PlayerLights["lights_" + (int)DmPlayer.DeskDirection].active = true;
        }
        RecoverColor((int)DmPlayer.DeskIndex, DmPlayer.DeskDirection, true, true);


    }

    #region  断线重连的处理逻辑

    protected override void LostConnectDeal()
    {
        // AllMjInDesk is used only as scratch space: it gathers every tile object, destroys each,
        // and is emptied so no destroyed references remain.
        AllMjInDesk.AddRange(GetAllMJGameObject());
        AllMjInDesk.ForEach(item =>
        {
            Destroy(item);
        });
        AllMjInDesk.Clear();

        // Trusteeship is reset only when no ready hand is in progress; during a ready hand
        // IsTuoGuanIng keeps its value. The button is hidden and the trusteeship object destroyed
        // either way.
        if (!IsTingPaiIng)
        {
            IsTuoGuanIng = false;
        }
        TuoGuangButton.active = false;
        if (TuoGuanGO != null)
        {
            Destroy(TuoGuanGO);
        }
        // Game data is cleared only after the tile objects are gone, so nothing on screen still
        // points at cleared data.
        ClearData();
    }

    #endregion

    /// <summary>
    /// 胡牌后显示其他人的牌
    /// </summary>
    /// <param name="str"></param>
    private void HuPaiShow(string str)
    {
        Common.Log("HuPaiStr:" + str);
        //每个区的数据之间用 ';' 分隔
        string[] userPokerStr = str.Split(new char[] { ';' });
        for (var i = 0; i < userPokerStr.Length; i++)
        {
            if (userPokerStr[i].Length <= 0)
            {
                continue;
            }
            //区的数据为 桌子序号:牌数据列表
            string[] userPokerDataStr = userPokerStr[i].Split(new char[] { ':' });
            DeskDircetion direction = getPlayerDirection(int.Parse(userPokerDataStr[0]));
            // Each seat's tile list ends in ',', as in "1:11,12,13,". Substring drops that last
            // character before the list is converted and sorted. The local seat's entry is parsed
            // too but never drawn.
            string pokerStr = userPokerDataStr[1].Substring(0, userPokerDataStr[1].Length - 1);//去掉最后面的 ','
            List<MaJiang> pokerList = StringToMaJiangList(pokerStr);
            pokerList.Sort();
            switch (direction)
            {
                case DeskDircetion.当前:
                    break;
                case DeskDircetion.右边:
                    // Each drawing call has its own try block, so a failure for one seat is logged
                    // and the remaining seats are still drawn.
                    try
                    {
                        MJCreater.Draw(RightShouPai, pokerList, Texture_MaJiang);
                    }
                    catch (Exception e)
                    {
                        Common.Log(e.Message);
                    }
                    break;
                case DeskDircetion.对面:
                    try
                    {
                        MJCreater.Draw(DmShouPai, pokerList, Texture_MaJiang);
                    }
                    catch (Exception e)
                    {
                        Common.Log(e.Message);
                    }
                    break;
                case DeskDircetion.左边:
                    try
                    {
                        MJCreater.Draw(LeftShouPai, pokerList, Texture_MaJiang);
                    }
                    catch (Exception e)
                    {
                        Common.Log(e.Message);
                    }
                    break;
            }

        }
    }

    #region 翻开其他玩家的手牌

    /// <summary>
    /// After time seconds, turns the hands of the other seats face up in place. index is the
    /// winner's seat, and -1 means no winner, so every non-local hand is turned.
    /// </summary>
    public IEnumerator FanPai(int index, float time)
    {
        yield return new WaitForSeconds(time);
        DeskDircetion hupaipl = DeskDircetion.当前;
        if (index != -1)
        {
            hupaipl = getPlayerDirection(index);
        }
        // Casts 0 to 3 to DeskDircetion, so it relies on the four directions having those values.
        // The local direction has no case body, so the local hand is never moved.
        for (var i = 0; i < 4; i++)
        {
            DeskDircetion dex = (DeskDircetion)i;
            // The winner's hand is skipped unless index is -1. If seat 2 won and maps to the right
            // side, only the opposite and left hands are turned.
            if (dex != hupaipl || index == -1)
            {
                switch (dex)
                {
                    case DeskDircetion.当前:
                        {
                            break;
                        }
                    case DeskDircetion.右边:
                        RightRotation.eulerAngles = new Vector3(0, 270, 180);
                        for (int num = 0; num < RightShouPai.Count; num++)
                        {
                            RightShouPai[num].transform.rotation = RightRotation;
                            // Besides the rotation with z at 180, each tile is lowered to height
                            // 0.7614, below the 1.35 that SetShouPaiDown uses for standing hands.
                            RightShouPai[num].transform.position = new Vector3(RightShouPai[num].transform.position.x, 0.7614f, RightShouPai[num].transform.position.z);
                        }
                        break;
                    case DeskDircetion.对面:
                        DmRotation.eulerAngles = new Vector3(0, 180, 180);
                        for (int num = 0; num < DmShouPai.Count; num++)
                        {
                            DmShouPai[num].transform.rotation = DmRotation;
                            DmShouPai[num].transform.position = new Vector3(DmShouPai[num].transform.position.x, 0.7614f, DmShouPai[num].transform.position.z);
                        }
                        break;
                    case DeskDircetion.左边:
                        LeftRotation.eulerAngles = new Vector3(0, 90, 180);
                        for (int num = 0; num < LeftShouPai.Count; num++)
                        {
                            LeftShouPai[num].transform.rotation = LeftRotation;
                            LeftShouPai[num].transform.position = new Vector3(LeftShouPai[num].transform.position.x, 0.7614f, LeftShouPai[num].transform.position.z);
                        }
                        break;
                }
            }
        }
    }

    #endregion
}
