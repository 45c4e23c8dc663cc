/*
 * An ot string plus a list of PickItem entries, filled by JSONToPlayField from the odds object's
 * ot and odd keys.
 */
using System.Collections.Generic;
using SimpleJSON;

namespace GarsaVik.GamePlay {
    public class Odds {
        private string ot;
        private List<PickItem> odds;

        public string Ot {
            get { return ot; }
            set { ot = value; }
        }

        public List<PickItem> OddItems {
            get { return odds; }
            set { odds = value; }
        }

    }
}
