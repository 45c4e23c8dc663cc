// One payout structure of a game (id, name, prize factor), as sent under "payout" and "payouts[]".
using SimpleJSON;

namespace GarsaVik.GameData
{
    public class Payout
    {
        public int Pid { get; set; }
        public string Pn { get; set; }
        public double Pf { get; set; }

        public static Payout JSONToPayout(JSONNode node)
        {
            if (node == null)
                return null;
            Payout payout = new Payout();
            payout.Pid = node["pid"].AsInt;
            payout.Pn = node["pn"].Value;
            payout.Pf = node["pf"].AsDouble;
            return payout;
        }
    }
}
