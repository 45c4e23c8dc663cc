// One series result row of a finished game ("ge" entries of GameResultDetails).
using SimpleJSON;

namespace GarsaVik.GameData
{
    public class EndGameResult
    {
        private string status;

        public EndGameResult()
        {
        }

        /// <summary>
        /// "C" marks the current game of the series.
        /// </summary>
        public string Status { get { return status; } set { status = value; } }

        public static EndGameResult JSONToEndGameResult(string jsonData)
        {
            EndGameResult egr = null;
            if (jsonData == null)
            {
                return egr;
            }
            JSONNode node = JSONNode.Parse(jsonData);
            if (node != null)
            {
                egr = new EndGameResult();
                egr.Status = node["status"].Value;
            }
            return egr;
        }
    }
}
