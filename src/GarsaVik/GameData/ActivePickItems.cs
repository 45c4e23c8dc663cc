/*
 * Holds one page of active pick items plus its paging data, built from a JSON string. The static
 * factory parses the input only to check that the result is not null. It then passes the same
 * whole string to Paging.JSONToPaging and ActivePickItem.JSONTOActivePickItems, so each of those
 * reads its own keys from the top level of the payload.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;

namespace GarsaVik.GameData
{
    public class ActivePickItems
    {
        List<ActivePickItem> activePickItemList;
        Paging pageInfo;
        public ActivePickItems()
        {

        }

        public List<ActivePickItem> ActivePickItemList
        {
            get
            {
                return activePickItemList;
            }
            set
            {
                activePickItemList = value;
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
        /// Returns null when jsonData is null or parses to null; otherwise both properties are
        /// filled from the full string rather than from a nested object.
        /// </summary>
        public static ActivePickItems JSONToActivePickItemDetails(String jsonData)
        {
            ActivePickItems activePick= null;

            if (jsonData == null)
            {
                return activePick;
            }

            JSONNode results = JSONNode.Parse(jsonData);
            
            if (results != null)
            {
                activePick= new ActivePickItems();
                activePick.PageInfo = Paging.JSONToPaging(jsonData);
                
                activePick.ActivePickItemList = ActivePickItem.JSONTOActivePickItems(jsonData);
            }

            return activePick;
        }
    }
}
