/*
 * Holds one game play event as plain get/set properties over private fields. The static
 * JSONToPlayEvent fills those fields from a SimpleJSON object, including home and away Team values
 * parsed from nested objects. Callers get null when there is nothing to read.
 */
using UnityEngine;
using System;
using GarsaVik.GameData;
using SimpleJSON;

namespace GarsaVik.GamePlay
{
    public class PlayEvent
    {


        private string type;

        private int down;

        private string pos;

        private string yl;

        private string ytg;

        private string dir;

        private string desc;

        private int period;

        private int gtm;

        private int gts;

        private string side;

        private Team homeTeam;

        private Team awayTeam;

        private int curgameScore;

        private string gameStatus;

        private bool currGameHlt;

        /// <summary>
        /// Initialised to null, but JSONToPlayEvent always overwrites it with the value read from
        /// the JSON.
        /// </summary>
        private string nextGameTime = null;

        public string Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public int Down
        {
            get
            {
                return down;
            }
            set
            {
                down = value;
            }
        }

        public string Pos
        {
            get
            {
                return pos;
            }
            set
            {
                pos = value;
            }
        }

        public string Yl
        {
            get
            {
                return yl;
            }
            set
            {
                yl = value;
            }
        }

        public string Ytg
        {
            get
            {
                return ytg;
            }
            set
            {
                ytg = value;
            }
        }

        public string Dir
        {
            get
            {
                return dir;
            }
            set
            {
                dir = value;
            }
        }

        public string Desc
        {
            get
            {
                return desc;
            }
            set
            {
                desc = value;
            }
        }

        public int Period
        {
            get
            {
                return period;
            }
            set
            {
                period = value;
            }
        }

        public int Gtm
        {
            get
            {
                return gtm;
            }
            set
            {
                gtm = value;
            }
        }

        public int Gts
        {
            get
            {
                return gts;
            }
            set
            {
                gts = value;
            }
        }

        public string Side
        {
            get
            {
                return side;
            }
            set
            {
                side = value;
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

        public int CurgameScore
        {
            get
            {
                return curgameScore;
            }

            set
            {
                curgameScore = value;
            }
        }

        public string GameStatus
        {
            get
            {
                return gameStatus;
            }

            set
            {
                gameStatus = value;
            }
        }

        public bool CurrGameHlt
        {
            get
            {
                return currGameHlt;
            }

            set
            {
                currGameHlt = value;
            }
        }

        public string NextGameTime
        {
            get
            {
                return nextGameTime;
            }

            set
            {
                nextGameTime = value;
            }
        }

        /// <summary>
        /// Returns null for null input or a parsed node with no children, so callers must
        /// null-check the result before reading any property.
        /// </summary>
        public static PlayEvent JSONToPlayEvent(string jsonData)
        {
            PlayEvent playEvent = null;
            if (jsonData == null)
            {
                return playEvent;
            }
            JSONNode node = JSONNode.Parse(jsonData);
            // An empty object such as {} has Count 0 and yields null rather than an event with
            // default values.
            if (node != null && node.Count > 0)
            {
                playEvent = new PlayEvent();
                
                // In SimpleJSON, a missing key's Value is an empty string and its AsInt is 0, so
                // absent fields come through as "" or 0 rather than causing an error.
                playEvent.type = node["type"].Value;
                playEvent.down = node["down"].AsInt;                
                playEvent.pos = node["pos"].Value;
                playEvent.yl = node["yl"].Value;
                playEvent.ytg = node["ytg"].Value;
                playEvent.dir = node["dir"].Value;
                playEvent.desc = node["desc"].Value;
                // The JSON key differs from the field name here: "per" fills period, just as
                // "score", "cg", "status" and "utcStartDate" below fill curgameScore, currGameHlt,
                // gameStatus and nextGameTime.
                playEvent.period = node["per"].AsInt;
                playEvent.gtm = node["gtm"].AsInt;
                playEvent.gts = node["gts"].AsInt;
                // Goes through the Side property, whose setter only assigns the field, so the
                // result is the same as the direct field assignments around it.
                playEvent.Side = node["side"].Value;
                playEvent.curgameScore = node["score"].AsInt;
                // AsBool reads the "cg" flag. A missing key leaves currGameHlt false.
                playEvent.currGameHlt = node["cg"].AsBool;
                playEvent.gameStatus = node["status"].Value;
                playEvent.nextGameTime = node["utcStartDate"].Value;
                // A missing key in SimpleJSON compares equal to null, so this check leaves
                // homeTeam null instead of passing an empty node to the Team parser.
                if (node["homeTeam"] != null)
                {
                    // The nested object is turned back into JSON text with ToString because
                    // Team.JSONToTeam takes a string and parses it again on its own.
                    playEvent.homeTeam = Team.JSONToTeam(node["homeTeam"].ToString());
                }
                if (node["awayTeam"] != null)
                {
                    // Same handling as the home team. Either team may be null while the other is
                    // set, depending on which keys are present.
                    playEvent.awayTeam = Team.JSONToTeam(node["awayTeam"].ToString());
                }
            }
            return playEvent;
        }
    }
}
