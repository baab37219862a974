/*
 * Handles the table's button callbacks, the outgoing ready, leave and trustee requests, and the
 * start-of-round flow of dealing and the first card flips. Panels open and close through paired
 * bool flags (bkuaisuchat, blaba, byaoqing, bshezhi), so a second click closes what the first
 * opened. Sound settings move between the settings checkboxes, the fields setHuaTusound and
 * isOpenSound, and ConstString; isOpenSound 0 assigns clips and 1 clears them. GameOK builds the
 * dealing prefab and starts the dealing-sound coroutine, which on game 0 chains into the flip
 * timeout. COMPARE_CARD_RECIVE records the first flipped card in FirstFanpaistation and
 * FirstFanpaicardindex, and COMPARE_RESULT reads them to place the second marker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public partial class YBHT_Main : GameParent
{
    //鼠标移动到手牌上牌上升的效果(手牌响应)
    private void HoverShouPai(GameObject go, bool state)
    {
        
        // The resting height comes from the slot "mycard_p" + go.name, not from the card's current
        // position, so repeated hover events cannot stack the 7-unit lift; for example, a slot y
        // of 20 gives 27 while hovered and 20 after.
        float y = FindChild(MyShouPai_position, "mycard_p" + go.name).transform.localPosition.y;
        if (state)
        {
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, y + 7, go.transform.localPosition.z);
            // While raised, the collider's third dimension is 10; the else branch restores it to
            // 7.
            go.GetComponent<BoxCollider>().size = new Vector3(10, 0, 10);
        }
        else
        {
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, y, go.transform.localPosition.z);
            go.GetComponent<BoxCollider>().size = new Vector3(10, 0, 7);
        }
        // isOpenSound 0 loads the "mouseover" clip and 1 clears it; any other value leaves the
        // last assigned clip in place.
        if (isOpenSound == 0)
        {
            Sound_shoupai.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["mouseover"] as AudioClip;
        }
        if (isOpenSound == 1)
        {
            Sound_shoupai.GetComponent<UIPlaySound>().audioClip = null;
        }
        // Play is called only on hover enter; on exit the clip is just cleared.
        if (state) {
            Sound_shoupai.GetComponent<UIPlaySound>().Play();
        }
        else {
            Sound_shoupai.GetComponent<UIPlaySound>().audioClip = null;
        }
        
    }

    /// <summary>
    /// 准备
    /// </summary>
    protected override void SendReady()
    {
        // Ready and cancel-ready send the same struct with the same codes 301/54, so they differ
        // only in req.ready, 1 here and 0 in SendCancelReady.
        MessageStruct.RequestReady req = new MessageStruct.RequestReady();
        req.ready = 1;
        SendData(req, 301, 54);
        Debug.Log("发送准备");
    }

    //发送取消准备
    private void SendCancelReady()
    {
        Debug.Log("取消准备");
        MessageStruct.RequestReady req = new MessageStruct.RequestReady();
        req.ready = 0;

        SendData(req, 301, 54);
    }
    //发送离开
    protected override void SendUserLeave()
    {
        Debug.Log("用户离开");
        // Leaving uses code 53 with status 0.
        MessageStruct.UserLeftAction req = new MessageStruct.UserLeftAction();
        req.status = 0;
        SendData(req, 301, 53);
    }
    /// <summary>
    /// 发送托管
    /// </summary>
    void SendTrustee(byte isTrustee)
    {
        Debug.Log("用户托管或取消托管");
        MessageStruct.TrusteeAction req = new MessageStruct.TrusteeAction();
        // The station is this player's DeskIndex narrowed to short; the trustee byte is passed
        // through as the caller gave it.
        req.station = (short)GlobalClass.CurrentPlayer.DeskIndex;
        req.trustee = isTrustee;

        SendData(req, 301, 55);
    }

    public void Chatsubmit()
    {
        // Only raises isOnSubmit; no chat text is read or sent in this method.
        isOnSubmit = true;
    }

    //文字聊天按钮
    void liaotiansendbtn(GameObject go)
    {
        isOnSubmit = true;
    }

    //快速聊天按钮
    void kuaisuchat(GameObject go)
    {
        // The bkuaisuchat flag, not the panel's active state, decides whether this click opens or
        // closes the panel.
        bkuaisuchat = bkuaisuchat ? false : true;
        if (bkuaisuchat)
        {
            NGUITools.SetActive(kuaisuliaotian, true);
        }
        else
        {
            NGUITools.SetActive(kuaisuliaotian, false);
        }
    }

    //发喇叭按钮
    void lababutton(GameObject go)
    {
        // Same toggle pattern for LaBa; labaclose resets blaba so the next click here opens it
        // again.
        blaba = blaba ? false : true;
        if (blaba)
        {
            NGUITools.SetActive(LaBa, true);
        }
        else
        {
            NGUITools.SetActive(LaBa, false);
        }
        // The remaining count label is refreshed only when the panel ends up visible.
        if (LaBa.activeInHierarchy)
        {
            FindChild(LaBa, "labacount_Label").GetComponent<UILabel>().text = GlobalClass.LabaCount.ToString();
        }

    }

    //喇叭发送按钮
    private void labasendbutton(GameObject go)
    {
        string s = laba_InPut.GetComponent<UIInput>().value;
        // Whitespace-only input is not sent and does not lower LaBaCount; the untrimmed text is
        // what gets sent, and the input box is cleared in every case.
        if (!String.IsNullOrEmpty(s.Trim())) {
            SendRoomSpeakerMsg(s, GlobalClass.CurrentPlayer.Account);
            // The count is lowered locally right after the send call, without waiting for any
            // reply.
            GlobalClass.LabaCount--;
        }
        laba_InPut.GetComponent<UIInput>().value = string.Empty;
        if (LaBa.activeInHierarchy)
        {
            FindChild(LaBa, "labacount_Label").GetComponent<UILabel>().text = GlobalClass.LabaCount.ToString();
        }
    }

    //喇叭关闭按钮
    private void labaclose(GameObject go)
    {
        NGUITools.SetActive(LaBa, false);
        blaba = false;
    }

    //快速聊天
    private void sentkuaisu(GameObject go)
    {
        // The button index is the name with its first 8 characters removed; a 9-character name
        // ending in "3" gives "3", and a 10-character name ending in "10" gives "10". A name
        // shorter than 8 characters throws.
        string strgoname = go.name.Substring(8, go.name.Length - 8);
        Debug.Log("===快速聊天===="+strgoname);
        // Cases "1" through "10" all send the text of the button's own "liaotian_label" child with
        // the player's NickName; any other suffix sends nothing but still closes the panel below.
        switch (strgoname)
        {
            case "1":
                SendGameChat(FindChild(go, "liaotian_label").GetComponent<UILabel>().text, GlobalClass.CurrentPlayer.NickName);
                break;
            case "2":
                SendGameChat(FindChild(go, "liaotian_label").GetComponent<UILabel>().text, GlobalClass.CurrentPlayer.NickName);
                break;
            case "3":
                SendGameChat(FindChild(go, "liaotian_label").GetComponent<UILabel>().text, GlobalClass.CurrentPlayer.NickName);
                break;
            case "4":
                SendGameChat(FindChild(go, "liaotian_label").GetComponent<UILabel>().text, GlobalClass.CurrentPlayer.NickName);
                break;
            case "5":
                SendGameChat(FindChild(go, "liaotian_label").GetComponent<UILabel>().text, GlobalClass.CurrentPlayer.NickName);
                break;
            case "6":
                SendGameChat(FindChild(go, "liaotian_label").GetComponent<UILabel>().text, GlobalClass.CurrentPlayer.NickName);
                break;
            case "7":
                SendGameChat(FindChild(go, "liaotian_label").GetComponent<UILabel>().text, GlobalClass.CurrentPlayer.NickName);
                break;
        	case "8":
                SendGameChat(FindChild(go, "liaotian_label").GetComponent<UILabel>().text, GlobalClass.CurrentPlayer.NickName);
                break;
            case "9":
                SendGameChat(FindChild(go, "liaotian_label").GetComponent<UILabel>().text, GlobalClass.CurrentPlayer.NickName);
                break;
            case "10":
                SendGameChat(FindChild(go, "liaotian_label").GetComponent<UILabel>().text, GlobalClass.CurrentPlayer.NickName);
                break;
        }
        // The panel closes and the flag resets after any quick-chat click, so the next kuaisuchat
        // click opens it.
        NGUITools.SetActive(kuaisuliaotian, false);
        bkuaisuchat = false;
    }
    //邀请按钮
    private void yaoqingevent(GameObject go)
    {
        // oblist is replaced on every click, both opening and closing, so after a close it is
        // empty until the panel is opened again.
        oblist = new Dictionary<int, GameObject>();              //存储克隆对象的列表
        byaoqing = byaoqing ? false : true;
        if (byaoqing)
        {
            NGUITools.SetActive(yaoqing_back, true);
            // HTInvate is called before RoomPlayersInfo is read; the loop builds one row per entry
            // it holds.
            GameInvateShow.HTInvate();
            for (int i = 0; i < GameInvateShow.RoomPlayersInfo.Count; i++)
            {
                // Each row is cloned from the "yapqingitem0" prefab under Grid; key i in oblist
                // matches index i in RoomPlayersInfo, and yaoqingongui depends on that pairing.
                yaoqingitem = NGUITools.AddChild(Grid, AssetsLoader.HTRes.prefab["yapqingitem0"] as GameObject);
                yaoqingitem.name = "yapqingitem" + i;
                oblist.Add(i, yaoqingitem);
                FindChild(yaoqingitem, "nickname0").GetComponent<UILabel>().text = GameInvateShow.RoomPlayersInfo[i].NickName;
                //邀请界面显示账户余额
                FindChild(yaoqingitem, "yaoqing_money").GetComponent<UILabel>().text = GameInvateShow.RoomPlayersInfo[i].WalletMoney.ToString();
                int iLevel = 0;
                int iExperience = 0;
                // Only the level computed from Experience is shown; iExperience is discarded.
                Common.GetExperienceLevelHelp(20038400, GameInvateShow.RoomPlayersInfo[i].Experience, ref  iLevel, ref iExperience);
                FindChild(yaoqingitem, "yaoqing_level").GetComponent<UILabel>().text = iLevel.ToString(); 
            }

        }
        else
        {
            NGUITools.SetActive(yaoqing_back, false);
            // GetComponentsInChildren includes Grid's own Transform first, so starting at 1
            // destroys only what lies under Grid.
            Transform[] ts = Grid.GetComponentsInChildren<Transform>();
            for (int i = 1; i < ts.Length; i++)
            {
                NGUITools.Destroy(ts[i].gameObject);
            }
            isyaoqing = false;
        }
        // The grid is repositioned after both opening and closing.
        yaoqing_Grid.repositionNow = true;
        yaoqing_Grid.Reposition();
    }


    //发送选中玩家的邀请
    void yaoqingongui()
    {
        // Each row's checkbox click handler is reassigned, then the method sends an invite for the
        // first checked row, but only while isyaoqing is set.
        Debug.Log("===GameInvateShow.RoomPlayersInfo.Count==="+GameInvateShow.RoomPlayersInfo.Count);
        for (int i = 0; i < GameInvateShow.RoomPlayersInfo.Count; i++)
        {
            // The handler replaces the previous one on every call; ticking a checkbox clears
            // isyaoqing, so a send happens only after the next press of the invite button.
            UIEventListener.Get(FindChild(oblist[i], "checkbox0")).onClick = (go) =>
            {
                isyaoqing = false;
            };

            // isyaoqing is cleared at once and the loop breaks, so at most one checked row is
            // handled per button press.
            if (oblist[i] != null && FindChild(oblist[i], "checkbox0").GetComponent<UIToggle>().value && isyaoqing)
            {
                isyaoqing = false;
                FindChild(oblist[i], "checkbox0").GetComponent<UIToggle>().value = false;
                // The player is found again by trimmed nickname text, so duplicate nicknames
                // resolve to the first match in RoomPlayersInfo.
                UserInfo us = GameInvateShow.RoomPlayersInfo.Find(item => item.NickName == FindChild(oblist[i], "nickname0").GetComponent<UILabel>().text.Trim());
                // The invite goes out only when seat 0 is occupied and seat 1 is empty; otherwise
                // the panel still closes without sending.
                if (GlobalClass.CurrenDeskInfo.UserList[0] != null && GlobalClass.CurrenDeskInfo.UserList[1] == null)
                {
                    GameInvateShow.SendInvate(us.Account);
                    Debug.Log("=邀请邀请邀请==" + us.Account);
                }

                // Closing here matches yaoqingcancelbtnevent: hide the panel, reset byaoqing and
                // destroy the rows.
                NGUITools.SetActive(yaoqing_back, false);
                byaoqing = false;
                Transform[] ts = Grid.GetComponentsInChildren<Transform>();
                for (int j = 1; j < ts.Length; j++)
                {
                    NGUITools.Destroy(ts[j].gameObject);
                }
                break;

            }
        }

    }

    void yaoqingbtnevent(GameObject go)
    {

        // Only arms the send; yaoqingongui performs it on its next run.
        isyaoqing = true;
    }

    void yaoqingcancelbtnevent(GameObject go)
    {
        // oblist keeps references to the destroyed rows until the panel is opened again and the
        // dictionary is replaced.
        NGUITools.SetActive(yaoqing_back, false);
        byaoqing = false;
        isyaoqing = false;
        Transform[] ts = Grid.GetComponentsInChildren<Transform>();
        for (int i = 1; i < ts.Length; i++)
        {
            NGUITools.Destroy(ts[i].gameObject);
        }
    }

    //设置按钮
    private void settingbtnevent(GameObject go)
    {
        // Opening reloads both fields from ConstString, so the window shows the saved values
        // rather than edits made before an earlier cancel.
        bshezhi = bshezhi ? false : true;
        if (bshezhi)
        {
            NGUITools.SetActive(SettingWin, true);
            setHuaTusound = ConstString.HTRensheng;
            isOpenSound = ConstString.HTTexiaoyin;
            Debug.Log("=设置====setHuaTusound=" + setHuaTusound + "==isOpenSound=" + isOpenSound);
            // setHuaTusound values 1, 0 and 2 tick checkbox1, checkbox2 and checkbox3; only value
            // 2 also clears a toggle (checkbox2), and any other value leaves all three toggles
            // unchanged.
            if (setHuaTusound == 1)
            {
                FindChild(SettingWin, "checkbox1").GetComponent<UIToggle>().value = true;
            }
            if (setHuaTusound == 0)
            {
                FindChild(SettingWin, "checkbox2").GetComponent<UIToggle>().value = true;
                Debug.Log("==1111=");
            }
            if (setHuaTusound == 2)
            {
                FindChild(SettingWin, "checkbox2").GetComponent<UIToggle>().value = false;
                FindChild(SettingWin, "checkbox3").GetComponent<UIToggle>().value = true;
                Debug.Log("==2222=");
            }
            // isOpenSound 1 ticks checkbox_xiaoguo2 and 0 ticks checkbox_xiaoguo1.
            if (isOpenSound == 1)
            {
                FindChild(SettingWin, "checkbox_xiaoguo2").GetComponent<UIToggle>().value = true;
            }
            if (isOpenSound == 0)
            {
                FindChild(SettingWin, "checkbox_xiaoguo1").GetComponent<UIToggle>().value = true;
            }
            
        }
        else
        {
            NGUITools.SetActive(SettingWin, false);
        }

    }
    //设置确定按钮
    private void setting_confirmbtnevent(GameObject go)
    {
        // The checks run in order and later ones overwrite earlier ones, so if several toggles are
        // on, checkbox3 beats checkbox2, which beats checkbox1; if none is on, the field keeps its
        // previous value.
        if (FindChild(SettingWin, "checkbox1").GetComponent<UIToggle>().value)
        {
            setHuaTusound = 1;
        }
        if (FindChild(SettingWin, "checkbox2").GetComponent<UIToggle>().value)
        {
            setHuaTusound = 0;
        }
        if (FindChild(SettingWin, "checkbox3").GetComponent<UIToggle>().value)
        {
            setHuaTusound = 2;
        }
        if (FindChild(SettingWin, "checkbox_xiaoguo1").GetComponent<UIToggle>().value)
        {
            isOpenSound = 0;
        }
        if (FindChild(SettingWin, "checkbox_xiaoguo2").GetComponent<UIToggle>().value)
        {
            isOpenSound = 1;
        }
        // Copied back to ConstString before SaveGameSetting, which is where the next opening of
        // the window reads from.
        ConstString.HTRensheng = setHuaTusound;
        ConstString.HTTexiaoyin = isOpenSound;
        SaveGameSetting();
        NGUITools.SetActive(SettingWin, false);
        bshezhi = false;


    }

    //设置取消按钮
    private void setting_cancelbtnnevent(GameObject go)
    {
        // Cancel never reads the toggles; it calls GetGameSetting and hides the window, and the
        // next opening resets the toggles from ConstString.
        GetGameSetting();
        NGUITools.SetActive(SettingWin, false);
        bshezhi = false;
    }

    /// <summary>
    /// 游戏开始收到
    /// </summary>
    /// <param name="message"></param>
    public void GameOK(object message)
    {
        // Status switches to Gameing before the payload is parsed.
        gameStatus = GameStatus.Gameing;
        YBHTDataClass.GameStart gs = DataParse.AnalysisData<YBHTDataClass.GameStart>(message as byte[]);
        Debug.Log("=======Game Start!====zhuangjia==" + gs.zhuangjia + "==gamecount==" + gs.gamecount);
        // GameCount is kept so delayfapaisound can decide later whether to arm the flip timeout.
        GameCount = gs.gamecount;
        CommonCard.transform.localPosition = new Vector3(0f, 0f, 12f);
        // Game 0 uses the "fapai_obj1" prefab and starts the sound with no delay; any other count
        // uses "fapai_obj2" and a 0.2 s delay. Both clones are named "fapai_obj" and parented
        // under the object named "Camera".
        if (gs.gamecount == 0)
        {
            fapai1 = (GameObject)UnityEngine.Object.Instantiate(AssetsLoader.HTRes.prefab["fapai_obj1"]);
            fapai1.transform.parent = GameObject.Find("Camera").transform;
            fapai1.name = "fapai_obj";
            fapai1.transform.localScale = new Vector3(1, 1, 1);


            // Tween targets use a 1-based suffix: i = 0 points "fapai1" at "Plane_p1". The 8
            // shared cards go to CommonCard_position, 10 cards to MyShouPai_position and 10 to
            // DMShouPai_position.
            for (int i = 0; i < 8; i++)
            {
                int newi = i + 1;
                FindChild(fapai1, "fapai" + newi).GetComponent<TweenTransform>().to = FindChild(CommonCard_position, "Plane_p" + newi).transform;
            }

            for (int i = 0; i < 10; i++)
            {
                int newi = i + 1;
                FindChild(fapai1, "fapai_my" + newi).GetComponent<TweenTransform>().to = FindChild(MyShouPai_position, "mycard_p" + newi).transform;
            }


            for (int i = 0; i < 10; i++)
            {
                int newi = i + 1;
                FindChild(fapai1, "fapai_Dm" + newi).GetComponent<TweenTransform>().to = FindChild(DMShouPai_position, "Dmcard_p" + newi).transform;
            }


            base.StartCoroutine(delayfapaisound(0f));

        }
        else
        {
            Debug.Log("=======Game Start!==11111111=");
            fapai2 = (GameObject)UnityEngine.Object.Instantiate(AssetsLoader.HTRes.prefab["fapai_obj2"]);
            fapai2.transform.parent = GameObject.Find("Camera").transform;
            fapai2.name = "fapai_obj";
            fapai2.transform.localScale = new Vector3(1, 1, 1);
            Debug.Log("=======Game Start!==11111111===2222==");
            for (int i = 0; i < 8; i++)
            {
                int newi = i + 1;
                FindChild(fapai2, "fapai" + newi).GetComponent<TweenTransform>().to = FindChild(CommonCard_position, "Plane_p" + newi).transform;
            }

            for (int i = 0; i < 10; i++)
            {
                int newi = i + 1;
                FindChild(fapai2, "fapai_my" + newi).GetComponent<TweenTransform>().to = FindChild(MyShouPai_position, "mycard_p" + newi).transform;
            }


            for (int i = 0; i < 10; i++)
            {
                int newi = i + 1;
                FindChild(fapai2, "fapai_Dm" + newi).GetComponent<TweenTransform>().to = FindChild(DMShouPai_position, "Dmcard_p" + newi).transform;
            }
            Debug.Log("=======Game Start!==222222222222=");

            base.StartCoroutine(delayfapaisound(0.2f));

        }

        // Every Transform under CommonCard is renamed to its array index, starting at 1 because
        // index 0 is CommonCard itself, so the first child becomes "1"; the flip handlers look
        // cards up by these names.
        Transform[] card_t1 = CommonCard.GetComponentsInChildren<Transform>();
        for (int i_f = 1; i_f < card_t1.Length; i_f++)
        {
            card_t1[i_f].name = i_f.ToString();
        }

        StartCoroutine(delay_mysp(gs.zhuangjia, gs.gamecount));
        Debug.Log("=======Game Start!==33333333=");
        // Same clip switch as for hovering, but Play is called even when the clip was cleared.
        if (isOpenSound == 0)
        {
            Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["fapaizhihou"] as AudioClip;
        }
        if (isOpenSound == 1)
        {
            Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;

        }
        Sound_Texiao.GetComponent<UIPlaySound>().Play();
    }

    //发牌声音
    IEnumerator delayfapaisound(float second)
    {
        // After the initial delay, "chicard" plays six times 0.5 s apart, about 2.5 s in all;
        // isOpenSound is read again before each play, so a change during the deal takes effect.
        yield return new WaitForSeconds(second);
        if (isOpenSound == 0)
        {
            Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["chicard"] as AudioClip;
        }

        if (isOpenSound == 1)
        {
            Sound.GetComponent<AudioSource>().clip = null;
        }
        Sound.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.5f);
        if (isOpenSound == 0)
        {
            Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["chicard"] as AudioClip;
        }

        if (isOpenSound == 1)
        {
            Sound.GetComponent<AudioSource>().clip = null;
        }
        Sound.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.5f);
        if (isOpenSound == 0)
        {
            Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["chicard"] as AudioClip;
        }

        if (isOpenSound == 1)
        {
            Sound.GetComponent<AudioSource>().clip = null;
        }
        Sound.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.5f);
        if (isOpenSound == 0)
        {
            Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["chicard"] as AudioClip;
        }

        if (isOpenSound == 1)
        {
            Sound.GetComponent<AudioSource>().clip = null;
        }
        Sound.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.5f);
        if (isOpenSound == 0)
        {
            Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["chicard"] as AudioClip;
        }

        if (isOpenSound == 1)
        {
            Sound.GetComponent<AudioSource>().clip = null;
        }
        Sound.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.5f);
        if (isOpenSound == 0)
        {
            Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["chicard"] as AudioClip;
        }

        if (isOpenSound == 1)
        {
            Sound.GetComponent<AudioSource>().clip = null;
        }
        Sound.GetComponent<AudioSource>().Play();
        // Only game 0 arms the timeout. It is started by name so that COMPARE_RESULT can stop it
        // with StopCoroutine("delayfanpaichaoshi").
        if (GameCount == 0)
        {
            StartCoroutine("delayfanpaichaoshi");
        }
        
    }


    IEnumerator delayfanpaichaoshi()
    {
        yield return new WaitForSeconds(5f);
        // After 5 s the timer is given index 2 and started, and only then is WaitTime set to 5.
        TimeCount.GetComponent<HTCountdowntimer>().index = 2;
        TimeCount.GetComponent<HTCountdowntimer>().BeginToCount();
        TimeCount.GetComponent<HTCountdowntimer>().WaitTime = 5f;

        // The stop callback only logs and then unregisters itself, so it runs at most once per
        // arming.
        TimeCount.GetComponent<HTCountdowntimer>().OnTimeStop = () =>
        {

            Debug.Log("=//时间到响应事件======//时间到响应事件====//时间到响应事件===//时间到响应事件=");

            TimeCount.GetComponent<HTCountdowntimer>().OnTimeStop = null;
        };
    }
    /// <summary>
    /// 翻开庄闲牌
    /// </summary>
    /// <param name="message"></param>
    public void SEND_TABLE_CARD(object message)
    {
        // The parsed struct is used only for logging; the raw message is passed on unchanged.
        YBHTDataClass.SEND_TABLE_CARD showc = DataParse.AnalysisData<YBHTDataClass.SEND_TABLE_CARD>(message as byte[]);
        Debug.Log("====SEND_TABLE_CARDSEND_TABLE_CARD=========" + showc.showCard + "==========" + showc.dealer + "========" + showc.tableCardListString);
        FaGonggongPaiAni(message);
    }
    /// <summary>
    /// 发牌
    /// </summary>
    /// <param name="message"></param>
    public void SEND_HAND_CARD(object message)
    {
        FaPaiAni(message);
    }

    /// <summary>
    /// 翻牌开始翻我的牌
    /// </summary>
    /// <param name="message"></param>
    public void COMPARE_CARD_RECIVE(object message)
    {
        YBHTDataClass.COMPARE_CARD CH = DataParse.AnalysisData<YBHTDataClass.COMPARE_CARD>(message as byte[]);
        Debug.Log("======why===0000=CC.cardIndex=" + CH.cardIndex + "=CC.location+==" + CH.location + "=CC.station==" + CH.station);
        GameObject ob = FindChild(CommonCard, Convert.ToString(CH.station));
        Debug.Log("======why===1111=ob.name=");
        // location is zero-based, while card backs and "YueFen" anchors are 1-based: location 0
        // hides back "1" and uses anchor "YueFen1".
        int newloction = Convert.ToInt32(CH.location) + 1;
        // Stored so that COMPARE_RESULT can tell which of its two cards has already been shown.
        FirstFanpaistation = CH.location;
        FirstFanpaicardindex = CH.cardIndex;
        GameObject ob1 = FindChild(CommonCard_back, newloction.ToString());
        Debug.Log("======why===3333==");
        NGUITools.SetActive(ob1, false);
        Debug.Log("======why===4444==");
        fanpaizhishi1 = Instantiate(AssetsLoader.HTRes.prefab["YueFen"]) as GameObject;
        fanpaizhishi1.transform.parent = yuefen_position.transform;
        fanpaizhishi1.transform.localPosition = FindChild(yuefen_position,"YueFen"+newloction).transform.localPosition;
        fanpaizhishi1.transform.localScale = FindChild(yuefen_position, "YueFen" + newloction).transform.localScale;
        Debug.Log("======why===5555==");

        YBHTCard card_manager = new YBHTCard(CH.cardIndex);
        // When station equals this player's DeskIndex, the marker gets a "YueFen1_" + Suits
        // material at the anchor; otherwise it gets "YueFen2_" and is raised 19.6 on y. Each
        // marker gets its own instantiated material.
        if ((byte)GlobalClass.CurrentPlayer.DeskIndex == CH.station)
        {
            fanpaizhishi1.renderer.sharedMaterial = Instantiate(AssetsLoader.HTRes.materials["YueFen1_" + card_manager.Suits.ToString()]) as Material;
        }
        else
        {
            fanpaizhishi1.renderer.sharedMaterial = Instantiate(AssetsLoader.HTRes.materials["YueFen2_" + card_manager.Suits.ToString()]) as Material;
            fanpaizhishi1.transform.localPosition = new Vector3(FindChild(yuefen_position, "YueFen" + newloction).transform.localPosition.x, FindChild(yuefen_position, "YueFen" + newloction).transform.localPosition.y + 19.6f, FindChild(yuefen_position, "YueFen" + newloction).transform.localPosition.z);
        }

        Debug.Log("====广播第一个翻牌玩家翻的牌===station==" + newloction + "====CC.cardIndex========" + CH.cardIndex + "========CC.station======" + CH.station);
    }

    /// <summary>
    /// 翻牌开始翻任家的牌
    /// </summary>
    /// <param name="message"></param>
    public void COMPARE_RESULT(object message)
    {
        YBHTDataClass.COMPARE_RESULT ch = DataParse.AnalysisData<YBHTDataClass.COMPARE_RESULT>(message as byte[]);
        // Stops the pending timeout, refreshes the timer, and disables every card-back collider
        // (index 0, CommonCard_back itself, is skipped) so no further flips can be clicked.
        StopCoroutine("delayfanpaichaoshi");
        EnableTimer();
        Transform[] cardback_t = CommonCard_back.GetComponentsInChildren<Transform>();
        for (int i_f = 1; i_f < cardback_t.Length; i_f++)
        {
            cardback_t[i_f].gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        int newsti1;
        int newsti2;
        // Orders the locations so newsti1 is the one not yet shown and newsti2 the first flip; for
        // example, FirstFanpaistation 3, location1 3 and location2 5 give newsti1 6 and newsti2 4.
        if (FirstFanpaistation == ch.location1)
        {
            newsti1 = Convert.ToInt32(ch.location2) + 1;
            newsti2 = Convert.ToInt32(ch.location1) + 1;
        }
        else
        {
            newsti1 = Convert.ToInt32(ch.location1) + 1;
            newsti2 = Convert.ToInt32(ch.location2) + 1;
        }
        YBHTCard card_manager1;
        YBHTCard card_manager2;
        // Cards are ordered the same way: card_manager1 is the first flipped card and
        // card_manager2 the other one.
        if (FirstFanpaicardindex == ch.cardIndex1)
        {
            card_manager1 = new YBHTCard(ch.cardIndex1);
            card_manager2 = new YBHTCard(ch.cardIndex2);
        }
        else
        {
            card_manager1 = new YBHTCard(ch.cardIndex2);
            card_manager2 = new YBHTCard(ch.cardIndex1);
        }
        Debug.Log("==广播第二个翻牌玩家翻的牌=111=station2=" + newsti1 + "==station1=" + newsti2);

        ZhuangIndex = ch.dealer;
        // A null fanpaizhishi1 means no first-flip marker exists, so both markers are built here.
        // newsti1 and newsti2 are recomputed as location2+1 and location1+1, and the recorded
        // first flip is ignored.
        if (fanpaizhishi1==null)
        {
            newsti1 = Convert.ToInt32(ch.location2) + 1;
            newsti2 = Convert.ToInt32(ch.location1) + 1;
            GameObject ob11 = FindChild(CommonCard_back, newsti2.ToString());
            NGUITools.SetActive(ob11, false);
            fanpaizhishi1 = Instantiate(AssetsLoader.HTRes.prefab["YueFen"]) as GameObject;
            fanpaizhishi1.transform.parent = yuefen_position.transform;
            fanpaizhishi1.transform.localPosition = FindChild(yuefen_position, "YueFen" + newsti2).transform.localPosition;
            fanpaizhishi1.transform.localScale = FindChild(yuefen_position, "YueFen" + newsti2).transform.localScale;
            // In this branch the styling depends only on DeskIndex being 1: the first marker uses
            // YueFen1 unraised and the second YueFen2 raised; any other seat gets the reverse.
            if ((byte)GlobalClass.CurrentPlayer.DeskIndex==1)
            {
                fanpaizhishi1.renderer.sharedMaterial = Instantiate(AssetsLoader.HTRes.materials["YueFen1_" + card_manager1.Suits.ToString()]) as Material;
            }
            else {
                fanpaizhishi1.renderer.sharedMaterial = Instantiate(AssetsLoader.HTRes.materials["YueFen2_" + card_manager1.Suits.ToString()]) as Material;
                fanpaizhishi1.transform.localPosition = new Vector3(FindChild(yuefen_position, "YueFen" + newsti2).transform.localPosition.x, FindChild(yuefen_position, "YueFen" + newsti2).transform.localPosition.y + 19.6f, FindChild(yuefen_position, "YueFen" + newsti2).transform.localPosition.z);
            }

            // Hiding the backs is wrapped so that an exception is only logged and the second
            // marker is still created.
            try
            {
                GameObject ob1 = FindChild(CommonCard_back, newsti1.ToString());
                GameObject ob2 = FindChild(CommonCard_back, newsti2.ToString());
                NGUITools.SetActive(ob1, false);
                NGUITools.SetActive(ob2, false);

            }
            catch (Exception ex)
            {
                Debug.Log("====exexexex====="+ex);

            }
            fanpaizhishi2 = Instantiate(AssetsLoader.HTRes.prefab["YueFen"]) as GameObject;
            fanpaizhishi2.transform.parent = yuefen_position.transform;
            fanpaizhishi2.transform.localPosition = FindChild(yuefen_position, "YueFen" + newsti1).transform.localPosition;
            fanpaizhishi2.transform.localScale = FindChild(yuefen_position, "YueFen" + newsti1).transform.localScale;
            if ((byte)GlobalClass.CurrentPlayer.DeskIndex == 1)
            {
                fanpaizhishi2.renderer.sharedMaterial = Instantiate(AssetsLoader.HTRes.materials["YueFen2_" + card_manager2.Suits.ToString()]) as Material;
                fanpaizhishi2.transform.localPosition = new Vector3(FindChild(yuefen_position, "YueFen" + newsti1).transform.localPosition.x, FindChild(yuefen_position, "YueFen" + newsti1).transform.localPosition.y + 19.6f, FindChild(yuefen_position, "YueFen" + newsti1).transform.localPosition.z);
            }
            else
            {
                fanpaizhishi2.renderer.sharedMaterial = Instantiate(AssetsLoader.HTRes.materials["YueFen1_" + card_manager2.Suits.ToString()]) as Material;
            }
        }
        else
        {
            try
            {
                GameObject ob1 = FindChild(CommonCard_back, newsti1.ToString());
                GameObject ob2 = FindChild(CommonCard_back, newsti2.ToString());
                NGUITools.SetActive(ob1, false);
                NGUITools.SetActive(ob2, false);

            }
            catch (Exception ex) {
                Debug.Log("====exexexex=====" + ex);

            }
            fanpaizhishi2 = Instantiate(AssetsLoader.HTRes.prefab["YueFen"]) as GameObject;
            fanpaizhishi2.transform.parent = yuefen_position.transform;
            fanpaizhishi2.transform.localPosition = FindChild(yuefen_position, "YueFen" + newsti1).transform.localPosition;
            fanpaizhishi2.transform.localScale = FindChild(yuefen_position, "YueFen" + newsti1).transform.localScale;
            // The second marker uses YueFen2 raised 19.6 when ch.playerIndex equals this player's
            // DeskIndex, and YueFen1 unraised otherwise.
            if ((byte)GlobalClass.CurrentPlayer.DeskIndex == ch.playerIndex)
            {
                fanpaizhishi2.renderer.sharedMaterial = Instantiate(AssetsLoader.HTRes.materials["YueFen2_" + card_manager2.Suits.ToString()]) as Material;
                fanpaizhishi2.transform.localPosition = new Vector3(FindChild(yuefen_position, "YueFen" + newsti1).transform.localPosition.x, FindChild(yuefen_position, "YueFen" + newsti1).transform.localPosition.y + 19.6f, FindChild(yuefen_position, "YueFen" + newsti1).transform.localPosition.z);
            }
            else
            {
                fanpaizhishi2.renderer.sharedMaterial = Instantiate(AssetsLoader.HTRes.materials["YueFen1_" + card_manager2.Suits.ToString()]) as Material;
            }
        }

        //庄家才有散的权限
        if ((byte)GlobalClass.CurrentPlayer.DeskIndex == ch.dealer)
        {

            NGUITools.SetActive(Myspui_san, true);
            NGUITools.SetActive(Dmspui_san, false);
            StartCoroutine("delaytimecount", 0);//时间
          
        }
        else
        {
            NGUITools.SetActive(Myspui_san, false);
            NGUITools.SetActive(Dmspui_san, true);
            StartCoroutine("delaytimecount", 1);//时间
        }

        //闲手边滑过去
        XianShouAni(ch.dealer);
    }
}
