/*
 * Draws the mahjong table's in-game IMGUI and plays short effect animations for winning, kong and
 * pong. Each effect coroutine spawns a prefab at a fixed offset from the point it is given, may
 * set and play a clip on the shared AnimationMusicObject audio source, waits, and then destroys
 * the prefab. Callers must start these coroutines with StartCoroutine. OnGUI runs on every GUI
 * event and draws the quick-chat window, the sliding side toolbar, and the settings, volume,
 * screen-mode, screenshot and exit controls. The window callbacks flip shared flags (flg, flag,
 * flag1, Setup, ShowSoundslider, ShowExitDiag), and OnGUI reads them on its next pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.IO;

public partial class Main : GameParent
{
    //胡牌动画 点炮

    public IEnumerator DianPaoAniB(float x, float y, float z)
    {
        // The effect appears 0.1 s after the coroutine starts. Assigning a new clip to the shared
        // source and calling Play replaces whatever that source was playing.
        yield return new WaitForSeconds(0.1f);
        // The spawn point is offset from the given point. For example, (0,0,0) spawns the effect
        // at (11.39671, 14.43857, 4.974074).
        GameObject light = (GameObject)Instantiate(dianpao02, new Vector3(x + 11.39671f, y + 14.43857f, z + 4.974074f), Quaternion.identity);
        AnimationMusicObject.audio.clip = AnimationMusicClip["huxiayu"];
        AnimationMusicObject.audio.Play();
        yield return new WaitForSeconds(2.5f);
        // The instance is removed only when execution reaches this line, 2.6 s after start. If the
        // coroutine is stopped first, the effect stays in the scene.
        Destroy(light);
    }

    //胡牌动画 自摸

    public IEnumerator DianPaoAniC(float x, float y, float z)
    {
        yield return new WaitForSeconds(0.1f);
        // This follows the same 0.1 s, 2.5 s pattern as DianPaoAniB, with a different prefab, clip
        // and offset (y + 58.3, z - 0.914554).
        GameObject light = (GameObject)Instantiate(dianpao03, new Vector3(x, y + 58.3f, z - 0.914554f), Quaternion.identity);
        AnimationMusicObject.audio.clip = AnimationMusicClip["hujiguang"];
        AnimationMusicObject.audio.Play();
        yield return new WaitForSeconds(2.5f);
        Destroy(light);
    }

    //点炮侧边

    public IEnumerator DianPaoAniD(float x, float y, float z)
    {
        yield return new WaitForSeconds(0.1f);
        // The prefab is looked up by key in AssetsLoader.MaJiangRes.spare2 on every call, not
        // cached in a field.
        GameObject light = (GameObject)Instantiate(AssetsLoader.MaJiangRes.spare2["MJ_DP2"], new Vector3(x - 29.6f, y, z - 11f), Quaternion.identity);
        AnimationMusicObject.audio.clip = AnimationMusicClip["dianpao1"];
        AnimationMusicObject.audio.Play();
        yield return new WaitForSeconds(2.5f);
        Destroy(light);
    }

    //自摸喜光

    public IEnumerator DianPaoAniE(float x, float y, float z)
    {
        yield return new WaitForSeconds(0.1f);
        // This uses the same lookup pattern with the "MJ_ZIMO1" key. It shares the "huyuanquan"
        // clip with ZimoAni.
        GameObject light = (GameObject)Instantiate(AssetsLoader.MaJiangRes.spare2["MJ_ZIMO1"], new Vector3(x -0.11f, y + 4f, z + 3.67f), Quaternion.identity);
        AnimationMusicObject.audio.clip = AnimationMusicClip["huyuanquan"];
        AnimationMusicObject.audio.Play();
        yield return new WaitForSeconds(2.5f);
        Destroy(light);
    }

    //点炮

    public IEnumerator DianPaoAniF(float x, float y, float z)
    {
        yield return new WaitForSeconds(0.1f);
        // This uses the same lookup pattern with the "MJ_DP3" key and its own offset and clip.
        GameObject light = (GameObject)Instantiate(AssetsLoader.MaJiangRes.spare2["MJ_DP3"], new Vector3(x - 0.9f, y + 7.5f, z - 1.3f), Quaternion.identity);
        AnimationMusicObject.audio.clip = AnimationMusicClip["dianpao2"];
        AnimationMusicObject.audio.Play();
        yield return new WaitForSeconds(2.5f);
        Destroy(light);
    }

    //自摸动画

    public IEnumerator ZimoAni(float x, float y, float z)
    {

        // The start delay here is longer (0.8 s) and the lifetime shorter (1.7 s) than in the
        // DianPaoAni coroutines, so the effect is visible for 1.7 s.
        yield return new WaitForSeconds(0.8f);
        GameObject light = (GameObject)Instantiate(Zimo01, new Vector3(x, y + 1.046988f, z), Quaternion.identity);
        AnimationMusicObject.audio.clip = AnimationMusicClip["huyuanquan"];
        AnimationMusicObject.audio.Play();
        yield return new WaitForSeconds(1.7f);
        Destroy(light);

    }

    //杠牌动画
    public IEnumerator GangPaiani(float x, float y, float z)
    {
        // No delay and no sound: the kong effect appears at once and is destroyed after 2.2 s.
        GameObject gangpai = (GameObject)Instantiate(gangpaiani, new Vector3(x + 4.1264f, y - 0.4984f, z + 1.4743f), Quaternion.identity);
        yield return new WaitForSeconds(2.2f);
        Destroy(gangpai);
    }

    //操作提示动画
    public void HuPaihintAni(float x, float y, float z)
    {
        Quaternion qua = new Quaternion();
        // A 270° rotation about X sets the orientation the hint is spawned with.
        qua.eulerAngles = new Vector3(270f, 0f, 0f);
        // Only one hint is kept at a time: any earlier instance held in hupai is destroyed before
        // the field is overwritten, so repeated calls do not stack hints.
        if (hupai != null)
        {
            Destroy(hupai);
        }
        hupai = (GameObject)Instantiate(HuPaihint, new Vector3(x, y - 19.65f, z), qua);
    }

    //销毁操作提示动画
    public void DestoryHuPaiTiShi()
    {
        Destroy(hupai);
        // This removes the clone found by name, then every active object tagged "ring".
        // FindGameObjectsWithTag only returns active objects.
        Destroy(GameObject.Find("ring(Clone)"));
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("ring");
        foreach (GameObject go in gameObjects)
        {
            Destroy(go);
        }
        // A second sweep after 0.5 s catches rings that were not active or did not yet exist when
        // the first sweep ran.
        StartCoroutine(QuanDestroy());
    }
    private IEnumerator QuanDestroy()
    {
        yield return new WaitForSeconds(0.5f);
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("ring");
        foreach (GameObject go in gameObjects)
        {
            Destroy(go);
        }
    }

    /// <summary>
    /// The caller chooses how long the pong effect stays. The spawn point is shifted 2 units along
    /// X, with no rotation.
    /// </summary>
    public IEnumerator PengAni(float x, float y, float z, float seconds)
    {
        Quaternion qua = new Quaternion();
        qua.eulerAngles = new Vector3(0f, 0f, 0f);
        GameObject pengani = (GameObject)Instantiate(Peng, new Vector3(x + 2f, y, z), qua);
        yield return new WaitForSeconds(seconds);
        Destroy(pengani);
    }

    //播放风圈动画

    private void FengJuAni()
    {
        // PlayOneShot leaves the shared source's assigned clip alone, unlike the effect
        // coroutines, which replace it.
        AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["kaiju"]);
        GameObject feng = null;
        // The wind prefab is picked by the string form of the dealer's Eswn value. No position is
        // passed, so the prefab's own position and rotation are used.
        feng = Instantiate(Prefab_Feng[ZhuangjiaUser.Eswn.ToString()]) as GameObject;
        // The wind effect is removed 8 s later by DestoryFenJuAni.
        StartCoroutine(DestoryFenJuAni(feng));
    }

    //销毁风圈动画
    private IEnumerator DestoryFenJuAni(GameObject feng)
    {
        yield return new WaitForSeconds(8.0f);
        // Unity's == on a destroyed object compares equal to null, so this skips objects already
        // removed elsewhere.
        if (feng != null)
        {
         
            Destroy(feng);
        }
    }

    //玩家快捷聊天
    void DingShi()
    {
        // DingShi runs by name through Invoke 7 s after a quick-chat send. Clearing flag
        // re-enables the quick-chat button in DoMyWindow1.
        flag = false;

    }
    void DoMyWindow(int windowID)
    {

        // The list is read under a fixed key. Each entry gets a button at y = 23 + i*25, so i = 3
        // sits at y = 98.
        for (int i = 0; i < GlobalClass.GameChatConfig[20038400.ToString()].Count; i++)
        {
            sstr = GlobalClass.GameChatConfig[20038400.ToString()][i].str;
            // Only the first 17 characters are shown and sent. A 20-character line loses its last
            // 3.
            if (sstr.Length > 17)
            {
                substr = sstr.Substring(0, 17);
            }
            else
            {
                substr = sstr; 
            }
            // A click sends the truncated text through the public chat and closes this window. It
            // then sets flag as a cooldown until DingShi clears it. Renaming DingShi would break
            // the string-based Invoke without a compile error.
            if (GUI.Button(new Rect(8, 23 + i * 25, 217, 23), substr, "kuaisufayan"))
            {
                PublicChat.ShowChatWindow = true;
                PublicChat.TalkContent = substr;
                PublicChat.SendBtn();
                flg = false;
                flag = true;
                Invoke("DingShi", 7);
              
            }
            // The loop stops after the tenth entry (i = 9), so at most ten phrases are drawn even
            // if the config holds more.
            if (i >= 9)
            {
                break;
            }
        }
        // The small close button only hides the window, by clearing flg.
        if (GUI.Button(new Rect(215, 5, 11, 10), "", "kuaisuguanbi"))
        {
            flg = false;
        }
        
        // The window can be dragged by any area the buttons above do not cover.
        GUI.DragWindow();
    }

    void DoMyWindow1(int windowID)
    {
        // The arrow toggles flag1, which OnGUI uses to slide the bar open or shut. The style swap
        // makes the arrow reflect the current state.
        if (GUI.Button(new Rect(0, 0, 94, 17), "", sanjiao))
        {
            if (flag1)
            {
                flag1 = false;
                sanjiao = "sanjiao2";
            }
            else
            {
                flag1 = true;
                sanjiao = "sanjiao1";
            }
        }
        // Quick chat is available only outside match rooms. While flag is set (the 7 s cooldown),
        // an inert label takes the button's place.
        if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
        {
            if (flag)
            {
                GUI.Label(new Rect(3, 20, 88, 24), "", "kuaisu4");
            }
            else if (GUI.Button(new Rect(3, 20, 88, 24), "", "kuaisu"))
            {
                // Opening quick chat first hides the invite-ask and horn windows, so only one of
                // these panels shows at a time.
                GameInvateShow.ShowAskWindow = false;
                LaBaInvateShow.ShowLaBa = false;
                if (flg)
                {
                    flg = false;
                }
                else
                {
                    flg = true;
                }
                print(flg);

            }
        }
        else
        {
            GUI.Label(new Rect(3, 20, 88, 24), "", "kuaisu4");
        }
        if (GUI.Button(new Rect(3, 47, 88, 24), "", "majiang"))
        {
        
            // The index is advanced before the switch, so it runs from 1 to 12. At 12 it is reset
            // to 0, so the next click gives 1 again. For example, 11 becomes 12, selects
            // "mj_yellow2" and is stored as 0. Any value outside 1–12 falls to default and keeps
            // the current texture.
            Mj_State++;
            switch (Mj_State)
            {
                case 1:
                    Mj_Texture = Mj_Textures["mj_blue"];
                    break;

                case 2:
                    Mj_Texture = Mj_Textures["mj_green"];
                    break;

                case 3:
                    Mj_Texture = Mj_Textures["mj_red"];
                    break;

                case 4:
                    Mj_Texture = Mj_Textures["mj_orange"];
                    break;

                case 5:
                    Mj_Texture = Mj_Textures["mj_black"];
                    break;

                case 6:
                    Mj_Texture = Mj_Textures["mj_olivegreen"];
                    break;

                case 7:
                    Mj_Texture = Mj_Textures["mj_purple"];
                    break;

                case 8:
                    Mj_Texture = Mj_Textures["mj_white"];
                    break;
                case 9:
                    Mj_Texture = Mj_Textures["mj_blue_ice"];
                    break;
                case 10:
                    Mj_Texture = Mj_Textures["mj_green1"];
                    break;
                case 11:
                    Mj_Texture = Mj_Textures["mj_yellow1"];
                    break;
                case 12:
                    Mj_Texture = Mj_Textures["mj_yellow2"];
                    Mj_State = 0;
                    break;

                default:
                    break;
            }
            // Both the texture name and the index are saved as "name,index", e.g. "mj_yellow2,0",
            // so the choice and the cycle position can be restored together.
            PlayerPrefs.SetString("mjbacktexture", Mj_Texture.name + "," + Mj_State.ToString());

            // The new tile texture is pushed to every tile collection for all four seats: hands,
            // walls, flower tiles, the LanPai dictionaries and the discards. A tile collection not
            // listed here keeps the old texture. Reading renderer.material gives each renderer its
            // own material instance.
            foreach (var mj in MyShouPai)  //改变自己手麻将的贴图
            {
                mj.gameObject.renderer.material.mainTexture = Mj_Texture as Texture;
            }

            foreach (var mj in LeftShouPai)  //改变左边玩家手牌 麻将的贴图
            {
                mj.gameObject.renderer.material.mainTexture = Mj_Texture as Texture;
            }

            foreach (var mj in RightShouPai)  //改变右边玩家手牌 麻将的贴图
            {
                mj.gameObject.renderer.material.mainTexture = Mj_Texture as Texture;
            }

            foreach (var mj in DmShouPai)  //改变对门玩家手牌 麻将的贴图
            {
                mj.gameObject.renderer.material.mainTexture = Mj_Texture as Texture;
            }

            foreach (var mj in MyPaiQiang)  //改变自己的牌枪 麻将的贴图
            {
                mj.gameObject.renderer.material.mainTexture = Mj_Texture as Texture;
            }

            foreach (var mj in LeftPaiQiang)  //改变左边玩家牌枪 麻将的贴图
            {
                mj.gameObject.renderer.material.mainTexture = Mj_Texture as Texture;
            }

            foreach (var mj in RightPaiQiang)  //改变右边玩家牌枪 麻将的贴图
            {
                mj.gameObject.renderer.material.mainTexture = Mj_Texture as Texture;
            }

            foreach (var mj in DmPaiQiang)  //改变对门玩家牌枪 麻将的贴图
            {
                mj.gameObject.renderer.material.mainTexture = Mj_Texture as Texture;
            }
            foreach (var mj in MyHuaPaiList)  //改变我的花麻将的贴图
            {
                mj.gameObject.renderer.material.mainTexture = Mj_Texture as Texture;
            }
            foreach (var mj in LeftHuaPaiList)  //改变左边的花麻将的贴图
            {
                mj.gameObject.renderer.material.mainTexture = Mj_Texture as Texture;
            }
            foreach (var mj in RightHuaPaiList)  //改变右边的花麻将的贴图
            {
                mj.gameObject.renderer.material.mainTexture = Mj_Texture as Texture;
            }
            foreach (var mj in DmHuaPaiList)  //改变对门的花麻将的贴图
            {
                mj.gameObject.renderer.material.mainTexture = Mj_Texture as Texture;
            }

            foreach (var mj in MyLanPaiMJs.Values)  //改变自己烂牌 麻将的贴图
            {
                mj.gameObject.renderer.material.mainTexture = Mj_Texture as Texture;
            }

            foreach (var mj in LeftLanPaiMJs.Values)  //改变左边玩家烂牌 麻将的贴图
            {
                mj.gameObject.renderer.material.mainTexture = Mj_Texture as Texture;
            }

            foreach (var mj in RightLanPaiMJs.Values)  //改变右边玩家烂牌 麻将的贴图
            {
                mj.gameObject.renderer.material.mainTexture = Mj_Texture as Texture;
            }

            foreach (var mj in DmLanPaiMJs.Values)  //改变对门玩家烂牌 麻将的贴图
            {
                mj.gameObject.renderer.material.mainTexture = Mj_Texture as Texture;
            }

            foreach (var mj in MyOutMJs.Values)  //改变自己打出 麻将的贴图
            {
                mj.gameObject.renderer.material.mainTexture = Mj_Texture as Texture;
            }

            foreach (var mj in LeftPlayerOutMJs.Values)  //改变左边玩家打出 麻将的贴图
            {
                mj.gameObject.renderer.material.mainTexture = Mj_Texture as Texture;
            }

            foreach (var mj in RightPlayerOutMJs.Values)  //改变右边玩家打出 麻将的贴图
            {
                mj.gameObject.renderer.material.mainTexture = Mj_Texture as Texture;
            }

            foreach (var mj in OppositePlayerOutMJs.Values)  //改变对门玩家打出 麻将的贴图
            {
                mj.gameObject.renderer.material.mainTexture = Mj_Texture as Texture;
            }
        }

        if (GUI.Button(new Rect(3, 74, 88, 24), "", "zhuomian"))   //更换桌面
        {
            // The table cloth cycles through 1–9 in the same way, resetting the index to 0 at 9.
            Desk_State++;
            switch (Desk_State)
            {
                case 1:
                    Desk_Texture = Desk_Textures["table_black"];
                    break;

                case 2:
                    Desk_Texture = Desk_Textures["table_blue"];
                    break;

                case 3:
                    Desk_Texture = Desk_Textures["table_green"];
                    break;

                case 4:
                    Desk_Texture = Desk_Textures["table_red"];
                    break;

                case 5:
                    Desk_Texture = Desk_Textures["table_olivegreen"];
                    break;

                case 6:
                    Desk_Texture = Desk_Textures["table_purple"];
                    break;

                case 7:
                    Desk_Texture = Desk_Textures["table_black5"];
                    break;
                case 8:
                    Desk_Texture = Desk_Textures["table_green1"];
                    break;
                case 9:
                    Desk_Texture = Desk_Textures["table_yellow1"];
                    Desk_State = 0;
                    break;

                default:
                    break;
            }
            // The table choice is saved as "name,index", like the tile choice.
            PlayerPrefs.SetString("desktexture", Desk_Texture.name + "," + Desk_State.ToString());
            // Each object in DeskObject gets the new texture on its own material instance.
            foreach (var mj in DeskObject.Values)  //改变桌面的贴图
            {
                mj.gameObject.renderer.material.mainTexture = Desk_Texture as Texture;
            }
        }

        if (GUI.Button(new Rect(3, 101, 88, 24), "", "zhuobian"))   //更换桌边
        {
            // The table edge cycles through 1–4, resetting the index to 0 at 4.
            DeskBian_State++;
            switch (DeskBian_State)
            {
                case 1:
                    DeskBian_Texture = Desk_Bians["table_bian1"];
                    break;

                case 2:
                    DeskBian_Texture = Desk_Bians["table_bian2"];
                    break;

                case 3:
                    DeskBian_Texture = Desk_Bians["table_bian3"];
                    break;

                case 4:
                    DeskBian_Texture = Desk_Bians["table_bian4"];
                    DeskBian_State = 0;
                    break;

                default:
                    break;
            }
            PlayerPrefs.SetString("deskbian", DeskBian_Texture.name + "," + DeskBian_State.ToString());
            // This sets sharedMaterial, unlike the tile and table loops. That changes the material
            // asset itself, so every renderer sharing it changes too.
            NewTable.renderer.sharedMaterial.mainTexture = DeskBian_Texture as Texture;
        }
        // In non-match rooms the invite button closes quick chat and the horn window. The invite
        // itself is sent only when IsYiQuanSai is false.
        if (GlobalClass.CurrentRoomInfo.bMatchRoom)//比赛场禁用邀请
        {
             GUI.Label(new Rect(3, 128, 88, 24), "", "yaoqing_match");
        }
        else if (GUI.Button(new Rect(3, 128, 88, 24), "", "yaoqing"))
        {
            flg = false;
            LaBaInvateShow.ShowLaBa = false;
            if(!GlobalClass.IsYiQuanSai)
            {
                GameInvateShow.Invate();  //邀请
            }
        }
        if (IsTuoGuanIng == false)
        {
            if (GUI.Button(new Rect(3, 155, 88, 24), "", "tuoguan"))
            {
                // The trustee request is sent only while user info is shown and the player is
                // ready. The station is the player's desk index, and trustee = 1 turns it on.
                if (UIwindows.ShowUserInfo && GlobalClass.CurrentPlayer.IsReady)
                {
                    MessageStruct.TrusteeAction UserTrusteeAction = new MessageStruct.TrusteeAction();
                    UserTrusteeAction.station = (short)(int)GlobalClass.CurrentPlayer.DeskIndex;
                    UserTrusteeAction.trustee = 1;
                    SendData<MessageStruct.TrusteeAction>(UserTrusteeAction, 301, 55);
                    // This also starts TuoGuan after 1.5 s when it is this seat's turn and the
                    // hand holds 2, 5, 8, 11 or 14 tiles. Those are the counts equal to 2 more
                    // than a multiple of 3. Example: 11 tiles on my turn starts it; 10 tiles does
                    // not.
                    if (OutCardIndex == (int)GlobalClass.CurrentPlayer.DeskIndex && (MyListMajiang.Count == 2 || MyListMajiang.Count == 5 || MyListMajiang.Count== 8 || MyListMajiang.Count== 11 || MyListMajiang.Count == 14))   //回合进行时系统可自动进行一次出牌
                    {
                        StartCoroutine(TuoGuan(new MaJiang(0), 1.5f, false));
                    }
                }
            }
        }
        else
        {
            if (GUI.Button(new Rect(3, 155, 88, 24), "", "quxiaotuoguan"))
            {
                // Cancelling trusteeship is also gated on the user info being shown.
                if (UIwindows.ShowUserInfo)
                {
                    CancelTuoGuangHelp();
                }
            }
        }
        // Match rooms show an inert horn label. Elsewhere the horn button closes quick chat and
        // the invite window first.
        if (GlobalClass.CurrentRoomInfo.bMatchRoom)//比赛场禁用喇叭
        {
            GUI.Label(new Rect(3, 182, 88, 24), "", "laba_match");
        }
        else if (GUI.Button(new Rect(3, 182, 88, 24), "", "laba"))
        {
            flg = false;
            GameInvateShow.ShowAskWindow = false;
            LaBaInvateShow.LaBaAction();
        }

    }

    void OnGUI()
    {
        // Myskin applies to every control drawn from here until the switch to ChatSkin below.
        GUI.skin = Myskin;

        // While a room change is pending nothing is drawn at all, including the chat and the
        // message box.
        if (BChangeRoom || BChangeRoomIng)
            return;
        UICommon.WindowAbs(ref windowRect);  //窗体跟随屏幕变化而变化
        if (flg)
        {
            // Window ids in this method (66, 1, 5, 2) must stay distinct, or IMGUI will confuse
            // the windows.
            windowRect = GUI.Window(66, windowRect, DoMyWindow, "", "kuaisubg");  //快速聊天框体
        }
        windowRect1 = new Rect(posA, 540, 94, 155);
        if (flag1)
        {
            // The bar moves 3 px per OnGUI call, and OnGUI can run several times per frame. When
            // open it stops at Screen.width − 95, leaving the 94-wide bar in view. On a 1024-wide
            // screen that is 929.
            posA = posA - 3f;
            if (posA < Screen.width - 95)
            {
                posA = Screen.width - 95;
            }
            windowRect1 = new Rect(posA, Screen.height - 220, 94, 210);
          

        }
        else
        {
            // When closed it stops at Screen.width − 30 (994 at width 1024), leaving a 30 px strip
            // in view that holds part of the arrow button.
            posA = posA + 3f;
            if (posA > Screen.width - 30)
            {
                posA = Screen.width - 30;
            }
            windowRect1 = new Rect(posA, Screen.height - 220, 94, 210);
        }

        windowRect1 = GUI.Window(1, windowRect1, DoMyWindow1, "", "beijing");  //侧边功能栏

        #region   玩家快捷聊天End

        ChangeDesk();  //换桌面以及 替换桌边

        YBMJ_announcementView.ShowBroadcast();  //展示系统通知窗口
        Event e = Event.current;
        // Any mouse event outside the volume panel's rect hides the slider. This rect must match
        // the one the panel is drawn with below.
        if (Event.current.isMouse)
        {

            if (!new Rect(Screen.width - 126, 30, 26, 95).Contains(e.mousePosition))   //是不是在音效控制条的位置上点击下鼠标
            {
                ShowSoundslider = false;
            }

        }
        if (Event.current.isKey)
        {
            // Escape closes both the chat window and the settings window.
            if (Event.current.keyCode == KeyCode.Escape)  //esc关闭聊天窗口
            {
                PublicChat.ShowChatWindow = false;
                Setup = false;
            }
        }
        #endregion

        //显示右键菜单操作： 邀请
        if (GlobalClass.CurrentRoomInfo.bMatchRoom == false)
        {
            // The right-click menu, invite and horn windows are drawn only outside match rooms,
            // matching the disabled buttons in the side bar.
            RightItems.ShowRightClickItem();
            GameInvateShow.ShowInvateWindow();
            LaBaInvateShow.ShowLaBaWindow();
        }
        //排名信息
        if (gameRank != null)
            gameRank.ShowRank();

        #region 右侧上一排功能按钮
        //显示设置菜单
        if (Setup)
        {
            SetupRect = GUI.Window(5, SetupRect, Setupmenu, "", "Setupmenu");
        }
        //音量
        if (ShowSoundslider)
        {
            GUI.Label(new Rect(Screen.width - 126, 30, 26, 95), "", "volume");
            // The slider runs from 0 at the top to 1 at the bottom, so both volumes are set to 1 −
            // value. A slider at 0.25 gives volume 0.75. Settings are saved and applied on every
            // GUI event while the panel is open.
            AllSoundvolume = GUI.VerticalSlider(new Rect(Screen.width - 119, 32, 10, 91), AllSoundvolume, 0, 1);
            ConstString.Bgvolume = 1 - AllSoundvolume;
            ConstString.Effectvolume = 1 - AllSoundvolume;
            SaveGameSetting();
            SetGameSetting(true);
        }

        // A width above 1024 is treated as full screen, and the button switches to a 1024×768
        // window.
        if (Screen.width > 1024)
        {

            if (GUI.Button(new Rect(Screen.width - 66, 5, 25, 25), "", "bt_window"))
            {
                Screen.SetResolution(1024, 768, false); //全屏切换窗口

                StartCoroutine(ChangeRightPos());
            }
        }
        else
        {

            if (GUI.Button(new Rect(Screen.width - 66, 5, 25, 25), "", "bt_quanping"))
            {
                // From exactly 1024 wide, the button goes full screen at the current resolution.
                // Any other width is reset to the 1024×768 window.
                if (Screen.width == 1024)
                {
                    Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);//窗口切换全屏
                }
                else
                {
                    Screen.SetResolution(1024, 768, false);//恢复窗口大小
                }
                StartCoroutine(ChangeRightPos());
            }
        }

        // The settings button simply toggles the Setup window.
        if (GUI.Button(new Rect(Screen.width - 156, 5, 25, 25), "", "bt_setup")) //设置
        {
            Setup = !Setup;
        }
        
        // This button toggles the volume slider panel drawn above.
        if (GUI.Button(new Rect(Screen.width - 126, 5, 25, 25), "", "bt_laba"))  //音量控制
        {


            ShowSoundslider = !ShowSoundslider;


        }

        if (GUI.Button(new Rect(Screen.width - 96, 5, 25, 25), "", "bt_takephoto"))   //截图
        {
            // The screenshot goes to a timestamped file on the desktop, and a shutter sound is
            // played.
            Application.CaptureScreenshot(DesktopFile);
            AnimationMusicObject.audio.PlayOneShot(AssetsLoader.LoadingRes.Sounds["Photo"] as AudioClip);
        }

        if (GUI.Button(new Rect(Screen.width - 36, 5, 25, 25), "", "bt_close"))  //关闭游戏，返回精英场
        {
            // Closing the game goes through CloseHelp.
            CloseHelp();
        }

        if (ShowExitDiag)  //退出界面
        {
            if (GlobalClass.CurrentRoomInfo.Yiquan)
            {
                LeaveRect = GUI.Window(2, LeaveRect, ExitWindow, "", "MatchExit");
            }
            else
            {
                LeaveRect = GUI.Window(2, LeaveRect, ExitWindow, "", "MatchExit");
            }
        }

        #endregion

        // ChatSkin is used for the public chat and the message box drawn after it.
        GUI.skin = ChatSkin;
        if (PublicChat != null)
        {
            PublicChat.Draw();  //显示公聊
        }
        GlobalClass.MsgBox.Show();
    
    }


    //退出确认框 (the same 428x175 window as Dzmj_Main's LeaveRect; ExitWindow's buttons sit at y 106)
    private Rect LeaveRect = new Rect(Screen.width / 2 - 214, Screen.height / 2 - 87, 428, 175);

    void ExitWindow(int ID)
    {
        if (GUI.Button(new Rect(101, 106, 92, 33), "", "SetSure"))
        {
            // The leave sequence runs in this order: force the leave, restore the 1024×768 window
            // if needed, clear this seat's data, reset the YiQuan flag, record the exit type,
            // return to the hall, and hide the dialog.
            ForceUserLeave();
            if (Screen.width != 1024)
            {
                Screen.SetResolution(1024, 768, false);
            }
            UserLeaveDataClear((int)GlobalClass.CurrentPlayer.DeskIndex, 4);
            if (GlobalClass.IsYiQuanSai)
            {
                GlobalClass.IsYiQuanSai = false;
            }

            LostConnectType = 2; //记录退出到房间界面，2
            BackToHall(); //退出游戏，发送用户离开
            ShowExitDiag = false;
        }
        // Cancel only hides the dialog; nothing else changes.
        if (GUI.Button(new Rect(246, 106, 92, 33), "", "SetCancel"))
        {
            ShowExitDiag = false;
        }
    }

    void Setupmenu(int windowID)
    {
        // The sliders write straight into the ConstString volumes, so changes take effect before
        // OK. Cancel relies on GetGameSetting to reload the saved values.
        ConstString.Effectvolume = GUI.HorizontalSlider(new Rect(161, 58, 84, 25), ConstString.Effectvolume, 0, 1);
        ConstString.Bgvolume = GUI.HorizontalSlider(new Rect(161, 91, 84, 25), ConstString.Bgvolume, 0, 1);
        float Effectvolume = ConstString.Effectvolume;
        float Bgvolume = ConstString.Bgvolume;
        Effectvolume = GUI.HorizontalSlider(new Rect(161, 58, 84, 25), Effectvolume, 0, 1);
        Bgvolume = GUI.HorizontalSlider(new Rect(161, 91, 84, 25), Bgvolume, 0, 1);
        // Each paired toggle draws checked from its own condition. Clicking the unchecked one
        // returns true and sets the value; clicking the checked one returns false and leaves it.
        // The pair therefore acts as a two-way radio choice.
        if (GUI.Toggle(new Rect(138, 121, 15, 15), ConstString.HumanSound, "", "SetupToggle"))
        {
            ConstString.HumanSound = true;
        }

        if (GUI.Toggle(new Rect(217, 121, 15, 15), !ConstString.HumanSound, "", "SetupToggle"))
        {
            ConstString.HumanSound = false;
        }

        if (GUI.Toggle(new Rect(138, 153, 15, 15), ConstString.ThreeDhand, "", "SetupToggle"))
        {
            ConstString.ThreeDhand = true;
        }

        if (GUI.Toggle(new Rect(217, 153, 15, 15), !ConstString.ThreeDhand, "", "SetupToggle"))
        {
            ConstString.ThreeDhand = false;
        }

        // The three quality toggles work as a three-way radio group in the same way.
        if (GUI.Toggle(new Rect(138, 186, 15, 15), ConstString.ShowQuality == ShowQualityEnum.Simple, "", "SetupToggle"))
        {
            ConstString.ShowQuality = ShowQualityEnum.Simple;
        }

        if (GUI.Toggle(new Rect(188, 186, 15, 15), ConstString.ShowQuality == ShowQualityEnum.Good, "", "SetupToggle"))
        {
            ConstString.ShowQuality = ShowQualityEnum.Good;
        }

        if (GUI.Toggle(new Rect(235, 186, 15, 15), ConstString.ShowQuality == ShowQualityEnum.Fantastic, "", "SetupToggle"))
        {
            ConstString.ShowQuality = ShowQualityEnum.Fantastic;
        }
        // OK saves the current values, applies them, and closes the window.
        if (GUI.Button(new Rect(56, 232, 92, 33), "", "SetSure"))
        {
            SaveGameSetting();
            SetGameSetting(true);
            Setup = false;

        }
        // Cancel reads the stored settings back through GetGameSetting before closing.
        if (GUI.Button(new Rect(166, 232, 92, 33), "", "SetCancel"))
        {
            GetGameSetting();
            Setup = false;
        }
    }
    string DesktopFile
    {

        get
        {
            // The name is the local time down to the second (14 digits) plus ".png", so two
            // screenshots taken within the same second get the same path.
            string filename = DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
            // The desktop folder and the file name are joined with the platform's directory
            // separator.
            return path + System.IO.Path.DirectorySeparatorChar + filename;

        }
    }
}
