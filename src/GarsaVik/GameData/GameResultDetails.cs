// The end-of-game result ("gr" message or game-history result): player ranks, series results and prize.
using System.Collections.Generic;
using SimpleJSON;
using GarsaVik.GamePlay;

namespace GarsaVik.GameData
{
    public class GameResultDetails
    {
        private List<PlayerRank> gr;
        private List<EndGameResult> ge;
        private string ps;
        private string cs;
        private double cScore = -1;
        private string userGameId;
        private string gpm;
        private bool isGameHistory;

        public GameResultDetails()
        {
        }

        public List<PlayerRank> Gr { get { return gr; } set { gr = value; } }
        /// <summary>
        /// Series results; null when the reply has none.
        /// </summary>
        public List<EndGameResult> Ge { get { return ge; } set { ge = value; } }
        public string Ps { get { return ps; } set { ps = value; } }
        public string Cs { get { return cs; } set { cs = value; } }
        public double CScore { get { return cScore; } set { cScore = value; } }
        public string UserGameId { get { return userGameId; } set { userGameId = value; } }
        /// <summary>
        /// Set by the caller: the user game play type used for the pick history request.
        /// </summary>
        public string Gpm { get { return gpm; } set { gpm = value; } }
        /// <summary>
        /// Set by the caller when the result was opened from game history.
        /// </summary>
        public bool IsGameHistory { get { return isGameHistory; } set { isGameHistory = value; } }

        /// <summary>
        /// Returns null for null input or an empty object. "ps" defaults to "0" so it always converts.
        /// </summary>
        public static GameResultDetails JSONToGameResultDetails(string jsonData)
        {
            GameResultDetails grd = null;
            if (jsonData == null)
            {
                return grd;
            }
            JSONNode node = JSONNode.Parse(jsonData);
            if (node != null && node.Count > 0)
            {
                grd = new GameResultDetails();
                grd.UserGameId = node["userGameId"].Value;
                grd.Ps = node["ps"] != null ? node["ps"].Value : "0";
                grd.Cs = node["cs"].Value;
                if (node["cscore"] != null)
                {
                    grd.CScore = node["cscore"].AsDouble;
                }
                grd.Gr = new List<PlayerRank>();
                JSONArray grArr = node["gr"].AsArray;
                if (grArr != null)
                {
                    foreach (JSONNode pr in grArr)
                    {
                        PlayerRank rank = PlayerRank.JSONToPlayerRank(pr.ToString());
                        if (rank != null)
                        {
                            grd.Gr.Add(rank);
                        }
                    }
                }
                JSONArray geArr = node["ge"].AsArray;
                if (geArr != null && geArr.Count > 0)
                {
                    grd.Ge = new List<EndGameResult>();
                    foreach (JSONNode egr in geArr)
                    {
                        grd.Ge.Add(EndGameResult.JSONToEndGameResult(egr.ToString()));
                    }
                }
            }
            return grd;
        }
    }
}
