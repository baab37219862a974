/*
 * Plays the deal-in and tile-insertion animations for a four-seat mahjong table. It places each
 * seat's hand object, plays clips by name and moves tile GameObjects between hand mount points and
 * per-seat parents. ZhiSaiZi animates the dealer seat's hand, then after 1.5 s LightEast swaps
 * that seat's wind-button texture. MaPai starts staggered coroutines that run QiPaiDiGui, which
 * calls itself and advances a per-seat counter; GuaPaiEvent and XiaPaiEvent read the same counters
 * to pick which tiles to attach or lay down. InsertMJ picks a random slot, groups the tiles to
 * shift and sets target positions, which GuaMj, XieZai and the Move*ShouPai methods then use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class Dzmj_Main : GameParent {

	/// <summary>
	/// 庄闲指示器的动画
	/// </summary>
	private void ZhiSaiZi(int zhuangjiaIndex) {
        // aniState stays null when the direction matches none of the four cases; the null check
        // below then skips the speed change.
        AnimationState aniState = null;

        // getPlayerDirection is called again when LightEast is started, so both calls need to map
        // zhuangjiaIndex to the same seat.
        switch (getPlayerDirection(zhuangjiaIndex))
        {
            case DeskDircetion.当前:
                // Sex picks both the clip and the hand position: true plays button02 from a spot
                // slightly nearer the centre and lower (12.78 against 13.8), and false plays
                // button01.
                if (GlobalClass.CurrentPlayer.Sex) {
                    SelfHand.transform.position = new Vector3(0f, 12.78f, -48.73f);
                    SelfHand.animation.Play("button02");
                    aniState = SelfHand.animation["button02"];
                } else {
                    SelfHand.transform.position = new Vector3(0f, 13.8f, -50f);
                    SelfHand.animation.Play("button01");
                    aniState = SelfHand.animation["button01"];
                }
                break;
            case DeskDircetion.右边:
                if (RightPlayer.Sex) {
                    RightHand.transform.position = new Vector3(48.73f, 12.78f, 0f);
                    RightHand.animation.Play("button02");
                    aniState = RightHand.animation["button02"];
                } else {
                    RightHand.transform.position = new Vector3(50f, 13.8f, 0f);
                    RightHand.animation.Play("button01");
                    aniState = RightHand.animation["button01"];
                }
                break;
            case DeskDircetion.对面:
                if (DmPlayer.Sex) {
                    DmHand.transform.position = new Vector3(0f, 12.78f, 48.73f);
                    DmHand.animation.Play("button02");
                    aniState = DmHand.animation["button02"];
                } else {
                    DmHand.transform.position = new Vector3(0f, 13.8f, 50f);
                    DmHand.animation.Play("button01");
                    aniState = DmHand.animation["button01"];
                }
                break;
            case DeskDircetion.左边:
                if (LeftPlayer.Sex) {
                    LeftHand.transform.position = new Vector3(-48.73f, 12.78f, 0f);
                    LeftHand.animation.Play("button02");
                    aniState =  LeftHand.animation["button02"];
                } else {
                    LeftHand.transform.position = new Vector3(-50f, 13.8f, 0f);
                    LeftHand.animation.Play("button01");
                    aniState =  LeftHand.animation["button01"];
                }
                break;
        }

        if (aniState != null) {
            // Setting speed on the AnimationState after Play changes the clip that is already
            // running, so this one clip plays at 1.3× without touching the others.
            aniState.speed = 1.3f;
        }

        // The coroutine takes the direction, not the index, so the texture goes on the same seat
        // whose hand was animated above.
        StartCoroutine(LightEast(getPlayerDirection(zhuangjiaIndex)));
	}

    /// <summary>
    /// Waits 1.5 s so the texture change comes after the hand animation has started. The key is
    /// ZhuangjiaUser.Eswn plus "_red", read from the field when the wait ends, so that field must
    /// be set by then.
    /// </summary>
    private IEnumerator LightEast(DeskDircetion dir) {
        yield return new WaitForSeconds(1.5f);

        switch (dir) {
            case DeskDircetion.当前:
                // Each seat has its own wind-button object (0141, 0143, 0145, 0147 for the four
                // directions in order), but all four get the same texture key.
                Btn_Feng_0141.renderer.material.mainTexture = Texture_Feng[ZhuangjiaUser.Eswn + "_red"];
                break;
            case DeskDircetion.右边:
                Btn_Feng_0143.renderer.material.mainTexture = Texture_Feng[ZhuangjiaUser.Eswn + "_red"];
                break;
            case DeskDircetion.对面:
                Btn_Feng_0145.renderer.material.mainTexture = Texture_Feng[ZhuangjiaUser.Eswn + "_red"];
                break;
            case DeskDircetion.左边:
                Btn_Feng_0147.renderer.material.mainTexture = Texture_Feng[ZhuangjiaUser.Eswn + "_red"];
                break;
        }
    }


	/// <summary>
	/// 麻牌入场
	/// </summary>
	private void MaPai() {
        // Places the three other seats' hands at their starting spots before any chain begins. The
        // self hand is neither moved nor started here.
        RightHand.transform.position = new Vector3(49.95f, 12.81f, -3.9f);
        DmHand.transform.position = new Vector3(3.9f, 12.81f, 49.95f);
        LeftHand.transform.position = new Vector3(-49.95f, 12.81f, 3.9f);

        // The coroutines are staggered 0, 0.1 and 0.2 s apart. The seat that starts first depends
        // on the dealer's direction, and 当前 uses the same order as 右边.
        switch (getPlayerDirection(ZhuangJiaIndex)) {

            case DeskDircetion.当前:
                StartCoroutine(RightQiPai(0));
                StartCoroutine(DmQiPai(0.1f));
                StartCoroutine(LeftQiPai(0.2f));
                break;
            case DeskDircetion.右边:
                StartCoroutine(RightQiPai(0));
                StartCoroutine(DmQiPai(0.1f));
                StartCoroutine(LeftQiPai(0.2f));
                break;
            case DeskDircetion.对面:
                StartCoroutine(DmQiPai(0));
                StartCoroutine(LeftQiPai(0.1f));
                StartCoroutine(RightQiPai(0.2f));
                break;
            case DeskDircetion.左边:

                StartCoroutine(LeftQiPai(0));
                StartCoroutine(RightQiPai(0.1f));
                StartCoroutine(DmQiPai(0.2f));
                break;
        }
	}
	
	/// <summary>
	/// Each of these four coroutines waits its delay and then starts QiPaiDiGui. The last type
	/// argument picks the seat (0 self, 1 right, 2 opposite, 3 left). x, y, z are used only when
	/// the step reaches 4.
	/// </summary>
	private IEnumerator SelftQiPai(float seconds) {
        yield return new WaitForSeconds(seconds);
        // Passes the counter's value at this moment. After that, QiPaiDiGui reads the field again
        // after each round.
        StartCoroutine(QiPaiDiGui(SelfHand, QiPaiSelfNum, 7.95f, 12.81f, -50f, 0));
	}
	
	private IEnumerator RightQiPai(float seconds) {
        yield return new WaitForSeconds(seconds);
        StartCoroutine(QiPaiDiGui(RightHand, QiPaiRightNum, 50f, 12.81f, 9.15f, 1));
	}
	
	private IEnumerator DmQiPai(float seconds) {
        yield return new WaitForSeconds(seconds);
        StartCoroutine(QiPaiDiGui(DmHand, QiPaiDmNum, -9.15f, 12.81f, 50f, 2));
	}
	
	private IEnumerator LeftQiPai(float seconds) {
        yield return new WaitForSeconds(seconds);
        StartCoroutine(QiPaiDiGui(LeftHand, QiPaiLeftNum, -50f, 12.81f, -9.15f, 3));
    }
	
	
	/// <summary>
	/// Runs one push round and then starts itself again with the updated counter. Example: with a
	/// counter of 3 on entry, the 1.2 s wait ends, the counter becomes 4 and the hand moves 7.6
	/// units; the next call takes the step == 4 branch. After that the counter is 5 and the chain
	/// stops.
	/// </summary>
	private IEnumerator QiPaiDiGui(GameObject hand, int step, float x, float y, float z, int type) {

		AnimationState anstate = null;
		
		// On the fourth round the hand jumps to the given x, y, z and plays the lower-case
		// pushmjone clip. Earlier rounds play PushMJ from wherever the previous round left the
		// hand.
		if(step == 4) {
			hand.transform.position = new Vector3(x, y, z);
			hand.animation.Play("pushmjone0" + (type + 1));
			anstate = hand.animation["pushmjone0" + (type + 1)];
		} else {
			// Clip names are built from type + 1, so type 0 maps to suffix 01 and type 3 to suffix
			// 04.
			hand.animation.Play("PushMJ0" + (type + 1));
			anstate = hand.animation["PushMJ0" + (type + 1)];
		}

		// Speed 2 sets the pace of the clip, while the 1.2 s wait below is a fixed time that does
		// not follow the clip's length.
		anstate.speed = 2;
		yield return new WaitForSeconds(1.2f);
		
		// The counter is incremented only after the wait. If GuaPaiEvent or XiaPaiEvent run while
		// the clip plays, they still see this round's step.
		switch(type) {
			case 0:
				QiPaiSelfNum ++;
				step = QiPaiSelfNum;
				// Each seat moves along its own edge by 7.6 units, +x for self, +z for right, −x
				// for opposite and −z for left. The other axis is reset to the edge constant
				// (±49.95).
				hand.transform.position = new Vector3(hand.transform.position.x + 7.6f, 12.81f, -49.95f);
				break;
			case 1:
				QiPaiRightNum ++;
				step = QiPaiRightNum;
				hand.transform.position = new Vector3(49.95f, 12.81434f, hand.transform.position.z + 7.6f);
				break;
			case 2:
				QiPaiDmNum ++;
				step = QiPaiDmNum;
				hand.transform.position = new Vector3(hand.transform.position.x - 7.6f, 12.81f, 49.95f);
				break;
			case 3:
				QiPaiLeftNum ++;
				step = QiPaiLeftNum;
				hand.transform.position = new Vector3(-49.95f, 12.81f, hand.transform.position.z - 7.6f);
				break;
		}
        
		// With the counter now above 4 the chain ends, and only the self seat (type 0) goes on to
		// sort its hand.
		if(step <= 4) {
			StartCoroutine(QiPaiDiGui(hand, step, x, y, z, type));
		} else {
		    if (type == 0) {
		        StartCoroutine(MyShouPaiPaiXu());
		    }
		}		
	}

    /// <summary>
    /// The 0.2 s delay lets the last push round finish before ShouPaiPaiXu(false) rearranges the
    /// self hand.
    /// </summary>
    private IEnumerator MyShouPaiPaiXu() {
        yield return new WaitForSeconds(0.2f);
        ShouPaiPaiXu(false);
    }
	
	
	/// <summary>
	/// 刮牌动作
	/// </summary>
	/// <param name='type'>
	/// 刮牌位置类型
	/// </param>
	public void GuaPaiEvent(int type) {
		
		// MyRotation is a shared field. It is set here for the single-tile attach, and XiaPaiEvent
		// overwrites it for seats 1–3.
		MyRotation.eulerAngles = new Vector3(0, 0, 180);
		
		switch(type) {
			case 0:
				// On round 4 only tile 12 is attached, to the single "pushcard" mount and flipped
				// 180° about z. Earlier rounds attach a block of four.
				if(QiPaiSelfNum == 4) {
					MyShouPai[12].SetActive(true);
					MyShouPai[12].transform.parent = SelfHandParent["pushcard"].transform;
					MyShouPai[12].transform.localPosition = new Vector3(0, 0, 0);
					MyShouPai[12].transform.localRotation = MyRotation;
				} else {
					// The block is indices (n−1)*4 to (n−1)*4+3, and i % 4 + 1 picks mounts
					// pushcard01–04. Example: counter 2 gives tiles 4–7 on mounts 01, 02, 03, 04.
					for(int i = (QiPaiSelfNum - 1) * 4; i < (QiPaiSelfNum - 1) * 4 + 4; i ++) {
						MyShouPai[i].SetActive(true);
						// Setting parent and then a zero localPosition snaps each tile onto its
						// mount, so it follows the hand bone while the clip plays.
						MyShouPai[i].transform.parent = SelfHandParent["pushcard0" + (i % 4 + 1)].transform;
						MyShouPai[i].transform.localPosition = new Vector3(0, 0, 0);
					}	
				}
				break;
			case 1:
				if(QiPaiRightNum == 4) {
					RightShouPai[12].SetActive(true);
					RightShouPai[12].transform.parent = RightHandParent["pushcard"].transform;
					RightShouPai[12].transform.localPosition = new Vector3(0, 0, 0);
					RightShouPai[12].transform.localRotation = MyRotation;
				} else {
					for(int i = (QiPaiRightNum - 1) * 4; i < (QiPaiRightNum - 1) * 4 + 4; i ++) {
						RightShouPai[i].SetActive(true);
						RightShouPai[i].transform.parent = RightHandParent["pushcard0" + (i % 4 + 1)].transform;
						RightShouPai[i].transform.localPosition = new Vector3(0, 0, 0);
					}	
				}
				break;
			case 2:
				if(QiPaiDmNum == 4) {
					DmShouPai[12].SetActive(true);
					DmShouPai[12].transform.parent = DmHandParent["pushcard"].transform;
					DmShouPai[12].transform.localPosition = new Vector3(0, 0, 0);
					DmShouPai[12].transform.localRotation = MyRotation;
				} else {
					for(int i = (QiPaiDmNum - 1) * 4; i < (QiPaiDmNum - 1) * 4 + 4; i ++) {
						DmShouPai[i].SetActive(true);
						DmShouPai[i].transform.parent = DmHandParent["pushcard0" + (i % 4 + 1)].transform;
						DmShouPai[i].transform.localPosition = new Vector3(0, 0, 0);
					}	
				}
				break;
			case 3:
				if(QiPaiLeftNum == 4) {
					LeftShouPai[12].SetActive(true);
					LeftShouPai[12].transform.parent = LeftHandParent["pushcard"].transform;
					LeftShouPai[12].transform.localPosition = new Vector3(0, 0, 0);
					LeftShouPai[12].transform.localRotation = MyRotation;
				} else {
					for(int i = (QiPaiLeftNum - 1) * 4; i < (QiPaiLeftNum - 1) * 4 + 4; i ++) {
						LeftShouPai[i].SetActive(true);
						LeftShouPai[i].transform.parent = LeftHandParent["pushcard0" + (i % 4 + 1)].transform;
						LeftShouPai[i].transform.localPosition = new Vector3(0, 0, 0);
					}	
				}
				break;
		}
	}


    /// <summary>
    /// 下牌动画
    /// </summary>
    public void XiaPaiEvent(int type) {
        // Lays down the tiles that GuaPaiEvent attached, using the same counter-based index range.
        // Tiles leave the hand mounts and go back under the seat's tile parent.
        switch (type) { 
            case 0:
				// For the self seat's tile 12 only the parent is changed; the position stays where
				// the hand mount left it.
				if(QiPaiSelfNum == 4) {
					MyShouPai[12].transform.parent = MySPParent.transform;
				} else {
					for(int i = (QiPaiSelfNum - 1) * 4; i < (QiPaiSelfNum - 1) * 4 + 4; i ++) {
						MyShouPai[i].transform.parent = MySPParent.transform;
						// Tiles sit 2 units apart along x. Example: i = 5 gives x = −12 + 10 = −2
						// at z −25.
						MyShouPai[i].transform.position = new Vector3(-12 + i * 2, 1.35f, -25f);
					}	
				}
                break;
            case 1:
			 	// The rotation is set before the branch so both the single tile and the block
			 	// share it. Case 0 sets none here.
			 	MyRotation.eulerAngles = new Vector3(270, 90, 0);
				if(QiPaiRightNum == 4) {
					RightShouPai[12].transform.parent = RightSPParent.transform;
					// Tile 12 lands at z 12, the same value −12 + 12 * 2 gives. The opposite and
					// left cases match their formulas the same way (x −12, z −12).
					RightShouPai[12].transform.position = new Vector3(25f, 1.35f, 12);
					RightShouPai[12].transform.rotation = MyRotation;
				} else {
					for(int i = (QiPaiRightNum - 1) * 4; i < (QiPaiRightNum - 1) * 4 + 4; i ++) {
						RightShouPai[i].transform.parent = RightSPParent.transform;
						RightShouPai[i].transform.position =  new Vector3(25f, 1.35f, -12 + i * 2);
						RightShouPai[i].transform.rotation = MyRotation;
					}	
				}
                break;
            case 2:
				MyRotation.eulerAngles = new Vector3(270, 0, 0);
				if(QiPaiDmNum == 4) {
					DmShouPai[12].transform.parent = DmSPParent.transform;
					DmShouPai[12].transform.position = new Vector3(-12f, 1.35f, 25f);
					DmShouPai[12].transform.rotation = MyRotation;
				} else {
					for(int i = (QiPaiDmNum - 1) * 4; i < (QiPaiDmNum - 1) * 4 + 4; i ++) {
						DmShouPai[i].transform.parent = DmSPParent.transform;
						// The opposite and left rows count downward, 12 − i*2, so index 0 is at
						// +12 and index 12 at −12.
						DmShouPai[i].transform.position = new Vector3(12 - i * 2, 1.35f, 25f);
						DmShouPai[i].transform.rotation = MyRotation;
					}	
				}
                break;
            case 3:
				MyRotation.eulerAngles = new Vector3(270, 270, 0);
				if(QiPaiLeftNum == 4) {
					LeftShouPai[12].transform.parent = LeftSPParent.transform;
					LeftShouPai[12].transform.position = new Vector3(-25f, 1.35f, -12);
					LeftShouPai[12].transform.rotation = MyRotation;
				} else {
					for(int i = (QiPaiLeftNum - 1) * 4; i < (QiPaiLeftNum - 1) * 4 + 4; i ++) {
						LeftShouPai[i].transform.parent = LeftSPParent.transform;
						LeftShouPai[i].transform.position = new Vector3(-25f, 1.35f, 12 - i * 2);
						LeftShouPai[i].transform.rotation = MyRotation;
					}	
				}
                break;
        }
    }


    /// <summary>
    /// 插牌.
    /// </summary>
    /// <param name="outPos">打出去的麻将Pos</param>
    /// <param name="ShouPai">插牌的玩家的手牌集合</param>
    /// <param name="direction">插牌的玩家方向</param> 
    private IEnumerator InsertMJ(Vector3 outPos, List<GameObject> ShouPai, DeskDircetion direction, string outMjName) {
        // Waits 1 s, then picks a random insert slot and prepares the shift. ShouPai must hold at
        // least one tile, and the seat's own list at least two, because the last two tiles are
        // read by index.
        yield return new WaitForSeconds(1f);

        // A new System.Random is made on each call. insertIndex falls in 0 to ShouPai.Count − 1.
        System.Random r = new System.Random();
        int insertIndex = r.Next(0, ShouPai.Count);


        AnimationState animationSpeed = null;
        AnimationState animationSpeed2 = null;

        switch (direction) { 
            case DeskDircetion.右边:
                // The insert position and hand end position use the same per-slot spacing as
                // XiaPaiEvent, −12 + index*2 along z for this seat.
                RightInsertPos = new Vector3(25f, 1.35f, -12 + insertIndex * 2);
                RightHandEndPos = new Vector3(50f, 12.14f, -12 + insertIndex * 2);

                // The last tile is stored in RightJustMj; GuaMj and XieZai later move this object
                // onto the hand mount and then to RightInsertPos.
                RightJustMj = RightShouPai[RightShouPai.Count - 1]; //最后一张牌

                float max = RightJustMj.transform.position.z;
                float second_max = RightShouPai[RightShouPai.Count - 2].transform.position.z;
                
                // Compares the last tile's z with the one before it. Example: 12 and 10 give 2,
                // which is below 2.5, so the tidy branch runs and every tile from index OutRand on
                // is grouped and moved −2 along z.
                if (max - second_max < 2.5f) {
                    RightHand.transform.position = new Vector3(51.5f, 12.14f, -12f + (RightShouPai.Count - 1) * 2);
                    foreach (GameObject ob in ShouPai) {
                        // index comes from IndexOf, which returns the first match, so it equals
                        // the list position only while each GameObject appears once.
                        int index = (int)ShouPai.IndexOf(ob);
                        if (index >= OutRand) {
                            ob.transform.parent = RightMoveParent.transform;
                            RightMoveListSP.Add(ob);
                        }
                    }
                    RightParentEndPos = new Vector3(RightMoveParent.transform.position.x, RightMoveParent.transform.position.y, RightMoveParent.transform.position.z - 2);
                    RightHand.animation.Play("right_tidycard03");
                    animationSpeed2 = RightHand.animation["right_tidycard03"];
                } else {
                    RightHand.transform.position = new Vector3(50, 12.14f, RightJustMj.transform.position.z - 6.4f);
                    // The clips are chosen by comparing insertIndex with OutRand. When they are
                    // equal no tiles are grouped and only the hand end position is adjusted for
                    // the insertcard02 clip.
                    if (insertIndex == OutRand) {
                        if (RightPlayer.Sex) {
                            RightHand.animation.Play("right_insertcard02");
                            animationSpeed = RightHand.animation["right_insertcard02"];
                        } else { 
                            RightHand.animation.Play("girl_right_insertcard02");
                            animationSpeed = RightHand.animation["girl_right_insertcard02"];
                        }
                        RightHandEndPos.z -= 2.34f;
                        RightHandEndPos.y += 1.13f;
                        RightHandEndPos.x -= 0.3f;
                    } else if (OutRand > insertIndex) {  
                        //后移
                        foreach (GameObject ob in ShouPai) {
                            int index = (int)ShouPai.IndexOf(ob);
                            // With OutRand above insertIndex, the tiles in [insertIndex, OutRand)
                            // are grouped and their parent moves +2 along z, one slot in this
                            // seat's spacing.
                            if (index < OutRand && index >= insertIndex) {
                                ob.transform.parent = RightMoveParent.transform;
                                RightMoveListSP.Add(ob);
                            }
                        }
                        
                        RightHandEndPos.z -= 5.1f;
                        RightParentEndPos = new Vector3(RightMoveParent.transform.position.x, RightMoveParent.transform.position.y, RightMoveParent.transform.position.z + 2);

                        if (RightPlayer.Sex) {
                            RightHand.animation.Play("right_insertcard01");
                            animationSpeed2 = RightHand.animation["right_insertcard01"];
                        } else { 
                            RightHand.animation.Play("girl_right_insertcard01");
                            animationSpeed2 = RightHand.animation["girl_right_insertcard01"];
                        }
                    } else if (OutRand < insertIndex) {
                        foreach (GameObject ob in ShouPai) {
                            int index = (int)ShouPai.IndexOf(ob);
                            // With OutRand below insertIndex, the tiles in [OutRand, insertIndex)
                            // are grouped and shifted −2 along z instead.
                            if (index >= OutRand && index < insertIndex) {
                                ob.transform.parent = RightMoveParent.transform;
                                RightMoveListSP.Add(ob);
                            }
                        }
                            
                        RightHandEndPos.z -= 8.75f;
                        RightHandEndPos.x += 0.4f;
                        RightHandEndPos.y += 0.61f;
                        RightParentEndPos = new Vector3(RightMoveParent.transform.position.x, RightMoveParent.transform.position.y, RightMoveParent.transform.position.z - 2);
                        if (RightPlayer.Sex) {
                            RightHand.animation.Play("right_insertcard03");
                            animationSpeed = RightHand.animation["right_insertcard03"];
                        } else { 
                            RightHand.animation.Play("girl_right_insertcard03");
                            animationSpeed = RightHand.animation["girl_right_insertcard03"];
                        }
                    }
                }
                break;
            case DeskDircetion.对面:

                DmInsertPos = new Vector3(12 - insertIndex * 2, 1.35f, 25f);
                DmHandEndPos = new Vector3(12 - insertIndex * 2, 12.14f, 50f);

                DmJustMj = DmShouPai[DmShouPai.Count - 1];

                 // max and second_max were declared in the 右边 section. Switch sections share one
                 // scope, so they are only assigned here.
                 max = DmJustMj.transform.position.x;
                 second_max = DmShouPai[DmShouPai.Count - 2].transform.position.x;
                // This seat's row runs along x and x falls as the index rises, so the gap is
                // second_max − max rather than max − second_max.
                if (second_max - max < 2.5f) {
                    DmHand.transform.position = new Vector3(12f - (DmShouPai.Count - 1) * 2, 12.14f, 51.5f);
                    foreach (GameObject ob in ShouPai) {
                        int index = (int)ShouPai.IndexOf(ob);
                        if (index >= OutRand) {
                            ob.transform.parent = DmMoveParent.transform;
                            DmMoveListSP.Add(ob);
                        }
                    }
                    // The tidy group moves +2 along x here, which is toward lower indices because
                    // x = 12 − index*2.
                    DmParentEndPos = new Vector3(DmMoveParent.transform.position.x + 2, DmMoveParent.transform.position.y, DmMoveParent.transform.position.z);
                    DmHand.animation.Play("dm_tidycard03");
                    animationSpeed2 = DmHand.animation["dm_tidycard03"];
                } else {
                    if (OutRand == insertIndex) {
                        DmHand.transform.position = new Vector3(DmJustMj.transform.position.x + 5.1f, 12.14f, 50f);
                        if (DmPlayer.Sex) {
                            DmHand.animation.Play("dm_insertcard02");
                            animationSpeed = DmHand.animation["dm_insertcard02"];
                        } else { 
                            DmHand.animation.Play("girl_dm_insertcard02");
                            animationSpeed = DmHand.animation["girl_dm_insertcard02"];
                        }
                        DmHandEndPos.x += 2.34f;
                        DmHandEndPos.y += 1.13f;
                        DmHandEndPos.z -= 0.3f;
                    } else if (insertIndex > OutRand) {
                        DmHand.transform.position = new Vector3(DmJustMj.transform.position.x + 7.8f, 12.14f, 50f);
                        foreach (GameObject ob in ShouPai) {
                            int index = (int)ShouPai.IndexOf(ob);
                            if (index >= OutRand && index < insertIndex) {
                                ob.transform.parent = DmMoveParent.transform;
                                DmMoveListSP.Add(ob);
                            }
                        }
                        
                        DmHandEndPos.x += 8.55f;
                        DmParentEndPos = new Vector3(DmMoveParent.transform.position.x + 2, DmMoveParent.transform.position.y, DmMoveParent.transform.position.z);
                        if (DmPlayer.Sex) {
                            DmHand.animation.Play("dm_insertcard03");
                            animationSpeed = DmHand.animation["dm_insertcard03"];
                        } else {
                            DmHand.animation.Play("girl_dm_insertcard03");
                            animationSpeed = DmHand.animation["girl_dm_insertcard03"];
                        }
                    } else if (insertIndex < OutRand) {
                        DmHand.transform.position = new Vector3(DmJustMj.transform.position.x + 5.1f, 12.14f, 50f);
                        foreach (GameObject ob in ShouPai) {
                            int index = (int)ShouPai.IndexOf(ob);
                            if (index >= insertIndex && index < OutRand) {
                                ob.transform.parent = DmMoveParent.transform;
                                DmMoveListSP.Add(ob);
                            }
                        }
                            
                        DmHandEndPos.x += 5.7f;
                        DmParentEndPos = new Vector3(DmMoveParent.transform.position.x - 2, DmMoveParent.transform.position.y, DmMoveParent.transform.position.z);
                        if (DmPlayer.Sex) {
                            DmHand.animation.Play("dm_insertcard01");
                            animationSpeed2 = DmHand.animation["dm_insertcard01"];
                        } else {
                            DmHand.animation.Play("girl_dm_insertcard01");
                            animationSpeed2 = DmHand.animation["girl_dm_insertcard01"];
                        }
                    }
                }
                break;
            case DeskDircetion.左边:
                LeftInsertPos = new Vector3(-25f, 1.35f, 12 - insertIndex * 2);
                LeftHandEndPos = new Vector3(-50f, 12.14f, 12 - insertIndex * 2);

                LeftJustMj = LeftShouPai[LeftShouPai.Count - 1];

                 max = LeftJustMj.transform.position.z;
                 second_max = LeftShouPai[LeftShouPai.Count - 2].transform.position.z;
                // The left row also counts downward (z = 12 − index*2), so it uses the same
                // reversed gap test as the opposite seat and moves its tidy group +2 along z.
                if (second_max - max < 2.5f) {
                    LeftHand.transform.position = new Vector3(-51.5f, 12.14f, 12f - (LeftShouPai.Count - 1) * 2);
                    foreach (GameObject ob in ShouPai) {
                        int index = (int)ShouPai.IndexOf(ob);
                        if (index >= OutRand) {
                            ob.transform.parent = LeftMoveParent.transform;
                            LeftMoveListSP.Add(ob);
                        }
                    }
                    LeftParentEndPos = new Vector3(LeftMoveParent.transform.position.x, LeftMoveParent.transform.position.y, LeftMoveParent.transform.position.z + 2);
                    LeftHand.animation.Play("left_tidycard03");
                    animationSpeed2 = LeftHand.animation["left_tidycard03"];
                } else {
                    LeftHand.transform.position = new Vector3(-50f, 12.14f, LeftJustMj.transform.position.z + 6.4f);
                    if (insertIndex == OutRand) {
                        if (LeftPlayer.Sex) {
                            LeftHand.animation.Play("left_insertcard02");
                            animationSpeed = LeftHand.animation["left_insertcard02"];
                        } else {
                            LeftHand.animation.Play("girl_left_insertcard02");
                            animationSpeed = LeftHand.animation["girl_left_insertcard02"];
                        }
                        LeftHandEndPos.z += 2.34f;
                        LeftHandEndPos.y += 1.13f;
                        LeftHandEndPos.x += 0.3f;
                    } else if (insertIndex < OutRand) {
                        foreach (GameObject ob in ShouPai) {
                            int index = (int)ShouPai.IndexOf(ob);
                            if (index < OutRand && index >= insertIndex) {
                                ob.transform.parent = LeftMoveParent.transform;
                                LeftMoveListSP.Add(ob);
                            }
                        }
                        LeftHandEndPos.z += 5.1f;
                        LeftParentEndPos = new Vector3(LeftMoveParent.transform.position.x, LeftMoveParent.transform.position.y, LeftMoveParent.transform.position.z - 2);
                        if (LeftPlayer.Sex) {
                            LeftHand.animation.Play("left_insertcard01");
                            animationSpeed2 = LeftHand.animation["left_insertcard01"];
                        } else {
                            LeftHand.animation.Play("girl_left_insertcard01");
                            animationSpeed2 = LeftHand.animation["girl_left_insertcard01"];
                        }
                    } else if (OutRand < insertIndex) {
                        foreach (GameObject ob in ShouPai) {
                            int index = (int)ShouPai.IndexOf(ob);
                            if (index >= OutRand && index < insertIndex) {
                                ob.transform.parent = LeftMoveParent.transform;
                                LeftMoveListSP.Add(ob);
                            }
                        }
                        LeftHandEndPos.z += 8.75f;
                        LeftParentEndPos = new Vector3(LeftMoveParent.transform.position.x, LeftMoveParent.transform.position.y, LeftMoveParent.transform.position.z + 2);
                        if (LeftPlayer.Sex) {
                            LeftHand.animation.Play("left_insertcard03");
                            animationSpeed = LeftHand.animation["left_insertcard03"];
                        } else {
                            LeftHand.animation.Play("girl_left_insertcard03");
                            animationSpeed = LeftHand.animation["girl_left_insertcard03"];
                        }
                    }
                }
                break;
        }

        // The single-tile clips (insertcard02/03) run at 1.6×, and the clips that move a group
        // (tidycard03, insertcard01) run at 2.9×. Either variable may stay null if no branch
        // matched.
        if (animationSpeed != null) {
            animationSpeed.speed = 1.6f;
        }
        if (animationSpeed2 != null) {
            animationSpeed2.speed = 2.9f;
        }
    }
	
	
	/// <summary>
	/// 刮牌
	/// </summary>
	public void GuaMj(int type) {
		// Attaches the seat's JustMj tile to one of three insertcard mounts. Types 1–3 are the
		// right seat, 4–6 opposite and 7–9 left, mounts 01–03 in order. InsertMJ must have set the
		// JustMj field first, and other values do nothing.
		switch(type) {
			case 1:
                RightJustMj.transform.parent = RightHandParent["insertcard01"].transform;
                RightJustMj.transform.localPosition = new Vector3(0, 0, 0);
				break;
			case 2:
				RightJustMj.transform.parent = RightHandParent["insertcard02"].transform;
                RightJustMj.transform.localPosition = new Vector3(0, 0, 0);
				break;
			case 3:
				RightJustMj.transform.parent = RightHandParent["insertcard03"].transform;
                RightJustMj.transform.localPosition = new Vector3(0, 0, 0);
				break;
			case 4:
				DmJustMj.transform.parent = DmHandParent["insertcard01"].transform;
                DmJustMj.transform.localPosition = new Vector3(0, 0, 0);
				break;
			case 5:
				DmJustMj.transform.parent = DmHandParent["insertcard02"].transform;
                DmJustMj.transform.localPosition = new Vector3(0, 0, 0);
				break;
			case 6:
				DmJustMj.transform.parent = DmHandParent["insertcard03"].transform;
                DmJustMj.transform.localPosition = new Vector3(0, 0, 0);
				break;
			case 7:
				LeftJustMj.transform.parent = LeftHandParent["insertcard01"].transform;
                LeftJustMj.transform.localPosition = new Vector3(0, 0, 0);
				break;
			case 8:
				LeftJustMj.transform.parent = LeftHandParent["insertcard02"].transform;
                LeftJustMj.transform.localPosition = new Vector3(0, 0, 0);
				break;
			case 9:
				LeftJustMj.transform.parent = LeftHandParent["insertcard03"].transform;
                LeftJustMj.transform.localPosition = new Vector3(0, 0, 0);
				break;
		}
	}
	
	
	
	/// <summary>
	/// 卸载牌刮牌
	/// </summary>
	public void XieZai(int type) {
		// Takes the JustMj tile off the hand and places it at the insert position InsertMJ
		// computed, under the seat's tile parent. Types 1, 2, 3 are right, opposite, left.
		switch(type) {
		case 1:
			RightJustMj.transform.parent = RightSPParent.transform;
			// −90 about x is the same as 270, so this matches the orientation XiaPaiEvent gives
			// this seat's tiles.
			RightRotation.eulerAngles = new Vector3(-90, 90, 0);
			RightJustMj.transform.position = RightInsertPos;
			RightJustMj.transform.rotation = RightRotation;
			break;
		case 2:
			DmJustMj.transform.parent = DmSPParent.transform;
			DmRotation.eulerAngles = new Vector3(270, 0, 0);
			DmJustMj.transform.position = DmInsertPos;
			DmJustMj.transform.rotation = DmRotation;
			break;
		case 3:
			LeftJustMj.transform.parent = LeftSPParent.transform;
			LeftRotation.eulerAngles = new Vector3(-90, 270, 0);
			LeftJustMj.transform.position = LeftInsertPos;
			LeftJustMj.transform.rotation = LeftRotation;
			break;
		}
	}

    /// <summary>
    /// Uses Time.deltaTime, so it is meant to run once per frame. Each call covers 8·deltaTime of
    /// the remaining distance (about 13% at 60 fps) and the group only nears the target. With an
    /// empty group the flag is cleared and nothing moves or draws.
    /// </summary>
    private void MoveRightShouPai() {
        if (RightMoveListSP.Count <= 0) {  IsMoveRightShouPai = false; return;}

        RightMoveParent.transform.position = Vector3.Lerp(RightMoveParent.transform.position, RightParentEndPos, Time.deltaTime * 8);
        // A squared distance below 0.001 means within about 0.03 units. Only then are the tiles
        // returned to RightSPParent, the list cleared and DrawRightShouPai started after 0.5 s.
        if ((RightMoveParent.transform.position - RightParentEndPos).sqrMagnitude < 0.001f) {
            IsMoveRightShouPai = false;
            // The tiles are reparented before Clear so they leave the move parent in their shifted
            // positions. Clearing first would leave them under it.
            RightMoveListSP.ForEach(item => { item.transform.parent = RightSPParent.transform; });
            RightMoveListSP.Clear();
            StartCoroutine(DrawRightShouPai(0.5f));
        }

    }
    /// <summary>
    /// Same per-frame slide as MoveRightShouPai, for the opposite seat's group and DmParentEndPos.
    /// </summary>
    private void MoveDmShouPai() {

        if (DmMoveListSP.Count <= 0) { IsMoveDmShouPai = false; return; }

        DmMoveParent.transform.position = Vector3.Lerp(DmMoveParent.transform.position, DmParentEndPos, Time.deltaTime * 8);
        if ((DmMoveParent.transform.position - DmParentEndPos).sqrMagnitude < 0.001f) {
            IsMoveDmShouPai = false;
            DmMoveListSP.ForEach(item => { item.transform.parent = DmSPParent.transform; });
            DmMoveListSP.Clear();

            StartCoroutine(DrawDmShouPai(0.5f));
        }
    }
    /// <summary>
    /// Same per-frame slide for the left seat's group toward LeftParentEndPos.
    /// </summary>
    private void MoveLeftShouPai() {

         if (LeftMoveListSP.Count <= 0) { IsMoveLeftShouPai = false; return; }

         LeftMoveParent.transform.position = Vector3.Lerp(LeftMoveParent.transform.position, LeftParentEndPos, Time.deltaTime * 8);
        if ((LeftMoveParent.transform.position - LeftParentEndPos).sqrMagnitude < 0.001f) {
            IsMoveLeftShouPai = false;
            LeftMoveListSP.ForEach(item => { item.transform.parent = LeftSPParent.transform; });
            LeftMoveListSP.Clear();

            StartCoroutine(DrawLeftShouPai(0.5f));
        }
    }
    /// <summary>
    /// Only sets the seat's hand-move flag: 1 right, 2 opposite, 3 left. Any other value changes
    /// nothing.
    /// </summary>
    public void MoveEnd(int type) { 
      switch (type) { 
       case 1:
            MoveRightHand = true;
            break;
        case 2:
            MoveDmHand = true;
            break;
        case 3:
            MoveLeftHand = true;
            break;
        }
    }

}
