/*
 * Builds an AddChipsPackages object from a JSON string holding the chip count, value and optional
 * active flag.
 */
using SimpleJSON;

namespace GarsaVik.AddChips {
	public class AddChipsPackages {
		public string addChipCount;
		public double chipValue;
		public bool status;

		public string AddChipCount {
			get { return addChipCount; }
			set { addChipCount = value; }
		}

		public double ChipValue {
			get { return chipValue; }
			set { chipValue = value; }
		}

		public bool Status {
			get { return status; }
			set { status = value; }
		}

		public static AddChipsPackages JSONToAddChipsPackage(string jsonData) {
			AddChipsPackages package = null;
			// A null string, or JSON that parses to no entries, gives back null instead of an
			// empty package.
			if(jsonData == null) {
				return package;
			}
			JSONNode node = JSONNode.Parse(jsonData);
			if(node != null && node.Count > 0) {
				package = new AddChipsPackages();
				package.AddChipCount = node["addChipsCnt"].Value;
				package.ChipValue = node["val"].AsDouble;
				// When there is no active entry, Status keeps the bool default, false.
				if(node["active"] != null) {
					package.Status = node["active"].AsBool;
				}
			}
			return package;
		}
	}
}
