/*
 * Models one game event (teams, start dates, week, user games, search options, a default filter
 * and alert info) and builds it from JSON. JSONToGameEvent expects a wrapper whose "gameEvent"
 * object holds the event fields, with the create flag, paging, search options, default options and
 * error message at the top level. JSONToGameEventFM reads the event fields straight from the top
 * level and sets no paging or alert info. Both factories serialize nested nodes back to strings
 * and pass them to the Team, UserGame, SearchOptions and AlertDialog parsers.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using GarsaVik.Notifications;
using UnityEngine;

namespace GarsaVik.GameData
{
    public class GameEvent
    {
        Paging pageInfo;   

        string eventId;

        /// <summary>
        /// Starts as true and changes only when the payload carries a create flag ("create" in
        /// JSONToGameEvent, "isCreate" in JSONToGameEventFM).
        /// </summary>
        bool isgameCreate = true;

        Team homeTeam;

        Team awayTeam;

        String localStartDate;

        String utcStartDate;

        List<UserGame> userGames;

        /// <summary>
        /// The payload's default options, parsed with the same parser as a user game entry.
        /// </summary>
        UserGame defSearchFilter;

        SearchOptions searchOptions;       

        /// <summary>
        /// Filled only by JSONToGameEvent, from a top-level "errorMessage" object.
        /// </summary>
        AlertDialogInfo alertInfo;

        String week;

        public Paging PageInfo
        {
            get
            {
                return pageInfo;
            }
            set 
            {
                pageInfo = value;
            }
        }

        public string EventId
        {
            get
            {
                return eventId;
            }
            set
            {
                eventId = value;
            }
        }

        public bool isGameCreate
        {
            get
            {
                return isgameCreate;
            }
            set
            {
                isgameCreate = value;
            }
        }
        public Team HomeTeam
        {
            get
            {
                return homeTeam;
            }
            set
            {
                homeTeam = value;
            }
        }
        public Team AwayTeam
        {
            get
            {
                return awayTeam;
            }
            set
            {
                awayTeam = value;
            }

        }

        public String LocalStartDate
        {
            get
            {
                return localStartDate;
            }
            set
            {
                localStartDate = value;
            }
        }

        public String UTCStartDate
        {
            get
            {
                return utcStartDate;
            }
            set
            {
                utcStartDate = value;
            }
        }

        public List<UserGame> UserGames
        {
            get
            {
                return userGames;
            }
            set
            {
                userGames = value;
            }                     
        }

        public UserGame DefaultSearchFilter
        {
            get
            {
                return defSearchFilter;
            }
            set
            {
                defSearchFilter = value;
            }
        }
        public SearchOptions SearchOptions
        {
            get
            {
                return searchOptions;
            }
            set
            {
                searchOptions = value;
            }
        }
        public AlertDialogInfo AlerInfo
        {
            get
            {
                return alertInfo;
            }
            set
            {
                alertInfo = value;
            }
        }

        public String Week
        {
            get
            {
                return week;
            }
            set
            {
                week = value;
            }
        }

		

		/// <summary>
		/// Returns null for null input, and also when the "gameEvent" node fails the null check, so
		/// a payload without that wrapper yields no event at all.
		/// </summary>
		public static GameEvent JSONToGameEvent(String jsonData)
		{
			if(jsonData == null)
			{
				return null;
			}
			
			JSONNode results = JSONNode.Parse(jsonData);
			
			string resultsString = null;
			if(results["gameEvent"] !=null)
			{
				// Serializing the sub-object and parsing it again gives a node rooted at the
				// event, so event fields are read from objJsonData while wrapper-level keys are
				// still read from results.
				resultsString = results["gameEvent"].AsObject.ToString();
			}
			JSONNode objJsonData = null;
			if(resultsString != null)
			{
				objJsonData = JSONNode.Parse(resultsString);
			}
			GameEvent gameEvent = null;
			if(objJsonData!= null)
			{
				gameEvent = new GameEvent();

                // The create flag is read from the wrapper, not from the event object.
                if (results["create"] != null)
                {
                    gameEvent.isgameCreate = results["create"].AsBool;
                }

                if (objJsonData["eventId"] != null)
                {
                    gameEvent.EventId = objJsonData["eventId"].Value;
                }
                
                // Paging is parsed from the whole input string, not from the event object.
                gameEvent.PageInfo = Paging.JSONToPaging(jsonData);
				if(objJsonData["homeTeam"] != null)
				{				
					gameEvent.HomeTeam = Team.JSONToTeam(objJsonData["homeTeam"].ToString());			
				}
				if(objJsonData["awayTeam"] != null)
				{
					gameEvent.AwayTeam = Team.JSONToTeam(objJsonData["awayTeam"].ToString());
				}
				// The dates and week are assigned without a presence check, unlike the teams
				// above.
				gameEvent.LocalStartDate= objJsonData["localStartDate"].Value;
                gameEvent.UTCStartDate = objJsonData["utcStartDate"].Value;
                gameEvent.Week = objJsonData["week"].Value;
                JSONArray userGameList = objJsonData["userGames"].AsArray;              

                // UserGames stays null when the array is missing or empty, so callers must handle
                // a null list as well as a populated one.
                if (userGameList != null && userGameList.Count > 0)
				{
					List<UserGame> userFormGames = new List<UserGame>();
                    foreach (JSONNode node in userGameList)
                    {
                        userFormGames.Add (UserGame.JSONToUserGame(node.ToString()));
                    }
					
					gameEvent.UserGames = userFormGames;
				}

				// Search options, default options and the error message are all taken from the
				// wrapper level.
				if(results["searchOptions"] !=null)
				{
					gameEvent.searchOptions= GarsaVik.GameData.SearchOptions.JSONToSearchOptions (results["searchOptions"].ToString());
				}

				if(results["defaultOptions"]!=null)
				{
					gameEvent.defSearchFilter = UserGame.JSONToUserGame(results["defaultOptions"].ToString());
				}

				if(results["errorMessage"] != null)
				{
					gameEvent.AlerInfo = AlertDialog.ParseFromJSONMessage(results["errorMessage"].AsObject.ToString());
				}
			}
			return gameEvent;
		}

        
        /// <summary>
        /// Variant for a payload with no "gameEvent" wrapper; for any non-null input it returns a
        /// new GameEvent, leaving PageInfo and AlerInfo unset.
        /// </summary>
        public static GameEvent JSONToGameEventFM(String jsonData)
        {
            if (jsonData == null)
            {
                return null;
            }

            JSONNode results = JSONNode.Parse(jsonData);

            string resultsString = null;
            // The serialize-and-reparse round trip means objJsonData and results describe the same
            // object, so the later lookups on results read the same top level.
            resultsString = results.ToString();
            JSONNode objJsonData = JSONNode.Parse(resultsString);

            GameEvent gameEvent = new GameEvent();

            // This payload names the flag "isCreate"; if it is absent, isGameCreate keeps its
            // default of true.
            if (objJsonData["isCreate"] != null)
            {
                gameEvent.isgameCreate = objJsonData["isCreate"].AsBool;
            }

            if (objJsonData["eventId"] != null)
            {
                gameEvent.EventId = objJsonData["eventId"].Value;
            }

            if (objJsonData["homeTeam"] != null)
            {
                gameEvent.HomeTeam = Team.JSONToTeam(objJsonData["homeTeam"].ToString());
            }
            if (objJsonData["awayTeam"] != null)
            {
                gameEvent.AwayTeam = Team.JSONToTeam(objJsonData["awayTeam"].ToString());
            }
            gameEvent.LocalStartDate = objJsonData["localStartDate"].Value;
            gameEvent.UTCStartDate = objJsonData["utcStartDate"].Value;
            gameEvent.Week = objJsonData["week"].Value;
            JSONArray userGameList = objJsonData["userGames"].AsArray;

            // As in JSONToGameEvent, UserGames is left null unless the array has at least one
            // entry.
            if (userGameList != null && userGameList.Count > 0)
            {
                List<UserGame> userFormGames = new List<UserGame>();
                foreach (JSONNode node in userGameList)
                {
                    userFormGames.Add(UserGame.JSONToUserGame(node.ToString()));
                }

                gameEvent.UserGames = userFormGames;
            }

            // Here results and objJsonData are the same document, so these keys sit beside the
            // event fields.
            if (results["searchOptions"] != null)
            {
                gameEvent.searchOptions = GarsaVik.GameData.SearchOptions.JSONToSearchOptions(results["searchOptions"].ToString());
            }

            if (results["defaultOptions"] != null)
            {
                gameEvent.defSearchFilter = UserGame.JSONToUserGame(results["defaultOptions"].ToString());
            }
            return gameEvent;
        }
    }
}
