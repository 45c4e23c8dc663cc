// The game-play requests of the game-server stand-in (/game/picks..., pendingpicks, activepicks, info, addchips, recap,
// playhistory, opponents/score), answered from the player's seat and the world's "gamePlay" in the shapes
// PlayFieldResponse, PopupPicksResponse, PendingPicksResponse, ActivePickItems and AddChipsResponse parse.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class HttpSide
	{
		partial void RegisterGame()
		{
			routes[GAME + "picks/get"] = Seated(GetPicks);
			routes[GAME + "picks/odds/get"] = Seated(GetOdds);
			routes[GAME + "picks/add"] = Seated(AddPicks);
			routes[GAME + "picks/repeat"] = Seated(RepeatPicks);
			routes[GAME + "picks/popup/list"] = Seated(PopupPicks);
			routes[GAME + "picks/popup/add"] = Seated(AddPicks);
			routes[GAME + "pendingpicks"] = Seated(PendingPicks);
			routes[GAME + "activepicks"] = Seated(ActivePicks);
			routes[GAME + "info"] = Seated(GameInfo);
			routes[GAME + "addchips/get"] = Seated(GetChips);
			routes[GAME + "addchips/add"] = Seated(AddChips);
			routes[GAME + "recap"] = Seated(Recap);
			routes[GAME + "playhistory"] = Seated(PickHistory);
			routes[GAME + "playhistory/pp"] = Seated(PropPickHistory);
			routes[GAME + "opponents/score"] = Seated(OpponentsScore);
		}

		/// <summary>A request about the caller's seat at the request's user game: without a session or a seat, the error reply.</summary>
		Func<Call, JsonNode> Seated(Func<Call, GameSeat, JsonNode> handler)
		{
			return c => {
				Account a = state.Session(c.Token);
				if (a == null) return SessionExpired("AUTOLOGIN");
				GameSeat seat = state.Seat(a, c.Str("userGameId"));
				return seat == null ? Error("1001", "You have not joined this game.") : handler(c, seat);
			};
		}

		/// <summary>
		/// picks/get {pc, type}: the pick fields of a screen for the current play (pickInfo groups for short quick picks); with
		/// type DP the player's drive picks of that kind still waiting (pp, pt, pa), or none.
		/// </summary>
		JsonNode GetPicks(Call c, GameSeat seat)
		{
			string pc = c.Str("pc");
			JsonNode fields = state.GamePlay["fields"][pc ?? ""];
			if (fields == null) return Error("1001", "There are no picks of this kind.");
			lock (state.Sync)
			{
				JsonObject r = Current(seat);
				r["pc"] = pc;
				if (pc == "SQP") r["pickInfo"] = new JsonArray(fields.AsArray().Select(g => (JsonNode)new JsonObject { ["pi"] = new JsonArray(g.AsArray().Select(Field).ToArray()) }).ToArray());
				else r["picks"] = new JsonObject { ["pi"] = new JsonArray(fields.AsArray().Select(Field).ToArray()) };
				if (c.Str("type") == "DP")
				{
					r["type"] = "DP";
					JsonNode[] waiting = seat.Picks.Where(p => p.Drive && p.Status == "P" && p.Pc == pc).SelectMany(p => p.Items).Select(i => i.DeepClone()).ToArray();
					if (waiting.Length > 0) r["picks"] = new JsonObject { ["pi"] = new JsonArray(waiting) };
					else r.Remove("picks");
				}
				return r;
			}
		}

		/// <summary>A pick field with what it pays (short quick picks have no odds screen) and its player (number, name) when the world names one.</summary>
		JsonNode Field(JsonNode f)
		{
			JsonObject item = f.DeepClone().AsObject();
			JsonObject odd = state.Odd((string)item["pp"], (string)item["pt"]);
			if (odd != null) { item["pvn"] = (int)odd["pvn"]; item["pvd"] = (int)odd["pvd"]; }
			JsonNode player = state.GamePlay["players"][(string)item["pp"]];
			if (player != null) { item["pd"] = (string)player["pd"]; item["pn"] = (string)player["pn"]; }
			return item;
		}

		/// <summary>The seat with the current play: its pref, situation and the pick step.</summary>
		JsonObject Current(GameSeat seat)
		{
			JsonObject r = state.SeatStatus(seat);
			r["pref"] = (string)state.Drive[Math.Min(seat.Play, state.Drive.Count - 1)]["pref"];
			r["event"] = state.PlayEvent(seat, seat.Play);
			r["iv"] = (double)state.GamePlay["iv"];
			return r;
		}

		/// <summary>picks/odds/get {pc, pp}: the outcomes of a pick field with what each pays, for the open play (prop picks while the game runs).</summary>
		JsonNode GetOdds(Call c, GameSeat seat)
		{
			string pc = c.Str("pc"), pp = c.Str("pp");
			JsonObject odds = state.Odds(pp);
			if (odds == null) return Error("1001", "This pick is not available.");
			lock (state.Sync)
			{
				if (seat.Over || (pc != "PP" && !seat.Open)) return Error("1001", "Picks are closed for this play.");
				JsonObject r = Current(seat);
				r["pc"] = pc;
				r["odds"] = new JsonObject { ["ot"] = (string)odds["ot"],
					["odd"] = new JsonArray(odds["odd"].AsArray().Select(o => { JsonObject x = o.DeepClone().AsObject(); x["pp"] = pp; if (c.Str("ppDesc") != null) x["desc"] = c.Str("ppDesc"); return (JsonNode)x; }).ToArray()) };
				JsonNode player = Player(seat, pp);
				if (player != null) r["plyrs"] = new JsonArray(player);
				if (state.Drive[seat.Play]["header"] != null) r["hdr"] = (string)state.Drive[seat.Play]["header"];
				return r;
			}
		}

		/// <summary>The world's player at a pick position (PlayersDet keys), in the colours of the team with the ball.</summary>
		JsonNode Player(GameSeat seat, string pp)
		{
			JsonNode p = state.GamePlay["players"][pp ?? ""];
			if (p == null) return null;
			JsonObject ev = state.PlayEvent(seat, seat.Play);
			JsonNode team = ev[(string)ev["pos"] == "H" ? "homeTeam" : "awayTeam"];
			return new JsonObject { ["pn"] = (string)p["pn"], ["pd"] = (string)p["pd"], ["dep"] = (string)p["dep"], ["tn"] = (string)team["tn"],
				["ta"] = (string)team["ta"], ["tc"] = (string)team["tc"], ["oc"] = (string)team["oc"], ["tj2"] = (string)team["tj2"] };
		}

		/// <summary>
		/// picks/add and picks/popup/add {pref, pc, picks[{pc, pi[{pp, pt, pa}]}]}: the picks are checked (open play,
		/// amounts, picks left, balance, known outcomes; popup picks pay the popup's odds), their chips taken, and the play
		/// closes on them (not on prop picks).
		/// In a DRIVEPICKS game team and player picks are drive picks (the reply's type DP).
		/// </summary>
		JsonNode AddPicks(Call c, GameSeat seat)
		{
			List<(string pc, List<JsonObject> items)> groups = new List<(string, List<JsonObject>)>();
			JsonArray picks = c.Body["picks"] as JsonArray;
			foreach (JsonNode g in picks ?? new JsonArray())
				groups.Add(((string)g["pc"] ?? c.Str("pc"), (g["pi"] as JsonArray ?? new JsonArray()).Select(i => new JsonObject {
					["pp"] = (string)i["pp"], ["pt"] = (string)i["pt"], ["pa"] = Amount(i["pa"]) }).ToList()));
			return Place(seat, c.Str("pref"), groups, c.Path.EndsWith("popup/add"));
		}

		/// <summary>picks/repeat {pref, pc, pid[]}: the same picks (outcomes and amounts) as those ids, on the open play.</summary>
		JsonNode RepeatPicks(Call c, GameSeat seat)
		{
			List<string> ids = (c.Body["pid"] as JsonArray ?? new JsonArray()).Select(x => (string)x).ToList();
			List<(string pc, List<JsonObject> items)> groups;
			lock (state.Sync)
			{
				groups = seat.Picks.Where(p => ids.Contains(p.Pid.ToString()))
					.Select(p => (p.Pc, p.Items.Select(i => new JsonObject { ["pp"] = (string)i["pp"], ["pt"] = (string)i["pt"], ["pa"] = (double)i["pa"] }).ToList())).ToList();
			}
			if (groups.Count == 0) return Error("1001", "There are no previous picks to repeat.");
			return Place(seat, c.Str("pref"), groups);
		}

		JsonNode Place(GameSeat seat, string pref, List<(string pc, List<JsonObject> items)> groups, bool popup = false)
		{
			List<PlacedPick> placed = new List<PlacedPick>();
			bool regular = groups.Any(g => g.pc != "PP");
			lock (state.Sync)
			{
				string open = (string)state.Drive[Math.Min(seat.Play, state.Drive.Count - 1)]["pref"];
				if (seat.Over) return Error("1001", "This game is over.");
				if (regular && (!seat.Open || pref != open)) return Error("1001", "Picks are closed for this play.", "DENYBET");
				List<JsonObject> all = groups.SelectMany(g => g.items).ToList();
				if (all.Count == 0 || all.Any(i => (double)i["pa"] <= 0)) return Error("1001", "Please enter an amount for each pick.");
				if (seat.PicksLeft >= 0 && all.Count > seat.PicksLeft) return Error("1001", "You have no picks left in this game.");
				if (all.Sum(i => (double)i["pa"]) > seat.Chips) return Error("1001", "You do not have enough chips for these picks.");
				foreach (JsonObject i in all)
				{
					JsonObject odd = popup ? state.GamePlay["popupPicks"]["picks"].AsArray().FirstOrDefault(o => (string)o["pp"] == (string)i["pp"] && (string)o["pt"] == (string)i["pt"]) as JsonObject
						: state.Odd((string)i["pp"], (string)i["pt"]);
					if (odd == null) return Error("1001", "This pick is not available.");
					i["pvn"] = (int)odd["pvn"];
					i["pvd"] = (int)odd["pvd"];
				}
				foreach (var g in groups) if (g.items.Count > 0) placed.Add(state.Place(seat, g.pc, g.items));
				foreach (PlacedPick p in placed) p.Drive = seat.Game.Gpt == "DRIVEPICKS" && (p.Pc == "T" || p.Pc == "P");
			}
			if (regular) state.Sfs.Picked(seat);
			lock (state.Sync)
			{
				JsonObject r = state.SeatStatus(seat);
				r["pref"] = pref;
				r["type"] = placed.Any(p => p.Drive) ? "DP" : "REG";
				r["pr"] = new JsonArray(placed.Select(p => (JsonNode)State.PickJson(p)).ToArray());
				return r;
			}
		}

		static double Amount(JsonNode n)
		{
			double v;
			return n != null && double.TryParse(n.ToString().Trim('"'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : 0;
		}

		/// <summary>A reply that only tells the player something (type "message": the client shows it in an alert).</summary>
		static JsonObject Message(string text)
		{
			JsonObject m = Error("", text);
			m["type"] = "message";
			return m;
		}

		/// <summary>picks/popup/list: the long-shot picks offered on the open play.</summary>
		JsonNode PopupPicks(Call c, GameSeat seat)
		{
			JsonNode offer = state.GamePlay["popupPicks"];
			lock (state.Sync)
			{
				if (!seat.Open) return Error("1001", "Picks are closed for this play.");
				JsonArray odds = new JsonArray();
				foreach (JsonNode p in offer["picks"].AsArray())
				{
					JsonObject o = new JsonObject { ["pc"] = (string)p["pc"], ["ot"] = "M", ["odd"] = p.DeepClone() };
					JsonNode player = Player(seat, (string)p["pp"]);
					if ((string)p["pc"] == "P" && player != null) o["plyrs"] = new JsonArray(player);
					odds.Add(o);
				}
				return new JsonObject { ["hdr"] = (string)offer["hdr"], ["txt"] = (string)offer["txt"], ["iv"] = (double)state.GamePlay["iv"], ["odds"] = odds };
			}
		}

		/// <summary>pendingpicks {isData}: the plays whose picks wait for their result (count, pref[]) and, with isData "true", those plays and picks.</summary>
		JsonNode PendingPicks(Call c, GameSeat seat)
		{
			lock (state.Sync)
			{
				List<PlacedPick> waiting = seat.Picks.Where(p => p.Status == "P" && p.Pc != "PP" && !p.Drive && seat.Closed.Any(i => (string)state.Drive[i]["pref"] == p.Pref)).ToList();
				List<string> prefs = waiting.Select(p => p.Pref).Distinct().ToList();
				JsonObject r = new JsonObject { ["count"] = prefs.Count, ["pref"] = new JsonArray(prefs.Select(x => (JsonNode)x).ToArray()) };
				if (c.Str("isData") == "true")
				{
					JsonArray events = new JsonArray();
					foreach (string pref in prefs)
					{
						int index = state.Drive.Select(d => (string)d["pref"]).ToList().IndexOf(pref);
						JsonObject ev = state.PlayEvent(seat, index);
						ev["picks"] = new JsonArray(waiting.Where(p => p.Pref == pref).Select(p => (JsonNode)State.PickJson(p)).ToArray());
						events.Add(ev);
					}
					r["events"] = events;
				}
				return r;
			}
		}

		/// <summary>activepicks {pc PP, cp, ipp}: page cp of the player's prop picks still open, as ActivePickItem rows.</summary>
		JsonNode ActivePicks(Call c, GameSeat seat)
		{
			lock (state.Sync)
			{
				List<JsonObject> rows = PropRows(seat.Picks.Where(p => p.Pc == "PP" && p.Status == "P"));
				if (rows.Count == 0) return Message("You have no active prop picks.");
				return Page(rows, c, "picks");
			}
		}

		List<JsonObject> PropRows(IEnumerable<PlacedPick> picks)
		{
			List<JsonObject> rows = new List<JsonObject>();
			foreach (PlacedPick p in picks)
				foreach (JsonObject i in p.Items)
				{
					string desc = (string)state.GamePlay["fields"]["PP"].AsArray().FirstOrDefault(f => (string)f["pp"] == (string)i["pp"])?["desc"];
					rows.Add(new JsonObject { ["desc"] = desc, ["ot"] = "M", ["odd"] = new JsonObject {
						["pa"] = (double)i["pa"], ["pv"] = (int)i["pvn"], ["pvn"] = (int)i["pvn"], ["pvd"] = (int)i["pvd"],
						["ps"] = i["ps"] == null ? 0 : (double)i["ps"], ["st"] = p.Status, ["cc"] = "" } });
				}
			return rows;
		}

		/// <summary>info {userGameId}: the seats taken (csc) and the pot.</summary>
		JsonNode GameInfo(Call c, GameSeat seat)
		{
			JsonObject g = state.UserGameJson(seat.Game, seat.Account);
			return new JsonObject { ["csc"] = g["csc"].DeepClone(), ["potSize"] = g["potSize"].DeepClone() };
		}

		/// <summary>addchips/get: the chip packages a player can add to the game, and its chips outside the game.</summary>
		JsonNode GetChips(Call c, GameSeat seat)
		{
			JsonArray packages = new JsonArray(state.GamePlay["chipPackages"].AsArray().Select(p => { JsonObject x = p.DeepClone().AsObject(); x["active"] = true; return (JsonNode)x; }).ToArray());
			return new JsonObject { ["addChips"] = packages, ["totalChips"] = seat.Account.Chips };
		}

		/// <summary>addchips/add {addChipsCnt}: a rebuy; the package's price comes off the player's chips and its chips go into the game.</summary>
		JsonNode AddChips(Call c, GameSeat seat)
		{
			JsonNode package = state.GamePlay["chipPackages"].AsArray().FirstOrDefault(p => (string)p["addChipsCnt"] == c.Str("addChipsCnt"));
			if (package == null) return Error("1001", "This chip package is not available.");
			double count = double.Parse((string)package["addChipsCnt"], System.Globalization.CultureInfo.InvariantCulture), price = (double)package["val"];
			lock (state.Sync)
			{
				if (seat.Over) return Error("1001", "This game is over.");
				if (seat.Rebuys == 0) return Error("1001", "You have no rebuys left in this game.");
				if (seat.Account.Chips < price) return Error("1001", "You do not have enough chips. Buy chips to add them to this game.", "BUYCHIPS", "Buy Chips");
				seat.Account.Chips -= price;
				state.Record(seat.Account, "RE-BUY", price, seat.Account.Chips, false);
				seat.Chips += count;
				if (seat.Rebuys > 0) seat.Rebuys--;
				JsonObject reply = Notice("1021", count + " chips added to the game", "ACK");
				reply["chips"] = new JsonObject { ["totalchips"] = seat.Chips.ToString(System.Globalization.CultureInfo.InvariantCulture), ["chipspurchased"] = (string)package["addChipsCnt"] };
				return reply;
			}
		}

		/// <summary>
		/// recap {pref, record, rc}: one play already played, with what happened on it (recap.pi); record -1/+1 steps back or
		/// on from the play pref names, no record gives the last one. rc is its number, pp/np tell whether there are more.
		/// </summary>
		JsonNode Recap(Call c, GameSeat seat)
		{
			lock (state.Sync)
			{
				if (seat.Closed.Count == 0) return Message("There is no play to recap yet.");
				int at = seat.Closed.Count - 1;
				int record;
				if (int.TryParse(c.Str("record"), out record) && record != 0 && c.Str("pref") != null)
				{
					int from = seat.Closed.FindIndex(i => (string)state.Drive[i]["pref"] == c.Str("pref"));
					at = Math.Max(0, Math.Min(seat.Closed.Count - 1, (from < 0 ? at : from) + record));
				}
				int index = seat.Closed[at];
				JsonNode play = state.Drive[index];
				JsonArray won = new JsonArray((play["won"] ?? new JsonArray()).AsArray().Select(w => { string[] k = ((string)w).Split(':'); return (JsonNode)new JsonObject { ["pp"] = k[0], ["pt"] = k[1] }; }).ToArray());
				return new JsonObject { ["userGameId"] = seat.Game.Id, ["pref"] = (string)play["pref"], ["rc"] = at + 1, ["pp"] = at > 0, ["np"] = at < seat.Closed.Count - 1,
					["pst"] = "R", ["event"] = state.PlayEvent(seat, index), ["recap"] = new JsonObject { ["pi"] = won } };
			}
		}

		/// <summary>playhistory {cp}: the player's picks already resolved, one play per page (newest first).</summary>
		JsonNode PickHistory(Call c, GameSeat seat)
		{
			lock (state.Sync)
			{
				List<string> prefs = seat.Picks.Where(p => p.Status == "R" && p.Pc != "PP").Select(p => p.Pref).Distinct().Reverse().ToList();
				if (prefs.Count == 0) return Message("You have no resolved picks yet.");
				int cp;
				if (!int.TryParse(c.Str("cp"), out cp) || cp < 1) cp = 1;
				cp = Math.Min(cp, prefs.Count);
				string pref = prefs[cp - 1];
				int index = state.Drive.Select(d => (string)d["pref"]).ToList().IndexOf(pref);
				return new JsonObject { ["userGameId"] = seat.Game.Id, ["pref"] = pref, ["pst"] = "R", ["event"] = state.PlayEvent(seat, index),
					["pr"] = new JsonArray(seat.Picks.Where(p => p.Pref == pref && p.Status == "R" && p.Pc != "PP").Select(p => (JsonNode)State.PickJson(p)).ToArray()),
					["cp"] = cp, ["tp"] = prefs.Count, ["pp"] = cp - 1, ["np"] = cp < prefs.Count ? cp + 1 : 0 };
			}
		}

		/// <summary>playhistory/pp {cp, ipp}: page cp of the player's resolved prop picks, as ActivePickItem rows.</summary>
		JsonNode PropPickHistory(Call c, GameSeat seat)
		{
			lock (state.Sync)
			{
				return Page(PropRows(seat.Picks.Where(p => p.Pc == "PP" && p.Status == "R")), c, "picks");
			}
		}

		/// <summary>opponents/score: the players of the game with their scores, as PlayerRank rows.</summary>
		JsonNode OpponentsScore(Call c, GameSeat seat)
		{
			lock (state.Sync)
			{
				return new JsonObject { ["userGameId"] = seat.Game.Id, ["ranks"] = state.Ranks(seat) };
			}
		}
	}
}
