/*
 * Shows the choice buttons offered after a turn (piao ting, hu, gang and cancel), draws a panel of
 * winning-tile hints, runs the close-up camera moves and plays voice and effect sounds.
 * OpenDoorAngang and OpenDoorPiaoTing check how many wall tiles remain and what the HuPaiRule
 * results are, then start delayed coroutines. Those coroutines place each button in a numbered
 * slot, and every slot moves a button 4.2 units further left. HuPaiTiShi and TingPaiAfterTip share
 * the DuoXuan template objects and the HuPaiTipOjbect clone list, which RemoveHuPaiTiShi destroys
 * and clears. IsExistPai marks a hint tile once four copies of it can be seen. The sound methods
 * build clip keys from the seat's sex flag, a voice variant and a random number, and CameraMoveTo
 * always ends by starting CameraBack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Main : GameParent
{
    #region 玩家操作后显示按钮
    /// <summary>
    /// Shows the piao ting and cancel buttons. The piao ting button's x is 4.831181 - lanPaiNum *
    /// 4.2, so slot 1 gives 0.631181 and slot 2 gives -3.568819. Confirming marks which hand tiles
    /// keep the hint and turns discarding back on. Cancelling undoes the marking and restores
    /// normal play.
    /// </summary>
    private void PiaoTingActionBefore(List<MaJiang> tingPaiList, int lanPaiNum) {
        //飘听时有飘听按钮，不管什么情况都飘听
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["chipenggangtishi"]);

        SetButton("piaoting_button", "piaoting_flash", "piaoting_flash", true);
        Button_LanPai["piaoting_button"].transform.position = new Vector3(4.831181f - lanPaiNum * 4.2f, 5.499f, -34);

        SetButton("quxiao_button", "quxiao_button", true);

        // CanTing is cleared when the buttons appear, before the player has chosen either one.
        CanTing = false;

        Common.Log("=================++++++++==+++++++>>>>444444444444444444");
        Common.SetButtonEnable(Button_LanPai["piaoting_button"], () =>
        {
            SetAllButtonEnable(true);
            CanPiaoTing = true;
            EnableTimer();

            //判断 飘听的牌 哪几张显示提示

            List<MaJiang> mjClear = new List<MaJiang>();
            // The loop walks MyShouPai in order, and mjClear holds every tile value already
            // visited. Only the first object of a value can keep the hint, and later duplicates
            // are dimmed and lose MjAction. For example, with two 5s that are both in tingPaiList,
            // the first is flagged and the second is dimmed.
            foreach (GameObject mj in MyShouPai)
            {
                // The last hand object is the only one tested before the duplicate check. When its
                // value is in tingPaiList it is flagged, left uncoloured and not added to mjClear,
                // and the loop ends. When its value is not in the list, it goes through the normal
                // branches.
                if (mj.Equals(MyShouPai[MyShouPai.Count - 1]) && tingPaiList.Contains(mj.GetComponent<MjValueAttribute>().MjAttribute))//判断出打出去的那张牌
                {
                    if (mj.GetComponent<MjAction>() == null)
                    {
                        mj.AddComponent<MjAction>();
                    }
                    MjAction ma = mj.GetComponent<MjAction>();
                    ma.IsHuPaiTiShi = true;
                    break;
                }
                // Any MjAction removed below is destroyed on that object only; the tile's colour
                // and emission change through its material.
                MaJiang mjAttr = mj.GetComponent<MjValueAttribute>().MjAttribute;
                if (mjClear.Contains(mjAttr))
                {
                    mj.renderer.material.SetColor("_Color", ConstString.KouTingColor);
                    mj.renderer.material.SetFloat("_Emission", ConstString.KouTingEmission);
                    if (mj.GetComponent<MjAction>() != null)
                    {
                        Destroy(mj.GetComponent<MjAction>());
                    }
                }
                else
                {
                    if (tingPaiList.Contains(mjAttr))
                    {
                        if (mj.GetComponent<MjAction>() == null)
                        {
                            mj.AddComponent<MjAction>();
                        }
                        MjAction ma = mj.GetComponent<MjAction>();
                        ma.IsHuPaiTiShi = true;
						mj.renderer.material.SetColor("_Color",ConstString.MjNormalColor);
						mj.renderer.material.SetFloat("_Emission",ConstString.MjNormalEmission);
                    }
                    else
                    {
                        mj.renderer.material.SetColor("_Color", ConstString.KouTingColor);
                        mj.renderer.material.SetFloat("_Emission", ConstString.KouTingEmission);
                        if (mj.GetComponent<MjAction>() != null)
                        {
                            Destroy(mj.GetComponent<MjAction>());
                        }
                    }  
                }  
                // The value is recorded after both branches, so it counts as seen whether this
                // object was flagged or dimmed.
                mjClear.Add(mjAttr);
            }

            // The discard timer and CanOutCard are set only after every tile has been marked or
            // dimmed.
            ChuPaiTimer();
            CanOutCard = true;
        }, true);

        Common.SetButtonEnable(Button_LanPai["quxiao_button"], () =>
        {
            // Cancel clears IsHuPaiTiShi but keeps each MjAction component, and it restores normal
            // colour on every tile, including those dimmed by the confirm branch.
            foreach (GameObject gb in MyShouPai)
            {
                if (gb.GetComponent<MjAction>() != null)
                {
                    MjAction ma = gb.GetComponent<MjAction>();
                    ma.IsHuPaiTiShi = false;
                }
				gb.renderer.material.SetColor("_Color",ConstString.MjNormalColor);
				gb.renderer.material.SetFloat("_Emission",ConstString.MjNormalEmission);
            }
            SetAllButtonEnable();
            CanPiaoTing = false;
            LanPaiDropAction();
            EnableTimer();

            // The second timer starts through a coroutine with a 0.5 s delay, and
            // DestoryMoreAnGang runs right after this coroutine is started.
            StartCoroutine(DelayeSetUpAnOtherTimer(0.5f));
            DestoryMoreAnGang();
        }, true);
    }
    /// <summary>
    /// When isZiMo is true, SetButton is called directly. Otherwise its coroutine overload runs
    /// with a 0.0 delay. When isTing is true, the hu button's base x is 3.831181, one unit left of
    /// the 4.831181 used otherwise, and each slot still subtracts 4.2.
    /// </summary>
    private void HuPaiActionBefore(bool isZiMo, int lanPaiNum, bool isTing) {
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["hutishi"]);
        //如果有胡按钮，只显示胡牌按钮和对应的取消按钮
        if (isZiMo)
        {
            //自摸可以直接播放动画,只有暗杠或者胡的时候会采用自摸或胡牌动画
            SetButton("hu_button", "hu_anima", "hu_flash", true);
            SetButton("quxiao_button", "quxiao_button", true);
            
        }
        else
        {
            StartCoroutine(SetButton("hu_button", "hu_anima", "hu_flash", true, 0.0f));
            StartCoroutine(SetButton("quxiao_button", "quxiao_button", true, 0.0f));
        }
        if (isTing)
        {
            Button_LanPai["hu_button"].transform.position = new Vector3(3.831181f - lanPaiNum * 4.2f, 5.499f, -34);
        }
        else
        {
            Button_LanPai["hu_button"].transform.position = new Vector3(4.831181f - lanPaiNum * 4.2f, 5.499f, -34);
        }

        // Hints are removed before resolving. A self-draw wins with MustOutPai, and any other win
        // uses LastPlayerOutMj.
        Common.SetButtonEnable(Button_LanPai["hu_button"], () =>
        {
            //清除听牌提示
            DestoryHuPaiTiShi();
            if (isZiMo)
            {
                ZiMoAction(MustOutPai);
            }
            else
            {
                HuPaiAction(LastPlayerOutMj);
            }
            SetAllButtonEnable();
            EnableTimer();
        }, true);
		// A cancel handler is attached here only outside the ting state.
		if (!isTing) {
			Common.SetButtonEnable(Button_LanPai["quxiao_button"], () =>
			{
				DestoryHuPaiTiShi();
				
				SetAllButtonEnable();
				LanPaiDropAction();
				EnableTimer();
				// After passing on a self-drawn win, a discard is still owed. In normal play the
				// discard timer restarts. In ting or auto-play, TuoGuan runs after 0.5 s.
				if (isZiMo)
				{
					if (!IsTingPaiIng && !IsTuoGuanIng)
					{
						ChuPaiTimer();
					}
					else
					{
						//托管模式 主动打出自己摸上来的牌
						StartCoroutine(TuoGuan(new MaJiang(0), 0.5f, false));
					}
				}
			}, true);
		}
    }
    /// <summary>
    /// 开门的暗杠
    /// </summary>
    /// <returns>true 可以执行暗杠 false 不可以</returns>
    private bool OpenDoorAngang()
    {
        // Hints are refreshed first, even when the gang is refused below.
        OpenDoorHuPaiTip();
        // A gang needs enough wall tiles. With an odd GangNum at least 6 must remain, and with an
        // even one at least 7. For example, GangNum 1 with PaiQiangNum 5 returns false.
        if ((GangNum % 2 == 1 && PaiQiangNum < 6) || (GangNum % 2 == 0 && PaiQiangNum < 7))//杠完后数量为单数
        {
            return false;
        }
        else
        {
            // An Ending status also blocks both gang checks.
            if (gameStatus != GameStatus.Ending)//流局的时候不能杠，也不能胡
            {
                // ShouPaiAnGang gets a sorted copy, so the order of MyListMajiang is untouched.
                // JianGang receives the unsorted original lists.
                List<MaJiang> cpMjList = new List<MaJiang>(MyListMajiang);
                cpMjList.Sort();
                List<MaJiang> angangList = HuPaiRule.Default.ShouPaiAnGang(cpMjList);
                List<MaJiang> pengGangList = HuPaiRule.Default.JianGang(MyListLanPaiMJs, MyListMajiang);
                if (angangList.Count > 0 || pengGangList.Count > 0)
                {
                    // True is returned at once, but the buttons appear only after the 1.3 s wait
                    // inside DelayerGang.
                    StartCoroutine(DelayerGang(angangList, pengGangList));
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 延迟杠操作
    /// </summary>
    /// <param name="anGangList"></param>
    /// <param name="pengGangList"></param>
    /// <returns></returns>
    private IEnumerator DelayerGang(List<MaJiang> anGangList, List<MaJiang> pengGangList)
    {
        yield return new WaitForSeconds(1.3f);
        // lanPaiNum gives each shown button its own slot. An gang always takes slot 1, and jian
        // gang takes slot 1 or slot 2.
        int lanPaiNum = 0;
        if (anGangList.Count > 0)
        {
            lanPaiNum ++;
            AnGangActionBefore(lanPaiNum, anGangList);
        }
        if (pengGangList.Count > 0)
        {
            lanPaiNum ++;
            JianGangAction(pengGangList, lanPaiNum);
            Common.Log("============================>检杠");
        }

        // LanPaiTimer(true) starts after both checks, with whatever buttons were set.
        LanPaiTimer(true);
    }

    /// <summary>
    /// 延迟暗杠
    /// </summary>
    /// <param name="anGangList"></param>
    /// <returns></returns>
    private IEnumerator DelayerAnGang(List<MaJiang> anGangList)
    {
        // Discarding is blocked for the 1 s wait, and then only the an gang button is shown, in
        // slot 1.
        CanOutCard = false;
        yield return new WaitForSeconds(1);
        AnGangActionBefore(1, anGangList);
        LanPaiTimer(true);
    }
    /// <summary>
    /// 开门的飘听
    /// </summary>
    /// <returns></returns>
    private bool OpenDoorPiaoTing()
    {
        OpenDoorHuPaiTip();
        List<MaJiang> tingPaiList = new List<MaJiang>();
        List<MaJiang> cpMjList = new List<MaJiang>(MyListMajiang);
        cpMjList.Sort();

        tingPaiList = HuPaiRule.Default.PiaoTing(MyListMajiang,MyListLanPaiMJs);
        List<MaJiang> angangList = HuPaiRule.Default.ShouPaiAnGang(cpMjList);
        List<MaJiang> pengGangList = HuPaiRule.Default.JianGang(MyListLanPaiMJs, MyListMajiang);

		// These thresholds are one lower than in OpenDoorAngang. With an odd GangNum below 5, or
		// an even one below 6, only a non-empty tingPaiList starts the buttons. For example,
		// GangNum 0 with PaiQiangNum 5 depends on tingPaiList alone. The Ending check is not
		// applied in this branch.
		if ((GangNum % 2 == 1 && PaiQiangNum < 5) || (GangNum % 2 == 0 && PaiQiangNum < 6)) {//杠完后数量为单数
			if (tingPaiList.Count > 0 ) {
				StartCoroutine (DelayerPiaoTing (angangList, pengGangList, tingPaiList));
				return true;
			}
			return false;
		} else { 
			// Otherwise, if the game is not ending, any non-empty list of the three starts the
			// delayed buttons.
			if (gameStatus != GameStatus.Ending) {
				if (tingPaiList.Count > 0 || pengGangList.Count > 0 || angangList.Count > 0) {
					StartCoroutine (DelayerPiaoTing (angangList, pengGangList, tingPaiList));
					return true;
				}
			}
		}
        return false;
    }
    /// <summary>
    /// 延迟飘听
    /// </summary>
    /// <param name="tingPaiList"></param>
    /// <returns></returns>
    private IEnumerator DelayerPiaoTing(List<MaJiang> anGangList, List<MaJiang> pengGangList, List<MaJiang> tingPaiList)
    {
        
        yield return new WaitForSeconds(1.3f);
        int lanPaiNum = 0;
        // The wall thresholds are checked again after the 1.3 s wait, because the gang lists are
        // passed on even from the low-wall branch. Gang buttons appear only if enough tiles remain
        // at that moment.
        if (anGangList.Count > 0)
        {
            if ((GangNum % 2 == 1 && PaiQiangNum >= 5) || (GangNum % 2 == 0 && PaiQiangNum >= 6))
            {
                lanPaiNum ++;
                AnGangActionBefore(lanPaiNum, anGangList);
            }
        }
        if (pengGangList.Count > 0)
        {
            if ((GangNum % 2 == 1 && PaiQiangNum >= 5) || (GangNum % 2 == 0 && PaiQiangNum >= 6))
            {
                lanPaiNum ++;
                JianGangAction(pengGangList, lanPaiNum);
            }   
        }
        // Piao ting takes the next slot after any gang buttons, so it sits furthest left.
        if (tingPaiList.Count > 0)
        {
            lanPaiNum ++;
            PiaoTingActionBefore(tingPaiList,lanPaiNum);
            Common.Log("============================>飘听听牌");
            
        }
        LanPaiTimer(true);
    }
    #endregion 玩家操作后显示按钮
    #region 胡牌提示
    /// <summary>
    /// Removes the chosen tile's value from a copy of the hand, using List.Remove, which drops the
    /// first equal entry. HuTiShiList then finds the winning tiles for the rest of the hand, and
    /// the panel is laid out around that count.
    /// </summary>
    public void HuPaiTiShi(GameObject mjObject, int piaoTingType) {
        List<MaJiang> cpMjList = new List<MaJiang>(MyListMajiang);
        MaJiang mj = mjObject.GetComponent<MjValueAttribute>().MjAttribute;
        cpMjList.Remove(mj);
        List<MaJiang> tiShiList = HuPaiRule.Default.HuTiShiList(cpMjList, MyListLanPaiMJs, piaoTingType);
        // Past index 9, the panel moves left 2 units for each hint beyond two. For example, index
        // 11 with 4 hints gives tile x + 4 - 4, which is the tile's own x. At index 9 or lower,
        // the panel sits 6.3 units right of the tile.
        if (MyShouPai.IndexOf(mjObject) > 9) {
            DuoXuan["hupaitishi"].transform.position = new Vector3(mjObject.transform.position.x + 4.0f - (tiShiList.Count - 2) * 2.0f, 5.936298f, -34.0f);
        } else {
            DuoXuan["hupaitishi"].transform.position = new Vector3(mjObject.transform.position.x + 6.3f, 5.936298f, -34.0f);
        }
        Vector3 rock = DuoXuan["right_hu"].transform.localPosition;
        // This shift is added to right_hu's current local position. RemoveHuPaiTiShi must reset it
        // between displays, or the shifts add up.
        DuoXuan["right_hu"].transform.localPosition = new Vector3(rock.x + (tiShiList.Count - 1) * 7.5f, rock.y, rock.z);
        float vector = 0;
        // Both branches come to -7.431234 + (count - 1) * 0.75 because of integer division. With 4
        // hints: 4/2*1.5 = 3, minus 0.75, giving -5.181234. With 3 hints: (3-1)/2*1.5 = 1.5,
        // giving -5.931234.
        if (tiShiList.Count % 2 == 0) {
            vector = -7.431234f + tiShiList.Count / 2 * 1.5f - 1.5f / 2.0f;
        } else {
            vector = -7.431234f + (tiShiList.Count - 1) / 2 * 1.5f;
        }
        DuoXuan["title_hu"].transform.localPosition = new Vector3(vector, 1.172481f, 0.4705009f);
        DuoXuan["hupaitishi"].SetActiveRecursively(true);
        // The template marker is hidden and comes back only if the first hint tile is used up.
        DuoXuan["nopai"].active = false;
        // The first hint reuses the tishipai template. Each later hint is a clone spaced 1.5 units
        // apart and added to HuPaiTipOjbect for removal. The x texture offset is (Num-1)/9, so Num
        // 3 gives 2/9. For y, (80 - Suite)/16 is integer division done before /5.0f.
        for (int i = 0; i < tiShiList.Count; i++) {
            if (i == 0) {
                DuoXuan["tishipai"].renderer.material.SetTextureOffset("_MainTex", new Vector2((tiShiList[i].Num - 1) / 9.0f, (80 - tiShiList[i].Suite) / 16 / 5.0f));
                if (IsExistPai(tiShiList[i])) {
                    DuoXuan["nopai"].active = true;
                }
            } else {
                Vector3 v3 = DuoXuan["tishipai"].transform.localPosition;
                v3.x += 1.5f * i;
                GameObject gb = (GameObject)UnityEngine.Object.Instantiate(DuoXuan["tishipai"]);
                gb.transform.parent = DuoXuan["hupaitishi"].transform;
                gb.transform.localPosition = v3;
                gb.name = "hupaiTip_" + i;
                HuPaiTipOjbect.Add(gb);
                gb.renderer.material.SetTextureOffset("_MainTex", new Vector2((tiShiList[i].Num - 1) / 9.0f, (80 - tiShiList[i].Suite) / 16 / 5.0f));
                // Each used-up marker clone uses the same 1.5 * i offset and is named nopai_i,
                // which is the name TingPaiAfterTip searches for.
                if (IsExistPai(tiShiList[i])) {
                    GameObject gb1 = (GameObject)UnityEngine.Object.Instantiate(DuoXuan["nopai"]);
                    gb1.transform.parent = DuoXuan["hupaitishi"].transform;
                    Vector3 v31 = DuoXuan["nopai"].transform.localPosition;
                    v31.x += 1.5f * i;
                    gb1.transform.localPosition = v31;
                    gb1.name = "nopai_" + i;
                    HuPaiTipOjbect.Add(gb1);
                }
            }
        }
        // With a full 14-tile hand and the last tile chosen, the panel x is replaced by 9 - 1.5 *
        // count. For example, 3 hints gives 4.5.
        if (MyShouPai.Count == 14 && mjObject.Equals(MyShouPai[MyShouPai.Count - 1])) {
                float posx = 9.0f - tiShiList.Count * 1.5f;
                DuoXuan["hupaitishi"].transform.position = new Vector3(posx, DuoXuan["hupaitishi"].transform.position.y, DuoXuan["hupaitishi"].transform.position.z);
        }
    }
    /// <summary>
    /// Uses the current PiaoTingIngType.
    /// </summary>
    public void HuPaiTiShi(GameObject mjObject) {
        HuPaiTiShi(mjObject, PiaoTingIngType);
    }
    /// <summary>
    /// 判断牌是否存在于牌桌中
    /// </summary>
    /// <param name="mj"></param>
    /// <returns></returns>
    private bool IsExistPai(MaJiang mj) {
        // A single count runs across every collection: own hand, own melds, each seat's discards
        // and the other seats' meld objects. True returns as soon as the count reaches 4, and
        // false is returned only after all collections have been scanned.
        bool exist = false;
        int num = 0;
        foreach (MaJiang item in MyListMajiang) {
            if (item.Equals(mj)) {
                num++;
            }
            // The check follows every item, so a fourth match in any collection returns at once.
            if (num == 4) {
                return true;
            }
        }
        foreach (MaJiang item in MyListLanPaiMJs) {
            if (item.Equals(mj)) {
                num++;
            }
            if (num == 4) {
                return true;
            }
        }
        // Discards flagged LanPai are skipped here. The meld dictionaries below are counted
        // without that filter.
        foreach (GameObject mjObejct in MyOutMJs.Values) {
            if (mjObejct.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj)&&!mjObejct.GetComponent<MjValueAttribute>().MjAttribute.LanPai) {
                num++;
            }
            if (num == 4) {
                return true;
            }
        }
        foreach (GameObject mjObejct in RightPlayerOutMJs.Values) {
            if (mjObejct.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj)&&!mjObejct.GetComponent<MjValueAttribute>().MjAttribute.LanPai) {
                num++;
            }
            if (num == 4) {
                return true;
            }
        }
        foreach (GameObject mjObejct in RightLanPaiMJs.Values) {
            if (mjObejct.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj)) {
                num++;
            }
            if (num == 4) {
                return true;
            }
        }
        foreach (GameObject mjObejct in OppositePlayerOutMJs.Values) {
            if (mjObejct.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj)&&!mjObejct.GetComponent<MjValueAttribute>().MjAttribute.LanPai) {
                num++;
            }
            if (num == 4) {
                return true;
            }
        }
        foreach (GameObject mjObejct in DmLanPaiMJs.Values) {
            if (mjObejct.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj)) {
                num++;
            }
            if (num == 4) {
                return true;
            }
        }
        foreach (GameObject mjObejct in LeftPlayerOutMJs.Values) {
            if (mjObejct.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj)&&!mjObejct.GetComponent<MjValueAttribute>().MjAttribute.LanPai) {
                num++;
            }
            if (num == 4) {
                return true;
            }
        }
        foreach (GameObject mjObejct in LeftLanPaiMJs.Values) {
            if (mjObejct.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj)) {
                num++;
            }
            if (num == 4) {
                return true;
            }
        }
        return exist;
    }
    /// <summary>
    /// 移除听牌提示
    /// </summary>
    public void RemoveHuPaiTiShi() {
        // Only clones are destroyed. The tishipai and nopai templates stay and are hidden along
        // with their parent.
        foreach (GameObject gb in HuPaiTipOjbect) {
            Destroy(gb);
        }
        HuPaiTipOjbect.Clear();
        // Restores right_hu's base position, so the next display's relative shift starts from
        // here.
        DuoXuan["right_hu"].transform.localPosition = new Vector3(11.20027f, 0.0f, 2.755455f);
        DuoXuan["hupaitishi"].SetActiveRecursively(false);
    }
    /// <summary>
    /// 开门的时候听牌提示
    /// </summary>
    private void OpenDoorHuPaiTip() {
        // Any hand tile whose value is in either list gets the hint flag. Nothing happens when
        // KaiMenTingPai is empty, even if PiaoTing is not. Tiles that are already flagged are
        // never unflagged here.
        List<MaJiang> tingPaiList = HuPaiRule.Default.KaiMenTingPai(MyListMajiang, MyListLanPaiMJs);
        List<MaJiang> piaoTingList = HuPaiRule.Default.PiaoTing(MyListMajiang, MyListLanPaiMJs);
        if (tingPaiList.Count <= 0) {
            return;
        }
        List<MaJiang> cpMjList = new List<MaJiang>();
        foreach (GameObject mj in MyShouPai) {
            MaJiang mjAttr = mj.GetComponent<MjValueAttribute>().MjAttribute;
            if (tingPaiList.Contains(mjAttr) || piaoTingList.Contains(mjAttr)) {
                if (mj.GetComponent<MjAction>() == null) {
                    mj.AddComponent<MjAction>();
                }
                MjAction ma = mj.GetComponent<MjAction>();
                ma.IsHuPaiTiShi = true;
            }
            cpMjList.Add(mjAttr);
        }
    }
    /// <summary>
    /// HuListTip holds the hint results. When it is empty, the panel is rebuilt from a new
    /// computation. Otherwise only the used-up markers are refreshed.
    /// </summary>
    public void TingPaiAfterTip() {
        if (HuListTip.Count == 0) {
            RemoveHuPaiTiShi();
            List<MaJiang> cpMjList = new List<MaJiang>(MyListMajiang);
            // Hand sizes of 3k+2 still owe a discard, so MustOutPai is taken out first. For
            // example, 11 tiles become 10. Other sizes are used as they are.
            if (cpMjList.Count == 2 || cpMjList.Count == 5 || cpMjList.Count == 8 || cpMjList.Count == 11 || cpMjList.Count == 14) {
                cpMjList.Remove(MustOutPai);
            }
            HuListTip = HuPaiRule.Default.HuTiShiList(cpMjList, MyListLanPaiMJs, PiaoTingIngType);

            // The panel is placed at a fixed x of -13.7 rather than following a tile.
            DuoXuan["hupaitishi"].transform.position = new Vector3(-13.7f, 5.936298f, -34.0f);
            Vector3 rock = DuoXuan["right_hu"].transform.localPosition;
            DuoXuan["right_hu"].transform.localPosition = new Vector3(rock.x + (HuListTip.Count - 1) * 7.5f, rock.y, rock.z);
            float vector = 0;
            if (HuListTip.Count % 2 == 0) {
                vector = -7.431234f + HuListTip.Count / 2 * 1.5f - 1.5f / 2.0f;
            } else {
                vector = -7.431234f + (HuListTip.Count - 1) / 2 * 1.5f;
            }
            DuoXuan["title_hu"].transform.localPosition = new Vector3(vector, 1.172481f, 0.4705009f);
            DuoXuan["hupaitishi"].SetActiveRecursively(true);
            DuoXuan["nopai"].active = false;
            for (int i = 0; i < HuListTip.Count; i++) {
                if (i == 0) {
                    DuoXuan["tishipai"].renderer.material.SetTextureOffset("_MainTex", new Vector2((HuListTip[i].Num - 1) / 9.0f, (80 - HuListTip[i].Suite) / 16 / 5.0f));
                    if (IsExistPai(HuListTip[i])) {
                        DuoXuan["nopai"].active = true;
                    }
                } else {
                    Vector3 v3 = DuoXuan["tishipai"].transform.localPosition;
                    v3.x += 1.5f * i;
                    GameObject gb = (GameObject)UnityEngine.Object.Instantiate(DuoXuan["tishipai"]);
                    gb.transform.parent = DuoXuan["hupaitishi"].transform;
                    gb.transform.localPosition = v3;
                    gb.name = "hupaiTip_" + i;
                    HuPaiTipOjbect.Add(gb);
                    gb.renderer.material.SetTextureOffset("_MainTex", new Vector2((HuListTip[i].Num - 1) / 9.0f, (80 - HuListTip[i].Suite) / 16 / 5.0f));
                    if (IsExistPai(HuListTip[i])) {
                        GameObject gb1 = (GameObject)UnityEngine.Object.Instantiate(DuoXuan["nopai"]);
                        gb1.transform.parent = DuoXuan["hupaitishi"].transform;
                        Vector3 v31 = DuoXuan["nopai"].transform.localPosition;
                        v31.x += 1.5f * i;
                        gb1.transform.localPosition = v31;
                        gb1.name = "nopai_" + i;
                        HuPaiTipOjbect.Add(gb1);
                    }
                }
            }
        } else {
            // The cached path shows the panel again. Existing nopai_i clones are never removed
            // here, and new ones are added only when none with that name exists.
            DuoXuan["hupaitishi"].SetActiveRecursively(true);
            DuoXuan["nopai"].active = false;
            for (int i = 0; i < HuListTip.Count; i++) {
                if (i == 0) {
                    if (IsExistPai(HuListTip[i])) {
                        if (!DuoXuan["nopai"].active) {
                            DuoXuan["nopai"].active = true;
                        }
                    }
                }
                // This check also runs for index 0, so a used-up first hint gets a nopai_0 clone
                // at offset zero as well as the template.
                if (IsExistPai(HuListTip[i])) {
                    if (HuPaiTipOjbect.Find(item => item.name == "nopai_" + i) == null) {
                        GameObject gb1 = (GameObject)UnityEngine.Object.Instantiate(DuoXuan["nopai"]);
                        gb1.transform.parent = DuoXuan["hupaitishi"].transform;
                        Vector3 v31 = DuoXuan["nopai"].transform.localPosition;
                        v31.x += 1.5f * i;
                        gb1.transform.localPosition = v31;
                        gb1.name = "nopai_" + i;
                        HuPaiTipOjbect.Add(gb1);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Only hides the panel. The clones and HuListTip are kept for the next TingPaiAfterTip.
    /// </summary>
    public void TingPaiTipBind() {
        DuoXuan["hupaitishi"].SetActiveRecursively(false);
    }
    #endregion 胡牌提示
    #region 镜头
    /// <summary>
    /// Waits, then tweens this script's own gameObject to the target over 0.5 s with motion blur
    /// on. It holds for 1 s when hongdian is 1 and for 3 s otherwise, then starts CameraBack.
    /// </summary>
    IEnumerator CameraMoveTo(Vector3 targetpos, Quaternion rotate, float WaitforSeconds)
    {
        yield return new WaitForSeconds(WaitforSeconds);
        BGMusicObject.audio.PlayOneShot(BGClip["jintoulajin"]);
        MainCam.GetComponent<MotionBlur>().enabled = true;
        iTween.RotateTo(gameObject, rotate.eulerAngles, 0.5f);
        iTween.MoveTo(gameObject, targetpos, 0.5f);
        yield return new WaitForSeconds(0.5f);
        MainCam.GetComponent<MotionBlur>().enabled = false;
        if (hongdian == 1) {
            yield return new WaitForSeconds(1);
        } else {
            yield return new WaitForSeconds(3);
        }
        BGMusicObject.audio.PlayOneShot(BGClip["jintoulikai"]);

        StartCoroutine(CameraBack());
    }
    /// <summary>
    /// End music plays only when hongdian is not 1. hongdian is reset to 0 at the end, so the next
    /// close-up holds for 3 s unless it is set again.
    /// </summary>
    IEnumerator CameraBack()
    {
        MainCam.GetComponent<MotionBlur>().enabled = true;
        iTween.RotateTo(gameObject, CameraRotate["NormalRotate"].eulerAngles, 0.6f);
        iTween.MoveTo(gameObject, CameraPos["NormalPos"], 0.5f);
        yield return new WaitForSeconds(0.5f);
        MainCam.GetComponent<MotionBlur>().enabled = false;
        if (hongdian != 1) {
            PlayEndMusic(WinDeskindex);
        }
        hongdian = 0;
    }
    /// <summary>
    /// On reconnect, auto-joins if no room is active and requests the reconnect data. A normal game
    /// shows the ready button. A YiQuanSai game that is not a reconnect sends ready at once and
    /// sets up all four hands.
    /// </summary>
    IEnumerator ShowHands()
    {
        MainCam.GetComponent<MotionBlur>().enabled = false;
        yield return new WaitForSeconds(0.1f);
        if (GlobalClass.IsReconnect) {
            if (SmartClient.GetActiveRoom() == null) {
                SmartClient.AutoJoin();
            }
            Common.Log("请求断线重连数据");
            SendData((int)MainGame.ACTION_TOPUBLIC, (int)YbmjMessageID.RequestID.ASS_REQUEST_RECOME);
        }
        if (!GlobalClass.IsReconnect && !GlobalClass.IsYiQuanSai) {
            Button_LanPai["zhunbei_button"].active = true;
            Common.SetButtonEnable(Button_LanPai["zhunbei_button"], () =>
            {
                EnableTimer();
                SendReady();

                LightColor((int)GlobalClass.CurrentPlayer.DeskIndex, true);
                Button_LanPai["zhunbei_button"].active = false;
            }, true);
        } else if (GlobalClass.IsYiQuanSai && !GlobalClass.IsReconnect) {
            SendReady();
            LightColor((int)GlobalClass.CurrentPlayer.DeskIndex, true);
            Button_LanPai["zhunbei_button"].active = false;

            InitHand(GlobalClass.CurrentPlayer);
            InitHand(RightPlayer);
            InitHand(DmPlayer);
            InitHand(LeftPlayer);
        }
        SetGameSetting(false);//玩家可以在游戏过程中选择设置，打开设置菜单时，设置玩家为非选择状态，关闭时还原
        // The int cast truncates the random float toward zero, so values from 1.0 up to just under
        // 2.0 select background1, and so on.
        BGMusicObject.audio.clip = BGClip["background" + (int)UnityEngine.Random.Range(1f, 4f)];
        BGMusicObject.audio.Play();

        // The timeout timer starts only in a normal game that is not a reconnect.
        if (!GlobalClass.IsYiQuanSai && !GlobalClass.IsReconnect) {
            SetTimeOutTimer(true);
        }
    }
    #endregion 镜头
    #region 音效
    /// <summary>
    /// Plays the meld effect after a 0.4 s delay, and it has to be started with StartCoroutine.
    /// </summary>
    IEnumerator LanpaiSound()
    {
        yield return new WaitForSeconds(0.4f);
        AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["chipenggang"]);
    }
    /// <summary>
    /// 玩家出牌时必须播放的声音
    /// </summary>
    /// <param name="mj">牌点数 5条</param>
    /// <param name="index">出牌的玩家位置 0:坐下的玩家；1:右边玩家；2:对面玩家；3左边玩家</param>
    private void ChuPaiSound(string mj, int index) {
        // Builds the key sex_speakId_mj_num. For example, a right-hand player whose Sex flag is
        // true and who uses a second voice gives "1_1_" + mj + "_" + num, with num taken from
        // Rand.Next(0, 2).
        string sex = string.Empty;
        DeskDircetion direction = getPlayerDirection(index);
        int num = Rand.Next(0, 2);
        // If no direction matches, sex stays empty and the key starts with "_".
        switch (direction) {
            case DeskDircetion.当前:
                if (GlobalClass.CurrentPlayer.Sex) {
                    sex = "1";
                } else {
                    sex = "0";
                }
                break;
            case DeskDircetion.右边:
                if (RightPlayer.Sex) {
                    sex = "1";
                } else {
                    sex = "0";
                }
                break;
            case DeskDircetion.对面:
                if (DmPlayer.Sex) {
                    sex = "1";
                } else {
                    sex = "0";
                }
                break;
             case DeskDircetion.左边:
                if (LeftPlayer.Sex) {
                    sex = "1";
                } else {
                    sex = "0";
                }
                break;
        }
        int speakId = 0;
        // YuYinShound is indexed by the raw seat index, not by direction. Either second voice
        // gives speakId 1.
        if (YuYinShound[index] == HuMenSoundEnum.男声二||YuYinShound[index] == HuMenSoundEnum.女声二) {
            speakId = 1;
        }
        sex = sex + "_" + speakId + "_" + mj + "_" + num;
        HumanSoundObject.audio.PlayOneShot(HumanSoundClip[sex]);
    }
    /// <summary>
    /// 玩家动作时必须播放的声音
    /// </summary>
    /// <param name="action">动作</param>
    /// <param name="deskIndex">玩家动作时在牌桌上的位置</param>
    private void PlayerActionSound(PlayerAction action, int deskIndex) {
        // Uses the same sex_speakId_ prefix, followed by the action name and a random suffix, for
        // example "0_0_peng_1".
        string sex = string.Empty;
        DeskDircetion direction = getPlayerDirection(deskIndex);
        switch (direction) {
            case DeskDircetion.当前:
                if (GlobalClass.CurrentPlayer.Sex) {
                    sex = "1";
                } else {
                    sex = "0";
                }
                break;
            case DeskDircetion.右边:
                if (RightPlayer.Sex) {
                    sex = "1";
                } else {
                    sex = "0";
                }
                break;
            case DeskDircetion.对面:
                if (DmPlayer.Sex) {
                    sex = "1";
                } else {
                    sex = "0";
                }
                break;
            case DeskDircetion.左边:
                if (LeftPlayer.Sex) {
                    sex = "1";
                } else {
                    sex = "0";
                }
                break;
        }
        int speakId = 0;
        if (YuYinShound[deskIndex] == HuMenSoundEnum.男声二||YuYinShound[deskIndex] == HuMenSoundEnum.女声二) {
            speakId = 1;
        }
        sex = sex + "_" + speakId + "_";
        // An action not listed here adds no name, so the key becomes prefix + "_" + num.
        switch (action) {
            case PlayerAction.吃:
                sex = sex + "chi";
                break;
            case PlayerAction.碰:
                sex = sex + "peng";
                break;
            case PlayerAction.杠:
                sex = sex + "gang";
                break;
            case PlayerAction.听牌:
                sex = sex + "ting";
                break;
            case PlayerAction.扣听暗杠:
                sex = sex + "ktag";//扣听暗杠
                break;
            case PlayerAction.扣听:
                sex = sex + "kting";//扣听
                break;
            case PlayerAction.胡:
                sex = sex + "hu";
                break;
            case PlayerAction.自摸:
                sex = sex + "zimo";
                break;
        }
        int num = 0;
        // Hu and zimo draw their suffix from Rand.Next(0, 3), and every other action uses
        // Rand.Next(0, 2).
        if (action == PlayerAction.胡 || action == PlayerAction.自摸) {
            num = Rand.Next(0, 3);
        } else {
            num = Rand.Next(0, 2);
        }
        sex = sex + "_" + num;
        HumanSoundObject.audio.PlayOneShot(HumanSoundClip[sex]);
    }
    #endregion 音效
}
