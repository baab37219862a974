/*
 * Plays the end-of-hand sequence for a self-drawn win (自摸), fills in the result-panel names, and
 * builds the four tile walls at the start of a hand. ZiMoTeXiao is a coroutine that shows the
 * winner's hand, then takes one of three paths by `JintouTexiao` and `AllFanShu`. One path runs a
 * camera-clone effect, one moves the camera, and one uses neither; each then starts ZiMoTuiPai,
 * waits, darkens the "pingmuzhezhao" mask and calls PlayEndMusic. The DelyeAni1–4 helpers are
 * reached only through `Invoke` by name, one second after the matching effect case. The methods
 * share the class fields `MyRotation`, `ZimoInt`, `cameraEffect` and the per-seat hand lists, and
 * several overwrite `MyRotation` before use, so each must set it immediately before it reads it.
 * CreatePaiQiang lays 34 tiles per seat through the CreatePai overloads and then calls
 * PaiQaingDongHua.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ///游戏场景的主要游戏代码
/// </summary>
public partial class Main : GameParent
{
    #region 和牌动画  自摸时效果
    /// <summary>
    /// 和牌动画
    /// </summary>
    IEnumerator ZiMoTeXiao(DeskDircetion direction, List<MaJiang> shoupai, MaJiang hupai, int deskindex)
    {
        // Gathers the winner's hand objects into a new list of references; a direction outside the
        // four cases leaves it empty.
        List<GameObject> shouPaiObject = new List<GameObject>();

        switch (direction)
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

        // Sorts the caller's list in place by MaJiang's own ordering, so the caller sees the new
        // order too, and tile i lines up with object i in the loop below.
        shoupai.Sort();
        // Pairs each tile value with the object at the same index, so the seat's object list must
        // hold at least shoupai.Count entries.
        for (int i = 0; i < shoupai.Count; i++)
        {
            //防止出现和牌将对手的手牌也翻起来的情况
            shouPaiObject[i].layer = 0;

            if (direction != DeskDircetion.当前)
            {
                // For the three other seats, the objects are redrawn from the sorted values with
                // Texture_MaJiang, which turns their hidden hand into the actual tiles.
                MJCreater.Draw(shoupai[i], shouPaiObject[i], Texture_MaJiang);
            }
            else
            {
                // The local hand already shows its faces; it copies `_Color` and `_Emission` from
                // the first left-seat tile object, so LeftShouPai must not be empty here.
                shouPaiObject[i].renderer.material.SetColor("_Color", LeftShouPai[0].renderer.materials[0].color);
                shouPaiObject[i].renderer.material.SetFloat("_Emission", LeftShouPai[0].renderer.material.GetFloat("_Emission"));
                //删除上一局的点击事件
                if (shouPaiObject[i].GetComponent<MjAction>() != null)
                {
                    // Removes the click handlers so the revealed hand no longer reacts to input;
                    // Unity's Destroy takes effect at the end of the frame.
                    Destroy(shouPaiObject[i].GetComponent<MjAction>());
                }
                if (shouPaiObject[i].GetComponent<TingPaiAction>() != null)
                {
                    Destroy(shouPaiObject[i].GetComponent<TingPaiAction>());
                }
            }
        }
        //关闭可以胡牌的提示层
        RemoveHuPaiTiShi();

        // `MyRotation` is shared state; this value is only for the local winning tile at the next
        // branch and is overwritten again in the effect switch below.
        MyRotation.eulerAngles = new Vector3(180, 180, 0);
        // `JintouTexiao` becomes true only when the winning seat itself is in ting state, and for
        // the other three seats also only when its PiaoTing flag is false; it selects the big
        // effect after the wait.
        bool JintouTexiao = false;
        if (IsTingPaiIng || DmPlayerTingPai || LeftPlayerTingPai || RightPlayerTingPai)
        {
            switch (direction)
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
        // For the local winner only the last object in MyShouPai is turned to layer 0 and rotated;
        // for other seats HuPaiLaiZi receives the whole revealed list.
        if (direction == DeskDircetion.当前)
        {
            MyShouPai[MyShouPai.Count - 1].layer = 0;
            MyShouPai[MyShouPai.Count - 1].transform.localRotation = MyRotation;
            ZiMoZaPai(MyShouPai[MyShouPai.Count - 1], DeskDircetion.当前, JintouTexiao);
        }
        else
        {
            HuPaiLaiZi(hupai, direction, shouPaiObject, JintouTexiao);
            if (direction != DeskDircetion.当前)
            {
                // Local hand objects go back to layer 0 whenever another seat wins.
                MyShouPai.ForEach(item => item.layer = 0);
            }
        }
        // One second passes before the effect path is chosen, for every branch.
        yield return new WaitForSeconds(1f);

        //****增加自摸四番以上的动画效果
        if (JintouTexiao && AllFanShu >= 4)
        {
            //ZimoInt 1:代表右边 2：代表对面 3：代表左边
            bool sex = false;
            // Each seat sets the clone's facing, the camera-effect side and `ZimoInt` (0 for the
            // local seat), which then picks the prefab, the info to hide and the clip case.
            switch (direction)
            {
                case DeskDircetion.当前:
                    sex = GlobalClass.CurrentPlayer.Sex;
                    MyRotation.eulerAngles = new Vector3(0, 90, 0);
                    cameraEffect.WinDir = CameraEffect.WinDirection.Self;
                    ZimoInt = 0;
                    break;
                case DeskDircetion.右边:
                    sex = RightPlayer.Sex;
                    MyRotation.eulerAngles = new Vector3(0, 0, 0);
                    cameraEffect.WinDir = CameraEffect.WinDirection.Right;
                    ZimoInt = 1;
                    break;
                case DeskDircetion.对面:
                    sex = DmPlayer.Sex;
                    MyRotation.eulerAngles = new Vector3(0, 270, 0);
                    cameraEffect.WinDir = CameraEffect.WinDirection.Top;
                    ZimoInt = 2;
                    break;
                case DeskDircetion.左边:
                    sex = LeftPlayer.Sex;
                    MyRotation.eulerAngles = new Vector3(0, 180, 0);
                    cameraEffect.WinDir = CameraEffect.WinDirection.Left;
                    ZimoInt = 3;
                    break;
            }
            GameObject zimoCam = null;
            // Screen aspect ratio; for example 1920×1080 gives 1.78, so side seats (1 and 3) use
            // ZimoCamera13 and RenderMaterial13, while 1024×768 gives 1.33 and uses ZimoCamera02;
            // seats 0 and 2 use ZimoCamera02 at any ratio.
            float width = (float)Screen.width / (float)Screen.height;

            if (ZimoInt == 0 || ZimoInt == 2)
            {
                zimoCam = Instantiate(ZimoCamera02) as GameObject;
                ZimoCamera02.SetActiveRecursively(true);
                cameraEffect.mat = RenderMaterial02;
                Debug.Log("111111111111111111");
            }
            else
            {
                if (width >= 1.6f)
                {
                    if (ZimoInt == 3 || ZimoInt == 1)
                    {
                        zimoCam = Instantiate(ZimoCamera13) as GameObject;
                        ZimoCamera13.SetActiveRecursively(true);
                        cameraEffect.mat = RenderMaterial13;
                        Debug.Log("22222222222222222");
                    }
                }
                else
                {
                    if (ZimoInt == 3 || ZimoInt == 1)
                    {
                        zimoCam = Instantiate(ZimoCamera02) as GameObject;
                        ZimoCamera02.SetActiveRecursively(true);
                        cameraEffect.mat = RenderMaterial02;
                        Debug.Log("333333333333");
                    }
                }
            }
            // Hides the winner's head, level, money, player and nickname objects, keyed by
            // `ZimoInt`.
            ShowOrHideInfo(ZimoInt, false);
            // Alpha is zeroed first so ChangeAlpha can fade the effect material in from fully
            // transparent.
            cameraEffect.mat.color = new Color(cameraEffect.mat.color.r, cameraEffect.mat.color.g, cameraEffect.mat.color.b, 0f);
            StartCoroutine(ChangeAlpha(cameraEffect.mat));

            // Applies the facing chosen in the switch above, so that switch must run before this
            // line.
            zimoCam.transform.rotation = MyRotation;
            JieSuanKuang["pingmuzhezhao"].gameObject.active = true;
            Zimobright = true;
            // The sound started here is switched off by the DelyeAni method that `Invoke` calls
            // one second later.
            ZaPaiSopund(true);
            switch (ZimoInt)
            {
                // Case 0, local seat: the camera is moved to the second-last tile's x plus 1
                // unless that x is -2; for example, x = 4 puts the camera at 5 and the crack
                // effect at 7.33.
                case 0:
                    AnimationClip ani1 = AssetsLoader.MaJiangRes.animations["texiao05"] as AnimationClip;
                    Common.FindChild(zimoCam, "RenderCamera").animation.AddClip(ani1, "texiao05");
                    if (MyShouPai[MyShouPai.Count - 2].transform.position.x != -2)
                    {
                        zimoCam.transform.position = new Vector3(MyShouPai[MyShouPai.Count - 2].transform.position.x + 1f, zimoCam.transform.position.y, zimoCam.transform.position.z);
                    }
                    Common.FindChild(zimoCam, "RenderCamera").animation.Play("texiao05");
                    print("texiao00  自己");
                    GameObject le = Instantiate(AssetsLoader.MaJiangRes.spare1["MJLieHen"] as GameObject) as GameObject;
                    if (le != null)
                    {
                        if (MyShouPai[MyShouPai.Count - 2].transform.position.x != -2)
                        {
                            le.transform.position = new Vector3((MyShouPai[MyShouPai.Count - 2].transform.position.x + 3.33f), le.transform.position.y, le.transform.position.z);
                        }
                    }
                    // The last tile is handled with 0.7 now and with 0.8 in DelyeAni1; `Invoke`
                    // finds the method by its name string, so renaming DelyeAni1 silently stops
                    // that second step.
                    ZiMoZaPai(MyShouPai[MyShouPai.Count - 1], DeskDircetion.当前, 0.7f);
                    //待视频播放完再发送消息
                    Invoke("DelyeAni1", 1f);
                    break;
                // Case 1, right seat: both clips are added, and the aspect-ratio Play at the end
                // of this case decides which one runs, because Animation.Play stops other clips on
                // the same layer.
                case 1:
                    AnimationClip ani2 = AssetsLoader.MaJiangRes.animations["texiao06"] as AnimationClip;
                    Common.FindChild(zimoCam, "RenderCamera").animation.AddClip(ani2, "texiao06");
                    AnimationClip ani22 = AssetsLoader.MaJiangRes.animations["texiao07"] as AnimationClip;
                    Common.FindChild(zimoCam, "RenderCamera").animation.AddClip(ani22, "texiao07");
                    // The camera's z follows the second-last tile's z minus 6 unless that z is 6;
                    // for example, z = 10 gives 4, and x is fixed at 1.
                    if (RightShouPai[RightShouPai.Count - 2].transform.position.z != 6)
                    {
                        zimoCam.transform.position = new Vector3(1, zimoCam.transform.position.y, RightShouPai[RightShouPai.Count - 2].transform.position.z - 6f);
                    }
                    else
                    {
                        zimoCam.transform.position = new Vector3(1, zimoCam.transform.position.y, zimoCam.transform.position.z);
                    }
                    Common.FindChild(zimoCam, "RenderCamera").animation.Play("texiao06");
                    GameObject le1 = Instantiate(AssetsLoader.MaJiangRes.spare1["MJLieHen"] as GameObject) as GameObject;
                    // Crack effect starts at a fixed spot and angle for this side; its z becomes
                    // the tile z minus 0.6 (10 gives 9.4) unless the tile z is 6.
                    le1.transform.position = new Vector3(29.061f, 0.0247035f, 5.63f);
                    le1.transform.eulerAngles = new Vector3(0, 270, 0);
                    if (le1 != null)
                    {
                        if (RightShouPai[RightShouPai.Count - 2].transform.position.z != 6)
                        {
                            le1.transform.position = new Vector3(le1.transform.position.x, le1.transform.position.y, (RightShouPai[RightShouPai.Count - 2].transform.position.z) - 0.6f);
                        }
                    }
                    ZiMoZaPai(RightShouPai[RightShouPai.Count - 1], DeskDircetion.右边, 0.7f);
                    //待视频播放完再发送消息
                    Invoke("DelyeAni2", 1f);
                    if (width >= 1.6f)
                    {
                        Common.FindChild(zimoCam, "RenderCamera").animation.Play("texiao06");
                    }
                    else
                    {
                        Common.FindChild(zimoCam, "RenderCamera").animation.Play("texiao07");
                    }

                    break;
                // Case 2, opposite seat: same camera rule as case 0, using DmShouPai.
                case 2:
                    AnimationClip ani3 = AssetsLoader.MaJiangRes.animations["texiao05"] as AnimationClip;
                    Common.FindChild(zimoCam, "RenderCamera").animation.AddClip(ani3, "texiao05");
                    if (DmShouPai[DmShouPai.Count - 2].transform.position.x != -2)
                    {
                        zimoCam.transform.position = new Vector3((DmShouPai[DmShouPai.Count - 2].transform.position.x + 1f), zimoCam.transform.position.y, zimoCam.transform.position.z);
                    }
                    // Clip texiao05 was added above and is the one played here.
                    Common.FindChild(zimoCam, "RenderCamera").animation.Play("texiao05");
                    Debug.Log("=========me:" + DmShouPai[DmShouPai.Count - 2].transform.position + "----MyShouPai:" + DmShouPai[DmShouPai.Count - 2].name);
                    GameObject le2 = Instantiate(AssetsLoader.MaJiangRes.spare1["MJLieHen"] as GameObject) as GameObject;
                    // Fixed starting spot for the crack effect; its x becomes tile x plus 0.6
                    // unless the tile x is -6.
                    le2.transform.position = new Vector3(-5.417393f, 0.0247035f, 29.19123f);
                    le2.transform.eulerAngles = new Vector3(0, 180, 0);
                    if (le2 != null)
                    {
                        if (DmShouPai[DmShouPai.Count - 2].transform.position.x != -6)
                        {
                            le2.transform.position = new Vector3(DmShouPai[DmShouPai.Count - 2].transform.position.x + 0.6f, le2.transform.position.y, le2.transform.position.z);
                        }
                    }
                    ZiMoZaPai(DmShouPai[DmShouPai.Count - 1], DeskDircetion.对面, 0.7f);
                    //待视频播放完再发送消息
                    Invoke("DelyeAni3", 1f);
                    break;
                // Case 3, left seat: mirrors case 1 with signs flipped; the camera z is tile z
                // plus 6 unless it is -6, and x is fixed at -1.
                case 3:
                    AnimationClip ani4 = AssetsLoader.MaJiangRes.animations["texiao06"] as AnimationClip;
                    Common.FindChild(zimoCam, "RenderCamera").animation.AddClip(ani4, "texiao06");
                    AnimationClip ani44 = AssetsLoader.MaJiangRes.animations["texiao07"] as AnimationClip;
                    Common.FindChild(zimoCam, "RenderCamera").animation.AddClip(ani44, "texiao07");
                    if (LeftShouPai[LeftShouPai.Count - 2].transform.position.z != -6)
                    {
                        zimoCam.transform.position = new Vector3(-1, zimoCam.transform.position.y, (LeftShouPai[LeftShouPai.Count - 2].transform.position.z + 6f));
                    }
                    else
                    {
                        zimoCam.transform.position = new Vector3(-1, zimoCam.transform.position.y, zimoCam.transform.position.z);
                    }
                    GameObject.Find("RenderCamera").animation.Play("texiao06");
                    GameObject le3 = Instantiate(AssetsLoader.MaJiangRes.spare1["MJLieHen"] as GameObject) as GameObject;
                    // Crack effect's z becomes tile z plus 0.6 unless the tile z is -6.
                    le3.transform.position = new Vector3(-28.68471f, 0.0247035f, -5.59f);
                    le3.transform.eulerAngles = new Vector3(0, 90, 0);
                    if (le3 != null)
                    {
                        if (LeftShouPai[LeftShouPai.Count - 2].transform.position.z != -6)
                        {
                            le3.transform.position = new Vector3(le3.transform.position.x, le3.transform.position.y, (LeftShouPai[LeftShouPai.Count - 2].transform.position.z) + 0.6f);
                        }
                    }
                    ZiMoZaPai(LeftShouPai[LeftShouPai.Count - 1], DeskDircetion.左边, 0.7f);
                    //待视频播放完再发送消息
                    Invoke("DelyeAni4", 1f);
                    // Same aspect rule as case 1: 1.6 or wider plays texiao06, otherwise texiao07.
                    if (width >= 1.6f)
                    {
                        Common.FindChild(zimoCam, "RenderCamera").animation.Play("texiao06");
                    }
                    else
                    {
                        Common.FindChild(zimoCam, "RenderCamera").animation.Play("texiao07");
                    }
                    break;
                default:
                    break;
            }
            // The mask is reset to transparent black before gradient_darken plays, so the
            // darkening always starts from clear.
            JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0, 0, 0, 0);
            JieSuanKuang["pingmuzhezhao"].active = true;
            JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");//点击胡牌按钮后把遮罩显示出来
            print("gradient_darken");
            // The clone and the draw sound both end after 7 seconds, matching this branch's 1 + 6
            // second waits.
            Destroy(zimoCam, 7f);

            //停止自摸搓牌的声音
            DesZaPaiSound(7f);

            // ZiMoTuiPai runs alongside this coroutine; the 6-second wait lets it and the effect
            // finish before the mask darkens again and the end music starts.
            StartCoroutine(ZiMoTuiPai(direction, true, shoupai, 2f));
            yield return new WaitForSeconds(6f);
            JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0, 0, 0, 0);
            JieSuanKuang["pingmuzhezhao"].active = true;
            JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");//点击胡牌按钮后把遮罩显示出来

            PlayEndMusic(deskindex);
        }
        else if (AllFanShu >= 4 && !JintouTexiao)
        {
            // Background music is stopped so that PlayEndMusic can replace its clip later.
            BGMusicObject.audio.Stop();
            switch (direction)
            {
                case DeskDircetion.当前:
                    // Camera position depends on the winning seat, while all four seats use the
                    // CurrNearRotate1 rotation.
                    StartCoroutine(CameraMoveTo(CameraPos["CurrPos1"], CameraRotate["CurrNearRotate1"], 1f));
                    break;
                case DeskDircetion.右边:
                    StartCoroutine(CameraMoveTo(CameraPos["RightPos1"], CameraRotate["CurrNearRotate1"], 1f));
                    break;
                case DeskDircetion.对面:
                    StartCoroutine(CameraMoveTo(CameraPos["DmPos1"], CameraRotate["CurrNearRotate1"], 1f));
                    break;
                case DeskDircetion.左边:
                    StartCoroutine(CameraMoveTo(CameraPos["LeftPos1"], CameraRotate["CurrNearRotate1"], 1f));
                    break;
                default:
                    break;
            }
            yield return new WaitForSeconds(1f);

            // Without the big effect, ZiMoTuiPai gets 1 instead of 2, and the waits total 1 + 1 +
            // 4 seconds.
            StartCoroutine(ZiMoTuiPai(direction, true, shoupai, 1f));
            yield return new WaitForSeconds(4f);

            JieSuanKuang["pingmuzhezhao"].active = true;
            JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0, 0, 0, 0);
            JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");//点击胡牌按钮后把遮罩显示出来

            PlayEndMusic(deskindex);
        }
        else
        {
            // Plain path: total wait is 1 + 3 seconds before the mask and the end music.
            StartCoroutine(ZiMoTuiPai(direction, true, shoupai, 1f));
            yield return new WaitForSeconds(3f);
            JieSuanKuang["pingmuzhezhao"].active = true;
            JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0, 0, 0, 0);
            JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");//点击胡牌按钮后把遮罩显示出来

            PlayEndMusic(deskindex);
        }


    }

    /// <summary>
    /// Reached only by `Invoke("DelyeAni1", 1f)` from case 0 of ZiMoTeXiao; it ends the sound
    /// started there and handles the local last tile with 0.8.
    /// </summary>
    void DelyeAni1()
    {
        ZaPaiSopund(false);
        //停止自摸搓牌的声音

        ZiMoZaPai(MyShouPai[MyShouPai.Count - 1], DeskDircetion.当前, 0.8f);
    }
    /// <summary>
    /// Invoked by name from case 1; it handles the right seat's last tile.
    /// </summary>
    void DelyeAni2()
    {
        ZaPaiSopund(false);
        ZiMoZaPai(RightShouPai[RightShouPai.Count - 1], DeskDircetion.右边, 0.8f);
    }
    /// <summary>
    /// Invoked by name from case 2; it handles the opposite seat's last tile.
    /// </summary>
    void DelyeAni3()
    {
        ZaPaiSopund(false);
        ZiMoZaPai(DmShouPai[DmShouPai.Count - 1], DeskDircetion.对面, 0.8f);
    }
    /// <summary>
    /// Invoked by name from case 3; it handles the left seat's last tile.
    /// </summary>
    void DelyeAni4()
    {
        ZaPaiSopund(false);
        ZiMoZaPai(LeftShouPai[LeftShouPai.Count - 1], DeskDircetion.左边, 0.8f);
    }

    //递归遍历camera下所有的子物体
    void texiaocamera(GameObject go, bool active)
    {
        // Depth-first: each child is set, then its own children, so every descendant changes while
        // `go` itself keeps its state; the log runs once per node visited.
        for (int n = 0; n < go.transform.childCount; n++)
        {
            go.transform.GetChild(n).gameObject.SetActive(active);
            texiaocamera(go.transform.GetChild(n).gameObject, active);
        }
        Debug.Log("44444444444444444");
    }
    IEnumerator ShouPaiDown(List<GameObject> shouPaiObject, DeskDircetion direction)
    {
        // Half a second passes before the rotation is applied.
        yield return new WaitForSeconds(0.5f);

        // Other seats get a 180-degree z flip on their facing yaw, while the local seat uses (180,
        // 180, 0); this overwrites the shared `MyRotation`.
        switch (direction)
        {
            case DeskDircetion.当前:
                MyRotation.eulerAngles = new Vector3(180, 180, 0);
                break;
            case DeskDircetion.右边:
                MyRotation.eulerAngles = new Vector3(0, 270, 180);
                break;
            case DeskDircetion.对面:
                MyRotation.eulerAngles = new Vector3(0, 180, 180);
                break;
            case DeskDircetion.左边:
                MyRotation.eulerAngles = new Vector3(0, 90, 180);
                break;
            default:
                break;
        }
        // The same rotation is set as local rotation on every object in the list.
        shouPaiObject.ForEach(item => item.transform.localRotation = MyRotation);

    }
    void PlayEndMusic(int deskindex)
    {
        // `deskindex` is the winner's seat; it is compared with the local player's seat to pick a
        // "lost" or "win" clip.
        if (deskindex != (int)GlobalClass.CurrentPlayer.DeskIndex)
        {
            // Float Random.Range returns 1 to 3 inclusive and the cast truncates, so 2.7 gives
            // "lost2"; almost every draw yields 1 or 2.
            BGMusicObject.audio.clip = BGClip["lost" + (int)UnityEngine.Random.Range(1f, 3f)];

        }
        else
        {
            BGMusicObject.audio.clip = BGClip["win" + (int)UnityEngine.Random.Range(1f, 3f)];

        }
        BGMusicObject.audio.Play();
        // Setting `loop` right after Play still applies to the playing clip, so the end music
        // plays once.
        BGMusicObject.audio.loop = false;
    }

    IEnumerator ChangeAlpha(Material mr)
    {
        Debug.Log("==555555555=mr.color.a=" + mr.color.a);
        // Raises alpha by 0.05 about every 0.01 seconds, and at least one frame apart, so going
        // from 0 takes about 20 steps; it stops once alpha reaches 1.
        while (mr.color.a < 1)
        {
            yield return new WaitForSeconds(0.01f);
            mr.color = new Color(mr.color.r, mr.color.g, mr.color.b, mr.color.a + 0.05f);
            Debug.Log("55555555555" + mr.color.a);
        }

    }

    //界面隐藏函数
    public void ShowOrHideInfo(int Dir, bool show)
    {
        // `Dir` is the seat number used by ZiMoTeXiao (0 to 3) and is appended to each key, for
        // example "head_1"; all five keys must exist for that seat.
        if (show == true)
        {
            PlayerInfo["head_" + Dir].active = true;
            PlayerInfo["level_" + Dir].active = true;
            UserMoney["moneynum_" + Dir].active = true;
            PlayerInfo["player_" + Dir].active = true;
            NickName["player_nickname_" + Dir].active = true;
        }

        else
        {
            PlayerInfo["head_" + Dir].active = false;
            PlayerInfo["level_" + Dir].active = false;
            UserMoney["moneynum_" + Dir].active = false;
            PlayerInfo["player_" + Dir].active = false;
            NickName["player_nickname_" + Dir].active = false;
        }

    }
    void updateNick()
    {
        // Writes the local nickname under the local wind, then fills the other labels going
        // around: the right player gets the next wind, the opposite player two winds on, and the
        // left player three winds on, wrapping from north to east.
        switch (GlobalClass.CurrentPlayer.Eswn)
        {
            case ESWN.east:
                JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.NickName;
                // In match rooms, the other three labels show "玩家" plus the seat's DeskDirection
                // number instead of nicknames.
                if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                {
                    JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = "玩家" + (int)RightPlayer.DeskDirection;
                    JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = "玩家" + (int)DmPlayer.DeskDirection;
                    JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = "玩家" + (int)LeftPlayer.DeskDirection;

                }
                else
                {
                    JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = RightPlayer.NickName;
                    JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = DmPlayer.NickName;
                    JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = LeftPlayer.NickName;
                }

                break;
            // Local south: left is east, right is west, opposite is north.
            case ESWN.south:
                JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.NickName;
                if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                {
                    JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = "玩家" + (int)LeftPlayer.DeskDirection;
                    JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = "玩家" + (int)RightPlayer.DeskDirection;
                    JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = "玩家" + (int)DmPlayer.DeskDirection;

                }
                else
                {
                    JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = LeftPlayer.NickName;
                    JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = RightPlayer.NickName;
                    JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = DmPlayer.NickName;
                }
                break;
            // Local west: opposite is east, left is south, right is north.
            case ESWN.west:
                JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.NickName;
                if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                {
                    JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = "玩家" + (int)DmPlayer.DeskDirection;
                    JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = "玩家" + (int)LeftPlayer.DeskDirection;
                    JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = "玩家" + (int)RightPlayer.DeskDirection;

                }
                else
                {
                    JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = DmPlayer.NickName;
                    JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = LeftPlayer.NickName;
                    JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = RightPlayer.NickName;
                }

                break;
            // Local north: right is east, opposite is south, left is west.
            case ESWN.north:
                JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.NickName;
                if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                {
                    JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = "玩家" + (int)RightPlayer.DeskDirection;
                    JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = "玩家" + (int)DmPlayer.DeskDirection;
                    JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = "玩家" + (int)LeftPlayer.DeskDirection;

                }
                else
                {
                    JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = RightPlayer.NickName;
                    JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = DmPlayer.NickName;
                    JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = LeftPlayer.NickName;
                }

                break;
            default:
                break;
        }
    }
    #endregion
    #region 创建牌墙


    //牌墙

    void CreatePaiQiang()
    {
        #region 牌墙的位置及旋转角度
        // Starting world positions of the four walls; each wall then advances 2 units per stack
        // along its own side.
        Vector3 PaiQiang1Pos = new Vector3(-16.2f, -3.1f, -22.34f);
        Vector3 PaiQiang2Pos = new Vector3(-22.19f, -3.1f, 16.17f);
        Vector3 PaiQiang3Pos = new Vector3(22.19f, -3.1f, -16.17f);
        Vector3 PaiQiang4Pos = new Vector3(16.2f, -3.1f, 22.34f);
        //自己产生的牌墙不需要旋转
        MyRotation.eulerAngles = new Vector3(0, 0, 0);
        //左边产生的牌墙需要旋转90度
        LeftRotation.eulerAngles = new Vector3(0, 90, 0);
        //右边产生的牌墙需要旋转270度
        RightRotation.eulerAngles = new Vector3(0, 270, 0);
        //对面产生的牌墙需要旋转180度
        DmRotation.eulerAngles = new Vector3(0, 180, 0);
        #endregion
        #region 产生牌墙中的牌

        // 34 tiles make 17 stacks of two: even i is the bottom tile (y -3.1) and odd i the top
        // tile (y -1.68), and the position moves 2 units only when a new stack starts, so the
        // local wall runs from x -16.2 to 15.8.
        for (int i = 0; i < 34; i++)
        {
            if (i % 2 == 0)
            {
                PaiQiang1Pos.y = -3.1f;
            }
            else
            {
                PaiQiang1Pos.y = -1.68f;
            }
            if (i > 0 && i % 2 == 0)
            {
                PaiQiang1Pos.x += 2f;
            }
            // Inserting at the front reverses the list, so after the loop index k holds the object
            // named "MyMJ_k"; for example, i = 33 is created last, is named MyMJ_0 and ends up at
            // index 0.
            MyPaiQiang.Insert(0, CreatePai(PaiQiang1Pos, MyRotation, MyPQParent.transform, "MyMJ", "MyMJ_" + (33 - i), true));
        }
        for (int i = 0; i < 34; i++)
        {
            if (i % 2 == 0)
            {
                PaiQiang2Pos.y = -3.1f;
            }
            else
            {
                PaiQiang2Pos.y = -1.68f;
            }
            if (i > 0 && i % 2 == 0)
            {
                PaiQiang2Pos.z -= 2f;
            }
            // The left wall runs along -z from 16.17 to -15.83, with the same index and name rule.
            LeftPaiQiang.Insert(0, CreatePai(PaiQiang2Pos, LeftRotation, LeftPQParent.transform, "LeftMJ", "LeftMJ_" + (33 - i), true));
        }
        for (int i = 0; i < 34; i++)
        {
            if (i % 2 == 0)
            {
                PaiQiang3Pos.y = -3.1f;
            }
            else
            {
                PaiQiang3Pos.y = -1.68f;
            }
            if (i > 0 && i % 2 == 0)
            {
                PaiQiang3Pos.z += 2f;
            }
            // The right wall runs along +z from -16.17 to 15.83.
            RightPaiQiang.Insert(0, CreatePai(PaiQiang3Pos, RightRotation, RightPQParent.transform, "RightMJ", "RightMJ_" + (33 - i), true));
        }
        for (int i = 0; i < 34; i++)
        {
            if (i % 2 == 0)
            {
                PaiQiang4Pos.y = -3.1f;
            }
            else
            {
                PaiQiang4Pos.y = -1.68f;
            }
            if (i > 0 && i % 2 == 0)
            {
                PaiQiang4Pos.x -= 2f;
            }
            // The opposite wall runs along -x from 16.2 to -15.8.
            DmPaiQiang.Insert(0, CreatePai(PaiQiang4Pos, DmRotation, DmPQParent.transform, "DmMJ", "DmMJ_" + (33 - i), true));
        }

        #endregion
        // The wall-drop animation starts only after all 136 tiles exist.
        PaiQaingDongHua();
    }
    /// <summary>
    /// 创建牌墙
    /// </summary>
    /// <param name="position">牌墙中的牌的位置</param>
    /// <param name="rotation">牌墙中的牌的旋转角度</param>
    /// <param name="parent">牌墙中的牌的父对象</param>
    /// <param name="tag">牌墙中的牌的Tag</param>
    /// <param name="namePrefix">牌墙中的牌的命名前缀</param>
    /// <returns>牌墙中的麻将牌对象</returns>
    GameObject CreatePai(Vector3 position, Quaternion rotation, Transform parent, string tag, string namePrefix, bool isPaiBei)
    {
        // The tile is placed in world space first; setting `transform.parent` keeps its world
        // pose, so the given positions stay world coordinates. The tag must be defined in the
        // project, or Unity throws.
        GameObject pai = CreatePai(position, rotation, namePrefix, isPaiBei);
        pai.tag = tag;//设置麻将牌的Tag
        pai.transform.parent = parent;//设置麻将牌的父对象
        return pai;
    }
    GameObject CreatePai(Vector3 position, Quaternion rotation, Transform parent, string tag, string namePrefix)
    {
        // Same as above with `isPaiBei` fixed to false.
        GameObject pai = CreatePai(position, rotation, namePrefix, false);
        pai.tag = tag;//设置麻将牌的Tag
        pai.transform.parent = parent;//设置麻将牌的父对象
        return pai;
    }
    /// <summary>
    /// 创建牌墙
    /// </summary>
    /// <param name="position">牌墙中的牌的位置</param>
    /// <param name="rotation">牌墙中的牌的旋转角度</param>
    /// <param name="namePrefix">牌墙中的牌的命名前缀</param>
    /// <returns>牌墙中的麻将牌对象</returns>
    GameObject CreatePai(Vector3 position, Quaternion rotation, string namePrefix, bool isPaiBei)
    {
        GameObject pai = null;
        if (isPaiBei)
        {
            // The tile is cloned from `Mj`.
            pai = Instantiate(Mj) as GameObject;
        }
        else
        {
            pai = Instantiate(Mj) as GameObject;
        }
        pai.name = namePrefix;//设置麻将牌的名称
        pai.transform.position = position;//设置麻将牌的位置
        pai.transform.rotation = rotation;//设置麻将牌的旋转角度
        // Every tile gets the same scale and `Mj_Texture`; faces are drawn later, for example
        // through MJCreater.Draw in ZiMoTeXiao.
        pai.transform.localScale = ConstString.Scale;
        pai.transform.renderer.material.mainTexture = Mj_Texture;
        return pai;
    }
    GameObject CreatePai(Vector3 position, Quaternion rotation, string namePrefix)
    {
        // Forwards with `isPaiBei` false.
        return CreatePai(position, rotation, namePrefix, false);

    }
    //排枪后的碰掉动画
    void PaiQaingDongHua()
    {
        // Finds "portal_strips" by name, so that object must exist in the scene or the next line
        // fails.
        PaiDian = GameObject.Find("portal_strips");

        PaiDianEndPos = new Vector3(0, -4.34f, -7.63f);
        PaiDian.transform.position = PaiDianEndPos;
        ChangLittlePos();
        // Sets the flag for the first wall-animation step and plays the "chumj" sound once.
        IsPlayPaiQaingstep1 = true;
        AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["chumj"]);
    }

    #endregion

}
