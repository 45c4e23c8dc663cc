/*
 * Holds the session token and leaderboard type for a leaderboard fetch and serializes them to
 * JSON, leaving out null fields.
 */
using UnityEngine;
using SimpleJSON;

public class LeaderBoardRequest
{
	public string garsaVikToken;
	public string ct;					//Leaderboard Type

	public LeaderBoardRequest ()
	{
	}

	public string ToJSON {
		get {
			JSONNode node = JSON.Parse ("{}");
			
			if (garsaVikToken != null) {
				node.Add ("garsaVikToken", garsaVikToken );
			}
			
			if (ct != null) {
				node.Add("ct", ct);
			}
			return node.ToString();
		}
	}
}
