/*
 * Draws and runs the small login window with Unity's immediate-mode GUI, so ShowWindow must run
 * inside an OnGUI pass. The network side reports back through OnConnection, OnLogin and the
 * offline callbacks. A login attempt first validates the input and stores the credentials in
 * GlobalClass. It then either connects, letting OnConnection send the login, or logs in at once.
 * Failures set Qipaotishi and start a timed bubble, and IsStartLoadIng locks the fields while an
 * attempt is pending. On LobbyLoginSuccess the account history is saved to PlayerPrefs, and the
 * switch to the hall happens at once or, if shared resources are still loading, on a later
 * ShowWindow pass.
 */
using System;
using System.Collections;
using UnityEngine;
using static AssetsLoader;
class LoginClass
{
	#region  Data

	/// <summary>
	/// These are the Win32 style index and flag that ReLogin uses to clear the minimize box from
	/// the active window.
	/// </summary>
	const int GWL_STYLE = (-16);
	const long WS_MINIMIZEBOX = 0x00020000L;
	const int RDW_FRAME = 0x0400;
	const int RDW_INVALIDATE = 1;
	const int RDW_ERASE = 4;
	string username = string.Empty;
	string password = string.Empty;
	bool IsRememberPw = false;
	bool IsAgree = true;
	/// <summary>
	/// Holds the most recent account first. Init fills the fields from entry 0, and JumpHallSence
	/// reorders and saves the list.
	/// </summary>
	PlayerLoginInfoList HistoryPlayers;
	private Rect rect_btn_xiala = new Rect(242, 82, 16, 16);
	private Rect rect_btn_xialawindow = new Rect(120, 103, 140, 100);
	private bool ShowDroplist = false;
	private bool Showqipao = false;
	private qipao Qipaotishi = qipao.None;
	private bool IsStartLoadIng = false;
	private bool IsLoadIngResource = false;
	private string serverIp1;
	
	private string serverIp2;
	Hall ParentObject;
	private bool bFlag;
	public bool flg;
	public Texture2D fox;
	public bool flag;
	/// <summary>
	/// Picks which bubble QiPaoType draws while Showqipao is true.
	/// </summary>
	private enum qipao
	{
		None,
		Namempty,
		Pwempty,
		Error,
		Agree,
		havelogined,
		ConncetServerFaile,
		MemoryLimti,
		InGame,
		NetError
	};

	#endregion
	
	#region  Consturct

	public LoginClass(Hall hall)
	{
		ParentObject = hall;
		Init();
	}

	#endregion
	
	#region  Pubclass Method

	public void OnConnection(bool success, string error)
	{
		// On success this sends the same login that ReLogin sends when the client is already
		// connected. On failure it unlocks the fields and shows the connection bubble for 10 s.
		if (success) {
			ParentObject.HallClient.LoginIn(Config.GetInstance ().GetNodeValue ("Config/Hall/ZoneName"),username, password);
		} else {
			Qipaotishi = qipao.ConncetServerFaile;
			IsStartLoadIng = false;
			ParentObject.StartCoroutine(ShowQipao(10f));
		}
	}

	public void OnLogin(bool success, string name, string error)
	{
		// Nothing is done on success here; the switch to the hall happens in LobbyLoginSuccess.
		if (success) {
	
		} else {
			Qipaotishi = qipao.ConncetServerFaile;
			IsStartLoadIng = false;
			ParentObject.StartCoroutine(ShowQipao(20f));
		}
	}

	#endregion

	#region  PrpvateMethod

	/// <summary>
	/// /////////////////////////////////////////初始化/////////////////
	/// </summary>
	void Init()
	{
		bFlag = true;
		// Outside the editor and debug builds, the process quits unless its first command-line
		// argument is -single-instance; args[0] is the program path.
		if (!UnityEngine.Debug.isDebugBuild && !UnityEngine.Application.isEditor) {
			string[] args = Environment.GetCommandLineArgs ();
			if (args.Length < 2) {
				UnityEngine.Application.Quit ();
			}
		
			if (!args [1].Equals ("-single-instance")) {
			
				UnityEngine.Application.Quit ();
			}
		}		
		GlobalClass.Hwnd = Common.FindWindow (null, "SQGAME");
		// The login window size matches the 384×260 background drawn in ShowWindow.
		// JumpHallSenceHelp later switches to 1024×768.
		UnityEngine.Screen.SetResolution (384, 260, false);
		UnityEngine.Application.targetFrameRate = 15;
		UnityEngine.Application.runInBackground = true;
		if (PlayerPrefs.HasKey ("playerlogininfolist")) {
		
			HistoryPlayers = new PlayerLoginInfoList (PlayerPrefs.GetString ("playerlogininfolist"));
			if (HistoryPlayers.Count > 0) {
				username = HistoryPlayers [0].Name;
				password = HistoryPlayers [0].Pwd;
			}
		} else {
			HistoryPlayers = new PlayerLoginInfoList ();
		}
		if (PlayerPrefs.HasKey ("issaveplayerlogininfo")) {
		
			IsRememberPw = PlayerPrefs.GetInt ("issaveplayerlogininfo") == 1 ? true : false;
		}
		// Int32.Parse throws if the ServerPort value is missing or is not a number.
		GlobalClass.HallInfo.port = Int32.Parse (Config.GetInstance ().GetNodeValue ("Config/Hall/ServerPort"));
		serverIp1 = Config.GetInstance ().GetNodeValue ("Config/Hall/ServerIp");
		serverIp2 = Config.GetInstance ().GetNodeValue ("Config/Hall/SecondServerIp");
		Qipaotishi = qipao.None;
	}

	/// <summary>
	/// /////////////////////////////////////////窗口显示/////////////////
	/// </summary>
	public void ShowWindow()
	{
		//模板应用
		GUI.skin = ParentObject.LoginSkin;
		GUI.skin.settings.cursorColor = Color.black;
		GUI.skin.settings.selectionColor = new Color(0f, 0.5f, 1f);
		// Any mouse event outside both the arrow button and the list closes the drop list, so
		// clicking elsewhere dismisses it.
		if (Event.current.isMouse) {
		
			if (!rect_btn_xiala.Contains(Event.current.mousePosition)) {
			
				if (!rect_btn_xialawindow.Contains(Event.current.mousePosition)) {
			
					ShowDroplist = false;
				}
			}
		}
		//背景
		GUI.DrawTexture(new Rect(0, 0, 384, 260), ParentObject.Loginbg);
		
		//进入游戏之前资源加载条
		if (IsStartLoadIng) {
			// The loading bar shifts right 13 pixels per unit of TheTime. For example, TheTime 4
			// puts it at x = 102.
			GUI.Label(new Rect(50 + ParentObject.TheTime * 13, 181f, 292, 19f), ParentObject.LoadSingleImg);
		
		}
		//账号
		
		if (IsStartLoadIng) {
		
			// While an attempt is pending, the fields are drawn but their return values are
			// dropped, so they cannot be edited.
			GUI.SetNextControlName("user");
			GUI.TextField(new Rect(122f, 82f, 120f, 20f), username, 12);
			GUI.SetNextControlName("pass");
			GUI.PasswordField(new Rect(125f, 123f, 140f, 20f), password, '*', 20);
		
		} else {
			GUI.SetNextControlName("user");
			username = GUI.TextField(new Rect(122f, 82f, 120f, 20f), username, 12);
			// Editing the account text clears the password, so a password picked from the history
			// does not stay paired with a changed name.
			if(GUI.changed){
				password = string.Empty;
			}
			GUI.SetNextControlName("pass");
			//密码
			password = GUI.PasswordField(new Rect(125f, 123f, 140f, 20f), password, '*',20);
		}
		GUI.contentColor = Color.black;
		//记住密码
		
		IsRememberPw = GUI.Toggle(new Rect(119f, 161f, 13f, 13f), IsRememberPw, string.Empty, "bt_gx");
		
		//同意条款
		IsAgree = GUI.Toggle(new Rect(196f, 161f, 13f, 13f), IsAgree, string.Empty, "bt_gx");
		//下拉记录
		if (GUI.Button(rect_btn_xiala, string.Empty, "bt_xialatiao"))
		{
			ShowDroplist = !ShowDroplist;
		}
		if (ShowDroplist) {
		
			GUI.Window(0, rect_btn_xialawindow, Mywindow, string.Empty, "xiala_bg");
			GUI.BringWindowToFront(0);
			
		}
		//活动连接
		ShowUrl();
		//登录
		ReLogin();
		//气泡窗口
		QiPaoType();
		//加载完公共资源容许登录
		if (!GlobalClass.LoadLoginRes && !IsLoadIngResource) {
			// The flag lets the resource load start only once. The hall switch below waits for
			// LoadLoginRes.
			IsLoadIngResource = true;
			ParentObject.StartCoroutine (new LoadingRes ().Load ());
		}
		//加载完毕跳转
		if(IsJumpHallHelp && GlobalClass.LoadLoginRes){
			IsJumpHallHelp = false;
			JumpHallSenceHelp();
		}
	}


	//Url 标签界面显示
	void ShowUrl()
	{
		//注册
		if (GUI.Button(new Rect(267, 84, 53, 14), string.Empty, "bt_zczh"))
		{
			UnityEngine.Application.OpenURL(UrlConfig.Instance.GetNode("URlConfig/RegUrl"));
		}
		//找回密码
		if (GUI.Button(new Rect(267, 126, 53, 14), string.Empty, "bt_qhmm"))
		{
			UnityEngine.Application.OpenURL(UrlConfig.Instance.GetNode("URlConfig/IndexUrl") + Config.GetInstance().GetNodeValue("Config/Hall/GetPasswordUrl"));
		}
		//用户协议
		if (GUI.Button(new Rect(214, 161, 49, 12), string.Empty, "bt_agree"))
		{
			UnityEngine.Application.OpenURL(UrlConfig.Instance.GetNode("URlConfig/IndexUrl") + Config.GetInstance().GetNodeValue("Config/Hall/UserRegulationsUrl"));
			// Opening the agreement link also flips the agree box.
			IsAgree = !IsAgree;
		}

		if (GUI.Button(new Rect(136, 162, 49, 12), string.Empty, "remember cade"))
		{
			IsRememberPw = !IsRememberPw;
		}
	}

	//登录
	private void ReLogin()
	{
		if (!IsStartLoadIng) {
			// The Enter key also starts a login, but only while no attempt is pending.
			if (GUI.Button (new Rect (133f, 205f, 118f, 36f), " ", "bt_login1") || (Event.current.isKey && Event.current.keyCode == KeyCode.Return)) {
				// The hardware check runs first. If it fails, the bubble shows for 2.5 s and the
				// form stays unlocked.
				if (!Common.CheckHard()) {
					Qipaotishi = qipao.MemoryLimti;
					ParentObject.StartCoroutine(ShowQipao(2.5f));
					IsStartLoadIng = false;
					return;
				}
				IntPtr hWnd = Common.GetActiveWindow ();
				// Runs once per LoginClass, guarded by bFlag, and never in the editor. The style
				// is rewritten with the WS_MINIMIZEBOX bit cleared, and the frame is redrawn so
				// the change shows.
				if (hWnd != IntPtr.Zero && bFlag && !Application.isEditor) {
					long oldWindowLong = Common.GetWindowLong (hWnd, GWL_STYLE);
					Common.SetWindowLong (hWnd, GWL_STYLE, oldWindowLong & ~WS_MINIMIZEBOX);
					Common.RedrawWindow (hWnd, IntPtr.Zero, IntPtr.Zero, RDW_INVALIDATE | RDW_ERASE | RDW_FRAME);
					bFlag = false;
				}
				// The form is locked before validation, and each failed check below unlocks it
				// again, so only a valid request stays pending. The host is resolved from the
				// first server address on every attempt.
				IsStartLoadIng = true;
				GlobalClass.HallInfo.lobbyIpAddr =  Common.GetHostByUrl(serverIp1);
				//账号
				if (username == null || username == string.Empty) {
					Qipaotishi = qipao.Namempty;
					ParentObject.StartCoroutine(ShowQipao(2.5f));
					IsStartLoadIng = false;
					return;
				}
				//密码
				if (password == null || password == string.Empty) {
					Qipaotishi = qipao.Pwempty;
					ParentObject.StartCoroutine(ShowQipao(2.5f));
					IsStartLoadIng = false;
					return;			
				}
				if (IsAgree == false) {
					Qipaotishi = qipao.Agree;
					ParentObject.StartCoroutine(ShowQipao(2.5f));
					IsStartLoadIng = false;
					return;				
				}
				// The remember choice is saved now, but the history list is saved only in
				// JumpHallSence.
				PlayerPrefs.SetInt ("issaveplayerlogininfo", IsRememberPw ? 1 : 0);
				GlobalClass.CurrentPlayer.Account = username;
				GlobalClass.CurrentPlayer.Pwd = password;
				
				Showqipao = false;
				//连接
				if (!ParentObject.HallClient.IsConnected) {
					ParentObject.HallClient.ConnectServer (GlobalClass.HallInfo.lobbyIpAddr, GlobalClass.HallInfo.port);
				} else {
					ParentObject.HallClient.LoginIn (Config.GetInstance ().GetNodeValue ("Config/Hall/ZoneName"), username, password);
				}
			}
		} else {
			GUI.Label(new Rect(133f, 205f, 118f, 36f), " ", "bt_login4");
		}
		
	}

	//下拉
	private void Mywindow(int windowID)
	{
		GUI.contentColor = Color.white;
		// Rows are 20 pixels apart. Choosing one fills both fields and closes the list.
		for (int i = 0; i < HistoryPlayers.Count; ++i) {
		
			PlayerLoginInfo p = HistoryPlayers [i];
			if (GUI.Button(new Rect(2, i * 20, 136, 20), p.Name, "Dropdownlbg"))
			{
				username = p.Name;
				password = p.Pwd;
				ShowDroplist = false;
			}
		}
	}

	//气泡
	IEnumerator ShowQipao(float time)
	{
		// Shows the bubble for the given number of seconds. Callers start this coroutine on Hall,
		// since LoginClass has no base class that can run coroutines.
		Showqipao = true;
		yield return new WaitForSeconds(time);
		Showqipao = false;
	}

	private void QiPaoType()
	{
		// Draws at most one bubble per pass, and None draws nothing.
		if (Showqipao) {
			if (Qipaotishi == qipao.Namempty) {
				GUI.Label(new Rect(125, 50, 106, 40), "账号不能为空！", "baopao");
				return;
			}
			if (Qipaotishi == qipao.Pwempty) {
				GUI.Label(new Rect(125, 92, 106, 40), "密码不能为空！", "baopao");
				return;
			}
			if (Qipaotishi == qipao.Error) {
				GUI.Label(new Rect(117, 50, 150, 40), "您的账号或密码错误！", "baopao");
				return;
			}			
			if (Qipaotishi == qipao.Agree) {
				GUI.Label(new Rect(125, 118, 150, 40), "您是否同意条款？", "baopao");
				return;
			}
			if (Qipaotishi == qipao.havelogined) {
				GUI.Label(new Rect(125, 118, 160, 40), "你的账号已登陆游戏！", "baopao");
				return;
			}
			if (Qipaotishi == qipao.ConncetServerFaile) {
				GUI.Label(new Rect(100, 40, 165, 40), "连接服务器失败,稍后再试！", "baopao");
				return;
			}
			if (Qipaotishi == qipao.MemoryLimti) {
				GUI.Label(new Rect(100, 40, 165, 40), "内存不足1G,请升级内存！", "baopao");
				return;
			}
			if (Qipaotishi == qipao.InGame) {
				GUI.Label(new Rect(100, 40, 165, 40), "账号在游戏中，请稍后再试", "baopao");
				return;
			}
			if (Qipaotishi == LoginClass.qipao.NetError) {
			
				GUIStyle style = ParentObject.LoginSkin.GetStyle ("baopao");
				GUI.contentColor = Color.red;
				GUI.Label (new Rect (100, 40, 165, 40), "您的网络较差，请稍后重试", style);
				
				return;
			}
		}
	}

	//保存历史复选框
	private void JumpHallSence()
	{
	
		// Remembered logins keep the password and cap the list at 5. Otherwise only the name is
		// stored and the cap is 10. Inserting at index 0 puts this account first for the next
		// Init.
		if (IsRememberPw)//已经保存
		{
			PlayerLoginInfo p = new PlayerLoginInfo (username, password , false);
			HistoryPlayers.Remove (p);
			HistoryPlayers.Insert (0, p);
			while (HistoryPlayers.Count > 5) {
				HistoryPlayers.RemoveAt (HistoryPlayers.Count - 1);
			}
		} else {
			PlayerLoginInfo p = new PlayerLoginInfo (username, string.Empty , false);
			HistoryPlayers.Remove (p);
			HistoryPlayers.Insert (0, p);
			while (HistoryPlayers.Count > 10) {
				HistoryPlayers.RemoveAt (HistoryPlayers.Count - 1);
			}
		}
		PlayerPrefs.SetString ("playerlogininfolist", HistoryPlayers.ToString ());

		// The request is sent and the heartbeat started before the scene switch, whether or not
		// resources are ready.
		ParentObject.HallClient.SendData(200,215);
		ParentObject.StartHeart();
		if (GlobalClass.LoadLoginRes) {
			JumpHallSenceHelp ();
		}else{
			IsJumpHallHelp = true;
			Common.Log("资源不能没有加载。。。。。。。。。。。。。");
			
			
		}
	}

	/// <summary>
	/// Set when the switch is deferred; ShowWindow clears it and finishes the switch.
	/// </summary>
	private bool IsJumpHallHelp = false;//是否已经挑转 防多次跳转
	private void JumpHallSenceHelp() {
			// Flags that hall data should be requested, then resizes to the 1024×768 hall window.
			ParentObject.InitData ();
			GlobalClass.IsRequestHallData = true;
			UnityEngine.Screen.SetResolution (1024, 768, false);
	}

	#endregion

	#region  OfflineCallback

	//一： 登陆失败密码错误
	public void LoginFail(object message)
	{
		// This callback and PasswordWrong both show the same Error bubble for 2.5 s and unlock the
		// form.
		Qipaotishi = qipao.Error;
		IsStartLoadIng = false;
		ParentObject.StartCoroutine(ShowQipao(2.5f));
	}
	
	//游戏中
	public void AccountNotExist(object message)
	{
		// Shows the account-in-game bubble and unlocks the form.
		Qipaotishi = qipao.InGame;
		Common.Log ("__________________________________________________");
		IsStartLoadIng = false;
		ParentObject.StartCoroutine(ShowQipao(2.5f));
	}

	//账号密码错误
	public void PasswordWrong(object message)
	{
		Qipaotishi = qipao.Error;
		IsStartLoadIng = false;
		ParentObject.StartCoroutine(ShowQipao(2.5f));
	}

	//账号重复
	public void RepeatLogin(object message)
	{
		Qipaotishi = qipao.havelogined;
		IsStartLoadIng = false;
		ParentObject.StartCoroutine(ShowQipao(2.5f));
	}

	//连接服务器成功(登陆大厅房间成功则 跳转游戏)
	public void LobbyLoginSuccess(object message)
	{
		// This is the only path in this class to JumpHallSence.
		JumpHallSence();
	}

	#endregion
}
