/*
 * Holds one player's details as strings, parsed from an element of a plyrs array. JSONToPlayers
 * copies each short key into the field of the same name and builds jersey and headshot URLs from
 * S3 path prefixes. JSONToPlayField fills OiList with it, and Picks fills Players.
 */
using SimpleJSON;

namespace GarsaVik.GamePlay
{
	public class PlayersDet
	{
        string hn;
        string tn;
        string ta;
        string pd;
        string plp;
        string pn;
        string tc;
        string oc;
        string tj;
        string phs;
        string dep;
        /// <summary>
        /// Public field that also backs the Ttc property, so both read and write the same value.
        /// </summary>
        public string ttc;

		public string Hn {
			get {
				return hn;
			}

			set {
				hn = value;
			}
		}

		public string Tn {
			get {
				return tn;
			}

			set {
				tn = value;
			}
		}

		public string Ta {
			get {
				return ta;
			}

			set {
				ta = value;
			}
		}

		public string Pd {
			get {
				return pd;
			}

			set {
				pd = value;
			}
		}

		public string Plp {
			get {
				return plp;
			}

			set {
				plp = value;
			}
		}

		public string Pn {
			get {
				return pn;
			}

			set {
				pn = value;
			}
		}

		public string Tc {
			get {
				return tc;
			}

			set {
				tc = value;
			}
		}

		public string Oc {
			get {
				return oc;
			}

			set {
				oc = value;
			}
		}

		public string Tj {
			get {
				return tj;
			}

			set {
				tj = value;
			}
		}

		public string Phs {
			get {
				return phs;
			}

			set {
				phs = value;
			}
		}

		public string Dep {
			get {
				return dep;
			}

			set {
				dep = value;
			}
		}

		public string Ttc {
			get {
				return ttc;
			}

			set {
				ttc = value;
			}
		}

		public static PlayersDet JSONToPlayers(string jsonData)
		{
			PlayersDet plrDet = null;
			// Null input returns null; JSON that parses to nothing or to an empty object also
			// returns null.
			if(jsonData == null) {
				return plrDet;
			}
			JSONNode node = JSONNode.Parse(jsonData);
			if(node != null && node.Count > 0) {
				plrDet = new PlayersDet();
				plrDet.hn = node["hn"].Value;
				plrDet.tn = node["tn"].Value;
				plrDet.ta = node["ta"].Value;
				plrDet.pd = node["pd"].Value;
				plrDet.plp = node["plp"].Value;
				plrDet.pn = node["pn"].Value;
				plrDet.tc = node["tc"].Value;
				plrDet.oc = node["oc"].Value;
				// Tj is built from tj2 prefixed with the jersey S3 path; a tj key is not read, and
				// Tj stays null when tj2 is missing.
				if(node["tj2"] != null){
					plrDet.Tj = Constants.GetS3Path(Constants.S3PATH.Jersey) + node["tj2"].Value;
				}
				// Phs holds the player S3 path plus the phs value, replacing the raw key value.
				if(node["phs"] != null){
					plrDet.Phs = Constants.GetS3Path(Constants.S3PATH.Player) + node["phs"].Value;
				}
				plrDet.Dep = node["dep"].Value;
				plrDet.Ttc = node["ttc"].Value;
			}
			return plrDet;
		}
	}
}
