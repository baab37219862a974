/*
 * Helper members of Main that turn server messages and stored settings into scene changes on the
 * table. Work for one seat either branches on DeskDircetion or compares against LeftPlayer,
 * RightPlayer and DmPlayer, and anything unmatched falls back to GlobalClass.CurrentPlayer as the
 * local seat. Settings round-trip through one pipe-separated PlayerPrefs string: SaveGameSetting
 * writes it, GetGameSetting reads it into ConstString, and SetGameSetting applies those values to
 * audio sources, hand skins and the quality level. Tile highlighting has two phases:
 * FindAllTheSamePai fills TheSameMjs and NearMjs, and ForeachRecoverColor restores their colours
 * and empties both lists. The coroutines yield on nested effects so that sounds and flashes play
 * one after another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

public partial class Main : GameParent
{
    #region 处理服务器消息
    #region 定缺处理
    /// <summary>
    /// 设置玩家听牌状态
    /// </summary>
    /// <param name="direction">玩家方位</param>
    /// <param name="isKouTing">是否口听</param>
    /// <param name="piaoTing">飘听类型</param>
    private void SetPlayerTing(DeskDircetion direction, bool isKouTing, int piaoTing)
    {
        // Only the local seat gets visual changes here. The other three seats just record flags:
        // the ting flag is always set, and the seat's piao flag is also set when isKouTing is
        // false.
        switch (direction)
        {
            case DeskDircetion.当前:
                IsTuoGuanIng = true;
                // Each local hand tile is tinted and raised to the fixed height 1.35, which is the
                // same height SetShouPaiDown restores. Its MjAction component is also removed, so
                // the tile no longer carries that behaviour.
                MyShouPai.ForEach(item =>
                {
                    item.renderer.material.SetColor("_Color", ConstString.KouTingColor);
                    item.renderer.material.SetFloat("_Emission", ConstString.KouTingEmission);
                    item.transform.position = new Vector3(item.transform.position.x, 1.35f, item.transform.position.z);
                    MjAction action = item.GetComponent<MjAction>();
                    if (action != null)
                    {
                        Destroy(action);
                    }
                }
                );

                // For the local seat the two outcomes are exclusive. Kou ting sets only
                // IsTingPaiIng, and any other case stores only the piaoTing value in
                // PiaoTingIngType.
                if (isKouTing)
                {
                    IsTingPaiIng = true;
                }
                else
                {
                    PiaoTingIngType = piaoTing;
                }
                break;
            case DeskDircetion.右边:
                RightPlayerTingPai = true;
                if (!isKouTing) rightPlayerPiaoTing = true;
                break;
            case DeskDircetion.对面:
                DmPlayerTingPai = true;
                if (!isKouTing) DmPlayerPiaoTing = true;
                break;
            case DeskDircetion.左边:
                LeftPlayerTingPai = true;
                if (!isKouTing) leftPlayerPiaoTing = true;
                break;
        }
    }
    #endregion
    #endregion
    /// <summary>
    /// 根据客户端桌面位置获取玩家信息
    /// </summary>
    /// <param name="deskIndex">桌子位置(该数值是从服务端获取)</param>
    /// <returns></returns>
    private UserInfo GetUserByDeskIndex(int deskIndex)
    {
        // Only the three other seats are compared, so any index that matches none of them resolves
        // to the local player. For example, if LeftPlayer.DeskIndex is 3, deskIndex 3 returns
        // LeftPlayer, while an index that no opponent holds returns GlobalClass.CurrentPlayer.
        if (deskIndex == (int)LeftPlayer.DeskIndex)
        {
            return LeftPlayer;
        }
        else if (deskIndex == (int)RightPlayer.DeskIndex)
        {
            return RightPlayer;
        }
        else if (deskIndex == (int)DmPlayer.DeskIndex)
        {
            return DmPlayer;
        }

        return GlobalClass.CurrentPlayer;
    }
    /// <summary>
    /// 根据玩家ID获取玩家信息
    /// </summary>
    /// <param name="userID"></param>
    /// <returns></returns>
    private UserInfo GetUserByUserID(int userID)
    {
        // Follows the same fallback rule as GetUserByDeskIndex: an ID that belongs to neither the
        // left, right nor opposite player yields the local player.
        if (userID == LeftPlayer.UserID)
        {
            return LeftPlayer;
        }
        else if (userID == RightPlayer.UserID)
        {
            return RightPlayer;
        }
        else if (userID == DmPlayer.UserID)
        {
            return DmPlayer;
        }

        return GlobalClass.CurrentPlayer;
    }
    /// <summary>
    /// 显示真实的手
    /// </summary>
    private void ShowHandSkin()
    {
        // A seat is handled only if its hand object exists. The seat's Sex flag picks RightMesh
        // when true and RightMesh_Woman when false, and the mesh goes to the renderer under the
        // "mid" entry. updateWhenOffscreen keeps the skinned mesh updating while it is off screen.
        if (DmHand != null)
        {
            if (DmPlayer.Sex)
            {
                DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = RightMesh;
                DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
            }
            else
            {
                DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = RightMesh_Woman;
                DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
            }
        }
        if (SelfHand != null)
        {
            if (GlobalClass.CurrentPlayer.Sex)
            {
                SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = RightMesh;
                SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
            }
            else
            {
                SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = RightMesh_Woman;
                SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
            }
        }
        if (RightHand != null)
        {
            if (RightPlayer.Sex)
            {
                RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = RightMesh;
                RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
            }
            else
            {
                RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = RightMesh_Woman;
                RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
            }
        }
        if (LeftHand != null)
        {
            if (LeftPlayer.Sex)
            {
                LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = RightMesh;
                LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
            }
            else
            {
                LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = RightMesh_Woman;
                LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
            }
        }

        // After the meshes are set, the WomanFigures objects, the hand props and the two left-hand
        // objects are all switched on. HideHandSkin mirrors this with false.
        foreach (GameObject item in WomanFigures)
        {
            if (item != null)
            {
                item.active = true;
            }
        }

        Common.ShowOrHideHandProp(true, PropObjList);
        if (LeftHandMan != null)
        {
            LeftHandMan.SetActiveRecursively(true);
        }
        if (LeftHandWoman != null)
        {
            LeftHandWoman.SetActiveRecursively(true);
        }
    }
    /// <summary>
    /// 隐藏真实的手
    /// </summary>
    private void HideHandSkin()
    {
        // Hiding clears sharedMesh to null on each existing hand renderer. Both Sex branches
        // assign the same value, so the result does not depend on Sex.
        if (DmHand != null)
        {
            if (DmPlayer.Sex)
            {
                DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
            }
            else
            {
                DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
            }
        }
        if (SelfHand != null)
        {
            if (GlobalClass.CurrentPlayer.Sex)
            {
                SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
            }
            else
            {
                SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
            }
        }
        if (RightHand != null)
        {
            if (RightPlayer.Sex)
            {
                RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
            }
            else
            {
                RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
            }
        }
        if (LeftHand != null)
        {
            if (LeftPlayer.Sex)
            {
                LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
            }
            else
            {
                LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
            }
        }

        // Deactivates the same objects that ShowHandSkin activates, in the same order, so the two
        // methods can be called alternately.
        foreach (GameObject item in WomanFigures)
        {
            if (item != null)
            {
                item.active = false;
            }
        }

        Common.ShowOrHideHandProp(false, PropObjList);
        if (LeftHandMan != null)
        {
            LeftHandMan.SetActiveRecursively(false);
        }
        if (LeftHandWoman != null)
        {
            LeftHandWoman.SetActiveRecursively(false);
        }
    }
    /// <summary>
    /// 实例化大胡牌
    /// </summary>
    /// <param name="direction"></param>
    private void InstanceDaHu(bool sex, DeskDircetion direction)
    {
        // A new clone of DaHu is created on every call. The textures are not set on the clone
        // itself but on whatever objects GameObject.Find returns for the names long_di and
        // long_mask.
        GameObject go_clone = Instantiate(DaHu) as GameObject;
        GameObject obj_long_di = GameObject.Find("long_di");
        GameObject obj_long_mask = GameObject.Find("long_mask");

        AudioClip ac;
        // A true sex value selects the long texture pair and the dahu_long clip; false selects the
        // feng pair and dahu_feng.
        if (sex)
        {
            //男
            obj_long_di.renderer.material.mainTexture = DaHu_Textures["long"];
            obj_long_mask.renderer.material.mainTexture = DaHu_Textures["long_mask"];
            ac = LongFengMusicClip["dahu_long"];
        }
        else
        {
            //女
            obj_long_di.renderer.material.mainTexture = DaHu_Textures["feng"];
            obj_long_mask.renderer.material.mainTexture = DaHu_Textures["feng_mask"];
            ac = LongFengMusicClip["dahu_feng"];
        }
        go_clone.name = "dahu";
        // The position starts from the clone's own position. The local seat and any unlisted
        // direction keep it unchanged, while the other three seats overwrite all three coordinates
        // with fixed values.
        Vector3 tempDaHuVector3 = new Vector3(go_clone.transform.position.x, go_clone.transform.position.y, go_clone.transform.position.z);
        switch (direction)
        {
            case DeskDircetion.对面:
                tempDaHuVector3.x = -6.36f;
                tempDaHuVector3.y = 11.47f;
                tempDaHuVector3.z = -33f;
                break;
            case DeskDircetion.右边:
                tempDaHuVector3.x = -11f;
                tempDaHuVector3.y = 14f;
                tempDaHuVector3.z = -33;
                break;
            case DeskDircetion.左边:
                tempDaHuVector3.x = -1.85f;
                tempDaHuVector3.y = 14f;
                tempDaHuVector3.z = -33f;
                break;
            case DeskDircetion.当前:
                break;
            default:
                break;
        }

        go_clone.transform.position = tempDaHuVector3;
        // The clip plays on the scene object LongFengSound at the current effect volume.
        // PlayOneShot is used, so any clip already playing on that source keeps playing.
        GameObject go_clone_audio = GameObject.Find("LongFengSound");
        go_clone_audio.audio.volume = ConstString.Effectvolume;
        go_clone_audio.audio.PlayOneShot(ac);
    }
    /// <summary>
    /// 保存游戏设置
    /// </summary>
    private void SaveGameSetting()
    {
        // The stored value has five pipe-separated fields: effect volume, background volume,
        // human-sound flag, 3D-hand flag and quality code. For example, effect 0.8, background
        // 0.4, human sound on, 3D hands off and Fantastic quality give "0.8|0.4|1|0|2".
        string splitStr = "|";
        StringBuilder sb = new StringBuilder();

        // AllSoundvolume is one minus the mean of the two volumes. With 0.8 and 0.4 it becomes 1 -
        // 0.6 = 0.4, and GetGameSetting recomputes it the same way.
        AllSoundvolume = 1f - ((ConstString.Effectvolume + ConstString.Bgvolume) / 2);
        sb.Append(ConstString.Effectvolume);
        sb.Append(splitStr + ConstString.Bgvolume);
        sb.Append(splitStr + (ConstString.HumanSound ? "1" : "0"));
        sb.Append(splitStr + (ConstString.ThreeDhand ? "1" : "0"));

        // Quality code 0 covers Simple and any value that is neither Good nor Fantastic.
        // GetGameSetting maps 0 back to Simple, 1 to Good and every other number to Fantastic.
        int quality = 0;
        if (ConstString.ShowQuality == ShowQualityEnum.Good)
        {
            quality = 1;
        }
        else if (ConstString.ShowQuality == ShowQualityEnum.Fantastic)
        {
            quality = 2;
        }
        sb.Append(splitStr + quality);

        PlayerPrefs.SetString("playerybmjgamesetting", sb.ToString());
    }
    /// <summary>
    /// 设置游戏
    /// </summary>
    private void SetGameSetting(bool showHand)
    {
        // The background volume drives the music, fire and ZaPaiSnd sources, and the effect volume
        // drives the other five. FireObject and ZaPaiSnd are null-checked, while the rest are
        // accessed directly.
        BGMusicObject.audio.volume = ConstString.Bgvolume;
        if (FireObject != null)
        {
            FireObject.audio.volume = ConstString.Bgvolume;
        }
        if (ZaPaiSnd != null)
        {
            ZaPaiSnd.audio.volume = ConstString.Bgvolume;
        }
        HandOutMJMusicObject.audio.volume = ConstString.Effectvolume;
        AnimationMusicObject.audio.volume = ConstString.Effectvolume;
        TishiMusicObject.audio.volume = ConstString.Effectvolume;
        HumanSoundObject.audio.volume = ConstString.Effectvolume;
        TimeSound.audio.volume = ConstString.Effectvolume;

        // Hand skins are shown only when the 3D-hand setting and the showHand argument are both
        // true; otherwise they are hidden. Passing false therefore always hides them.
        if (ConstString.ThreeDhand && showHand)
        {
            ShowHandSkin();
        }
        else
        {
            HideHandSkin();
        }

        // At most one of these three checks matches a given quality. Simple removes the fire
        // through DestoryFire. Good and Fantastic call Firework(false), but only while gameStatus
        // is Gameing, and then set the matching Unity quality level.
        if (ConstString.ShowQuality == ShowQualityEnum.Simple)
        {
            DestoryFire();
            QualitySettings.currentLevel = QualityLevel.Simple;
        }
        if (ConstString.ShowQuality == ShowQualityEnum.Good)
        {
            if (gameStatus == GameStatus.Gameing)
            {
                Firework(false);
            }
            QualitySettings.currentLevel = QualityLevel.Good;
        }
        if (ConstString.ShowQuality == ShowQualityEnum.Fantastic)
        {
            if (gameStatus == GameStatus.Gameing)
            {
                Firework(false);
            }
            QualitySettings.currentLevel = QualityLevel.Fantastic;
        }
    }
    /// <summary>
    /// 取游戏设置
    /// </summary>
    private void GetGameSetting()
    {
        // Nothing changes when the key is missing, so the ConstString defaults stay. A stored
        // string with fewer than five fields is ignored, but AllSoundvolume is still recomputed
        // from the current volumes.
        if (PlayerPrefs.HasKey("playerybmjgamesetting"))
        {
            string str = PlayerPrefs.GetString("playerybmjgamesetting");
            if (str != null && str.Length > 0)
            {
                string[] strList = str.Split('|');
                if (strList.Length >= 5)
                {
                    // float.TryParse writes 0 to its out argument on failure, so an unreadable
                    // volume field sets that volume to 0 rather than keeping the old value. The
                    // integer fields below change ConstString only when their parse succeeds.
                    float.TryParse(strList[0], out ConstString.Effectvolume);
                    float.TryParse(strList[1], out ConstString.Bgvolume);

                    int humanSound = 0;
                    if (int.TryParse(strList[2], out humanSound))
                    {
                        // Only the value 1 means on; any other integer, such as 2, reads as off.
                        ConstString.HumanSound = humanSound == 1 ? true : false;
                    }
                    int threeDhand = 0;
                    if (int.TryParse(strList[3], out threeDhand))
                    {
                        ConstString.ThreeDhand = threeDhand == 1 ? true : false;
                    }

                    int quality = 0;
                    if (int.TryParse(strList[4], out quality))
                    {
                        // Both ConstString.ShowQuality and Unity's QualitySettings level are set
                        // here, so the loaded quality takes effect at once without a call to
                        // SetGameSetting.
                        if (quality == 0)
                        {
                            ConstString.ShowQuality = ShowQualityEnum.Simple;
                            QualitySettings.currentLevel = QualityLevel.Simple;
                        }
                        else if (quality == 1)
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

            AllSoundvolume = 1f - ((ConstString.Effectvolume + ConstString.Bgvolume) / 2);
        }
    }
    /// <summary>
    /// 用户离开(异常退出)
    /// </summary>
    /// <param name="message"></param>
    private void UserLeaveHelp(object message)
    {
        // The message is the raw byte payload of a UserAction, and its station is the leaving
        // seat. Leave handling, clearing that seat's data and destroying its hand run in this
        // order.
        MessageStruct.UserAction ua = DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);
        UserLeave(ua.station);
        UserLeaveDataClear(ua.station, 4);
        DestoryHand(ua.station);
    }
    /// <summary>
    /// 获取所有的MJ物体
    /// </summary>
    private List<GameObject> GetAllMJGameObject()
    {
        // Builds a new list on every call from the four hands, four walls, four flower lists, the
        // values of the four lan-pai and four discard dictionaries, and PengGangList, in that
        // order. Adding to or removing from the returned list does not change the source
        // collections.
        List<GameObject> allmj = new List<GameObject>();
        allmj.AddRange(MyShouPai);
        allmj.AddRange(RightShouPai);
        allmj.AddRange(DmShouPai);
        allmj.AddRange(LeftShouPai);

        allmj.AddRange(MyPaiQiang);
        allmj.AddRange(LeftPaiQiang);
        allmj.AddRange(DmPaiQiang);
        allmj.AddRange(RightPaiQiang);
        allmj.AddRange(MyHuaPaiList);
        allmj.AddRange(LeftHuaPaiList);
        allmj.AddRange(RightHuaPaiList);
        allmj.AddRange(DmHuaPaiList);

        allmj.AddRange(MyLanPaiMJs.Values);
        allmj.AddRange(LeftLanPaiMJs.Values);
        allmj.AddRange(DmLanPaiMJs.Values);
        allmj.AddRange(RightLanPaiMJs.Values);

        allmj.AddRange(MyOutMJs.Values);
        allmj.AddRange(RightPlayerOutMJs.Values);
        allmj.AddRange(LeftPlayerOutMJs.Values);
        allmj.AddRange(OppositePlayerOutMJs.Values);

        allmj.AddRange(PengGangList.Values);

        return allmj;
    }
    /// <summary>
    /// 口听起牌
    /// </summary>
    public void KouTingQiPai(DeskDircetion direction)
    {
        // Turns an opponent's hand tiles to fixed Euler angles once that opponent is in ting. The
        // local seat is never changed, and a seat not in ting returns early. The seat's shared
        // rotation field is overwritten and then copied to each tile.
        switch (direction)
        {
            case DeskDircetion.当前:
                return;
            case DeskDircetion.右边:
                if (!RightPlayerTingPai) return;
                RightRotation.eulerAngles = new Vector3(270, 90, 0);
                for (int i = 0; i < RightShouPai.Count; i++)
                {
                    RightShouPai[i].transform.rotation = RightRotation;
                }
                break;
            case DeskDircetion.对面:
                if (!DmPlayerTingPai) return;
                DmRotation.eulerAngles = new Vector3(270, 0, 0);
                for (int i = 0; i < DmShouPai.Count; i++)
                {
                    DmShouPai[i].transform.rotation = DmRotation;
                }
                break;
            case DeskDircetion.左边:
                if (!LeftPlayerTingPai) return;
                LeftRotation.eulerAngles = new Vector3(270, 270, 0);
                for (int i = 0; i < LeftShouPai.Count; i++)
                {
                    LeftShouPai[i].transform.rotation = LeftRotation;
                }
                break;
            default:
                break;
        }
    }
    #region 芬碎
    /// <summary>
    /// 芬碎效果
    /// </summary>
    private IEnumerator FenSuiAnimation(string actionListStr)
    {
        // An empty string waits zero seconds and still reaches the split. The split yields one
        // empty entry, which the length check skips, so nothing plays.
        if (actionListStr.Length <= 0)
        {
            yield return new WaitForSeconds(0f);
        }
        // The input is comma-separated deskIndex:level pairs, such as "2:3,0:1". Any entry whose
        // two numbers do not both parse is skipped.
        string[] userActions = actionListStr.Split(',');
        for (int i = 0; i < userActions.Length; i++)
        {
            if (userActions[i].Length > 0)
            {
                string[] userAction = userActions[i].Split(':');
                int deskIndex = 0;
                int level = 0;//1:吃；2：碰；3：杠
                if (int.TryParse(userAction[0], out deskIndex) && int.TryParse(userAction[1], out level))
                {
                    DeskDircetion direction = getPlayerDirection(deskIndex);
                    // sex becomes 1 when the seat's Sex flag is true and stays 0 otherwise, and it
                    // is appended to the clip key. For example, level 2 with sex 1 plays
                    // "fensui_peng_1".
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
                    // Levels 1, 2 and 3 select the chi, peng and gang sound and flash, and any
                    // other level plays nothing. Yielding on the flash coroutine makes the next
                    // pair wait until this effect finishes, so effects run in string order.
                    switch (level)
                    {
                        case 1:
                            {
                                HumanSoundObject.audio.PlayOneShot(HumanSoundClip["fensui_chi_" + sex]);
                                yield return StartCoroutine(LanPaiTishiFlash("fx_chi", direction));
                                break;
                            }
                        case 2:
                            {
                                HumanSoundObject.audio.PlayOneShot(HumanSoundClip["fensui_peng_" + sex]);
                                yield return StartCoroutine(LanPaiTishiFlash("fx_peng", direction));
                                break;
                            }
                        case 3:
                            {
                                HumanSoundObject.audio.PlayOneShot(HumanSoundClip["fensui_gang_" + sex]);
                                yield return StartCoroutine(LanPaiTishiFlash("fx_gang", direction));
                                break;
                            }
                        default:
                            break;
                    }
                }
            }
        }
    }
    #endregion
    /// <summary>
    /// 显示结算所有暗杠
    /// </summary>
    /// <param name="anGangListStr"></param>
    private void ShowAnGangNum(string anGangListStr)
    {
        // Empty input returns immediately and changes nothing.
        if (anGangListStr.Length <= 0)
        {
            return;
        }
        // The input is semicolon-separated groups of deskIndex:comma-separated values, such as
        // "1:5,7;3:9". Each group is resolved to a seat direction, and its values are expanded
        // before drawing.
        string[] tempGangList = anGangListStr.Split(';');
        for (int i = 0; i < tempGangList.Length; i++)
        {
            string[] tempGang = tempGangList[i].Split(':');
            if (tempGang[0].Length > 0)
            {
                DeskDircetion deskDirection = getPlayerDirection(int.Parse(tempGang[0]));

                List<int> gangList = new List<int>();
                string[] gangValueList = tempGang[1].Split(',');
                for (int j = 0; j < gangValueList.Length; j++)
                {
                    if (gangValueList[j].Length > 0)
                    {
                        // n runs from 0 to 3 inclusive, so each value is added four times in a
                        // row. For example, "1:5,7" gives 5,5,5,5,7,7,7,7.
                        for (int n = 0; n <= 3; n++)
                        {
                            gangList.Add(int.Parse(gangValueList[j]));
                        }
                    }
                }

                List<GameObject> lanPaiList = new List<GameObject>();
                Dictionary<string, GameObject> currentLanPaiMJs = new Dictionary<string, GameObject>();

                if (gangList.Count > 0)
                {
                    switch (deskDirection)
                    {
                        // The local seat is skipped with continue, which moves on to the next
                        // group. Each of the other seats sets the shared MyRotation field and
                        // picks its own lan-pai dictionary.
                        case DeskDircetion.当前:
                            continue;
                        case DeskDircetion.右边:
                            MyRotation.eulerAngles = new Vector3(0, 270, 180);
                            currentLanPaiMJs = RightLanPaiMJs;
                            break;
                        case DeskDircetion.对面:
                            MyRotation.eulerAngles = new Vector3(0, 180, 180);
                            currentLanPaiMJs = DmLanPaiMJs;
                            break;
                        case DeskDircetion.左边:
                            MyRotation.eulerAngles = new Vector3(0, 90, 180);
                            currentLanPaiMJs = LeftLanPaiMJs;
                            break;
                    }
                    // The candidates are that seat's lan-pai tiles flagged AnGang whose ToInt is
                    // zero or less. They are collected in the dictionary's enumeration order, and
                    // that order decides which object receives which value.
                    foreach (GameObject item in currentLanPaiMJs.Values)
                    {
                        if (item.GetComponent<MjValueAttribute>().MjAttribute.AnGang && item.GetComponent<MjValueAttribute>().MjAttribute.ToInt() <= 0)
                        {
                            lanPaiList.Add(item);
                        }
                    }
                    // The two counts must match one to one. On a mismatch the error is logged and
                    // break leaves the whole loop over groups, so later groups are not drawn
                    // either.
                    if (lanPaiList.Count != gangList.Count)
                    {
                        Common.Log("结算显示所有暗杠出错，lanPaiList.Coun：" + lanPaiList.Count + " gangList.Count：" + gangList.Count);
                        break;
                    }
                    else
                    {
                        // Within each run of four, positions where j % 4 is 1 or 2 are turned to
                        // MyRotation after drawing. For j = 0..7 that means j = 1, 2, 5 and 6 are
                        // turned, while 0, 3, 4 and 7 keep their rotation.
                        for (int j = 0; j < gangList.Count; j++)
                        {
                            MJCreater.Draw(gangList[j], lanPaiList[j], Texture_MaJiang);
                            if (j % 4 == 1 || j % 4 == 2)
                            {
                                lanPaiList[j].transform.rotation = MyRotation;
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 选中当前麻将,所有牌加特效(相同和相邻)
    /// </summary>
    /// <param name="ob"></param>
    public void FindAllTheSamePai(GameObject ob)
    {
        // Compares the picked tile against the discards and lan-pai tiles of all four seats.
        // Matches accumulate in TheSameMjs and NearMjs until ForeachRecoverColor resets them.
        MaJiang target = ob.GetComponent<MjValueAttribute>().MjAttribute;
        ForeachChangColor(MyOutMJs, target);
        ForeachChangColor(RightPlayerOutMJs, target);
        ForeachChangColor(OppositePlayerOutMJs, target);
        ForeachChangColor(LeftPlayerOutMJs, target);
        ForeachChangColor(MyLanPaiMJs, target);
        ForeachChangColor(RightLanPaiMJs, target);
        ForeachChangColor(DmLanPaiMJs, target);
        ForeachChangColor(LeftLanPaiMJs, target);
    }
    /// <summary>
    /// 遍历并改变本家所有相同牌的颜色
    /// </summary>
    /// <param name="dicMj"></param>
    /// <param name="mj"></param>
    private void ForeachChangColor(Dictionary<string, GameObject> dicMj, MaJiang mj)
    {
        foreach (GameObject item in dicMj.Values)
        {
            MjValueAttribute temp = item.GetComponent<MjValueAttribute>();
            // Skips objects without MjValueAttribute, tiles marked LanPai, and AnGang tiles whose
            // ToInt is below 65.
            if (temp == null || temp.MjAttribute.LanPai || (temp.MjAttribute.AnGang && temp.MjAttribute.ToInt() < 65))
            {
                continue;
            }
            // An equal tile gets SameMjColor, and a tile whose ToInt is one below or above the
            // target's gets NearMjColor. For example, a target with ToInt 13 marks 12 and 14 as
            // near. Both lists keep growing until ForeachRecoverColor empties them.
            if (temp.MjAttribute.Equals(mj))
            {
                item.renderer.material.color = ConstString.SameMjColor;
                TheSameMjs.Add(item);
            }
            if (temp.MjAttribute.ToInt() == mj.ToInt() - 1 || temp.MjAttribute.ToInt() == mj.ToInt() + 1)
            {
                item.renderer.material.color = ConstString.NearMjColor;
                NearMjs.Add(item);
            }
        }
    }
    /// <summary>
    /// 恢复所有相同相邻排颜色
    /// </summary>
    public void ForeachRecoverColor()
    {
        // Entries destroyed since they were highlighted compare equal to null and are skipped.
        // LanPai tiles go back to the normal colour with alpha 0.65, and other tiles to the plain
        // normal colour. Both lists are cleared afterwards.
        foreach (GameObject item in TheSameMjs)
        {
            if (item == null)
            {
                continue;
            }
            else if (item.GetComponent<MjValueAttribute>().MjAttribute.LanPai)
            {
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
            else if (item.GetComponent<MjValueAttribute>().MjAttribute.LanPai)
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
    /// <summary>
    /// 碰或杠一张牌 
    /// </summary>
    /// <param name="direction"></param>
    private void JianGangAction(DeskDircetion direction, MaJiang peng)
    {
        // Draws the peng/gang object for the seat, then animates that seat's hand toward it in a
        // coroutine. This overload takes one tile and a direction, unlike the list-and-count form
        // called from ChiPengHelpGangHelp.
        GameObject ob_gang = DrawPlayerPengGang(direction, peng);
        StartCoroutine(JianGangHand(ob_gang, direction));
    }
    /// <summary>
    /// 取得当前玩家所有牌中所有的暗蓝和碰蓝牌的帮助方法
    /// </summary>
    public void ChiPengHelp()
    {
        // Returns immediately; the actual check runs two seconds later in ChiPengHelpGangHelp.
        StartCoroutine(ChiPengHelpGangHelp());
    }
    #region 帮助
    private IEnumerator ChiPengHelpGangHelp()
    {
        // After the delay, the check is dropped if the game has reached Ending by then.
        yield return new WaitForSeconds(2f);
        if (gameStatus != GameStatus.Ending)
        {
            int lanPaiNum = 0;
            // The hand is copied before sorting so that MyListMajiang keeps its own order.
            List<MaJiang> shoupai_clone = new List<MaJiang>(MyListMajiang);
            shoupai_clone.Sort();
            //我的所有可操作牌的AI(包括手牌中的暗杠)
            List<MaJiang> anGangList = HuPaiRule.Default.ShouPaiAnGang(shoupai_clone);
            if (anGangList.Count > 0)
            {
                // Requires at least 6 wall tiles when GangNum is odd and 7 when it is even. For
                // example, GangNum 1 with PaiQiangNum 6 passes, but GangNum 2 with 6 does not. The
                // same rule guards the peng-gang check below.
                if (((GangNum % 2) == 1 && PaiQiangNum >= 6) || ((GangNum % 2) == 0 && PaiQiangNum >= 7))
                {
                    // lanPaiNum counts the actions offered in this pass, so when both checks pass
                    // the peng-gang action receives 2.
                    lanPaiNum++;
                    //暗杠-暗杠前动画
                    AnGangActionBefore(lanPaiNum, anGangList);
                }
            }
            //手牌的排蓝和碰中方牌形成的AI
            List<MaJiang> pengGangList = HuPaiRule.Default.JianGang(MyListLanPaiMJs, MyListMajiang);
            if (pengGangList.Count > 0)
            {
                if (((GangNum % 2) == 1 && PaiQiangNum >= 6) || ((GangNum % 2) == 0 && PaiQiangNum >= 7))
                {
                    lanPaiNum++;
                    //碰杠
                    JianGangAction(pengGangList, lanPaiNum);
                }
            }
        }
    }
    /// <summary>
    /// 对所有玩家设置游戏的就绪状态
    /// </summary>
    private void setAllPlayerReadyStatus(bool isReady)
    {
        // Sets the same ready flag on the local player and all three opponents.
        GlobalClass.CurrentPlayer.IsReady = isReady;
        LeftPlayer.IsReady = isReady;
        RightPlayer.IsReady = isReady;
        DmPlayer.IsReady = isReady;
    }
    /// <summary>
    /// 计算输赢的帮助方法
    /// </summary>
    /// <param name="user"></param>
    /// <param name="winLostWallet"></param>
    private void CalculateUserWinLostHelp(UserInfo user, int winLostWallet)
    {
        // A positive amount increments WinCount, zero increments MidCount and a negative amount
        // increments LoseCount. Exactly one counter moves per call.
        if (winLostWallet > 0)
        {
            user.WinCount++;
        }
        else if (winLostWallet == 0)
        {
            user.MidCount++;
        }
        else
        {
            user.LoseCount++;
        }
    }
    /// <summary>
    /// 检测是否手牌下降
    /// </summary>
    private void SetShouPaiDown()
    {
        // Gathers all four hands and puts every tile back at height 1.35, undoing the lift that
        // SetPlayerTing applies to the local hand. Tiles already at that height are left alone.
        List<GameObject> shoupai = new List<GameObject>();
        shoupai.AddRange(MyShouPai);
        shoupai.AddRange(LeftShouPai);
        shoupai.AddRange(RightShouPai);
        shoupai.AddRange(DmShouPai);

        shoupai.ForEach(item =>
        {

            if (item.transform.position.y != 1.35f)
            {
                item.transform.position = new Vector3(item.transform.position.x, 1.35f, item.transform.position.z);
            }
        }
        );
    }
    #endregion
    #region 继承到房间生命周期的统一关闭的帮助功能的方法
    /// <summary>
    /// Base cleanup runs first. Unless the connection is already lost, the pending application quit
    /// is cancelled and the room is left through NoMoneyQuitRoom and SendUserLeave.
    /// </summary>
    public override void CloseHelp()
    {
        base.CloseHelp();
        if (!IsLostConnect)
        {
            Application.CancelQuit();
            NoMoneyQuitRoom("YbmjRoom");
            SendUserLeave();
        }
    }

    #endregion

    /// <summary>
    /// 用户进入，显示用户
    /// </summary>
    /// <param name="message"></param>
    private void UserEnterHelp(object message)
    {
        // The message bytes parse to a UserAction carrying the desk ID and the joining seat. The
        // current desk is then looked up by that ID in RoomDeskList.
        MessageStruct.UserAction ua = DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);
        GlobalClass.CurrenDeskInfo = GlobalClass.RoomDeskList.Find(item => item.DeskID == ua.deskID);

        Debug.Log("userJoin:" + ua.station);

        ClientDeskInfo deskInfo = GlobalClass.CurrenDeskInfo;
        int chouMa = 0;
        PublicChat.SelectFriendName = string.Empty;
        // The chip value stays zero unless IsYiQuanSai is set, in which case it comes from the
        // CircleRoomInfo entry for the current room. It is later written to every user that gets
        // added.
        if (GlobalClass.IsYiQuanSai)
        {
            chouMa = GlobalClass.CircleRoomInfo.Find(item => item.uRoomID == GlobalClass.CurrentRoomInfo.RoomID).chip;
        }
        // If the local player's seat is still Init, it is taken from the desk's user list by
        // matching user ID, and the direction is derived from it. This happens before the
        // comparison with the joining seat.
        if (GlobalClass.CurrentPlayer.DeskIndex == DeskPosition.Init)
        {
            foreach (UserInfo item in deskInfo.UserList)
            {
                if (item == null)
                {
                    continue;
                }
                if (item.UserID == GlobalClass.CurrentPlayer.UserID)
                {
                    GlobalClass.CurrentPlayer.DeskIndex = item.DeskIndex;
                    GlobalClass.CurrentPlayer.DeskDirection = getPlayerDirection((int)GlobalClass.CurrentPlayer.DeskIndex);
                    break;
                }
            }
        }
        // A join on the local seat re-adds every user at the desk, while a join on any other seat
        // adds just that user.
        if ((int)GlobalClass.CurrentPlayer.DeskIndex == ua.station)
        {
            //自己进入
            if (BChangeDesk || BChangeRoom || BChangeRoomIng)
            {
                // After a desk or room change, any Jumping_BG is destroyed and the ready button is
                // shown again. Clicking it starts the timer, sends ready, lights the player's own
                // seat and hides the button. All three change flags are then cleared.
                if (Jumping_BG!=null)
                {
                    Destroy(Jumping_BG);
                }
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
                BChangeRoom = false;
                BChangeRoomIng = false;
                // Normal rooms refresh the desk info text. Match rooms show rank and winnings
                // instead, with a dash placeholder when Level is 0, and create a GameRank window.
                if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
                {
                    StartCoroutine(ChangDeskInfo(RoomText,0f));
                }
                else
                {
                    if (GlobalClass.Level == 0)
                    {
                        RoomText.GetComponent<TextMesh>().text = "目前排名：——  输赢金币：0";
                    }
                    else
                    {
                        RoomText.GetComponent<TextMesh>().text = "目前排名：" + GlobalClass.Level + "/" + GlobalClass.MatchCount + "  输赢金币：" + GlobalClass.WinMoney;
                    }
                    RoomText.GetComponent<TextMesh>().fontSize = 22;
                    //显示排名窗口
                    gameRank = new GameRank(this, ChatSkin);
                }
            }
            // The local player object is written into its own slot in the desk list. Every
            // occupied slot then gets the chip value and is added.
            deskInfo.UserList[(int)GlobalClass.CurrentPlayer.DeskIndex] = GlobalClass.CurrentPlayer;
            foreach (UserInfo item in deskInfo.UserList)
            {
                if (item != null)
                {
                    item.ChouMa = chouMa;
                    AddUserInfo(item);
                }
            }
        }
        else
        {
            // The joining user is read from the desk list at the station index. Match rooms skip
            // the join chat message, but the join sound plays in every room.
            UserInfo ui = deskInfo.UserList[ua.station];
            if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
            {
                PublicChat.AddSystemMessage(ui.NickName + "已进入");
            }

            TishiMusicObject.audio.PlayOneShot(AssetsLoader.LoadingRes.Sounds["ssg_fx_User_in"] as AudioClip);
            ui.ChouMa = chouMa;
            AddUserInfo(ui);
        }
    }
}
