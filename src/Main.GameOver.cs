/*
 * Ends a mahjong hand: it rebuilds the local player's tiles, plays the win effects for the winning
 * seat, and fills the settlement panel in timed stages. ShouPaiPaiXu throws away the local tile
 * objects and makes new ones from the sorted MyListMajiang. It adds input components according to
 * the listening, auto-play and PiaoTingIngType state. GameOver is a coroutine whose yields set the
 * pacing. It picks an effect branch from isZiMo, AllFanShu and whether the winner is listening,
 * then lays out JieSuanKuang. It then starts ShowFanXing, which starts ShowTotalFanShu, which
 * starts ShowPlayerWinLost, so the later stages run on after GameOver returns. All stages share
 * class fields such as MyShouPai, JieSuanKuang and Tempfanxings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Main : GameParent
{
    /// <summary>
    /// 手牌排序
    /// </summary>
    public void ShouPaiPaiXu(bool isChuPai)
    {
        // Each tile's overlay, found by the "zhezhao_" prefix plus the tile's name, is destroyed
        // with the tile, so no overlay outlives the tile it covered.
        MyShouPai.ForEach(item =>
        {
            Destroy(GameObject.Find("zhezhao_" + item.name));
            Destroy(item);
        });
        // The list is refilled below, so without clearing it would keep references to destroyed
        // objects ahead of the new ones.
        MyShouPai.Clear();
        // The tile values are sorted by MaJiang's default comparison, and that order becomes the
        // left-to-right order of the new objects.
        MyListMajiang.Sort();                                             
        // The first tile sits at x = -20 and each one after it is 2 units further right, so 14
        // tiles run from x = -20 to x = 6.
        Vector3 startPos = new Vector3(-20f, 1.35f, -25f);
        // MyRotation is a shared field; GameOver overwrites it later for the win camera, so it has
        // to be reset here on every rebuild.
        MyRotation.eulerAngles = new Vector3(270f, 180f, 0);
        for (int i = 0; i < MyListMajiang.Count; i++)
        {
            // Objects are named "MySp_" plus their index and parented under MySPParent.
            GameObject iCardobject = CreatePai(startPos, MyRotation, MySPParent.transform, "MySP", "MySp_" + i);
            MJCreater.Draw(MyListMajiang[i], iCardobject, Texture_MaJiang);
            // Layer 10 is set on every rebuilt tile; GameOver sets it back to 0 when the hand is
            // won by discard.
            iCardobject.layer = 10;
            MyShouPai.Add(iCardobject);
            startPos.x += 2;

            // The collider and the MjValueAttribute let a hit object be traced back to its tile
            // value.
            iCardobject.AddComponent<BoxCollider>();
            iCardobject.AddComponent<MjValueAttribute>().MjAttribute = MyListMajiang[i];
            // MjAction is added only when the player is not listening, not on auto-play and has
            // PiaoTingIngType of -1, and only if the object has no MjAction yet. In any of those
            // states the tiles get no MjAction.
            if ((IsTingPaiIng == false) && (IsTuoGuanIng == false) && (PiaoTingIngType == -1) && (iCardobject.GetComponent<MjAction>() == null))
            {
                iCardobject.AddComponent<MjAction>();
            }

            

            // On auto-play every tile gets the KouTing colour and emission. If the player is also
            // listening, or PiaoTingIngType is not -1, each tile gets TingPaiAction instead of
            // MjAction.
            if (IsTuoGuanIng == true)
            {
                iCardobject.renderer.material.SetColor("_Color", ConstString.KouTingColor);//刷新扣听颜色
                iCardobject.renderer.material.SetFloat("_Emission", ConstString.KouTingEmission);

                if (IsTingPaiIng == true || PiaoTingIngType != -1)
                {
                    iCardobject.AddComponent<TingPaiAction>();
                }
            }
        }

        // After the rebuild the win hint is removed when neither listening state holds; otherwise
        // the "hupaitishi" object is only deactivated.
        if (IsTingPaiIng == false && PiaoTingIngType == -1)
        {
            RemoveHuPaiTiShi();
        }
        else
        {
            DuoXuan["hupaitishi"].SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// winSPList holds the winner's tile values, in the same order as that seat's tile objects (see
    /// the redraw loop below). lanPaiList and mj go to DrawHuPaiList. waitSeconds is used only for
    /// a self-drawn win with AllFanShu of 4 or more. This method has to be run through
    /// StartCoroutine.
    /// </summary>
    IEnumerator GameOver(List<MaJiang> winSPList, List<MaJiang> lanPaiList, MaJiang mj, int winDeskIndex, int loseDeskindex, float waitSeconds, bool isZiMo)
    {
        //更新任务系统记录
        RoomTaskInstance.UpdateTaskContent();


        // When the local player is listening, the last tile is rescaled to ConstString.Scale. If
        // another seat won, the local hand is also rebuilt so it matches the sorted MyListMajiang.
        if (IsTingPaiIng)
        {
            MyShouPai[MyShouPai.Count - 1].transform.localScale = ConstString.Scale;
            if (winDeskIndex != (int)GlobalClass.CurrentPlayer.DeskIndex)
            {
                ShouPaiPaiXu(false);
            }
        }
        if (TuoGuanGO != null)
        {
            Destroy(TuoGuanGO);
        }

        // The winner's Experience is turned into a level by Common.GetExperienceLevel.
        // ExpLevel_Textures must contain the key "level" plus that number, or the lookup fails.
        UserInfo winUser = GetUserByDeskIndex(winDeskIndex);
        JieSuanKuang["hu_level"].renderer.material.mainTexture = ExpLevel_Textures["level" + Common.GetExperienceLevel(20038400, winUser.Experience)];




        // The wind label is blanked now and written again near the end, after the panel has been
        // laid out.
        JieSuanKuang["wanjia_fengwei"].GetComponent<TextMesh>().text = string.Empty;

        // A self-drawn win waits 2 seconds before any settlement work starts.
        if (isZiMo)
        {
            yield return new WaitForSeconds(2f);
        }

        DestoryHuPaiTiShi();

        setAllPlayerReadyStatus(false);

        // Outside IsYiQuanSai mode, looping is turned off so the current background track ends by
        // itself.
        if (GlobalClass.IsYiQuanSai == false)
        {
            BGMusicObject.audio.loop = false;
        }


        DeskDircetion win = getPlayerDirection(winDeskIndex);

        // JintouTexiao becomes true only when the winning seat is listening. For another seat it
        // also requires that seat not to be in piao ting. The flag chooses between the camera-move
        // branch and the full-screen effect branch below.
        bool JintouTexiao = false;
        if (IsTingPaiIng || DmPlayerTingPai || LeftPlayerTingPai || RightPlayerTingPai)
        {
            switch (win)
            {
                case DeskDircetion.当前:
                    if (IsTingPaiIng)
                    {
                        JintouTexiao = true;
                    }
                    break;
                case DeskDircetion.右边:
                    if (RightPlayerTingPai && !rightPlayerPiaoTing)
                    {
                        JintouTexiao = true;
                    }
                    break;
                case DeskDircetion.对面:
                    if (DmPlayerTingPai && !DmPlayerPiaoTing)
                    {
                        JintouTexiao = true;
                    }
                    break;
                case DeskDircetion.左边:
                    if (LeftPlayerTingPai && !leftPlayerPiaoTing)
                    {
                        JintouTexiao = true;
                    }
                    break;
                default:
                    break;
            }
        }


        // Only a win by discard runs this block; a self-drawn win goes straight to the wait
        // further down.
        if (isZiMo == false)     //如果自摸就不变色，显示胡牌那个麻将                               
        {

            // 模型变色
            List<GameObject> shouPaiObject = new List<GameObject>();
            switch (win)
            {

                case DeskDircetion.当前:
                    shouPaiObject.AddRange(MyShouPai);
                    break;
                case DeskDircetion.右边:
                    shouPaiObject.AddRange(RightShouPai);
                    break;
                case DeskDircetion.对面:
                    shouPaiObject.AddRange(DmShouPai);
                    break;
                case DeskDircetion.左边:
                    shouPaiObject.AddRange(LeftShouPai);
                    break;
                default:
                    break;
            }

            // Whoever won, the local tiles drop to layer 0 and take the colour and emission of
            // LeftShouPai[0], so LeftShouPai must hold at least one object here. They also lose
            // MjAction and TingPaiAction, so they stop reacting to input.
            for (int i = 0; i < MyShouPai.Count; i++)
            {
                MyShouPai[i].layer = 0;
                MyShouPai[i].renderer.material.SetColor("_Color", LeftShouPai[0].renderer.material.color);
                MyShouPai[i].renderer.material.SetFloat("_Emission", LeftShouPai[0].renderer.material.GetFloat("_Emission"));

                if (MyShouPai[i].GetComponent<MjAction>() != null)
                {
                    Destroy(MyShouPai[i].GetComponent<MjAction>());
                }

                if (MyShouPai[i].GetComponent<TingPaiAction>() != null)
                {
                    Destroy(MyShouPai[i].GetComponent<TingPaiAction>());
                }
            }

            // For another seat, each object i is redrawn with winSPList[i], so winSPList needs at
            // least as many entries as that seat has objects. The local hand is not redrawn.
            for (int i = 0; i < shouPaiObject.Count; i++)
            {
                if (win != DeskDircetion.当前)
                {
                    MJCreater.Draw(winSPList[i], shouPaiObject[i], Texture_MaJiang);//以下是替换的胡牌手牌
                }
            }

            RemoveHuPaiTiShi();

            DeskDircetion direction = getPlayerDirection(winDeskIndex);
            if (direction != DeskDircetion.当前 && isZiMo == false)
            {
                MyShouPai.ForEach(item => { item.layer = 0; });
            }


            // There are three branches. With 4 or more fan and no JintouTexiao, the camera moves
            // to the winner's seat over 3 seconds, the push runs with 5 seconds, and the method
            // waits 3.5 seconds. With 4 or more fan and JintouTexiao, the full-screen effect
            // plays. Any other case only starts the push with 2 seconds.
            if (AllFanShu >= 4 && !JintouTexiao)  //以下是大虎音效
            {
                // The music is stopped before the camera move, so only the effects are heard
                // during it.
                BGMusicObject.audio.Stop();
                switch (direction)
                {
                    case DeskDircetion.当前:
                        StartCoroutine(CameraMoveTo(CameraPos["CurrPos1"], CameraRotate["CurrNearRotate1"], 3f));
                        break;
                    case DeskDircetion.右边:
                        StartCoroutine(CameraMoveTo(CameraPos["RightPos1"], CameraRotate["CurrNearRotate1"], 3f));
                        break;
                    case DeskDircetion.对面:
                        StartCoroutine(CameraMoveTo(CameraPos["DmPos1"], CameraRotate["CurrNearRotate1"], 3f));
                        break;
                    case DeskDircetion.左边:
                        StartCoroutine(CameraMoveTo(CameraPos["LeftPos1"], CameraRotate["CurrNearRotate1"], 3f));
                        break;
                    default:
                        break;
                }

                StartCoroutine(ZiMoTuiPai(win, false, winSPList, 5f));
                yield return new WaitForSeconds(3.5f);
            }
            else if (JintouTexiao && AllFanShu >= 4)
            {
                // After a 2.5 second wait, each seat sets the sex passed to InstanceDaHu, the
                // MyRotation later given to the effect camera, the WinDir, and ZimoInt: 0 for
                // self, 1 for right, 2 for opposite, 3 for left.
                yield return new WaitForSeconds(2.5f);
                GameObject zimoCam = null;
                bool sex = false;
                switch (direction)
                {
                    case DeskDircetion.当前:
                        sex = GlobalClass.CurrentPlayer.Sex;
                        MyRotation.eulerAngles = new Vector3(0f, 90f, 0f);
                        cameraEffect.WinDir = CameraEffect.WinDirection.Self;
                        ZimoInt = 0;
                        break;
                    case DeskDircetion.右边:
                        sex = RightPlayer.Sex;
                        MyRotation.eulerAngles = new Vector3(0f, 0f, 0f);
                        cameraEffect.WinDir = CameraEffect.WinDirection.Right;
                        ZimoInt = 1;
                        break;
                    case DeskDircetion.对面:
                        sex = DmPlayer.Sex;
                        MyRotation.eulerAngles = new Vector3(0f, 270f, 0f);
                        cameraEffect.WinDir = CameraEffect.WinDirection.Top;
                        ZimoInt = 2;
                        break;
                    case DeskDircetion.左边:
                        sex = LeftPlayer.Sex;
                        MyRotation.eulerAngles = new Vector3(0f, 180f, 0f);
                        cameraEffect.WinDir = CameraEffect.WinDirection.Left;
                        ZimoInt = 3;
                        break;
                    default:
                        break;
                }
                if (AllFanShu >= 4)
                {
                    InstanceDaHu(sex, direction);
                }

                // This is the aspect ratio. For example, 1920x1080 gives about 1.78 and counts as
                // wide, while 1024x768 gives about 1.33 and does not.
                float screenWidth = (float)Screen.width / (float)Screen.height;
                // Self and opposite (0 and 2) always use ZimoCamera02 with RenderMaterial02. The
                // side seats use ZimoCamera13 and RenderMaterial13 when the ratio is at least 1.6,
                // and the 02 pair otherwise.
                if (ZimoInt == 0 || ZimoInt == 2)
                {

                    zimoCam = Instantiate(ZimoCamera02) as GameObject;
                    // The template object is activated as well as its clone.
                    ZimoCamera02.SetActiveRecursively(true);
                    cameraEffect.mat = RenderMaterial02;
                }
                else
                {
                    if (screenWidth >= 1.6f)
                    {//宽屏

                        if (ZimoInt == 3 || ZimoInt == 1)
                        {
                            zimoCam = Instantiate(ZimoCamera13) as GameObject;
                            ZimoCamera13.SetActiveRecursively(true);
                            cameraEffect.mat = RenderMaterial13;
                        }
                    }
                    else
                    {
                        if (ZimoInt == 3 || ZimoInt == 1)
                        {
                            zimoCam = Instantiate(ZimoCamera02) as GameObject;
                            ZimoCamera02.SetActiveRecursively(true);
                            cameraEffect.mat = RenderMaterial02;
                        }
                    }

                }


                ShowOrHideInfo(ZimoInt, false);
                // Only the alpha is set to 0, keeping RGB, so ChangeAlpha starts the fade from
                // fully transparent.
                cameraEffect.mat.color = new Color(cameraEffect.mat.color.r, cameraEffect.mat.color.g, cameraEffect.mat.color.b, 0f);
                StartCoroutine(ChangeAlpha(cameraEffect.mat));
                yield return new WaitForSeconds(0.2f);
                // The hand skin is hidden 0.2 seconds after the fade starts.
                HideHandSkin();




                // The clone is turned to the per-seat MyRotation set in the switch above.
                zimoCam.transform.rotation = MyRotation;
                JieSuanKuang["pingmuzhezhao"].gameObject.active = true;
                Zimobright = true;
                BGMusicObject.audio.PlayOneShot(BGClip["zimojintoutexio"]);



                // The animation clip follows ZimoInt. The side seats use the "011" and "033" clips
                // on wide screens, the same 1.6 test that chose ZimoCamera13.
                switch (ZimoInt)
                {
                    case 0:
                        Common.FindChild(zimoCam, "RenderCamera").animation.Play("texiao00");
                        print("texiao00  自己");
                        break;
                    case 1:
                        if (screenWidth >= 1.6f)
                        {
                            Common.FindChild(zimoCam, "RenderCamera").animation.Play("texiao011");
                        }
                        else
                        {
                            Common.FindChild(zimoCam, "RenderCamera").animation.Play("texiao01");
                        }
                        break;
                    case 2:
                        Common.FindChild(zimoCam, "RenderCamera").animation.Play("texiao02");
                        break;
                    case 3:
                        if (screenWidth >= 1.6f)
                        {
                            Common.FindChild(zimoCam, "RenderCamera").animation.Play("texiao033");
                        }
                        else
                        {
                            Common.FindChild(zimoCam, "RenderCamera").animation.Play("texiao03");
                        }
                        break;
                    default:
                        break;
                }

                // The screen overlay is made fully transparent black and then plays
                // "gradient_darken". The same reset and replay happens after the 2 second wait
                // below, and again later for a discard win and in IsYiQuanSai mode.
                JieSuanKuang["pingmuzhezhao"].active = true;
                JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color
                    = new Color(0f, 0f, 0f, 0f);
                JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");//增加一个渐变效果.

                // The effect camera clone is destroyed after 7 seconds, which is longer than the 2
                // second wait here plus the 3 second wait that follows.
                Destroy(zimoCam, 7f);
                StartCoroutine(ZiMoTuiPai(direction, false, winSPList, 2f));
                yield return new WaitForSeconds(2f);

                JieSuanKuang["pingmuzhezhao"].active = true;
                JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color
                    = new Color(0f, 0f, 0f, 0f);
                JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");//增加一个渐变效果.
            }
            else
            {
                StartCoroutine(ZiMoTuiPai(win, false, winSPList, 2f));
            }
        }

        // A self-drawn win with 4 or more fan waits the caller's waitSeconds; every other case
        // waits 3 seconds.
        if (isZiMo == true && AllFanShu >= 4)
        {
            yield return new WaitForSeconds(waitSeconds);//推牌或者摸牌2秒
        }
        else
        {
            yield return new WaitForSeconds(3f);//推牌或者摸牌2秒
        }

        RoomTaskInstance.TaskPrizeTip();//房间系统任务完成进行提示

        // The hand object used by the push animation is removed if it still exists.
        GameObject tuipaiHand = GameObject.Find("TuiPaiHand");
        if (tuipaiHand != null)
        {
            Destroy(tuipaiHand);
        }


        // The ending music plays only for a win by discard.
        if (isZiMo == false)
        {
            //播放结束音效
            PlayEndMusic(winDeskIndex);
        }
        // The Animation component is removed from "player_0" to "player_3" wherever one is
        // present.
        for (int i = 0; i < 4; i++)
        {

            if (PlayerInfo["player_" + i].GetComponent<Animation>() != null)//去掉动画
            {
                Destroy(PlayerInfo["player_" + i].GetComponent<Animation>());
            }
        }

        StartCoroutine(RecoverNormalColor(0));

        // Every panel object is switched on first, and many are switched off again below. Only
        // what stays on, or is turned on later, is visible.
        foreach (GameObject ob in JieSuanKuang.Values)
        {
            ob.active = true;
        }
        StartCoroutine(XiPaiDongHua(0f));
        // The banker marker is placed by the banker's wind. The four winds differ only in x; y =
        // 12 and z = -34 are shared.
        switch (GetUserByDeskIndex(ZhuangJiaIndex).Eswn)
        {
            case ESWN.east:
                JieSuanKuang["zhuang"].transform.position = new Vector3(-11.94217f, 12f, -34f);
                break;
            case ESWN.south:
                JieSuanKuang["zhuang"].transform.position = new Vector3(-6.4f, 12f, -34f);
                break;
            case ESWN.west:
                JieSuanKuang["zhuang"].transform.position = new Vector3(-1.0055f, 12f, -34f);
                break;
            case ESWN.north:
                JieSuanKuang["zhuang"].transform.position = new Vector3(4.500929f, 12f, -34f);
                break;
            default:
                break;
        }

        if (isZiMo == false)
        {
            JieSuanKuang["pingmuzhezhao"].active = true;
            JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color
                = new Color(0f, 0f, 0f, 0f);
            JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");//增加一个渐变效果.
        }

        // In IsYiQuanSai mode the gold area uses the match texture and white text. The gold texts
        // are coloured here but hidden just below.
        if (GlobalClass.IsYiQuanSai)
        {
            JieSuanKuang["pingmuzhezhao"].active = true;
            JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color
                = new Color(0f, 0f, 0f, 0f);
            JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");//增加一个渐变效果.

            JieSuanKuang["jiesuanjinbi"].renderer.material.SetTexture("_MainTex", jiesuanjinbi_match);
            JieSuanKuang["gold_East"].GetComponent<SpriteText>().color = Color.white;
            JieSuanKuang["gold_North"].GetComponent<SpriteText>().color = Color.white;
            JieSuanKuang["gold_South"].GetComponent<SpriteText>().color = Color.white;
            JieSuanKuang["gold_West"].GetComponent<SpriteText>().color = Color.white;
        }


        // Name and wind text use the RGB colour 31, 211, 249, each divided by 255.
        JieSuanKuang["wanjia_self01"].GetComponent<MeshRenderer>().material.color = new Color(31f / 255f, 211f / 255f, 249f / 255f);
        JieSuanKuang["wanjia_fengwei"].GetComponent<MeshRenderer>().material.color = new Color(31f / 255f, 211f / 255f, 249f / 255f);

        // The per-wind rows, labels and totals are hidden here. In this file only "count" is shown
        // again, by ShowTotalFanShu.
        JieSuanKuang["wanjia_East"].gameObject.active = false;
        JieSuanKuang["wanjia_South"].gameObject.active = false;
        JieSuanKuang["wanjia_West"].gameObject.active = false;
        JieSuanKuang["wanjia_North"].gameObject.active = false;
        JieSuanKuang["huStyleEast"].gameObject.active = false;
        JieSuanKuang["huStyleSouth"].gameObject.active = false;
        JieSuanKuang["huStyleWest"].gameObject.active = false;
        JieSuanKuang["huStyleNorth"].gameObject.active = false;
        JieSuanKuang["mg_East"].gameObject.active = false;
        JieSuanKuang["mg_South"].gameObject.active = false;
        JieSuanKuang["mg_West"].gameObject.active = false;
        JieSuanKuang["mg_North"].gameObject.active = false;
        JieSuanKuang["ag_East"].gameObject.active = false;
        JieSuanKuang["ag_South"].gameObject.active = false;
        JieSuanKuang["ag_West"].gameObject.active = false;
        JieSuanKuang["ag_North"].gameObject.active = false;
        JieSuanKuang["jy_East"].gameObject.active = false;
        JieSuanKuang["jy_South"].gameObject.active = false;
        JieSuanKuang["jy_West"].gameObject.active = false;
        JieSuanKuang["jy_North"].gameObject.active = false;
        JieSuanKuang["gold_East"].gameObject.active = false;
        JieSuanKuang["gold_South"].gameObject.active = false;
        JieSuanKuang["gold_West"].gameObject.active = false;
        JieSuanKuang["gold_North"].gameObject.active = false;
        JieSuanKuang["mingganghu"].gameObject.active = false;
        JieSuanKuang["anganghu"].gameObject.active = false;
        JieSuanKuang["jingyanhu"].gameObject.active = false;
        JieSuanKuang["count"].gameObject.active = false;
        JieSuanKuang["liuju"].gameObject.active = false;
        JieSuanKuang["zhuang"].gameObject.active = false;
        JieSuanKuang["jiesuanjinbi"].gameObject.active = false;
        JieSuanKuang["jiesuan_yellowlight3"].gameObject.active = false;

        JieSuanKuang["f_east"].gameObject.active = false;
        JieSuanKuang["f_north"].gameObject.active = false;
        JieSuanKuang["f_south"].gameObject.active = false;
        JieSuanKuang["f_west"].gameObject.active = false;
        JieSuanKuang["jiesuanxinxi"].gameObject.active = false;

        // The light objects are switched on and the "js_light_dh" animation is started.
        JieSuanKuang["js_light_dh"].gameObject.active = true;
        JieSuanKuang["jiesuan_light_down"].gameObject.active = true;
        JieSuanKuang["jiesuan_light_up"].gameObject.active = true;
        JieSuanKuang["js_light_dh"].gameObject.animation.Play();






        // After 0.3 seconds DrawHuPaiList builds HuPaiList. The "biaoji" marker is placed beside
        // the entry with the highest index, 0.35 to the left and 1.51 higher at z = -33, so the
        // keys must run from 0 to Count-1.
        yield return new WaitForSeconds(.3f);//.3秒 等待玩家亮牌            
        DrawHuPaiList(winSPList, lanPaiList, mj);
        Transform tran = HuPaiList["HuPaiFanXing_" + (HuPaiList.Count - 1)].transform;
        JieSuanKuang["biaoji"].transform.position = new Vector3(tran.position.x - .35f, tran.position.y + 1.51f, -33f);


        JieSuanKuang["jiesuanpaidian"].animation.Play();


        yield return new WaitForSeconds(.3f);
        // The winner's name is written here. The local player always shows a nickname. Other seats
        // show "玩家" plus their DeskDirection number in match rooms and their nickname otherwise.
        // Each seat's tiles are re-parented to that seat's parent object.
        switch (win)
        {
            case DeskDircetion.当前:
                JieSuanKuang["wanjia_self01"].GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.NickName;
                MyShouPai.ForEach(item => { item.transform.transform.parent = MySPParent.transform; });
                break;
            case DeskDircetion.右边:
                if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                {
                    JieSuanKuang["wanjia_self01"].GetComponent<TextMesh>().text = "玩家" + (int)RightPlayer.DeskDirection;
                }
                else
                {
                    JieSuanKuang["wanjia_self01"].GetComponent<TextMesh>().text = RightPlayer.NickName;
                }
                RightShouPai.ForEach(item => { item.transform.transform.parent = RightSPParent.transform; });
                break;
            case DeskDircetion.对面:
                if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                {
                    JieSuanKuang["wanjia_self01"].GetComponent<TextMesh>().text = "玩家" + (int)DmPlayer.DeskDirection;
                }
                else
                {
                    JieSuanKuang["wanjia_self01"].GetComponent<TextMesh>().text = DmPlayer.NickName;
                }
                DmShouPai.ForEach(item => { item.transform.transform.parent = DmSPParent.transform; });
                break;
            case DeskDircetion.左边:
                if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                {
                    JieSuanKuang["wanjia_self01"].GetComponent<TextMesh>().text = "玩家" + (int)LeftPlayer.DeskDirection;
                }
                else
                {
                    JieSuanKuang["wanjia_self01"].GetComponent<TextMesh>().text = LeftPlayer.NickName;
                }
                LeftShouPai.ForEach(item => { item.transform.transform.parent = LeftSPParent.transform; });
                break;
            default:
                break;
        }



        // The wind label written here replaces the blank text set at the start.
        switch (winUser.Eswn)
        {
            case ESWN.east:
                JieSuanKuang["wanjia_fengwei"].GetComponent<TextMesh>().text = "(东家)";

                break;
            case ESWN.south:
                JieSuanKuang["wanjia_fengwei"].GetComponent<TextMesh>().text = "(南家)";

                break;
            case ESWN.west:
                JieSuanKuang["wanjia_fengwei"].GetComponent<TextMesh>().text = "(西家)";

                break;
            case ESWN.north:
                JieSuanKuang["wanjia_fengwei"].GetComponent<TextMesh>().text = "(北家)";

                break;
            default:
                break;
        }




        // ShowFanXing is started but not awaited, so the "dahu" cleanup and DestoryHuPaiTiShi
        // below run in the same frame while the fan rows are still appearing.
        StartCoroutine(ShowFanXing(winDeskIndex, loseDeskindex, isZiMo));
        GameObject dahu = GameObject.Find("dahu");
        if (dahu != null)
        {
            Destroy(dahu);
        }

        DestoryHuPaiTiShi();
    }

    /// <summary>
    /// fanXings and fanShus are parallel lists, and each prefab key joins the two values as text:
    /// fanXings[i] = 3 with fanShus[i] = 2 gives the key "32". Every shown row is preceded by a 0.5
    /// second wait and a sound.
    /// </summary>
    private IEnumerator ShowFanXing(int winDeskIndex, int loseDeskindex, bool isZiMo)
    {
        Debug.Log("============fanXings.Count============" + fanXings.Count + "===============fanXings===============" + fanXings);

        for (int i = 0; i < fanXings.Count; i++)
        {
            // Zero entries are skipped, but their index still counts toward the positions of the
            // later rows.
            if (fanXings[i] == 0)
            {
                continue;
            }

            // Indices below 4 go in a column at x = 0 with y = -0.9 - (i-1)*1.15: i = 1 gives -0.9
            // and i = 3 gives -3.2. Higher indices go in a column at x = 7.5 with y = -0.9 -
            // (i-4)*1.15: i = 4 gives -0.9 and i = 5 gives -2.05.
            if (i < 4)
            {
                yield return new WaitForSeconds(.5f);
                Common.Log("番型prefab:" + fanXings[i] + fanShus[i]);
                GameObject fanxingObject = Instantiate(FanxingPrefab[fanXings[i] + "" + fanShus[i]], new Vector3(0, -0.9f - ((i - 1) * 1.15f), 0), Quaternion.identity) as GameObject;
                AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["zuihoufanxingtishi"]);
                // Spawned rows are kept in Tempfanxings under the clone's object name.
                Tempfanxings.Add(fanxingObject.name, fanxingObject);
            }
            else
            {
                yield return new WaitForSeconds(.5f);
                Common.Log("番型prefab:" + fanXings[i] + fanShus[i]);
                GameObject fanxingObject = Instantiate(FanxingPrefab[fanXings[i] + "" + fanShus[i]], new Vector3(7.5f, -0.9f - ((i - 4) * 1.15f), 0), Quaternion.identity) as GameObject;

                AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["zuihoufanxingtishi"]);
                Tempfanxings.Add(fanxingObject.name, fanxingObject);
            }

        }

        // A total of exactly 1 also spawns the "js_pinghu" prefab at y = 0.1, with no wait after
        // the loop.
        if (AllFanShu == 1)//如果是平胡播放平虎的特效.
        {
            GameObject fanxingObject = (GameObject)Instantiate(FanxingPrefab["js_pinghu"], new Vector3(0, 0.1f, 0), Quaternion.identity);
            AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["zuihoufanxingtishi"]);
            Tempfanxings.Add(fanxingObject.name, fanxingObject);
        }

        // The next stage starts only after every fan row has been shown.
        StartCoroutine(ShowTotalFanShu(AllFanShu, winDeskIndex, loseDeskindex, isZiMo));
    }


    /// <summary>
    /// The stages run in order: a 0.5 second wait, the "count" panel, a 0.2 second wait, the total
    /// written as "*" plus fanshu (for example "*6"), another 0.2 seconds, then ShowPlayerWinLost.
    /// </summary>
    private IEnumerator ShowTotalFanShu(int fanshu, int winDeskIndex, int loseDeskindex, bool isZiMo)
    {
        yield return new WaitForSeconds(.5f);
        JieSuanKuang["count"].gameObject.active = true;
        yield return new WaitForSeconds(.2f);
        JieSuanKuang["zongdianshu"].GetComponent<SpriteText>().Text = "*" + fanshu;
        yield return new WaitForSeconds(.2f);
        StartCoroutine(ShowPlayerWinLost(winDeskIndex, loseDeskindex, isZiMo));

    }
}
