// Side bets of the game-server stand-in: the bets made on the fixed world's picks (sideBets in world.json) and who took them.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public class SideBet
	{
		public int Bid;
		public int Sbid;                // the pick it is made on
		public string Name, Mode, Password, Owner, OwnerName, Ot, Date;
		public double Fee;              // what each taker stakes
		public int Pvn, Pvd, Opponents;
		public readonly List<string> Takers = new List<string>();

		public double Pays { get { return Fee * Pvn / Pvd; } }
	}

	public partial class State
	{
		List<SideBet> sideBets;
		int nextBid = 6000, nextPid = 1;

		public JsonObject SideBetWorld { get { return World.Raw["sideBets"].AsObject(); } }

		public JsonNode Pick(int sbid)
		{
			return SideBetWorld["picks"].AsArray().FirstOrDefault(p => (int)p["sbid"] == sbid);
		}

		/// <summary>The bets so far, the world's first.</summary>
		public List<SideBet> SideBets()
		{
			lock (Sync)
			{
				if (sideBets == null)
				{
					sideBets = SideBetWorld["bets"].AsArray().Select(b => new SideBet {
						Bid = (int)b["bid"], Sbid = (int)b["sbid"], Name = (string)b["bn"], Mode = (string)b["gm"],
						Password = (string)b["password"], Owner = "world", OwnerName = (string)b["owner"], Fee = (double)b["fee"],
						Pvn = (int)b["pvn"], Pvd = (int)b["pvd"], Ot = (string)b["ot"], Opponents = (int)b["nop"], Date = (string)b["date"] }).ToList();
				}
				return sideBets.ToList();
			}
		}

		/// <summary>What an invite to a bet carries as its password: a private bet's, else empty.</summary>
		public string SideBetPassword(string bid)
		{
			SideBet bet = SideBets().FirstOrDefault(b => b.Bid.ToString() == bid);
			return bet == null ? "" : bet.Password;
		}

		public SideBet AddSideBet(SideBet bet, Account owner, double stake)
		{
			lock (Sync)
			{
				SideBets();
				owner.Chips -= stake;
				Record(owner, "ENTRY FEE", stake, owner.Chips, false);
				bet.Bid = nextBid++;
				bet.Owner = owner.Id;
				bet.OwnerName = owner.DisplayName;
				sideBets.Add(bet);
				return bet;
			}
		}

		/// <summary>Takes the stake and a place in the bet; returns the pick id the client shows (pid).</summary>
		public int TakeSideBet(SideBet bet, Account taker)
		{
			lock (Sync)
			{
				taker.Chips -= bet.Fee;
				Record(taker, "ENTRY FEE", bet.Fee, taker.Chips, false);
				bet.Takers.Add(taker.Id);
				return nextPid++;
			}
		}
	}
}
