using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hall's games and rooms: the game list (GameSelect), the rooms of the chosen game the hall server sends
/// (RoomSelect: GameList request 200/206, GameRoomList answer GameRoomInfo[]), and going into a room: the room
/// connection (SmartFox.Connection) connects to the room's ServiceIP:ServicePort, logs in there with zone "ip:port",
/// and once the room server accepts (RoomLoginResult, 100/7, resultID 0) the game's room scene loads.
/// </summary>
public partial class Hall
{
    /// <summary>A game of the hall: its ID, its name and the room scene its rooms open.</summary>
    private sealed class HallGame
    {
        public readonly int ID;
        public readonly string Name;
        public readonly string RoomScene;

        public HallGame(int id, string name, string roomScene)
        {
            ID = id;
            Name = name;
            RoomScene = roomScene;
        }
    }

    /// <summary>The games, in the hall's order. The scene names are the ones the game scenes go back to.</summary>
    private static readonly List<HallGame> HallGames = new List<HallGame>
    {
        new HallGame((int)GameID.DDZ, "斗地主", "DdzRoom"),
        new HallGame((int)GameID.YBMJ, "延边麻将", "YbmjRoom"),
        new HallGame((int)GameID.DZMJ, "大众麻将", "DzmjRoom"),
        new HallGame((int)GameID.YBHU, "延边花图", "HuaTuRoom"),
        new HallGame((int)GameID.ybhs, "延边红十", "YanBianHongShiRoom"),
        new HallGame((int)GameID.jlhs, "吉林红十", "JiLinHongShiRoom"),
        new HallGame((int)GameID.MJoker, "魔将", "MagicJokerRoom"),
    };

    /// <summary>The game whose rooms the hall shows (kept across scene loads, so the hall comes back to it).</summary>
    private static int selectedGameID = 0;

    /// <summary>True from choosing a room until its room server answered (or failed).</summary>
    private bool isEnteringRoom = false;

    /// <summary>Back from a room (a current room is set): still logged in to the hall, so the hall page shows again with
    /// the rooms of the game left.</summary>
    private void ReturnFromRoom()
    {
        if (!HallClient.IsConnected || GlobalClass.CurrentRoomInfo == null)
        {
            return;
        }
        CurrentState state = GlobalClass.CurrentHallState;
        InitData();
        GlobalClass.CurrentRoomInfo = null;
        if (state == CurrentState.RoomSelect && selectedGameID != 0)
        {
            ShowRoomListEX();
        }
    }

    /// <summary>The names of every game, for the friend lists (a friend's GameID shows as its game's name).</summary>
    private void InitGamesInfo()
    {
        if (GlobalClass.AllGamesInfo.Count > 0)
        {
            return;
        }
        foreach (HallGame game in HallGames)
        {
            GameInfo info = new GameInfo();
            info.ID = game.ID.ToString();
            info.Name = game.Name;
            GlobalClass.AllGamesInfo.Add(info);
        }
    }

    /// <summary>The resources every room and game share (desk list art, loading pictures), loaded once.</summary>
    private void LoadCommonResources()
    {
        InitGamesInfo();
        if (!GlobalClass.LoadCommonRes && !isLoadingCommonRes)
        {
            isLoadingCommonRes = true;
            StartCoroutine(new AssetsLoader.CoomonRes().Load());
        }
    }
    private static bool isLoadingCommonRes = false;

    /// <summary>The chosen game is up to date: ask the hall server for its rooms and show the room list.</summary>
    public void ShowRoomListEX()
    {
        GlobalClass.CurrentHallState = CurrentState.RoomSelect;
        GlobalClass.RoomList.Clear();
        MessageStruct.GameList gl = new MessageStruct.GameList();
        gl.uGameID = selectedGameID;
        HallClient.SendData(gl, 200, 206);
    }

    /// <summary>The rooms of the chosen game (200/206, GameRoomInfo[]); rooms of other games are left out.</summary>
    public void GameRoomList(object message)
    {
        List<MessageStruct.GameRoomInfo> rooms = DataParse.ByteListToStructList<MessageStruct.GameRoomInfo>((byte[])message);
        GlobalClass.RoomList.Clear();
        foreach (MessageStruct.GameRoomInfo roomInfo in rooms)
        {
            if (roomInfo.uGameID != selectedGameID)
            {
                continue;
            }
            RoomInfo room = NewRoomInfo(roomInfo);
            GlobalClass.RoomList.Remove(room);
            GlobalClass.RoomList.Add(room);
        }
        GlobalClass.RoomList.Sort();
        Common.Log("房间列表：" + GlobalClass.RoomList.Count + " 个房间");
    }

    /// <summary>The games (GameSelect) or the rooms of the chosen game (RoomSelect), each a button.</summary>
    private void ShowGamesAndRooms()
    {
        if (GlobalClass.CurrentHallState == CurrentState.GameSelect)
        {
            for (int i = 0; i < HallGames.Count; i++)
            {
                if (GUI.Button(new Rect(340, 20 + i * 34, 160, 30), HallGames[i].Name))
                {
                    selectedGameID = HallGames[i].ID;
                    // The game's update is checked first: GameUpdateEX calls ShowRoomListEX once it is up to date.
                    SelectGame(((GameID)HallGames[i].ID).ToString());
                }
            }
        }
        else if (GlobalClass.CurrentHallState == CurrentState.RoomSelect)
        {
            HallGame game = HallGames.Find(item => item.ID == selectedGameID);
            GUI.Label(new Rect(340, 20, 300, 24), game == null ? string.Empty : game.Name);
            if (GUI.Button(new Rect(660, 20, 90, 26), "返回游戏列表"))
            {
                GlobalClass.CurrentHallState = CurrentState.GameSelect;
                return;
            }
            for (int i = 0; i < GlobalClass.RoomList.Count; i++)
            {
                RoomInfo room = GlobalClass.RoomList[i];
                bool click = GUI.Button(new Rect(340, 54 + i * 34, 200, 30), room.RoomName);
                GUI.Label(new Rect(550, 54 + i * 34, 300, 30), room.OnlineUser + "/" + room.Maxuser + "  底注：" + room.Coin + "  进入金币：" + room.LimitMoney);
                if (click && !isEnteringRoom)
                {
                    EnterRoom(room);
                }
            }
        }
    }

    /// <summary>Goes into a room: enough money, the common resources loaded, then the room server is connected to.</summary>
    private void EnterRoom(RoomInfo room)
    {
        if (GlobalClass.CurrentPlayer.WalletMoney < room.LimitMoney)
        {
            MessageBufferStruct msg = new MessageBufferStruct();
            msg.MsgType = MsgDialogType.Infomation;
            msg.Msg = "您的金币少于" + room.LimitMoney + "，不能进入该房间！";
            GlobalClass.MsgBox.AddToBuffer(msg);
            return;
        }
        if (!GlobalClass.LoadCommonRes)
        {
            Common.Log("公共资源加载中，请稍候");
            return;
        }
        isEnteringRoom = true;
        IsConnectIngAnotherServer = true;
        GlobalClass.CurrentRoomInfo = room;
        Common.Log("进入房间：" + room.RoomName);
        ConnectServer(room.ServiceIP, room.ServicePort);
    }

    /// <summary>The room connection's result while in the hall: connected, the player logs in to the room's zone.</summary>
    private void OnRoomConnection(bool success, string error)
    {
        if (!isEnteringRoom)
        {
            base.OnConnection(success, error);
            return;
        }
        if (success)
        {
            LoginIn(ReConnectIP + ":" + ReConnectPort, GlobalClass.CurrentPlayer.Account, GlobalClass.CurrentPlayer.Pwd);
        }
        else
        {
            RoomFailed("连接服务器失败.........");
        }
    }

    /// <summary>The room zone's login: refused, the player stays in the hall; accepted, RoomLoginResult follows.</summary>
    private void OnRoomLogin(bool success, string error)
    {
        if (isEnteringRoom && !success)
        {
            RoomFailed("房间登陆失败：" + error);
        }
    }

    /// <summary>
    /// The room server's answer to the login (100/7, RoomLoginInfo): resultID 0 lets the player in, and the game's room
    /// scene loads (it asks for the desks); anything else is shown and the player stays in the hall.
    /// </summary>
    public void RoomLoginResult(object message)
    {
        if (!isEnteringRoom)
        {
            return;
        }
        MessageStruct.RoomLoginInfo info = DataParse.AnalysisData<MessageStruct.RoomLoginInfo>((byte[])message);
        if (info.resultID != 0)
        {
            RoomFailed("房间登陆失败，未知错误。ErrorType=" + info.resultID);
            return;
        }
        GlobalClass.LabaCount = info.labaCount;
        GlobalClass.IsRequestDeskData = false;
        GlobalClass.RoomUsersList.Clear();
        GlobalClass.RoomDeskList.Clear();
        GlobalClass.OtherUsersInRoom.Clear();
        GlobalClass.CurrentHallState = CurrentState.DeskSelect;
        HallGame game = HallGames.Find(item => item.ID == GlobalClass.CurrentRoomInfo.GameID);
        if (game == null)
        {
            RoomFailed("没有这个游戏：" + GlobalClass.CurrentRoomInfo.GameID);
            return;
        }
        isEnteringRoom = false;
        IsConnectIngAnotherServer = false;
        Common.Log("进入房间场景：" + game.RoomScene);
        Application.LoadLevel(game.RoomScene);
    }

    private void RoomFailed(string message)
    {
        isEnteringRoom = false;
        IsConnectIngAnotherServer = false;
        GlobalClass.CurrentRoomInfo = null;
        if (SmartClient.IsConnected())
        {
            SmartClient.Disconnect();
        }
        MessageBufferStruct msg = new MessageBufferStruct();
        msg.MsgType = MsgDialogType.Infomation;
        msg.Msg = message;
        GlobalClass.MsgBox.AddToBuffer(msg);
        Common.Log(message);
    }
}
