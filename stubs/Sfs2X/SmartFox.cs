// A small working replacement for the SmartFox client API: the SmartFox client (Sfs2X).
//
// It speaks its own plain protocol with the game-server stand-in: one JSON object per line over
// TCP, UTF-8, each with its kind in "t". Users are {"id","name","vars":{name:value}}, rooms
// {"id","name"}; "params"/"data" are SFSObjects written as plain JSON objects.
//   client -> server
//     {"t":"login","user","pass","zone","params":{...}}     answered by login or loginError
//     {"t":"logout"}                                        answered by logout
//     {"t":"ext","cmd","params":{...},"room"?:id}            answered by ext
//     {"t":"pubmsg","msg","room":id}                        echoed to the room (sender too)
//     {"t":"privmsg","msg","to":userId}                     sent to the recipient and echoed
//     {"t":"uvars","vars":{name:value}}                     uvars to the user and its room
//     {"t":"leave","room":id}                               userExit to the room (leaver too)
//   server -> client
//     {"t":"login","user":{...},"data":{...}}               SFSEvent.LOGIN (user, data)
//     {"t":"loginError","msg","code"}                       LOGIN_ERROR (errorMessage, errorCode)
//     {"t":"logout"}                                        LOGOUT
//     {"t":"ext","cmd","params":{...},"room"?:{...}}         EXTENSION_RESPONSE (cmd, params, sourceRoom)
//     {"t":"roomJoin","room":{...}}                         ROOM_JOIN (room)
//     {"t":"userEnter","room":{...},"user":{...}}           USER_ENTER_ROOM (room, user)
//     {"t":"userExit","room":{...},"user":{...}}            USER_EXIT_ROOM (room, user)
//     {"t":"pubmsg","room":{...},"sender":{...},"msg"}      PUBLIC_MESSAGE (room, sender, message)
//     {"t":"privmsg","sender":{...},"msg"}                  PRIVATE_MESSAGE (sender, message)
//     {"t":"uvars","user":{...},"changed":[names]}          USER_VARIABLES_UPDATE (user, changedVars)
// CONNECTION (success, errorMessage) and CONNECTION_LOST (reason) are raised by the client itself.
// A reading thread queues what arrives; ProcessEvents delivers it on the caller's thread.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Requests;

namespace Sfs2X
{
    public class SmartFox
    {
        private const int ReplyTimeoutMs = 5000;

        private class Waiting
        {
            public string Kind;
            public DateTime Until;
            public bool Done;
        }

        private readonly ConcurrentQueue<JsonObject> inbox = new ConcurrentQueue<JsonObject>();
        private readonly Dictionary<string, List<EventListenerDelegate>> listeners = new Dictionary<string, List<EventListenerDelegate>>();
        private readonly Dictionary<int, User> users = new Dictionary<int, User>();
        private readonly List<Waiting> waiting = new List<Waiting>();
        private TcpClient client;
        private StreamWriter writer;
        private volatile bool connected;
        private volatile bool manualClose;

        public bool IsConnected { get { return connected; } }
        public User MySelf { get; private set; }
        public Room LastJoinedRoom { get; private set; }

        public void AddEventListener(string eventType, EventListenerDelegate listener)
        {
            List<EventListenerDelegate> list;
            if (!listeners.TryGetValue(eventType, out list)) listeners[eventType] = list = new List<EventListenerDelegate>();
            list.Add(listener);
        }

        public void RemoveAllEventListeners() { listeners.Clear(); }

        public void Connect(string host, int port)
        {
            TcpClient c = new TcpClient();
            client = c;
            manualClose = false;
            Await("connection");
            Task.Run(() => {
                try {
                    if (!c.ConnectAsync(host, port).Wait(ReplyTimeoutMs)) throw new TimeoutException("Connection timed out");
                    writer = new StreamWriter(c.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
                    connected = true;
                    inbox.Enqueue(new JsonObject { ["t"] = "connection", ["success"] = true });
                    new Thread(() => Read(c)) { IsBackground = true, Name = "SmartFox reader" }.Start();
                } catch (Exception e) {
                    Exception inner = e is AggregateException && e.InnerException != null ? e.InnerException : e;
                    inbox.Enqueue(new JsonObject { ["t"] = "connection", ["success"] = false, ["msg"] = inner.Message });
                }
            });
        }

        public void Disconnect()
        {
            manualClose = true;
            connected = false;
            Settle("connectionLost");
            if (client != null) client.Close();
        }

        public void Send(IRequest request)
        {
            BaseRequest req = (BaseRequest)request;
            // A request sent while not connected is dropped here with no log or event. The real
            // client logs a warning that the request cannot be sent.
            if (!connected) return;
            try {
                writer.WriteLine(req.ToMessage(this).ToJsonString());
                if (req.Reply != null) Await(req.Reply);
            } catch (IOException) {
                // The reading thread reports the lost connection.
            }
        }

        public void ProcessEvents()
        {
            JsonObject m;
            while (inbox.TryDequeue(out m)) {
                string kind = (string)m["t"];
                BaseEvent evt = ToEvent(kind, m);
                Settle(kind == "loginError" ? "login" : kind);
                List<EventListenerDelegate> list;
                if (evt != null && listeners.TryGetValue(evt.Type, out list)) {
                    foreach (EventListenerDelegate l in list.ToArray()) l(evt);
                }
            }
        }

        // Tells the host that an answer is awaited, until it is delivered or times out.
        private void Await(string kind)
        {
            Waiting w = new Waiting { Kind = kind, Until = DateTime.UtcNow.AddMilliseconds(ReplyTimeoutMs) };
            lock (waiting) waiting.Add(w);
            UnityEngine.Engine.AddPending(() => !w.Done && DateTime.UtcNow < w.Until);
        }

        private void Settle(string kind)
        {
            lock (waiting) {
                bool all = kind == "connectionLost";   // a closed connection answers nothing more
                foreach (Waiting w in waiting.ToArray()) {
                    if (w.Done || DateTime.UtcNow >= w.Until) { waiting.Remove(w); continue; }
                    if (!all && w.Kind != kind) continue;
                    w.Done = true;
                    waiting.Remove(w);
                    if (!all) break;
                }
            }
        }

        private void Read(TcpClient c)
        {
            try {
                StreamReader reader = new StreamReader(c.GetStream(), Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null) {
                    if (line.Trim().Length > 0) inbox.Enqueue(JsonNode.Parse(line).AsObject());
                }
            } catch (Exception) {
                // A closed socket or a broken line ends the connection.
            }
            if (c == client) {
                connected = false;
                inbox.Enqueue(new JsonObject { ["t"] = "connectionLost", ["reason"] = manualClose ? "manual" : "unknown" });
            }
        }

        private BaseEvent ToEvent(string kind, JsonObject m)
        {
            Hashtable p = new Hashtable();
            switch (kind) {
                case "connection":
                    p["success"] = (bool)m["success"];
                    if (m["msg"] != null) p["errorMessage"] = (string)m["msg"];
                    return new SFSEvent(SFSEvent.CONNECTION, p);
                case "connectionLost":
                    MySelf = null;
                    LastJoinedRoom = null;
                    users.Clear();
                    p["reason"] = (string)m["reason"];
                    return new SFSEvent(SFSEvent.CONNECTION_LOST, p);
                case "login":
                    MySelf = ToUser(m["user"]);
                    p["user"] = MySelf;
                    p["data"] = SFSObject.FromJson(m["data"] as JsonObject);
                    return new SFSEvent(SFSEvent.LOGIN, p);
                case "loginError":
                    p["errorMessage"] = (string)m["msg"];
                    p["errorCode"] = m["code"] != null ? (short)(int)m["code"] : (short)0;
                    return new SFSEvent(SFSEvent.LOGIN_ERROR, p);
                case "logout":
                    MySelf = null;
                    LastJoinedRoom = null;
                    return new SFSEvent(SFSEvent.LOGOUT, p);
                case "ext":
                    p["cmd"] = (string)m["cmd"];
                    p["params"] = SFSObject.FromJson(m["params"] as JsonObject);
                    p["sourceRoom"] = ToRoom(m["room"]);
                    return new SFSEvent(SFSEvent.EXTENSION_RESPONSE, p);
                case "roomJoin":
                    LastJoinedRoom = ToRoom(m["room"]);
                    p["room"] = LastJoinedRoom;
                    return new SFSEvent(SFSEvent.ROOM_JOIN, p);
                case "userEnter":
                case "userExit": {
                        Room room = ToRoom(m["room"]);
                        User user = ToUser(m["user"]);
                        p["room"] = room;
                        p["user"] = user;
                        if (kind == "userEnter") return new SFSEvent(SFSEvent.USER_ENTER_ROOM, p);
                        if (user == MySelf && LastJoinedRoom != null && room != null && LastJoinedRoom.Id == room.Id) LastJoinedRoom = null;
                        return new SFSEvent(SFSEvent.USER_EXIT_ROOM, p);
                    }
                case "pubmsg":
                    p["room"] = ToRoom(m["room"]);
                    p["sender"] = ToUser(m["sender"]);
                    p["message"] = (string)m["msg"];
                    return new SFSEvent(SFSEvent.PUBLIC_MESSAGE, p);
                case "privmsg":
                    p["sender"] = ToUser(m["sender"]);
                    p["message"] = (string)m["msg"];
                    return new SFSEvent(SFSEvent.PRIVATE_MESSAGE, p);
                case "uvars": {
                        p["user"] = ToUser(m["user"]);
                        List<string> changed = new List<string>();
                        JsonArray names = m["changed"] as JsonArray;
                        if (names != null) foreach (JsonNode n in names) changed.Add((string)n);
                        p["changedVars"] = changed;
                        return new SFSEvent(SFSEvent.USER_VARIABLES_UPDATE, p);
                    }
            }
            return null;
        }

        // One User object per id, so variable updates reach every holder of it.
        private User ToUser(JsonNode node)
        {
            if (node == null) return null;
            int id = (int)node["id"];
            User user;
            if (!users.TryGetValue(id, out user)) users[id] = user = new User(id, (string)node["name"]);
            JsonObject vars = node["vars"] as JsonObject;
            if (vars != null) {
                foreach (KeyValuePair<string, JsonNode> kv in vars) user.SetVariable(new SFSUserVariable(kv.Key, kv.Value == null ? null : kv.Value.ToString()));
            }
            return user;
        }

        private static Room ToRoom(JsonNode node)
        {
            // Each message builds a new Room, so two events about one room carry different objects
            // and must be matched by Id. The real client keeps one Room per id in its room
            // manager.
            return node == null ? null : new Room((int)node["id"], (string)node["name"]);
        }
    }
}
