/*
 * Handles the end-of-round display and the table-clearing animation for this game class. IELiuJu
 * decodes a byte message, removes tile scripts and reveals hands, then starts XiPaiDongHua and
 * fills the JieSuanKuang panel in timed steps before handing off to JiXuClearData or
 * ContinueButton. XiPaiDongHua turns every tile into a falling physics body and plays the table
 * and box animations. ShouSuoBxo2 and ShouSuoBxo3 add colliders at 2 s and 4 s, and XiPaiShanHou
 * destroys everything at 8 s and leaves one fresh collider under the shared XiPaiBox keys.
 * ZiMoTeXiao reveals a winning hand and picks one of three effect paths from the ting flags and
 * fanShus[0], reusing the shared MyRotation field as scratch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public partial class Dzmj_Main : GameParent
{
    private IEnumerator IELiuJu(object message)
    {
        // The message must be a Byte[]; any other object throws InvalidCastException at this cast.
        // The tax is read once here and later shown the same way for all four seats.
        DzmjDataClass.LiuJuEnd msg = DataParse.AnalysisData<DzmjDataClass.LiuJuEnd>((Byte[])message);
        int roomTax = msg.tax;
        DZMJ_UIwindows.ShowUserInfo = false;
        // The overlay is destroyed only when one exists, so a round with no such object skips this
        // step.
        if (TuoGuanGO != null)
        {
            UnityEngine.Object.Destroy(TuoGuanGO);
        }
        setAllPlayerReadyStatus(false);
        DestoryHuPaiTiShi();
        yield return new WaitForSeconds(2f);

        //开启一切动作
        EnableTimer();

        LiuJuTiShi();  //显示本局结束的提示
        //先去掉玩家牌上的脚本
        foreach (GameObject go in MyShouPai)
        {
            // Both scripts are stripped from every tile in the player's own hand before the hand
            // is revealed, so they no longer run on tiles that are about to be shown.
            if (go.GetComponent<DZMJ_MjAction>() != null)
            {
                UnityEngine.Object.Destroy(go.GetComponent<DZMJ_MjAction>());
            }
            if (go.GetComponent<DZMJ_TingPaiAction>() != null)
            {
                UnityEngine.Object.Destroy(go.GetComponent<DZMJ_TingPaiAction>());
            }
        }


        // The hand string arrives as a char array, and Trim('\0') strips NUL padding from both
        // ends before HuPaiShow parses it.
        HuPaiShow(new string(msg.shouPaiListStr).Trim('\0'));
        // FanPai is started, not awaited, so it runs alongside the 4-second wait below.
        StartCoroutine(FanPai(-1,2f));
        RemoveHuPaiTiShi();
        yield return new WaitForSeconds(4f);
        //摁倒听牌的牌
        if (IsTingPaiIng)
        {
            // Indexes the last tile, so MyShouPai must not be empty. Its x is -20 + (Count-1)*2 +
            // 1.8; with 14 tiles that is -20 + 26 + 1.8 = 7.8.
            MyShouPai[MyShouPai.Count - 1].transform.localScale = ConstString.Scale;
            MyShouPai[MyShouPai.Count - 1].transform.position = new Vector3(-20 + (MyShouPai.Count - 1) * 2 + 1.8f, 1.35f, -25f);
        }
        DestoryHuPaiTiShi();


        // Loop is cleared after Play; the flag is read while the clip plays, so the end clip still
        // plays only once.
        BGMusicObject.audio.clip = BGClip["liuju"];
        BGMusicObject.audio.Play();
        BGMusicObject.audio.loop = false;

        //去掉角色上的动画脚本
        for (int i = 0; i < 4; i++)
        {
            // Keys player_0 to player_3 must all exist in PlayerInfo, or the lookup throws
            // KeyNotFoundException.
            if (PlayerInfo["player_" + i].GetComponent<Animation>() != null)
            {
                GameObject.Destroy(PlayerInfo["player_" + i].GetComponent<Animation>());
            }
        }


        RecoverColor(LastOutPlayerDeskIndex, getPlayerDirection(LastOutPlayerDeskIndex), true);
        // Every panel entry is switched on first and the lines below then switch specific ones
        // off, so this loop must stay ahead of them.
        foreach (var ob in JieSuanKuang.Values)
        {
            ob.active = true;
        }
        // Runs the table-clearing sequence with no delay while the panel is being built.
        StartCoroutine(XiPaiDongHua(0f));

        //结算界面的初始化
        JieSuanKuang["js_light_dh"].gameObject.active = false;
        JieSuanKuang["jiesuan_light_down"].gameObject.active = false;
        JieSuanKuang["jiesuan_light_up"].gameObject.active = false;
        JieSuanKuang["biaoji"].active = false;
        // The overlay's alpha is set to 0 before gradient_darken plays, so the darkening starts
        // from fully clear.
        JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0, 0, 0, 0);
        JieSuanKuang["pingmuzhezhao"].active = true;
        JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");

        Color yellow = new Color(188f / 255, 158f / 255, 17f / 255);
        JieSuanKuang["wanjia_East"].gameObject.renderer.material.color = yellow;
        JieSuanKuang["wanjia_South"].gameObject.renderer.material.color = yellow;
        JieSuanKuang["wanjia_West"].gameObject.renderer.material.color = yellow;
        JieSuanKuang["wanjia_North"].gameObject.renderer.material.color = yellow;

        JieSuanKuang["wanjia_self01"].gameObject.active = false;
        JieSuanKuang["hu_level"].gameObject.active = false;
        JieSuanKuang["wanjia_fengwei"].gameObject.active = false;
        JieSuanKuang["count"].gameObject.active = false;
        JieSuanKuang["hujia"].gameObject.active = false;

         

        // The text is set while the object is inactive (see above); it shows whenever the object
        // is enabled again.
        JieSuanKuang["wanjia_self01"].GetComponent<TextMesh>().text = "流局";
        JieSuanKuang["huStyleEast"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["huStyleSouth"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["huStyleWest"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["huStyleNorth"].GetComponent<TextMesh>().text = string.Empty;

        JieSuanKuang["jiesuanpaidian"].animation.Play();//结算框中从中间冒出的动态效果

        ShowPlayerInfo(GlobalClass.CurrentPlayer);
        ShowPlayerInfo(RightPlayer);
        ShowPlayerInfo(DmPlayer);
        ShowPlayerInfo(LeftPlayer);
        // Names go round the seats in the order current, right, opposite, left, starting at the
        // current player's wind. For example, a south player puts LeftPlayer on East, self on
        // South, RightPlayer on West and DmPlayer on North.
        switch (GlobalClass.CurrentPlayer.Eswn)
        {
            case ESWN.east:
                JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.NickName;
                JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = RightPlayer.NickName;
                JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = DmPlayer.NickName;
                JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = LeftPlayer.NickName;
                break;
            case ESWN.south:
                JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = LeftPlayer.NickName;
                JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.NickName;
                JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = RightPlayer.NickName;
                JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = DmPlayer.NickName;
                break;
            case ESWN.west:
                JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = DmPlayer.NickName;
                JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = LeftPlayer.NickName;
                JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.NickName;
                JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = RightPlayer.NickName;
                break;
            case ESWN.north:
                JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = RightPlayer.NickName;
                JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = DmPlayer.NickName;
                JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = LeftPlayer.NickName;
                JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.NickName;
                break;
        }

        //一圈赛不显示金钱净赢
        if (GlobalClass.IsYiQuanSai)
        {
            // Only in this mode are the four gold labels recoloured white; otherwise they keep
            // their existing colour.
            JieSuanKuang["gold_East"].GetComponent<SpriteText>().color = Color.white;
            JieSuanKuang["gold_South"].GetComponent<SpriteText>().color = Color.white;
            JieSuanKuang["gold_West"].GetComponent<SpriteText>().color = Color.white;
            JieSuanKuang["gold_North"].GetComponent<SpriteText>().color = Color.white;
        }
        //update tax
        JieSuanKuang["gold_East"].GetComponent<SpriteText>().Text = roomTax > 0 ? "-" + roomTax : "0";
        JieSuanKuang["gold_South"].GetComponent<SpriteText>().Text = roomTax > 0 ? "-" + roomTax : "0";
        JieSuanKuang["gold_West"].GetComponent<SpriteText>().Text = roomTax > 0 ? "-" + roomTax : "0";
        JieSuanKuang["gold_North"].GetComponent<SpriteText>().Text = roomTax > 0 ? "-" + roomTax : "0";

        JieSuanKuang["jy_East"].GetComponent<SpriteText>().Text = "0";
        JieSuanKuang["jy_South"].GetComponent<SpriteText>().Text = "0";
        JieSuanKuang["jy_West"].GetComponent<SpriteText>().Text = "0";
        JieSuanKuang["jy_North"].GetComponent<SpriteText>().Text = "0";

        // All rows are hidden here and then revealed in stages: names after 0.3 s, styles after
        // 0.6 s, jy values after 1.5 s and gold after 1.8 s.
        JieSuanKuang["wanjia_East"].gameObject.active = false;
        JieSuanKuang["wanjia_South"].gameObject.active = false;
        JieSuanKuang["wanjia_West"].gameObject.active = false;
        JieSuanKuang["wanjia_North"].gameObject.active = false;

        JieSuanKuang["huStyleEast"].gameObject.active = false;
        JieSuanKuang["huStyleSouth"].gameObject.active = false;
        JieSuanKuang["huStyleWest"].gameObject.active = false;
        JieSuanKuang["huStyleNorth"].gameObject.active = false;
        JieSuanKuang["jy_East"].gameObject.active = false;
        JieSuanKuang["jy_South"].gameObject.active = false;
        JieSuanKuang["jy_West"].gameObject.active = false;
        JieSuanKuang["jy_North"].gameObject.active = false;
        JieSuanKuang["gold_East"].gameObject.active = false;
        JieSuanKuang["gold_South"].gameObject.active = false;
        JieSuanKuang["gold_West"].gameObject.active = false;
        JieSuanKuang["gold_North"].gameObject.active = false;

        yield return new WaitForSeconds(0.3f);
        JieSuanKuang["wanjia_East"].gameObject.active = true;
        JieSuanKuang["wanjia_South"].gameObject.active = true;
        JieSuanKuang["wanjia_West"].gameObject.active = true;
        JieSuanKuang["wanjia_North"].gameObject.active = true;
        yield return new WaitForSeconds(0.3f);
        JieSuanKuang["huStyleEast"].gameObject.active = true;
        JieSuanKuang["huStyleSouth"].gameObject.active = true;
        JieSuanKuang["huStyleWest"].gameObject.active = true;
        JieSuanKuang["huStyleNorth"].gameObject.active = true;
        // These three waits together add 0.9 s between the style row and the jy row.
        yield return new WaitForSeconds(0.3f);
        yield return new WaitForSeconds(0.3f);
        yield return new WaitForSeconds(0.3f);
        JieSuanKuang["jy_East"].gameObject.active = true;
        JieSuanKuang["jy_South"].gameObject.active = true;
        JieSuanKuang["jy_West"].gameObject.active = true;
        JieSuanKuang["jy_North"].gameObject.active = true;
        yield return new WaitForSeconds(0.3f);
        JieSuanKuang["gold_East"].gameObject.active = true;
        JieSuanKuang["gold_South"].gameObject.active = true;
        JieSuanKuang["gold_West"].gameObject.active = true;
        JieSuanKuang["gold_North"].gameObject.active = true;

        JieSuanKuang["biaoji"].active = false;
        if (GlobalClass.IsYiQuanSai)
        {
            // The two modes use different follow-ups and delays, 8 s here and 5 s for
            // ContinueButton. This coroutine ends once either one is started.
            StartCoroutine(JiXuClearData(8f));
        }
        else
        {
            StartCoroutine(ContinueButton(5f));
        }

    }
    private IEnumerator XiPaiDongHua(float seconds)
    {
        // The light index follows the seat layout used elsewhere: 0 self, 1 right, 2 opposite, 3
        // left. Each light mirrors its player's IsReady flag.
        if (GlobalClass.CurrentPlayer.IsReady)
        {
            PlayerLights["lights_0"].active = true;
        }
        else
        {
            PlayerLights["lights_0"].active = false;
        }
        if (LeftPlayer.IsReady)
        {
            PlayerLights["lights_3"].active = true;
        }
        else
        {
            PlayerLights["lights_3"].active = false;
        }
        if (DmPlayer.IsReady)
        {
            PlayerLights["lights_2"].active = true;
        }
        else
        {
            PlayerLights["lights_2"].active = false;
        }
        if (RightPlayer.IsReady)
        {
            PlayerLights["lights_1"].active = true;
        }
        else
        {
            PlayerLights["lights_1"].active = false;
        }

        yield return new WaitForSeconds(seconds);

        // Copies the emission and colour from LeftShouPai[0], so that list must hold at least one
        // tile. Layer 0 puts own tiles on the same layer as the others.
        MyShouPai.ForEach(delegate(GameObject item)
        {
            item.layer = 0;
            item.renderer.material.SetFloat("_Emission", LeftShouPai[0].renderer.material.GetFloat("_Emission"));
            item.renderer.material.SetColor("_Color", LeftShouPai[0].renderer.material.color);
        });


        // Tiles are appended, so the list grows until XiPaiShanHou destroys and clears it.
        AllMjInDesk.AddRange(GetAllMJGameObject());
        // One variable is shared by the lambda below across all items; each iteration overwrites
        // it before use.
        Vector3 mjforce;
        AllMjInDesk.ForEach(delegate(GameObject item)
        {
            if (item != null)
            {
                if (item.GetComponent<Rigidbody>() == null)
                {
                    item.AddComponent<Rigidbody>();
                }
                item.GetComponent<Rigidbody>().mass = 1;
                if (item.GetComponent<BoxCollider>() == null)
                {
                    item.AddComponent<BoxCollider>();
                }
                if (item.GetComponent<ConstantForce>() == null)
                {
                    item.AddComponent<ConstantForce>();
                }
                mjforce = item.GetComponent<ConstantForce>().force;
                // Subtracts 30 from the existing force instead of setting it, so a tile that
                // already had a ConstantForce with y = -30 ends at y = -60.
                item.GetComponent<ConstantForce>().force = new Vector3(mjforce.x, mjforce.y - 30, mjforce.z);
                // Turning off kinematic mode lets the rigidbody respond to the added force and
                // collisions.
                item.rigidbody.isKinematic = false;
            }
        });

        // The clip is added under the same name on every call before it is played.
        MJ_Table.animation.AddClip(OpenDoor, "OpenDoor");
        MJ_Table.animation.Play("OpenDoor");
        AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["xipai"]);
        XiPaiBox["scalecube_collider"].animation.AddClip(XiPaiClip, "XiPaiDonghua");
        XiPaiBox["scalecube_collider"].animation.Play("XiPaiDonghua");

        // All three start now, so their delays count from this point: the second collider at 2 s,
        // the third at 4 s and cleanup at 8 s. Cleanup relies on both extra keys already existing
        // by then.
        StartCoroutine(ShouSuoBxo2());
        StartCoroutine(ShouSuoBxo3());
        StartCoroutine(XiPaiShanHou());
    }
    private IEnumerator XiPaiShanHou()
    {
        yield return new WaitForSeconds(8f);
        AllMjInDesk.ForEach(delegate(GameObject item)
        {
            GameObject.Destroy(item);
        }); 
        AllMjInDesk.Clear();
        // Each collider is destroyed and its key removed. Removing the keys lets ShouSuoBxo2 and
        // ShouSuoBxo3 Add them again next round, because Dictionary.Add throws ArgumentException
        // on a duplicate key.
        GameObject.Destroy(XiPaiBox["scalecube_collider"]);
        XiPaiBox.Remove("scalecube_collider");
        GameObject.Destroy(XiPaiBox["scalecube_collider2"]);
        XiPaiBox.Remove("scalecube_collider2");
        GameObject.Destroy(XiPaiBox["scalecube_collider3"]);
        XiPaiBox.Remove("scalecube_collider3");

        // A fresh collider is registered under the first key so the next XiPaiDongHua can find
        // scalecube_collider to animate.
        GameObject pengzhuang = (GameObject)Instantiate(EndCollider);
        pengzhuang.name = "scalecube_collider";
        pengzhuang.tag = "XiPaiBox";
        XiPaiBox.Add("scalecube_collider", pengzhuang);


    }
    private IEnumerator ShouSuoBxo2()
    {
        yield return new WaitForSeconds(2f);
        // Same pattern as ShouSuoBxo3, but with its own key and clip name so the two can play at
        // once.
        GameObject pengzhuang2 = (GameObject)Instantiate(EndCollider);
        pengzhuang2.name = "scalecube_collider2";
        pengzhuang2.tag = "XiPaiBox";
        XiPaiBox.Add("scalecube_collider2", pengzhuang2);
        pengzhuang2.animation.AddClip(XiPaiClip, "XiPaiDonghua2");
        pengzhuang2.animation.Play("XiPaiDonghua2");
    }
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

    /// <summary>
    /// Reveals the winning hand for the given seat, waits 2.5 s, then plays one of three endings:
    /// the full camera effect when that seat is in ting, a camera move when fanShus[0] is at least
    /// 4, or a plain reveal. Each ending starts ZiMoTuiPai and darkens the overlay.
    /// </summary>
    private IEnumerator ZiMoTeXiao(DeskDircetion direction, List<MaJiang> shoupai, MaJiang hupai, int deskindex)
    {
        //先摁下手牌，去掉摸牌的脚步
        List<GameObject> shouPaiObject = new List<GameObject>();
        // Copies the seat's tiles into a local list, so the indexing below works on a snapshot of
        // the hand.
        switch (direction)
        {
            case DeskDircetion.当前:
                shouPaiObject.AddRange(MyShouPai);
                break;
            case DeskDircetion.右边:
                shouPaiObject.AddRange(RightShouPai);
                break;
            case DeskDircetion.对面:
                shouPaiObject.AddRange(DmShouPai);
                break;
            case DeskDircetion.左边:
                shouPaiObject.AddRange(LeftShouPai);
                break;
        }
        // Sorts the caller's list in place, so callers see the sorted order. Tile i is paired with
        // object i, so the object list must be at least as long as shoupai.
        shoupai.Sort();
        for (int i = 0; i < shoupai.Count; i++)
        {
            shouPaiObject[i].layer = 0;
            if (direction != DeskDircetion.当前)
            {
                // Other seats get their tile faces drawn; own tiles keep their faces but take
                // LeftShouPai[0]'s material values and lose their scripts.
                MJCreater.Draw(shoupai[i], shouPaiObject[i], Texture_MaJiang);
            }
            else
            {
                shouPaiObject[i].renderer.material.SetColor("_Color", LeftShouPai[0].renderer.materials[0].color);
                shouPaiObject[i].renderer.material.SetFloat("_Emission", LeftShouPai[0].renderer.material.GetFloat("_Emission"));
                if (shouPaiObject[i].GetComponent<DZMJ_MjAction>() != null)
                {
                    UnityEngine.Object.Destroy(shouPaiObject[i].GetComponent<DZMJ_MjAction>());
                }
                if (shouPaiObject[i].GetComponent<DZMJ_TingPaiAction>() != null)
                {
                    UnityEngine.Object.Destroy(shouPaiObject[i].GetComponent<DZMJ_TingPaiAction>());
                }
                
            }

        }
        RemoveHuPaiTiShi();
                // MyRotation is shared scratch state, also rewritten in ShouPaiDown and in the
                // effect switch below.
                MyRotation.eulerAngles = new Vector3(180, 180, 0);
				// The player's own winning tile, the last one in MyShouPai, is flipped and passed
				// to ZiMoZaPai; for other seats the tile goes to HuPaiLaiZi.
				if (direction == DeskDircetion.当前) 
				{
					MyShouPai [MyShouPai.Count - 1].layer =0;
			MyShouPai [MyShouPai.Count - 1].transform.localRotation=MyRotation;
						ZiMoZaPai (MyShouPai [MyShouPai.Count - 1], DeskDircetion.当前);
				} else 
				{
                    HuPaiLaiZi(hupai, direction, shouPaiObject);
					if(direction!=DeskDircetion.当前)
					{
						MyShouPai.ForEach (delegate(GameObject item) {
						item.layer=0;				
								});
					}
				}
				yield return new WaitForSeconds (2.5f);
				//判断播放新的摸牌特效和原来的摸牌特效
				bool JintouTexiao=false;
				// The effect is chosen only when the winning seat itself is in ting; another seat
				// being in ting does not set it.
				if(IsTingPaiIng||DmPlayerTingPai||LeftPlayerTingPai||RightPlayerTingPai)
				{
					switch(direction)
					{
						case DeskDircetion.当前:
							if(IsTingPaiIng)
							{
								JintouTexiao=true;
							}
							break;
						case DeskDircetion.右边:
							if(RightPlayerTingPai)
							{
								JintouTexiao=true;
							}
							break;
						case DeskDircetion.对面:
							if(DmPlayerTingPai)
							{
								JintouTexiao=true;
							}
							break;
						case DeskDircetion.左边:
							if(LeftPlayerTingPai)
							{
								JintouTexiao=true;
							}
							break;
					}
				}
				
				if(JintouTexiao)
				{
					bool sex = false;
					switch(direction)
					{
						case DeskDircetion.当前:
							sex=GlobalClass.CurrentPlayer.Sex;
							// Each seat sets its own camera rotation, WinDir and ZimoInt. ZimoInt
							// uses the same 0 to 3 seat numbering as the player lights and
							// PlayerInfo keys.
							MyRotation.eulerAngles = new Vector3(0, 90, 0);
						cameraEffect.WinDir=CameraEffect.WinDirection.Self;
							ZimoInt=0;
							break;
						case DeskDircetion.右边:
							sex=RightPlayer.Sex;
							MyRotation.eulerAngles = new Vector3(0, 0, 0);
						cameraEffect.WinDir=CameraEffect.WinDirection.Right;
							ZimoInt=1;
							break;
						case DeskDircetion.对面:
							sex=DmPlayer.Sex;
							MyRotation.eulerAngles = new Vector3(0, 270, 0);
						cameraEffect.WinDir=CameraEffect.WinDirection.Top;
							ZimoInt=2;
							break;
						case DeskDircetion.左边:
							sex=LeftPlayer.Sex;
							MyRotation.eulerAngles = new Vector3(0, 180, 0);
						cameraEffect.WinDir=CameraEffect.WinDirection.Left;
							ZimoInt=3;
							break;
					}

                    // A count of 4 or more also triggers InstanceDaHu on top of the effect.
                    if (fanShus[0] >= 4)
                   {
						InstanceDaHu(sex, direction);
                    }
                     

					GameObject zimoCam=null;
					// Aspect ratio picks the side camera: 1920x1080 gives about 1.78, so seats 1
					// and 3 use ZimoCamera13; 1024x768 gives about 1.33, so they use ZimoCamera02.
					float width = (float)Screen.width / Screen.height;
					if(ZimoInt==0||ZimoInt==2)
					{
						zimoCam = (GameObject)Instantiate(ZimoCamera02);
						// The template object itself is activated here and deactivated again once
						// the clone exists, further down.
						ZimoCamera02.SetActiveRecursively(true);
						cameraEffect.mat=RenderMaterial02;
					}
					else if(width>=1.6f&&(ZimoInt==3||ZimoInt==1))
					{
						zimoCam = (GameObject)Instantiate(ZimoCamera13);
						ZimoCamera13.SetActiveRecursively(true);
						cameraEffect.mat=RenderMaterial13;
					}
					else if(ZimoInt==3||ZimoInt==1)
					{
						zimoCam = (GameObject)Instantiate(ZimoCamera02);
						ZimoCamera02.SetActiveRecursively(true);
						cameraEffect.mat=RenderMaterial02;
					}
					ShowOrHideInfo(ZimoInt,false);
					// Alpha is set to 0 so that ChangeAlpha fades the material in from clear.
					cameraEffect.mat.color=new Color(cameraEffect.mat.color.r,cameraEffect.mat.color.g,cameraEffect.mat.color.b,0);
					StartCoroutine(ChangeAlpha(cameraEffect.mat));
					yield return new WaitForSeconds(0.2f);
					zimoCam.transform.rotation=MyRotation;
					JieSuanKuang["pingmuzhezhao"].gameObject.active = true;
					Zimobright=true;
                    HideHandSkin();
                    BGMusicObject.audio.PlayOneShot(BGClip["zimojintoutexio"]);
				// The animation clip follows ZimoInt, and seats 1 and 3 use the wide variants
				// under the same 1.6 threshold as the camera choice.
				switch(ZimoInt)
				{
				case 0:GameObject.Find("RenderCamera").animation.Play("texiao00");
					break;
				case 1:
					if(width>=1.6f)
					{
						GameObject.Find("RenderCamera").animation.Play("texiao011");
					}
					else
					{
						GameObject.Find("RenderCamera").animation.Play("texiao01");
						
					}
						
					break;
				case 2:GameObject.Find("RenderCamera").animation.Play("texiao02");
					break;
				case 3:
					if(width>=1.6f)
					{
						GameObject.Find("RenderCamera").animation.Play("texiao033");
					}
					else
					{
						GameObject.Find("RenderCamera").animation.Play("texiao03");
					}
					break;
				}
                     

					JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0, 0, 0, 0);
					JieSuanKuang["pingmuzhezhao"].active = true;
					JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");
					print ("gradient_darken");
					// The cloned camera lives 7 s, which covers the 6-second wait below.
					Destroy(zimoCam,7f);
					ZimoCamera02.SetActiveRecursively(false);
					ZimoCamera13.SetActiveRecursively(false);

					// Here ZiMoTuiPai gets a 2 s delay, compared with 1 s in the other two paths.
					StartCoroutine(ZiMoTuiPai(direction, true, shoupai, 2f));
					yield return new WaitForSeconds(6f);
					JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0, 0, 0, 0);
					JieSuanKuang["pingmuzhezhao"].active = true;
					JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");
					PlayEndMusic (deskindex);
				}
				else if(fanShus[0] >= 4 && !JintouTexiao)
				{
					// This path stops the background music and does not call PlayEndMusic. Every
					// seat uses CurrNearRotate1 and differs only in camera position.
					BGMusicObject.audio.Stop();
					switch(direction)
					{
						case DeskDircetion.当前:
						StartCoroutine(CameraMoveTo(CameraPos["CurrPos1"],CameraRotate["CurrNearRotate1"],1));
							break;
						case DeskDircetion.右边:
						StartCoroutine(CameraMoveTo(CameraPos["RightPos1"],CameraRotate["CurrNearRotate1"],1));
							break;
						case DeskDircetion.对面:
						StartCoroutine(CameraMoveTo(CameraPos["DmPos1"],CameraRotate["CurrNearRotate1"],1));
							break;
						case DeskDircetion.左边:
						StartCoroutine(CameraMoveTo(CameraPos["LeftPos1"],CameraRotate["CurrNearRotate1"],1));
							break;
					}
					yield return new WaitForSeconds(1);
					StartCoroutine(ZiMoTuiPai(direction, true, shoupai, 1f));
					yield return new WaitForSeconds(4f);
					JieSuanKuang["pingmuzhezhao"].active = true;
					JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0, 0, 0, 0);
					JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");
				}
				else
				{
					// Plain path: tiles are pushed over and, after 3 s, the overlay darkens and
					// the end music plays.
					StartCoroutine(ZiMoTuiPai(direction, true, shoupai, 1f));
					yield return new WaitForSeconds(3f);
					JieSuanKuang["pingmuzhezhao"].active = true;
					JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0, 0, 0, 0);
					JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");
					PlayEndMusic (deskindex);
				}


		}
    // 匹配手牌、摁手牌
    private IEnumerator ShouPaiDown(List<GameObject> shouPaiObject, DeskDircetion direction)
    {
        // The rotation is set after the wait and applied in the same step. Because no yield comes
        // between them, another coroutine's use of MyRotation cannot change it midway.
        yield return new WaitForSeconds(0.5f);

        //匹配手牌的方向
        switch (direction)
        {
            case DeskDircetion.当前:
                MyRotation.eulerAngles = new Vector3(180, 180, 0);
                break;
            case DeskDircetion.右边:
                MyRotation.eulerAngles = new Vector3(0, 270, 180);
                break;
            case DeskDircetion.对面:
                MyRotation.eulerAngles = new Vector3(0, 180, 180);
                break;
            case DeskDircetion.左边:
                MyRotation.eulerAngles = new Vector3(0, 90, 180);
                break;
        }

        //将手牌摁倒
        shouPaiObject.ForEach(delegate(GameObject item)
        {
            item.transform.localRotation = MyRotation;
        });
    }

    private void PlayEndMusic(int deskindex)
    {
        // The win clip plays only when the given desk index is the local player's; any other index
        // plays the loss clip.
        if (deskindex != (int)GlobalClass.CurrentPlayer.DeskIndex)
        {
            BGMusicObject.audio.clip = BGClip["lost"];
        }
        else
        {
            BGMusicObject.audio.clip = BGClip["win"];
        }
        BGMusicObject.audio.Play();
        BGMusicObject.audio.loop = false;
    }
	private IEnumerator ChangeAlpha(Material mr) 
	{
		// Alpha rises by 0.05 per step, so going from 0 takes 20 steps. Each wait lasts at least
		// one frame, so the fade takes about 0.33 s at 60 fps. It stops at the first alpha at or
		// above 1, and does nothing if alpha already starts there.
		while(mr.color.a<1)
		{
			yield return new WaitForSeconds(0.01f);
			mr.color=new Color(mr.color.r,mr.color.g,mr.color.b,mr.color.a+0.05f);
		}
	  }
	/// <summary>
	/// Dir is a seat number from 0 to 3 that builds every key. Any other value has no matching key
	/// and throws KeyNotFoundException.
	/// </summary>
	public void ShowOrHideInfo(int Dir,bool show) 
	{
		if(show)
		{
			PlayerInfo["head_" + Dir.ToString()].active =true;
			PlayerInfo["level_" + Dir.ToString()].active=true;
			UserMoney["moneynum_" + Dir].active=true;
			PlayerInfo["player_" + Dir.ToString()].active = true;
			NickName["player_nickname_" + Dir.ToString()].active = true;
		}
		else
		{
			PlayerInfo["head_" + Dir.ToString()].active =false;
			PlayerInfo["level_" + Dir.ToString()].active=false;
			UserMoney["moneynum_" + Dir].active=false;
			PlayerInfo["player_" + Dir.ToString()].active = false;
			NickName["player_nickname_" + Dir.ToString()].active = false;
		}
	}
}
