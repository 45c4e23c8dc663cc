/*
 * Turns sports-listing JSON text into plain data objects that hold a sport id, a sport name, a
 * league name and a description. JSONToMultiProductGameItems reads the "sports" array of the outer
 * object. It hands each element, re-serialized to text, to JSONToMpGIResponse, which parses it
 * again and copies the four string fields through the property setters. Both parsers skip parsing
 * and return null when the input is null or empty.
 */
using System.Collections.Generic;
using SimpleJSON;

namespace GarsaVik
{
	namespace MultiProductLobby
	{
		public class MultiProductGameItems
		{

			private string sportsId;
			private string sportsName;
			private string leagueName;
			private string desc;

			public MultiProductGameItems()
			{
				
			}

			public string SportsId {
				get {
					return sportsId;
				}
				set {
					sportsId = value;
				}
			}

			public string SportsName {
				get {
					return sportsName;
				}
				set {
					sportsName = value;
				}
			}

			public string LeagueName {
				get {
					return leagueName;
				}
				set {
					leagueName = value;
				}
			}

			public string Desc {
				get {
					return desc;
				}
				set {
					desc = value;
				}
			}

			public static MultiProductGameItems JSONToMpGIResponse(string jsonData)
			{
				MultiProductGameItems mpGameitemRes = null;
				// Null or zero-length text skips parsing, and the method returns null.
				if(jsonData!=null && jsonData.Length>0)
				{
					JSONNode mpGameitemresjData = SimpleJSON.JSON.Parse(jsonData);
					mpGameitemRes = new MultiProductGameItems();
					mpGameitemRes.SportsId =  mpGameitemresjData["sportsId"].Value;
					mpGameitemRes.SportsName = mpGameitemresjData["sportsName"].Value;
					mpGameitemRes.LeagueName = mpGameitemresjData["leagueName"].Value;
					mpGameitemRes.Desc = mpGameitemresjData["desc"].Value;
				}
				return mpGameitemRes;
			}
			public static List<MultiProductGameItems> JSONToMultiProductGameItems(string jsonData)
			{
				List<MultiProductGameItems> mpGameitemList= null;
				if (jsonData!=null && jsonData.Length>0)
				{
					JSONNode mpGameitemjsonData = SimpleJSON.JSON.Parse(jsonData);
					JSONArray mpGameitemJArray = mpGameitemjsonData["sports"].AsArray;
					mpGameitemList = new List<MultiProductGameItems>();
					// Example: {"sports":[{"sportsId":"1"},{"sportsId":"2"}]} gives a list of two
					// items in array order. An empty array gives an empty list, not null.
					for (int mpGameitemres =0; mpGameitemres<mpGameitemJArray.Count;mpGameitemres++) 
					{
						JSONNode mpJsonData= mpGameitemJArray[mpGameitemres];
						MultiProductGameItems mpGameItemInfo = JSONToMpGIResponse(mpJsonData.ToString());
						mpGameitemList.Add(mpGameItemInfo);
					}
				}
				return mpGameitemList;
			}
		


		}
	}
}
