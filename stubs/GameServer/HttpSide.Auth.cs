// The auth requests of the game-server stand-in (/ringitgames-auth/auth/...), answered in the shapes AuthResponse, VersionDetails and the screens parse.
using System;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class HttpSide
	{
		const string ERR_AUTH = "1002";     // AlertMessageCode.AUTH_FAIL

		/// <summary>The login reply AuthResponse.JSONToAuthResponse reads; lobbyConnect hands out the SmartFox address.</summary>
		JsonObject AuthReply(Account a, string token, string udid)
		{
			string type = a.Guest ? "GUST" : "GARSAVIK";
			Profile p = state.ProfileOf(a);
			string mode = p.PlayMode;
			return new JsonObject {
				["username"] = a.UserName,
				["displayName"] = a.DisplayName,
				["garsaVikToken"] = token,
				["acctype"] = type,
				["skin"] = type,
				["externalUuid"] = a.Id,
				["validemail"] = !string.IsNullOrEmpty(a.Email),
				["tos"] = state.TosAccepted(udid, a),
				["sd"] = a.Sound,
				["pln"] = a.PlayerName,
				["userPlayMode"] = new JsonObject { ["mode"] = mode },
				["userAccessMode"] = new JsonObject { ["mode"] = mode },
				["opm"] = state.PlayModes(),
				["cltVariantlist"] = state.Variants(a),
				["ul"] = p.UnlockedLeagues(),
				["lobbyConnect"] = new JsonObject {
					["lobbyserver"] = "127.0.0.1", ["lobbyport"] = state.SfsPort.ToString(), ["name"] = state.World.Zone } };
		}

		JsonObject Login(Call c, Account a)
		{
			string token = state.OpenSession(a);
			c.SetToken = token;
			return AuthReply(a, token, c.Str("udid"));
		}

		/// <summary>The password credential: value, and newpwd when sent.</summary>
		static string Password(Call c, out string newPwd)
		{
			newPwd = null;
			JsonArray creds = c.Body == null ? null : c.Body["credential"] as JsonArray;
			if (creds == null) return null;
			foreach (JsonNode cred in creds)
			{
				if ((string)cred["type"] == "password")
				{
					newPwd = (string)cred["newpwd"];
					return (string)cred["value"];
				}
			}
			return null;
		}

		static string NameOrEmail(Call c)
		{
			return string.IsNullOrEmpty(c.Str("username")) ? c.Str("useremail") : c.Str("username");
		}

		static bool Older(string version, string latest)
		{
			System.Version v, l;
			return System.Version.TryParse(version, out v) && System.Version.TryParse(latest, out l) && v < l;
		}

		/// <summary>app/version: VersionDetails reads versionupdate, loginresponse (a live session resumes) and tos.</summary>
		JsonNode Version(Call c)
		{
			World w = state.World;
			string udid = c.Str("udid");
			Account a = state.Session(c.Token);
			JsonObject reply = new JsonObject();
			if (state.VersionUpdate || Older(c.Str("appversion"), w.LatestVersion))
			{
				JsonArray actions = new JsonArray(new JsonObject { ["button"] = "Update", ["command"] = "URL", ["value"] = new JsonArray(w.UpdateUrl) });
				if (!w.ForceUpdate) actions.Add(new JsonObject { ["button"] = "Later", ["command"] = "CLOSE" });
				reply["versionupdate"] = new JsonObject {
					["forceupdate"] = w.ForceUpdate,
					["message"] = new JsonObject { ["code"] = "", ["value"] = w.UpdateMessage, ["ref_id"] = "", ["actions"] = actions } };
			}
			if (a != null)
			{
				c.SetToken = c.Token;
				reply["loginresponse"] = AuthReply(a, c.Token, udid);
			}
			else if (!string.IsNullOrEmpty(c.Token) && reply["versionupdate"] == null)
			{
				// A stored session this server does not know: the client signs in again with what it stored (SendAuthRequest.AutoLogin).
				return Error(ERR_AUTH, "Your session has expired.");
			}
			reply["tos"] = state.TosAccepted(udid, a);
			return reply;
		}

		JsonNode GuestLogin(Call c)
		{
			string udid = c.Str("udid");
			if (string.IsNullOrEmpty(udid)) return Error(ERR_AUTH, "The device could not be identified.");
			return Login(c, state.Guest(udid));
		}

		/// <summary>The registered account the user name (or e-mail) and password credential name, or null; newPwd as Password gives it.</summary>
		Account SignedIn(Call c, out string newPwd)
		{
			string pwd = Password(c, out newPwd);
			Account a = state.Find(NameOrEmail(c));
			return a == null || pwd == null || a.Password != pwd ? null : a;
		}

		JsonNode SignIn(Call c)
		{
			string newPwd;
			Account a = SignedIn(c, out newPwd);
			if (a == null) return Error(ERR_AUTH, "The user name or password is incorrect.");
			return Login(c, a);
		}

		/// <summary>Checks and registers the sign-up fields on an account; null when done, else the error reply.</summary>
		JsonObject Register(Call c, Account guest)
		{
			string newPwd;
			string user = c.Str("username"), email = c.Str("useremail"), pwd = Password(c, out newPwd);
			if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(email) || string.IsNullOrEmpty(pwd))
				return Error(ERR_AUTH, "User name, e-mail and password are required.");
			Promo promo = state.World.FindPromo(c.Str("cid"));
			lock (state.Sync)
			{
				if (state.Taken(user, email)) return Error(ERR_AUTH, "That user name or e-mail is already registered.");
				Account a = guest;
				if (a == null) a = state.Register(user, email, pwd, c.Str("udid"));
				else state.Registered(a, user, email, pwd, c.Str("udid"));
				if (promo != null) a.Chips += promo.Chips;
				return Login(c, a);
			}
		}

		JsonNode SignUp(Call c)
		{
			return Register(c, null);
		}

		JsonNode ConvertGuest(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("LOGIN");
			if (!a.Guest) return Error(ERR_AUTH, "This account is already registered.");
			string old = c.Token;
			JsonObject reply = Register(c, a);
			if (c.SetToken != null) state.CloseSession(old);
			return reply;
		}

		JsonNode VerifyUserNameEmail(Call c)
		{
			if (state.Taken(c.Str("username"), c.Str("useremail"))) return Error(ERR_AUTH, "That user name or e-mail is already registered.");
			return new JsonObject();
		}

		/// <summary>cidverification: CidverificationResponse reads md (age check needed), dob (minimum age), dobd and ctxt.</summary>
		JsonNode VerifyPromoCode(Call c)
		{
			Promo p = state.World.FindPromo(c.Str("cid"));
			if (p == null) return Error(ERR_AUTH, "This promo code is not valid.");
			return new JsonObject { ["md"] = p.AgeCheck, ["dob"] = p.MinAge, ["dobd"] = p.DobText, ["ctxt"] = p.ConfirmText };
		}

		/// <summary>user/email (a GET without body): the session comes from the cookie.</summary>
		JsonNode RegisteredEmail(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("");
			return new JsonObject { ["userEmail"] = a.Email ?? "" };
		}

		JsonNode ForgotPassword(Call c)
		{
			Account a = state.Find(NameOrEmail(c));
			if (a == null) return Error(ERR_AUTH, "No account was found for that user name or e-mail.");
			return new JsonObject { ["hdr"] = "Account recovery", ["msg"] = "We have sent the instructions to reset your password to " + a.Email + "." };
		}

		JsonNode ChangePassword(Call c)
		{
			string newPwd;
			Account a = SignedIn(c, out newPwd);
			if (a == null) return Error(ERR_AUTH, "The user name or current password is incorrect.");
			if (string.IsNullOrEmpty(newPwd)) return Error(ERR_AUTH, "A new password is required.");
			lock (state.Sync) { a.Password = newPwd; }
			return new JsonObject { ["hdr"] = "Password changed", ["msg"] = "Your password has been changed." };
		}

		/// <summary>termsofservice/accept sends only the udid; the session cookie, when there is one, marks the account too.</summary>
		JsonNode AcceptTos(Call c)
		{
			state.AcceptTos(c.Str("udid"), state.Session(c.Token));
			return new JsonObject();
		}

		JsonNode Logout(Call c)
		{
			state.CloseSession(c.Token);
			return new JsonObject();
		}

		/// <summary>keepsessionalive: an unknown session asks the client to log in again (AUTOLOGIN).</summary>
		JsonNode KeepSessionAlive(Call c)
		{
			if (state.Session(c.Token) == null) return Error(ERR_AUTH, "Your session has expired.", "AUTOLOGIN");
			return new JsonObject();
		}

		/// <summary>lobbyconnect/get: the lobby address again, as the login reply carries it.</summary>
		JsonNode LobbyData(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("LOGIN");
			c.SetToken = c.Token;
			return AuthReply(a, c.Token, c.Str("udid"));
		}
	}
}
