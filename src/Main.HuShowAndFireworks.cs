/*
 * Handles the end-of-hand visuals of the mahjong table: it reveals the other three players' hands
 * from a comma-separated tile string, turns those hands face up, shows a tiered firework effect
 * with a looping sound, and tears scene objects down on a disconnect or a room change. Tile text
 * that is blank or shorter than 100 characters is replaced by the shared requestother field, and
 * HuPaiShow parses it into four 14-byte seat blocks. The fire effect lives in Firewall and
 * FireObject, which Firework creates and DestoryFire or LostConnectDeal remove. The ZPSnd sound
 * object is created by ZaPaiSopund and scheduled for removal by DesZaPaiSound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Main : GameParent
{
    /// <summary>
    /// Starts a 20-second countdown at a fixed scene position with the time line hidden, and
    /// showTime decides whether the remaining time is shown. When the countdown runs out, the help
    /// is closed, KickUserTip is set to 2, and the handler removes itself so it fires only once per
    /// start.
    /// </summary>
    private void SetTimeOutTimer(bool showTime)
    {
        TimeCount.GetComponent<Countdowntimer>().BeginToCount(new Vector3(-7.17f, 12.3f, -34.5f));
        TimeCount.GetComponent<Countdowntimer>().ShowTimeLine = false;
        TimeCount.GetComponent<Countdowntimer>().WaitTime = 20f;
        TimeCount.GetComponent<Countdowntimer>().ShowTime = showTime;
        TimeCount.GetComponent<Countdowntimer>().OnTimeStop = delegate()
        {
            this.CloseHelp();
            GlobalClass.KickUserTip = 2;
            TimeCount.GetComponent<Countdowntimer>().OnTimeStop = null;
        };
    }
    /// <summary>
    /// Sends a request to turn off trustee mode for the current player's seat. If the player is in
    /// the ting state or PiaoTingIngType is not -1, it returns without hiding the button or sending
    /// anything.
    /// </summary>
    private void CancelTuoGuangHelp()
    {
        if (IsTingPaiIng || PiaoTingIngType != -1) return;
        TuoGuangButton.SetActive(false);
        MessageStruct.TrusteeAction tuoguanAction;
        tuoguanAction = new MessageStruct.TrusteeAction();
        tuoguanAction.station = (short)(int)GlobalClass.CurrentPlayer.DeskIndex;
        tuoguanAction.trustee = 0;//取消托管
        SendData(tuoguanAction, 301,55);
    }
    /// <summary>
    /// After the delay, goes through the current, left, right and opposite players in turn. For
    /// each, it re-enables the light keyed by "lights_" plus the seat direction as an int, then
    /// calls RecoverColor with that seat's desk index and direction.
    /// </summary>
    IEnumerator RecoverNormalColor(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        if (!PlayerLights["lights_" + ((int)GlobalClass.CurrentPlayer.DeskDirection)].active)
        {
            PlayerLights["lights_" + ((int)GlobalClass.CurrentPlayer.DeskDirection)].active = true;
        }
        RecoverColor((int)GlobalClass.CurrentPlayer.DeskIndex, GlobalClass.CurrentPlayer.DeskDirection, true, true);
        if (!PlayerLights["lights_" + ((int)LeftPlayer.DeskDirection)].active)
        {
            PlayerLights["lights_" + ((int)LeftPlayer.DeskDirection)].active = true;
        }
        RecoverColor((int)LeftPlayer.DeskIndex, LeftPlayer.DeskDirection, true, true);
        if (!PlayerLights["lights_" + ((int)RightPlayer.DeskDirection)].active)
        {
            PlayerLights["lights_" + ((int)RightPlayer.DeskDirection)].active = true;
        }
        RecoverColor((int)RightPlayer.DeskIndex, RightPlayer.DeskDirection, true, true);
        if (!PlayerLights["lights_" + ((int)DmPlayer.DeskDirection)].active)
        {
            PlayerLights["lights_" + ((int)DmPlayer.DeskDirection)].active = true;
        }
        RecoverColor((int)DmPlayer.DeskIndex, DmPlayer.DeskDirection, true, true);
    }
    /// <summary>
    /// 动画完成后显示胡牌
    /// </summary>
    /// <param name="spList"></param>
    /// <returns></returns>
    IEnumerator IEHuPaiShow(string spList)
    {
        Debug.Log("=IEHuPaiShow==spList==" + spList + "==spList.Length==="
            + spList.Length);
        // A blank or short string (under 100 characters) is treated as not yet arrived. After half
        // a second requestother is used instead, so a value stored there in the meantime is picked
        // up.
        if (spList.Trim() == string.Empty || spList.Length < 100)
        {
            yield return new WaitForSeconds(0.5f);
            spList = requestother;
            Debug.Log("=IEHuPaiShow====spList===" + spList);
        }
        yield return new WaitForSeconds(1f);
        // HuPaiShow is always started with isLiju true and seat 0, so every revealed hand keeps
        // its last tile at the end unless haidigang marks that seat.
        StartCoroutine(HuPaiShow(spList, true, 0));
        Debug.Log("=1111==requestother=" + requestother);
    }

    /// <summary>
    /// 牌局结束后，显示其他玩家的手牌
    /// </summary>
    /// <param name="spArray"></param>
    /// <param name="isLiju"></param>
    /// <param name="wDeskStation"></param>
    IEnumerator HuPaiShow(string spArray, bool isLiju, int wDeskStation)
    {
        // After 1.5 s, parses the tile text into a 56-byte buffer laid out as four 14-byte blocks,
        // one per seat index 0 to 3. Each non-current seat's block becomes a MaJiang list that is
        // ordered and drawn onto that seat's hand objects. wDeskStation is only logged.
        Debug.Log("=222==requestother=" + requestother + "=======spArray======" + spArray +
            "=====spArray.Length=====" + spArray.Length);
        yield return new WaitForSeconds(1.5f);
        Debug.Log("=33333==requestother=" + requestother);
        // Uses the same fallback as IEHuPaiShow, but cuts requestother itself to its first 168
        // characters, so the field stays shortened for anything that reads it later.
        if (spArray.Trim() == string.Empty || spArray.Length < 100)
        {
            // requestother is never null: it starts and is reset as string.Empty.
            if (requestother != null && requestother.Length > 168)
            {
                requestother = requestother.Substring(0, 168);
            }
            spArray = requestother;
            Debug.Log("===HuPaiShow=spArray========" + spArray + "===spArray.Length==="
                + spArray.Length);
            yield return new WaitForSeconds(0.5f);
        }
        string[] spstr = spArray.Split(new char[] { ',' });
        byte[] spArray1 = new byte[56];
        // The loop stops one token short of spstr.Length, so the text is expected to end with a
        // comma whose empty last token is skipped. For example, "5,6," splits into three tokens
        // and only 5 and 6 are converted. Buffer bytes that are not filled stay 0.
        for (int i = 0; i < spstr.Length - 1; i++)
        {
            spArray1[i] = System.Convert.ToByte(spstr[i]);
        }
        Debug.Log("=======spstr.Length======" + spstr.Length);
        // getPlayerDirection maps a seat index to a screen direction. The current player's own
        // seat is skipped, so at most three hands are drawn.
        for (int i = 0; i < 4; i++)
        {
            DeskDircetion dir = getPlayerDirection(i);
            if (dir == DeskDircetion.当前) continue;
            int spCount = 14;
            byte[] tempSp = new byte[spCount];
            //复制
            System.Array.Copy(spArray1, i * spCount, tempSp, 0, spCount);
            List<MaJiang> mjlist = ByteArrayToMjList(tempSp);
            // A seat whose block yields no tiles is left untouched.
            if (mjlist.Count <= 0) continue;
            Debug.Log("======wDeskStation================" + wDeskStation);

            // The last tile is taken out, the rest are sorted, and it is appended again so it
            // stays at the right end. Otherwise the whole hand is sorted.
            if (isLiju && !haidigang[i])//流局后显示手牌
            {
                MaJiang zhuamj = mjlist[mjlist.Count - 1];
                mjlist.Remove(zhuamj);
                mjlist.Sort();
                mjlist.Add(zhuamj);
            }
            else
            {
                mjlist.Sort();
            }
            switch (dir)
            {
                case DeskDircetion.当前:
                    break;
                case DeskDircetion.右边:
                    foreach (MaJiang mj in mjlist)
                    {
                        Debug.Log("====右边==mj.ToInt()======" + mj.ToInt() + "===mjlist.Count="
                            + mjlist.Count + "==RightShouPai.Count)===" + RightShouPai.Count);
                    }
                    // Drawing errors are logged and swallowed, so a failure for one seat does not
                    // stop the remaining seats from being drawn.
                    try
                    {
                        MJCreater.Draw(RightShouPai, mjlist, Texture_MaJiang);
                    }
                    catch (System.Exception ex)
                    {
                        Common.Log(ex.Message);
                    }
                    break;
                case DeskDircetion.对面:
                    foreach (MaJiang mj in mjlist)
                    {
                        Debug.Log("====对面==mj.ToInt()======" + mj.ToInt() + "===mjlist.Count="
                            + mjlist.Count + "==DmShouPai.Count)===" + DmShouPai.Count);
                    }
                    try
                    {
                        MJCreater.Draw(DmShouPai, mjlist, Texture_MaJiang);
                    }
                    catch (System.Exception ex)
                    {
                        Common.Log(ex.Message);
                    }
                    break;
                case DeskDircetion.左边:
                    foreach (MaJiang mj in mjlist)
                    {
                        Debug.Log("====左边==mj.ToInt()======" + mj.ToInt() + "===mjlist.Count="
                            + mjlist.Count + "==LeftShouPai.Count)===" + LeftShouPai.Count);
                    }
                    try
                    {
                        MJCreater.Draw(LeftShouPai, mjlist, Texture_MaJiang);
                    }
                    catch (System.Exception ex)
                    {
                        Common.Log(ex.Message);
                    }
                    break;
            }

        }
    }
    /// <summary>
    /// 显示自己手中的牌
    /// </summary>
    /// <param name="isLiju"></param>
    /// <param name="i"></param>
    /// <param name="mjlist1"></param>
    /// <param name="ShouPai"></param>
    private void MyShow(bool isLiju, int i, List<MaJiang> mjlist1, List<GameObject> ShouPai)
    {
        // Applies the same ordering rule as HuPaiShow to the player's own hand. mjlist1 is sorted
        // in place, so the caller's list is reordered. If isLiju is true, haidigang[i] is not set
        // and the list is empty, indexing Count-1 throws; the catch logs it and nothing is drawn.
        try
        {
            Debug.Log("======mjlist1.Count=======" + mjlist1.Count);

            if (isLiju && !haidigang[i])
            {
                MaJiang zhuamj = mjlist1[mjlist1.Count - 1];
                mjlist1.Remove(zhuamj);
                mjlist1.Sort();
                mjlist1.Add(zhuamj);
            }
            else
            {
                mjlist1.Sort();
            }

            MJCreater.Draw(ShouPai, mjlist1, Texture_MaJiang);
        }
        catch (System.Exception ex)
        {
            Common.Log(ex.Message);
        }
    }

    /// <summary>
    /// After time seconds, turns the left, right and opposite hands face up by giving every tile a
    /// 180° roll in that seat's rotation and a height of 0.7614. index is the winner's seat index,
    /// whose hand is left as is; -1 flips all three hands. The current player's hand is never
    /// changed.
    /// </summary>
    public IEnumerator FanPai(int index, float time)
    {

        yield return new WaitForSeconds(time);
        DeskDircetion hupaipl = DeskDircetion.当前;
        if (index != -1)
        {
            hupaipl = getPlayerDirection(index);
        }
        for (int i = 0; i < 4; i++)
        {
            // The loop casts 0 to 3 straight to DeskDircetion, so it relies on the enum's four
            // values having those numbers.
            DeskDircetion dex = (DeskDircetion)i;
            if (dex == hupaipl && index != -1)
            {
                continue;
            }
            switch (dex)
            {
                case DeskDircetion.当前:
                    break;
                case DeskDircetion.右边:
                    // RightRotation, DmRotation and LeftRotation are shared fields. Setting their
                    // eulerAngles changes the stored value, which each tile then copies.
                    RightRotation.eulerAngles = new Vector3(0, 270, 180);
                    for (int j = 0; j < RightShouPai.Count; j++)
                    {
                        RightShouPai[j].transform.rotation = RightRotation;
                        RightShouPai[j].transform.position = new Vector3(RightShouPai[j].transform.position.x, 0.7614f,
                            RightShouPai[j].transform.position.z);
                    }
                    break;
                case DeskDircetion.对面:
                    DmRotation.eulerAngles = new Vector3(0, 180, 180);
                    for (int j = 0; j < DmShouPai.Count; j++)
                    {
                        DmShouPai[j].transform.rotation = DmRotation;
                        DmShouPai[j].transform.position = new Vector3(DmShouPai[j].transform.position.x, 0.7614f, DmShouPai[j].transform.position.z);
                    }
                    break;
                case DeskDircetion.左边:
                    LeftRotation.eulerAngles = new Vector3(0, 90, 180);
                    for (int j = 0; j < LeftShouPai.Count; j++)
                    {
                        LeftShouPai[j].transform.rotation = LeftRotation;
                        LeftShouPai[j].transform.position = new Vector3(LeftShouPai[j].transform.position.x, 0.7614f,
                            LeftShouPai[j].transform.position.z);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// On a disconnect during a game, collects all tile objects into AllMjInDesk, destroys them and
    /// empties the list. It then removes the YeSeObject tiles and the firework, hides the trustee
    /// button, destroys TuoGuanGO and resets state through ClearData.
    /// </summary>
    protected override void LostConnectDeal()
    {
        AllMjInDesk.AddRange(GetAllMJGameObject());
        AllMjInDesk.ForEach(item =>
        {
            Destroy(item);
        });
        AllMjInDesk.Clear();
        Debug.Log("====游戏中掉线处理=====YeSeObject.Count==="+YeSeObject.Count);
        if (YeSeObject.Count > 0)
        {
            DestroyMj(YeSeObject);
        }
        if (Firewall != null)
        {
            Destroy(Firewall);
        }

        // IsTuoGuanIng is cleared only when the player is not in the ting state and
        // PiaoTingIngType is not -1.
        if (!IsTingPaiIng && PiaoTingIngType != -1)
        {
            IsTuoGuanIng = false;
        }
        TuoGuangButton.SetActive(false);
        if (TuoGuanGO != null)
        {
            Destroy(TuoGuanGO);
        }
        ClearData();
    }
    /// <summary>
    /// 特效
    /// </summary>
    /// <param name="Angang"></param>
    private void Firework(bool Angang)
    {
        // Picks a firework tier of 16, 8 or 4 from three flags: the ting state, exactly one tile
        // left in MyListMajiang (Tail), and being the dealer. These are combined with
        // PiaoTingIngType, where -1 means none, 0, 3 and 4 count as TingQingHu, and 3 alone counts
        // as TingHu. Nothing is shown at quality 0, while a Firewall already exists, or when no
        // tier matches.
        if (ConstString.ShowQuality == 0)
        {
            return;
        }
        if (Firewall != null)
        {
            return;
        }
        bool CurrentPerssonIsZhuang = (int)GlobalClass.CurrentPlayer.DeskIndex == ZhuangJiaIndex;
        bool Tail = MyListMajiang.Count == 1;
        bool TingHuTiao = PiaoTingIngType != -1;
        bool TingQingHu = PiaoTingIngType == 0 ||
                         PiaoTingIngType == 3 ||
                         PiaoTingIngType == 4;
        bool TingHu = PiaoTingIngType == 3;
        int FirwallType = -1;
        // With PiaoTingIngType 3 and no ting, tail or dealer, the bare TingHu term gives 8. Type 0
        // with none of them gives 4 through the bare TingQingHu term. Type 4 as dealer gives 8.
        // Type -1 with ting and dealer gives 4, while type -1 with only dealer matches nothing and
        // returns.
        if ((IsTingPaiIng && CurrentPerssonIsZhuang && TingQingHu)
            || (IsTingPaiIng && TingHu)
            || (Tail && CurrentPerssonIsZhuang && TingQingHu)
            || (Tail && TingHu)
            || (CurrentPerssonIsZhuang && TingHu)
            )
        {
            FirwallType = 16;
        }
        else if ((IsTingPaiIng && CurrentPerssonIsZhuang && TingHuTiao) || (IsTingPaiIng && TingQingHu) || (Tail && CurrentPerssonIsZhuang && TingHuTiao) || (Tail && TingQingHu)
             || (CurrentPerssonIsZhuang && TingQingHu) || TingHu)
        {
            FirwallType = 8;
        }
        else if ((IsTingPaiIng && (TingHuTiao || CurrentPerssonIsZhuang)) || (Tail && (TingHuTiao || CurrentPerssonIsZhuang)) || (CurrentPerssonIsZhuang && TingHuTiao) || TingQingHu)
        {
            FirwallType = 4;
        }
        else return;
        Common.Log("Firework========================>MyListMajiang.Count=" + MyListMajiang.Count + "________fanshu:" + FirwallType);
        // For an angang (concealed kong) no new Firewall is created. If none existed before, the
        // transform and material steps below are skipped.
        if (!Angang)//如果不是暗杠
        {
            Firewall = Instantiate(AssetsLoader.MaJiangRes.spare1["firework"]) as GameObject;
            // The looping fire sound object is created once and kept in FireObject across calls,
            // placed at a fixed position at the background volume.
            if (FireObject == null)
            {
                FireObject = new GameObject("fire");//点燃的背景声音
                FireObject.AddComponent<AudioSource>();
                FireObject.audio.volume = ConstString.Bgvolume;
                FireObject.audio.clip = AssetsLoader.MaJiangRes.spare1["fire"] as AudioClip;
                FireObject.transform.position = new Vector3(0, 66.85f, -34.55f);
                FireObject.audio.loop = true;
                FireObject.audio.Play();
            }
        }
        if (Firewall == null)
        {
            return;
        }

        // The effect is stretched and shifted to match the hand length. Hand sizes of 10, 7, 4 and
        // 1 in MyListMajiang each get their own height scale and x position; any other count keeps
        // the prefab's transform.
        if (MyListMajiang.Count == 10)
        {
            Firewall.transform.localScale = new Vector3(Firewall.transform.localScale.x,
                36,
                Firewall.transform.localScale.z);
            Firewall.transform.position = new Vector3(-11.04162f, Firewall.transform.position.y,
                Firewall.transform.position.z);
        }

        if (MyListMajiang.Count == 7)
        {
            Firewall.transform.localScale = new Vector3(Firewall.transform.localScale.x, 25,
                Firewall.transform.localScale.z);
            Firewall.transform.position = new Vector3(-14.12f, Firewall.transform.position.y,
                Firewall.transform.position.z);
        }
        if (MyListMajiang.Count == 4)
        {

            Firewall.transform.localScale = new Vector3(Firewall.transform.localScale.x, 13,
                Firewall.transform.localScale.z);
            Firewall.transform.position = new Vector3(-17.01251f, Firewall.transform.position.y,
                Firewall.transform.position.z);
        }
        if (MyListMajiang.Count == 1)
        {

            Firewall.transform.localScale = new Vector3(4.717535f,0.5f,
                Firewall.transform.localScale.z);
            Firewall.transform.position = new Vector3(-19.975f, Firewall.transform.position.y,
                Firewall.transform.position.z);
        }

        // The tier only selects the particle material: 4 uses fire1, 8 uses fire2 and 16 uses
        // fire3.
        switch (FirwallType)
        {
            case 4:
                Firewall.GetComponent<ParticleRenderer>().sharedMaterial = AssetsLoader.MaJiangRes.materials["fire1"] as Material;
                break;
            case 8:
                Firewall.GetComponent<ParticleRenderer>().sharedMaterial = AssetsLoader.MaJiangRes.materials["fire2"] as Material;
                break;
            case 16:
                Firewall.GetComponent<ParticleRenderer>().sharedMaterial = AssetsLoader.MaJiangRes.materials["fire3"] as Material;
                break;
        }
    }
    private void DestoryFire()
    {
        // Both branches destroy the firework clone and the fire sound object, looked up by name.
        // The fields are reset to null only when Firewall was set; otherwise FireObject keeps its
        // value.
        if (Firewall != null)
        {
            Destroy(GameObject.Find("firework(Clone)"));
            Firewall = null;
            Destroy(GameObject.Find("fire"));
            FireObject = null;
        }
        else
        {
            Destroy(GameObject.Find("firework(Clone)"));
            Destroy(GameObject.Find("fire"));
        }

    }

    /// <summary>
    /// A call with first true and no existing ZaPaiSnd creates a non-looping AudioSource object
    /// named ZPSnd at half the background volume and plays the clip. Every other call looks ZPSnd
    /// up by name and plays the clip as a one-shot, so it relies on that object already being in
    /// the scene.
    /// </summary>
    private void ZaPaiSopund(bool first)
    {
        if (ZaPaiSnd == null && first)
        {
            ZaPaiSnd = new GameObject("ZPSnd");
            ZaPaiSnd.AddComponent<AudioSource>();
            ZaPaiSnd.audio.volume = ConstString.Bgvolume / 2;
            Debug.Log("==============ZaPaiSnd.audio.volume"
                + ZaPaiSnd.audio.volume);
            ZaPaiSnd.audio.clip = AssetsLoader.MaJiangRes.spare1["zapai1"] as AudioClip;
            ZaPaiSnd.audio.loop = false;
            ZaPaiSnd.audio.Play();
        }
        else
        {
            GameObject.Find("ZPSnd").audio.PlayOneShot(AssetsLoader.MaJiangRes.spare1["zapai1"] as AudioClip);
        }
    }
    /// <summary>
    /// Schedules ZPSnd for destruction 7 seconds later and clears ZaPaiSnd at once. Within those
    /// seconds, a ZaPaiSopund(true) call creates a second object with the same name.
    /// </summary>
    private void DesZaPaiSound(float seconds)
    {
        if (ZaPaiSnd != null)
        {
            Destroy(GameObject.Find("ZPSnd"), 7);
            ZaPaiSnd = null;
        }
        else
        {
            Destroy(GameObject.Find("ZPSnd"), 7);
        }

    }

    /// <summary>
    /// When changing rooms, destroys the hand and runs UserLeave for each occupied seat in the
    /// desk's user list, then clears leave data from the current seat index with 4. It also removes
    /// the left-hand models, re-enables the timer, starts JiXuClearData with no delay and creates a
    /// new Jumping_BG object.
    /// </summary>
    protected override void ChangeRoomClearSence()
    {
        for (int i = 0; i < GlobalClass.CurrenDeskInfo.UserList.Length; i++)
        {
            if (GlobalClass.CurrenDeskInfo.UserList[i] != null)
            {
                this.DestoryHand(i);
                UserLeave(i);
            }
        }
        UserLeaveDataClear((int)GlobalClass.CurrentPlayer.DeskIndex, 4);
        if (LeftHandMan != null)
        {
            Destroy(LeftHandMan);
        }
        if (LeftHandWoman != null)
        {
            Destroy(LeftHandWoman);
        }
        
        EnableTimer();
        StartCoroutine(JiXuClearData(0.0f));
        Jumping_BG = Instantiate(AssetsLoader.MaJiangRes.spare1["Jumping_BG"]) as GameObject;
    }
}
