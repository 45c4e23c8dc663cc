/*
 * Builds a ResumeGameDetails from the rg object of a play-field message, copying pref and the
 * integer timer.
 */
using SimpleJSON;

namespace GarsaVik.GamePlay
{
	public class ResumeGameDetails
	{
		private string pref;
		private int timer;

        public string Pref
        {
            get
            {
                return pref;
            }
            set
            {
                pref = value;
            }
        }

        public int Timer
        {
            get
            {
                return timer;
            }
            set
            {
                timer = value;
            }
        }

        public static ResumeGameDetails JSONToResumeGame(string jsonData){

			ResumeGameDetails rg = null;
            JSONNode node = JSONNode.Parse(jsonData);
            // Only a null parse result gives null; there is no empty-object check, so an empty rg
            // object still yields an instance.
            if(node != null) {
				rg = new ResumeGameDetails();
				rg.Pref = node["pref"].Value;
				rg.Timer = node["timer"].AsInt;
			}
			return rg;
		}
	}
}
