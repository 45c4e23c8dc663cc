/*
 * Collects the values for a pick-history request and serialises them with ToJSON. Callers set the
 * properties first; each read of ToJSON then builds a fresh JSON string from the current field
 * values.
 */
using SimpleJSON;

namespace GarsaVik.GamePlay
{
	public class PickHistoryRequest
	{
		/// <summary>
		/// Fixed at 1 and read-only; it is sent only together with cp.
		/// </summary>
		private const int ipp = 1;
		private string garsaVikToken;
		private string userGameId;
		private string pref;
		private int record;
		private int rc;
		private int cp;
		private string gpm;

		public string GarsavikToken {
			get {
				return garsaVikToken;
			}

			set {
				garsaVikToken = value;
			}
		}

		public string UserGameId {
			get {
				return userGameId;
			}

			set {
				userGameId = value;
			}
		}

		public string Pref {
			get {
				return pref;
			}

			set {
				pref = value;
			}
		}

        public int Record
        {
            get
            {
                return record;
            }

            set
            {
                record = value;
            }
        }

        public int Rc
        {
            get
            {
                return rc;
            }

            set
            {
                rc = value;
            }
        }

        public int Cp
        {
            get
            {
                return cp;
            }

            set
            {
                cp = value;
            }
        }

        public int Ipp
        {
            get
            {
                return ipp;
            }
        }

        public string Gpm
        {
            get
            {
                return gpm;
            }

            set
            {
                gpm = value;
            }
        }

		public string ToJSON
        {
            get
            {
                // Starts from an empty object, so only the keys added below appear.
                var node = JSONNode.Parse("{}");

                // Null strings are left out rather than sent as empty values.
                if(garsaVikToken != null)
                    node.Add("garsaVikToken", garsaVikToken);

                if(userGameId != null)
                    node.Add("userGameId", userGameId);

                if(pref != null)
                    node.Add("pref", pref);

                // record and rc are always sent, as strings, even when they are 0.
                node.Add("record", record.ToString());
                node.Add("rc", rc.ToString());

                // cp and ipp go together and only for a positive cp: cp = 3 adds "cp":"3" and
                // "ipp":"1", while cp = 0 or below omits both.
                if(cp > 0) {
                    node.Add("cp", Cp.ToString());
                    node.Add("ipp", Ipp.ToString());
                }

                // The Gpm value is written under the key gpt.
                if(Gpm != null)
                    node.Add("gpt", Gpm);
                return node.ToString();
            }
        }
	}
}
