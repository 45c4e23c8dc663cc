/*
 * Drives the lobby scene. On wake it registers itself as the active scene manager and as the
 * network response listener. It builds the lobby menu from cached lobby data and routes menu taps
 * to scene changes, game requests, payments and popups. Sub-views inside the lobby are kept as an
 * integer on the shared ViewController, read and written through pCurrState, and UpdateView maps
 * each view id to menu tweens or popups. Payment flows attach this object's failure and cancel
 * handlers to the purchase singleton before starting it, and each of those handlers ends by hiding
 * the status dialog.
 */
using UnityEngine;
using System.Collections;
using GarsaVik.HTTPService;
using GarsaVik.Payment;
using SimpleJSON;
using System.Collections.Generic;
using GarsaVik.GameDataFM;
using GarsaVik.SceneManager.New;
using GarsaVik.Notifications;
using GarsaVik.MultiProductLobby;
using GarsaVik.Asset;
using SFSAbstract;
/// <summary>
/// Lobby sub-views, stored as ints in the shared view controller. NONE is what pCurrState reports
/// for any int outside this set.
/// </summary>
public enum GameLobbyView
{
	NONE,
	GAMELOBBY,
	GAME_TYPE_POPUP,
	SETTINGS,
	PROFILE_MENU,
	FRIENDS_POPUP,
	GAME_RULES
}
public class LobbyManager : GarsaVik.SceneManager.New.SceneManager
{
	#region Defination
	public GameObject submenu;
	public GameObject animatedPlayNowControlsGo;
	public GameObject nonanimatedPlayNowControlsGo;
	public GameObject coinAnimationGo;
	public GameObject UIrootparent;
	public GameObject mainMenuTweenposition;
	public GameObject mainMenuButton;
	GameObject popupOn;
	public UILabel loginModeNotification;
	bool isMenuOpen;
	
	/// <summary>
	/// The getter checks the stored int before casting it. For example, a stored view of 42 reads
	/// back as NONE, and no back-button case handles NONE.
	/// </summary>
	private GameLobbyView pCurrState {
		get { return (System.Enum.IsDefined(typeof(GameLobbyView), ViewController.pInstance.CurrView) ? (GameLobbyView)ViewController.pInstance.CurrView : GameLobbyView.NONE ); }
		set { ViewController.pInstance.CurrView = (int)value; }
	}
	public string gameSelectJData = null;
	public GameObject constructorObj;
	public GameObject _playTypeSelectPopup;
	public GameObject _RegisteredUser;
	public GameObject _MainMenuOptionsPref;
	public GameObject _MovieTextureAndroid;
	public GameObject buyChipsBtn;
	public GameObject addFundsBtn;
	#endregion
	
	#region StateHandler Methods
	/// <summary>
	/// Records the view name, then applies the view. The lobby and the game type popup slide the
	/// main menu back, settings slides it out, the friends view opens an invite popup under the UI
	/// root, and game rules needs no work here. Returns false for NONE and for any id outside the
	/// enum, true otherwise.
	/// </summary>
	public override bool UpdateView(int mViewID)
	{
		ViewController.pInstance.CurrViewName = ((GameLobbyView)mViewID).ToString();
		switch ((GameLobbyView)mViewID) {
		case GameLobbyView.GAMELOBBY:
			TweenMainMenu(false);
			return true;
		case GameLobbyView.SETTINGS:
			TweenMainMenu(true);
			return true;
		case GameLobbyView.FRIENDS_POPUP:
			Friends.INIT(DeepLink.AppLinkRequestType.INSTALLAPP,UIrootparent,DeepLink.ApplinkType.invite,string.Empty,null);
			return true;
		case GameLobbyView.GAME_TYPE_POPUP:
			TweenMainMenu(false);
			return true;
		case GameLobbyView.GAME_RULES:
			return true;
		}
		return false;
	}
	
	#endregion
	#region Unity Methods
	/// <summary>
	/// Makes this object the scene manager the view controller talks to and sets the lobby as the
	/// starting sub-view. It also registers for network responses so that SFSResponse can rebuild
	/// the menu after a later login.
	/// </summary>
	void Awake()
	{
		ViewController.pInstance.mSceneManager = this;
		pCurrState = GameLobbyView.GAMELOBBY;
		SFSManager.RequestHandler.SetResponseListner(this);
		GarsaVik.Notifications.NotificationManager.Instance.ShowNext();
	}
	
	public override void StartState()
	{
		// The coin flag is one-shot: it is cleared here, so the next lobby visit does not see it
		// again.
		if(Constants.ANIMATE_COIN)
		{
			Constants.ANIMATE_COIN = false;

			if(nonanimatedPlayNowControlsGo!=null)
				nonanimatedPlayNowControlsGo.SetActive(true);
		}
		else
		{
			if(nonanimatedPlayNowControlsGo!=null)
				nonanimatedPlayNowControlsGo.SetActive(true);
		}
		mIsLevelProcessed=true;
		
		
		// Play mode chooses which of the two purchase buttons is switched on. Any other mode
		// leaves both as they are in the scene.
		if(Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.SOC)
		{
			buyChipsBtn.SetActive(true);
		}
		else if (Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.FAN)
		{
			addFundsBtn.SetActive(true);
		}
		
		FillLobbyMenuList();
		// The stored login type picks the notification text. An unlisted type still shows the
		// label, keeping whatever text it already had.
		string LoginType = PlayerPrefs.GetString("PROSKIN");
		if(Constants.isAutoLogin)
		{
			loginModeNotification.gameObject.SetActive(true);
			if(LoginType.Equals("FB"))
			{
				loginModeNotification.text  = Localization.Get("FACEBOOK_LOGIN_NOTIFICATION");
			}
			else if(LoginType.Equals("G+"))
			{
				loginModeNotification.text  = Localization.Get("GOOGLE+_LOGIN_NOTIFICATION");
			}
			else if(LoginType.Equals("TWT"))
			{
				loginModeNotification.text  = Localization.Get("TWITTER_LOGIN_NOTIFICATION");
			}
			else if (LoginType.Equals("GARSAVIK"))
 			{
 				loginModeNotification.text  = Localization.Get("GARSAVIK_LOGIN_NOTIFICATION_GOLD") + " " +PlayerPrefs.GetString("UID");
    		}
			else if(LoginType.Equals("GUST"))
			{
				_RegisteredUser.SetActive(true);
				loginModeNotification.text  = Localization.Get("GUEST_LOGIN_NOTIFICATION_GOLD");
			}
			// Clearing the flag limits the notification to once per auto-login. The coroutine is
			// started by its name as a string, so renaming LoginModeNotificationTimer breaks the
			// hide step.
			Constants.isAutoLogin = false;
			StartCoroutine("LoginModeNotificationTimer");
		}
		else
		{
			if(LoginType.Equals("GUST"))
			{
				// reg_User works as a seen flag. It reads 0 on a guest's first lobby visit, so the
				// register button stays hidden. It is then set to 1 below, so every later guest
				// visit shows the button.
				int reg_User = PlayerPrefs.GetInt("reg_User");
				if(reg_User!=0)
				{
					_RegisteredUser.SetActive(true);
				}
				PlayerPrefs.SetInt("reg_User",1);
				
			}
			else{
				PlayerPrefs.SetInt("reg_User",1);
			}
		}
	}
	public void OnclickRegister()
	{
		OnClickRegisteredUser();
	}
	
	/// <summary>
	/// Static, so it needs no lobby instance. It shows the busy dialog and asks the server for the
	/// registered email; the rest happens in RegisteredUserLisener.
	/// </summary>
	public static void OnClickRegisteredUser()
	{
			StatusDialog.Show();
			
			HTTPRequest request = new HTTPRequest();
			request.requestMethod = HTTPRequestMethod.GET_REGISTERED_EMAIL_ID;
			request.responseCB = new HTTPResponseDelegate (RegisteredUserLisener);
			HTTPManager.Instance.GetRequest(request,50, true);
	}
	
	/// <summary>
	/// Whatever the outcome, the user is marked as a guest, then logged out, and the busy dialog is
	/// hidden. Success, failure and server error all move to the login screen; any other status
	/// only logs. On success, a returned userEmail is cached in Constants first.
	/// </summary>
	private static void RegisteredUserLisener(HTTPResponse response)
	{
		Constants.isGuestUser = true;
		switch (response.responseStatus)
		{
		case ResponseStatus.Success:
			JSONNode responseData = JSON.Parse(response.responseData);
			if (responseData["userEmail"]!=null)
			{
				Constants.REGISTERED_EMAIL_ID = responseData["userEmail"].Value;
			}
			ViewController.pInstance.CurrState = GameState.LoginScreen;
			
			break;
		case ResponseStatus.Fail:
			ViewController.pInstance.CurrState = GameState.LoginScreen;
			break;
		case ResponseStatus.ServerError:
			ViewController.pInstance.CurrState = GameState.LoginScreen;
			break;
		default:
			JalvabexUtils.Log("default : "+response.responseData.ToString(),300);
			break;
		}
		NetworkConnectionManager.Logout();
		StatusDialog.Hide();
	}
	
	
	/// <summary>
	/// Hides the login notification 3.5 seconds after StartState shows it.
	/// </summary>
	IEnumerator LoginModeNotificationTimer() {
        yield return new WaitForSeconds(3.5f);
		loginModeNotification.gameObject.SetActive(false);
    }
	
	#endregion

	#region UIMethods
	/// <summary>
	/// Back from settings or any popup view returns to the lobby. Back from the lobby itself quits
	/// the app, and NONE does nothing.
	/// </summary>
	public override void OnClickBackListener()
	{
			switch (pCurrState) {
			case GameLobbyView.SETTINGS:
				pCurrState = GameLobbyView.GAMELOBBY;
				
			break;
			case GameLobbyView.GAMELOBBY:
				JalvabexUtils.QuitApp();
			break;
			case GameLobbyView.GAME_TYPE_POPUP:
			case GameLobbyView.FRIENDS_POPUP:
			case GameLobbyView.GAME_RULES:
				pCurrState = GameLobbyView.GAMELOBBY;
	
			break;
		}
	}

	
	//!!!!   PAYMENT INTEGRATION      !!!!!
	//OnClickBuyChips
	public void OnclickBuyChips()
	{
	
		// The failure and cancel handlers are attached before Init starts the purchase. Unlike the
		// BUY_CHIPS menu entry, this path does not require a cached account type.
		StatusDialog.Show();
		InAppPurchase.Instance.paymentInitFailed = new PaymentInitFailed(PaymentInitFailed);
		InAppPurchase.Instance.paymentFailed = new PaymentFailed(PaymentFailed);
		InAppPurchase.Instance.paymentCancled = new PaymentCancled(PaymentCancled);
		InAppPurchase.Instance.Init(TransactionType.BUY_CHIP,InAppPurchase.DefaultChipPurchasePaymentProvider,null);
	}
	//OnClickAddFunds
	public void OnclickAddFunds()
	{
		// Without a cached account type nothing starts; only a log line is written. A guest
		// account is sent to the login bypass scene instead of the payment flow.
		if(PlayerPrefs.HasKey("ACC_TYPE"))
		{
			string accountType = PlayerPrefs.GetString("ACC_TYPE");
			if(accountType == "GUST")
			{
				Application.LoadLevel ("Jalvabex_garsaVikLoginByPass");
			}
			else
			{
				StatusDialog.Show();
				InAppPurchase.Instance.paymentInitFailed = new PaymentInitFailed(PaymentInitFailed);
				InAppPurchase.Instance.paymentFailed = new PaymentFailed(PaymentFailed);
				InAppPurchase.Instance.paymentCancled = new PaymentCancled(PaymentCancled);
				// The packages are ready: the add-funds screen opens (a later chip purchase's init is not for it).
				InAppPurchase.Instance.paymentInit = (statusCode, result) => {
					if (TransactionType.ADD_FUND.Equals(InAppPurchase.Instance.Type))
						RequestPackagesListener(statusCode, null);
				};
				// Init is called last, after paymentInit is set. That way the add-funds result
				// passes through the lambda above into RequestPackagesListener with a null alert.
				InAppPurchase.Instance.Init(TransactionType.ADD_FUND,InAppPurchase.DefaultAddFundPaymentProvider,null);
			}
			
		}
		else{
			JalvabexUtils.Log("Account type is not cached",300);
		}
	}
	/// <summary>
	/// Status 200 with no alert opens the add-funds scene without hiding the busy dialog. If an
	/// alert is present, it is shown with the shared network action handler and the dialog is
	/// hidden. Any other case, such as status 500 with no alert, only hides the dialog.
	/// </summary>
	public void RequestPackagesListener(int status, AlertDialogInfo aInfo)
	{
		JalvabexUtils.Log("called",300);
		if(status == 200 && aInfo == null )
		{
			Application.LoadLevel("Jalvabex_AddFunds");
			
		}
		else if(aInfo!= null)
		{
			aInfo.actionCB = new AlertResponseDelegate(NetworkConnectionManager.AlertDialogActionListener); 
			AlertDialog.Instance.Create(aInfo);
			StatusDialog.Hide();
		}
		else
		{
			StatusDialog.Hide();
		}
	}
	
	//!!!!   LOBBY PAGE UI        !!!!!
	#region Create Lobby UI
	//Start method Call
	//Fill Lobby Menu: based on the response in state login. 
	void FillLobbyMenuList()
	{
		// The menu is rebuilt only when the cached lobby data is a non-empty string and the menu
		// holder exists. Old entries are removed first, so a rebuild (for example from
		// SFSResponse) does not duplicate them.
		if (SFSManager.LobbyData != null && ((string)SFSManager.LobbyData).Length > 0 && submenu != null)
		{
			try
			{
				CleanMenuList();
				
				ParseLobbyDataAndDisplay((string)SFSManager.LobbyData);
			}
			catch (System.Exception ex)
			{
				JalvabexUtils.Log(ex.StackTrace,300);
				if(Constants.DEBUG_LOG){
					SimpleJSON.JSONNode passNotifyObj = JSONNode.Parse("{}");
                    passNotifyObj.Add("err",  ex.Message);
                    passNotifyObj.Add("scene",  Application.loadedLevelName);
                    Logger.Error((string)passNotifyObj);
                }
			}
		}
	}
	/// <summary>
	/// Removes every child under the grid's transform, so the submenu must carry a UIGrid
	/// component.
	/// </summary>
	void CleanMenuList()
	{
		if(submenu!=null)
		{
			UIGrid grid = submenu.GetComponent<UIGrid>();
			NGUITools.DestroyChildren(grid.transform);
		}
	}
	
	/// <summary>
	/// Each menu entry appears only when its key holds a non-empty string, and that string becomes
	/// its label. Entries are appended in the fixed order of the checks below, not in JSON order:
	/// {"ldrs":"Top","gs":"Play"} gives GAME_SELECT then LEADERS. Empty input throws, which
	/// FillLobbyMenuList catches and logs. Two keys share the help icon but lead to different
	/// actions, settings versus email.
	/// </summary>
	public void ParseLobbyDataAndDisplay(string JsonData)
	{
		if(string.IsNullOrEmpty(JsonData))
		{
			throw new System.NullReferenceException();
		}
		string spriteName = null;
		string displayText = null;
		
		JSONNode parseData = JSON.Parse(JsonData);
		
		//game select
		List<LobbyMenuList> menuItemList = new List<LobbyMenuList>();
		LobbyMenuList item = null;
		if(!string.IsNullOrEmpty((string)parseData["gs"]))
		{
			spriteName = "MenuIcon_GameSelect@2x";
			if(!string.IsNullOrEmpty((string)parseData["gs"]))
				displayText = (string)parseData["gs"];
			else
				displayText = Localization.Get("MENU_ITEM_GAME_SELECT");
			
			item = new LobbyMenuList();
			item.spriteName = spriteName;
			item.dispName = displayText;
			item.mItem = MenuItems.GAME_SELECT;
			menuItemList.Add(item);
		}
		
		//sidebetsmarket
		if(!string.IsNullOrEmpty((string)parseData["sbm"]))
		{
			spriteName = "MenuIcon_SideBetMarket@1x";
			if(!string.IsNullOrEmpty((string)parseData["sbm"]))
				displayText = (string)parseData["sbm"];
			else
				displayText = Localization.Get("MENU_ITEM_SIDE_BETS_MARKET");
			
			item = new LobbyMenuList();
			item.spriteName = spriteName;
			item.dispName = displayText;
			item.mItem = MenuItems.SIDE_BETS_MARKET;
			menuItemList.Add(item);
		}
		
		
		//Activegames
		if(!string.IsNullOrEmpty((string)parseData["actvgms"]))
		{
			spriteName = "MenuIcon_ActiveGames@1x";
			if(!string.IsNullOrEmpty((string)parseData["actvgms"]))
				displayText = (string)parseData["actvgms"];
			else
				displayText = Localization.Get("MENU_ITEM_ACTIVE_GAMES");
			
			item = new LobbyMenuList();
			item.spriteName = spriteName;
			item.dispName = displayText;
			item.mItem = MenuItems.ACTIVE_GAMES;
			menuItemList.Add(item);
		}
		
		//activepicks
		if(!string.IsNullOrEmpty((string)parseData["apks"]))
		{
			spriteName = "MenuIcon_ActivePicks@1x";
			if(!string.IsNullOrEmpty((string)parseData["apks"]))
				displayText = (string)parseData["apks"];
			else
				displayText = Localization.Get("MENU_ITEM_ACTIVE PICKS");
			
			item = new LobbyMenuList();
			item.spriteName = spriteName;
			item.dispName = displayText;
			item.mItem = MenuItems.ACTIVE_PICKS;
			menuItemList.Add(item);
		}
		
		//Bychips
		if(!string.IsNullOrEmpty((string)parseData["bycps"]))
		{
			spriteName = "MenuIcon_BuyChips@1x";
			if(!string.IsNullOrEmpty((string)parseData["bycps"]))
				displayText = (string)parseData["bycps"];
			else
				displayText = Localization.Get("MENU_ITEM_BUY_CHIPS");
			
			item = new LobbyMenuList();
			item.spriteName = spriteName;
			item.dispName = displayText;
			item.mItem = MenuItems.BUY_CHIPS;
			menuItemList.Add(item);
		}
		
		//Friends
		if(!string.IsNullOrEmpty((string)parseData["frds"]))
		{
			spriteName = "MenuIcon_Friends@1x";
			if(!string.IsNullOrEmpty((string)parseData["frds"]))
				displayText = (string)parseData["frds"];
			else
				displayText = Localization.Get("MENU_ITEM_FRIENDS");
			
			item = new LobbyMenuList();
			item.spriteName = spriteName;
			item.dispName = displayText;
			item.mItem = MenuItems.FRIENDS;
			menuItemList.Add(item);
		}
		
		
		
		//Profile
		if(!string.IsNullOrEmpty((string)parseData["prfle"]))
		{
			spriteName = "MenuIcon_Profile@1x";
			if(!string.IsNullOrEmpty((string)parseData["prfle"]))
				displayText = (string)parseData["prfle"];
			else
				displayText = Localization.Get("MENU_ITEM_PROFILE");
			
			item = new LobbyMenuList();
			item.spriteName = spriteName;
			item.dispName = displayText;
			item.mItem = MenuItems.PROFILE;
			menuItemList.Add(item);
		}
		
		//HowToPlay
		if(!string.IsNullOrEmpty((string)parseData["htp"]))
		{
			spriteName = "MenuIcon_HowToPlay@1x";
			if(!string.IsNullOrEmpty((string)parseData["htp"]))
				displayText = (string)parseData["htp"];
			else
				displayText = Localization.Get("MENU_ITEM_HOW_TO_PLAY");
			
			item = new LobbyMenuList();
			item.spriteName = spriteName;
			item.dispName = displayText;
			item.mItem = MenuItems.HOW_TO_PLAY;
			menuItemList.Add(item);
		}
		
		//Settings
		if(!string.IsNullOrEmpty((string)parseData["stngs"]))
		{
			spriteName = "MenuIcon_Settings@1x";
			if(!string.IsNullOrEmpty((string)parseData["stngs"]))
				displayText = (string)parseData["stngs"];
			else
				displayText = Localization.Get("MENU_ITEM_SETTINGS");
			
			item = new LobbyMenuList();
			item.spriteName = spriteName;
			item.dispName = displayText;
			item.mItem = MenuItems.SETTINGS;
			menuItemList.Add(item);
		}
		
		//helpandsupport
		if(!string.IsNullOrEmpty((string)parseData["hlpsrt"]))
		{
			spriteName = "MenuIcon_Help_and_Support@1x";
			if(!string.IsNullOrEmpty((string)parseData["hlpsrt"]))
				displayText = (string)parseData["hlpsrt"];
			else
				displayText = Localization.Get("MENU_ITEM_HELP_AND_SUPPORT");
			
			item = new LobbyMenuList();
			item.spriteName = spriteName;
			item.dispName = displayText;
			item.mItem = MenuItems.HELP_AND_SUPPORT;
			menuItemList.Add(item);
		}
		
		//gamerules
		if(!string.IsNullOrEmpty((string)parseData["grule"]))
		{
			spriteName = "MenuIcon_Game_Rules@1x";
			if(!string.IsNullOrEmpty((string)parseData["grule"]))
				displayText = (string)parseData["grule"];
			else
				displayText = Localization.Get("MENU_ITEM_GAME_RULES");
			
			item = new LobbyMenuList();
			item.spriteName = spriteName;
			item.dispName = displayText;
			item.mItem = MenuItems.GAME_RULES;
			menuItemList.Add(item);
		}
		
		//Help and support

		if(!string.IsNullOrEmpty((string)parseData["hlpsrtel"]))
		{
			
			spriteName = "MenuIcon_Help_and_Support@1x";
			if(!string.IsNullOrEmpty((string)parseData["hlpsrtel"]))
				displayText = (string)parseData["hlpsrtel"];
			else
				displayText = Localization.Get("MENU_ITEM_HELP_AND_SUPPORT");
			
			item = new LobbyMenuList();
			item.spriteName = spriteName;
			item.dispName = displayText;
			item.mItem = MenuItems.HELP_AND_SUPPORT_EMAIL;
			menuItemList.Add(item);
		}
		
		//Leaders
		if(!string.IsNullOrEmpty((string)parseData["ldrs"]))
		{
			// The leaders entry sets its fields directly and has no localized fallback label.
			item = new LobbyMenuList();
			item.spriteName = "MenuIcon_Leaders@1x";
			item.dispName = (string)parseData["ldrs"];
			item.mItem = MenuItems.LEADERS;
			menuItemList.Add(item);
		}
		
		CreateMainMenuList(menuItemList);
	}
	
	/// <summary>
	/// For each item, a prefab child is added under the submenu. The child gets a delegate that
	/// calls MenuEventChangeEvent by name, with that item as its only parameter, so renaming that
	/// method or changing its signature breaks every menu tap. An empty list or a missing submenu
	/// adds nothing.
	/// </summary>
	public void CreateMainMenuList(List<LobbyMenuList> menuItemList)
	{
		if(menuItemList!=null && menuItemList.Count>0 && submenu!=null)
		{
			
			UIGrid[] grid = submenu.GetComponentsInChildren<UIGrid>(true);
			if(grid == null)
			{
				return;
			}
			UIGrid gridGo = grid[0];
			
			// With sorting off, Reposition lays the children out in insertion order, which keeps
			// the order built by ParseLobbyDataAndDisplay.
			gridGo.sorting = UIGrid.Sorting.None;
			foreach(LobbyMenuList item in menuItemList)
			{
				GameObject go = NGUITools.AddChild(submenu, _MainMenuOptionsPref) as GameObject;
				
				AssetParser parser = go.GetComponent<AssetParser>();
				EventDelegate _refresh = new EventDelegate (this,"MenuEventChangeEvent");
				_refresh.parameters[0] = new EventDelegate.Parameter();
				_refresh.parameters[0].value = item;
				parser.SetData(this,item,_refresh);
			}
			gridGo.Reposition();
			
		}
	}
	
	/// <summary>
	/// Toggles between the lobby and settings. From any popup view the tap is ignored.
	/// </summary>
	public void OnClickMainMenu()
	{
		if (pCurrState == GameLobbyView.GAMELOBBY) {
			pCurrState = GameLobbyView.SETTINGS;
		} else if (pCurrState == GameLobbyView.SETTINGS) {
		
				pCurrState = GameLobbyView.GAMELOBBY;
		} 
	}
	
	/// <summary>
	/// The settings menu is shown by playing the position tween forward and hidden by playing it in
	/// reverse.
	/// </summary>
	void TweenMainMenu(bool doEnable)
	{
		if(doEnable)
		{
			mainMenuTweenposition.GetComponent<TweenPosition>().PlayForward();
		}
		else
		{
			mainMenuTweenposition.GetComponent<TweenPosition>().PlayReverse();
		}
	}
	//MultiProduct lobby Handled
	public void MultiProductLobbyOnClick()
	{

		ViewController.pInstance.CurrState = GameState.MultiProductLobby;

	}

	/// <summary>
	/// Success changes nothing. Failure and server error share one branch that shows the server's
	/// alert if one was sent. The busy dialog is hidden in every case.
	/// </summary>
	private void LocationUpdateListener(HTTPResponse response)
	{
		switch (response.responseStatus)
		{
		case ResponseStatus.Success:
			
			break;
		case ResponseStatus.Fail:
			
		case ResponseStatus.ServerError:
			
			if(response.alertinfo!=null)
			{
				AlertDialog.Instance.Create(response.alertinfo);
			}
			break;
		}
		StatusDialog.Hide();
	}
	
	#endregion
	#endregion
	
	//!!!!   PLAY BY PLAY!!!!!
	#region playByPlay
	
	public void OnclickPlaynowGame()
	{
		OnclickGame(PickTypePopup.GameTypePopup.PlayNow);
	}
	/// <summary>
	/// The chosen filter is stored on PickTypePopup before the request. Every game start here uses
	/// the PLAYBYPLAY mode type.
	/// </summary>
	public void OnclickGame(PickTypePopup.GameTypePopup filterTypeCB)
	{
		
		PickTypePopup.pFilterType = filterTypeCB;
		OnClickPlayNow("PLAYBYPLAY",filterTypeCB);
	}
	/// <summary>
	/// Only SOC mode sends a request; in other modes the transition dialog is hidden again and
	/// nothing else runs. The token and game type are sent along with the fixed ipp and cp values.
	/// </summary>
	public static void OnClickPlayNow(string type,PickTypePopup.GameTypePopup gtPP)
	{
		StatusDialog.ShowTransitionDialouge();
		// The mode type is recorded even outside SOC mode, where no request follows.
		Constants.GameModeType = type;
		if(Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.SOC)
		{
			SocialGameEventHandler gameEventHandler = new SocialGameEventHandler();
			JSONNode socailJsonNode = JSONNode.Parse("{}");
			socailJsonNode.Add("garsaVikToken",PlayerPrefs.GetString("SESID"));
			socailJsonNode.Add("ipp","10");
			socailJsonNode.Add("cp","1");
			socailJsonNode.Add("gpt",type);
			
			// Play now and active games both request active games and differ only in the boolean.
			// Game select requests the game list instead and does not use the JSON built above.
			switch (gtPP) 
			{
				
				case PickTypePopup.GameTypePopup.PlayNow:	
					gameEventHandler.ActiveGames(socailJsonNode.ToString(),true);				
				break;
			
				case PickTypePopup.GameTypePopup.ActiveGames:
					gameEventHandler.ActiveGames(socailJsonNode.ToString(),false);
				break;
				
				case PickTypePopup.GameTypePopup.GameSelect:
					gameEventHandler.GameList(true);
				break;
			}
		}
		else
		{
			StatusDialog.Hide();
		}
	}
	public void OnClickHowToPlay()
	{
		StartCoroutine(playVideo());
	}
	
	/// <summary>
	/// Disables the how-to-play button while the video starts, so repeated taps are ignored. It
	/// re-enables the button after half a second and the audio check. If no object carries the tag,
	/// nothing plays.
	/// </summary>
	IEnumerator playVideo()
	{
		GameObject enable = GameObject.FindGameObjectWithTag ("HowToPlayButton");
		if (enable!=null)
		{
			UIButton btn = enable.GetComponentInChildren<UIButton>();
			btn.enabled = false;
			string howtoPlayURL = string.Empty;
			// Outside SOC mode the URL stays empty.
			if(Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.SOC)
			{
				howtoPlayURL = Constants.FILE_MOVIE_HOW_TO_PLAY_SOC;
			}
			JalvabexUtils.PlayVideo(howtoPlayURL);
			
			
			yield return new WaitForSeconds(0.5f);
			
 			string sound = PlayerPrefs.GetString("ISSOUND");
			
    		// Only a stored "true" or "false" changes audio. "true" gives value 0 and unpauses;
    		// "false" gives 1 and pauses. Any other value leaves AudioListener.pause as it was.
    		if(sound == "true"||sound == "false"){
        		int value;
				
				if (sound.Equals("true")) 
         		{ 
					value = 0;
        		}
       			else
       			{ 
            		value = 1;
       			}
        	
          		AudioListener.pause = value == 0 ? false: true;
    		}	
		
			btn.enabled = true;
		}
	}
	/// <summary>
	/// Called through each menu entry's delegate with the entry it was built for. The item's kind
	/// picks a game request, a state change, a scene load, a payment or a popup.
	/// </summary>
	public void MenuEventChangeEvent(LobbyMenuList mItem)
	{
		
		MenuItems item = mItem.mItem;
		switch (item) 
		{
		
		//Start games
        case MenuItems.GAME_SELECT:
			OnclickGame(PickTypePopup.GameTypePopup.GameSelect);
		break;
		case MenuItems.SIDE_BETS_MARKET:
			StatusDialog.ShowTransitionDialouge();
			ViewController.pInstance.CurrState = GameState.SideBetsMarket;
		break;
		case MenuItems.ACTIVE_GAMES:
			OnclickGame(PickTypePopup.GameTypePopup.ActiveGames);
		break;
		
		case MenuItems.BUY_CHIPS:
			// Buying chips from the menu requires a cached account type; without one, only a log
			// line is written.
			if(PlayerPrefs.HasKey("ACC_TYPE"))
			{
    			StatusDialog.Show();
				InAppPurchase.Instance.paymentInitFailed = new PaymentInitFailed(PaymentInitFailed);
				InAppPurchase.Instance.paymentFailed = new PaymentFailed(PaymentFailed);
				InAppPurchase.Instance.paymentCancled = new PaymentCancled(PaymentCancled);
				InAppPurchase.Instance.Init(TransactionType.BUY_CHIP,InAppPurchase.DefaultChipPurchasePaymentProvider,null);
			}
			else{
				JalvabexUtils.Log("Account type is not cached",300);
			}
		break;		
		
		case MenuItems.ACTIVE_PICKS:
			ViewController.pInstance.CurrState = GameState.ActivePicks;
		break;
		
		case MenuItems.PROFILE:
			StatusDialog.ShowTransitionDialouge();
			ViewController.pInstance.CurrState = GameState.UserProfile;
		break;
		
		case MenuItems.LEADERS://Leader board
			Application.LoadLevel("Jalvabex_Leaders");
		break;
			//Friends option
		case MenuItems.FRIENDS:
			pCurrState = GameLobbyView.FRIENDS_POPUP;
		break;
		case MenuItems.HOW_TO_PLAY:
			OnClickHowToPlay();
		break;
		
		case MenuItems.SETTINGS:
			
			ViewController.pInstance.CurrState = GameState.SETTINGS;
			break;
			
		case MenuItems.HELP_AND_SUPPORT:
			// Same target state as SETTINGS, plus a stored flag marking the help and support
			// route.
			ViewController.pInstance.CurrState = GameState.SETTINGS;
			PlayerPrefs.SetInt("fromHelpSupport",1);
			break;
		case MenuItems.GAME_RULES:
			// The view is switched first, so the back button returns from the rules page to the
			// lobby. The entry's label is passed to the web view along with the page address.
			pCurrState = GameLobbyView.GAME_RULES;
			WebViewController.Init(UIrootparent,mItem.dispName,"https://site.example/mapp/game-rules.html");
			break;
		
		case MenuItems.HELP_AND_SUPPORT_EMAIL:
			// Builds a mail template for the support address and opens it through the platform's
			// URL handler.
			string emailAdd = JalvabexUtils.FormEmailTemplate("support@mail.example",null,null);
			Application.OpenURL(emailAdd);
		
			break;
		
		default:
			break;
		}
	}	
	
	/// <summary>
	/// If an alert is given, it gets the shared network action handler before it is shown. The busy
	/// dialog is hidden either way.
	/// </summary>
	public void PaymentInitFailed(int statusCode, AlertDialogInfo aInfo)
	{
		JalvabexUtils.Log("called",300);
		
		if(aInfo!= null)
		{
			aInfo.actionCB = new AlertResponseDelegate(NetworkConnectionManager.AlertDialogActionListener); 
			AlertDialog.Instance.Create(aInfo);
		}
		StatusDialog.Hide();
	}
	
	/// <summary>
	/// Same handling as PaymentInitFailed, for a failure reported after the purchase has started.
	/// </summary>
	public void PaymentFailed(int statusCode, AlertDialogInfo aInfo)
	{
		JalvabexUtils.Log("called",300);
		
		if(aInfo!= null)
		{
			aInfo.actionCB = new AlertResponseDelegate(NetworkConnectionManager.AlertDialogActionListener); 
			AlertDialog.Instance.Create(aInfo);
		}
		StatusDialog.Hide();
	}
	
	/// <summary>
	/// A non-empty cancel message is wrapped in a simple alert; a null or empty message only hides
	/// the dialog.
	/// </summary>
	public void PaymentCancled(string result)
	{
		JalvabexUtils.Log("called",300);
		
		if(result!= null && result.Length >0)
		{
			AlertDialogInfo aInfo = AlertDialog.GetSimpleAlertDialog(result);
			aInfo.actionCB = new AlertResponseDelegate(NetworkConnectionManager.AlertDialogActionListener); 
			AlertDialog.Instance.Create(aInfo);
		}
		StatusDialog.Hide();
	}

	#endregion 
	#region HTTPResponseListners
	/// <summary>
	/// On success, the game list is cached and the fantasy game select state is entered only if the
	/// list holds at least one event. Failure and server error show any alert. Every non-success
	/// status hides the busy dialog.
	/// </summary>
	private void GetGameSelectListListener(HTTPResponse response)
	{
		switch (response.responseStatus)
		{
			
		case ResponseStatus.Success:
			
			GameEventFM gameDetails = GameEventFM.JSONToGameEvents(response.responseData);
			
			if(gameDetails!=null && gameDetails.GameEventList != null && gameDetails.GameEventList.Count >0)
			{
				SFSManager.GameData = gameDetails;
				StatusDialog.ShowTransitionDialouge();
				ViewController.pInstance.CurrState = GameState.FantasyGameSelect;
			}
			break;
		case ResponseStatus.Fail:
		case ResponseStatus.ServerError:
			if(response.alertinfo!=null)
			{
				AlertDialog.Instance.Create(response.alertinfo);
			}
			StatusDialog.Hide();
			break;
		default:
			StatusDialog.Hide();
			break;
		}
		
	}
	/// <summary>
	/// Only a successful Login response rebuilds the menu, and only when lobby data is cached.
	/// Other responses are ignored.
	/// </summary>
	public override void SFSResponse(ResponseStatus status,SFSAbstract.SFSResponseType type, string cmd= "Null", object data = null, string errorMsg = "Null")
	{
		if(status == ResponseStatus.Success && type == SFSAbstract.SFSResponseType.Login)
		{
			if(SFSManager.LobbyData != null)
				FillLobbyMenuList();
		}
	}
	#endregion
}
