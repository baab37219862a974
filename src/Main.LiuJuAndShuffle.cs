/*
 * Runs the end-of-round sequences for the Main scene: a timed ranking reveal with an exit button,
 * a result panel for a round that ended with no winner, and a physics pass that drops every tile
 * and animates the table. LiuJu strips input components from the hand, fills JieSuanKuang with
 * per-seat counts, wallet and exp values, and reveals it column by column. It also starts
 * XiPaiDongHua partway through. XiPaiDongHua starts three timed coroutines that share the XiPaiBox
 * dictionary. ShouSuoBxo2 and ShouSuoBxo3 add colliders at 2 s and 4 s, and XiPaiShanHou removes
 * both at 8 s and rebuilds "scalecube_collider" for the next pass.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Main : GameParent
{
    #region 一圈赛
    /// <summary>
    /// Reveals four ranking rows from fourth to first, then an exit button. Each wait adds to the
    /// last, so fourth shows at 0.5 s, third at 1.3 s, second at 2.4 s, first at 3.8 s and the
    /// button at 5.8 s. The dictionary must hold all 28 keys (seven per place), or the indexer
    /// throws partway through and later rows never appear.
    /// </summary>
    IEnumerator ShowPaiMing(Dictionary<string, GameObject> dicYiQuanSai)
    {
        GameObject par = (GameObject)Instantiate(YiquanParticleSystem);
        yield return new WaitForSeconds(0.5f);
        dicYiQuanSai["fourth_head"].SetActive(true);
        dicYiQuanSai["fourth_level"].SetActive(true);
        dicYiQuanSai["fourth_name"].SetActive(true);
        dicYiQuanSai["fourth_chouma"].SetActive(true);
        dicYiQuanSai["fourth_gold"].SetActive(true);
        dicYiQuanSai["fourth_exp"].SetActive(true);
        dicYiQuanSai["fourth_jiangquan"].SetActive(true);
        yield return new WaitForSeconds(0.8f);
        dicYiQuanSai["third_head"].SetActive(true);
        dicYiQuanSai["third_level"].SetActive(true);
        dicYiQuanSai["third_name"].SetActive(true);
        dicYiQuanSai["third_chouma"].SetActive(true);
        dicYiQuanSai["third_gold"].SetActive(true);
        dicYiQuanSai["third_exp"].SetActive(true);
        dicYiQuanSai["third_jiangquan"].SetActive(true);
        yield return new WaitForSeconds(1.1f);
        dicYiQuanSai["second_head"].SetActive(true);
        dicYiQuanSai["second_level"].SetActive(true);
        dicYiQuanSai["second_name"].SetActive(true);
        dicYiQuanSai["second_chouma"].SetActive(true);
        dicYiQuanSai["second_gold"].SetActive(true);
        dicYiQuanSai["second_exp"].SetActive(true);
        dicYiQuanSai["second_jiangquan"].SetActive(true);
        yield return new WaitForSeconds(1.4f);
        dicYiQuanSai["first_head"].SetActive(true);
        dicYiQuanSai["first_level"].SetActive(true);
        dicYiQuanSai["first_name"].SetActive(true);
        dicYiQuanSai["first_chouma"].SetActive(true);
        dicYiQuanSai["first_gold"].SetActive(true);
        dicYiQuanSai["first_exp"].SetActive(true);
        dicYiQuanSai["first_jiangquan"].SetActive(true);
        yield return new WaitForSeconds(2f);
        Button_LanPai["yiquantuichu_button"].SetActive(true);
        // The exit handler clears the IsYiQuanSai flag before quitting. ProcessQuit gets
        // ShowExitDiag by reference and the "Hall" target.
        Common.SetButtonEnable(Button_LanPai["yiquantuichu_button"], delegate
        {
            Destroy(Button_LanPai["yiquantuichu_button"].GetComponent<ButtonAction>());
            //退出一圈赛                              
            GlobalClass.IsYiQuanSai = false;
            // Only the width is checked, so a 1024-wide window of any height skips the reset. Any
            // other width switches to 1024x768 windowed and starts ChangeRightPos.
            if (Screen.width != 1024)
            {
                Screen.SetResolution(1024, 768, false);
                StartCoroutine(ChangeRightPos());
            }
            ProcessQuit(ref ShowExitDiag, "Hall", false);
        }, true);
    }
    #endregion

    #region 游戏流局
    /// <summary>
    /// The whole sequence takes about 2 s, then 4 s, then six 0.3 s steps, so the last panel column
    /// shows roughly 7.8 s after start. It then hands off to JiXuClearData(8) in IsYiQuanSai mode,
    /// or to ContinueButton(5) otherwise.
    /// </summary>
    IEnumerator LiuJu()
    {
        UIwindows.ShowUserInfo = false;
        if (TuoGuanGO != null)
        {
            Destroy(TuoGuanGO);
        }
        // This runs before XiPaiDongHua reads each player's IsReady to set the seat lights, six
        // seconds later.
        setAllPlayerReadyStatus(false);//流局后消除已准备的状态 
        DestoryHuPaiTiShi();
        yield return new WaitForSeconds(2f);
        EnableTimer();
        LiuJuTiShi();
        RoomTaskInstance.TaskPrizeTip();
        // Strips MjAction and TingPaiAction from every hand tile. Tiles lacking either component
        // are skipped rather than throwing.
        MyShouPai.ForEach(delegate(GameObject go)
        {
            if (go.GetComponent<MjAction>() != null)
            {
                Destroy(go.GetComponent<MjAction>());
            }
            if (go.GetComponent<TingPaiAction>() != null)
            {
                Destroy(go.GetComponent<TingPaiAction>());
            }

        });
        RemoveHuPaiTiShi();
        yield return new WaitForSeconds(4f);
        //把丝带的牌端正 不然洗牌的时候 会图片样式有问题
        if (IsTingPaiIng)
        {
            // Puts the last hand tile back to standard scale and a computed slot. With 14 tiles
            // the index is 13, so x = -20 + 13*2 + 1.8 = 7.8. An empty MyShouPai would index -1
            // and throw.
            MyShouPai[MyShouPai.Count - 1].transform.localScale = ConstString.Scale;
            MyShouPai[MyShouPai.Count - 1].transform.position = new Vector3(-20+(MyShouPai.Count - 1)*2f+1.8f, 1.35f, -25);
        }
        DestoryHuPaiTiShi();
        // Play starts before loop is set to false, and the clip ends after one pass.
        BGMusicObject.audio.clip = BGClip["liuju"];
        BGMusicObject.audio.Play();
        BGMusicObject.audio.loop = false;

        // Seats 0 to 3 are checked, and an Animation component is removed only where one exists.
        for (int i = 0; i < 4; i++)
        {
            if (PlayerInfo["player_" + i].GetComponent<Animation>() != null)
            {
                Destroy(PlayerInfo["player_" + i].GetComponent<Animation>());
            }
        }
        StartCoroutine(RecoverNormalColor(0f));
        // Every panel child is switched on first, so the ones that must stay hidden are switched
        // off again below.
        foreach (var ob in JieSuanKuang.Values)
        {
            ob.SetActive(true);
        }
        // Seconds is 0, so the light update runs at once and the tile drop starts at the first
        // resume, while this coroutine keeps filling the panel. From here the XiPaiShanHou 8 s
        // cleanup timer is also running.
        StartCoroutine(XiPaiDongHua(0f));
        JieSuanKuang["js_light_dh"].gameObject.SetActive(false);
        JieSuanKuang["jiesuan_light_down"].gameObject.SetActive(false);
        JieSuanKuang["jiesuan_light_up"].gameObject.SetActive(false);
        JieSuanKuang["biaoji"].SetActive(false);
        //灰色遮罩层
        JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0f, 0f, 0f, 0f);
        JieSuanKuang["pingmuzhezhao"].SetActive(true);
        JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");
        //玩家名字背景
        JieSuanKuang["wanjia_East"].gameObject.renderer.material.color = new Color(0.7372549f, 0.61960787f, 0.06666667f);
        JieSuanKuang["wanjia_South"].gameObject.renderer.material.color = new Color(0.7372549f, 0.61960787f, 0.06666667f);
        JieSuanKuang["wanjia_West"].gameObject.renderer.material.color = new Color(0.7372549f, 0.61960787f, 0.06666667f);
        JieSuanKuang["wanjia_North"].gameObject.renderer.material.color = new Color(0.7372549f, 0.61960787f, 0.06666667f);
        JieSuanKuang["wanjia_self01"].gameObject.SetActive(false);
        JieSuanKuang["hu_level"].gameObject.SetActive(false);
        JieSuanKuang["wanjia_fengwei"].gameObject.SetActive(false);
        JieSuanKuang["count"].gameObject.SetActive(false);
        JieSuanKuang["hujia"].gameObject.SetActive(false);

        //点流局结算框
        JieSuanKuang["wanjia_self01"].GetComponent<TextMesh>().text = "流局";
        JieSuanKuang["huStyleEast"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["huStyleSouth"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["huStyleWest"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["huStyleNorth"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["jiesuanpaidian"].animation.Play();
        //将剩余金币进账 并显示
        if (GlobalClass.IsYiQuanSai) 
        {
            // In IsYiQuanSai mode, each player's ChouMa gains endwalletList at that player's
            // DeskIndex before ShowPlayerInfo redraws them. endwalletList must have an entry for
            // every desk index in use.
            GlobalClass.CurrentPlayer.ChouMa += endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex];
            RightPlayer.ChouMa += endwalletList[(int)RightPlayer.DeskIndex];
            DmPlayer.ChouMa += endwalletList[(int)DmPlayer.DeskIndex];
            LeftPlayer.ChouMa += endwalletList[(int)LeftPlayer.DeskIndex];

        }
        ShowPlayerInfo(GlobalClass.CurrentPlayer);
        ShowPlayerInfo(RightPlayer);
        ShowPlayerInfo(DmPlayer);
        ShowPlayerInfo(LeftPlayer);

        int gold_East = 0;
        int gold_South = 0;
        int gold_West = 0;
        int gold_North = 0;
        // Moves the "zhuang" marker to the column of the ZhuangJiaIndex player by that player's
        // Eswn. The x positions step by about 5.5 from east to north. An unmatched value leaves
        // the marker where it was.
        switch (GetUserByDeskIndex(ZhuangJiaIndex).Eswn)
        {
            case ESWN.east:
                JieSuanKuang["zhuang"].transform.position = new Vector3(-11.94217f, 12f, -34f);
                break;
            case ESWN.south:
                JieSuanKuang["zhuang"].transform.position = new Vector3(-6.4f, 12f, -34f);
                break;
            case ESWN.west:
                JieSuanKuang["zhuang"].transform.position = new Vector3(-1.0055f, 12f, -34f);
                break;
            case ESWN.north:
                JieSuanKuang["zhuang"].transform.position = new Vector3(4.500929f, 12f, -34f);
                break;
        }
        updateNick();
        // Maps the panel's East/South/West/North columns to desk indices by rotating the fixed
        // order current, right, opposite, left. For example, if the east seat is on the right,
        // East=Right, South=Dm, West=Left and North=Current. If no case matches, all four stay 0
        // and every column shows desk 0's values.
        switch (getPlayerDirection(EastDeskIndex))
        {
            case DeskDircetion.当前:
                gold_East = (int)GlobalClass.CurrentPlayer.DeskIndex;
                gold_South = (int)RightPlayer.DeskIndex;
                gold_West = (int)DmPlayer.DeskIndex;
                gold_North = (int)LeftPlayer.DeskIndex;
                break;
            case DeskDircetion.右边:
                gold_East = (int)RightPlayer.DeskIndex;
                gold_South = (int)DmPlayer.DeskIndex;
                gold_West = (int)LeftPlayer.DeskIndex;
                gold_North = (int)GlobalClass.CurrentPlayer.DeskIndex;
                break;
            case DeskDircetion.对面:
                gold_East = (int)DmPlayer.DeskIndex;
                gold_South = (int)LeftPlayer.DeskIndex;
                gold_West = (int)GlobalClass.CurrentPlayer.DeskIndex;
                gold_North = (int)RightPlayer.DeskIndex;
                break;
            case DeskDircetion.左边:
                gold_East = (int)LeftPlayer.DeskIndex;
                gold_South = (int)GlobalClass.CurrentPlayer.DeskIndex;
                gold_West = (int)RightPlayer.DeskIndex;
                gold_North = (int)DmPlayer.DeskIndex;
                break;
        }
        // The gold_* locals hold desk indices, not amounts. They index minggang, angang,
        // endwalletList and endpointList alike.
        JieSuanKuang["mg_East"].GetComponent<SpriteText>().Text = minggang[gold_East].ToString();
        JieSuanKuang["mg_South"].GetComponent<SpriteText>().Text = minggang[gold_South].ToString();
        JieSuanKuang["mg_West"].GetComponent<SpriteText>().Text = minggang[gold_West].ToString();
        JieSuanKuang["mg_North"].GetComponent<SpriteText>().Text = minggang[gold_North].ToString();
        JieSuanKuang["ag_East"].GetComponent<SpriteText>().Text = angang[gold_East].ToString();
        JieSuanKuang["ag_South"].GetComponent<SpriteText>().Text = angang[gold_South].ToString();
        JieSuanKuang["ag_West"].GetComponent<SpriteText>().Text = angang[gold_West].ToString();
        JieSuanKuang["ag_North"].GetComponent<SpriteText>().Text = angang[gold_North].ToString();
        //经验金币
        if (GlobalClass.IsYiQuanSai)
        {
            // The text colour is forced to white only in IsYiQuanSai mode. Otherwise the existing
            // colour is kept.
            JieSuanKuang["gold_East"].GetComponent<SpriteText>().color = Color.white;
            JieSuanKuang["gold_South"].GetComponent<SpriteText>().color = Color.white;
            JieSuanKuang["gold_West"].GetComponent<SpriteText>().color = Color.white;
            JieSuanKuang["gold_North"].GetComponent<SpriteText>().color = Color.white;
        }
        JieSuanKuang["gold_East"].GetComponent<SpriteText>().Text = endwalletList[gold_East].ToString();
        JieSuanKuang["gold_South"].GetComponent<SpriteText>().Text = endwalletList[gold_South].ToString();
        JieSuanKuang["gold_West"].GetComponent<SpriteText>().Text = endwalletList[gold_West].ToString();
        JieSuanKuang["gold_North"].GetComponent<SpriteText>().Text = endwalletList[gold_North].ToString();
        JieSuanKuang["jy_East"].GetComponent<SpriteText>().Text = endpointList[gold_East].ToString();
        JieSuanKuang["jy_South"].GetComponent<SpriteText>().Text = endpointList[gold_South].ToString();
        JieSuanKuang["jy_West"].GetComponent<SpriteText>().Text = endpointList[gold_West].ToString();
        JieSuanKuang["jy_North"].GetComponent<SpriteText>().Text = endpointList[gold_North].ToString();
        //先将需要动画显示的部分隐藏
        JieSuanKuang["wanjia_East"].gameObject.SetActive(false);
        JieSuanKuang["wanjia_South"].gameObject.SetActive(false);
        JieSuanKuang["wanjia_West"].gameObject.SetActive(false);
        JieSuanKuang["wanjia_North"].gameObject.SetActive(false);
        JieSuanKuang["huStyleEast"].gameObject.SetActive(false);
        JieSuanKuang["huStyleSouth"].gameObject.SetActive(false);
        JieSuanKuang["huStyleWest"].gameObject.SetActive(false);
        JieSuanKuang["huStyleNorth"].gameObject.SetActive(false);
        JieSuanKuang["mg_East"].gameObject.SetActive(false);
        JieSuanKuang["mg_South"].gameObject.SetActive(false);
        JieSuanKuang["mg_West"].gameObject.SetActive(false);
        JieSuanKuang["mg_North"].gameObject.SetActive(false);
        JieSuanKuang["ag_East"].gameObject.SetActive(false);
        JieSuanKuang["ag_South"].gameObject.SetActive(false);
        JieSuanKuang["ag_West"].gameObject.SetActive(false);
        JieSuanKuang["ag_North"].gameObject.SetActive(false);
        JieSuanKuang["jy_East"].gameObject.SetActive(false);
        JieSuanKuang["jy_South"].gameObject.SetActive(false);
        JieSuanKuang["jy_West"].gameObject.SetActive(false);
        JieSuanKuang["jy_North"].gameObject.SetActive(false);
        JieSuanKuang["gold_East"].gameObject.SetActive(false);
        JieSuanKuang["gold_South"].gameObject.SetActive(false);
        JieSuanKuang["gold_West"].gameObject.SetActive(false);
        JieSuanKuang["gold_North"].gameObject.SetActive(false);
        JieSuanKuang["mingganghu"].gameObject.SetActive(false);
        JieSuanKuang["anganghu"].gameObject.SetActive(false);
        JieSuanKuang["jingyanhu"].gameObject.SetActive(false);
        yield return new WaitForSeconds(0.3f);//等0.3
        // The columns reveal in order: names, hu style, mg, ag, jy, then gold, 0.3 s apart. The
        // full reveal takes 1.8 s.
        JieSuanKuang["wanjia_East"].gameObject.SetActive(true);
        JieSuanKuang["wanjia_South"].gameObject.SetActive(true);
        JieSuanKuang["wanjia_West"].gameObject.SetActive(true);
        JieSuanKuang["wanjia_North"].gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        JieSuanKuang["huStyleEast"].gameObject.SetActive(true);
        JieSuanKuang["huStyleSouth"].gameObject.SetActive(true);
        JieSuanKuang["huStyleWest"].gameObject.SetActive(true);
        JieSuanKuang["huStyleNorth"].gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        JieSuanKuang["mg_East"].gameObject.SetActive(true);
        JieSuanKuang["mg_South"].gameObject.SetActive(true);
        JieSuanKuang["mg_West"].gameObject.SetActive(true);
        JieSuanKuang["mg_North"].gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        JieSuanKuang["ag_East"].gameObject.SetActive(true);
        JieSuanKuang["ag_South"].gameObject.SetActive(true);
        JieSuanKuang["ag_West"].gameObject.SetActive(true);
        JieSuanKuang["ag_North"].gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        JieSuanKuang["jy_East"].gameObject.SetActive(true);
        JieSuanKuang["jy_South"].gameObject.SetActive(true);
        JieSuanKuang["jy_West"].gameObject.SetActive(true);
        JieSuanKuang["jy_North"].gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        JieSuanKuang["gold_East"].gameObject.SetActive(true);
        JieSuanKuang["gold_South"].gameObject.SetActive(true);
        JieSuanKuang["gold_West"].gameObject.SetActive(true);
        JieSuanKuang["gold_North"].gameObject.SetActive(true);
        JieSuanKuang["biaoji"].SetActive(false);
        if (GlobalClass.IsYiQuanSai)
        {
            StartCoroutine(JiXuClearData(8f));
        }
        else
        {

            StartCoroutine(ContinueButton(5f));
        }


    }
    #endregion

    /// <summary>
    /// Lights 0 to 3 follow the current, right, opposite and left players, each on only while that
    /// player's IsReady is true. The delay applies only to the tile pass after it.
    /// </summary>
    private IEnumerator XiPaiDongHua(float seconds)
    {

        if (GlobalClass.CurrentPlayer.IsReady)
        {
            PlayerLights["lights_0"].SetActive(true);
        }
        else
        {
            PlayerLights["lights_0"].SetActive(false);
        }
        if (LeftPlayer.IsReady)
        {
            PlayerLights["lights_3"].SetActive(true);
        }
        else
        {
            PlayerLights["lights_3"].SetActive(false);
        }
        if (DmPlayer.IsReady)
        {
            PlayerLights["lights_2"].SetActive(true);
        }
        else
        {
            PlayerLights["lights_2"].SetActive(false);
        }
        if (RightPlayer.IsReady)
        {
            PlayerLights["lights_1"].SetActive(true);
        }
        else
        {
            PlayerLights["lights_1"].SetActive(false);
        }
        yield return new WaitForSeconds(seconds);


        // Every hand tile takes layer 0 plus the _Emission and _Color values of LeftShouPai[0],
        // which must be non-empty. Tiles not yet under MySPParent are reparented at scale 1. Their
        // local x and z come from their world position read after reparenting, and y is fixed at
        // 0.74.
        MyShouPai.ForEach(delegate(GameObject item)
        {
            item.layer = 0;
            item.renderer.material.SetFloat("_Emission",  LeftShouPai[0].renderer.material.GetFloat("_Emission"));
            item.renderer.material.SetColor("_Color", LeftShouPai[0].renderer.material.color);
            if (item.transform.parent != MySPParent.transform)
            {
                item.transform.parent = MySPParent.transform;
                item.transform.localScale = new Vector3(1f, 1f, 1f);
                item.transform.localPosition = new Vector3(item.transform.position.x, 0.74f, item.transform.position.z); 
            }
        });
        // AddRange appends to AllMjInDesk without clearing it. The list is emptied only by
        // XiPaiShanHou 8 s later.
        AllMjInDesk.AddRange(GetAllMJGameObject());
        AllMjInDesk.ForEach(delegate(GameObject item)
        {
            // Null entries are skipped. Every other tile is given a Rigidbody with mass 1, a
            // BoxCollider and a ConstantForce, each added only if missing.
            if (item != null)
            {
                if (item.GetComponent<Rigidbody>() == null)
                {
                    item.AddComponent<Rigidbody>();
                }
                item.GetComponent<Rigidbody>().mass = 1f;
                if (item.GetComponent<BoxCollider>() == null)
                {
                    item.AddComponent<BoxCollider>();
                }
                if (item.GetComponent<ConstantForce>() == null)
                {   
                    item.AddComponent<ConstantForce>();

                }
                // The downward force is added to whatever force is already there. A fresh
                // ConstantForce ends at y = -30, and an object processed twice ends at -60.
                Vector3 mjforce = item.GetComponent<ConstantForce>().force;
                item.GetComponent<ConstantForce>().force = new Vector3(mjforce.x, mjforce.y - 30, mjforce.z);
                // isKinematic is cleared so the physics engine moves the tiles under the added
                // force.
                item.rigidbody.isKinematic = false;
            }
        });
        // The clips are registered on each call before playing, because Play by name needs a clip
        // under that name.
        MJ_Table.animation.AddClip(OpenDoor, "OpenDoor");
        MJ_Table.animation.Play("OpenDoor");
        AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["xipai"]);
        XiPaiBox["scalecube_collider"].animation.AddClip(XiPaiClip, "XiPaiDonghua");
        XiPaiBox["scalecube_collider"].animation.Play("XiPaiDonghua");

        // All three start in the same frame. XiPaiShanHou at 8 s therefore always runs after the 2
        // s and 4 s colliders are added, and it depends on both keys existing.
        StartCoroutine(ShouSuoBxo2());
        StartCoroutine(ShouSuoBxo3());
        StartCoroutine(XiPaiShanHou());

        // Any YeSeObject entries are destroyed through DestroyMj. An empty list is left alone.
        if (YeSeObject.Count > 0)
        {
            Common.Log("===========================销毁面片");
            DestroyMj(YeSeObject);
        }
    }

    /// <summary>
    /// Destroys every tile and all three collider objects, then clears their references. It
    /// recreates "scalecube_collider" from EndCollider with the XiPaiBox tag, so the next
    /// XiPaiDongHua call finds the key. If either later key is missing, the indexer throws and the
    /// rebuild never happens.
    /// </summary>
    private IEnumerator XiPaiShanHou()
    {
        yield return new WaitForSeconds(8f);
        AllMjInDesk.ForEach(delegate(GameObject item)
        {
            Destroy(item);
        });
        AllMjInDesk.Clear();
        Destroy(XiPaiBox["scalecube_collider"]);
        XiPaiBox.Remove("scalecube_collider");
        Destroy(XiPaiBox["scalecube_collider2"]);
        XiPaiBox.Remove("scalecube_collider2");
        Destroy(XiPaiBox["scalecube_collider3"]);
        XiPaiBox.Remove("scalecube_collider3");
        GameObject pengzhuang = (GameObject)Instantiate(EndCollider);
        pengzhuang.name = "scalecube_collider";
        pengzhuang.tag = "XiPaiBox";
        XiPaiBox.Add("scalecube_collider", pengzhuang);
    }

    /// <summary>
    /// Adds the second collider at 2 s and plays the XiPaiClip under its own name. Dictionary.Add
    /// throws if "scalecube_collider2" is still present, for example when a second pass starts
    /// before the 8 s cleanup removes it.
    /// </summary>
    private IEnumerator ShouSuoBxo2()
    {
        yield return new WaitForSeconds(2f);
        GameObject pengzhuang2 = (GameObject)Instantiate(EndCollider);
        pengzhuang2.name = "scalecube_collider2";
        pengzhuang2.tag = "XiPaiBox";
        XiPaiBox.Add("scalecube_collider2", pengzhuang2);
        pengzhuang2.animation.AddClip(XiPaiClip, "XiPaiDonghua2");
        pengzhuang2.animation.Play("XiPaiDonghua2");
    }

    /// <summary>
    /// Same as the 2 s collider, but with a 4 s delay and the "scalecube_collider3" key. The same
    /// duplicate-key rule applies until XiPaiShanHou removes the entry.
    /// </summary>
    private IEnumerator ShouSuoBxo3()
    {
        yield return new WaitForSeconds(4f);
        GameObject pengzhuang3 = (GameObject)Instantiate(EndCollider);
        pengzhuang3.name = "scalecube_collider3";
        pengzhuang3.tag = "XiPaiBox";
        XiPaiBox.Add("scalecube_collider3", pengzhuang3);
        pengzhuang3.animation.AddClip(XiPaiClip, "XiPaiDonghua3");
        pengzhuang3.animation.Play("XiPaiDonghua3");
    }
}
