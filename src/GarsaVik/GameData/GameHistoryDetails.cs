/*
 * Holds one page of game history: five integer counters, a Paging object and a list of game
 * events. The factory reads the counters from top-level keys and builds each GameEvent inline from
 * the "gameEvents" array instead of calling the GameEvent factories. As a result, each event gets
 * only its id, teams, dates, week and user games, and isGameCreate keeps its default of true.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using GarsaVik.Notifications;
using UnityEngine;

namespace GarsaVik.GameData
{
	public class GameHistoryDetails
	{
        public const int ITEM_COUNT = 10;
		/// <summary>
		/// Each counter is filled by the factory from the lowercase key of the same name, read with
		/// AsInt.
		/// </summary>
		int tp, pp, ipp, np, cp;
		Paging pageInfo;
		List<GameEvent> gameEvents;
		public GameHistoryDetails()
		{

		}

		public int TP
		{ 
			get
			{ 
				return tp;
			}
			set
			{ 
				tp = value;
			}
		}
		
		public int PP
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
		public int IPP
		{ 
			get
			{ 
				return ipp;
			}
			set
			{ 
				ipp = value;
			}
		}
		public int NP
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
        public int CP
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

		public List<GameEvent> GameEventList
		{ 
			get
			{ 
				return gameEvents;
			}
			set
			{ 
				gameEvents = value;
			}
		}	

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
		/// <summary>
		/// Returns null for null input. GameEventList is set only when a "gameEvents" key passes
		/// the null check; otherwise it stays null.
		/// </summary>
		public static GameHistoryDetails JSONToGameHistoryDetails(String jsonData)
		{
			GameHistoryDetails gameHistory = null;
			
			if(jsonData == null)
			{
				return gameHistory;
			}
			
			JSONNode results = JSONNode.Parse(jsonData);
						
			if(results !=null)
			{
				gameHistory = new GameHistoryDetails();
				gameHistory.PageInfo = Paging.JSONToPaging(jsonData);
				gameHistory.TP = results["tp"].AsInt;
				gameHistory.PP = results["pp"].AsInt;
				gameHistory.IPP = results["ipp"].AsInt;
				gameHistory.NP= results["np"].AsInt;
                gameHistory.CP = results["cp"].AsInt;

                if(results["gameEvents"]!=null)
                {
                    JSONArray gameEvents = results["gameEvents"].AsArray;

                      List<GameEvent> gameEventList = new List<GameEvent>();
                    foreach (JSONNode node in gameEvents)
			        {
                        // Search options, default filter, paging and alert info are never set on
                        // events built here.
                        GameEvent gameEvent = new GameEvent();

						gameEvent.EventId = node["eventId"].Value;
				        if(node["homeTeam"] !=null)
				        {

					        gameEvent.HomeTeam = Team.JSONToTeam(node["homeTeam"].ToString());

				        }

				        if(node["awayTeam"] != null)
				        {

					        gameEvent.AwayTeam = Team.JSONToTeam(node["awayTeam"].ToString());

				        }

				        gameEvent.LocalStartDate = node["localStartDate"].Value;
				        gameEvent.UTCStartDate  = node["utcStartDate"].Value;
				        gameEvent.Week = node["week"].Value;

				        if(node["userGames"] != null)
				        {
					        JSONArray userGameList = node["userGames"].AsArray;

					        // UserGames is created only for a non-empty array; otherwise the event
					        // keeps a null list.
					        if (userGameList != null && userGameList.Count > 0)
					        {
						        gameEvent.UserGames = new List<UserGame>();
						        foreach (JSONNode node1 in userGameList)
						        {
                                    gameEvent.UserGames.Add(UserGame.JSONToUserGame(node1.ToString()));
						        }
						
					        }
				        }

                        gameEventList.Add(gameEvent);
			        }
                    gameHistory.gameEvents = gameEventList;
                    
                }
			}
			
			return gameHistory;
            
		}
        
	}
}
