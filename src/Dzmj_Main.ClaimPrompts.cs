/*
 * Builds the on-screen claim prompts for chi, peng, gang, concealed gang, ting and hu. Each prompt
 * shows its button through SetButton and shifts it left by lanPaiNum steps. It then wires confirm
 * and cancel callbacks through Common.SetButtonEnable, and some prompts add hover handlers that
 * tint the matching hand tiles. When one claim offers several choices, the code fills the DuoXuan
 * objects with a DZMJ_MoreSelectAction type, an MjValueAttribute tile list and an icon texture
 * offset. Shared state (Button_LanPai, DuoXuan, MyShouPai, LastPlayerOutMj, MustOutPai,
 * CanOutCard, CanTing, IsTingPaiIng, IsTuoGuanIng) connects these prompts to the rest of the
 * class. Cancel handlers generally restore the buttons, drop the prompt and restart timers, and
 * self-turn prompts also re-enable discarding.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class Dzmj_Main : GameParent
{

    #region 吃碰杠胡提示
    #region 吃提示
    /// <summary>
    /// chiList holds the hand tiles in pairs, one pair per chi option: entries 0–1, 2–3 and
    /// optionally 4–5. The click handler reads entries 0 to 3 before it checks Count, so it expects
    /// at least four entries.
    /// </summary>
    void ChiPaiBefore2(List<MaJiang> chiList)
    {
        // The chi prompt and its cancel button are started as coroutines, the same way the
        // non-self-drawn hu prompt is shown further down.
        StartCoroutine(SetButton("chi_button", "chi_flash", "chi_flash", true, 0));
        StartCoroutine(SetButton("quxiao_button", "quxiao_button", true, 0));
        // Repeated tiles are removed so each distinct hand tile is tinted only once. Example with
        // discard 5 and options {3,4}, {4,6}, {6,7}: chiList is [3,4,4,6,6,7] and tipList becomes
        // [3,4,6,7].
        List<MaJiang> tipList = new List<MaJiang>();
        chiList.ForEach(item =>
        {
            if (!tipList.Contains(item))
                tipList.Add(item);
        });
        // Clicking chi does not claim directly. It opens the multi-choice panel, where each option
        // object carries its two hand tiles and shows the lowest tile of its three-tile run as the
        // icon.
        Common.SetButtonEnable(Button_LanPai["chi_button"], () =>
        {
            DestoryHuPaiTiShi();
            List<MaJiang> chiSuite = new List<MaJiang>();
            List<MaJiang> chiAttribute = new List<MaJiang>();
            // The two hand tiles are copied into chiAttribute before the discard is appended. The
            // option's attribute list therefore excludes the discard, while chiSuite includes it
            // for sorting.
            chiSuite.Add(chiList[0]);
            chiSuite.Add(chiList[1]);
            chiAttribute.AddRange(chiSuite);
            chiSuite.Add(LastPlayerOutMj);
            // Sorting moves the lowest tile of the run to index 0, and that tile picks the icon.
            // Example: hand tiles 4 and 6 with discard 5 sort to 4,5,6, so the icon comes from 4.
            chiSuite.Sort();
            List<MaJiang> chiSuite2 = new List<MaJiang>();
            List<MaJiang> chiAttribute2 = new List<MaJiang>();
            chiSuite2.Add(chiList[2]);
            chiSuite2.Add(chiList[3]);
            chiAttribute2.AddRange(chiSuite2);
            chiSuite2.Add(LastPlayerOutMj);
            chiSuite2.Sort();
            if (chiList.Count == 4)
            {
                // With two options, chi2_01 holds the second pair and chi2_02 the first. The icon
                // offsets below follow the same crossed assignment.
                DuoXuan["ui_chi2"].active = true;
                DuoXuan["chi2_01"].active = true;
                DuoXuan["chi2_02"].active = true;
                // MoreLanPaiType 0 marks these option objects as chi choices for
                // DZMJ_MoreSelectAction, unlike the 1–3 values passed by MoreAnGang.
                DuoXuan["chi2_01"].GetComponent<DZMJ_MoreSelectAction>().MoreLanPaiType = 0;
                DuoXuan["chi2_02"].GetComponent<DZMJ_MoreSelectAction>().MoreLanPaiType = 0;
                if (DuoXuan["chi2_01"].GetComponent<MjValueAttribute>() == null)
                    DuoXuan["chi2_01"].AddComponent<MjValueAttribute>().MjAttributeList = chiAttribute2;
                else
                    DuoXuan["chi2_01"].GetComponent<MjValueAttribute>().MjAttributeList = chiAttribute2;
                if (DuoXuan["chi2_02"].GetComponent<MjValueAttribute>() == null)
                    DuoXuan["chi2_02"].AddComponent<MjValueAttribute>().MjAttributeList = chiAttribute;
                else
                    DuoXuan["chi2_02"].GetComponent<MjValueAttribute>().MjAttributeList = chiAttribute;
                // The offset moves one ninth per Num step and one fifth per 16 of Suite. Example:
                // Suite 64 and Num 3 give y = (80-64)/16/5 = 0.2 and x = 2/9 ≈ 0.222.
                float y = (80 - chiSuite[0].Suite) / 16 / 5f;
                float x = (chiSuite[0].Num - 1) / 9f;
                DuoXuan["chi2_02"].renderer.material.SetTextureOffset("_MainTex", new Vector2(x, y));
                y = (80 - chiSuite2[0].Suite) / 16 / 5f;
                x = (chiSuite2[0].Num - 1) / 9f;
                DuoXuan["chi2_01"].renderer.material.SetTextureOffset("_MainTex", new Vector2(x, y));
            }
            else if (chiList.Count == 6)
            {
                // With three options the order is crossed again: chi3_01 holds the third pair,
                // chi3_02 the second and chi3_03 the first.
                DuoXuan["ui_chi3"].active = true;
                DuoXuan["chi3_01"].active = true;
                DuoXuan["chi3_02"].active = true;
                DuoXuan["chi3_03"].active = true;
                DuoXuan["chi3_01"].GetComponent<DZMJ_MoreSelectAction>().MoreLanPaiType = 0;
                DuoXuan["chi3_02"].GetComponent<DZMJ_MoreSelectAction>().MoreLanPaiType = 0;
                DuoXuan["chi3_03"].GetComponent<DZMJ_MoreSelectAction>().MoreLanPaiType = 0;
                List<MaJiang> chiSuite3 = new List<MaJiang>();
                chiSuite3.Add(chiList[4]);
                chiSuite3.Add(chiList[5]);
                List<MaJiang> chiAttribute3 = new List<MaJiang>(chiSuite3);
                if (DuoXuan["chi3_01"].GetComponent<MjValueAttribute>() == null)
                    DuoXuan["chi3_01"].AddComponent<MjValueAttribute>().MjAttributeList = chiAttribute3;
                else
                    DuoXuan["chi3_01"].GetComponent<MjValueAttribute>().MjAttributeList = chiAttribute3;
                if (DuoXuan["chi3_02"].GetComponent<MjValueAttribute>() == null)
                    DuoXuan["chi3_02"].AddComponent<MjValueAttribute>().MjAttributeList = chiAttribute2;
                else
                    DuoXuan["chi3_02"].GetComponent<MjValueAttribute>().MjAttributeList = chiAttribute2;
                if (DuoXuan["chi3_03"].GetComponent<MjValueAttribute>() == null)
                    DuoXuan["chi3_03"].AddComponent<MjValueAttribute>().MjAttributeList = chiAttribute;
                else
                    DuoXuan["chi3_03"].GetComponent<MjValueAttribute>().MjAttributeList = chiAttribute;
                // The discard is added only after the two hand tiles have been copied for chi3_01,
                // so its attribute list holds the hand tiles alone.
                chiSuite3.Add(LastPlayerOutMj);
                chiSuite3.Sort();
                float y = (80 - chiSuite[0].Suite) / 16 / 5f;
                float x = (chiSuite[0].Num - 1) / 9f;
                DuoXuan["chi3_03"].renderer.material.SetTextureOffset("_MainTex", new Vector2(x, y));
                y = (80 - chiSuite2[0].Suite) / 16 / 5f;
                x = (chiSuite2[0].Num - 1) / 9f;
                DuoXuan["chi3_02"].renderer.material.SetTextureOffset("_MainTex", new Vector2(x, y));
                y = (80 - chiSuite3[0].Suite) / 16 / 5f;
                x = (chiSuite3[0].Num - 1) / 9f;
                DuoXuan["chi3_01"].renderer.material.SetTextureOffset("_MainTex", new Vector2(x, y));
            }
            // Once the options are shown, the hover tint is cleared. The colour of LeftShouPai[0]
            // serves as the normal tile colour. Find takes the first matching hand tile, so every
            // tip tile must still be in MyShouPai.
            foreach (MaJiang item in tipList)
            {
                MaJiang mj = item;
                MyShouPai.Find(item2 => item2.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj)).renderer.material.color = LeftShouPai[0].renderer.material.color;
            }
            SetAllButtonEnable(true);
        });
        // Cancel hides every DuoXuan object, not only the chi ones, and re-sorts the hand through
        // ShouPaiPaiXu before restarting the timer.
        Common.SetButtonEnable(Button_LanPai["quxiao_button"], () =>
        {
            SetAllButtonEnable();
            LanPaiDropAction();
            ShouPaiPaiXu();
            EnableTimer();
            DestoryHuPaiTiShi();
            foreach (GameObject item in DuoXuan.Values)
            {
                item.active = false;
            }
        });
        // Hovering tints every distinct tile that could take part in any chi option. Leaving the
        // button restores the same tiles to the normal colour.
        Button_LanPai["chi_button"].GetComponent<ButtonAction>().OnMouseEntered = () =>
        {
            foreach (MaJiang item in tipList)
            {
                MaJiang mj = item;
                MyShouPai.Find(item2 => item2.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj)).renderer.material.color = ConstString.LanPaiColor;
            }
        };
        Button_LanPai["chi_button"].GetComponent<ButtonAction>().OnMouseExited = () =>
        {
            foreach (MaJiang item in tipList)
            {
                MaJiang mj = item;
                MyShouPai.Find(item2 => item2.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj)).renderer.material.color = LeftShouPai[0].renderer.material.color;
            }
        };
    }
    #endregion 吃提示

    #region 碰提示
    /// <summary>
    /// The buttons sit 4.2 units further left for each step of lanPaiNum. Example: lanPaiNum 0 puts
    /// peng at x 5.83, and lanPaiNum 1 puts it at x 1.63.
    /// </summary>
    void PengPaiBefore(int lanPaiNum)
    {
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["chipenggangtishi"]);
        StartCoroutine(SetButton("peng_button", "peng_flash", "peng_flash", true, 0));
        Button_LanPai["peng_button"].transform.position = new Vector3(5.831181f - lanPaiNum * 4.2f, 5.499f, -34f);
        StartCoroutine(SetButton("quxiao_button", "peng_flash", true, 0));
        // Confirm performs the peng first, then re-enables the buttons and the timer, and only
        // then calls ChiPengGangHelp.
        Common.SetButtonEnable(Button_LanPai["peng_button"], () =>
        {
            DestoryHuPaiTiShi();
            PengPaiAction();
            SetAllButtonEnable();
            EnableTimer();
            ChiPengGangHelp();
        });
        Common.SetButtonEnable(Button_LanPai["quxiao_button"], () =>
        {
            DestoryHuPaiTiShi();
            SetAllButtonEnable();
            LanPaiDropAction();
            EnableTimer();
        });
        // Hovering tints at most two hand tiles equal to the discard, the two a peng would use.
        // Leaving the button resets every equal tile, which covers those two.
        Button_LanPai["peng_button"].GetComponent<ButtonAction>().OnMouseEntered = () =>
        {
            int count = 0;
            foreach (GameObject item in MyShouPai)
            {
                if (item.GetComponent<MjValueAttribute>().MjAttribute.Equals(LastPlayerOutMj))
                {
                    item.renderer.material.color = ConstString.LanPaiColor;
                    count++;
                    if (count == 2)
                        break;
                }
            }
        };
        Button_LanPai["peng_button"].GetComponent<ButtonAction>().OnMouseExited = () =>
        {
            foreach (GameObject item in MyShouPai)
            {
                if (item.GetComponent<MjValueAttribute>().MjAttribute.Equals(LastPlayerOutMj))
                {
                    item.renderer.material.color = LeftShouPai[0].renderer.material.color;
                }
            }
        };
    }
    #endregion 碰提示

    #region 杠提示
    /// <summary>
    /// gangType selects the handler. Type 1 calls MingGangPaiActionOne with no tile, and any other
    /// value calls MingGangPaiActionTwo with MustOutPai.
    /// </summary>
    void GangPaiActionBefore(int gangType, int lanPaiNum)
    {
        SetButton("gang_button", "gang_flash", "gang_flash", true);
        Button_LanPai["gang_button"].transform.position = new Vector3(5.831181f - lanPaiNum * 4.2f, 5.499f, -34f);
        StartCoroutine(SetButton("quxiao_button", "quxiao_button", true, 0));
        Common.SetButtonEnable(Button_LanPai["gang_button"], () =>
        {
            DestoryHuPaiTiShi();
            if(gangType == 1)
                MingGangPaiActionOne();
            else
                MingGangPaiActionTwo(MustOutPai);
            SetAllButtonEnable();
            EnableTimer();
        });
        Common.SetButtonEnable(Button_LanPai["quxiao_button"], () =>
        {
            DestoryHuPaiTiShi();
            SetAllButtonEnable();
            LanPaiDropAction();
            EnableTimer();
            // Only gangType 2 re-enables discarding on cancel. It starts the discard timer, or in
            // ting state hands the turn to TuoGuan with a MaJiang(0).
            if (gangType == 2)
            {
                CanOutCard = true;
                if (!IsTingPaiIng)
                    ChuPaiTimer();
                else
                    StartCoroutine(TuoGuan(new MaJiang(0)));
            }
        });
        // Hovering tints every hand tile equal to LastPlayerOutMj, unlike peng, which stops after
        // two.
        Button_LanPai["gang_button"].GetComponent<ButtonAction>().OnMouseEntered = () =>
        {
            foreach (GameObject item in MyShouPai)
            {
                if (item.GetComponent<MjValueAttribute>().MjAttribute.Equals(LastPlayerOutMj))
                {
                    item.renderer.material.color = ConstString.LanPaiColor;
                }
            }
        };
        Button_LanPai["gang_button"].GetComponent<ButtonAction>().OnMouseExited = () =>
        {
            foreach (GameObject item in MyShouPai)
            {
                if (item.GetComponent<MjValueAttribute>().MjAttribute.Equals(LastPlayerOutMj))
                {
                    item.renderer.material.color = LeftShouPai[0].renderer.material.color;
                }
            }
        };
    }

    /// <summary>
    /// jianGangList holds one tile per possible gang. One entry claims that gang directly, and
    /// several entries open the multi-choice panel.
    /// </summary>
    void JianGangAction(List<MaJiang> jianGangList, int lanPaiNum)
    {
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["chipenggangtishi"]);
        SetButton("gang_button", "gang_flash", "gang_flash", true);
        Button_LanPai["gang_button"].transform.position = new Vector3(5.831181f - lanPaiNum * 4.2f, 5.499f, -34f);
        StartCoroutine(SetButton("quxiao_button", "quxiao_button", true, 0));
        Common.SetButtonEnable(Button_LanPai["gang_button"], () =>
        {
            if (jianGangList.Count == 1)
            {
                MingGangPaiActionTwo(jianGangList[0]);
                SetAllButtonEnable();
                EnableTimer();
            }
            else
            {
                // Each tile is repeated four times to produce the grouped layout MoreAnGang
                // expects. Example: [A,B] becomes [A,A,A,A,B,B,B,B], which is two groups.
                // MoreAnGang shows nothing for fewer than two groups, which is why the single case
                // is handled above.
                List<MaJiang> anGangList = new List<MaJiang>();
                foreach (MaJiang item in jianGangList)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        anGangList.Add(item);
                    }
                }
                // Type 3 is passed through to each option's DZMJ_MoreSelectAction so the later
                // pick can be told apart from types 1 and 2.
                MoreAnGang(anGangList, 3);
                SetAllButtonEnable(true);
            }
        });
        Common.SetButtonEnable(Button_LanPai["quxiao_button"], () =>
        {
            DestoryHuPaiTiShi();
            SetAllButtonEnable();
            LanPaiDropAction();
            EnableTimer();
            CanOutCard = true;
            if (!IsTingPaiIng)
                ChuPaiTimer();
            else
                StartCoroutine(TuoGuan(new MaJiang(0)));
            // DestoryMoreAnGang is only needed when the panel could have been opened, that is,
            // with more than one candidate.
            if (jianGangList.Count > 1)
                DestoryMoreAnGang();
        });
    }
    #endregion 杠提示

    #region 暗杠
    /// <summary>
    /// listMj is a flat list of concealed-gang tiles in groups of four. More than four entries
    /// means at least two candidates, and the choice goes through MoreAnGang with type 1.
    /// </summary>
    void AnGangActionBefore(int lanPaiNum, List<MaJiang> listMj)
    {
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["chipenggangtishi"]);
        SetButton("angang_button", "angang_flash", "angang_flash", true);
        Button_LanPai["angang_button"].transform.position = new Vector3(5.831181f - lanPaiNum * 4.2f, 5.499f, -34f);
        SetButton("quxiao_button", "quxiao_button", true);
        Common.SetButtonEnable(Button_LanPai["quxiao_button"], () =>
        {
            DestoryHuPaiTiShi();
            SetAllButtonEnable();
            LanPaiDropAction();
            CanOutCard = true;
            // Outside ting state only the discard timer restarts. In ting state EnableTimer runs
            // before TuoGuan takes over the turn.
            if (!IsTingPaiIng)
                ChuPaiTimer();
            else {
                EnableTimer();
                StartCoroutine(TuoGuan(new MaJiang(0)));
            }
            if (listMj.Count > 4)
                DestoryMoreAnGang();
        });
        Common.SetButtonEnable(Button_LanPai["angang_button"], () =>
        {
            DestoryHuPaiTiShi();
            if (listMj.Count > 4)
            {
                MoreAnGang(listMj, 1);
                SetAllButtonEnable(true);
            }
            else
            {
                AnGangPaiAction(listMj);
                SetAllButtonEnable();
                EnableTimer();
            }
        });
    }

    /// <summary>
    /// Hides the multi-choice panel only outside ting state. Hand colours reset only when neither
    /// ting nor TuoGuan is active, so the ting tint survives this call.
    /// </summary>
    public void DestoryMoreAnGang()
    {
        if (!IsTingPaiIng)
            foreach (GameObject item in DuoXuan.Values)
            {
                item.active = false;
            }
        if (!IsTingPaiIng && !IsTuoGuanIng)
            MyShouPai.ForEach(item => { item.renderer.material.color = LeftShouPai[0].renderer.material.color; });
    }

    /// <summary>
    /// Same flow as AnGangActionBefore, but the button starts at base x 3.83 instead of 5.83, and
    /// cancel also clears the ting hint state.
    /// </summary>
    private void KouTingAnGangBefore(List<MaJiang> koutingList, int lanPaiNum)
    {
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["chipenggangtishi"]);
        SetButton("koutingangang_button", "kouting_ting_flash", "kouting_ting_flash", true);
        Button_LanPai["koutingangang_button"].transform.position = new Vector3(3.831181f - lanPaiNum * 4.2f, 5.499f, -34f);
        SetButton("quxiao_button", "quxiao_button", true);
        Common.SetButtonEnable(Button_LanPai["quxiao_button"], () =>
        {
            SetAllButtonEnable();
            foreach (var item in MyShouPai)
            {
                // Clearing IsHuPaiTiShi and restoring colour and emission removes the marking that
                // the ting confirm in TingPaiActionBefore applies to the hand.
                if (item.GetComponent<DZMJ_MjAction>() != null)
                {
                    var mjAction = item.GetComponent<DZMJ_MjAction>();
                    mjAction.IsHuPaiTiShi = false;
                }
                item.renderer.material.SetColor("_Color", ConstString.MjNormalColor);
                item.renderer.material.SetFloat("_Emission", ConstString.MjNormalEmission);
            }
            LanPaiDropAction();
            CanOutCard = true;
            // Cancel turns CanTing off and always restarts the discard timer, without checking
            // IsTingPaiIng as the other cancels do.
            CanTing = false;
            ChuPaiTimer();
            if (koutingList.Count > 4)
                DestoryMoreAnGang();
        });
        // The confirm handler is chosen once, when the prompt is set up, from the list size. It
        // cannot change while the prompt is shown.
        if (koutingList.Count > 4)
            Common.SetButtonEnable(Button_LanPai["koutingangang_button"], () =>
            {
                MoreAnGang(koutingList, 2);
                SetAllButtonEnable(true);
            });
        else
            Common.SetButtonEnable(Button_LanPai["koutingangang_button"], () =>
            {
                KouTingAnGangPaiAction(koutingList);
                SetAllButtonEnable();
                EnableTimer();
            });
    }

    /// <summary>
    /// Accepts only whole groups of four and at least two groups. For example, 4 or 6 entries
    /// return without showing anything. Position tables are filled for two to five groups in arrays
    /// of five.
    /// </summary>
    private void MoreAnGang(List<MaJiang> anGangList, int type) //type：1暗杠，2扣听暗杠，3班房扣听后暗杠
    {
        if (anGangList.Count % 4 != 0 || anGangList.Count / 4 <= 1)
            return;
        int count = anGangList.Count / 4;
        DuoXuan["duogang"].active = true;
        DuoXuan["duogang"].SetActiveRecursively(true);
        Vector3[] gangDuoxuan = new Vector3[5];
        Vector3[] teshuGangDuoxuan = new Vector3[5];
        switch (count)
        {
            case 2:
                // The left and right frame pieces spread symmetrically and grow wider with each
                // extra group.
                DuoXuan["left"].transform.localPosition = new Vector3(-20.03405f, 0f, 0f);
                DuoXuan["right"].transform.localPosition = new Vector3(20.03405f, 0f, 0f);
                gangDuoxuan[0] = new Vector3(-7.968733f, 6.572929f, -34.58400f);
                gangDuoxuan[1] = new Vector3(-3.909501f, 6.572929f, -34.58400f);
                // Normal and special gang objects use separate position tables, because their
                // objects are drawn at different heights and offsets.
                teshuGangDuoxuan[0] = new Vector3(-9.74692f, 5.896348f, -34.58400f);
                teshuGangDuoxuan[1] = new Vector3(-5.746872f, 5.896348f, -34.58400f);
                break;
            case 3:
                DuoXuan["left"].transform.localPosition = new Vector3(-28.0681f, 0f, 0f);
                DuoXuan["right"].transform.localPosition = new Vector3(28.0681f, 0f, 0f);
                gangDuoxuan[0] = new Vector3(-9.862791f, 6.572929f, -34.58400f);
                gangDuoxuan[1] = new Vector3(-5.906185f, 6.572929f, -34.58400f);
                gangDuoxuan[2] = new Vector3(-1.939316f, 6.572929f, -34.58400f);
                teshuGangDuoxuan[0] = new Vector3(-11.64159f, 5.896348f, -34.58400f);
                teshuGangDuoxuan[1] = new Vector3(-7.690629f, 5.896348f, -34.58400f);
                teshuGangDuoxuan[2] = new Vector3(-3.749761f, 5.896348f, -34.58400f);
                break;
            case 4:
                DuoXuan["left"].transform.localPosition = new Vector3(-36.8698f, 0f, 0f);
                DuoXuan["right"].transform.localPosition = new Vector3(36.8698f, 0f, 0f);
                gangDuoxuan[0] = new Vector3(-11.91178f, 6.572929f, -34.58400f);
                gangDuoxuan[1] = new Vector3(-7.944546f, 6.572929f, -34.58400f);
                gangDuoxuan[2] = new Vector3(-4.013271f, 6.572929f, -34.58400f);
                gangDuoxuan[3] = new Vector3(-0.02657f, 6.572929f, -34.58400f);
                teshuGangDuoxuan[0] = new Vector3(-13.71582f, 5.896348f, -34.58400f);
                teshuGangDuoxuan[1] = new Vector3(-9.736376f, 5.896348f, -34.58400f);
                teshuGangDuoxuan[2] = new Vector3(-5.775665f, 5.896348f, -34.58400f);
                teshuGangDuoxuan[3] = new Vector3(-1.78308f, 5.896348f, -34.58400f);
                break;
            case 5:
                DuoXuan["left"].transform.localPosition = new Vector3(-47.34629f, 0f, 0f);
                DuoXuan["right"].transform.localPosition = new Vector3(47.34629f, 0f, 0f);
                gangDuoxuan[0] = new Vector3(-14.23097f, 6.572929f, -34.58400f);
                gangDuoxuan[1] = new Vector3(-10.13906f, 6.572929f, -34.58400f);
                gangDuoxuan[2] = new Vector3(-5.987413f, 6.572929f, -34.58400f);
                gangDuoxuan[3] = new Vector3(-1.871339f, 6.572929f, -34.58400f);
                gangDuoxuan[4] = new Vector3(2.249448f, 6.572929f, -34.58400f);
                teshuGangDuoxuan[0] = new Vector3(-16.02732f, 5.896348f, -34.58400f);
                teshuGangDuoxuan[1] = new Vector3(-11.92051f, 5.896348f, -34.58400f);
                teshuGangDuoxuan[2] = new Vector3(-7.773741f, 5.896348f, -34.58400f);
                teshuGangDuoxuan[3] = new Vector3(-3.663612f, 5.896348f, -34.58400f);
                teshuGangDuoxuan[4] = new Vector3(0.4991262f, 5.896348f, -34.58400f);
                break;
            default:
                break;
        }
        for (int i = 0; i < count; i++)
        {
            // Group i covers entries 4i to 4i+3. Example: for i = 1, Take(8).Skip(4) yields
            // entries 4–7.
            List<MaJiang> anGangIList = anGangList.Take((i + 1) * 4).Skip(i * 4).ToList();//Enumerable.Take（）获取(i+1)*4个数，  Enumerable.Skip(i*4)跳过i*4个数
            // A group is treated as normal when its first three tiles are equal. It is then drawn
            // on a gangduoxuan object with the tile's own icon, and any other group uses a
            // teshugang object.
            if (anGangIList[0].Equals(anGangIList[1]) && anGangIList[0].Equals(anGangIList[2]))  //普通暗杠
            {
                string gangName = "gangduoxuan_0" + (i + 1).ToString();
                DuoXuan[gangName].active = true;
                DuoXuan[gangName].transform.position = gangDuoxuan[i];
                // Each option object stores the caller's type and its four tiles, and the later
                // pick reads these back.
                DuoXuan[gangName].GetComponent<DZMJ_MoreSelectAction>().MoreLanPaiType = type;
                DuoXuan[gangName].GetComponent<MjValueAttribute>().MjAttributeList = anGangIList;
                // The scale of one ninth by one fifth matches the Num/9 and Suite-based row steps
                // in the offset that follows.
                DuoXuan[gangName].renderer.material.SetTextureScale("_MainTex", new Vector2(0.11111111f, 0.2f));
                DuoXuan[gangName].renderer.material.SetTextureOffset("_MainTex", new Vector2((anGangIList[0].Num - 1) / 9f, (80 - anGangIList[0].Suite) / 16 / 5f));
            }
            else  //特殊暗杠
            {
                string gangName = "teshugang_0" + (i + 1).ToString();
                DuoXuan[gangName].active = true;
                DuoXuan[gangName].transform.position = teshuGangDuoxuan[i];
                DuoXuan[gangName].GetComponent<DZMJ_MoreSelectAction>().MoreLanPaiType = type;
                DuoXuan[gangName].GetComponent<MjValueAttribute>().MjAttributeList = anGangIList;
                if (anGangIList[0].Suite == 64)  //春夏秋冬
                {
                    DuoXuan[gangName].renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.5f));
                }
                else
                {
                    // For special groups that are not Suite 64, the icon depends on how many tiles
                    // have ToInt 81 or 82. Two of 81 takes precedence over two of 82, and anything
                    // else falls to the last offset.
                    int go1count = anGangIList.FindAll(item => item.ToInt() == 81).Count;
                    int go2count = anGangIList.FindAll(item => item.ToInt() == 82).Count;
                    if (go1count == 2)
                    {
                        DuoXuan[gangName].renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.5f));
                    }
                    else if (go2count == 2)
                    {
                        DuoXuan[gangName].renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
                    }
                    else
                    {
                        DuoXuan[gangName].renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.0f));
                    }
                }
            }
        }
    }

    #endregion 暗杠

    #region 听提示
    /// <summary>
    /// tingPaiList holds the tile values that may be discarded while keeping a ting. Confirming
    /// marks those tiles as selectable and dims all others.
    /// </summary>
    void TingPaiActionBefore(List<MaJiang> tingPaiList, int lanPaiNum)
    {
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["chipenggangtishi"]);
        SetButton("kouting_button", "ting_flash", "ting_flash", true);
        Button_LanPai["kouting_button"].transform.position = new Vector3(4.831181f - lanPaiNum * 4.2f, 5.499f, -34f);
        SetButton("quxiao_button", "quxiao_button", true);
        // CanTing stays false while the prompt is open. Confirm sets it to true, and cancel sets
        // it back to false.
        CanTing = false;
        Common.SetButtonEnable(Button_LanPai["kouting_button"], () =>
        {
            SetAllButtonEnable(true);
            CanTing = true;
            EnableTimer();
            List<MaJiang> lastMj = new List<MaJiang>();
            foreach (var item in MyShouPai)
            {
                // The last hand tile is compared by object reference. If its value is allowed, it
                // is marked and the loop stops before its colour or the lastMj check applies, so
                // it stays selectable even when an earlier copy was marked. An empty hand skips
                // the loop, so the indexer is never evaluated.
                if(item.Equals(MyShouPai[MyShouPai.Count - 1]) && tingPaiList.Contains(item.GetComponent<MjValueAttribute>().MjAttribute))
                {
                    if (item.GetComponent<DZMJ_MjAction>() == null)
                    {
                        item.AddComponent<DZMJ_MjAction>();
                    }
                    var mjAction = item.GetComponent<DZMJ_MjAction>();
                    mjAction.IsHuPaiTiShi = true;
                    break;
                }
                MaJiang mj = item.GetComponent<MjValueAttribute>().MjAttribute;
                // lastMj records values already handled. Only the first copy of each allowed value
                // keeps DZMJ_MjAction, and later copies are dimmed and stripped. Example: hand
                // [3,3,5,x] with tingPaiList [3] marks the first 3 and dims the second 3 and the
                // 5.
                if (lastMj.Contains(mj))
                {
                    item.renderer.material.SetColor("_Color", ConstString.KouTingColor);
                    item.renderer.material.SetFloat("_Emission", ConstString.KouTingEmission);
                    if (item.GetComponent<DZMJ_MjAction>() != null)
                    {
                        GameObject.Destroy(item.GetComponent<DZMJ_MjAction>());
                    }
                }
                else
                {
                    if (tingPaiList.Contains(mj))
                    {
                        if (item.GetComponent<DZMJ_MjAction>() == null)
                        {
                            item.AddComponent<DZMJ_MjAction>();
                        }
                        var mjAction = item.GetComponent<DZMJ_MjAction>();
                        mjAction.IsHuPaiTiShi = true;
                        item.renderer.material.SetColor("_Color", ConstString.MjNormalColor);
                        item.renderer.material.SetFloat("_Emission", ConstString.MjNormalEmission);
                    } 
                    else
                    {
                        item.renderer.material.SetColor("_Color", ConstString.KouTingColor);
                        item.renderer.material.SetFloat("_Emission", ConstString.KouTingEmission);
                        if (item.GetComponent<DZMJ_MjAction>() != null)
                        {
                            GameObject.Destroy(item.GetComponent<DZMJ_MjAction>());
                        }
                    }
                    lastMj.Add(mj);
                }
            }
            // Discarding is re-enabled only after the marking pass, so the choice is limited to
            // the marked tiles.
            ChuPaiTimer();
            CanOutCard = true;
        });
        // Cancel clears every hint and restores normal colour and emission. It sends
        // SendTingPaiAction(false) and then starts DelayeSetUpAnOtherTimer.
        Common.SetButtonEnable(Button_LanPai["quxiao_button"], () =>
        {
            foreach (var item in MyShouPai)
            {
                if (item.GetComponent<DZMJ_MjAction>() != null)
                {
                    var mjAction = item.GetComponent<DZMJ_MjAction>();
                    mjAction.IsHuPaiTiShi = false;
                }
                item.renderer.material.SetColor("_Color", ConstString.MjNormalColor);
                item.renderer.material.SetFloat("_Emission", ConstString.MjNormalEmission);
            }
            SetAllButtonEnable();
            CanTing = false;
            SendTingPaiAction(false);
            EnableTimer();
            StartCoroutine(DelayeSetUpAnOtherTimer());
            DestoryMoreAnGang();
        });
    }
    #endregion 听提示

    #region 胡提示
    void HuPaiActionBefore(bool isZiMo, int lanPaiNum, bool isTing)
    {
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["hutishi"]);
        // A self-drawn hu shows its buttons through direct SetButton calls, and a hu on another
        // player's discard starts them as coroutines.
        if (isZiMo)
        {
            SetButton("hu_button", "hu_anima", "hu_flash", true);
            SetButton("quxiao_button", "quxiao_button", true);
        }
        else
        {
            StartCoroutine(SetButton("hu_button", "hu_anima", "hu_flash", true, 0));
            StartCoroutine(SetButton("quxiao_button", "quxiao_button", true, 0));
        }
        // In ting state the hu button starts one unit further left, at base x 3.83 instead of
        // 4.83.
        if (isTing)
        {
            Button_LanPai["hu_button"].transform.position = new Vector3(3.831181f - lanPaiNum * 4.2f, 5.499f, -34f);
        }
        else
        {
            Button_LanPai["hu_button"].transform.position = new Vector3(4.831181f - lanPaiNum * 4.2f, 5.499f, -34f);
        }
        Common.SetButtonEnable(Button_LanPai["hu_button"], () =>
        {
            DestoryHuPaiTiShi();
            // A self-drawn hu settles on MustOutPai, and any other hu settles on the last discard.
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
        });
        Common.SetButtonEnable(Button_LanPai["quxiao_button"], () =>
        {
            DestoryHuPaiTiShi();
            SetAllButtonEnable();
            LanPaiDropAction();
            EnableTimer();
            // The else belongs to the inner if. For a self-drawn hu, cancel restarts the discard
            // timer, or hands the turn to TuoGuan when ting or TuoGuan is active. For a hu on
            // another player's discard, cancel restarts nothing further.
            if (isZiMo)
                if (!IsTingPaiIng && !IsTuoGuanIng)
                    ChuPaiTimer();
                else
                    StartCoroutine(TuoGuan(new MaJiang(0)));
        });
    }
    #endregion 胡提示

    /// <summary>
    /// Blocks discarding, waits one second and then opens the concealed-gang prompt at offset 1
    /// with its LanPaiTimer. CanOutCard stays false until that prompt's cancel handler sets it back
    /// to true.
    /// </summary>
    IEnumerator DelayerAnGang(List<MaJiang> anGangList)
    {
        CanOutCard = false;
        yield return new WaitForSeconds(1.0f);
        AnGangActionBefore(1, anGangList);
        LanPaiTimer(true);
    }

    #endregion 吃碰杠胡提示
}
