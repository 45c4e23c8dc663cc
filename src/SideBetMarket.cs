/*
 * Runs the side bet market scene: it loads teams and their side bet picks into a paginated list,
 * shows one side bet's odds and the open bets others can accept, and sends accept and create
 * requests. Each server call posts a JSON body carrying the stored session token and comes back to
 * a listener that shows any alert, hides the status dialog and updates the UI. The current view
 * lives in ViewController as an int, and UpdateView switches the visible panels to match it. A
 * deep link seen in Awake opens the active side bets view straight away for an invited bet.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using GarsaVik.SideBet;
using GarsaVik.Asset;
using GarsaVik.HTTPService;
using SimpleJSON;
using GarsaVik.Notifications;
using GarsaVik.SceneManager.New;
using GarsaVik.Payment;

public class SideBetMarket : GarsaVik.SceneManager.New.SceneManager
{
    public GameObject activeSideBetsGo = null;
    public GameObject createSideBetGo = null;
    public UIButton sbSubmitBtn = null;
    public UIInput sbNameField = null;
    public UIInput sbCreatePwdField = null;
    public UIInput sbConfirmPwdField = null;
    public UILabel sbPaysWinField = null;
    public UILabel sbPaysLoseField = null;
    public UILabel sbPickAmountField = null;
    public UILabel _PassValidation = null;
    /// <summary>
    /// Set by FillAvailableSideBets from the first entry of CreateBets and cleared by
    /// DeInitAvailableSidebets; while it is null OnClickCreate does nothing.
    /// </summary>
    SBInfo pickToCreate = null;

    /// <summary>
    /// Holds the confirmation popup created last, so the close handler can destroy that instance.
    /// </summary>
    public GameObject tempSBConfirmationPopupGO = null;
    public GameObject NGUI_UIParent = null;

    [Header("Available SideBet")]
    public UILabel _fillPROP_PICK_DESC = null;
    public UILabel _fillPROP_PICK_Val = null;
    public UIGrid _fillPROP_PICK_ParentGo = null;

    [Header("Create SideBet")]
    public GameObject _createSidebetGO = null;

    GameObject mAvailableSidebetItemPrefab = null;
    /// <summary>
    /// Loads the item prefab from Resources on first use and caches it; if loading fails it logs
    /// and returns null, and the field stays null, so the next access tries the load again.
    /// </summary>
    GameObject pAvailableSidebetItemPrefab
    {
        get
        {
            if (mAvailableSidebetItemPrefab == null)
            {
                mAvailableSidebetItemPrefab = Resources.Load("AvailableSideBets_Item") as GameObject;
                if (mAvailableSidebetItemPrefab == null)
                {
                    JalvabexUtils.Log("Error:AvailableSideBets_ItemNot found in Resources Folder", JalvabexUtils.LogType.ERROR);
                    return null;
                }
            }
            return mAvailableSidebetItemPrefab;
        }
    }
    GameObject mSideBetConfirmationPopupPrefab = null;
    /// <summary>
    /// Same lazy load and cache as the item prefab, for the accept or create confirmation popup.
    /// </summary>
    public GameObject pSideBetConfirmationPopupPrefab
    {
        get
        {
            if (mSideBetConfirmationPopupPrefab == null)
            {
                mSideBetConfirmationPopupPrefab = Resources.Load("SideBetConfirmation_PopUp") as GameObject;
                if (mSideBetConfirmationPopupPrefab == null)
                {
                    JalvabexUtils.Log("Error:SideBetConfirmation_PopUpNot found in Resources Folder", JalvabexUtils.LogType.ERROR);
                    return null;
                }
            }
            return mSideBetConfirmationPopupPrefab;
        }
    }

    /// <summary>
    /// Shows the panel even when the data is incomplete; rows are filled only when both Odd and Ot
    /// are present.
    /// </summary>
    void ShowAvailableSideBets(SideBetPicks sbp)
    {
        if (activeSideBetsGo != null)
        {
            activeSideBetsGo.SetActive(true);
            if (sbp != null && sbp.Odd != null && sbp.Ot != null)
            {
                FillAvailableSideBets(sbp);
            }
        }
    }

    /// <summary>
    /// Asks the server for an invited side bet; fuuid is added to the body only when given, so a
    /// call from outside a deep link sends just the token and sbid.
    /// </summary>
    void GetInvitedSidebet(string sbid, string fuuid = null)
    {
        StatusDialog.Show();
        JalvabexUtils.Log(sbid, JalvabexUtils.LogType.ERROR);
        HTTPRequest request = new HTTPRequest();
        JSONNode jsonObject = JSONNode.Parse("{}");
        jsonObject.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
        jsonObject.Add("sbid", sbid);
        if (fuuid != null)
        {
            jsonObject.Add("fuuid", fuuid);
        }
        request.jsonData = jsonObject.ToString();
        request.requestType = HTTPRequestType.POST;
        request.requestMethod = HTTPRequestMethod.GET_INVITED_SIDE_BETS;
        request.responseCB = GetInvitedSidebetListener;
        HTTPManager.Instance.PostRequest(request, 50, true);
    }

    /// <summary>
    /// Whatever the status, it ends by setting mIsLevelProcessed, which marks the scene load as
    /// handled even when the request failed.
    /// </summary>
    void GetInvitedSidebetListener(HTTPResponse response)
    {
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                {
                    if (response.alertinfo != null)
                    {
                        AlertDialog.Instance.Create(response.alertinfo);
                    }

                    string result = response.responseData;
                    // A success reply can both raise an alert and carry data; the panel is still
                    // filled if Odd and Ot parse.
                    SideBetPicks sbp = SideBetPicks.JSONTOSideBetPicks(result);
                    if (sbp != null && sbp.Odd != null && sbp.Ot != null)
                    {
                        FillAvailableSideBets(sbp);
                    }
                    StatusDialog.Hide();
                }
                break;

            case ResponseStatus.Fail:
                {
                    if (response.alertinfo != null)
                    {
                        AlertDialog.Instance.Create(response.alertinfo);
                    }
                }
                StatusDialog.Hide();
                break;

            case ResponseStatus.ServerError:
                {
                    if (response.alertinfo != null)
                    {
                        AlertDialog.Instance.Create(response.alertinfo);
                    }
                    StatusDialog.Hide();
                }
                break;

            default:
                StatusDialog.Hide();
                break;
        }

        mIsLevelProcessed = true;
    }

    void AlertActionHandler(AlertDialogInfo aInfo)
    {
        ViewController.pInstance.CurrState = GameState.GameLobby;
    }

    /// <summary>
    /// Adds rows and does not remove old ones; DeInitAvailableSidebets clears the grid before new
    /// data is loaded.
    /// </summary>
    void FillAvailableSideBets(SideBetPicks sbp)
    {
        if (sbp != null && sbp.Odd != null && sbp.Ot != null && _fillPROP_PICK_ParentGo != null)
        {
            string pick = null;
            var Odd = sbp.Odd;
            // Builds the pick label: when Ot is "O" it reads Pvn/Pvd, e.g. Pvn 5 and Pvd 2 give
            // "5/2"; any other Ot gives Pvn with an X, e.g. "5X".
            if (sbp.Ot.Equals("O"))
            {
                int dec;
                dec = Odd.Pvn;
                pick = dec.ToString() + "/" + Odd.Pvd.ToString();

            }
            else
            {
                pick = Odd.Pvn.ToString() + "X";
            }

            if (_fillPROP_PICK_DESC != null)
            {
                // Header text is home, the localized "vs", away, then the description on a second
                // line.
                _fillPROP_PICK_DESC.text = sbp.Ht + " " + Localization.Get("COMMON_LABEL_LOWERCASE_VS") + " " + sbp.At + "\n" + sbp.Desc;
            }
            if (_fillPROP_PICK_Val != null)
            {
                _fillPROP_PICK_Val.text = pick;
            }

            // Only the first CreateBets entry becomes the template for the create form; any
            // further entries are ignored.
            if ((sbp.CreateBets != null) && sbp.CreateBets.Count > 0)
            {
                pickToCreate = new SBInfo();
                pickToCreate.bet = sbp.CreateBets[0];
                pickToCreate.desc = sbp.Desc;
                pickToCreate.gid = sbp.Gid;
                pickToCreate.sbid = sbp.Sbid;
                pickToCreate.odd = Odd;
                pickToCreate.ot = sbp.Ot;
                pickToCreate.ht = sbp.Ht;
                pickToCreate.at = sbp.At;
                pickToCreate.opc = sbp.Opc;
                pickToCreate.iv = sbp.Iv;
            }

            List<Bets> bets = sbp.AcceptBets;
            if (bets != null && bets.Count > 0)
            {
                // One child item per bet that can be accepted, each with its own SBInfo sharing
                // this pick's desc, ids, odds and options; unlike pickToCreate these carry no ht
                // or at.
                foreach (Bets bet in bets)
                {
                    if (pAvailableSidebetItemPrefab != null)
                    {
                        GameObject go = NGUITools.AddChild(_fillPROP_PICK_ParentGo.gameObject, pAvailableSidebetItemPrefab);
                        SBInfo scb = new SBInfo();
                        scb.bet = bet;
                        scb.desc = sbp.Desc;
                        scb.gid = sbp.Gid;
                        scb.sbid = sbp.Sbid;
                        scb.odd = Odd;
                        scb.ot = sbp.Ot;
                        scb.opc = sbp.Opc;
                        scb.iv = sbp.Iv;
                        go.GetComponent<AssetParser>().SetData(this, scb, null);
                    }

                }
            }

            // Lays out the grid again after the children are added, so new rows take their places.
            _fillPROP_PICK_ParentGo.Reposition();

        }

    }

    /// <summary>
    /// With no create template loaded the tap is ignored and the view stays as it is.
    /// </summary>
    public void OnClickCreate()
    {
        if (pickToCreate == null)
        {
            return;
        }
        pCurrState = SidebetMarketState.CREATE_SIDEBET;
        // The form gets the template only when opc has exactly five entries and the create object
        // is assigned; otherwise the view changes but the form is not filled.
        if (pickToCreate.opc != null && pickToCreate.opc.Count == 5 && _createSidebetGO != null)
        {
            _createSidebetGO.GetComponent<AssetParser>().SetData(this, pickToCreate, null);
        }
    }

    /// <summary>
    /// The parameter holds a whole SBInfo; its bet's Bid is what goes to the server as "sbid", and
    /// a password is sent only when pw is set.
    /// </summary>
    public void AcceptSideBet(SBInfo sbid)
    {
        StatusDialog.Show();
        HTTPRequest request = new HTTPRequest();
        JSONNode jsonObject = JSONNode.Parse("{}");
        jsonObject.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
        jsonObject.Add("sbid", sbid.bet.Bid.ToString());
        if (sbid.pw != null)
        {
            jsonObject.Add("password", sbid.pw);
        }
        request.jsonData = jsonObject.ToString();
        request.requestType = HTTPRequestType.POST;
        request.requestMethod = HTTPRequestMethod.ACCEPT_SIDE_BET;
        request.responseCB = AcceptSideBetListener;
        HTTPManager.Instance.PostRequest(request, 50, true);
    }

    void AcceptSideBetListener(HTTPResponse response)
    {
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                {
                    // An alert on success replaces the confirmation: the popup shows only when
                    // there is no alert and the reply has a pid above zero, e.g. pid 0 or a
                    // missing pid (AsInt gives 0) shows nothing.
                    if (response.alertinfo != null)
                    {
                        AlertDialog.Instance.Create(response.alertinfo);
                    }
                    else
                    {
                        string result = response.responseData;
                        JSONNode JO = JSONNode.Parse(result);
                        int pid = JO["pid"].AsInt;
                        if (pid > 0)
                        {
                            ShowBetAcceptOrCreatedPopUp("accept", pid);
                        }
                    }
                    StatusDialog.Hide();
                }
                break;

            case ResponseStatus.Fail:
                {
                    if (response.alertinfo != null)
                    {
                        AlertDialog.Instance.Create(response.alertinfo);
                    }
                }
                StatusDialog.Hide();
                break;

            case ResponseStatus.ServerError:
                {
                    if (response.alertinfo != null)
                    {
                        AlertDialog.Instance.Create(response.alertinfo);
                    }
                    StatusDialog.Hide();
                }
                break;

            default:
                StatusDialog.Hide();
                break;
        }

    }

    /// <summary>
    /// op is "accept" or "create" and pid is the id from the matching reply; the popup is added
    /// under NGUI_UIParent and only if both the prefab and the parent exist.
    /// </summary>
    void ShowBetAcceptOrCreatedPopUp(string op, int pid)
    {
        GameObject go = null;
        if (pSideBetConfirmationPopupPrefab != null && NGUI_UIParent != null)
        {
            go = NGUITools.AddChild(NGUI_UIParent, pSideBetConfirmationPopupPrefab);
            tempSBConfirmationPopupGO = go;
            go.name = "SideBetConfirmationPopUp";
        }

        if (go != null)
        {
            // The close action is bound by method name, so renaming
            // OnClickCloseSideBetConfirmationPopup breaks the popup's close button without a
            // compile error.
            EventDelegate ed = new EventDelegate(this, "OnClickCloseSideBetConfirmationPopup");
            // The list is built as op, close delegate, id in that order and passed as the popup's
            // data; changing the order changes what it receives at each position.
            ArrayList l = new ArrayList();
            l.Add(op);
            l.Add(ed);
            l.Add(pid);
            go.GetComponent<AssetParser>().SetData(this, null, l, false);
        }

    }

    /// <summary>
    /// Destroys the popup, then runs the back navigation for the current view and clears the shared
    /// popup flag; if no popup is stored, none of this happens.
    /// </summary>
    void OnClickCloseSideBetConfirmationPopup()
    {
        if (tempSBConfirmationPopupGO != null)
        {
            NGUITools.DestroyImmediate(tempSBConfirmationPopupGO);
            OnClickBackListener();
			SceneManager.isPopThere=false;
        }
    }

    /// <summary>
    /// The caller builds the whole request body, token included. No status dialog is shown here,
    /// but the listener hides it in every branch.
    /// </summary>
    public void CreateSideBet(string jsonDatastring)
    {
        HTTPRequest request = new HTTPRequest();
        request.jsonData = jsonDatastring;
        request.requestType = HTTPRequestType.POST;
        request.requestMethod = HTTPRequestMethod.CREATE_SIDE_BET;
        request.responseCB = CreateSideBetListener;
        HTTPManager.Instance.PostRequest(request, 50, true);
    }

    void CreateSideBetListener(HTTPResponse response)
    {
        switch (response.responseStatus)
        {
            // On success an alert, if any, and the confirmation popup both appear; the popup shows
            // the sbid from the reply, which is 0 if that field is missing.
            case ResponseStatus.Success:
                {
                    if (response.alertinfo != null)
                    {
                        AlertDialog.Instance.Create(response.alertinfo);
                    }
                    string result = response.responseData;
                    JSONNode JO = JSONNode.Parse(result);
                    int sbid = JO["sbid"].AsInt;
                    ShowBetAcceptOrCreatedPopUp("create", sbid);
                    StatusDialog.Hide();
                }
                break;

            case ResponseStatus.Fail:
                {
                    if (response.alertinfo != null)
                    {
                        // Only failure alerts are sent to AlertInfoLisener, so their buttons can
                        // lead to the funds or chips purchase flow.
                        response.alertinfo.actionCB = AlertInfoLisener;
                        AlertDialog.Instance.Create(response.alertinfo);
                    }
                }
                StatusDialog.Hide();
                break;

            case ResponseStatus.ServerError:
                {
                    if (response.alertinfo != null)
                    {
                        AlertDialog.Instance.Create(response.alertinfo);
                    }
                    StatusDialog.Hide();
                }
                break;

            default:
                StatusDialog.Hide();
                break;
        }
    }

    /// <summary>
    /// Commands other than ADDFUNDS and ADDCHIPS are ignored here.
    /// </summary>
    void AlertInfoLisener(AlertDialogInfo aInfo)
    {
        if (aInfo.command.Equals("ADDFUNDS"))
        {
            Application.LoadLevel("Jalvabex_AccountFunds");
        }
        else if (aInfo.command.Equals("ADDCHIPS"))
        {
            // Buying chips needs a stored account type; without it the player is sent to the login
            // screen.
            if (PlayerPrefs.HasKey("ACC_TYPE"))
            {
                StatusDialog.Show();
                // The failure and cancel callbacks are set before Init is called, so they are in
                // place for whatever Init reports; each of them hides the status dialog shown just
                // above.
                InAppPurchase.Instance.paymentInitFailed = PaymentInitFailed;
                InAppPurchase.Instance.paymentFailed = PaymentFailed;
                InAppPurchase.Instance.paymentCancled = PaymentCancled;
                InAppPurchase.Instance.Init(TransactionType.BUY_CHIP, InAppPurchase.DefaultChipPurchasePaymentProvider);
            }
            else
            {
                ViewController.pInstance.CurrState = GameState.LoginScreen;
            }
        }
    }

    public void ManageSFSEventListener(string cmd, string res)
    {
    }

    /// <summary>
    /// Clears the create template, the header labels and every item under the grid, so the next
    /// FillAvailableSideBets starts from an empty panel.
    /// </summary>
    public void DeInitAvailableSidebets()
    {
        pickToCreate = null;
        if (_fillPROP_PICK_DESC != null)
        {
            _fillPROP_PICK_DESC.text = string.Empty;
        }
        if (_fillPROP_PICK_Val != null)
        {
            _fillPROP_PICK_Val.text = string.Empty;
        }
        if (_fillPROP_PICK_ParentGo.gameObject != null)
        {
            List<Transform> t = _fillPROP_PICK_ParentGo.GetChildList();
            foreach (Transform tg in t)
            {
                NGUITools.DestroyImmediate(tg.gameObject);
            }
        }

    }

    /// <summary>
    /// Sends the alert's button action to the network manager's shared listener and always hides
    /// the status dialog opened when the purchase started.
    /// </summary>
    public void PaymentInitFailed(int statusCode, AlertDialogInfo aInfo)
    {
        JalvabexUtils.Log("called", JalvabexUtils.LogType.ERROR);
        if (aInfo != null)
        {
            aInfo.actionCB = NetworkConnectionManager.AlertDialogActionListener;
            AlertDialog.Instance.Create(aInfo);
        }
        StatusDialog.Hide();
    }

    public void PaymentFailed(int statusCode, AlertDialogInfo aInfo)
    {
        JalvabexUtils.Log("called", JalvabexUtils.LogType.ERROR);
        if (aInfo != null)
        {
            aInfo.actionCB = NetworkConnectionManager.AlertDialogActionListener;
            AlertDialog.Instance.Create(aInfo);
        }
        StatusDialog.Hide();
    }

    /// <summary>
    /// A null or empty result only hides the dialog; otherwise the text is shown in a simple alert.
    /// </summary>
    public void PaymentCancled(string result)
    {
        JalvabexUtils.Log("called", JalvabexUtils.LogType.ERROR);
        if (result != null && result.Length > 0)
        {
            AlertDialogInfo aInfo = AlertDialog.GetSimpleAlertDialog(result);
            aInfo.actionCB = NetworkConnectionManager.AlertDialogActionListener;
            AlertDialog.Instance.Create(aInfo);
        }
        StatusDialog.Hide();
    }

    #region IPScene Overrides
    /// <summary>
    /// Reads the shared int view id and gives NONE when that value is not a member of
    /// SidebetMarketState; the setter stores the enum's int value back unchanged.
    /// </summary>
    SidebetMarketState pCurrState
    {
        get
        {
            if (Enum.IsDefined(typeof(SidebetMarketState), ViewController.pInstance.CurrView))
            {
                return (SidebetMarketState)ViewController.pInstance.CurrView;
            }
            return SidebetMarketState.NONE;
        }

        set
        {
            ViewController.pInstance.CurrView = (int)value;

        }
    }
    #endregion

    #region Unity methods
    /// <summary>
    /// Registers this scene with ViewController first, so later view changes reach it.
    /// </summary>
    void Awake()
    {
        ViewController.pInstance.mSceneManager = this;

        // For deep link data, the game id is sent as the sbid of the invited bet along with the
        // friend id, and the data is cleared so a later load of this scene opens the market
        // instead.
        if (DeepLink.Instance.mApplinkData != null)
        {
            GetInvitedSidebet(DeepLink.Instance.mApplinkData.UserGameId, DeepLink.Instance.mApplinkData.Fuuid);
            pCurrState = SidebetMarketState.ACTIVE_SIDEBETS;
            DeepLink.Instance.CleanData();
        }
        else
        {
            pCurrState = SidebetMarketState.SIDEBET_MARKET;
        }

    }

    /// <summary>
    /// Records the view name, then turns on one of the three panels and turns the other two off,
    /// and sets the title. The market view also starts a new team request. INVITE_FRIENDS is
    /// accepted without changing panels, and any other id returns false.
    /// </summary>
    public override bool UpdateView(int mViewID)
    {
        ViewController.pInstance.CurrViewName = ((SidebetMarketState)mViewID).ToString();
        switch ((SidebetMarketState)mViewID)
        {
            case SidebetMarketState.SIDEBET_MARKET:
                GetTeams();
                activeSideBetsGo.SetActive(false);
                createSideBetGo.SetActive(false);
                sideBetMarketGo.SetActive(true);
                sideBetTitle.text = Localization.Get("SIDEBET_MARKET_TITLE");
                return true;
            case SidebetMarketState.ACTIVE_SIDEBETS:
                createSideBetGo.SetActive(false);
                sideBetMarketGo.SetActive(false);
                activeSideBetsGo.SetActive(true);
                sideBetTitle.text = Localization.Get("COMMON_LABEL_SIDEBET");
                return true;

            case SidebetMarketState.CREATE_SIDEBET:
                activeSideBetsGo.SetActive(false);
                sideBetMarketGo.SetActive(false);
                createSideBetGo.SetActive(true);
                sideBetTitle.text = Localization.Get("SIDEBET_CREATE_TITLE");
                return true;

            case SidebetMarketState.INVITE_FRIENDS:
                return true;

            default:
                return false;
        }
    }

    #endregion

    /// <summary>
    /// Connects the team wheel and the list pagination to their handlers; both feed GetSideBetPicks
    /// with the picker's selected index.
    /// </summary>
    public override void StartState()
    {
        if (teamUIScrollView != null)
        {
            teamUIScrollView.onStoppedMoving = OnTeamSelectionChanged;//handle the wheel pickification
        }
        sideBetpagination.PaginationAccessnextItems += OnScrillViewReachEnd;
    }

    /// <summary>
    /// Loads the next page only when the paging data gives a next page (Np 0 means none), no status
    /// dialog is up, so a request is not sent while another is running, and the list already has
    /// rows. It appends page Np, 10 items per page, for the selected team.
    /// </summary>
    public void OnScrillViewReachEnd()
    {
        if (pageInfo.Np == 0 || StatusDialog.pIsActive)
            return;

        List <Transform> t = scrollviewSelectGrid.GetChildList();
        if (t != null && t.Count > 0)
        {
            GetSideBetPicks(ipTextPicker.SelectedIndex, pageInfo.Np, 10);
        }

    }

    #region Available Sidebets UI

    /// <summary>
    /// Resets the loaded team index to -1 so the first selection comparison always counts as a
    /// change, and sets the filter back to Any. With Constants.isTestLocal set, the request is
    /// built but not sent and the dialog stays up.
    /// </summary>
    void GetTeams()
    {
        StatusDialog.Show();
        currentTeamSelectedIndex = -1;
        HTTPRequest request = new HTTPRequest();
        JSONNode jsonObject = JSONNode.Parse("{}");
        jsonObject.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
        request.jsonData = jsonObject.ToString();
        request.requestType = HTTPRequestType.POST;
        request.requestMethod = HTTPRequestMethod.GET_TEAMS;
        request.responseCB = GetTeamsListener;
        sbm_Filterpicktype = SideBetMarket_PickType.Any;
        if (!Constants.isTestLocal)
        {
            HTTPManager.Instance.PostRequest(request, 50, true);
        }

    }

    void GetTeamsListener(HTTPResponse response)
    {
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                {
                    string result = response.responseData;
                    teams = SBTeam.JSONToTeamList(result);
                    if (teams != null && teams.Count > 0)
                    {
                        // Names are inserted from last to first; later lookups use the picker's
                        // SelectedIndex directly as an index into teams, so the picker order must
                        // match the list order.
                        for (int i = teams.Count - 1; i >= 0; i--)
                        {
                            ipTextPicker.InsertElement(teams[i].TeamName);
                        }
                        DeInitSideBetPicks();
                        currentTeamSelectedIndex = ipTextPicker.SelectedIndex;
                        // The first load asks for page 1 with 10 items for team index 0.
                        GetSideBetPicks(0, 1, 10);
                    }
                    else
                    {
                        // An empty or unparsable team list is handled like a failure: any alert is
                        // shown, the dialog is hidden and the level is marked processed.
                        if (response.alertinfo != null)
                        {
                            AlertDialog.Instance.Create(response.alertinfo);
                        }
                        StatusDialog.Hide();
                        mIsLevelProcessed = true;
                    }

                }
                break;

            case ResponseStatus.Fail:
            case ResponseStatus.ServerError:
                {
                    if (response.alertinfo != null)
                    {
                        AlertDialog.Instance.Create(response.alertinfo);
                    }
                }
                StatusDialog.Hide();
                mIsLevelProcessed = true;
                break;

            default:
                StatusDialog.Hide();
                mIsLevelProcessed = true;
                break;
        }
    }

    /// <summary>
    /// Reloads from page 1 when the wheel stops on a team other than the one loaded last, or when
    /// the list is empty, e.g. after an earlier request returned nothing.
    /// </summary>
    void OnTeamSelectionChanged()
    {

        if (ipTextPicker.SelectedIndex != currentTeamSelectedIndex || sideBetpagination.table.GetChildList().Count == 0)
        {
            DeInitSideBetPicks();
            GetSideBetPicks(ipTextPicker.SelectedIndex, 1, 10);
        }
    }

    /// <summary>
    /// Restarting the named coroutine makes this a debounce: each press cancels the pending wait,
    /// so the reload runs 2 seconds after the last press.
    /// </summary>
    public void OnChevRelease()
    {
        if (isProcessing)
        {
            StopCoroutine("CallChevronRelease");

        }
        StartCoroutine("CallChevronRelease");
    }

    /// <summary>
    /// isProcessing goes true here and is cleared when a picks reply arrives.
    /// </summary>
    IEnumerator CallChevronRelease()
    {
        isProcessing = true;
        yield return new WaitForSeconds(2.0f);
        if (ipTextPicker.SelectedIndex != currentTeamSelectedIndex || sideBetpagination.table.GetChildList().Count == 0)
        {
            DeInitSideBetPicks();
            GetSideBetPicks(ipTextPicker.SelectedIndex, 1, 10);
        }
    }

    public void OnFilterChanged(Sidebet_FilterChange filtertype)
    {
        // Toggle groups fire this for the toggle turned off as well as the one turned on; only the
        // one turned on reloads, so one filter change sends one request.
        if (!UIToggle.current.value)
        {
            return;
        }
        DeInitSideBetPicks();
        sbm_Filterpicktype = filtertype.mPickType;
        GetSideBetPicks(ipTextPicker.SelectedIndex, 1, 10);
        isStartover = true;
    }

    void DeInitSideBetPicks()
    {
        sideBetpagination.ClearItemInfo();
    }

    /// <summary>
    /// Sends nothing when the team list is empty or the index is past its end. Page and page size
    /// go as strings "cp" and "ipp".
    /// </summary>
    void GetSideBetPicks(int index, int page, int items)
    {
        if (teams != null && teams.Count > 0 && index < teams.Count)
        {
            StatusDialog.Show();
            HTTPRequest request = new HTTPRequest();
            JSONNode jsonObject = JSONNode.Parse("{}");
            jsonObject.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
            jsonObject.Add("tid", teams[index].Tid);
            // The filter enum's int value is used as a character code and sent as a one-character
            // string, e.g. a value of 65 would send "A".
            string type = ((char)(int)sbm_Filterpicktype).ToString();
            jsonObject.Add("type", type);
            jsonObject.Add("cp", page.ToString());
            jsonObject.Add("ipp", items.ToString());
            request.jsonData = jsonObject.ToString();
            request.requestType = HTTPRequestType.POST;
            request.requestMethod = HTTPRequestMethod.GET_SIDE_BETS_PICKS;
            request.responseCB = GetSideBetPicksListener;
            if (!Constants.isTestLocal)
            {
                HTTPManager.Instance.PostRequest(request, 50, true);
            }
        }
    }

    void GetSideBetPicksListener(HTTPResponse response)
    {
        isProcessing = false;
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                {
                    if (response.alertinfo != null)
                    {
                        AlertDialog.Instance.Create(response.alertinfo);
                    }
                    string result = response.responseData;
                    // The same reply is parsed twice: as a list for the rows and as a single
                    // object whose PageInfo drives paging.
                    List<SideBetPicks> sbp = SideBetPicks.JSONTOSideBetPicksList(result);
                    SideBetPicks pg = SideBetPicks.JSONTOSideBetPicks(result);
                    // The index of the loaded team is recorded even when the page is empty, so
                    // OnTeamSelectionChanged uses the empty list check to decide whether to
                    // reload.
                    currentTeamSelectedIndex = ipTextPicker.SelectedIndex;
                    if (sbp != null && sbp.Count > 0)
                    {
                        FillSideBetPicks(sbp, pg);
                    }

                }
                break;

            case ResponseStatus.Fail:
            case ResponseStatus.ServerError:
                {
                    if (response.alertinfo != null)
                    {
                        AlertDialog.Instance.Create(response.alertinfo);
                    }
                }
                break;

            default:
                break;
        }
        // The dialog is hidden and the level marked processed for every status, the default case
        // included.
        StatusDialog.Hide();
        mIsLevelProcessed = true;
    }

    /// <summary>
    /// Appends to what is already in the pagination list; the page-1 paths clear it first with
    /// DeInitSideBetPicks, while scroll-end loads keep earlier rows. The paging data is updated
    /// after every fill so the next scroll-end asks for the right page.
    /// </summary>
    void FillSideBetPicks(List<SideBetPicks> sbp, SideBetPicks pg)
    {
        if (scrollviewSelectGrid != null)
        {
            foreach (SideBetPicks x in sbp)
            {
                sideBetpagination.AddData(this, x);
            }
            pageInfo = pg.PageInfo;
            sideBetpagination.pageInfo = pageInfo;
            sideBetpagination.StartPagination();
        }
    }
    #endregion

    #region Active Sidebets UI
    /// <summary>
    /// Fetches the details of one side bet by id; the reply switches to the active side bets view.
    /// </summary>
    void OnClickPickFields(int sbid)
    {
        StatusDialog.Show();
        JalvabexUtils.Log(sbid.ToString(), JalvabexUtils.LogType.ERROR);
        HTTPRequest request = new HTTPRequest();
        JSONNode jsonObject = JSONNode.Parse("{}");
        jsonObject.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
        jsonObject.Add("sbid", sbid.ToString());
        request.jsonData = jsonObject.ToString();
        request.requestType = HTTPRequestType.POST;
        request.requestMethod = HTTPRequestMethod.GET_SIDE_BETS;
        request.responseCB = GetAvailableSideBetsListeners;
        if (!Constants.isTestLocal)
        {
            HTTPManager.Instance.PostRequest(request, 50, true);
        }
    }

    void GetAvailableSideBetsListeners(HTTPResponse response)
    {
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                {
                    string result = response.responseData;
                    SideBetPicks sbp = SideBetPicks.JSONTOSideBetPicks(result);
                    // The view changes only for a parsed pick with a positive Sbid; an alert is
                    // still shown in either case.
                    if (sbp != null && sbp.Sbid > 0)
                    {
                        pCurrState = SidebetMarketState.ACTIVE_SIDEBETS;
                        ShowAvailableSideBets(sbp);
                    }

                    if (response.alertinfo != null)
                    {
                        AlertDialog.Instance.Create(response.alertinfo);
                    }

                }
                break;

            case ResponseStatus.Fail:
            case ResponseStatus.ServerError:
                {
                    if (response.alertinfo != null)
                    {
                        AlertDialog.Instance.Create(response.alertinfo);
                    }
                }
                break;
        }
        // This switch has no default, so the dialog is hidden here, after it, for every status.
        StatusDialog.Hide();
    }
    #endregion

    /// <summary>
    /// From the market it returns to the lobby behind a transition dialog; from the active, create
    /// or invite views it reloads the side bet market. NONE does nothing.
    /// </summary>
    public override void OnClickBackListener()
    {
        switch (pCurrState)
        {
            case SidebetMarketState.SIDEBET_MARKET:
                StatusDialog.ShowTransitionDialouge();
                ViewController.pInstance.CurrState = GameState.GameLobby;
                break;
            case SidebetMarketState.ACTIVE_SIDEBETS:
                {
                    ViewController.pInstance.CurrState = GameState.SideBetsMarket;
                }
                break;

            case SidebetMarketState.CREATE_SIDEBET:
                {
                    ViewController.pInstance.CurrState = GameState.SideBetsMarket;
                }
                break;

            case SidebetMarketState.INVITE_FRIENDS:
                {
                    ViewController.pInstance.CurrState = GameState.SideBetsMarket;
                }
                break;
        }
    }

    /// <summary>
    /// Index of the team whose picks are loaded; -1 means none.
    /// </summary>
    public int currentTeamSelectedIndex = -1;
    List<SBTeam> teams;
    public UIScrollView teamUIScrollView;
    public SideBetMarket_PickType sbm_Filterpicktype;

    public PaginationManager sideBetpagination;
    /// <summary>
    /// Paging data from the last picks reply; its Np is read by OnScrillViewReachEnd.
    /// </summary>
    Paging pageInfo;
    bool isStartover;
    public IPTextPicker ipTextPicker;
    public UITable scrollviewSelectGrid;
    public GameObject sideBetMarketGo;
    public UILabel sideBetTitle;
    /// <summary>
    /// Set by CallChevronRelease and cleared by GetSideBetPicksListener; OnChevRelease reads it to
    /// decide whether to stop the running coroutine first.
    /// </summary>
    public bool isProcessing;
}
