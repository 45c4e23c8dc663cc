/*
 * Runs the active games scene: it lists the user's games page by page and joins the one the user
 * taps. When the view is shown, the first page comes from the response already held in
 * SFSManager.GameData. Later pages are posted over HTTP when the pagination scroll reaches its
 * end. Each response becomes one row per user game for every event with a non-empty EventId.
 * Tapping a row builds a join request, asks for a password first when needed, and keeps the
 * request in mCurrJoinReq so that a successful login reported through SFSResponse can resend it to
 * the lobby server's address.
 */
using System;
using System.Collections.Generic;
using GarsaVik;
using GarsaVik.Asset;
using GarsaVik.GameData;
using GarsaVik.HTTPService;
using GarsaVik.Notifications;
using GarsaVik.SceneManager.New;
using UnityEngine;
using SimpleJSON;
using SFSAbstract;

public class ActiveGames : GarsaVik.SceneManager.New.SceneManager, ISFSResponseListner
{
	public GameObject _ParentGO;
	public GameObject _ActiveGamesItemPrefab;
    public UILabel _GameplayTypeHeader;
    public PaginationManager activeGameSelectPagination ;
    private GameHistoryDetails mGmdetails;
    private UserGame mSelectedUserGame;
    /// <summary>
    /// Join request waiting to be sent again after login. It is set on each join attempt, and
    /// cleared after that retry and in Init and EndState.
    /// </summary>
    private SFSData mCurrJoinReq;

    private ActiveGameState pCurrState
    {
        get
        {
            // CurrView is a plain int shared through ViewController. Values not defined in
            // ActiveGameState read back as NONE instead of as an undefined enum value.
            return Enum.IsDefined(typeof(ActiveGameState), ViewController.pInstance.CurrView) ? (ActiveGameState)ViewController.pInstance.CurrView : ActiveGameState.NONE;
        }
        set
        {
            ViewController.pInstance.CurrView = (int)value;
        }
    }

    private HTTPManager httpManager
    {
        get
        {
            return HTTPManager.Instance != null ? HTTPManager.Instance : null;
        }
    }
    
    public override bool UpdateView(int mViewID)
    {
        ViewController.pInstance.CurrViewName = ((ActiveGameState)mViewID).ToString();
        switch ((ActiveGameState)mViewID)
        {
            case ActiveGameState.ACTIVEGAMES:					
                // Treats the response already stored in SFSManager.GameData as if it had just
                // arrived, so the first page appears without a new request.
                ActiveGamesListener(SFSManager.GameData as HTTPResponse);
                return true;
            default:
                return false;										
        }
    }
    
    private void Awake()
    {
        ViewController.pInstance.mSceneManager = this;
        pCurrState = ActiveGameState.ACTIVEGAMES;
        // Registers this scene so that SFSResponse receives the login result used to resend a
        // pending join.
        SFSManager.RequestHandler.SetResponseListner(this);
    }
    
    public override void StartState()
    {
        Init();
    }
    
    private void Init()
    {
		mCurrJoinReq = null;
        if(Constants.GameModeType.Equals("PLAYBYPLAY")){
            _GameplayTypeHeader.text = Localization.Get ("PLAY_MODE_PLAY_BY_PLAY");
        }else{
            _GameplayTypeHeader.text = Localization.Get ("PLAY_MODE_DRIVE_PICKS_ONLY");
        }
        // Each time the pagination manager reaches the end of its scroll, it calls
        // OnScrillViewReachEnd to load more rows.
        activeGameSelectPagination.PaginationAccessnextItems += new PaginationManager.AccessnextItems(OnScrillViewReachEnd);
    }
    public void SwitchMode()
    {
        ModeSwitchManager.Instance.OnClickSwitchMode();
    }
    
    public void OnScrillViewReachEnd()
    {
        // An Np of 0 stops paging. ActiveGamesRequest shows the StatusDialog and
        // ActiveGamesListener hides it, so an active dialog means a request is still in flight and
        // a second one is skipped.
        if (activeGameSelectPagination.pageInfo.Np == 0 || StatusDialog.pIsActive)
            return;
        List<Transform> childlist = _ParentGO.GetComponent<UITable>().GetChildList();
        // More rows are requested only once the table already has some, so an empty list never
        // starts paging on its own.
        if (childlist != null && childlist.Count > 0)
        {
            ActiveGamesRequest( activeGameSelectPagination.pageInfo.Np, 10); 
        }
    }
    
    public void ActiveGamesRequest(int page, int items)
    {
        // A page of 0 or less sends nothing, and an item count of 0 or less falls back to 10. For
        // example, ActiveGamesRequest(3, 0) posts cp "3" and ipp "10".
        if(page <= 0)
            return;
        if(items <= 0)
        {
            items = 10;
        }
        StatusDialog.Show();
        JSONNode jsonData = JSON.Parse("{}");
        jsonData.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
        jsonData.Add("ipp", items.ToString());
        jsonData.Add("cp", page.ToString());
        HTTPRequest request = new HTTPRequest();
        request.jsonData = jsonData.ToString();
        request.requestMethod= HTTPRequestMethod.SOCIAL_ACTIVE_GAMES;
        request.requestType = HTTPRequestType.POST;
        // The reply arrives in ActiveGamesListener, which also hides the StatusDialog shown above.
        request.responseCB = ActiveGamesListener;
        httpManager.PostRequest(request, 50, true);	
    }
    
    private void ActiveGamesListener(HTTPResponse response)
    {
        switch(response.responseStatus)
        {
            case ResponseStatus.Success:
                string jsonData = response.responseData;
                GameEventDetails eventItem = GameEventDetails.JSONToGameEvents(jsonData);
                FillGameEvents(eventItem);
                // The server's paging data is stored after the rows are added, so the next
                // end-of-scroll check reads the new Np.
                activeGameSelectPagination.pageInfo = eventItem.PageInfo;
                break;
            case ResponseStatus.Fail:					
            case ResponseStatus.ServerError:
                if(response.alertinfo != null)
                {
                    AlertDialog.Instance.Create(response.alertinfo);
                }
                break;
            default:
                break;
        }
        // Runs after every status, including unknown ones, so the dialog opened by
        // ActiveGamesRequest closes on any reply.
        StatusDialog.Hide();
    }
    
    private void FillGameEvents(GameEventDetails gameEventDet)
    {
        if(_ParentGO != null)
        {
            GameHistoryDetails gameHistory = null;
            List<GameEvent> GameEventList = null;
            GameEventList = gameEventDet.GameEventList;
            if (GameEventList == null)
                return;
            foreach (GameEvent gameEvent in GameEventList)
            {
                // An event with a null or empty EventId is skipped entirely, even if it holds user
                // games.
                if(gameEvent.EventId != null && gameEvent.EventId.Length >0)
                {
                    foreach (UserGame userGaemitem in gameEvent.UserGames)
                    { 	
                        // Adds one row per user game. The event and the user game are passed in
                        // the order ActiveGameItem.SetData reads them, as obj1 and obj2.
                        activeGameSelectPagination.AddData(this, gameEvent, userGaemitem, null);                    
                    }
                } 
            }
            // Pagination starts only after every row of this response is queued. mIsLevelProcessed
            // is set only when _ParentGO exists and the event list is not null.
            activeGameSelectPagination.StartPagination();
            mIsLevelProcessed = true;
        }
    }
    
   public override void OnClickBackListener()
    {
        switch( pCurrState)
        {
            case ActiveGameState.ACTIVEGAMES:										
                ViewController.pInstance.CurrState = GameState.GameLobby;
                break;							
        }
    }
   
    private void OnClickUserGameItem(UserGame ug)
    {
        // The join request starts with the server address stored on the user game. A later login
        // can replace it with the lobby address.
        SFSData tmpSFSData = new SFSData()
        {
            UserGameId = ug.UserGameId,
            ServerIp=ug.SFSServerIP,
            ServerPort=ug.SFSServerPort
        };
        
        // A first join, not a rejoin, to a game whose mode is "PRI" asks for a password. The
        // pending request travels in alert.data so that GamePasswordListener can finish it.
        // Rejoins and other modes join at once.
        if (!ug.IsReJoin && ug.GameMode.Equals("PRI"))
        {
            AlertDialogInfo alert = AlertDialog.GetSimpleAlertDialog(Localization.Get("COMMON_LABEL_ALERT_MSG_GAMEJOIN_PWD") + ug.Gn);
            alert.message.title = Localization.Get("COMMON_LABEL_ALERT_HEADER_GAMEJOIN_PWD");
            alert.type = "password";
            alert.actionCB = GamePasswordListener;
            alert.message.actions[0].command = ug.UserGameId;
            alert.data = tmpSFSData;
            AlertDialog.Instance.Create(alert);
        }
        else
        {
            StatusDialog.Show(Localization.Get("TITLE_LOADING"), Localization.Get("MSG_GAMEJOINING"));
            mCurrJoinReq = tmpSFSData; 
            // When GameJoin returns false, the loading dialog is closed here. mCurrJoinReq stays
            // set, so a later login can retry the join.
            if (!SFSManager.RequestHandler.GameJoin(tmpSFSData))
            {
                StatusDialog.Hide();
            }
        }
    }

    void GamePasswordListener(AlertDialogInfo alertInfo)
    {
        // The alert, its input text and its command must all be present. Otherwise the password
        // result is ignored and no join starts.
        if (alertInfo != null && alertInfo.inputText != null && alertInfo.command != null)
        {
            StatusDialog.Show(Localization.Get("TITLE_LOADING"), Localization.Get("MSG_GAMEJOINING"));
            string pwd = alertInfo.inputText;
            // alert.data holds the SFSData built in OnClickUserGameItem. The password is added to
            // that same object, which becomes the pending request.
            SFSData data = (SFSData)alertInfo.data;
            data.Password = pwd;
            mCurrJoinReq = data;        
            if (!SFSManager.RequestHandler.GameJoin(data))
            {
                StatusDialog.Hide();
            }
        }
    }
    
    public override void EndState()
    {
		// Dropping the pending join here means a login after leaving the scene does not start it.
		mCurrJoinReq = null;
    }
    
    public override void SFSResponse(ResponseStatus status, SFSResponseType type, string cmd = "Null", object data = null, string errorMsg = "Null")
    {
        switch (status)
        {
            case ResponseStatus.Fail:
                break;
            case ResponseStatus.Success:
                if (type == SFSResponseType.Login) 
                {
                    // Only a successful login with a pending join triggers a retry, aimed at the
                    // lobby server's IP and port.
                    if ( mCurrJoinReq != null && NetworkConnectionManager.mSFSLobbyData != null)
                    {
                        mCurrJoinReq.ServerIp = NetworkConnectionManager.mSFSLobbyData.IP;
                        mCurrJoinReq.ServerPort = NetworkConnectionManager.mSFSLobbyData.Port;
                        StatusDialog.Show(Localization.Get("TITLE_LOADING"), Localization.Get("MSG_GAMEJOINING"));
                        if (!SFSManager.RequestHandler.GameJoin(mCurrJoinReq))
                        {
                            StatusDialog.Hide();
                        }   
                        // Cleared whether or not GameJoin succeeds, so each login triggers at most
                        // one retry.
                        mCurrJoinReq = null;
                    }
                }
                break;
        }
    }
}
