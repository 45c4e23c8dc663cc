// Each account's profile settings that the client sets and reads back: favourite team, avatar, notices, play mode, record.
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
		public int Won, Lost, Drawn;
		public readonly List<string> Trophies = new List<string>();   // ids of world profile.trophies, oldest first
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
