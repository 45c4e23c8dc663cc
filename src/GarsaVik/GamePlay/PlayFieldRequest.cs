/*
 * Sends play-field requests and builds their JSON bodies. Each static method in
 * SendPlayFieldRequest puts a request object, a method code, the POST type and the caller's
 * callback into a new HTTPRequest. It then passes that request to HTTPManager.Instance.PostRequest
 * with the fixed arguments 50 and true. PlayFieldRequest is the body for most of these calls. Its
 * fields are serialized by the ToJSON property, and its AddPicks and GetPid methods keep running
 * totals of the picks added. PickHistory and PlayRecap instead carry a PickHistoryRequest in the
 * phRequest slot.
 */
using GarsaVik.HTTPService;
using SimpleJSON;
using System.Collections.Generic;

namespace GarsaVik.GamePlay
{


    /// <summary>
    /// The methods share one shape and differ only in the HTTPRequestMethod code and in which
    /// request slot they fill. The callback receives the response through HTTPManager.
    /// </summary>
    public sealed class SendPlayFieldRequest {
	
	public SendPlayFieldRequest(){
		}

		/// <summary>
		/// Fills pfRequest and tags the request GET_PICKS. The HTTP type is still POST, as in every
		/// method here.
		/// </summary>
		public static void GetPicks(PlayFieldRequest pFR , HTTPResponseDelegate responseCB){
		   var requestObject = new HTTPRequest();
		   requestObject.pfRequest = pFR;
		   requestObject.requestMethod = HTTPRequestMethod.GET_PICKS;
		   requestObject.requestType = HTTPRequestType.POST;
		   requestObject.responseCB = responseCB;
		   HTTPManager.Instance.PostRequest(requestObject, 50, true);
		}

	  public static void GetOdds(PlayFieldRequest pFR, HTTPResponseDelegate responseCB)
	  {
		   var requestObject = new HTTPRequest();
		   requestObject.pfRequest = pFR;
		   requestObject.requestMethod = HTTPRequestMethod.GET_ODDS;
		   requestObject.requestType = HTTPRequestType.POST;
		   requestObject.responseCB = responseCB;
		   HTTPManager.Instance.PostRequest(requestObject, 50, true);
		}
	
	    public static void AddPicks(PlayFieldRequest pFR, HTTPResponseDelegate responseCB)
	    {
		   var requestObject = new HTTPRequest();
		   requestObject.pfRequest = pFR;
		   requestObject.requestMethod = HTTPRequestMethod.ADD_PICKS;
		   requestObject.requestType = HTTPRequestType.POST;
		   requestObject.responseCB = responseCB;
		   HTTPManager.Instance.PostRequest(requestObject, 50, true);
		}

	    public static void AddPopupPicks(PlayFieldRequest pFR, HTTPResponseDelegate responseCB)
	    {
		   var requestObject = new HTTPRequest();
		   requestObject.pfRequest = pFR;
		   requestObject.requestMethod = HTTPRequestMethod.ADD_POPUP_PICKS;
		   requestObject.requestType = HTTPRequestType.POST;
		   requestObject.responseCB = responseCB;
		   HTTPManager.Instance.PostRequest(requestObject, 50, true);
		}


	    public static void RepeatPicks(PlayFieldRequest pFR, HTTPResponseDelegate responseCB)
	    {
		   var requestObject = new HTTPRequest();
		   requestObject.pfRequest = pFR;
		   requestObject.requestMethod = HTTPRequestMethod.REPEAT_PICKS;
		   requestObject.requestType = HTTPRequestType.POST;
		   requestObject.responseCB = responseCB;
		   HTTPManager.Instance.PostRequest(requestObject, 50, true);
		}
	
	    /// <summary>
	    /// Fills phRequest rather than pfRequest, so the body comes from a PickHistoryRequest.
	    /// </summary>
	    public static void PickHistory(PickHistoryRequest phR, HTTPResponseDelegate responseCB)
	    {
		   var requestObject = new HTTPRequest();
		   requestObject.phRequest = phR;
		   requestObject.requestMethod = HTTPRequestMethod.GET_GAME_PICK_HISTORY;
		   requestObject.requestType = HTTPRequestType.POST;
		   requestObject.responseCB = responseCB;
		   HTTPManager.Instance.PostRequest(requestObject, 50, true);
		}

	    public static void PlayRecap(PickHistoryRequest phR, HTTPResponseDelegate responseCB)
	    {
		   var requestObject = new HTTPRequest();
		   requestObject.phRequest = phR;
		   requestObject.requestMethod = HTTPRequestMethod.GET_GAME_PLAY_RECAP;
		   requestObject.requestType = HTTPRequestType.POST;
		   requestObject.responseCB = responseCB;
		   HTTPManager.Instance.PostRequest(requestObject, 50, true);
		}
	
	    /// <summary>
	    /// Despite the parameter name phR, this takes a PlayFieldRequest and stores it in
	    /// pfRequest.
	    /// </summary>
	    public static void PopupPicks(PlayFieldRequest phR, HTTPResponseDelegate responseCB)
	    {
		   var requestObject = new HTTPRequest();
		   requestObject.pfRequest = phR;
		   requestObject.requestMethod = HTTPRequestMethod.GET_POPUP_PICKS;
		   requestObject.requestType = HTTPRequestType.POST;
		   requestObject.responseCB = responseCB;
		   HTTPManager.Instance.PostRequest(requestObject, 50, true);
		}

	     public static void GetPendingPicks(PlayFieldRequest phR, HTTPResponseDelegate responseCB)
	     {
		   var requestObject = new HTTPRequest();
		   requestObject.pfRequest = phR;
		   requestObject.requestMethod = HTTPRequestMethod.GET_PENDING_PICKS;
		   requestObject.requestType = HTTPRequestType.POST;
		   requestObject.responseCB = responseCB;
		   HTTPManager.Instance.PostRequest(requestObject, 50, true);
		}
		

		public static void GetGameInfo(PlayFieldRequest phR, HTTPResponseDelegate responseCB)
	     {
		   var requestObject = new HTTPRequest();
		   requestObject.pfRequest = phR;
		   requestObject.requestMethod = HTTPRequestMethod.GET_GAME_INFO;
		   requestObject.requestType = HTTPRequestType.POST;
		   requestObject.responseCB = responseCB;
		   HTTPManager.Instance.PostRequest(requestObject, 50, true);
		}
	
	}
	
    /// <summary>
    /// Request body for play-field calls. Fields that are left null or 0 are left out of the JSON
    /// that ToJSON produces.
    /// </summary>
    public class PlayFieldRequest
    {
		/// <summary>
		/// The public fields are written under keys of the same name, except userName, which is
		/// written as "username".
		/// </summary>
		public  string garsaVikToken;
		public  string userName;
		public  string userGameId;
		public  string pref;
		public  string pc;
		public  string st;
		public  string pp;
		public string pt;
		public int cp;
		public int ipp;
		/// <summary>
		/// Both AddPicks and GetPid increase this counter and totalPickAmt. There is no setter, so
		/// the totals only grow for the life of the object.
		/// </summary>
		private int totalPicks;
		private double totalPickAmt;
		private List<Picks> picks;
		private List<int> pid;
		public GameNotifications gn;
		public string type;
		/// <summary>
		/// Written to the JSON only when true.
		/// </summary>
		private bool isPlyfld = false;
		public string ppDesc;
		private string isData = null;
       
		public PlayFieldRequest() {}

		/// <summary>
		/// A running sum of Tpa over AddPicks and GetPid calls. GetTotalPickAmount sums only the
		/// picks list. For example, AddPicks with Tpa 5 then GetPid with Tpa 3 gives 8 here but 5
		/// there.
		/// </summary>
		public double TotalPickAmt{
			get{
				return totalPickAmt;
			}

		}

		public int TotalPicks
		{
			get
			{
				return totalPicks;
			}

		}

		/// <summary>
		/// A null pick is ignored. The list is created on the first add, so GetPicks returns null
		/// until then.
		/// </summary>
		public void AddPicks(Picks pick)
		{
			if (pick != null)
			{
				if (picks == null)
				{
					picks = new List<Picks>();
				}
				picks.Add(pick);
				this.totalPicks++;
				this.totalPickAmt += pick.Tpa;
			}
		}

        /// <summary>
        /// Stores only the pick's Pid, not the pick itself, so the pick is not written under
        /// "picks". It still adds to totalPicks and totalPickAmt.
        /// </summary>
        public void GetPid(Picks pick)
        {
            if (pick != null)
            {
                if (pid == null)
                {
                    pid = new List<int>();
                }
                pid.Add(pick.Pid);
                totalPicks++;
                totalPickAmt += pick.Tpa;
            }
        }

		/// <summary>
		/// Recomputed from the picks list on each call. It returns 0.0 when the list is null or
		/// empty.
		/// </summary>
		public double GetTotalPickAmount(){
			double TotalPickAmount = 0.0;
			if (picks != null && picks.Count > 0)
			{
				foreach (Picks p in picks)
				{
					TotalPickAmount += p.Tpa;
				}
			}
			return TotalPickAmount;
		}
	
		/// <summary>
		/// Returns the internal list itself, or null if no pick was added.
		/// </summary>
		public List<Picks> GetPicks() {
		   return picks;
		}

		public List<int> Pid
		{
			get { return pid; }
			set { pid = value; }
		}

        public bool IsPlyfld{

			get{
				return isPlyfld;
			}
			set{
               isPlyfld = value;
			}
		}

		public string Type{

			get
			{
				return type;
			}
			set
			{
				type = value;
			}
		}
	
		public string IsData{

			get{
				return isData;
			}
			set{
				isData = value;
			}
		}
	
        /// <summary>
        /// Builds a new JSON object on every read. Strings are added only when not null, cp and ipp
        /// only when greater than 0, the flag only when true, and picks and pid only when their
        /// lists are non-empty.
        /// </summary>
        public string ToJSON
        {

            get
            {
                JSONNode pfRObj = JSON.Parse("{}");
                if (garsaVikToken != null){
                    pfRObj.Add("garsaVikToken", garsaVikToken);
                }

               
                if (userName != null){
                    pfRObj.Add("username", userName);
                }

               
                if (userGameId != null){
                    pfRObj.Add("userGameId", userGameId);
                }

               
                if (pref != null){
                    pfRObj.Add("pref", pref);
                }

                if (pc != null){
                    pfRObj.Add("pc", pc);
                }

               
                if (st != null){
                    pfRObj.Add("st", st);
                }

                if (pp != null){
                    pfRObj.Add("pp", pp.ToString());
                }
				if(pt != null)
				{
					pfRObj.Add("pt",pt);
				}

				if(ppDesc != null)
				{
					pfRObj.Add("ppDesc",ppDesc);
				}

				// Numbers are sent as strings: cp 3 becomes "cp":"3", while 0 or a negative value
				// leaves the key out.
				if(cp > 0){
				   pfRObj.Add("cp", cp.ToString());
				}
               
			
				if (ipp > 0){
					pfRObj.Add("ipp", ipp.ToString());
				}
				
				
				
				if(type != null){
					pfRObj.Add("type",type);
				}
				
				if (IsPlyfld){
					// The key is "isPlyrFld". Since this branch runs only when the flag is true,
					// "True".ToLower() always writes "true".
					pfRObj.Add("isPlyrFld", isPlyfld.ToString().ToLower());
				}

				if (IsData != null)
				{
					pfRObj.Add("isData", IsData);
				}
				
				
				// Each pick becomes an object with "pc" when it is non-empty, then "tpa", "tpc"
				// and a "pi" array of its items.
				if (picks != null && picks.Count > 0)
				{
					JSONNode pickNode = JSON.Parse("[]");
					foreach (Picks p in picks)
					{
						JSONNode nObj = JSON.Parse("{}");

						if (p.Pc != null && p.Pc.Length > 0)
						{
							nObj.Add("pc", p.Pc.ToString());
						}
						

						nObj.Add("tpa", p.Tpa.ToString());
						nObj.Add("tpc", p.Tpc.ToString());

						JSONNode pItemNode = JSON.Parse("[]");
						// Each pick item is written as pt, then pp, pa, pvn and pvd converted to
						// strings.
						foreach (PickItem pi in p.PickItems)
						{
							JSONNode pitemObj = JSON.Parse("{}");
							pitemObj.Add("pt", pi.Pt);
							pitemObj.Add("pp", pi.Pp.ToString());
							pitemObj.Add("pa", pi.Pa.ToString());
							pitemObj.Add("pvn", pi.Pvn.ToString());
							pitemObj.Add("pvd", pi.Pvd.ToString());
							pItemNode.Add(pitemObj);
						}

						nObj.Add("pi", pItemNode);
						pickNode.Add(nObj);
					}
					pfRObj.Add("picks", pickNode);
				}

                // Pid values are written as strings: a list [12, 7] becomes "pid":["12","7"].
                if (Pid != null && Pid.Count > 0)
                {
                    JSONNode pids = JSON.Parse("[]");
                    foreach (int p in Pid)
                    {
                        pids.Add(p.ToString());
                    }
                    pfRObj.Add("pid", pids);
                }
                // Returns the serialized text. The keys follow the order of the Add calls above.
                return pfRObj.ToString();
            }

        }

		
    }
}
