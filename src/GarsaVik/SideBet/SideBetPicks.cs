/*
 * Defines the side-bet data model and its JSON parsers. SideBetPicks and Bets are read from server
 * responses, SBInfo is the flat pick passed between screens, and SbCreate holds the choices made
 * on the create form. Parsing works on strings, so nested arrays and objects are re-serialized
 * with ToString and parsed again by the matching static method. The accept, create and opc lists
 * stay null when their arrays are empty or absent.
 */
using System.Collections.Generic;
using SimpleJSON;
using GarsaVik.GameData;

namespace GarsaVik.SideBet
{
	/// <summary>
	/// Plain data for one pick: odd and bet hold its odds and bet amounts, iv the fee increment,
	/// opc the allowed player counts, pw a password entered when accepting, and sbcreate the
	/// create-form state attached for the confirmation popup.
	/// </summary>
	public class SBInfo
	{
		public int sbid;
		public string gid;
		public string desc;
		public string ot;
		public string ht;
		public string at;
		public SBOdd odd;
		public Bets bet;
		public double iv;
		public List<int> opc;
		public string pw;
		public int pa;
		public string bn;
        public SbCreate sbcreate;
    }

	public class SideBetPicks
	{
		private int sbid;
		private string gid; //game id
		private string desc;
		private string ot; //odd type M,O,S
		private string ht; //home team
		private string at; //away team
		private SBOdd odd;
		private List<Bets>acceptBets;
		private List<Bets>createBets;
		private List<int>opc;
		private double iv;
		private Paging pageInfo;
		private List<SideBetPicks>sbPicksl;


		public SideBetPicks ()
		{
		}

		#region Properties

		public List<SideBetPicks>SBPicksl
		{
			get{ return sbPicksl;}
			set{ sbPicksl = value;}
		}

		public Paging PageInfo
		{
			get{ return pageInfo;}
			set{ pageInfo = value;}
		}

		public int Sbid
		{
			get{ return sbid;}
			set{ sbid = value;}
		}

		public string Gid
		{
			get{ return gid;}
			set{ gid = value;}
		}

		public string Desc{
			get{ return desc;}
			set{ desc = value;}
		}

		public string Ot{
			get{ return ot;}
			set{ ot = value;}
		}
		public string Ht{
			get{ return ht;}
			set{ ht = value;}
		}

		public string At{
			get{ return at;}
			set{ at = value;}
		}

		public SBOdd Odd{
			get{ return odd;}
			set{ odd = value;}
		}
		public List<Bets> AcceptBets
		{
			get{ return acceptBets;}
			set{ acceptBets = value;}
		}

		public List<Bets> CreateBets
		{
			get{ return createBets;}
			set{ createBets = value;}
		}

		public List<int> Opc
		{
			get{ return opc;}
			set{ opc = value;}
		}

		public double Iv
		{
			get{ return iv;}
			set{ iv = value;}
		}
		#endregion
		/// <summary>
		/// Null input gives null. When the response has a picks node the fields are read from it,
		/// while PageInfo is parsed from the whole input string.
		/// </summary>
		public static SideBetPicks JSONTOSideBetPicks (string jsonData)
		{
			SideBetPicks item = null;
			if (jsonData == null) {
				return item;
			}

			JSONNode node = JSONNode.Parse (jsonData);

			if (node != null) 
			{
			    if(node["picks"] != null)
			    {
                    node = node["picks"];
			    }
				item = new SideBetPicks ();
				item.PageInfo = Paging.JSONToPaging (jsonData);
				item.Desc = node["desc"].Value;
				item.Sbid = node["sbid"].AsInt;
				item.Gid = node["gid"].Value;
				item.Ot = node["ot"].Value;
				item.Ht = node["ht"].Value;
				item.At = node["at"].Value;
				item.odd = SBOdd.JSONTOOdd (node["odd"].ToString());
				// acptbt fills AcceptBets and cbt fills CreateBets, with each element parsed by
				// Bets.JSONToBets; empty or absent arrays leave the lists null.
				JSONArray arr1 = node["acptbt"].AsArray;
				if (arr1 != null && arr1.Count > 0) {
					List<Bets> all = new List<Bets>();
					foreach (var item2 in arr1) {
						all.Add (Bets.JSONToBets (item2.ToString ()));
					}
					item.acceptBets = all;
				}

				JSONArray arr2 = node["cbt"].AsArray;
				if (arr2 != null && arr2.Count > 0) {
					List<Bets> all = new List<Bets>();
					foreach (var item2 in arr2) {
						all.Add (Bets.JSONToBets (item2.ToString ()));
					}
					item.createBets = all;
				}

				JSONArray arr3 = node["opc"].AsArray;
				if(arr3 != null && arr3.Count >0)
				{
					List<int>opc = new List<int>();
					for(int i=0;i<arr3.Count;i++)
					{
						opc.Add(arr3[i].AsInt);
					}
					item.Opc = opc;
				}

				item.Iv = node["iv"].AsDouble;
			}
			return item;
		}

		/// <summary>
		/// Null or empty input gives null; otherwise each element of the picks array is parsed on
		/// its own, so each item's PageInfo comes from that element's text.
		/// </summary>
		public static List<SideBetPicks> JSONTOSideBetPicksList(string jsonData)
		{
			List<SideBetPicks> itemList= null;
			if (jsonData == null || jsonData.Length <= 0) {
				return itemList;
			}

			JSONNode node = JSONNode.Parse (jsonData);

			if (node != null) 
			{
				JSONArray arr = node["picks"].AsArray;
				itemList = new List<SideBetPicks> ();
				foreach (var item in arr) 
				{
					itemList.Add( JSONTOSideBetPicks( item.ToString()));
				}
			}
			return itemList;
		}
	}

	/// <summary>
	/// Bet record read from the server; the create form also writes its computed payouts into Pa
	/// and Pw.
	/// </summary>
	public class Bets
	{
		private int bid;
		private string date;
		private string bn;
		private double pa;
		private string disName;
		private string imgUrl;
        private string pt;
		private double pw;
		private string ht;
		private string at;
		private string gm;


		public Bets ()
		{
		}
		#region Properties

		public int Bid{
			get{ return bid;}
			set{ bid = value;}
		}
		public string Date{
			get{ return date;}
			set{ date = value;}
		}

		public string Bn{
			get{ return bn;}
			set{ bn =value;}
		}

		public double Pa{
			get{ return pa;}
			set{pa = value;}
		}
		public string Disname{
			get{ return disName;}
			set{ disName = value;}
		}

		public string ImgUrl{
			get{ return imgUrl;}
			set{ imgUrl = value;}
		}

		public string Pt{
			get{ return pt;}
			set{ pt = value;}
		}

		public double Pw{
			get{ return pw;}
			set{ pw = value; }
		}

		public string Ht{
			get{ return ht;}
			set{ ht = value;}

		}
		public string At
		{
			get{ return at;}
			set{ at = value; }
		}

		public string Gm{
			get{ return gm;}
			set{ gm = value;}
		}
		#endregion

		/// <summary>
		/// Null input gives null; the avatar URL is the S3 avatar path from Constants plus imgurl2,
		/// and it is set only when imgurl2 is present.
		/// </summary>
		public static Bets JSONToBets( string jsonData)
		{
			Bets item = null;
			if(jsonData == null){
				return item;
			}

			JSONNode node = JSONNode.Parse (jsonData);
			if (node != null) {
                item = new Bets();
                item.Pa = node["pa"].AsDouble;
                item.Bid = node["bid"].AsInt;
                item.Bn = node["bn"].Value;
                item.Date = node["date"].Value;
                item.Disname = node["disname"].Value;
                if (node["imgurl2"] != null)
                {
                    item.ImgUrl = Constants.GetS3Path(Constants.S3PATH.Avatar) + node["imgurl2"].Value;
                }
                item.Pt = node["pt"].Value;
                item.Pw = node["pw"].AsDouble;
                item.Ht = node["ht"].Value;
                item.At = node["at"].Value;
                item.Gm = node["gm"].Value;
			}
			return item;
		}
	}

	public class Bet
	{
		private string gid;
		private string desc;
		private string bn;
		private string gn;
		private string np;
		private string cp;
		private string pt;
		private int nop;
		private GamePlay.PickItem odd;

		public Bet (){}
	}

    /// <summary>
    /// Form state for creating a bet. GameMode is PUB or PRI, and EntryFee moves in steps of the
    /// pick's increment. PayOutVal is the active payout value, copied from PayOutVal_Even (2) or
    /// PayOutVal_Mul (numerator over denominator) when the payout toggle changes.
    /// </summary>
    public class SbCreate
    {
        private string gameMode;
        private int noofPlayerCount;
        private float entryFee;
        private float payOutVal;
        private float payOutVal_Even;
        private float payOutVal_Mul;

        public SbCreate() { }

        public int NoofPlayerCount
        {
            get { return noofPlayerCount; }
            set { noofPlayerCount = value; }
        }

        public float EntryFee
        {
            get { return entryFee; }
            set { entryFee = value; }
        }

        public float PayOutVal
        {
            get{ return payOutVal;}
            set { payOutVal = value; }
        }
        public float PayOutVal_Even
        {
            get { return payOutVal_Even; }
            set { payOutVal_Even = value; }
        }
        public float PayOutVal_Mul
        {
            get { return payOutVal_Mul; }
            set { payOutVal_Mul = value; }
        }
        public string GameMode
        {
            get { return gameMode; }
            set { gameMode = value; }
        }
    }

}
