/*
 * Parses a response into a token string and a sports string, read from the token key and the
 * "sports" key. Null or empty input returns null without parsing.
 */
using SimpleJSON;
using GarsaVik.SceneManager;
using UnityEngine;
using SFSAbstract;

namespace GarsaVik
{
	namespace MultiProductLobby
	{
		public class SelectSports
		{
			private string iProtoken;
			private string sports;

			public SelectSports()
			{
			}

			public string IProtoken {
				get {
					return iProtoken;
				}
				set {
					iProtoken = value;
				}
			}

			public string Sports {
				get {
					return sports;
				}
				set {
					sports = value;
				}
			}
			public static SelectSports JSONToSSResponse(string jsonData)
			{
				SelectSports ssRes = null;
				if (jsonData!=null && jsonData.Length>0) 
				{
					JSONNode ssjsonData = SimpleJSON.JSON.Parse(jsonData);
					ssRes = new SelectSports();
					// The token is written to the backing field directly, bypassing the setter,
					// while Sports goes through its property.
					ssRes.iProtoken=(string)ssjsonData["garsaVikToken"];
					ssRes.Sports = (string)ssjsonData["sports"];
				}
				return ssRes;
			}




		}
	}
}
