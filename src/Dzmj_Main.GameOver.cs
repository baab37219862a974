/*
 * Plays out the end of a won hand as a chain of coroutines. GameOver resets table state, shows the
 * winning hand with one of three presentations, then opens the settlement panel and draws the
 * winning tiles. It then starts ShowFanXing, which splits the class's fanXings and fanShus lists
 * into a total and the single scoring patterns and drops one prefab per pattern into a grid.
 * ShowFanXing then waits on ShowTotalFanShu, which shows the total and hands off to
 * ShowPlayerWinLost. All three read the shared fanXings and fanShus lists and the JieSuanKuang
 * panel dictionary, and none of them fills these lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class Dzmj_Main : GameParent
{
	/// <summary>
	/// winSPList is indexed in step with the winner's tile objects, waitSeconds is used only for
	/// self-draw, and loseDeskindex is only passed on to the later coroutines.
	/// </summary>
	private IEnumerator GameOver(List<MaJiang> winSPList, List<MaJiang> lanPaiList, MaJiang mj, int winDeskIndex, int loseDeskindex, float waitSeconds, bool isZiMo)
	{
		if (IsTingPaiIng)
		{
			// The last tile of the local hand gets its normal scale back, and the hand is
			// re-sorted only when someone else won.
			MyShouPai[MyShouPai.Count - 1].transform.localScale = ConstString.Scale;

			if (winDeskIndex != (int)GlobalClass.CurrentPlayer.DeskIndex)
			{
				ShouPaiPaiXu(false);
			}
		}
		//删除自动按钮
		if (TuoGuanGO != null)
		{
			Destroy(TuoGuanGO);
		}

		// winUser supplies both the level icon here and the wind label near the end; the lookup
		// result is not checked for null.
		UserInfo winUser = GetUserByDeskIndex(winDeskIndex);
		//结算框的头像
		JieSuanKuang["hu_level"].renderer.material.mainTexture = ExpLevel_Textures["level" + Common.GetExperienceLevel(20000400, winUser.Experience)];
		//设置方位为空
		JieSuanKuang["wanjia_fengwei"].GetComponent<TextMesh>().text = string.Empty;

		// A self-draw waits 2 seconds here and later waits waitSeconds more, skipping the whole
		// reveal branch below.
		if (isZiMo)
		{
			yield return new WaitForSeconds(2.0f);
		}

		//取消胡牌提示
		DestoryHuPaiTiShi();
		//设置玩家全部未准备
		this.setAllPlayerReadyStatus(false);
		//背景暂停
		if (!GlobalClass.IsYiQuanSai)
		{
			// With looping off, the background track plays to its end instead of repeating; in
			// YiQuanSai mode it keeps looping.
			BGMusicObject.audio.loop = false;
		}
		//当前玩家座位
		DeskDircetion win;
		win = this.getPlayerDirection(winDeskIndex);
		// JintouTexiao becomes true only when the winner's own seat is flagged as listening; the
		// outer check just skips the switch when no seat is listening.
		bool JintouTexiao = false;
		if (IsTingPaiIng || DmPlayerTingPai || LeftPlayerTingPai || RightPlayerTingPai)
		{
			switch (win)
			{
			case DeskDircetion.当前:
				if (IsTingPaiIng) JintouTexiao = true;
				break;
			case DeskDircetion.右边:
				if (RightPlayerTingPai) JintouTexiao = true;
				break;
			case DeskDircetion.对面:
				if (DmPlayerTingPai) JintouTexiao = true;
				break;
			case DeskDircetion.左边:
				if (LeftPlayerTingPai) JintouTexiao = true;
				break;
			}
		}

		// Only wins on another player's discard take this branch.
		if (!isZiMo)
		{
			List<GameObject> shouPaiObject = new List<GameObject>();
			switch (win)
			{
			case DeskDircetion.当前:
				shouPaiObject.AddRange(this.MyShouPai);
				break;
			case DeskDircetion.右边:
				shouPaiObject.AddRange(this.RightShouPai);
				break;
			case DeskDircetion.对面:
				shouPaiObject.AddRange(this.DmShouPai);
				break;
			case DeskDircetion.左边:
				shouPaiObject.AddRange(this.LeftShouPai);
				break;
			}

			// The local hand is processed whoever won: each tile copies _Color and _Emission from
			// LeftShouPai[0], so that list must not be empty. The interaction scripts are also
			// removed so the tiles no longer respond.
			for (int i = 0; i < MyShouPai.Count; i++)
			{
				MyShouPai[i].layer = 0;
				//复制材质颜色
				MyShouPai[i].renderer.material.SetColor("_Color", LeftShouPai[0].renderer.material.color);
				MyShouPai[i].renderer.material.SetFloat("_Emission", LeftShouPai[0].renderer.material.GetFloat("_Emission"));
				//销毁原来添加脚本
				if (MyShouPai[i].GetComponent<DZMJ_MjAction>() != null)
				{
					Destroy(MyShouPai[i].GetComponent<DZMJ_MjAction>());
				}
				if (MyShouPai[i].GetComponent<DZMJ_TingPaiAction>() != null)
				{
					Destroy(MyShouPai[i].GetComponent<DZMJ_TingPaiAction>());
				}
			}

			// Only an opponent's tiles are redrawn with faces from winSPList[i], so winSPList
			// needs at least as many entries as that seat has tile objects.
			for (int i = 0; i < shouPaiObject.Count; i++)
			{
				if (win != DeskDircetion.当前)
				{
					MJCreater.Draw(winSPList[i], shouPaiObject[i], this.Texture_MaJiang);
				}
			}
			//清除显示的胡牌图标
			RemoveHuPaiTiShi();
			DeskDircetion direction = getPlayerDirection(winDeskIndex);
			if (direction != DeskDircetion.当前 && !isZiMo)
			{
				MyShouPai.ForEach(item => item.layer = 0);
			}
			//4番及以上
			if (fanShus[0] >= 4 && !JintouTexiao)
			{
				// This is the first of three presentations. If fanShus[0] is 4 or more and the
				// winner is not listening (for example 5 with no listening flag), the camera moves
				// and the hand is pushed down over 5 seconds. A listening winner gets the special
				// effect instead, and any other win gets a plain 2-second push-down followed by
				// the end music.
				BGMusicObject.audio.Stop();
				// Each seat has its own camera position, but all of them use the CurrNearRotate1
				// rotation and a 3-second move.
				switch (direction)
				{
					case DeskDircetion.当前:
						StartCoroutine(CameraMoveTo(CameraPos["CurrPos1"], CameraRotate["CurrNearRotate1"], 3f));
						break;
					case DeskDircetion.右边:
						StartCoroutine(CameraMoveTo(CameraPos["RightPos1"], CameraRotate["CurrNearRotate1"], 3f));
						break;
					case DeskDircetion.对面:
						StartCoroutine(CameraMoveTo(CameraPos["DmPos1"], CameraRotate["CurrNearRotate1"], 3f));
						break;
					case DeskDircetion.左边:
						StartCoroutine(CameraMoveTo(CameraPos["LeftPos1"], CameraRotate["CurrNearRotate1"], 3f));
						break;
				}
				// The push-down runs alongside the camera move, and the 3.5-second wait covers the
				// 3-second move.
				StartCoroutine(this.ZiMoTuiPai(win, false, winSPList, 5f));
				yield return new WaitForSeconds(3.5f);
			}
			else if (JintouTexiao)
			{
				yield return new WaitForSeconds(2.5f);
				//展示的摄像机
				GameObject zimoCam = null;
				bool sex = false;
				// Each seat sets a camera yaw, the effect direction and ZimoInt (0–3); ZimoInt
				// later picks both the camera and the animation clip. For example, 右边 gives yaw 0,
				// Right and ZimoInt 1.
				switch (direction)
				{
				case DeskDircetion.当前:
					sex = GlobalClass.CurrentPlayer.Sex;
					MyRotation.eulerAngles = new Vector3(0, 90, 0);
					cameraEffect.WinDir = CameraEffect.WinDirection.Self;
					this.ZimoInt = 0;
					break;
				case DeskDircetion.右边:
					sex = RightPlayer.Sex;
					MyRotation.eulerAngles = new Vector3(0, 0, 0);
					cameraEffect.WinDir = CameraEffect.WinDirection.Right;
					this.ZimoInt = 1;
					break;
				case DeskDircetion.对面:
					sex = DmPlayer.Sex;
					MyRotation.eulerAngles = new Vector3(0, 270, 0);
					cameraEffect.WinDir = CameraEffect.WinDirection.Top;
					this.ZimoInt = 2;
					break;
				case DeskDircetion.左边:
					sex = LeftPlayer.Sex;
					MyRotation.eulerAngles = new Vector3(0, 180, 0);
					cameraEffect.WinDir = CameraEffect.WinDirection.Left;
					this.ZimoInt = 3;
					break;
				}
				// The big-hand prompt is only created when fanShus[0] is 4 or more, on top of the
				// listening effect.
				if (fanShus[0] >= 4)
				{
					InstanceDaHu(sex, direction);
				}
				//宽高比
				float width = (float)Screen.width / (float)Screen.height;
				// Seats 0 and 2 use ZimoCamera02. Seats 1 and 3 use ZimoCamera13 when width/height
				// is at least 1.6 (1920/1080 ≈ 1.78) and ZimoCamera02 otherwise (1024/768 ≈ 1.33).
				if (ZimoInt == 0 || ZimoInt == 2)
				{
					//把摄像机拿出来
					zimoCam = (GameObject)Instantiate(ZimoCamera02);
					// The template object is activated along with its clone; both templates are
					// switched off again after the animation starts.
					ZimoCamera02.SetActiveRecursively(true);

					cameraEffect.mat = RenderMaterial02;
				}
				else
				{
					//1和3
					if (width >= 1.6f)
					{
						if (ZimoInt == 3 || ZimoInt == 1)
						{
							zimoCam = (GameObject)Instantiate(ZimoCamera13);
							ZimoCamera13.SetActiveRecursively(true);
							cameraEffect.mat = RenderMaterial13;
						}
					}
					else
					{
						if (ZimoInt == 3 || ZimoInt == 1)
						{
							zimoCam = (GameObject)Instantiate(ZimoCamera02);
							ZimoCamera02.SetActiveRecursively(true);
							cameraEffect.mat = RenderMaterial02;
						}
					}
				}
				//设置方位遮罩文字隐藏
				ShowOrHideInfo(this.ZimoInt, false);
				//滤镜
				cameraEffect.mat.color = new Color(cameraEffect.mat.color.r, cameraEffect.mat.color.g, cameraEffect.mat.color.b, 0.0f);
				// The filter material's alpha is set to 0 first, so ChangeAlpha fades it in from
				// fully transparent.
				StartCoroutine(this.ChangeAlpha(cameraEffect.mat));
				yield return new WaitForSeconds(0.2f);
				//藏起手
				this.HideHandSkin();
				//设置胡牌摄像机的角度
				zimoCam.transform.rotation = MyRotation;
				JieSuanKuang["pingmuzhezhao"].gameObject.active = true;
				Zimobright = true;
				//自摸动画背景音乐
				BGMusicObject.audio.PlayOneShot(BGClip["zimojintoutexio"]);
				// The clip uses the same 1.6 aspect threshold as the camera choice, so wide
				// screens on seats 1 and 3 get the texiao011 or texiao033 variants.
				switch (ZimoInt)
				{
				case 0:
					GameObject.Find("RenderCamera").animation.Play("texiao00");
					break;
				case 1:
					if (width >= 1.6f)
					{
						GameObject.Find("RenderCamera").animation.Play("texiao011");
					}
					else
					{
						GameObject.Find("RenderCamera").animation.Play("texiao01");
					}
					break;
				case 2:
					GameObject.Find("RenderCamera").animation.Play("texiao02");
					break;
				case 3:
					if (width >= 1.6f)
					{
						GameObject.Find("RenderCamera").animation.Play("texiao033");
					}
					else
					{
						GameObject.Find("RenderCamera").animation.Play("texiao03");
					}
					break;
				}

				// The screen mask is reset to transparent black before gradient_darken plays, so
				// the darkening always starts from clear.
				JieSuanKuang["pingmuzhezhao"].active = true;
				JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0f, 0f, 0f, 0f);
				JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");
				//把镜头销毁
				Destroy(zimoCam, 7f);
				ZimoCamera02.SetActiveRecursively(false);
				ZimoCamera13.SetActiveRecursively(false);
				StartCoroutine(ZiMoTuiPai(direction, false, winSPList, 2f));

				// After 2 seconds the mask is reset and darkened again.
				yield return new WaitForSeconds(2.0f);
				JieSuanKuang["pingmuzhezhao"].active = true;
				JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0f, 0f, 0f, 0f);
				JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");
			}
			else
			{
				// In the plain branch the end music plays after the 3-second push-down wait.
				StartCoroutine(ZiMoTuiPai(win, false, winSPList, 2f));
				yield return new WaitForSeconds(3f);
				PlayEndMusic(winDeskIndex);
			}
		}

		// In total, a self-draw waits 2 plus waitSeconds seconds, and the other cases wait 3 more
		// seconds after their branch.
		if (isZiMo)
		{
			yield return new WaitForSeconds(waitSeconds);
		}
		else
		{
			yield return new WaitForSeconds(3f);
		}

		// The push-down hand object is found by name and removed only if it exists.
		GameObject tuipaiHand = GameObject.Find("TuiPaiHand");
		if (tuipaiHand != null)
		{
			Destroy(tuipaiHand);
		}
		// The listening-effect branch did not play the end music, so it plays here; the big-hand
		// camera branch plays none in this method.
		if (isZiMo == false && JintouTexiao)
		{
			PlayEndMusic(winDeskIndex);
		}
		// This covers the PlayerInfo keys player_0 to player_3 and strips their Animation
		// components.
		for (int i = 0; i < 4; i++)
		{
			if (PlayerInfo["player_" + i].GetComponent<Animation>() != null)
			{
				Destroy(PlayerInfo["player_" + i].GetComponent<Animation>());
			}
		}
		//恢复上一次出牌的
		RecoverColor(LastOutPlayerDeskIndex, getPlayerDirection(LastOutPlayerDeskIndex), true);
		// Every panel object is switched on first and the ones listed below are then switched off,
		// so this order decides what stays visible.
		foreach (GameObject ob in JieSuanKuang.Values)
		{
			ob.active = true;
		}

		//清空麻将----启动洗牌动画
		StartCoroutine(XiPaiDongHua(0f));
		// The mask darkens again for a discard win, and also in YiQuanSai mode.
		if (isZiMo == false)
		{
			JieSuanKuang["pingmuzhezhao"].active = true;
			JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0f, 0f, 0f, 0f);
			JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");
		}
		//一圈赛
		if (GlobalClass.IsYiQuanSai)
		{
			// YiQuanSai mode also swaps in the match coin texture and turns all four gold texts
			// white.
			JieSuanKuang["pingmuzhezhao"].active = true;
			JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0f, 0f, 0f, 0f);
			JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");
			//进账款
			JieSuanKuang["jiesuanjinbi"].renderer.material.SetTexture("_MainTex", jiesuanjinbi_match);
			JieSuanKuang["gold_East"].GetComponent<SpriteText>().color = Color.white;
			JieSuanKuang["gold_North"].GetComponent<SpriteText>().color = Color.white;
			JieSuanKuang["gold_South"].GetComponent<SpriteText>().color = Color.white;
			JieSuanKuang["gold_West"].GetComponent<SpriteText>().color = Color.white;
		}
		//关闭所有结算框的东西
		JieSuanKuang["wanjia_self01"].GetComponent<MeshRenderer>().material.color = new Color(0.12156863f, 0.827451f, 0.9764706f);
		JieSuanKuang["wanjia_fengwei"].GetComponent<MeshRenderer>().material.color = new Color(0.12156863f, 0.827451f, 0.9764706f);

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
		JieSuanKuang["count"].gameObject.active = false;
		JieSuanKuang["liuju"].gameObject.active = false;
		JieSuanKuang["jiesuanjinbi"].gameObject.active = false;
		JieSuanKuang["jiesuan_yellowlight3"].gameObject.active = false;
		JieSuanKuang["f_east"].gameObject.active = false;
		JieSuanKuang["f_north"].gameObject.active = false;
		JieSuanKuang["f_south"].gameObject.active = false;
		JieSuanKuang["f_west"].gameObject.active = false;
		JieSuanKuang["jiesuanxinxi"].gameObject.active = false;

		// The light effects are switched on and animated 0.3 seconds before the tile list is
		// drawn.
		JieSuanKuang["js_light_dh"].gameObject.active = true;
		JieSuanKuang["jiesuan_light_down"].gameObject.active = true;
		JieSuanKuang["jiesuan_light_up"].gameObject.active = true;
		JieSuanKuang["js_light_dh"].gameObject.animation.Play();
		yield return new WaitForSeconds(0.3f);
		//展示胡牌图片列表来得到番型及番数
		DrawHuPaiList(winSPList, lanPaiList, mj);
		// DrawHuPaiList fills HuPaiList, and the marker is placed from its last entry. For
		// example, a last entry at (4, 2) puts the marker at (3.65, 3.51, -33).
		Transform tran = HuPaiList["HuPaiFanXing_" + (HuPaiList.Count - 1)].transform;
		JieSuanKuang["biaoji"].transform.position = new Vector3(tran.position.x - 0.35f, tran.position.y + 1.51f, -33f);
		JieSuanKuang["jiesuanpaidian"].animation.Play();
		yield return new WaitForSeconds(0.3f);
		//赢家姓名
		switch (win)
		{
		case DeskDircetion.当前:
			JieSuanKuang["wanjia_self01"].GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.NickName;
			// The winner's tiles are re-parented to that seat's hand parent.
			MyShouPai.ForEach(item => item.transform.parent = this.MySPParent.transform);
			break;
		case DeskDircetion.右边:
			JieSuanKuang["wanjia_self01"].GetComponent<TextMesh>().text = RightPlayer.NickName;
			RightShouPai.ForEach(item => item.transform.parent = this.RightSPParent.transform);
			break;
		case DeskDircetion.对面:
			JieSuanKuang["wanjia_self01"].GetComponent<TextMesh>().text = DmPlayer.NickName;
			DmShouPai.ForEach(item => item.transform.parent = this.DmSPParent.transform);
			break;
		case DeskDircetion.左边:
			JieSuanKuang["wanjia_self01"].GetComponent<TextMesh>().text = LeftPlayer.NickName;
			LeftShouPai.ForEach(item => item.transform.parent = this.LeftSPParent.transform);
			break;
		}
		// If Eswn matches none of the cases, the wind label keeps the empty text set earlier.
		switch (winUser.Eswn)
		{
		case ESWN.east:
			JieSuanKuang["wanjia_fengwei"].GetComponent<TextMesh>().text = "(东家)";
			break;
		case ESWN.south:
			JieSuanKuang["wanjia_fengwei"].GetComponent<TextMesh>().text = "(南家)";
			break;
		case ESWN.west:
			JieSuanKuang["wanjia_fengwei"].GetComponent<TextMesh>().text = "(西家)";
			break;
		case ESWN.north:
			JieSuanKuang["wanjia_fengwei"].GetComponent<TextMesh>().text = "(北家)";
			break;
		}

		//开启番型协程
		StartCoroutine(ShowFanXing(winDeskIndex, loseDeskindex, isZiMo));

		//把大胡提示销毁
		GameObject dahu = GameObject.Find("dahu");
		// ShowFanXing has already run up to its first wait, so the pattern lists are built before
		// the big-hand prompt is removed here.
		if (dahu != null)
		{
			Destroy(dahu);
		}
		// The hu prompts are cleared a second time after the panel is set up.
		DestoryHuPaiTiShi();
	}

	/// <summary>
	/// An entry with type 0 carries the total and is not shown as a pattern; the last such entry
	/// wins, and with none the total is 0. For example, fanXings [0,12,30] with fanShus [6,2,3]
	/// gives a total of 6 and shows 12 (two) and 30 (three).
	/// </summary>
	IEnumerator ShowFanXing(int winDeskIndex, int loseDeskindex, bool isZiMo)
	{
		List<int> tempFanXings = new List<int>();
		List<int> tempFanShus = new List<int>();
		int totalFanShu = 0;
		for (int i = 0; i < fanXings.Count; i++)
		{
			if (fanXings[i] == 0)
			{
				totalFanShu = fanShus[i];
			}
			else
			{
				tempFanXings.Add(fanXings[i]);

				tempFanShus.Add(fanShus[i]);
			}
		}
		//循环逐个展示并播放声音
		for (int i = 0; i < tempFanXings.Count; i++)
		{
			Common.Log("番型名称：" + (DZMJ_FanXing)tempFanXings[i]);
			Common.Log("番数：" + tempFanShus[i]);
			//判定番型名称，1-19为2台番，20-65为3台番，66-70为4台番，其余为5台番
			GameObject fanXingObj = null;
			// Types 1–19 use the two prefab, 20–65 three and 66–70 four; anything else, including
			// negative values, uses five.
			if (tempFanXings[i] >= 1 && tempFanXings[i] <= 19)
			{
				fanXingObj = FanxingPrefab["two"];//2台番型
			}
			else if (tempFanXings[i] >= 20 && tempFanXings[i] <= 65)
			{
				fanXingObj = FanxingPrefab["three"];//3台番型
			}
			else if (tempFanXings[i] >= 66 && tempFanXings[i] <= 70)
			{
				fanXingObj = FanxingPrefab["four"];//4台番型
			}
			else
			{
				fanXingObj = FanxingPrefab["five"];//5台番型
			}
			//计算下降坐标
			Vector3 vect = Vector3.zero;
			// Each pattern appears 0.5 seconds after the previous one.
			yield return new WaitForSeconds(0.5f);
			// Patterns fill columns of five at x 0, 7.5, 15 and 22.5, with y = 0.25 − 1.15 × row.
			// For example, i=7 lands at x 7.5, y −2.05, and from i=15 on every pattern goes into
			// the last column, moving further down.
			if (i <= 4)
			{
				vect.y = (0.25f - 1.15f * i);
				vect.x = 0;
			}
			else if (i >= 5 && i <= 9)
			{
				vect.y = 0.25f - 1.15f * (i - 5);
				vect.x = 7.5f;
			}
			else if (i >= 10 && i <= 14)
			{
				vect.y = 0.25f - 1.15f * (i - 10);
				vect.x = 15f;
			}
			else
			{
				vect.y = 0.25f - 1.15f * (i - 15);
				vect.x = 22.5f;
			}

			//每个番型要实例化出来的prefab
			GameObject fanxingObject = (GameObject)Instantiate(fanXingObj, vect, Quaternion.identity);
			// The same name is the Tempfanxings key; Dictionary.Add throws if that key is already
			// present.
			fanxingObject.name = "fan_" + tempFanXings[i];
			//查找此物体底下的番型图和番数图
			Transform[] trans = fanxingObject.GetComponentsInChildren<Transform>();
			foreach (Transform tran in trans)
			{
				if (tran.gameObject.name.Equals("dh_Font"))
				{
					//我们这里显示的应该为番型图片
					tran.gameObject.renderer.material.mainTexture = this.FanXingTexture["fan_" + tempFanXings[i]];
				}
				else if (tran.gameObject.name.Equals("dh_Xbeishu"))
				{
					tran.gameObject.renderer.material.mainTexture = this.FanShuTexture["fb_" + tempFanShus[i]];
				}
			}

			Common.Log("番型prefab:fan_" + tempFanXings[i] + "   fb_" + tempFanShus[i]);
			AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["zuihoufanxingtishi"]);
			Tempfanxings.Add(fanxingObject.name, fanxingObject);
		}
		// ShowFanXing ends only after the total has been shown.
		yield return StartCoroutine(ShowTotalFanShu(totalFanShu, winDeskIndex, loseDeskindex, isZiMo));
	}

	/// <summary>
	/// The total appears about 0.9 seconds after this starts, for example as "*6".
	/// ShowPlayerWinLost is started but not awaited.
	/// </summary>
	IEnumerator ShowTotalFanShu(int fanshu, int winDeskIndex, int loseDeskindex, bool isZiMo)
	{
		yield return new WaitForSeconds(0.5f);
		JieSuanKuang["count"].gameObject.active = true;
		yield return new WaitForSeconds(0.2f);
		JieSuanKuang["zongdianshu"].GetComponent<SpriteText>().Text = "*" + fanshu;
		yield return new WaitForSeconds(0.2f);
		StartCoroutine(ShowPlayerWinLost(winDeskIndex, loseDeskindex, isZiMo));
	}

}
