/*
 * Drives the NFL game-play screen: it is the scene manager, turns each join/play-field response
 * into header, footer, countdown and pick-lock state, and handles screen swipes. Awake registers
 * the scene and runs Init, which builds a fresh GamePlayInfo and subscribes to server responses.
 * Start then replays any stored join data through GameJoinResponseHandler, checks whether the
 * current league is screen-locked, and marks the level processed. ResetGameState,
 * GameJoinResponseHandler and the header-notification methods share gamePlayInfo. Update runs the
 * card-slide animation and reads touches to start new swipes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using GarsaVik.Notifications;
using GarsaVik.Asset;
using GarsaVik.GamePlay;
using GarsaVik.HTTPService;
using GarsaVik.GameData;
using SFSAbstract;

public partial class NFLGamePlay : AbstractGamePlay
{
	#region CREATE FALSE LOCK SERIF MARGIN
	/// <summary>
	/// Fallback entries appended to sivList by GameJoinResponseHandler when the response carries no
	/// SivList.
	/// </summary>
	private const string P25K = "25000";
	private const string P50K = "50000";
	#endregion

	#region PAGINATION
	/// <summary>
	/// The active-props pagination component raises PaginationAccessnextItems, which Start wires to
	/// OnScrollViewReachedEnd_ActiveProps to load the next page into _ActiveProps.
	/// </summary>
	public PaginationManager _AvailableProPickPicksPgnComp;
	public UITable _AvailableProps;
	public PaginationManager _ActiveProPickPgnComp;
	public UITable _ActiveProps;
	#endregion

	#region UNLOCK CONTENTS
	[Header("Unlock Contents for Quick Picks screen")]
	public GameObject _unlockVariantA;
	public GameObject _unlockVariantB;
	GameObject quickPicksLockGO;
	bool lockSwipeByVariant;
	#endregion

	#region Footer
	public GameObject picksLockSprite;
	public FooterTeamInfo footerLeft, footerRight;
	public UILabel FooterDownAndTogoLabel;
	public UILabel FooterQuarterLabel;
	public UILabel FooterGamePlayCurrentTime;
	public UIButton addChips;
	public GameObject RecapButton; 
	#endregion

	#region GameScreen Header
	public UILabel headerCurrentPlayerScoreLabel;
	public UILabel headerCurrentPlayerNameLabel;
	public UILabel headerOpponentPlayerScoreLabel;
	public UILabel headerOpponentPlayerNameLabel;
	GameObject nflScoreBoard;

	public GameObject gameScreenLeftChevron, gameScreenRightChevron;
	#endregion

	#region GAME PLAY ND SUBMITGO BG
	public GameObject scoreBoardGO;
	AssetParser scoreBoardHandler;
	public GameObject pageQuickPicks;
	public GameObject pageTeam;
	public GameObject pagePlayer;
	public GameObject pagePropPicks;
	#endregion

	
	AbstractGamePlay.GameScreen gameScreen;
	[Header("Game Screens")]
	public GameObject _GameInfoPreFab;
	public GameObject _GameinfoFantasy;
	public GameObject quickPicks;
	public GameObject shortQuickPicks;

	public GameObject teamPick;
	public GameObject playerPick;
	public GameObject propPick;
	[Header("Short quick picks reference")]
    public UITable _shortQuickPicks_UITable;
    public GameObject _shortQuickPicks_BG_Sprite;
    public GameObject _shortQuickPickItem_Prefab;

    public GameObject _footerSubmitPick, _footerRepeatPick;
    public UIButton _shortQuickPicksBetSubmitBtn, _shortQuickPicksBetClearBtn;
    public UILabel _shortQuickPicksBetAmount_UILabel;

    [Header("Submit picks reference")]
    public GameObject submitBet;
	public GameObject quickPicksSubmitBet;
	public GameObject submitBetTeamBg, submitBetQuickPicksBg;
	public GameObject submitBetPlayerBg;
	public GameObject submitBetPropPicksBg;
	public GameObject submitBetTeamOrPlayerPickGridGo;
	public GameObject submitBetPropPicksGridGo;
	public GameObject parenGo;
	public GameObject gRpopGo;
	public GameObject _FantasySwitchGamepopup;
	GameObject _ActiveGameInfo;
	UserGame _GameInfo;

    public GameObject _PendingPicksPanelPreFab;
	GameObject pendingPicksPanelGo;
	public GameObject _PendingPicksCoinGo;
	public UILabel _PendingPicksCountLabel;
	public UISprite _PendingPicksChevronSprite;
	public UIButton _PendingPicksBtn;

	public GameObject _ActivePicksPrefab;
	public UITable _ActivePicksGrid;
	List<GameObject> mActiveGamesChildList;
	public GameObject commonScreenElementGo;
	
	#region USER INTERACTIONS
	[Header("Animation")]
	public GameObject propPickGridGO;
	public GameObject headerRewardGO;
	public GameObject quickPicksRewardGO;
	public GameObject shortQuickPicksRewardGO;
	public GameObject teamPickRewardGO;
	public GameObject playerPickRewardGO;
	public GameObject propPickRewardGO;
	public GameObject PendingPickRewardGO;
	public GameObject drivePicksRewardOffenseGo, drivePicksRewardDefenseGo;
	
	public UIButton subBetSubmitBtn;
	public UIButton subBetQPSubmitBtn;
	public UIButton QuickPickBtn;
	public UILabel quickPicksLbl;
	public UISprite ringitLogoSprt;

	bool isBetTeamRunOrPass;
	public UIButton drivePicksBtn, repeatPicksBtn;
	/// <summary>
	/// isSwipe is set when a touch begins and cleared when it is canceled; only an ended touch with
	/// isSwipe still set can trigger a swipe.
	/// </summary>
	bool isSwipe = false;
    /// <summary>
    /// moveright and moveleft select the slide direction Update animates; each is cleared once the
    /// incoming card reaches its target.
    /// </summary>
    bool moveright = false;
    bool moveleft = false;
	public static bool isRecapOn = false;
	/// <summary>
	/// moveobject is the card sliding out and is deactivated when the slide ends; moveobject0
	/// slides in and is snapped to local origin at the end.
	/// </summary>
	GameObject moveobject, moveobject0;
	Vector3 targetPosition, targetPosition0;
	#endregion

	public GameObject picksGO;
	public GameObject picksLockedGO;
	public GameObject infinitePickSprtGo;
	public GameObject picksLeftGo;
	bool isUserPickedKrpOrPrp = false;
	bool isRegularPick = false;
	
	public GameObject sbPlayerGridGo, sbQuickPicksPlayerGridGo;
	public GameObject propPicksSbOddItemsGo;
	public GameObject teamOrPlayerSbOddItemsGo;
	public GameObject quickPicksSbOddItemsGo;
	public UILabel ppDownToGoSideAndYlLabel;
	public GameObject ppDownToGoSideAndYlGo;
	public GameObject propPicksBtnParentGo;
	
	public GameObject garsaVikSprtGo;
	public GameObject lockPlayFieldGo;
	
	bool isScreenLock = false;
	/// <summary>
	/// Holds the values from the join response, or the two fallback constants when the response has
	/// none.
	/// </summary>
	List<string> sivList = new List<string>();
	
	#region HEADER NOTIFICATION COMPONENT
	
	public GameHeaderNotificationComponents headerNotificationComponents;
	public GameHeaderMakePicksComponents makePicksComponents;
	public GameHeaderNoMorePicksComponents noMorePicksComponents;
	#endregion
	
	public bool isListPicks = true;

	public GameObject contractedRecap;
	public static PlayFieldResponse currPref;
	HTTPResponse offensePFRes, defensePFRes;
	
	GameObject mPropPicksItemPrefab;
	
	#region SWIPE CARD

	/// <summary>
	/// Screen position where the current touch began; a swipe is measured from here and must be
	/// longer than minSwipeDist (50) pixels.
	/// </summary>
	Vector2 fingerStartPos = Vector2.zero;
	bool isSwipeEnabled = true;
	float minSwipeDist = 50;

	/// <summary>
	/// Maps five short keys to the indices 0 to 4.
	/// </summary>
	static Dictionary<string, int> gw = new Dictionary<string, int> {
		{"qp", 0},
        {"c", 1},
        {"t", 2},
        {"p", 3},
        {"pp", 4}
	};
	/// <summary>
	/// Maps keys to ranks that fall as the number in the key rises, so "r100" gives 9 and "r10000"
	/// gives 1.
	/// </summary>
	static Dictionary<string, int> gx = new Dictionary<string, int> {
		{"r100" , 9},
        {"r250" , 8},
        {"r500" , 7},
        {"r1000" , 6},
        {"r2000" , 5},
        {"r3000" , 4},
        {"r4000" , 3},
        {"r5000" , 2},
        {"r10000" , 1}
	};
	/// <summary>
	/// Maps nine keys to ranks from 9 down to 1.
	/// </summary>
	static Dictionary<string, int> gy = new Dictionary<string, int> {
		{"rTf" , 9},
		{"r25" , 8},
        {"r50" , 7},
        {"r75" , 6},
        {"rFGInt" , 5},
        {"rFGTd" , 4},
        {"rFGFD" , 3},
        {"rTd" , 2},
		{"rFD" , 1} 
	};
	#endregion
	

	/// <summary>
	/// Reads the int view id held by ViewController and returns it as a GamePlayState only if the
	/// enum defines that value; any other id yields NONE. The setter stores the enum as its int
	/// value.
	/// </summary>
	GamePlayState pCurrViewState {
		get {
			if(Enum.IsDefined(typeof(GamePlayState) , ViewController.pInstance.CurrView))
				return (GamePlayState) ViewController.pInstance.CurrView;
			
			return GamePlayState.NONE;
		}
		set {
			ViewController.pInstance.CurrView = (int) value;
		}
	}
	
	/// <summary>
	/// Every listed state falls through to a break with no action, so any view id, listed or not,
	/// returns true.
	/// </summary>
	public override bool UpdateView (int mViewID)
	{
		switch((GamePlayState) mViewID)
		{
		case GamePlayState.TEAM_PICKS://TP
			break;
		case GamePlayState.PLAYER_PICKS://PP
			break;
		case GamePlayState.PROP_PICKS://PP
		case GamePlayState.AVAILABLE_PROP_PICKS://
		case GamePlayState.ACTIVE_PROP_PICKS://
			break;
		case GamePlayState.PLAY_RECAP://PR
			break;
		case GamePlayState.PICK_HISTORY://PH
			break;
		case GamePlayState.ADD_CHIPS://AC
			break;
		case GamePlayState.PLAYER_RANK://RL
			break;
		case GamePlayState.GAME_SWITCH://GS
			break;
		case GamePlayState.SELECT_PLAY_MODE://PM
			break;
		case GamePlayState.SELECT_FANTASY_GAME://SP
			break;
		case GamePlayState.LONG_SHOT_POPUP_PICKS:
			break;
		case GamePlayState.KICKOFF_RETURN_PICKS_SUBMIT:
			break;
		case GamePlayState.KICKOFF_RETURN_PICKS_TRACK:
			break;
		case GamePlayState.PUNT_RETURN_PICKS_SUBMIT:
			break;
		case GamePlayState.PUNT_RETURN_PICKS_TRACK:
			break;
		case GamePlayState.MARKETING:
			break;
		case GamePlayState.GAME_RESULT:
			break;
		case GamePlayState.GAME_INFO_POPUP:
			break;
		case GamePlayState.INVITE_FRIENDS:
			break;
		case GamePlayState.SUBMIT_BET_TEAM://submit pick
			break;
		case GamePlayState.SUBMIT_BET_PLAYER://submit pick
			break;
		};
		return true;
	}
	
    #region Setting ups

    #region CORE MONOBEHAVIOUR

	/// <summary>
	/// Registers this object as the scene manager and sets the view state before Init subscribes to
	/// responses, so anything that looks up the current scene during Init already finds this one.
	/// </summary>
	void Awake() {
		ViewController.pInstance.mSceneManager = this;
		pCurrViewState = GamePlayState.NFL_GAME;
		Init ();
	}

	/// <summary>
	/// Resets gamePlayInfo to a new object with IsPro set and no ball possession, so state from an
	/// earlier game cannot leak into this one.
	/// </summary>
	void Init() {
		gamePlayInfo = new AbstractGamePlay.GamePlayInfo ();
		gamePlayInfo.IsPro = true;
		gamePlayInfo.BallPossession = string.Empty;

		PlayRingAnimation (false);

		// From here on, server responses are delivered to this object.
		SFSManager.RequestHandler.SetResponseListner (this);
		nflScoreBoard = JalvabexUtils.GoWithTag ("NFLScoreBoardGo");
		commonScreenElementGo = JalvabexUtils.GoWithTag ("NFLGameCommonElements");
		
		// The drive-picks button starts disabled, while the repeat-picks state is decided by
		// EnableOrDisableRepeatPicks.
		EnableOrDisableRepeatPicks();
		drivePicksBtn.isEnabled = false;

		OnBoardViewController.ShowOnBoard(GameState.NFLGamePlay, (int)NFLGPUIMessageButtons.On_BoardaingTeamPicksSwipePopUp);
	}

	/// <summary>
	/// Subscribes to pagination first, then processes any join data SFSManager already holds, so
	/// the screen is filled without waiting for a new response.
	/// </summary>
	void Start () {
		_ActiveProPickPgnComp.PaginationAccessnextItems += OnScrollViewReachedEnd_ActiveProps;

		if (SFSManager.GamePlayData != null) {
			PlayFieldResponse gameInfo = SFSManager.GamePlayData as PlayFieldResponse;
			GameJoinResponseHandler(gameInfo);

			if (gameInfo.GameInfo != null)
			{
				_GameInfo = gameInfo.GameInfo;
			}
		}

		// The AGID key is a one-shot flag: it is deleted and saved before the add-chips screen
		// opens, so it triggers only once.
		if (PlayerPrefs.HasKey("AGID")) {
			PlayerPrefs.DeleteKey("AGID");
			PlayerPrefs.Save();
			OnClickAddChips();
		}

		// Parses a JSON array of league names and locks the screen when any entry equals the
		// league saved under MP_SPORTSNAME; for example, entries ["A","B"] with current league "B"
		// set isScreenLock to true.
		var lockedSportes = JSONNode.Parse(UserProperty.UnlocakedScreenLeagues);
		UserProperty.CurrentLeagueName = PlayerPrefs.GetString ("MP_SPORTSNAME");

		if (lockedSportes != null && lockedSportes.AsArray.Count > 0) {
			foreach(JSONNode lockedLeagueName in lockedSportes.AsArray){
				if(lockedLeagueName.Value.Equals(UserProperty.CurrentLeagueName)){
					isScreenLock = true;
				}
			}
		}

		JalvabexUtils.Log("league status...." + isScreenLock);
		
		// Set last, after join data and league lock have been handled.
		mIsLevelProcessed = true;
	}

	/// <summary>
	/// Does nothing when the page info reports no next page (Np of 0) or while a status dialog is
	/// showing. It requests 10 more items for page Np only if the table already has items and
	/// UserGameId parses as an int; for example, a UserGameId of "abc" sends no request.
	/// </summary>
	void OnScrollViewReachedEnd_ActiveProps () {
		if(_ActiveProPickPgnComp.pageInfo.Np == 0 || StatusDialog.pIsActive)
			return;
		
		List<Transform> items = _ActiveProps.GetChildList();
		
		if(items != null && items.Count > 0) {			
			int id = 0;
			if (int.TryParse(gamePlayInfo.UserGameId, out id))
				GetActivePicks(id, _ActiveProPickPgnComp.pageInfo.Np, 10);
		}
	}
	
	/// <summary>
	/// Acts only when a game id is already set, so the first join skips it. It disables each
	/// repeat-pick set, withdraws betting and stops the ring animation if betting was allowed,
	/// closes popups, and shows the pick lock.
	/// </summary>
	protected override void ResetGameState()
	{
		if (gamePlayInfo.UserGameId != null)
		{
			RemoveAllCoinAnimation();
			
			if(gamePlayInfo.RepeatQuickPicks != null)
				gamePlayInfo.RepeatQuickPicks.IsEnabled = false;
				
			if(gamePlayInfo.RepeatTeamPicks != null)
				gamePlayInfo.RepeatTeamPicks.IsEnabled = false;
				
			if(gamePlayInfo.RepeatPlayerPicks != null)
				gamePlayInfo.RepeatPlayerPicks.IsEnabled = false;
				
			if(gamePlayInfo.RepeatPlayerPicksOffense != null)
				gamePlayInfo.RepeatPlayerPicksOffense.IsEnabled = false;
				
			if(gamePlayInfo.RepeatPlayerPicksDefense != null)
                gamePlayInfo.RepeatPlayerPicksDefense.IsEnabled = false;

            if(gamePlayInfo.IsBetAllowed)
            {
                gamePlayInfo.IsBetAllowed = false;
                PlayRingAnimation(false);
            }

            CloseAllPopups();

            DisplayPickLock(true);
            return;
		}
	}
	
	/// <summary>
	/// Applies a join or play-field response in order: reset the old state, copy the game details,
	/// fill header and footer, then set the countdown or lock and any resumed pick.
	/// </summary>
	protected override void GameJoinResponseHandler(PlayFieldResponse pfRes)
	{
        if (pfRes != null)
        {
            // Runs before UserGameId is overwritten below, so ResetGameState still sees the
            // previous game's id and clears its state.
            ResetGameState();
			PlayRingAnimation(false);
            
            // Closes an open submit screen so a pick started under the old state cannot be sent
            // after the refresh.
            if(submitBet.activeSelf || quickPicksSubmitBet.activeSelf)
                OnClickCloseSubmitBetScreen();

            gamePlayInfo.GameStartDet = pfRes.GameStartDet;
            gamePlayInfo.InitialChips = pfRes.InitialChips;
            gamePlayInfo.PicksLeft = pfRes.Pl;

            DisableAddChips();
            gamePlayInfo.RebuyCount = pfRes.Acc;
            gamePlayInfo.UserGamePlayType = pfRes.UserGamePlayType;
            gamePlayInfo.IsPendingPicksAvailable = pfRes.isOnDeck;
            
            FillGamePlayInfo(pfRes);

            // Appends the two fallback values to the list's current contents when the response has
            // no list.
            if(pfRes.SivList != null && pfRes.SivList.Count > 0)
				sivList = pfRes.SivList;
			else
			{
				sivList.Add(P25K);
				sivList.Add(P50K);
			}

            // Passes the profile image URL to every LazyLoader under the tagged header object,
            // inactive children included, because of the true argument.
            if(pfRes.ImgUrl!=null && pfRes.ImgUrl.Length > 0)
			{
				GameObject scoreBoard = JalvabexUtils.GoWithTag("HeaderCPProfilePic");
				if(scoreBoard != null){
					LazyLoader[] lazyLoader = scoreBoard.GetComponentsInChildren<LazyLoader>(true);
					for(int i=0 ; i < lazyLoader.Length; i++)
						lazyLoader[i].SetData(this, pfRes.ImgUrl, null, null);
				}
			}
			
			// Set before the header and footer are filled.
			gamePlayInfo.UserGameId = pfRes.UserGameId;

			FillGameScreenHeader(pfRes);
			FillGameScreenFooter(pfRes.Pe);
			
			if(pfRes.UserGamePlayType != null)
				gamePlayInfo.UserGamePlayType = pfRes.UserGamePlayType;
			
			// Before kickoff, UTCStartDate holds milliseconds as text; long.Parse throws on text
			// that is not a number. A start time still in the future starts the countdown, and a
			// "GSTR" notification key marks the game as started, which also opens prop picks. A
			// start time already past shows the locked header.
			if(!pfRes.IsGameRunning){
                gamePlayInfo.UTCGameStartTime = pfRes.UTCStartDate;
				if (pfRes.UTCStartDate!=null && pfRes.UTCStartDate.Length>0)
				{
					long dateTimeInMillis = long.Parse(pfRes.UTCStartDate);
					
					if (JalvabexUtils.ConvertUTCToLocalTime(dateTimeInMillis).Subtract(DateTime.Now).TotalSeconds > 0)
					{						
						bool isGameStart = false;
						if (pfRes.Notif != null && pfRes.Notif.Key != null && pfRes.Notif.Key.Equals("GSTR"))
						{
							isGameStart = true;
						}

						GameEventCountDown cntObj = new GameEventCountDown (0, GameStartCountDownExpired);
						cntObj.eventRecvTimeInMilliSec = dateTimeInMillis;
						cntObj.isGameStart = isGameStart;
						
						StartGameStartCountDown(cntObj);
						if(isGameStart)
							AllowToBetPropPicks();
					}
					else
					{
						ShowGameHeaderNotification(HeaderNotificationType.NoPicks, string.Empty, string.Empty, null ,-1, true);
					}
				}
			}else{
                // Game in progress: picks are locked when start details are missing, Period is
                // negative, or CurrentPeriod has reached Period; for example, Period 4 with
                // CurrentPeriod 4 locks, while CurrentPeriod 2 does not lock here.
                gamePlayInfo.IsGameStart = true;

				if(gamePlayInfo.GameStartDet == null || gamePlayInfo.GameStartDet.Period < 0 || gamePlayInfo.GameStartDet.CurrentPeriod >= gamePlayInfo.GameStartDet.Period)
					DisplayPickLock(true);
				
				ShowGameHeaderNotification(HeaderNotificationType.NoPicks, string.Empty, string.Empty, null, -1, true);
				AllowToBetPropPicks();
			}
			
			// In SOC mode every pick screen is flagged for update and the view switches to quick
			// picks.
			if (Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.SOC)
			{
				gamePlayInfo.IsUpdateQP = true;
				gamePlayInfo.IsUpdateT = true;
				gamePlayInfo.IsUpdateP = true;
				gamePlayInfo.IsUpdatePP = true;
				if (gamePlayInfo.IsPro)
                    ChangeScreen(AbstractGamePlay.GameScreen.QuickPicks);
				else
					ChangeScreen(AbstractGamePlay.GameScreen.QuickPicks);
			}
			
			// Resumes an open pick only when Pref is non-empty and Timer is positive; the
			// countdown and header are cleared first so they do not cover the betting state
			// AllowToBet sets.
			if (pfRes.ResumeGameDet != null && pfRes.ResumeGameDet.Pref!=null && pfRes.ResumeGameDet.Pref.Length>0 && pfRes.ResumeGameDet.Timer > 0)
			{
				gamePlayInfo.Pref = pfRes.ResumeGameDet.Pref;
				gamePlayInfo.RegularPicksCounter = pfRes.ResumeGameDet.Timer;
				StopGameStartCountDown();
				HideGameHederNotification();
				AllowToBet();
			}
		}
		
		// Runs even for a null response, using whatever IsPendingPicksAvailable already holds.
		if(!gamePlayInfo.IsPendingPicksAvailable)
			ClearPendingPicks();
		
		getPendingPicksList();
	}

    /// <summary>
    /// Countdown expiry callback; it shows the locked header with its hint.
    /// </summary>
    void GameStartCountDownExpired(object obj)
    {
        ShowGameHeaderNotification(HeaderNotificationType.NoPicks, string.Empty, string.Empty, null, -1, true);
    }

	/// <summary>
	/// Can be called more than once safely: the flag and ring animation change only on the first
	/// call.
	/// </summary>
	void AllowToBetPropPicks() {
		if (!gamePlayInfo.IsPropPicksAllowed)
		{
			//MAKE YOUR PICKS
			gamePlayInfo.IsPropPicksAllowed = true;
			PlayPropPicksRingAnimation(gamePlayInfo.IsPropPicksAllowed);
		}
	}
	
	/// <summary>
	/// The three header panels are exclusive: each case hides the other two and fills its own. An
	/// empty title falls back to a localized default. The brief changes only when isShowHint is
	/// set, and in Notif and NoPicks the default brief is applied only in SOC mode, so otherwise
	/// the previous brief text stays.
	/// </summary>
	public override void ShowGameHeaderNotification(HeaderNotificationType type, string title, string brief = null, string audioKey = null ,  int showDuration=0, bool isShowHint = false)
	{
		switch (type) {
		case HeaderNotificationType.Notif :
			{
				makePicksComponents.parentGo.SetActive(false);
				noMorePicksComponents.parentGo.SetActive(false);
				if (headerNotificationComponents != null)
				{
					if (headerNotificationComponents.parentGo != null)
					{
						if(headerNotificationComponents.title != null) {
							if (title!=null && title.Length>0)
							{
								headerNotificationComponents.title.text = title;
							}
							else
							{
								headerNotificationComponents.title.text = Localization.Get("GAMEPLAY_HEADER_PLAY_IN_PROGRESS");
							}			
						}	
						
						headerNotificationComponents.parentGo.SetActive(true);
					}
				
					if (isShowHint)
					{
						if (brief != null && brief.Length > 0)
						{
							headerNotificationComponents.brief.text = brief;		
						}
						else
						{
							if (Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.SOC)
							{
								headerNotificationComponents.brief.text = Localization.Get("GAMEPLAY_HEADER_HINT_CANT_PICK");
							}
						}
					}
				}
			}
			break;
		case HeaderNotificationType.MakePicks :
			{
				headerNotificationComponents.parentGo.SetActive(false);
				noMorePicksComponents.parentGo.SetActive(false);
				if (makePicksComponents != null)
				{
					if (makePicksComponents.parentGo != null)
					{
						if (title!=null && title.Length>0)
						{
							makePicksComponents.title.text = title;
						}
						else
						{
							makePicksComponents.title.text = Localization.Get("GAMEPLAY_HEADER_MAKE_YOUR_PICKS");
						}
						
						makePicksComponents.parentGo.SetActive(true);
					}
				
					if (isShowHint)
					{
						if (brief != null && brief.Length > 0)
						{
							makePicksComponents.brief.text = brief;	
						}
						else
						{
							 makePicksComponents.brief.text = Localization.Get("NFL_GAME_PLAY_PICK_OPEN");
						}
							
					}
				}
			}
			break;
		case HeaderNotificationType.NoPicks :
			{
				headerNotificationComponents.parentGo.SetActive(false);
				makePicksComponents.parentGo.SetActive(false);
				if (noMorePicksComponents != null)
				{
					// When the game has periods left (Period greater than 0 and CurrentPeriod
					// below it), the server's header and message, upper-cased, replace the passed
					// title and brief and force the hint on; for example, Period 4 with
					// CurrentPeriod 1 uses Hdr and Msg.
					if(gamePlayInfo.GameStartDet != null && gamePlayInfo.GameStartDet.Period > 0 && gamePlayInfo.GameStartDet.CurrentPeriod < gamePlayInfo.GameStartDet.Period){
						title = gamePlayInfo.GameStartDet.Hdr.ToUpper();
						isShowHint = true;
						brief = gamePlayInfo.GameStartDet.Msg.ToUpper();
					}
						
					if (noMorePicksComponents.parentGo != null)
					{
						if (title!=null && title.Length>0)
						{
							noMorePicksComponents.title.text = title;
						}
						else
						{
							noMorePicksComponents.title.text = Localization.Get("NFL_GAME_PLAY_HEADER_TITLE_PICKS_LOCKED");
						}
						
						noMorePicksComponents.parentGo.SetActive(true);
					}
				
					if (isShowHint)
					{
						if (brief != null && brief.Length > 0)
						{
							noMorePicksComponents.brief.text = brief;	
						}
						else
						{
							if (Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.SOC)
							{
								noMorePicksComponents.brief.text = Localization.Get("NFL_GAME_PLAY_HEADER_HINT_PICKS_LOCKED");
							}
						}
					}
				}
			}
			break;
		}

		
	}
	
	/// <summary>
	/// Coroutine: shows the make-your-picks status text, then shows the clock one second later.
	/// </summary>
	public override IEnumerator ShowMakeYouPicks()
	{
		gameClockStatusGo.GetComponent<UILabel>().text = Localization.Get("GAMEPLAY_HEADER_MAKE_YOUR_PICKS");
		gameClockStatusGo.SetActive(true);
		
		yield return new WaitForSeconds(1);
		
		gameClockGo.SetActive(true);
		
		yield return null;
	}
	
	/// <summary>
	/// Hides the header notification and clears its texts, and hides the no-more-picks panel; the
	/// make-picks panel is left unchanged.
	/// </summary>
	void HideGameHederNotification() {
		if (headerNotificationComponents != null && headerNotificationComponents.parentGo != null)
        {
            headerNotificationComponents.parentGo.SetActive(false);
            if(headerNotificationComponents.brief != null)
                headerNotificationComponents.brief.text = string.Empty;
            if(headerNotificationComponents.title != null)
                headerNotificationComponents.title.text = string.Empty;
        }
		
		if (noMorePicksComponents != null && noMorePicksComponents.parentGo != null)
			noMorePicksComponents.parentGo.SetActive(false);
	}
	/// <summary>
	/// Needs a current game id. It sends the session token saved under SESID with that id. In local
	/// test mode the simulator answers and no status dialog is shown; otherwise GameInfoLisener
	/// hides the dialog for every response status.
	/// </summary>
	public void OnclickGameInfo() {
		if (gamePlayInfo == null || gamePlayInfo.UserGameId == null)
			return;
		PlayFieldRequest pfReq = new PlayFieldRequest();
		pfReq.garsaVikToken = PlayerPrefs.GetString("SESID");
		pfReq.userGameId = gamePlayInfo.UserGameId;
		if (!Constants.isTestLocal)
		{
			StatusDialog.Show();
			SendPlayFieldRequest.GetGameInfo(pfReq, GameInfoLisener);
		}
		else
		{
			TestSimulatorScript.Instance.GetGameInfo(GameInfoLisener);
		}
	}

	/// <summary>
	/// On success, updates Csc and PotSize on the cached game info from the response JSON. It
	/// creates the info popup only if none exists, picking the fantasy prefab in FAN mode, so an
	/// already open popup keeps its earlier data. Failures show the server alert if one is
	/// attached.
	/// </summary>
	void GameInfoLisener(HTTPResponse response) {
		switch (response.responseStatus)
		{
		case ResponseStatus.Success :
			{
				if (_GameInfoPreFab !=null && _GameInfo != null && response.responseData != null)
				{
					JSONNode potSize = JSONNode.Parse(response.responseData);
					if(potSize["csc"] != null)
						_GameInfo.Csc = potSize["csc"].AsInt;
					if (potSize ["potSize"] != null)
						_GameInfo.PotSize = potSize ["potSize"].AsDouble;

					if(_ActiveGameInfo == null)
					{
						if (Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.FAN)
						_ActiveGameInfo = NGUITools.AddChild(rootGO, _GameinfoFantasy);
						else
						{
							_ActiveGameInfo = NGUITools.AddChild(rootGO, _GameInfoPreFab);
						}
						_ActiveGameInfo.GetComponent<AssetFilling_GameInformation>().FillData(_GameInfo);
					} 
					
				}
			}
			break;
		case ResponseStatus.Fail :
		case ResponseStatus.ServerError :
			if (response.alertinfo != null)
			{
				AlertDialog.Instance.Create(response.alertinfo);
			}
			break;
		
		default:
			JalvabexUtils.Log("failed"+response.httpErrorText);
			break;
		}
		// Runs after every branch so the dialog from OnclickGameInfo never stays open.
		StatusDialog.Hide();
		
	}

    public void OnclickQuickPicks()
    {
        ChangeScreen(GameScreen.QuickPicks);
    }

    /// <summary>
    /// Left navigators call swipeScreen(true) and right ones call swipeScreen(false), the same as a
    /// rightward and a leftward finger swipe in Update.
    /// </summary>
    public void GameScreenRightNavigatorClicked()
    {
        swipeScreen(false);
    }

    public void GameScreenLeftNavigatorClicked()
    {
        swipeScreen(true);
    }

	public void PropPickLeftNavigatorClicked() {
        swipeScreen(true);
    }
	public void QuickPicksRightNavigatorClicked() {
        swipeScreen(false);
    }
	public void QuickPicksLeftNavigatorClicked() {
        swipeScreen(true);
    }
    public void PlayerPickRightNavigatorClicked()
    {
        swipeScreen(false);
    }
	public void PlayerPickLeftNavigatorClicked(){
		swipeScreen(true);
	}
	public void TeamPickRightNavigatorClicked(){
		swipeScreen(false);
	}

    #endregion

    #endregion

    #region Navigation

	/// <summary>
	/// Runs only while swiping is enabled: it moves a card slide that is in progress, then checks
	/// ended touches for a new swipe.
	/// </summary>
	void Update () {

        if (isSwipeEnabled) {
		// MOVE TO RIGHT SWIPE
	        if (moveright) {
	        	
	            // Both cards move in world space at 3 units per second toward their targets. The
	            // slide ends once the incoming card's local x is within 40 of its target; the card
	            // is then snapped to local zero, the outgoing one is hidden, and the active view
	            // is reapplied.
	            float speed = 3.0f;
	            Vector3 pos1 = moveobject.transform.position;
	            Vector3 dir = targetPosition - (pos1);
	            dir.Normalize();
	            moveobject.transform.Translate(dir.x * speed * Time.deltaTime, dir.y * speed * Time.deltaTime, dir.z * speed * Time.deltaTime, Space.World);
	            
	            Vector3 pos = moveobject0.transform.position;
	            Vector3 dir0 = targetPosition0 - (pos);
	            dir0.Normalize();
	            moveobject0.transform.Translate(dir0.x * speed * Time.deltaTime, dir0.y * speed * Time.deltaTime, dir0.z * speed * Time.deltaTime, Space.World);
	            
	            if (moveobject0.transform.localPosition.x >= targetPosition0.x-40) {
	            	
	                moveobject0.transform.localPosition = new Vector3(0, 0, 0);
	                moveobject.SetActive(false);
	                
	                ChangeScreen(GetActiveView());
	                moveright = false;
	            }
	            
	            
	        }
	        
	        // MOVE TO LEFT SWIPE
	        else if (moveleft) {
	            // Direction is position minus target and speed is -3, so the two signs cancel and
	            // both cards still move toward their targets at 3 units per second; the slide ends
	            // when local x comes within 40 above the target.
	            float speed = -3.0f;
	            Vector3 pos1 = moveobject.transform.position;
	            Vector3 dir = pos1 - (targetPosition);
	            dir.Normalize();
	            moveobject.transform.Translate(dir.x * speed * Time.deltaTime, dir.y * speed * Time.deltaTime, dir.z * speed * Time.deltaTime, Space.World);
	            
	            Vector3 pos = moveobject0.transform.position;
	            Vector3 dir0 = pos - (targetPosition0);
	            dir0.Normalize();
	            moveobject0.transform.Translate(dir0.x * speed * Time.deltaTime, dir0.y * speed * Time.deltaTime, dir0.z * speed * Time.deltaTime, Space.World);
	            
	            if (moveobject0.transform.localPosition.x <= targetPosition0.x+40) {
					moveobject0.transform.localPosition = new Vector3(0, 0, 0);
					moveobject.SetActive(false);
					
					ChangeScreen(GetActiveView());
					moveleft = false;
	            }
	            
	            
	        }
		
			// Began records the start point, Canceled voids the swipe, Ended is evaluated, and
			// Moved or Stationary touches are skipped. The dominant axis decides the swipe, and
			// only horizontal swipes act; for example, a start at (100,200) and an end at (30,210)
			// gives dx -70 and dy 10, a length of about 70.7, and leads to swipeScreen(false).
			if (Input.touchCount > 0)
			{
				foreach (Touch touch in Input.touches)
				{
					
					switch (touch.phase)
					{
					case TouchPhase.Began:
						
						isSwipe = true;
						fingerStartPos = touch.position;
						
						continue;
						
					case TouchPhase.Canceled:
						
						isSwipe = false;
						continue;
						
					case TouchPhase.Ended:
						break;
					default:
						continue;
					}
					
					
					float gesureLength = (touch.position - fingerStartPos).magnitude;
					if (isSwipe &&
					    gesureLength > minSwipeDist) {
						
						Vector2 direction = touch.position - fingerStartPos;
						Vector2 swipeType = Vector2.zero;
						
						if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y)) {
							swipeType = Vector2.right * Mathf.Sign(direction.x);
						}
						else {
							swipeType = Vector2.up * Mathf.Sign(direction.y);
						}
						
						//CARD SWIPE HANDLER
						if (swipeType.x > 0f) {
							swipeScreen(true);
						} else if (swipeType.x < 0f) {
							swipeScreen(false);
						}
					}
				}
			}
        }
		
	}
	
	#endregion Navigation
}
