/*
 * Persistent singleton that owns the current game state and view. Assigning CurrState takes a
 * one-scene lock, ends the current scene manager's state, and maps the GameState to a level that
 * ProcessAsyncLevelLoad loads asynchronously behind a transition dialog. The coroutine waits until
 * mSceneManager is assigned and reports mIsLevelProcessed. It then commits the state, releases the
 * lock and notifies both the manager and StateUpdateCB. View changes go through CurrView, which
 * asks the scene manager to show the view before recording it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GarsaVik.SceneManager.New;
using UnityEngine;

// Controller class for user-based interaction with the view... [ Controller  in MVC ]
public class ViewController : MonoBehaviour 
{
	#region Variables Declarations
	private static ViewController mInstance = null;

	public GameState mPrevSceneID = GameState.None;
	private GameState mSceneID = GameState.None;

	/// <summary>
	/// Optional one-shot return target, used by SwitchToPrevState when the current state equals
	/// CachedScene.
	/// </summary>
	public SwitchBackData SwitchBackState;

    public OnSceneLoadedListner StateUpdateCB;
    public OnViewUpdate ViewUpdateCB;

    int mViewID = -1;
    public int mPrevViewID = -1;
    
    string mCurrViewName;
    string mPrevViewName;
	#endregion

    /// <summary>
    /// This is non-None while a switch is in progress, and CurrState assignments are dropped until
    /// it returns to None.
    /// </summary>
    private GameState mProcessingScene = GameState.None;

    [HideInInspector]
    public GarsaVik.SceneManager.New.SceneManager mSceneManager;

    public class SwitchBackData
    {
        public GameState CachedScene;
        public GameState SwitchBackState;
    }

    #region Public Properties

    public static ViewController pInstance 
	{
		get 
		{
            // The instance is created on first access, on a new GameObject that is kept across
            // level loads.
            if (mInstance == null) {
                mInstance = new GameObject("GameController").AddComponent<ViewController>();
                DontDestroyOnLoad(mInstance.gameObject);
            }

            return mInstance;
		}
	}

    public bool pIsGameActive {
        get {
            // True only while the loaded level is Jalvabex_NFLGame.
            return Application.loadedLevelName == "Jalvabex_NFLGame";
        }
    }

	public GameState CurrState {

		get 
		{
			// With no scene manager attached, as during a load, the state reads None and mSceneID
			// is overwritten.
			if(mSceneManager == null) {
				mSceneID = GameState.None;
			}

			return mSceneID;
		}
		set 
		{
            // Only one Scene Event can be processed at a given time...
            if (mProcessingScene == GameState.None) {
                mProcessingScene = value;
                SwitchScene(value);
            }
		}
	}

    public int CurrView 
	{
		get 
		{
            return mViewID;
		}

		//setter for mViewID ,
		set 
		{
			if(mSceneManager == null) {
				return;
			}

            // The view is recorded only when the scene manager accepts it, and the names passed to
            // ViewUpdateCB come from earlier CurrViewName assignments.
            if (mSceneManager.UpdateView (value)) {
                mPrevViewID = mViewID;
                mViewID = value;

                if (mSceneManager != null) {
                    mSceneManager.OnViewUpdated(CurrState, mViewID, mPrevViewID);

                    if (ViewUpdateCB != null) {
                        ViewUpdateCB(CurrState, mViewID, mPrevViewID, CurrViewName, mPrevViewName);
                    }
                }
            }
		}
	}

	public string CurrViewName 
	{
		get 
		{
            return mCurrViewName;
		}
		
		set 
		{
            // Every assignment shifts the current name into the previous one, even when the name
            // is unchanged.
            mPrevViewName = mCurrViewName;
            mCurrViewName = value;
		}
	}

	#endregion
    private void Start()
    {

    }

    private void Update()
    {

    }

    // Controller Switching Block
    private void SwitchScene(GameState gameState)
    {
        JalvabexUtils.Log("[" + ToString() + "] || CurrSceneID : " + CurrState.ToString() + " || Switching To : " + gameState.ToString()
        + "\n CurrScenaName :" + Application.loadedLevelName, 300);
        
        // EndState runs before the case is chosen, so it also runs when the GameHistory request is
        // refused.
        if(mSceneManager != null) {
            mSceneManager.EndState();
        }

        switch (gameState)
        {
            // No level load happens here, so the state is set and the lock released directly,
            // without updating mPrevSceneID or raising callbacks.
            case GameState.FlashScreen:
                mSceneID = GameState.FlashScreen;
                mProcessingScene = GameState.None;
                break;
            
            case GameState.MultiProductLobby:
                LoadLevelAsync("Jalvabex_Multi_Product_Lobby");
                break;

            case GameState.GameLobby:
                LoadLevelAsync("Jalvabex_GameLobby");
                break;

            case GameState.GameSelect:
                LoadLevelAsync("Jalvabex_GameSelect");
                break;

            case GameState.HtpScreen:
                LoadLevelAsync("Jalvabex_HTP_PRO");
                break;

            case GameState.LoginScreen:
                LoadLevelAsync("Jalvabex_Login");
                break;
            case GameState.ActiveGames:
                LoadLevelAsync("Jalvabex_ActiveGames");
                break;
            case GameState.FantasyActiveGames:
                LoadLevelAsync("Jalvabex_FantasyActiveGames");
                break;

           case GameState.FantasyGameSelect:
                LoadLevelAsync("Jalvabex_FantasyGameSelect");
                break;

           case GameState.SideBetsMarket:
                LoadLevelAsync("Jalvabex_SideBetMarket");
                break;

            case GameState.UserProfile:
                LoadLevelAsync("Jalvabex_UserProfile");
                break;

            case GameState.TransactionHistory:
                LoadLevelAsync("Jalvabex_TransactionHistory");
                break;

            case GameState.SETTINGS:
                LoadLevelAsync("Jalvabex_Settings");
                break;

            case GameState.CREDITS:
                LoadLevelAsync("Jalvabex_Credits");
                break;

            case GameState.ACCOUNTFUNDS:
                LoadLevelAsync("Jalvabex_AccountFunds");
                break;

            case GameState.WITHDRAW_FUNDS:
                LoadLevelAsync("Jalvabex_WithdrawFunds");
                break;

            case GameState.ADD_FUNDS:
                LoadLevelAsync("Jalvabex_AddFunds");
                break;

            case GameState.NFLGamePlay:
                LoadLevelAsync("Jalvabex_NFLGame");
                break;

            case GameState.ActivePicks:
                LoadLevelAsync("Jalvabex_ActivePicks");
                break;

            case GameState.GameHistory:
                // Outside SOC mode the request is refused and the lock is released.
                if (Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.SOC) {
                    LoadLevelAsync("Jalvabex_GameHistory");
                }
                else {
                    mProcessingScene = GameState.None;
                }
                break;
                
            case GameState.BuyChips:
                LoadLevelAsync("Jalvabex_BuyChips");
                break;

            case GameState.HelpAndSupport:
                LoadLevelAsync("Jalvabex_HelpAndSupport");
                break;
        }
    }

    private void LoadLevelAsync(string levelName)
    {
        // The transition dialog is skipped while in the FlashScreen state, or for a level named
        // Jalvabex_HTP.
        if(this.mSceneID != GameState.FlashScreen && ("Jalvabex_HTP").Equals(levelName) == false)
        {
            StatusDialog.ShowTransitionDialouge();
        }

        StartCoroutine("ProcessAsyncLevelLoad", levelName);
    }

	IEnumerator ProcessAsyncLevelLoad(string levelName)
	{
        yield return new WaitForSeconds(0.1f);

        // Destroying the old manager runs its OnDestroy, which calls EndState and clears the SFS
        // listener.
        if(mSceneManager != null) {
            Destroy(mSceneManager);
        }

        mSceneManager = null;

        // This load replaces the current scene, and the singleton survives because of
        // DontDestroyOnLoad.
        AsyncOperation mLevelLoadOperation = Application.LoadLevelAsync(levelName);
        yield return mLevelLoadOperation;
        
        if(!Application.loadedLevelName.Equals("Jalvabex_Login"))
          StatusDialog.ShowTransitionDialouge();
        
        // If no manager is assigned, or it never reports processed, the coroutine keeps waiting
        // and the lock stays held.
        while(mSceneManager == null) {
            yield return null;
        }

        while (!mSceneManager.mIsLevelProcessed) {
            yield return null;
        }
        
        StatusDialog.HideTransitionDialouge();
        
        // Example: when switching from GameLobby to BuyChips, mPrevSceneID becomes GameLobby and
        // mSceneID becomes BuyChips. The lock is released before the callbacks, so they may start
        // another switch.
        mPrevSceneID = mSceneID;
        mSceneID = mProcessingScene;
        mProcessingScene = GameState.None;
        
        mSceneManager.OnStateUpdated(mSceneID, mPrevSceneID);

        if (StateUpdateCB != null) {
            StateUpdateCB(mSceneID, mPrevSceneID);
        }
    }

    public void SwitchToPrevState() {
        // Example: with CachedScene BuyChips and SwitchBackState GameLobby while in BuyChips, this
        // goes to GameLobby and clears the record; otherwise it goes to mPrevSceneID. The record
        // is cleared even if the lock drops the assignment.
        if (SwitchBackState != null && SwitchBackState.CachedScene == ViewController.pInstance.CurrState) {
            CurrState = SwitchBackState.SwitchBackState;
            SwitchBackState = null;
        }
        else {
            CurrState = mPrevSceneID;
        }
    } 

    private void UpdateDataCollector() {
    }
   
}
