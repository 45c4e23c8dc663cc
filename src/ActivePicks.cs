/*
 * Runs the active picks scene, where the user picks a team from a text picker and sees a paged
 * list of that team's picks, filtered by pick type and split into two categories. Showing a view
 * fetches the team list for the current category. The team reply fills the picker, selects the
 * team at the picker's index and requests the first page of picks, and the picks reply fills the
 * pagination table. Stopping the picker, releasing a chevron or changing the type filter clears
 * the table and requests again, and reaching the end of the table requests another page.
 * mCurrSelectionData, mSelectedTeam and pageInfo hold the category, type, team and paging state
 * that each request reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GarsaVik;
using GarsaVik.Asset;
using GarsaVik.GameData;
using GarsaVik.HTTPService;
using GarsaVik.Notifications;
using GarsaVik.SceneManager.New;
using GarsaVik.SideBet;
using UnityEngine;
using SimpleJSON;

public class ActivePicks : GarsaVik.SceneManager.New.SceneManager
{
    public IPTextPicker _IpTextPicker;
    public IPTextPicker _IpTextPickerSB;
    public UIScrollView _TeamUIScrollView;
    public UIScrollView _TeamUIScrollViewSB;
    public GameObject _PropPicksPrefab;
    public GameObject _SideBetsPrefab;
    public UITable _ActivePicksGrid;
    public UILabel _ActivePicksWindowTitle;
    public UIScrollView scrollviewSelect;
	public AudioClip scrolSound;
	public UIAtlas winMarkerAtlas;
	public UIAtlas loseMarkerAtlas;

    /// <summary>
    /// Links a toggle to the filter it stands for. SetActiveTeamFilter switches on only the entry
    /// whose ToggleType matches and switches off all the others.
    /// </summary>
    [Serializable]public struct ToggleItem
    {
        public UIToggle ToggleButton;
        public ActivePicksToggleItem ToggleType;
    }
    [Serializable]public struct ChevronSB{
        public GameObject ChevronSBLeft;
        public GameObject ChevronSBRight;
    }
   
    public ToggleItem[] _ToggleCollection;
    public ChevronSB[] _SBChevrons;

    /// <summary>
    /// Current pick category ("PP" or "SB") and pick type, read by every team and picks request.
    /// </summary>
    private ActivePicksData mCurrSelectionData;
    private List<SBTeam> mTeamList;
    private SBTeam mSelectedTeam;
    private List<GameObject> mActivePicksChildList;
    public PaginationManager _ActivePicksPagination;	
    public Paging pageInfo;
    [HideInInspector]
    public  bool isSideBet;
    public bool isProcessing;
    /// <summary>
    /// -1 means no team has been picked yet, so the first real index always differs from it and
    /// triggers a fetch.
    /// </summary>
    public int currentTeamSelectedIndex = -1;
    
    public enum ActivePicksToggleItem
    {
        PropPicks,
        SideBets,
        Any,
        Team,
        Player
    }
    
    /// <summary>
    /// Each value is a char code that GetActivePicks sends as a one-letter string, so Team is sent
    /// as "T".
    /// </summary>
    public enum ActivePickType
    {
        Any = 'A',
        Team = 'T',
        Player = 'P'
    }
    
    private ActivePicksState pCurrState
    {
        get
        {
            // CurrView values not defined in ActivePicksState read back as NONE.
            return Enum.IsDefined(typeof(ActivePicksState), ViewController.pInstance.CurrView) ? (ActivePicksState)ViewController.pInstance.CurrView : ActivePicksState.NONE;
        }
        set
        {
            ViewController.pInstance.CurrView = (int)value;
        }
    }
    
    void Awake()
    {
        ViewController.pInstance.mSceneManager = this;
        mCurrSelectionData = new ActivePicksData();
        mCurrSelectionData.mPickCategory = "PP";
        mCurrSelectionData.mPickType = ActivePickType.Any;
        // Seeds paging before any reply arrives. With Tp 1 and Np 2, OnScrollViewReachEnd_Search
        // returns early because 1 < 2, so no page is added until a reply replaces pageInfo.
        pageInfo = new Paging();
        pageInfo.Cp = 1;
        pageInfo.Ipp = 3;
        pageInfo.Np = 2;
        pageInfo.Pp = 0;
        pageInfo.Tp = 1;
        pCurrState = ActivePicksState.PROP_PICKS;
    }
    
    public override bool UpdateView(int mViewID)
    {
        ViewController.pInstance.CurrViewName = ((ActivePicksState)mViewID).ToString();
        switch ((ActivePicksState)mViewID) 
        {
            case ActivePicksState.PROP_PICKS:
            case ActivePicksState.SIDE_BETS:
                // Both views reset the filter to Any, show the Any toggle as on, and reload teams.
                // The team reply then loads the picks.
                mCurrSelectionData.mPickType = ActivePickType.Any;
                SetActiveTeamFilter(ActivePicksToggleItem.Any);
                GetTeams();
                return true;					
            default:
                return false;
        }
    }
    
    public override void StartState()
    {
        // Both pickers report to OnTeamSelectionChanged when their scroll stops. Both hooks depend
        // on the prop picks scroll view being assigned.
        if (_TeamUIScrollView != null)
        {
            _TeamUIScrollView.onStoppedMoving = OnTeamSelectionChanged;
            _TeamUIScrollViewSB.onStoppedMoving = OnTeamSelectionChanged;
        }
        _ActivePicksPagination.PaginationAccessnextItems += new PaginationManager.AccessnextItems(OnScrollViewReachEnd_Search);
    }

    void OnScrollViewReachEnd_Search()
    {
        // Returns while Tp is below Np or while the StatusDialog is open. For example, with Tp 3
        // and Np 2 the check passes and page 2 is requested.
        if (pageInfo.Tp < pageInfo.Np || StatusDialog.pIsActive)
            return;
        List<Transform> childlist = _ActivePicksGrid.GetChildList();
        if (childlist != null && childlist.Count > 0)
        {
            StatusDialog.Show();
            GetActivePicks(mSelectedTeam,mCurrSelectionData.mPickType, mCurrSelectionData.mPickCategory, pageInfo.Np, 10);
        }
    }
    
    public void OnPickCategoryUpdate(ActivePicksData toggledata)
    {
        switch(toggledata._ThisData)
        {
            case ActivePicksToggleItem.PropPicks:
                // Choosing prop picks while already in "PP" does nothing. Otherwise the
                // ActivePicks game state is set again instead of the view being switched here.
                if(mCurrSelectionData.mPickCategory.Equals("PP"))
                    return;
                ViewController.pInstance.CurrState  = GameState.ActivePicks;
                break;
            case ActivePicksToggleItem.SideBets:
                // The side bets picker and chevrons are shown and isSideBet is set even when the
                // category is already "SB", so later picker reads use the side bets picker.
                _IpTextPicker.gameObject.SetActive(false);
                _IpTextPickerSB.gameObject.SetActive(true);
                foreach(ChevronSB item in _SBChevrons){
                    item.ChevronSBLeft.SetActive(true);
                    item.ChevronSBRight.SetActive(true);
                }
                isSideBet = true;
                if(mCurrSelectionData.mPickCategory.Equals("SB"))
                    return;
                DeInitActivePicks();
                _ActivePicksWindowTitle.text = Localization.Get("ACTIVE_PICKS_WINDOW_TITLE_SIDEBET");
                // From here on, every team and picks request sends pc "SB".
                mCurrSelectionData.mPickCategory = "SB";
                pCurrState = ActivePicksState.SIDE_BETS;
                break;
        }
        DeInitActivePicks();
    }
    
    public void OnTeamFilterChanged(ActivePicksData toggledata)
    {
        StatusDialog.Show();
        DeInitActivePicks();
        // Teams are reloaded only when a reply has already produced an empty list. A null list,
        // where no reply has arrived yet, is left alone.
        if (mTeamList != null && mTeamList.Count == 0)
        {
            GetTeams();
        }
        // Toggle values other than Any, Team and Player keep the previous pick type.
        switch (toggledata._ThisData) 
        {
            case ActivePicksToggleItem.Any:
                mCurrSelectionData.mPickType = ActivePickType.Any;
                break;
            case ActivePicksToggleItem.Team:
                mCurrSelectionData.mPickType = ActivePickType.Team;
                break;
            case ActivePicksToggleItem.Player:
                mCurrSelectionData.mPickType = ActivePickType.Player;
                break;
        }
		_ActivePicksPagination.isStartPagination = false;

        // DeInitActivePicks has reset Cp to 1, so the filtered list starts again from the first
        // page. Nothing is requested while no team is selected.
        if(mSelectedTeam != null){
            GetActivePicks (mSelectedTeam, mCurrSelectionData.mPickType, mCurrSelectionData.mPickCategory, pageInfo.Cp, 10);
        }
    }
    
    private void OnTeamSelectionChanged()
    {
        if (mTeamList != null && mTeamList.Count > 0)
        {
            int selectedItem;
            if(isSideBet){
                // The picker read matches the category, and its index is used directly in
                // mTeamList, so picker order and list order must stay in step.
                selectedItem = _IpTextPickerSB.SelectedIndex;
            }else{
                selectedItem = _IpTextPicker.SelectedIndex;
            }
            mSelectedTeam = mTeamList[selectedItem];
            // The selected team is updated every time, but picks reload only when the index
            // changed or the table is empty. A stop on the same team therefore keeps the loaded
            // pages.
            if (selectedItem != currentTeamSelectedIndex || _ActivePicksPagination.table.GetChildList().Count ==0)
            {
                StatusDialog.Show();
                DeInitActivePicks();
                currentTeamSelectedIndex = selectedItem;
                GetActivePicks(mSelectedTeam, mCurrSelectionData.mPickType, mCurrSelectionData.mPickCategory, pageInfo.Cp, 10);
            }
        }
    }
    public void OnChevronRelease(){
        // Each release restarts a one-second wait, so quick repeated releases lead to one
        // selection check one second after the last release. The coroutine is started by name so
        // that StopCoroutine with the same name can stop it.
        if(isProcessing)
        {
            StopCoroutine("ReleaseChevron"); 
        }
        StartCoroutine("ReleaseChevron");
    }
    IEnumerator ReleaseChevron()
    {
        // isProcessing stays true until GetActivePicksListener clears it.
        isProcessing = true;
        yield return new WaitForSeconds(1.0f);
        OnTeamSelectionChanged();
    }    
    private void DeInitTeams()
    {
        if(mTeamList.Count > 0)
            mTeamList.Clear();
        if(_IpTextPicker.labelsText != null && _IpTextPicker.labelsText.Count > 0)
        {
            for (int i = 0; i < _IpTextPicker.labelsText.Count; i++)
            {
                _IpTextPicker.RemoveElementAtIndex(i, true);
            }
        }
    }
    
    private void DeInitActivePicks()
    {
        // Resetting Cp to 1 makes the next request after clearing start from the first page.
        pageInfo.Cp = 1;
        _ActivePicksPagination.ClearItemInfo();
    }
    
    private void SetActiveTeamFilter(ActivePicksToggleItem activeData)
    {
        foreach (ToggleItem data in _ToggleCollection)
        {
            if (data.ToggleType == activeData)
            {
                data.ToggleButton.Set(true);                
            }
            else
            {
                data.ToggleButton.Set(false);                
            }
        }
    }
    
    private void GetTeams()
    {
        StatusDialog.Show();
		// Reset so that the first team chosen from the new list always counts as a change.
		currentTeamSelectedIndex = -1;
        HTTPRequest request = new HTTPRequest();                
        JSONNode jsonData = JSON.Parse("{}");
        jsonData.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
        jsonData.Add("pc", mCurrSelectionData.mPickCategory);
        request.jsonData = jsonData.ToString();
        request.requestType = HTTPRequestType.POST;
        request.requestMethod = HTTPRequestMethod.GET_TEAMS;
        request.responseCB = GetTeamsListener;
        // When Constants.isTestLocal is set, no request goes out and GetTeamsListener never runs.
        if (!Constants.isTestLocal)
        {
            HTTPManager.Instance.PostRequest(request, 50,true);
        }
    }
    
    private void GetTeamsListener(HTTPResponse response)
    {		
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                string jsonData = response.responseData;
                mTeamList = SBTeam.JSONToTeamList(jsonData);

                // The two branches differ only in which picker is filled and read.
                if (isSideBet) 
                {   
                    if (mTeamList != null && mTeamList.Count >0)
                    {
                        // Walks the list from last to first, inserting mTeamList[Count - 1] down
                        // to mTeamList[0]. For three teams, the inserts are the third team, then
                        // the second, then the first.
                        for (int item = mTeamList.Count; item > 0; item--)
                        {
                            _IpTextPickerSB.InsertElement(mTeamList[item - 1].TeamName);
                        }
                        // The team at the picker's current index becomes the selected team, and
                        // its first page of picks is requested while the StatusDialog from
                        // GetTeams is still showing.
                        mSelectedTeam = mTeamList[_IpTextPickerSB.SelectedIndex];
                        currentTeamSelectedIndex = _IpTextPickerSB.SelectedIndex;
                        GetActivePicks(mSelectedTeam, mCurrSelectionData.mPickType, mCurrSelectionData.mPickCategory,pageInfo.Cp, 10);
                    }
                    else
                    {
                        // A null or empty team list shows the server's alert, closes the dialog
                        // and marks the level processed without requesting any picks.
                        AlertDialog.Instance.Create(response.alertinfo);
                        StatusDialog.Hide();
                        mIsLevelProcessed = true;
                    }
                } 
                else 
                {
                    if (mTeamList != null && mTeamList.Count >0)
                    {
                        for (int item = mTeamList.Count; item > 0; item--)
                        {
                            _IpTextPicker.InsertElement(mTeamList[item - 1].TeamName);
                        }
                        mSelectedTeam = mTeamList[_IpTextPicker.SelectedIndex];
                        currentTeamSelectedIndex = _IpTextPicker.SelectedIndex;
                        GetActivePicks(mSelectedTeam, mCurrSelectionData.mPickType, mCurrSelectionData.mPickCategory,pageInfo.Cp, 10);

                    }
                    else
                    {
                        AlertDialog.Instance.Create(response.alertinfo);
                        StatusDialog.Hide();
                        mIsLevelProcessed = true;
                    }
                }
                break;
            case ResponseStatus.Fail: 
            case ResponseStatus.ServerError:
                if (response.alertinfo != null)
                {
                    AlertDialog.Instance.Create(response.alertinfo);
                    StatusDialog.Hide();
                    mIsLevelProcessed = true;
                }
                break;
        }
    }
    
    /// <summary>
    /// Callers show the StatusDialog before calling, because this method does not. A page of 0 or
    /// less sends nothing, and an item count of 0 or less becomes 10. For example, filter Player,
    /// category "SB" and page 2 post type "P", pc "SB", cp "2" and ipp "10".
    /// </summary>
    public void GetActivePicks(SBTeam team, ActivePickType type, string pickCategory, int page, int items)
    {
        if(page <= 0)
            return;
        if(items <= 0)
        {
            items = 10;
        }
        
        HTTPRequest request = new HTTPRequest(); 
        JSONNode jsonData = JSON.Parse("{}");
        jsonData.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
        jsonData.Add("tid", team.Tid);
        jsonData.Add("type", ((char)type).ToString());
        jsonData.Add("pc", pickCategory);
        jsonData.Add("cp", page.ToString());
        jsonData.Add("ipp", items.ToString());
        request.jsonData = jsonData.ToString();
        request.requestType = HTTPRequestType.POST;
        request.requestMethod = HTTPRequestMethod.GET_ACTIVE_PICKS;
        request.responseCB = GetActivePicksListener;
        if (!Constants.isTestLocal)
        {
            HTTPManager.Instance.PostRequest(request, 50,true);
        }	
    }

    private void GetActivePicksListener(HTTPResponse response)
    {		
        // Set before the status check, so every reply marks the level processed and ends the
        // chevron wait.
        mIsLevelProcessed = true;
        isProcessing = false;
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                string jsonData = response.responseData;
                ActivePickItems pageInf = ActivePickItems.JSONToActivePickItemDetails(jsonData);
                // A reply with no items shows its alert instead of adding rows, and the table
                // keeps what it had.
                if (pageInf != null && pageInf.ActivePickItemList.Count > 0)
                {
                    FillActivePicks(pageInf);
                    StatusDialog.Hide();
                }
                else
                {
                    StatusDialog.Hide();
                    AlertDialog.Instance.Create(response.alertinfo);
                }
                break;
            case ResponseStatus.Fail: 
            case ResponseStatus.ServerError:
                StatusDialog.Hide();
                if (response.alertinfo != null)
                {
                    AlertDialog.Instance.Create(response.alertinfo);
                  
                }
                break;
        }
    }

    private void FillActivePicks(ActivePickItems pageInf)
    {
        string payTextString = Localization.Get("COMMON_LABEL_PAYS");
        string wonString = Localization.Get("COMMON_LABEL_WON");
        string loseString = Localization.Get("COMMON_LABEL_LOSE");
        string cancelStirng = Localization.Get("COMMON_LABEL_CANCELLED");

        foreach (ActivePickItem item in pageInf.ActivePickItemList)
        {
            _ActivePicksPagination.AddData(this, item,null, null);
        }
        // The server's paging replaces the local copy and is shared with the pagination manager.
        // The end-of-scroll check reads this copy.
        this.pageInfo = pageInf.PageInfo;
        _ActivePicksPagination.pageInfo = pageInfo;
        _ActivePicksPagination.StartPagination();
    }
	void OnScrollStart()
	{
		NGUITools.PlaySound(scrolSound);
	}
    
    public override void OnClickBackListener()
    {
        // Back always returns to the lobby, whatever the current view.
        ViewController.pInstance.CurrState = GameState.GameLobby;
    }
}
