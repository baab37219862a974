/*
 * Handles the end-of-round settlement message. delayshowstop decodes a STOP record from the raw
 * bytes, waits one second, and then fills either the WinItem or the LostItem panel. Which one
 * depends on whether ST.playerIndex matches the local player's desk index. Each panel gets one
 * sprite and label per scoring field, a base score fenshu summed from the point fields, and a
 * multiplier beishu built from the status fields, and its button is wired to close the panel and
 * call NextClear. The method also updates state that outlives the round: wincount, lostcount, the
 * wallet labels and the per-side point labels. It runs as a Unity coroutine; the win path plays
 * its sounds at once and ends, while the loss path waits another half second before its effect
 * sound.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static YBHTDataClass;

public partial class YBHT_Main : GameParent
{
	/// <summary>
	/// message must be a byte[]; the cast runs on the coroutine's first step, so any other type
	/// throws there, before any UI is changed.
	/// </summary>
	private IEnumerator delayshowstop(object message)
	{
		// Every value shown later is read from this one decoded ST, so all rows and totals on a
		// panel come from the same message.
		STOP ST = DataParse.AnalysisData<STOP>((byte[])message);
		// These three logs only write STOP fields to the console and have no effect on what is
		// displayed.
		UnityEngine.Debug.Log(string.Concat("=playerIndex=", ST.playerIndex, "=goNum=", ST.goNum, "=ST.goRate =", ST.goRate, "=bombNum=", ST.bombNum, "=shakeNum=", ST.shakeNum, "=liuJuNum=", ST.liuJuNum, "=guangNum=", ST.guangNum, "=genNum=", ST.genNum, "=diNum=", ST.diNum, "=piNum=", ST.piNum, "=ST.taskInfo=", ST.taskInfo));
		UnityEngine.Debug.Log(string.Concat("=bird=", ST.bird, "=redDan=", ST.redDan, "=cyanDan=", ST.cyanDan, "=grassDan=", ST.grassDan, "=ST.mengda=", ST.mengda, "=otherPlayerGoStatus=", ST.otherPlayerGoStatus, "=otherPlayerGuangStatus=", ST.otherPlayerGuangStatus));
		UnityEngine.Debug.Log("=otherPlayerPiStatus=" + ST.otherPlayerPiStatus + "=totalPoint=" + ST.totalPoint + "==ST.totalMoney=" + ST.totalMoney);
		// EnableTimer is called on the first step, before the one-second delay, so it runs while
		// the settlement panel is still hidden.
		EnableTimer();
		// Everything below runs one second after the message is handled, in the next step of the
		// coroutine.
		yield return new WaitForSeconds(1f);
		// The JieSuan container is shown and selectGo and JuHuaGen are hidden before either
		// outcome panel is chosen, so both outcomes start from the same layout.
		NGUITools.SetActive(JieSuan, true);
		NGUITools.SetActive(selectGo, false);
		NGUITools.SetActive(JuHuaGen, false);
		// Both wallet labels show the values held right now, formatted with N0 (grouped thousands,
		// no decimals); for example 1234567 shows as 1,234,567 in an en-US culture.
		my_coin.GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.WalletMoney.ToString("N0");
		DM_coin.GetComponent<UILabel>().text = OnePlayer.WalletMoney.ToString("N0");
		// The local player counts as the winner when its DeskIndex, cast to a byte, equals
		// ST.playerIndex. Any other value takes the loss branch, including an index that differs
		// only above the low byte.
		if ((byte)GlobalClass.CurrentPlayer.DeskIndex == ST.playerIndex)
		{
			// wincount is never reset here and keeps growing across rounds; win_Label shows it
			// further down.
			wincount++;
			NGUITools.SetActive(WinItem, true);
			NGUITools.SetActive(LostItem, false);
			// btn is looked up now, but its click handler is set only after every label has been
			// filled.
			GameObject btn = FindChild(WinItem, "Button");
			// Each row follows the same pattern. A non-zero field shows the sprite named after the
			// row number plus a label; zero switches to the "-1" sprite and clears the label, so
			// text from an earlier round is not left behind.
			if (ST.guangNum != 0)
			{
				FindChild(FindChild(WinItem, "WinItem1"), "WinItemLabel1").GetComponent<UILabel>().text = "+" + ST.guangNum;
				FindChild(WinItem, "WinItem1").GetComponent<UISprite>().spriteName = "1";
			}
			else
			{
				FindChild(WinItem, "WinItem1").GetComponent<UISprite>().spriteName = "1-1";
				FindChild(FindChild(WinItem, "WinItem1"), "WinItemLabel1").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.genNum != 0)
			{
				FindChild(FindChild(WinItem, "WinItem2"), "WinItemLabel2").GetComponent<UILabel>().text = "+" + ST.genNum;
				FindChild(WinItem, "WinItem2").GetComponent<UISprite>().spriteName = "2";
			}
			else
			{
				FindChild(WinItem, "WinItem2").GetComponent<UISprite>().spriteName = "2-1";
				FindChild(FindChild(WinItem, "WinItem2"), "WinItemLabel2").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.diNum != 0)
			{
				FindChild(FindChild(WinItem, "WinItem3"), "WinItemLabel3").GetComponent<UILabel>().text = "+" + ST.diNum;
				FindChild(WinItem, "WinItem3").GetComponent<UISprite>().spriteName = "3";
			}
			else
			{
				FindChild(WinItem, "WinItem3").GetComponent<UISprite>().spriteName = "3-1";
				FindChild(FindChild(WinItem, "WinItem3"), "WinItemLabel3").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.piNum != 0)
			{
				FindChild(FindChild(WinItem, "WinItem4"), "WinItemLabel4").GetComponent<UILabel>().text = "+" + ST.piNum;
				FindChild(WinItem, "WinItem4").GetComponent<UISprite>().spriteName = "4";
			}
			else
			{
				FindChild(WinItem, "WinItem4").GetComponent<UISprite>().spriteName = "4-1";
				FindChild(FindChild(WinItem, "WinItem4"), "WinItemLabel4").GetComponent<UILabel>().text = string.Empty;
			}
			// goNum also feeds GoPoint_lable_my, but only when it is non-zero; a zero goNum leaves
			// that label as the previous round set it.
			if (ST.goNum != 0)
			{
				FindChild(FindChild(WinItem, "WinItem5"), "WinItemLabel5").GetComponent<UILabel>().text = "+" + ST.goNum;
				FindChild(WinItem, "WinItem5").GetComponent<UISprite>().spriteName = "5";
				GoPoint_lable_my.GetComponent<UILabel>().text = string.Empty + ST.goNum;
			}
			else
			{
				FindChild(WinItem, "WinItem5").GetComponent<UISprite>().spriteName = "5-1";
				FindChild(FindChild(WinItem, "WinItem5"), "WinItemLabel5").GetComponent<UILabel>().text = string.Empty;
			}
			// Rows 6 to 9 show fixed text, +5 or +3, whatever the count. The count itself only
			// affects fenshu: bird = 2 shows "+5" but adds 10 to fenshu.
			if (ST.bird != 0)
			{
				FindChild(FindChild(WinItem, "WinItem6"), "WinItemLabel6").GetComponent<UILabel>().text = "+" + 5;
				FindChild(WinItem, "WinItem6").GetComponent<UISprite>().spriteName = "6";
			}
			else
			{
				FindChild(WinItem, "WinItem6").GetComponent<UISprite>().spriteName = "6-1";
				FindChild(FindChild(WinItem, "WinItem6"), "WinItemLabel6").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.redDan != 0)
			{
				FindChild(FindChild(WinItem, "WinItem7"), "WinItemLabel7").GetComponent<UILabel>().text = "+" + 3;
				FindChild(WinItem, "WinItem7").GetComponent<UISprite>().spriteName = "7";
			}
			else
			{
				FindChild(WinItem, "WinItem7").GetComponent<UISprite>().spriteName = "7-1";
				FindChild(FindChild(WinItem, "WinItem7"), "WinItemLabel7").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.cyanDan != 0)
			{
				FindChild(FindChild(WinItem, "WinItem8"), "WinItemLabel8").GetComponent<UILabel>().text = "+" + 3;
				FindChild(WinItem, "WinItem8").GetComponent<UISprite>().spriteName = "8";
			}
			else
			{
				FindChild(WinItem, "WinItem8").GetComponent<UISprite>().spriteName = "8-1";
				FindChild(FindChild(WinItem, "WinItem8"), "WinItemLabel8").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.grassDan != 0)
			{
				FindChild(FindChild(WinItem, "WinItem9"), "WinItemLabel9").GetComponent<UILabel>().text = "+" + 3;
				FindChild(WinItem, "WinItem9").GetComponent<UISprite>().spriteName = "9";
			}
			else
			{
				FindChild(WinItem, "WinItem9").GetComponent<UISprite>().spriteName = "9-1";
				FindChild(FindChild(WinItem, "WinItem9"), "WinItemLabel9").GetComponent<UILabel>().text = string.Empty;
			}
			// From row 11 on, labels show multipliers with an "x" prefix. Most show the field
			// times two, so otherPlayerPiStatus = 1 shows x2 and 2 shows x4.
			if (ST.otherPlayerPiStatus != 0)
			{
				FindChild(FindChild(WinItem, "WinItem11"), "WinItemLabel11").GetComponent<UILabel>().text = "x" + ST.otherPlayerPiStatus * 2;
				FindChild(WinItem, "WinItem11").GetComponent<UISprite>().spriteName = "11";
			}
			else
			{
				FindChild(WinItem, "WinItem11").GetComponent<UISprite>().spriteName = "11-1";
				FindChild(FindChild(WinItem, "WinItem11"), "WinItemLabel11").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.otherPlayerGuangStatus != 0)
			{
				FindChild(FindChild(WinItem, "WinItem12"), "WinItemLabel12").GetComponent<UILabel>().text = "x" + ST.otherPlayerGuangStatus * 2;
				FindChild(WinItem, "WinItem12").GetComponent<UISprite>().spriteName = "12";
			}
			else
			{
				FindChild(WinItem, "WinItem12").GetComponent<UISprite>().spriteName = "12-1";
				FindChild(FindChild(WinItem, "WinItem12"), "WinItemLabel12").GetComponent<UILabel>().text = string.Empty;
			}
			// The shake row shows shakeNum doubled; shakeNum = 2 shows x4, which matches the
			// win-side beishu factor computed below.
			if (ST.shakeNum != 0)
			{
				FindChild(FindChild(WinItem, "WinItem13"), "WinItemLabel13").GetComponent<UILabel>().text = "x" + ST.shakeNum * 2;
				FindChild(WinItem, "WinItem13").GetComponent<UISprite>().spriteName = "13";
			}
			else
			{
				FindChild(WinItem, "WinItem13").GetComponent<UISprite>().spriteName = "13-1";
				FindChild(FindChild(WinItem, "WinItem13"), "WinItemLabel13").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.bombNum != 0)
			{
				FindChild(FindChild(WinItem, "WinItem14"), "WinItemLabel14").GetComponent<UILabel>().text = "x" + ST.bombNum * 2;
				FindChild(WinItem, "WinItem14").GetComponent<UISprite>().spriteName = "14";
			}
			else
			{
				FindChild(WinItem, "WinItem14").GetComponent<UISprite>().spriteName = "14-1";
				FindChild(FindChild(WinItem, "WinItem14"), "WinItemLabel14").GetComponent<UILabel>().text = string.Empty;
			}
			// goRate is shown as its raw value, not doubled; goRate = 3 shows x3.
			if (ST.goRate != 0)
			{
				FindChild(FindChild(WinItem, "WinItem15"), "WinItemLabel15").GetComponent<UILabel>().text = "x" + ST.goRate;
				FindChild(WinItem, "WinItem15").GetComponent<UISprite>().spriteName = "15";
			}
			else
			{
				FindChild(WinItem, "WinItem15").GetComponent<UISprite>().spriteName = "15-1";
				FindChild(FindChild(WinItem, "WinItem15"), "WinItemLabel15").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.otherPlayerGoStatus != 0)
			{
				FindChild(FindChild(WinItem, "WinItem16"), "WinItemLabel16").GetComponent<UILabel>().text = "x" + ST.otherPlayerGoStatus * 2;
				FindChild(WinItem, "WinItem16").GetComponent<UISprite>().spriteName = "16";
			}
			else
			{
				FindChild(WinItem, "WinItem16").GetComponent<UISprite>().spriteName = "16-1";
				FindChild(FindChild(WinItem, "WinItem16"), "WinItemLabel16").GetComponent<UILabel>().text = string.Empty;
			}
			// taskInfo is also shown raw, matching the factor it contributes to beishu below.
			if (ST.taskInfo != 0)
			{
				FindChild(FindChild(WinItem, "WinItem17"), "WinItemLabel17").GetComponent<UILabel>().text = "x" + ST.taskInfo;
				FindChild(WinItem, "WinItem17").GetComponent<UISprite>().spriteName = "17";
			}
			else
			{
				FindChild(WinItem, "WinItem17").GetComponent<UISprite>().spriteName = "17-1";
				FindChild(FindChild(WinItem, "WinItem17"), "WinItemLabel17").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.mengda != 0)
			{
				FindChild(FindChild(WinItem, "WinItem19"), "WinItemLabel19").GetComponent<UILabel>().text = "x" + ST.mengda * 2;
				FindChild(WinItem, "WinItem19").GetComponent<UISprite>().spriteName = "19";
			}
			else
			{
				FindChild(WinItem, "WinItem19").GetComponent<UISprite>().spriteName = "19-1";
				FindChild(FindChild(WinItem, "WinItem19"), "WinItemLabel19").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.liuJuNum != 0)
			{
				FindChild(FindChild(WinItem, "WinItem20"), "WinItemLabel20").GetComponent<UILabel>().text = "x" + ST.liuJuNum * 2;
				FindChild(WinItem, "WinItem20").GetComponent<UISprite>().spriteName = "20";
			}
			else
			{
				FindChild(WinItem, "WinItem20").GetComponent<UISprite>().spriteName = "20-1";
				FindChild(FindChild(WinItem, "WinItem20"), "WinItemLabel20").GetComponent<UILabel>().text = string.Empty;
			}
			// fenshu is the five point fields summed, plus 5 per bird, plus 3 per redDan, cyanDan
			// and grassDan. For example guangNum 3, piNum 2, bird 1 and redDan 1 give 3 + 2 + 5 +
			// 3 = 13.
			int fenshu = Convert.ToInt32((int)(ST.guangNum + ST.genNum + ST.diNum + ST.piNum + ST.goNum) + ST.bird * 5 + ST.redDan * 3 + ST.cyanDan * 3 + ST.grassDan * 3);
			// beishu starts at 1 and every non-zero status field multiplies it; zero fields are
			// skipped, so no factor can turn it into 0.
			int beishu = 1;
			// The three otherPlayer status fields each double beishu once, whatever their value.
			// otherPlayerPiStatus = 2 still gives a factor of 2 here, although its row shows x4.
			if (ST.otherPlayerPiStatus != 0)
			{
				beishu *= 2;
				UnityEngine.Debug.Log("===beishu==11==" + beishu);
			}
			if (ST.otherPlayerGuangStatus != 0)
			{
				beishu *= 2;
				UnityEngine.Debug.Log("===beishu==22==" + beishu);
			}
			if (ST.otherPlayerGoStatus != 0)
			{
				beishu *= 2;
				UnityEngine.Debug.Log("===beishu==33==" + beishu);
			}
			// On the win side, shake and bomb scale by twice their count. shakeNum = 2 takes
			// beishu from 1 to 4, and bombNum = 1 then takes it to 8.
			if (ST.shakeNum != 0)
			{
				beishu = beishu * 2 * Convert.ToInt32(ST.shakeNum);
				UnityEngine.Debug.Log("===beishu==444==" + beishu);
			}
			if (ST.bombNum != 0)
			{
				beishu = beishu * 2 * Convert.ToInt32(ST.bombNum);
				UnityEngine.Debug.Log("===beishu==55==" + beishu);
			}
			if (ST.mengda != 0)
			{
				beishu *= 2;
				UnityEngine.Debug.Log("===beishu==66==" + beishu);
			}
			// goRate multiplies directly. With only otherPlayerPiStatus set and goRate = 3, beishu
			// becomes 1 × 2 × 3 = 6.
			if (ST.goRate != 0)
			{
				beishu *= Convert.ToInt32(ST.goRate);
				UnityEngine.Debug.Log("===beishu==77==" + beishu);
			}
			if (ST.liuJuNum != 0)
			{
				beishu *= 2;
				UnityEngine.Debug.Log("===beishu==88==" + beishu);
			}
			// taskInfo multiplies last and unscaled. Continuing the example, taskInfo = 2 turns 6
			// into 12.
			if (ST.taskInfo != 0)
			{
				beishu *= ST.taskInfo;
				UnityEngine.Debug.Log("===beishu==99==" + beishu);
			}
			UnityEngine.Debug.Log("===beishu==1010101010==" + beishu);
			// fenshu and beishu are shown with the suffixes 分 and 倍; jingyan shows ST.totalPoint
			// with a "+" on the win side.
			FindChild(WinItem, "fenshu").GetComponent<UILabel>().text = fenshu + "分";
			FindChild(WinItem, "beishu").GetComponent<UILabel>().text = beishu + "倍";
			FindChild(WinItem, "jingyan").GetComponent<UILabel>().text = "+ " + ST.totalPoint;
			// This line is display text only. The right-hand total is ST.totalMoney from the
			// message, not the product fenshu × beishu × CurrentRoomInfo.Coin, so the two sides
			// are not checked against each other.
			FindChild(WinItem, "jiesuanjinbilabel").GetComponent<UILabel>().text = fenshu + "分  X  " + beishu + "倍  X " + GlobalClass.CurrentRoomInfo.Coin + "  = " + ST.totalMoney + "金币";
			// zongshu shows the message total with "+"; the loss branch writes the same field with
			// "-".
			FindChild(WinItem, "zongshu").GetComponent<UILabel>().text = "+" + ST.totalMoney;
			win_Label.GetComponent<UILabel>().text = wincount.ToString();
			// On a win, the computed fenshu goes to Point_lable_my; the loss branch writes
			// Point_lable_DM instead.
			Point_lable_my.GetComponent<UILabel>().text = fenshu.ToString();
			UnityEngine.Debug.Log("======fenshu=====" + fenshu + "====Point_lable_my.GetComponent<UILabel>().text=======" + Point_lable_my.GetComponent<UILabel>().text);
			// onClick is assigned, not added to, so each settlement replaces any handler from an
			// earlier round. A click hides the container and the win panel before NextClear runs.
			UIEventListener.Get(btn).onClick = delegate
			{
				NGUITools.SetActive(JieSuan, false);
				NGUITools.SetActive(WinItem, false);
				NextClear();
			};
			// setHuaTusound picks the voice clip. Truncating a random float from Random.Range(0f,
			// 4f) gives the numeric suffix; for example 2.7 selects "WIN2", and value 1 selects
			// the "_labi" variant of the same key.
			if (setHuaTusound == 0)
			{
				Sound.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["WIN" + (int)UnityEngine.Random.Range(0f, 4f)] as AudioClip;
			}
			if (setHuaTusound == 1)
			{
				Sound.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["WIN" + (int)UnityEngine.Random.Range(0f, 4f) + "_labi"] as AudioClip;
			}
			// Value 2 clears the clip, and Play is still called below. Any value other than 0, 1
			// or 2 leaves whatever clip was assigned before.
			if (setHuaTusound == 2)
			{
				Sound.GetComponent<UIPlaySound>().audioClip = null;
			}
			Sound.GetComponent<UIPlaySound>().Play();
			// isOpenSound chooses the effect: 0 assigns "win", 1 clears the clip, and other values
			// keep the previous clip. On this path Play runs right away, with no half-second wait.
			if (isOpenSound == 0)
			{
				Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["win"] as AudioClip;
			}
			if (isOpenSound == 1)
			{
				Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
			}
			Sound_Texiao.GetComponent<UIPlaySound>().Play();
		}
		else
		{
			// lostcount grows across rounds like wincount and is shown in lost_Label.
			lostcount++;
			NGUITools.SetActive(LostItem, true);
			NGUITools.SetActive(WinItem, false);
			GameObject btn = FindChild(LostItem, "Button");
			// The loss panel repeats the win rows on LostItem children, using sprite names with a
			// "b" prefix, e.g. "b1" and "b1-1".
			if (ST.guangNum != 0)
			{
				FindChild(FindChild(LostItem, "LostItem1"), "LostItemLabel1").GetComponent<UILabel>().text = "+" + ST.guangNum;
				FindChild(LostItem, "LostItem1").GetComponent<UISprite>().spriteName = "b1";
			}
			else
			{
				FindChild(LostItem, "LostItem1").GetComponent<UISprite>().spriteName = "b1-1";
				FindChild(FindChild(LostItem, "LostItem1"), "LostItemLabel1").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.genNum != 0)
			{
				FindChild(FindChild(LostItem, "LostItem2"), "LostItemLabel2").GetComponent<UILabel>().text = "+" + ST.genNum;
				FindChild(LostItem, "LostItem2").GetComponent<UISprite>().spriteName = "b2";
			}
			else
			{
				FindChild(LostItem, "LostItem2").GetComponent<UISprite>().spriteName = "b2-1";
				FindChild(FindChild(LostItem, "LostItem2"), "LostItemLabel2").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.diNum != 0)
			{
				FindChild(FindChild(LostItem, "LostItem3"), "LostItemLabel3").GetComponent<UILabel>().text = "+" + ST.diNum;
				FindChild(LostItem, "LostItem3").GetComponent<UISprite>().spriteName = "b3";
			}
			else
			{
				FindChild(LostItem, "LostItem3").GetComponent<UISprite>().spriteName = "b3-1";
				FindChild(FindChild(LostItem, "LostItem3"), "LostItemLabel3").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.piNum != 0)
			{
				FindChild(FindChild(LostItem, "LostItem4"), "LostItemLabel4").GetComponent<UILabel>().text = "+" + ST.piNum;
				FindChild(LostItem, "LostItem4").GetComponent<UISprite>().spriteName = "b4";
			}
			else
			{
				FindChild(LostItem, "LostItem4").GetComponent<UISprite>().spriteName = "b4-1";
				FindChild(FindChild(LostItem, "LostItem4"), "LostItemLabel4").GetComponent<UILabel>().text = string.Empty;
			}
			// Here a non-zero goNum updates GoPoint_lable_DM rather than GoPoint_lable_my.
			if (ST.goNum != 0)
			{
				FindChild(FindChild(LostItem, "LostItem5"), "LostItemLabel5").GetComponent<UILabel>().text = "+" + ST.goNum;
				FindChild(LostItem, "LostItem5").GetComponent<UISprite>().spriteName = "b5";
				GoPoint_lable_DM.GetComponent<UILabel>().text = string.Empty + ST.goNum;
			}
			else
			{
				FindChild(LostItem, "LostItem5").GetComponent<UISprite>().spriteName = "b5-1";
				FindChild(FindChild(LostItem, "LostItem5"), "LostItemLabel5").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.bird != 0)
			{
				FindChild(FindChild(LostItem, "LostItem6"), "LostItemLabel6").GetComponent<UILabel>().text = "+" + 5;
				FindChild(LostItem, "LostItem6").GetComponent<UISprite>().spriteName = "b6";
			}
			else
			{
				FindChild(LostItem, "LostItem6").GetComponent<UISprite>().spriteName = "b6-1";
				FindChild(FindChild(LostItem, "LostItem6"), "LostItemLabel6").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.redDan != 0)
			{
				FindChild(FindChild(LostItem, "LostItem7"), "LostItemLabel7").GetComponent<UILabel>().text = "+" + 3;
				FindChild(LostItem, "LostItem7").GetComponent<UISprite>().spriteName = "b7";
			}
			else
			{
				FindChild(LostItem, "LostItem7").GetComponent<UISprite>().spriteName = "b7-1";
				FindChild(FindChild(LostItem, "LostItem7"), "LostItemLabel7").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.cyanDan != 0)
			{
				FindChild(FindChild(LostItem, "LostItem8"), "LostItemLabel8").GetComponent<UILabel>().text = "+" + 3;
				FindChild(LostItem, "LostItem8").GetComponent<UISprite>().spriteName = "b8";
			}
			else
			{
				FindChild(LostItem, "LostItem8").GetComponent<UISprite>().spriteName = "b8-1";
				FindChild(FindChild(LostItem, "LostItem8"), "LostItemLabel8").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.grassDan != 0)
			{
				FindChild(FindChild(LostItem, "LostItem9"), "LostItemLabel9").GetComponent<UILabel>().text = "+" + 3;
				FindChild(LostItem, "LostItem9").GetComponent<UISprite>().spriteName = "b9";
			}
			else
			{
				FindChild(LostItem, "LostItem9").GetComponent<UISprite>().spriteName = "b9-1";
				FindChild(FindChild(LostItem, "LostItem9"), "LostItemLabel9").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.otherPlayerPiStatus != 0)
			{
				FindChild(FindChild(LostItem, "LostItem11"), "LostItemLabel11").GetComponent<UILabel>().text = "x" + ST.otherPlayerPiStatus * 2;
				FindChild(LostItem, "LostItem11").GetComponent<UISprite>().spriteName = "b11";
			}
			else
			{
				FindChild(LostItem, "LostItem11").GetComponent<UISprite>().spriteName = "b11-1";
				FindChild(FindChild(LostItem, "LostItem11"), "LostItemLabel11").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.otherPlayerGuangStatus != 0)
			{
				FindChild(FindChild(LostItem, "LostItem12"), "LostItemLabel12").GetComponent<UILabel>().text = "x" + ST.otherPlayerGuangStatus * 2;
				FindChild(LostItem, "LostItem12").GetComponent<UISprite>().spriteName = "b12";
			}
			else
			{
				FindChild(LostItem, "LostItem12").GetComponent<UISprite>().spriteName = "b12-1";
				FindChild(FindChild(LostItem, "LostItem12"), "LostItemLabel12").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.shakeNum != 0)
			{
				FindChild(FindChild(LostItem, "LostItem13"), "LostItemLabel13").GetComponent<UILabel>().text = "x" + ST.shakeNum * 2;
				FindChild(LostItem, "LostItem13").GetComponent<UISprite>().spriteName = "b13";
			}
			else
			{
				FindChild(LostItem, "LostItem13").GetComponent<UISprite>().spriteName = "b13-1";
				FindChild(FindChild(LostItem, "LostItem13"), "LostItemLabel13").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.bombNum != 0)
			{
				FindChild(FindChild(LostItem, "LostItem14"), "LostItemLabel14").GetComponent<UILabel>().text = "x" + ST.bombNum * 2;
				FindChild(LostItem, "LostItem14").GetComponent<UISprite>().spriteName = "b14";
			}
			else
			{
				FindChild(LostItem, "LostItem14").GetComponent<UISprite>().spriteName = "b14-1";
				FindChild(FindChild(LostItem, "LostItem14"), "LostItemLabel14").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.goRate != 0)
			{
				FindChild(FindChild(LostItem, "LostItem15"), "LostItemLabel15").GetComponent<UILabel>().text = "x" + ST.goRate;
				FindChild(LostItem, "LostItem15").GetComponent<UISprite>().spriteName = "b15";
			}
			else
			{
				FindChild(LostItem, "LostItem15").GetComponent<UISprite>().spriteName = "b15-1";
				FindChild(FindChild(LostItem, "LostItem15"), "LostItemLabel15").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.otherPlayerGoStatus != 0)
			{
				FindChild(FindChild(LostItem, "LostItem16"), "LostItemLabel16").GetComponent<UILabel>().text = "x" + ST.otherPlayerGoStatus * 2;
				FindChild(LostItem, "LostItem16").GetComponent<UISprite>().spriteName = "b16";
			}
			else
			{
				FindChild(LostItem, "LostItem16").GetComponent<UISprite>().spriteName = "b16-1";
				FindChild(FindChild(LostItem, "LostItem16"), "LostItemLabel16").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.taskInfo != 0)
			{
				FindChild(FindChild(LostItem, "LostItem17"), "LostItemLabel17").GetComponent<UILabel>().text = "x" + ST.taskInfo;
				FindChild(LostItem, "LostItem17").GetComponent<UISprite>().spriteName = "b17";
			}
			else
			{
				FindChild(LostItem, "LostItem17").GetComponent<UISprite>().spriteName = "b17-1";
				FindChild(FindChild(LostItem, "LostItem17"), "LostItemLabel17").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.mengda != 0)
			{
				FindChild(FindChild(LostItem, "LostItem19"), "LostItemLabel19").GetComponent<UILabel>().text = "x" + ST.mengda * 2;
				FindChild(LostItem, "LostItem19").GetComponent<UISprite>().spriteName = "b19";
			}
			else
			{
				FindChild(LostItem, "LostItem19").GetComponent<UISprite>().spriteName = "b19-1";
				FindChild(FindChild(LostItem, "LostItem19"), "LostItemLabel19").GetComponent<UILabel>().text = string.Empty;
			}
			if (ST.liuJuNum != 0)
			{
				FindChild(FindChild(LostItem, "LostItem20"), "LostItemLabel20").GetComponent<UILabel>().text = "x" + ST.liuJuNum * 2;
				FindChild(LostItem, "LostItem20").GetComponent<UISprite>().spriteName = "b20";
			}
			else
			{
				FindChild(LostItem, "LostItem20").GetComponent<UISprite>().spriteName = "b20-1";
				FindChild(FindChild(LostItem, "LostItem20"), "LostItemLabel20").GetComponent<UILabel>().text = string.Empty;
			}
			// fenshu uses the same sum as the win branch, so the same fields give the same base
			// score on both panels.
			int fenshu = Convert.ToInt32((int)(ST.guangNum + ST.genNum + ST.diNum + ST.piNum + ST.goNum) + ST.bird * 5 + ST.redDan * 3 + ST.cyanDan * 3 + ST.grassDan * 3);
			int beishu = 1;
			if (ST.otherPlayerPiStatus != 0)
			{
				beishu *= 2;
				UnityEngine.Debug.Log("===beishu==11==" + beishu);
			}
			if (ST.otherPlayerGuangStatus != 0)
			{
				beishu *= 2;
				UnityEngine.Debug.Log("===beishu==22==" + beishu);
			}
			if (ST.otherPlayerGoStatus != 0)
			{
				beishu *= 2;
				UnityEngine.Debug.Log("===beishu==33==" + beishu);
			}
			// On the loss side, shake and bomb each double beishu once, whatever their count.
			// shakeNum = 2 gives 2 here but 4 on the win side, while row 13 shows x4 on both
			// panels.
			if (ST.shakeNum != 0)
			{
				beishu *= 2;
				UnityEngine.Debug.Log("===beishu==444==" + beishu);
			}
			if (ST.bombNum != 0)
			{
				beishu *= 2;
				UnityEngine.Debug.Log("===beishu==55==" + beishu);
			}
			if (ST.mengda != 0)
			{
				beishu *= 2;
				UnityEngine.Debug.Log("===beishu==66==" + beishu);
			}
			// goRate and taskInfo multiply raw, as in the win branch; the remaining flags each add
			// one factor of 2.
			if (ST.goRate != 0)
			{
				beishu *= Convert.ToInt32(ST.goRate);
				UnityEngine.Debug.Log("===beishu==77==" + beishu);
			}
			if (ST.liuJuNum != 0)
			{
				beishu *= 2;
				UnityEngine.Debug.Log("===beishu==88==" + beishu);
			}
			if (ST.taskInfo != 0)
			{
				beishu *= ST.taskInfo;
				UnityEngine.Debug.Log("===beishu==99==" + beishu);
			}
			UnityEngine.Debug.Log("===beishu==1010101010==" + beishu);
			FindChild(LostItem, "fenshu").GetComponent<UILabel>().text = fenshu + "分";
			FindChild(LostItem, "beishu").GetComponent<UILabel>().text = beishu + "倍";
			// jingyan and zongshu take a "-" prefix on this panel, but the displayed amounts are
			// the same unsigned message fields.
			FindChild(LostItem, "jingyan").GetComponent<UILabel>().text = "- " + ST.totalPoint;
			FindChild(LostItem, "jiesuanjinbilabel").GetComponent<UILabel>().text = fenshu + "分  X  " + beishu + "倍  X " + GlobalClass.CurrentRoomInfo.Coin + "  = " + ST.totalMoney + "金币";
			FindChild(LostItem, "zongshu").GetComponent<UILabel>().text = "-" + ST.totalMoney;
			lost_Label.GetComponent<UILabel>().text = lostcount.ToString();
			Point_lable_DM.GetComponent<UILabel>().text = fenshu.ToString();
			// This replaces the loss button's handler; a click hides the container and LostItem,
			// then calls NextClear.
			UIEventListener.Get(btn).onClick = delegate
			{
				NGUITools.SetActive(JieSuan, false);
				NGUITools.SetActive(LostItem, false);
				NextClear();
			};
		}
		// ZongTong is destroyed for both outcomes, after the panel is filled and before the final
		// sound step.
		NGUITools.Destroy(ZongTong);
		// Only the loser goes on: after a half-second wait the "lose" effect is played.
		if ((byte)GlobalClass.CurrentPlayer.DeskIndex == ST.playerIndex)
		{
			// The win path already played both its sounds above, so the coroutine ends here
			// without the extra delay.
			yield break;
		}
		// This second pause starts after the loss panel and its button are ready, so the loss
		// effect plays half a second after the panel appears.
		yield return new WaitForSeconds(0.5f);
		if (isOpenSound == 0)
		{
			// The "lose" effect is assigned whenever isOpenSound is 0; only the loss outcome
			// reaches this point.
			Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["lose"] as AudioClip;
		}
		// Value 1 clears the effect clip; other values besides 0 and 1 keep whatever clip was last
		// assigned.
		if (isOpenSound == 1)
		{
			Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
		}
		// Play is called whatever isOpenSound holds, even when the clip was just cleared to null.
		Sound_Texiao.GetComponent<UIPlaySound>().Play();
	}
}
