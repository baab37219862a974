/*
 * Builds the claim prompts shown to the local player when a discard or their own hand allows chi,
 * peng, a gang variant or ting. Each method places an action button and a cancel button from
 * Button_LanPai, wires click callbacks through Common.SetButtonEnable and, for some prompts, hover
 * callbacks that tint matching tiles in MyShouPai. When several options exist, the click opens
 * choice tiles from DuoXuan instead of acting; each stores its option in
 * MjValueAttribute.MjAttributeList and a MoreLanPaiType. MoreAnGang lays out gang choices in
 * groups of four, and DestoryMoreAnGang hides them again. Cancel callbacks drop the prompt; some
 * also turn discarding back on through CanOutCard, ChuPaiTimer or TuoGuan, depending on
 * IsTingPaiIng, PiaoTingIngType and IsTuoGuanIng.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class Main : GameParent
{
    // 吃 开始
    void ChiPaiBefore2(List<MaJiang> chiList)
    {
        //吃
        StartCoroutine(SetButton("chi_button", "chi_flash", "chi_flash", true, 0));

        StartCoroutine(SetButton("quxiao_button", "quxiao_button", true, 0));

        // tipList keeps each distinct tile of chiList once, so hover tinting and its reset visit
        // one value at a time; e.g. chiList holding 2, 4, 4, 5 gives tipList 2, 4, 5.
        List<MaJiang> tipList = new List<MaJiang>();

        chiList.ForEach(item =>
        {
            if (!tipList.Contains(item))
            {
                tipList.Add(item);
            }
        });

        Common.SetButtonEnable(Button_LanPai["chi_button"], () =>
        {
            DestoryHuPaiTiShi();
            // chiList is read as consecutive pairs of hand tiles, one pair per chi option: entries
            // 0-1, 2-3 and, with six entries, 4-5. It must hold at least four tiles, because the
            // second pair is read before Count is checked. The ...Add lists keep only the two hand
            // tiles, which become the option stored on a choice tile. chiOne and chiTwo also get
            // the discard and are sorted, so index 0 is the lowest tile of the finished run and
            // picks the face texture.
            List<MaJiang> chiOne = new List<MaJiang>();
            List<MaJiang> chiOneAdd = new List<MaJiang>();
            chiOne.Add(chiList[0]);
            chiOne.Add(chiList[1]);
            chiOneAdd.AddRange(chiOne);
            chiOne.Add(LastPlayerOutMj);
            chiOne.Sort();

            List<MaJiang> chiTwo = new List<MaJiang>();
            List<MaJiang> chiTwoAdd = new List<MaJiang>();
            chiTwo.Add(chiList[2]);
            chiTwo.Add(chiList[3]);
            chiTwoAdd.AddRange(chiTwo);
            chiTwo.Add(LastPlayerOutMj);
            chiTwo.Sort();
            float qianV1 = 0;
            float houV1 = 0;
            // Only four or six entries open a choice panel; any other count activates no option
            // and just resets the tints and calls SetAllButtonEnable(true).
            if (chiList.Count == 4)
            {
                DuoXuan["ui_chi2"].active = true;

                DuoXuan["chi2_01"].active = true;
                DuoXuan["chi2_02"].active = true;

                // MoreLanPaiType 0 marks these choice tiles as chi options; MoreAnGang gives its
                // gang choices 1, 2 or 3 instead.
                DuoXuan["chi2_01"].GetComponent<MoreSelectAction>().MoreLanPaiType = 0;
                DuoXuan["chi2_02"].GetComponent<MoreSelectAction>().MoreLanPaiType = 0;

                // A choice tile may still carry an MjValueAttribute from an earlier prompt, so it
                // is reused rather than added twice. chi2_01 gets the second pair and chi2_02 the
                // first.
                if (DuoXuan["chi2_01"].GetComponent<MjValueAttribute>() == null)
                {
                    DuoXuan["chi2_01"].AddComponent<MjValueAttribute>().MjAttributeList = chiTwoAdd;
                }
                else
                {
                    DuoXuan["chi2_01"].GetComponent<MjValueAttribute>().MjAttributeList = chiTwoAdd;
                }
                if (DuoXuan["chi2_02"].GetComponent<MjValueAttribute>() == null)
                {
                    DuoXuan["chi2_02"].AddComponent<MjValueAttribute>().MjAttributeList = chiOneAdd;
                }
                else
                {
                    DuoXuan["chi2_02"].GetComponent<MjValueAttribute>().MjAttributeList = chiOneAdd;
                }
                int suite = 80;
                // The offset selects the tile face in the material's texture: vertically (80 -
                // Suite) / 16 steps of one fifth, horizontally (Num - 1) ninths. For Suite 64 and
                // Num 3: (80 - 64) / 16 = 1, so V = 0.2, and U = 2 / 9 ≈ 0.222.
                qianV1 = (suite - chiOne[0].Suite) / 16 / 5f;
                houV1 = (chiOne[0].Num - 1) * 1f / 9;
                DuoXuan["chi2_02"].renderer.material.SetTextureOffset("_MainTex", new Vector2(houV1, qianV1));
                Common.Log("sdfs" + chiTwo[0]);
                int suite2 = 80;
                qianV1 = (suite2 - chiTwo[0].Suite) / 16 / 5f;
                houV1 = (chiTwo[0].Num - 1) * 1f / 9;
                DuoXuan["chi2_01"].renderer.material.SetTextureOffset("_MainTex", new Vector2(houV1, qianV1));
            }
            else if (chiList.Count == 6)
            {
                // Three options: chi3_01 shows the third pair, chi3_02 the second and chi3_03 the
                // first, mirroring the two-option order.
                DuoXuan["ui_chi3"].active = true;

                DuoXuan["chi3_01"].active = true;
                DuoXuan["chi3_02"].active = true;
                DuoXuan["chi3_03"].active = true;

                DuoXuan["chi3_01"].GetComponent<MoreSelectAction>().MoreLanPaiType = 0;
                DuoXuan["chi3_02"].GetComponent<MoreSelectAction>().MoreLanPaiType = 0;
                DuoXuan["chi3_03"].GetComponent<MoreSelectAction>().MoreLanPaiType = 0;

                List<MaJiang> chi1 = new List<MaJiang>();
                chi1.Add(chiList[4]);
                chi1.Add(chiList[5]);
                if (DuoXuan["chi3_01"].GetComponent<MjValueAttribute>() == null)
                {
                    DuoXuan["chi3_01"].AddComponent<MjValueAttribute>().MjAttributeList = new List<MaJiang>(chi1);
                }
                else
                {
                    DuoXuan["chi3_01"].GetComponent<MjValueAttribute>().MjAttributeList = new List<MaJiang>(chi1);
                }
                if (DuoXuan["chi3_02"].GetComponent<MjValueAttribute>() == null)
                {
                    DuoXuan["chi3_02"].AddComponent<MjValueAttribute>().MjAttributeList = chiTwoAdd;
                }
                else
                {
                    DuoXuan["chi3_02"].GetComponent<MjValueAttribute>().MjAttributeList = chiTwoAdd;
                }
                if (DuoXuan["chi3_03"].GetComponent<MjValueAttribute>() == null)
                {
                    DuoXuan["chi3_03"].AddComponent<MjValueAttribute>().MjAttributeList = chiOneAdd;
                }
                else
                {
                    DuoXuan["chi3_03"].GetComponent<MjValueAttribute>().MjAttributeList = chiOneAdd;
                }
                // The discard is added only after chi1 has been handed to chi3_01. Because the
                // stored option is a copy, it keeps only the two hand tiles.
                chi1.Add(LastPlayerOutMj);
                chi1.Sort();

                int suite1 = 80;
                qianV1 = (suite1 - chiOne[0].Suite) / 16 / 5f;
                houV1 = (chiOne[0].Num - 1) * 1f / 9;
                DuoXuan["chi3_03"].renderer.material.SetTextureOffset("_MainTex", new Vector2(houV1, qianV1));
                Common.Log("sdfs" + chiTwo[0]);
                int suite2 = 80;
                qianV1 = (suite2 - chiTwo[0].Suite) / 16 / 5f;
                houV1 = (chiTwo[0].Num - 1) * 1f / 9;
                DuoXuan["chi3_02"].renderer.material.SetTextureOffset("_MainTex", new Vector2(houV1, qianV1));
                int suite3 = 80;
                // chi1 was sorted together with the discard just above, so index 0 is the lowest
                // tile of the third run, the same rule used for chiOne and chiTwo.
                qianV1 = (suite3 - chi1[0].Suite) / 16 / 5f;
                houV1 = (chi1[0].Num - 1) * 1f / 9;
                DuoXuan["chi3_01"].renderer.material.SetTextureOffset("_MainTex", new Vector2(houV1, qianV1));
            }
            // Clicking follows a hover, so the tiles tinted on mouse entry are set back to the
            // colour of the first LeftShouPai tile, which all these resets use as the plain hand
            // colour.
            foreach (MaJiang mj in tipList)
            {
                // Find returns the first hand object with that value; with two copies in hand,
                // only the first is ever tinted or reset.
                MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj)).renderer.material.color = LeftShouPai[0].renderer.material.color;
            }
            SetAllButtonEnable(true);

        }, true);

        Common.SetButtonEnable(Button_LanPai["quxiao_button"], () =>
        {
            // Cancel drops the prompt, re-sorts the hand with ShouPaiPaiXu(true), restarts the
            // timer and hides every DuoXuan object, which also closes any choice panel the chi
            // click opened.
            SetAllButtonEnable();
            LanPaiDropAction();
            ShouPaiPaiXu(true);
            EnableTimer();
            DestoryHuPaiTiShi();
            foreach (var item in DuoXuan.Values)
            {
                item.active = false;
            }
        }, true);



        // Mouse entry tints one hand tile per tipList value with LanPaiColor to show which tiles
        // the chi would use; mouse exit restores the plain colour.
        Button_LanPai["chi_button"].GetComponent<ButtonAction>().OnMouseEntered = () =>
        {
            foreach (MaJiang mj in tipList)
            {
                MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj)).renderer.material.color = ConstString.LanPaiColor;
            }
        };
        Button_LanPai["chi_button"].GetComponent<ButtonAction>().OnMouseExited = () =>
        {
            foreach (MaJiang mj in tipList)
            {
                MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj)).renderer.material.color = LeftShouPai[0].renderer.material.color;
            }
        };
    }
    // 吃 结束

    // 碰 开始
    void PengPaiBefore(int lanPaiNum)
    {
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["chipenggangtishi"]);
        //碰
        StartCoroutine(SetButton("peng_button", "peng_flash", "peng_flash", true, 0));

        // The button shifts left 4.2 units per claim button already placed: lanPaiNum 0 puts it at
        // x 5.831181, lanPaiNum 1 at 1.631181. The gang buttons below use the same formula.
        Button_LanPai["peng_button"].transform.position = new Vector3((5.831181f - lanPaiNum * 4.2f), 5.499f, -34);

        //不碰
        StartCoroutine(SetButton("quxiao_button", "peng_flash",true, 0));

        // Accepting clears hint markers and runs PengPaiAction before re-enabling buttons and the
        // timer; cancel instead calls LanPaiDropAction and leaves the hand as it is.
        Common.SetButtonEnable(Button_LanPai["peng_button"], () =>
        {
            DestoryHuPaiTiShi();
            PengPaiAction();
            SetAllButtonEnable();
            EnableTimer();
        }, true);

        Common.SetButtonEnable(Button_LanPai["quxiao_button"], () =>
        {
            DestoryHuPaiTiShi();
            SetAllButtonEnable();
            LanPaiDropAction();
            EnableTimer();
        }, true);


        Button_LanPai["peng_button"].GetComponent<ButtonAction>().OnMouseEntered = () =>
        {
            // At most two hand tiles matching the discard are tinted, the pair a peng takes from
            // the hand; a third copy stays plain. Exit resets every match, which covers whichever
            // two were tinted.
            int appIdCount = 0;
            foreach (GameObject go in MyShouPai)
            {
                if (go.GetComponent<MjValueAttribute>().MjAttribute.Equals(LastPlayerOutMj))
                {
                    go.renderer.material.color = ConstString.LanPaiColor;
                    appIdCount++;
                    if (appIdCount == 2)
                    {
                        break;
                    }
                }
            }
        };
        Button_LanPai["peng_button"].GetComponent<ButtonAction>().OnMouseExited = () =>
        {
            foreach (GameObject go in MyShouPai)
            {
                if (go.GetComponent<MjValueAttribute>().MjAttribute.Equals(LastPlayerOutMj)) { go.renderer.material.color = LeftShouPai[0].renderer.material.color; }
            }
        };
    }
    // 碰 结束
    // 幺鸡+杠

    void GangPaiActionBefore(int gangType, int lanPaiNum)
    {
        SetButton("gang_button", "gang_flash", "gang_flash", true);

        // Same placement rule as the peng button.
        Button_LanPai["gang_button"].transform.position = new Vector3((5.831181f - lanPaiNum * 4.2f), 5.499f, -34);
        StartCoroutine(SetButton("quxiao_button", "quxiao_button",true, 0));

        Common.SetButtonEnable(Button_LanPai["gang_button"], () =>
        {
            DestoryHuPaiTiShi();
            // gangType 1 runs MingGangPaiActionOne; any other value starts MingGangPaiActionTwo as
            // a coroutine with MustOutPai and no delay.
            if (gangType == 1)
            {
                MingGangPaiActionOne();
            }
            else
            {
                StartCoroutine(MingGangPaiActionTwo(MustOutPai, 0f));
            }
            SetAllButtonEnable();
            EnableTimer();
        }, true);
        Common.SetButtonEnable(Button_LanPai["quxiao_button"], () =>
        {
            DestoryHuPaiTiShi();
            SetAllButtonEnable();
            LanPaiDropAction();
            EnableTimer();
            // Only gangType 2 gives the turn back on cancel: CanOutCard is set, and the discard
            // timer starts when the player is not in ting, PiaoTingIngType is -1 and IsTuoGuanIng
            // is false; otherwise the TuoGuan coroutine runs with MaJiang(0) after 0.5 s.
            if (gangType == 2)
            {
                CanOutCard = true;
                if (!IsTingPaiIng && PiaoTingIngType == -1 && !IsTuoGuanIng)
                {
                    ChuPaiTimer();
                }
                else
                {
                    StartCoroutine(TuoGuan(new MaJiang(0),0.5f,false));
                }
            }
        }, true);


        // Hover callbacks are attached only when PiaoTingIngType is -1; otherwise the button keeps
        // whatever hover callbacks it already had. Unlike the peng hover, every hand tile matching
        // the discard is tinted.
        if (PiaoTingIngType == -1)//幺鸡不需要那啥
        {
            Button_LanPai["gang_button"].GetComponent<ButtonAction>().OnMouseEntered = () =>
            {
                foreach (GameObject go in MyShouPai)
                {
                    if (go.GetComponent<MjValueAttribute>().MjAttribute.Equals(LastPlayerOutMj)) { go.renderer.material.color = ConstString.LanPaiColor; }
                }
            };
            Button_LanPai["gang_button"].GetComponent<ButtonAction>().OnMouseExited = () =>
            {
                foreach (GameObject go in MyShouPai)
                {
                    if (go.GetComponent<MjValueAttribute>().MjAttribute.Equals(LastPlayerOutMj)) { go.renderer.material.color = LeftShouPai[0].renderer.material.color; }
                }
            };
        }
    }
    //杠
    void JianGangAction(List<MaJiang> jianGangList, int lanPaiNum)
    {
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["chipenggangtishi"]);

        SetButton("gang_button", "gang_flash", "gang_flash", true);

        Button_LanPai["gang_button"].transform.position = new Vector3((5.831181f - lanPaiNum * 4.2f), 5.499f, -34);
        StartCoroutine(SetButton("quxiao_button", "quxiao_button",true, 0));
        Common.SetButtonEnable(Button_LanPai["gang_button"], () =>
        {
            jianGangList.ForEach(item => { Common.Log("jianganglist:__" + item); });
            // A single candidate is claimed at once through MingGangPaiActionTwo. Several
            // candidates open a choice panel instead.
            if (jianGangList.Count == 1)
            {
                StartCoroutine(MingGangPaiActionTwo(jianGangList[0], 0f));
                SetAllButtonEnable();
                EnableTimer();
            }
            else
            {
                // Each candidate value is repeated four times so MoreAnGang, which expects groups
                // of four, draws one choice per value; e.g. candidates A, B become A, A, A, A, B,
                // B, B, B, two groups. Because every group is four equal tiles, each shows as a
                // gangduoxuan tile.
                List<MaJiang> jianGang = new List<MaJiang>();
                foreach (MaJiang item in jianGangList)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        jianGang.Add(item);
                    }
                }
                MoreAnGang(jianGang, 3);
                SetAllButtonEnable(true);
            }
        }, true);


        Common.SetButtonEnable(Button_LanPai["quxiao_button"], () =>
        {
            DestoryHuPaiTiShi();
            SetAllButtonEnable();
            LanPaiDropAction();
            EnableTimer();
            // Cancelling hands the turn back with the same ting / PiaoTing / IsTuoGuanIng rule as
            // the gangType 2 cancel.
            CanOutCard = true;
            if (!IsTingPaiIng && PiaoTingIngType == -1 && !IsTuoGuanIng)
            {
                ChuPaiTimer();
            }
            else
            {
                StartCoroutine(TuoGuan(new MaJiang(0),0.5f,false));
            }
            // The choice panel exists only when there was more than one candidate, so only then is
            // it hidden.
            if (jianGangList.Count>1)
            {
                DestoryMoreAnGang();
            }
        }, true);
    }


    void AnGangActionBefore(int lanPaiNum, List<MaJiang> listMj)
    {
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["chipenggangtishi"]);

        SetButton("angang_button", "angang_flash", "angang_flash", true);
        // Same placement rule as the peng button.
        Button_LanPai["angang_button"].transform.position = new Vector3((5.831181f - lanPaiNum * 4.2f), 5.499f, -34);

        SetButton("quxiao_button", "quxiao_button",true);
        Common.SetButtonEnable(Button_LanPai["quxiao_button"], () =>
        {
            DestoryHuPaiTiShi();
            SetAllButtonEnable();
            LanPaiDropAction();
            CanOutCard = true;
            // Same hand-back rule as the gang cancel, but EnableTimer is called only on the
            // TuoGuan branch here.
            if (!IsTingPaiIng && PiaoTingIngType == -1 && !IsTuoGuanIng)
            {
                ChuPaiTimer();
            }
            else
            {EnableTimer();
                StartCoroutine(TuoGuan(new MaJiang(0),0.5f,false));
            }
            // listMj holds four tiles per an gang; more than four means MoreAnGang showed several
            // options, so only then is its panel hidden.
            if (listMj.Count>4)
            {
                DestoryMoreAnGang();
            }
        }, true);


        Common.SetButtonEnable(Button_LanPai["angang_button"], () =>
        {
            DestoryHuPaiTiShi();
            // Several groups open the choice panel with type 1 and wait for a pick; exactly four
            // tiles run AnGangPaiAction straight away.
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
        }, true);

    }



    // 幺鸡 结束
    public void DestoryMoreAnGang()
    {
        // Hides every DuoXuan object. Hand colours are reset to the plain colour only when neither
        // IsTingPaiIng nor IsTuoGuanIng is set, so tints belonging to those states stay in place.
        foreach (GameObject item in DuoXuan.Values)
        {
            item.active = false;
        }
        if (!IsTingPaiIng&&!IsTuoGuanIng)
        {
            MyShouPai.ForEach(item =>
                              {
                                  item.renderer.material.color = LeftShouPai[0].renderer.material.color;
                              });
        }
    }

    void KouTingAnGangBefore(List<MaJiang> koutingList, int lanPaiNum)
    {
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["chipenggangtishi"]);

        SetButton("koutingangang_button", "kouting_ting_flash", "kouting_ting_flash", true);

        // Placed at 4.831181 minus 4.2 per earlier button, one unit further left than the chi,
        // peng and gang buttons; the kouting button uses the same offset.
        Button_LanPai["koutingangang_button"].transform.position = new Vector3((4.831181f - lanPaiNum * 4.2f), 5.499f, -34);
        SetButton("quxiao_button", "quxiao_button",true);

        // Cancel clears IsHuPaiTiShi on every hand tile, resets colour and emission to normal,
        // sets CanTing false and starts the discard timer directly, whatever the ting or TuoGuan
        // state.
        Common.SetButtonEnable(Button_LanPai["quxiao_button"], () =>
        {
            SetAllButtonEnable();
            foreach (GameObject go in MyShouPai)
            {
                if (go.GetComponent<MjAction>() != null) { MjAction mj = go.GetComponent<MjAction>(); mj.IsHuPaiTiShi = false; }
                go.renderer.material.SetColor("_Color", ConstString.MjNormalColor);
                go.renderer.material.SetFloat("_Emission", ConstString.MjNormalEmission);
            }
            LanPaiDropAction();
            CanOutCard = true;
            CanTing = false;
            ChuPaiTimer();
            if (koutingList.Count>4)
            {
                DestoryMoreAnGang();
            }
        }, true);

        // The tile count is checked while the prompt is built, so the click callback is fixed
        // then: several groups open MoreAnGang with type 2, and a single group runs
        // KouTingAnGangPaiAction.
        if (koutingList.Count > 4)
        {
            Common.SetButtonEnable(Button_LanPai["koutingangang_button"], () =>
            {
                MoreAnGang(koutingList, 2);
                SetAllButtonEnable(true);
            }, true);
        }
        else
        {
            Common.SetButtonEnable(Button_LanPai["koutingangang_button"], () =>
            {
                KouTingAnGangPaiAction(koutingList);
                SetAllButtonEnable();
                EnableTimer();
            }, true);
        }



    }

    void MoreAnGang(List<MaJiang> anGangList, int type)
    {
        // The list must split evenly into groups of four and hold at least two groups; otherwise
        // nothing is shown. The callers handle a single group without this panel.
        if (anGangList.Count % 4 != 0 || anGangList.Count / 4 <= 1) {
            return; }
        int anGangNum = anGangList.Count / 4;
        // Layouts exist for two to five groups. The left and right edges move out symmetrically as
        // groups are added (±20.03 for two up to ±47.35 for five). an1 gives the slot for each
        // gangduoxuan tile and an2 a slightly lower slot for each teshugang tile.
        DuoXuan["duogang"].active = true;
        DuoXuan["duogang"].SetActiveRecursively(true);
        Vector3[] an1 = new Vector3[5];
        Vector3[] an2 = new Vector3[5];
        switch (anGangNum)
        {
            case 2:
                DuoXuan["left"].transform.localPosition = new Vector3(-20.03405f, 0, 0);
                DuoXuan["right"].transform.localPosition = new Vector3(20.03405f, 0, 0);
                an1[0] = new Vector3(-7.968733f, 6.572929f, -34.584f);
                an1[1] = new Vector3(-3.909501f, 6.572929f, -34.584f);
                an2[0] = new Vector3(-9.74692f, 5.896348f, -34.584f);
                an2[1] = new Vector3(-5.746872f, 5.896348f, -34.584f);
                break;
            case 3:
                DuoXuan["left"].transform.localPosition = new Vector3(-28.06810f, 0, 0);
                DuoXuan["right"].transform.localPosition = new Vector3(28.06810f, 0, 0);
                an1[0] = new Vector3(-9.862791f, 6.572929f, -34.584f);
                an1[1] = new Vector3(-5.906185f, 6.572929f, -34.584f);
                an1[2] = new Vector3(-1.939316f, 6.572929f, -34.584f);
                an2[0] = new Vector3(-11.64159f, 5.896348f, -34.584f);
                an2[1] = new Vector3(-7.690629f, 5.896348f, -34.584f);
                an2[2] = new Vector3(-3.749761f, 5.896348f, -34.584f);
                break;
            case 4:
                DuoXuan["left"].transform.localPosition = new Vector3(-36.86980f, 0, 0);
                DuoXuan["right"].transform.localPosition = new Vector3(36.86980f, 0, 0);
                an1[0] = new Vector3(-11.91178f, 6.572929f, -34.584f);
                an1[1] = new Vector3(-7.944546f, 6.572929f, -34.584f);
                an1[2] = new Vector3(-4.013271f, 6.572929f, -34.584f);
                an1[3] = new Vector3(-0.02657f, 6.572929f, -34.584f);
                an2[0] = new Vector3(-13.71582f, 5.896348f, -34.584f);
                an2[1] = new Vector3(-9.736376f, 5.896348f, -34.584f);
                an2[2] = new Vector3(-5.775665f, 5.896348f, -34.584f);
                an2[3] = new Vector3(-1.78308f, 5.896348f, -34.584f);
                break;
            case 5:
                DuoXuan["left"].transform.localPosition = new Vector3(-47.34629f, 0, 0);
                DuoXuan["right"].transform.localPosition = new Vector3(47.34629f, 0, 0);
                an1[0] = new Vector3(-14.23097f, 6.572929f, -34.584f);
                an1[1] = new Vector3(-10.13906f, 6.572929f, -34.584f);
                an1[2] = new Vector3(-5.987413f, 6.572929f, -34.584f);
                an1[3] = new Vector3(-1.871339f, 6.572929f, -34.584f);
                an1[4] = new Vector3(2.249448f, 6.572929f, -34.584f);
                an2[0] = new Vector3(-16.02732f, 5.896348f, -34.584f);
                an2[1] = new Vector3(-11.92051f, 5.896348f, -34.584f);
                an2[2] = new Vector3(-7.773741f, 5.896348f, -34.584f);
                an2[3] = new Vector3(-3.663612f, 5.896348f, -34.584f);
                an2[4] = new Vector3(0.4991262f, 5.896348f, -34.584f);
                break;
        }

        // For group i, Take((i + 1) * 4).Skip(i * 4) yields entries 4i to 4i + 3; for i = 1 that
        // is take 8, skip 4, giving entries 4 to 7.
        for (int i = 0; i < anGangNum; i++)
        {
            List<MaJiang> fourGang = anGangList.Take((i + 1) * 4).Skip(i * 4).ToList();
            // A group whose first three tiles are equal is drawn on gangduoxuan_0N, and the fourth
            // tile is not compared. Any other group falls through to teshugang_0N.
            if (fourGang[0].Equals(fourGang[1]))
            {
                if (fourGang[0].Equals(fourGang[2]))
                {
                    string gangduoxuan = "gangduoxuan_0" + (i + 1);
                    DuoXuan[gangduoxuan].active = true;
                    DuoXuan[gangduoxuan].transform.position = an1[i];

                    // type travels on MoreLanPaiType so the choice tile knows which prompt opened
                    // it: 1 from AnGangActionBefore, 2 from KouTingAnGangBefore, 3 from
                    // JianGangAction.
                    DuoXuan[gangduoxuan].GetComponent<MoreSelectAction>().MoreLanPaiType = type;
                    DuoXuan[gangduoxuan].GetComponent<MjValueAttribute>().MjAttributeList = fourGang;
                    DuoXuan[gangduoxuan].renderer.material.SetTextureScale("_MainTex", new Vector2(0.11111111f, 0.2f));
                    // Scale 1/9 by 0.2 shows one face of a nine-by-five grid; the offset uses the
                    // same Num and Suite formula as the chi choices.
                    DuoXuan[gangduoxuan].renderer.material.SetTextureOffset("_MainTex", new Vector2((fourGang[0].Num - 1) / 9f, (80 - fourGang[0].Suite) / 16 / 5f));
                    continue;
                }
            }
            string teshugang = "teshugang_0" + (i + 1);
            DuoXuan[teshugang].active = true;
            DuoXuan[teshugang].transform.position = an2[i];
            DuoXuan[teshugang].GetComponent<MoreSelectAction>().MoreLanPaiType = type;
            DuoXuan[teshugang].GetComponent<MjValueAttribute>().MjAttributeList = fourGang;
            // teshugang faces use half-step offsets: Suite 64 on the first tile picks (0, 0.5).
            // Otherwise, two tiles with ToInt 81 pick (0.5, 0.5), else two with ToInt 82 pick (0,
            // 0), and anything else picks (0.5, 0). The 81 check wins when both counts are two.
            if (fourGang[0].Suite == 64)
            {
                DuoXuan[teshugang].renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
            }
            else
            {
                int handNum = fourGang.FindAll(item => item.ToInt() == 81).Count;
                int dragonNum = fourGang.FindAll(item => item.ToInt() == 82).Count;
                if (handNum == 2)
                {
                    DuoXuan[teshugang].renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.5f));
                }
                else if (dragonNum == 2)
                {
                    DuoXuan[teshugang].renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0f));
                }
                else
                {
                    DuoXuan[teshugang].renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0f));
                }
            }
        }
    }

    void TingPaiActionBefore(List<MaJiang> tingPaiList, int lanPaiNum)
    {
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["chipenggangtishi"]);
        SetButton("kouting_button", "ting_flash", "ting_flash", true);
        Button_LanPai["kouting_button"].transform.position = new Vector3((4.831181f - lanPaiNum * 4.2f), 5.499f, -34);

        SetButton("quxiao_button", "quxiao_button",true);
        // CanTing stays false until the kouting button is pressed.
        CanTing = false;

        Common.SetButtonEnable(Button_LanPai["kouting_button"], () =>
        {
            SetAllButtonEnable(true);
            CanTing = true;
            EnableTimer();
            // sameMj records values already met while walking the hand in order, so only the first
            // copy of each value in tingPaiList stays selectable.
            List<MaJiang> sameMj = new List<MaJiang>();
            foreach (GameObject go in MyShouPai)
            {
                // If the last hand tile's value is in tingPaiList, it is only flagged with
                // IsHuPaiTiShi and the walk stops; its colour is left unchanged.
                if (go.Equals(MyShouPai[MyShouPai.Count - 1]) && tingPaiList.Contains(go.GetComponent<MjValueAttribute>().MjAttribute))
                {
                    if (go.GetComponent<MjAction>() == null)
                    {
                        go.AddComponent<MjAction>();
                    }
                    MjAction mj = go.GetComponent<MjAction>();
                    mj.IsHuPaiTiShi = true;
                    break;
                }
                MaJiang mjTmp = go.GetComponent<MjValueAttribute>().MjAttribute;
                // Repeat copies are dimmed with KouTingColor and KouTingEmission and lose
                // MjAction. First copies in tingPaiList gain or keep MjAction with IsHuPaiTiShi
                // and normal colours. Other first copies are dimmed and lose MjAction. Example:
                // hand 3, 3, 7, 9 with tingPaiList {3, 9}: the first 3 stays normal, the second 3
                // and the 7 are dimmed, and the 9, as the last tile, is flagged and ends the walk.
                if (sameMj.Contains(mjTmp))
                {
                    go.renderer.material.SetColor("_Color", ConstString.KouTingColor);
                    go.renderer.material.SetFloat("_Emission", ConstString.KouTingEmission);
                    if (go.GetComponent<MjAction>() != null)
                    {
                        GameObject.Destroy(go.GetComponent<MjAction>());
                    }
                }
                else
                {
                    if (tingPaiList.Contains(mjTmp))
                    {
                        if (go.GetComponent<MjAction>() == null)
                        {
                            go.AddComponent<MjAction>();
                        }
                        MjAction mj = go.GetComponent<MjAction>();
                        mj.IsHuPaiTiShi = true;
                        go.renderer.material.SetColor("_Color", ConstString.MjNormalColor);
                        go.renderer.material.SetFloat("_Emission", ConstString.MjNormalEmission);
                    }
                    else
                    {
                        go.renderer.material.SetColor("_Color", ConstString.KouTingColor);
                        go.renderer.material.SetFloat("_Emission", ConstString.KouTingEmission);
                        if (go.GetComponent<MjAction>() != null)
                        {
                            GameObject.Destroy(go.GetComponent<MjAction>());
                        }
                    }
                    sameMj.Add(mjTmp);
                }
            }

            // With the hand marked, discarding is turned back on and the discard timer starts.
            ChuPaiTimer();
            CanOutCard = true;
        }, true);


        // Cancel undoes the marking on every tile and reports no ting through
        // SendTingPaiAction(false, MaJiang(0)). It then starts DelayeSetUpAnOtherTimer after 0.5 s
        // and calls DestoryMoreAnGang to hide any choice panel.
        Common.SetButtonEnable(Button_LanPai["quxiao_button"], () =>
        {
            foreach (GameObject go in MyShouPai)
            {
                if (go.GetComponent<MjAction>() != null) { MjAction mj = go.GetComponent<MjAction>(); mj.IsHuPaiTiShi = false; }
                go.renderer.material.SetColor("_Color", ConstString.MjNormalColor);
                go.renderer.material.SetFloat("_Emission", ConstString.MjNormalEmission);
            }
            SetAllButtonEnable();
            CanTing = false;
            SendTingPaiAction(false, new MaJiang(0));
            EnableTimer();
            StartCoroutine(DelayeSetUpAnOtherTimer(0.5f));
            DestoryMoreAnGang();
        }, true);
    }
}
