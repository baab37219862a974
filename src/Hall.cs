using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// 大厅场景脚本（第一个场景 "Hall"）：登录前由 LoginClass 画登录窗口，登录成功后显示大厅
/// （玩家昵称、金币、神奇币、奖券、在线人数，选择游戏后的房间列表）。
/// The hall talks to the hall server through HallClient (SmartFox's hall connection); the SmartFox
/// events of both connections come to this script (CommonParent sets the SFSEvent handlers), and
/// login results are handed to the LoginClass while the login window is up.
/// </summary>
public partial class Hall : CommonParent
{
    #region 场景资源（场景里设置）
    /// <summary>Skin of the login window.</summary>
    public GUISkin LoginSkin;
    /// <summary>Login window background (384x260).</summary>
    public Texture2D Loginbg;
    /// <summary>One block of the loading bar drawn while logging in.</summary>
    public Texture2D LoadSingleImg;
    #endregion

    /// <summary>The hall server connection.</summary>
    public SmartFox HallClient = new SmartFox();

    private LoginClass login;
    /// <summary>True once logged in and InitData ran: the hall instead of the login window.</summary>
    private bool isInHall = false;
    /// <summary>The hall's panels: friends and my info on the right, the announcement frame and the scroll bar.</summary>
    private HallRightNavUI hrnav;
    private AnnouncementFrameView announcementFrame;
    private AnnouncementView announcementView;
    private AdvertisementView adView;
    /// <summary>The logo, the menu (its settings window) and the screenshot button at the top of the hall page.</summary>
    private readonly ToolBar toolBar = new ToolBar();

    void Awake()
    {
        login = new LoginClass(this);
        ReturnFromRoom();
    }

    void Update()
    {
        // The loading bar steps one block every changeInterval seconds, across 18 blocks.
        TheTime = (int)(Time.time / changeInterval) % 18;
    }

    void OnGUI()
    {
        if (!isInHall)
        {
            login.ShowWindow();
        }
        else
        {
            ShowHall();
        }
        // The message box draws with the login resources' skin, so only once they are loaded.
        if (GlobalClass.LoadLoginRes && GlobalClass.MsgBox != null)
        {
            GlobalClass.MsgBox.Show();
        }
    }

    /// <summary>Pumps the events of the room connection (base) and of the hall connection.</summary>
    public override void FixedUpdate()
    {
        base.FixedUpdate();
        HallClient.ProcessEventQueue();
    }

    #region 大厅
    /// <summary>
    /// Called by LoginClass once logged in and the login resources are loaded: the hall page shows
    /// (game selection) and the player's data is logged.
    /// </summary>
    public void InitData()
    {
        isInHall = true;
        InitServices();
        hrnav = new HallRightNavUI(false, this, HallClient);
        announcementFrame = new AnnouncementFrameView();
        announcementView = new AnnouncementView(GUI.skin);
        StartCoroutine(announcementView.Chang());
        adView = new AdvertisementView();
        GlobalClass.CurrentHallState = CurrentState.GameSelect;
        LoadCommonResources();
        Common.Log("进入大厅：" + GlobalClass.CurrentPlayer.NickName + " 金币：" + GlobalClass.CurrentPlayer.WalletMoney);
    }

    /// <summary>The game update was cancelled: back to game selection.</summary>
    public void CancelDownLoad()
    {
        GlobalClass.CurrentHallState = CurrentState.GameSelect;
    }

    /// <summary>The logged-in hall: the links and the online count, the player's info, the rooms when a game is chosen, the tool bar.</summary>
    private void ShowHall()
    {
        if (ShowServices()) return;     // the open shop covers the whole hall page
        UserInfo me = GlobalClass.CurrentPlayer;
        GUI.Label(new Rect(20, 48, 300, 24), "账号：" + me.Account);
        UICommon.Default.ShowPublicElement();
        ShowGamesAndRooms();
        UICommon.Default.ShowMyInfo(this);
        hrnav.Show();
        announcementFrame.show();
        announcementView.show();
        adView.show();
        toolBar.show();
        if (PrivateDialogBox != null) PrivateDialogBox.Show();
    }
    #endregion

    #region 连接与登录（登录窗口打开时交给 LoginClass）
    public override void OnConnection(bool success, string error)
    {
        if (!isInHall)
        {
            login.OnConnection(success, error);
        }
        else
        {
            OnRoomConnection(success, error);
        }
    }

    public override void OnLogin(bool success, string name, string error)
    {
        if (!isInHall)
        {
            login.OnLogin(success, name, error);
        }
        else
        {
            OnRoomLogin(success, error);
        }
    }

    public void LoginFail(object message)
    {
        login.LoginFail(message);
    }

    public void AccountNotExist(object message)
    {
        login.AccountNotExist(message);
    }

    public void PasswordWrong(object message)
    {
        login.PasswordWrong(message);
    }

    public void RepeatLogin(object message)
    {
        login.RepeatLogin(message);
    }

    /// <summary>
    /// Login accepted. The body, when there is one, is the player's own record (PlayerList): it
    /// becomes the current player (ID, nickname, money...), read as the game scenes read a desk
    /// player's record, and its account when it has one. Then the login window saves the login
    /// and goes on into the hall.
    /// </summary>
    public override void LobbyLoginSuccess(object message)
    {
        base.LobbyLoginSuccess(message);
        byte[] body = message as byte[];
        if (body != null && body.Length >= Marshal.SizeOf(typeof(MessageStruct.PlayerList)))
        {
            MessageStruct.PlayerList play = DataParse.AnalysisData<MessageStruct.PlayerList>(body);
            UpdateDeskOtherUserInfo(play, GlobalClass.CurrentPlayer);
            string account = Common.CutAtNul(play.username);
            if (account.Length > 0)
            {
                GlobalClass.CurrentPlayer.Account = account;
            }
        }
        if (!isInHall)
        {
            login.LobbyLoginSuccess(message);
        }
    }
    #endregion
}
