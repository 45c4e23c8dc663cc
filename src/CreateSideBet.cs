/*
 * Drives the create-side-bet form for one pick. SetData fills the labels and toggles from an
 * SBInfo and seeds the SbCreate form state. Toggle callbacks and PayoutPrizeUpdate keep the entry
 * fee, payout mode and player count in that state and refresh the payout labels.
 * OnClickSubmitPicks validates the form and then opens a confirmation popup, which calls back into
 * OnClickConfirmAction. That method either creates the bet by handing a JSON payload to the
 * SideBetMarket, or accepts one, asking for a password first when the bet is private. Both popup
 * paths go through sbm, so the market passed to SetData must be set.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using GarsaVik.Asset;
using GarsaVik.Notifications;
using GarsaVik.HTTPService;
using GarsaVik.SideBet;
using Color = UnityEngine.Color;

public class CreateSideBet : AssetParser
{
    [UnityEngine.Header("Create SideBet Common GO")]
    public UIInput sbNameField,sbCreatePwdField,sbConfirmPwdField;
    public ToggleGroup _GameType, _NoOfPlayers, _PayOutMode;
    public CustomLabel _EntryFeeAmtLabel, _PayoutValue_ifWIn, _PayoutValue_ifLoos;
    public ButtonLabel _SearchBtn;
    public UILabel _createPROP_PICK_DESC;
    public UILabel _createPROP_PICK_Val;
    [UnityEngine.Space(20)]
    public UILabel _fieldErrGameNameTxt;
    public UILabel _fieldErrGameNameLengthTxt;
    public UILabel _PassValidation;
    /// <summary>
    /// Last computed payouts, in entry-fee units; PayoutPrizeUpdate overwrites both on each call
    /// and copies them onto pickToCreate.bet.
    /// </summary>
    private double mCurrPayoutPrizeLose = 0.0d;
    private double mCurrPayoutPrizeWin = 0.0d;
    /// <summary>
    /// Step by which the entry fee moves, taken from the pick's iv with 1 used when iv is zero or
    /// negative; it is also the minimum fee that enables the search button.
    /// </summary>
    private float mIncrementValue = 0.0f;

    public SideBetMarket sbm;
    /// <summary>
    /// pickToCreate is the pick this form builds a bet for; sbcreate holds the form's current
    /// choices and is what the confirmation popup receives on a create.
    /// </summary>
    private SBInfo pickToCreate;
    private SbCreate sbcreate = new SbCreate();

	/// <summary>
	/// The body runs only when obj1 is an SBInfo, but target is cast to SideBetMarket either way,
	/// so a target of another type leaves sbm null.
	/// </summary>
	public override void SetData (MonoBehaviour target, object obj1, object obj2, object obj3)
    {

        sbm = target as SideBetMarket;
        if (obj1 != null && obj1 is SBInfo)
        {
            pickToCreate = obj1 as SBInfo;
            if (pickToCreate.odd != null)
            {
                if (_createPROP_PICK_DESC != null)
                {
                    _createPROP_PICK_DESC.text = pickToCreate.ht + " " + Localization.Get("COMMON_LABEL_LOWERCASE_VS") + " " + pickToCreate.at + "\n" + pickToCreate.desc;
                }
                if (_createPROP_PICK_Val != null)
                {
                    // Odd type O shows a fraction such as 3/2, M shows a multiplier such as 3X,
                    // and any other type shows 2X.
                    if (pickToCreate.ot.Equals("O"))
                    {
                        _createPROP_PICK_Val.text = pickToCreate.odd.Pvn + "/" + pickToCreate.odd.Pvd;
                    }
                    else if (pickToCreate.ot.Equals("M"))
                    {
                        _createPROP_PICK_Val.text = pickToCreate.odd.Pvn + "X";
                    }
                    else
                    {
                        _createPROP_PICK_Val.text = "2X";
                    }
                }
            }
            mIncrementValue = (float)((pickToCreate.iv > 0) ? pickToCreate.iv : 1);

            // The payout value starts as the numerator alone, and the multiplier option is
            // numerator over denominator as a float: 3 and 2 give 3 for now and 1.5 if the
            // multiplier toggle is chosen later, while the even option is fixed at 2.
            sbcreate.PayOutVal = pickToCreate.odd.Pvn;
            sbcreate.PayOutVal_Mul = sbcreate.PayOutVal / pickToCreate.odd.Pvd;
            sbcreate.PayOutVal_Even = 2f;

            GarsaVik.Asset.ToggleData data1 = new GarsaVik.Asset.ToggleData() { Type = GarsaVik.Asset.UIToggleItemType.GameType, StringValue = Localization.Get("COMMON_LABEL_PRIVATE") };
            FillUiToggleLabel(_GameType.ToggleGroupItems[0], data1);
            GarsaVik.Asset.ToggleData data2 = new GarsaVik.Asset.ToggleData() { Type = GarsaVik.Asset.UIToggleItemType.GameType, StringValue = Localization.Get("COMMON_LABEL_PUBLIC") };
            FillUiToggleLabel(_GameType.ToggleGroupItems[1], data2);

            // Player count starts at 1, so only a toggle whose opc value is 1 begins selected; the
            // loop indexes the NoOfPlayers group by opc position, so the group needs at least as
            // many items as opc has entries.
            sbcreate.NoofPlayerCount = 1;
            for (int i = 0; i < pickToCreate.opc.Count; i++)
            {
                GarsaVik.Asset.ToggleData data_opc = new GarsaVik.Asset.ToggleData() { Type = GarsaVik.Asset.UIToggleItemType.NoOfPlayers, IntValue = pickToCreate.opc[i] };
                FillUiToggleLabel(_NoOfPlayers.ToggleGroupItems[i], data_opc);
                if (pickToCreate.opc[i] == sbcreate.NoofPlayerCount)
                {
                    _NoOfPlayers.ToggleGroupItems[i].UIToggle.Set(true);
                }
                else
                {
                    _NoOfPlayers.ToggleGroupItems[i].UIToggle.Set(false);
                }
            }
            // GameMode is "PUB" only when the label text equals the localized public label; any
            // other text gives "PRI".
            sbcreate.GameMode = (data2.StringValue == Localization.Get("COMMON_LABEL_PUBLIC")) ? "PUB" : "PRI";
            EventDelegate eventDel = new EventDelegate(this, "OnClickAccept");
            eventDel.parameters[0].value = pickToCreate;
            // Called with no toggle, this leaves the fee unchanged and only computes the starting
            // payouts and button state.
            PayoutPrizeUpdate();
        }
    }
    public override void DeInit()
    {
    }
    public override void Reset()
    {
    }
    /// <summary>
    /// Writes the toggle's value into both its normal and highlighted label, then stores the data
    /// on the toggle so OnSearchOptionUpdated can read it back; types other than GameType and
    /// NoOfPlayers set no text.
    /// </summary>
    public override void FillUiToggleLabel(ToggleItem component, ToggleData ToggleData, bool isUnlimited = false)
    {
        switch (ToggleData.Type)
        {
            case UIToggleItemType.GameType:
                component.TxtLabel.TxtLabel.text = ToggleData.StringValue;
                component.TxtLabel.HighLightLabelTxt.text = ToggleData.StringValue;
                break;
            case UIToggleItemType.NoOfPlayers:
                component.TxtLabel.TxtLabel.text = ToggleData.IntValue.ToString();
                component.TxtLabel.HighLightLabelTxt.text = ToggleData.IntValue.ToString();
                break;
        }
        component.ToggleComponent._ThisData = ToggleData;
    }
    /// <summary>
    /// Applies a toggle change to sbcreate: game type decides PUB or PRI, while player count and
    /// payout type change the payout, so labels are recomputed; a positive payout-type IntValue
    /// picks the even value 2, and zero or negative picks the multiplier.
    /// </summary>
    public void OnSearchOptionUpdated(UIToggleItem toggledData)
    {
        switch (toggledData._ThisData.Type)
        {
            case UIToggleItemType.GameType:
                sbcreate.GameMode = (toggledData._ThisData.StringValue == Localization.Get("COMMON_LABEL_PUBLIC")) ? "PUB" : "PRI";
                break;
            case UIToggleItemType.NoOfPlayers:
                sbcreate.NoofPlayerCount = toggledData._ThisData.IntValue;
                PayoutPrizeUpdate();
                break;
            case UIToggleItemType.PayoutType:
                if (toggledData._ThisData.IntValue > 0)
                {
                    sbcreate.PayOutVal = sbcreate.PayOutVal_Even;
                }
                else
                {
                    sbcreate.PayOutVal = sbcreate.PayOutVal_Mul;
                }

                PayoutPrizeUpdate();
                break;
        }

    }

    /// <summary>
    /// With a toggle, its IntValue times mIncrementValue is added to the entry fee. A -1 is ignored
    /// when the fee is zero or at most one increment, so decrements stop at one increment: with
    /// increment 5 and fee 10, -1 gives 5 and a further -1 is ignored.
    /// </summary>
    public void PayoutPrizeUpdate(UIToggleItem data = null)
    {
        if (sbcreate == null)
        {
            return;
        }

        if (data != null)
        {
            if (mIncrementValue >= sbcreate.EntryFee && data._ThisData.IntValue == -1)
            {
                return;
            }

            if (sbcreate.EntryFee == 0f && data._ThisData.IntValue == -1)
            {
                return;
            }

            sbcreate.EntryFee = sbcreate.EntryFee + (data._ThisData.IntValue * mIncrementValue);
        }

        // Example: fee 10, payout value 1.5 and two players give 30 in mCurrPayoutPrizeLose and 20
        // in mCurrPayoutPrizeWin; a payout value of zero or less counts as 1.
        mCurrPayoutPrizeLose = (double)(sbcreate.EntryFee * ((sbcreate.PayOutVal > 0) ? sbcreate.PayOutVal : 1) * sbcreate.NoofPlayerCount);
        mCurrPayoutPrizeWin = (double)(sbcreate.EntryFee * sbcreate.NoofPlayerCount);

        // Writes the payouts onto the pick's bet, so pickToCreate.bet must exist before any payout
        // update.
        pickToCreate.bet.Pa = mCurrPayoutPrizeLose;
        pickToCreate.bet.Pw = mCurrPayoutPrizeWin;

        FillCustomLabel(_PayoutValue_ifWIn, JalvabexUtils.ConvertLargeNumberToMetrics(mCurrPayoutPrizeWin));
        FillCustomLabel(_PayoutValue_ifLoos, JalvabexUtils.ConvertLargeNumberToMetrics(mCurrPayoutPrizeLose));
        FillCustomLabel(_EntryFeeAmtLabel, sbcreate.EntryFee.ToString());
        // A fee under one increment, including the starting fee of 0, disables the search button.
        if(sbcreate.EntryFee < mIncrementValue)
        {
            _SearchBtn.Button.isEnabled = false;
        }
        else
        {
            _SearchBtn.Button.isEnabled = true;
        }
}

/// <summary>
/// Requires a valid form and a positive entry fee before showing the confirmation popup for a
/// create.
/// </summary>
public void OnClickSubmitPicks()
{
    if (!ValidateCreateSidebetFields())
    {
        return;
    }

    if (sbcreate != null && sbcreate.EntryFee <= 0f)
    {
        AlertDialog.Instance.Create(AlertDialog.GetSimpleAlertDialog(Localization.Get("COMMON_ALERT_MSG_ENTER_BET_AMOUNT")));
        return;
    }
    
    ShowBetCreateOrAcceptConfirmationPopup("create", pickToCreate);
}

/// <summary>
/// Opens the accept confirmation only for a bet with a positive sbid and bet data.
/// </summary>
public void OnClickAccept(SBInfo sbInfo)
{
    JalvabexUtils.Log(sbInfo.sbid.ToString(), 300);
    if (sbInfo == null || sbInfo.sbid <= 0 || sbInfo.bet == null)
    {
        return;
    }

    ShowBetCreateOrAcceptConfirmationPopup("accept", sbInfo);
}

/// <summary>
/// Instantiates the confirmation popup under the market's UI parent and wires its confirm delegate
/// to OnClickConfirmAction, with op and sbInfo as the arguments; nothing is shown when the parent
/// or prefab is missing.
/// </summary>
private void ShowBetCreateOrAcceptConfirmationPopup(string op, SBInfo sbInfo)
{
    if (op == null || (op.Length <= 0) || sbInfo == null || sbm == null)
    {
        return;
    }

    if (sbm.NGUI_UIParent != null)
    {
        GameObject popupGO = null;
        if (sbm.pSideBetConfirmationPopupPrefab != null)
        {
            popupGO = NGUITools.AddChild(sbm.NGUI_UIParent, sbm.pSideBetConfirmationPopupPrefab);
            popupGO.name = "SideBetConfirmationPopUp";
            // Stored on the market so OnClickConfirmAction can destroy this popup once an action
            // is chosen.
            sbm.tempSBConfirmationPopupGO = popupGO;
            EventDelegate eventdel = new EventDelegate(this, "OnClickConfirmAction");
            eventdel.parameters[0].value = op;
            eventdel.parameters[1].value = sbInfo;

            // The popup's SetData receives this list with the operation name first and the confirm
            // delegate second.
            ArrayList passDataList = new ArrayList();
            passDataList.Add(op);
            passDataList.Add(eventdel);
            bool popUptype = true;    //negative condition enabled-true

            // Attaches the current form state to a create, so the popup can display its entry fee; an
            // accept shows the bet's own amount.
            sbInfo.sbcreate = op.Equals("create") ? sbcreate : null;
            popupGO.GetComponent<AssetParser>().SetData(this, sbInfo, passDataList, popUptype);
            SceneManager.isPopThere = true;
        }
    }
}

/// <summary>
/// Runs from the popup's confirm delegate; the popup is destroyed and the popup flag cleared
/// whichever branch runs, including when op is null.
/// </summary>
private void OnClickConfirmAction(string op, SBInfo sbInfo)
{
    if (op != null)
    {
        if (op.Equals("accept") && sbInfo.bet != null && sbm != null)
        {
            // Bets with game mode PRI need a password: the dialog carries sbInfo as its data, and
            // GamePasswordListener completes the accept.
            if (sbInfo.bet.Gm != null && sbInfo.bet.Gm.Equals("PRI"))
            {
                AlertDialogInfo alertInfo = AlertDialog.GetSimpleAlertDialog(Localization.Get("COMMON_LABEL_ALERT_MSG_ACCEPT_SIDEBET_PWD") + sbInfo.bet.Bn);
                alertInfo.message.title = Localization.Get("COMMON_LABEL_ALERT_TITLE_ENTER_PASSWORD");
                alertInfo.type = "password";
                alertInfo.actionCB = GamePasswordListener;
                alertInfo.data = sbInfo;
                AlertDialog.Instance.Create(alertInfo);
            }
            else
            {
                AcceptSideBet(sbInfo);
            }
        }
        else if (op.Equals("create") && pickToCreate != null)
        {
            CreateSideBetFun();
        }
    }

    if (sbm.tempSBConfirmationPopupGO != null)
    {
        Destroy(sbm.tempSBConfirmationPopupGO);
    }
    SceneManager.isPopThere = false;
}

        /// <summary>
        /// Copies the entered password into the SBInfo's pw before accepting; a dialog without text
        /// or data does nothing.
        /// </summary>
        void GamePasswordListener(AlertDialogInfo alertInfo)
        {
            if(alertInfo != null && alertInfo.inputText != null && alertInfo.data != null)
            {
                SBInfo res = alertInfo.data as SBInfo;
                if(res != null)
                {
                    res.pw = alertInfo.inputText;
                    AcceptSideBet(res);
                }
            }
        }

        void AcceptSideBet(SBInfo sbinfo)
        {
            sbm.AcceptSideBet(sbinfo);
        }

/// <summary>
/// Trims the name and writes it back, then checks that it is non-empty, free of the characters in
/// blockChar, and 6 to 16 characters long; the error label shows the last failing check's message,
/// so a blocked character overrides the empty-name message.
/// </summary>
private bool ValidateCreateSidebetFields()
{
    bool isValidForm = false;
    bool isFillGamename = true;
    bool isValidPwd = false;
    bool isValidConfirmPwd = false;
    string error = string.Empty;
    if (sbNameField != null)
    {
        string sideBetname = sbNameField.value.Trim();
        sbNameField.value = sideBetname;
                if (string.IsNullOrEmpty(sideBetname))
                {
                    isFillGamename = false;
                    error = Localization.Get("COMMON_LABEL_VALIDATE_SIDE_BET_NAME");
                }
                string blockChar = @"[$&+,:;=?@#|'<>.^*()%!-]";
                if (Regex.IsMatch(sideBetname, blockChar))
                {
                    isFillGamename = false;
                    error = Localization.Get("IN_VALIDATE_SIDE_BET_NAME");
                }

                // The length rule is enforced only when its label exists, and it reports failure
                // by turning that label red rather than by setting text.
                if (_fieldErrGameNameLengthTxt != null)
                {
                    if (sideBetname.Length < 6 || sideBetname.Length > 16)
                    {
                        isFillGamename = false;
                        _fieldErrGameNameLengthTxt.color = Color.red;
                    }
                    else
                    {
                        _fieldErrGameNameLengthTxt.color = Color.white;
                    }
                }

                if (_fieldErrGameNameTxt != null)
                {
                    _fieldErrGameNameTxt.text = error;
                }
            }

            string gameMode = string.Empty;
            if (sbcreate != null) { gameMode = sbcreate.GameMode; }

            // Passwords are checked only for PRI: both fields must pass IsValidPassword and then
            // match, and a mismatch clears isValidPwd and shows the mismatch message.
            if (gameMode.Equals("PRI") && sbCreatePwdField != null && sbConfirmPwdField != null)
            {
                isValidPwd = UIInputValidator.IsValidPassword(sbCreatePwdField, _PassValidation, 6);
                isValidConfirmPwd = UIInputValidator.IsValidPassword(sbConfirmPwdField, _PassValidation, 6);
                if (isValidPwd)
                {
                    if (isValidConfirmPwd)
                    {
                        if (sbCreatePwdField.value.Equals(sbConfirmPwdField.value))
                        {
                            _PassValidation.text = string.Empty;
                        }
                        else
                        {
                            isValidPwd = false;
                            _PassValidation.text = Localization.Get("COMMON_LABEL_VALIDATE_PWD_MISMATCHED");
                        }
                    }
                }
            }

            // A PRI form with missing password fields fails here because both password flags stay
            // false; a missing entry-fee label also fails the form.
            if (_EntryFeeAmtLabel != null && isFillGamename && ((isValidPwd && isValidConfirmPwd) || !gameMode.Equals("PRI")))
        {
            isValidForm = true;
        }
        else
        {
            isValidForm = false;
        }

        return isValidForm;
}

/// <summary>
/// Revalidates, then builds a JSON body from the pick, the form choices and the odd, wraps it with
/// the session token stored under SESID, and passes the string to the market's CreateSideBet.
/// </summary>
private void CreateSideBetFun()
{
    if (!ValidateCreateSidebetFields())
    {
        return;
    }

    StatusDialog.Show();
    HTTPRequest httpreq = new HTTPRequest();
    SimpleJSON.JSONNode picks = SimpleJSON.JSONNode.Parse("{}");
    picks.Add("sbid", pickToCreate.sbid.ToString());
    picks.Add("gid", pickToCreate.gid.ToString());
    picks.Add("desc", pickToCreate.desc);
    picks.Add("bn", sbNameField.value);
    if (sbcreate != null)
    {
        picks.Add("gm", sbcreate.GameMode);
    }
    picks.Add("np", sbCreatePwdField.value);
    picks.Add("cp", sbConfirmPwdField.value);

    string ot = pickToCreate.ot;
    int Pvn = pickToCreate.odd.Pvn;
    int Pvd = pickToCreate.odd.Pvd;
    // Any payout value equal to 2 is sent as odd type E with 2/1; otherwise the pick's own type
    // and fraction go out.
    if (sbcreate != null && sbcreate.PayOutVal == 2f)
    {
        ot = "E";
        Pvn = 2;
        Pvd = 1;
    }
    picks.Add("ot", ot);

    if (sbcreate != null)
    {
        picks.Add("nop", sbcreate.NoofPlayerCount.ToString());
    }

    SimpleJSON.JSONNode odd = SimpleJSON.JSONNode.Parse("{}");
    odd.Add("pt", pickToCreate.bet.Pt);
    // The entry fee travels as pa inside odd, as a float formatted by ToString.
    odd.Add("pa", sbcreate.EntryFee.ToString());
    odd.Add("pvn", Pvn.ToString());
    odd.Add("pvd", Pvd.ToString());
    picks.Add("odd", odd);

    SimpleJSON.JSONNode createSBpicks = SimpleJSON.JSONNode.Parse("{}");
    createSBpicks.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
    createSBpicks.Add("picks", picks);
    sbm.CreateSideBet(createSBpicks.ToString());
}
}
