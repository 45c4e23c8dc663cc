// The game-play side of the stand-in's SmartFox: the scripted drive of a seat, pushed to its player as BetResolution
// messages. A play opens for picks, closes when the player's picks on it are placed (or when its timer runs out),
// and its close pushes the freeze, the results of the picks on it and the next play (or the end of the game).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
	public partial class SfsSide
	{
		const string BET_RESOLUTION = "BetResolution";

		/// <summary>Sends an extension response to the player's connection only (its results are its own).</summary>
		public void PushTo(Account a, string cmd, JsonNode response)
		{
			lock (sync)
			{
				foreach (SfsUser u in users.Where(u => u.Account == a)) Send(u, Ext(cmd, response, u.Room));
			}
		}

		/// <summary>The play field of a join, completed with the seat: its chips and picks, the score, the situation, and the play open for picks (rg).</summary>
		public void JoinDrive(SfsUser user, UserGameEntry g, JsonObject field)
		{
			GameSeat seat;
			bool fresh = state.JoinSeat(user.Account, g, out seat);
			JsonObject gp = state.GamePlay;
			lock (state.Sync)
			{
				foreach (KeyValuePair<string, JsonNode> kv in state.SeatStatus(seat).ToList()) field[kv.Key] = kv.Value?.DeepClone();
				field["iv"] = (double)gp["iv"];
				field["siv"] = gp["siv"].DeepClone();
				field["event"] = state.PlayEvent(seat, seat.Play);
				field["gsd"] = new JsonObject { ["per"] = (int)gp["periods"]["per"], ["hdr"] = (string)gp["periods"]["hdr"], ["msg"] = (string)gp["periods"]["msg"] };
				field["isGameRunning"] = seat.Started;
				field["utcStartDate"] = new DateTimeOffset(seat.Kickoff).ToUnixTimeMilliseconds().ToString();
				if (gp["variants"][g.Id] != null) field["cltVariantlist"] = gp["variants"][g.Id].DeepClone();
				if (seat.Open) field["rg"] = new JsonObject { ["pref"] = (string)state.Drive[seat.Play]["pref"], ["timer"] = (int)gp["timer"] };
			}
			if (fresh && seat.Started) Opened(seat);
			else if (fresh)
			{
				Later(seat, (int)(seat.Kickoff - DateTime.UtcNow).TotalMilliseconds / 2, () => PushTo(seat.Account, BET_RESOLUTION, Notif(seat, "GSTR", "Game starting", "Make your picks at kick-off")));
				Later(seat, (int)(seat.Kickoff - DateTime.UtcNow).TotalMilliseconds, () => Kickoff(seat));
			}
		}

		/// <summary>
		/// Picks were placed on the open play: it closes now, or half a second later on an on-deck play (whose picks stay
		/// pending) and on a play with its own picks popup (OPT, KRP, PRP: its results come after the picks' answer).
		/// </summary>
		public void Picked(GameSeat seat)
		{
			int play = seat.Play;
			if (state.Drive[play]["onDeck"] != null || state.Drive[play]["notif"] != null) Later(seat, 500, () => { if (seat.Play == play) Close(seat); });
			else Close(seat);
		}

		/// <summary>Kick-off of a game joined before it started (its start notice came half-way there): the first play opens.</summary>
		void Kickoff(GameSeat seat)
		{
			lock (state.Sync)
			{
				seat.Started = seat.Open = true;
			}
			PushTo(seat.Account, BET_RESOLUTION, Open(seat));
			Opened(seat);
		}

		/// <summary>
		/// A play just opened: its popup picks (and, in a DRIVEPICKS game, the drive picks, for the play's time) are offered a
		/// second later, and it closes by itself when its timer runs out.
		/// </summary>
		void Opened(GameSeat seat)
		{
			int play = seat.Play;
			JsonNode p = state.Drive[play];
			if (p["popup"] != null) Later(seat, 1000, () => { if (seat.Play == play && seat.Open) PushTo(seat.Account, BET_RESOLUTION, Notif(seat, "POPUP", null, null)); });
			if (seat.Game.Gpt == "DRIVEPICKS") Later(seat, 1000, () =>
			{
				if (seat.Play != play || !seat.Open) return;
				JsonObject dp = Notif(seat, "DP", null, null);
				dp["timer"] = (int)state.GamePlay["timer"];
				PushTo(seat.Account, BET_RESOLUTION, dp);
			});
			Later(seat, (int)state.GamePlay["timer"] * 1000, () => { if (seat.Play == play && seat.Open) Close(seat); });
		}

		/// <summary>
		/// Closes the open play: the freeze (not on a play with its own picks popup, OPT or KRP, which locks by the popup's
		/// countdown), then its results and the next play in one push; on a refund play the refund, and the next play two
		/// seconds later; on an on-deck play the pending notice and the next play, its results coming with the next close.
		/// After the last play: its results, the end of regular picks and the game result.
		/// </summary>
		public void Close(GameSeat seat)
		{
			List<JsonObject> now = new List<JsonObject>();
			JsonObject later = null;
			lock (state.Sync)
			{
				if (!seat.Open) return;
				foreach (Timer t in seat.Timers) t.Dispose();
				seat.Timers.Clear();
				seat.Open = false;
				int index = seat.Play;
				JsonNode play = state.Drive[index];
				if (play["notif"] == null) now.Add(Notif(seat, "FRZ", null, null));
				int prev = seat.Closed.Count > 0 ? seat.Closed.Last() : -1;
				if (prev >= 0 && state.Drive[prev]["onDeck"] != null)
				{
					JsonObject odre = state.SeatStatus(seat);
					odre["pref"] = (string)state.Drive[prev]["pref"];
					odre["odre"] = (string)state.Drive[prev]["pref"];
					odre["pr"] = Results(state.Resolve(seat, prev, false));
					now.Insert(0, odre);
				}
				seat.Closed.Add(index);
				seat.Play++;
				bool end = seat.Play >= state.Drive.Count;
				seat.Open = !end;
				if (play["onDeck"] != null)
				{
					JsonObject odpe = state.SeatStatus(seat);
					odpe["pref"] = (string)play["pref"];
					odpe["odpe"] = new JsonObject { ["pref"] = (string)play["pref"], ["type"] = "OND" };
					now.Add(odpe);
					now.Add(Open(seat));
				}
				else if (play["refund"] != null)
				{
					state.Resolve(seat, index, false);
					JsonObject refund = Notif(seat, "REFUND", "Picks refunded", (string)play["desc"] + ". Your picks on it are refunded.");
					refund["pref"] = (string)play["pref"];
					refund["notif"]["sound"] = "REFUND";
					now.Add(refund);
					later = Open(seat);
				}
				else
				{
					JsonArray pr = Results(state.Resolve(seat, index, end));
					JsonObject result = end ? state.SeatStatus(seat) : Open(seat);
					if (end) result["pref"] = (string)play["pref"];
					if (pr.Count > 0) result["pr"] = pr;
					now.Add(result);
					if (end)
					{
						seat.Over = true;
						JsonObject stop = state.GamePlay["end"]["stop"].AsObject();
						now.Add(Notif(seat, "STP", (string)stop["header"], (string)stop["msg"]));
						now.Add(GameResult(seat));
					}
					else if (seat.Chips < (double)state.GamePlay["iv"] && seat.PicksLeft != 0)
					{
						JsonObject nochp = Notif(seat, "NOCHP", "No chips", null);
						nochp["notif"]["alert"] = "You have run out of chips.";
						now.Add(nochp);
					}
				}
			}
			foreach (JsonObject m in now) PushTo(seat.Account, BET_RESOLUTION, m);
			if (later != null) Later(seat, 2000, () => { PushTo(seat.Account, BET_RESOLUTION, later); Opened(seat); });
			else if (seat.Open) Opened(seat);
		}

		/// <summary>The seat's status with the next play: its pref, timer and situation, and its notification (OPT, KRP) when it has one.</summary>
		JsonObject Open(GameSeat seat)
		{
			JsonObject m = state.SeatStatus(seat);
			JsonNode play = state.Drive[seat.Play];
			m["pref"] = (string)play["pref"];
			m["timer"] = (int)state.GamePlay["timer"];
			m["event"] = state.PlayEvent(seat, seat.Play);
			if (play["notif"] != null) m["notif"] = new JsonObject { ["key"] = (string)play["notif"], ["header"] = (string)play["header"], ["msg"] = "" };
			return m;
		}

		JsonObject Notif(GameSeat seat, string key, string header, string msg)
		{
			JsonObject m = state.SeatStatus(seat);
			m["pref"] = (string)state.Drive[Math.Min(seat.Play, state.Drive.Count - 1)]["pref"];
			m["notif"] = new JsonObject { ["key"] = key, ["header"] = header ?? "", ["msg"] = msg ?? "" };
			return m;
		}

		static JsonArray Results(List<PlacedPick> picks)
		{
			return new JsonArray(picks.Where(p => p.Status == "R").Select(p => (JsonNode)State.PickJson(p)).ToArray());
		}

		/// <summary>The end of the game as GameResultDetails reads it: the final ranks (gr) and the prize of the player (ps, the winner's).</summary>
		JsonObject GameResult(GameSeat seat)
		{
			JsonArray ranks = state.Ranks(seat);
			JsonObject me = ranks.First(r => r["me"] != null).AsObject();
			return new JsonObject { ["userGameId"] = seat.Game.Id, ["gr"] = ranks, ["cs"] = "", ["cscore"] = seat.Score,
				["ps"] = (int)me["rank"] == 1 ? (string)state.GamePlay["end"]["ps"] : "0" };
		}

		void Later(GameSeat seat, int ms, Action action)
		{
			lock (state.Sync)
			{
				Timer t = null;
				t = new Timer(_ => { lock (state.Sync) seat.Timers.Remove(t); action(); }, null, Timeout.Infinite, Timeout.Infinite);
				seat.Timers.Add(t);
				t.Change(Math.Max(0, ms), Timeout.Infinite);
			}
		}
	}
}
