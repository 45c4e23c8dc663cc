// One NFL team of a game event (homeTeam/awayTeam): names, colours, jersey and score; base of SBTeam.
using SimpleJSON;

namespace GarsaVik.GameData
{
    public class Team
    {
        private string teamName;
        private string teamAbbr;
        private string teamLocation;
        private string teamBg;
        private string teamSc;
        private string teamFc;
        private string teamJersey;
        private string teamTintColor;
        private int score = -1;

        public Team()
        {
        }

        public string TeamName { get { return teamName; } set { teamName = value; } }
        public string TeamAbbr { get { return teamAbbr; } set { teamAbbr = value; } }
        public string TeamLocation { get { return teamLocation; } set { teamLocation = value; } }
        public string TeamBg { get { return teamBg; } set { teamBg = value; } }
        public string TeamSc { get { return teamSc; } set { teamSc = value; } }
        public string TeamFc { get { return teamFc; } set { teamFc = value; } }
        public string TeamJersey { get { return teamJersey; } set { teamJersey = value; } }
        public string TeamTintColor { get { return teamTintColor; } set { teamTintColor = value; } }
        /// <summary>
        /// -1 when the server sends no score (game not started); callers then show nothing.
        /// </summary>
        public int Score { get { return score; } set { score = value; } }

        /// <summary>
        /// Returns null for null input or an empty object. Keys as in UserTeam and PlayersDet.
        /// </summary>
        public static Team JSONToTeam(string jsonData)
        {
            Team team = null;
            if (jsonData == null)
            {
                return team;
            }
            JSONNode node = JSONNode.Parse(jsonData);
            if (node != null && node.Count > 0)
            {
                team = new Team();
                team.TeamName = node["tn"].Value;
                team.TeamAbbr = node["ta"].Value;
                team.TeamLocation = node["tl"].Value;
                team.TeamBg = node["tc"].Value;
                team.TeamSc = node["oc"].Value;
                team.TeamFc = node["fc"].Value;
                team.TeamTintColor = node["ttc"].Value;
                if (node["tj2"] != null)
                {
                    team.TeamJersey = Constants.GetS3Path(Constants.S3PATH.Jersey) + node["tj2"].Value;
                }
                if (node["score"] != null)
                {
                    team.Score = node["score"].AsInt;
                }
            }
            return team;
        }
    }
}
