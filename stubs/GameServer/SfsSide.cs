// The SmartFox side of the game-server stand-in: a TCP listener on 127.0.0.1 speaking the plain protocol of stubs/Sfs2X/SmartFox.cs (one JSON object per line).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
	/// <summary>One connected client; Account is set once it logged in with a session the HTTP side issued.</summary>
	public class SfsUser
	{
		public Account Account;
		public int Id;
		public string Name;
		public readonly Dictionary<string, string> Vars = new Dictionary<string, string>();
		public SfsRoom Room;
		internal TcpClient Client;
		internal StreamWriter Writer;
	}

	public class SfsRoom
	{
		public int Id;
		public string Name;
		public readonly List<SfsUser> Users = new List<SfsUser>();
	}

	/// <summary>Answers one extension request: the parsed JSON of its "...Req" parameter in, the "response" JSON out.</summary>
	public delegate JsonNode SfsExtension(SfsUser user, JsonNode request);

	public partial class SfsSide
	{
		static readonly JsonSerializerOptions Plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		readonly State state;
		readonly int port;
		readonly object sync = new object();
		readonly List<SfsUser> users = new List<SfsUser>();
		readonly Dictionary<string, SfsRoom> rooms = new Dictionary<string, SfsRoom>();
		readonly Dictionary<string, SfsExtension> extensions = new Dictionary<string, SfsExtension>();
		TcpListener listener;
		int nextRoomId = 1;

		public SfsSide(State state, int port)
		{
			this.state = state;
			this.port = port;
			extensions["UserList"] = UserList;
			extensions["KeepAlive"] = (u, req) => new JsonObject();
			RegisterLobby();
		}

		// The lobby adds its extension commands in its own file.
		partial void RegisterLobby();

		public void Start()
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Thread t = new Thread(Accept);
			t.IsBackground = true;
			t.Start();
		}

		/// <summary>Puts the user in the room of that name (made on first use), leaving its previous room.</summary>
		public void Join(SfsUser user, string roomName)
		{
			lock (sync)
			{
				SfsRoom room;
				if (!rooms.TryGetValue(roomName, out room))
				{
					// Unlike SmartFox, where a room has to exist before anyone can join it, a name
					// not seen before makes a new room here. Room ids count up from 1, and this
					// code never removes a room.
					rooms[roomName] = room = new SfsRoom { Id = nextRoomId++, Name = roomName };
				}
				if (user.Room == room) return;
				Leave(user);
				room.Users.Add(user);
				user.Room = room;
				Send(user, new JsonObject { ["t"] = "roomJoin", ["room"] = RoomJson(room) });
				foreach (SfsUser other in room.Users)
				{
					if (other != user) Send(other, new JsonObject { ["t"] = "userEnter", ["room"] = RoomJson(room), ["user"] = UserJson(user) });
				}
			}
		}

		void Accept()
		{
			while (true)
			{
				TcpClient client;
				try { client = listener.AcceptTcpClient(); }
				catch (SocketException) { return; }
				catch (ObjectDisposedException) { return; }
				SfsUser user = new SfsUser { Client = client };
				user.Writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
				Thread t = new Thread(() => Serve(user));
				t.IsBackground = true;
				t.Start();
			}
		}

		void Serve(SfsUser user)
		{
			try
			{
				StreamReader reader = new StreamReader(user.Client.GetStream(), Encoding.UTF8);
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					if (line.Trim().Length == 0) continue;
					try
					{
						JsonObject m = JsonNode.Parse(line).AsObject();
						lock (sync) Handle(user, m);
					}
					catch (Exception e) when (!(e is IOException)) { Console.Error.WriteLine("sfs: bad message " + line + ": " + e.Message); }
				}
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
			lock (sync)
			{
				Leave(user);
				users.Remove(user);
			}
			user.Client.Close();
		}

		void Handle(SfsUser user, JsonObject m)
		{
			string kind = (string)m["t"];
			// Logged as the HTTP side logs its paths: the kind, an extension's command, the user variables set.
			Console.WriteLine("SFS " + kind + (kind == "ext" ? " " + (string)m["cmd"] : kind == "uvars" ? " " + m["vars"].ToJsonString(Plain) : ""));
			if (kind == "login")
			{
				Login(user, m);
				return;
			}
			if (user.Account == null) return;   // nothing else before a login
			switch (kind)
			{
				case "logout":
					Leave(user);
					users.Remove(user);
					user.Account = null;
					user.Vars.Clear();
					Send(user, new JsonObject { ["t"] = "logout" });
					break;
				case "ext":
					Extension(user, m);
					break;
				case "pubmsg":
					if (user.Room == null || user.Room.Id != (int)m["room"]) return;
					foreach (SfsUser u in user.Room.Users)
					{
						Send(u, new JsonObject { ["t"] = "pubmsg", ["room"] = RoomJson(user.Room), ["sender"] = UserJson(user), ["msg"] = (string)m["msg"] });
					}
					break;
				case "privmsg":
					SfsUser to = users.Find(u => u.Id == (int)m["to"]);
					if (to == null) return;
					Send(to, new JsonObject { ["t"] = "privmsg", ["sender"] = UserJson(user), ["msg"] = (string)m["msg"] });
					if (to != user) Send(user, new JsonObject { ["t"] = "privmsg", ["sender"] = UserJson(user), ["msg"] = (string)m["msg"] });
					break;
				case "uvars":
					JsonArray changed = new JsonArray();
					foreach (KeyValuePair<string, JsonNode> kv in m["vars"].AsObject())
					{
						if (kv.Value == null) user.Vars.Remove(kv.Key); else user.Vars[kv.Key] = (string)kv.Value;
						changed.Add(kv.Key);
					}
					List<SfsUser> told = user.Room != null ? new List<SfsUser>(user.Room.Users) : new List<SfsUser>();
					if (!told.Contains(user)) told.Add(user);
					foreach (SfsUser u in told)
					{
						Send(u, new JsonObject { ["t"] = "uvars", ["user"] = UserJson(user), ["changed"] = changed.DeepClone() });
					}
					break;
				case "leave":
					if (user.Room != null && user.Room.Id == (int)m["room"]) Leave(user);
					break;
			}
		}

		/// <summary>Zone login: the zone must be the world's and the garsaVikToken parameter a live HTTP session.</summary>
		void Login(SfsUser user, JsonObject m)
		{
			string zone = (string)m["zone"];
			JsonNode token = m["params"] == null ? null : m["params"]["garsaVikToken"];
			Account account = token == null ? null : state.Session((string)token);
			if (zone != state.World.Zone)
			{
				Send(user, new JsonObject { ["t"] = "loginError", ["msg"] = "Zone " + zone + " does not exist", ["code"] = 1 });
				return;
			}
			if (account == null)
			{
				Send(user, new JsonObject { ["t"] = "loginError", ["msg"] = "Session expired. Please log in again.", ["code"] = 2 });
				return;
			}
			// A new login of the same account replaces its older connection.
			SfsUser old = users.Find(u => u.Account == account && u != user);
			if (old != null)
			{
				Leave(old);
				users.Remove(old);
				old.Account = null;
				old.Client.Close();
			}
			int id;
			user.Account = account;
			// Unlike SmartFox, which numbers its users itself, the id here comes from the account
			// id. An account id that is not numeric gives a non-negative hash instead, so within
			// one run of the server the same account keeps the same user id on every connection.
			user.Id = int.TryParse(account.Id, out id) ? id : account.Id.GetHashCode() & 0x7fffffff;
			user.Name = account.DisplayName ?? account.UserName;
			if (!users.Contains(user)) users.Add(user);
			JsonObject data = new JsonObject { ["lobby"] = Lobby().ToJsonString(Plain) };
			Send(user, new JsonObject { ["t"] = "login", ["user"] = UserJson(user), ["data"] = data });
		}

		/// <summary>The lobby the client stores on login: menu labels and the s3uri paths.</summary>
		JsonObject Lobby()
		{
			return new JsonObject {
				["gs"] = "Game Select", ["sbm"] = "Side Bets Market", ["actvgms"] = "Active Games", ["apks"] = "Active Picks",
				["bycps"] = "Buy Chips", ["frds"] = "Friends", ["prfle"] = "Profile", ["htp"] = "How To Play", ["stngs"] = "Settings",
				["hlpsrt"] = "Help & Support", ["grule"] = "Game Rules", ["hlpsrtel"] = "Email Support", ["ldrs"] = "Leaders",
				["s3uri"] = new JsonObject {
					["dn"] = "http://127.0.0.1:" + state.HttpPort + "/", ["fl"] = "assets/", ["av"] = "avatars/", ["te"] = "trophies/", ["tp"] = "trophies/preview/",
					["pl"] = "players/", ["tj"] = "jerseys/", ["mar"] = "market/" } };
		}

		void Extension(SfsUser user, JsonObject m)
		{
			string cmd = (string)m["cmd"];
			JsonNode request = null;
			JsonObject p = m["params"] as JsonObject;
			if (p != null)
			{
				foreach (KeyValuePair<string, JsonNode> kv in p)
				{
					if (kv.Value == null || kv.Value.GetValueKind() != JsonValueKind.String) continue;
					try { request = JsonNode.Parse((string)kv.Value); } catch (JsonException) { request = kv.Value.DeepClone(); }
					break;
				}
			}
			SfsExtension handler;
			JsonNode response;
			if (!extensions.TryGetValue(cmd, out handler))
			{
				response = HttpSide.Error("SFS_UNKNOWN_COMMAND", "This request is not available.");
			}
			else
			{
				try { response = handler(user, request); }
				catch (Exception e)
				{
					Console.Error.WriteLine("sfs: " + cmd + ": " + e);
					response = HttpSide.Error("SFS_SERVER_ERROR", "The server could not process the request.");
				}
			}
			Send(user, Ext(cmd, response, null));
		}

		/// <summary>UserList: who is in the caller's room, with the chat variables each set.</summary>
		JsonNode UserList(SfsUser user, JsonNode request)
		{
			JsonArray list = new JsonArray();
			if (user.Room != null)
			{
				foreach (SfsUser u in user.Room.Users) list.Add(UserJson(u));
			}
			return new JsonObject { ["userGameId"] = request == null ? null : request["userGameId"]?.DeepClone(), ["users"] = list };
		}

		void Leave(SfsUser user)
		{
			SfsRoom room = user.Room;
			if (room == null) return;
			foreach (SfsUser u in room.Users)
			{
				Send(u, new JsonObject { ["t"] = "userExit", ["room"] = RoomJson(room), ["user"] = UserJson(user) });
			}
			room.Users.Remove(user);
			user.Room = null;
		}

		static JsonObject Ext(string cmd, JsonNode response, SfsRoom room)
		{
			JsonObject m = new JsonObject { ["t"] = "ext", ["cmd"] = cmd,
				["params"] = new JsonObject { ["response"] = response == null ? "{}" : response.ToJsonString(Plain) } };
			if (room != null) m["room"] = RoomJson(room);
			return m;
		}

		static JsonObject UserJson(SfsUser u)
		{
			JsonObject vars = new JsonObject();
			foreach (KeyValuePair<string, string> kv in u.Vars) vars[kv.Key] = kv.Value;
			return new JsonObject { ["id"] = u.Id, ["name"] = u.Name, ["vars"] = vars };
		}

		static JsonObject RoomJson(SfsRoom r)
		{
			return new JsonObject { ["id"] = r.Id, ["name"] = r.Name };
		}

		static void Send(SfsUser u, JsonObject m)
		{
			try
			{
				lock (u.Writer) u.Writer.WriteLine(m.ToJsonString(Plain));
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
		}
	}
}
