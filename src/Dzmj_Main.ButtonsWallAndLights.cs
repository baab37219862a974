/*
 * Partial piece of the Dzmj_Main game controller that drives on-screen feedback during a four-seat
 * game. It shows and hides buttons and prompts, removes one object at a time from the DicPaiQaing
 * lists while updating a two-digit counter, and converts absolute seat numbers into directions
 * relative to the local player. getPlayerDirection is the shared step that most other methods call
 * to pick which "lights_N", "player_N" or prompt object to touch. Colour handling is split so that
 * ChangeLightColor marks one active seat and RecoverColor dims the rest. The remaining methods
 * apply the seat winds, hand models, the big-win effect, and saved audio and quality settings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.Collections;
using System.Linq;

/// <summary>
/// 主程序
/// </summary>
public partial class Dzmj_Main : GameParent
{
	/// <summary>

	/// 界面上按钮的显示
	/// <param name='buttonName1'>按钮1</param>
	/// <param name='buttonName2'>按钮2</param>
	/// <param name='enable'>是否</param>
	/// <param name='seconds'>隐藏时间</param>
	/// </summary>
	private IEnumerator SetButton(string buttonName1, string buttonName2, string buttonName3, bool enable, float seconds)
	{
		// Waits first, then hands the first two buttons to the two-button coroutine overload with
		// zero delay. The third button is shown only when enable is true and the game is not in
		// Ending, so a late call made after the game ends always hides it.
		yield return new WaitForSeconds(seconds);
		StartCoroutine(SetButton(buttonName1, buttonName2, enable, 0));
        if (enable && this.gameStatus != GameStatus.Ending)
        {
            Button_LanPai[buttonName3].active = true;
        }
        else
        {
            Button_LanPai[buttonName3].active = false;
        }
		
	}
	/// <summary>
	/// 界面上按钮的显示
	/// <param name='buttonName1'>按钮1</param>
	/// <param name='buttonName2'>按钮2</param>
	/// <param name='enable'>是否</param>
	/// <param name='seconds'>隐藏时间</param>
	/// </summary>
	private void SetButton(string buttonName1, string buttonName2, string buttonName3, bool enable)
	{
		// Zero-delay shortcut that routes the three-button case through the coroutine.
		StartCoroutine(SetButton(buttonName1, buttonName2, buttonName3, enable, 0));
	}
    /// <summary>
    /// 界面上按钮的显示
    /// <param name='buttonName1'>按钮1</param>
    /// <param name='buttonName2'>按钮2</param>
    /// <param name='enable'>是否</param>
    /// <param name='seconds'>隐藏时间</param>
    /// </summary>
	private void SetButton(string buttonName1, string buttonName2, bool enable)
	{
		// Two-button shortcut that starts the two-button coroutine overload with no delay.
		StartCoroutine(SetButton(buttonName1, buttonName2, enable, 0));
	}

	/// <summary>
	/// 牌墙计数器
	/// </summary>
	private void ReducePaiQiangByOne()
	{
		// The counter display is decremented before any object is chosen, so it drops even when no
		// list has an object left to remove.
		PaiQiangJiShuQi();
		
		List<GameObject> ReducePaiqiang = null;
		if (DicPaiQaing[PaiQiangIndex].Count > 0)
		{
			ReducePaiqiang = DicPaiQaing[PaiQiangIndex];
		}
		else
		{
			
			// If the current list is empty, PaiQiangIndex moves back one step and wraps from 0 to
			// 3. Only one step is tried: if that list is also empty, the Count check below skips
			// removal, but the index stays on the new value.
			if (PaiQiangIndex == 0)
			{
				ReducePaiqiang = DicPaiQaing[3];
				PaiQiangIndex = 3;
			}
			else
			{
				PaiQiangIndex = PaiQiangIndex - 1;
				ReducePaiqiang = DicPaiQaing[PaiQiangIndex];
			}
			
		}

		// The front element is removed (index 0), whereas ReducePaiQiangByOneBuPai takes from the
		// back, so the two methods consume a list from opposite ends.
		if (ReducePaiqiang.Count > 0)
		{
			StartCoroutine(DestoryPaiQiang(ReducePaiqiang[0], ReducePaiqiang, 0.2f));
		}
	}
	
	/// <summary>
	/// 牌墙计数器
	/// </summary>
	private IEnumerator DestoryPaiQiang(GameObject signMj, List<GameObject> ReducePaiqiang, float secondes)
	{
		// Adds an Animation component if one is missing so that the clip can be attached. The
		// object is then destroyed and removed from its list only after the delay, which lets the
		// "destory" clip play first.
		if (signMj.GetComponent<Animation>() == null)
		{
			signMj.AddComponent<Animation>();
		}
		signMj.animation.AddClip(DestoryClip, "destory");
		signMj.animation.Play("destory");
		
		
		
		yield return new WaitForSeconds(secondes);

		Destroy(signMj);
		ReducePaiqiang.Remove(signMj);

	}
	
	/// <summary>
	/// 补牌 牌墙计数器
	/// </summary>
	private void ReducePaiQiangByOneBuPai()
	{
		PaiQiangJiShuQi();
		
		List<GameObject> ReducePaiqiang = null;
		// Uses Direction rather than PaiQiangIndex, and on an empty list steps forward with a wrap
		// from 3 to 0, which is the opposite direction to ReducePaiQiangByOne.
		if (DicPaiQaing[Direction].Count > 0)
		{
			ReducePaiqiang = DicPaiQaing[Direction];
		}
		else
		{
			
			if (Direction == 3)
			{
				ReducePaiqiang = DicPaiQaing[0];
				Direction = 0;
			}
			else
			{
				Direction = Direction + 1;
				ReducePaiqiang = DicPaiQaing[Direction];
			}


		}
		// The GangNum parity picks which back element is taken. For example, with Count 5 an odd
		// GangNum removes index 3 and an even one removes index 4. With Count 1, Math.Max clamps
		// the odd case to index 0.
		if (GangNum % 2 == 1)
		{
			if (ReducePaiqiang.Count > 0)
			{
                StartCoroutine(DestoryPaiQiang(ReducePaiqiang[Math.Max(ReducePaiqiang.Count - 2, 0)], ReducePaiqiang, 0.2f));
			}
		}
		else
		{
			if (ReducePaiqiang.Count > 0)
			{
                StartCoroutine(DestoryPaiQiang(ReducePaiqiang[ReducePaiqiang.Count - 1], ReducePaiqiang, 0.2f));
			}
		}
		
	}
	
	/// <summary>
	/// 获取玩家方向
	/// <returns>The player direction.</returns>
	/// <param name="playIndex">Play index.</param>
	/// </summary>
	private DeskDircetion getPlayerDirection(int playIndex)
	{
        
		// Resolves the local player's own seat lazily: while DeskIndex is still Init, it is copied
		// from the matching UserID in the desk's user list, skipping null slots. Every later call
		// reuses the stored seat.
		if (GlobalClass.CurrentPlayer.DeskIndex == DeskPosition.Init)
		{	
			foreach (UserInfo user in GlobalClass.CurrenDeskInfo.UserList)
			{
				if (user == null){
					continue;
				}
				if (user.UserID == GlobalClass.CurrentPlayer.UserID)
				{
					GlobalClass.CurrentPlayer.DeskIndex = user.DeskIndex;
				}
			}
		}
        
		if ((int)GlobalClass.CurrentPlayer.DeskIndex == playIndex)
		{
            
			return DeskDircetion.当前;
		} 
		else
		{
            
            
			// The relative direction is the clockwise offset (playIndex − own seat) mod 4, where 1
			// → 右边, 2 → 对面, 3 → 左边. For example, own seat 2 and playIndex 0 give an offset of 2,
			// so the result is 对面. Any playIndex outside 0–3 falls through the breaks to the final
			// return of 当前.
			switch ((int)GlobalClass.CurrentPlayer.DeskIndex)
			{
			    case 0:
				{
					if (playIndex == 1)
					{
						return DeskDircetion.右边;
					}
					else if (playIndex == 2)
					{
						return DeskDircetion.对面;
					}
					else if (playIndex == 3)
					{
						return DeskDircetion.左边;
					}
					else
					{
						break;
					}
				}

				case 1:
				{

					if (playIndex == 2)
					{
						return DeskDircetion.右边;
					}
					else if (playIndex == 3)
					{
						return DeskDircetion.对面;
					}
					else if (playIndex == 0)
					{
						return DeskDircetion.左边;
					}
					else
					{
						break;
					}
				}

				case 2:
				{

					if (playIndex == 3)
					{
						return DeskDircetion.右边;
					}
					else if (playIndex == 0)
					{
						return DeskDircetion.对面;
					}
					else if (playIndex == 1)
					{
						return DeskDircetion.左边;
					}
					else
					{
						break;
					}
				}
				case 3:
				{
					if (playIndex == 0)
					{
						return DeskDircetion.右边;
					}
					else if (playIndex == 1)
					{
						return DeskDircetion.对面;
					}
					else if (playIndex == 2)
					{
						return DeskDircetion.左边;
					}
					else
					{
						break;
					}
				}
			    default:
                {
			        break;
                }
			}
		}
		return DeskDircetion.当前;
	}

	/// <summary>
	/// 牌墙计数器数字调整
	/// </summary>
    private void PaiQiangJiShuQi()
    {
        // The count is decremented before the check, so once it is negative every later call keeps
        // decreasing it and leaves the two digit textures as they were.
        PaiQiangNum--;
        if (PaiQiangNum< 0)
        {
            return;
        }
        // Builds the digit textures from the decimal string. For example, 7 gives ShiWei
        // jishuqi[0] and GeWei jishuqi[7], while 23 gives jishuqi[2] and jishuqi[3]. Only the
        // first two characters are read, so 100 would show as 10.
        string num = PaiQiangNum.ToString();
        int ge ;
        if (num.Length < 2)
        {
            ge = int.Parse(num[0].ToString());
            ShiWei.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", jishuqi[0]);
            GeWei.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", jishuqi[ge]);
        }
        else
        {
            ge  = int.Parse(num[1].ToString());
            int shi = int.Parse(num[0].ToString());
            ShiWei.GetComponent<MeshRenderer>().material.SetTexture("_MainTex",  jishuqi[shi]);
            GeWei.GetComponent<MeshRenderer>().material.SetTexture("_MainTex",  jishuqi[ge]);
        }
    }
	
	/// <summary>
	/// 有玩家加入亮灯相应颜色
	/// </summary>
	/// <param name="deskIndex">Desk index.</param>
    private void LightColor(int deskIndex,bool isReady)
    {
        // The light is switched on only for a ready player, but the info panel is always shown.
        // RecoverColor with isRecover false then applies the full-brightness seat colour.
        DeskDircetion direction  = getPlayerDirection(deskIndex);
        
        if (isReady)
        {
            PlayerLights["lights_" + (int)direction].active = true;
        }
        
        PlayerInfo["player_" + (int)direction].active = true;
        RecoverColor(deskIndex,direction,isReady);
    }
	
	/// <summary>
	/// 变色
	/// </summary>
	/// <param name="deskIndex">Desk index.</param>
	/// <param name="direction">Direction.</param>
    private IEnumerator ChangeLightColor(int deskIndex,DeskDircetion direction,float seconds)
    {
		yield return new WaitForSeconds(seconds);

        // Clears the flashing Animation from the previous discarder's panel, then dims all other
        // seats before highlighting this one. Doing the steps in this order leaves only one panel
        // flashing.
        var lastDirection = getPlayerDirection(LastOutPlayerDeskIndex);
        
		if(PlayerInfo["player_" + (int)lastDirection].GetComponent<Animation>() != null)
		{
			Destroy(PlayerInfo["player_" + (int)lastDirection].GetComponent<Animation>());
		}
		
        RecoverColor(direction);
		
		// The Animation component has to exist before AddClip and Play are called through the
		// animation property below.
		if (PlayerInfo["player_" + (int)direction].GetComponent<Animation>() == null)
		{
			PlayerInfo["player_" + (int)direction].AddComponent<Animation>();
		}
		// The colour and clip are keyed by the absolute deskIndex, not by the relative direction,
		// so a seat keeps the same colour whichever seat the local player sits in. For example,
		// deskIndex 2 is set to (0, 90/255, 1) with the Blue clip. Indexes outside 0–3 get no
		// colour and no clip.
		switch( deskIndex)
		{
			case 0:
			
			PlayerLights["lights_" + (int)direction].GetComponent<MeshRenderer>().material.color = new Color(1, 0, 0);
			PlayerInfo["player_" + (int)direction].animation.AddClip(ShanShuoClips[0], "RedShanShuo");
			PlayerInfo["player_" + (int)direction].animation.Play("RedShanShuo");
			break;
			case 1:
			
			PlayerLights["lights_" + (int)direction].GetComponent<MeshRenderer>().material.color = new Color(1, 1, 0);
			PlayerInfo["player_" + (int)direction].animation.AddClip(ShanShuoClips[1], "YellowShanShuo");
			PlayerInfo["player_" + (int)direction].animation.Play("YellowShanShuo");
			break;
			
			case 2:
			
			PlayerLights["lights_" + (int)direction].GetComponent<MeshRenderer>().material.color = new Color(0, 90.0f/255.0f, 1);
			PlayerInfo["player_" + (int)direction].animation.AddClip(ShanShuoClips[2], "BlueShanShuo");
			PlayerInfo["player_" + (int)direction].animation.Play("BlueShanShuo");
			break;
			case 3:
			
			PlayerLights["lights_" + (int)direction].GetComponent<MeshRenderer>().material.color = new Color(0, 1, 0);
			PlayerInfo["player_" + (int)direction].animation.AddClip(ShanShuoClips[3], "GreenShanShuo");
			PlayerInfo["player_" + (int)direction].animation.Play("GreenShanShuo");
			break;
		}

    }

	private void ChangeLightColor(int deskIndex,DeskDircetion direction)
	{
		// Zero-delay wrapper around the coroutine version.
		StartCoroutine(ChangeLightColor(deskIndex, direction, 0f));
	}
	
	/// <summary>
	/// 恢复准备颜色
	/// </summary>
	private void RecoverColor(int deskIndex,DeskDircetion direction,bool isReady)
	{
		// Sets the full (non-dimmed) colour, because isRecover is false.
		RecoverColor(deskIndex,direction,isReady,false);
	}
	
	/// <summary>
	/// 恢复其他玩家颜色使用
	/// </summary>
	/// <param name="direction">Direction.</param>
	private void RecoverColor(DeskDircetion direction)
	{
		// Visits all four seats and skips the one whose relative direction equals the given one.
		// Each other seat is forced to isReady true with isRecover true, so its light is set to
		// the dimmed colour even if that player never readied.
		for (int i = 0; i < 4;i++)
		{
			var dir = getPlayerDirection(i);
			if (dir == direction)
			{
				continue;
			}
			
			RecoverColor(i,dir,true,true);
		}
	}
	
	/// <summary>
	/// 恢复颜色
	/// </summary>
	/// <param name="deskIndex">Desk index.</param>
	/// <param name="direction">Direction.</param>
	/// <param name="isRecover">If set to <c>true</c> is recover.</param>
	private void RecoverColor(int deskIndex,DeskDircetion direction,bool isReady,bool isRecover)
	{
		// isReady decides whether the light colour changes at all, and isRecover picks between the
		// dim and the full shade of the seat colour. The panel's GUITexture tint is always set
		// with alpha 0.5, and a deskIndex outside 0–3 changes nothing.
		switch( deskIndex)
		{
			case 0:
			if(isReady)
			{
				if (isRecover)
				{
					PlayerLights["lights_" + (int)direction].GetComponent<MeshRenderer>().material.color = new Color(64.0f/255.0f, 7.0f/255.0f, 7.0f/255.0f);
				}
				else{
					PlayerLights["lights_" + (int)direction].GetComponent<MeshRenderer>().material.color = new Color(1, 0, 0);
				}
			}
			PlayerInfo["player_" + (int)direction].GetComponent<GUITexture>().color = new Color(0.5f, 0, 0,0.50f);
			break;
			case 1:
			if (isReady)
			{
				if (isRecover)
				{
					PlayerLights["lights_" + (int)direction].GetComponent<MeshRenderer>().material.color = new Color(80.0f/255.0f, 80.0f/255.0f, 0);
				}
				else{
					PlayerLights["lights_" + (int)direction].GetComponent<MeshRenderer>().material.color = new Color(1, 1, 0);
				}
			}
			PlayerInfo["player_" + (int)direction].GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0,0.50f);
			break;
			
			case 2:
			if(isReady)
			{
				if (isRecover)
				{
					PlayerLights["lights_" + (int)direction].GetComponent<MeshRenderer>().material.color = new Color(0, 25.0f/255.0f, 88.0f/255.0f);
				}
				else{
					PlayerLights["lights_" + (int)direction].GetComponent<MeshRenderer>().material.color = new Color(0, 90.0f/255.0f, 1);
				}
			}
			PlayerInfo["player_" + (int)direction].GetComponent<GUITexture>().color = new Color(0, 0, 0.5f,0.50f);
			break;
			case 3:
			if(isReady)
			{
				if (isRecover)
				{
					PlayerLights["lights_" + (int)direction].GetComponent<MeshRenderer>().material.color = new Color(0, 54.0f/255.0f, 19.0f/255.0f);
				}
				else{
					PlayerLights["lights_" + (int)direction].GetComponent<MeshRenderer>().material.color = new Color(0, 1, 0);
				}
			}
			PlayerInfo["player_" + (int)direction].GetComponent<GUITexture>().color = new Color(0, 0.5f, 0,0.50f);
			break;
		}
	}
	#region 游戏进行中代码逻辑


	/// <summary>
	/// 流局提示
	/// </summary>
    private void LiuJuTiShi()
    {
        // Shows the "liuju" prompt with all its children, then schedules it to hide after 4.5
        // seconds.
        LanPaiTiShi["liuju"].SetActiveRecursively(true);
		StartCoroutine(SetLanPaiTiShiFalse("liuju", 4.5f));
    }
	
	/// <summary>
	/// 蓝牌等提示
	/// </summary>
	/// <returns>The pai tishi.</returns>
	/// <param name="seconds">Seconds.</param>
	/// <param name="deskIndex">Desk index.</param>
	private IEnumerator LanPaiTishiFlash(string lanpainame, DeskDircetion direction)
	{
		// Waits 0.4 seconds, then places the prompt on the side of the table of the given
		// direction: below for 当前, right for 右边, above for 对面, left for 左边. Any other value keeps
		// the previous position. The prompt hides itself 1 second later.
		yield return new WaitForSeconds(0.40f);
		LanPaiTiShi[lanpainame].SetActiveRecursively(true);
		
		switch(direction)
		{
		case DeskDircetion.当前:
			LanPaiTiShi[lanpainame].transform.position = new Vector3(0, -7, 0);
			break;
		case DeskDircetion.右边:
			LanPaiTiShi[lanpainame].transform.position = new Vector3(9, 0, 0);
			break;
		case DeskDircetion.对面:
			LanPaiTiShi[lanpainame].transform.position = new Vector3(0, 7, 0);
			break;
		case DeskDircetion.左边:
			LanPaiTiShi[lanpainame].transform.position = new Vector3(-9, 0, 0);
			break;
		}
		StartCoroutine(SetLanPaiTiShiFalse(lanpainame, 1f));
	}
	
	/// <summary>
	/// 蓝牌等提示
	/// </summary>
	/// <returns>The lan pai tishi false.</returns>
	/// <param name="seconds">Seconds.</param>
	/// <param name="deskIndex">Desk index.</param>
	private IEnumerator SetLanPaiTiShiFalse(string lanpainame, float seconds)
	{
		yield return new WaitForSeconds(seconds);
		LanPaiTiShi[lanpainame].SetActiveRecursively(false);
	}
	
	
	/// <summary>
	/// 蓝牌动画效果
	/// </summary>
	/// <param name="blockType">Block type.</param>
	private void LanPaiAnimation(int blockType)
	{
		// Passes Vector3.zero as a marker that means "use the last discarded object's position",
		// after a 0.6 second delay.
		StartCoroutine(LanPaiAnimation(blockType, Vector3.zero, 0.6f));
	}
	/// <summary>
	/// 蓝牌动画播放
	/// </summary>
	private IEnumerator LanPaiAnimation(int blockType, Vector3 pos, float seconds)
	{
        yield return new WaitForSeconds(seconds);
        // A position within 0.001 squared magnitude of zero is treated as the marker, and is
        // replaced with the position of the object named LastPlayerOutMjName.
        if ((pos - Vector3.zero).sqrMagnitude <= 0.001f)
        {
            pos = GameObject.Find(LastPlayerOutMjName).transform.position;
        }

        // Each blockType from 0 to 6 starts its own animation, and only type 1 is shifted, by +2
        // on x. Any other value plays nothing.
        switch (blockType)
        {

            case 0: HuPaihintAni(pos.x, pos.y, pos.z); break;
            case 1: StartCoroutine(PengAni(pos.x+2, pos.y, pos.z, 0.3f)); break;
            case 2:
                StartCoroutine(GangPaiani(pos.x, pos.y, pos.z)); break;
            case 3: StartCoroutine(ZimoAni(pos.x, pos.y, pos.z)); break;
            case 4: StartCoroutine(DianPaoAniC(pos.x, pos.y, pos.z)); break;
            case 5: StartCoroutine(DianPaoAniB(pos.x, pos.y, pos.z)); break;
            case 6: StartCoroutine(DianPaoAniA(pos.x, pos.y, pos.z)); break;
        }

	}
	/// <summary>
	/// 托管打牌
	/// </summary>
	/// <returns>The guan.</returns>
	/// <param name="mj">Mj.</param>
	/// <param name="seconds">Seconds.</param>
	/// <param name="isTimeUp">If set to <c>true</c> is time up.</param>
	private IEnumerator TuoGuan(MaJiang mj, float seconds = 1f, bool isTimeUp = false)
	{

		yield return new WaitForSeconds(seconds);

		GameObject LastMj = null;

		// An mj whose ToInt() is 0 means no specific object was named. In that case the object in
		// MyShouPai with the largest x position, the rightmost, is chosen. Otherwise the last
		// object whose MjAttribute equals mj is chosen.
		if (mj.ToInt() == 0)
		{
			
			var maxPosX = MyShouPai.Max(item => item.transform.position.x);
			LastMj = MyShouPai.Find(item => item.transform.position.x == maxPosX);
			
			
		}
		else
		{
			LastMj = MyShouPai.FindLast(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj));
		}
        // DZMJ_MjAction is added on demand because SetPlayerTing can strip it from the local
        // player's objects. ChuPai then carries out the discard, passing on whether it was
        // triggered by the timer.
        if (LastMj.GetComponent<DZMJ_MjAction>() == null)
        {
            LastMj.AddComponent<DZMJ_MjAction>();
        }

        DZMJ_MjAction ac = LastMj.GetComponent<DZMJ_MjAction>();
        ac.ChuPai(isTimeUp);

	}

	private void DongNanXiBei(DeskDircetion direction)
	{


		
		// The seat in the given direction becomes east, and the winds then go east, south, west,
		// north, moving to the right around the table. For example, 右边 makes RightPlayer east,
		// DmPlayer south, LeftPlayer west and the local player north. The four Btn_Feng textures
		// and feng_0..feng_3 follow the order self, right, opposite, left. Any unlisted direction
		// changes nothing.
		switch (direction)
		{
			case DeskDircetion.当前:
				GlobalClass.CurrentPlayer.Eswn = ESWN.east;
				RightPlayer.Eswn = ESWN.south;
				DmPlayer.Eswn = ESWN.west;
				LeftPlayer.Eswn = ESWN.north;
				
				
				Btn_Feng_0141.renderer.material.mainTexture = Texture_Feng["east"];
				PlayerInfo["feng_0"].renderer.material.mainTexture = Texture_Feng["east_ui"];
				
				Btn_Feng_0143.renderer.material.mainTexture = Texture_Feng["south"];
				PlayerInfo["feng_1"].renderer.material.mainTexture = Texture_Feng["south_ui"];
				
				Btn_Feng_0145.renderer.material.mainTexture = Texture_Feng["west"];
				PlayerInfo["feng_2"].renderer.material.mainTexture = Texture_Feng["west_ui"];
				
				Btn_Feng_0147.renderer.material.mainTexture = Texture_Feng["north"];
				PlayerInfo["feng_3"].renderer.material.mainTexture = Texture_Feng["north_ui"];
				break;
			case DeskDircetion.右边:
				GlobalClass.CurrentPlayer.Eswn = ESWN.north;
				RightPlayer.Eswn = ESWN.east;
				DmPlayer.Eswn = ESWN.south;
				LeftPlayer.Eswn = ESWN.west;
				Btn_Feng_0141.renderer.material.mainTexture = Texture_Feng["north"];
				PlayerInfo["feng_0"].renderer.material.mainTexture = Texture_Feng["north_ui"];
				
				Btn_Feng_0143.renderer.material.mainTexture = Texture_Feng["east"];
				PlayerInfo["feng_1"].renderer.material.mainTexture = Texture_Feng["east_ui"];
				
				Btn_Feng_0145.renderer.material.mainTexture = Texture_Feng["south"];
				PlayerInfo["feng_2"].renderer.material.mainTexture = Texture_Feng["south_ui"];
				
				Btn_Feng_0147.renderer.material.mainTexture = Texture_Feng["west"];
				PlayerInfo["feng_3"].renderer.material.mainTexture = Texture_Feng["west_ui"];
				break;
			case DeskDircetion.对面:
				GlobalClass.CurrentPlayer.Eswn = ESWN.west;
				RightPlayer.Eswn = ESWN.north;
				DmPlayer.Eswn = ESWN.east;
				LeftPlayer.Eswn = ESWN.south;
				Btn_Feng_0141.renderer.material.mainTexture = Texture_Feng["west"];
				PlayerInfo["feng_0"].renderer.material.mainTexture = Texture_Feng["west_ui"];
				
				Btn_Feng_0143.renderer.material.mainTexture = Texture_Feng["north"];
				PlayerInfo["feng_1"].renderer.material.mainTexture = Texture_Feng["north_ui"];
				
				Btn_Feng_0145.renderer.material.mainTexture = Texture_Feng["east"];
				PlayerInfo["feng_2"].renderer.material.mainTexture = Texture_Feng["east_ui"];
				
				Btn_Feng_0147.renderer.material.mainTexture = Texture_Feng["south"];
				PlayerInfo["feng_3"].renderer.material.mainTexture = Texture_Feng["south_ui"];
				break;
			case DeskDircetion.左边:
				GlobalClass.CurrentPlayer.Eswn = ESWN.south;
				RightPlayer.Eswn = ESWN.west;
				DmPlayer.Eswn = ESWN.north;
				LeftPlayer.Eswn = ESWN.east;
				Btn_Feng_0141.renderer.material.mainTexture = Texture_Feng["south"];
				PlayerInfo["feng_0"].renderer.material.mainTexture = Texture_Feng["south_ui"];
				
				Btn_Feng_0143.renderer.material.mainTexture = Texture_Feng["west"];
				PlayerInfo["feng_1"].renderer.material.mainTexture = Texture_Feng["west_ui"];
				
				Btn_Feng_0145.renderer.material.mainTexture = Texture_Feng["north"];
				PlayerInfo["feng_2"].renderer.material.mainTexture = Texture_Feng["north_ui"];
				
				Btn_Feng_0147.renderer.material.mainTexture = Texture_Feng["east"];
				PlayerInfo["feng_3"].renderer.material.mainTexture = Texture_Feng["east_ui"];
				break;
		}
	}
	/// <summary>
	/// 扣听牌时玩家手中牌显示
	/// </summary>
	private void SetPlayerTing(DeskDircetion direction)
	{
		switch (direction)
		{
			
			// For the local player, both IsTuoGuanIng and IsTingPaiIng are set. Every object in
			// MyShouPai is tinted, raised to y 1.35, and loses its DZMJ_MjAction, which TuoGuan
			// re-adds when it plays on the player's behalf.
			case DeskDircetion.当前:
				IsTuoGuanIng = true;
				MyShouPai.ForEach(item =>
				{
					item.renderer.material.SetColor("_Color", ConstString.KouTingColor);
					item.renderer.material.SetFloat("_Emission", ConstString.KouTingEmission);
					
					item.transform.position = new Vector3(item.transform.position.x, 1.35f, item.transform.position.z);
					DZMJ_MjAction signAction = item.GetComponent<DZMJ_MjAction>();
					if (signAction != null)
					{
						Destroy(signAction);
					}
				});
				
				IsTingPaiIng = true;
				
				break;
			
			// Other seats only record the flag; their objects are not changed here.
			case DeskDircetion.右边:
				RightPlayerTingPai = true;
				break;
			
			case DeskDircetion.对面:
				DmPlayerTingPai = true;
				break;
			
			case DeskDircetion.左边:

				LeftPlayerTingPai = true;
				break;
			default:
				break;
		}
	}
	
	
	/// <summary>
	/// 通过桌子位置得到玩家
	/// </summary>
	/// <param name="deskIndex">Desk index.</param>
	private UserInfo GetUserByDeskIndex(int deskIndex)
	{
		UserInfo user;
		// Compares against the three other players in turn, so any index that matches none of
		// them, including an invalid one, returns the local player.
		if (deskIndex == (int)LeftPlayer.DeskIndex)
		{
			user = LeftPlayer;
		}
		else if (deskIndex == (int)RightPlayer.DeskIndex)
		{
			user = RightPlayer;
		}
		else if (deskIndex == (int)DmPlayer.DeskIndex)
		{
			user = DmPlayer;
		}
		else
		{
			user = GlobalClass.CurrentPlayer;
		}
		return user;
	}
	

	/// <summary>
	/// 通过玩家ID得到用户名
	/// </summary>
	/// <returns>The user by user I.</returns>
	/// <param name="userID">User I.</param>
	private UserInfo GetUserByUserID(int userID)
	{
		UserInfo user;
		// Same fallback as GetUserByDeskIndex: an unmatched userID yields
		// GlobalClass.CurrentPlayer.
		if (userID == LeftPlayer.UserID)
		{
			user = LeftPlayer;
		}
		else if (userID == RightPlayer.UserID)
		{
			user = RightPlayer;
		}
		else if (userID == DmPlayer.UserID)
		{
			user = DmPlayer;
		}
		else
		{
			user = GlobalClass.CurrentPlayer;
		}
		return user;
	}
	
	/// <summary>
	/// 人物添加人体模型
	/// </summary>
	private void ShowHandSkin()
	{
		// Each hand is skinned only if its object exists. Sex true selects RightMesh and false
		// selects RightMesh_Woman. updateWhenOffscreen is set so the skinned mesh keeps updating
		// when out of view.
		if (DmHand != null)
		{
			if (DmPlayer.Sex)
			{
				DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = RightMesh;
				DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
			}
			
			else
			{
				DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = RightMesh_Woman;
				DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
			}
		}
		
		if (SelfHand != null)
		{
			if (GlobalClass.CurrentPlayer.Sex)
			{
			
				SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = RightMesh;
				SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
				
			}
			else
			{
				SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = RightMesh_Woman;
				SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
				
			}
		}

		if (RightHand != null)
		{
			if (RightPlayer.Sex)
			{
				
				RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = RightMesh;
				RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
				
			}
			else
			{
				RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = RightMesh_Woman;
				RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
				
			}
		}
		



		if (LeftHand != null)
		{
			if (LeftPlayer.Sex)
			{
				
				LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = RightMesh;
				LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
				
			}
			else
			{
				LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = RightMesh_Woman;
				LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
				
			}
		}
		
		// The woman figures are always turned off, both here and in HideHandSkin, whichever meshes
		// were chosen.
		foreach (GameObject figure in WomanFigures)
		{
			if (figure != null)
			{
				figure.active = false;
			}
		}
		Common.ShowOrHideHandProp(true, PropObjList);
        if (LeftHandMan != null)
            LeftHandMan.SetActiveRecursively(true);
        if (LeftHandWoman != null)
            LeftHandWoman.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// 隐藏人物模型
	/// </summary>
	private void HideHandSkin()
	{
		if (DmHand != null)
		{
			if (DmPlayer.Sex)
			{
				
				// Both Sex branches clear the mesh the same way, so the player's Sex does not
				// affect hiding.
				DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
			}
			else
			{
				DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
			}
		}
		
		if (SelfHand != null)
		{
			if (GlobalClass.CurrentPlayer.Sex)
			{
				SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
			}
			else
			{
				SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
			}
		}
		
		if (RightHand != null)
		{
			if (RightPlayer.Sex)
			{
				RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
			}
			else
			{
				RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
			}
		}
		
		if (LeftHand != null)
		{
			if (LeftPlayer.Sex)
			{
				LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
			}
			else
			{
				LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
			}
		}

		foreach (GameObject figure in WomanFigures)
		{
			if (figure != null)
			{
				figure.active = false;
			}
		}
		// The props and left-hand objects are hidden, mirroring the steps at the end of
		// ShowHandSkin.
		Common.ShowOrHideHandProp(false, PropObjList);
        if (LeftHandMan != null)
            LeftHandMan.SetActiveRecursively(false);
        if (LeftHandWoman != null)
            LeftHandWoman.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// 大胡加载
	/// </summary>
	private void InstanceDaHu(bool sex, DeskDircetion direction)
	{
		var dahu = (GameObject)Instantiate(DaHu);
		var di = GameObject.Find("long_di");
		
		var mask = GameObject.Find("long_mask");
		
		AudioClip clip;
		// Sex picks the "long" or "feng" texture pair and the matching sound clip.
		if (sex)
		{
			di.renderer.material.mainTexture = DaHu_Textures["long"];
			mask.renderer.material.mainTexture = DaHu_Textures["long_mask"];
			clip = LongFengMusicClip["dahu_long"];
			
		}
		else
		{
			di.renderer.material.mainTexture = DaHu_Textures["feng"];
			mask.renderer.material.mainTexture = DaHu_Textures["feng_mask"];
			clip = LongFengMusicClip["dahu_feng"];
		}
		// Named "dahu" so that the instance can be located by name later.
		dahu.name = "dahu";
		
		
		var pos = new Vector3(dahu.transform.position.x, dahu.transform.position.y, dahu.transform.position.z);

		// Only 对面, 右边 and 左边 override the position. 当前 and any other value keep the prefab's own
		// position.
		switch (direction)
		{
			case DeskDircetion.对面:
				pos.x = -6.36f;
				pos.y = 11.47f;
				pos.z = -33;
				break;
			
			case DeskDircetion.右边:
				pos.x = -11;
				pos.y = 14;
				pos.z = -33;
				break;
			case DeskDircetion.左边:
				pos.x = -1.85f;
				pos.y = 14;
				pos.z = -33f;
				break;
			
			default:
				
				break;
		}
		dahu.transform.position = pos;

		var musicObj = GameObject.Find("LongFengSound");
		// The sound is played at the current effect volume as a one-shot, so it does not replace a
		// clip already playing on that source.
		musicObj.audio.volume = ConstString.Effectvolume;
		musicObj.audio.PlayOneShot(clip);
	}
	
	/// <summary>
	/// 保存游戏设置
	/// </summary>
	private void SaveGameSetting()
	{
		var split = "|";
		var sb = new StringBuilder();
		// Derived from the two volumes. For example, Effectvolume 0.8 and Bgvolume 0.4 average
		// 0.6, giving 0.4.
		AllSoundvolume = 1 - (ConstString.Effectvolume + ConstString.Bgvolume) / 2;
		
		// Stored as "effect|bg|human|3dhand|quality" with the booleans written as 1 or 0. For
		// example, "0.8|0.4|1|0|2". Quality is 1 for Good, 2 for Fantastic and 0 for anything
		// else.
		sb.Append(ConstString.Effectvolume);
		sb.Append(split + ConstString.Bgvolume);
		sb.Append(split + (ConstString.HumanSound ? "1" : "0"));
		sb.Append(split + (ConstString.ThreeDhand ? "1" : "0"));
		var quality = 0;
		if (ConstString.ShowQuality == ShowQualityEnum.Good)
		{
			quality = 1;
		}
		else if (ConstString.ShowQuality == ShowQualityEnum.Fantastic)
		{
			quality = 2;
		}
		sb.Append(split + quality);
		PlayerPrefs.SetString("playerybmjgamesetting", sb.ToString());
	}
	
	/// <summary>
	/// 设置游戏场景
	/// </summary>
	/// <param name="showHand">If set to <c>true</c> show hand.</param>
	private void SetGameSetting(bool showHand)
	{
		// Background music uses Bgvolume, and every other audio source shares Effectvolume.
		BGMusicObject.audio.volume = ConstString.Bgvolume;
		HandOutMJMusicObject.audio.volume = ConstString.Effectvolume;
		AnimationMusicObject.audio.volume = ConstString.Effectvolume;
		TishiMusicObject.audio.volume = ConstString.Effectvolume;
		HumanSoundObject.audio.volume = ConstString.Effectvolume;
		TimeSound.audio.volume = ConstString.Effectvolume;
		
		// Hands are shown only when the 3D-hand setting is on and the caller allows it; otherwise
		// they are hidden.
		if (ConstString.ThreeDhand && showHand)
		{
			ShowHandSkin();
		}
		else
		{
			HideHandSkin();
		}
		
		// Each known quality value maps to the matching QualitySettings level, and any other value
		// leaves the current level unchanged.
		if (ConstString.ShowQuality == ShowQualityEnum.Simple)
		{
			QualitySettings.currentLevel = QualityLevel.Simple;
		}
		
		if (ConstString.ShowQuality == ShowQualityEnum.Good)
		{
			QualitySettings.currentLevel = QualityLevel.Good;
		}
		if (ConstString.ShowQuality == ShowQualityEnum.Fantastic)
		{
			QualitySettings.currentLevel = QualityLevel.Fantastic;
		}
	}
	#endregion



}
