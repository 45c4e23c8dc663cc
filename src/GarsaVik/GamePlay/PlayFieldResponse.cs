/*
 * Maps the server's play-field JSON message into one PlayFieldResponse, handing nested objects and
 * arrays to the static parsers of Picks, PlayersDet, PickItem, PlayerRank, PlayEvent, UserGame,
 * Game, GameNotifications, Notification, Paging, OnDeckPendingEvent, ResumeGameDetails,
 * GameStartDetails and GameResultDetails. JSONToPlayField returns null for null input, for JSON
 * that parses to nothing or to an empty object, and for type "message". A message with gr stops
 * early with only the notification, result details and user game id. Otherwise it copies scalars,
 * then optional lists that stay null when their arrays are absent or empty. It also passes any
 * cltVariantlist to AB_Testing.
 */
using System;
using System.Collections.Generic;
using GarsaVik.Notifications;
using SimpleJSON;
using GarsaVik.GameData;
using GarsaVik.GameDataFM;

namespace GarsaVik.GamePlay
{
	public class PlayFieldResponse
	{
		private string garsaVikToken;
		private string userName;
		private string disName;
        private string imgUrl;
		private string userGameId;
		private float chipsBal;
		private float ic;
		private string score;
		private int rank;
		private double acc;
		private int pl;
		private string pc;
		private string pref;
		private bool pp;
		private bool np;
		private List<PlayersDet> oiList;
		private List<string> sivList;
		/// <summary>
		/// Stays null unless the message has an odds key.
		/// </summary>
		private Odds odds = null;
		private int timer;
        private List<Picks> pr;
        private List<PlayerRank> ranks;
        private PlayEvent pe;
        private Picks picks;
        private List<Picks> picksList;
        private string type;
        private Game switchGames = null;
        private string pickType;
        private string utcStartDate;
        private GameNotifications notif;
        private Notification notification;
        private int rc;
        private string hdr;
        private string txt;
        private double iv;
        private bool upf;
        private string upt;
		private bool isDrivePicksEnabled;
		private bool isGameRunning;
		private string userGamePlayType;
		private string cs;

        private GameResultDetails grd;

        private Paging pageInfo;

        private UserGame gameInfo;

        private string pUri;

        private string odre;
        private List<string> odrefe;

        private OnDeckPendingEvent odpe;

        private bool oda;

        private string pst;

        private string st;

        private ResumeGameDetails rg;

        private GameStartDetails gsd;

        public string CurrencySymbol {
            get { return cs; }
            set { cs = value; }
        }

		public string GarsaVikToken {
			get {
				return garsaVikToken;
			}

			set {
				garsaVikToken = value;
			}
		}

		public string UserName {
			get {
				return userName;
			}
			set {
				userName = value;
			}
		}

		public string DisName {
			get {
				return disName;
			}
			set {
				disName = value;
			}
		}

		public string ImgUrl {
			get {
				return imgUrl;
			}
			set {
				imgUrl = value;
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

		public float ChipsBal {
			get {
				return chipsBal;
			}
			set {
				chipsBal = value;
			}
		}

		public float InitialChips {
			get {
				return ic;
			}
			set {
				ic = value;
			}
		}

		public string Score {
			get {
				return score;
			}
			set {
				score = value;
			}
		}

		public int Rank {
			get {
				return rank;
			}
			set {
				rank = value;
			}
		}

		public double Acc {
			get {
				return acc;
			}
			set {
				acc = value;
			}
		}

		public int Pl {
			get {
				return pl;
			}
			set {
				pl = value;
			}
		}

		public string Pc {
			get {
				return pc;
			}
			set {
				pc = value;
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

        public bool Pp
        {
            get
            {
                return pp;
            }
            set
            {
                pp = value;
            }
        }

        public bool Np
        {
            get
            {
                return np;
            }
            set
            {
                np = value;
            }
        }

        public Odds Odds {
			get {
				return odds;
			}
			set {
				odds = value;
			}
		}

		public List<PlayersDet> OiList {
			get {
				return oiList;
			}
			set {
				oiList = value;
			}
		}

		public List<string> SivList {
			get {
				return sivList;
			}
			set {
				sivList = value;
			}
		}

		public int Timer {
			get {
				return timer;
			}
			set {
				timer = value;
			}
		}

        /// <summary>
        /// Filled from the pr array, but replaced by a single-entry list when recap.pi has items.
        /// </summary>
        public List<Picks> Pr {
            get { return pr; }
            set { pr = value; }
        }

        public List<PlayerRank> Ranks {
            get { return ranks; }
            set { ranks = value; }
        }

        public PlayEvent Pe {
            get { return pe; }
            set { pe = value; }
        }

        public UserGame GameInfo {
            get { return gameInfo; }
            set { gameInfo = value; }
        }

        /// <summary>
        /// Single Picks parsed from the picks object, separate from Pr and PicksList.
        /// </summary>
        public Picks Picks {
            get { return picks; }
            set { picks = value; }
        }

        public List<Picks> PicksList {
            get { return picksList;}
            set { picksList = value;}
        }

        public string Type {
            get { return type; }
            set { type = value; }
        }

        public Game SwitchGames {
            get { return switchGames; }
            set { switchGames = value; }
        }

        public string PickType {
            get { return pickType; }
            set { pickType = value ;}
        }

        public string UTCStartDate {
            get { return utcStartDate; }
            set { utcStartDate = value; }
        }

        /// <summary>
        /// Built from the notif subobject and then given timer, marketing notification, game info
        /// and rsd from the top level.
        /// </summary>
        public GameNotifications Notif {
            get { return notif; }
            set { notif = value; }
        }

        /// <summary>
        /// Built by Notification.ParseNotification from the whole message, not the notif subobject.
        /// </summary>
        public Notification NotificationContent {
            get { return notification; }
            set { notification = value; }
        }

        public string Hdr {
            get { return hdr; }
            set { hdr = value; }
        }

        public string Txt {
            get { return txt; }
            set { txt = value; }
        }

        public double Iv {
            get { return iv; }
            set { iv = value; }
        }

        public int Rc {
            get { return rc; }
            set { rc = value; }
        }

        /// <summary>
        /// Backed by upf and read from the upf key.
        /// </summary>
        public bool UpdatePlayField {
            get { return upf; }
            set { upf = value; }
        }

        /// <summary>
        /// Read from the type key, the same source as Type.
        /// </summary>
        public string Upt {
            get { return upt; }
            set { upt = value; }
        }

        public bool IsDrivePicksEnabled
        {
            get{return isDrivePicksEnabled;}
            set{isDrivePicksEnabled = value;}
        }

        public bool IsGameRunning
        {
            get{return isGameRunning;}
            set{isGameRunning = value;}
        }

        public string UserGamePlayType
        {
            get{return userGamePlayType;}
            set{userGamePlayType = value;}
        }

        public GameResultDetails Grd {
            get { return grd; }
            set { grd = value; }
        }

        public Paging PageInfo {
            get { return pageInfo; }
            set { pageInfo = value; }
        }

        public string PUri {
            get { return pUri; }
            set { pUri = value; }
        }

        public OnDeckPendingEvent Odpe {
            get { return odpe; }
            set { odpe = value; }
        }

        public string Odre {
            get { return odre; }
            set { odre = value; }
        }

        public List<string> Odrefe {
            get { return odrefe; }
            set { odrefe = value; }
        }

        /// <summary>
        /// Backed by oda but read from the isOnDeck key.
        /// </summary>
        public bool isOnDeck {
            get {return oda;}
            set {oda = value;}
        }

        public string Pst {
            get { return pst; }
            set { pst = value; }
        }

        public string St {
            get { return st; }
            set { st = value; }
        }

        public ResumeGameDetails ResumeGameDet {
            get { return rg; }
            set { rg = value; }
        }

        public GameStartDetails GameStartDet {
            get { return gsd; }
            set { gsd = value; }
        }

		public static PlayFieldResponse JSONToPlayField(string jsonData) {

            PlayFieldResponse pr = null;
            // Null input returns null before any parsing.
            if(jsonData == null) {
                return pr;
            }

			string nodeType;
            JSONNode node = JSONNode.Parse(jsonData);

            if(node != null && node.Count > 0) {

                // A message of type "message" produces no object, so the caller gets null exactly
                // as for invalid input.
                if(node["type"] != null) {
                    nodeType = node["type"].Value;
                    if(nodeType == "message") {
                        return pr;
                    }
                }

                pr = new PlayFieldResponse();
                // The notification parser gets the whole node; its result is stored only when
                // non-null.
                if(node["notif"] != null)
                {
                    Notification tempNotification = Notification.ParseNotification(node);
                    if (tempNotification != null)
                    {
                        pr.NotificationContent = tempNotification;
                    }
                }

                // A game-result message fills only Grd and the user game id from it and returns at
                // once, leaving every field below at its default.
                if(node["gr"] != null) {
                    pr.Grd = GameResultDetails.JSONToGameResultDetails(node.ToString());
                    pr.UserGameId = pr.Grd.UserGameId;
                    return pr;
                }

                // The A/B variant list is handed over as a side effect before any other field is
                // read, for every non-result message that carries it.
                if(node["cltVariantlist"] != null){
                    AB_Testing.parseVariants(node["cltVariantlist"]);
                }

				pr.GarsaVikToken = node["garsaVikToken"].Value;
				pr.UserName = node["username"].Value;
				pr.DisName = node["disname"].Value;
                // The avatar URL is the S3 avatar path prefix plus imgurl2; it stays null when
                // that key is missing.
                if(node["imgurl2"] != null) {
                    pr.ImgUrl = Constants.GetS3Path(Constants.S3PATH.Avatar) + node["imgurl2"].Value;
                }
				pr.UserGameId = node["userGameId"].Value;
				pr.ChipsBal = node["chipsbal"].AsFloat;
				pr.InitialChips = node["ic"].AsFloat;
			    // Score is set only when present; most scalar fields below are assigned whether or
			    // not their key exists.
			    if(node["score"] != null)
                    pr.Score = node["score"].Value;
				pr.Rank = node["rank"].AsInt;
				pr.Acc = node["acc"].AsDouble;
				pr.Pl = node["pl"].AsInt;
				pr.Pc = node["pc"].Value;
                // Upt and Type both come from type, so they always hold the same value.
                pr.Upt = node["type"].Value;
                // pp and np keep false unless their keys are present.
                if(node["pp"] != null)
                    pr.Pp = node["pp"].AsBool;
                if(node["np"] != null)
				    pr.Np = node["np"].AsBool;
				pr.Pref = node["pref"].Value;
				pr.CurrencySymbol = node["cs"].Value;
                pr.PickType = node["picktype"].Value;
                pr.UTCStartDate = node["utcStartDate"].Value;
                pr.Iv = node["iv"].AsDouble;
                pr.Hdr = node["hdr"].Value;
                pr.Txt = node["txt"].Value;
                pr.Rc = node["rc"].AsInt;
                pr.UpdatePlayField = node["upf"].AsBool;
				pr.IsDrivePicksEnabled = node["dp"].AsBool;
                pr.PUri = node["pUri"].Value;
                pr.isOnDeck = node["isOnDeck"].AsBool;

				// Each player element is re-serialised and parsed on its own by PlayersDet.
				if (node["plyrs"] != null) {
                	JSONArray plrsNode = node["plyrs"].AsArray;
                    if(plrsNode != null && plrsNode.Count > 0) {
                        pr.OiList = new List<PlayersDet>();
						foreach(var plrDet in plrsNode) {
							pr.OiList.Add(PlayersDet.JSONToPlayers(plrDet.ToString()));
						}
                    }
                }

				// siv values are copied by index as plain strings.
				if (node["siv"] != null) {
					JSONArray sivNode = node["siv"].AsArray;
					if(sivNode != null && sivNode.Count > 0)
					{
						pr.SivList = new List<string>();
						for(int i = 0; i < sivNode.Count; i++)
						{
							pr.SivList.Add(sivNode[i].Value);
						}
					}
				}

				// An Odds object is created whenever odds exists, even when its odd array is
				// missing, in which case OddItems stays null.
				if(node["odds"] != null) {
					pr.Odds = new Odds();
					pr.Odds.Ot = node["odds"]["ot"].Value;
					JSONArray oddNode = node["odds"]["odd"].AsArray;
					if(oddNode != null && oddNode.Count > 0) {
                        pr.Odds.OddItems = new List<PickItem>();
                        foreach(var odd in oddNode) {
                            pr.Odds.OddItems.Add(PickItem.JSONToPickItem(odd.ToString()));
                        }
                    }
				}

				// Timer must be set before the notif block below, which copies it into Notif.
				pr.Timer = node["timer"].AsInt;

                if(node["pr"] != null) {
                    JSONArray prNode = node["pr"].AsArray;
                    if(prNode != null && prNode.Count > 0) {
                        pr.Pr = new List<Picks>();
                        // Picks.JSONToPickResult can return null for an empty element, so entries
                        // of Pr may be null.
                        foreach(var picks in prNode) {
                            pr.Pr.Add(Picks.JSONToPickResult(picks.ToString()));
                        }
                    }
                }

				if (node["ranks"] != null) {
					JSONArray ranksNode = node["ranks"].AsArray;
					if(ranksNode != null && ranksNode.Count > 0)
					{
						pr.Ranks = new List<PlayerRank>();
						foreach(var rank in ranksNode) {
							pr.Ranks.Add(PlayerRank.JSONToPlayerRank(rank.ToString()));
						}
					}
				}

                if(node["event"] != null)
                    pr.Pe = PlayEvent.JSONToPlayEvent(node["event"].ToString());

                if(node["gameInfo"] != null)
                    pr.GameInfo= UserGame.JSONToUserGame(node["gameInfo"].ToString());

                // Assigns the backing field directly; same effect as the Picks property.
                if(node["picks"] != null)
                    pr.picks = Picks.JSONToPickResult(node["picks"].ToString());

                if(node["pickInfo"] != null) {
                    JSONArray pickInfo = node["pickInfo"].AsArray;
                    if(pickInfo != null && pickInfo.Count > 0) {
                        pr.PicksList = new List<Picks>();
                        foreach(var pick in pickInfo) {
                            pr.PicksList.Add(Picks.JSONToPickResult(pick.ToString()));
                        }
                    }
                }

                if(node["switchGames"] != null) {
                    // The raw JSON text of switchGames is handed to Game.JSONToGame.
                    string game = node["switchGames"].ToString();
                    pr.switchGames = Game.JSONToGame(game);
                }

                // When recap.pi has items, Pr is replaced by one Picks wrapping all of them,
                // discarding any list built from pr. For example, pr with 2 entries and recap.pi
                // with 3 items leaves Pr holding one Picks whose PickItems has 3 entries.
                if(node["recap"]["pi"] != null) {
                    JSONArray pickItems = node["recap"]["pi"].AsArray;
                    if(pickItems != null && pickItems.Count > 0) {
                        pr.Pr = new List<Picks>();
                        List<PickItem> lstPI = new List<PickItem>();
                        foreach(var pickItem in pickItems) {
                            lstPI.Add(PickItem.JSONToPickItem(pickItem.ToString()));
                        }
                        Picks picks = new Picks();
                        picks.PickItems = lstPI;
                        pr.Pr.Add(picks);
                    }
                }

                // Notification data is parsed a second time here: the notif subobject becomes
                // Notif, and its Marketing repeats the parse stored in NotificationContent.
                if(node["notif"] != null) {
                    pr.Notif = GameNotifications.JSONToGameNotifications(node["notif"].ToString());
                    if(pr.Notif != null){
                        pr.Notif.Timer = pr.Timer;
                        pr.Notif.Marketing = Notification.ParseNotification(node);
                        // Game info is parsed again into a separate UserGame instance rather than
                        // sharing GameInfo.
                        if(node["gameInfo"] != null)
                            pr.Notif.GameInfo = UserGame.JSONToUserGame(node["gameInfo"].ToString());
                        if(node["rsd"] != null)
                            pr.Notif.IsRsd = node["rsd"].AsBool;
                    }
                }

                pr.IsGameRunning = node["isGameRunning"].AsBool;
                pr.UserGamePlayType = node["gpt"].Value;

                // Paging is read from the whole message re-serialised.
                pr.pageInfo = Paging.JSONToPaging(node.ToString());

                pr.Type = node["type"].Value;

                if (node["odre"] != null)
                {
                    pr.odre = node["odre"].Value;
                }

                // Unlike the other lists, Odrefe is created whenever the key exists, so an empty
                // array gives an empty list.
                if (node["odrefe"] != null)
                {
                    JSONArray odrefeArray = node["odrefe"].AsArray;
                    pr.Odrefe = new List<string>();
                    for(int i = 0; i < odrefeArray.Count; i++) {
                        pr.Odrefe.Add(odrefeArray[i].Value);
                    }
                }

                if (node["odpe"] != null)
                {
                    pr.Odpe = OnDeckPendingEvent.JSONToOnDeckPendingEvent(node["odpe"].ToString());
                }

                if (node["pst"] != null)
                {
                    pr.Pst = node["pst"].Value;
                }

                // st is assigned unconditionally, while pst is set only when present.
                pr.St = node["st"].Value;

                if (node["rg"] != null)
                {
                    pr.ResumeGameDet = ResumeGameDetails.JSONToResumeGame(node["rg"].ToString());
                }

                if (node["gsd"] != null)
                {
                    pr.GameStartDet = GameStartDetails.JSONToGameStartDetails(node["gsd"].ToString());
                }
            }

            return pr;
		}
	}
}
