// Money requests of the game-server stand-in: chip purchases (/purchase/...), the add-funds packages, the wallet,
// withdrawals, the state lists and the transaction history, answered from world.json "money" and each account's
// Wallet in the shapes PurchaseResponse, AccountFundsDetailsResponse, WithdrawCompleteResponse and
// TransactionHistoryResponse read. A purchase is credited only with the store's receipt, which the billing stand-in
// gives only when a test sets it to paid.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class HttpSide
	{
		const string PURCHASE = "/ringitgames-auth/purchase/";
		const string FUNDS = "/ringitgames-auth/funds/";

		partial void RegisterMoney()
		{
			routes[PURCHASE + "initiate/buychips"] = c => Products(c, false);
			routes[PURCHASE + "promocode"] = PromoCode;
			routes[PURCHASE + "initiate"] = Initiate;
			routes[PURCHASE + "complete"] = Complete;
			routes[PURCHASE + "ack"] = Acknowledge;
			routes[PURCHASE + "cancel"] = CancelPurchase;
			routes[PURCHASE + "txn/history"] = History;
			routes[FUNDS + "add/initiate"] = c => Products(c, true);
			routes[FUNDS + "wallet"] = WalletDetails;
			routes[FUNDS + "withdraw/complete"] = Withdraw;
			foreach (JsonNode country in state.Money["countries"].AsArray())
			{
				JsonObject states = new JsonObject { ["states"] = country["states"].DeepClone() };
				routes[FUNDS + "active/state/" + (string)country["cc"]] = c => states;
			}
		}

		string Money(double amount)
		{
			return (string)state.Money["currencySymbol"] + amount.ToString("#,##0.00", CultureInfo.InvariantCulture);
		}

		static string Txn(Call c, string key)
		{
			JsonNode n = c.Body == null ? null : c.Body["txn"]?[key];
			return n == null ? null : n.ToString();
		}

		JsonObject Package(string productId)
		{
			JsonNode p = state.Money["chipPackages"].AsArray().FirstOrDefault(x => (string)x["productid"] == productId);
			return p == null ? null : p.AsObject();
		}

		JsonObject Promo(string code)
		{
			JsonNode p = state.Money["promoCodes"].AsArray().FirstOrDefault(x => string.Equals((string)x["code"], code?.Trim(), StringComparison.OrdinalIgnoreCase));
			return p == null ? null : p.AsObject();
		}

		/// <summary>GET_PRODUCT / ADD_FUND_PACKAGES: opens a purchase (txnrefid) and lists the packages with the balance.</summary>
		JsonNode Products(Call c, bool funds)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("LOGIN");
			Wallet w = state.WalletOf(a);
			lock (state.Sync)
			{
				w.OpenRef = state.NewRef(funds ? "F" : "P");
				w.OpenProduct = null;
				w.Promo = Promo(c.Str("promocode")) == null ? null : c.Str("promocode").Trim();
				return new JsonObject {
					["txn"] = new JsonObject { ["txnrefid"] = w.OpenRef },
					["chips"] = new JsonObject { ["totalchips"] = funds ? w.Funds : a.Chips, ["fb"] = w.Funds },
					["packages"] = state.Money[funds ? "fundPackages" : "chipPackages"].DeepClone(),
					["cc"] = (string)state.Money["currencyCode"], ["cs"] = (string)state.Money["currencySymbol"] };
			}
		}

		/// <summary>PROMOCODE_VALIDATE: a known code is kept for the purchase under way and adds its bonus chips when it completes.</summary>
		JsonNode PromoCode(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("LOGIN");
			string code = c.Str("promocode");
			JsonObject promo = Promo(code);
			if (promo == null) return Notice("1032", "Promo code " + code + " is not valid.");
			Wallet w = state.WalletOf(a);
			lock (state.Sync) w.Promo = (string)promo["code"];
			return Notice("1031", "Promo code " + (string)promo["code"] + " applied: " + (int)promo["bonusChips"] + " bonus chips come with your next chip purchase.");
		}

		/// <summary>INIT_PURCHASE: the package chosen for the open purchase.</summary>
		JsonNode Initiate(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("LOGIN");
			Wallet w = state.WalletOf(a);
			string refId = Txn(c, "txnrefid"), productId = Txn(c, "txnproductid");
			lock (state.Sync)
			{
				if (refId == null || refId != w.OpenRef) return Error("1001", "This purchase has expired. Please start again.", "BACK");
				if (Package(productId) == null) return Error("1001", "That package is not available.", "BACK");
				w.OpenProduct = productId;
				return new JsonObject { ["txn"] = new JsonObject { ["txnrefid"] = refId, ["txnproductid"] = productId } };
			}
		}

		/// <summary>PURCHASE_COMPLETE: with the store's receipt the package that INIT_PURCHASE started (and a promo's bonus) is
		/// credited; the reply is the 1021 success notice whose OK acknowledges it.</summary>
		JsonNode Complete(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("LOGIN");
			Wallet w = state.WalletOf(a);
			string refId = Txn(c, "txnrefid"), productId = Txn(c, "txnproductid");
			JsonObject package = Package(productId);
			lock (state.Sync)
			{
				if (refId == null || refId != w.OpenRef || package == null || productId != w.OpenProduct) return Error("1001", "This purchase has expired. Please start again.", "BACK");
				if (string.IsNullOrEmpty(Txn(c, "token"))) return Error("1001", "The store sent no receipt for this purchase.", "BACK");
				double value = double.Parse((string)package["chipvalue"], CultureInfo.InvariantCulture);
				JsonObject promo = Promo(w.Promo);
				if (promo != null) value += (int)promo["bonusChips"];
				w.OpenRef = null;
				w.OpenProduct = null;
				w.Promo = null;
				a.Chips += value;
				state.Record(a, "CHIP PURCHASE", value, a.Chips, false);
				JsonObject reply = Notice("1021", value.ToString("#,##0", CultureInfo.InvariantCulture) + " chips added to your account.", "ACK");
				reply["chips"] = new JsonObject { ["totalchips"] = a.Chips, ["chipspurchased"] = value.ToString(CultureInfo.InvariantCulture), ["fb"] = w.Funds };
				return reply;
			}
		}

		JsonNode Acknowledge(Call c)
		{
			return state.Session(c.Token) == null ? SessionExpired("LOGIN") : new JsonObject();
		}

		/// <summary>PURCHASE_CANCEL: a retry (the player goes on shopping) opens a new purchase; otherwise it ends.</summary>
		JsonNode CancelPurchase(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("LOGIN");
			Wallet w = state.WalletOf(a);
			lock (state.Sync)
			{
				w.OpenRef = Txn(c, "retry") == "true" ? state.NewRef("P") : null;
				w.OpenProduct = null;
				return w.OpenRef == null ? new JsonObject() : new JsonObject { ["txn"] = new JsonObject { ["txnrefid"] = w.OpenRef } };
			}
		}

		/// <summary>GET_ACCOUNT_FUNDS_DETAILS: balance, what can be withdrawn, the limits, the countries and the address on file.</summary>
		JsonNode WalletDetails(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("LOGIN");
			Wallet w = state.WalletOf(a);
			lock (state.Sync)
			{
				JsonObject reply = new JsonObject {
					["cs"] = (string)state.Money["currencySymbol"], ["fb"] = w.Funds, ["afw"] = w.Available,
					["min"] = state.Money["withdrawMin"].DeepClone(), ["max"] = state.Money["withdrawMax"].DeepClone(),
					["countries"] = new JsonArray(state.Money["countries"].AsArray().Select(x => (JsonNode)new JsonObject { ["cc"] = (string)x["cc"], ["cn"] = (string)x["cn"] }).ToArray()) };
				if (w.Address != null) reply["withdrawDetails"] = w.Address.DeepClone();
				return reply;
			}
		}

		static readonly string[] AddressFields = { "firstName", "lastName", "streetAddress1", "city", "zip", "state", "country" };

		/// <summary>WITHDRAW_COMPLETE: the amount within the limits and what can be withdrawn, and a full address (kept on file).</summary>
		JsonNode Withdraw(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("LOGIN");
			Wallet w = state.WalletOf(a);
			double amount, min = (double)state.Money["withdrawMin"], max = (double)state.Money["withdrawMax"];
			if (!double.TryParse(c.Str("amount"), NumberStyles.Float, CultureInfo.InvariantCulture, out amount) || amount <= 0)
				return Error("1001", "Enter the amount to withdraw.");
			if (amount < min) return Error("1001", "The smallest withdrawal is " + Money(min) + ".");
			if (amount > max) return Error("1001", "The largest withdrawal is " + Money(max) + ".");
			JsonObject address = c.Body["withdrawDetails"] as JsonObject;
			if (address == null || AddressFields.Any(f => string.IsNullOrWhiteSpace((string)address[f])))
				return Error("1001", "Enter your full name and postal address.");
			lock (state.Sync)
			{
				if (amount > w.Available) return Error("1001", "You can withdraw up to " + Money(w.Available) + ".");
				w.Funds -= amount;
				w.Address = address.DeepClone().AsObject();
				string refId = state.Record(a, "WITHDRAWAL PENDING", amount, w.Funds, true);
				return new JsonObject { ["transactions"] = new JsonArray(new JsonObject {
					["message"] = "Your withdrawal of " + Money(amount) + " is on its way (reference " + refId + ")" }) };
			}
		}

		/// <summary>GET_TRANSACTION_HISTORY: page cp of ipp entries, newest first, with the paging counters and how many money
		/// (ftxnsidx) and chip (utxnsidx) entries the pages so far hold.</summary>
		JsonNode History(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("LOGIN");
			List<JsonObject> all;
			lock (state.Sync) all = state.WalletOf(a).Txns.Select(t => t.DeepClone().AsObject()).ToList();
			if (all.Count == 0) return Notice("1040", "You have no transactions yet.");
			JsonObject reply = Page(all, c, "txn");
			List<JsonObject> seen = all.Take((int)reply["cp"] * (int)reply["ipp"]).ToList();
			reply["ftxnsidx"] = seen.Count(t => t["cs"] != null);
			reply["utxnsidx"] = seen.Count(t => t["cs"] == null);
			return reply;
		}
	}
}
