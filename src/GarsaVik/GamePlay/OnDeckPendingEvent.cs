/*
 * Builds an OnDeckPendingEvent from a JSON object by copying pref and mapping the type string onto
 * OnDeckEventType. JSONToPlayField calls it with the odpe subobject.
 */
using System;

namespace GarsaVik.GamePlay {

	public class OnDeckPendingEvent {

		//Variable Declarations
		string pref;
        OnDeckEventType type;

        //Getter and Setter for  Pref
        public string Pref {
            get {return pref;}
            set {pref = value;}
        }

        //Getter and Setter for Type
        public OnDeckEventType Type {
            get {return type;}
            set {type = value;}
        }

        //Constructor for OnDeckPendingEvent
        public OnDeckPendingEvent () {

        }

        //Parsing the JSON response returned by server
        //Takes JSON as input and converts into POJO object.
        public static OnDeckPendingEvent JSONToOnDeckPendingEvent (string jsonData) {

            OnDeckPendingEvent objOnDeckPendingEvent  = null;

            SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(jsonData);

            // Input that parses to nothing or to an empty object returns null instead of an empty
            // instance.
            if(node != null && node.Count > 0) {
                objOnDeckPendingEvent = new OnDeckPendingEvent();
                objOnDeckPendingEvent.Pref = node["pref"].Value;

                // Only the four listed strings are matched, and the comparison is case-sensitive;
                // any other or missing type leaves the field at the enum's default value.
                switch(node["type"].Value) {
                    case "ODSTR":
                        objOnDeckPendingEvent.type = OnDeckEventType.ODSTR;
                        break;
                    case "ODKRP":
                        objOnDeckPendingEvent.type = OnDeckEventType.ODKRP;
                        break;
                    case "ODPRP":
                        objOnDeckPendingEvent.type = OnDeckEventType.ODPRP;
                        break;
                    case "OND":
                        objOnDeckPendingEvent.type = OnDeckEventType.OND;
                        break;
                }

            }

            return objOnDeckPendingEvent;
        }
    }
}
