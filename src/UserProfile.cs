/*
 * Runs the player profile screen. StartState asks the server for the profile, and
 * GetUserProfileListener fills the record, balances, favourite team, avatar and three
 * recent-trophy slots from the reply, caching it in upRes. Two views, the profile and the avatar
 * picker, are chosen through pCurrState, which stores a ProfileState number in ViewController.
 * UpdateView shows or hides the picker for those numbers. The team list and avatar pages are
 * fetched only when their containers are empty, built from Resources prefabs, and each row's
 * buttons are bound to SetFavTeamReq or SetAvatharReq, whose listeners update upRes and the
 * visible widgets. Each HTTP request shows StatusDialog before sending, and its listener hides it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GarsaVik.Payment;
using GarsaVik.UserProfileInfo;
using GarsaVik.HTTPService;
using GarsaVik.Auth.Request;
using GarsaVik.Auth.Respone;
using GarsaVik;
using GarsaVik.Notifications;
using GarsaVik.SceneManager.New;
using SFSAbstract;
/// <summary>
/// Overrides UpdateView, StartState, OnStateUpdated and OnClickBackListener from the project's
/// SceneManager; the remaining public methods are handlers for buttons, HTTP replies, native calls
/// and payment callbacks.
/// </summary>
public class UserProfile : GarsaVik.SceneManager.New.SceneManager
{
    /// <summary>
    /// Receives the record as Win-Loss-Draw text built in GetUserProfileListener.
    /// </summary>
    public UILabel record;
    public UILabel acc;
    public UILabel userName;
    public UILabel cb; //chips balance
    public UILabel pw; //partner wallet
    public UILabel pcb; //jalvabex chips balance
    public UILabel social_pcb; //jalvabex chips balance
    public UILabel title;

    public GameObject favTeam;
    public UIGrid favTeamGrid;

    public UILabel favTeamName;
    public GameObject favTeamJersy;
    public GameObject favTeamChevron;

    /// <summary>
    /// Label of the team row whose abbreviation matches FteamAbb, set while GetTeamListListener
    /// builds the rows.
    /// </summary>
    private UILabel selectedFavteam;

    public GameObject userAvatar;
    
    public GameObject _EditAvathars;
    public UITable avatharTable;
    public UIScrollView avatharScrollView;
    public UIPanel avatharUIPanel;

    /// <summary>
    /// Last parsed profile reply. SetFavTeamReq and SetAvatharReq dereference it to compare against
    /// the current choice, so they rely on the profile reply having arrived, and the set-listeners
    /// write the new choice back into it.
    /// </summary>
    UserProfileResponse upRes;
    /// <summary>
    /// Team picked in the latest SetFavTeamReq, kept so SetFavTeamListener can apply it when the
    /// reply succeeds.
    /// </summary>
    UserTeam setUserFavTeam;

    /// <summary>
    /// Last avatar page reply; OnScrollMoveStopped reads its IsNext to decide whether to request
    /// another page.
    /// </summary>
    AvatarRes avRes;
    /// <summary>
    /// Avatar picked in the latest SetAvatharReq, applied by SetUserProfileListener on success.
    /// </summary>
    AvatarUrlList setAvatharurl;

    /// <summary>
    /// Passed unchanged, together with consumerSecret, to the native InitTwitter call in
    /// OnClickTwitter.
    /// </summary>
    const string consumerKey = "YOUR_TWITTER_CONSUMER_KEY";
    const string consumerSecret = "YOUR_TWITTER_CONSUMER_SECRET";
    /// <summary>
    /// Passed unchanged to the native InitFaceBook call in OnClickFacebook.
    /// </summary>
    const string facebookAppId = "YOUR_FACEBOOK_APP_ID";

    /// <summary>
    /// Abbreviation of the favourite team from the profile reply; GetTeamListListener compares each
    /// team's Abbrivation with it to pre-toggle the matching row.
    /// </summary>
    private string FteamAbb;
    //assets
    public UILabel fundsTitle;
    public GameObject funds;
    public GameObject partnerwallet;
    public GameObject pickitchipsBal;
    public GameObject manageFundsBtn;
    public GameObject socialPickitchipsBal;
    public GameObject AccountsFundsHeaderGO;
    public GameObject socialMode;

    /// <summary>
    /// Static Java handles reassigned on every native call; the using blocks dispose the class
    /// object when each call returns.
    /// </summary>
    static AndroidJavaObject activityContext;
    static AndroidJavaClass activityClass;

    /// <summary>
    /// Prepended to the path returned by the native picker so loaders and LoadImage receive a file
    /// URL.
    /// </summary>
    private string pathprefix = "file://";
    private Texture2D tex2d;
    public UI2DSprite userAvatarPic;
    /// <summary>
    /// Set only by NativeResponse and read by LoadImage, so LoadImage needs a NativeResponse call
    /// first or it starts from an empty path.
    /// </summary>
    private string imagPath = string.Empty;
    public UIScrollView scrollviewSelect;
    public AudioClip scrolSound;

    /// <summary>
    /// Reads the integer view id held by ViewController and maps it to ProfileState. An id with no
    /// ProfileState member reads as NONE, which OnClickBackListener and the switch cases here
    /// ignore. Writes store the enum's integer value back into ViewController.
    /// </summary>
    private ProfileState pCurrState
    { get { if (System.Enum.IsDefined(typeof(ProfileState), ViewController.pInstance.CurrView)) return (ProfileState)ViewController.pInstance.CurrView; else return ProfileState.NONE; } set { ViewController.pInstance.CurrView = (int)value; } }

    [Header("Trophy Objects")]
    public GameObject _RecentTrophyGO;
    /// <summary>
    /// FillRecentTrophyList instantiates _TrophyItem_Small into this grid three times per call.
    /// </summary>
    public UIGrid _RecentTrophyGrid;
    public GameObject _TrophyGO;
    public UIGrid _TrophyGrid;
    public GameObject _TrophyItem_Small; 
    public GameObject _TrophyItem_Large;

    /// <summary>
    /// Registers this object as ViewController's scene manager and starts in the profile view
    /// before StartState runs.
    /// </summary>
    void Awake()
    {
        ViewController.pInstance.mSceneManager = this;        
        pCurrState = ProfileState.USER_PROFILE;               
    }

    /// <summary>
    /// Records the view's enum name in ViewController, then toggles the avatar picker. Returns true
    /// only for USER_PROFILE and SET_PROFILE_PIC; any other value, NONE included, returns false.
    /// </summary>
    public override bool UpdateView(int mViewID)
    {
        ViewController.pInstance.CurrViewName = ((ProfileState)mViewID).ToString();

        switch ((ProfileState)mViewID)
        {
            case ProfileState.USER_PROFILE:
                _EditAvathars.SetActive(false);
                if(title != null)
                {
                    title.text = "PROFILE";
                }
                return true;
            case ProfileState.SET_PROFILE_PIC:
                _EditAvathars.SetActive(true);
                // Loads the first avatar page only when the table is still empty; later openings
                // just reposition the existing rows.
                ShowAvathar();
                return true;
            
            default:
                return false;
        }
    }

    public override void StartState()
    {
        if(avatharScrollView != null)
        {
            // Assignment replaces any handler already on onStoppedMoving, so paging in
            // OnScrollMoveStopped is the only stop callback this scroll view keeps.
            avatharScrollView.onStoppedMoving = OnScrollMoveStopped;            
        }
        
        if(scrollviewSelect != null)
        {
           scrollviewSelect.onDragStarted = OnScrollStart;
        }
        // The request is asynchronous; the labels are filled later, when GetUserProfileListener
        // runs.
        GetUserProfile();

        // In social play mode the funds panel, chips balance and manage button are hidden, the
        // social panel is shown, and the funds header is relabelled.
        if(Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.SOC)
		{
			funds.SetActive(false);
            pickitchipsBal.SetActive(false);
            manageFundsBtn.SetActive(false);
            socialMode.SetActive(true); 
            
            if(fundsTitle != null)
            {
                fundsTitle.text = "ACCOUNT CHIPS";
            }            
		}
    }

    /// <summary>
    /// Sends the session token stored under the SESID preference and routes the reply to
    /// GetUserProfileListener.
    /// </summary>
    public void GetUserProfile()
    {
        StatusDialog.Show();
        UserProfileRequest req = new UserProfileRequest();
        req.garsaVikToken = PlayerPrefs.GetString("SESID");

        HTTPResponseDelegate callBack = GetUserProfileListener;

        // No request is sent when Constants.isTestLocal is true, so GetUserProfileListener is not
        // reached from this call in that case.
        if (!Constants.isTestLocal)
            SendUserProfileRequest.GetUserProfile(req, callBack);
    }

    private void OnScrollStart()
    {
        NGUITools.PlaySound(scrolSound); 
    }

    /// <summary>
    /// Applies the profile reply to the screen. Only Success with data fills widgets; Fail and
    /// ServerError show the server's alert when one is supplied. Every status ends by marking the
    /// level processed and hiding the status dialog.
    /// </summary>
    void GetUserProfileListener(HTTPResponse response)
    {
        switch (response.responseStatus)
		{
			case ResponseStatus.Success:
                if(response.responseData != null)
                {
                    upRes = UserProfileResponse.JSONToUserProfile(response.responseData);

                    //Fill Profile                    
                    if(record != null)
                    {
                        // Example: Win 5, Loss 3, Draw 1 gives "5-3-1".
                        record.text = upRes.Win + "-" + upRes.Loss + "-" + upRes.Draw;
                    }
                                      

                    if(acc != null && upRes.Accuracy != null)
                    {
                        // The percent sign is appended to whatever Accuracy holds, so 62.5 shows
                        // as "62.5%".
                        acc.text = upRes.Accuracy + "%";                     
                    }
                    if(userName != null && upRes.UserName != null)
                    {
                        userName.text = upRes.UserName.ToUpper();
                    }                    
                    cb.text = JalvabexUtils.ConvertWesternWithTwodigitDecimal(upRes.ChipsBalance);

                    if(upRes.PartnerWallet != null)
                    {
                        double partnerWallet = System.Convert.ToDouble(upRes.PartnerWallet); 
                        pw.text = JalvabexUtils.ConvertWesternWithTwodigitDecimal(partnerWallet);
                    }

                    if(upRes.JalvabexChipsBalance != null)
                    {
                        double jalvabexChipBalance = System.Convert.ToDouble(upRes.JalvabexChipsBalance);                       
                        // Both labels get the same formatted balance, so whichever panel social
                        // mode leaves visible shows it.
                        pcb.text = JalvabexUtils.ConvertWesternFormat(jalvabexChipBalance);
                        social_pcb.text = JalvabexUtils.ConvertWesternFormat(jalvabexChipBalance);
                    }                    

                    if( upRes.FavTeam != null && favTeamJersy != null && favTeamName != null)
                    {
                        // Stored before any team list exists so that GetTeamListListener, which
                        // runs later, can pre-select this team's row.
                        FteamAbb = upRes.FavTeam.Abbrivation;
                        favTeamName.text = "[b]"+upRes.FavTeam.Abbrivation + "[/b]-"+upRes.FavTeam.Location;
                        // Passing true includes inactive children, so loaders under hidden parts
                        // of the jersey object also receive the URL.
                        LazyLoader[]loadersInChild = favTeamJersy.GetComponentsInChildren<LazyLoader>(true);
                        foreach (LazyLoader laz in loadersInChild)
                        {
                            laz.SetData(this, upRes.FavTeam.JersyUrl, null, null);
                        }
                    }
 
                    if(upRes.CurrentAvatharUrl != null && userAvatar != null)
                    {
                        LazyLoader[]loadersInChild = userAvatar.GetComponentsInChildren<LazyLoader>(true);
                        foreach (LazyLoader laz in loadersInChild)
                        {
                            laz.SetData(this, upRes.CurrentAvatharUrl, null, null);
                        }
                    }

                    // Adds three new trophy slots on every successful profile reply; it does not
                    // clear earlier ones.
                    FillRecentTrophyList(upRes.TropyUrlList); 
                }					
			break;
			case ResponseStatus.Fail:
			case ResponseStatus.ServerError:
				if(response.alertinfo != null)
				{
					AlertDialog.Instance.Create(response.alertinfo);
				}
			break;
			default:
				JalvabexUtils.Log("default : " + response.responseData.ToString());            
			break;
		}
        // Set for every response status, not only success.
        mIsLevelProcessed = true;
        StatusDialog.Hide();
    }

    private void ShowSelectedTrophy(TrophyUrl uteam)
    {

    }

    /// <summary>
    /// Toggles the team dropdown and turns the chevron to -90 degrees when open or 90 when closed.
    /// The list is requested only when the grid has no children, so it is fetched once while the
    /// built rows remain.
    /// </summary>
    public void ShowFavTeam()
    {
        if(favTeam != null)
        {
            favTeam.SetActive(!favTeam.activeSelf);

            if(favTeam.activeSelf)
            {
                favTeamChevron.transform.localEulerAngles = new Vector3(0, 0, -90);
                // favTeamGrid is already a UIGrid, so this returns the same grid component from
                // its object.
                UIGrid favTeamgrid = favTeamGrid.GetComponent<UIGrid>();
                if(favTeamgrid != null)
                {
                    List<Transform>gridChild = favTeamgrid.GetChildList();
                    if(gridChild.Count == 0)
                    {
                        GetTeamList();
                    }
                }
            }
            else
            {
                favTeamChevron.transform.localEulerAngles = new Vector3(0, 0, 90);
            }            
        }
    }

    /// <summary>
    /// Same token-only request as GetUserProfile, sent to the team-list call, with the reply going
    /// to GetTeamListListener.
    /// </summary>
    public void GetTeamList()
    {
        StatusDialog.Show();
        UserProfileRequest req = new UserProfileRequest();
        req.garsaVikToken = PlayerPrefs.GetString("SESID");

        HTTPResponseDelegate callBack = GetTeamListListener;

        if (!Constants.isTestLocal)
            SendUserProfileRequest.GetTeamList(req, callBack);
    }

    /// <summary>
    /// Builds the team grid from the reply: a header row and then one row per team for AFCTeam,
    /// then the same for NFCTeam. Example: two AFC teams and one NFC team add five children. A
    /// conference with a null or empty list adds no rows, not even its header.
    /// </summary>
    void GetTeamListListener(HTTPResponse response)
    {
        switch (response.responseStatus)
		{
			case ResponseStatus.Success:
                UserProfileResponse teamList = UserProfileResponse.JSONToUserProfile(response.responseData);
                List<UserTeam>AFCteamList = teamList.AFCTeam;
                List<UserTeam>NFCteamList = teamList.NFCTeam;
                
                // The prefab is reloaded before each use because favTeamGameObject is overwritten
                // with the AddChild result; without the reload, the next AddChild would clone the
                // previous instance instead of the prefab.
                GameObject favTeamGameObject = (GameObject)Resources.Load("FavouriteTeam", typeof(GameObject));
                

                if(AFCteamList != null && AFCteamList.Count > 0)
                {
                     if(favTeamGameObject != null && favTeamGrid != null)
                     {
                        // Turns the first SelectedTeam_txt child into a conference header: its
                        // button and collider are disabled so it cannot be clicked, and its text
                        // is set to the conference name.
                        favTeamGameObject = NGUITools.AddChild(favTeamGrid.gameObject, favTeamGameObject);                        


                        foreach(Transform child in favTeamGameObject.transform)
                        {
                            if (child.name == "SelectedTeam_txt")
                            {
                                UILabel teamName = child.GetComponent<UILabel>();
                                UIButton btn = child.GetComponent<UIButton>();
                                btn.enabled = false;
                                teamName.text = "[b]AFC[/b]";
                                teamName.color = JalvabexUtils.HexToColor("5d5d5d");
                                teamName.gameObject.GetComponent<BoxCollider>().enabled = false;
                                break;
                            }
                        }
                     }
                     favTeamGameObject = (GameObject)Resources.Load("FavouriteTeam", typeof(GameObject));
                     foreach(UserTeam uteam in AFCteamList)
                     {
                        if(favTeamGameObject != null && favTeamGrid != null)
                        {
                            favTeamGameObject = NGUITools.AddChild(favTeamGrid.gameObject, favTeamGameObject);
                            // Rows are named "Team" so they can be told apart from the header
                            // rows, which keep the instantiated name.
                            favTeamGameObject.name = "Team";
                            Component[] buttonTeamList = favTeamGameObject.GetComponentsInChildren<UIButton>(true);
                            foreach(Component child in buttonTeamList)
                            {
                                UIButton button = child as UIButton;

                                // EventDelegate finds the method by name and fills its parameters
                                // by position: slot 0 receives the team and slot 1 the button's
                                // object. Renaming SetFavTeamReq or changing its parameter order
                                // breaks every row's click.
                                EventDelegate callBack = new EventDelegate(this, "SetFavTeamReq");
                                callBack.parameters[0].value = uteam;
                                callBack.parameters[1].value = button.gameObject;
                                callBack.AttachTo(button.onClick);
                            }

                            foreach(Transform child in favTeamGameObject.transform)
                            {
                                if (child.name == "SelectedTeam_txt")
                                {
                                    UILabel teamName = child.GetComponent<UILabel>();
                                    teamName.text = "[b]"+uteam.Abbrivation + "[/b]-"+uteam.Location;
                                    teamName.color = JalvabexUtils.HexToColor("c0c0c0");
                                    // The row whose abbreviation equals the saved favourite starts
                                    // toggled on; if FteamAbb is null, for example when the
                                    // profile had no favourite team, no row is pre-selected.
                                    if(FteamAbb != null && uteam.Abbrivation.Equals(FteamAbb))
                                    {
                                        selectedFavteam = teamName;
                                        teamName.gameObject.GetComponent<UIToggle>().startsActive = true;
                                    }                                    
                                    break; 
                                }
                            }
                        }
                     }
                }

                // Reloaded for the same reason as above: the AFC loop left favTeamGameObject
                // pointing at the last instantiated row.
                favTeamGameObject = (GameObject)Resources.Load("FavouriteTeam", typeof(GameObject));
                if(NFCteamList != null && NFCteamList.Count > 0)
                {
                     if(favTeamGameObject != null && favTeamGrid != null)
                     {
                        favTeamGameObject = NGUITools.AddChild(favTeamGrid.gameObject, favTeamGameObject);                        

                        foreach(Transform child in favTeamGameObject.transform)
                        {
                           if (child.name == "SelectedTeam_txt")
                            {
                                UILabel teamName = child.GetComponent<UILabel>();
                                UIButton btn = child.GetComponent<UIButton>();
                                btn.enabled = false;
                                teamName.text = "[b]NFC[/b]";
                                teamName.color = JalvabexUtils.HexToColor("5d5d5d");
                                teamName.gameObject.GetComponent<BoxCollider>().enabled = false;
                                break;
                            }
                        }

                     }                     
                     favTeamGameObject = (GameObject)Resources.Load("FavouriteTeam", typeof(GameObject));
                     foreach(UserTeam uteam in NFCteamList)
                     {
                        if(favTeamGameObject != null && favTeamGrid != null)
                        {
                            favTeamGameObject = NGUITools.AddChild(favTeamGrid.gameObject, favTeamGameObject);
                            favTeamGameObject.name = "Team";
                            Component[] buttonTeamList = favTeamGameObject.GetComponentsInChildren<UIButton>(true);
                            foreach(Component child in buttonTeamList)
                            {
                                UIButton button = child as UIButton;
                                button.enabled = true;
                                EventDelegate callBack = new EventDelegate(this, "SetFavTeamReq");
                                callBack.parameters[0].value = uteam;
                                callBack.parameters[1].value = button.gameObject;

                                callBack.AttachTo(button.onClick);
                            }

                            foreach(Transform child in favTeamGameObject.transform)
                            {
                                if (child.name == "SelectedTeam_txt")
                                {
                                    UILabel teamName = child.GetComponent<UILabel>();
                                    teamName.text = "[b]"+uteam.Abbrivation + "[/b]-"+uteam.Location;
                                    teamName.color = JalvabexUtils.HexToColor("c0c0c0");
                                    if(FteamAbb != null && uteam.Abbrivation.Equals(FteamAbb))
                                    {
                                        selectedFavteam = teamName;
                                        teamName.gameObject.GetComponent<UIToggle>().startsActive = true;
                                    }
                                    break; 
                                }
                            }
                        }
                     }
                }
                // Lays out all added rows at once after both conferences are built.
                favTeamGrid.GetComponent<UIGrid>().Reposition();
                
			break;
			case ResponseStatus.Fail:
			case ResponseStatus.ServerError:
				if(response.alertinfo != null)
				{
                    // On a failed reply with an alert, the dropdown is closed before the alert is
                    // shown.
                    favTeam.SetActive(false);
					AlertDialog.Instance.Create(response.alertinfo);
				}
			break;
			default:
				JalvabexUtils.Log("default : " + response.responseData.ToString());
				
			break;
		}
        StatusDialog.Hide(); 
    }

    /// <summary>
    /// Stores the chosen team, then returns without a request when it has the same abbreviation as
    /// the team already in upRes. Example: with favourite "ABC", clicking the "ABC" row sends
    /// nothing and shows no dialog. Otherwise it sends the team's Id as ftId and waits for
    /// SetFavTeamListener.
    /// </summary>
    public void SetFavTeamReq(UserTeam uteam, GameObject obj)
    {
        if(uteam != null)
        {
            setUserFavTeam = uteam;
            SetUserProfileRequest sUserFavTeamReq = new SetUserProfileRequest();
            sUserFavTeamReq.garsavikToken = PlayerPrefs.GetString("SESID");
            sUserFavTeamReq.ftId = uteam.Id;

            if(upRes.FavTeam != null && upRes.FavTeam.Abbrivation.Equals(uteam.Abbrivation))
            {
                return;
            }

            StatusDialog.Show();

            HTTPResponseDelegate callBack = SetFavTeamListener;

            if (!Constants.isTestLocal)
                SendUserProfileRequest.SetUserProfile(sUserFavTeamReq, callBack);

        }
    }

    

    /// <summary>
    /// On success it closes the dropdown, resets the chevron to 90 degrees, shows the new team,
    /// loads its jersey and records it in upRes. A server alert is shown for success as well as for
    /// failure.
    /// </summary>
    void SetFavTeamListener(HTTPResponse response)
    {
        switch (response.responseStatus)
		{
			case ResponseStatus.Success:
                    if(setUserFavTeam != null)
                    {
                        favTeam.SetActive(false);
                        if(favTeamName != null)
                        {
                            favTeamChevron.transform.localEulerAngles = new Vector3(0, 0, 90);
                            favTeamName.text = "[b]" + setUserFavTeam.Abbrivation + "[/b]-"+setUserFavTeam.Location;
                            // Keeping upRes current makes a later click on the same team hit the
                            // early return in SetFavTeamReq.
                            upRes.FavTeam = setUserFavTeam;
                            LazyLoader[]loadersInChild = favTeamJersy.GetComponentsInChildren<LazyLoader>(true);
                            foreach (LazyLoader laz in loadersInChild)
                            {
                                laz.SetData(this, setUserFavTeam.JersyUrl, null, null);
                            }
                        }                        
                    }
                    if(response.alertinfo != null)
				    {
					    AlertDialog.Instance.Create(response.alertinfo);
				    }                 
			break;
			case ResponseStatus.Fail:
			case ResponseStatus.ServerError:
				if(response.alertinfo != null)
				{
					AlertDialog.Instance.Create(response.alertinfo);
				}

			break;
			default:
				JalvabexUtils.Log("default : " + response.responseData.ToString());
				
			break;
		}
        StatusDialog.Hide();
    }

    public void CloseFavTeam()
    {
        favTeam.SetActive(false);
    }

    public void CloseSelectedTrophy()
    {
    }


    /// <summary>
    /// Switches to the picker view by writing the state; UpdateView shows the avatar table for that
    /// view id.
    /// </summary>
    public void OnClickAvathar()
    {
        pCurrState = ProfileState.SET_PROFILE_PIC;
    }

    /// <summary>
    /// Resets the scroll position each time the picker opens, then loads page 1 if the table is
    /// empty, or re-lays out the rows it already has.
    /// </summary>
    void ShowAvathar()
    {
        
        avatharScrollView.ResetPosition();
        UITable avTable = avatharTable.GetComponent<UITable>();
        if(avTable != null)
        {
            List<Transform>gridChild = avTable.GetChildList();
                if(gridChild.Count == 0)
                {

                    AvatarReq(1);
                }
                else
                {
                    avatharTable.gameObject.GetComponent<UITable>().Reposition();
                }
        }
    }

    /// <summary>
    /// Pages in more avatars when the list has scrolled near its last row. The distance is the
    /// scroll view's local y plus the panel height, compared with the last row's absolute y minus
    /// 155. Example: last row at y = -900 gives 745, so a scroll y of 100 with a panel height of
    /// 700 (800 &gt; 745) requests the next page.
    /// </summary>
    private void OnScrollMoveStopped()
    {
        float screenGameScrollY = (avatharScrollView.transform.localPosition.y + avatharUIPanel.height);

        if(avatharTable != null)
        {                
            List<Transform> gridChildList = avatharTable.GetComponent<UITable>().GetChildList();
            if(gridChildList != null && gridChildList.Count > 0)
            {
                Transform trans = gridChildList[gridChildList.Count-1];
                Vector3 pos = trans.localPosition;
                float yPos = pos.y;
                if(yPos < 0)
                {
                    yPos = yPos * -1;
                }

                yPos = yPos - 155;

                if(screenGameScrollY > yPos)
                {
                    if(avRes != null)
                    {
                        UITable avTable = avatharTable.GetComponent<UITable>();
                        if(avTable != null)
                        {
                            List<Transform>gridChild = avTable.GetChildList();
                            {
                               // An IsNext of 0 stops paging; any other value is sent as the set
                               // number of the next request.
                               if(avRes.IsNext != 0)
                               {
                                   AvatarReq(avRes.IsNext);                                   
                               }
                            }                       
                        }
                    }
                    
                }
            }
        }
    }

    /// <summary>
    /// Requests one page of 12 avatars, numbered by setno, for the session token; the reply goes to
    /// GetAvatarListListener.
    /// </summary>
    private void AvatarReq(int setno)
    {
        StatusDialog.Show();
        GarsaVik.UserProfileInfo.AvatarReq req = new GarsaVik.UserProfileInfo.AvatarReq();
        req.GarsavikToken = PlayerPrefs.GetString("SESID");
        req.CurrentSet = setno;
        req.ItemsPerSet = 12;

        HTTPResponseDelegate callBack = GetAvatarListListener;

        if (!Constants.isTestLocal)
            GarsaVik.UserProfileInfo.SendUserProfileRequest.GetAvatarList(req, callBack);
    }


    /// <summary>
    /// Appends one row per avatar in the page to the table and replaces avRes with this page, so
    /// its IsNext drives the next scroll check. Rows from earlier pages stay in place.
    /// </summary>
    void GetAvatarListListener(HTTPResponse response)
    {
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                avRes = AvatarRes.JSONToAvatarResp(response.responseData);
                List<AvatarUrlList> avlist = avRes.AvatharUrlList;
                
                if(avlist != null && avlist.Count > 0)
                {
                    foreach(AvatarUrlList ava in avlist)
                    {
                        // The prefab is loaded inside the loop because avGameObject is reused for
                        // the instantiated row.
                        GameObject avGameObject = (GameObject)Resources.Load("UserProfileScreen_garsaVikPicture", typeof(GameObject));
                        if(avGameObject != null && avatharTable != null)
                        {
                            avGameObject = NGUITools.AddChild(avatharTable.gameObject, avGameObject);

                            // upRes.CurrentAvatharUrl holds the full S3 path, so the raw avatar
                            // name is compared with that path prefix.
                            if(Constants.GetS3Path(Constants.S3PATH.Avatar) + ava.Url == upRes.CurrentAvatharUrl)
                            {
                                // The row whose full avatar path equals the current profile avatar
                                // starts toggled on.
                                avGameObject.GetComponentInChildren<UIToggle>().startsActive = true;
                            }
                            
                            LazyLoader[]loaders = avGameObject.GetComponentsInChildren<LazyLoader>(true);
                            foreach(LazyLoader lazy in loaders)
                            {
                                // Only loaders tagged PlyrAvatar receive the avatar URL; other
                                // loaders in the row are left untouched.
                                if(lazy.CompareTag("PlyrAvatar"))
                                {
								    string s3Path = Constants.GetS3Path(Constants.S3PATH.Avatar) + ava.Url;
                                    lazy.SetData(this, s3Path, null, null);
                                }
                            }
                        }

                        // Each button in the row is bound by method name to SetAvatharReq, with
                        // this avatar entry as its only parameter.
                        Component[] buttonList = avGameObject.GetComponentsInChildren<UIButton>(true);
                            foreach(Component child in buttonList)
                            {
                                UIButton button = child as UIButton;
                                EventDelegate callBack = new EventDelegate(this, "SetAvatharReq");
                                callBack.parameters[0].value = ava;
                                callBack.AttachTo(button.onClick);
                            }
                    }
                    // Repositions once per page, after all of the page's rows are added.
                    avatharTable.gameObject.GetComponent<UITable>().Reposition();
                }
                break;
            case ResponseStatus.Fail:
                case ResponseStatus.ServerError:
                    if(response.alertinfo != null)
                    {
                        AlertDialog.Instance.Create(response.alertinfo);
                    }
                break;
            default:
                JalvabexUtils.Log("default : " + response.responseData.ToString());            
            break;
        }
        StatusDialog.Hide();
    }

    public void SetAvatharReq(AvatarUrlList ava)
    {
        // Skips the request when the chosen avatar is already the current one, compared with the
        // S3 path prefix as in GetAvatarListListener.
        if (ava != null && upRes.CurrentAvatharUrl != Constants.GetS3Path(Constants.S3PATH.Avatar) + ava.Url) 
        {
            // Kept so SetUserProfileListener can apply this avatar if the server accepts the
            // change.
            setAvatharurl = ava;
            StatusDialog.Show();
            SetUserProfileRequest sUserAvReq = new SetUserProfileRequest();
            sUserAvReq.garsavikToken = PlayerPrefs.GetString("SESID");
            sUserAvReq.avId = ava.Id;

            HTTPResponseDelegate callBack = SetUserProfileListener;

            if (!Constants.isTestLocal)
                SendUserProfileRequest.SetUserProfile(sUserAvReq, callBack);
        }
    }

    /// <summary>
    /// On success it stores the bare avatar name under the AV preference, returns to the profile
    /// view, loads the new picture and records its full path in upRes. It then pushes the user name
    /// and avatar path to SFSManager's user variables. Any alert supplied with the reply is shown.
    /// </summary>
    void SetUserProfileListener(HTTPResponse response)
    {
        switch (response.responseStatus)
		{
			case ResponseStatus.Success:
                    if(setAvatharurl != null)
                    {
                        PlayerPrefs.SetString("AV", setAvatharurl.Url); 
						// The stored preference and the list entry keep the bare avatar name,
						// while the full S3 path is built separately for the loaders and for
						// upRes below.
						string avatharFullUrl = Constants.GetS3Path(Constants.S3PATH.Avatar) + setAvatharurl.Url;
                        pCurrState = ProfileState.USER_PROFILE;

                        LazyLoader[]loadersInChild = userAvatar.GetComponentsInChildren<LazyLoader>(true);
                        foreach (LazyLoader laz in loadersInChild)
                        {
                            laz.SetData(this, avatharFullUrl, null, null);
                        }
                        
                    }

                    upRes.CurrentAvatharUrl = Constants.GetS3Path(Constants.S3PATH.Avatar) + setAvatharurl.Url;
                    // Reads back the AV value written just above, so the path sent here matches
                    // avatharFullUrl.
                    SFSManager.RequestHandler.UpdateUserVariables(PlayerPrefs.GetString("UN"), Constants.GetS3Path(Constants.S3PATH.Avatar) + PlayerPrefs.GetString("AV"),
                        "nic");
                  
			        if(response.alertinfo != null)
			    	{
			    		AlertDialog.Instance.Create(response.alertinfo);
			    	}
			    break;
			    case ResponseStatus.Fail:
				case ResponseStatus.ServerError:
                    if(response.alertinfo != null)
                    {
                        AlertDialog.Instance.Create(response.alertinfo);
                    }                   
		        break;
		}
        StatusDialog.Hide();
    }

    /// <summary>
    /// Shows the transition dialog before leaving for the transaction history state.
    /// </summary>
    public void OnClickTransactionHistory()
    {
        StatusDialog.ShowTransitionDialouge(); 
        ViewController.pInstance.CurrState = GameState.TransactionHistory;
    }  

    /// <summary>
    /// The failure and cancel callbacks are attached before Init so that a failure during
    /// initialisation already reaches them; each of them hides the status dialog shown here.
    /// </summary>
    public void OnClickBuyChips()
    {
        StatusDialog.Show();
        InAppPurchase.Instance.paymentInitFailed = PaymentInitFailed;
        InAppPurchase.Instance.paymentFailed = PaymentFailed;
        InAppPurchase.Instance.paymentCancled = PaymentCancled;
        InAppPurchase.Instance.Init(TransactionType.BUY_CHIP, InAppPurchase.DefaultChipPurchasePaymentProvider);
    }

    /// <summary>
    /// Gets the native class's instance and asks it to open the camera, passing NativeResponse and
    /// UI Root as the reply names; the chosen picture's path comes back through NativeResponse.
    /// </summary>
    public void TakePhoto()
    {
        using (activityClass = new AndroidJavaClass("com.meldarel.nativeFunctions.ToUnity"))
        {
            if (activityClass != null)
            {
                activityContext = activityClass.CallStatic<AndroidJavaObject>("instance"); 
                activityContext.Call("InitNativeCall", "NativeResponse", "UI Root", "OpenCamera");
            }
        }
    }

    /// <summary>
    /// Same native path as TakePhoto, but it opens the gallery.
    /// </summary>
    public void OpenGallery()
    {       
        using (activityClass = new AndroidJavaClass("com.meldarel.nativeFunctions.ToUnity"))
        {
            if (activityClass != null)
            {
                activityContext = activityClass.CallStatic<AndroidJavaObject>("instance");                
                activityContext.Call("InitNativeCall", "NativeResponse", "UI Root", "OpenGallery");
            }
        }
    }

    //social acc method
    public void OnClickFacebook()
    {
        // Passes the reply names UI Root and SocialResponse with the app id to the native Facebook
        // setup; the result comes back as a string to SocialResponse.
        using (activityClass = new AndroidJavaClass("com.meldarel.jalvabex.ToUnity"))
        {
            if (activityClass != null)
            {
                activityContext = activityClass.CallStatic<AndroidJavaObject>("instance");                
                activityContext.Call("InitFaceBook","UI Root", "SocialResponse", facebookAppId);
            }
        }
    }

    /// <summary>
    /// Same pattern as OnClickFacebook, passing the consumer key and secret to the native Twitter
    /// setup.
    /// </summary>
    public void OnClickTwitter()
    {
        using (activityClass = new AndroidJavaClass("com.meldarel.jalvabex.ToUnity"))
        {
            if (activityClass != null)
            {
                activityContext = activityClass.CallStatic<AndroidJavaObject>("instance");                
                activityContext.Call("InitTwitter", "UI Root", "SocialResponse", consumerKey, consumerSecret);
            }
        }
    }

    //social acc response
    void SocialResponse(string response)
    {     
        if(response != null && response.Length > 0)
        {           
            SocialAuthResponse res = SocialAuthResponse.JSONToSocialAuthResponse(response);            
            pCurrState = ProfileState.USER_PROFILE;            
            if(userAvatar != null)
            {           
                LazyLoader[]loadersInChild = userAvatar.GetComponentsInChildren<LazyLoader>(true);
                foreach (LazyLoader laz in loadersInChild)
                {
                    laz.SetData(this, res.UserProfilePictureURL, null, null);
                }
            }            
        }        
    }

    void NativeResponse(string path)
    {        
        if(path != null)
        {           
            imagPath = pathprefix + path; 
            pCurrState = ProfileState.USER_PROFILE;
            if(userAvatar != null)
            {           
                LazyLoader[]loadersInChild = userAvatar.GetComponentsInChildren<LazyLoader>(true);
                foreach (LazyLoader laz in loadersInChild)
                {
                    laz.SetData(this, imagPath, null, null);
                }
            }
        }        
    }

    //for loading selectly captured photo as user avatar
    public IEnumerator LoadImage()
    {
        // Waits for the file to download, then decodes it into a placeholder 1x1 texture that
        // LoadImageIntoTexture resizes to the image's dimensions.
        WWW www = new WWW(imagPath);
        yield return www;
        tex2d = new Texture2D(1, 1);
        www.LoadImageIntoTexture(tex2d);
        tex2d.Compress(true);
        // The sprite covers the whole texture with its pivot at the bottom-left corner; the
        // request is disposed only after the texture has been read.
        Sprite spr = Sprite.Create(tex2d, new Rect(0, 0, tex2d.width, tex2d.height), new Vector2(0, 0));
        www.Dispose();        
        userAvatarPic.sprite2D = spr;
        yield return null;
    }

    /// <summary>
    /// When entered from either lobby, stores that lobby as the state to switch back to, with the
    /// current state cached.
    /// </summary>
    public override void OnStateUpdated(GameState currentState, GameState previousState)
    {
        if(previousState == GameState.GameLobby || previousState == GameState.MultiProductLobby)
        {
            ViewController.pInstance.SwitchBackState = new ViewController.SwitchBackData{CachedScene=currentState,SwitchBackState=previousState};
        }
    }

    /// <summary>
    /// Back closes the avatar picker first; from the profile view it leaves for the previous state.
    /// NONE matches no case, so back does nothing.
    /// </summary>
    public override void OnClickBackListener()
    {
        switch(pCurrState)
        {
            case ProfileState.SET_PROFILE_PIC:
            pCurrState = ProfileState.USER_PROFILE;
            break;
            case ProfileState.USER_PROFILE:
            ViewController.pInstance.SwitchToPrevState();   
            break;
        }
    }

    public void ShowAccountFunds()
    {
        // Loads the account funds scene by name through Application.LoadLevel.
        Application.LoadLevel("Jalvabex_AccountFunds");
    }

    public void OnClickPickHistory()
    {
        // Outside social play mode this handler does nothing.
        if(Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.SOC)
        {
            ViewController.pInstance.CurrState = GameState.GameHistory;
        }
    }

    /*Fills the recent three tropies by grouping the uptonow tropies*/
    void FillRecentTrophyList(List<TrophyUrl> tropyUrlList)
    {
        for(int i=1;i<=3;i++)
        {
            ///If list is not null and count is greater than the current index
            if(tropyUrlList != null && tropyUrlList.Count > 0 && tropyUrlList.Count >= i)
            {
                NGUITools.AddChild(_RecentTrophyGrid.gameObject, _TrophyItem_Small)
                .GetComponent<GarsaVik.Asset.AssetParser>().SetData(this, tropyUrlList[tropyUrlList.Count - i],true);
            }
                
            ///Instantiates a placeholder tropy
            else
            {
                NGUITools.AddChild(_RecentTrophyGrid.gameObject, _TrophyItem_Small)
                .GetComponent<GarsaVik.Asset.AssetParser>().SetData(this, null, true);
            }
        }

        _RecentTrophyGrid.Reposition();
    }

    #region Payment
    /// <summary>
    /// Shows the supplied alert with the network manager's action listener, then hides the status
    /// dialog even when no alert is given.
    /// </summary>
    public void PaymentInitFailed(int statusCode, AlertDialogInfo aInfo)
    {        
        JalvabexUtils.Log("called");
        if(aInfo != null)
        {
            aInfo.actionCB = new GarsaVik.Notifications.AlertResponseDelegate(NetworkConnectionManager.AlertDialogActionListener);
            AlertDialog.Instance.Create(aInfo);			
        }
        StatusDialog.Hide();
    }

    /// <summary>
    /// Same handling as PaymentInitFailed, for a payment that failed after it started.
    /// </summary>
    public void PaymentFailed(int statusCode, AlertDialogInfo aInfo)
    {
        JalvabexUtils.Log("called");
        if(aInfo != null)
        {
            aInfo.actionCB = new GarsaVik.Notifications.AlertResponseDelegate(NetworkConnectionManager.AlertDialogActionListener);
            AlertDialog.Instance.Create(aInfo);			
        }
        StatusDialog.Hide();
    }

    /// <summary>
    /// Wraps a non-empty result text in a simple alert with the same action listener; an empty or
    /// null result shows nothing, but the status dialog is still hidden.
    /// </summary>
    public void PaymentCancled(string result)
    {
        JalvabexUtils.Log("called");
        if(result != null && result.Length > 0)
        {
            AlertDialogInfo aInfo = AlertDialog.GetSimpleAlertDialog(result);
            aInfo.actionCB = new GarsaVik.Notifications.AlertResponseDelegate(NetworkConnectionManager.AlertDialogActionListener);
            AlertDialog.Instance.Create(aInfo);			
        }
        StatusDialog.Hide();
    }
    #endregion
}
