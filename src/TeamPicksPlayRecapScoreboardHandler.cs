/*
 * Shows a play-recap or pick-history scoreboard and an expandable detail view, both built from a
 * server play-field response. UpdateBoard stores the response in a static field and raises a
 * static flag. The next OnGUI pass clears the flag and calls fillScreen, which writes quarter,
 * clock, scores, team colours, possession and description to the labels. Expanding instantiates a
 * prefab, wires its paging and toggle buttons back to this component, finds the tagged grid
 * handlers and calls parseResponse, which routes each pick item to a grid and spawns hidden item
 * clones. Paging and toggling send recap or history requests, and their listeners replace the
 * stored response and redraw the header, grids and board.
 */
using UnityEngine;
using GarsaVik.GameData;
using GarsaVik.GamePlay;
using GarsaVik.HTTPService;
using System;
using GarsaVik.Notifications;

public class TeamPicksPlayRecapScoreboardHandler : MonoBehaviour {
	
	
	/// <summary>
	/// Title label: fillScreen sets it to a localized recap or pick-history title followed by ": ".
	/// </summary>
	public UILabel playRecapUil;
	/// <summary>
	/// Shows Rc in recap mode when Rc is above zero, otherwise PageInfo.Cp when that is above zero;
	/// if neither applies it keeps its previous text.
	/// </summary>
	public UILabel eventCount;
	public UILabel quarter;
	public UILabel time;
	public UILabel homeTeamName;
	public UILabel homeTeamScore;
	public UILabel awayTeamName;
	public UILabel awayTeamScore;
	/// <summary>
	/// Receives the play description from fillScreen, or an empty string when the description is
	/// null or empty.
	/// </summary>
	public UILabel messageLine1;
	/// <summary>
	/// fillScreen always clears this label.
	/// </summary>
	public UILabel messageLine2;
	/// <summary>
	/// Receives the raw description, including null, whenever a play event is present.
	/// </summary>
	public UILabel playBrief;

	/// <summary>
	/// After fillScreen runs with a non-null possession value, at most one of these is active: the
	/// home image for "H", the away image for "A", and neither for any other value.
	/// </summary>
	public GameObject homeTeamBallImage;
	public GameObject awayTeamBallImage;
	
	/// <summary>
	/// The strip sprites are tinted from TeamSc and the background sprites from TeamBg, each parsed
	/// as a hex colour; an empty or null string leaves the current colour.
	/// </summary>
	public UISprite homeTeamStripSprt;
	public UISprite homeTeamBGSprt;
	public UISprite awayTeamStripSprt;
	public UISprite awayTeamBGSprt;
    public UIButton expandPlayRecapAndHistoryButton;
	public GameObject btnCloseGO;
	/// <summary>
	/// Set from outside through EnableRecap. OnClickClose re-enables its UIButton without a null
	/// check, so it must be assigned before close can be clicked.
	/// </summary>
	public GameObject RecapButton;
    /// <summary>
    /// Hidden elsewhere and reactivated by OnClickClose when present.
    /// </summary>
    public GameObject ppDownToGoSideAndYlGo;
    private bool isPickHistoryScreen;

	/// <summary>
	/// Static, so every instance shares the last accepted response. fillScreen, the paging
	/// requests, the header and the grids all read it. Most of them dereference it without a null
	/// check, so UpdateBoard or a successful listener must have set it first.
	/// </summary>
	private static GarsaVik.GamePlay.PlayFieldResponse gameHistory;
	private Team offense;
	private Team deffense;

    /// <summary>
    /// Static handle to the expanded view. Null (or destroyed) means the view is closed, and
    /// OnClickExpandDetailView builds or tears it down based on this.
    /// </summary>
    private static GameObject detailViewGO;
 
    /// <summary>
    /// Handlers for the fourteen grid positions in the detail view, found by the tags RcapGPos1 to
    /// RcapGPos14 in GetGridPositions. Any position left null is skipped when clearing, filling or
    /// showing clones.
    /// </summary>
    private  TeamPicksPlayRecapDetailViewHandler GridPos1,GridPos2,GridPos3,GridPos4,GridPos5,GridPos6,GridPos7,GridPos8;
    private  TeamPicksPlayRecapDetailViewHandler GridPos9,GridPos10,GridPos11,GridPos12,GridPos13,GridPos14;
    /// <summary>
    /// True while recap data is shown and false for pick history. Only the request listeners change
    /// it, and only on an accepted response. It chooses which paging fields, counts and header
    /// labels apply.
    /// </summary>
    private bool isRecap = true;
    private GameObject parentGO;
    private GameObject childGO;
    private static GameObject collect;
    private TeamPicksPlayRecapDetailViewHandler TPrdv;
    /// <summary>
    /// Only UpdateBoard sets this, copying it from a non-null response. It is sent as Gpm with
    /// every pick-history request and stays empty until then.
    /// </summary>
    string userGamePlayType = string.Empty;

	/// <summary>
	/// Result of GetGridType: the grid object that will parent item clones, plus a numeric type.
	/// FillGrids reads only gridItem, and a null gridItem means the item is not shown.
	/// </summary>
	private class PlayRecapOrHistoryGridDetail{
		public GameObject gridItem;
		public int gridType;
	}
	
	private class OddItem {
		public string sn;
		public string od;
		public string bg;
	}
    /// <summary>
    /// Static redraw flag. UpdateBoard sets it and OnGUI consumes it, so fillScreen runs on a GUI
    /// pass rather than inside the caller; any live instance's OnGUI can consume it.
    /// </summary>
    private static bool updateScreen = false;
	
	/// <summary>
	/// Clears the quarter and hides both possession images until data arrives.
	/// </summary>
	void Start()
	{
        if (quarter != null)
            quarter.text = string.Empty;
        if (homeTeamBallImage != null)
            homeTeamBallImage.SetActive(false);
        if (awayTeamBallImage != null)
            awayTeamBallImage.SetActive(false);
       
       
      
	}
    /// <summary>
    /// The flag is cleared before fillScreen runs, so one UpdateBoard produces one redraw even
    /// though OnGUI can run several times per frame.
    /// </summary>
    void OnGUI()
    {
        if (updateScreen)
        {
            updateScreen = false;
            fillScreen();
           
        }
    }
    public void EnableRecap(GameObject obj)
    {
        RecapButton = obj;
    }
    /// <summary>
    /// A null response is ignored and the previously stored response and flag stay as they were.
    /// </summary>
    public void UpdateBoard(GarsaVik.GamePlay.PlayFieldResponse gh)
    {
        if (gh != null)
        {
            userGamePlayType = gh.UserGamePlayType;
            gameHistory = gh;
            updateScreen = true;
        }
    }
    /// <summary>
    /// Does nothing when no response is stored. eventCount, playRecapUil, btnCloseGO, playBrief and
    /// the message labels are null-checked, but quarter, time, the team labels and the ball images
    /// are used directly and need to be assigned. PageInfo is read only when the Rc branch does not
    /// apply, without a null check.
    /// </summary>
    public void fillScreen()
    {
        if (gameHistory != null)
        {
            if(eventCount != null)
            {
                // Example: recap mode with Rc 12 shows "12". History mode with Cp 3 shows "3".
                // Recap mode with Rc 0 falls through to Cp.
                if (isRecap && gameHistory.Rc > 0)
                    eventCount.text = gameHistory.Rc.ToString();            
                else if (gameHistory.PageInfo.Cp > 0)
                    eventCount.text = gameHistory.PageInfo.Cp.ToString();
            }
			if(playRecapUil != null)
			{
                // The Jalvabex_GameHistory scene always shows the pick-history title, whatever
                // isRecap holds.
                if (Application.loadedLevelName.Equals("Jalvabex_GameHistory"))
                    playRecapUil.text = Localization.Get("GAMEPLAY_RECAP_TITLE_PICK_HISTORY") + ": ";
                else
                    playRecapUil.text = Localization.Get("GAMEPLAY_RECAP_TITLE_PLAY_RECAP") + ": ";
			}

            // In the history scene the board's own close button is hidden; the expanded view wires
            // its Close_btn to OnClickClose instead.
            if (btnCloseGO != null && Application.loadedLevelName.Equals("Jalvabex_GameHistory"))
                btnCloseGO.SetActive(false);

            PlayEvent gameData = gameHistory.Pe;
            if (gameData != null)
            {
              
                // Period 2 gives "Q2"; zero or a negative period gives just "Q".
                if (gameData.Period > 0)
                    quarter.text = "Q" + gameData.Period;
                else
                    quarter.text = "Q";
                     
                // Minutes and seconds are zero-padded to two digits, so Gtm 7 and Gts 5 give
                // "07:05". A negative value in either clears the clock.
                if (gameData.Gtm >= 0 && gameData.Gts >= 0)
                {
                    int minute = gameData.Gtm;
                    string str = minute.ToString("00");
                    str = str + ":" + gameData.Gts.ToString("00");
                    time.text = str;
                }
                else
                    time.text = string.Empty;
                
                Team t = gameData.HomeTeam;
                if (t != null)
                {
                    // The abbreviation replaces the label only when TeamName is non-null and
                    // TeamAbbr is non-empty; otherwise the previous text stays. A negative score
                    // blanks the score label.
                    homeTeamName.text = (t.TeamName != null && t.TeamAbbr != null && t.TeamAbbr.Length > 0) ? t.TeamAbbr : homeTeamName.text;
                    homeTeamScore.text = (t.Score < 0) ? string.Empty : t.Score.ToString();
                    if(homeTeamBGSprt != null &&  t.TeamBg != null && t.TeamBg.Length > 0)
                        homeTeamBGSprt.color = JalvabexUtils.HexToColor(t.TeamBg);
                    if (homeTeamStripSprt != null && t.TeamSc != null && t.TeamSc.Length > 0)
							homeTeamStripSprt.color = JalvabexUtils.HexToColor(t.TeamSc);
                }

                // The away team follows the same name, score and colour rules as the home team.
                t = gameData.AwayTeam;
                if (t != null)
                {
                    awayTeamName.text = (t.TeamName != null && t.TeamAbbr != null && t.TeamAbbr.Length > 0) ? t.TeamAbbr : awayTeamName.text;
                    awayTeamScore.text = (t.Score < 0) ? string.Empty : t.Score.ToString();
                    if(awayTeamBGSprt != null  && t.TeamBg != null && t.TeamBg.Length > 0)
						awayTeamBGSprt.color = JalvabexUtils.HexToColor(t.TeamBg);
                    if (awayTeamStripSprt != null && t.TeamSc != null && t.TeamSc.Length > 0)
							awayTeamStripSprt.color = JalvabexUtils.HexToColor(t.TeamSc);
                }

                // Both images are hidden first so a change from "H" to "A" never leaves both
                // shown. A null Pos leaves them in their previous state.
                if (gameData.Pos != null)
                {
                    homeTeamBallImage.SetActive(false);
                    awayTeamBallImage.SetActive(false);

                    if (gameData.Pos.Equals("H"))
                        homeTeamBallImage.SetActive(true);
                    if (gameData.Pos.Equals("A"))
                        awayTeamBallImage.SetActive(true);
                }
				if(playBrief != null)
				{
					playBrief.text = gameData.Desc;
				}

                if (messageLine1 != null)
                {
                    if (gameData.Desc != null && gameData.Desc.Length > 0)
                        messageLine1.text = gameData.Desc;
                    else
                        messageLine1.text = string.Empty;
                }

                if (messageLine2 != null)
                {
                    messageLine2.text = string.Empty;
                }
            }
        }
    }
	
	/// <summary>
	/// Restores the hidden element and re-enables the recap button, then destroys the detail view
	/// and this object in the same frame and clears the shared currPref. After DestroyImmediate,
	/// Unity's overloaded equality makes the static detailViewGO compare equal to null, so a later
	/// expand builds a new view.
	/// </summary>
	public void OnClickClose() {
        if (ppDownToGoSideAndYlGo != null)
            ppDownToGoSideAndYlGo.SetActive(true);
        RecapButton.GetComponent<UIButton>().isEnabled = true;
        if (detailViewGO != null)
            NGUITools.DestroyImmediate(detailViewGO);
        NGUITools.DestroyImmediate(gameObject);
        NFLGamePlay.currPref = null;
	}
    /// <summary>
    /// Adding Detail view of play recap or pick history
    /// </summary>
    public void OnClickExpandDetailView()
    {
        // When the shared recap flag is on, a fresh recap request goes out first. Its listener
        // redraws into the view once the response arrives, which is after the view below has been
        // built.
        if (NFLGamePlay.isRecapOn)
            OnClickRecap();
        // No open view means build one; otherwise the else branch closes the existing view and
        // restores the board.
        if (detailViewGO == null)
        {
            
            GameObject nflComonGo = null;
            // The tagged common-elements parent and the Resources prefab must both exist; if
            // either is missing nothing is built and the shared recap flag is left unchanged.
            nflComonGo = GameObject.FindGameObjectWithTag("NFLGameCommonElements");
            GameObject DetailViewPrefab = (GameObject)Resources.Load("PlayRecapOrHistory_ExpandedView", typeof(GameObject));
            if (nflComonGo != null && DetailViewPrefab != null)
            {
                detailViewGO = NGUITools.AddChild(nflComonGo, DetailViewPrefab);
                if (detailViewGO != null)
                {
                    GameObject obj;
                    // In the history scene the object tagged DisableWindow is deactivated while
                    // the expanded view is open.
                    if (Application.loadedLevelName.Equals("Jalvabex_GameHistory"))
                    {
                        obj = GameObject.FindGameObjectWithTag("DisableWindow");
                        if (obj != null)
                            obj.SetActive(false);
                    }
                    // Inactive buttons are included so hidden ones are wired too. The value stored
                    // in parameters[0] is what the handler receives: -1 for previous, 1 for next
                    // and 0 for the toggle.
                    UIButton[] btns = detailViewGO.GetComponentsInChildren<UIButton>(true);
                    foreach (UIButton btn in btns)
                    {
                        if (btn.CompareTag("PrevPageBtn"))
                        {
                            EventDelegate ed = new EventDelegate(this, "OnClickPrevious");
                            ed.parameters[0].value = -1;
                            ed.AttachTo(btn.onClick);
                        }
                        else if (btn.CompareTag("NextPageBtn"))
                        {
                            EventDelegate ed = new EventDelegate(this, "OnClickNext");
                            ed.parameters[0].value = 1;
                            ed.AttachTo(btn.onClick);
                        }
                        else if (btn.CompareTag("PlayRecapOrHistoryBtn"))
                        {
                            // The recap/history toggle is hidden in the history scene and wired to
                            // OnClickRecapOrHistory elsewhere.
                            if (Application.loadedLevelName.Equals("Jalvabex_GameHistory"))
                            {
                                btn.gameObject.SetActive(false);
                            }
                            else
                            {
                                EventDelegate ed = new EventDelegate(this, "OnClickRecapOrHistory");
                                ed.parameters[0].value = 0;
                                ed.AttachTo(btn.onClick);
                            }
                        }
                        else if (btn.name.Equals("Close_btn") && Application.loadedLevelName.Equals("Jalvabex_GameHistory"))
                        {
                            btn.gameObject.SetActive(true);
                            EventDelegate ed = new EventDelegate(this, "OnClickClose");
                            ed.AttachTo(btn.onClick);
                        }
                    }
                    // The history-scene overlay sprite is switched on inside the expanded view.
                    UISprite[] usp = detailViewGO.GetComponentsInChildren<UISprite>(true);
                    foreach (UISprite u in usp)
                    {
                        if (u.name.Equals("GameHistoryDisableWindow_sprite") && Application.loadedLevelName.Equals("Jalvabex_GameHistory"))
                        {
                            u.gameObject.SetActive(true);
                        }

                    }
                    // Grid references must be collected before parseResponse, which fills those
                    // grids from the stored response.
                    GetGridPositions();
                    parseResponse();
                }
                // Runs whenever the parent and prefab were found. The shared flag is then set to
                // false to mark the view as open.
                UpdatePlayRecapOrHistoryHeader(isRecap);
                NFLGamePlay.isRecapOn = false;
            }
        }
        else
        {
            // Destroy is deferred to the end of the frame, so the handle is nulled explicitly to
            // mark the view closed at once. UpdateBoard with a null currPref leaves the board
            // unchanged.
            Destroy(detailViewGO);
            detailViewGO = null;
            NFLGamePlay.isRecapOn = true;
            UpdateBoard(NFLGamePlay.currPref);
        }

    }

    /// <summary>
    /// In recap mode the -1 step goes to GetPlayRecap as the record value. In history mode the
    /// previous page number PageInfo.Pp is requested instead. Nothing is sent while
    /// Constants.isTestLocal is set.
    /// </summary>
    void OnClickPrevious(int prev)
    {
        if (!Constants.isTestLocal)
        {
            if (isRecap)
                GetPlayRecap(prev);
            else
                GetPickHistory(gameHistory.PageInfo.Pp);
        }
    }

    /// <summary>
    /// Mirrors OnClickPrevious: recap mode sends the step 1, and history mode requests PageInfo.Np.
    /// </summary>
    void OnClickNext(int next)
    {
        if (!Constants.isTestLocal)
        {
            if (isRecap)
                GetPlayRecap(next);
            else
                GetPickHistory(gameHistory.PageInfo.Np);
        }
    }
    /// <summary>
    /// Switches to the other mode, starting from the beginning: recap mode requests history page 0,
    /// and history mode requests recap record 0.
    /// </summary>
    void OnClickRecapOrHistory(int first)
    {
        if (!Constants.isTestLocal)
        {
            if (!isRecap)
                GetPlayRecap(0);
            else
                GetPickHistory(0);
        }
    }
    /// <summary>
    /// With record 0 only the token and user game id are sent. A non-zero record also sends the
    /// stored Pref and Rc, so Next sends Record 1 along with the current Pref and Rc. The status
    /// dialog shown here is hidden by PlayRecapListener.
    /// </summary>
    public void GetPlayRecap(int record)
    {
        StatusDialog.Show();
        PickHistoryRequest pickHistReq = new PickHistoryRequest();
        pickHistReq.GarsavikToken = PlayerPrefs.GetString("SESID");
        pickHistReq.UserGameId = gameHistory.UserGameId;
        if (record != 0)
        {
            pickHistReq.Pref = gameHistory.Pref;
            pickHistReq.Record = record;
            pickHistReq.Rc = gameHistory.Rc;
        }
        SendPlayFieldRequest.PlayRecap(pickHistReq, PlayRecapListener);
    }
    /// <summary>
    /// Sends the same request as GetPlayRecap(0), but skips both the dialog and the request when
    /// isTestLocal is set. gameHistory is read before that check, so it must already be set.
    /// </summary>
    public void OnClickRecap()//Called onclick of Recap button of Play Recap/History button of Pick History
    {
        PickHistoryRequest pickHistReq = new PickHistoryRequest();
        pickHistReq.GarsavikToken = PlayerPrefs.GetString("SESID");
        pickHistReq.UserGameId = gameHistory.UserGameId;
        HTTPResponseDelegate playRecapResDel = new HTTPResponseDelegate(PlayRecapListener);
        if (!Constants.isTestLocal)
        {
            StatusDialog.Show();
            SendPlayFieldRequest.PlayRecap(pickHistReq, playRecapResDel);
        }
    }
    /// <summary>
    /// A response is accepted only when it parses with a non-empty Pref and at least one pick
    /// group. Otherwise the stored response is kept and the no-recap alert is shown. Accepted data
    /// is stored, recap mode is set, and then the grids, header and board are rebuilt in that
    /// order. Other statuses show nothing, and the status dialog is hidden in every case.
    /// </summary>
    void PlayRecapListener(HTTPResponse response)
    {
        JalvabexUtils.Log(response.responseData, 300);
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                GarsaVik.GamePlay.PlayFieldResponse gh = GarsaVik.GamePlay.PlayFieldResponse.JSONToPlayField(response.responseData);
                if (gh != null && gh.Pref != null && gh.Pref.Length > 0 && gh.Pr != null && gh.Pr.Count > 0)
                {
                    gameHistory = gh;
                    isRecap = true;
                    parseResponse();
                    UpdatePlayRecapOrHistoryHeader(isRecap);
                    fillScreen();

                }
                else
                {
                    AlertDialog.Instance.Create(AlertDialog.GetSimpleAlertDialog(Localization.Get("GAMEPLAY_RECAP_ALERT_MSG_NO_RECAP")));
                }
                break;
            case ResponseStatus.Fail:
            case ResponseStatus.ServerError:
                if (response.alertinfo != null)
                    AlertDialog.Instance.Create(response.alertinfo);
                break;
        }
        StatusDialog.Hide();
    }
    /// <summary>
    /// The page number goes out as Cp, together with the game-play type captured by UpdateBoard.
    /// </summary>
    public void GetPickHistory(int pageNo)
    {
        StatusDialog.Show();
        PickHistoryRequest pickHistReq = new PickHistoryRequest();
        pickHistReq.GarsavikToken = PlayerPrefs.GetString("SESID");
        pickHistReq.UserGameId = gameHistory.UserGameId;
        pickHistReq.Cp = pageNo;
        pickHistReq.Gpm = userGamePlayType;
        SendPlayFieldRequest.PickHistory(pickHistReq, PickiHistoryListener);
    }
    /// <summary>
    /// Uses the same acceptance rule and rebuild order as PlayRecapListener, but switches to
    /// history mode and shows the no-history alert on empty data.
    /// </summary>
    void PickiHistoryListener(HTTPResponse response)
    {
        JalvabexUtils.Log(response.responseData, 300);
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                GarsaVik.GamePlay.PlayFieldResponse gh = GarsaVik.GamePlay.PlayFieldResponse.JSONToPlayField(response.responseData);
                if (gh != null && gh.Pref != null && gh.Pref.Length > 0 && gh.Pr != null && gh.Pr.Count > 0)
                {
                    gameHistory = gh;
                    isRecap = false;
                    parseResponse();
                    UpdatePlayRecapOrHistoryHeader(isRecap);
                    fillScreen();
                }
                else
                {
                    AlertDialog.Instance.Create(AlertDialog.GetSimpleAlertDialog(Localization.Get("GAMEPLAY_RECAP_ALERT_MSG_NO_HISTORY")));
                }
                break;
            case ResponseStatus.Fail:
            case ResponseStatus.ServerError:
                if (response.alertinfo != null)
                    AlertDialog.Instance.Create(response.alertinfo);
                break;
        }
        StatusDialog.Hide();
    }

    /// <summary>
    /// The parameter shadows the field. Does nothing if no object carries the expanded-view tag.
    /// The button label always names the other mode, so recap mode shows the history label.
    /// </summary>
    void UpdatePlayRecapOrHistoryHeader(bool isRecap)
    {
        GameObject nflComonGo = JalvabexUtils.GoWithTag("PlayRecapOrHistoryExpandView");
        if (nflComonGo != null)
        {
            string btnTxt = string.Empty;
            string pgTitleTxt = string.Empty;
            // Recap labels are used only in the Jalvabex_NFLGame scene. In any other scene the
            // history labels are shown, even when isRecap is true.
            if (isRecap && Application.loadedLevelName.Equals("Jalvabex_NFLGame"))
            {
                btnTxt = Localization.Get("GAMEPLAY_RECAP_BUTTON_LABEL_HISTORY");
                pgTitleTxt = Localization.Get("GAMEPLAY_RECAP_TITLE_PLAY_RECAP");
            }
            else
            {
                btnTxt = Localization.Get("GAMEPLAY_RECAP_BUTTON_LABEL_RECAP");
                pgTitleTxt = Localization.Get("GAMEPLAY_RECAP_TITLE_PICK_HISTORY");
            }
            UILabel[] ulb = nflComonGo.GetComponentsInChildren<UILabel>(true);
            UIButton[] btns = nflComonGo.GetComponentsInChildren<UIButton>(true);
            foreach (UILabel ul in ulb)
            {
                if (ul.CompareTag("PlayRecapOrHistoryBtnTxt"))
                {
                    ul.text = btnTxt;
                }
                else if (ul.CompareTag("PageTitleTxt"))
                {
                    ul.text = pgTitleTxt;
                }
                else if (ul.CompareTag("PageNoTxt"))
                {
                    // The page label shows Rc in recap mode when Rc is above zero, otherwise
                    // PageInfo.Cp.
                    if (isRecap && gameHistory.Rc > 0)
                        ul.text = gameHistory.Rc.ToString();
                    else
                        ul.text = gameHistory.PageInfo.Cp.ToString();
                }
            }
            // Recap mode takes the response's boolean Pp/Np flags directly. History mode enables a
            // button only when the page number is above zero, so a first page with PageInfo.Pp 0
            // disables Previous.
            foreach (UIButton btn in btns)
            {
                if (btn.CompareTag("PrevPageBtn"))
                {
                    if (isRecap)
                        btn.isEnabled = gameHistory.Pp;
                    else
                        btn.isEnabled = gameHistory.PageInfo.Pp > 0 ? true : false;
                }
                else if (btn.CompareTag("NextPageBtn"))
                {
                    if (isRecap)
                        btn.isEnabled = gameHistory.Np;
                    else
                        btn.isEnabled = gameHistory.PageInfo.Np > 0 ? true : false;
                }
            }
        }
    }
    /// <summary>
    /// Getting references for all of the Grid Positions.
    /// </summary>
    void GetGridPositions()
    {
        if (detailViewGO != null)
        {
            TeamPicksPlayRecapDetailViewHandler[] tpPlayRecapDetViewHndlrs = detailViewGO.GetComponentsInChildren<TeamPicksPlayRecapDetailViewHandler>(true);
            if (tpPlayRecapDetViewHndlrs != null)
            {
                foreach (TeamPicksPlayRecapDetailViewHandler tr in tpPlayRecapDetViewHndlrs)
                {
                    if (tr.CompareTag("RcapGPos1"))
                    {
                        GridPos1 = tr;
                    }
                    else if (tr.CompareTag("RcapGPos2"))
                    {
                        GridPos2 = tr;
                    }
                    else if (tr.CompareTag("RcapGPos3"))
                    {
                        GridPos3 = tr;
                    }
                    else if (tr.CompareTag("RcapGPos4"))
                    {
                        GridPos4 = tr;
                    }
                    else if (tr.CompareTag("RcapGPos5"))
                    {
                        GridPos5 = tr;
                    }
                    else if (tr.CompareTag("RcapGPos6"))
                    {
                        GridPos6 = tr;
                    }
                    else if (tr.CompareTag("RcapGPos7"))
                    {
                        GridPos7 = tr;
                    }
                    else if (tr.CompareTag("RcapGPos8"))
                    {
                        GridPos8 = tr;
                    }
                    else if (tr.CompareTag("RcapGPos9"))
                    {
                        GridPos9 = tr;
                    }
                    else if (tr.CompareTag("RcapGPos10"))
                    {
                        GridPos10 = tr;
                    }
                    else if (tr.CompareTag("RcapGPos11"))
                    {
                        GridPos11 = tr;
                    }
                    else if (tr.CompareTag("RcapGPos12"))
                    {
                        GridPos12 = tr;
                    }
                    else if (tr.CompareTag("RcapGPos13"))
                    {
                        GridPos13 = tr;
                    }
                    else if (tr.CompareTag("RcapGPos14"))
                    {
                        GridPos14 = tr;
                    }
                }
            }
        }
    }

    /// <summary>
    /// THis method would be called on OnClick of Previous and Next buttons.
    /// </summary>
    void parseResponse()
    {
        // Existing clones are cleared first so paging never stacks items from earlier responses.
        // If the response has no pick groups, the grids are left empty and ShowGridChilds is not
        // called.
        DeInitGrids();
        if (gameHistory.Pr != null && gameHistory.Pr.Count > 0)
        {
            foreach (Picks pr in gameHistory.Pr)
            {
                if (pr != null)
                {
                    // Every item gets the same status, taken from the response rather than from
                    // the group.
                    string status = gameHistory.Pst;
                    if (pr.PickItems != null)
                    {
                        foreach (PickItem pi in pr.PickItems)
                        {
                            // Items need non-empty Pp and Pt to be routed. The item itself is
                            // dereferenced without a null check.
                            if (pi.Pp != null && pi.Pt != null && pi.Pp.Length > 0 && pi.Pt.Length > 0)
                            {
                                // The player list is attached when the group code Pc is "P", or
                                // "QP" with item codes QP3 to QP6. This changes the stored item,
                                // so FillGrids makes one clone per player. Pc must be non-null
                                // here.
                                if (!isRecap && pr.Players != null && pr.Players.Count > 0)//Pick History Screen - For handling Players for an option.
                                {

                                    if (pr.Pc.Equals("P") || (pr.Pc.Equals("QP") && (pi.Pp == "QP3" || pi.Pp == "QP4" || pi.Pp == "QP5" || pi.Pp == "QP6")))
                                    {
                                        pi.PlList = pr.Players;
                                    }
                                }

                                FillGrids(GetGridType(pi.Pt, pi.Pp), pi, status);



                            }
                        }
                    }
                }
            }
            ShowGridChilds();
        }
    }
    /// <summary>
    /// Returns null when either code is null. Otherwise the branches are tested in order and the
    /// first match wins. An unmatched pair returns a detail with gridType 0 and a null gridItem, so
    /// FillGrids skips it. Example: ("PAS", "QP2") gets gridType 1 under GridPos1.
    /// </summary>
    private PlayRecapOrHistoryGridDetail GetGridType(string pt, string pp)
    {
        PlayRecapOrHistoryGridDetail gridDetail = null;
        if (pt != null && pp != null)
        {
            gridDetail = new PlayRecapOrHistoryGridDetail();
            if ((pt.Equals("RUN") && (pp.Equals("TMR") || pp.Equals("QP1") || pp.Equals("SQP1"))) || (pt.Equals("PAS") && (pp.Equals("TMP") || pp.Equals("QP2") || pp.Equals("SQP2"))) || (pt.Equals("FC") && pp.Equals("TPR")))
            {
                gridDetail.gridType = 1;
                gridDetail.gridItem = (GridPos1 != null) ? GridPos1.gameObject : null;
            }
            else if ((pt.Equals("LH") && pp.Equals("TLH")) || (pt.Equals("MH") && pp.Equals("TMH")) || (pt.Equals("RH") && pp.Equals("TRH")) || (pt.Equals("BLK") && pp.Equals("TPR")))
            {
                gridDetail.gridType = 5;
                gridDetail.gridItem = (GridPos2 != null) ? GridPos2.gameObject : null;
            }
            else if ((pt.Equals("TEY") && pp.Equals("T3Y")) || (pt.Equals("ETY") && pp.Equals("T8Y")) || (pt.Equals("TFY") && pp.Equals("T35Y")) || (pt.Equals("HY") && pp.Equals("THY")))
            {
                gridDetail.gridType = 2;
                gridDetail.gridItem = (GridPos3 != null) ? GridPos3.gameObject : null;
            }
            else if ((pt.Equals("TD") && (pp.Equals("TOTD") || pp.Equals("QP7") || pp.Equals("SQP4"))) || ((pt.Equals("TD") || (pt.Equals("SAF"))) && pp.Equals("TSTD")) || (((pt.Equals("FG") || pt.Equals("NFG")) && (pp.Equals("TFG") || pp.Equals("OP13"))) || ((pt.Equals("GD") || pt.Equals("NGD")) && pp.Equals("TPA"))))
            {
                gridDetail.gridType = 4;
                gridDetail.gridItem = (GridPos4 != null) ? GridPos4.gameObject : null;
            }
            else if ((((pt.Equals("RUN") || pt.Equals("PAS")) && (pp.Equals("OP1") || pp.Equals("QP9"))) || pt.Equals("RUN") && (pp.Equals("QP3") || pp.Equals("QP4") || pp.Equals("OC1") || pp.Equals("OC2") || pp.Equals("OC3") || pp.Equals("OC5") || pp.Equals("OC6") || pp.Equals("OC7") || pp.Equals("OP2") || pp.Equals("OP3") || pp.Equals("OP4") || pp.Equals("OP5") || pp.Equals("OP6") || pp.Equals("OP7") || pp.Equals("OP8") || pp.Equals("OP9") || pp.Equals("OP10") || pp.Equals("OP11") || pp.Equals("OP12"))))
            {
                gridDetail.gridType = 3;
                gridDetail.gridItem = (GridPos5 != null) ? GridPos5.gameObject : null;
            }
            else if (pt.Equals("CAT") && (pp.Equals("QP5") || pp.Equals("QP6") || pp.Equals("OC1") || pp.Equals("OC2") || pp.Equals("OC3") || pp.Equals("OC5") || pp.Equals("OC6") || pp.Equals("OC7") || pp.Equals("OP2") || pp.Equals("OP3") || pp.Equals("OP4") || pp.Equals("OP5") || pp.Equals("OP6") || pp.Equals("OP7") || pp.Equals("OP8") || pp.Equals("OP9") || pp.Equals("OP10") || pp.Equals("OP11") || pp.Equals("OP12")))
            {
                gridDetail.gridType = 3;
                gridDetail.gridItem = (GridPos6 != null) ? GridPos6.gameObject : null;
            }
            else if (pt.Equals("TD") && (pp.Equals("DC1") || pp.Equals("DC2") || pp.Equals("DC3") || pp.Equals("DC5") || pp.Equals("DC6") || pp.Equals("DC7") || pp.Equals("DP1") || pp.Equals("DP2") || pp.Equals("DP3") || pp.Equals("DP4") || pp.Equals("DP5") || pp.Equals("DP6") || pp.Equals("DP7") || pp.Equals("DP8") || pp.Equals("DP9") || pp.Equals("DP10") || pp.Equals("DP11") || pp.Equals("DP12") || pp.Equals("OC1") || pp.Equals("OC2") || pp.Equals("OC3") || pp.Equals("OC5") || pp.Equals("OC6") || pp.Equals("OC7") || pp.Equals("OP1") || pp.Equals("OP2") || pp.Equals("OP3") || pp.Equals("OP4") || pp.Equals("OP5") || pp.Equals("OP6") || pp.Equals("OP7") || pp.Equals("OP8") || pp.Equals("OP9") || pp.Equals("OP10") || pp.Equals("OP11") || pp.Equals("OP12") || pp.Equals("QP9") || pp.Equals("TKR") || pp.Equals("TPR")))
            {
                gridDetail.gridType = 3;
                gridDetail.gridItem = (GridPos7 != null) ? GridPos7.gameObject : null;
            }
            else if (pt.Equals("FUM") && (pp.Equals("OC1") || pp.Equals("OC2") || pp.Equals("OC3") || pp.Equals("OC5") || pp.Equals("OC6") || pp.Equals("OC7") || pp.Equals("OP2") || pp.Equals("OP3") || pp.Equals("OP4") || pp.Equals("OP5") || pp.Equals("OP6") || pp.Equals("OP7") || pp.Equals("OP8") || pp.Equals("OP9") || pp.Equals("OP10") || pp.Equals("OP11") || pp.Equals("OP12")))
            {
                gridDetail.gridType = 3;
                gridDetail.gridItem = (GridPos8 != null) ? GridPos8.gameObject : null;
            }
            else if (pt.Equals("SAC") && (pp.Equals("TSAC") || pp.Equals("QP11") || pp.Equals("SQP5")))
            {
                gridDetail.gridType = 4;
                gridDetail.gridItem = (GridPos9 != null) ? GridPos9.gameObject : null;
            }
            else if ((pt.Equals("TO") && (pp.Equals("TTO") || pp.Equals("QP8"))) || (pt.Equals("INT") && (pp.Equals("OP1") || pp.Equals("QP9"))))
            {
                gridDetail.gridType = 4;
                gridDetail.gridItem = (GridPos10 != null) ? GridPos10.gameObject : null;
            }
            else if ((pt.Equals("TAC") && (pp.Equals("DC1") || pp.Equals("DC2") || pp.Equals("DC3") || pp.Equals("DC5") || pp.Equals("DC6") || pp.Equals("DC7") || pp.Equals("DP1") || pp.Equals("DP2") || pp.Equals("DP3") || pp.Equals("DP4") || pp.Equals("DP5") || pp.Equals("DP6") || pp.Equals("DP7") || pp.Equals("DP8") || pp.Equals("DP9") || pp.Equals("DP10") || pp.Equals("DP11") || pp.Equals("DP12"))) || ((pt.Equals("RET")) && pp.Equals("TPR")))
            {
                gridDetail.gridType = 3;
                gridDetail.gridItem = (GridPos11 != null) ? GridPos11.gameObject : null;
            }
            else if ((pt.Equals("SAC") && (pp.Equals("DC1") || pp.Equals("DC2") || pp.Equals("DC3") || pp.Equals("DC5") || pp.Equals("DC6") || pp.Equals("DC7") || pp.Equals("DP1") || pp.Equals("DP2") || pp.Equals("DP3") || pp.Equals("DP4") || pp.Equals("DP5") || pp.Equals("DP6") || pp.Equals("DP7") || pp.Equals("DP8") || pp.Equals("DP9") || pp.Equals("DP10") || pp.Equals("DP11") || pp.Equals("DP12"))) || ((pt.Equals("RET")) && pp.Equals("TKR")))
            {
                gridDetail.gridType = 3;
                gridDetail.gridItem = (GridPos12 != null) ? GridPos12.gameObject : null;
            }
            else if ((((pt.Equals("FD") || pt.Equals("NFD")) && (pp.Equals("TFD") || pp.Equals("QP10") || pp.Equals("SQP3"))) || ((pt.Equals("TB")) && pp.Equals("TKR"))))
            {
                gridDetail.gridType = 4;
                gridDetail.gridItem = (GridPos13 != null) ? GridPos13.gameObject : null;
            }
            else if (pt.Equals("TO") && (pp.Equals("DC1") || pp.Equals("DC2") || pp.Equals("DC3") || pp.Equals("DC5") || pp.Equals("DC6") || pp.Equals("DC7") || pp.Equals("DP1") || pp.Equals("DP2") || pp.Equals("DP3") || pp.Equals("DP4") || pp.Equals("DP5") || pp.Equals("DP6") || pp.Equals("DP7") || pp.Equals("DP8") || pp.Equals("DP9") || pp.Equals("DP10") || pp.Equals("DP11") || pp.Equals("DP12")))
            {
                gridDetail.gridType = 3;
                gridDetail.gridItem = (GridPos14 != null) ? GridPos14.gameObject : null;
            }

            
        }

        return gridDetail;
    }
    /// <summary>
    /// Returns silently when the item, its codes or the target grid are missing. The item prefab is
    /// loaded from Resources on every call.
    /// </summary>
    private void FillGrids(PlayRecapOrHistoryGridDetail gridDet, PickItem pi, string status)
    {
        if (pi!=null && pi.Pt!=null && pi.Pp!=null && gridDet != null && gridDet.gridItem != null && pi.Pt.Length > 0 && pi.Pp.Length > 0)
        {
            GameObject egGameObj = (GameObject)Resources.Load("PlayRecapOrHistory_Item", typeof(GameObject));
            // An item with three attached players yields three clones under the same grid, each
            // bound to one player.
            if (pi.PlList != null && pi.PlList.Count > 0) // If Player options for an option
            {
                foreach (PlayersDet pd in pi.PlList)
                {
                    GameObject gm = NGUITools.AddChild(gridDet.gridItem, egGameObj);
                    PlayRecapOrHistoryItemHandler prohndlr = gm.GetComponent<PlayRecapOrHistoryItemHandler>();
                    // Each clone is deactivated before SetData and is made visible only later by
                    // ShowGridChilds through its grid handler.
                    gm.SetActive(false);
                    prohndlr.SetData(this, pi, pd, status);
                }
            }
            else
            {
                GameObject gm = NGUITools.AddChild(gridDet.gridItem, egGameObj);
                PlayRecapOrHistoryItemHandler prohndlr = gm.GetComponent<PlayRecapOrHistoryItemHandler>();
                gm.SetActive(false);
                prohndlr.SetData(this, pi, null, status);
            }
        }
    }

    /// <summary>
    /// Called once after all items are routed, so every grid reveals its clones together.
    /// </summary>
    void ShowGridChilds()
    {
        if (GridPos1 != null)
            GridPos1.ShowClones();
        if (GridPos2 != null)
            GridPos2.ShowClones();
        if (GridPos3 != null)
            GridPos3.ShowClones();
        if (GridPos4 != null)
            GridPos4.ShowClones();
        if (GridPos5 != null)
            GridPos5.ShowClones();
        if (GridPos6 != null)
            GridPos6.ShowClones();
        if (GridPos7 != null)
            GridPos7.ShowClones();
        if (GridPos8 != null) 
            GridPos8.ShowClones();
        if (GridPos9 != null)
            GridPos9.ShowClones();
        if (GridPos10 != null)
            GridPos10.ShowClones();
        if (GridPos11 != null)
            GridPos11.ShowClones();
        if (GridPos12 != null)
            GridPos12.ShowClones();
        if (GridPos13 != null)
            GridPos13.ShowClones();
        if (GridPos14 != null)
            GridPos14.ShowClones();
    }
    /// <summary>
    /// Clears each non-null grid's clones. parseResponse calls it before any new clone is added.
    /// </summary>
    void DeInitGrids()
    {
        if (GridPos1 != null)
            GridPos1.cleanClones();
        if (GridPos2 != null)
            GridPos2.cleanClones();
        if (GridPos3 != null)
            GridPos3.cleanClones();
        if (GridPos4 != null)
            GridPos4.cleanClones();
        if (GridPos5 != null)
            GridPos5.cleanClones();
        if (GridPos6 != null)
            GridPos6.cleanClones();
        if (GridPos7 != null)
            GridPos7.cleanClones();
        if (GridPos8 != null)
            GridPos8.cleanClones();
        if (GridPos9 != null)
            GridPos9.cleanClones();
        if (GridPos10 != null)
            GridPos10.cleanClones();
        if (GridPos11 != null)
            GridPos11.cleanClones();
        if (GridPos12 != null)
            GridPos12.cleanClones();
        if (GridPos13 != null)
            GridPos13.cleanClones();
        if (GridPos14 != null)
            GridPos14.cleanClones();
    }
    
}
