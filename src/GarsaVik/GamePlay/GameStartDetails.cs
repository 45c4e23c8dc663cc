/*
 * Turns the JSON object found under the gsd key of a play-field message into a GameStartDetails
 * with two whole numbers (per, cper) and two strings (hdr, msg). JSONToGameStartDetails is the
 * only code here that fills an instance, and it sets each field only when its key is present.
 */
using SimpleJSON;

namespace GarsaVik.GamePlay
{
	public class GameStartDetails
	{
		private int per;
		private string hdr;
        private string msg;
        private int cper;

        public int Period
        {
            get
            {
                return per;
            }
            set
            {
                per = value;
            }
        }

        public string Hdr
        {
            get
            {
                return hdr;
            }
            set
            {
                hdr = value;
            }
        }

        public string Msg
        {
            get
            {
                return msg;
            }
            set
            {
                msg = value;
            }
        }

        public int CurrentPeriod
        {
            get { return cper; }
            set { cper = value; }
        }

        public static GameStartDetails JSONToGameStartDetails(string jsonData){

			// Result stays null only if Parse gives no node; an empty object still yields an
			// instance with every field at its default.
			GameStartDetails gsd = null;
            JSONNode node = JSONNode.Parse(jsonData);
            if(node != null) {
				gsd = new GameStartDetails();
				// Each key is tested separately, so a missing key leaves 0 or null instead of
				// overwriting with a parsed default.
				if(node["per"] != null)
                	gsd.Period = node["per"].AsInt;
                if(node["hdr"] != null)
                    gsd.hdr = node["hdr"].Value;
                if(node["msg"] != null)
                    gsd.msg = node["msg"].Value;
                if(node["cper"] != null)
                    gsd.cper = node["cper"].AsInt;
			}
			return gsd;
		}
	}
}
