/*
 * Runs the NFL game screen's betting window and the actions around it. AllowToBet opens picks,
 * turns on the repeat-pick groups and starts a countdown whose callback, DenyToBet, closes them
 * again and shows the lock overlay. Chip top-ups, recap, pro unlock and play-now work as request
 * and listener pairs: the click handler builds a request, and the listener reads the response and
 * builds popups or updates gamePlayInfo.ChipsBal. Each listener hides StatusDialog at its end,
 * whatever the status. Social actions build a game-join deep link for email or SMS, and they open
 * or close a scoreboard instance that also switches isSwipeEnabled and the rank sprite's flip.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SimpleJSON;
using GarsaVik.GamePlay;
using GarsaVik.Notifications;
using GarsaVik.Asset;
using GarsaVik.LocationService;
using GarsaVik.HTTPService;
using GarsaVik.Payment;
using GarsaVik.LocationService;
using GarsaVik.UserProfileInfo;

public partial class NFLGamePlay : AbstractGamePlay
{
    #region Button Clicks ************************

    /// <summary>
    /// Acts only on the ShortQuickPicks screen. One lock overlay is kept in quickPicksLockGO and
    /// named after its variant key, so a later call can tell whether the existing instance matches.
    /// A different key destroys it and instantiates the matching prefab under rootGO. Keys other
    /// than A and B leave no overlay. The label text is replaced only when variantMessage is
    /// non-empty; an empty message keeps whatever text the overlay already shows.
    /// </summary>
    private void LockBetArea(AbstractGamePlay.GameScreen argScreen, VariantInfo argVarientInfo)
    {

        if (argScreen == AbstractGamePlay.GameScreen.ShortQuickPicks)
        {
            if (quickPicksLockGO != null)
            {
                if (!quickPicksLockGO.name.Equals(argVarientInfo.variantKey.ToString()))
                {
                    NGUITools.DestroyImmediate(quickPicksLockGO);
                    // Clearing the field is what makes the next block build the overlay for the
                    // new variant.
                    quickPicksLockGO = null;
                }
            }
            if (quickPicksLockGO == null)
            {
                GameObject  _prefab = null;
                switch (argVarientInfo.variantKey)
                {
                    case VariantKeys.A:
                        _prefab = _unlockVariantA;
                        break;
                    case VariantKeys.B:
                        _prefab = _unlockVariantB;
                        break;
                }
                if (_prefab != null)
                {
                    quickPicksLockGO = NGUITools.AddChild(rootGO, _prefab);
                    // This name is the marker compared at the top of the method on the next call.
                    quickPicksLockGO.name = argVarientInfo.variantKey.ToString();
                }
            }
            if (quickPicksLockGO != null && !string.IsNullOrEmpty(argVarientInfo.variantMessage))
            {
                // Writes to the first UILabel found anywhere under the overlay.
                quickPicksLockGO.GetComponentInChildren<UILabel>().text = argVarientInfo.variantMessage;
            }
        }
    }

    /// <summary>
    /// The true argument includes inactive children, so hidden rings are switched as well. The
    /// UIButton on each animation's object is enabled or disabled together with the animation.
    /// </summary>
    private void PlayPropPicksRingAnimation(bool activate)
    {
        UISpriteAnimation_StartDelay[] _animArray = propPick.GetComponentsInChildren<UISpriteAnimation_StartDelay>(true);
        if (_animArray != null)
        {
            foreach (UISpriteAnimation_StartDelay _animScript in _animArray)
            {
                _animScript.enabled = activate;
                _animScript.gameObject.GetComponent<UIButton>().isEnabled = activate;
            }
        }
    }

    /* all game play has regular pick count down */
    private void AllowToBet()
    {
        // Opens the betting window in this order: hide the lock overlay, set IsBetAllowed, start
        // the ring animation and enable short quick picks. A repeat group needs at least one saved
        // pick id before it is considered. EnableOrDisableRepeatPicks runs after each group is
        // enabled, so with all three enabled it is called three times.
        JalvabexUtils.Log("called");
        DisplayPickLock(false);
        gamePlayInfo.IsBetAllowed = true;
        PlayRingAnimation(true);
        EnableOrDisableShortQuickPicks(true);
        if (gamePlayInfo.RepeatQuickPicks != null && gamePlayInfo.RepeatQuickPicks.PickIds != null
            && gamePlayInfo.RepeatQuickPicks.PickIds.Count > 0)
        {
            // A FAN player with a chip balance of zero or less gets no repeat picks; SOC players
            // get them whatever the balance.
            if (Constants.AppUserPlayMode == UserPlayMode.SOC || (Constants.AppUserPlayMode == UserPlayMode.FAN && gamePlayInfo.ChipsBal > 0))
            {
                // IsEnabled is set before the refresh call so that EnableOrDisableRepeatPicks sees
                // the new state.
                gamePlayInfo.RepeatQuickPicks.IsEnabled = true;
                EnableOrDisableRepeatPicks();
            }
        }
        if (gamePlayInfo.RepeatTeamPicks != null && gamePlayInfo.RepeatTeamPicks.PickIds != null
            && gamePlayInfo.RepeatTeamPicks.PickIds.Count > 0)
        {
            if (Constants.AppUserPlayMode == UserPlayMode.SOC || (Constants.AppUserPlayMode == UserPlayMode.FAN && gamePlayInfo.ChipsBal > 0))
            {
                gamePlayInfo.RepeatTeamPicks.IsEnabled = true;
                EnableOrDisableRepeatPicks();
            }
        }
        if (gamePlayInfo.RepeatPlayerPicks != null && gamePlayInfo.RepeatPlayerPicks.PickIds != null 
            && gamePlayInfo.RepeatPlayerPicks.PickIds.Count > 0)
        {
            if (Constants.AppUserPlayMode == UserPlayMode.SOC || (Constants.AppUserPlayMode == UserPlayMode.FAN && gamePlayInfo.ChipsBal > 0))
            {
                gamePlayInfo.RepeatPlayerPicks.IsEnabled = true;
                EnableOrDisableRepeatPicks();
            }
        }

        // The countdown is built from RegularPicksCounter, and DenyToBet is its completion
        // callback, which closes the window when time runs out.
        GameEventCountDown _gecd = new GameEventCountDown(gamePlayInfo.RegularPicksCounter, DenyToBet);
        // A sound key and duration are attached only while picks remain; with PicksLeft at zero
        // the countdown gets neither.
        if (gamePlayInfo.PicksLeft != 0)
        {
            _gecd.soundKey = "MYP";
            _gecd.soundDuration = 2;
        }
        // A counter of zero or below still gets a countdown. For example, RegularPicksCounter = 0
        // or -3 both give the countdown a timer of 25.
        if (gamePlayInfo.RegularPicksCounter > 0)
            StartCountDown(_gecd);
        else
        {
            _gecd.timer = 25;
            StartCountDown(_gecd);
        }
    }

    /* time over, now user cannot pick */
    private void DenyToBet(object obj)
    {
        // Runs as the countdown callback; obj is not read. All three repeat groups are switched
        // off first, so the single EnableOrDisableRepeatPicks call further down sees every group
        // as disabled.
        if (gamePlayInfo.RepeatQuickPicks != null && gamePlayInfo.RepeatQuickPicks.IsEnabled)
        {
            gamePlayInfo.RepeatQuickPicks.IsEnabled = false;
        }
        if (gamePlayInfo.RepeatTeamPicks != null && gamePlayInfo.RepeatTeamPicks.IsEnabled)
        {
            gamePlayInfo.RepeatTeamPicks.IsEnabled = false;
        }
        if (gamePlayInfo.RepeatPlayerPicks != null && gamePlayInfo.RepeatPlayerPicks.IsEnabled)
        {
            gamePlayInfo.RepeatPlayerPicks.IsEnabled = false;
        }

        // ShowNoMorePicks appears only when the window was still open. A second call skips it, but
        // it still runs the rest of the teardown.
        if (gamePlayInfo.IsBetAllowed)
        {
            gamePlayInfo.IsBetAllowed = false;
            ShowNoMorePicks();
        }
        PlayRingAnimation(false);
        EnableOrDisableRepeatPicks();
        DestroyPopupPicks();
        ShowGameHeaderNotification(HeaderNotificationType.NoPicks, string.Empty, string.Empty, null);

        /* check to not let the user to make the pick, if he has no more picks */
        if (submitBet.activeSelf || quickPicksSubmitBet.activeSelf)
        {
            // An open submit screen, regular or quick picks, is closed together with the on-board
            // view, so no pick can be sent after time is up.
            OnClickCloseSubmitBetScreen();
            OnBoardViewController.DestroyOnBoardView();
        }

        // The lock overlay goes up only after the popups and submit screens are gone.
        DisplayPickLock(true);
        /* for team */
        if (AbstractGamePlay.GameScreen.ShortQuickPicks.Equals(gameScreen))
        {
            // Short quick picks are turned off only while that screen is showing, although
            // AllowToBet turns them on on every screen.
            EnableOrDisableShortQuickPicks(false);
        }
    }

    /// <summary>
    /// Swaps picksGO and picksLockedGO so that one is shown and the other hidden; it does nothing
    /// unless both are assigned.
    /// </summary>
    private void DisplayPickLock(bool isPicklock)
    {
        if (picksGO != null && picksLockedGO != null)
        {
            picksGO.SetActive(!isPicklock);
            picksLockedGO.SetActive(isPicklock);
        }
    }


    private void ResetGameInfo()
    {
        // Popups close before IsGameOver is set, so countdowns and alerts stop before the game is
        // marked over.
        CloseAllPopups();
        gamePlayInfo.IsGameOver = true;
        isBetTeamRunOrPass = false;
    }

    private void CloseAllPopups()
    {
        /* for sound */
        if (GetComponent<AudioSource>() != null
            && GetComponent<AudioSource>().isPlaying)
            GetComponent<AudioSource>().Stop();
        // After any sound on this object has stopped, each popup, countdown, header notification
        // and alert is torn down, and short quick picks are disabled.
        DestroyNoMorePicks();
        ResetCountDown();
        StopGameStartCountDown();
        DestroyKickOrPuntReturnPicks();
        DestroyPATPicksPopup();
        DestroyPopupPicks();
        HideGameHederNotification();
        DestroyGameNotificationMessage();
        CloseAlertDialog();
        EnableOrDisableShortQuickPicks(false);
    }

    private void CloseAlertDialog()
    {
        // Any AlertDialogEventListener under rootGO counts as an open dialog. Then every dialog is
        // removed through the AlertDialog singleton, including dialogs outside rootGO.
        AlertDialogEventListener[] _awListener = rootGO.GetComponentsInChildren<AlertDialogEventListener>();
        if (_awListener.Length > 0)
            AlertDialog.Instance.RemoveAll();
    }

    public void OnClickSwitchGames()
    {
        _FantasySwitchGamepopup.SetActive(true);
    }

    public void OnClickRecap()
    {
        // Requests the pick history for the current user game, with the session token read from
        // SESID. In test-local mode nothing is sent and no status dialog appears.
        PickHistoryRequest _phr = new PickHistoryRequest();
        _phr.GarsavikToken = PlayerPrefs.GetString("SESID");
        _phr.UserGameId = gamePlayInfo.UserGameId;
        HTTPResponseDelegate _del = new HTTPResponseDelegate(PlayRecapListener);
        if (!Constants.isTestLocal)
        {
            StatusDialog.Show();
            SendPlayFieldRequest.PlayRecap(_phr, _del);
        }
    }

    private void PlayRecapListener(HTTPResponse response)
    {
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                {
                    // isRecapOn is set as soon as the response succeeds, even when no board is
                    // created further down.
                    isRecapOn = true;
                    PlayFieldResponse _pfr = PlayFieldResponse.JSONToPlayField(response.responseData);
                    if (_pfr != null && _pfr.Pref != null && _pfr.Pref.Length > 0)
                    {
                        // A non-empty Pref array leads to the recap scoreboard. If the prefab or
                        // commonScreenElementGo is missing, a not-available alert is shown. An
                        // empty or missing Pref array shows the server's alert instead, if one was
                        // sent.
                        GameObject _prefab = (GameObject)Resources.Load("TeamPicks_PlayRecapScoreboard", typeof(GameObject));
                        if (commonScreenElementGo != null && _prefab != null)
                        {
                            _prefab = NGUITools.AddChild(commonScreenElementGo, _prefab);
                            contractedRecap = _prefab;
                            if (_prefab != null)
                            {
                                if (RecapButton != null)
                                {
                                    // The recap button is disabled while the board is open and is
                                    // then handed to the board through the EnableRecap message.
                                    RecapButton.GetComponent<UIButton>().isEnabled = false;
                                }
                                // The play type is copied onto the response before UpdateBoard, so
                                // the board receives it with the rest of the data.
                                _pfr.UserGamePlayType = gamePlayInfo.UserGamePlayType;
                                _prefab.SendMessage("UpdateBoard", _pfr);
                                _prefab.SendMessage("EnableRecap", RecapButton);
                                _prefab.GetComponent<TeamPicksPlayRecapScoreboardHandler>().OnClickExpandDetailView();
                                // On the player-pick screen, the board keeps a reference to the
                                // down-and-distance object, which is hidden here.
                                if (gameScreen == GameScreen.PlayerPick)
                                {
                                    _prefab.GetComponent<TeamPicksPlayRecapScoreboardHandler>().ppDownToGoSideAndYlGo =
                                        ppDownToGoSideAndYlGo;
                                    ppDownToGoSideAndYlGo.SetActive(false);
                                }
                            }
                        }
                        else
                        {
                            AlertDialogInfo _adInfo = AlertDialog.GetSimpleAlertDialog(Localization.Get(
                                    "COMMON_MESSAGE_RECAP_NOT_AVAILABLE"));
                            AlertDialog.Instance.Create(_adInfo);
                        }
                    }
                    else
                    {
                        if (response.alertinfo != null)
                        {
                            response.alertinfo.actionCB = new AlertResponseDelegate(NetworkConnectionManager.AlertDialogActionListener);
                            AlertDialog.Instance.Create(response.alertinfo);
                        }
                    }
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

    public override void OnClickAddChips()
    {
        // Without a UserGameId nothing is sent and no status dialog appears; otherwise
        // GetChipsListener builds the package popup.
        if (gamePlayInfo.UserGameId == null)
            return;
        StatusDialog.Show();
        GarsaVik.AddChips.AddChipsRequest _acr = new GarsaVik.AddChips.AddChipsRequest();
        // Uses the session token stored under SESID, as the recap and pro requests do.
        _acr.garsaVikToken = PlayerPrefs.GetString(Constants.SESSION_ID);
        _acr.userGameId = gamePlayInfo.UserGameId;
        HTTPResponseDelegate _del = new HTTPResponseDelegate(GetChipsListener);
        GarsaVik.AddChips.SendAddChipsRequest.GetChips(_acr, _del);
    }

    protected override void GetChipsListener(HTTPResponse response)
    {
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                GarsaVik.AddChips.AddChipsResponse _acr = GarsaVik.AddChips.AddChipsResponse.JSONToAddChips(response.responseData);
                // The popup is parented to the object tagged UIRoot and is built only when the
                // response has at least one package.
                GameObject _rootGO = GameObject.FindGameObjectWithTag("UIRoot");
                if (_acr != null && _acr.addChipList != null && _rootGO != null)
                {
                    int _listCount = _acr.addChipList.Count;
                    GameObject _popupRes = (GameObject)Resources.Load("AddChipsPopUp", typeof(GameObject));
                    if (_listCount > 0 && _popupRes != null)
                    {
                        _popupRes = NGUITools.AddChild(_rootGO, _popupRes);
                        UIButton[] _btns = _popupRes.GetComponentsInChildren<UIButton>();
                        // Buttons are wired by tag. CloseBtn goes to OnClickPopupClose and
                        // AdChipPopBuychipsBtn goes to OnClickPopupBuyChips, and other buttons are
                        // left alone.
                        foreach (Component _comp in _btns)
                        {
                            if (_comp.CompareTag("CloseBtn"))
                            {
                                UIButton _ub = _comp as UIButton;
                                EventDelegate _ed = new EventDelegate(this, "OnClickPopupClose");
                                // The popup is bound as the delegate's first parameter, so the
                                // handler receives the object it has to destroy.
                                _ed.parameters[0].value = _popupRes;
                                _ed.AttachTo(_ub.onClick);
                            }
                            else if (_comp.CompareTag("AdChipPopBuychipsBtn"))
                            {
                                UIButton _ub = _comp as UIButton;
                                EventDelegate _ed = new EventDelegate(this, "OnClickPopupBuyChips");
                                _ed.parameters[0].value = _popupRes;
                                _ed.AttachTo(_ub.onClick);
                            }
                        }
                        // balance chip
                        GameObject _balChipGO = GameObject.Find("ACPU_ChipBalanceMsg_txt");
                        if (_balChipGO != null)
                        {
                            UILabel _balChip = _balChipGO.GetComponent<UILabel>();
                            _balChip.text = JalvabexUtils.ConvertWesternFormat(_acr.totalChips);
                        }

                        UIGrid _grid = _popupRes.GetComponentInChildren<UIGrid>();
                        GameObject _addPackRes = (GameObject)Resources.Load("AddChipPackage", typeof(GameObject));
                        if (_grid != null && _addPackRes != null)
                        {
                            // One AddChipPackage row is added per entry. Each row gets the whole
                            // response and its index; with three packages, for example, the rows
                            // get 0, 1 and 2.
                            for (int i = 0; i < _listCount; i++)
                            {
                                GameObject _sender = NGUITools.AddChild(_grid.gameObject, _addPackRes);
                                _sender.GetComponent<AssetParser>().SetData(
                                    this, _acr, i);
                            }
                        }
                    }
                }
                break;
            case ResponseStatus.Fail:
            case ResponseStatus.ServerError:
                if (response.alertinfo != null)
                    AlertDialog.Instance.Create(response.alertinfo);
                break;
            default:
    // Any other status is only logged, and the status dialog is still hidden below.
    JalvabexUtils.Log("default : " + response.responseData.ToString());
                break;
        }
        StatusDialog.Hide();
    }

    void OnClickPopupBuyChips(GameObject popupGO)
    {
        // The package popup closes first. The purchase starts only when ACC_TYPE is cached, and
        // otherwise only a log line is written.
        if (popupGO != null)
            NGUITools.DestroyImmediate(popupGO);
        if (PlayerPrefs.HasKey("ACC_TYPE"))
        {
            string _accType = PlayerPrefs.GetString("ACC_TYPE");
            // The user game id is stored under AGID and saved before the purchase starts.
            PlayerPrefs.SetString("AGID", gamePlayInfo.UserGameId);
            PlayerPrefs.Save();
            StatusDialog.Show();
            // The failure, init-failure and cancel callbacks are set before Init, so they are in
            // place when the purchase runs.
            InAppPurchase.Instance.paymentInitFailed = new PaymentInitFailed(PaymentInitFailed);
            InAppPurchase.Instance.paymentFailed = new PaymentFailed(PaymentFailed);
            InAppPurchase.Instance.paymentCancled = new PaymentCancled(PaymentCancled);
            InAppPurchase.Instance.Init(TransactionType.BUY_CHIP, InAppPurchase.DefaultChipPurchasePaymentProvider);
        }
        else
        {
            JalvabexUtils.Log("account type is not cached");
        }
    }

    protected override void OnClickAddChipsPackage(string packageID, GameObject popupGO)
    {
        // A missing game id or an empty or null package id only closes the popup. No request is
        // sent and no status dialog appears.
        if (gamePlayInfo.UserGameId == null || packageID == null || packageID.Length <= 0)
        {
            if (popupGO != null)
                NGUITools.DestroyImmediate(popupGO);
            return;
        }
        StatusDialog.Show();
        if (popupGO != null)
            NGUITools.DestroyImmediate(popupGO);
        GarsaVik.AddChips.AddChipsRequest _acr = new GarsaVik.AddChips.AddChipsRequest();
        _acr.garsaVikToken = PlayerPrefs.GetString(Constants.SESSION_ID);
        _acr.userGameId = gamePlayInfo.UserGameId;
        // The chosen package id is sent as addChipsCnt.
        _acr.addChipsCnt = packageID;
        HTTPResponseDelegate _del = new HTTPResponseDelegate(AddChipsListener);
        GarsaVik.AddChips.SendAddChipsRequest.AddChips(_acr, _del);
    }

    protected override void AddChipsListener(HTTPResponse response)
    {
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                JalvabexUtils.Log("200 : " + response.responseData.ToString());
                GarsaVik.AddChips.AddChipsResponse _acr = GarsaVik.AddChips.AddChipsResponse.JSONToAddChips(response.responseData);
                if (_acr != null && _acr.balanceChips != null)
                {
                    // An unparsable balance leaves ChipsBal and the display unchanged. A parsable
                    // one such as "1500" sets ChipsBal to 1500 and refreshes the balance display.
                    double _bal = 0;
                    if (double.TryParse(_acr.balanceChips, out _bal))
                    {
                        gamePlayInfo.ChipsBal = _bal;
                        UpdateChipBalance(_bal);
                    }
                }
                // The thank-you alert is shown only for a notification alert with code 1021 that
                // comes with a parsed response.
                if (response.alertinfo != null && response.alertinfo.type.Equals("notification")
                    && response.alertinfo.message.code.Equals("1021") && _acr != null)
                {
                    AlertDialogInfo _alertInfo = new AlertDialogInfo();
                    _alertInfo.message = new AlertMessage();
                    double _value;
                    string _txtValue = string.Empty;
                    if (_acr != null && _acr.addedChips != null)
                    {
                        _value = Convert.ToDouble(_acr.addedChips);
                        _txtValue = JalvabexUtils.ConvertWesternFormat(_value);
                    }
                    // The message is the formatted amount, a space and the localized CHIPS text;
                    // when addedChips is null it begins with the space alone.
                    _alertInfo.message.value = _txtValue + " " + Localization.Get("CHIPS");
                    _alertInfo.message.actions = new List<AlertDialogAction>();
                    AlertDialogAction _action = new AlertDialogAction();
                    // One Continue button with the ACK command is offered, and the choice is
                    // handled by NetworkConnectionManager's listener.
                    _action.button = "Continue";
                    _action.command = "ACK";

                    _alertInfo.message.actions.Add(_action);
                    _alertInfo.actionCB = new AlertResponseDelegate(NetworkConnectionManager.AlertDialogActionListener);
                    AlertBuyChips.ThanksAlert(_alertInfo);
                }
                break;
            case ResponseStatus.Fail:
            case ResponseStatus.ServerError:
                if (response.alertinfo != null)
                {
                    response.alertinfo.actionCB = new AlertResponseDelegate(NetworkConnectionManager.AlertDialogActionListener);
                    AlertDialog.Instance.Create(response.alertinfo);
                }
                break;
        }
        StatusDialog.Hide();
    }

    void OnClickPopupClose(GameObject go)
    {
        if (go != null)
            NGUITools.DestroyImmediate(go);
    }

    public void OnClickAvatar()
    {
        if (rootGO != null)
        {
            // The current screen is stored under IngameScreenName before the friend invite for
            // this game opens; nothing happens without rootGO.
            PlayerPrefs.SetString("IngameScreenName", gameScreen.ToString());
            string _gameID = gamePlayInfo.UserGameId;
            Friends.INIT(DeepLink.AppLinkRequestType.GAMEJOIN, rootGO, DeepLink.ApplinkType.invite, _gameID, null);
        }
    }

    private void OnClickFriendsPopupClose(GameObject thisGO)
    {
        // Destroy removes the popup at the end of the frame, unlike the DestroyImmediate calls
        // used for the other popups.
        Destroy(thisGO);
    }

    public void OnClickEmail(string data)
    {
        // PlayerPrefs.GetString returns an empty string, not null, when the key is missing, so the
        // mode check only fails on a missing game id; data is not read.
        string _modeSting = PlayerPrefs.GetString("USER_PLAY_MODE");
        if (gamePlayInfo.UserGameId != null && _modeSting != null)
        {
            // Builds a payload of type notification whose message has code 1006 and value {NUGID,
            // NMOD}; the payload's JSON text becomes the deep link.
            var _objValue = JSON.Parse("{}");
            _objValue.Add("NUGID", gamePlayInfo.UserGameId);
            _objValue.Add("NMOD", _modeSting);
            var _objMsg = JSON.Parse("{}");
            _objMsg.Add("code", "1006");
            _objMsg.Add("value", _objValue);
            var _objAlert = JSON.Parse("{}");
            _objAlert.Add("type", "notification");
            _objAlert.Add("message", _objMsg);
            string _link = JalvabexUtils.FormDeepLinkURL(_objAlert.ToString());
            string _subject = Localization.Get("GAMEJOIN_MAIL_SUBJECT");
            string _body = Localization.Get("GAMEJOIN_MAIL_BODY") + "\n\n"
                + _link;
            string _passwd = DeepLink.Instance.password;
            // The deep-link password is added to the body only when it is non-empty.
            if (_passwd != null && _passwd.Length > 0)
            {
                _body = _body + "\n\n" + Localization.Get("COMMON_LABEL_PASSWORD") + ":\n" + _passwd;
            }
            string _url = JalvabexUtils.FormEmailTemplate(null, _subject, _body);
            Application.OpenURL(_url);
        }
    }

    public void OnClickSMS(string data)
    {
        // Uses the same deep-link payload and password rule as OnClickEmail.
        string _modeSting = PlayerPrefs.GetString("USER_PLAY_MODE");
        if (gamePlayInfo.UserGameId != null && _modeSting != null)
        {
            var _objValue = JSON.Parse("{}");
            _objValue.Add("NUGID", gamePlayInfo.UserGameId);
            _objValue.Add("NMOD", _modeSting);
            var _objMsg = JSON.Parse("{}");
            _objMsg.Add("code", "1006");
            _objMsg.Add("value", _objValue);
            var _objAlert = JSON.Parse("{}");
            _objAlert.Add("type", "notification");
            _objAlert.Add("message", _objMsg);
            string _link = JalvabexUtils.FormDeepLinkURL(_objAlert.ToString());
            string _body = Localization.Get("GAMEJOIN_SMS_BODY") + "\n\n"
                + _link;
            string _passwd = DeepLink.Instance.password;
            if (_passwd != null && _passwd.Length > 0)
            {
                _body = _body + "\n\n" + Localization.Get("COMMON_LABEL_PASSWORD") + ":\n" + _passwd;
            }

            // The body is wrapped as {"MSG": body} only for the iOS plugin; Android gets the plain
            // body in an SMS URL.
            var _yub = JSON.Parse("{}");
            _yub.Add("MSG", _body);

            if (Application.platform == RuntimePlatform.Android)
            {
                string _url = JalvabexUtils.FormSMSTemplate(null, _body);
                Application.OpenURL(_url);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // The plugin replies by calling SendSmsListener on the object with this name.
                SMSHandlerPlugin.SendSMS(gameObject.name, "SendSmsListener"
                    , _yub.ToString());
            }
            else
            {
                AlertDialogInfo _alertInfo = AlertDialog.GetSimpleAlertDialog(
                    Localization.Get("ERROR_NOT_SUPPORTED"));
                AlertDialog.Instance.Create(_alertInfo);
            }
        }
    }

    public void SendSmsListener(string result)
    {
        // Callback named in OnClickSMS; the result is only logged.
        JalvabexUtils.Log(result);
    }

    public void OnClickFriendsScoreTrack()
    {
        // Whether scoreBoardHandler is set decides if this click opens or closes the board.
        if (scoreBoardHandler == null)
        {
            ShowScoreBoard();
        }
        else
        {
            HideScoreBoard();
        }
    }

    private void ShowScoreBoard()
    {
        // Any existing board is removed first, so at most one instance exists.
        if (scoreBoardHandler != null)
        {
            HideScoreBoard();
        }
        if (scoreBoardGO != null && rootGO != null)
        {
            scoreBoardHandler = NGUITools.AddChild(rootGO, scoreBoardGO).GetComponent<AssetParser>();
            if (scoreBoardHandler != null)
            {
                // Only SOC mode gives the board its data; in FAN mode the board is created empty.
                if (Constants.AppUserPlayMode == UserPlayMode.SOC)
                {
                    // HideScoreBoard is passed by name so the board can ask this object to close
                    // it.
                    scoreBoardHandler.SetData(this, gameScreen.ToString(), gamePlayInfo.UserGameId,
                        "HideScoreBoard");
                }
                // Flipping the rank sprite vertically and disabling swipe mark the board as open;
                // HideScoreBoard reverses both.
                rankboardSprite.flip = UIBasicSprite.Flip.Vertically;
                isSwipeEnabled = false;
            }
        }
    }

    private void HideScoreBoard()
    {
        if (scoreBoardHandler != null)
        {
            NGUITools.DestroyImmediate(scoreBoardHandler.gameObject);
            scoreBoardHandler = null;
            isSwipeEnabled = true;
        }

        // The sprite is flipped back even when no board was open.
        rankboardSprite.flip = UIBasicSprite.Flip.Horizontally;
    }

    private void RemoveAllPlayerListInScoreBoard(UIGrid uiGrid)
    {
        if (uiGrid != null)
        {
            // Every child of the grid is destroyed at once; a null grid does nothing.
            List<Transform> _childList = uiGrid.GetChildList();
            foreach (Transform _childTr in _childList)
            {
                NGUITools.DestroyImmediate(_childTr.gameObject);
            }
        }
    }

    public void ShowActiveGames()
    {
        // The filter type is set in every mode, but a request goes out only in SOC mode.
        PickTypePopup.pFilterType = PickTypePopup.GameTypePopup.ActiveGames;
        if (Constants.AppUserPlayMode == UserPlayMode.SOC)
            OnClickPlayNow("PLAYBYPLAY", PickTypePopup.GameTypePopup.ActiveGames);
    }

    public void OnClickPlayNow(string type, PickTypePopup.GameTypePopup gtPP)
    {
        // The transition dialog and GameModeType are set in every mode; the request below is built
        // only in SOC mode.
        StatusDialog.ShowTransitionDialouge();
        Constants.GameModeType = type;
        if (Constants.AppUserPlayMode == UserPlayMode.SOC)
        {
            SocialGameEventHandler _serverHandler = new SocialGameEventHandler();
            var _getRequestObj = JSON.Parse("{}");
            _getRequestObj.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
            // Asks for the first page of 10 games of the given play type.
            _getRequestObj.Add("ipp", "10");
            _getRequestObj.Add("cp", "1");
            _getRequestObj.Add("gpt", type);

            switch (gtPP)
            {
                // PlayNow and ActiveGames both call ActiveGames, with the flag set to true or
                // false; GameSelect calls GameList and does not use the built request.
                case PickTypePopup.GameTypePopup.PlayNow:
                    _serverHandler.ActiveGames(_getRequestObj.ToString(), true);
                    break;

                case PickTypePopup.GameTypePopup.ActiveGames:
                    _serverHandler.ActiveGames(_getRequestObj.ToString(), false);
                    break;

                case PickTypePopup.GameTypePopup.GameSelect:
                    _serverHandler.GameList(true);
                    break;
            }
        }
    }

    #endregion
    #region Hanlder methods from delegate - server  **********

    protected override void ShowGameResultPopup(PlayFieldResponse pFresponse)
    {
        // Any earlier result popup is removed first, so a repeated call leaves one instance.
        DestroyGameResultPopup();
        if (parenGo != null && gRpopGo != null)
        {
            isSwipeEnabled = false;
            // gRpopGo keeps the original prefab; the new instance is held locally, so a later
            // call clones the prefab again.
            GameObject _gRpopInstance = NGUITools.AddChild(parenGo, gRpopGo);

            if (_gRpopInstance != null)
            {
                // The popup receives the result data, the notification content and its own
                // instance, and its game-info button is wired to OnclickGameInfo.
                _gRpopInstance.GetComponent<AssetParser>().SetData(this, pFresponse.Grd, pFresponse.NotificationContent, _gRpopInstance);
                EventDelegate _del = new EventDelegate(this, "OnclickGameInfo");
                _del.AttachTo(_gRpopInstance.GetComponent<GameResultsHandler>()._gameInfo.onClick);
            }

            // Stops the PlayCoinSound coroutine and hides the switch-games popup.
            StopCoroutine("PlayCoinSound");
            if (_FantasySwitchGamepopup != null)
            {
                _FantasySwitchGamepopup.SetActive(false);
            }
            // IsGameOver stays TRUE in PlayerPrefs until OnClickGameResultPopupClose deletes it.
            PlayerPrefs.SetString("IsGameOver", "TRUE");
        }
    }

    public void OnClickGameResultPopupClose()
    {
        PlayerPrefs.DeleteKey("IsGameOver");
        ShowGameLobby();
    }

    private void DestroyGameResultPopup()
    {
        // Finds the popup by the object name GameResultsPopUpGo, and an instance under any other
        // name stays in place.
        GameObject gRP = GameObject.Find("GameResultsPopUpGo");
        if (gRP != null)
        {
            DestroyImmediate(gRP);
        }
    }

    #endregion
    #region Team Class

    /// <summary>
    /// Serializable so that these references can be assigned in the Unity inspector as one group
    /// per team.
    /// </summary>
    [Serializable]
    public class FooterTeamInfo
    {
        public UILabel score;
        public UILabel name;
        public GameObject ballSpriteGO;
        public GameObject BallBgSpriteGo; // round sprite
        public GameObject chevSpriteGo;     // >
        public UISprite bgSprt;       // colored team sprite
        public UISprite stripSprt;    // strip colored
    }

    #endregion
    #region Game Notification Messages ***********************

    [Serializable]
    public class GameHeaderNotificationComponents
    {
        /* for determing which message type */
        public GameObject parentGo;

        /* at sports game header area */
        public UILabel title;
        public UILabel brief;
    }

    /// <summary>
    /// Has the same shape as the other header component classes; parentGo is the object removed
    /// when the message goes away.
    /// </summary>
    [Serializable]
    public class GameHeaderMakePicksComponents
    {
        /* parent GameObject for destruction purpose */
        public GameObject parentGo;

        public UILabel title;
        public UILabel brief;
    }

    [Serializable]
    public class GameHeaderNoMorePicksComponents
    {
        /* parent GameObject for destruction purpose */
        public GameObject parentGo;

        public UILabel title;
        public UILabel brief;
    }

    #endregion

    public void OnClickBuyPro()
    {
        // Asks the server to unlock the screen named in MP_SPORTSNAME. The status dialog is shown
        // before the test-local check, and no request is sent in test-local mode.
        SetUserProfileRequest _sur = new SetUserProfileRequest();
        _sur.garsavikToken = PlayerPrefs.GetString("SESID");
        _sur.UnlockScreen = PlayerPrefs.GetString("MP_SPORTSNAME");
        StatusDialog.Show();
        HTTPResponseDelegate _del = new HTTPResponseDelegate(UnLockProListener);
        if (!Constants.isTestLocal)
        {
            SendUserProfileRequest.SetUserProfile(_sur, _del);
        }
    }

    private void UnLockProListener(HTTPResponse response)
    {
        // Success sets isScreenLock and shows the server's alert, if there is one. Fail shows
        // nothing, and ServerError shows the alert. The status dialog is hidden in every case.
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                AuthResponse _aR = AuthResponse.JSONToAuthResponse(response.responseData);
                isScreenLock = true;
                if (response.alertinfo != null)
                    AlertDialog.Instance.Create(response.alertinfo);
                break;
            case ResponseStatus.Fail:
                break;
            case ResponseStatus.ServerError:
                if (response.alertinfo != null)
                    AlertDialog.Instance.Create(response.alertinfo);
                break;
        }
        StatusDialog.Hide();
    }


}
