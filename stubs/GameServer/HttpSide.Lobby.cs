// The lobby requests of the game-server stand-in: sports list and choice, social game list, search, active games and payout schedule, in the shapes GameEventDetails, GameEvent, UserGame, SearchOptions, ProjectedPayout and MultiProductGameItems parse.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class HttpSide
	{
		const string GAME = "/ringitgames-sports/game/";

		partial void RegisterLobby()
		{
			routes[GAME + "available/get"] = SportsList;
			routes[AUTH + "sports/select"] = SelectSport;
			routes[GAME + "list"] = GameList;
			routes[GAME + "usergame/search"] = GameSearch;
			routes[GAME + "player/activegames"] = ActiveGames;
			routes[GAME + "payout"] = PayoutSchedule;
		}

		JsonNode SportsList(Call c)
		{
			if (state.Session(c.Token) == null) return SessionExpired("LOGIN");
			return new JsonObject { ["sports"] = state.World.Raw["sports"].DeepClone() };
		}

		/// <summary>sports/select sends only the sportsId; the session comes from the cookie and is handed back as garsaVikToken.</summary>
		JsonNode SelectSport(Call c)
		{
			if (state.Session(c.Token) == null) return SessionExpired("LOGIN");
			JsonNode sport = state.World.Raw["sports"].AsArray().FirstOrDefault(s => (string)s["sportsId"] == c.Str("sportsId"));
			if (sport == null) return Error("1001", "This sport is not available.");
			c.SetToken = c.Token;
			return new JsonObject { ["garsaVikToken"] = c.Token, ["sports"] = (string)sport["leagueName"] };
		}

		/// <summary>list: the events of the world, a page at a time.</summary>
		JsonNode GameList(Call c)
		{
			if (state.Session(c.Token) == null) return SessionExpired("AUTOLOGIN");
			return Page(state.NflEventIds().Select(id => state.NflEvent(id)).ToList(), c, "gameEvents");
		}

		/// <summary>player/activegames: the events holding games the player sits at (each of those games marked isReJoin).</summary>
		JsonNode ActiveGames(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("AUTOLOGIN");
			string gpt = c.Str("gpt");
			List<JsonObject> events = new List<JsonObject>();
			lock (state.Sync)
			{
				foreach (string id in state.NflEventIds())
				{
					List<UserGameEntry> mine = state.UserGames.Where(g => g.EventId == id && g.Players.Contains(a.Id) && (gpt == null || g.Gpt == gpt)).ToList();
					if (mine.Count == 0) continue;
					JsonObject e = state.NflEvent(id);
					e["userGames"] = new JsonArray(mine.Select(g => (JsonNode)state.UserGameJson(g, a)).ToArray());
					events.Add(e);
				}
			}
			return Page(events, c, "gameEvents");
		}

		/// <summary>
		/// usergame/search: the games of an event (search "true"), those matching the filter sent (search "false"),
		/// or the one game of an invite (userGameId); with the search options and the default filter.
		/// </summary>
		JsonNode GameSearch(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("AUTOLOGIN");
			string eventId = c.Str("eventId");
			List<UserGameEntry> games;
			lock (state.Sync)
			{
				if (c.Str("userGameId") != null)
				{
					UserGameEntry invited = state.UserGame(c.Str("userGameId"));
					if (invited == null) return Error("1001", "This game is no longer available.");
					eventId = invited.EventId;
					games = new List<UserGameEntry> { invited };
				}
				else
				{
					string gpt = c.Str("gpt");
					games = state.UserGames.Where(g => g.EventId == eventId && (gpt == null || g.Gpt == gpt)).ToList();
					if (c.Str("search") == "false") games = games.Where(g => Matches(g, c)).ToList();
				}
			}
			JsonObject ev = state.NflEvent(eventId);
			if (ev == null) return Error("1001", "This game event is not available.");
			JsonObject reply = Page(games.Select(g => state.UserGameJson(g, a)).ToList(), c, "userGames");
			ev["userGames"] = reply["userGames"].DeepClone();
			reply.Remove("userGames");
			reply["gameEvent"] = ev;
			reply["create"] = true;
			JsonObject options = state.World.Raw["searchOptions"].DeepClone().AsObject();
			options["payouts"] = new JsonArray(state.World.Raw["payouts"].AsArray().Select(p => (JsonNode)state.PayoutJson((int)p["pid"])).ToArray());
			reply["searchOptions"] = options;
			reply["defaultOptions"] = DefaultFilter(eventId, c);
			if (games.Count == 0)
			{
				reply["errorMessage"] = new JsonObject {
					["code"] = "", ["value"] = "No open game matches your search. Change the filter or create a game.", ["ref_id"] = "",
					["actions"] = new JsonArray(
						new JsonObject { ["button"] = "Filter", ["command"] = "SEARCHFILTER" },
						new JsonObject { ["button"] = "Create", ["command"] = "CREATEGAMES" }) };
			}
			return reply;
		}

		/// <summary>payout: the prize places of a game, as shares of its full pot (entry fee x prize factor x seats).</summary>
		JsonNode PayoutSchedule(Call c)
		{
			if (state.Session(c.Token) == null) return SessionExpired("AUTOLOGIN");
			UserGameEntry g = state.UserGame(c.Str("userGameId"));
			if (g == null) return Error("1001", "This game is no longer available.");
			JsonObject payout = state.Payout(g.PayoutId);
			double pot = g.Fee * State.Factor(payout) * (g.Seats + 1);
			JsonArray places = new JsonArray();
			int place = 1;
			foreach (JsonNode percent in payout["places"].AsArray())
			{
				places.Add(new JsonObject { ["pl"] = (place++).ToString(), ["ca"] = pot * (double)percent / 100, ["percent"] = (double)percent });
			}
			return new JsonObject { ["cs"] = "", ["payouts"] = places };
		}

		/// <summary>The filter of a search with search "false": each value sent must match (the largest opponents choice means that many or more).</summary>
		bool Matches(UserGameEntry g, Call c)
		{
			List<int> opponents = state.World.Raw["searchOptions"]["opponents"].AsArray().Select(x => (int)x).ToList();
			int seats = Int(c, "opponents", g.Seats);
			return (seats == opponents.Last() ? g.Seats >= seats : g.Seats == seats)
				&& g.Rebuys == Int(c, "rebuys", g.Rebuys) && g.Picks == Int(c, "picksPerGame", g.Picks)
				&& g.PayoutId == Int(c, "payoutId", g.PayoutId) && (c.Str("gm") == null || g.Mode == c.Str("gm"))
				&& (c.Str("chips") == null || g.Fee == double.Parse(c.Str("chips"), CultureInfo.InvariantCulture));
		}

		static int Int(Call c, string key, int fallback)
		{
			int v;
			return int.TryParse(c.Str(key), out v) ? v : fallback;
		}

		/// <summary>
		/// The filter the search page shows (and a game is created with): the one searched with, else the world's first
		/// choices, public.
		/// </summary>
		JsonObject DefaultFilter(string eventId, Call c)
		{
			JsonNode o = state.World.Raw["searchOptions"];
			bool searched = c.Str("search") == "false";
			int pid = searched ? Int(c, "payoutId", 0) : 0;
			if (state.Payout(pid) == null) pid = (int)state.World.Raw["payouts"][0]["pid"];
			double fee;
			if (!searched || !double.TryParse(c.Str("chips"), NumberStyles.Float, CultureInfo.InvariantCulture, out fee)) fee = (double)o["iv"];
			return new JsonObject {
				["eventId"] = eventId, ["gameMode"] = searched && c.Str("gm") != null ? c.Str("gm") : "PUB",
				["noOfSeat"] = searched ? Int(c, "opponents", 0) : (int)o["opponents"][0],
				["picksCount"] = searched ? Int(c, "picksPerGame", 0) : (int)o["picksPerHalf"][0],
				["rebuyCount"] = searched ? Int(c, "rebuys", 0) : (int)o["rebuys"][0], ["entryFee"] = fee, ["chips"] = state.World.NewAccountChips,
				["payout"] = state.PayoutJson(pid), ["payoutName"] = (string)state.Payout(pid)["pn"], ["ip"] = "127.0.0.1", ["port"] = state.SfsPort };
		}

		/// <summary>One page (cp, ipp of the request) of a list under key, with the paging counters Paging reads at the root.</summary>
		static JsonObject Page(List<JsonObject> items, Call c, string key)
		{
			int ipp = Math.Max(1, Int(c, "ipp", 10)), cp = Math.Max(1, Int(c, "cp", 1));
			int tp = Math.Max(1, (items.Count + ipp - 1) / ipp);
			return new JsonObject {
				[key] = new JsonArray(items.Skip((cp - 1) * ipp).Take(ipp).Select(x => (JsonNode)x).ToArray()),
				["tp"] = tp, ["pp"] = cp - 1, ["ipp"] = ipp, ["np"] = cp < tp ? cp + 1 : 0, ["cp"] = cp };
		}
	}
}
