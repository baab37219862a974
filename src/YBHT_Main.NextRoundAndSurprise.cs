/*
 * Handles the end of a round and the server's sound-event messages for YBHT_Main. LIUJU and
 * THIRD_SURPRISE decode a byte message, place a result popup under the object named Camera and
 * play a clip. The popup's Button is what calls NextClear and destroys the popup, so the table
 * reset waits for the player. SURPRISE_MUSIC raises the local or opposing zhuangqiang counter and
 * plays a clip, and NextClear later sets those counters and icons back. Clip choice follows
 * setHuaTusound (0 plain key, 1 the "_labi" key, 2 silence), and for one effect isOpenSound;
 * NextClear also stops coroutines, which cancels any pending delaysound.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public partial class YBHT_Main : GameParent {

    /// <summary>
    /// Returns the table to its between-rounds state and ends in GameStatus.Waiting. It rebuilds
    /// the card containers, hides or removes captured-card sprites, clears round lists and counters
    /// and shows Btn_Ready. It is reached from the Button on the LiuJu and ZhuangQiang popups.
    /// </summary>
    public void NextClear() {
        EnableTimer();
        // Stopping coroutines here cancels anything still pending from the last round, such as a
        // delaysound waiting to play its second clip, so it cannot sound after the reset.
        StopAllCoroutines();

        // The three containers are destroyed and rebuilt from their prefabs rather than emptied
        // child by child, and each field is nulled so nothing keeps the old object.
        NGUITools.Destroy(CommonCard);
        CommonCard = null;
        NGUITools.Destroy(MyShouPai);
        MyShouPai = null;
        NGUITools.Destroy(DMShouPai);
        DMShouPai = null;

        // Each new container is parented to the object named Camera with unit scale; CommonCard
        // sits at local z 12 and both hand containers at z 11.
        CommonCard = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["CommonCard"] as GameObject);
        CommonCard.name = "CommonCard";
        CommonCard.transform.parent = GameObject.Find("Camera").transform;
        CommonCard.transform.localPosition = new Vector3(0f, 0f, 12f);
        CommonCard.transform.localScale = new Vector3(1f, 1f, 1f);

        MyShouPai = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["MyShouPai"] as GameObject);
        MyShouPai.name = "MyShouPai";
        MyShouPai.transform.parent = GameObject.Find("Camera").transform;
        MyShouPai.transform.localPosition = new Vector3(0f, 0f, 11f);
        MyShouPai.transform.localScale = new Vector3(1f, 1f, 1f);

        DMShouPai = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["DMShouPai"] as GameObject);
        DMShouPai.name = "DMShouPai";
        DMShouPai.transform.parent = GameObject.Find("Camera").transform;
        DMShouPai.transform.localPosition = new Vector3(0f, 0f, 11f);
        DMShouPai.transform.localScale = new Vector3(1f, 1f, 1f);

        // Slot names start at 1, so i < 11 covers slots 1 to 10; the four groups hold 10, 9, 5 and
        // 24 slots. Only the renderer is turned off, so the slot objects stay in place for reuse.
        for (int i = 1; i < 11; i++) {
            FindChild(MyChiCard_di, "MyChiCard_di" + i).renderer.enabled = false;
        }
        for (int i = 1; i < 10; i++) {
            FindChild(MyChiCard_gen, "MyChiCard_gen" + i).renderer.enabled = false;
        }
        for (int i = 1; i < 6; i++) {
            FindChild(MyChiCard_guang, "MyChiCard_guang" + i).renderer.enabled = false;
        }
        for (int i = 1; i < 25; i++) {
            FindChild(MyChiCard_pi, "MyChiCard_pi" + i).renderer.enabled = false;
        }


        // The opposing side's groups use the same slot counts as the local side.
        for (int i = 1; i < 11; i++) {
            FindChild(DMChiCard_di, "DMChiCard_di" + i).renderer.enabled = false;
        }
        for (int i = 1; i < 10; i++) {
            FindChild(DMChiCard_gen, "DMChiCard_gen" + i).renderer.enabled = false;
        }
        for (int i = 1; i < 6; i++) {
            FindChild(DMChiCard_guang, "DMChiCard_guang" + i).renderer.enabled = false;
        }
        for (int i = 1; i < 25; i++) {
            FindChild(DMChiCard_pi, "DMChiCard_pi" + i).renderer.enabled = false;
        }

        // GetComponentsInChildren also returns the parent's own Transform, which is why the three
        // loops below start at index 1.
        Transform[] compochild = CommonCard_position.GetComponentsInChildren<Transform>();
        Transform[] dmpichild = DMChiCard_pi.GetComponentsInChildren<Transform>();
        Transform[] mypichild = MyChiCard_pi.GetComponentsInChildren<Transform>();
        // This pass runs after the named slots were hidden, so only children whose renderer is
        // still on are destroyed. Those are card objects added during the round, while the
        // pre-placed pi slots survive because their renderers were just turned off.
        for (int i = 1; i < compochild.Length; i++) {
            if (compochild[i].gameObject.renderer.enabled) {
                Debug.Log("==stop=stop=stop=stop=stop==compochild.Length===" + compochild[i].gameObject.name);
                NGUITools.Destroy(compochild[i].gameObject);

            }
        }

        for (int i = 1; i < dmpichild.Length; i++) {
            if (dmpichild[i].gameObject.renderer.enabled) {
                Debug.Log("==stop=stop=stop=stop=stop==dmpichild.Length===" + dmpichild[i].gameObject.name);
                NGUITools.Destroy(dmpichild[i].gameObject);

            }
        }

        for (int i = 1; i < mypichild.Length; i++) {
            if (mypichild[i].gameObject.renderer.enabled) {
                Debug.Log("==stop=stop=stop=stop=stop==dmpichild.Length===" + mypichild[i].gameObject.name);
                NGUITools.Destroy(mypichild[i].gameObject);

            }
        }

        // Round-only indicators are hidden; the mission label and the double marker are only
        // switched off when they are currently active.
        NGUITools.SetActive(MY_pi_count, false);
        NGUITools.SetActive(DM_pi_count, false);
        NGUITools.SetActive(OtherShowGOStop, false);
        NGUITools.SetActive(Myspui_san, false);
        NGUITools.SetActive(MyShouPaiTip, false);
        if (missionNUM_Label.activeInHierarchy) {
            NGUITools.SetActive(missionNUM_Label, false);
        }
        if (missiondouble.activeInHierarchy) {
            NGUITools.SetActive(missiondouble, false);
        }


        // Showing Btn_Ready is what lets the player start the next round.
        NGUITools.SetActive(Btn_Ready, true);

        // Round data is reset: GgpList gets a fresh 12-entry array, the card and object lists are
        // emptied and the deal references are dropped.
        GgpList = new string[12];
        isHuang_MY = false;
        isHuang_DM = false;
        isHuang_MY_Suits = 0;
        isHuang_DM_Suits = 0;
        GongGongPaiList.Clear();
        GonggiongPaiObject.Clear();
        PiPaiObject.Clear();
        ShouPaiObject.Clear();
        zongtonglist.Clear();
        fapai = null;
        fapai1 = null;
        fapai2 = null;
        GGP = null;
        fpggp.Clear();
        fpggp = null;
        yaohuangcount_my = 0;
        yaohuangcount_DM = 0;
        if (misCardlsit != null)
        {
            misCardlsit.Clear();
        }
        if (ZongTong != null && ZongTong.activeInHierarchy) {
            NGUITools.Destroy(ZongTong);
        }
        if (ZongT != null && ZongT.activeInHierarchy) {
            NGUITools.Destroy(ZongT);
        }
        if (xianshou_DM.activeInHierarchy) {
            NGUITools.SetActive(xianshou_DM, false);
        }
        if (xianshou_my.activeInHierarchy) {
            NGUITools.SetActive(xianshou_my, false);
        }
        NGUITools.SetActive(Myspui_tuoguan, false);
        NGUITools.SetActive(tuoguantext, false);
        NGUITools.SetActive(miscompleticon1, false);
        NGUITools.SetActive(miscompleticon2, false);
        NGUITools.SetActive(miscompleticon3, false);
        NGUITools.SetActive(miscompleticon4, false);
        // Entries of missioncard's hierarchy are switched on, except the last entry of the array,
        // before the container itself is hidden, so they show again when missioncard is next
        // activated.
        Transform[] missionchild = missioncard.GetComponentsInChildren<Transform>();
        for (int j = 0; j < missionchild.Length-1; j++) {
            NGUITools.SetActive(missionchild[j].gameObject, true);
        }
        NGUITools.SetActive(missioncard, false);
        // Puts the mission label back at its starting local position.
        missionNUM_Label.transform.localPosition = new Vector3(-16.5f, -4.8f, -2.8999f);
        GoPoint_lable_my.GetComponent<UILabel>().text = string.Empty;
        GoPoint_lable_DM.GetComponent<UILabel>().text = string.Empty;
        Point_lable_my.GetComponent<UILabel>().text = string.Empty;
        Point_lable_DM.GetComponent<UILabel>().text = string.Empty;
        // Both zhuangqiang counters go to 0 and their icons back to zhuangqiang2; SURPRISE_MUSIC
        // is what switches an icon to zhuangqiang1 and raises the count.
        zhuangqiangmycount = 0;
        zhuangqiangdmcount = 0;
        FindChild(zhuangtaiqu_my, "zhuangqiang_icon").GetComponent<UISprite>().spriteName = "zhuangqiang2";
        FindChild(zhuangtaiqu_my, "zhuangqiang_lable").GetComponent<UILabel>().text = zhuangqiangmycount.ToString();
        FindChild(zhuangtaiqu_DM, "zhuangqiang_icon").GetComponent<UISprite>().spriteName = "zhuangqiang2";
        FindChild(zhuangtaiqu_DM, "zhuangqiang_lable").GetComponent<UILabel>().text = zhuangqiangdmcount.ToString();
        // The yaohuang counters get the same treatment, with their shake icons set to yaohuang2
        // and their labels to 0.
        yaohuangcount_my = 0;
        yaohuangcount_DM = 0;
        FindChild(shake_my, "shake_icon").GetComponent<UISprite>().spriteName = "yaohuang2";
        FindChild(shake_my, "shake_lable").GetComponent<UILabel>().text = yaohuangcount_my.ToString();
        FindChild(shake_DM, "shake_icon").GetComponent<UISprite>().spriteName = "yaohuang2";
        FindChild(shake_DM, "shake_lable").GetComponent<UILabel>().text = yaohuangcount_DM.ToString();
        // The remaining per-round flags and point tallies are cleared, including both IsTuoGuan
        // flags, before the status drops to Waiting.
        chaoshicount = 0;
        chaoshicountDM = 0;
        discardStatusd = 0;
        discardDMStatusd = 0;
        gendiguangpoint_DM = 0;
        gendiguangpoint_my = 0;
        genpoint_my = 0;
        genpoint_DM = 0;
        IsTuoGuan = false;
        IsDMTuoguan = false;
        ishuangchaoshi = false;
        isfirstchi = false;
        this.gameStatus = GameStatus.Waiting;
        
    }




    /// <summary>
    /// Handles a LIUJU message by decoding the bytes, showing the LiuJu popup and playing the
    /// matching clips. The table reset is deferred to the popup's Button.
    /// </summary>
    public void LIUJU(object message) {
        YBHTDataClass.LIUJU liuju = DataParse.AnalysisData<YBHTDataClass.LIUJU>((byte[])message);
        Debug.Log("=流局=zhuangqiangplayeronce1="+liuju.zhuangqiangplayeronce1+"=zhuangqiangplayeronce2="+liuju.zhuangqiangplayeronce2+"=zhuangqiangplayertwice1="+liuju.zhuangqiangplayertwice1+"=zhuangqiangplayertwice2="+liuju.zhuangqiangplayertwice2+"=zhuangqiangpoint="+liuju.zhuangqiangpoint);
        LiuJu = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["LiuJu"] as GameObject);
        LiuJu.name = "LiuJu";
        LiuJu.transform.parent = GameObject.Find("Camera").transform;
        // The click handler runs NextClear first and then destroys the popup, because NextClear
        // itself does not touch LiuJu.
        UIEventListener.Get(FindChild(LiuJu, "Button")).onClick = delegate(GameObject go) {
            NextClear();
            NGUITools.Destroy(LiuJu);
        };
        // setHuaTusound 0 selects the plain key, 1 the "_labi" variant and 2 clears the clip. Any
        // other value leaves whatever clip was assigned before.
        if (setHuaTusound == 0) {
            Sound.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["NAGARI"] as AudioClip;
        }
        if (setHuaTusound == 1) {
            Sound.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["NAGARI_labi"] as AudioClip;
        }
        if (setHuaTusound == 2) {
            Sound.GetComponent<UIPlaySound>().audioClip = null;
        }
        Sound.GetComponent<UIPlaySound>().Play();
        // The separate effect channel follows isOpenSound: 0 assigns the liuju clip and 1 clears
        // it before Play.
        if (isOpenSound == 0)
        {
            Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["liuju"] as AudioClip;
        }
        if (isOpenSound == 1)
        {
            Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
        }
        Sound_Texiao.GetComponent<UIPlaySound>().Play();
    }
    /// <summary>
    /// Handles a SURPRISE_MUSIC message. The side that playerIndex names gets its zhuangqiang
    /// counter raised, a clip chosen by zhuangqiangmark and its icon set to zhuangqiang1. Clips go
    /// straight to Sound's AudioSource rather than through UIPlaySound.
    /// </summary>
    public void SURPRISE_MUSIC(object message) {
         YBHTDataClass.SURPRISE_MUSIC SM= DataParse.AnalysisData<YBHTDataClass.SURPRISE_MUSIC>((byte[])message);
         Debug.Log("==撞墙 撞墙====SM.playerIndex=" + SM.playerIndex + "====SM.zhuangqiangmark====" + SM.zhuangqiangmark);
         // The local seat is DeskIndex cast to byte, and any playerIndex that differs from it
         // counts as the opponent.
         if ((byte)GlobalClass.CurrentPlayer.DeskIndex == SM.playerIndex) {

             zhuangqiangmycount = zhuangqiangmycount + 1;
             // zhuangqiangmark 1 and 2 pick the 1ST and 2ND clip families, and any other value
             // falls to the plain PUCK family.
             if (SM.zhuangqiangmark == 1) {
                 if (setHuaTusound == 0) {
                     // The float from Random.Range is truncated to pick a variant. For example,
                     // 1.37 becomes 1, so the key is 1ST_PUCK1.
                     Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["1ST_PUCK" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                 }
                 if (setHuaTusound == 1) {
                     Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["1ST_PUCK" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                 }
                 if (setHuaTusound == 2) {
                     Sound.GetComponent<AudioSource>().clip = null;
                 }
                Sound.GetComponent<AudioSource>().Play();
             } else if (SM.zhuangqiangmark == 2) {
                 if (setHuaTusound == 0) {
                     Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["2ND_PUCK" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                 }
                 if (setHuaTusound == 1) {
                     Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["2ND_PUCK" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                 }
                 if (setHuaTusound == 2) {
                     Sound.GetComponent<AudioSource>().clip = null;
                 }
                 Sound.GetComponent<AudioSource>().Play();
             } else {
                 if (setHuaTusound == 0) {
                     Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["PUCK" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                 }
                 if (setHuaTusound == 1) {
                     Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["PUCK" + (int)UnityEngine.Random.Range(0f, 3f) + "_labi"] as AudioClip;
                 }
                 if (setHuaTusound == 2) {
                     Sound.GetComponent<AudioSource>().clip = null;
                 }
                 Sound.GetComponent<AudioSource>().Play();
             }
             // The icon and label are updated after the sound, from the counter raised at the top
             // of this branch.
             FindChild(zhuangtaiqu_my, "zhuangqiang_icon").GetComponent<UISprite>().spriteName = "zhuangqiang1";
             FindChild(zhuangtaiqu_my, "zhuangqiang_lable").GetComponent<UILabel>().text = this.zhuangqiangmycount.ToString();
         } else {
             // The opponent branch has the same structure but uses the OPP_ prefixed keys.
             zhuangqiangdmcount = zhuangqiangdmcount + 1;
             if (SM.zhuangqiangmark == 1) {
                 if (setHuaTusound == 0) {
                     Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_1ST_PUCK" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                 }
                 if (setHuaTusound == 1) {
                     Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_1ST_PUCK" + (int)UnityEngine.Random.Range(0f, 3f) + "_labi"] as AudioClip;
                 }
                 if (setHuaTusound == 2) {
                     Sound.GetComponent<AudioSource>().clip = null;
                 }
                 Sound.GetComponent<AudioSource>().Play();
             } else if (SM.zhuangqiangmark == 2) {
                 if (setHuaTusound == 0) {
                     Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_2ND_PUCK" + (int)UnityEngine.Random.Range(0f, 2f)] as AudioClip;
                 }
                 if (setHuaTusound == 1) {
                     Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_2ND_PUCK" + (int)UnityEngine.Random.Range(0f, 3f) + "_labi"] as AudioClip;
                 }
                 if (setHuaTusound == 2) {
                     Sound.GetComponent<AudioSource>().clip = null;
                 }
                 Sound.GetComponent<AudioSource>().Play();
             } else {
                 if (setHuaTusound == 0) {
                     Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_PUCK" + (int)UnityEngine.Random.Range(0f, 3f)] as AudioClip;
                 }
                 if (setHuaTusound == 1) {
                     Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["OPP_PUCK" + (int)UnityEngine.Random.Range(0f, 2f) + "_labi"] as AudioClip;
                 }
                 if (setHuaTusound == 2) {
                     Sound.GetComponent<AudioSource>().clip = null;
                 }
                 Sound.GetComponent<AudioSource>().Play();
             }
                FindChild(zhuangtaiqu_DM, "zhuangqiang_icon").GetComponent<UISprite>().spriteName = "zhuangqiang1";
                FindChild(zhuangtaiqu_DM, "zhuangqiang_lable").GetComponent<UILabel>().text = zhuangqiangdmcount.ToString();
         }
    }

    /// <summary>
    /// Handles a THIRD_SURPRISE message by showing the ZhuangQiang popup, whose Button resets the
    /// table through NextClear. It plays a win clip when playindex is the local seat and a lose
    /// clip otherwise.
    /// </summary>
    public void THIRD_SURPRISE(object message) {
        YBHTDataClass.THIRD_SURPRISE th = DataParse.AnalysisData<YBHTDataClass.THIRD_SURPRISE>((byte[])message);
        Debug.Log("==三次撞墙====playindex=" + th.playindex);
        ZhuangQiang = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["ZhuangQiang"] as GameObject);
        ZhuangQiang.name = "ZhuangQiang";
        ZhuangQiang.transform.parent = GameObject.Find("Camera").transform;
        UIEventListener.Get(FindChild(ZhuangQiang, "Button")).onClick = delegate(GameObject go) {
            NextClear();
            NGUITools.Destroy(ZhuangQiang);
        };
        // This is the same seat test as in SURPRISE_MUSIC, comparing the DeskIndex byte to
        // playindex.
        if ((byte)GlobalClass.CurrentPlayer.DeskIndex == th.playindex) {
            if (setHuaTusound == 0) {
                // The truncated Random.Range result is appended to the key, so Range(0f, 7f)
                // returning 4.8 selects THREEPUCKWIN_NORMAL4.
                Sound.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["THREEPUCKWIN_NORMAL" + (int)UnityEngine.Random.Range(0f, 7f)] as AudioClip;
            }
            if (setHuaTusound == 1) {
                Sound.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["THREEPUCKWIN_NORMAL" + (int)UnityEngine.Random.Range(0f, 8f) + "_labi"] as AudioClip;
            }
            if (setHuaTusound == 2) {
                Sound.GetComponent<UIPlaySound>().audioClip = null;
            }
            Sound.GetComponent<UIPlaySound>().Play();
        } else {
            if (setHuaTusound == 0) {
                Sound.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["THREEPUCKLOSE_NORMAL" + (int)UnityEngine.Random.Range(0f, 6f)] as AudioClip;
            }
            if (setHuaTusound == 1) {
                Sound.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["THREEPUCKLOSE_NORMAL" + (int)UnityEngine.Random.Range(0f, 5f) + "_labi"] as AudioClip;
            }
            if (setHuaTusound == 2) {
                Sound.GetComponent<UIPlaySound>().audioClip = null;
            }
            Sound.GetComponent<UIPlaySound>().Play();
        }
    }


    /// <summary>
    /// Coroutine that plays clip2 after a delay, but only when the two clip names differ somewhere
    /// other than their last character. StopAllCoroutines in NextClear cancels it while it is
    /// waiting.
    /// </summary>
    private IEnumerator delaysound(AudioClip clip1, AudioClip clip2)
    {
        Debug.Log("==声音标志22====声音标志22===声音标志22====声音标志22=声音标志22=clip1.name==" + clip1.name + "==clip2.name==" + clip2.name +"=clip1.length=="+clip1.length);
        // Dropping the last character compares clip families while ignoring the variant digit. For
        // example, PUCK0 and PUCK1 both trim to PUCK, so nothing more plays, while 1ST_PUCK0 and
        // PUCK1 differ.
        if (clip1.name.Substring(0, clip1.name.Length - 1) != clip2.name.Substring(0, clip2.name.Length - 1))
        {
            // The wait equals clip1's length, so clip2 starts on Sound's AudioSource that many
            // seconds after the coroutine begins.
            yield return new WaitForSeconds(clip1.length);
            Sound.GetComponent<AudioSource>().clip = clip2;
            Sound.GetComponent<AudioSource>().Play();
        }
    }
}
