/*
 * Base Unity scene controller for a pick-betting game screen, with subclasses supplying the
 * abstract pick, chip and notification handlers. SFSResponse takes server replies, drops any that
 * belong to another user game, and passes the rest to GameJoinResponseHandler or
 * GameEventsHandler. The class also runs the shared UI: the chip balance label and its blinking
 * add-chips button, the slide-out menu, the pick countdown clock, the drive-picks countdown, and
 * bet coins placed under tagged or named objects. Per-game state lives in a GamePlayInfo instance
 * held in gamePlayInfo. That instance must be set before the countdown, chip and drive-pick
 * methods run, because they read it without a null check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GarsaVik.Asset;
using GarsaVik.GamePlay;
using GarsaVik.HTTPService;
using GarsaVik.Notifications;
using GarsaVik.SceneManager.New;
using SFSAbstract;

public abstract class AbstractGamePlay : GarsaVik.SceneManager.New.SceneManager, IAbstractGamePlay
{
	/// <summary>
	/// Screens a subclass can ask GetPicks to load.
	/// </summary>
	public enum GameScreen
	{
		QuickPicks,
		ShortQuickPicks,
		TeamPick,
		PlayerPick,
		PropPick,
		SubmitBet,
		SubmitBetQP,
		NONE
	}

	/// <summary>
	/// Kinds of header banner passed to ShowGameHeaderNotification, whose body is supplied by
	/// subclasses.
	/// </summary>
	public enum HeaderNotificationType
	{
		Notif,
		MakePicks,
		NoPicks
	}

	/// <summary>
	/// Upper bound in seconds for StartCountDown: a timer outside 1..120 starts nothing, so no
	/// clock is shown and its cbListener is never called.
	/// </summary>
	private const int MAX_PICK_INTERVAL = 120;
	
	public GameObject rootGO;
	public AudioClip coinSound;
	public UIScrollView scrollviewSelect;
	public AudioClip scrollSound;

	protected GamePlayInfo gamePlayInfo;
	
	/// <summary>
	/// Bet coin objects keyed by the tag or object name they were placed under; SetCoinAnimation
	/// removes any existing entry first, so each key holds at most one coin.
	/// </summary>
	public Dictionary<string, GameObject> regularPicksCoinGo = new Dictionary<string, GameObject> ();
	/// <summary>
	/// Same as regularPicksCoinGo but for drive picks; ClearDrivePicksCoins empties it, while
	/// RemoveAllCoinAnimation leaves it alone.
	/// </summary>
	public Dictionary<string, GameObject> drivePicksCoinGo = new Dictionary<string, GameObject> ();

	public GameObject gameStartCounterGameOject;
	
	// Menu Panel Variables 
	public GameObject menuPanelGO;
	public GameObject _SocMenuItem;
	public GameObject _FanMenuItem;
	public GameObject menuDiableSprtGo;
	public GameObject menuButtonSprt;
	public UILabel chipBalanceLbl;
	public UIButton addChipsBtn;
	/// <summary>
	/// Tracks which way the menu tweens play next in OnClickHomeButton.
	/// </summary>
	bool isMenuExpanded;
	// Times Out Variables 
	public GameObject gameClockGo;
	public GameObject gameClockStatusGo;
	public UISprite pendingpicksSprite;
	public UISprite rankboardSprite;
	public AudioClip swipesound;
	public AudioClip countdownsound;
	
	private bool isDrivePicksCountDownOn = false;
	/// <summary>
	/// True from StartCountDown until CountDown finishes or ResetCountDown stops it; the start
	/// methods use it to stop a running clock before starting a new one.
	/// </summary>
	public bool isCountDownOn = false;

	/// <summary>
	/// Hooks the select scroll view's drag start so each drag plays scrollSound.
	/// </summary>
	void Start ()
	{
		if (scrollviewSelect != null) {
			scrollviewSelect.onDragStarted = OnScrollStart;
		}
	}
	
	/// <summary>
	/// Adds the animation prefab under the UI root only when no object with its tag exists yet. The
	/// spawned prefab has to carry that tag, both so repeat calls don't stack copies and so
	/// DestroyNoMorePicks can find it.
	/// </summary>
	public virtual void ShowNoMorePicks ()	{
		GameObject noMorePickGO = GameObject.FindGameObjectWithTag ("NoMorePicksAnimation");
		if( noMorePickGO == null )	{
			GameObject rootGameObject = GameObject.FindGameObjectWithTag ("UIRoot");
			noMorePickGO = Resources.Load("NoMorePicksAnimation", typeof(GameObject)) as GameObject;
			if( rootGameObject != null && noMorePickGO != null ) {
				NGUITools.AddChild(rootGameObject, noMorePickGO);
			}
		}
	}
	
	public virtual void DestroyNoMorePicks () {
		GameObject noMorePickGO = GameObject.FindGameObjectWithTag ("NoMorePicksAnimation");
		if( noMorePickGO != null ) {
			GameObject.DestroyImmediate (noMorePickGO);
		}
	}
	
	/// <summary>
	/// Shows the formatted balance and stops any blinking of the add-chips button. It then restarts
	/// the blink and the coin sound when the balance is zero or below Iv, but only if the button
	/// exists, PicksLeft is not 0 and rebuys remain. A PicksLeft of -1 passes that check.
	/// </summary>
	public virtual void UpdateChipBalance (double cb) {
		TweenAlpha tweenA = null;
		if (chipBalanceLbl != null && addChipsBtn != null)	{
			chipBalanceLbl.text = JalvabexUtils.ConvertWesternFormat (cb);
			tweenA = addChipsBtn.GetComponent <TweenAlpha> ();
			if (tweenA != null) {
				tweenA.value = 1f;
				tweenA.enabled = false;
				// The coroutine is started by name further down, which is what lets this
				// name-based StopCoroutine stop it.
				StopCoroutine ("PlayCoinSound");
			}
		}
		double cond = (gamePlayInfo.InitialChips/100)*25;
		if (cb == 0 || cb < gamePlayInfo.Iv) {
			if (addChipsBtn == null || gamePlayInfo.PicksLeft == 0 || gamePlayInfo.RebuyCount == 0) {
				return;
			}
			tweenA = addChipsBtn.GetComponent <TweenAlpha> ();
			StartCoroutine ("PlayCoinSound");
			tweenA.enabled = true;
		}
	}

	/// <summary>
	/// Plays the coin sound after 1.2 seconds and then every 2.4 seconds. It ends only when
	/// coinSound is missing or UpdateChipBalance stops it by name.
	/// </summary>
	private IEnumerator PlayCoinSound ()
	{
		yield return new WaitForSeconds (1.2f);
		bool playSound = true;
		while (playSound) {
			if (coinSound != null) {
				 NGUITools.PlaySound(coinSound); 
			} else {
				playSound = false;
			}
			yield return new  WaitForSeconds (2.4f);
		}
	}
	
	public virtual void ShowGameLobby ()
	{
		ViewController.pInstance.CurrState = GameState.GameLobby;
	}
	
	/// <summary>
	/// In SOC play mode it swaps the fan menu item for the social one. It then plays the menu's
	/// position, overlay scale and button color tweens forward or in reverse, so each click toggles
	/// the menu.
	/// </summary>
	public virtual void OnClickHomeButton ()
	{
		PlayFieldResponse appDel = SFSManager.GamePlayData as PlayFieldResponse;
		if (Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.SOC) {
			_FanMenuItem.SetActive (false);
			_SocMenuItem.SetActive (true);
		}
		if(menuPanelGO != null) {
			if(!isMenuExpanded) {
				menuPanelGO.GetComponent <TweenPosition> ().PlayForward ();
				menuDiableSprtGo.GetComponent <TweenScale> ().PlayForward ();
				menuButtonSprt.GetComponent <TweenColor> ().PlayForward ();
				isMenuExpanded =true;
			} else {
				menuPanelGO.GetComponent <TweenPosition> ().PlayReverse ();
				menuDiableSprtGo.GetComponent <TweenScale> ().PlayReverse ();
				menuButtonSprt.GetComponent <TweenColor> ().PlayReverse ();
				isMenuExpanded = false;
			}
		}
	}

	public virtual void ShowGameHeaderNotification (HeaderNotificationType type, string title, string brief=null, string audioKey=null, int showDuration=0, bool isShowHint=false) {
		
	}

	public virtual void HideGameHederNotification () {
		
	}

	public virtual IEnumerator ShowMakeYouPicks () {
		yield return null;
	}

	public virtual void StartGameStartCountDown (GameEventCountDown gameEventCountDown)
	{
		
	}

	/// <summary>
	/// Stops every coroutine on the counter's AssetParser and hides the counter object; the object
	/// itself is kept.
	/// </summary>
	public virtual void StopGameStartCountDown ()
	{
		gameStartCounterGameOject.GetComponent <AssetParser> ().StopAllCoroutines ();
		gameStartCounterGameOject.SetActive (false);
	}

	/// <summary>
	/// Spawns a "GameStartCounter" prefab under the UI root and fills its begin-time label from
	/// eventRecvTimeInMilliSec converted to local time. It then ticks once a second toward that
	/// time, destroys the prefab and shows a short "game started" toast.
	/// </summary>
	private IEnumerator GSCountDown (GameEventCountDown gameEventCountDown)
	{
		if (gameEventCountDown != null) {
			GameObject parentGO = GameObject.FindGameObjectWithTag ("UIRoot");
			GameObject pcGO = Resources.Load("GameStartCounter", typeof(GameObject)) as GameObject;
			if (parentGO != null && pcGO != null) {
				pcGO = NGUITools.AddChild (parentGO, pcGO);
				pcGO.name = "GameStartCounter";
				UILabel[] lbls = pcGO.GetComponentsInChildren <UILabel> (true);
				UILabel timerLbl = null;
				// Stays at the default DateTime if no label has the GameBeginTime tag, so the time
				// difference below is negative and the loop is skipped.
				DateTime endTimeSec = new DateTime ();
				foreach (UILabel lbl in lbls) {
					if (lbl.CompareTag ("CountDownTimeLbl")) {
						 timerLbl = lbl;
					} else if (lbl.CompareTag ("GameBeginTime")) {
						endTimeSec = JalvabexUtils.ConvertUTCToLocalTime (gameEventCountDown.eventRecvTimeInMilliSec);
						string matchBeginTime = endTimeSec.ToString ("MMM dd, yyyy hh:mm tt");
						lbl.text = matchBeginTime;
					}
				}
				if( timerLbl != null ) {
					DateTime startTimeSec = DateTime.Now;
					TimeSpan elapsedTime = endTimeSec.Subtract(startTimeSec.ToLocalTime ());
					double timeDiffSec = elapsedTime.TotalSeconds;
					while( timeDiffSec > 0 && timerLbl != null) {
						float secF = (float)timeDiffSec;
						// For example, 125.4 seconds left gives min 2 and sec 5, shown as "02:05".
						int min = Mathf.FloorToInt (secF/60);
						int sec = Mathf.FloorToInt (secF%60);
						string time = string.Format ("{0:00}:{1:00}", min, sec);
						// The loop and its one-second waits run either way; the label text only
						// changes once the event reports the game has started.
						if (gameEventCountDown.isGameStart) {
							timerLbl.text = time;
						}
						yield return new WaitForSeconds (1);
						timeDiffSec = endTimeSec.Subtract (DateTime.Now).TotalSeconds;
					}
				}
			}
			if (pcGO != null) {
				NGUITools.DestroyImmediate (pcGO);
			}
			AlertDialog.ShowGameStarted (ToastDuration.SHORT);
		}
	}

	/// <summary>
	/// Stops a running clock first, then starts CountDown only for timers of 1 to 120 seconds. When
	/// picks remain (PicksLeft is positive or -1) and the event carries a sound key and duration,
	/// the subclass's ShowMakeYouPicks prompt also starts.
	/// </summary>
	public void StartCountDown (GameEventCountDown gameEventCountDown)
	{
		if (gameEventCountDown != null) {
			if (isCountDownOn) {
				ResetCountDown ();
			}
			if (gameEventCountDown.timer > 0 && gameEventCountDown.timer <= MAX_PICK_INTERVAL) {
				if (gamePlayInfo.PicksLeft > 0 || gamePlayInfo.PicksLeft == -1 ) {
					// Start Dialog Notification with are you making picks.
					if ( gameEventCountDown.soundKey != null && gameEventCountDown.soundKey.Length > 0 && gameEventCountDown.soundDuration > 0 ) {
						StartCoroutine (ShowMakeYouPicks ());
					}
				}
				isCountDownOn = true;
				// Started by name so ResetCountDown can stop it with StopCoroutine("CountDown").
				StartCoroutine ("CountDown", gameEventCountDown);
			}
		}
	}
	
	/// <summary>
	/// Shrinks the clock bar's x scale from the remaining fraction to zero in eight steps a second.
	/// Once per second it recolors the bar through SetPickCounterStatus. At the end it resets the
	/// clock, clears isCountDownOn, closes drive-pick betting and calls cbListener. If
	/// ResetCountDown stops the coroutine, none of that tail runs and cbListener is skipped.
	/// </summary>
	private IEnumerator CountDown (GameEventCountDown gameEventCountDown)
	{
		if (gameEventCountDown != null) {
			UISprite sprite = null;
			if (gameClockGo != null) {
				gameClockGo.transform.localScale = new Vector3 (1, 1, 1);
				sprite = gameClockGo.GetComponent <UISprite> ();
				sprite.color = JalvabexUtils.HexToColor ("9AEA1B");
				float fps = 8f;
				int timer = gameEventCountDown.timer;
				// Amount the bar shrinks per step: for a 60 second timer, 1/(60*8) = 1/480.
				float diff = (float)(1f/(timer*fps));
				DateTime endTimeInSec;
				// Uses the event's receive time when there is one, so a late start shows only the
				// time that is really left; otherwise the full timer counts from now.
				if ( gameEventCountDown.eventRecvTimeInMilliSec > 0) {
					DateTime receivedTime = new DateTime (gameEventCountDown.eventRecvTimeInMilliSec);
					endTimeInSec = receivedTime.AddSeconds (timer);
				} else {
					endTimeInSec = DateTime.Now.AddSeconds (timer);
				}
				DateTime startTimeSec = DateTime.Now;
				TimeSpan elapsedTime = endTimeInSec.Subtract(startTimeSec.ToLocalTime ());
				int remainingTimeSecs = Convert.ToInt32 (elapsedTime.TotalSeconds);
				if( remainingTimeSecs > 0 && sprite != null) {
					// Only reached when time remains and the clock sprite exists; for drive picks
					// this is what turns betting on.
					if ( gameEventCountDown.cbCountDownBegin != null ){
						// this callback will be called when the counter is about to begin.
						gameEventCountDown.cbCountDownBegin ();
					}
					float elapsedIntervelPerSecs = 0.0f;
					float waitInterval = 1.0f/fps;
					int totalElapsedIntervalInSec = timer - remainingTimeSecs;
					SetPickCounterStatus (totalElapsedIntervalInSec, timer);
					// Starting scale is the remaining fraction of the timer. With 45 of 60 seconds
					// left: 45 * (1/480) * 8 = 0.75.
					float scaleValue = Convert.ToInt32 (endTimeInSec.Subtract(DateTime.Now.ToLocalTime ()).TotalSeconds) * diff * fps;
				
					while (remainingTimeSecs > 0) {
						gameClockGo.transform.localScale = new Vector3(scaleValue, 1, 1);
						elapsedIntervelPerSecs += waitInterval;
						// waitInterval*fps is one second; 0.125 added eight times is exactly 1.0,
						// so a whole second is counted on every eighth step.
						if( elapsedIntervelPerSecs >= (waitInterval * fps) ) {
							elapsedIntervelPerSecs = 0;
							remainingTimeSecs--;
							totalElapsedIntervalInSec++;
							SetPickCounterStatus (totalElapsedIntervalInSec, timer);
							// Ends early when the wall clock passes the end time, even if steps
							// lagged behind.
							if ( endTimeInSec.Ticks <= DateTime.Now.Ticks) {
								break;
							}
						}
						// Each step takes 1/480 off for a 60 second timer, which is 1/60 per
						// second, so a 0.75 bar reaches zero after 45 seconds.
						scaleValue -= diff;
						if(scaleValue <= 0) {
							break;
						}
						yield return new WaitForSeconds ((float)waitInterval);
					}
				}
			}
			ResetGameClock ();
			isCountDownOn = false;
			// The clock ran out, so an open drive-picks panel stops taking bets.
			if( gamePlayInfo.DrivePicks != null && gamePlayInfo.DrivePicks.IsDrivePicksShowing) {
				gamePlayInfo.DrivePicks.IsBetAllowed =  false;
			}
			if ( gameEventCountDown.cbListener != null) {
				gameEventCountDown.cbListener (gameEventCountDown.obj);
			}
		}
	}

	/// <summary>
	/// Splits the timer into thirds with integer division and colors the bar by elapsed seconds.
	/// For 60: elapsed 0–19 gets the first color, 20–39 the second, 40 and up the third. With a
	/// timer under 3 the midpoint is 0, so the third color always shows.
	/// </summary>
	private void SetPickCounterStatus (int frameCount, int noOfFrames)
	{
		int midFramePt = noOfFrames/3;
		UILabel lbl = gameClockStatusGo.GetComponent <UILabel> ();
		UISprite gameClockSprite = gameClockGo.GetComponent <UISprite> ();
		if (frameCount < midFramePt) {
			gameClockSprite.color =  JalvabexUtils.HexToColor ("9AEA1B");
		} else if( frameCount >= midFramePt && frameCount < midFramePt*2) {
			gameClockSprite.color =  JalvabexUtils.HexToColor ("FFCC00");
		} else {
			gameClockSprite.color =  JalvabexUtils.HexToColor ("F20000");
		}
	}

	/// <summary>
	/// Begin callback for the drive-picks countdown; betting opens only once the clock really
	/// starts.
	/// </summary>
	private void DrivePicksCounterStarted ()
	{
		gamePlayInfo.DrivePicks.IsBetAllowed = true;
	}
	
	/// <summary>
	/// Stops the running clock and hides it. Because CountDown is stopped and not left to finish,
	/// its cbListener is not called.
	/// </summary>
	public void ResetCountDown ()
	{
		StopCoroutine ("ShowMakeYouPicks");
		if (isCountDownOn) {
			isCountDownOn = false;
			StopCoroutine ("CountDown");
		}
		ResetGameClock ();
	}

	/// <summary>
	/// Collapses the bar to zero width, restores the starting color, clears the status text and
	/// hides both objects, ready for the next countdown.
	/// </summary>
	private void ResetGameClock ()
	{
		UISprite sprite = null;
		if (gameClockGo != null) {
			sprite = gameClockGo.GetComponent <UISprite> ();
			gameClockGo.transform.localScale = new Vector3 (0, 1, 1);
			sprite.color = JalvabexUtils.HexToColor ("9AEA1B");
			gameClockGo.SetActive (false);
		}
		if (gameClockStatusGo != null) {
			UILabel lbl = gameClockStatusGo.GetComponent <UILabel> ();
			lbl.text = string.Empty;
			gameClockStatusGo.SetActive (false);
		}
	}

	/// <summary>
	/// Handles only successful replies while game state exists; any failure just hides the status
	/// dialog. If gamePlayInfo is null, a success returns without hiding it.
	/// </summary>
	public override void SFSResponse (ResponseStatus status, SFSResponseType type, string cmd = "Null", object data = null, string errorMsg = "Null")
	{
		switch (status) {
		case ResponseStatus.Success:
			if (gamePlayInfo == null) {
				return;
			}
			if( type ==  SFSResponseType.Login ) {
				// After a relogin with a game still running in SOC mode, it shows a rejoin
				// message, resets local state and asks the server to join the same user game
				// again.
				if (gamePlayInfo.UserGameId != null && gamePlayInfo.UserGameId.Length > 0) {
					if (Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.SOC && !gamePlayInfo.IsGameOver ) {
						StatusDialog.Show (Localization.Get ("GAMEPLAY_REJOIN_MSG"), string.Empty);
						ResetGameState ();
						SFSData sfsData = new SFSData ();
						sfsData.UserGameId = gamePlayInfo.UserGameId;
						SFSManager.RequestHandler.GameJoin (sfsData);
						JalvabexUtils.Log ("Relogin success game join request initiated for social game : " + gamePlayInfo.UserGameId, 300);
					}
				} else {
					StatusDialog.Hide ();
					JalvabexUtils.Log ("Relogin success user in game result screen ", 300);
				}
			} else if (type == SFSResponseType.ExtensionResponse) {
				// Only these three commands carry play-field data; other extension commands fall
				// through unhandled.
				if ( ("GameJoin".Equals (cmd) || "BetResolution".Equals (cmd) || "UserGameInfo".Equals (cmd)) && data != null) {
					PlayFieldResponse res = PlayFieldResponse.JSONToPlayField (data.ToString ());
					if( res != null && res.UserGameId != null) {
						// Replies for any other user game are ignored.
						if (!res.UserGameId.Equals (gamePlayInfo.UserGameId)) {
							return;
						}
						if ("GameJoin".Equals (cmd)) {
							// A join reply replaces the global game data before the subclass
							// handler reads it, and it is not passed on to GameEventsHandler.
							SFSManager.GamePlayData = res;
							GameJoinResponseHandler (res);
							StatusDialog.Hide ();
							return;
						}
						GameEventsHandler (res);
					}
				}
			}
			break;
		default:
			StatusDialog.Hide ();
			break;
		}
	}

	/// <summary>
	/// Hooks each subclass supplies. SFSResponse calls ResetGameState, GameJoinResponseHandler and
	/// GameEventsHandler, and StartDrivePicks wires DenyDrivePicksListener as the drive-picks
	/// countdown end callback.
	/// </summary>
	protected abstract void GetPicks (GameScreen gs, int page = 1);

	protected abstract void QuickPicksListener (HTTPResponse response);

	protected abstract void ShortQuickPicksListener (HTTPResponse response);

	protected abstract void TeamPicksListener (HTTPResponse response);

	protected abstract void PlayerPicksListener (HTTPResponse response);

	protected abstract void PropPicksListener (HTTPResponse response);

	protected abstract void OnClickPickFields (PickPositionDetail ppd);

	protected abstract void GetOddsListener (HTTPResponse response);

	protected abstract void OnClickSubmit (object arg);

	protected abstract void AddPicks (Odds odds, string pc, HTTPResponseDelegate listener);

	protected abstract void AddPicksListener (HTTPResponse response);
	
	protected abstract void ResetGameState ();

	protected abstract void GameJoinResponseHandler (PlayFieldResponse pfRes);
	
	protected abstract void GameEventsHandler (PlayFieldResponse pfRes);
	
	protected abstract void PickResultHandler (PlayFieldResponse pfRes);
	
	protected abstract bool HandleGameEventNotifications (GameNotifications gn, string pref);
	
	protected abstract bool HandleGameNotifications (GameNotifications gn, string pref);

	public abstract void OnClickAddChips ();
	
	protected abstract void GetChipsListener (HTTPResponse response);
	
	protected abstract void OnClickAddChipsPackage (string packageID, GameObject popupGO);

	protected abstract void AddChipsListener (HTTPResponse response);
	
	protected abstract void ShowGameResultPopup (PlayFieldResponse pfRes);

	protected abstract void DrivePicksHandler (GameNotifications gn);

	public abstract void DenyDrivePicksListener (object obj);

	public abstract void ActivateRegularPicks (bool isActive);

	/// <summary>
	/// Unity's bool check on an object is false both for null and for an already destroyed object,
	/// so either is skipped.
	/// </summary>
	public void RemoveComponent (UnityEngine.Object comp)
	{
		if (comp) {
			NGUITools.DestroyImmediate (comp);
		}
	}
	
	void OnScrollStart ()
	{
		NGUITools.PlaySound (scrollSound);
	}

	/// <summary>
	/// State holder for one user game, read and written through plain properties by this class and
	/// its subclasses. The base class reads UserGameId to filter server replies and IsGameOver on
	/// relogin. It reads PicksLeft, Iv, InitialChips and RebuyCount for the add-chips blink, and
	/// DrivePicks and UserGamePlayType for drive picks.
	/// </summary>
	protected class GamePlayInfo
	{
		private string userGameId;
		private bool isGameOver;
		private bool ppa;
		private int ppc;
		private string userName;
		private string userDispName;
		private List<PlayerRank> playerRankList;
		private double chipsBal;
		private double rebuyCount;
		/// <summary>
		/// Compared against 0 and -1 by the base class; StartCountDown treats -1 like a positive
		/// count.
		/// </summary>
		private int picksLeft;
		/// <summary>
		/// UpdateChipBalance starts the add-chips prompt when the balance drops below this.
		/// </summary>
		private double iv;
		private double initialChips;
		private int regularPicksCounter;
		private bool isBetAllowed;
		private bool isPropPicksAllowed;
		private bool isPro;
		private bool isUpdateQP;
		private bool isUpdateT;
		private bool isUpdateP;
		private bool isUpdatePP;
		private bool isUpdatePPO;
		private bool isUpdatePPD;
		private bool isGetTeamDrivePicks;
		private bool isGetPlayerDrivePicks;
		private string utcGameStartTime;
		private string ballPossession;
		private DrivePicksInfo drivePicksInfo;
		private GameNotifications gn;
		private RepeatPicksInfo repeatQuickPicks;
		private RepeatPicksInfo repeatTeamPicks;
		private RepeatPicksInfo repeatPlayerPicks;
		private RepeatPicksInfo repeatPlayerPicksOffense;
		private RepeatPicksInfo repeatPlayerPicksDefense;
		private Dictionary<string, double> betAmtAccumulation;
		private PlayEvent pe;
		private string pref;
		/// <summary>
		/// CloseDrivePicks keeps drive-pick coins and the showing flag when this equals
		/// "DRIVEPICKS".
		/// </summary>
		private string userGamePlayType;
		private GameStartDetails gsDet;
		private Dictionary <string, OnDeckPendingEvent> odpeList;
		private bool isGameStart;

		public GamePlayInfo () {

		}

		public string UserGameId {
			get {
				return userGameId;
			}
			set {
				userGameId = value;
			}
		}

		public bool IsGameOver {
			get {
				return isGameOver;
			}
			set {
				isGameOver = value;
			}
		}

		public bool IsPendingPicksAvailable {
			get {
				return ppa;
			}
			set {
				ppa = value;
			}
		}

		public int PendingPicksCount {
			get {
				return ppc;
			}
			set {
				ppc = value;
			}
		}
		
		public string UserName {
			get {
				return userName;
			}
			set {
				userName = value;
			}
		}
		
		public string UserDispName {
			get {
				return userDispName;
			}
			set {
				userDispName = value;
			}
		}
		
		public List<PlayerRank> PlayerRankList {
			get {
				return playerRankList;
			}
			set {
				playerRankList = value;
			}
		}
		
		public double ChipsBal {
			get {
				return chipsBal;
			}
			set {
				chipsBal = value;
			}
		}
		
		public double RebuyCount {
			get {
				return rebuyCount;
			}
			set {
				rebuyCount = value;
			}
		}
		
		public int PicksLeft {
			get {
				return picksLeft;
			}
			set {
				picksLeft = value;
			}
		}
		
		public double Iv {
			get {
				return iv;
			}
			set {
				iv = value;
			}
		}
		
		public double InitialChips {
			get {
				return initialChips;
			}
			set {
				initialChips = value;
			}
		}
		
		public int RegularPicksCounter {
			get {
				return regularPicksCounter;
			}
			set {
				regularPicksCounter = value;
			}
		}
		
		public bool IsBetAllowed {
			get {
				return isBetAllowed;
			}
			set {
				isBetAllowed = value;
			}
		}
		
		public bool IsPropPicksAllowed {
			get {
				return isPropPicksAllowed;
			}
			set {
				isPropPicksAllowed = value;
			}
		}

		public bool IsPro {
			get {
				return isPro;
			}
			set {
				isPro = value;
			}
		}

		public bool IsUpdateQP {
			get {
				return isUpdateQP;
			}
			set {
				isUpdateQP = value;
			}
		}

		public bool IsUpdateT {
			get {
				return isUpdateT;
			}
			set {
				isUpdateT = value;
			}
		}

		public bool IsUpdateP {
			get {
				return isUpdateP;
			}
			set {
				isUpdateP = value;
			}
		}

		public bool IsUpdatePP {
			get {
				return isUpdatePP;
			}
			set {
				isUpdatePP = value;
			}
		}
		
		public bool IsUpdatePPO {
			get {
				return isUpdatePPO;
			}
			set {
				isUpdatePPO = value;
			}
		}
		
		public bool IsUpdatePPD {
			get {
				return isUpdatePPD;
			}
			set {
				isUpdatePPD = value;
			}
		}

		public bool IsGetTeamDrivePicks {
			get {
				return isGetTeamDrivePicks;
			}
			set {
				isGetTeamDrivePicks = value;
			}
		}

		public bool IsGetPlayerDrivePicks {
			get {
				return isGetPlayerDrivePicks;
			}
			set {
				isGetPlayerDrivePicks = value;
			}
		}

		public string UTCGameStartTime {
			get {
				return utcGameStartTime;
			}
			set {
				utcGameStartTime = value;
			}
		}

		public string BallPossession {
			get {
				return ballPossession;
			}
			set {
				ballPossession = value;
			}
		}

		public DrivePicksInfo DrivePicks {
			get {
				return drivePicksInfo;
			}
			set {
				drivePicksInfo = value;
			}
		}

		public GameNotifications Gn {
			get {
				return gn;
			}
			set {
				gn = value;
			}
		}

		public RepeatPicksInfo RepeatQuickPicks {
			get {
				return repeatQuickPicks;
			}
			set {
				repeatQuickPicks = value;
			}
		}

		public RepeatPicksInfo RepeatTeamPicks {
			get {
				return repeatTeamPicks;
			}
			set {
				repeatTeamPicks = value;
			}
		}

		public RepeatPicksInfo RepeatPlayerPicks {
			get {
				return repeatPlayerPicks;
			}
			set {
				repeatPlayerPicks = value;
			}
		}
		
		public RepeatPicksInfo RepeatPlayerPicksOffense {
			get {
				return repeatPlayerPicksOffense;
			}
			set {
				repeatPlayerPicksOffense = value;
			}
		}
		
		public RepeatPicksInfo RepeatPlayerPicksDefense {
			get {
				return repeatPlayerPicksDefense;
			}
			set {
				repeatPlayerPicksDefense = value;
			}
		}

		public Dictionary<string, double> BetAmtAccumulation {
			get {
				return betAmtAccumulation;
			}
			set {
				betAmtAccumulation = value;
			}
		}

		public PlayEvent PlayEvent {
			get {
				return pe;
			}
			set {
				pe = value;
			}
		}

		public string Pref {
			get {
				return pref;
			}
			set {
				pref = value;
			}
		}

		public string UserGamePlayType {
			get {
				return userGamePlayType;
			}
			set {
				userGamePlayType = value;
			}
		}

		public Dictionary <string, OnDeckPendingEvent> OdpeList {
			get {
				return odpeList;
			}
			set {
				odpeList = value;
			}
		}

		public GameStartDetails GameStartDet {
			get {
				return gsDet;
			}
			set {
				gsDet = value;
			}
		}

		public bool IsGameStart {
			get {
				return isGameStart;
			}
			set {
				isGameStart = value;
			}
		}
	}

	/// <summary>
	/// Plain data holder whose instances are kept in GamePlayInfo's repeat-picks properties; the
	/// base class itself reads none of its values.
	/// </summary>
	protected class RepeatPicksInfo
	{
		private double tpa;
		private List<int> pickIds;
		private bool isEnabled;
		private string pref;

		public RepeatPicksInfo () {

		}

		public double Tpa {
			get {
				return tpa;
			}
			set {
				tpa = value;
			}
		}

		public List<int> PickIds {
			get {
				return pickIds;
			}
			set {
				pickIds = value;
			}
		}

		public bool IsEnabled {
			get {
				return isEnabled;
			}
			set {
				isEnabled = value;
			}
		}

		public string Pref {
			get {
				return pref;
			}
			set {
				pref = value;
			}
		}
	}

	/// <summary>
	/// Pick slot data handed to OnClickPickFields.
	/// </summary>
	public class PickPositionDetail
	{
		private string pc;
		private PickItem pi;

		public PickPositionDetail () {
			
		}

		public string Pc {
			get {
				return pc;
			}
			set {
				pc = value;
			}
		}

		public PickItem Pi {
			get {
				return pi;
			}
			set {
				pi = value;
			}
		}
	}

	/// <summary>
	/// Marks drive picks as showing and, when the notification has a timer, replaces any running
	/// clock with a drive-picks countdown. That countdown opens betting when it begins and calls
	/// DenyDrivePicksListener when it ends. In both branches the header brief is updated and coins
	/// from earlier drive picks are redrawn.
	/// </summary>
	public void StartDrivePicks () {
		if ( gamePlayInfo.DrivePicks != null) {
			gamePlayInfo.DrivePicks.IsDrivePicksShowing = true;
			if (gamePlayInfo.DrivePicks.Gn != null && gamePlayInfo.DrivePicks.Gn.Timer > 0) {
				if (isCountDownOn) {
					ResetCountDown ();
				}
				// Passed through StartCountDown, so a timer over 120 seconds starts no clock and
				// betting never opens.
				GameEventCountDown gameEventCountDown = new GameEventCountDown (gamePlayInfo.DrivePicks.Gn.Timer, null);
				gameEventCountDown.eventRecvTimeInMilliSec = gamePlayInfo.DrivePicks.Gn.NotifRecvTime;
				gameEventCountDown.cbCountDownBegin = DrivePicksCounterStarted;
				gameEventCountDown.cbListener = DenyDrivePicksListener;
				if (gamePlayInfo.DrivePicks.DrivePicksGo != null) {
					DrivePicksHandler dpHandler = gamePlayInfo.DrivePicks.DrivePicksGo.GetComponent <DrivePicksHandler> ();
					dpHandler.ChangeHeaderBrief (true);
				}
				StartCountDown (gameEventCountDown);
			} else {
				if (gamePlayInfo.DrivePicks.DrivePicksGo != null) {
					DrivePicksHandler dpHandler = gamePlayInfo.DrivePicks.DrivePicksGo.GetComponent <DrivePicksHandler> ();
					dpHandler.ChangeHeaderBrief (false);
				}
				JalvabexUtils.Log ("failed to start" + gamePlayInfo.DrivePicks.IsBetAllowed.ToString (), 300);
			}
			PlaceDrivePicks ();
		}
	}

	/// <summary>
	/// Picks the saved amounts for team ("T") or player ("P") drive picks and redraws their coins
	/// without animation; any other Pc draws nothing. DrivePicks must not be null here.
	/// </summary>
	public void PlaceDrivePicks ()
	{
		Dictionary <string, double> existingDPPAccumulation = null;
		if (gamePlayInfo.DrivePicks.Pc != null && gamePlayInfo.DrivePicks.Pc.Equals ("T")) {
			existingDPPAccumulation = gamePlayInfo.DrivePicks.TeamPicksBetAmtAccumulation;
		} else if (gamePlayInfo.DrivePicks.Pc != null && gamePlayInfo.DrivePicks.Pc.Equals ("P")) {
			existingDPPAccumulation = gamePlayInfo.DrivePicks.PlayerDrivePicksAccumulation;
		}
		if (existingDPPAccumulation != null && existingDPPAccumulation.Count > 0) {
			SetNoCoinAnimation (true, "DP", existingDPPAccumulation);
		}
	}

	/// <summary>
	/// Destroys every drive-pick coin and then clears the map; the clear is after the loop so the
	/// key collection isn't changed while it is being enumerated.
	/// </summary>
	public void ClearDrivePicksCoins ()
	{
		if (drivePicksCoinGo != null && drivePicksCoinGo.Count > 0) {
			Dictionary<string, GameObject>.KeyCollection coinKeys = drivePicksCoinGo.Keys;
			foreach (string key in coinKeys) {
				GameObject coinObject = null;
				if (drivePicksCoinGo.TryGetValue (key, out coinObject)) {
					NGUITools.DestroyImmediate (coinObject);
				}
			}
			drivePicksCoinGo.Clear ();
		}
	}

	/// <summary>
	/// Stops the clock only when drive-pick betting is open, since only then is the running
	/// countdown the drive-picks one; a regular countdown keeps going. It then closes betting and
	/// destroys the panel object.
	/// </summary>
	public void CloseDrivePicks ()
	{
		if (gamePlayInfo.DrivePicks != null) {
			if (isCountDownOn && gamePlayInfo.DrivePicks.IsBetAllowed) {
				ResetCountDown ();
			}
			gamePlayInfo.DrivePicks.IsBetAllowed = false;
			if (gamePlayInfo.UserGamePlayType == null || !gamePlayInfo.UserGamePlayType.Equals ("DRIVEPICKS")) {
				ClearDrivePicksCoins ();
				gamePlayInfo.DrivePicks.IsDrivePicksShowing = false;
			}
			if (gamePlayInfo.DrivePicks.DrivePicksGo != null) {
				NGUITools.DestroyImmediate (gamePlayInfo.DrivePicks.DrivePicksGo);
				gamePlayInfo.DrivePicks.DrivePicksGo = null;
			}
		}
	}

	/// <summary>
	/// Places a bet coin under the object found by tag or by name, once for each key. Nothing
	/// happens when the key is empty, the amount is not positive or the object isn't found. "DP"
	/// picks go into drivePicksCoinGo and anything else into regularPicksCoinGo.
	/// </summary>
	public void SetCoinAnimation (string key, bool isTag, double pa, string pickType, bool isAnimationSet)
	{		
		GameObject finalGO = null;
		if (key != null && key.Length > 0 && pa > 0) {
			if (isTag) {
				finalGO = JalvabexUtils.GoWithTag (key);
			} else {
				finalGO = GameObject.Find (key);
			}
		}
		if (finalGO != null) {
			// Any old coin for this key is destroyed and removed first, so the Add calls below
			// never hit a duplicate key.
			if (pickType != null && pickType.Equals ("DP")) {
				GameObject coinObject = null;
				if (drivePicksCoinGo.TryGetValue (key, out coinObject)) {
					NGUITools.DestroyImmediate (coinObject);
					drivePicksCoinGo.Remove (key);
				}
			} else if (regularPicksCoinGo.Count > 0 &&  regularPicksCoinGo.ContainsKey (key)) {
				GameObject coinObject = null;
				if (regularPicksCoinGo.TryGetValue (key, out coinObject)) {
					NGUITools.DestroyImmediate (coinObject);
					regularPicksCoinGo.Remove (key);
				}
			}
			GameObject anchorGO = null;
			// The animated prefab is for a new bet; the static one redraws earlier bets.
			if (isAnimationSet) {
				anchorGO = Resources.Load("BetAnimation", typeof(GameObject)) as GameObject;
			} else {
				anchorGO = Resources.Load("BetCoin_NoAnimation") as GameObject;
			}
			if (anchorGO != null) {
				anchorGO = NGUITools.AddChild (finalGO, anchorGO);
				if (pickType != null && pickType.Equals ("DP")) {
					drivePicksCoinGo.Add (key, anchorGO);
				} else {
					regularPicksCoinGo.Add (key, anchorGO);
				}
				
			}
			if (anchorGO != null) {
				if (pickType != null && pickType.Equals ("DP")) {
					anchorGO.name = "BetCoinAnimation_DrivePicks";
				} else {
					anchorGO.name = "BetCoinAnimation";
				}
				BetAnimation ba = anchorGO.GetComponent <BetAnimation> ();
				if (ba != null) {
					// Passes this controller and the amount to the coin's animation.
					ba.SetData (this, pa); // set bet animation data
				}
			}
		}
	}
	
	/// <summary>
	/// Redraws a static coin for every key in the map. Keys whose amount is zero or below are
	/// skipped by SetCoinAnimation's guard.
	/// </summary>
	public void SetNoCoinAnimation (bool isTagged, string userPickType, Dictionary <string, double> betAccumulation)
	{
		if (betAccumulation != null && userPickType != null) {
			Dictionary<string, double>.KeyCollection coinKeys = betAccumulation.Keys;
			foreach (string key in coinKeys) {
				double lna;
				if (betAccumulation.TryGetValue (key, out lna)) {
					SetCoinAnimation (key, isTagged, lna, userPickType, false);
				}
			}
		}
	}

	/// <summary>
	/// Destroys only regular-pick coins and empties their map; drive-pick coins stay.
	/// </summary>
	public void RemoveAllCoinAnimation ()
	{
		Dictionary<string, GameObject>.KeyCollection coinKeys = regularPicksCoinGo.Keys;
		foreach (string key in coinKeys) {
			GameObject coinObject = null;
			if ( regularPicksCoinGo.TryGetValue (key, out coinObject) && coinObject != null) {
				NGUITools.DestroyImmediate (coinObject);
			}
		}
		regularPicksCoinGo.Clear ();
	}

	/// <summary>
	/// Shows the given alert with its action routed to the network manager's listener. The status
	/// dialog is hidden even when no alert is given.
	/// </summary>
	public void PaymentInitFailed (int statusCode, AlertDialogInfo aInfo)
	{
		JalvabexUtils.Log ("called", 300);
		if (aInfo != null) {
			aInfo.actionCB = NetworkConnectionManager.AlertDialogActionListener;
			AlertDialog.Instance.Create (aInfo);
		}
		StatusDialog.Hide ();
	}
	
	public void PaymentFailed (int statusCode, AlertDialogInfo aInfo)
	{
		JalvabexUtils.Log ("called", 300);
		if (aInfo != null) {
			aInfo.actionCB = NetworkConnectionManager.AlertDialogActionListener;
			AlertDialog.Instance.Create (aInfo);
		}
		StatusDialog.Hide ();
	}
	
	/// <summary>
	/// Builds a simple alert from the result text; an empty or null result only hides the status
	/// dialog.
	/// </summary>
	public void PaymentCancled (string result)
	{
		JalvabexUtils.Log ("called", 300);
		if (result != null && result.Length > 0) {
			AlertDialogInfo aInfo = AlertDialog.GetSimpleAlertDialog (result);
			aInfo.actionCB = NetworkConnectionManager.AlertDialogActionListener;
			AlertDialog.Instance.Create (aInfo);
		}
		StatusDialog.Hide ();
	}
}
