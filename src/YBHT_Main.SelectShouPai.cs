/*
 * Handles a tap on one of the local player's hand cards: it locks the other hand cards, then plays
 * the tapped card alone onto a table pile, or, when three or more non-99 cards share its Suits,
 * plays that group as a triple or opens the Huang prompt. Table piles live in GgpList as strings
 * of levels, each followed by a comma. A pile string's length picks both the layer a card tweens
 * to and the SendMyOutCard form sent. AniSpToGgp supplies the target pile, named by a 1-based
 * number. The Huang prompt hands the decision to the ShouPaiTap handlers, which run after this
 * method returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public partial class YBHT_Main : GameParent
{
	/// <summary>
	/// Most branches create a card copy under CommonCard at the tapped card's position with z -0.9,
	/// which puts it in front. Each copy's TweenTransform target is then set, so the copy moves to
	/// a pile, layer or slot. Only the Level 92/93 branch turns the other hand cards' colliders
	/// back on; every other branch leaves them disabled.
	/// </summary>
	private void SelectShouPai(GameObject go)
	{
		// Holds the per-tap state so the confirmation buttons and the countdown callback (OnHuangTimeout,
		// OnHuangYes, OnHuangNo) can still reach the tapped card, its pile target and the triple list after
		// this method returns.
		ShouPaiTap state = new ShouPaiTap();
		state.go = go;
		state.game = this;
		state.ob = null;
		// boomlist gathers same-suit cards except Level 99. positionOB also keeps Level 99 cards,
		// so it can be longer than boomlist.
		state.boomlist = new List<YBHTCard>();
		Debug.Log(string.Concat(new object[4] { "=====selectmyshoupai.name====", state.go.name, "=====ZhuangIndex====", ZhuangIndex }));
		// GetComponentsInChildren returns MyShouPai's own Transform first and then all its
		// descendants, which is why every loop over child starts at index 1.
		state.child = MyShouPai.GetComponentsInChildren<Transform>();
		// ob is the table pile AniSpToGgp matches to the tapped card, or null. Its name is parsed
		// as a 1-based index into GgpList, so a pile named "4" maps to GgpList[3].
		state.ob = AniSpToGgp(state.go);
		EnableTimer();
		// Stopping the pending next-play coroutine and the one started by the name delaytimecount
		// keeps a stale countdown from firing during this play. Stopping by name only affects
		// coroutines started with that same string.
		if (nextplayTimer != null) StopCoroutine(nextplayTimer);
		StopCoroutine("delaytimecount");
		state.positionOB = new List<GameObject>();
		for (int i = 1; i < state.child.Length; i++)
		{
			// Cards without CardDataValue are skipped. Only cards whose Suits equals the tapped
			// card's are gathered, and the tapped card counts too when it sits under MyShouPai.
			if (state.child[i].gameObject.GetComponent<CardDataValue>() == null || !(state.child[i].gameObject.GetComponent<CardDataValue>().Data.Suits == state.go.GetComponent<CardDataValue>().Data.Suits))
			{
				continue;
			}
			// A Level 99 card still contributes a position, but it never joins boomlist and so can
			// never count toward a triple.
			if (state.child[i].gameObject.GetComponent<CardDataValue>().Data.Level != 99)
			{
				state.boomlist.Add(state.child[i].gameObject.GetComponent<CardDataValue>().Data);
			}
			state.positionOB.Add(state.child[i].gameObject);
		}
		for (int i = 1; i < state.child.Length; i++)
		{
			// Disabling every other hand card's collider blocks further taps while this play is in
			// flight. The match is by name, so any child that shares go's name keeps its collider.
			if (!state.child[i].gameObject.name.Equals(state.go.name))
			{
				state.child[i].gameObject.GetComponent<BoxCollider>().enabled = false;
			}
		}
		// Example: the tapped card plus two more of its Suits gives Count 3 and takes this branch.
		// Only boomlist[0] to boomlist[2] are used, so extra matches beyond three are ignored.
		if (state.boomlist.Count >= 3)
		{
			// When a target pile is known, this block always ends at the return below it and never
			// reaches the Huang prompt code.
			if (state.ob != null)
			{
				// With isHuang_MY set, a tap on the suit in isHuang_MY_Suits that zongtonglist
				// does not yet hold plays only the tapped card. Every other case with a target
				// pile plays all three cards together.
				if (isHuang_MY && state.go.GetComponent<CardDataValue>().Data.Suits == isHuang_MY_Suits && !zongtonglist.Contains(state.go.GetComponent<CardDataValue>().Data.Suits))
				{
					GameObject huangCard = (GameObject)Object.Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject);
					huangCard.transform.parent = CommonCard.transform;
					huangCard.transform.localScale = state.go.transform.localScale;
					huangCard.transform.localPosition = new Vector3(state.go.transform.localPosition.x, state.go.transform.localPosition.y, -0.9f);
					huangCard.name = "myoutcard";
					// The hand card is hidden, not destroyed, so the hand keeps its slot while the
					// drawn copy tweens to the pile.
					state.go.renderer.enabled = false;
					huangCard.GetComponent<CardDataValue>().Data = state.go.GetComponent<CardDataValue>().Data;
					YBHTCardStructure.DrawBigCard(huangCard, huangCard.GetComponent<CardDataValue>().Data, false);
					if (state.ob != null)
					{
						Debug.Log(string.Concat(new object[6] { "=========GgpList[int.Parse(ob.name)]===", GgpList[int.Parse(state.ob.name) - 1], "=ob.name==", state.ob.name, "==========", GgpList[int.Parse(state.ob.name) - 1].Length }));
						// An entry such as "21," is three characters for a two-digit level.
						// Lengths 0, 3, 6 and 9 therefore mean zero to three cards already on the
						// pile and pick CommonCard0 to CommonCard3. Length 12 reuses CommonCard3,
						// and any other length leaves the prefab's tween target as it was.
						if (GgpList[int.Parse(state.ob.name) - 1].Length == 0)
						{
							huangCard.GetComponent<TweenTransform>().to = FindChild(CommonCard0, "Plane" + state.ob.name).transform;
						}
						else if (GgpList[int.Parse(state.ob.name) - 1].Length == 3)
						{
							huangCard.GetComponent<TweenTransform>().to = FindChild(CommonCard1, "Plane" + state.ob.name).transform;
						}
						else if (GgpList[int.Parse(state.ob.name) - 1].Length == 6)
						{
							huangCard.GetComponent<TweenTransform>().to = FindChild(CommonCard2, "Plane" + state.ob.name).transform;
						}
						else if (GgpList[int.Parse(state.ob.name) - 1].Length == 9)
						{
							huangCard.GetComponent<TweenTransform>().to = FindChild(CommonCard3, "Plane" + state.ob.name).transform;
						}
						else if (GgpList[int.Parse(state.ob.name) - 1].Length == 12)
						{
							huangCard.GetComponent<TweenTransform>().to = FindChild(CommonCard3, "Plane" + state.ob.name).transform;
						}
						// The level is appended only after the layer is chosen, so the choice
						// reflects the pile before this card.
						GgpList[int.Parse(state.ob.name) - 1] += state.go.GetComponent<CardDataValue>().Data.Level + ",";
						Debug.Log("=========GgpList[(int.Parse(ob.name) - 1)======" + GgpList[int.Parse(state.ob.name) - 1]);
						// The table copy loses its collider so it cannot be tapped once it lies on
						// the pile.
						Object.Destroy(huangCard.GetComponent<BoxCollider>());
						state.go.GetComponent<BoxCollider>().enabled = false;
						NGUITools.SetActive(Myspui_san, false);
						for (int j = 1; j < 11; j++)
						{
							FindChild(MyShouPaiTip, "mycardTip" + j).renderer.enabled = false;
						}
						int pile = int.Parse(state.ob.name) - 1;
						// The level is read again from the hand card found by name under
						// MyShouPai. It must fit in 0 to 255, or Convert.ToByte throws
						// OverflowException.
						byte card = Convert.ToByte(FindChild(MyShouPai, state.go.name.ToString()).GetComponent<CardDataValue>().Data.Level);
						Debug.Log("======byte card=======" + card);
						Debug.Log(string.Concat(new object[4] { "========GgpList[p].Length===", GgpList[pile].Length, "=========", GgpList[pile] }));
						string pileText = pile.ToString();
						// After the append, length 9 means three cards on the pile. If the pile
						// text contains 92 or 93 anywhere, the card is sent at once with a zero
						// third argument.
						if (GgpList[pile].Length == 9)
						{
							if (GgpList[pile].Contains("92") || GgpList[pile].Contains("93"))
							{
								SendMyOutCard(card, Convert.ToByte(pileText), 0);
							}
						}
						// Lengths 6, 12, 15 and 18 after the append send with zero. Length 3, the
						// first card on an empty pile, sends nothing from this method.
						if (GgpList[pile].Length == 6 || GgpList[pile].Length == 12 || GgpList[pile].Length == 15 || GgpList[pile].Length == 18)
						{
							SendMyOutCard(card, Convert.ToByte(pileText), 0);
						}
						else if (GgpList[pile].Length == 9 && (!GgpList[pile].Contains("92") || !GgpList[pile].Contains("93")))
						{
							Debug.Log(string.Concat(new object[4] { "===GgpList[p].Split(',')[0]====", GgpList[pile].Split(',')[0], "====GetYBHTKind==", GetYBHTKind(Convert.ToByte(GgpList[pile].Split(',')[0])) }));
							Debug.Log(string.Concat(new object[4] { "===GgpList[p].Split(',')[1]====", GgpList[pile].Split(',')[1], "====GetYBHTKind==", GetYBHTKind(Convert.ToByte(GgpList[pile].Split(',')[1])) }));
							// Example: for the pile "21,34,45,", Split gives "21" and "34" as the
							// first two entries. If GetYBHTKind returns 皮 for both, the send
							// carries 34 as its third argument.
							if (GetYBHTKind(Convert.ToByte(GgpList[pile].Split(',')[0])) == YBHTKind.皮 && GetYBHTKind(Convert.ToByte(GgpList[pile].Split(',')[1])) == YBHTKind.皮)
							{
								SendMyOutCard(card, Convert.ToByte(pileText), Convert.ToByte(GgpList[pile].Split(',')[1]));
								Debug.Log("==SendMyOutCard====" + card);
							}
							else
							{
								// A pile holding 92 or 93 ends the method here, which skips both
								// the first-chi prompt and the tip hiding below.
								if (GgpList[pile].Contains("92") || GgpList[pile].Contains("93"))
								{
									return;
								}
								// StartCoroutine runs delayshowfirstchiselect up to its first
								// yield during this call, before isfirstchi is set and before the
								// send.
								StartCoroutine(delayshowfirstchiselect(card, pileText, pile, false));
								isfirstchi = true;
								SendMyOutCard(card, Convert.ToByte(pileText), 0);
							}
						}
						for (int k = 1; k < 11; k++)
						{
							FindChild(MyShouPaiTip, "mycardTip" + k).renderer.enabled = false;
						}
					}
					else
					{
						Transform[] commonChildren = CommonCard.GetComponentsInChildren<Transform>();
						if (state.go.GetComponent<CardDataValue>().Data.Level == 99)
						{
							NGUITools.Destroy(huangCard);
							StartCoroutine(delayDestoryBoomcard(huangCard, 0f));
							StartCoroutine(delayDestoryBoomcard(huangCard, 1f));
							byte card = Convert.ToByte(FindChild(MyShouPai, state.go.name.ToString()).GetComponent<CardDataValue>().Data.Level);
							SendMyOutCard(card, 0, 0);
						}
						else
						{
							for (int i = 1; i < commonChildren.Length; i++)
							{
								if (FindChild(CommonCard, i.ToString()) == null)
								{
									Debug.Log("==SelectShouPai====iiiiiiiiiiiii=====" + i);
									huangCard.GetComponent<TweenTransform>().to = FindChild(CommonCard0, "Plane" + i).transform;
									huangCard.name = i + string.Empty;
									GgpList[i - 1] += state.go.GetComponent<CardDataValue>().Data.Level + ",";
									Debug.Log("=========GgpList[i - 1)======" + GgpList[i - 1]);
									break;
								}
							}
							byte card = Convert.ToByte(FindChild(MyShouPai, state.go.name.ToString()).GetComponent<CardDataValue>().Data.Level);
							Debug.Log("======byte card=======" + card);
							int pile = int.Parse(huangCard.name) - 1;
							SendMyOutCard(card, Convert.ToByte(pile.ToString()), 0);
						}
						state.go.GetComponent<BoxCollider>().enabled = false;
						NGUITools.SetActive(Myspui_san, false);
						for (int j = 1; j < 11; j++)
						{
							FindChild(MyShouPaiTip, "mycardTip" + j).renderer.enabled = false;
						}
					}
				}
				else
				{
					Debug.Log("==当前玩家点击出牌===1111111====");
					// The triple is built from three prefab copies. Each one starts at the spot of
					// the matching positionOB card and tweens to the Plane with ob's number on
					// CommonCard1, CommonCard2 and CommonCard3 in turn.
					GameObject boomCard1 = (GameObject)Object.Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject);
					GameObject boomCard2 = (GameObject)Object.Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject);
					GameObject boomCard3 = (GameObject)Object.Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject);
					boomCard1.transform.parent = CommonCard.transform;
					boomCard2.transform.parent = CommonCard.transform;
					boomCard3.transform.parent = CommonCard.transform;
					boomCard1.transform.localScale = state.go.transform.localScale;
					boomCard2.transform.localScale = state.go.transform.localScale;
					boomCard3.transform.localScale = state.go.transform.localScale;
					boomCard1.transform.localPosition = new Vector3(state.positionOB[0].transform.localPosition.x, state.positionOB[0].transform.localPosition.y, -0.9f);
					boomCard2.transform.localPosition = new Vector3(state.positionOB[1].transform.localPosition.x, state.positionOB[1].transform.localPosition.y, -0.9f);
					boomCard3.transform.localPosition = new Vector3(state.positionOB[2].transform.localPosition.x, state.positionOB[2].transform.localPosition.y, -0.9f);
					boomCard1.name = "outboomcard1";
					boomCard2.name = "outboomcard2";
					boomCard3.name = "outboomcard3";
					boomCard1.GetComponent<CardDataValue>().Data = state.boomlist[0];
					boomCard2.GetComponent<CardDataValue>().Data = state.boomlist[1];
					boomCard3.GetComponent<CardDataValue>().Data = state.boomlist[2];
					YBHTCardStructure.DrawBigCard(boomCard1, boomCard1.GetComponent<CardDataValue>().Data, false);
					YBHTCardStructure.DrawBigCard(boomCard2, boomCard2.GetComponent<CardDataValue>().Data, false);
					YBHTCardStructure.DrawBigCard(boomCard3, boomCard3.GetComponent<CardDataValue>().Data, false);
					boomCard1.GetComponent<TweenTransform>().to = FindChild(CommonCard1, "Plane" + state.ob.name).transform;
					boomCard2.GetComponent<TweenTransform>().to = FindChild(CommonCard2, "Plane" + state.ob.name).transform;
					boomCard3.GetComponent<TweenTransform>().to = FindChild(CommonCard3, "Plane" + state.ob.name).transform;
					// All three levels are appended before a single SendBoomCard reports the
					// group. With two-digit levels this adds nine characters, so an empty pile
					// reaches length 9.
					GgpList[Convert.ToInt32(state.ob.name) - 1] += boomCard1.GetComponent<CardDataValue>().Data.Level + ",";
					GgpList[Convert.ToInt32(state.ob.name) - 1] += boomCard2.GetComponent<CardDataValue>().Data.Level + ",";
					GgpList[Convert.ToInt32(state.ob.name) - 1] += boomCard3.GetComponent<CardDataValue>().Data.Level + ",";
					byte boomLevel1 = Convert.ToByte(boomCard1.GetComponent<CardDataValue>().Data.Level);
					byte boomLevel2 = Convert.ToByte(boomCard2.GetComponent<CardDataValue>().Data.Level);
					byte boomLevel3 = Convert.ToByte(boomCard3.GetComponent<CardDataValue>().Data.Level);
					SendBoomCard(boomLevel1, boomLevel2, boomLevel3);
					// On this path the hand cards stay visible, and their colliders stay disabled
					// from the loop above.
					for (int l = 1; l < 11; l++)
					{
						FindChild(MyShouPaiTip, "mycardTip" + l).renderer.enabled = false;
					}
					Debug.Log("==当前玩家点击出牌===222222222====");
				}
				return;
			}
			// With no target pile and isHuang_MY set, the tapped card is played alone even though
			// it has at least two partners of its suit.
			if (isHuang_MY)
			{
				GameObject huangCard = (GameObject)Object.Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject);
				huangCard.transform.parent = CommonCard.transform;
				huangCard.transform.localScale = state.go.transform.localScale;
				huangCard.transform.localPosition = new Vector3(state.go.transform.localPosition.x, state.go.transform.localPosition.y, -0.9f);
				huangCard.name = "myoutcard";
				state.go.renderer.enabled = false;
				huangCard.GetComponent<CardDataValue>().Data = state.go.GetComponent<CardDataValue>().Data;
				YBHTCardStructure.DrawBigCard(huangCard, huangCard.GetComponent<CardDataValue>().Data, false);
				if (state.ob != null)
				{
					Debug.Log(string.Concat(new object[6] { "=========GgpList[int.Parse(ob.name)]===", GgpList[int.Parse(state.ob.name) - 1], "=ob.name==", state.ob.name, "==========", GgpList[int.Parse(state.ob.name) - 1].Length }));
					if (GgpList[int.Parse(state.ob.name) - 1].Length == 0)
					{
						huangCard.GetComponent<TweenTransform>().to = FindChild(CommonCard0, "Plane" + state.ob.name).transform;
					}
					else if (GgpList[int.Parse(state.ob.name) - 1].Length == 3)
					{
						huangCard.GetComponent<TweenTransform>().to = FindChild(CommonCard1, "Plane" + state.ob.name).transform;
					}
					else if (GgpList[int.Parse(state.ob.name) - 1].Length == 6)
					{
						huangCard.GetComponent<TweenTransform>().to = FindChild(CommonCard2, "Plane" + state.ob.name).transform;
					}
					else if (GgpList[int.Parse(state.ob.name) - 1].Length == 9)
					{
						huangCard.GetComponent<TweenTransform>().to = FindChild(CommonCard3, "Plane" + state.ob.name).transform;
					}
					else if (GgpList[int.Parse(state.ob.name) - 1].Length == 12)
					{
						huangCard.GetComponent<TweenTransform>().to = FindChild(CommonCard3, "Plane" + state.ob.name).transform;
					}
					GgpList[int.Parse(state.ob.name) - 1] += state.go.GetComponent<CardDataValue>().Data.Level + ",";
					Debug.Log("=========GgpList[(int.Parse(ob.name) - 1)======" + GgpList[int.Parse(state.ob.name) - 1]);
					Object.Destroy(huangCard.GetComponent<BoxCollider>());
					state.go.GetComponent<BoxCollider>().enabled = false;
					NGUITools.SetActive(Myspui_san, false);
					for (int j = 1; j < 11; j++)
					{
						FindChild(MyShouPaiTip, "mycardTip" + j).renderer.enabled = false;
					}
					int pile = int.Parse(state.ob.name) - 1;
					byte card = Convert.ToByte(FindChild(MyShouPai, state.go.name.ToString()).GetComponent<CardDataValue>().Data.Level);
					Debug.Log("======byte card=======" + card);
					Debug.Log(string.Concat(new object[4] { "========GgpList[p].Length===", GgpList[pile].Length, "=========", GgpList[pile] }));
					string pileText = pile.ToString();
					if (GgpList[pile].Length == 9)
					{
						if (GgpList[pile].Contains("92") || GgpList[pile].Contains("93"))
						{
							SendMyOutCard(card, Convert.ToByte(pileText), 0);
						}
					}
					if (GgpList[pile].Length == 6 || GgpList[pile].Length == 12 || GgpList[pile].Length == 15 || GgpList[pile].Length == 18)
					{
						SendMyOutCard(card, Convert.ToByte(pileText), 0);
					}
					else if (GgpList[pile].Length == 9 && (!GgpList[pile].Contains("92") || !GgpList[pile].Contains("93")))
					{
						Debug.Log(string.Concat(new object[4] { "===GgpList[p].Split(',')[0]====", GgpList[pile].Split(',')[0], "====GetYBHTKind==", GetYBHTKind(Convert.ToByte(GgpList[pile].Split(',')[0])) }));
						Debug.Log(string.Concat(new object[4] { "===GgpList[p].Split(',')[1]====", GgpList[pile].Split(',')[1], "====GetYBHTKind==", GetYBHTKind(Convert.ToByte(GgpList[pile].Split(',')[1])) }));
						if (GetYBHTKind(Convert.ToByte(GgpList[pile].Split(',')[0])) == YBHTKind.皮 && GetYBHTKind(Convert.ToByte(GgpList[pile].Split(',')[1])) == YBHTKind.皮)
						{
							SendMyOutCard(card, Convert.ToByte(pileText), Convert.ToByte(GgpList[pile].Split(',')[1]));
							Debug.Log("==SendMyOutCard====" + card);
						}
						else
						{
							if (GgpList[pile].Contains("92") || GgpList[pile].Contains("93"))
							{
								return;
							}
							StartCoroutine(delayshowfirstchiselect(card, pileText, pile, false));
							isfirstchi = true;
							SendMyOutCard(card, Convert.ToByte(pileText), 0);
						}
					}
					for (int k = 1; k < 11; k++)
					{
						FindChild(MyShouPaiTip, "mycardTip" + k).renderer.enabled = false;
					}
				}
				else
				{
					Transform[] commonChildren = CommonCard.GetComponentsInChildren<Transform>();
					// A Level 99 card takes no table slot: its copy is destroyed and the card is
					// sent with pile 0.
					if (state.go.GetComponent<CardDataValue>().Data.Level == 99)
					{
						NGUITools.Destroy(huangCard);
						StartCoroutine(delayDestoryBoomcard(huangCard, 0f));
						byte card = Convert.ToByte(FindChild(MyShouPai, state.go.name.ToString()).GetComponent<CardDataValue>().Data.Level);
						SendMyOutCard(card, 0, 0);
					}
					else
					{
						// The slot is the first i from 1 that has no child named i under
						// CommonCard. Renaming the copy to i marks the slot as taken for later
						// scans, and its level goes into GgpList[i - 1]. Example: children "1" and
						// "2" exist, so i is 3 and GgpList[2] grows.
						for (int i = 1; i < commonChildren.Length; i++)
						{
							if (FindChild(CommonCard, i.ToString()) == null)
							{
								Debug.Log("==SelectShouPai====iiiiiiiiiiiii=====" + i);
								huangCard.GetComponent<TweenTransform>().to = FindChild(CommonCard0, "Plane" + i).transform;
								huangCard.name = i + string.Empty;
								GgpList[i - 1] += state.go.GetComponent<CardDataValue>().Data.Level + ",";
								Debug.Log("=========GgpList[i - 1)======" + GgpList[i - 1]);
								break;
							}
						}
						byte card = Convert.ToByte(FindChild(MyShouPai, state.go.name.ToString()).GetComponent<CardDataValue>().Data.Level);
						Debug.Log("======byte card=======" + card);
						// int.Parse needs the loop above to have renamed the copy. If no free slot
						// was found, the name is still myoutcard and the parse throws
						// FormatException.
						int pile = int.Parse(huangCard.name) - 1;
						SendMyOutCard(card, Convert.ToByte(pile.ToString()), 0);
					}
					state.go.GetComponent<BoxCollider>().enabled = false;
					NGUITools.SetActive(Myspui_san, false);
					for (int j = 1; j < 11; j++)
					{
						FindChild(MyShouPaiTip, "mycardTip" + j).renderer.enabled = false;
					}
				}
			}
			else
			{
				// The prompt and its countdown start only when the prompt is hidden and
				// discardStatusd is not 1, so repeated taps do not restart the timer. When the 5
				// second countdown ends, state.OnHuangTimeout runs.
				if (!Huang.activeInHierarchy && 1 != discardStatusd)
				{
					NGUITools.SetActive(Huang, true);
					discardStatusd = 0;
					TimeCount.GetComponent<HTCountdowntimer>().index = 0;
					TimeCount.GetComponent<HTCountdowntimer>().BeginToCount();
					TimeCount.GetComponent<HTCountdowntimer>().WaitTime = 5f;
					TimeCount.GetComponent<HTCountdowntimer>().OnTimeStop = new HTCountdowntimer.TimeoutEvent(state.OnHuangTimeout);
				}
				// An isOpenSound of 0 selects the click clip, and 1 clears the clip so Play is
				// silent. Any other value keeps whatever clip was set before.
				if (0 == isOpenSound)
				{
					Sound_Texiao.GetComponent<UIPlaySound>().audioClip = (AssetsLoader.HTRes.sound["buttonclick"] as AudioClip);
				}
				if (1 == isOpenSound)
				{
					Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
				}
				Sound_Texiao.GetComponent<UIPlaySound>().Play();
				// Each tap while the prompt is open rebinds the three preview cards and the yes/no
				// handlers to this tap's state, so the most recent tap is the one that gets
				// confirmed.
				if (Huang != null && Huang.activeInHierarchy)
				{
					FindChild(Huang, "huangcard1").GetComponent<CardDataValue>().Data = state.boomlist[0];
					FindChild(Huang, "huangcard2").GetComponent<CardDataValue>().Data = state.boomlist[1];
					FindChild(Huang, "huangcard3").GetComponent<CardDataValue>().Data = state.boomlist[2];
					YBHTCardStructure.DrawBigCard(FindChild(Huang, "huangcard1"), FindChild(Huang, "huangcard1").GetComponent<CardDataValue>().Data, false);
					YBHTCardStructure.DrawBigCard(FindChild(Huang, "huangcard2"), FindChild(Huang, "huangcard2").GetComponent<CardDataValue>().Data, false);
					YBHTCardStructure.DrawBigCard(FindChild(Huang, "huangcard3"), FindChild(Huang, "huangcard3").GetComponent<CardDataValue>().Data, false);
					UIEventListener.Get(FindChild(Huang, "yes_btn")).onClick = state.OnHuangYes;
					UIEventListener.Get(FindChild(Huang, "no_btn")).onClick = state.OnHuangNo;
				}
			}
			if (state.ob != null)
			{
				NGUITools.SetActive(Myspui_san, false);
				for (int j = 1; j < 11; j++)
				{
					FindChild(MyShouPaiTip, "mycardTip" + j).renderer.enabled = false;
				}
			}
			return;
		}
		// With fewer than three non-99 cards of the suit, the tapped card is played alone from a
		// myoutcard prefab copy that replaces the hidden hand card.
		GameObject outCard = (GameObject)Object.Instantiate(AssetsLoader.HTRes.prefab["myoutcard"] as GameObject);
		outCard.transform.parent = CommonCard.transform;
		outCard.transform.localScale = state.go.transform.localScale;
		outCard.transform.localPosition = new Vector3(state.go.transform.localPosition.x, state.go.transform.localPosition.y, -0.9f);
		outCard.name = "myoutcard";
		state.go.renderer.enabled = false;
		outCard.GetComponent<CardDataValue>().Data = state.go.GetComponent<CardDataValue>().Data;
		YBHTCardStructure.DrawBigCard(outCard, outCard.GetComponent<CardDataValue>().Data, false);
		byte outCardLevel = Convert.ToByte(outCard.GetComponent<CardDataValue>().Data.Level);
		// Levels 92 and 93 skip the table piles. The copy flies to the first hidden MyChiCard_pi
		// slot from 1 to 24 and is destroyed after one second. showchicard is then started with
		// 1.5f and ZhuangIndex.
		if (state.go.GetComponent<CardDataValue>().Data.Level == 92 || state.go.GetComponent<CardDataValue>().Data.Level == 93)
		{
			EnableTimer();
			Debug.Log("=======特殊牌=11111111111======");
			for (int i = 1; i < 25; i++)
			{
				if (!FindChild(MyChiCard_pi, "MyChiCard_pi" + i).renderer.enabled)
				{
					outCard.GetComponent<TweenTransform>().to = FindChild(MyChiCard_pi, "MyChiCard_pi" + i).transform;
					break;
				}
				// The sound step sits after the break check inside the loop. It plays once for
				// each filled slot passed over, and not at all when slot 1 is already free.
				if (0 == isOpenSound)
				{
					Sound_Texiao.GetComponent<UIPlaySound>().audioClip = (AssetsLoader.HTRes.sound["chicard"] as AudioClip);
				}
				if (1 == isOpenSound)
				{
					Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
				}
				Sound_Texiao.GetComponent<UIPlaySound>().Play();
			}
			Debug.Log("=======特殊牌=222222222======");
			Object.Destroy(outCard, 1f);
			StartCoroutine(showchicard(outCardLevel, 1.5f, ZhuangIndex));
			// This case sends 13 as the pile argument rather than a GgpList index.
			SendMyOutCard(outCardLevel, 13, 0);
			Transform[] componentsInChildren = MyShouPai.GetComponentsInChildren<Transform>();
			// Only this branch turns the other hand cards' colliders back on. The tapped card's
			// collider is not touched here.
			for (int j = 1; j < componentsInChildren.Length; j++)
			{
				if (!componentsInChildren[j].gameObject.name.Equals(state.go.name))
				{
					componentsInChildren[j].gameObject.GetComponent<BoxCollider>().enabled = true;
				}
			}
			for (int k = 1; k < 11; k++)
			{
				FindChild(MyShouPaiTip, "mycardTip" + k).renderer.enabled = false;
			}
		}
		else if (state.ob != null)
		{
			// Example: ob named "4" gives pile 3, and layer selection reads GgpList[3] before the
			// append.
			int pile = int.Parse(state.ob.name) - 1;
			if (GgpList[pile].Length == 0)
			{
				outCard.GetComponent<TweenTransform>().to = FindChild(CommonCard0, "Plane" + state.ob.name).transform;
			}
			else if (GgpList[pile].Length == 3)
			{
				outCard.GetComponent<TweenTransform>().to = FindChild(CommonCard1, "Plane" + state.ob.name).transform;
			}
			else if (GgpList[pile].Length == 6)
			{
				outCard.GetComponent<TweenTransform>().to = FindChild(CommonCard2, "Plane" + state.ob.name).transform;
			}
			else if (GgpList[pile].Length == 9)
			{
				outCard.GetComponent<TweenTransform>().to = FindChild(CommonCard3, "Plane" + state.ob.name).transform;
			}
			else if (GgpList[pile].Length >= 12)
			{
				outCard.GetComponent<TweenTransform>().to = FindChild(CommonCard3, "Plane" + state.ob.name).transform;
			}
			GgpList[pile] += state.go.GetComponent<CardDataValue>().Data.Level + ",";
			Object.Destroy(outCard.GetComponent<BoxCollider>());
			state.go.GetComponent<BoxCollider>().enabled = false;
			NGUITools.SetActive(Myspui_san, false);
			for (int j = 1; j < 11; j++)
			{
				FindChild(MyShouPaiTip, "mycardTip" + j).renderer.enabled = false;
			}
			byte card = Convert.ToByte(FindChild(MyShouPai, state.go.name.ToString()).GetComponent<CardDataValue>().Data.Level);
			string pileText = pile.ToString();
			if (GgpList[pile].Length == 9)
			{
				if (GgpList[pile].Contains("92") || GgpList[pile].Contains("93"))
				{
					SendMyOutCard(card, Convert.ToByte(pileText), 0);
				}
			}
			if (GgpList[pile].Length == 6 || GgpList[pile].Length == 12 || GgpList[pile].Length == 15 || GgpList[pile].Length == 18)
			{
				SendMyOutCard(card, Convert.ToByte(pileText), 0);
			}
			else if (GgpList[pile].Length == 9 && (!GgpList[pile].Contains("92") || !GgpList[pile].Contains("93")))
			{
				// This uses the same two-皮 rule as the triple path. A plain card leads to the
				// first-chi prompt when the pile holds no 92 or 93 and is not a double 皮 pair.
				if (GetYBHTKind(Convert.ToByte(GgpList[pile].Split(',')[0])) == YBHTKind.皮 && GetYBHTKind(Convert.ToByte(GgpList[pile].Split(',')[1])) == YBHTKind.皮)
				{
					SendMyOutCard(card, Convert.ToByte(pileText), Convert.ToByte(GgpList[pile].Split(',')[1]));
				}
				else if (!GgpList[pile].Contains("92") && !GgpList[pile].Contains("93"))
				{
					StartCoroutine(delayshowfirstchiselect(card, pileText, pile, false));
					isfirstchi = true;
					SendMyOutCard(card, Convert.ToByte(pileText), 0);
				}
			}
			for (int l = 1; l < 11; l++)
			{
				FindChild(MyShouPaiTip, "mycardTip" + l).renderer.enabled = false;
			}
			// The outcard_chi clip marks a card that joined an existing pile chosen by AniSpToGgp.
			if (0 == isOpenSound)
			{
				Sound_Texiao.GetComponent<UIPlaySound>().audioClip = (AssetsLoader.HTRes.sound["outcard_chi"] as AudioClip);
			}
			if (1 == isOpenSound)
			{
				Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
			}
			Sound_Texiao.GetComponent<UIPlaySound>().Play();
		}
		else
		{
			Transform[] componentsInChildren2 = CommonCard.GetComponentsInChildren<Transform>();
			// With no target pile, a Level 99 card is sent with pile 0 and given no table slot.
			if (state.go.GetComponent<CardDataValue>().Data.Level == 99)
			{
				NGUITools.Destroy(outCard);
				StartCoroutine(delayDestoryBoomcard(outCard, 0f));
				byte card = Convert.ToByte(FindChild(MyShouPai, state.go.name.ToString()).GetComponent<CardDataValue>().Data.Level);
				SendMyOutCard(card, 0, 0);
				if (0 == isOpenSound)
				{
					Sound_Texiao.GetComponent<UIPlaySound>().audioClip = (AssetsLoader.HTRes.sound["outcard_nochi"] as AudioClip);
				}
				if (1 == isOpenSound)
				{
					Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
				}
				Sound_Texiao.GetComponent<UIPlaySound>().Play();
			}
			else
			{
				// Same free-slot scan as the isHuang_MY path: the first missing numeric child name
				// under CommonCard is used, and the copy is renamed to claim it.
				for (int i = 1; i < componentsInChildren2.Length; i++)
				{
					if (FindChild(CommonCard, i.ToString()) == null)
					{
						outCard.GetComponent<TweenTransform>().to = FindChild(CommonCard0, "Plane" + i).transform;
						outCard.name = i + string.Empty;
						GgpList[i - 1] += state.go.GetComponent<CardDataValue>().Data.Level + ",";
						break;
					}
				}
				byte card = Convert.ToByte(FindChild(MyShouPai, state.go.name.ToString()).GetComponent<CardDataValue>().Data.Level);
				// The pile index sent is the claimed slot number minus one. For example, a copy
				// renamed "3" sends pile 2, matching the GgpList entry written above.
				string pileText = (int.Parse(outCard.name) - 1).ToString();
				SendMyOutCard(card, Convert.ToByte(pileText), 0);
			}
			// Both outcomes end the same way: the hand card's collider is off, the tips and
			// Myspui_san are hidden, and the no-chi clip is played.
			state.go.GetComponent<BoxCollider>().enabled = false;
			NGUITools.SetActive(Myspui_san, false);
			for (int m = 1; m < 11; m++)
			{
				FindChild(MyShouPaiTip, "mycardTip" + m).renderer.enabled = false;
			}
			if (0 == isOpenSound)
			{
				Sound_Texiao.GetComponent<UIPlaySound>().audioClip = (AssetsLoader.HTRes.sound["outcard_nochi"] as AudioClip);
			}
			if (1 == isOpenSound)
			{
				Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
			}
			Sound_Texiao.GetComponent<UIPlaySound>().Play();
		}
	}
}
