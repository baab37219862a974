/*
 * Draws the table's in-game GUI with Unity's immediate-mode calls and runs a few timed visual
 * effects. OnGUI runs on every GUI event and reads shared fields to decide what to show: Setup for
 * the settings window, ShowSoundslider for the volume slider, flg for quick chat and ShowExitDiag
 * for the exit dialog. flag1 with posA controls the side panel that DoMyWindow1 fills. Buttons in
 * these windows change those same fields, send chat or trusteeship requests, cycle tile-back and
 * table textures saved to PlayerPrefs, or switch resolution. A resolution switch starts
 * ChangeRightPos, which later recomputes panel, chat and info-object positions from the new screen
 * size.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using UnityEngine;

public partial class Dzmj_Main : GameParent
{
	
	/// <summary>
	/// Removes hupai, one "ring(Clone)" found by name and every object tagged "ring". QuanDestroy
	/// then sweeps the tag again after 0.5 s to remove rings that exist by then.
	/// </summary>
	public void DestoryHuPaiTiShi(){
		Destroy(hupai);
		Destroy(GameObject.Find("ring(Clone)"));
		GameObject[] objects= GameObject.FindGameObjectsWithTag("ring");
		foreach(GameObject go in objects){
			Destroy(go);
		}
		StartCoroutine(QuanDestroy());
	}
	
	private IEnumerator QuanDestroy(){
		yield return new WaitForSeconds(0.5f);
		GameObject[] objects= GameObject.FindGameObjectsWithTag("ring");
		foreach(GameObject go in objects){
			Destroy(go);
		}
	}
	
	//碰牌动画
	public IEnumerator PengAni(float x,float y,float z, float  seconds)
	{	
		// Runs only through StartCoroutine; the Peng copy stays at (x, y, z) with no rotation for
		// the given seconds and is then destroyed.
		Quaternion quatern = new Quaternion();
		quatern.eulerAngles = new Vector3(0,0,0);
		GameObject pengani=(GameObject)Instantiate(Peng,new Vector3(x,y,z),quatern);
		yield return new WaitForSeconds(seconds);
		Destroy(pengani);
	}
	
    //开局动画
	void FengJuAni()
	{
		AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["kaiju"]);
		GameObject FENGJU= null;
		// The opening prefab is chosen by the dealer's Eswn value as a string key, and
		// DestoryFenJuAni removes it after 8 seconds.
		FENGJU = Instantiate(Prefab_Feng[ZhuangjiaUser.Eswn.ToString()]) as GameObject;
		StartCoroutine(DestoryFenJuAni(FENGJU));
	}
	
	private IEnumerator DestoryFenJuAni(GameObject feng)
	{
		// The null check covers an object that was already destroyed during the wait.
		yield return new WaitForSeconds(8);
		if(feng!=null)
		{
			Destroy(feng);
		}
	}

 //  #############################   OnGUI    ##############################
	void OnGUI ()
	{
		GUI.skin = Myskin;
		DZMJ_announcementView.ShowBroadcast();
		Event e = Event.current;
		// Any mouse event outside the volume box, which is the same rect the slider label uses,
		// closes the slider.
		if (Event.current.isMouse && !new Rect(Screen.width-126,30,26,95).Contains(e.mousePosition)) 
		{
			ShowSoundslider=false;
		}
        if (Event.current.isKey && Event.current.keyCode == KeyCode.Escape) 
		{
			PublicChat.ShowChatWindow = false;
			Setup=false;
        }
	   ChangeDesk();//切换桌面
	    if(!GlobalClass.CurrentRoomInfo.bMatchRoom)
			{
	            RightItems.ShowRightClickItem();
	            //右键邀请好友列表
			}
        GameInvateShow.ShowInvateWindow();
	    LaBaInvateShow.ShowLaBaWindow();
		if(Setup)
		{
            SetupRect=GUI.Window(5,SetupRect,Setupmenu,string.Empty,"Setupmenu");
		}
        if(ShowSoundslider)
		{
            GUI.Label(new Rect(Screen.width-126,30,26,95),string.Empty,"volume");
            // The vertical slider runs from 0 at the top to 1 at the bottom, and both volumes take
            // 1 minus its value, so 0.25 gives 0.75. Settings are saved and applied on every OnGUI
            // call while the slider is open, not only when it moves.
            AllSoundvolume=GUI.VerticalSlider(new Rect(Screen.width-119,32,10,91),AllSoundvolume,0,1);
			ConstString.Bgvolume=1-AllSoundvolume;
			ConstString.Effectvolume=1-AllSoundvolume;
            SaveGameSetting();
            SetGameSetting(true);
        }
	   // Above 1024 wide the button returns to 1024x768 windowed, at exactly 1024 it goes full
	   // screen at the current screen resolution, and below 1024 it sets 1024x768 windowed.
	   // ChangeRightPos then repositions the UI.
	   if (Screen.width>1024)//切换全屏
	   {
	        if(GUI.Button(new Rect(Screen.width-66,5,25,25),string.Empty,"bt_window"))
			{
				Screen.SetResolution(1024,768,false);
	            StartCoroutine(ChangeRightPos());
			}
	   }
	   else
	   {
	        if(GUI.Button(new Rect(Screen.width-66,5,25,25),string.Empty,"bt_quanping"))//要放大
			{
				if(Screen.width==1024)
				{
				Resolution currentResolution=Screen.currentResolution;
	    		Screen.SetResolution(currentResolution.width,currentResolution.height,true);
				}
				else
				{
					Screen.SetResolution(1024,768,false);
				}
	            StartCoroutine(ChangeRightPos());
			}
	   }
       if(GUI.Button(new Rect(Screen.width-156,5,25,25),string.Empty,"bt_setup"))
		{
            Setup = !Setup;
        }
        if(GUI.Button(new Rect(Screen.width-126,5,25,25),string.Empty,"bt_laba"))
		{
            ShowSoundslider =! ShowSoundslider;
        }
        if(GUI.Button(new Rect(Screen.width-96,5,25,25),string.Empty,"bt_takephoto"))
		{
			Application.CaptureScreenshot(DesktopFile);
            AnimationMusicObject.audio.PlayOneShot(AssetsLoader.LoadingRes.Sounds["Photo"] as AudioClip);
        }
		if(GUI.Button(new Rect(Screen.width-36,5,25,25),string.Empty,"bt_close"))//close
		{
			#region 断开可能存在的用户
            CloseHelp();
			#endregion
		}
		
        windowRect1 = new Rect(posA, 540, 94, 155);
        // posA moves 3 pixels per OnGUI call toward its clamp: Screen.width-95 when open (flag1
        // true) and Screen.width-30 when closed. At 1024 wide those clamps are 929 and 994.
        if (flag1)
        {
            posA -= 3;
            if(posA < Screen.width-95)//还有个三角块到最右边
            posA = Screen.width-95;
            windowRect1 = new Rect(posA, Screen.height-190, 94, 180);
        }
        else
        {
            posA += 3;
            if(posA > Screen.width-30)//还有个三角块到最左边
            posA = Screen.width-30;
            windowRect1 = new Rect(posA, Screen.height-190, 94, 180);
        }
        windowRect1 = GUI.Window (1, windowRect1, DoMyWindow1, string.Empty, "beijing");
        UICommon.WindowAbs(ref windowRect);
		if(flg)
		{
	        windowRect= GUI.Window (66, windowRect, DoMyWindow, string.Empty, "kuaisubg");
		}
        if (ShowExitDiag)
        {
				if (GlobalClass.CurrentRoomInfo.Yiquan)
				{
            LeaveRect = GUI.Window(2, LeaveRect, ExitWindow, string.Empty, "MatchExit");
				}
				else
				{
     	      LeaveRect = GUI.Window(2, LeaveRect, ExitWindow, string.Empty, "MatchExit");
				}
        }
         // The skin is switched only after the game windows are drawn, so chat and the message box
         // use ChatSkin while everything above uses Myskin.
         GUI.skin = ChatSkin;
		if (PublicChat != null)
            PublicChat.Draw();
        GlobalClass.MsgBox.Show();
    }

    void DoMyWindow1(int windowID)//90,110,45,45
    {

        // Flips flag1 and swaps the arrow style between sanjiao2 (closed) and sanjiao1 (open);
        // OnGUI then slides the panel to match.
        if(GUI.Button(new Rect(0, 0, 94, 17),"",sanjiao))
        {
            if (flag1)
            {
                flag1 = false;
                sanjiao = "sanjiao2";
            }
            else
            {
                flag1 = true;
                sanjiao = "sanjiao1";
            }
        }
		// flag is set when a quick phrase is sent and cleared by DingShi 7 seconds later; until
		// then the button is drawn as a plain label.
		if(flag)//防止频繁发言被限
		{
			GUI.Label(new Rect(3,20, 88, 24),"","kuaisu4");
		}
		else
		{
          if (GUI.Button (new Rect(3,20, 88, 24),"","kuaisu"))
          {
				GameInvateShow.ShowAskWindow=false;//邀请窗口关闭
				if (flg)
				{
						flg= false;
				}
				else
				{
					flg=true;
				}
				 print(flg);
          }
	    }       
        if(GUI.Button (new Rect(3,47, 88, 24),"","majiang"))
		{
			// Mj_State cycles 1 to 12, and case 12 sets it back to 0 so the next press gives 1.
			// For example, from 11 a press selects mj_yellow2 and stores state 0.
			Mj_State ++;			
			switch(Mj_State)
		   {
				case 1:
					Mj_Texture = Mj_Textures["mj_blue"];
					break;
			 	case 2:
			        Mj_Texture = Mj_Textures["mj_green"];
				break;
			 	case 3:
			        Mj_Texture = Mj_Textures["mj_red"];
				break;
				case 4:
					Mj_Texture = Mj_Textures["mj_orange"];
					break;
				case 5:
					Mj_Texture = Mj_Textures["mj_black"];
					break;
			 	case 6:
			        Mj_Texture = Mj_Textures["mj_olivegreen"];
				break;
			 	case 7:
			        Mj_Texture = Mj_Textures["mj_purple"];
				break;
				case 8:
					Mj_Texture = Mj_Textures["mj_white"];
					break;
				case 9:
					Mj_Texture = Mj_Textures["mj_blue_ice"];
					break;
			 	case 10:
			        Mj_Texture = Mj_Textures["mj_green1"];
				break;
				
			 	case 11:
			        Mj_Texture = Mj_Textures["mj_yellow1"];
				break;
			 	case 12:
			        Mj_Texture = Mj_Textures["mj_yellow2"];
					Mj_State = 0;
					break;
		   }
		  	// Stored as texture name, a comma, then the state. The same texture then goes to every
		  	// tile list for all four seats: hands, walls, flower tiles, LanPaiMJ and discarded
		  	// tiles.
		  	PlayerPrefs.SetString("mjbacktexture", Mj_Texture.name+","+Mj_State.ToString());
			
			//我的手牌
			foreach(GameObject MyShouPai1 in MyShouPai)
           {			
              MyShouPai1.gameObject.renderer.material.mainTexture = Mj_Texture;
           }
			//左侧人
			foreach(GameObject LeftShouPai1 in LeftShouPai)
           {			
              LeftShouPai1.gameObject.renderer.material.mainTexture = Mj_Texture;
           }
			//右侧人	
			foreach(GameObject RightShouPai1 in RightShouPai)
           {			
              RightShouPai1.gameObject.renderer.material.mainTexture = Mj_Texture;
           }
			//底满人
			foreach(GameObject DmShouPai1 in DmShouPai)
           {			
              DmShouPai1.gameObject.renderer.material.mainTexture = Mj_Texture;
           }
			
			//我的牌墙
			foreach(GameObject MyPaiQiang1 in MyPaiQiang)
           {			
              MyPaiQiang1.gameObject.renderer.material.mainTexture = Mj_Texture;
           }
			
			//左侧人
			foreach(GameObject LeftPaiQiang1 in LeftPaiQiang)
           {			
              LeftPaiQiang1.gameObject.renderer.material.mainTexture = Mj_Texture;
           }
			//右侧人	
			foreach(GameObject RightPaiQiang1 in RightPaiQiang)
           {			
              RightPaiQiang1.gameObject.renderer.material.mainTexture = Mj_Texture;
           }
			//底满人
			foreach(GameObject DmPaiQiang1 in DmPaiQiang)
           {			
              DmPaiQiang1.gameObject.renderer.material.mainTexture = Mj_Texture;
           }
			
			
			//我自己的花牌
			foreach(GameObject MyHuaPai1 in MyHuaPaiList)
           {			
              MyHuaPai1.gameObject.renderer.material.mainTexture = Mj_Texture;
           }
			//左侧玩家头像四周固定的的菊花
			foreach(GameObject LeftHuaPai1 in LeftHuaPaiList)
           {			
              LeftHuaPai1.gameObject.renderer.material.mainTexture = Mj_Texture;
           }
			//右侧玩家头像四周固定的的菊花	
			foreach(GameObject RightHuaPai1 in RightHuaPaiList)
           {			
              RightHuaPai1.gameObject.renderer.material.mainTexture = Mj_Texture;
           }
			//底满玩家头像四周固定的的菊花
			foreach(GameObject DmHuaPai1 in DmHuaPaiList)
           {			
              DmHuaPai1.gameObject.renderer.material.mainTexture = Mj_Texture;
           }
			
			//我的蓝皮麻将
			foreach(GameObject MyLanPaiMJ1 in MyLanPaiMJs.Values)
           {			
              MyLanPaiMJ1.gameObject.renderer.material.mainTexture = Mj_Texture;
           }
			//左侧人
			foreach(GameObject LeftLanPaiMJ1 in LeftLanPaiMJs.Values)
           {			
              LeftLanPaiMJ1.gameObject.renderer.material.mainTexture = Mj_Texture;
           }
			//右侧人	
			foreach(GameObject RightLanPaiMJ1 in RightLanPaiMJs.Values)
           {			
              RightLanPaiMJ1.gameObject.renderer.material.mainTexture = Mj_Texture;
           }
			//底满人
			foreach(GameObject DmLanPaiMJ1 in DmLanPaiMJs.Values)
           {			
              DmLanPaiMJ1.gameObject.renderer.material.mainTexture = Mj_Texture;
           }
			
			//我出的牌
			foreach(GameObject MyOutMJ1 in MyOutMJs.Values)
           {			
              MyOutMJ1.gameObject.renderer.material.mainTexture = Mj_Texture;
           }
			//左侧人
			foreach(GameObject LeftPlayerOutMJ1 in LeftPlayerOutMJs.Values)
           {			
              LeftPlayerOutMJ1.gameObject.renderer.material.mainTexture = Mj_Texture;
           }
			//右侧人	
			foreach(GameObject RightPlayerOutMJ1 in RightPlayerOutMJs.Values)
           {			
              RightPlayerOutMJ1.gameObject.renderer.material.mainTexture = Mj_Texture;
           }
			//底满人
			foreach(GameObject OppositePlayerOutMJ1 in OppositePlayerOutMJs.Values)
           {			
              OppositePlayerOutMJ1.gameObject.renderer.material.mainTexture = Mj_Texture;
           }
		}
		 if(GUI.Button (new Rect(3,74, 88, 24),"","zhuomian"))
		{
			// Desk_State cycles 1 to 9 the same way, resetting to 0 at table_yellow1, and only the
			// DeskObject values get the texture.
			Desk_State ++;		
			switch(Desk_State)
		   {
				case 1:
					Desk_Texture = Desk_Textures["table_black"];
					break;
			 	case 2:
			        Desk_Texture = Desk_Textures["table_blue"];
				break;
			 	case 3:
			        Desk_Texture = Desk_Textures["table_green"];
				break;
				case 4:
					Desk_Texture = Desk_Textures["table_red"];
					break;
			 	case 5:
			        Desk_Texture = Desk_Textures["table_olivegreen"];
				break;	
			 	case 6:
			        Desk_Texture = Desk_Textures["table_purple"];
				break;
				case 7:
					Desk_Texture = Desk_Textures["table_black5"];
					break;
			 	case 8:
			        Desk_Texture = Desk_Textures["table_green1"];
				break;
			 	case 9:
			        Desk_Texture = Desk_Textures["table_yellow1"];
					Desk_State = 0;
					break;
		   }
			PlayerPrefs.SetString("desktexture", Desk_Texture.name+","+Desk_State.ToString());
			foreach(GameObject ForDeskObject1 in DeskObject.Values)
           {			
              ForDeskObject1.gameObject.renderer.material.mainTexture = Desk_Texture;
           }
		}

        if (GUI.Button(new Rect(3,101, 88, 24), "", "yaoqing"))
        {		
			 	flg=false;
			 	// Invitations are skipped while GlobalClass.IsYiQuanSai is set; the quick chat
			 	// window closes either way.
			 	if (!GlobalClass.IsYiQuanSai)
			 	{
			  	  GameInvateShow.Invate();
			 	}
        }     
		if(!IsTuoGuanIng)
		{
        if (GUI.Button(new Rect(3,128, 88, 24), "","tuoguan"))
        {		
			// Trusteeship is requested only while DZMJ_UIwindows.ShowUserInfo is true and the
			// player is ready; the action carries this seat's desk index and trustee 1.
			if(DZMJ_UIwindows.ShowUserInfo && GlobalClass.CurrentPlayer.IsReady)
			{
				MessageStruct.TrusteeAction trusteeAction = new MessageStruct.TrusteeAction();
				trusteeAction.station = (short)GlobalClass.CurrentPlayer.DeskIndex;
				trusteeAction.trustee = 1;
				this.SendData<MessageStruct.TrusteeAction>(trusteeAction, 301, 55);
				// If it is this seat's turn and the hand holds 2, 5, 8, 11 or 14 tiles (3n+2),
				// TuoGuan is started right away.
				if(OutCardIndex==(int)GlobalClass.CurrentPlayer.DeskIndex)
				{
					if (MyListMajiang.Count==2 || MyListMajiang.Count == 5 || MyListMajiang.Count == 8 || 
				    MyListMajiang.Count == 11 || MyListMajiang.Count == 14)
					{
			    		StartCoroutine(TuoGuan(new MaJiang(0),1.5f,false));
					}
				}
			}
        }                                                      
		}
		else
		{
        // While trusteeship is on, the same slot shows a cancel button, which acts only while user
        // info is shown.
        if (GUI.Button(new Rect(3,128, 88, 24), "", "quxiaotuoguan"))
        {
			if(DZMJ_UIwindows.ShowUserInfo)
			{
				CancelTuoGuangHelp();
			}
        }	
		}						
		 // Closes both the quick chat panel and the invite ask window before starting the LaBa
		 // flow.
		 if(GUI.Button (new Rect(3, 155, 88, 24),"","laba"))
		{
			flg = false;
				GameInvateShow.ShowAskWindow = false;//邀请窗口关闭
			 LaBaInvateShow.LaBaAction();
		}
    }
	/// <summary>
	/// Called by name through Invoke("DingShi", 7), so renaming it stops the quick chat button from
	/// being re-enabled.
	/// </summary>
	void DingShi()
	{
			flag=false;
	}
    void DoMyWindow(int windowID)//217,175
    {
		string sstr;
		string substr;
        // Up to ten phrases are drawn (i from 0 to 9, then break), each cut to 17 characters and
        // stacked 25 pixels apart from y 23. The cut text, not the full phrase, is what gets sent.
        for(int i=0;i<GlobalClass.GameChatConfig["20038400"].Count;i++)
		{	
			sstr=GlobalClass.GameChatConfig["20038400"][i].str;
			if(sstr.Length>17)
			{
				substr=sstr.Substring(0,17);
			}
			else
			{
				substr=sstr;
			}
	        if (GUI.Button(new Rect(8,23+i*25,217,23),substr,"kuaisufayan"))//使用快速发言不使用特殊符号，限制长度，语音的问题
			{
				#region 根据配置文件，取值
				
                   // Sending goes through the public chat: open its window, place the phrase and
                   // press its send. This panel then closes and the 7-second cooldown starts.
                   PublicChat.ShowChatWindow = true;
                   PublicChat.TalkContent = substr;
                   PublicChat.SendBtn();
			   #endregion
			   flg = false;
               flag=true;
               Invoke("DingShi",7);
			}
			if(i>=9)
			  break;
		}

        if(GUI.Button(new Rect(215,5,11,10),string.Empty,"kuaisuguanbi"))
		{
		  flg=false;
		}
       GUI.DragWindow ();
    }

    void ExitWindow(int ID)
    {
        // Only the top 428x35 strip drags the dialog.
        GUI.DragWindow(new Rect(0,0,428,35));

        if (GUI.Button(new Rect(101, 106, 92, 33), string.Empty, "SetSure"))
        {
			// On confirm the steps run in this order: force leave, restore 1024x768 windowed,
			// clear this seat's leave data, drop the match flag, set LostConnectType to 2, then
			// return to the hall.
			ForceUserLeave();
			if(Screen.width!=1024)
			{
				Screen.SetResolution(1024,768,false);
			}
			UserLeaveDataClear((int)GlobalClass.CurrentPlayer.DeskIndex,4);
			if (GlobalClass.IsYiQuanSai)
			{
				GlobalClass.IsYiQuanSai=false;
			}
			LostConnectType = 2;
			BackToHall();
            ShowExitDiag=false;
        }
        if (GUI.Button(new Rect(246, 106, 92, 33), string.Empty, "SetCancel"))
        {
            ShowExitDiag=false;
        }
    }

	//游戏设置菜单
    void Setupmenu(int windowID)
    {
        GUI.DragWindow(new Rect(0,0,318,40));
        #region   GUI画声音
        // The sliders write straight into ConstString, so the values change before Sure or Cancel
        // is pressed.
        ConstString.Effectvolume=GUI.HorizontalSlider(new Rect(161,58,84,25),ConstString.Effectvolume,0,1);
       	ConstString.Bgvolume=GUI.HorizontalSlider(new Rect(161,91,84,25),ConstString.Bgvolume,0,1);
        #endregion
        #region 声音相关设置
        // Each pair of toggles acts as radio buttons. A toggle is drawn on when its value holds,
        // and only a click that turns it on assigns. Clicking the lit one returns false while its
        // partner still reads false, so nothing changes.
        if (GUI.Toggle (new Rect(138,121,15,15),ConstString.HumanSound,string.Empty,"SetupToggle"))
		{
            ConstString.HumanSound=true;
		}
        if (GUI.Toggle (new Rect(217,121,15,15),!ConstString.HumanSound,string.Empty,"SetupToggle"))
		{
            ConstString.HumanSound=false;
		}
        #endregion
        #region 3D手牌
        if (GUI.Toggle (new Rect(138,153,15,15),ConstString.ThreeDhand,string.Empty,"SetupToggle"))
		{
            ConstString.ThreeDhand=true;
		}
        if (GUI.Toggle (new Rect(217,153,15,15),!ConstString.ThreeDhand,string.Empty,"SetupToggle"))
		{
            ConstString.ThreeDhand=false;
		}
		#endregion 
        #region 画质显示
		// The three quality toggles follow the same rule for Simple, Good and Fantastic.
		if (GUI.Toggle (new Rect(138,186,15,15),ConstString.ShowQuality==ShowQualityEnum.Simple,string.Empty,"SetupToggle"))
		{
            ConstString.ShowQuality = ShowQualityEnum.Simple;
		}
        if (GUI.Toggle (new Rect(188,186,15,15),ConstString.ShowQuality==ShowQualityEnum.Good,string.Empty,"SetupToggle"))
		{
            ConstString.ShowQuality = ShowQualityEnum.Good;
		}
		if (GUI.Toggle (new Rect(235,186,15,15),ConstString.ShowQuality==ShowQualityEnum.Fantastic,string.Empty,"SetupToggle"))
		{
            ConstString.ShowQuality=ShowQualityEnum.Fantastic;
		}
		        #endregion

        if(GUI.Button(new Rect(56,232,92,33),string.Empty,"SetSure"))
		{
            SaveGameSetting();
            SetGameSetting(true);
	        Setup=false;
		}
		if(GUI.Button(new Rect(166,232,92,33),string.Empty,"SetCancel"))
		{
            // Cancel calls GetGameSetting instead of saving, because the controls above have
            // already changed ConstString.
            GetGameSetting();
	        Setup=false;
		}
	}
	
	string DesktopFile{
		get{
			
		    // Local time to the second plus .png, placed on the user's desktop; two captures
		    // within the same second get the same path.
		    string file=System.DateTime.Now.ToString("yyyyMMddHHmmss")+".png";
			string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            return desktopPath + Path.DirectorySeparatorChar  + file;
		}
	}
	
//   #########################  相关功能函数#######################
   private IEnumerator ChangeRightPos () {//改变分辨率，调整位置
        // Screen.width and Screen.height are read for every position below only after this 0.2 s
        // wait.
        yield return new WaitForSeconds(0.2f);
		// These starting values differ from the OnGUI clamps, so the panel then settles there. At
		// 1280 wide, open gives 1161, which is raised at once to the 1185 clamp. Closed gives
		// 1239, which moves up in 3-pixel steps to 1250.
		if(!flag1)
		{
			posA = Screen.width-41;
		}
		else
		{
			posA = Screen.width-119;
		}
		// The quick chat window sits 100 pixels higher whenever the width is not 1024.
		if(Screen.width!=1024)
		{
          windowRect = new Rect(Screen.width-286,Screen.height-538,233,279);
		}
		else
		{
          windowRect = new Rect(Screen.width-286,Screen.height-438,233,279);
		}
		PublicChat.posY = Screen.height-268;
		PublicChat.posY = Screen.height-268;
		// Aspect ratio picks the offsets, e.g. 1280x720 gives 1.78 and the -5.7 shift; ratios
		// between 1.25 and 1.3 match no branch (an exact 1.6, as a float, lies just above the literal).
		float width=Screen.width*1.0f/Screen.height;
		Vector3 newVec = Vector3.zero;
		if(width<=1.25)
		{
			newVec = new Vector3(1.1f, 0, 0);
		}
		else if(width>1.3 && width<1.5)
		{
			newVec = new Vector3(0f, 0, 0);
		}
		else if(width>=1.5 && width<1.6)
		{
			newVec = new Vector3(-2.1f, 0, 0);
		}
		else if(width>1.6 && width<1.7)
		{
			newVec = new Vector3(-3.4f, 0, 0);	
		}
		else if(width>1.7)
		{	
			newVec = new Vector3(-5.7f, 0, 0);
		}
		// The same offset moves the match info object in YiQuanSai games and the room info bar
		// otherwise; at ratios matching no branch the offset stays at the origin.
		if(GlobalClass.IsYiQuanSai)
		{
			YiquanInfoObject.transform.position = newVec;
		}
		else
		{
			TopRoomInfo.transform.position = newVec;
		}
		// The two info floats are activated, placed using the ranges above, then deactivated, so
		// they end inactive whatever their earlier state. At ratios matching no branch they keep
		// their old positions.
		PlayerInfoObject["information_float1"].SetActiveRecursively(true);
		PlayerInfoObject["information_float3"].SetActiveRecursively(true);
		if(width<=1.25)
		{
	    	PlayerInfoObject["information_float1"].transform.position = new Vector3(-1.6f,10.56713f,-33);
	    	PlayerInfoObject["information_float3"].transform.position = new Vector3(-20.4f,10.56713f,-33);
		}
		else if(width>1.3 && width<1.5)
		{
	    	PlayerInfoObject["information_float1"].transform.position = new Vector3(-0.5f,10.56713f,-33);
	    	PlayerInfoObject["information_float3"].transform.position = new Vector3(-21.5f,10.56713f,-33);
		}
		else if(width>=1.5 && width<1.6)
		{
	    	PlayerInfoObject["information_float1"].transform.position = new Vector3(1.6f,10.56713f,-33);
	    	PlayerInfoObject["information_float3"].transform.position = new Vector3(-23.6f,10.56713f,-33);
		}
		else if(width>1.6 && width<1.7)
		{
	    	PlayerInfoObject["information_float1"].transform.position = new Vector3(2.9f,10.56713f,-33);
	    	PlayerInfoObject["information_float3"].transform.position = new Vector3(-24.9f,10.56713f,-33);
		}
		else if(width>1.7)
		{
	    	PlayerInfoObject["information_float1"].transform.position = new Vector3(5.2f,10.56713f,-33);
	    	PlayerInfoObject["information_float3"].transform.position = new Vector3(-27.2f,10.56713f,-33);
		}
		PlayerInfoObject["information_float1"].SetActiveRecursively(false);
		PlayerInfoObject["information_float3"].SetActiveRecursively(false);
   }

}
