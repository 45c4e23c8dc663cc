// The history part of the stand-in's state: what the history, active-picks and leaderboard replies read from the seats
// and side bets the other parts record, with the world's "history" (side-bet pick outcomes known so far, leaderboards).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class State
	{
		public JsonObject HistoryWorld { get { return World.Raw["history"].AsObject(); } }

		/// <summary>The games this player joined.</summary>
		public List<GameSeat> SeatsOf(Account a)
		{
			lock (Sync) return seats.Values.Where(s => s.Account == a).ToList();
		}

		/// <summary>The side bets this player made or took.</summary>
		public List<SideBet> SideBetsOf(Account a)
		{
			return SideBets().Where(b => b.Owner == a.Id || b.Takers.Contains(a.Id)).ToList();
		}

		/// <summary>Whether the pick of a side bet came true; null while it is not known.</summary>
		public bool? Outcome(SideBet b)
		{
			JsonNode o = HistoryWorld["sideBetOutcomes"][b.Sbid.ToString()];
			return o == null ? (bool?)null : (bool)o;
		}
	}
}
