// Money of the game-server stand-in: a wallet per account (funds, the bonus part that cannot be withdrawn, the
// address on file, the purchase being made) and the transactions recorded, newest first.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public class Wallet
	{
		public double Funds;
		public double Bonus;
		public JsonObject Address;   // kept from the last withdrawal
		public string OpenRef;      // reference of the purchase or deposit under way
		public string OpenProduct;  // the package its INIT_PURCHASE started
		public string Promo;        // promo code applied to it
		public readonly List<JsonObject> Txns = new List<JsonObject>();

		public double Available { get { return Math.Max(0, Funds - Bonus); } }
	}

	public partial class State
	{
		readonly Dictionary<string, Wallet> wallets = new Dictionary<string, Wallet>();
		int nextRef = 7000;

		public JsonObject Money { get { return World.Raw["money"].AsObject(); } }

		public Wallet WalletOf(Account a)
		{
			lock (Sync)
			{
				Wallet w;
				if (!wallets.TryGetValue(a.Id, out w))
				{
					w = new Wallet();
					w.Funds = (double)Money["startFunds"];
					w.Bonus = (double)Money["startBonus"];
					wallets[a.Id] = w;
				}
				return w;
			}
		}

		public string NewRef(string prefix)
		{
			lock (Sync) return prefix + (nextRef++);
		}

		/// <summary>A history entry as TransactionHistoryResponse reads it (money entries carry the currency, chip entries none);
		/// gives its reference.</summary>
		public string Record(Account a, string type, double amount, double balance, bool money)
		{
			string refId = NewRef("T");
			JsonObject t = new JsonObject {
				["trd"] = refId, ["td"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString(),
				["tt"] = type, ["ta"] = amount.ToString("0.00"), ["ba"] = balance.ToString("0.00") };
			if (money)
			{
				t["cc"] = (string)Money["currencyCode"];
				t["cs"] = (string)Money["currencySymbol"];
			}
			lock (Sync) WalletOf(a).Txns.Insert(0, t);
			return refId;
		}
	}
}
