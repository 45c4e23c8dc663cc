// In-memory state of the game-server stand-in: accounts, sessions, chips and settings the client sent.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public class Account
	{
		public string Id;
		public string UserName;
		public string Email;
		public string Password;
		public string DisplayName;
		public string Udid;
		public bool Guest;
		public bool Tos;
		public double Chips;
		public bool Sound = true;
		public bool PlayerName = true;
	}

	public partial class State
	{
		public readonly object Sync = new object();
		public readonly World World;
		public readonly int SfsPort;
		public readonly bool VersionUpdate;
		public SfsSide Sfs;             // the SmartFox side, for pushes that an HTTP request starts

		readonly List<Account> accounts = new List<Account>();
		readonly Dictionary<string, Account> sessions = new Dictionary<string, Account>();
		readonly HashSet<string> tosUdids = new HashSet<string>();
		int nextId = 1000;

		public State(World world, int sfsPort, bool versionUpdate)
		{
			World = world;
			SfsPort = sfsPort;
			VersionUpdate = versionUpdate;
		}

		public Account Session(string token)
		{
			if (string.IsNullOrEmpty(token)) return null;
			lock (Sync)
			{
				Account a;
				return sessions.TryGetValue(token, out a) ? a : null;
			}
		}

		public string OpenSession(Account a)
		{
			string token = Guid.NewGuid().ToString("N");
			lock (Sync) { sessions[token] = a; }
			return token;
		}

		public void CloseSession(string token)
		{
			if (string.IsNullOrEmpty(token)) return;
			lock (Sync) { sessions.Remove(token); }
		}

		/// <summary>The guest account of a device, made on its first guest login.</summary>
		public Account Guest(string udid)
		{
			lock (Sync)
			{
				Account a = accounts.Find(x => x.Guest && x.Udid == udid);
				if (a == null)
				{
					a = NewAccount();
					a.Guest = true;
					a.Udid = udid;
					a.UserName = "guest" + a.Id;
					a.DisplayName = "Guest" + a.Id;
				}
				return a;
			}
		}

		/// <summary>A registered account by user name or e-mail, ignoring case.</summary>
		public Account Find(string nameOrEmail)
		{
			if (string.IsNullOrEmpty(nameOrEmail)) return null;
			lock (Sync)
			{
				return accounts.Find(x => !x.Guest && (Same(x.UserName, nameOrEmail) || Same(x.Email, nameOrEmail)));
			}
		}

		public bool Taken(string userName, string email)
		{
			lock (Sync)
			{
				return accounts.Exists(x => !x.Guest && ((userName != null && (Same(x.UserName, userName) || Same(x.Email, userName)))
					|| (email != null && (Same(x.Email, email) || Same(x.UserName, email)))));
			}
		}

		public Account Register(string userName, string email, string password, string udid)
		{
			lock (Sync)
			{
				Account a = NewAccount();
				Registered(a, userName, email, password, udid);
				return a;
			}
		}

		/// <summary>Turns an account (a guest's, keeping its chips) into a registered one.</summary>
		public void Registered(Account a, string userName, string email, string password, string udid)
		{
			lock (Sync)
			{
				a.Guest = false;
				a.UserName = userName;
				a.Email = email;
				a.Password = password;
				a.DisplayName = userName;
				if (udid != null) a.Udid = udid;
			}
		}

		public void AcceptTos(string udid, Account a)
		{
			lock (Sync)
			{
				if (!string.IsNullOrEmpty(udid)) tosUdids.Add(udid);
				if (a != null) a.Tos = true;
			}
		}

		public bool TosAccepted(string udid, Account a)
		{
			lock (Sync)
			{
				if (a != null && (a.Tos || (a.Udid != null && tosUdids.Contains(a.Udid)))) return true;
				return !string.IsNullOrEmpty(udid) && tosUdids.Contains(udid);
			}
		}

		Account NewAccount()
		{
			Account a = new Account();
			a.Id = (nextId++).ToString();
			a.Chips = World.NewAccountChips;
			accounts.Add(a);
			return a;
		}

		static bool Same(string a, string b)
		{
			return a != null && b != null && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
		}
	}
}
