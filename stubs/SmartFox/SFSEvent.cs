// Stand-in for SmartFoxClientAPI.SFSEvent (SmartFox 1.x .NET client): the static handler fields the client dispatches through.
using System.Collections;
using SmartFoxClientAPI.Data;

namespace SmartFoxClientAPI
{
    public class SFSEvent
    {
        public delegate void OnConnectionDelegate(bool success, string error);
        public delegate void OnConnectionLostDelegate();
        public delegate void OnLoginDelegate(bool success, string name, string error);
        public delegate void OnLogoutDelegate();
        public delegate void OnRoomListUpdateDelegate(Hashtable roomList);
        public delegate void OnJoinRoomDelegate(Room room);
        public delegate void OnUserCountChangeDelegate(Room room);
        public delegate void OnUserLeaveRoomDelegate(int roomId, int userId, string userName);
        public delegate void OnExtensionResponseDelegate(object dataObj, string type);
        public delegate void OnDebugMessageDelegate(string message);

        // Read when an event is dispatched, so the handler assigned last receives it.
        public static OnConnectionDelegate onConnection;
        public static OnConnectionLostDelegate onConnectionLost;
        public static OnLoginDelegate onLogin;
        public static OnLogoutDelegate onLogout;
        public static OnRoomListUpdateDelegate onRoomListUpdate;
        public static OnJoinRoomDelegate onJoinRoom;
        public static OnUserCountChangeDelegate onUserCountChange;
        public static OnUserLeaveRoomDelegate onUserLeaveRoom;
        public static OnExtensionResponseDelegate onExtensionResponse;
        public static OnDebugMessageDelegate onDebugMessage;
    }
}
