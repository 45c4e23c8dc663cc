// The game-play part of the stand-in's state: each player's seat at a user game (chips, picks left, score, the picks
// placed) and where it is in the scripted drive of world.json "gamePlay", whose plays open and close one at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
	/// <summary>One group of picks sent together (one ADD_PICKS "picks" entry); Items hold pp, pt, pa, pvn, pvd and ps once resolved.</summary>
	public class PlacedPick
	{
		public int Pid;
		public string Pref, Pc, Status = "P";   // P pending, R resolved, C refunded
		public double Tpa, Tps;
		public List<JsonObject> Items = new List<JsonObject>();
		public bool Drive;   // a drive pick (team or player pick of a DRIVEPICKS game): it waits, as a prop pick does
	}

	public class GameSeat
	{
		public Account Account;
		public UserGameEntry Game;
		public double Chips, InitialChips, Score;
		public int PicksLeft, Rebuys, Play;      // Play: the drive index of the current play; past the end once the game is over
		public bool Open, Over, Started;
		public DateTime Kickoff;
		public readonly List<PlacedPick> Picks = new List<PlacedPick>();
		public readonly List<int> Closed = new List<int>();   // drive indexes already played, for the recap
		public readonly List<Timer> Timers = new List<Timer>();
	}

	public partial class State
	{
		readonly Dictionary<string, GameSeat> seats = new Dictionary<string, GameSeat>();
		int nextPickId = 1;

		public JsonObject GamePlay { get { return World.Raw["gamePlay"].AsObject(); } }
		public JsonArray Drive { get { return GamePlay["drive"].AsArray(); } }

		/// <summary>The seat of this player at this user game, or null when it never joined.</summary>
		public GameSeat Seat(Account a, string userGameId)
		{
			if (a == null || userGameId == null) return null;
			lock (Sync)
			{
				GameSeat s;
				return seats.TryGetValue(a.Id + "/" + userGameId, out s) ? s : null;
			}
		}

		/// <summary>The seat, made on the first join with the game's chips, picks and rebuys; true when it is new.</summary>
		public bool JoinSeat(Account a, UserGameEntry g, out GameSeat seat)
		{
			lock (Sync)
			{
				string key = a.Id + "/" + g.Id;
				if (seats.TryGetValue(key, out seat)) return false;
				JsonNode pre = GamePlay["preGame"];
				bool later = pre["userGames"].AsArray().Any(x => (string)x == g.Id);
				seat = new GameSeat { Account = a, Game = g, Chips = g.Chips, InitialChips = g.Chips, PicksLeft = g.Picks, Rebuys = g.Rebuys,
					Started = !later, Open = !later, Kickoff = DateTime.UtcNow.AddSeconds(later ? (double)pre["kickoffSeconds"] : 0) };
				seats[key] = seat;
				return true;
			}
		}

		/// <summary>The situation before a drive play, as PlayEvent parses it; sides "A"/"H" name the away or home team.</summary>
		public JsonObject PlayEvent(GameSeat seat, int index)
		{
			JsonArray drive = Drive;
			JsonNode play = drive[Math.Min(index, drive.Count - 1)];
			JsonObject ev = NflEvent(seat.Game.EventId);
			JsonObject home = ev["homeTeam"].DeepClone().AsObject(), away = ev["awayTeam"].DeepClone().AsObject();
			home["score"] = TeamScore(index, "home");
			away["score"] = TeamScore(index, "away");
			string side = (string)play["side"] == "H" ? (string)home["ta"] : (string)away["ta"];
			return new JsonObject {
				["pos"] = (string)play["pos"], ["down"] = (int)play["down"], ["ytg"] = (int)play["ytg"], ["side"] = side, ["yl"] = (string)play["yl"],
				["per"] = (int)play["per"], ["gtm"] = (int)play["gtm"], ["gts"] = (int)play["gts"], ["desc"] = (string)play["desc"],
				["homeTeam"] = home, ["awayTeam"] = away };
		}

		/// <summary>A team's score before the play of that index: the last score a play before it set.</summary>
		int TeamScore(int index, string team)
		{
			int score = 0;
			JsonArray drive = Drive;
			for (int i = 0; i < index && i < drive.Count; i++)
				if (drive[i][team] != null) score = (int)drive[i][team];
			return score;
		}

		/// <summary>The world's odds of a pick position ({ot, odd[]}), or null.</summary>
		public JsonObject Odds(string pp)
		{
			return pp == null ? null : GamePlay["odds"][pp] as JsonObject;
		}

		/// <summary>The multiplier of one outcome of a pick position as pvn/pvd, or null when the world has no such outcome.</summary>
		public JsonObject Odd(string pp, string pt)
		{
			JsonObject odds = Odds(pp);
			return odds == null ? null : odds["odd"].AsArray().FirstOrDefault(o => (string)o["pt"] == pt) as JsonObject;
		}

		/// <summary>What every reply and push about a seat carries: the player, chips, picks left, rebuys, score and ranks.</summary>
		public JsonObject SeatStatus(GameSeat seat)
		{
			JsonObject s = new JsonObject {
				["userGameId"] = seat.Game.Id, ["username"] = seat.Account.UserName, ["disname"] = seat.Account.DisplayName,
				["chipsbal"] = seat.Chips, ["ic"] = seat.InitialChips, ["pl"] = seat.PicksLeft, ["acc"] = seat.Rebuys,
				["score"] = seat.Score.ToString(System.Globalization.CultureInfo.InvariantCulture), ["ranks"] = Ranks(seat) };
			return s;
		}

		/// <summary>The seat and the world's opponents, best score first.</summary>
		public JsonArray Ranks(GameSeat seat)
		{
			List<JsonObject> all = GamePlay["opponents"].AsArray().Select(o => o.DeepClone().AsObject()).ToList();
			all.Add(new JsonObject { ["userid"] = seat.Account.Id, ["disname"] = seat.Account.DisplayName, ["score"] = seat.Score, ["me"] = true });
			all = all.OrderByDescending(o => (double)o["score"]).ToList();
			for (int i = 0; i < all.Count; i++) all[i]["rank"] = i + 1;
			return new JsonArray(all.ToArray());
		}

		/// <summary>
		/// Takes the chips of a group of picks on the current play (or, for prop picks, on the drive) and gives back its pid.
		/// The caller has checked the amounts, the picks left and the balance.
		/// </summary>
		public PlacedPick Place(GameSeat seat, string pc, List<JsonObject> items)
		{
			lock (Sync)
			{
				PlacedPick p = new PlacedPick { Pid = nextPickId++, Pref = (string)Drive[seat.Play]["pref"], Pc = pc, Items = items };
				p.Tpa = items.Sum(i => (double)i["pa"]);
				seat.Chips -= p.Tpa;
				if (seat.PicksLeft > 0) seat.PicksLeft = Math.Max(0, seat.PicksLeft - items.Count);
				seat.Picks.Add(p);
				return p;
			}
		}

		/// <summary>
		/// Resolves the picks waiting on the current play (a prop or drive pick waits for a play that names its outcome, or the end):
		/// each item won pays pa x pvn / pvd back in chips and adds it to the score. A refund play gives the chips back.
		/// </summary>
		public List<PlacedPick> Resolve(GameSeat seat, int index, bool end)
		{
			lock (Sync)
			{
				JsonNode play = Drive[index];
				string pref = (string)play["pref"];
				List<string> won = play["won"] == null ? new List<string>() : play["won"].AsArray().Select(x => (string)x).ToList();
				List<PlacedPick> done = new List<PlacedPick>();
				foreach (PlacedPick p in seat.Picks.Where(x => x.Status == "P"))
				{
					bool prop = p.Pc == "PP" || p.Drive;
					if (prop ? !(end || p.Items.Any(i => won.Contains(Key(i)))) : p.Pref != pref) continue;
					if (play["refund"] != null && !prop)
					{
						p.Status = "C";
						seat.Chips += p.Tpa;
					}
					else
					{
						p.Status = "R";
						foreach (JsonObject i in p.Items)
						{
							double ps = won.Contains(Key(i)) ? (double)i["pa"] * (int)i["pvn"] / (int)i["pvd"] : 0;
							i["ps"] = ps;
							p.Tps += ps;
						}
						seat.Chips += p.Tps;
						seat.Score += p.Tps;
					}
					done.Add(p);
				}
				return done;
			}
		}

		static string Key(JsonObject item)
		{
			return (string)item["pp"] + ":" + (string)item["pt"];
		}

		/// <summary>A group of picks as Picks.JSONToPickResult reads it (ppos, pid, tpa, tpc, tps, pc, type, pi[]).</summary>
		public static JsonObject PickJson(PlacedPick p)
		{
			string pp = (string)p.Items[0]["pp"];
			JsonObject j = new JsonObject {
				["pid"] = p.Pid, ["pc"] = p.Pc, ["tpa"] = p.Tpa, ["tpc"] = p.Items.Count, ["tps"] = p.Tps, ["ppos"] = pp,
				["pi"] = new JsonArray(p.Items.Select(i => i.DeepClone()).ToArray()) };
			if (pp == "TPA" || pp == "TKR" || pp == "TPR") j["type"] = pp;
			return j;
		}
	}
}
