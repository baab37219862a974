/*
 * Plays the local player's selected hand card when its turn times out, choosing between a single
 * card, a three-card play and a pile append. Each play is mirrored by a prefab clone parented
 * under CommonCard and tweened onto a mirror plane. GgpList holds one comma-separated string of
 * card levels per numbered table slot, and the string's length picks which layer (CommonCard0 to
 * CommonCard3) the next card lands on. AniSpToGgp decides the target slot: when it returns an
 * object, its name is read as a 1-based slot number. When it returns null, the first unused number
 * under CommonCard is taken. Afterwards the tip markers are hidden, Myspui_san is closed, and
 * further selection is locked or, for levels 92 and 93, reopened.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class YBHT_Main : GameParent
{
	/// <summary>
	/// go must carry a CardDataValue and sit under MyShouPai, since its level is later looked up
	/// there again by name.
	/// </summary>
	void SelectShouPaiChaoShi (GameObject go)
	{
		GameObject back = null;
		List<YBHTCard> listZhongTong = new List<YBHTCard> ();
		Debug.Log ("=====selectmyshoupai.name====" + go.name + "=====ZhuangIndex====" + ZhuangIndex);
		//此人的手牌
		Transform[] ts = MyShouPai.GetComponentsInChildren<Transform> ();
		// A non-null result must have a purely numeric name, because every use parses it and
		// subtracts one to index GgpList.
		back = AniSpToGgp (go);
		//重置定时
		EnableTimer ();
		StopCoroutine ("delaytimecount");
		//查找手牌中和选中牌相同的牌，放入到集合中
		List<GameObject> ShouPiList = new List<GameObject> ();
		// Starts at 1 because GetComponentsInChildren returns MyShouPai's own transform first.
		for (int i = 1; i < ts.Length; i++) {
			if (ts [i].gameObject.GetComponent<CardDataValue> () != null) {
				if (ts [i].gameObject.GetComponent<CardDataValue> ().Data.Suits == go.GetComponent<CardDataValue> ().Data.Suits) {
					// Cards of level 99 go into ShouPiList but not into listZhongTong, so
					// ShouPiList always holds at least as many entries as listZhongTong.
					if (ts [i].gameObject.GetComponent<CardDataValue> ().Data.Level != 99) {
						listZhongTong.Add (ts [i].gameObject.GetComponent<CardDataValue> ().Data);
					}
					ShouPiList.Add (ts [i].gameObject);
				}
			}
		}
		//其他手牌禁止选择
		for (int i = 1; i < ts.Length; i++) {
			// Matching is by name, so any other hand card sharing go's name also keeps its
			// collider, and each other child is expected to carry a BoxCollider.
			if (!ts [i].gameObject.name.Equals (go.name)) {
				ts [i].gameObject.GetComponent<BoxCollider> ().enabled = false;
			}
		}
		
		// Three or more same-suit hand cards whose level is not 99 lead to the three-card handling
		// below, and anything fewer is played as a single card.
		if (listZhongTong.Count >= 3) {
			if (back != null) {
				// The single-card path is used only when isHuang_MY is set, the suit equals
				// isHuang_MY_Suits and zongtonglist does not already contain it; otherwise three
				// cards are played together.
				if (isHuang_MY && go.GetComponent<CardDataValue> ().Data.Suits == isHuang_MY_Suits
						&& !zongtonglist.Contains (go.GetComponent<CardDataValue> ().Data.Suits)) {
					//反牌，换成黄牌
					GameObject myoutcardg = (GameObject)Instantiate (AssetsLoader.HTRes.prefab ["huangcard"] as GameObject);
					myoutcardg.transform.parent = CommonCard.transform;
					myoutcardg.transform.localScale = go.transform.localScale;
					// z is set to -0.9 so the clone renders in front of the hand card it replaces,
					// and go's renderer is then switched off.
					myoutcardg.transform.localPosition = new Vector3 (go.transform.localPosition.x, go.transform.localPosition.y, -0.9f);
					myoutcardg.name = "myoutcard";
					go.renderer.enabled = false;
					myoutcardg.GetComponent<CardDataValue> ().Data = go.GetComponent<CardDataValue> ().Data;
					YBHTCardStructure.DrawBigCard (myoutcardg, myoutcardg.GetComponent<CardDataValue> ().Data, false);
					byte card = System.Convert.ToByte (myoutcardg.GetComponent<CardDataValue> ().Data.Level);


					//跑跑镜子
					if (back != null) {
						Debug.Log ("=========GgpList[int.Parse(ob.name)]===" + GgpList [int.Parse (back.name) - 1] + "=ob.name==" + back.name + "==========" + GgpList [int.Parse (back.name) - 1].Length);
	
						// Layer follows the pile string's length. With two-digit levels each entry
						// adds three characters, so "" goes to CommonCard0, and "12," or "12,34,"
						// go to CommonCard1 or CommonCard2. Lengths 9 and 12 both use CommonCard3.
						if (GgpList [int.Parse (back.name) - 1].Length == 0) {
							myoutcardg.GetComponent<TweenTransform> ().to = FindChild (CommonCard0, "Plane" + back.name).transform;
						} else if (GgpList [int.Parse (back.name) - 1].Length == 3) {
							myoutcardg.GetComponent<TweenTransform> ().to = FindChild (CommonCard1, "Plane" + back.name).transform;
						} else if (GgpList [int.Parse (back.name) - 1].Length == 6) {
							myoutcardg.GetComponent<TweenTransform> ().to = FindChild (CommonCard2, "Plane" + back.name).transform;
						} else if (GgpList [int.Parse (back.name) - 1].Length == 9) {
							myoutcardg.GetComponent<TweenTransform> ().to = FindChild (CommonCard3, "Plane" + back.name).transform;
						} else if (GgpList [int.Parse (back.name) - 1].Length == 12) {
							myoutcardg.GetComponent<TweenTransform> ().to = FindChild (CommonCard3, "Plane" + back.name).transform;
						}
						// The append happens after the layer is chosen, so the length checks below
						// see the pile including this card.
						GgpList [int.Parse (back.name) - 1] += go.GetComponent<CardDataValue> ().Data.Level + ",";
						Debug.Log ("=========GgpList[(int.Parse(ob.name) - 1)======" + GgpList [int.Parse (back.name) - 1]);
						// Removing the clone's collider keeps the played card from being clicked
						// again.
						Destroy (myoutcardg.GetComponent<BoxCollider> ());
						go.GetComponent<BoxCollider> ().enabled = false;
						//隐藏四张的按钮
						NGUITools.SetActive (Myspui_san, false);
					
					
						for (int i = 1; i < 11; i++) {
							FindChild (MyShouPaiTip, "mycardTip" + i).renderer.enabled = false;
						}
					
						//打的牌
						int p = int.Parse (back.name) - 1;
					
						// The level is re-read from the MyShouPai child named like go, so
						// duplicate names resolve to whichever child FindChild returns.
						byte card2 = System.Convert.ToByte (FindChild (MyShouPai, go.name.ToString ()).GetComponent<CardDataValue> ().Data.Level);
						Debug.Log ("======byte card=======" + card2);
						Debug.Log ("========GgpList[p].Length===" + GgpList [p].Length + "=========" + GgpList [p]);
						string p2 = (int.Parse (back.name) - 1) + "";
						// Pile lengths of 6, 12, 15 or 18 after the append lead to no follow-up,
						// and only a length of 9 (three two-digit entries) can start the selection
						// below.
						if (GgpList [p].Length == 6 || GgpList [p].Length == 12 || GgpList [p].Length == 15 || GgpList [p].Length == 18) {
					
						} else {
							if (GgpList [p].Length == 9) {
								// The test fails only when the pile contains both "92" and "93" as
								// substrings.
								if (!GgpList [p].Contains ("92") || !GgpList [p].Contains ("93")) {
									Debug.Log ("===GgpList[p].Split(',')[0]====" + GgpList [p].Split (',') [0] + "====GetYBHTKind==" + GetYBHTKind (System.Convert.ToByte (GgpList [p].Split (',') [0])));
									Debug.Log ("===GgpList[p].Split(',')[1]====" + GgpList [p].Split (',') [1] + "====GetYBHTKind==" + GetYBHTKind (System.Convert.ToByte (GgpList [p].Split (',') [1])));
								
									// Split(',')[0] and [1] are the first two cards put on this
									// pile, read back as bytes for GetYBHTKind.
									if (GetYBHTKind (System.Convert.ToByte (GgpList [p].Split (',') [0])) == YBHTKind.皮
										&& GetYBHTKind (System.Convert.ToByte (GgpList [p].Split (',') [1])) == YBHTKind.皮) {
										Debug.Log ("==SendMyOutCard====" + card2);
									} else {
										// Returning here skips the second tip-hiding loop, but the
										// tips were already hidden above.
										if (GgpList [p].Contains ("92") || GgpList [p].Contains ("93")) {
											return;
										}
										// Uses the card, the slot index as both string and int,
										// and false. isfirstchi is set right after the coroutine
										// is started.
										StartCoroutine (delayshowfirstchiselect (card2, p2, p, false));
										isfirstchi = true;
									}
								}
							}
						}
				
						for (int i = 1
						     ; i < 11; i++) {
							FindChild (MyShouPaiTip, "mycardTip" + i).renderer.enabled = false;
						}
				
					} else {
						Transform[] myqTs = CommonCard.GetComponentsInChildren<Transform> ();
						if (go.GetComponent<CardDataValue> ().Data.Level == 99) {
							NGUITools.Destroy (myoutcardg);
							StartCoroutine (delayDestoryBoomcard (myoutcardg, 0f));
							byte card2 = System.Convert.ToByte (FindChild (MyShouPai, go.name.ToString ()).GetComponent<CardDataValue> ().Data.Level);
						} else {
							for (int i = 1; i < myqTs.Length; i++) {
								if (FindChild (CommonCard, i + "") == null) {
									Debug.Log ("==SelectShouPai====iiiiiiiiiiiii=====" + i);
									myoutcardg.GetComponent<TweenTransform> ().to = FindChild (CommonCard0, "Plane" + i).transform;
									myoutcardg.name = i + "";
								
									GgpList [i - 1] += go.GetComponent<CardDataValue> ().Data.Level + ",";
								
									Debug.Log ("=========GgpList[i - 1)======" + GgpList [i - 1]);
									break;
								}
							}
						
							byte handCard = System.Convert.ToByte (FindChild (MyShouPai, go.name.ToString ()).GetComponent<CardDataValue> ().Data.Level);
							Debug.Log ("======byte card=======" + handCard);
						
							string p1 = (int.Parse (myoutcardg.name) - 1) + "";
						}
					
						go.GetComponent<BoxCollider> ().enabled = false;
						NGUITools.SetActive (Myspui_san, false);
					
						for (int i = 1; i < 11; i++) {
							FindChild (MyShouPaiTip, "mycardTip" + i).renderer.enabled = false;
						}
					}
				} else {
					// Plays three cards at once as three "huangcard" clones, which are sent
					// together through SendBoomCard.
					GameObject myoutcardg = (GameObject)Instantiate (AssetsLoader.HTRes.prefab ["huangcard"] as GameObject);
					//暗牌
					GameObject myoutcardg1 = (GameObject)Instantiate (AssetsLoader.HTRes.prefab ["huangcard"] as GameObject);
					GameObject myoutcardg2 = (GameObject)Instantiate (AssetsLoader.HTRes.prefab ["huangcard"] as GameObject);
					myoutcardg.transform.parent = CommonCard.transform;
					myoutcardg1.transform.parent = CommonCard.transform;
					myoutcardg2.transform.parent = CommonCard.transform;
					myoutcardg.transform.localScale = go.transform.localScale;
					myoutcardg1.transform.localScale = go.transform.localScale;
					myoutcardg2.transform.localScale = go.transform.localScale;
					// Start positions come from the first three entries of ShouPiList, and card
					// data from the first three of listZhongTong. Both have at least three entries
					// because of the count check above.
					myoutcardg.transform.localPosition = new Vector3 (ShouPiList [0].transform.localPosition.x, ShouPiList [0].transform.localPosition.y, -0.9f);
					myoutcardg1.transform.localPosition = new Vector3 (ShouPiList [1].transform.localPosition.x, ShouPiList [1].transform.localPosition.y, -0.9f);
					myoutcardg2.transform.localPosition = new Vector3 (ShouPiList [2].transform.localPosition.x, ShouPiList [2].transform.localPosition.y, -0.9f);
					myoutcardg.name = "outboomcard1";
					myoutcardg1.name = "outboomcard2";
					myoutcardg2.name = "outboomcard3";
					myoutcardg.GetComponent<CardDataValue> ().Data = listZhongTong [0];
					myoutcardg1.GetComponent<CardDataValue> ().Data = listZhongTong [1];
					myoutcardg2.GetComponent<CardDataValue> ().Data = listZhongTong [2];
					YBHTCardStructure.DrawBigCard (myoutcardg, myoutcardg.GetComponent<CardDataValue> ().Data, false);
					YBHTCardStructure.DrawBigCard (myoutcardg1, myoutcardg1.GetComponent<CardDataValue> ().Data, false);
					YBHTCardStructure.DrawBigCard (myoutcardg2, myoutcardg2.GetComponent<CardDataValue> ().Data, false);
				
				
					//跑到打的镜子上面
					myoutcardg.GetComponent<TweenTransform> ().to = FindChild (CommonCard1, "Plane" + back.name).transform;
					myoutcardg1.GetComponent<TweenTransform> ().to = FindChild (CommonCard2, "Plane" + back.name).transform;
					myoutcardg2.GetComponent<TweenTransform> ().to = FindChild (CommonCard3, "Plane" + back.name).transform;
					
					// Three levels are appended in clone order, so a pile that started empty
					// becomes e.g. "12,12,12,".
					GgpList [System.Convert.ToInt32 (back.name) - 1] += myoutcardg.GetComponent<CardDataValue> ().Data.Level + ",";
					GgpList [System.Convert.ToInt32 (back.name) - 1] += myoutcardg1.GetComponent<CardDataValue> ().Data.Level + ",";
					GgpList [System.Convert.ToInt32 (back.name) - 1] += myoutcardg2.GetComponent<CardDataValue> ().Data.Level + ",";
				
					byte card1 = System.Convert.ToByte (myoutcardg.GetComponent<CardDataValue> ().Data.Level);
					byte card2 = System.Convert.ToByte (myoutcardg1.GetComponent<CardDataValue> ().Data.Level);
					byte card3 = System.Convert.ToByte (myoutcardg2.GetComponent<CardDataValue> ().Data.Level);
					// Convert.ToByte throws OverflowException for levels above 255, before
					// SendBoomCard is reached.
					SendBoomCard (card1, card2, card3);
					for (int i = 1; i < 11; i++) {
						FindChild (MyShouPaiTip, "mycardTip" + i).renderer.enabled = false;
					}
				}
			} else {
				// With no target slot, a new slot is opened, and isHuang_MY only decides whether
				// Huang is hidden first.
				if (isHuang_MY) {
					//反牌，换成黄牌
					GameObject myoutcardg = (GameObject)Instantiate (AssetsLoader.HTRes.prefab ["huangcard"] as GameObject);
					myoutcardg.transform.parent = CommonCard.transform;
					myoutcardg.transform.localScale = go.transform.localScale;
					myoutcardg.transform.localPosition = new Vector3 (go.transform.localPosition.x, go.transform.localPosition.y, -0.9f);
					myoutcardg.name = "myoutcard";
					go.renderer.enabled = false;
					myoutcardg.GetComponent<CardDataValue> ().Data = go.GetComponent<CardDataValue> ().Data;
					YBHTCardStructure.DrawBigCard (myoutcardg, myoutcardg.GetComponent<CardDataValue> ().Data, false);
					byte card = System.Convert.ToByte (myoutcardg.GetComponent<CardDataValue> ().Data.Level);

					// The transform list is taken after the clone is parented, so it counts
					// CommonCard itself, the new clone and all other descendants, and this count
					// bounds the slot search.
					Transform[] myqTs = CommonCard.GetComponentsInChildren<Transform> ();
					// A level-99 card is not placed on the table: its clone is destroyed, and no
					// GgpList entry is written.
					if (go.GetComponent<CardDataValue> ().Data.Level == 99) {
						NGUITools.Destroy (myoutcardg);
						StartCoroutine (delayDestoryBoomcard (myoutcardg, 0f));
						byte card2 = System.Convert.ToByte (FindChild (MyShouPai, go.name.ToString ()).GetComponent<CardDataValue> ().Data.Level);
					} else {
						// Picks the lowest number i with no child named i under CommonCard. With
						// children "1" and "2" present, i becomes 3 if the list has more than
						// three transforms.
						for (int i = 1; i < myqTs.Length; i++) {
							if (FindChild (CommonCard, i + "") == null) {
								Debug.Log ("==SelectShouPai====iiiiiiiiiiiii=====" + i);
								myoutcardg.GetComponent<TweenTransform> ().to = FindChild (CommonCard0, "Plane" + i).transform;
								myoutcardg.name = i + "";
							
								// The new slot's pile string is GgpList[i - 1], matching the
								// 1-based number the clone now carries as its name.
								GgpList [i - 1] += go.GetComponent<CardDataValue> ().Data.Level + ",";
							
								Debug.Log ("=========GgpList[i - 1)======" + GgpList [i - 1]);
								break;
							}
						}
					
						byte handCard = System.Convert.ToByte (FindChild (MyShouPai, go.name.ToString ()).GetComponent<CardDataValue> ().Data.Level);
						Debug.Log ("======byte card=======" + handCard);
					
						// Parsing works only after the loop has renamed the clone from "myoutcard"
						// to a number.
						string p1 = (int.Parse (myoutcardg.name) - 1) + "";
					}
				
					go.GetComponent<BoxCollider> ().enabled = false;
					NGUITools.SetActive (Myspui_san, false);
				
					for (int i = 1; i < 11; i++) {
						FindChild (MyShouPaiTip, "mycardTip" + i).renderer.enabled = false;
					}
				} else {
					// Differs from the branch above only by hiding Huang before placing the card.
					NGUITools.SetActive (Huang, false);
					GameObject myoutcardg = (GameObject)Instantiate (AssetsLoader.HTRes.prefab ["huangcard"] as GameObject);
					myoutcardg.transform.parent = CommonCard.transform;
					myoutcardg.transform.localScale = go.transform.localScale;
					myoutcardg.transform.localPosition = new Vector3 (go.transform.localPosition.x, go.transform.localPosition.y, -0.9f);
					myoutcardg.name = "myoutcard";
					go.renderer.enabled = false;
					myoutcardg.GetComponent<CardDataValue> ().Data = go.GetComponent<CardDataValue> ().Data;
					YBHTCardStructure.DrawBigCard (myoutcardg, myoutcardg.GetComponent<CardDataValue> ().Data, false);
					byte card = System.Convert.ToByte (myoutcardg.GetComponent<CardDataValue> ().Data.Level);

					Transform[] myqTs = CommonCard.GetComponentsInChildren<Transform> ();
					// As above, a level-99 card only has its clone destroyed, without touching
					// GgpList.
					if (go.GetComponent<CardDataValue> ().Data.Level == 99) {
						NGUITools.Destroy (myoutcardg);
						StartCoroutine (delayDestoryBoomcard (myoutcardg, 0f));
						byte card2 = System.Convert.ToByte (FindChild (MyShouPai, go.name.ToString ()).GetComponent<CardDataValue> ().Data.Level);
					} else {
						// Same lowest-free-number search, for which the clone's "myoutcard" name
						// never matches.
						for (int i = 1; i < myqTs.Length; i++) {
							if (FindChild (CommonCard, i + "") == null) {
								Debug.Log ("==SelectShouPai====iiiiiiiiiiiii=====" + i);
								myoutcardg.GetComponent<TweenTransform> ().to = FindChild (CommonCard0, "Plane" + i).transform;
								myoutcardg.name = i + "";
							
								GgpList [i - 1] += go.GetComponent<CardDataValue> ().Data.Level + ",";
							
								Debug.Log ("=========GgpList[i - 1)======" + GgpList [i - 1]);
								break;
							}
						}
					
						byte handCard = System.Convert.ToByte (FindChild (MyShouPai, go.name.ToString ()).GetComponent<CardDataValue> ().Data.Level);
						Debug.Log ("======byte card=======" + handCard);
					
						string p1 = (int.Parse (myoutcardg.name) - 1) + "";
					}
				
					go.GetComponent<BoxCollider> ().enabled = false;
					NGUITools.SetActive (Myspui_san, false);
				
					for (int i = 1; i < 11; i++) {
						FindChild (MyShouPaiTip, "mycardTip" + i).renderer.enabled = false;
					}
				}
			}
		} else {
			// Fewer than three matching cards: a single card is played with the "myoutcard" prefab
			// instead of "huangcard".
			GameObject myoutcardg = (GameObject)Instantiate (AssetsLoader.HTRes.prefab ["myoutcard"] as GameObject);
			myoutcardg.transform.parent = CommonCard.transform;
			myoutcardg.transform.localScale = go.transform.localScale;
			myoutcardg.transform.localPosition = new Vector3 (go.transform.localPosition.x, go.transform.localPosition.y, -0.9f);
			myoutcardg.name = "myoutcard";
			go.renderer.enabled = false;
			myoutcardg.GetComponent<CardDataValue> ().Data = go.GetComponent<CardDataValue> ().Data;
			YBHTCardStructure.DrawBigCard (myoutcardg, myoutcardg.GetComponent<CardDataValue> ().Data, false);
			byte card = System.Convert.ToByte (myoutcardg.GetComponent<CardDataValue> ().Data.Level);

			// Levels 92 and 93 go to the MyChiCard_pi row instead of a table slot, and they unlock
			// the hand again afterwards.
			if (go.GetComponent<CardDataValue> ().Data.Level == 92 || go.GetComponent<CardDataValue> ().Data.Level == 93) {
				// Scans slots 1 to 24 and targets the first whose renderer is off. The sound block
				// runs once for each occupied slot passed before it: with slots 1 and 2 filled, it
				// plays twice and the card goes to slot 3.
				for (int i = 1; i < 25; i++) {
					if (!FindChild (MyChiCard_pi, "MyChiCard_pi" + i).renderer.enabled) {
						myoutcardg.GetComponent<TweenTransform> ().to = FindChild (MyChiCard_pi, "MyChiCard_pi" + i).transform;
						break;
					}
					// isOpenSound 0 sets the "chicard" clip and 1 sets no clip, and any other
					// value keeps the previous clip before Play.
					if (isOpenSound == 0) {
						Sound_Texiao.GetComponent<UIPlaySound> ().audioClip = AssetsLoader.HTRes.sound ["chicard"] as AudioClip;
					}
					if (isOpenSound == 1) {
						Sound_Texiao.GetComponent<UIPlaySound> ().audioClip = null;
					}
					Sound_Texiao.GetComponent<UIPlaySound> ().Play ();
				}
				// Both coroutines are given the same 1.5-second delay, and showchicard also
				// receives ZhuangIndex.
				StartCoroutine (delayDestoryspecard (myoutcardg, 1.5f));
				StartCoroutine (showchicard (card, 1.5f, ZhuangIndex));
				Transform[] shouPaiTs = MyShouPai.GetComponentsInChildren<Transform> ();
				// Reverses the collider lock set at the start, so the player can pick again after
				// this card.
				for (int i = 1; i < shouPaiTs.Length; i++) {
					if (!shouPaiTs [i].gameObject.name.Equals (go.name)) {
						shouPaiTs [i].gameObject.GetComponent<BoxCollider> ().enabled = true;
					}
				}
				for (int i = 1; i < 11; i++) {
					FindChild (MyShouPaiTip, "mycardTip" + i).renderer.enabled = false;
				}
			} else if (back != null) {
				// Slot number back.name is 1-based, so "3" selects GgpList[2].
				int index = int.Parse (back.name) - 1;
				if (GgpList [index].Length == 0) {
					myoutcardg.GetComponent<TweenTransform> ().to = FindChild (CommonCard0, "Plane" + back.name).transform;
				} else if (GgpList [index].Length == 3) {
					myoutcardg.GetComponent<TweenTransform> ().to = FindChild (CommonCard1, "Plane" + back.name).transform;
				} else if (GgpList [index].Length == 6) {
					myoutcardg.GetComponent<TweenTransform> ().to = FindChild (CommonCard2, "Plane" + back.name).transform;
				} else if (GgpList [index].Length == 9) {
					myoutcardg.GetComponent<TweenTransform> ().to = FindChild (CommonCard3, "Plane" + back.name).transform;
				} else if (GgpList [index].Length >= 12) {
					myoutcardg.GetComponent<TweenTransform> ().to = FindChild (CommonCard3, "Plane" + back.name).transform;
				}
				// As above, the level is appended after choosing the layer, so the follow-up check
				// sees the new length.
				GgpList [index] += go.GetComponent<CardDataValue> ().Data.Level + ",";
				Destroy (myoutcardg.GetComponent<BoxCollider> ());
				go.GetComponent<BoxCollider> ().enabled = false;
				NGUITools.SetActive (Myspui_san, false);

				for (int i = 1; i < 11; i++) {
					FindChild (MyShouPaiTip, "mycardTip" + i).renderer.enabled = false;
				}

				int p = int.Parse (back.name) - 1;
				byte card2 = System.Convert.ToByte (FindChild (MyShouPai, go.name.ToString ()).GetComponent<CardDataValue> ().Data.Level);
				string p2 = (int.Parse (back.name) - 1) + "";
				// Lengths 6, 12, 15 and 18 end with no follow-up, and only 9 is examined.
				if (GgpList [p].Length == 6 || GgpList [p].Length == 12 || GgpList [p].Length == 15 || GgpList [p].Length == 18) {

				} else {
					if (GgpList [p].Length == 9) {
						if (!GgpList [p].Contains ("92") || !GgpList [p].Contains ("93")) {
							// Continues when either of the first two pile cards is not of kind 皮.
							// This is the same case that starts the coroutine in the three-card
							// path.
							if (GetYBHTKind (System.Convert.ToByte (GgpList [p].Split (',') [0])) != YBHTKind.皮
								|| GetYBHTKind (System.Convert.ToByte (GgpList [p].Split (',') [1])) != YBHTKind.皮) {
								Debug.Log ("==吃牌吃牌吃牌吃牌=吃牌====吃牌===吃牌==吃牌==111=");
								// A pile containing "92" or "93" ends the method here, without
								// starting the selection coroutine.
								if (GgpList [p].Contains ("92") || GgpList [p].Contains ("93")) {
									return;
								}
								StartCoroutine (delayshowfirstchiselect (card2, p2, p, false));
								isfirstchi = true;
								Debug.Log ("==吃牌吃牌吃牌吃牌=吃牌====吃牌===吃牌==吃牌==22222222222=");
							}
						}
					}
				}

				for (int i = 1; i < 11; i++) {
					FindChild (MyShouPaiTip, "mycardTip" + i).renderer.enabled = false;
				}
			} else {
				// No target slot: the card opens the lowest free numbered slot, as in the paths
				// above.
				Transform[] myqTs = CommonCard.GetComponentsInChildren<Transform> ();
				if (go.GetComponent<CardDataValue> ().Data.Level == 99) {
					NGUITools.Destroy (myoutcardg);
					StartCoroutine (delayDestoryBoomcard (myoutcardg, 0f));
					byte card2 = System.Convert.ToByte (FindChild (MyShouPai, go.name.ToString ()).GetComponent<CardDataValue> ().Data.Level);
				} else {
					for (int i = 1; i < myqTs.Length; i++) {
						if (FindChild (CommonCard, i + "") == null) {
							myoutcardg.GetComponent<TweenTransform> ().to = FindChild (CommonCard0, "Plane" + i).transform;
							myoutcardg.name = i + "";

							GgpList [i - 1] += go.GetComponent<CardDataValue> ().Data.Level + ",";
							break;
						}
					}

					byte handCard = System.Convert.ToByte (FindChild (MyShouPai, go.name.ToString ()).GetComponent<CardDataValue> ().Data.Level);
					// As before, this parse relies on the search loop having given the clone a
					// numeric name.
					string p1 = (int.Parse (myoutcardg.name) - 1) + "";
				}

				// go stays visible only through its clone, and its collider is switched off so it
				// cannot be played twice.
				go.GetComponent<BoxCollider> ().enabled = false;
				NGUITools.SetActive (Myspui_san, false);

				for (int i = 1; i < 11; i++) {
					FindChild (MyShouPaiTip, "mycardTip" + i).renderer.enabled = false;
				}
			}
		}
	}
}
