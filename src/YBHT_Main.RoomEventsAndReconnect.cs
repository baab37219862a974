/*
 * Applies server messages to a two-seat card table and drives the opening flip sequence. Each
 * payload arrives as a byte array and is parsed with DataParse into a message struct before any UI
 * is touched. RecomeInfo rebuilds the board from a reconnect snapshot using the MyShouPai,
 * CommonCard and DMShouPai containers that delay_mysp also repositions after the deal animation.
 * delay_mysp makes the face-down common cards clickable, and FanGgPai matches the clicked back
 * card by name to its face card in CommonCard. It then sends that card's Level and zero-based slot
 * with SendBigSmallCard, either at once or after delayfanpan's wait.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static YbmjDataClass;
using System.Timers;


/// <summary>
/// 功能描述： 游戏主画面类
/// </summary>
public partial class YBHT_Main : GameParent
{
    #region 父类虚方法
    /// <summary>
    /// 父类中抽象方法 响应动行主要逻辑
    /// </summary>
    /// <param name="message">服务器传过来的数据</param>
    public override void UpdateSingleInfo(object message)
    {
        // The base class handles the message first; the table-specific refresh below runs
        // afterwards.
        base.UpdateSingleInfo(message);

        // The payload must be a byte array, since the cast throws on anything else.
        MessageStruct.PlayerList List = DataParse.AnalysisData<MessageStruct.PlayerList>((byte[])message);

        // The update is matched by userId against both the local player and OnePlayer, so a single
        // message can refresh either side of the table.
        if (GlobalClass.CurrentPlayer != null)
        {
            if (GlobalClass.CurrentPlayer.UserID == List.userId)
            {
                UpdateDeskOtherUserInfo(List, GlobalClass.CurrentPlayer);
            }
        }

        if (OnePlayer != null)
        {
            if (OnePlayer.UserID == List.userId)
            {
                UpdateDeskOtherUserInfo(List, OnePlayer);
            }
        }


        // Both wallet labels are redrawn whichever player matched, formatted with thousands
        // separators, so 1234567 shows as 1,234,567.
        UnityEngine.Debug.Log("====第一手撞墙===第一手撞墙===第一手撞墙==第一手撞墙==");
        // Each label is updated only when its player has been set, like the branches above.
        if (GlobalClass.CurrentPlayer != null)
            my_coin.GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.WalletMoney.ToString("N0");
        if (OnePlayer != null)
            DM_coin.GetComponent<UILabel>().text = OnePlayer.WalletMoney.ToString("N0");
    }

    public override void KickUserResult(object message)
    {
        UnityEngine.Debug.Log("踢人结果");
        MessageStruct.KickPlayerResult List = DataParse.AnalysisData<MessageStruct.KickPlayerResult>((byte[])message);
        UnityEngine.Debug.Log(List.bResult);

        // Only results whose bResult equals 2 are queued, and the raw message is stored rather
        // than the parsed struct; base processing still runs for every result.
        if (List.bResult == 2)
        {
            UserKickList.Add(message);
        }
        base.KickUserResult(message);
    }

    #endregion
    #region 自定义方法
    /// <summary>
    /// Status 0 only re-shows the ready button, while any other status rebuilds both hands, the
    /// seats and the common cards from the snapshot.
    /// </summary>
    public void RecomeInfo(object message)
    {
        //断线重连的状态 0为准备阶段 1为分牌阶段 2为摸牌阶段 3为出牌阶段 4为结果阶段
        //庄家的位置
        //当前出牌的位置（下一出牌的位置）
        //公牌信息
        //返回按照 手牌区 弃牌区的顺序发送  还有我方的手牌
        YBHTDataClass.ReconnectInfo msg = DataParse.AnalysisData<YBHTDataClass.ReconnectInfo>((byte[])message);
        UnityEngine.Debug.Log("=====断线重连状态===gamestatus=" + msg.gamestatus + "=DMshoupaicount==" + msg.DMshoupaicount + "=myDdeskIndex="
            + msg.myDdeskIndex + "=outCardIndex=" + msg.outCardIndex + "=GGCardString=" + msg.GGCardString + "=handCardString=" + msg.handCardString
            + "=MYPoint=" + msg.MYPoint + "=DMPoint=" + msg.DMPoint + "=MYGoCount=" + msg.MYGoCount + "=DMGoCpunt=" + msg.DMGoCpunt);
        // Go counts and points are converted to int before display, so each label shows a plain
        // whole number.
        GoPoint_lable_my.GetComponent<UILabel>().text = Convert.ToInt32(msg.MYGoCount).ToString();
        GoPoint_lable_DM.GetComponent<UILabel>().text = Convert.ToInt32(msg.DMGoCpunt).ToString();

        Point_lable_DM.GetComponent<UILabel>().text = Convert.ToInt32(msg.DMPoint).ToString();
        Point_lable_my.GetComponent<UILabel>().text = Convert.ToInt32(msg.MYPoint).ToString();

        int status = msg.gamestatus;
        int myindex = msg.myDdeskIndex;
        // The reconnect flag is cleared before the rebuild starts, so it stays cleared even if a
        // later step throws.
        GlobalClass.IsReconnect = false;

        if (msg.gamestatus == 0)
        {
            NGUITools.SetActive(Btn_Ready, true);
        }
        else
        {
            NGUITools.SetActive(CenterPaiDui, true);
            NGUITools.SetActive(DMShouPai, true);
            // GetComponentsInChildren returns DMShouPai's own Transform at index 0, so the loop
            // starts at 1. Entries past DMshoupaicount are hidden; a count of 7 keeps entries 1 to
            // 7 visible.
            Transform[] arraydm = DMShouPai.GetComponentsInChildren<Transform>();
            for (int i = 1; i < arraydm.Length; i++)
            {
                if (i > msg.DMshoupaicount)
                {
                    NGUITools.SetActive(arraydm[i].gameObject, false);
                }
            }
            //手牌区 
            MyShouPai.transform.localPosition = new Vector3(0f, 0f, 0f);
            //公牌区
            CommonCard.transform.localPosition = new Vector3(0f, 0f, 0f);

            //me
            GlobalClass.CurrentPlayer.DeskIndex = (DeskPosition)(myindex);
            AddUserInfo(GlobalClass.CurrentPlayer);



            // With two seats, the loop adds only the user at the seat other than myindex; myindex
            // 1 adds UserList[0] after the local player.
            ClientDeskInfo myRoom = GlobalClass.RoomDeskList[GlobalClass.Src_DeskNum];

            for (int i = 0; i < 2; i++)
            {
                if (i == myindex) continue;
                else
                {
                    if (i == 0)
                        AddUserInfo(myRoom.UserList[0]);
                    else if (i == 1)
                        AddUserInfo(myRoom.UserList[1]);
                }
            }

            char[] tempStrArray = new char[1] { '|' };
            // The string is stripped of NUL padding and whitespace before being split on '|'.
            string[] Valuearray = new string(msg.GGCardString.ToCharArray()).Trim('\0').Trim().Split(tempStrArray);
            //公牌
            Transform[] arrayGGP = CommonCard.GetComponentsInChildren<Transform>();
            for (int i = 1; i < arrayGGP.Length; i++)
            {
                // The children are renamed by index so that FindChild can pair a back card with
                // the face card of the same name.
                arrayGGP[i].name = i.ToString();//将父物体下的子物体名称重命名 1-24
            }
            // Card placement runs as a coroutine with no delay, so it starts in the same frame.
            StartCoroutine(SortCommCardPosionReconnect(Valuearray, 0f));




            // The array holds up to ten parsed cards for the hand slots.
            YBHTCard[] array = new YBHTCard[10];
            GameObject objParent = GameObject.Find("MyShouPai");
            Transform[] arrayChild = MyShouPai.GetComponentsInChildren<Transform>();
            List<byte> CardList = new List<byte>();

            char[] tempStrArray2 = { ';' };
            // The string ends with a ';', so the last split element is empty and skipped:
            // "3;17;25;" splits into four parts and yields three cards.
            string[] sArray = msg.handCardString.Split(tempStrArray2);
            for (int i = 0; i < sArray.Length - 1; i++)
            {
                CardList.Add(Convert.ToByte(sArray[i]));
            }
            for (int i = 1; i < arrayChild.Length; i++)
            {
                // Each slot gets its own instantiated copy of the material, so drawing one card
                // does not alter the shared asset.
                arrayChild[i].gameObject.renderer.sharedMaterial = UnityEngine.Object.Instantiate(AssetsLoader.HTRes.materials["Center_card9"]) as Material;
                arrayChild[i].renderer.enabled = true;
                // sArray.Length - 1 equals the card count, so with three cards, slots 4 and above
                // are destroyed.
                if (i > (sArray.Length - 1))
                {
                    UnityEngine.Debug.Log("========child[i].name======" + arrayChild[i].gameObject.name);
                    NGUITools.Destroy(arrayChild[i].gameObject);
                }
            }
            for (int i = 0; i < CardList.Count; i++)
            {
                array[i] = new YBHTCard(CardList[i]);
            }
            //加入到管理类中
            ShouPaiObject.Clear();
            // The manager map is cleared first, so repeated reconnects do not leave a stale entry
            // for the current position.
            ShouPaiObject.Add(YBHTDeskDircetion.当前位置, MyShouPai);

            // The children are fetched again after the surplus slots were destroyed, so slot i
            // receives array[i - 1] because index 0 is the container itself.
            Transform[] arrayChildchild = MyShouPai.GetComponentsInChildren<Transform>();
            for (int i = 1; i < arrayChildchild.Length; i++)
            {
                arrayChildchild[i].GetComponent<CardDataValue>().Data = array[i - 1];
                arrayChildchild[i].GetComponent<CardDataValue>().bShouPai = true;
                //更新牌面显示
                YBHTCardStructure.DrawBigCard(arrayChildchild[i].gameObject, array[i - 1], false);
            }

        }
    }//==============断线重连情况=========
    public void RecomeFail(object message)
    {
        UnityEngine.Debug.Log("断线重连失败");
        // A failed reconnect leaves the table through ProcessQuit rather than trying to restore
        // any state.
        ProcessQuit(ref ShowExitDiag, "HuaTuRoom", false);
    }
    public override void UserEnterRoom(object message)
    {
        UnityEngine.Debug.Log("玩家进入消息");
        base.UserEnterRoom(message);

    }//玩家道具
    public override void UserProp(object message)
    {
        UnityEngine.Debug.Log("用户道具");
        UserPropInfo msg = DataParse.AnalysisData<UserPropInfo>((byte[])message); ;
        char[] CharArr = new char[1] { '\0' };
        // propInfo is trimmed of NUL padding before its length is checked.
        string propInfoNoNull = new string(msg.propInfo).Trim(CharArr);
        if (propInfoNoNull.Length > 0)
        {
        }
    }//============玩家道具==========
    public override void UserCut(object message)
    {
        UnityEngine.Debug.Log("玩家断线消息");

    }
    //托管按键触发
    void TuoGUan_Event(GameObject go)
    {
        // Each press flips the auto-play state. Turning it on shows the indicator, notifies the
        // server and hides hint renderers mycardTip1 to mycardTip10. A hint that cannot be found
        // is logged, and the remaining hints are still processed.
        IsTuoGuan = IsTuoGuan ? false : true;
        if (IsTuoGuan)
        {
            NGUITools.SetActive(Myspui_tuoguan, true);
            NGUITools.SetActive(tuoguantext, true);
            SendTuoGuan();
            for (int i = 1; i < 11; i++)
            {
                try
                {
                    FindChild(MyShouPaiTip, "mycardTip" + i).renderer.enabled = false;
                }
                catch (System.Exception ex)
                {
                    UnityEngine.Debug.Log("===托管=ex=ex==ex=ex=" + ex);
                }
            }
        }
        else
        {
            NGUITools.SetActive(Myspui_tuoguan, false);
            NGUITools.SetActive(tuoguantext, false);
            SendCancelTuoGuan();
        }
    }
    //准备按键触发
    void Read_Event(GameObject go)
    {
        UnityEngine.Debug.Log("=======sendready==========");
        // The pressed button hides itself, so ready can be sent only once per press.
        NGUITools.SetActive(go, false);
        NGUITools.SetActive(CenterPaiDui, true);
        SendReady();
    }
    //发牌动画
    private IEnumerator delay_mysp(byte zhuangjia, byte gamecount)
    {
        // Later rounds (gamecount above 0) wait 3.5 s and remove fapai2, while the first round
        // waits 3 s and removes fapai1.
        if (gamecount > 0)
        {
            yield return new WaitForSeconds(3.5F);
            NGUITools.Destroy(fapai2);
        }
        else
        {
            yield return new WaitForSeconds(3f);
            NGUITools.Destroy(fapai1);
        }
        MyShouPai.transform.localPosition = new Vector3(0f, 0f, 0f);//手牌区 
        CommonCard.transform.localPosition = new Vector3(0f, 0f, 0f);//公牌区
        DMShouPai.transform.localPosition = new Vector3(0f, 0f, 0f);//对家手牌区
        NGUITools.SetActive(DMShouPai, true);
        NGUITools.SetActive(CommonCard_back, true);
        CommonCard_back.transform.localPosition = new Vector3(0f, 0f, -1f);
        // The face-down common cards are renamed 1, 2, … to match CommonCard and wired to FanGgPai
        // with their colliders on.
        Transform[] child = CommonCard_back.GetComponentsInChildren<Transform>();
        for (int i = 1; i < child.Length; i++)
        {
            child[i].name = (i).ToString();
            child[i].gameObject.GetComponent<BoxCollider>().enabled = true;
            UIEventListener.Get(child[i].gameObject).onClick = FanGgPai;
        }

        // In later rounds the face-down layer is hidden again, so card flipping happens only in
        // the first round.
        if (gamecount > 0)
        {
            UnityEngine.Debug.Log("=======Game Start!==44444444=");
            NGUITools.SetActive(CommonCard_back, false);
            UnityEngine.Debug.Log("============111111111111111========zhuangjia====" + zhuangjia + "======(byte)GlobalClass.CurrentPlayer.DeskIndex====" + (byte)GlobalClass.CurrentPlayer.DeskIndex);
            // A zhuangjia value of 255 skips both turn branches, but the table refresh below is
            // still requested.
            if (zhuangjia != 255)
            {
                // The seat matching zhuangjia starts the countdown with 0 and shows hints after
                // 1.2 s; the other seat starts it with 1.
                if ((byte)GlobalClass.CurrentPlayer.DeskIndex == zhuangjia)
                {
                    NGUITools.SetActive(xianshou_my, true);
                    NGUITools.SetActive(MyShouPaiTip, true);
                    NGUITools.SetActive(Myspui_san, true);
                    NGUITools.SetActive(Dmspui_san, false);
                    StartCoroutine("delaytimecount", 0);
                    yield return new WaitForSeconds(1.2f);
                    ShouPaiTiShi(true);
                }
                else
                {
                    NGUITools.SetActive(xianshou_DM, true);
                    NGUITools.SetActive(Myspui_san, false);
                    NGUITools.SetActive(Dmspui_san, true);
                    StartCoroutine("delaytimecount", 1);
                }
            }
            SendRefreshTableCard_Second();

        }
    }
    //翻公共牌事件
    private void FanGgPai(GameObject go)
    {
        UnityEngine.Debug.Log("===FanGgPai==go.name===11111111===" + go.name);
        // The clicked card is hidden and every collider is disabled, so only one common card can
        // be flipped per deal.
        NGUITools.SetActive(go, false);
        Transform[] childhh = CommonCard_back.GetComponentsInChildren<Transform>();
        for (int i = 1; i < childhh.Length; i++)
        {
            childhh[i].gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        GameObject ob = FindChild(CommonCard, go.name);

        //开局比大小
        byte card = Convert.ToByte(ob.GetComponent<CardDataValue>().Data.Level);
        // A Level of 0 defers the send to delayfanpan; any other Level is sent immediately. The
        // slot is the name minus one, so card "5" is sent as 4.
        if (card == 0)
        {
            StartCoroutine(delayfanpan(go));
        }
        else
        {
            UnityEngine.Debug.Log("===开局比大小====ob.name==" + ob.name + "=====ob.GetComponent<CardDataValue>().Data.Level=====" + ob.GetComponent<CardDataValue>().Data.Level);
            for (int i = 0; i < fpggp.Count; i++)
            {
                UnityEngine.Debug.Log("======开局比大小111=fpggp[" + i + "]====" + fpggp[i]);
            }

            SendBigSmallCard(card, Convert.ToByte(Convert.ToInt32(go.name) - 1));
        }
    }
    private IEnumerator delayfanpan(GameObject go)
    {
        //开局比大小 发消息必须等本地翻明牌
        yield return new WaitForSeconds(0.5F);
        // Level is read again after GET_COMPARE_CARD_INFO instead of reusing the 0 that caused the
        // delay, and that fresh value is sent.
        GET_COMPARE_CARD_INFO();
        GameObject ob = FindChild(CommonCard, go.name);
        byte card = Convert.ToByte(ob.GetComponent<CardDataValue>().Data.Level);
        for (int i = 0; i < fpggp.Count - 1; i++)
        {
            UnityEngine.Debug.Log("======开局比大小=222fpggp[" + i + "]====" + fpggp[i]);
        }
        SendBigSmallCard(card, Convert.ToByte(Convert.ToInt32(go.name) - 1));
        UnityEngine.Debug.Log("===FanGgPai==go.name====22222222222==" + go.name + "====2222222222==card====" + card);
    }
    #endregion
}
