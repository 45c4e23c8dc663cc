// The history requests of the game-server stand-in: the user games a player joined and their results, the games of
// the player's resolved side bets and those bets, the player's active picks (prop picks across games, side bets) by team
// and type, and the leaderboards, in the shapes GameHistoryDetails, GameResultDetails, GameEventDetails, ActivePickItems,
// SBTeam and PlayFieldResponse (ranks) parse.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class HttpSide
	{
		partial void RegisterHistory()
		{
			routes[GAME + "gamehistory"] = UserGamesHistory;
			routes[GAME + "gamehistoryresult"] = GameHistoryResult;
			routes[GAME + "sidebets/gamehistory"] = SideBetGamesHistory;
			routes[GAME + "sidebets/game/pickshistory"] = ResolvedSideBets;
			routes[GAME + "leaderboard"] = Leaders;
			// The active-picks screen asks without a user game (across the player's games and side bets) and for the teams
			// of its prop picks; inside a game, and for the side-bet teams, the other answers stay.
			Func<Call, JsonNode> inGame = routes[GAME + "activepicks"], sideBetTeams = routes[SIDEBETS + "team/list"];
			routes[GAME + "activepicks"] = c => c.Str("userGameId") != null ? inGame(c) : ActivePicksOf(c);
			routes[SIDEBETS + "team/list"] = c => c.Str("pc") == "PP" ? PropPickTeams(c) : sideBetTeams(c);
		}

		/// <summary>A reply that also shows a message (an empty list's).</summary>
		static JsonObject Notice(JsonObject reply, string text)
		{
			reply["type"] = "notification";
			reply["message"] = AlertMessage("", text);
			return reply;
		}

		/// <summary>gamehistory {cp, ipp, gpt}: the events of the user games the player joined in that play type, each game marked isGameEnded when over.</summary>
		JsonNode UserGamesHistory(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("AUTOLOGIN");
			string gpt = c.Str("gpt");
			List<JsonObject> events = new List<JsonObject>();
			foreach (IGrouping<string, GameSeat> e in state.SeatsOf(a).Where(s => gpt == null || s.Game.Gpt == gpt).GroupBy(s => s.Game.EventId))
			{
				JsonObject ev = state.NflEvent(e.Key);
				ev["userGames"] = new JsonArray(e.Select(s => { JsonObject g = state.UserGameJson(s.Game, a); g["isGameEnded"] = s.Over; return (JsonNode)g; }).ToArray());
				events.Add(ev);
			}
			JsonObject reply = Page(events, c, "gameEvents");
			return events.Count > 0 ? reply : Notice(reply, "You have no games in your history yet.");
		}

		/// <summary>gamehistoryresult {userGameId}: the game's result as the end of a game gives it: ranks (gr), score and prize.</summary>
		JsonNode GameHistoryResult(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("AUTOLOGIN");
			GameSeat seat = state.Seat(a, c.Str("userGameId"));
			if (seat == null) return Error("1001", "You have not played this game.");
			lock (state.Sync)
			{
				JsonArray ranks = state.Ranks(seat);
				bool first = (int)ranks.First(r => r["me"] != null)["rank"] == 1;
				return new JsonObject { ["userGameId"] = seat.Game.Id, ["gr"] = ranks, ["cs"] = "", ["cscore"] = seat.Score,
					["ps"] = seat.Over && first ? (string)state.GamePlay["end"]["ps"] : "0" };
			}
		}

		/// <summary>sidebets/gamehistory {cp, ipp}: the events on which the player has side bets whose pick is decided.</summary>
		JsonNode SideBetGamesHistory(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("AUTOLOGIN");
			List<JsonObject> events = state.SideBetsOf(a).Where(b => state.Outcome(b) != null).Select(b => (string)state.Pick(b.Sbid)["gid"])
				.Distinct().Select(id => state.NflEvent(id)).ToList();
			JsonObject reply = Page(events, c, "gameEvents");
			return events.Count > 0 ? reply : Notice(reply, "You have no resolved side bets yet.");
		}

		/// <summary>sidebets/game/pickshistory {gid, pc SB, cp, ipp}: the player's side bets on that event whose pick is decided.</summary>
		JsonNode ResolvedSideBets(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("AUTOLOGIN");
			return Page(state.SideBetsOf(a).Where(b => state.Outcome(b) != null && (string)state.Pick(b.Sbid)["gid"] == c.Str("gid"))
				.Select(b => SideBetRow(b, a)).ToList(), c, "picks");
		}

		/// <summary>
		/// A side bet as an ActivePickItem row, from the player's side: a taker stakes the fee and wins what the bet pays when
		/// the pick comes true; the maker stakes what he may pay out and wins the takers' fees when it does not. A bet nobody
		/// took is cancelled once its pick is decided.
		/// </summary>
		JsonObject SideBetRow(SideBet b, Account a)
		{
			bool maker = b.Owner == a.Id;
			bool? outcome = state.Outcome(b);
			string st = outcome == null ? "P" : maker && b.Takers.Count == 0 ? "C" : "R";
			bool won = st == "R" && outcome.Value != maker;
			return new JsonObject { ["desc"] = (string)state.Pick(b.Sbid)["desc"], ["ot"] = b.Ot, ["odd"] = new JsonObject {
				["pa"] = maker ? b.Pays * b.Opponents : b.Fee, ["pv"] = (double)b.Pvn / b.Pvd, ["pvn"] = b.Pvn, ["pvd"] = b.Pvd,
				["ps"] = !won ? 0 : maker ? b.Fee * b.Takers.Count : b.Pays, ["st"] = st, ["cc"] = "" } };
		}

		/// <summary>
		/// activepicks {tid, type A/T/P, pc, cp, ipp} without a user game: the player's side bets still open on picks of that team
		/// (SB), or the prop picks still open in the player's games of that team (PP; drive props are team picks).
		/// </summary>
		JsonNode ActivePicksOf(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("AUTOLOGIN");
			string tid = c.Str("tid"), type = c.Str("type");
			List<JsonObject> rows;
			if (c.Str("pc") == "SB")
			{
				rows = state.SideBetsOf(a).Where(b => state.Outcome(b) == null).Where(b => {
					JsonNode p = state.Pick(b.Sbid);
					return p["tids"].AsArray().Any(t => (string)t == tid) && (type == "A" || (string)p["type"] == type); })
					.Select(b => SideBetRow(b, a)).ToList();
			}
			else
			{
				lock (state.Sync)
				{
					IEnumerable<PlacedPick> open = OpenPropSeats(a).Where(s => TeamsOf(s).Any(t => (string)t["ta"] == tid) && type != "P")
						.SelectMany(s => s.Picks.Where(p => p.Pc == "PP" && p.Status == "P"));
					rows = PropRows(open);
				}
			}
			JsonObject reply = Page(rows, c, "picks");
			return rows.Count > 0 ? reply : Notice(reply, "You have no active picks of this kind for this team.");
		}

		/// <summary>sidebets/team/list {pc PP}: the teams of the player's games that hold prop picks still open.</summary>
		JsonNode PropPickTeams(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("AUTOLOGIN");
			JsonArray teams = new JsonArray(OpenPropSeats(a).SelectMany(TeamsOf).GroupBy(t => (string)t["ta"])
				.Select(t => (JsonNode)new JsonObject { ["tid"] = t.Key, ["tl"] = (string)t.First()["tl"] }).ToArray());
			JsonObject reply = new JsonObject { ["teams"] = teams };
			return teams.Count > 0 ? reply : Notice(reply, "You have no active prop picks.");
		}

		List<GameSeat> OpenPropSeats(Account a)
		{
			lock (state.Sync) return state.SeatsOf(a).Where(s => s.Picks.Any(p => p.Pc == "PP" && p.Status == "P")).ToList();
		}

		JsonNode[] TeamsOf(GameSeat s)
		{
			JsonObject ev = state.NflEvent(s.Game.EventId);
			return new[] { ev["homeTeam"], ev["awayTeam"] };
		}

		/// <summary>leaderboard {ct: f friends, g global, r region}: the world's board with the player (score over his games, pick record), best first.</summary>
		JsonNode Leaders(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("AUTOLOGIN");
			JsonNode board = state.HistoryWorld["leaders"][c.Str("ct") ?? ""];
			if (board == null) return Error("1001", "There is no such leaderboard.");
			int[] r = state.PickRecord(a);
			List<JsonObject> rows = board.AsArray().Select(x => x.DeepClone().AsObject()).ToList();
			rows.Add(new JsonObject { ["userid"] = a.Id, ["disname"] = a.DisplayName, ["score"] = state.SeatsOf(a).Sum(s => s.Score), ["me"] = true,
				["rec"] = r[0] + "-" + r[1], ["percent"] = r[0] + r[1] == 0 ? 0 : r[0] * 100 / (r[0] + r[1]) });
			rows = rows.OrderByDescending(x => (double)x["score"]).ToList();
			for (int i = 0; i < rows.Count; i++) rows[i]["rank"] = i + 1;
			return new JsonObject { ["ranks"] = new JsonArray(rows.ToArray()) };
		}
	}
}
