/*
 * Holds a pick's odds as a display value plus an integer numerator and denominator, and builds one
 * from a JSON string.
 */
using SimpleJSON;
using GarsaVik.GameData;

namespace GarsaVik.SideBet
{
    public class SBOdd
    {
        private string pv; //pick value
        private int pvn;  //pick value numerator
        private int pvd; //pick value deninominator

        public SBOdd()
        {
        }
        #region Properties

        public string Pv{
            get{ return pv;}
            set{ pv = value;}
        }

        public int Pvn{
            get{ return pvn;}
            set{ pvn = value;}
        }

        public int Pvd{
            get{ return pvd;}
            set{ pvd = value;}
        }
        #endregion

        /// <summary>
        /// Returns null for null input; otherwise reads pv as text and pvn and pvd as integers into
        /// a new instance.
        /// </summary>
        public static SBOdd JSONTOOdd(string jsonData)
        {
            SBOdd item = null;
            if(jsonData == null)
            {
                return item;
            }

            JSONNode node = JSONNode.Parse (jsonData);
            if(node != null)
            {
                item = new SBOdd ();
                item.Pv = node["pv"].Value;
                item.Pvn = node["pvn"].AsInt;
                item.Pvd = node["pvd"].AsInt;
            }

            return item;
        }
    }
}
