// One play event that still has unresolved (pending) picks, as listed by the pending picks panel.
using System.Collections.Generic;
using SimpleJSON;

namespace GarsaVik.GamePlay
{
    public class PendingEvent
    {
        private string pos;
        private string side;
        private int down;
        private int ytg;
        private string yl;
        private List<Picks> pendingPicks;

        public PendingEvent()
        {
        }

        public string Pos { get { return pos; } set { pos = value; } }
        public string Side { get { return side; } set { side = value; } }
        public int Down { get { return down; } set { down = value; } }
        public int Ytg { get { return ytg; } set { ytg = value; } }
        public string Yl { get { return yl; } set { yl = value; } }
        public List<Picks> PendingPicks { get { return pendingPicks; } set { pendingPicks = value; } }

        /// <summary>
        /// Returns null for null input or an empty object. Keys as in PlayEvent; the picks come
        /// from "picks", each parsed like a pick result.
        /// </summary>
        public static PendingEvent JSONToPendingEvent(string jsonData)
        {
            PendingEvent pe = null;
            if (jsonData == null)
            {
                return pe;
            }
            JSONNode node = JSONNode.Parse(jsonData);
            if (node != null && node.Count > 0)
            {
                pe = new PendingEvent();
                pe.Pos = node["pos"].Value;
                pe.Side = node["side"].Value;
                pe.Down = node["down"].AsInt;
                pe.Ytg = node["ytg"].AsInt;
                pe.Yl = node["yl"].Value;
                pe.PendingPicks = new List<Picks>();
                JSONArray arr = node["picks"].AsArray;
                if (arr != null)
                {
                    foreach (JSONNode pick in arr)
                    {
                        Picks picks = Picks.JSONToPickResult(pick.ToString());
                        if (picks != null && picks.PickItems != null)
                        {
                            pe.PendingPicks.Add(picks);
                        }
                    }
                }
            }
            return pe;
        }
    }
}
