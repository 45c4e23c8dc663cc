// One open or resolved prop/side pick of the active-picks and history lists, with its odd.
using System.Collections.Generic;
using SimpleJSON;

namespace GarsaVik.GameData
{
    public class ActivePickItem
    {
        private string desc;
        private string ot;
        private ActivePickOdd odd;

        public ActivePickItem()
        {
        }

        public string Desc { get { return desc; } set { desc = value; } }
        /// <summary>
        /// Odds type: "O" fraction, "M" multiplier, "E" even.
        /// </summary>
        public string Ot { get { return ot; } set { ot = value; } }
        public ActivePickOdd Odd { get { return odd; } set { odd = value; } }

        /// <summary>
        /// The stake, odds and result of one pick.
        /// </summary>
        public class ActivePickOdd
        {
            private double pa;
            private double pv;
            private int pvn;
            private int pvd;
            private double ps;
            private string st;
            private string cc;

            public double Pa { get { return pa; } set { pa = value; } }
            public double Pv { get { return pv; } set { pv = value; } }
            public int Pvn { get { return pvn; } set { pvn = value; } }
            public int Pvd { get { return pvd; } set { pvd = value; } }
            public double Ps { get { return ps; } set { ps = value; } }
            /// <summary>
            /// "R" resolved, "P" pending, "C" cancelled; null while the pick is open.
            /// </summary>
            public string St { get { return st; } set { st = value; } }
            public string Cc { get { return cc; } set { cc = value; } }

            public static ActivePickOdd JSONToOdd(JSONNode node)
            {
                ActivePickOdd item = new ActivePickOdd();
                item.Pa = node["pa"].AsDouble;
                item.Pv = node["pv"].AsDouble;
                item.Pvn = node["pvn"].AsInt;
                item.Pvd = node["pvd"].AsInt;
                item.Ps = node["ps"].AsDouble;
                if (node["st"] != null)
                {
                    item.St = node["st"].Value;
                }
                if (node["cc"] != null)
                {
                    item.Cc = node["cc"].Value;
                }
                return item;
            }
        }

        /// <summary>
        /// Returns null for null or empty input, otherwise one item per element of "picks" (an
        /// empty list when there is none).
        /// </summary>
        public static List<ActivePickItem> JSONTOActivePickItems(string jsonData)
        {
            List<ActivePickItem> items = null;
            if (jsonData == null || jsonData.Length <= 0)
            {
                return items;
            }
            JSONNode node = JSONNode.Parse(jsonData);
            if (node != null)
            {
                items = new List<ActivePickItem>();
                JSONArray arr = node["picks"].AsArray;
                if (arr != null)
                {
                    foreach (JSONNode pick in arr)
                    {
                        ActivePickItem item = new ActivePickItem();
                        item.Desc = pick["desc"].Value;
                        item.Ot = pick["ot"].Value;
                        item.Odd = ActivePickOdd.JSONToOdd(pick["odd"]);
                        items.Add(item);
                    }
                }
            }
            return items;
        }
    }
}
