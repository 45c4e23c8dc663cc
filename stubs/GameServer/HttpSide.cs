// The HTTP side of the game-server stand-in: the routing table (path -> handler) and the reply helpers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
	/// <summary>One request as a handler sees it.</summary>
	public class Call
	{
		public string Method;
		public string Path;
		public string Raw;
		public JsonObject Body;     // null when the body is not a JSON object
		public string Token;        // garsaVikToken of the body, else the session cookie
		public string SetToken;     // a handler sets it to hand the session out as cookies
		public byte[] Bytes;        // a handler sets it to answer with these bytes (an image) instead of JSON

		public string Str(string key) { return Str(Body, key); }

		/// <summary>A key of a JSON object (of the body or inside it) as text, a number as its digits; null when absent.</summary>
		public static string Str(JsonNode node, string key)
		{
			JsonNode n = node == null ? null : node[key];
			if (n == null) return null;
			return n.GetValueKind() == System.Text.Json.JsonValueKind.String ? n.GetValue<string>() : n.ToJsonString();
		}
	}

	public partial class HttpSide
	{
		const string AUTH = "/ringitgames-auth/auth/";

		readonly State state;
		readonly int port;
		readonly string logsDir;
		readonly HttpListener listener = new HttpListener();
		readonly Dictionary<string, Func<Call, JsonNode>> routes;
		int logCount;

		public HttpSide(State state, int port, string logsDir)
		{
			this.state = state;
			this.port = port;
			this.logsDir = logsDir;
			routes = new Dictionary<string, Func<Call, JsonNode>> {
				{ AUTH + "app/version", Version },
				{ AUTH + "guestlogin", GuestLogin },
				{ AUTH + "verify/iproaccount", SignIn },
				{ AUTH + "register/iproaccount", SignUp },
				{ AUTH + "signup/validate", VerifyUserNameEmail },
				{ AUTH + "cidverification", VerifyPromoCode },
				{ AUTH + "convert/user", ConvertGuest },
				{ AUTH + "user/email", RegisteredEmail },
				{ AUTH + "forgotpassword", ForgotPassword },
				{ AUTH + "termsofservice/accept", AcceptTos },
				{ AUTH + "change/iproaccountpwd", ChangePassword },
				{ AUTH + "logout", Logout },
				{ AUTH + "keepsessionalive", KeepSessionAlive },
				{ AUTH + "lobbyconnect/get", LobbyData },
			};
			RegisterLobby();
			RegisterGame();
			RegisterSideBets();
			RegisterMoney();
			RegisterHistory();
			RegisterProfile();
			RegisterPlatform();
		}

		// Each area adds its paths to the routing table in its own file.
		partial void RegisterLobby();
		partial void RegisterGame();
		partial void RegisterSideBets();
		partial void RegisterMoney();
		partial void RegisterHistory();
		partial void RegisterProfile();
		partial void RegisterPlatform();

		public void Start()
		{
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Thread t = new Thread(Loop);
			t.IsBackground = true;
			t.Start();
		}

		public void Stop()
		{
			listener.Close();
		}

		void Loop()
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); }
				catch (Exception) { return; }
				try { Handle(ctx); }
				catch (Exception e) { Console.WriteLine("HTTP error " + e.Message); }
			}
		}

		void Handle(HttpListenerContext ctx)
		{
			HttpListenerRequest req = ctx.Request;
			Call call = new Call();
			call.Method = req.HttpMethod;
			call.Path = req.Url.AbsolutePath;
			using (StreamReader r = new StreamReader(req.InputStream, Encoding.UTF8)) call.Raw = r.ReadToEnd();
			Console.WriteLine("HTTP " + call.Method + " " + call.Path);

			int status = 200;
			JsonNode reply;
			Func<Call, JsonNode> handler;
			if (call.Path.StartsWith("/logs/") || call.Path.StartsWith("/clientlog/"))
			{
				reply = StoreLog(call);
			}
			else if (call.Path.StartsWith("/assets/"))
			{
				reply = Image(call);
			}
			else if (routes.TryGetValue(call.Path, out handler))
			{
				try { call.Body = JsonNode.Parse(call.Raw) as JsonObject; } catch (Exception) { }
				call.Token = call.Str("garsaVikToken");
				if (string.IsNullOrEmpty(call.Token)) call.Token = CookieToken(req);
				try { reply = handler(call); }
				catch (Exception e)
				{
					Console.WriteLine("HTTP handler error " + e);
					status = 500;
					reply = Error("1001", "Internal server error");
				}
			}
			else
			{
				status = 404;
				reply = Error("1001", "Unknown path " + call.Path);
			}

			HttpListenerResponse res = ctx.Response;
			res.StatusCode = status;
			res.ContentType = call.Bytes != null ? "image/png" : "application/json";
			if (call.SetToken != null)
			{
				// HTTPManager keeps the cookie only when both headers come together.
				res.Headers.Add("Set-Cookie", "JSESSIONID=" + call.SetToken + "; Path=/");
				res.Headers.Add("hazelcast.sessionId", call.SetToken);
			}
			byte[] bytes = call.Bytes ?? Encoding.UTF8.GetBytes(reply.ToJsonString());
			res.ContentLength64 = bytes.Length;
			res.OutputStream.Write(bytes, 0, bytes.Length);
			res.Close();
		}

		static string CookieToken(HttpListenerRequest req)
		{
			string cookie = req.Headers["Cookie"];
			if (cookie != null)
			{
				foreach (string part in cookie.Split(';'))
				{
					string p = part.Trim();
					if (p.StartsWith("JSESSIONID=")) return p.Substring("JSESSIONID=".Length);
				}
			}
			return req.Headers["hazelcast.sessionId"];
		}

		/// <summary>Uploaded logs (data collection, client logs) go to a file each under the logs folder.</summary>
		JsonNode StoreLog(Call call)
		{
			Directory.CreateDirectory(logsDir);
			string name = call.Path.Trim('/').Replace('/', '_') + "-" + Interlocked.Increment(ref logCount) + ".log";
			File.WriteAllText(Path.Combine(logsDir, name), call.Raw);
			return new JsonObject();
		}

		/// <summary>The reply to a request without a live session; command is what the client does then (LOGIN, AUTOLOGIN).</summary>
		static JsonObject SessionExpired(string command)
		{
			return Error(ERR_AUTH, "Your session has expired. Please log in again.", command);
		}

		/// <summary>An error reply as HTTPManager.ParseHTTPResponse reads it: type "error" and the first action's command.</summary>
		public static JsonObject Error(string code, string text, string command = "", string button = "OK")
		{
			return new JsonObject { ["type"] = "error", ["message"] = AlertMessage(code, text, command, button), ["aid"] = "" };
		}

		/// <summary>A reply of type "notification": the same message, which the client shows and whose OK sends the command.</summary>
		static JsonObject Notice(string code, string text, string command = "")
		{
			JsonObject n = Error(code, text, command);
			n["type"] = "notification";
			return n;
		}

		/// <summary>The message of an error or notification reply: its text and one button with its command.</summary>
		static JsonObject AlertMessage(string code, string text, string command = "", string button = "OK")
		{
			return new JsonObject {
				["title"] = "", ["code"] = code, ["value"] = text, ["ref_id"] = "",
				["actions"] = new JsonArray(new JsonObject { ["button"] = button, ["command"] = command }) };
		}
	}
}
