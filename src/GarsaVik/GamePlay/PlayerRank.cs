/*
 * Parses one entry of a leaderboard ranks array into a PlayerRank: position, display name, user
 * id, score, avatar URL, a flag for the current user, level, prize amount and percentage as text,
 * record and currency symbol. JSONToPlayField calls JSONToPlayerRank once for each element.
 */
using System;
using SimpleJSON;

namespace GarsaVik.GamePlay
{
	public class PlayerRank
	{

        private int rank;
		private string dispName;
		private string userId;
		private double score;
		private string imgUrl;
		private bool isMe;
		private string userLevel;
		/// <summary>
		/// Backs PriceAmount; filled from the chips key.
		/// </summary>
		private string priceAmonut;
		private string pricePercentage;
		private string record;
        private string cs;

		 public int Rank {
			get {
				return rank;
			}
			set {
				rank = value;
			}
		}

		public string DispName {
			get {
				return dispName;
			}
			set {
				dispName = value;
			}
		}

		public string UserId {
			get {
				return userId;
			}
			set {
				userId = value;
			}
		}

		public double Score {
			get {
				return score;
			}
			set {
				score = value;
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

		public bool IsMe {
			get {
				return isMe;
			}
			set {
				isMe = value;
			}
		}

		public string UserLevel {
			get {
				return userLevel;
			}
			set {
				userLevel = value;
			}
		}

		public string PriceAmount {
			get {
				return priceAmonut;
			}
			set {
				priceAmonut = value;
			}
		}

		public string PricePercentage {
			get {
				return pricePercentage;
			}
			set {
				pricePercentage = value;
			}
		}

		public string Record {
			get {
				return record;
			}
			set {
				record = value;
			}
		}

		public string CurrencySymbol {
			get {
				return cs;
			}
			set {
				cs = value;
			}
		}

		public static PlayerRank JSONToPlayerRank(string jsonData)
		{
            // Null input, or JSON that parses to nothing or to an empty object, returns null.
            PlayerRank pr = null;
            if (jsonData == null) {
                return pr;
            }
			JSONNode node = JSONNode.Parse(jsonData);
			if (node != null && node.Count > 0) {
				pr = new PlayerRank ();
				pr.Rank = node ["rank"].AsInt;
				pr.DispName = node ["disname"].Value;
				pr.UserId = node ["userid"].Value;
				pr.Score = node ["score"].AsDouble;
                // Avatar URL is the S3 avatar path prefix plus imgurl2, left null when the key is
                // missing.
                if(node["imgurl2"] != null) {
                     pr.ImgUrl = Constants.GetS3Path(Constants.S3PATH.Avatar) + node["imgurl2"].Value;
                }
				pr.IsMe = node ["me"].AsBool;

				pr.UserLevel = node ["lvl"].Value;

				// chips is read as a double, turned into a decimal and then into text with the
				// current culture, so 12.5 becomes "12.5" in a culture using a point and "12,5" in
				// one using a comma.
				double pAmt = node ["chips"].AsDouble;
				pr.PriceAmount = Convert.ToDecimal (pAmt).ToString ();

				// percent goes through the same double-to-decimal-to-string path as chips.
				double pPr = node ["percent"].AsDouble;
				pr.PricePercentage = Convert.ToDecimal (pPr).ToString ();

				pr.Record = node ["rec"].Value;

				pr.CurrencySymbol = node ["cs"].Value;

				pr.IsMe = node ["me"].AsBool;
			}
			return pr;
		}
	}
}
