// The fixed world of the game-server stand-in, loaded from one data file (world.json).
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;

namespace GameServer
{
	public class Promo
	{
		public string Cid;
		public double Chips;
		public bool AgeCheck;
		public int MinAge;
		public string DobText;
		public string ConfirmText;
	}

	public class World
	{
		public JsonObject Raw;          // the whole file, for parts not read into fields
		public string LatestVersion;
		public bool ForceUpdate;
		public string UpdateUrl;
		public string UpdateMessage;
		public string Zone;
		public string PlayMode;
		public double NewAccountChips;
		public List<Promo> Promos = new List<Promo>();

		public static World Load(string path)
		{
			JsonObject root = JsonNode.Parse(File.ReadAllText(path)).AsObject();
			World w = new World();
			w.Raw = root;
			JsonObject v = root["version"].AsObject();
			w.LatestVersion = (string)v["latest"];
			w.ForceUpdate = (bool)v["forceUpdate"];
			w.UpdateUrl = (string)v["updateUrl"];
			w.UpdateMessage = (string)v["message"];
			w.Zone = (string)root["lobby"]["zone"];
			w.PlayMode = (string)root["lobby"]["playMode"];
			w.NewAccountChips = (double)root["newAccountChips"];
			foreach (JsonNode p in root["promoCodes"].AsArray())
			{
				w.Promos.Add(new Promo {
					Cid = (string)p["cid"], Chips = (double)p["chips"], AgeCheck = (bool)p["ageCheck"],
					MinAge = (int)p["minAge"], DobText = (string)p["dobText"], ConfirmText = (string)p["confirmText"] });
			}
			return w;
		}

		public Promo FindPromo(string cid)
		{
			if (string.IsNullOrEmpty(cid)) return null;
			return Promos.Find(p => string.Equals(p.Cid, cid.Trim(), System.StringComparison.OrdinalIgnoreCase));
		}
	}
}
