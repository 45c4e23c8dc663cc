// The side-bet requests of the game-server stand-in (/ringitgames-sports/game/sidebets/...), answered in the shapes
// SBTeam, SideBetPicks (picks, acptbt, cbt, opc, iv), Bets and Paging read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class HttpSide
	{
		const string SIDEBETS = "/ringitgames-sports/game/sidebets/";

		partial void RegisterSideBets()
		{
			routes[SIDEBETS + "team/list"] = c => new JsonObject { ["teams"] = state.SideBetWorld["teams"].DeepClone() };
			routes[SIDEBETS + "list"] = SideBetPicks;
			routes[SIDEBETS + "list/sbid"] = SideBetDetails;
			routes[SIDEBETS + "invite"] = InvitedSideBet;
			routes[SIDEBETS + "create"] = CreateSideBet;
			routes[SIDEBETS + "accept"] = AcceptSideBet;
		}

		static JsonObject SideBetError(string text, string command = "")
		{
			return Error("1001", text, command);
		}

		static double Number(JsonNode node, string key)
		{
			double d;
			return double.TryParse(Call.Str(node, key), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
		}

		static JsonObject PickReply(JsonNode p)
		{
			return new JsonObject {
				["sbid"] = (int)p["sbid"], ["gid"] = (string)p["gid"], ["desc"] = (string)p["desc"], ["ot"] = (string)p["ot"],
				["ht"] = (string)p["ht"], ["at"] = (string)p["at"], ["odd"] = p["odd"].DeepClone() };
		}

		/// <summary>A pick with the bets a user may take (acptbt), the template to make one (cbt), opponent counts and fee step.</summary>
		static JsonObject DetailsReply(JsonNode p, IEnumerable<SideBet> open)
		{
			JsonObject d = PickReply(p);
			d["opc"] = p["opc"].DeepClone();
			d["iv"] = (double)p["iv"];
			d["cbt"] = new JsonArray(new JsonObject { ["pt"] = (string)p["pt"] });
			d["acptbt"] = new JsonArray(open.Select(b => (JsonNode)new JsonObject {
				["bid"] = b.Bid, ["bn"] = b.Name, ["gm"] = b.Mode, ["pa"] = b.Fee, ["pw"] = b.Pays, ["disname"] = b.OwnerName,
				["date"] = b.Date, ["pt"] = (string)p["pt"], ["ht"] = (string)p["ht"], ["at"] = (string)p["at"] }).ToArray());
			return new JsonObject { ["picks"] = d };
		}

		static bool OpenTo(SideBet b, Account a)
		{
			return b.Owner != a.Id && !b.Takers.Contains(a.Id) && b.Takers.Count < b.Opponents;
		}

		/// <summary>GET_SIDE_BETS_PICKS {tid, type A/T/P, cp, ipp}: one page of the team's picks, with the paging keys.</summary>
		JsonNode SideBetPicks(Call c)
		{
			if (state.Session(c.Token) == null) return SessionExpired("LOGIN");
			string tid = c.Str("tid"), type = c.Str("type");
			return Page(state.SideBetWorld["picks"].AsArray()
				.Where(p => p["tids"].AsArray().Any(t => (string)t == tid) && (type == "A" || (string)p["type"] == type)).Select(PickReply).ToList(), c, "picks");
		}

		/// <summary>GET_SIDE_BETS {sbid}: the pick and the open bets on it that this user may take.</summary>
		JsonNode SideBetDetails(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("LOGIN");
			JsonNode p = state.Pick((int)Number(c.Body, "sbid"));
			if (p == null) return SideBetError("This pick is no longer open for side bets.");
			return DetailsReply(p, state.SideBets().Where(b => b.Sbid == (int)p["sbid"] && OpenTo(b, a)));
		}

		/// <summary>GET_INVITED_SIDE_BETS {sbid: the bet, fuuid: who invited}: the bet's pick with that bet alone.</summary>
		JsonNode InvitedSideBet(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("LOGIN");
			SideBet bet = state.SideBets().FirstOrDefault(b => b.Bid == (int)Number(c.Body, "sbid"));
			if (bet == null) return SideBetError("This side bet is no longer available.");
			return DetailsReply(state.Pick(bet.Sbid), new[] { bet }.Where(b => OpenTo(b, a)));
		}

		/// <summary>CREATE_SIDE_BET {picks: sbid, bn, gm, np, cp, ot, nop, odd{pt, pa, pvn, pvd}}: the maker stakes what he can lose.</summary>
		JsonNode CreateSideBet(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("LOGIN");
			JsonNode req = c.Body["picks"], odd = req == null ? null : req["odd"];
			JsonNode p = state.Pick((int)Number(req, "sbid"));
			if (p == null || odd == null) return SideBetError("This pick is no longer open for side bets.");
			string name = (Call.Str(req, "bn") ?? "").Trim(), mode = Call.Str(req, "gm");
			if (name.Length == 0) return SideBetError("Enter a name for your side bet.");
			if (mode == "PRI" && (string.IsNullOrEmpty(Call.Str(req, "np")) || Call.Str(req, "np") != Call.Str(req, "cp")))
				return SideBetError("The passwords do not match.");
			int nop = (int)Number(req, "nop"), pvn = (int)Number(odd, "pvn"), pvd = (int)Number(odd, "pvd");
			double fee = Number(odd, "pa");
			if (fee <= 0 || pvn <= 0 || pvd <= 0) return SideBetError("Enter the bet amount.");
			if (!p["opc"].AsArray().Any(n => (int)n == nop) || nop <= 0) return SideBetError("Choose the number of opponents.");
			SideBet bet = new SideBet {
				Sbid = (int)p["sbid"], Name = name, Mode = mode == "PRI" ? "PRI" : "PUB", Password = mode == "PRI" ? Call.Str(req, "np") : "",
				Ot = Call.Str(req, "ot"), Fee = fee, Pvn = pvn, Pvd = pvd, Opponents = nop, Date = "" };
			double stake = bet.Pays * nop;
			if (a.Chips < stake) return SideBetError("You do not have enough chips for this side bet.", "ADDCHIPS");
			state.AddSideBet(bet, a, stake);
			Console.WriteLine("SIDEBET create " + bet.Bid + " " + bet.Mode + " by " + a.Id + ": stake " + stake + ", chips left " + a.Chips);
			return new JsonObject { ["sbid"] = bet.Bid };
		}

		/// <summary>ACCEPT_SIDE_BET {sbid: the bet, password for a private one}: the taker stakes the bet's fee.</summary>
		JsonNode AcceptSideBet(Call c)
		{
			Account a = state.Session(c.Token);
			if (a == null) return SessionExpired("LOGIN");
			SideBet bet = state.SideBets().FirstOrDefault(b => b.Bid == (int)Number(c.Body, "sbid"));
			if (bet == null) return SideBetError("This side bet is no longer available.");
			if (!OpenTo(bet, a)) return SideBetError("This side bet is not open to you: it is yours, full or already taken.");
			string pwd = c.Str("password");
			if (bet.Mode == "PRI" && string.IsNullOrEmpty(pwd)) return SideBetError("Enter the password of this private side bet.");
			if (bet.Mode == "PRI" && pwd != bet.Password) return SideBetError("Wrong password for this side bet.");
			if (a.Chips < bet.Fee) return SideBetError("You do not have enough chips to accept this side bet.");
			int pid = state.TakeSideBet(bet, a);
			Console.WriteLine("SIDEBET accept " + bet.Bid + " by " + a.Id + ": stake " + bet.Fee + ", chips left " + a.Chips);
			return new JsonObject { ["pid"] = pid };
		}
	}
}
