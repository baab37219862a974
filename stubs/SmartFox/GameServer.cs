// Stand-in for the SmartFox game server (not a SmartFox type): in-process, reports each request, sends only what a script or test says.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using SmartFoxClientAPI;
using SmartFoxClientAPI.Data;

namespace SmartFoxServerStandIn
{
    /// <summary>
    /// Listens on the addresses given to Listen; a client's Connect to one of them succeeds, any other fails.
    /// Every request a connected client sends is raised through RequestSent as one line:
    /// <c>connect 127.0.0.1:9339</c>, <c>login zone=Z name=N pwd=P</c>, <c>logout</c>, <c>disconnect</c>,
    /// <c>xt ext=E cmd=C type=T [params={k=v, ...}]</c>, <c>joinRoom id=1 name=R</c> (or <c>joinRoom room=R</c> for a
    /// room the client doesn't know), <c>autoJoin</c>.
    /// It never answers by itself beyond the connect result. The Send* methods go to the most recently connected
    /// client that is still connected; they return false (and write a line to the console) when there is none.
    /// Events reach that client's queue and are dispatched by its ProcessEventQueue() (at once if runInQueueMode is false).
    /// </summary>
    public static class GameServer
    {
        private static readonly object sync = new object();
        private static readonly HashSet<string> listening = new HashSet<string>();
        private static readonly List<SmartFoxClient> clients = new List<SmartFoxClient>();

        /// <summary>Raised with each request line as it is recorded.</summary>
        public static event Action<string> RequestSent;

        /// <summary>Accept connections on host:port ("localhost" and "127.0.0.1" are the same host). May be called for several addresses.</summary>
        public static void Listen(string host, int port)
        {
            lock (sync)
                listening.Add(Address(host, port));
        }

        /// <summary>Back to the start: no addresses, no RequestSent handlers; every client is closed
        /// (without an event) and its queue emptied. SFSEvent's handlers are left as they are.</summary>
        public static void Reset()
        {
            List<SmartFoxClient> old;
            lock (sync)
            {
                listening.Clear();
                old = clients.ToList();
                clients.Clear();
            }
            RequestSent = null;
            foreach (var c in old)
                c.Forget();
        }

        /// <summary>onLogin(success, name, error); name defaults to the name of the client's last login request.</summary>
        public static bool SendLogin(bool success, string error, string name = null)
        {
            return Deliver("login", c =>
            {
                string who = name ?? c.LoginName ?? "";
                return () => SFSEvent.onLogin?.Invoke(success, who, error ?? "");
            });
        }

        /// <summary>Replaces the client's room list with these rooms (ids 1, 2, ... in order) and sends
        /// onRoomListUpdate(Hashtable id -> Room). GetRoomByName finds them afterwards.</summary>
        public static bool SendRoomList(params string[] roomNames)
        {
            return Deliver("room list", c =>
            {
                var list = new Hashtable();
                for (int i = 0; i < roomNames.Length; i++)
                    list[i + 1] = new Room(i + 1, roomNames[i]);
                c.RoomList = list;
                return () => SFSEvent.onRoomListUpdate?.Invoke(list);
            });
        }

        /// <summary>The client joined this room (taken from its room list, added to it if missing):
        /// GetActiveRoom returns it, and onJoinRoom(room) is sent.</summary>
        public static bool SendJoinRoom(string roomName)
        {
            return Deliver("join room", c =>
            {
                Room room = c.GetRoomByName(roomName);
                if (room == null)
                {
                    int id = c.RoomList.Count == 0 ? 1 : c.RoomList.Keys.Cast<int>().Max() + 1;
                    room = new Room(id, roomName);
                    c.RoomList[id] = room;
                }
                c.ActiveRoom = room;
                return () => SFSEvent.onJoinRoom?.Invoke(room);
            });
        }

        /// <summary>An extension response in "str" format: onExtensionResponse(new string[] { "xt", "-1", base64 }, "str").
        /// base64 = the 20-byte NetMessageHead followed by the body.</summary>
        public static bool SendPacket(string base64)
        {
            var data = new string[] { "xt", "-1", base64 };
            return Deliver("packet", c => () => SFSEvent.onExtensionResponse?.Invoke(data, "str"));
        }

        /// <summary>onExtensionResponse(data, type) as given; for type "json" a string is parsed into a LitJson JsonData first.</summary>
        public static bool SendExtension(object data, string type)
        {
            object payload = type == "json" && data is string text ? JsonMapper.ToObject(text) : data;
            return Deliver("extension", c => () => SFSEvent.onExtensionResponse?.Invoke(payload, type));
        }

        // ---- used by SmartFoxClient ----

        internal static bool Accepts(string host, int port, out string error)
        {
            lock (sync)
            {
                if (listening.Contains(Address(host, port)))
                {
                    error = "";
                    return true;
                }
            }
            error = "Connection refused: no server listens on " + host + ":" + port;
            return false;
        }

        internal static void Connected(SmartFoxClient client)
        {
            lock (sync)
            {
                clients.Remove(client);
                clients.Add(client);
            }
        }

        internal static void Record(string line)
        {
            RequestSent?.Invoke(line);
        }

        private static bool Deliver(string what, Func<SmartFoxClient, Action> makeEvent)
        {
            SmartFoxClient client = Target(what);
            if (client == null)
                return false;
            client.Deliver(makeEvent(client));
            return true;
        }

        private static SmartFoxClient Target(string what)
        {
            lock (sync)
            {
                clients.RemoveAll(c => !c.IsConnected());
                if (clients.Count > 0)
                    return clients[clients.Count - 1];
            }
            Console.WriteLine("[server] no connected client: " + what + " not delivered");
            return null;
        }

        private static string Address(string host, int port)
        {
            string h = (host ?? "").Trim().ToLowerInvariant();
            if (h == "localhost")
                h = "127.0.0.1";
            return h + ":" + port;
        }
    }
}
