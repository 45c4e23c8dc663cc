/*
 * Drives a game-history screen that lets the user pick a play mode, browse paged lists of their
 * own games or of featured games, and open either a game's result or a featured game's resolved
 * side bets. The current view is stored as an int on the shared ViewController and read back as
 * GameHistoryState, and UpdateView swaps panels for each state. Each list is fetched by an HTTP
 * request whose listener feeds rows into a PaginationManager and stores the server's page info.
 * Scrolling to a list's end asks for the next page. gameHistoryInfo carries the chosen play type
 * and the open event id between these calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GarsaVik.Asset;
using GarsaVik.GameData;
using GarsaVik.GamePlay;
using GarsaVik.HTTPService;
using GarsaVik.Notifications;
using GarsaVik.SceneManager.New;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Views are stored as plain ints in ViewController.CurrView. When read back through pCurrentView,
/// ints 11 to 14 have no member here and come back as NONE. INVALID (15) is defined, so it is
/// returned as itself.
/// </summary>
public enum GameHistoryState {
	NONE = 0,
	SELECT_PLAYMODE = 1,
	SOCIAL_USER_GAME = 2,
	SOCIAL_FEATURE_GAME = 3,
	FANTASY_USER_GAME = 4,
	FANTASY_FEATURE_GAME = 5,
	RESOLVE_SIDE_BETS = 6,
	SOCIAL_GAME_RESULT = 7,
	FANTASY_GAME_RESULT = 8,
	PICK_HISTORY = 9,
	RESOLVED_PROP_PICKS = 10,
	INVALID = 15,
}

/// <summary>
/// The inspector fields hold the panel roots, grids and prefabs for each view, plus one
/// PaginationManager per paged list.
/// </summary>
public class NFLGameHistory : GarsaVik.SceneManager.New.SceneManager {

	public GameObject playModeGo;
	public GameObject userGamesAndFeaturedGamesParGo;
	public GameObject userGamesGo;
	public UILabel userGamePlayTypeLabel;
	public UITable userGamesUIGrid;
	public GameObject userGamesItemPrefab;

	public GameObject featuredGamesGo;
	public UITable sidebetFeatureGameUIGrid;
	public GameObject sideBetItemPrefab;

	public GameObject resolvedSideBetGo;
	public UITable resolvedSideBetUIGrid;
	public GameObject resolvedSidebetItemPrefab;

	public GameObject gameResultGo;

	// play mode
	public UIButton drivePicksModeBtn;
	public UIButton playByPlayModeBtn;

	public UIButton userGamesBtn;
	public UIButton sideBetFeaturedGameBtn;

	/// <summary>
	/// Created in Init, which Awake runs before OnClickPlayMode. Every method that reads it relies
	/// on that order.
	/// </summary>
	private GameHistoryViewInfo gameHistoryInfo;

	public TeamHeaderItem resolvedSideBetTeamHeader;
	public TeamHeaderItem gameResultTeamHeader;


	public PaginationManager _NFLGameHistoryPagination_UserGames;
	public PaginationManager _NFLGameHistoryPagination_SideBets;
	public PaginationManager _NFLGameHistoryPagination_ResolvedSideBets;

	public GameHistoryState pCurrentView {
		get {
			// The cast target is checked with IsDefined so that undefined ints fall back to NONE
			// instead of becoming unnamed enum values.
			if (System.Enum.IsDefined(typeof(GameHistoryState), (int)ViewController.pInstance.CurrView)) {
				return (GameHistoryState)ViewController.pInstance.CurrView;
			}
			return GameHistoryState.NONE;
		}
		set {
			ViewController.pInstance.CurrView = (int)value;
		}
	}

	public override bool UpdateView(int mViewID) {

		// An int with no matching member still gets a name, but only its digits, because an enum's
		// ToString returns the number when nothing matches.
		ViewController.pInstance.CurrViewName = ( (GameHistoryState)mViewID ).ToString();

		switch ((GameHistoryState)mViewID) {
			case GameHistoryState.SELECT_PLAYMODE:
				// Leaving the lists for the play-mode panel clears both user-game and
				// featured-game rows. Re-entering then starts again from page 1 instead of adding
				// to stale rows.
				if (userGamesAndFeaturedGamesParGo.activeSelf) {
					DeInitUserGamesList();
					DeInitSidebetFeaturedGamesList();
					userGamesAndFeaturedGamesParGo.SetActive(false);
				}
				playModeGo.SetActive(true);
				return true;
			case GameHistoryState.SOCIAL_USER_GAME:
			case GameHistoryState.SOCIAL_FEATURE_GAME:
				// Which panel is showing tells where the user came from. Returning from a result
				// or from resolved side bets keeps the loaded list as it was. Only arriving from
				// play mode triggers a fresh fetch. If none of these panels is active, nothing
				// changes.
				if (gameResultGo.activeSelf) {
					gameResultGo.GetComponent<GameResultsHandler>().DeInit();
					gameResultGo.SetActive(false);
					userGamesAndFeaturedGamesParGo.SetActive(true);
				}
				else if (playModeGo.activeSelf) {
					playModeGo.SetActive(false);
					userGamesAndFeaturedGamesParGo.SetActive(true);
					ShowUserGamesOrSidebetFeaturedGames();
				}
				else if (resolvedSideBetGo.activeSelf) {
					// The stored event id is dropped so that scroll-end paging of resolved side
					// bets cannot reuse the event that was just closed.
					gameHistoryInfo.SideBetEventID = null;
					DeInitResolvedSidebetList();
					resolvedSideBetGo.SetActive(false);
					userGamesAndFeaturedGamesParGo.SetActive(true);
				}
				return true;
			case GameHistoryState.FANTASY_USER_GAME:
				return true;
			case GameHistoryState.FANTASY_FEATURE_GAME:
				return true;
			case GameHistoryState.RESOLVE_SIDE_BETS:
				userGamesAndFeaturedGamesParGo.SetActive(false);
				resolvedSideBetGo.SetActive(true);
				return true;
			case GameHistoryState.SOCIAL_GAME_RESULT:
				userGamesAndFeaturedGamesParGo.SetActive(false);
				gameResultGo.SetActive(true);
				return true;
			case GameHistoryState.FANTASY_GAME_RESULT:
				return true;
			case GameHistoryState.PICK_HISTORY:
				return true;
			case GameHistoryState.RESOLVED_PROP_PICKS:
				return true;
			// NONE, INVALID and ints outside the enum are not handled and report false.
			default:
				return false;
		}

	}

	void Awake() {
		ViewController.pInstance.mSceneManager = this;
		// OnClickPlayMode runs straight after this. Because play mode was already marked active,
		// the social list view opens with play-by-play as the default type.
		pCurrentView = GameHistoryState.SELECT_PLAYMODE;
		Init();

		OnClickPlayMode("PLAYBYPLAY");
	}

	public override void StartState() {
		// Each pagination manager raises PaginationAccessnextItems when its scroll view reaches
		// the end. These handlers turn that event into a request for the next page.
		_NFLGameHistoryPagination_UserGames.PaginationAccessnextItems += OnScrillViewReachEnd_UserGames;
		_NFLGameHistoryPagination_SideBets.PaginationAccessnextItems += OnScrillViewReachEnd_SideBets;
		_NFLGameHistoryPagination_ResolvedSideBets.PaginationAccessnextItems += OnScrillViewReachEnd_ResolvedSideBets;
	}

	/**
	* Initialization of all objects.
	*/
	private void Init() {
		// Only the view-state holder is used by later code. The delegates built below are never
		// attached to the buttons.
		gameHistoryInfo = new GameHistoryViewInfo();
		if (userGamesBtn != null) {
			EventDelegate tmp = new EventDelegate(this, "OnUserGamesOrFeaturedGamesChanged");
		}
		if (sideBetFeaturedGameBtn != null) {
			EventDelegate tmp = new EventDelegate(this, "OnUserGamesOrFeaturedGamesChanged");
		}
	}

	/**
	* To Show the Play modes
	*/
	private void ShowSelectPlayMode() {
		if (playModeGo != null) {
			if (drivePicksModeBtn != null) {
				// The string parameter is fixed at attach time, so each button calls
				// OnClickPlayMode with its own mode.
				EventDelegate tmp = new EventDelegate(this, "OnClickPlayMode");
				tmp.parameters[ 0 ].value = "DRIVEPICKS";
				tmp.AttachTo(drivePicksModeBtn.onClick);
			}
			if (playByPlayModeBtn != null) {
				EventDelegate tmp = new EventDelegate(this, "OnClickPlayMode");
				tmp.parameters[ 0 ].value = "PLAYBYPLAY";
				tmp.AttachTo(playByPlayModeBtn.onClick);
			}
			pCurrentView = GameHistoryState.SELECT_PLAYMODE;
		}
	}


	/**
	* This method will be called on clicking of a play mode button and
	* will show social user games or featured games
	*/
	public void OnClickPlayMode(String playMode) {
		if (userGamePlayTypeLabel != null && playMode != null) {
			// Only the exact text DRIVEPICKS selects drive picks. Any other non-null value,
			// lowercase included, falls back to play-by-play.
			if (playMode.Equals("DRIVEPICKS")) {
				userGamePlayTypeLabel.text = Localization.Get("PLAY_MODE_DRIVE_PICKS_ONLY");
				gameHistoryInfo.PuserGamePlaytype = "DRIVEPICKS";
			}
			else {
				userGamePlayTypeLabel.text = Localization.Get("PLAY_MODE_PLAY_BY_PLAY");
				gameHistoryInfo.PuserGamePlaytype = "PLAYBYPLAY";
			}

			string tmp = GetActiveToggle(2);
			// Toggle group 2 picks between the two lists. A toggle tagged Item0, or no active
			// toggle at all, means user games. Any other tag means featured games.
			if (tmp == null || tmp.Equals("Item0")) {
				pCurrentView = GameHistoryState.SOCIAL_USER_GAME;
			}
			else {
				pCurrentView = GameHistoryState.SOCIAL_FEATURE_GAME;
			}
		}
	}

	/**
	* Returns Active UIToggle which is associated with respective group.
	*/
	private string GetActiveToggle(int group) {
		String retVal = null;
		UIToggle tmpToggle = UIToggle.GetActiveToggle(group);
		// A toggle counts only if it is on and has a tag. Otherwise the method returns null, and
		// callers read null as the user-games choice.
		if (tmpToggle != null && tmpToggle.value && tmpToggle.tag != null) {
			retVal = tmpToggle.tag;
		}
		return retVal;
	}

	/**
	 * Called when the User Games or Featured Games toggle state changes;
	 * depending upon the toggle state we show the appropriate view.
	 */
	private void OnUserGamesOrFeaturedGamesChanged() {
		// A toggle group reports both the toggle switching off and the one switching on. Acting
		// only on the one that is now on keeps this to a single fetch per change.
		if (UIToggle.current == null || !UIToggle.current.value) {
			return;
		}
		ShowUserGamesOrSidebetFeaturedGames();
	}

	/**
	* This API call will show us appropriate screen i.e. User Games screen or Sidebet screen depending on user's preference.
	*/
	private void ShowUserGamesOrSidebetFeaturedGames() {
		UIToggle tmpToggle = UIToggle.GetActiveToggle(2);
		if (tmpToggle != null && tmpToggle.value && tmpToggle.tag != null) {
			// The status dialog stays up until the matching listener hides it. The scroll-end
			// handlers also read it as a sign that a request is still in flight.
			StatusDialog.Show();
			if (tmpToggle.tag.Equals("Item0")) {
				pCurrentView = GameHistoryState.SOCIAL_USER_GAME;

				GetUserGames(1, 10, gameHistoryInfo.PuserGamePlaytype);
			}
			else {
				pCurrentView = GameHistoryState.SOCIAL_FEATURE_GAME;

				GetSidebetFeatureGames(1, 10, gameHistoryInfo.PuserGamePlaytype);
			}
		}
	}

	public void OnScrillViewReachEnd_UserGames() {
		// Np holds the next page number from the last response, and 0 means no more pages. For
		// example, after page 1 returns Np = 2, the next scroll-end asks for page 2. While the
		// status dialog is up, the handler returns, so a page is not requested twice.
		if (_NFLGameHistoryPagination_UserGames.pageInfo.Np == 0 || StatusDialog.pIsActive) {
			return;
		}
		List<Transform> tmp = userGamesUIGrid.GetChildList();
		// An empty grid means nothing has loaded yet, so there is no end to scroll past.
		if (tmp != null && tmp.Count > 0) {
			// Here we expect upto 'N' no. of items and then we are checking if array count is greater than 0 i.e. these many number of items are present then there is possibility that there
			// may be further items present in the list.
			StatusDialog.Show();
			GetUserGames(_NFLGameHistoryPagination_UserGames.pageInfo.Np, 10, gameHistoryInfo.PuserGamePlaytype);
		}
	}

	/**
	* Socoal User games API.
	*/
	private void GetUserGames(int page, int items, string playMode) {
		// A non-positive page sends nothing. That covers an Np of 0 if a caller skips its own
		// check.
		if (page <= 0) {
			return;
		}
		if (items <= 0) {
			// Both platform branches give the same size, so a non-positive item count always
			// becomes 10.
			switch (Application.platform) {
				case RuntimePlatform.IPhonePlayer:
					items = 10;
					break;
				default:
					items = 10;
					break;
			}
		}
		HTTPRequest myRequest = new HTTPRequest();
		JSONNode gameHistoryJSON = JSONNode.Parse("{}");
		// The body carries the session token saved under SESID, the page (cp), the page size (ipp)
		// and the play type (gpt), all as strings.
		gameHistoryJSON.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
		gameHistoryJSON.Add("cp", page.ToString());
		gameHistoryJSON.Add("ipp", items.ToString());
		gameHistoryJSON.Add("gpt", playMode);
		myRequest.jsonData = gameHistoryJSON.ToString();
		myRequest.requestMethod = HTTPRequestMethod.GAME_HISTORY_USER_GAMES_SOCIAL;
		myRequest.responseCB = GetUserGamesListener;
		gameHistoryInfo.PuserGamePlaytype = playMode;
		// With Constants.isTestLocal set, no request is sent and the listener never runs.
		if (false == Constants.isTestLocal) {
			HTTPManager.Instance.PostRequest(myRequest, 50, true);
		}
	}

	private void GetUserGamesListener(HTTPResponse response) {
		mIsLevelProcessed = true;
		switch (response.responseStatus) {
			case ResponseStatus.Success:
				String jsonData = response.responseData;
				GameHistoryDetails tmpGameHistoryDetails = GameHistoryDetails.JSONToGameHistoryDetails(jsonData);
				// If the list is empty, no rows are added and pageInfo keeps the previous Np. Only
				// the alert and the dialog are dealt with.
				if (tmpGameHistoryDetails != null && tmpGameHistoryDetails.GameEventList != null && tmpGameHistoryDetails.GameEventList.Count > 0) {
					foreach (GameEvent gameEvent in tmpGameHistoryDetails.GameEventList) {
						// Events without an id are skipped, together with all of their user games.
						if (gameEvent.EventId == null || gameEvent.EventId.Length <= 0) {
							continue;
						}
						foreach (var userGame in gameEvent.UserGames) {
							// Each user game becomes its own row, paired with the event it belongs
							// to. So an event with three user games adds three rows.
							_NFLGameHistoryPagination_UserGames.AddData(this, gameEvent, userGame);
						}
					}
					// Replacing pageInfo with the response's value sets the Np that the next
					// scroll-end request will use.
					_NFLGameHistoryPagination_UserGames.pageInfo = tmpGameHistoryDetails.PageInfo;
					_NFLGameHistoryPagination_UserGames.StartPagination();
				}
				if (response.alertinfo != null) {
					AlertDialog.Instance.Create(response.alertinfo);
				}
				StatusDialog.Hide();
				break;
			case ResponseStatus.Fail:
			case ResponseStatus.ServerError:
				if (response.alertinfo != null) {
					AlertDialog.Instance.Create(response.alertinfo);
				}
				StatusDialog.Hide();
				break;
		}
	}

	void OnClickPayoutSchedule(UserGame ug, GameObject parentGO) {
		// SendMessage calls GetPayoutSchedule, with the user game as its argument, on the scripts
		// attached to that component's GameObject.
		parentGO.GetComponent<ProjectedPayout>().SendMessage("GetPayoutSchedule", ug);
	}

	/**
	* This method will be called while clicking on User Game List events.
	* We represent the tapped element to be the recently selected
	* element.
	*/
	void OnClickUserGameItem(UserGame ug, GameEvent ge) {
		StatusDialog.Show();
		HTTPRequest myRequest = new HTTPRequest();
		JSONNode gameHistoryJSON = JSONNode.Parse("{}");
		gameHistoryJSON.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
		// The result is looked up by user game id, using the play type currently stored in
		// gameHistoryInfo.
		gameHistoryJSON.Add("userGameId", ug.UserGameId);
		gameHistoryJSON.Add("gpt", gameHistoryInfo.PuserGamePlaytype);
		myRequest.jsonData = gameHistoryJSON.ToString();
		myRequest.requestMethod = HTTPRequestMethod.GAME_HISTORY_GAME_RESULT;
		myRequest.responseCB = GameResultListener;
		List<GameEvent> gameEventList = new List<GameEvent>();
		gameEventList.Add(ge);
		// The team header is filled from the tapped event right away, before the server replies,
		// using a one-item list.
		gameResultTeamHeader.SetData(this, gameEventList);
		if (false == Constants.isTestLocal) {
			HTTPManager.Instance.PostRequest(myRequest, 50, true);
		}
	}

	private void GameResultListener(HTTPResponse response) {
		switch (response.responseStatus) {
			case ResponseStatus.Success:
				String jsonData = response.responseData;
				GameResultDetails tmpGameResultDetails = GameResultDetails.JSONToGameResultDetails(jsonData);
				// The view switches to the result panel only when the response holds at least one
				// result entry. Otherwise the list stays on screen.
				if (tmpGameResultDetails != null && tmpGameResultDetails.Gr != null && tmpGameResultDetails.Gr.Count > 0) {

					pCurrentView = GameHistoryState.SOCIAL_GAME_RESULT;

					// The parsed result is marked as coming from history and tagged with the play
					// type before the AssetParser on the result panel receives it.
					tmpGameResultDetails.IsGameHistory = true;
					tmpGameResultDetails.Gpm = gameHistoryInfo.PuserGamePlaytype;
					gameResultGo.GetComponent<AssetParser>().SetData(this, (object)tmpGameResultDetails);
				}
				if (response.alertinfo != null) {
					AlertDialog.Instance.Create(response.alertinfo);
				}
				StatusDialog.Hide();
				break;
			case ResponseStatus.Fail:
			case ResponseStatus.ServerError:
				if (response.alertinfo != null) {
					AlertDialog.Instance.Create(response.alertinfo);
				}
				StatusDialog.Hide();
				break;
		}
	}


	public void OnScrillViewReachEnd_SideBets() {
		// Same paging rule as the user-games list: stop when Np is 0 or while a request is showing
		// the status dialog.
		if (_NFLGameHistoryPagination_SideBets.pageInfo.Np == 0 || StatusDialog.pIsActive) {
			return;
		}
		List<Transform> tmp = sidebetFeatureGameUIGrid.GetChildList();
		if (tmp != null && tmp.Count > 0) {
			StatusDialog.Show();
			GetSidebetFeatureGames(_NFLGameHistoryPagination_SideBets.pageInfo.Np, 10, gameHistoryInfo.PuserGamePlaytype);
		}
	}

	/**
	* Featured Games/ Sidebet API.
	*/
	private void GetSidebetFeatureGames(int page, int items, string playMode) {
		if (page <= 0) {
			return;
		}
		if (items <= 0) {
			switch (Application.platform) {
				case RuntimePlatform.IPhonePlayer:
					items = 10;
					break;
				default:
					items = 10;
					break;
			}
		}
		HTTPRequest myRequest = new HTTPRequest();
		JSONNode gameHistoryJSON = JSONNode.Parse("{}");
		gameHistoryJSON.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
		gameHistoryJSON.Add("cp", page.ToString());
		gameHistoryJSON.Add("ipp", items.ToString());
		gameHistoryJSON.Add("gpt", playMode);
		myRequest.jsonData = gameHistoryJSON.ToString();
		myRequest.requestMethod = HTTPRequestMethod.GAME_HISTORY_SIDEBET_FEATURED_GAMES_SOCIAL;
		myRequest.responseCB = GetSidebetFeatureGamesListener;
		gameHistoryInfo.PuserGamePlaytype = playMode;
		if (false == Constants.isTestLocal) {
			HTTPManager.Instance.PostRequest(myRequest, 50, true);
		}
	}

	private void GetSidebetFeatureGamesListener(HTTPResponse response) {
		switch (response.responseStatus) {
			case ResponseStatus.Success:
				String jsonData = response.responseData;
				GameEventDetails tmpGameEventDetails = GameEventDetails.JSONToGameEvents(jsonData);

				if (tmpGameEventDetails != null && tmpGameEventDetails.GameEventList != null && tmpGameEventDetails.GameEventList.Count > 0) {
					// Each event gets its own row with a one-event list and a delegate that has
					// that event bound as its parameter. Tapping a row therefore opens that
					// event's resolved side bets through OnClickGameEvent.
					for (int i = 0; i < tmpGameEventDetails.GameEventList.Count; i++) {
						List<GameEvent> gameEventList = new List<GameEvent>();
						gameEventList.Add(tmpGameEventDetails.GameEventList[i]);
						EventDelegate tmpEventDelegate = new EventDelegate(this, "OnClickGameEvent");
						tmpEventDelegate.parameters[0].value = tmpGameEventDetails.GameEventList[i];
						_NFLGameHistoryPagination_SideBets.AddData(this, gameEventList, tmpEventDelegate);
					}

					_NFLGameHistoryPagination_SideBets.pageInfo = tmpGameEventDetails.PageInfo;
					_NFLGameHistoryPagination_SideBets.StartPagination();
					// The view is set again after rows load. This reasserts the featured-games
					// state once the data is in.
					pCurrentView = GameHistoryState.SOCIAL_FEATURE_GAME;
				}
				if (response.alertinfo != null) {
					AlertDialog.Instance.Create(response.alertinfo);
				}
				StatusDialog.Hide();
				break;
			case ResponseStatus.Fail:
			case ResponseStatus.ServerError:
				if (response.alertinfo != null) {
					AlertDialog.Instance.Create(response.alertinfo);
				}
				StatusDialog.Hide();
				break;
		}
	}

	public void OnScrillViewReachEnd_ResolvedSideBets() {
		if (_NFLGameHistoryPagination_ResolvedSideBets.pageInfo.Np == 0 || StatusDialog.pIsActive) {
			return;
		}
		List<Transform> tmp = resolvedSideBetUIGrid.GetChildList();

		if (tmp != null && tmp.Count > 0) {
			// The next page is fetched for the event opened last. GetResolvedSidebets shows the
			// status dialog itself, so no Show call is made here.
			GetResolvedSidebets(gameHistoryInfo.SideBetEventID, _NFLGameHistoryPagination_ResolvedSideBets.pageInfo.Np, 10);
		}
	}

	/**
	* This method will be called while clicking on a game in the featured
	* games section and shows its resolved Sidebets List.
	*/
	private void OnClickGameEvent(GameEvent ge) {
		if (ge != null && ge.EventId != null) {
			// Nothing happens without a header to fill. The event id is stored first so that later
			// scroll-end pages use the same event.
			if (resolvedSideBetTeamHeader != null) {
				gameHistoryInfo.SideBetEventID = ge.EventId;
				List<GameEvent> gameEventList = new List<GameEvent>();
				gameEventList.Add(ge);
				resolvedSideBetTeamHeader.SetData(this, gameEventList);
				GetResolvedSidebets(ge.EventId, 1, 10);
			}
		}
	}

	/**
	* Requests the resolved sidebets of the given game event.
	*/
	private void GetResolvedSidebets(String eventId, int page, int items) {
		// Unlike the other loaders, this one does not check the page value before sending.
		StatusDialog.Show();
		HTTPRequest myRequest = new HTTPRequest();
		JSONNode gameHistoryJSON = JSONNode.Parse("{}");
		gameHistoryJSON.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
		// Requests this event's resolved side bets: the event id as gid, the fixed category value
		// in pc, and the page and page size as strings.
		gameHistoryJSON.Add("gid", eventId);
		gameHistoryJSON.Add("pc", "SB");
		gameHistoryJSON.Add("cp", page.ToString());
		gameHistoryJSON.Add("ipp", items.ToString());
		myRequest.jsonData = gameHistoryJSON.ToString();
		myRequest.requestMethod = HTTPRequestMethod.GAME_HISTORY_RESOLVED_SIDEBETS;
		myRequest.responseCB = GetResolvedSidebetsListener;
		if (false == Constants.isTestLocal) {
			HTTPManager.Instance.PostRequest(myRequest, 50, true);
		}
	}

	private void GetResolvedSidebetsListener(HTTPResponse response) {
		switch (response.responseStatus) {
			case ResponseStatus.Success:
				String jsonData = response.responseData;
				ActivePickItems tmpActivePickItemDetails = ActivePickItems.JSONToActivePickItemDetails(jsonData);
				// The view moves to resolved side bets only when at least one item came back. A
				// successful response's alert is not shown here.
				if (tmpActivePickItemDetails != null && tmpActivePickItemDetails.ActivePickItemList != null && tmpActivePickItemDetails.ActivePickItemList.Count > 0) {
					foreach (ActivePickItem activePickItem in tmpActivePickItemDetails.ActivePickItemList) {
						_NFLGameHistoryPagination_ResolvedSideBets.AddData(this, activePickItem);
					}
					_NFLGameHistoryPagination_ResolvedSideBets.pageInfo = tmpActivePickItemDetails.PageInfo;
					_NFLGameHistoryPagination_ResolvedSideBets.StartPagination();
					pCurrentView = GameHistoryState.RESOLVE_SIDE_BETS;
				}
				StatusDialog.Hide();
				break;
			case ResponseStatus.Fail:
			case ResponseStatus.ServerError:
				if (response.alertinfo != null) {
					AlertDialog.Instance.Create(response.alertinfo);
				}
				StatusDialog.Hide();
				break;
			// Any other response status also hides the dialog, so it is not left open.
			default:
				StatusDialog.Hide();
				break;
		}
	}


	/**
	* Deinitialize User Games List.
	*/
	private void DeInitUserGamesList() {
		// Clearing the pagination's item info is how each list is emptied before it is next
		// loaded.
		_NFLGameHistoryPagination_UserGames.ClearItemInfo();

	}

	/**
	* Deinitialize Sidebet Featured Games.
	*/
	private void DeInitSidebetFeaturedGamesList() {
		_NFLGameHistoryPagination_SideBets.ClearItemInfo();
	}

	/**
	* Deinitialize Resolved SideBet List.
	*/
	private void DeInitResolvedSidebetList() {
		_NFLGameHistoryPagination_ResolvedSideBets.ClearItemInfo();
	}

	/// <summary>
	/// Holds the state shared between requests and listeners. The play type is written by
	/// OnClickPlayMode and by every list fetch. The side-bet event id is set when an event is
	/// opened and cleared when the user returns to the list.
	/// </summary>
	private class GameHistoryViewInfo {

		private String userGameId;
		private String userGamePlayType;
		private String sideBeteEventID;

		public GameHistoryViewInfo() {

		}

		public String UserGameId {
			get { return userGameId; }
			set { userGameId = value; }
		}

		public String PuserGamePlaytype {
			get { return userGamePlayType; }
			set { userGamePlayType = value; }
		}

		public String SideBetEventID {
			get { return sideBeteEventID; }
			set { sideBeteEventID = value; }
		}
	}

	public override void OnClickBackListener() {

		switch (pCurrentView) {
			case GameHistoryState.SELECT_PLAYMODE:
				// Only leaving from the play-mode view shows the transition dialog before going to
				// the user profile. Leaving from either list goes straight there.
				StatusDialog.ShowTransitionDialouge();
				ViewController.pInstance.CurrState = GameState.UserProfile;
				break;
			case GameHistoryState.SOCIAL_USER_GAME:
			case GameHistoryState.FANTASY_USER_GAME:
			case GameHistoryState.SOCIAL_FEATURE_GAME:
			case GameHistoryState.FANTASY_FEATURE_GAME:
				ViewController.pInstance.CurrState = GameState.UserProfile;
				break;
			case GameHistoryState.RESOLVE_SIDE_BETS:
			case GameHistoryState.SOCIAL_GAME_RESULT:
			case GameHistoryState.FANTASY_GAME_RESULT:
			case GameHistoryState.PICK_HISTORY:
			case GameHistoryState.RESOLVED_PROP_PICKS:
				// Detail views go back to the list that toggle group 2 selects, using the same
				// Item0 rule as OnClickPlayMode. NONE and INVALID do nothing.
				string tmp = GetActiveToggle(2);
				if (tmp == null || tmp.Equals("Item0")) {
					pCurrentView = GameHistoryState.SOCIAL_USER_GAME;
				}
				else {
					pCurrentView = GameHistoryState.SOCIAL_FEATURE_GAME;
				}
				break;
		}

	}

}
