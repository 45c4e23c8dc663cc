// Profile, settings and social requests of the game-server stand-in: user profile, teams, avatars, settings links,
// play-mode change and invite links, answered from each account's Profile and world.json "profile".
using System;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class HttpSide
	{
		partial void RegisterProfile()
		{
			routes[AUTH + "userprofile/get"] = GetUserProfile;
			routes[AUTH + "userprofile/set"] = SetUserProfile;
			routes[AUTH + "userprofile/avatars"] = GetAvatars;
			routes[AUTH + "settings/get"] = GetSettings;
			routes[AUTH + "change/playmode"] = ChangePlayMode;
			routes["/ringitgames-sports/game/list/teams"] = GetTeams;
			routes["/ringitgames-sports/game/inviteurl"] = GetInviteUrl;
		}

		/// <summary>UserProfileResponse: w/l/d and acc from the picks, displayName, cb (funds), pw, pcb (chips), av2 (file name),
		/// tpl (the trophies whose wins the record reached, their url and turl under /assets/trophies/), ft (favourite team).</summary>
		JsonNode GetUserProfile(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("LOGIN");
			Profile p = state.ProfileOf(a);
			int[] r = state.PickRecord(a);
			JsonArray trophies = new JsonArray(state.ProfileWorld["trophies"].AsArray().Where(t => r[0] >= (int)t["wins"]).Select(t => TrophyUrls(t)).ToArray());
			JsonObject reply = new JsonObject {
				["w"] = r[0], ["l"] = r[1], ["d"] = r[2],
				["acc"] = (r[0] + r[1] == 0 ? 0 : r[0] * 100 / (r[0] + r[1])).ToString(),
				["displayName"] = a.DisplayName,
				["cb"] = state.WalletOf(a).Funds, ["pw"] = "0", ["pcb"] = a.Chips.ToString(System.Globalization.CultureInfo.InvariantCulture),
				["av2"] = (string)state.Avatar(p.AvatarId)["url"],
				["tpl"] = trophies };
			if (p.TeamId != null) reply["ft"] = state.Team(p.TeamId).DeepClone();
			return reply;
		}

		/// <summary>A trophy with its images as URLs of this server, as the client loads them without a path in front.</summary>
		JsonNode TrophyUrls(JsonNode t)
		{
			JsonNode n = t.DeepClone();
			string assets = "http://127.0.0.1:" + state.HttpPort + "/assets/trophies/";
			n["url"] = assets + (string)t["url"];
			n["turl"] = assets + "preview/" + (string)t["turl"];
			return n;
		}

		/// <summary>
		/// SET_USER_PROFILE: ftid, avid, and the flags en/pn/sd/pln as "Y"/"N"; e-mail notices need an e-mail address.
		/// ul (buy pro) unlocks the screens of that league: the reply tells so and carries the leagues unlocked (ul[]).
		/// </summary>
		JsonNode SetUserProfile(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("LOGIN");
			Console.WriteLine("profile set " + string.Join(" ", c.Body.Where(kv => kv.Key != "garsaVikToken").Select(kv => kv.Key + "=" + kv.Value)));
			string team = c.Str("ftid"), avatar = c.Str("avid"), league = c.Str("ul");
			if (team != null && state.Team(team) == null) return Error("1001", "That team is not in the list.");
			if (avatar != null && state.Avatar(avatar) == null) return Error("1001", "That avatar is not in the list.");
			if (c.Str("en") == "Y" && string.IsNullOrEmpty(a.Email)) return Error("1001", "Add an e-mail address to your account to get e-mail notices.");
			if (league == "") return Error("1001", "Choose a league to unlock.");
			Profile p = state.ProfileOf(a);
			lock (state.Sync)
			{
				if (team != null) p.TeamId = team;
				if (avatar != null) p.AvatarId = avatar;
				if (c.Str("en") != null) p.EmailNotice = c.Str("en") == "Y";
				if (c.Str("pn") != null) p.PushNotice = c.Str("pn") == "Y";
				if (c.Str("sd") != null) a.Sound = c.Str("sd") == "Y";
				if (c.Str("pln") != null) a.PlayerName = c.Str("pln") == "Y";
				if (league == null) return new JsonObject();
				if (!p.Unlocked.Contains(league)) p.Unlocked.Add(league);
				JsonObject reply = Notice("", "The " + league + " picks screens are unlocked.");
				reply["ul"] = p.UnlockedLeagues();
				return reply;
			}
		}

		/// <summary>GET_TEAM_LIST: teamslist {AFC, NFC}, each team as UserTeam reads it.</summary>
		JsonNode GetTeams(Call c)
		{
			if (state.Session(c.Token) == null) return SessionExpired("LOGIN");
			return new JsonObject { ["teamslist"] = state.ProfileWorld["teams"].DeepClone() };
		}

		/// <summary>GET_AVATAR_LIST: page pn (from 1) of ic avatars as al [{id, url}]; npn is the next page, 0 after the last.</summary>
		JsonNode GetAvatars(Call c)
		{
			if (state.Session(c.Token) == null) return SessionExpired("LOGIN");
			int page = int.Parse(c.Str("pn")), count = int.Parse(c.Str("ic"));
			JsonArray all = state.ProfileWorld["avatars"].AsArray();
			JsonArray list = new JsonArray(all.Skip((page - 1) * count).Take(count).Select(av => av.DeepClone()).ToArray());
			return new JsonObject { ["al"] = list, ["npn"] = page * count < all.Count ? page + 1 : 0 };
		}

		/// <summary>GET_SETTINGS_MENU_LINKS: the review, Facebook and recommend links and the e-mail and push notice choices.</summary>
		JsonNode GetSettings(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("LOGIN");
			Profile p = state.ProfileOf(a);
			JsonObject reply = state.ProfileWorld["links"].DeepClone().AsObject();
			reply["en"] = p.EmailNotice;
			reply["pn"] = p.PushNotice;
			return reply;
		}

		/// <summary>CHANGE_PLAYMODE: a mode of the allowed list (world profile.playModes); a new session comes back.</summary>
		JsonNode ChangePlayMode(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("LOGIN");
			JsonObject body = c.Body["userPlayMode"] as JsonObject;
			string mode = body == null ? null : (string)body["mode"];
			if (string.IsNullOrEmpty(mode) || !state.PlayModes().Any(m => (string)m == mode))
				return Error("1001", "That play mode is not offered where you are.");
			lock (state.Sync) state.ProfileOf(a).PlayMode = mode;
			state.CloseSession(c.Token);
			return Login(c, a);
		}

		/// <summary>GET_APPLINK_URL: the app's deep link for the type (GAMEJOIN, SBINVITE, INSTALLAPP) with the inviting user and game.</summary>
		JsonNode GetInviteUrl(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("LOGIN");
			string type = c.Str("type");
			if (type != "GAMEJOIN" && type != "SBINVITE" && type != "INSTALLAPP") return Error("1001", "Unknown invite type.");
			JsonObject data = new JsonObject {
				["type"] = "invite", ["stype"] = type, ["mode"] = state.ProfileOf(a).PlayMode,
				["userGameId"] = c.Str("userGameId") ?? "", ["fuuid"] = a.Id };
			string link = (string)state.ProfileWorld["inviteUrl"] + Convert.ToBase64String(Encoding.UTF8.GetBytes(data.ToJsonString()));
			return new JsonObject { ["inviteurl"] = link, ["pwd"] = type == "SBINVITE" ? state.SideBetPassword(c.Str("userGameId")) : "" };
		}
	}
}
