/*
 * Runs a scene that lets a player browse featured game events, search the games of an event, edit
 * a search filter, and create or join a game. The view is kept as an int in the shared
 * ViewController through pCurrState, and UpdateView shows the panels for a given view id. Init
 * opens the invite view when deep link data exists; otherwise it fills the event list from the
 * cached game list response. Picking an event sends a search HTTP request, and its listener stores
 * the returned options, filter and page info before filling the results list. Create and join
 * build SFSData requests that are also kept in static fields, so SFSResponse can resend them after
 * a Login success; a successful create reply then joins the new game.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using SFSAbstract;
using GarsaVik.Notifications;
using GarsaVik.GameData;
using GarsaVik.HTTPService;


/// <summary>
/// Game select scene.
/// </summary>
public class GameSelect : GarsaVik.SceneManager.New.SceneManager
{

    #region FIELDS

    /// <summary>
    /// Feature event list. Its pageInfo.Np gives the next page that OnScrillViewReachEnd_Select
    /// requests, and 0 means there is no further page.
    /// </summary>
    [SerializeField]
    public PaginationManager gameSelectPagination;
    [SerializeField]
    public PaginationManager gameSearchPagination;

    /// <summary>
    /// Last search request body, without cp and ipp. OnScrillViewReachEnd_Search sends it again for
    /// later pages; GameSearch adds the paging fields to a parsed copy, so this string keeps none
    /// of them.
    /// </summary>
    private string gSearch_JsonData;
    /// <summary>
    /// Page info from the most recent list or search response, copied into whichever pagination
    /// manager was just filled.
    /// </summary>
    private Paging pageInfo;
    public GameObject _GameSelectParentGO;
    public UITable _GameSelectParentGrid;
    public GameObject _AvailableGamesParentGO;
    public UITable _AvailableGamesParentGrid;
    public TeamHeaderItem _AvailableGamesTeamheader;
    public FilterPage _AvailableGameFilter;
    public GameObject _GameSearchPageGO;
    public TeamHeaderItem _GameSearchTeamHeader;
    public GameCreatePage _CreateGamePage;
    public GameObject _Create_EditButtonsGO;
    public SocialGameEventHandler _GEHandler;
    public UILabel _GameTypeHeader;
    public UILabel _screenHeader;
    public UILabel _Backbutton;
    public UIButton _GameCreateBtn;
    public UIButton _FilterEditBtn;
    public UISprite _PublicFilterSprite;
    /// <summary>
    /// True while the search page was opened from the create view. OnClickGameSearch and the back
    /// handler then return to CREATEGAME instead of running a search or going back to the results.
    /// </summary>
    public bool isEditfromCreate = false;

    /// <summary>
    /// Confirm password from the last CreateGame call, sent as Password when SFSResponse joins the
    /// game that the create reply returns.
    /// </summary>
    string mCreatePassword;
    /// <summary>
    /// Current search filter. It comes from a response's DefaultSearchFilter or from the search
    /// page selection, and its GameMode can be switched to "PRI" for creation and then restored
    /// from mSelectedGameMode.
    /// </summary>
    UserGame mSearchFilter;
    GameEvent mCurrGame;
    SearchOptions mSearchOptions;
    /// <summary>
    /// Game mode the results were last searched with, used to undo a switch of
    /// mSearchFilter.GameMode to "PRI".
    /// </summary>
    private string mSelectedGameMode;
    /// <summary>
    /// Pending join request. It is static, so it is shared by all instances, and Init, DeInit and
    /// OnDestroy clear it; SFSResponse resends it on a Login success and then nulls it.
    /// </summary>
    public static SFSData mCurrJoinReq;
    public static SFSData mCurrCreateReq;
    double mPickIncVal = 1;
    /// <summary>
    /// Password carried by an invite deep link. OnClickJoinGame uses it for "PRI" games instead of
    /// asking the player.
    /// </summary>
    string mCurrGamePwd = string.Empty;
    #endregion

    #region PROPERTIES
    /// <summary>
    /// Maps the shared ViewController view id to this scene's states, and writing it stores the
    /// enum's int value.
    /// </summary>
    private GameSelectState pCurrState
    {
        get
        {
            // Casting an int to an enum never fails, even for values the enum does not define, so
            // this check is needed. Any id that GameSelectState does not define reads back as
            // NONE.
            if (System.Enum.IsDefined(typeof(GameSelectState), ((GameSelectState)ViewController.pInstance.CurrView)))
            {
                return (GameSelectState)ViewController.pInstance.CurrView;
            }
            else
            {
                return GameSelectState.NONE;
            }
        }
        set
        {
            ViewController.pInstance.CurrView = (int)value;
        }
    }
    #endregion

    #region OVERRIDE
    /// <summary>
    /// Each listed case activates one panel set and sets the header and back button texts. Other
    /// states, such as TRANSIT, only update CurrViewName, and the method returns true in every
    /// case.
    /// </summary>
    public override bool UpdateView(int mViewID)
    {
        ViewController.pInstance.CurrViewName = ((GameSelectState)mViewID).ToString();

        switch ((GameSelectState)mViewID)
        {
            case GameSelectState.FEATURESELECTGAME:
                _GameSearchPageGO.SetActive(false);
                _CreateGamePage.gameObject.SetActive(false);
                _AvailableGamesParentGO.SetActive(false);
                _Create_EditButtonsGO.SetActive(false);
                _GameSelectParentGO.SetActive(true);
                _screenHeader.text = Localization.Get("GAMESELECT_TITLE");
                _Backbutton.text = Localization.Get("COMMON_BUTTON_LOBBY");
                break;

            case GameSelectState.JOININVITE:
                _GameSearchPageGO.SetActive(false);
                _CreateGamePage.gameObject.SetActive(false);
                _AvailableGamesParentGO.SetActive(true);
                _Create_EditButtonsGO.SetActive(true);
                _GameSelectParentGO.SetActive(false);
                _AvailableGamesParentGrid.gameObject.SetActive(true);
                _screenHeader.text = Localization.Get("AVAILABLE_GAMES_TITLE");
                _Backbutton.text = Localization.Get("COMMON_BUTTON_BACK");
                // The invite view starts its search at once. GetUserGame reads
                // DeepLink.Instance.mApplinkData, which Init checked was non-null before choosing
                // this view.
                GetUserGame(DeepLink.Instance.mApplinkData);
                break;

            case GameSelectState.USERGAMESRESULTS:
                _GameSearchPageGO.SetActive(false);
                _CreateGamePage.gameObject.SetActive(false);
                _AvailableGamesParentGO.SetActive(true);
                _Create_EditButtonsGO.SetActive(true);
                _GameSelectParentGO.SetActive(false);
                _AvailableGamesParentGrid.gameObject.SetActive(true);
                _screenHeader.text = Localization.Get("AVAILABLE_GAMES_TITLE");
                _Backbutton.text = Localization.Get("COMMON_BUTTON_BACK");
                break;

            case GameSelectState.SEARCHPAGE:
                _GameSearchPageGO.SetActive(true);
                _CreateGamePage.gameObject.SetActive(false);
                _AvailableGamesParentGO.SetActive(false);
                _Create_EditButtonsGO.SetActive(false);
                _GameSelectParentGO.SetActive(false);
                _AvailableGamesParentGrid.gameObject.SetActive(false);
                _Backbutton.text = Localization.Get("COMMON_BUTTON_BACK");
                // The search page can only be filled once a search response has supplied both the
                // options and a filter.
                if (mSearchOptions != null && mSearchFilter != null)
                {
                    FillGameSearchOptions(mSearchOptions, mSearchFilter);
                }
                break;

            case GameSelectState.CREATEGAME:
                // Set so that an edit started from this view returns here. The password panel is
                // shown only when the filter's mode is "PRI", and it stays hidden when there is no
                // filter.
                isEditfromCreate = true;
                _CreateGamePage._GamePasswordParGo.SetActive(mSearchFilter != null ? (mSearchFilter.GameMode == "PRI") : false);
                _GameSearchPageGO.SetActive(false);
                _CreateGamePage.gameObject.SetActive(true);
                _AvailableGamesParentGO.SetActive(true);
                _Create_EditButtonsGO.SetActive(false);
                _GameSelectParentGO.SetActive(false);
                _AvailableGamesParentGrid.gameObject.SetActive(false);
                _screenHeader.text = Localization.Get("GAME_CREATE_TITLE");
                _Backbutton.text = Localization.Get("COMMON_BUTTON_BACK");
                break;
        }
        return true;
    }

    void Awake()
    {
        // Registers this scene with ViewController. CreateGameErrorListner's BACK command reaches
        // TriggerBackAction through this reference.
        ViewController.pInstance.mSceneManager = this;
    }

    private void OnDestroy()
    {
        // The static pending requests would otherwise outlive this scene instance.
        mCurrJoinReq = null;
        mCurrCreateReq = null;
    }

    public override void StartState()
    {
        Init();
    }
    #endregion

    #region METHODS
    /// <summary>
    /// Resets the pending requests, links the create page back to this scene, registers for SFS
    /// responses, picks the first view and hooks up paging for both lists.
    /// </summary>
    void Init()
    {
        mCurrCreateReq = null;
        mCurrJoinReq = null;
        _CreateGamePage._SocialGameSelect = this;
        SFSManager.RequestHandler.SetResponseListner(this);

        //get user games and fill data to event parent ,if deep link is valid
        if (DeepLink.Instance.mApplinkData != null)
        {
            pCurrState = GameSelectState.JOININVITE;
        }
        else
        {
            pCurrState = GameSelectState.FEATURESELECTGAME;
            if (!Constants.isTestLocal)
            {
                // Feeds the cached game list response through the same listener as the paged
                // requests, so the first page fills without a new request.
                GameListListener(SFSManager.GameData as HTTPResponse);
            }
        }

        gameSelectPagination.PaginationAccessnextItems += OnScrillViewReachEnd_Select;
        gameSearchPagination.PaginationAccessnextItems += OnScrillViewReachEnd_Search;
    }

    public void SwitchMode()
    {
        ModeSwitchManager.Instance.OnClickSwitchMode();
    }

    /// <summary>
    /// Loads the next page only if page info exists, Np is not 0, no status dialog is showing and
    /// the list already has items. For example, Np = 3 requests page 3 with 10 items per page.
    /// </summary>
    public void OnScrillViewReachEnd_Select()
    {
        if (gameSelectPagination.pageInfo != null && !StatusDialog.pIsActive && gameSelectPagination.pageInfo.Np != 0)
        {
            var usergame_child = _GameSelectParentGrid.GetChildList();
            if (usergame_child != null && usergame_child.Count > 0)
            {
                GameList(true, gameSelectPagination.pageInfo.Np, 10);
            }
        }
    }

    public void OnScrillViewReachEnd_Search()
    {
        if (gameSearchPagination.pageInfo != null && !StatusDialog.pIsActive && gameSearchPagination.pageInfo.Np != 0)
        {
            var usergame_child = _AvailableGamesParentGrid.GetChildList();
            if (usergame_child != null && usergame_child.Count > 0)
            {
                // GameSearch with paging shows no dialog, so it is shown here; GameSearchListener
                // hides it.
                StatusDialog.Show();
                GameSearch(gSearch_JsonData, gameSearchPagination.pageInfo.Np, 10);
            }
        }
    }

    /// <summary>
    /// Drops the cached game list only while SFS is connected, and also clears the pending requests
    /// and the deep link data.
    /// </summary>
    void DeInit()
    {
        if (SFSManager.IsSfsConnected)
            SFSManager.GameData = null;
        mCurrCreateReq = null;
        mCurrJoinReq = null;
        DeepLink.Instance.CleanData();
    }

    public override void OnViewUpdated(GameState currentState, int currentView, int previousView)
    {
        // The search list's item info is cleared when the results view directly follows the search
        // page.
        if (currentState == GameState.GameSelect
            && currentView == (int)GameSelectState.USERGAMESRESULTS
            && previousView == (int)GameSelectState.SEARCHPAGE
            && gameSearchPagination != null)
        {
            gameSearchPagination.ClearItemInfo();
        }
    }

    public void GameList(bool search, int page, int items)
    {
        // A page of 0 or less sends nothing, and a non-positive item count falls back to 10.
        if (page <= 0)
            return;
        if (items <= 0)
            items = 10;
        StatusDialog.Show();
        JSONNode gListData = JSON.Parse("{}");
        // The session token comes from the "SESID" PlayerPrefs key, and every value is sent as a
        // string.
        gListData.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
        gListData.Add("search", "true");
        gListData.Add("ipp", items.ToString());
        gListData.Add("cp", page.ToString());

        var req = new HTTPRequest();
        req.jsonData = gListData.ToString();
        req.requestMethod = HTTPRequestMethod.SOCIAL_GAME_LIST;
        req.requestType = HTTPRequestType.POST;
        req.responseCB = GameListListener;
        HTTPManager.Instance.PostRequest(req);
    }

    /// <summary>
    /// On success, appends the events to the list and saves the page info for the next scroll. On
    /// failure, shows any alert the server sent. Each path hides the status dialog, on success
    /// through FillGameSelectPage.
    /// </summary>
    void GameListListener(HTTPResponse response)
    {
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                string rData = response.responseData;

                GameEventDetails gameEventDetails = GameEventDetails.JSONToGameEvents(rData);
                FillGameSelectPage(gameEventDetails);
                pageInfo = gameEventDetails.PageInfo;
                gameSelectPagination.pageInfo = pageInfo;

                break;
            case ResponseStatus.Fail:
            case ResponseStatus.ServerError:
                if (response.alertinfo != null)
                {
                    GarsaVik.Notifications.AlertDialog.Instance.Create(response.alertinfo);
                }
                StatusDialog.Hide();
                break;
            default:
                StatusDialog.Hide();
                break;
        }
    }

    void FillGameSelectPage(GameEventDetails gameEventDetails)
    {
        if (gameEventDetails == null) return;
        // Adds one entry per event. Each entry's delegate calls OnClickGameEvent by name with the
        // event's EventId, so renaming that method would break the buttons.
        for (int i = 0; i < gameEventDetails.GameEventList.Count; i++)
        {
            List<GameEvent> TempUserGUI = new List<GameEvent>();
            TempUserGUI.Add(gameEventDetails.GameEventList[i]);
            EventDelegate buttonEventDelegate = new EventDelegate(this, "OnClickGameEvent");
            buttonEventDelegate.parameters[0].value = gameEventDetails.GameEventList[i].EventId;
            gameSelectPagination.AddData(this, TempUserGUI, buttonEventDelegate);
        }
        gameSelectPagination.StartPagination();
        // An inherited flag, set here and in GameSearchListener once data has been shown.
        mIsLevelProcessed = true;
        StatusDialog.Hide();
    }

    /// <summary>
    /// Builds a search body for the single user game in the invite, adding fuuid only when present,
    /// and requests page 1. The invite password is kept for joining before the deep link data is
    /// cleaned.
    /// </summary>
    void GetUserGame(DeepLink.AppLinkData data)
    {
        JalvabexUtils.Log("userGameId = " + data.UserGameId, 300);
        StatusDialog.ShowGameSearch();
        JSONNode jsonData = JSON.Parse("{}");
        jsonData.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
        jsonData.Add("userGameId", data.UserGameId);
        jsonData.Add("search", "true");
        if (data.Fuuid != null)
        {
            jsonData.Add("fuuid", data.Fuuid);
        }
        gSearch_JsonData = string.Empty;
        gSearch_JsonData = jsonData.ToString();
        GameSearch(gSearch_JsonData, 1, 10);
        mCurrGamePwd = data.Password;
        DeepLink.Instance.CleanData();
    }

    void FillGameSearchOptions(SearchOptions gameSearchOptions, UserGame createOptions)
    {
        _GameSearchPageGO.GetComponent<GarsaVik.Asset.AssetParser>().SetData(this, gameSearchOptions, createOptions, isEditfromCreate);

    }

    /// <summary>
    /// Adds cp and ipp to the given body and posts a SOCIAL_GAME_SEARCH request. For page 2, a body
    /// of {"eventId":"e"} becomes {"eventId":"e","cp":"2","ipp":"10"}. In local test mode the
    /// request is built but not sent.
    /// </summary>
    public void GameSearch(string jsonData, int page, int items)
    {
        if (page <= 0)
            return;
        if (items <= 0)
            items = 10;
        JSONNode jDataNode = JSON.Parse(jsonData);
        jDataNode.Add("cp", page.ToString());
        jDataNode.Add("ipp", items.ToString());
        jsonData = jDataNode.ToString();
        HTTPRequest req = new HTTPRequest();
        req.jsonData = jsonData.ToString();
        req.requestMethod = HTTPRequestMethod.SOCIAL_GAME_SEARCH;
        req.requestType = HTTPRequestType.POST;
        req.responseCB = GameSearchListener;
        if (!Constants.isTestLocal)
        {
            HTTPManager.Instance.PostRequest(req);
        }
    }

    void FillGameSearchResults(GameEvent gameevent)
    {
        JalvabexUtils.Log("Filling Search Results" + gameevent.ToString(), 500);
        if (mSearchFilter != null)
        {
            // Records the searched mode so that later switches to "PRI" can be undone.
            mSelectedGameMode = mSearchFilter.GameMode;
            FillFiletrData(mSearchFilter);
        }
        // An invite keeps its own view, which shows the same result list. Every other search
        // switches to the results view, before the results are filled.
        if (pCurrState != GameSelectState.JOININVITE)
        {
            pCurrState = GameSelectState.USERGAMESRESULTS;
        }
        // Each user game is added together with its event, and onboarding for the results view
        // appears only when there are results.
        if (gameevent.UserGames != null && gameevent.UserGames.Count > 0)
        {
            for (int i = 0; i < gameevent.UserGames.Count; i++)
            {
                gameSearchPagination.AddData(this, gameevent, gameevent.UserGames[i]);
            }
            gameSearchPagination.StartPagination();
            OnBoardViewController.ShowOnBoard(GameState.GameSelect, (int)GameSelectState.USERGAMESRESULTS);
        }
        else if (gameevent.AlerInfo != null)
        {
            gameevent.AlerInfo.actionCB = CreateGameErrorListner;
            AlertDialog.Instance.Create(gameevent.AlerInfo);
        }

        // Hidden in every case, including when there are neither results nor an alert.
        StatusDialog.Hide();
    }

    void FillHeaderData(GameEvent gameEvent)
    {
        List<GameEvent> tempEvent = new List<GameEvent>();
        tempEvent.Add(gameEvent);
        // Both headers get the same one-event list.
        _AvailableGamesTeamheader.SetData(this, tempEvent);
        _GameSearchTeamHeader.SetData(this, tempEvent);
    }

    void FillFiletrData(UserGame currFilter)
    {
        _AvailableGameFilter.SetData(this, currFilter);
    }

    public void OnClickGameEvent(string eventId)
    {
        // Searches the tapped event with no filter, so the body carries "search":"true".
        GameSearch(eventId, Constants.GameModeType);
    }

    /// <summary>
    /// Searches the games of an event.
    /// </summary>
    /// <param name="eventId">Event identifier.</param>
    /// <param name="gameType">Game type(session type Private/Public).</param>
    public void GameSearch(string eventId, string gameType, UserGame SearchFilter = null)
    {
        StatusDialog.ShowGameSearch();
        JSONNode jsonData = JSON.Parse("{}");
        jsonData.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
        jsonData.Add("eventId", eventId);

        if (!Constants.isTestLocal)
        {
            jsonData.Add("gpt", gameType);
        }
        if (SearchFilter != null)
        {
            jsonData.Add("opponents", SearchFilter.NoOfSeat.ToString());
            jsonData.Add("rebuys", SearchFilter.RebuyCount.ToString());
            jsonData.Add("picksPerGame", SearchFilter.PicksCount.ToString());
            if (SearchFilter.Payout != null)
            {
                jsonData.Add("payoutId", SearchFilter.Payout.Pid.ToString());
            }

            jsonData.Add("chips", SearchFilter.EntryFee.ToString());
            if (SearchFilter.GameMode != null)
            {
                jsonData.Add("gm", SearchFilter.GameMode);
            }

            jsonData.Add("search", "false");
        }
        else
        {
            jsonData.Add("search", "true");
        }
        gSearch_JsonData = string.Empty;
        gSearch_JsonData = jsonData.ToString();
        GameSearch(gSearch_JsonData, 1, 10);
    }

    /// <summary>
    /// Handles search replies. On success it stores the event, its page info, options and default
    /// filter, fills the headers and results, and then decides whether creating a game is allowed.
    /// </summary>
    void GameSearchListener(HTTPResponse response)
    {
        JalvabexUtils.Log(response.responseData, 300);
        
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                GameEvent gameEvent;
                // A server alert is shown even when the response also carries data.
                if (response.alertinfo != null)
                {
                    response.alertinfo.actionCB = NetworkConnectionManager.AlertDialogActionListener;
                    AlertDialog.Instance.Create(response.alertinfo);
                }

                string rData = response.responseData;
                gameEvent = GameEvent.JSONToGameEvent(rData);

                if (gameEvent != null)
                {
                    mCurrGame = new GameEvent();
                    mCurrGame = gameEvent;
                    pageInfo = gameEvent.PageInfo;
                    gameSearchPagination.pageInfo = pageInfo;

                    if (gameEvent.SearchOptions != null)
                    {
                        mSearchOptions = gameEvent.SearchOptions;
                        if (_GameCreateBtn != null)
                        {
                            _GameCreateBtn.isEnabled = true;
                        }
                    }

                    if (gameEvent.DefaultSearchFilter != null)
                    {
                        // The server's default filter replaces any filter the player chose on the
                        // search page.
                        mSearchFilter = gameEvent.DefaultSearchFilter;
                        if (_FilterEditBtn != null)
                        {
                            _FilterEditBtn.isEnabled = true;
                        }
                    }
                    if (mCurrGame != null)
                    {
                        FillHeaderData(mCurrGame);
                    }
                    FillGameSearchResults(gameEvent);
                }
                else
                {
                    if (_GameCreateBtn != null)
                    {
                        _GameCreateBtn.isEnabled = false;
                    }

                    if (_FilterEditBtn != null)
                    {
                        _FilterEditBtn.isEnabled = false;
                    }
                }
                // This overrides the enabling done above: the event's isGameCreate flag decides
                // the create button, and a "PUB" filter then turns it off, so the last matching
                // rule wins.
                if (gameEvent != null)
                {
                    _GameCreateBtn.isEnabled = gameEvent.isGameCreate;
                }
                else
                {
                    _GameCreateBtn.isEnabled = false;
                }

                if (mSearchFilter!=null && mSearchFilter.GameMode == "PUB")
                {
                    _GameCreateBtn.isEnabled = false;
                }
                break;
            case ResponseStatus.Fail:
            case ResponseStatus.ServerError:
                if (response.alertinfo != null)
                {
                    response.alertinfo.actionCB = NetworkConnectionManager.AlertDialogActionListener;
                    AlertDialog.Instance.Create(response.alertinfo);
                }
                break;
        }
        // Runs for every status, so the status dialog is always hidden after a search reply.
        mIsLevelProcessed = true;
        StatusDialog.Hide();
    }

    /// <summary>
    /// Handles the buttons of the no-results alert. SEARCHFILTER and CREATEGAMES first switch the
    /// filter to "PRI" and refresh the filter display, then call the same handlers as the edit and
    /// create buttons. BACK runs the scene's back action.
    /// </summary>
    void CreateGameErrorListner(AlertDialogInfo aInfo)
    {
        switch (aInfo.command)
        {
            case "SEARCHFILTER":
                mSearchFilter.GameMode = "PRI";
                FillFiletrData(mSearchFilter);
                OnClickEditBtn();
                break;

            case "CREATEGAMES":
                mSearchFilter.GameMode = "PRI";
                FillFiletrData(mSearchFilter);
                OnClickCreateGameBtn();
                break;

            case "BACK":
                ViewController.pInstance.mSceneManager.TriggerBackAction();
                break;
        }
    }

    /// <summary>
    /// Needs a non-null mSearchFilter, whose values fill the create body. Only an empty pwd leaves
    /// out the np and cp fields. The request is stored in mCurrCreateReq before sending, so
    /// SFSResponse can resend it after a Login success.
    /// </summary>
    public void CreateGame(string name, string pwd = null, string cnfrmPwd = null)
    {
        isEditfromCreate = false;
        JSONNode jsonData = JSON.Parse("{}");
        jsonData.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
        jsonData.Add("eventId", mSearchFilter.EventId);
        jsonData.Add("rebuyCount", mSearchFilter.RebuyCount.ToString());
        jsonData.Add("noOfSeat", mSearchFilter.NoOfSeat.ToString());
        jsonData.Add("picksCount", mSearchFilter.PicksCount.ToString());
        jsonData.Add("chips", mSearchFilter.Chips.ToString());
        jsonData.Add("entryFee", mSearchFilter.EntryFee.ToString());
        jsonData.Add("gameMode", mSearchFilter.GameMode);
        jsonData.Add("gpt", Constants.GameModeType); // private(PRI) or public(PUB)
        if (mSearchFilter.Payout != null)
        {
            jsonData.Add("payoutId", mSearchFilter.Payout.Pid.ToString());
        }
        jsonData.Add("gn", name);

        if (pwd != string.Empty)
        {
            jsonData.Add("np", pwd);//new password
            jsonData.Add("cp", cnfrmPwd);//confirm password
            mCreatePassword = cnfrmPwd;
        }

        StatusDialog.Show(Localization.Get("TITLE_LOADING"), Localization.Get("MSG_GAMECREATING"));
        JalvabexUtils.Log("[Game Create] UserGame IP " + mSearchFilter.SFSServerIP, 400);
        SFSData sFSData = new SFSData();
        sFSData.JsonData = jsonData.ToString();
        sFSData.ServerIp = mSearchFilter.SFSServerIP;
        sFSData.ServerPort = mSearchFilter.SFSServerPort;
        mCurrCreateReq = sFSData;
        SFSManager.RequestHandler.GameCreate(mCurrCreateReq);

    }

    /// <summary>
    /// Takes the search page's selection as the filter. If the page was opened from the create
    /// view, it only updates the filter and returns there; otherwise it searches with the filter
    /// and clears the old results' item info.
    /// </summary>
    public void OnClickGameSearch(GameSearchPage searchPage)
    {
        mSearchFilter = searchPage.mCurrSearchSelection;
        mSelectedGameMode = searchPage.mCurrSearchSelection.GameMode;

        if (isEditfromCreate)
        {
            FillFiletrData(mSearchFilter);
            pCurrState = GameSelectState.CREATEGAME;
        }
        else
        {
            GameSearch(mSearchFilter.EventId, Constants.GameModeType, mSearchFilter);
            gameSearchPagination.ClearItemInfo();
        }
    }

    /// <summary>
    /// Builds a join request from the tapped game. A "PRI" game that is not a rejoin needs a
    /// password: the invite's password if one exists, or else a password dialog whose data carries
    /// this request.
    /// </summary>
    void OnClickJoinGame(UserGame ug)
    {
        SFSData sfsData;

        sfsData = new SFSData
        {
            UserGameId = ug.UserGameId,
            ServerIp = ug.SFSServerIP,
            ServerPort = ug.SFSServerPort,
            fuuid = DeepLink.Instance.mApplinkData != null ? DeepLink.Instance.mApplinkData.Fuuid : null
        };

        if (ug.GameMode == "PRI" && !ug.IsReJoin)
        {
            if (!string.IsNullOrEmpty(mCurrGamePwd))
            {
                sfsData.Password = mCurrGamePwd;
            }
            else
            {
                AlertDialogInfo pwdDialog = AlertDialog.GetSimpleAlertDialog(Localization.Get("COMMON_LABEL_ALERT_MSG_GAMEJOIN_PWD") + ug.Gn);
                pwdDialog.message.title = Localization.Get("COMMON_LABEL_ALERT_HEADER_GAMEJOIN_PWD");
                pwdDialog.type = "password";
                pwdDialog.actionCB = GamePasswordListener;
                pwdDialog.message.actions[0].command = ug.UserGameId;
                pwdDialog.data = sfsData;
                AlertDialog.Instance.Create(pwdDialog);
                return;
            }
        }
        StatusDialog.Show(Localization.Get("TITLE_LOADING"), Localization.Get("MSG_GAMEJOINING"));
        JalvabexUtils.Log("OnClickJoinGame");
        // TRANSIT is not handled by UpdateView, so the panels stay as they are while joining. The
        // request is kept in mCurrJoinReq for a resend after a Login success.
        pCurrState = GameSelectState.TRANSIT;
        mCurrJoinReq = sfsData;
        if (!SFSManager.RequestHandler.GameJoin(sfsData))
        {
            StatusDialog.Hide();
        }
    }

    void GamePasswordListener(AlertDialogInfo alertInfo)
    {
        // Does nothing if the dialog returned no text or no command. Otherwise it adds the typed
        // password to the SFSData stored in the dialog and joins.
        if (alertInfo != null && !string.IsNullOrEmpty(alertInfo.inputText) && alertInfo.command != null)
        {
            StatusDialog.Show(Localization.Get("TITLE_LOADING"), Localization.Get("MSG_GAMEJOINING"));
            SFSData sfsQuickJoin = (SFSData)alertInfo.data;
            sfsQuickJoin.Password = alertInfo.inputText;
            mCurrJoinReq = sfsQuickJoin;
            if (!SFSManager.RequestHandler.GameJoin(sfsQuickJoin))
            {
                StatusDialog.Hide();
            }
        }
    }

    /// <summary>
    /// Back goes one level up. The create view returns to the results with the searched mode
    /// restored, and the search page returns to create or to the results depending on
    /// isEditfromCreate. The results view clears its list and returns to the event list, while the
    /// event list, the invite view and any other state go back to the lobby.
    /// </summary>
    public override void OnClickBackListener()
    {
        switch (pCurrState)
        {
            case GameSelectState.FEATURESELECTGAME:
                ViewController.pInstance.CurrState = GameState.GameLobby;
                DeepLink.Instance.CleanData();
                break;

            case GameSelectState.CREATEGAME:
                isEditfromCreate = false;
                if (mSearchFilter != null && mSearchFilter.GameMode != mSelectedGameMode)
                {
                    mSearchFilter.GameMode = mSelectedGameMode;
                    FillFiletrData(mSearchFilter);
                }
                pCurrState = GameSelectState.USERGAMESRESULTS;
                break;

            case GameSelectState.SEARCHPAGE:
                if (isEditfromCreate)
                {
                    pCurrState = GameSelectState.CREATEGAME;
                    FillFiletrData(mSearchFilter);
                }
                else
                {
                    pCurrState = GameSelectState.USERGAMESRESULTS;
                }
                break;

            case GameSelectState.JOININVITE:
                ViewController.pInstance.CurrState = GameState.GameLobby;
                break;

            case GameSelectState.USERGAMESRESULTS:
                gameSearchPagination.ClearItemInfo();
                pCurrState = GameSelectState.FEATURESELECTGAME;
                break;

            default:
                ViewController.pInstance.CurrState = GameState.GameLobby;
                break;
        }
    }

    void OnClickPayoutSchedule(UserGame ug, GameObject parentGO)
    {
        // SendMessage calls GetPayoutSchedule by name on the payout GameObject, passing the user
        // game.
        parentGO.GetComponent<ProjectedPayout>().SendMessage("GetPayoutSchedule", ug);
    }

    public void OnClickCreateGameBtn()
    {
        // Creation always starts from "PRI". mSelectedGameMode keeps the searched mode, so back or
        // edit can restore it.
        if (mSearchFilter != null && mSearchFilter.GameMode == "PUB")
        {
            mSearchFilter.GameMode = "PRI";
            FillFiletrData(mSearchFilter);
        }

        pCurrState = GameSelectState.CREATEGAME;
    }

    /// <summary>
    /// Restores the searched mode and opens the search page. Because isEditfromCreate is false, a
    /// search from that page runs a new query.
    /// </summary>
    public void OnClickEditBtn()
    {
        isEditfromCreate = false;
        if (mSearchFilter != null && mSearchFilter.GameMode != mSelectedGameMode)
        {
            mSearchFilter.GameMode = mSelectedGameMode;
            FillFiletrData(mSearchFilter);
        }

        pCurrState = GameSelectState.SEARCHPAGE;
    }

    /// <summary>
    /// Same as OnClickEditBtn, but it sets isEditfromCreate, so the search page returns to the
    /// create view instead of searching.
    /// </summary>
    public void OnClickEditBtnFromCreate()
    {
        isEditfromCreate = true;
        if (mSearchFilter != null && mSearchFilter.GameMode != mSelectedGameMode)
        {
            mSearchFilter.GameMode = mSelectedGameMode;
            FillFiletrData(mSearchFilter);
        }

        pCurrState = GameSelectState.SEARCHPAGE;
    }
    #endregion

    #region SFS Response
    /// <summary>
    /// After a Login success outside user verification, resends the pending join, or else the
    /// pending create, pointed at the lobby address when known, and then clears it so it runs once.
    /// A GameCreate or FanGameCreate reply joins the new game with mCreatePassword, and any status
    /// other than success hides the dialog.
    /// </summary>
    public override void SFSResponse(ResponseStatus status, SFSResponseType type, string cmd = "Null", object data = null, string errorMsg = "Null")
    {
        switch (status)
        {
            case ResponseStatus.Success:
                if (type == SFSResponseType.Login && !SFSManager.pInstance.isVerifyUserInProgress)
                {
                    if (mCurrJoinReq != null)
                    {
                        StatusDialog.Show(Localization.Get("TITLE_LOADING"), Localization.Get("MSG_GAMEJOINING"));
                        if (NetworkConnectionManager.mSFSLobbyData != null)
                        {
                            mCurrJoinReq.ServerIp = NetworkConnectionManager.mSFSLobbyData.IP;
                            mCurrJoinReq.ServerPort = NetworkConnectionManager.mSFSLobbyData.Port;
                        }
                        if (!SFSManager.RequestHandler.GameJoin(mCurrJoinReq))
                        {
                            StatusDialog.Hide();
                        }

                        mCurrJoinReq = null;
                    }
                    else if (mCurrCreateReq != null)
                    {
                        StatusDialog.Show(Localization.Get("TITLE_LOADING"), Localization.Get("MSG_GAMECREATING"));
                        if (NetworkConnectionManager.mSFSLobbyData != null)
                        {
                            mCurrCreateReq.ServerIp = NetworkConnectionManager.mSFSLobbyData.IP;
                            mCurrCreateReq.ServerPort = NetworkConnectionManager.mSFSLobbyData.Port;
                        }
                        if (!SFSManager.RequestHandler.GameCreate(mCurrCreateReq))
                        {
                            StatusDialog.Hide();
                        }

                        mCurrCreateReq = null;
                    }
                }
                if ("GameCreate".Equals(cmd) || "FanGameCreate".Equals(cmd))
                {
                    mCurrJoinReq = null;
                    mCurrCreateReq = null;
                    // data is expected to be the reply's JSON string.
                    JSONNode userGameData = JSONNode.Parse((string)data);
                    if (userGameData != null)
                    {
                        if (userGameData["userGame"] != null)
                        {
                            UserGame ug = UserGame.JSONToUserGame(userGameData["userGame"].ToString());
                            if (ug != null && ug.UserGameId != null)
                            {
                                StatusDialog.Show(Localization.Get("TITLE_LOADING"), Localization.Get("MSG_GAMEJOINING"));
                                SFSData sfsData = new SFSData()
                                {
                                    UserGameId = ug.UserGameId,
                                    Password = mCreatePassword,
                                    ServerIp = ug.SFSServerIP,
                                    ServerPort = ug.SFSServerPort
                                };
                                if (!SFSManager.RequestHandler.GameJoin(sfsData))
                                {
                                    StatusDialog.Hide();
                                }
                            }
                        }
                    }
                    else
                    {
                        JalvabexUtils.Log("[" + this.ToString() + "] Parsed Response Data is Null", 100);
                        StatusDialog.Hide();
                    }
                }
                break;

            default:
                StatusDialog.Hide();
                break;
        }
    }
    #endregion

    #region CLEAR STATE
    public override void EndState()
    {
        // Clears the pending join request and the invite password when the scene state ends.
        mCurrJoinReq = null;
        mCurrJoinReq = null;
        mCurrGamePwd = null;
    }
    #endregion
}
