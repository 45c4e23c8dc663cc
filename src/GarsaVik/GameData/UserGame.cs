// One user game (a table of players on an event): parsed from "userGames[]", "defaultOptions", "gameInfo" and "userGame".
using SimpleJSON;

namespace GarsaVik.GameData
{
    public class UserGame
    {
        public string UserGameId { get; set; }
        public string EventId { get; set; }
        public string Gn { get; set; }
        public string GameMode { get; set; }
        public string Cs { get; set; }
        public string PayoutName { get; set; }
        public string SFSServerIP { get; set; }
        public int SFSServerPort { get; set; }
        public int Csc { get; set; }
        public int TotalUsers { get; set; }
        public int NoOfSeat { get; set; }
        public int PicksCount { get; set; }
        public int RebuyCount { get; set; }
        public double EntryFee { get; set; }
        public double PotSize { get; set; }
        public double Chips { get; set; }
        public bool IsReJoin { get; set; }
        public bool IsGameEnded { get; set; }
        public Payout Payout { get; set; }

        public UserGame()
        {
        }

        /// <summary>
        /// Null for null input. Strings stay null and numbers 0 when their key is missing, as in
        /// GameEvent.
        /// </summary>
        public static UserGame JSONToUserGame(string jsonData)
        {
            if (jsonData == null)
                return null;
            JSONNode node = JSONNode.Parse(jsonData);
            if (node == null)
                return null;
            UserGame ug = new UserGame();
            ug.UserGameId = Str(node, "userGameId");
            ug.EventId = Str(node, "eventId");
            ug.Gn = Str(node, "gn");
            ug.GameMode = Str(node, "gameMode");
            ug.Cs = Str(node, "cs");
            ug.PayoutName = Str(node, "payoutName");
            ug.SFSServerIP = Str(node, "ip");
            ug.SFSServerPort = node["port"].AsInt;
            ug.Csc = node["csc"].AsInt;
            ug.TotalUsers = node["totalUsers"].AsInt;
            ug.NoOfSeat = node["noOfSeat"].AsInt;
            ug.PicksCount = node["picksCount"].AsInt;
            ug.RebuyCount = node["rebuyCount"].AsInt;
            ug.EntryFee = node["entryFee"].AsDouble;
            ug.PotSize = node["potSize"].AsDouble;
            ug.Chips = node["chips"].AsDouble;
            ug.IsReJoin = node["isReJoin"].AsBool;
            ug.IsGameEnded = node["isGameEnded"].AsBool;
            // The != null test relies on SimpleJSON comparing a missing key as equal to null. A
            // game without "payout" keeps Payout null rather than getting an empty Payout.
            if (node["payout"] != null)
                ug.Payout = Payout.JSONToPayout(node["payout"]);
            return ug;
        }

        /// <summary>
        /// Returns null, not .Value, for a missing key, so a missing field can be told from an
        /// empty one: {"gn":""} gives "" but no "gn" key gives null.
        /// </summary>
        static string Str(JSONNode node, string key)
        {
            return node[key] != null ? node[key].Value : null;
        }
    }
}
