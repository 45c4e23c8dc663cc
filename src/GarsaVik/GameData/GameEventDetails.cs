// One page of game events (social game list, active games, featured side-bet games) with its paging.
using System.Collections.Generic;

namespace GarsaVik.GameData
{
    public class GameEventDetails
    {
        public List<GameEvent> GameEventList { get; set; }
        public Paging PageInfo { get; set; }
        public PageData PageData { get; set; }

        public GameEventDetails()
        {
        }

        /// <summary>
        /// Same keys as GameHistoryDetails ("gameEvents[]" and the root paging counters), but the
        /// list is empty rather than null when "gameEvents" is missing: GameSelect indexes it
        /// without a check.
        /// </summary>
        public static GameEventDetails JSONToGameEvents(string jsonData)
        {
            GameHistoryDetails history = GameHistoryDetails.JSONToGameHistoryDetails(jsonData);
            if (history == null)
                return null;
            GameEventDetails details = new GameEventDetails();
            details.GameEventList = history.GameEventList ?? new List<GameEvent>();
            details.PageInfo = history.PageInfo;
            return details;
        }
    }
}
