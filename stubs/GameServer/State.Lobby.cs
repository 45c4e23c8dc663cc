// The lobby part of the stand-in's state: the user games of the world's NFL events and those the clients create, with who sits at each.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public class UserGameEntry
	{
		public string Id, EventId, Name, Mode, Password, Gpt;
		public int Seats, Picks, Rebuys, PayoutId, Others;   // Others: players already seated in the fixed world
		public double Fee, Chips;
		public readonly List<string> Players = new List<string>();   // account ids that joined
		public int Count { get { return Others + Players.Count; } }
	}

	public partial class State
	{
		List<UserGameEntry> userGames;
		int nextGameId = 1;

		/// <summary>The user games, read from world.json "userGames" on first use.</summary>
		public List<UserGameEntry> UserGames
		{
			get
			{
				lock (Sync)
				{
					if (userGames == null)
					{
						userGames = new List<UserGameEntry>();
						foreach (JsonNode g in World.Raw["userGames"].AsArray())
						{
							userGames.Add(new UserGameEntry {
								Id = (string)g["userGameId"], EventId = (string)g["eventId"], Name = (string)g["gn"], Mode = (string)g["gameMode"],
								Password = (string)g["password"], Gpt = (string)g["gpt"], Seats = (int)g["noOfSeat"], Picks = (int)g["picksCount"],
								Rebuys = (int)g["rebuyCount"], PayoutId = (int)g["payoutId"], Others = (int)g["players"],
								Fee = (double)g["entryFee"], Chips = (double)g["chips"] });
						}
					}
					return userGames;
				}
			}
		}

		public UserGameEntry UserGame(string id)
		{
			lock (Sync) return UserGames.Find(g => g.Id == id);
		}

		public UserGameEntry CreateGame(UserGameEntry g)
		{
			lock (Sync)
			{
				g.Id = (nextGameId++).ToString();
				UserGames.Add(g);
				return g;
			}
		}

		/// <summary>The world's NFL event of that id (teams resolved from nflTeams), or null.</summary>
		public JsonObject NflEvent(string eventId)
		{
			JsonNode e = World.Raw["nflEvents"].AsArray().FirstOrDefault(x => (string)x["eventId"] == eventId);
			if (e == null) return null;
			JsonObject teams = World.Raw["nflTeams"].AsObject();
			return new JsonObject {
				["eventId"] = eventId, ["week"] = e["week"].DeepClone(), ["utcStartDate"] = e["utcStartDate"].ToString(),
				["localStartDate"] = e["localStartDate"].DeepClone(),
				["homeTeam"] = teams[(string)e["home"]].DeepClone(), ["awayTeam"] = teams[(string)e["away"]].DeepClone() };
		}

		public IEnumerable<string> NflEventIds()
		{
			return World.Raw["nflEvents"].AsArray().Select(e => (string)e["eventId"]);
		}

		/// <summary>A payout structure of the world (pid, pn, pf, places as percentages), or null.</summary>
		public JsonObject Payout(int pid)
		{
			return World.Raw["payouts"].AsArray().FirstOrDefault(p => (int)p["pid"] == pid) as JsonObject;
		}

		/// <summary>One user game as UserGame.JSONToUserGame reads it; isReJoin when the player already sits at it.</summary>
		public JsonObject UserGameJson(UserGameEntry g, Account a)
		{
			JsonObject payout = Payout(g.PayoutId);
			return new JsonObject {
				["userGameId"] = g.Id, ["eventId"] = g.EventId, ["gn"] = g.Name, ["gameMode"] = g.Mode, ["cs"] = "",
				["payout"] = PayoutJson(g.PayoutId), ["payoutName"] = (string)payout["pn"], ["ip"] = "127.0.0.1", ["port"] = SfsPort,
				["csc"] = g.Count, ["totalUsers"] = g.Seats + 1, ["noOfSeat"] = g.Seats, ["picksCount"] = g.Picks, ["rebuyCount"] = g.Rebuys,
				["entryFee"] = g.Fee, ["potSize"] = g.Fee * Factor(payout) * g.Count, ["chips"] = g.Chips,
				["isReJoin"] = a != null && g.Players.Contains(a.Id), ["isGameEnded"] = false, ["gpt"] = g.Gpt };
		}

		public JsonObject PayoutJson(int pid)
		{
			JsonObject p = Payout(pid);
			return new JsonObject { ["pid"] = pid, ["pn"] = (string)p["pn"], ["pf"] = (double)p["pf"] };
		}

		public static double Factor(JsonObject payout)
		{
			double pf = (double)payout["pf"];
			return pf > 0 ? pf : 1;
		}
	}
}
