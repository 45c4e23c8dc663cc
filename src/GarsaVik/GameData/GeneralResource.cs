/*
 * String codes for game mode, odds type and event filter, compared against game data fields.
 */
namespace GarsaVik.GameData {
	public sealed class GameMode {
		public const string PRIVATE = "PRI";
		public const string PUBLIC = "PUB";
	}

	public sealed class OddsType {
		public const string ODD = "O";
		public const string MULTIPLIER = "M";
		public const string EVEN = "E";
	}

	public sealed class GameEventFilter {
		public const string PLAYER = "P";
		public const string ENTRY_FEE = "EF";
		public const string PRIZES = "PS";
	}
}
