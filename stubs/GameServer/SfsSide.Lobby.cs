// The lobby's SmartFox extensions of the game-server stand-in: GameCreate (a new user game) and GameJoin (a seat, its room and the play field PlayFieldResponse parses).
using System;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class SfsSide
	{
		partial void RegisterLobby()
		{
			extensions["GameCreate"] = GameCreate;
			extensions["GameJoin"] = GameJoin;
		}

		/// <summary>The room a game's players are in (pushes for the game go to it).</summary>
		public static string GameRoom(string userGameId)
		{
			return "game-" + userGameId;
		}

		/// <summary>GameCreate (GameSelect.CreateGame): a new name for the event (and a password when private), answered with {userGame}; the client joins next.</summary>
		JsonNode GameCreate(SfsUser user, JsonNode req)
		{
			string name = ((string)req["gn"] ?? "").Trim();
			string mode = (string)req["gameMode"];
			string pwd = (string)req["np"];
			string eventId = (string)req["eventId"];
			if (state.NflEvent(eventId) == null) return HttpSide.Error("1001", "This game event is not available.");
			if (mode == "PRI" && string.IsNullOrEmpty(pwd)) return HttpSide.Error("1001", "A private game needs a password.");
			lock (state.Sync)
			{
				if (state.UserGames.Any(g => g.EventId == eventId && string.Equals(g.Name, name, StringComparison.OrdinalIgnoreCase)))
					return HttpSide.Error("1001", "A game named " + name + " already exists for this event.");
				UserGameEntry game = state.CreateGame(new UserGameEntry {
					EventId = eventId, Name = name, Mode = mode == "PRI" ? "PRI" : "PUB", Password = mode == "PRI" ? pwd : null,
					Gpt = (string)req["gpt"] ?? "PLAYBYPLAY", Seats = Int(req, "noOfSeat"), Picks = Int(req, "picksCount"), Rebuys = Int(req, "rebuyCount"),
					PayoutId = Int(req, "payoutId"), Fee = Num(req, "entryFee"), Chips = Num(req, "chips") });
				return new JsonObject { ["userGame"] = state.UserGameJson(game, user.Account) };
			}
		}

		/// <summary>
		/// GameJoin {userGameId, np}: a new seat needs the password of a private game and the entry fee in chips;
		/// a player already seated rejoins. Either way the player enters the game's room and gets the play field.
		/// </summary>
		JsonNode GameJoin(SfsUser user, JsonNode req)
		{
			Account a = user.Account;
			UserGameEntry g = state.UserGame(req == null ? null : (string)req["userGameId"]);
			if (g == null) return HttpSide.Error("1001", "This game is no longer available.");
			lock (state.Sync)
			{
				if (!g.Players.Contains(a.Id))
				{
					if (g.Mode == "PRI" && (string)req["np"] != g.Password) return HttpSide.Error("1001", "The password for " + g.Name + " is incorrect.");
					if (a.Chips < g.Fee) return HttpSide.Error("1001", "You do not have enough chips to join " + g.Name + ".", "BUYCHIPS", "Buy Chips");
					a.Chips -= g.Fee;
					state.Record(a, "ENTRY FEE", g.Fee, a.Chips, false);
					g.Players.Add(a.Id);
				}
			}
			Join(user, GameRoom(g.Id));
			return PlayField(user, g);
		}

		/// <summary>The play field of a player at a game, as PlayFieldResponse.JSONToPlayField reads it.</summary>
		public JsonObject PlayField(SfsUser user, UserGameEntry g)
		{
			Account a = user.Account;
			JsonObject ev = state.NflEvent(g.EventId);
			JsonObject field = new JsonObject {
				["userGameId"] = g.Id, ["username"] = a.UserName, ["disname"] = a.DisplayName, ["chipsbal"] = g.Chips, ["ic"] = g.Chips,
				["rank"] = 1, ["acc"] = g.Rebuys, ["pl"] = g.Picks, ["cs"] = "", ["gpt"] = g.Gpt, ["iv"] = 50, ["timer"] = 0, ["pref"] = "",
				["utcStartDate"] = (string)ev["utcStartDate"], ["isGameRunning"] = false, ["isOnDeck"] = false,
				["gameInfo"] = state.UserGameJson(g, a) };
			JoinDrive(user, g, field);
			return field;
		}

		static int Int(JsonNode req, string key)
		{
			int v;
			return int.TryParse((string)req[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
		}

		static double Num(JsonNode req, string key)
		{
			double v;
			return double.TryParse((string)req[key], NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0;
		}
	}
}
