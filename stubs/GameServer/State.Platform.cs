// What the platform part of the game-server stand-in keeps and works out: the HTTP port, which the lobby's S3 root (the
// image server) names, and each account's A/B variants (world.json "variants": accounts take the keys in turn).
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class State
	{
		public int HttpPort;

		/// <summary>The login reply's cltVariantlist: per component, the key at the account's number modulo the keys.</summary>
		public JsonArray Variants(Account a)
		{
			JsonArray list = new JsonArray();
			int n;
			int.TryParse(a.Id, out n);
			foreach (KeyValuePair<string, JsonNode> v in World.Raw["variants"].AsObject())
			{
				JsonArray keys = v.Value["keys"].AsArray();
				list.Add(new JsonObject { ["component"] = v.Key, ["variantKey"] = (string)keys[n % keys.Count], ["msg"] = (string)v.Value["msg"] });
			}
			return list;
		}
	}
}
