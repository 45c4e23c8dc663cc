/*
 * Builds and reads the HTTP calls for chips. SendAddChipsRequest posts an AddChipsRequest through
 * HTTPManager as either GET_CHIPS or ADD_CHIPS, and the reply goes to the caller's delegate.
 * AddChipsRequest turns its three string fields into a JSON object.
 * AddChipsResponse.JSONToAddChips reads a reply string into a package list, two chip strings and a
 * numeric total.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using GarsaVik.HTTPService;

namespace GarsaVik.AddChips
{
    public sealed class SendAddChipsRequest
    {
        public static void GetChips(AddChipsRequest aCR, HTTPResponseDelegate responseCB)
        {
            HTTPRequest request = new HTTPRequest();
            // The request carries the AddChipsRequest object itself rather than jsonData. The two
            // methods differ only in requestMethod.
            request.acRequest = aCR;
            request.requestMethod = HTTPRequestMethod.GET_CHIPS;
            request.requestType = HTTPRequestType.POST;
            request.responseCB = responseCB;               
            HTTPManager.Instance.PostRequest(request, 50, true);				
        }
        
        public static void AddChips(AddChipsRequest aCR, HTTPResponseDelegate responseCB)
        {
            HTTPRequest request = new HTTPRequest();
            request.acRequest = aCR;
            request.requestMethod = HTTPRequestMethod.ADD_CHIPS;
            request.requestType = HTTPRequestType.POST;
            request.responseCB = responseCB;                      
            HTTPManager.Instance.PostRequest(request, 50, true);				
        }				
    }
    
    public class AddChipsRequest
    {
        public string garsaVikToken;
        public string userGameId;
        public string addChipsCnt;
        
        public string ToJSON
        {
            get
            {
                JSONNode jsonReqData = JSON.Parse("{}");
                // Null fields are left out, so a request with only a token and a game id sends
                // just those two keys.
                if (garsaVikToken != null)
                    jsonReqData.Add("garsaVikToken", garsaVikToken);
                if (userGameId != null)
                    jsonReqData.Add("userGameId",userGameId);
                if (addChipsCnt != null)
                    jsonReqData.Add("addChipsCnt",addChipsCnt);
                return jsonReqData.ToString();
            }
        }
    }
    
    public class AddChipsResponse
    {
        public List<AddChipsPackages> addChipList;
        public string balanceChips;
        public string addedChips;
        public double totalChips;
        
        public static AddChipsResponse JSONToAddChips(string jsonData)
        {
            AddChipsResponse addChips = null;
            // Null input returns null, and so does a reply that parses to nothing or to an empty
            // object. Any non-empty object gives a response whose missing fields stay null or 0.
            if (jsonData == null)
                return addChips;
            
            JSONNode jData = JSON.Parse(jsonData);
            if (jData != null && jData.Count > 0)
            {				
                addChips = new AddChipsResponse();
                if (jData["addChips"] != null)
                {
                    JSONArray addChipList = jData["addChips"].AsArray;
                    // addChipList stays null when the array is absent or empty. Each element is
                    // turned back into text and parsed by AddChipsPackages.
                    if (addChipList != null && addChipList.Count > 0)
                    {
                        addChips.addChipList = new List<AddChipsPackages>();		
                        foreach(var chipJSONData in addChipList)
                            addChips.addChipList.Add(AddChipsPackages.JSONToAddChipsPackage(chipJSONData.ToString()));						
                    }
                }	
                if (jData["chips"] != null)
                {
                    // The nested chips.totalchips value fills balanceChips as a string. It is
                    // separate from the top-level totalChips, which is read below as a double.
                    if (jData["chips"]["totalchips"] != null)
                        addChips.balanceChips = jData["chips"]["totalchips"].Value;							
                    if (jData["chips"]["chipspurchased"] != null)
                        addChips.addedChips = jData["chips"]["chipspurchased"].Value;
                }	
                if (jData["totalChips"] != null)
                    addChips.totalChips = jData["totalChips"].AsDouble;	
            }
            return addChips;
        }
    }
}
