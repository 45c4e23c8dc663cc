/*
 * Extends Team with a team id and builds teams from JSON, either one object at a time or from a
 * teams array.
 */
using System.Collections.Generic;
using SimpleJSON;
using GarsaVik.GameData;

namespace GarsaVik.SideBet
{
    public class SBTeam:Team
    {
        private string tid; //team id
        public SBTeam()
        {
        }

        #region Properties
        public string Tid
        {
            get{ return tid;}
            set{tid = value;}
        }
        #endregion

        /// <summary>
        /// Null input gives null; tid fills Tid and tl fills the inherited TeamName.
        /// </summary>
        public static SBTeam JSONToSBTeam(string jsonData)
        {
            SBTeam item = null;
            if(jsonData == null)
            {
                return item;
            }

            JSONNode node = JSONNode.Parse (jsonData);
            if(node != null)
            {
                item = new SBTeam ();
                if(item!=null)
                {
                    item.Tid = node["tid"].Value;
                    item.TeamName = node["tl"].Value;
                }
            }

            return item;
        }

        /// <summary>
        /// Each element of the teams array is re-serialized and parsed by JSONToSBTeam; null input,
        /// or a teams value that is not an array, gives a null list rather than an empty one.
        /// </summary>
        public static List<SBTeam> JSONToTeamList(string jsonData)
        {
            List<SBTeam>items = null;
            if(jsonData == null)
            {
                return items;
            }

            JSONNode node = JSONNode.Parse (jsonData);

            JSONArray arrirem = node["teams"].AsArray;
            if(arrirem != null)
            {
                items = new List<SBTeam> ();
                foreach (var item in arrirem)
                {
                    items.Add (SBTeam.JSONToSBTeam (item.ToString()));
                }
            }
            return items;
        }
    }
}
