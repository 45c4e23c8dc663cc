// Choices offered by the game search/create filter ("searchOptions" of a game search reply).
using System.Collections.Generic;
using SimpleJSON;

namespace GarsaVik.GameData
{
    public class SearchOptions
    {
        public double Iv { get; set; }
        public List<int> Opponents { get; set; }
        public List<int> PicksPerHalf { get; set; }
        public List<int> Rebuys { get; set; }
        public List<Payout> Payouts { get; set; }

        /// <summary>
        /// Null text or a failed parse gives null. The three int lists go through ToIntList, and
        /// payouts through Payout.JSONToPayout, one per array entry in order.
        /// </summary>
        public static SearchOptions JSONToSearchOptions(string jsonData)
        {
            if (jsonData == null)
                return null;
            JSONNode node = JSONNode.Parse(jsonData);
            if (node == null)
                return null;
            SearchOptions options = new SearchOptions();
            options.Iv = node["iv"].AsDouble;
            options.Opponents = ToIntList(node["opponents"]);
            options.PicksPerHalf = ToIntList(node["picksPerHalf"]);
            options.Rebuys = ToIntList(node["rebuys"]);
            options.Payouts = new List<Payout>();
            foreach (JSONNode payout in node["payouts"].AsArray)
            {
                options.Payouts.Add(Payout.JSONToPayout(payout));
            }
            return options;
        }

        /// <summary>
        /// Converts each entry with AsInt into a new list, keeping order and duplicates, so [2,2,4]
        /// stays [2,2,4].
        /// </summary>
        static List<int> ToIntList(JSONNode array)
        {
            List<int> list = new List<int>();
            foreach (JSONNode item in array.AsArray)
            {
                list.Add(item.AsInt);
            }
            return list;
        }
    }
}
