/*
 * Requests a pick category's teams or a list of active picks from the server and applies each
 * reply. Every request is a POST whose JSON body carries the session token from PlayerPrefs
 * "SESID" plus filter fields. The team listener adds team names to the text picker. The picks
 * listener builds one prefab child per item under the grid, gives it its data through AssetParser,
 * and records it in mChildList. pIsProcessed is only ever set to true after a reply is handled, so
 * callers can poll it. Requests go out only when Constants.isTestLocal is false; otherwise no
 * listener runs and the flag stays false.
 */
using GarsaVik.Asset;
using GarsaVik.GameData;
using GarsaVik.HTTPService;
using GarsaVik.Notifications;
using GarsaVik.SideBet;
using System.Collections.Generic;
using UnityEngine;


public class ActivePicksHandler
{
    #region Public_Vars
    public bool pIsProcessed { get; private set; }
    #endregion
    #region Private_Varss

    public UIGrid mParentGrid;
    public GameObject mPrefabItem;
    public IPTextPicker mTextPicker;
    public List<SBTeam> mTeamList;
    public List<GameObject> mChildList;
    #endregion
#region Constuctor

    /// <summary>
    /// The grid and picker may be omitted. FillActivePicks builds nothing without a grid, and
    /// GetTeamsListener needs a picker to receive the team names.
    /// </summary>
    public ActivePicksHandler(GameObject PrefabItem, UIGrid ParentGrid = null, IPTextPicker TeamPicker = null)
    {
        
        mParentGrid = ParentGrid;
        mPrefabItem = PrefabItem;
        mTextPicker = TeamPicker;
    }

    /// <summary>
    /// Drops every reference the handler holds once the garbage collector finalizes it.
    /// </summary>
    ~ActivePicksHandler()
    {
        mParentGrid = null;
        mPrefabItem = null;
        mTextPicker = null;
        mTeamList = null;
        mChildList = null;
    }
#endregion
#region Public_Methodss
    public void GetTeams(string pickCategory)
    {
        HTTPRequest jsonGetTeamsRequest = new HTTPRequest();

        // The body starts as an empty JSON object, so the result is {"garsaVikToken": <session>,
        // "pc": <category>}.
        SimpleJSON.JSONNode getTeamsRequestNode = SimpleJSON.JSONNode.Parse("{}");
        getTeamsRequestNode.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
        getTeamsRequestNode.Add("pc", pickCategory);

        jsonGetTeamsRequest.jsonData = getTeamsRequestNode.ToString();

        jsonGetTeamsRequest.requestType = HTTPRequestType.POST;
        jsonGetTeamsRequest.requestMethod = HTTPRequestMethod.GET_TEAMS;
        jsonGetTeamsRequest.responseCB = GetTeamsListener;
        if (!Constants.isTestLocal)
        {
            // The reply is delivered to GetTeamsListener, which sets pIsProcessed.
            HTTPManager.Instance.PostRequest(jsonGetTeamsRequest, 50, true);
        }
    }

    public void GetActivePicks( SBTeam team, ActivePicksData data)
    {
        HTTPRequest jsonGetActivePicksRequest = new HTTPRequest();

        SimpleJSON.JSONNode getActivePicksRequestNode = SimpleJSON.JSONNode.Parse("{}");
        getActivePicksRequestNode.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
        getActivePicksRequestNode.Add("tid", team.Tid);
        // The enum's integer value is sent as the single character with that code; for example, a
        // value of 65 is sent as "A".
        getActivePicksRequestNode.Add("type", ((char)(int)data.mPickType).ToString() );
        getActivePicksRequestNode.Add("pc", data.mPickCategory);

        jsonGetActivePicksRequest.jsonData = getActivePicksRequestNode.ToString();

        jsonGetActivePicksRequest.requestType = HTTPRequestType.POST;
        jsonGetActivePicksRequest.requestMethod = HTTPRequestMethod.GET_ACTIVE_PICKS;
        jsonGetActivePicksRequest.responseCB = GetActivePicksListener;

        if (!Constants.isTestLocal)
        {
            HTTPManager.Instance.PostRequest(jsonGetActivePicksRequest, 50, true);
        }
    }

    /// <summary>
    /// Looks up picks by user game id instead of by team. The category is fixed to "PP", and the
    /// reply goes to the same listener.
    /// </summary>
    public void GetActivePicks(int userGameId)
    {
        
        HTTPRequest jsonGetActivePicksRequest = new HTTPRequest();

        SimpleJSON.JSONNode getActivePicksRequestNode = SimpleJSON.JSONNode.Parse("{}");
        getActivePicksRequestNode.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
        getActivePicksRequestNode.Add("userGameId", userGameId.ToString());
        getActivePicksRequestNode.Add("pc", "PP");

        jsonGetActivePicksRequest.jsonData = getActivePicksRequestNode.ToString();

        jsonGetActivePicksRequest.requestType = HTTPRequestType.POST;
        jsonGetActivePicksRequest.requestMethod = HTTPRequestMethod.GET_ACTIVE_PICKS;
        jsonGetActivePicksRequest.responseCB = GetActivePicksListener;
        if (!Constants.isTestLocal)
        {
            HTTPManager.Instance.PostRequest(jsonGetActivePicksRequest, 50, true);
        }
    }

    #endregion
    #region  Private_Methodss
    private void GetTeamsListener(HTTPResponse response)
    {
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                {

                    string jsonData = response.responseData;
                    // A null or empty list is handled the same way: as no teams.
                    mTeamList = SBTeam.JSONToTeamList(jsonData);

                    if (mTeamList != null && mTeamList.Count > 0)
                    {
                        for (int iTeamCounter = 0; iTeamCounter < mTeamList.Count; iTeamCounter++)
                        {
                            // Names are added in list order, so the picker's order matches the
                            // server's order.
                            mTextPicker.InsertElement(mTeamList[iTeamCounter].TeamName);
                        }
                    }
                    else
                    {
                        // An empty team list counts as a failure even though the request
                        // succeeded, so the alert info is shown and the status dialog is closed.
                        AlertDialog.Instance.Create(response.alertinfo);
                        StatusDialog.Hide();
                    }

                    break;

                }
            case ResponseStatus.Fail:
            case ResponseStatus.ServerError:
                {
                    // An alert is shown only when the server supplied alert info.
                    if (response.alertinfo != null)
                        AlertDialog.Instance.Create(response.alertinfo);

                    break;
                }
        }
        // Reached for every status, including statuses with no case of their own, so callers
        // polling pIsProcessed always see the request finish.
        pIsProcessed = true;
    }

    private void GetActivePicksListener(HTTPResponse response)
    {
        switch (response.responseStatus)
        { 
        
            case ResponseStatus.Success:
                {
                    string jsonData = response.responseData;
                    List<ActivePickItem> apiList = ActivePickItem.JSONTOActivePickItems(jsonData);

                    // The early return skips the flag at the end of the method because
                    // FillActivePicks sets pIsProcessed itself once the children exist.
                    if (apiList != null && apiList.Count > 0)
                    {
                        FillActivePicks(apiList);
                        return;
                    }
                    else
                    {
                        AlertDialog.Instance.Create(response.alertinfo);

                    }
                    break;
                }
                
            case ResponseStatus.Fail:
            case ResponseStatus.ServerError:
                {
                    if (response.alertinfo != null)
                        AlertDialog.Instance.Create(response.alertinfo);

                    break;
                }
        }
        pIsProcessed = true;
    }

    private void FillActivePicks( List<ActivePickItem> apiList)
    {
        string strPays = Localization.Get("COMMON_LABEL_PAYS");
        string strWon = Localization.Get("COMMON_LABEL_WON");
        string strLose = Localization.Get("COMMON_LABEL_LOSE");
        string strCancelled = Localization.Get("COMMON_LABEL_CANCELLED");

        if (mParentGrid != null)
        {
            // The list is created on first use. Later calls append to it and to the grid without
            // removing earlier children, so repeated calls accumulate items.
            if (mChildList == null)
            {
                mChildList = new List<GameObject>();
            }

            // Turning sorting off makes the grid keep insertion order, which is the order the
            // items came from the server.
            mParentGrid.sorting = UIGrid.Sorting.None;

            foreach (var item in apiList)
            {
                GameObject childGO = NGUITools.AddChild(mParentGrid.gameObject, mPrefabItem);

				// Each new child gets its grid and its item through AssetParser; the last two
				// arguments are passed as null.
				childGO.GetComponent<AssetParser>().SetData(mParentGrid , item,null, null);

                mChildList.Add(childGO);
            }
            // Repositioning right away lays out the children that were just added, instead of
            // waiting for the grid's own update.
            mParentGrid.repositionNow = true;
            mParentGrid.Reposition();
        }
        // Set even when there is no grid and nothing was built, so callers polling the flag still
        // see completion.
        pIsProcessed = true;
    }
   
    #endregion
}
