using UnityEngine;
using GarsaVik;
using SimpleJSON;

public class PickTypePopup : MonoBehaviour
{

    public UIButton _closeButton;
    public UIButton _DrivePicks;
    public UIButton _PlayByPlay;

    public enum GameTypePopup
    {
        PlayNow,
        ActiveGames,
        GameSelect
    }
    /// <summary>
    /// Static, so the filter chosen before opening the popup carries over to every instance.
    /// </summary>
    static GameTypePopup mFilterType;
    public static GameTypePopup pFilterType {
        get {
            return mFilterType;
        }
        set {
            mFilterType = value;
        }
    }

    int currentPage = 1;
    int itemperPage = 10;

    // Use this for initialization
    void Start()
    {

        if (Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.FAN)
        {
            _PlayByPlay.gameObject.SetActive(false);
        }
    }

    // Each opening makes it the lobby's view, so back closes it, and subscribes to the back
    // action; ClosePopup must unsubscribe or a closed popup would still be called.
    void OnEnable()
    {
        ViewController.pInstance.CurrView = (int)GameLobbyView.GAME_TYPE_POPUP;
        ViewController.pInstance.mSceneManager.BackActionReciverCB += OnClickBackListner;
    }

    // Update is called once per frame
    void Update()
    {
   

    }

    public void OnClickPlayByPlay(){
		OnClickPlayNow( "PLAYBYPLAY",pFilterType);
    }

    public void OnClickDrivePicks(){
		OnClickPlayNow("DRIVEPICKS",pFilterType);
    }

    public void OnClickClosePopup(){
        // Closing goes through the back action so it follows the same path as the device back
        // button.
        ViewController.pInstance.mSceneManager.TriggerBackAction();
    }

    void OnClickBackListner(GameObject scenemanagerGO)
    {
            ClosePopup();
    }

    void ClosePopup()
    {
        ViewController.pInstance.mSceneManager.BackActionReciverCB -= OnClickBackListner;
        NGUITools.SetActive(this.gameObject, false);
    }

	public void OnClickPlayNow(string type, GameTypePopup gtPP)
    {
        StatusDialog.ShowTransitionDialouge();
        Constants.GameModeType = type;
        // Only social mode sends a request; in other modes GameModeType is set, the transition
        // dialog is hidden again and no request is made here.
        if (Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.SOC)
        {
			SocialGameEventHandler mSocialGameEventHandler = new SocialGameEventHandler();
			JSONNode jData = JSON.Parse("{}");
            jData.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
            // Requests page 1 with 10 items per page.
            jData.Add("ipp", itemperPage.ToString());
            jData.Add("cp", currentPage.ToString());
			jData.Add("gpt", type);

			switch (gtPP)
			{
				case GameTypePopup.PlayNow:
                    // PlayNow and ActiveGames call the same request and differ only in the boolean
                    // flag.
                    mSocialGameEventHandler.ActiveGames(jData.ToString(), true);
					break;
				case GameTypePopup.ActiveGames:
                    mSocialGameEventHandler.ActiveGames(jData.ToString(), false);
					break;
				case GameTypePopup.GameSelect:
					// GameSelect ignores the paging data built above.
					mSocialGameEventHandler.GameList(true);
					break;
			}
        }
        else
        {
            StatusDialog.Hide();
        }
    }
}
