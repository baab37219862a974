// Stand-in for SmartFoxClientAPI.SmartFoxClient (SmartFox 1.x .NET client): talks to the in-process SmartFoxServerStandIn.GameServer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SmartFoxClientAPI.Data;
using SmartFoxServerStandIn;

namespace SmartFoxClientAPI
{
    public class SmartFoxClient
    {
        private readonly Queue<Action> events = new Queue<Action>();
        private readonly object sync = new object();
        private bool connected;

        // What the client has learnt from the server: cleared on connect and on disconnection.
        internal string LoginName;
        internal Hashtable RoomList = new Hashtable();
        internal Room ActiveRoom;

        public SmartFoxClient(bool debug)
        {
        }

        /// <summary>true: events wait in the queue for ProcessEventQueue(); false: they are dispatched at once.</summary>
        public bool runInQueueMode { get; set; } = true;

        /// <summary>Kept for the callers; the in-process connection has no fallback to tunnel.</summary>
        public bool smartConnect { get; set; }

        /// <summary>Kept for the callers; the in-process connection is not polled.</summary>
        public void SetSocketPollDelay(int delay)
        {
        }

        public bool IsConnected()
        {
            return connected;
        }

        /// <summary>Connects if the GameServer listens on ipAdr:port (onConnection(true, "")), else onConnection(false, reason). Nothing when already connected.</summary>
        public void Connect(string ipAdr, int port)
        {
            if (connected)
                return;
            GameServer.Record("connect " + ipAdr + ":" + port);
            string error;
            if (GameServer.Accepts(ipAdr, port, out error))
            {
                ClearState();
                connected = true;
                GameServer.Connected(this);
                Deliver(() => SFSEvent.onConnection?.Invoke(true, ""));
            }
            else
            {
                Deliver(() => SFSEvent.onConnection?.Invoke(false, error));
            }
        }

        /// <summary>Closes the connection; as the 1.x client does, this dispatches onConnectionLost.</summary>
        public void Disconnect()
        {
            if (!connected)
                return;
            GameServer.Record("disconnect");
            connected = false;
            ClearState();
            Deliver(() => SFSEvent.onConnectionLost?.Invoke());
        }

        public void Login(string zone, string name, string pass)
        {
            if (Send("login zone=" + zone + " name=" + name + " pwd=" + pass))
                LoginName = name;
        }

        public void Logout()
        {
            Send("logout");
        }

        public void SendXtMessage(string xtName, string cmd, ICollection paramObj)
        {
            SendXtMessage(xtName, cmd, paramObj, "xml");
        }

        public void SendXtMessage(string xtName, string cmd, ICollection paramObj, string type)
        {
            string line = "xt ext=" + xtName + " cmd=" + cmd + " type=" + type;
            if (paramObj != null)
                line += " params={" + Format(paramObj) + "}";
            Send(line);
        }

        /// <summary>newRoom: a room name, a room id or a Room. The join itself comes from GameServer.SendJoinRoom.</summary>
        public void JoinRoom(object newRoom)
        {
            Room room = newRoom as Room;
            if (room == null && newRoom is string)
                room = GetRoomByName((string)newRoom);
            if (room == null && newRoom is int)
                room = RoomList[(int)newRoom] as Room;
            string what = room != null ? "id=" + room.Id + " name=" + room.GetName() : "room=" + newRoom;
            Send("joinRoom " + what);
        }

        public void AutoJoin()
        {
            Send("autoJoin");
        }

        /// <summary>A room of the last room list the server sent, or null.</summary>
        public Room GetRoomByName(string roomName)
        {
            lock (sync)
                return RoomList.Values.Cast<Room>().FirstOrDefault(r => r.GetName() == roomName);
        }

        /// <summary>The room the server last said this client joined, or null.</summary>
        public Room GetActiveRoom()
        {
            return ActiveRoom;
        }

        /// <summary>Dispatches the queued events, in order, through SFSEvent's handlers.</summary>
        public void ProcessEventQueue()
        {
            while (true)
            {
                Action next;
                lock (sync)
                {
                    if (events.Count == 0)
                        return;
                    next = events.Dequeue();
                }
                next();
            }
        }

        private bool Send(string line)
        {
            if (!connected)
                return false;
            GameServer.Record(line);
            return true;
        }

        // ---- used by GameServer ----

        internal void Deliver(Action dispatch)
        {
            if (!runInQueueMode)
            {
                dispatch();
                return;
            }
            lock (sync)
                events.Enqueue(dispatch);
        }

        /// <summary>GameServer.Reset: closed without an event, queue emptied.</summary>
        internal void Forget()
        {
            connected = false;
            ClearState();
            lock (sync)
                events.Clear();
        }

        private void ClearState()
        {
            LoginName = null;
            ActiveRoom = null;
            lock (sync)
                RoomList = new Hashtable();
        }

        private static string Format(ICollection items)
        {
            if (items is IDictionary dict)
                return string.Join(", ", dict.Keys.Cast<object>().Select(k => k + "=" + dict[k])
                    .OrderBy(s => s, StringComparer.Ordinal));
            return string.Join(", ", items.Cast<object>());
        }
    }
}
