/*
 * Handles server messages for a card-game table and sends the player's requests back. Each public
 * handler casts its message to a byte array and parses it with DataParse.AnalysisData into a
 * YBHTDataClass struct. It then updates NGUI objects, the shared countdown timer and state flags.
 * Several handlers defer their visible work through coroutines: delayzongt calls zongtong,
 * HT_MISSION starts delaycheckmiscard, and the lucky-card handlers start spcelani or
 * DelayDrawCommonCard. The handlers share state such as the ZongTong and ZongT prefab instances,
 * the misCardlsit list that HT_MISSION fills and delaycheckmiscard reads one second later, and the
 * IsTuoGuan flag that TRUSTEESHIP sets and SendMyOutCard checks. The private helpers at the end
 * build request structs and pass them to SendData with fixed numeric arguments.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class YBHT_Main : GameParent
{
    /// <summary>
    /// Records the suit of the announced card and shows the ZongTong prompt under the camera. It
    /// runs a 7-second countdown and wires two buttons that answer through SENDPRESIDENT. If the
    /// countdown ends first, the prompt is removed and the hand cards become clickable again.
    /// </summary>
    public void PRESIDENT_CONFIRM(System.Object message)
    {
        YBHTDataClass.PRESIDENT_CONFIRM  playerEnter = DataParse.AnalysisData<YBHTDataClass.PRESIDENT_CONFIRM>((byte[])message);
        Debug.Log("==总统确认===cardIndex==" + playerEnter.cardIndex);
        // Only the Suits of a YBHTCard built from cardIndex is kept, and zongtonglist grows by one
        // entry per message.
        zongtonglist.Add(new YBHTCard(playerEnter.cardIndex).Suits);

        // The instance is stored in the ZongTong field so that both button handlers and the
        // timeout delegate destroy the same object. The parent is looked up by the name "Camera"
        // on each call.
        ZongTong = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["ZongTong"] as GameObject);
        ZongTong.name = "ZongTong";
        ZongTong.transform.parent =  GameObject.Find("Camera").transform;
        Debug.Log("==总统确认===1111111111111====");
        // The countdown component is shared with other phases, so its index, wait time and
        // OnTimeStop callback are all reassigned here before this prompt uses it.
        EnableTimer();
        TimeCount.GetComponent<HTCountdowntimer>().index = 0;
        TimeCount.GetComponent<HTCountdowntimer>().BeginToCount();
        TimeCount.GetComponent<HTCountdowntimer>().WaitTime = 7.0f;
	    // On expiry the delegate removes the prompt and restores colliders and click and hover
	    // handlers on the hand cards. It then sets OnTimeStop to null, so a later stop of the same
	    // shared timer does not run this code again.
	    TimeCount.GetComponent<HTCountdowntimer>().OnTimeStop = delegate() {
	        Debug.Log("=//总统确认======//时间到响应事件====//时间到响应事件===//时间到响应事件111=");
	        NGUITools.Destroy(ZongTong);
	        Debug.Log("=//总统确认======//时间到响应事件====//时间到响应事件===//时间到响应事件222=");
			Transform[] Mycards = MyShouPai.GetComponentsInChildren <Transform>();
			// The loop starts at 1 because GetComponentsInChildren<Transform> returns MyShouPai's
			// own transform first; only the active children after it are the cards. Each card
			// needs a BoxCollider for the enable step to work.
			for (int i = 1; i < Mycards.Length ; i++)
			{
				Mycards[i].gameObject.GetComponent<BoxCollider>().enabled = true;
				UIEventListener.Get(Mycards[i].gameObject).onClick = SelectShouPai;
			    UIEventListener.Get(Mycards[i].gameObject).onHover = HoverShouPai;
			}
	        TimeCount.GetComponent<HTCountdowntimer>().OnTimeStop = null;
		}; 
        Debug.Log("==总统确认===222222222222====");
        // Button1 answers 1 and Button2 answers 0, and both destroy the prompt before sending.
        // Neither handler touches the timer, so OnTimeStop still runs when the countdown ends.
        UIEventListener.Get(FindChild(ZongTong, "Button1")).onClick = delegate(GameObject go1)
            {
                NGUITools.Destroy(ZongTong);
                SENDPRESIDENT(1);
            };
        UIEventListener.Get(FindChild(ZongTong, "Button2")).onClick = (GameObject go2) =>
            {
                NGUITools.Destroy(ZongTong);
                SENDPRESIDENT(0);
            };
        Debug.Log("==总统确认===333333333====");
        // The fapai1 and fapai2 objects are destroyed only if present, so a confirm that arrives
        // without them does not fail here.
        if (fapai1 != null)
        {
            NGUITools.Destroy(fapai1);
        }
        if (fapai2 != null)
        {
            NGUITools.Destroy(fapai2);
        }
        Debug.Log("==总统确认===44444444444====");
    }

    /// <summary>
    /// Shows the ZongT prefab under the camera, then hands the seat index and amount to delayzongt,
    /// which later replaces ZongT with the settlement panel.
    /// </summary>
    public void PRESIDENT(System.Object message)
    {
        YBHTDataClass.PRESIDENT playerEnter = DataParse.AnalysisData<YBHTDataClass.PRESIDENT>((byte[])message);
        Debug.Log("==总统====playindex=" + playerEnter.playindex + "=handCardString==" + playerEnter.handCardString + "===PE.money====" + playerEnter.money);
        ZongT = (GameObject)Instantiate(AssetsLoader.HTRes.prefab["ZongT"] as GameObject);
        ZongT.name = "ZongT";
        ZongT.transform.parent = GameObject.Find("Camera").transform;
        if (playerEnter.handCardString == string.Empty)
        {
            // delayzongt waits 1.5 seconds, so ZongT stays on screen for that long before zongtong
            // removes it.
            StartCoroutine(delayzongt(playerEnter.playindex, playerEnter.money));
        }
        else
        {
            StartCoroutine(delayzongt(playerEnter.playindex, playerEnter.money));
        }
    }

    /// <summary>
    /// Waits 1.5 seconds of scaled game time and then runs zongtong with the same seat and amount.
    /// </summary>
    private IEnumerator delayzongt(byte playindex, int money)
    {
        yield return new WaitForSeconds(1.5f);
        zongtong(playindex, money);
    }

    /// <summary>
    /// Opens the settlement panel JieSuan. It shows the win panel to the player whose seat matches
    /// playindex and the loss panel to everyone else. Only the total label gets text: for example,
    /// money 300 shows "+300" to the winner and "-300" to the others. The sign comes from the
    /// branch, so a negative money value would show two signs on the loss panel.
    /// </summary>
    private void zongtong(byte playindex, int money)
    {
        NGUITools.SetActive(JieSuan, true); 
        // ZongT is destroyed only while it is active in the hierarchy; if it or a parent is
        // inactive, it is left in place.
        if (ZongT.activeInHierarchy)
        {
            NGUITools.Destroy(ZongT);
        }

        // The local desk index is cast to byte to compare with playindex, so only the low 8 bits
        // of DeskIndex take part in the match.
        if ((byte)GlobalClass.CurrentPlayer.DeskIndex == playindex)
        {
            NGUITools.SetActive(WinItem, true);
            NGUITools.SetActive(LostItem, false);
            GameObject lbqding = FindChild(WinItem, "Button");
            // This result carries only a total, so the score, multiplier, coin and per-item labels
            // are set to empty. Text left on these labels from an earlier round is then not shown
            // next to the new total.
            FindChild(WinItem, "fenshu").GetComponent<UILabel>().text = string.Empty;  
            FindChild(WinItem, "beishu").GetComponent<UILabel>().text = string.Empty;
            FindChild(WinItem, "jiesuanjinbilabel").GetComponent<UILabel>().text = string.Empty;
            FindChild(WinItem, "zongshu").GetComponent<UILabel>().text = "+" + money.ToString();
            // Each item label is reached in two steps, first the WinItemN container and then its
            // WinItemLabelN child.
            FindChild(FindChild(WinItem, "WinItem1"), "WinItemLabel1").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(WinItem, "WinItem2"), "WinItemLabel2").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(WinItem, "WinItem3"), "WinItemLabel3").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(WinItem, "WinItem4"), "WinItemLabel4").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(WinItem, "WinItem5"), "WinItemLabel5").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(WinItem, "WinItem6"), "WinItemLabel6").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(WinItem, "WinItem7"), "WinItemLabel7").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(WinItem, "WinItem8"), "WinItemLabel8").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(WinItem, "WinItem9"), "WinItemLabel9").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(WinItem, "WinItem10"), "WinItemLabel10").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(WinItem, "WinItem11"), "WinItemLabel11").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(WinItem, "WinItem12"), "WinItemLabel12").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(WinItem, "WinItem13"), "WinItemLabel13").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(WinItem, "WinItem14"), "WinItemLabel14").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(WinItem, "WinItem15"), "WinItemLabel15").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(WinItem, "WinItem16"), "WinItemLabel16").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(WinItem, "WinItem17"), "WinItemLabel17").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(WinItem, "WinItem19"), "WinItemLabel19").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(WinItem, "WinItem20"), "WinItemLabel20").GetComponent<UILabel>().text = string.Empty;
            // Assigning onClick with = replaces any earlier handler on this button, so repeated
            // rounds do not stack handlers. The click closes the panels and calls NextClear.
            UIEventListener.Get(lbqding).onClick = delegate(GameObject aa)
            {
                NGUITools.SetActive(JieSuan, false);
                NGUITools.SetActive(WinItem, false);
                NextClear();
            };
        }
        else
        {
            // Loss branch: the same blanking as the win branch, on the LostItem hierarchy.
            NGUITools.SetActive(LostItem, true);
            NGUITools.SetActive(WinItem, false);
            GameObject lbqding = FindChild(LostItem, "Button");
            FindChild(LostItem, "fenshu").GetComponent<UILabel>().text = string.Empty;  
            FindChild(LostItem, "beishu").GetComponent<UILabel>().text = string.Empty;
            FindChild(LostItem, "jiesuanjinbilabel").GetComponent<UILabel>().text = string.Empty;
            FindChild(LostItem, "zongshu").GetComponent<UILabel>().text = "-" + money.ToString();
            FindChild(FindChild(LostItem, "LostItem1"), "LostItemLabel1").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(LostItem, "LostItem2"), "LostItemLabel2").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(LostItem, "LostItem3"), "LostItemLabel3").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(LostItem, "LostItem4"), "LostItemLabel4").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(LostItem, "LostItem5"), "LostItemLabel5").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(LostItem, "LostItem6"), "LostItemLabel6").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(LostItem, "LostItem7"), "LostItemLabel7").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(LostItem, "LostItem8"), "LostItemLabel8").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(LostItem, "LostItem9"), "LostItemLabel9").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(LostItem, "LostItem10"), "LostItemLabel10").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(LostItem, "LostItem11"), "LostItemLabel11").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(LostItem, "LostItem12"), "LostItemLabel12").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(LostItem, "LostItem13"), "LostItemLabel13").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(LostItem, "LostItem14"), "LostItemLabel14").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(LostItem, "LostItem15"), "LostItemLabel15").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(LostItem, "LostItem16"), "LostItemLabel16").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(LostItem, "LostItem17"), "LostItemLabel17").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(LostItem, "LostItem19"), "LostItemLabel19").GetComponent<UILabel>().text = string.Empty;
            FindChild(FindChild(LostItem, "LostItem20"), "LostItemLabel20").GetComponent<UILabel>().text = string.Empty;
            // The loss panel's button runs the same close sequence as the win button, including
            // NextClear.
            UIEventListener.Get(lbqding).onClick = delegate(GameObject aa)
            {
                NGUITools.SetActive(JieSuan, false);
                NGUITools.SetActive(WinItem, false);
                NextClear();
        
            };
        }
        // EnableTimer runs after either branch, once the panel is set up.
        EnableTimer();
    }

    /// <summary>
    /// Schedules the lucky-card animation through spcelani for one or two cards. For example, with
    /// GameCount 0, card 1 starts after 2.0 s and card 2 after 2.1 s, a 0.1 s gap. In later games
    /// both start after 1.0 s. The last argument is false for the first card and true for the
    /// second.
    /// </summary>
    public void TABLE_LUCKY_CARD(System.Object message)
    {
        YBHTDataClass.TABLE_LUCKY_DRAW_CARD playerEnter = DataParse.AnalysisData<YBHTDataClass.TABLE_LUCKY_DRAW_CARD>((byte[])message);
        Debug.Log("TABLE_LUCKY_CARD====cardIndex1=>:" + playerEnter.cardIndex1 + "=cardLocation1=" + playerEnter.cardLocation1 + "=cardIndex2=" + playerEnter.cardIndex2 + "=cardLocation2=" + playerEnter.cardLocation2);
        if (GameCount > 0)
        {
            StartCoroutine(spcelani(1.0f, playerEnter.cardIndex1, playerEnter.cardLocation1, false));
        }
        else
        {
            StartCoroutine(spcelani(2.0f, playerEnter.cardIndex1, playerEnter.cardLocation1, false));
        }

        // A cardIndex2 of 0 means no second card; cardLocation2 is then ignored.
        if (playerEnter.cardIndex2 != (byte)0)
        {
            if (GameCount > 0)
            {
                StartCoroutine(spcelani(1.0f, playerEnter.cardIndex2, playerEnter.cardLocation2, true));
            }
            else
            {
                StartCoroutine(spcelani(2.1f, playerEnter.cardIndex2, playerEnter.cardLocation2, true));
            }
        }
    }

    /// <summary>
    /// Waits 1.6 seconds and then calls ShouPaiTiShi(true).
    /// </summary>
    private IEnumerator delayshoupaitishi()
    {
        yield return new WaitForSeconds(1.6f);
        ShouPaiTiShi(true);
    }
    /// <summary>
    /// Draw variant of the lucky-card message, parsed with the same layout. Both cards use 1.1s, or
    /// 2.1s before the first game (GameCount of 0), so the two DelayDrawCommonCard coroutines start together.
    /// </summary>
    public void TABLE_LUCKY_DRAW_CARD(System.Object message)
    {
        YBHTDataClass.TABLE_LUCKY_DRAW_CARD playerEnter = DataParse.AnalysisData<YBHTDataClass.TABLE_LUCKY_DRAW_CARD>((byte[])message);
        Debug.Log("TABLE_LUCKY_CARD====cardIndex1=>:" + playerEnter.cardIndex1 + "=cardLocation1=" + playerEnter.cardLocation1 + "=cardIndex2=" + playerEnter.cardIndex2 + "=cardLocation2=" + playerEnter.cardLocation2);
        if (GameCount > 0)
        {
            // DelayDrawCommonCard takes the location first and the card index second, the reverse
            // of the spcelani argument order above.
            StartCoroutine(DelayDrawCommonCard(1.1f, playerEnter.cardLocation1, playerEnter.cardIndex1));
        }
        else
        {
            StartCoroutine(DelayDrawCommonCard(2.1f, playerEnter.cardLocation1, playerEnter.cardIndex1));
        }
       
        // As in TABLE_LUCKY_CARD, a zero second index skips the second draw entirely.
        if (playerEnter.cardIndex2 != (byte)0)
        {
            if (GameCount > 0)
            {
                StartCoroutine(DelayDrawCommonCard(1.1f, playerEnter.cardLocation2, playerEnter.cardIndex2));
            }
            else
            {
                StartCoroutine(DelayDrawCommonCard(2.1f, playerEnter.cardLocation2, playerEnter.cardIndex2));
            }
        }
    }

    /// <summary>
    /// Parses the mission text into card values (misCardlsit) and multipliers (MCardlist) and picks
    /// a layout from the number of multipliers. Entries are separated by ';' and fields within an
    /// entry by ':'. Even fields are comma-separated card bytes; odd fields are one multiplier
    /// byte. For example, "3,15,27:2;" yields cards [3,15,27] and multipliers [2], which gives the
    /// three-card layout with "X2".
    /// </summary>
    public void HT_MISSION(System.Object message)
    {
        YBHTDataClass.HT_MISSION MS = DataParse.AnalysisData<YBHTDataClass.HT_MISSION>((byte[])message);
        Debug.Log("====任务===MISSION==MISSION=MISSION=111=" + MS.MissiondString + "=========MS.MissiondString.Length)====" + MS.MissiondString.Length);
        NGUITools.SetActive(missioncard, true);
        Dictionary<int, string> SPdic = new Dictionary<int, string>();
        List<byte> MCardlist = new List<byte>();
        // A fresh list is assigned on each message, so delaycheckmiscard only sees this mission's
        // cards.
        misCardlsit = new List<byte>();
        // The copy is trimmed of NUL characters and then whitespace before splitting, so padding
        // on the received text does not reach Convert.ToByte.
        string[] m = new string(MS.MissiondString.ToCharArray()).Trim('\0').Trim().Split(';');

        // A first entry of at most two characters is treated as a whole-round multiplier instead
        // of a card list.
        if (m[0].Length > 2)
        {
            string[] SP;
            // The loop stops before the last split piece, which is the empty piece after a
            // trailing ';'. An entry without a trailing ';' is therefore not parsed.
            for (int i = 0; i < m.Length - 1; i++)
            {
                SP = m[i].Split(':');
                // SPdic keys restart at 0 for every entry, so the dictionary is cleared first;
                // otherwise Add would throw on the repeated key.
                SPdic.Clear();
                for (int j = 0; j < SP.Length; j++)
                {
                    SPdic.Add(j, SP[j]);
                    if (j == 0 || j % 2 == 0)
                    {
                        string[] car = SPdic[j].Split(',');
                        for (int k = 0; k < car.Length; k++)
                        {
                            // Convert.ToByte throws on text that is not a number in 0 to 255,
                            // which aborts the handler before any layout is shown.
                            misCardlsit.Add(Convert.ToByte(car[k]));
                        }
                    }
                    else
                    {
                        MCardlist.Add(Convert.ToByte(SPdic[j].Trim()));
                    }
                }
            }
            // The completion check is started only for card missions, after misCardlsit is fully
            // filled.
            StartCoroutine(delaycheckmiscard());
        }
        else
        {
            NGUITools.SetActive(missiondouble, true);
            // The label shows the first character of the untrimmed MissiondString; for example,
            // "2" gives a label ending in "X2". An empty MissiondString makes Substring throw.
            missiondouble.GetComponent<UILabel>().text = "本局输赢全部X" + MS.MissiondString.Substring(0, 1);
            NGUITools.SetActive(missioncard, false);
        }

        // The layout is chosen by the number of multipliers: 1 uses one shared label over three or
        // four cards, 2 uses two labels, and 4 uses one label per card. Other counts, including
        // the 0 of the whole-round case, leave the card layout as it was.
        if (MCardlist.Count == 1)
        {
            if (misCardlsit.Count == 3)
            {
                NGUITools.SetActive(missionNUM_Label, true);
                NGUITools.SetActive(missioncard4, false);
                NGUITools.SetActive(mission_bg4, false);
                NGUITools.SetActive(missionNUM_Label1, false);
                NGUITools.SetActive(missionNUM_Label2, false);
                NGUITools.SetActive(missionNUM_Label3, false);
                NGUITools.SetActive(missionNUM_Label4, false);
                NGUITools.SetActive(missionNUM_Label5, false);
                NGUITools.SetActive(missionNUM_Label6, false);
                // The three-card layout moves the shared label to a fixed local position and hides
                // the fourth card and its background.
                missionNUM_Label.transform.localPosition = new Vector3(-43.0f, -4.8f, -2.8999f);
                missioncard1.GetComponent<CardDataValue>().Data = new YBHTCard(misCardlsit[0]);
                missioncard2.GetComponent<CardDataValue>().Data = new YBHTCard(misCardlsit[1]);
                missioncard3.GetComponent<CardDataValue>().Data = new YBHTCard(misCardlsit[2]);
                YBHTCardStructure.DrawBigCard(missioncard1, missioncard1.GetComponent<CardDataValue>().Data);
                YBHTCardStructure.DrawBigCard(missioncard2, missioncard2.GetComponent<CardDataValue>().Data);
                YBHTCardStructure.DrawBigCard(missioncard3, missioncard3.GetComponent<CardDataValue>().Data);
            }
            if (misCardlsit.Count == 4)
            {
                NGUITools.SetActive(missionNUM_Label, true);
                NGUITools.SetActive(missioncard4, true);
                NGUITools.SetActive(mission_bg4, true);
                NGUITools.SetActive(missionNUM_Label1, false);
                NGUITools.SetActive(missionNUM_Label2, false);
                NGUITools.SetActive(missionNUM_Label3, false);
                NGUITools.SetActive(missionNUM_Label4, false);
                NGUITools.SetActive(missionNUM_Label5, false);
                NGUITools.SetActive(missionNUM_Label6, false);
                missioncard1.GetComponent<CardDataValue>().Data = new YBHTCard(misCardlsit[0]);
                missioncard2.GetComponent<CardDataValue>().Data = new YBHTCard(misCardlsit[1]);
                missioncard3.GetComponent<CardDataValue>().Data = new YBHTCard(misCardlsit[2]);
                missioncard4.GetComponent<CardDataValue>().Data = new YBHTCard(misCardlsit[3]);
                YBHTCardStructure.DrawBigCard(missioncard1, missioncard1.GetComponent<CardDataValue>().Data);
                YBHTCardStructure.DrawBigCard(missioncard2, missioncard2.GetComponent<CardDataValue>().Data);
                YBHTCardStructure.DrawBigCard(missioncard3, missioncard3.GetComponent<CardDataValue>().Data);
                YBHTCardStructure.DrawBigCard(missioncard4, missioncard4.GetComponent<CardDataValue>().Data);
            }


            // With one multiplier and a card count other than 3 or 4, only this label text
            // changes.
            missionNUM_Label.GetComponent<UILabel>().text = "X" + MCardlist[0];
        }
        else if (MCardlist.Count == 2)
        {
            NGUITools.SetActive(missionNUM_Label1, false);
            NGUITools.SetActive(missionNUM_Label2, false);
            NGUITools.SetActive(missionNUM_Label3, false);
            NGUITools.SetActive(missionNUM_Label4, false);
            NGUITools.SetActive(missionNUM_Label, false);

            NGUITools.SetActive(mission_bg4, true);
            NGUITools.SetActive(missionNUM_Label5, true);
            NGUITools.SetActive(missionNUM_Label6, true);
            NGUITools.SetActive(missioncard1, true);
            NGUITools.SetActive(missioncard2, true);
            NGUITools.SetActive(missioncard3, true);
            NGUITools.SetActive(missioncard4, true);
            // Cards are placed in reverse, and at least four card values are needed. For example,
            // "1,2:3;4,5:6;" gives cards [1,2,4,5]; missioncard1 shows 5 and missioncard4 shows 1,
            // with labels "X3" and "X6".
            missioncard1.GetComponent<CardDataValue>().Data = new YBHTCard(misCardlsit[3]);
            missioncard2.GetComponent<CardDataValue>().Data = new YBHTCard(misCardlsit[2]);
            missioncard3.GetComponent<CardDataValue>().Data = new YBHTCard(misCardlsit[1]);
            missioncard4.GetComponent<CardDataValue>().Data = new YBHTCard(misCardlsit[0]);
            YBHTCardStructure.DrawBigCard(missioncard1, missioncard1.GetComponent<CardDataValue>().Data);
            YBHTCardStructure.DrawBigCard(missioncard2, missioncard2.GetComponent<CardDataValue>().Data);
            YBHTCardStructure.DrawBigCard(missioncard3, missioncard3.GetComponent<CardDataValue>().Data);
            YBHTCardStructure.DrawBigCard(missioncard4, missioncard4.GetComponent<CardDataValue>().Data);

            missionNUM_Label5.GetComponent<UILabel>().text = "X" + MCardlist[0];
            missionNUM_Label6.GetComponent<UILabel>().text = "X" + MCardlist[1];



        }
        else if (MCardlist.Count == 4)
        {
            // Four multipliers switch on one label per card, and missioncardN shows
            // misCardlsit[N-1].
            NGUITools.SetActive(missionNUM_Label1, true);
            NGUITools.SetActive(missionNUM_Label2, true);
            NGUITools.SetActive(missionNUM_Label3, true);
            NGUITools.SetActive(missionNUM_Label4, true);
            NGUITools.SetActive(mission_bg4, true);
            NGUITools.SetActive(missionNUM_Label, false);
            NGUITools.SetActive(missionNUM_Label5, false);
            NGUITools.SetActive(missionNUM_Label6, false);
            NGUITools.SetActive(missioncard1, true);
            NGUITools.SetActive(missioncard2, true);
            NGUITools.SetActive(missioncard3, true);
            NGUITools.SetActive(missioncard4, true);
            missioncard1.GetComponent<CardDataValue>().Data = new YBHTCard(misCardlsit[0]);
            missioncard2.GetComponent<CardDataValue>().Data = new YBHTCard(misCardlsit[1]);
            missioncard3.GetComponent<CardDataValue>().Data = new YBHTCard(misCardlsit[2]);
            missioncard4.GetComponent<CardDataValue>().Data = new YBHTCard(misCardlsit[3]);
            YBHTCardStructure.DrawBigCard(missioncard1, missioncard1.GetComponent<CardDataValue>().Data);
            YBHTCardStructure.DrawBigCard(missioncard2, missioncard2.GetComponent<CardDataValue>().Data);
            YBHTCardStructure.DrawBigCard(missioncard3, missioncard3.GetComponent<CardDataValue>().Data);
            YBHTCardStructure.DrawBigCard(missioncard4, missioncard4.GetComponent<CardDataValue>().Data);

            missionNUM_Label1.GetComponent<UILabel>().text = "X" + MCardlist[0];
            missionNUM_Label2.GetComponent<UILabel>().text = "X" + MCardlist[1];
            missionNUM_Label3.GetComponent<UILabel>().text = "X" + MCardlist[2];
            missionNUM_Label4.GetComponent<UILabel>().text = "X" + MCardlist[3];
            Debug.Log("======1 zhangpai===yigerenwu======");
        }
        // isOpenSound 0 sets the mission clip and 1 clears it; any other value keeps the previous
        // clip. Play is called in every case.
        if (isOpenSound == 0)
        {
            Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["missioncard_show"] as AudioClip;
        }
        if (isOpenSound == 1)
        {
            Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
        }
        Sound_Texiao.GetComponent<UIPlaySound>().Play();
    }

    /// <summary>
    /// After one second, marks each mission card that checkmymissioncard or checkDMmissioncard
    /// accepts. It finds the slot whose drawn card Level equals the value, so the reversed
    /// two-multiplier layout still marks the right slot. Only slots 1 to 4 have icons.
    /// </summary>
    private IEnumerator delaycheckmiscard()
    {
        yield return new WaitForSeconds(1f);
        if (misCardlsit != null)
        {
            Quaternion quaternion = Quaternion.identity;
            for (int j = 0; j < misCardlsit.Count; j++)
            {
                if (checkmymissioncard(Convert.ToInt32(misCardlsit[j])))
                {
                    // The local-player mark is green and rotated 315 degrees about Z.
                    quaternion.eulerAngles = new Vector3(0, 0, 315);

                    for (int k = 0; k < misCardlsit.Count; k++)
                    {
                        if (FindChild(Mission, "missioncard" + (k + 1)).GetComponent<CardDataValue>().Data.Level == Convert.ToInt32(misCardlsit[j]))
                        {

                            if (k == 0)
                            {
                                NGUITools.SetActive(miscompleticon1, true);
                                miscompleticon1.GetComponent<UISprite>().color = new Color(0f / 255f, 255f / 255f, 76f / 255f, 1.0f);
                                miscompleticon1.transform.localRotation = quaternion;
                            }
                            if (k == 1)
                            {
                                NGUITools.SetActive(miscompleticon2, true);
                                miscompleticon2.GetComponent<UISprite>().color = new Color(0f / 255f, 255f / 255f, 76f / 255f, 1.0f);
                                miscompleticon2.transform.localRotation = quaternion;
                            }
                            if (k == 2)
                            {
                                NGUITools.SetActive(miscompleticon3, true);
                                miscompleticon3.GetComponent<UISprite>().color = new Color(0f / 255f, 255f / 255f, 76f / 255f, 1.0f);
                                miscompleticon3.transform.localRotation = quaternion;
                            }
                            if (k == 3)
                            {
                                NGUITools.SetActive(miscompleticon4, true);
                                miscompleticon4.GetComponent<UISprite>().color = new Color(0f / 255f, 255f / 255f, 76f / 255f, 1.0f);
                                miscompleticon4.transform.localRotation = quaternion;
                            }
                        }
                    }
                }
                // This check runs after the first one, so a card that passes both ends with the
                // blue mark rotated 135 degrees.
                if (checkDMmissioncard(Convert.ToInt32(misCardlsit[j])))
                {
                    for (int k = 0; k < misCardlsit.Count; k++)
                    {
                        if (FindChild(Mission, "missioncard" + (k + 1)).GetComponent<CardDataValue>().Data.Level == Convert.ToInt32(misCardlsit[j]))
                        {
                            quaternion.eulerAngles = new Vector3(0, 0, 135);
                            if (k == 0)
                            {
                                NGUITools.SetActive(miscompleticon1, true);
                                miscompleticon1.GetComponent<UISprite>().color = new Color(0f / 255f, 107f / 255f, 255f / 255f, 1.0f);
                                miscompleticon1.transform.localRotation = quaternion;
                            }
                            if (k == 1)
                            {
                                NGUITools.SetActive(miscompleticon2, true);
                                miscompleticon2.GetComponent<UISprite>().color = new Color(0f / 255f, 107f / 255f, 255f / 255f, 1.0f);
                                miscompleticon2.transform.localRotation = quaternion;
                            }
                            if (k == 2)
                            {
                                NGUITools.SetActive(miscompleticon3, true);
                                miscompleticon3.GetComponent<UISprite>().color = new Color(0f / 255f, 107f / 255f, 255f / 255f, 1.0f);
                                miscompleticon3.transform.localRotation = quaternion;
                            }
                            if (k == 3)
                            {
                                NGUITools.SetActive(miscompleticon4, true);
                                miscompleticon4.GetComponent<UISprite>().color = new Color(0f / 255f, 107f / 255f, 255f / 255f, 1.0f);
                                miscompleticon4.transform.localRotation = quaternion;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Marks one seat as server-managed. For the local seat it shows the overlay and text, sets
    /// IsTuoGuan, and hides the renderers of mycardTip1 to mycardTip10. For any other seat it only
    /// sets IsDMTuoguan.
    /// </summary>
    public void TRUSTEESHIP(System.Object message)
    {
        YBHTDataClass.TRUSTEESHIP sk = DataParse.AnalysisData<YBHTDataClass.TRUSTEESHIP>((byte[])message);
        Debug.Log("=======超时托管======SK.playindex===" + sk.playindex);
        if ((byte)GlobalClass.CurrentPlayer.DeskIndex == sk.playindex)
        {
            NGUITools.SetActive(Myspui_tuoguan, true);
            NGUITools.SetActive(tuoguantext, true);
            IsTuoGuan = true;
            // The loop runs i from 1 to 10 inclusive, one pass per tip object.
            for (int i = 1; i < 11; i++)
            {
                FindChild(MyShouPaiTip, "mycardTip" + i).renderer.enabled =false;
            }
        }
        else
        {
            IsDMTuoguan = true;
        }
    }


    /// <summary>
    /// Clears IsTuoGuan or IsDMTuoguan depending on whether the seat is the local one. Clearing
    /// IsTuoGuan lets SendMyOutCard send discards again.
    /// </summary>
    public void TRUSTEESHIP_CANCEL(System.Object message)
    {
        YBHTDataClass.TRUSTEESHIP_CANCEL sk = DataParse.AnalysisData<YBHTDataClass.TRUSTEESHIP_CANCEL>((byte[])message);
        Debug.Log("=======收到取消托管======SK.playindex===" + sk.playindex);
        if ((byte)GlobalClass.CurrentPlayer.DeskIndex == sk.playindex)
        {
            IsTuoGuan = false;
        }
        else
        {
            IsDMTuoguan = false;
        }

    }

    #region Bet

    /// <summary>
    /// Bet 
    /// </summary>
    /// <param name="message"></param>
    public void Bet(System.Object message)
    {
        // Only the seat named in the notice reacts. The local player's window flashes and
        // MyBetAction receives lessMoney. The nickname lookup in the log runs for every seat.
        YBHTDataClass.NoticeBet Nb = DataParse.AnalysisData<YBHTDataClass.NoticeBet>((byte[])message);
        Debug.Log("通知玩家下注==================>:" + GetUserbyDeskIndex(Nb.deskIndex).NickName);
        YBHTDeskDircetion Direction = GetYBHTDirection(Nb.deskIndex);
        
        if (Nb.deskIndex == (int)GlobalClass.CurrentPlayer.DeskIndex)
        {
            Common.FlashWindow();
            // A betOrCall of 0 passes true; any other value passes false.
            MyBetAction(Nb.lessMoney, Nb.betOrCall == 0 ? true : false);
        }
    }

    /// <summary>
    /// (广播)下注消息
    /// </summary>
    /// <param name="message"></param>
    public void Bet_Result(System.Object message)
    {
        YBHTDataClass.BetResult MystructData = DataParse.AnalysisData<YBHTDataClass.BetResult>((byte[])message);

        UserInfo Result = GetUserbyDeskIndex(MystructData.deskIndex);
        YBHTDeskDircetion Direction = GetYBHTDirection(MystructData.deskIndex);
    }

    /// <summary>
    /// 弃牌
    /// </summary>
    /// <param name="message"></param>
    public void Fold(System.Object message)
    {
        YBHTDataClass.FlodBet ErrorBetMessage = DataParse.AnalysisData<YBHTDataClass.FlodBet>((byte[])message);
    }
    /// <summary>
    /// 退出
    /// </summary>
    /// <param name="message"></param>
    public void Bet_Quit(System.Object message)
    {
        YBHTDataClass.FlodBet ErrorBetMessage = DataParse.AnalysisData<YBHTDataClass.FlodBet>((byte[])message);
    }

    /// <summary>
    /// 游戏金币
    /// </summary>
    /// <param name="message"></param>
    public void GameMoney(System.Object message)
    {
        YBHTDataClass.GameMoney MystructData = DataParse.AnalysisData<YBHTDataClass.GameMoney>((byte[])message);
        Debug.Log("广播玩家游戏金币:" + GetUserbyDeskIndex(MystructData.deskIndex).NickName);
        UserInfo Result = GetUserbyDeskIndex(MystructData.deskIndex);
    }

    public void Center_Card(System.Object message)
    {
        Debug.Log("广播公共牌__Center_Card");
        YBHTDataClass.SendCenterCard MystructData = DataParse.AnalysisData<YBHTDataClass.SendCenterCard>((byte[])message);
        // Turns increases by one for each center-card broadcast.
        Turns++;
    }

    /// <summary>
    /// Flashes the window and moves gameStatus to Ending. IsReady is cleared only when
    /// bGameIngEnter is set.
    /// </summary>
    public void Game_End(System.Object message)
    {
        Common.FlashWindow();
        if (bGameIngEnter)
        {
            GlobalClass.CurrentPlayer.IsReady = false;
            
        }
        gameStatus = GameStatus.Ending;
    }
    

    #endregion
    public void Game_Station(System.Object message)
    {
        YBHTDataClass.GameStation gamestation = DataParse.AnalysisData<YBHTDataClass.GameStation>((byte[])message);
        Debug.Log("游戏状态："+gamestation.gameState);
      
    }
    
    //----下注
    private void ACS_BET(int BetMoney)
    {
        // Builds a ReBet carrying the requested amount and sends it with the arguments 302 and 1.
        YBHTDataClass.ReBet bet = new YBHTDataClass.ReBet();
        Debug.Log("———————————ACS_BET—————下注请求!:" + bet.BetMoney);
        bet.BetMoney = BetMoney;
        this.SendData<YBHTDataClass.ReBet>(bet, 302, 1);
    }

  
    /// <summary>
	/// 向服务器发送请求大小
	/// </summary>
	private void SendBigSmallCard(byte b, byte station)
	{
		// Copies the card and station bytes into a BigSmallCard request and sends it with 302 and
		// 3001.
		YBHTDataClass.BigSmallCard demSOC = new YBHTDataClass.BigSmallCard();
		demSOC.card = (byte)b;
		demSOC.station = (byte)station;        
		this.SendData<YBHTDataClass.BigSmallCard>(demSOC, 302, 3001);

        Debug.Log("=====发送开局自己的翻牌====" + b + "==station=======" + station);

	}

    /// <summary>
    /// Builds the discard request with card, station and matchCardindex, and sends it with 302 and
    /// 3003 only while IsTuoGuan is false. After a TRUSTEESHIP message for the local seat, discards
    /// are not sent until TRUSTEESHIP_CANCEL clears the flag.
    /// </summary>
    private void SendMyOutCard(byte b, byte station,byte matchCardindex)
    {
        YBHTDataClass.DISCARD_CARD demSOC = new YBHTDataClass.DISCARD_CARD();
        demSOC.card = b;
        demSOC.station = station;
        demSOC.matchCardindex = matchCardindex;
        Debug.Log("=====发送玩家打出的牌====IsTuoGuan==" + IsTuoGuan + "====discardStatusd===" + discardStatusd);
        if (IsTuoGuan == false)
        {
            this.SendData<YBHTDataClass.DISCARD_CARD>(demSOC, 302, 3003);
            Debug.Log("===发送玩家打出的牌==bbbbbbbb==发送玩家打出的牌==" + b + "======station===" + station + "=======SOC.matchCardindex=====" + demSOC.matchCardindex);
        }
    }

    /// <summary>
    /// 向服务器发送选中要抓取的牌
    /// </summary>
    /// <param name="b"></param>
    private void SendMyGgOutCard(byte b)
    {
        // Sends the chosen card with 302 and 3004. Unlike SendMyOutCard, this send does not check
        // IsTuoGuan.
        YBHTDataClass.DRAW_CARD demSOC = new YBHTDataClass.DRAW_CARD();
        demSOC.card = b;
        this.SendData<YBHTDataClass.DRAW_CARD>(demSOC, 302, 3004);
        Debug.Log("=====ccccccccccccc==发送玩家抓牌匹配的牌==" + b);
    }

  
}
