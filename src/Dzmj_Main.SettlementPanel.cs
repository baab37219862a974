/*
 * Runs the mahjong table's end-of-hand settlement screen and what follows it, as Unity coroutines
 * working on the JieSuanKuang, Button_LanPai and dicYiQuanSai object maps. ShowPlayerWinLost fills
 * a name, win-type, point and coin slot for each wind from endpointList and endwalletList, which
 * are indexed by desk index. It reveals these slots in timed stages, then hands off to
 * ContinueButton, which waits for the player to continue or leave. In one-round match mode
 * (GlobalClass.IsYiQuanSai) it skips the buttons and starts JiXuClearData after four seconds.
 * JiXuClearData empties the per-hand lists, tears the panel down through HidenJieSuanKuang and
 * sends ready; when FirstPlayer holds ranking data it moves on to ShowYiQuanSai, which fills four
 * rank rows for ShowPaiMing to reveal. JiXuClearData empties the lists the panel reads, and the
 * calls here start it only after ShowPlayerWinLost has finished reading them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Dzmj_Main : GameParent
{
    /// <summary>
    /// winindex and loseindex are desk indexes resolved through GetUserByDeskIndex, and loseindex
    /// is read only when isZiMo is false. The coroutine spends about 1.5 s in five 0.3 s waits
    /// before it chains to the next step.
    /// </summary>
    IEnumerator ShowPlayerWinLost(int winindex, int loseindex, bool isZiMo)
	{
		// The coin animation and its highlight start first, and the result rows follow after the
		// 0.3 s wait.
		JieSuanKuang["jiesuanjinbi"].gameObject.active = true;
		JieSuanKuang["jiesuan_yellowlight3"].gameObject.active = true;
		JieSuanKuang["jiesuanjinbi"].gameObject.animation.Play();

        yield return new WaitForSeconds(0.3f);
        JieSuanKuang["f_east"].gameObject.active = true;
        JieSuanKuang["f_north"].gameObject.active = true;
        JieSuanKuang["f_south"].gameObject.active = true;
        JieSuanKuang["f_west"].gameObject.active = true;
        JieSuanKuang["jiesuanxinxi"].gameObject.active = true; //结算信息
		// These slots are switched on here and switched off again further down, with no yield in
		// between. Within this frame they are only filled and never drawn, and the staged reveal
		// at the end turns them back on.
		JieSuanKuang["wanjia_East"].gameObject.active = true;
		JieSuanKuang["wanjia_South"].gameObject.active = true;
		JieSuanKuang["wanjia_West"].gameObject.active = true;
		JieSuanKuang["wanjia_North"].gameObject.active = true;
		JieSuanKuang["huStyleEast"].gameObject.active = true;
		JieSuanKuang["huStyleSouth"].gameObject.active = true;
		JieSuanKuang["huStyleWest"].gameObject.active = true;
		JieSuanKuang["huStyleNorth"].gameObject.active = true;
        JieSuanKuang["jy_East"].gameObject.active = true;
        JieSuanKuang["jy_South"].gameObject.active = true;
        JieSuanKuang["jy_West"].gameObject.active = true;
        JieSuanKuang["jy_North"].gameObject.active = true;
		JieSuanKuang["gold_East"].gameObject.active = true;
		JieSuanKuang["gold_South"].gameObject.active = true;
		JieSuanKuang["gold_West"].gameObject.active = true;  
		JieSuanKuang["gold_North"].gameObject.active = true; 

		// RGB values from 0–255 are divided into Unity's 0–1 range, giving blue (31, 211, 249) and
		// yellow (188, 158, 17). Yellow is the default for every name and win-type label, and blue
		// marks the winner.
		Color blue = new Color(31f / 255, 211f / 255, 249f / 255);
		Color yellow = new Color(188f / 255, 158f / 255, 17f / 255);

		JieSuanKuang["wanjia_East"].gameObject.renderer.material.color = yellow;
		JieSuanKuang["wanjia_South"].gameObject.renderer.material.color = yellow;
		JieSuanKuang["wanjia_West"].gameObject.renderer.material.color = yellow;
		JieSuanKuang["wanjia_North"].gameObject.renderer.material.color = yellow;
		JieSuanKuang["huStyleEast"].gameObject.renderer.material.color = yellow;
		JieSuanKuang["huStyleSouth"].gameObject.renderer.material.color = yellow;
		JieSuanKuang["huStyleWest"].gameObject.renderer.material.color = yellow;
		JieSuanKuang["huStyleNorth"].gameObject.renderer.material.color = yellow;

        // Emptying all four win-type labels first leaves blank any seat that neither won nor dealt
        // in, and it drops the text from the previous hand.
        JieSuanKuang["huStyleEast"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["huStyleSouth"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["huStyleWest"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["huStyleNorth"].GetComponent<TextMesh>().text = string.Empty;

        // The winner's own Eswn picks which wind-named slot gets the label, whatever seat that
        // player has relative to the local player.
        UserInfo winUser = GetUserByDeskIndex(winindex);

        // On a self-draw only the winner is labelled, so no seat receives the discarder label.
        if (isZiMo)
		{
            switch (winUser.Eswn)
			{
				case ESWN.east:
                    JieSuanKuang["huStyleEast"].GetComponent<TextMesh>().text = "自摸";
					JieSuanKuang["huStyleEast"].gameObject.renderer.material.color = blue;
					break;
				case ESWN.south:
                    JieSuanKuang["huStyleSouth"].GetComponent<TextMesh>().text = "自摸";
					JieSuanKuang["huStyleSouth"].gameObject.renderer.material.color = blue;
					break;
				case ESWN.west:
                    JieSuanKuang["huStyleWest"].GetComponent<TextMesh>().text = "自摸";
					JieSuanKuang["huStyleWest"].gameObject.renderer.material.color = blue;
					break;
				case ESWN.north:
                    JieSuanKuang["huStyleNorth"].GetComponent<TextMesh>().text = "自摸";
					JieSuanKuang["huStyleNorth"].gameObject.renderer.material.color = blue;
					break;
			}
		}
		else
		{
            switch (winUser.Eswn)
			{
				case ESWN.east:
                    JieSuanKuang["huStyleEast"].GetComponent<TextMesh>().text = "胡牌";
					JieSuanKuang["huStyleEast"].renderer.material.color = blue;
					break;
				case ESWN.south:
                    JieSuanKuang["huStyleSouth"].GetComponent<TextMesh>().text = "胡牌";
					JieSuanKuang["huStyleSouth"].renderer.material.color = blue;
					break;
				case ESWN.west:
                    JieSuanKuang["huStyleWest"].GetComponent<TextMesh>().text = "胡牌";
					JieSuanKuang["huStyleWest"].renderer.material.color = blue;
					break;
				case ESWN.north:
                    JieSuanKuang["huStyleNorth"].GetComponent<TextMesh>().text = "胡牌";
					JieSuanKuang["huStyleNorth"].renderer.material.color = blue;
					break;
			}

            // The discarder's label gets 点炮 but keeps the yellow set above, so only the winner's
            // win-type label is blue.
            UserInfo loseUser = GetUserByDeskIndex(loseindex);
            switch (loseUser.Eswn)
			{
				case ESWN.east:
                    JieSuanKuang["huStyleEast"].GetComponent<TextMesh>().text = "点炮";
					break;
				case ESWN.south:
                    JieSuanKuang["huStyleSouth"].GetComponent<TextMesh>().text = "点炮";
					break;
				case ESWN.west:
                    JieSuanKuang["huStyleWest"].GetComponent<TextMesh>().text = "点炮";
					break;
				case ESWN.north:
                    JieSuanKuang["huStyleNorth"].GetComponent<TextMesh>().text = "点炮";
					break;
			}
		}

        // The local player's wind fixes its own name slot, and the others follow going east →
        // south → west → north in the order right, opposite, left. For example, if the local
        // player is west, East shows the opposite player, South the left one, West the local
        // player and North the right one.
        switch ((ESWN)GlobalClass.CurrentPlayer.Eswn)
		{
			case ESWN.east:
                JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.NickName;
                JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = this.RightPlayer.NickName;
                JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = this.DmPlayer.NickName;
                JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = this.LeftPlayer.NickName;
				break;
			case ESWN.south:
                JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = this.LeftPlayer.NickName;
                JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.NickName;
                JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = this.RightPlayer.NickName;
                JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = this.DmPlayer.NickName;
				break;
			case ESWN.west:
                JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = this.DmPlayer.NickName;
                JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = this.LeftPlayer.NickName;
                JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.NickName;
                JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = this.RightPlayer.NickName;
				break;
			case ESWN.north:
                JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = this.RightPlayer.NickName;
                JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = this.DmPlayer.NickName;
                JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = this.LeftPlayer.NickName;
                JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.NickName;
				break;
		}

		

		// These hold the desk indexes, not coin amounts, of the players in each wind slot, and
		// they are used below to index endwalletList and endpointList.
		int gold_East = 0;
		int gold_South = 0;
		int gold_West = 0;
		int gold_North = 0;

		// getPlayerDirection(EastDeskIndex) tells which relative seat holds east, and the rest
		// follow in the same right, opposite, left order. For example, when east is the right-hand
		// player, gold_North takes the local player's desk index.
		switch (getPlayerDirection(EastDeskIndex))
		{
			case DeskDircetion.当前:
				gold_East = (int)GlobalClass.CurrentPlayer.DeskIndex;
				gold_South = (int)this.RightPlayer.DeskIndex;
				gold_West = (int)this.DmPlayer.DeskIndex;
				gold_North = (int)this.LeftPlayer.DeskIndex;
				break;
			case DeskDircetion.右边:
				gold_East = (int)this.RightPlayer.DeskIndex;
				gold_South = (int)this.DmPlayer.DeskIndex;
				gold_West = (int)this.LeftPlayer.DeskIndex;
				gold_North = (int)GlobalClass.CurrentPlayer.DeskIndex;
				break;
			case DeskDircetion.对面:
				gold_East = (int)this.DmPlayer.DeskIndex;
				gold_South = (int)this.LeftPlayer.DeskIndex;
				gold_West = (int)GlobalClass.CurrentPlayer.DeskIndex;
				gold_North = (int)this.RightPlayer.DeskIndex;
				break;
			case DeskDircetion.左边:
				gold_East = (int)this.LeftPlayer.DeskIndex;
				gold_South = (int)GlobalClass.CurrentPlayer.DeskIndex;
				gold_West = (int)this.RightPlayer.DeskIndex;
				gold_North = (int)this.DmPlayer.DeskIndex;
				break;
		}

        // In match mode, each player's coin change for this hand (endwalletList at their desk
        // index) is added to ChouMa before ShowPlayerInfo redraws the seats. Outside match mode,
        // ChouMa is not touched here.
        if (GlobalClass.IsYiQuanSai) //一圈赛
        {
            GlobalClass.CurrentPlayer.ChouMa += endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex]; //赢钱
            this.RightPlayer.ChouMa += endwalletList[(int)this.RightPlayer.DeskIndex];
            this.DmPlayer.ChouMa += endwalletList[(int)this.DmPlayer.DeskIndex];
            this.LeftPlayer.ChouMa += endwalletList[(int)this.LeftPlayer.DeskIndex];
        }
        ShowPlayerInfo(GlobalClass.CurrentPlayer);
        ShowPlayerInfo(this.RightPlayer);
        ShowPlayerInfo(this.DmPlayer);
        ShowPlayerInfo(this.LeftPlayer);

        // "N0" prints the coin change with group separators and no decimals, so 12500 becomes
        // "12,500" under an en-US culture; the points below are printed as plain numbers.
        JieSuanKuang["gold_East"].GetComponent<SpriteText>().Text = endwalletList[gold_East].ToString("N0");
        JieSuanKuang["gold_South"].GetComponent<SpriteText>().Text = endwalletList[gold_South].ToString("N0");
        JieSuanKuang["gold_West"].GetComponent<SpriteText>().Text = endwalletList[gold_West].ToString("N0");
        JieSuanKuang["gold_North"].GetComponent<SpriteText>().Text = endwalletList[gold_North].ToString("N0");
        JieSuanKuang["jy_East"].GetComponent<SpriteText>().Text = endpointList[gold_East].ToString();
        JieSuanKuang["jy_South"].GetComponent<SpriteText>().Text = endpointList[gold_South].ToString();
        JieSuanKuang["jy_West"].GetComponent<SpriteText>().Text = endpointList[gold_West].ToString();
        JieSuanKuang["jy_North"].GetComponent<SpriteText>().Text = endpointList[gold_North].ToString();


		// The winner's name slot turns blue to match its win-type label; both colours are set
		// through MeshRenderer.
		switch ((ESWN)winUser.Eswn)
		{
			case ESWN.east:
				JieSuanKuang["wanjia_East"].GetComponent<MeshRenderer>().material.color = blue;
				JieSuanKuang["huStyleEast"].GetComponent<MeshRenderer>().material.color = blue;
				break;
			case ESWN.south:
				JieSuanKuang["wanjia_South"].GetComponent<MeshRenderer>().material.color = blue;
				JieSuanKuang["huStyleSouth"].GetComponent<MeshRenderer>().material.color = blue;
				break;
			case ESWN.west:
				JieSuanKuang["wanjia_West"].GetComponent<MeshRenderer>().material.color = blue;
				JieSuanKuang["huStyleWest"].GetComponent<MeshRenderer>().material.color = blue;
				break;
			case ESWN.north:
				JieSuanKuang["wanjia_North"].GetComponent<MeshRenderer>().material.color = blue;
				JieSuanKuang["huStyleNorth"].GetComponent<MeshRenderer>().material.color = blue;
				break;
		}
		// All rows are hidden so the four waits below can bring them back one group at a time:
		// names, then win types, then points, then coins, 0.3 s apart.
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

        // Match mode has no continue or leave buttons, and the table is cleared automatically four
        // seconds after the coins appear. In other modes the buttons appear after 1 s.
        if (GlobalClass.IsYiQuanSai)
        {
            StartCoroutine(JiXuClearData(4));
        }
        else
        {
            StartCoroutine(ContinueButton(1f));
        }
	}

    /// <summary>
    /// After waiting secondes, this puts the table into Waiting, applies queued departures, and
    /// shows the continue and exit buttons. Queued arrivals are applied one second after the
    /// buttons appear.
    /// </summary>
    IEnumerator ContinueButton(float secondes)
	{
		yield return new WaitForSeconds(secondes);
        gameStatus = GameStatus.Waiting;

        //处理用户离开
        foreach (object tmpLeave in UserLeaveList)
        {
            UserLeaveHelp(tmpLeave);
        }

        // The buttons are switched on first, and then each one gets its click action through
        // Common.SetButtonEnable.
        Button_LanPai["jixu_button"].active = true;
        Button_LanPai["tuichu_button"].active = true;

        // Continue restarts the timer, calls NoMoneyQuitRoom with the room name, and then runs
        // JiXuClearData with no delay, which resets the table and sends ready.
        Common.SetButtonEnable(Button_LanPai["jixu_button"], new ButtonAction.BtnEvents(() =>
        {
            EnableTimer();
            NoMoneyQuitRoom("DzmjRoom");
            StartCoroutine(JiXuClearData(0));
        }), true);

        // A window wider than 1024 pixels is first set to 1024×768 windowed, and ChangeRightPos
        // runs after the change. Then NoMoneyQuitRoom runs and the leave request is sent.
        Common.SetButtonEnable(Button_LanPai["tuichu_button"], new ButtonAction.BtnEvents(() =>
        {
            if (Screen.width > 1024)
            {
                Screen.SetResolution(1024, 768, false);
                StartCoroutine(ChangeRightPos());
            }
            NoMoneyQuitRoom("DzmjRoom");
            SendUserLeave();
        }), true);


		SetTimeOutTimer(false);
        yield return new WaitForSeconds(1f);
        //处理用户进入
        foreach (object tmpEnter in UserEnterList)
        {
            UserEnterHelp(tmpEnter);
        }
        // Clearing after the loop, not inside it, avoids changing the collection while foreach
        // walks it, and it stops the same arrivals from being applied again after a later hand.
        UserEnterList.Clear();
	}

    /// <summary>
    /// After the delay this resets the table for the next hand. Because it empties endpointList and
    /// endwalletList, any display that reads them has to finish before this runs.
    /// </summary>
    IEnumerator JiXuClearData(float seconds)
	{
        yield return new WaitForSeconds(seconds);
        fanXings.Clear();
        fanShus.Clear();
        minggang.Clear();
        angang.Clear();     
        endpointList.Clear();
        endwalletList.Clear();
        // Tempfanxings' objects are destroyed before the map is cleared; clearing it first would
        // leave them in the scene with no reference kept here.
        foreach (UnityEngine.GameObject go in Tempfanxings.Values)
        {
            UnityEngine.Object.Destroy(go);
        }
        Tempfanxings.Clear();
		// The panel is reset through HidenJieSuanKuang before SendReady. After that, user info is
		// shown again and the background clip restarts on loop.
		ClearData();
		HidenJieSuanKuang();
		SendReady();
        DZMJ_UIwindows.ShowUserInfo = true;
		BGMusicObject.audio.clip = BGClip["background"];
		BGMusicObject.audio.loop = true;
		BGMusicObject.audio.Play();
        // In match mode, a non-null FirstPlayer selects the ranking screen; when it is null, the
        // four lights_ objects are switched on instead.
        if (GlobalClass.IsYiQuanSai && FirstPlayer != null)
        {
            ShowYiQuanSai();
        }
        else if (GlobalClass.IsYiQuanSai)
        {
            PlayerLights["lights_0"].active = true;
            PlayerLights["lights_1"].active = true;
            PlayerLights["lights_2"].active = true;
            PlayerLights["lights_3"].active = true;
        }
    }

	/// <summary>
	/// This empties the settlement texts, destroys the numbered fan rows, and passes both
	/// JieSuanKuang and Button_LanPai to SetObjectFalse. It then turns on the dimming overlay and
	/// restarts its animation.
	/// </summary>
	void HidenJieSuanKuang()
	{
		JieSuanKuang["zongdianshu"].GetComponent<SpriteText>().Text = string.Empty;
		JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = string.Empty;
		JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = string.Empty;
		JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = string.Empty;
		JieSuanKuang["wanjia_self01"].GetComponent<TextMesh>().text = string.Empty;
		JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = string.Empty;
		JieSuanKuang["gold_West"].GetComponent<SpriteText>().Text = string.Empty;
		JieSuanKuang["gold_South"].GetComponent<SpriteText>().Text = string.Empty;
		JieSuanKuang["gold_North"].GetComponent<SpriteText>().Text = string.Empty;
		JieSuanKuang["gold_East"].GetComponent<SpriteText>().Text = string.Empty;

        // Fan rows come in pairs, fanxing_n and fanshu_n, numbered from 1. The loop stops at the
        // first missing fanxing_n and handles at most 80 pairs, so rows must be numbered without
        // gaps to all be removed. Every fanxing_n needs a matching fanshu_n, or the indexer
        // throws.
        for (int a = 1; a < 81; a++)
        {
            if (!JieSuanKuang.ContainsKey("fanxing_" + a))
            {
                break;
            }
            // The object is destroyed before its key is removed, so the next hand can add rows
            // under the same names.
            UnityEngine.Object.Destroy(JieSuanKuang["fanxing_" + a]); 
            JieSuanKuang.Remove("fanxing_" + a);
            UnityEngine.Object.Destroy(JieSuanKuang["fanshu_" + a]); 
            JieSuanKuang.Remove("fanshu_" + a);
        }
		SetObjectFalse(JieSuanKuang);
		SetObjectFalse(Button_LanPai);
		DestroyMj(HuPaiList);
		HuPaiList.Clear();
        // The overlay is switched on after the SetObjectFalse calls and set to black at alpha
        // 0.6509 (about 166/255). gradient_brighten then plays, and Zimobright is reset between
        // those two steps.
        JieSuanKuang["pingmuzhezhao"].gameObject.active = true;
		Zimobright = false;
        JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0f, 0f, 0f, 0.6509f);
        JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_brighten");
	}

    /// <summary>
    /// This hides the seat info, turns on every object in dicYiQuanSai, and then fills the four
    /// rank rows and hides their parts so ShowPaiMing can reveal them. Objects in dicYiQuanSai
    /// outside those rows stay visible.
    /// </summary>
    void ShowYiQuanSai()
    {
        for (int i = 0; i <= 3; i++)
        {
            ShowOrHideInfo(i, false);
        }
        this.YiquanInfoObject.SetActiveRecursively(false);
        foreach (GameObject itemObj in PlayerInfoObject.Values)
        {
            itemObj.active = false;
        }
        foreach (GameObject itemObj in dicYiQuanSai.Values)
        {
            itemObj.gameObject.active = true;
        }
        dicYiQuanSai["first_level"].active = false;
        dicYiQuanSai["first_head"].active = false;
        // In each rank array, element 6 is the desk index that is looked up, and elements 1–4 fill
        // the chouma, gold, exp and jiangquan slots. ExpLevel_Textures needs a "level" + n key for
        // every level Common.GetExperienceLevel can return.
        var firstUser = GetUserByDeskIndex(FirstPlayer[6]);
        int firstuser_ExpLevel = Common.GetExperienceLevel(20000400, firstUser.Experience);
        dicYiQuanSai["first_level"].renderer.material.mainTexture = ExpLevel_Textures["level" + firstuser_ExpLevel];
        dicYiQuanSai["first_name"].GetComponent<TextMesh>().text = firstUser.NickName;
        dicYiQuanSai["first_name"].active = false;
        // Chouma and gold are printed with "N0" group separators, while exp and jiangquan are
        // printed as plain numbers.
        dicYiQuanSai["first_chouma"].GetComponent<SpriteText>().Text = FirstPlayer[1].ToString("N0");
        dicYiQuanSai["first_chouma"].active = false;
        dicYiQuanSai["first_gold"].GetComponent<SpriteText>().Text = FirstPlayer[2].ToString("N0");
        dicYiQuanSai["first_gold"].active = false;
        dicYiQuanSai["first_exp"].GetComponent<SpriteText>().Text = FirstPlayer[3].ToString();
        dicYiQuanSai["first_exp"].active = false;
        dicYiQuanSai["first_jiangquan"].GetComponent<SpriteText>().Text = FirstPlayer[4].ToString();
        dicYiQuanSai["first_jiangquan"].active = false;

        dicYiQuanSai["second_head"].active = false;
        dicYiQuanSai["second_level"].active = false;
        // The second, third and fourth rows repeat the steps of the first row, using SecondPlayer,
        // ThirdPlayer and ForthPlayer in the same element layout.
        var secondUser = GetUserByDeskIndex(SecondPlayer[6]);
        int secondUser_ExpLevel = Common.GetExperienceLevel(20000400, secondUser.Experience);
        dicYiQuanSai["second_level"].renderer.material.mainTexture = ExpLevel_Textures["level" + secondUser_ExpLevel];
        dicYiQuanSai["second_name"].GetComponent<TextMesh>().text = secondUser.NickName;
        dicYiQuanSai["second_name"].active = false;
        dicYiQuanSai["second_chouma"].GetComponent<SpriteText>().Text = SecondPlayer[1].ToString("N0");
        dicYiQuanSai["second_chouma"].active = false;
        dicYiQuanSai["second_gold"].GetComponent<SpriteText>().Text = SecondPlayer[2].ToString("N0");
        dicYiQuanSai["second_gold"].active = false;
        dicYiQuanSai["second_exp"].GetComponent<SpriteText>().Text = SecondPlayer[3].ToString();
        dicYiQuanSai["second_exp"].active = false;
        dicYiQuanSai["second_jiangquan"].GetComponent<SpriteText>().Text = SecondPlayer[4].ToString();
        dicYiQuanSai["second_jiangquan"].active = false;

        dicYiQuanSai["third_head"].active = false;
        dicYiQuanSai["third_level"].active = false;
        var thirdUser = GetUserByDeskIndex(ThirdPlayer[6]);
        int thirdUser_ExpLevel = Common.GetExperienceLevel(20000400, thirdUser.Experience);
        dicYiQuanSai["third_level"].renderer.material.mainTexture = ExpLevel_Textures["level" + thirdUser_ExpLevel];
        dicYiQuanSai["third_name"].GetComponent<TextMesh>().text = thirdUser.NickName;
        dicYiQuanSai["third_name"].active = false;
        dicYiQuanSai["third_chouma"].GetComponent<SpriteText>().Text = ThirdPlayer[1].ToString("N0");
        dicYiQuanSai["third_chouma"].active = false;
        dicYiQuanSai["third_gold"].GetComponent<SpriteText>().Text = ThirdPlayer[2].ToString("N0");
        dicYiQuanSai["third_gold"].active = false;
        dicYiQuanSai["third_exp"].GetComponent<SpriteText>().Text = ThirdPlayer[3].ToString();
        dicYiQuanSai["third_exp"].active = false;
        dicYiQuanSai["third_jiangquan"].GetComponent<SpriteText>().Text = ThirdPlayer[4].ToString();
        dicYiQuanSai["third_jiangquan"].active = false;

        dicYiQuanSai["fourth_head"].active = false;
        dicYiQuanSai["fourth_level"].active = false;
        var fourthUser = GetUserByDeskIndex(ForthPlayer[6]);
        int fourthUser_ExpLevel = Common.GetExperienceLevel(20000400, fourthUser.Experience);
        dicYiQuanSai["fourth_level"].renderer.material.mainTexture = ExpLevel_Textures["level" + fourthUser_ExpLevel];
        dicYiQuanSai["fourth_name"].GetComponent<TextMesh>().text = fourthUser.NickName;
        dicYiQuanSai["fourth_name"].active = false;
        dicYiQuanSai["fourth_chouma"].GetComponent<SpriteText>().Text = ForthPlayer[1].ToString("N0");
        dicYiQuanSai["fourth_chouma"].active = false;
        dicYiQuanSai["fourth_gold"].GetComponent<SpriteText>().Text = ForthPlayer[2].ToString("N0");
        dicYiQuanSai["fourth_gold"].active = false;
        dicYiQuanSai["fourth_exp"].GetComponent<SpriteText>().Text = ForthPlayer[3].ToString();
        dicYiQuanSai["fourth_exp"].active = false;
        dicYiQuanSai["fourth_jiangquan"].GetComponent<SpriteText>().Text = ForthPlayer[4].ToString();
        dicYiQuanSai["fourth_jiangquan"].active = false;

        // The reveal runs as a coroutine, so gameStatus becomes Waiting at once, before any row is
        // visible.
        StartCoroutine(ShowPaiMing(dicYiQuanSai));

        gameStatus = GameStatus.Waiting;
    }


    /// <summary>
    /// After spawning the particle effect, this reveals the rows from fourth to first with growing
    /// gaps of 0.5, 0.8, 1.1 and 1.4 s. The rows appear at 0.5, 1.3, 2.4 and 3.8 s, and the exit
    /// button follows at 5.8 s.
    /// </summary>
    IEnumerator ShowPaiMing(Dictionary<string, GameObject> dicYiQuanSai)
    {
        Instantiate(YiquanParticleSystem);
        yield return new WaitForSeconds(0.5f);
        dicYiQuanSai["fourth_head"].active = true;
        dicYiQuanSai["fourth_level"].active = true;
        dicYiQuanSai["fourth_name"].active = true;
        dicYiQuanSai["fourth_chouma"].active = true;
        dicYiQuanSai["fourth_gold"].active = true;
        dicYiQuanSai["fourth_exp"].active = true;
        dicYiQuanSai["fourth_jiangquan"].active = true;

        yield return new WaitForSeconds(0.8f);
        dicYiQuanSai["third_head"].active = true;
        dicYiQuanSai["third_level"].active = true;
        dicYiQuanSai["third_name"].active = true;
        dicYiQuanSai["third_chouma"].active = true;
        dicYiQuanSai["third_gold"].active = true;
        dicYiQuanSai["third_exp"].active = true;
        dicYiQuanSai["third_jiangquan"].active = true;

        yield return new WaitForSeconds(1.1f);
        dicYiQuanSai["second_head"].active = true;
        dicYiQuanSai["second_level"].active = true;
        dicYiQuanSai["second_name"].active = true;
        dicYiQuanSai["second_chouma"].active = true;
        dicYiQuanSai["second_gold"].active = true;
        dicYiQuanSai["second_exp"].active = true;
        dicYiQuanSai["second_jiangquan"].active = true;

        yield return new WaitForSeconds(1.4f);
        dicYiQuanSai["first_head"].active = true;
        dicYiQuanSai["first_level"].active = true;
        dicYiQuanSai["first_name"].active = true;
        dicYiQuanSai["first_chouma"].active = true;
        dicYiQuanSai["first_gold"].active = true;
        dicYiQuanSai["first_exp"].active = true;
        dicYiQuanSai["first_jiangquan"].active = true;

        yield return new WaitForSeconds(2);
        Button_LanPai["yiquantuichu_button"].active = true;

        // On click, the ButtonAction component is removed from the button and the match flag is
        // cleared, so a later ShowPlayerWinLost takes the ContinueButton path. Any window width
        // other than exactly 1024 is set to 1024×768 before ProcessQuit goes to "Hall".
        Common.SetButtonEnable(Button_LanPai["yiquantuichu_button"], new ButtonAction.BtnEvents(() =>
        {
            GameObject.Destroy(Button_LanPai["yiquantuichu_button"].GetComponent<ButtonAction>());
            GlobalClass.IsYiQuanSai = false;
            if (Screen.width != 1024)
            {
                Screen.SetResolution(1024, 768, false);
                StartCoroutine(ChangeRightPos());
            }
            ProcessQuit(ref ShowExitDiag, "Hall", false);
        }), true);

    }
}
