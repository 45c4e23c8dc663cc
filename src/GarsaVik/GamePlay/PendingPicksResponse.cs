// Reply to GET_PENDING_PICKS: the pending pick count, the pending events with their picks and the on-deck prefs.
using System.Collections.Generic;
using SimpleJSON;

namespace GarsaVik.GamePlay
{
    public class PendingPicksResponse
    {
        private int pendingCount;
        private List<PendingEvent> events;
        private List<string> onDeckPref;

        public PendingPicksResponse()
        {
        }

        public int PendingCount { get { return pendingCount; } set { pendingCount = value; } }
        public List<PendingEvent> Events { get { return events; } set { events = value; } }
        public List<string> OnDeckPref { get { return onDeckPref; } set { onDeckPref = value; } }

        /// <summary>
        /// Returns null for null input. Keys: "count", "events" (sent when isData is "true") and
        /// "pref" (the on-deck play references).
        /// </summary>
        public static PendingPicksResponse Parse(string jsonData)
        {
            // res stays null unless JSONNode.Parse yields a node, so null text and text that
            // parses to no node both return null.
            PendingPicksResponse res = null;
            if (jsonData == null)
            {
                return res;
            }
            JSONNode node = JSONNode.Parse(jsonData);
            if (node != null)
            {
                res = new PendingPicksResponse();
                // "count" is read independently of the array, so PendingCount can differ from
                // Events.Count, for instance when "events" is not sent.
                res.PendingCount = node["count"].AsInt;
                // Both lists are created whenever a node exists, so callers get empty lists, not
                // null, when "events" or "pref" is absent.
                res.Events = new List<PendingEvent>();
                JSONArray evArr = node["events"].AsArray;
                if (evArr != null)
                {
                    foreach (JSONNode ev in evArr)
                    {
                        // Each event is re-serialized with ToString and parsed again by
                        // PendingEvent.JSONToPendingEvent. Entries for which that returns null are
                        // dropped, so Events can hold fewer items than the array.
                        PendingEvent pe = PendingEvent.JSONToPendingEvent(ev.ToString());
                        if (pe != null)
                        {
                            res.Events.Add(pe);
                        }
                    }
                }
                res.OnDeckPref = new List<string>();
                JSONArray prefArr = node["pref"].AsArray;
                if (prefArr != null)
                {
                    foreach (JSONNode pref in prefArr)
                    {
                        // Each pref entry is kept as its string Value, in array order.
                        res.OnDeckPref.Add(pref.Value);
                    }
                }
            }
            return res;
        }
    }
}
