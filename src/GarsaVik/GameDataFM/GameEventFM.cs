/*
 * Turns a JSON text into an object holding an event identifier and a list of GameEvent items.
 * JSONToGameEvents reads "fanEventId" and, if present, the "gameEvents" array, and passes each
 * element's text to GameEvent.JSONToGameEventFM to be parsed. It keeps only the results that are
 * not null. The two properties let callers read or replace either part directly.
 */
using GarsaVik.GameData;
using SimpleJSON;
using System.Collections.Generic;

namespace GarsaVik.GameDataFM
{
    public class GameEventFM
    {
        private string fanEventId;
        private List<GameEvent> gameEvents;

       public GameEventFM()
        {

        }

        public string FantasyEventId
        {
            get
            {
                return fanEventId;
            }
            set
            {
                fanEventId = value;
            }
        }


        public  List<GameEvent> GameEventList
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


       
        /// <summary>
        /// Returns null for null input or when parsing yields no root. If "gameEvents" is absent,
        /// GameEventList stays null rather than an empty list.
        /// </summary>
        public static GameEventFM JSONToGameEvents(string jsonData)
        {
            if (jsonData == null)
            {
                return null;
            }

            GameEventFM events = null;
            JSONNode rootNode = JSON.Parse(jsonData);
            if (rootNode != null)
            {
                events = new GameEventFM();
                // A missing "fanEventId" leaves FantasyEventId null instead of reading a value
                // from the node.
                events.FantasyEventId = rootNode["fanEventId"] == null ? null : rootNode["fanEventId"].Value;
                
                if (rootNode["gameEvents"] !=null)
                {
                    JSONArray items = rootNode["gameEvents"].AsArray;
                    List<GameEvent> eventList = new List<GameEvent>();
                    foreach (JSONNode node in items)
                    {
                        // Each array element is turned back into JSON text and parsed again by
                        // GameEvent, so elements it rejects are dropped.
                        GameEvent evt = GameEvent.JSONToGameEventFM(node.ToString());
                        if (evt != null)
                        {
                            eventList.Add(evt);
                        }

                    }
                    events.gameEvents = eventList;
                }
            }
            return events;
        }
    }
}
