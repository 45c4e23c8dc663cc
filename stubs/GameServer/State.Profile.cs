// Each account's profile settings that the client sets and reads back: favourite team, avatar, notices, play mode.
// Sound and name display are Account.Sound and Account.PlayerName, which the login reply also carries.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public class Profile
	{
		public string TeamId;           // favourite team (tid), none at first
		public string AvatarId;
		public bool EmailNotice;
		public bool PushNotice = true;
		public string PlayMode;
		public readonly List<string> Unlocked = new List<string>();    // leagues whose screens buy pro unlocked

		/// <summary>ul[]: the unlocked leagues, as the buy pro and login replies carry them.</summary>
		public JsonArray UnlockedLeagues()
		{
			return new JsonArray(Unlocked.Select(l => (JsonNode)l).ToArray());
		}
	}

	public partial class State
	{
		readonly Dictionary<Account, Profile> profiles = new Dictionary<Account, Profile>();

		public JsonObject ProfileWorld { get { return World.Raw["profile"].AsObject(); } }

		public Profile ProfileOf(Account a)
		{
			lock (Sync)
			{
				Profile p;
				if (!profiles.TryGetValue(a, out p))
				{
					profiles[a] = p = new Profile {
						AvatarId = (string)ProfileWorld["newAccountAvatar"], PlayMode = World.PlayMode,
						EmailNotice = !string.IsNullOrEmpty(a.Email) };
				}
				return p;
			}
		}

		/// <summary>Won, lost and refunded (drawn) pick items over all the account's games.</summary>
		public int[] PickRecord(Account a)
		{
			lock (Sync)
			{
				List<PlacedPick> picks = seats.Values.Where(s => s.Account == a).SelectMany(s => s.Picks).ToList();
				List<JsonObject> items = picks.Where(p => p.Status == "R").SelectMany(p => p.Items).ToList();
				int won = items.Count(i => (double)i["ps"] > 0);
				return new[] { won, items.Count - won, picks.Where(p => p.Status == "C").Sum(p => p.Items.Count) };
			}
		}

		/// <summary>The modes a user may switch to (the login reply's opm).</summary>
		public JsonArray PlayModes()
		{
			return ProfileWorld["playModes"].DeepClone().AsArray();
		}

		/// <summary>A team of the fixed list by tid, or null.</summary>
		public JsonNode Team(string tid)
		{
			return ProfileWorld["teams"].AsObject().SelectMany(conf => conf.Value.AsArray()).FirstOrDefault(t => (string)t["tid"] == tid);
		}

		public JsonNode Avatar(string id)
		{
			return ProfileWorld["avatars"].AsArray().FirstOrDefault(av => (string)av["id"] == id);
		}
	}
}
