/*
 * Drives a withdraw-funds screen from an account-funds response left in SFSManager.GameData,
 * showing balances and either showing saved withdrawal details read-only or letting the user pick
 * a country (paged ten at a time) and a state fetched for that country. Awake registers the scene
 * with ViewController, and UpdateView and OnClickBackListener move between the main view and a
 * policy web view through the shared view index. Choosing a country sends a state-list HTTP
 * request whose reply rebuilds the state dropdown; choosing a state moves a single highlight.
 * Submitting checks every field and writes its error label, and only when all checks pass does it
 * send the withdrawal request, whose reply shows the transaction messages. StatusDialog is shown
 * before each request and hidden in the matching response handler.
 */
using UnityEngine;
using System.Collections.Generic;
using GarsaVik.HTTPService;
using GarsaVik.SceneManager.New;
using GarsaVik.Notifications;
using GarsaVik.Funds;
using SFSAbstract;

public class WithdrawFunds : GarsaVik.SceneManager.New.SceneManager {

	public UILabel fundsBal;
	public UILabel availableForWD;

	/// <summary>
	/// Input colliders turned off in StartState when saved details exist, so the pre-filled fields
	/// cannot be clicked.
	/// </summary>
	[SerializeField] private BoxCollider[] userInputsToFill;

	/// <summary>
	/// Collider of the state selector; it stays off until StateListListener receives a state list
	/// for the chosen country.
	/// </summary>
	public BoxCollider StateFieldInput;

	public UILabel amountTowd;
	public UILabel validAtwd;
    public UILabel MinWithdrawl;

	public UILabel FirstName;
	public UILabel lastname;
	public UILabel Street1;
	public UILabel Street2;
	public UILabel city;
	public UILabel zip;
	public UILabel phoneno;

     public UILabel selectedState;
     public GameObject stateDropDown;

     public UITable stateGrid;
	 public UITable countryGrid;
     public UILabel selectedCountry;
     public GameObject countryDropDown;
     public GameObject state_item;
     private UISprite stateSpr;

	public UILabel validFirstName;
	public UILabel validlastname;
	public UILabel validStreet1;
	public UILabel validStreet2;
	public UILabel validcity;
	public UILabel validzip;
	public UILabel validphoneno;
     public UILabel validState;
     public UILabel validCountry;

	public GameObject EditDetails;
	public UIButton submitBtn;

	string wMthod;
	private string Gateway = string.Empty;

	/// <summary>
	/// Funds response read in StartState; the balances, Min and Max, and the full country list used
	/// for paging all come from it.
	/// </summary>
	AccountFundsDetailsResponse afdRes;

	public PaginationManager _StatePagination;
	public PaginationManager _CountryPagination;
	/// <summary>
	/// Paging position for the country list; FillCountryItems advances it and hands it to
	/// _CountryPagination.
	/// </summary>
	Paging pageInfo;
	string SelectedCountryName;

	/// <summary>
	/// Reused buffer holding the current page of at most ten countries.
	/// </summary>
	List<Countries> list;

    /// <summary>
    /// Maps ViewController's shared integer view index to this screen's enum; any index that is not
    /// a defined WithdrawFundsView value reads as NONE, and setting writes the enum back as an int.
    /// </summary>
    private WithdrawFundsView pCurrState
    {
        get
        {
            if (System.Enum.IsDefined(typeof(WithdrawFundsView), ViewController.pInstance.CurrView))
            {
                return (WithdrawFundsView)ViewController.pInstance.CurrView;
            }
            else
            {
                return WithdrawFundsView.NONE;
            }
        }

        set
        {
            ViewController.pInstance.CurrView = (int)value;
        }
    }

    void Awake()
    {
        // Registers this object with ViewController as its scene manager, then starts on the main
        // withdraw view.
        ViewController.pInstance.mSceneManager = this;
        pCurrState = WithdrawFundsView.WITHDRAW_FUNDS;
    }

    public override bool UpdateView(int mViewID)
    {
        // Stores the enum name, such as WITHDRAW_POLICY, as the current view name; an ID outside
        // the two handled views returns false and opens nothing.
        ViewController.pInstance.CurrViewName =((WithdrawFundsView)mViewID).ToString();

        switch ((WithdrawFundsView)mViewID)
        {
            case WithdrawFundsView.WITHDRAW_FUNDS:
                return true;

            case WithdrawFundsView.WITHDRAW_POLICY:

                // The policy view is a web page opened through WebViewController on this object;
                // back returns to WITHDRAW_FUNDS.
                WebViewController.Init(gameObject, "WITHDRAW POLICY", "https://games.example/mapp/withdraw_policy.html");
                return true;

            default:
                return false;
        }
    }

    public override void StartState()
    {
		// Loads the next page of countries when the country scroll view reports that it reached
		// its end.
		_CountryPagination.PaginationAccessnextItems += new PaginationManager.AccessnextItems(OnScrillViewReachEnd_Country);

		afdRes = SFSManager.GameData as AccountFundsDetailsResponse;
		// Submit stays off until OnAmountTextUpdate sees an amount between Min and Max.
		submitBtn.isEnabled = false;

		if (afdRes != null)
		{
			// Balances show the currency symbol followed by the amount in two-decimal form.
			fundsBal.text = afdRes.CurrencySymbol + JalvabexUtils.ConvertWesternWithTwodigitDecimal(afdRes.FundBalance);
			availableForWD.text = afdRes.CurrencySymbol + JalvabexUtils.ConvertWesternWithTwodigitDecimal(afdRes.AvailableForWithdraw);

            MinWithdrawl.text = "( WITHDRAW_MINIMUM_AMOUNT " + afdRes.Min + " )";

			if (afdRes.WtdDetails != null)
			{
				FirstName.text = afdRes.WtdDetails.FirstName;
				lastname.text = afdRes.WtdDetails.LastName;
				Street1.text = afdRes.WtdDetails.StreetAddress1;
				Street2.text = afdRes.WtdDetails.StreetAddress2;
				city.text = afdRes.WtdDetails.City;
				zip.text = afdRes.WtdDetails.Zip;
				phoneno.text = afdRes.WtdDetails.Phone;
				selectedState.text = afdRes.WtdDetails.State;
				// The country label receives the saved Country value.
				selectedCountry.text = afdRes.WtdDetails.Country;

				// With saved details on file, every listed input collider is turned off so the
				// stored values are shown read-only, and EditDetails is shown instead.
				for (int i = 0; i < userInputsToFill.Length; i++)
					userInputsToFill[i].enabled = false;

				EditDetails.SetActive(true);
			}
			else
			{
                // Without saved details the user must choose a country first; the state field
                // stays unclickable and shows "---", which OnClickSubmit rejects, until a state
                // list loads.
                LocalPagination(afdRes.Country);
                
				StateFieldInput.enabled = false;
				EditDetails.SetActive(false);
				selectedState.text = "---";
			}
		}
		// Set whether or not a funds response was found.
		mIsLevelProcessed = true;
	}

	public void OnClickEditDetails()
	{
         // Builds a support email template and opens it with Application.OpenURL, since saved
         // details cannot be edited on this screen.
         string body = JalvabexUtils.FormEmailTemplate("support@games.example", null, null);
		Application.OpenURL(body);
	}

    public void OnAmountTextUpdate()
    {
        int amountToSend = 0;
        // Empty text counts as 0. With Min 10 and Max 500, "25" enables submit and "5" or "600"
        // disables it; both bounds are inclusive.
        if (amountTowd.text != string.Empty && amountTowd.text != null)
            amountToSend = int.Parse(amountTowd.text);

        if (amountToSend >= afdRes.Min && amountToSend <= afdRes.Max)
        {
            submitBtn.isEnabled = true;
        }
        else
        {
            submitBtn.isEnabled = false;
        }
    }

	public void OnClickWithDrawPolicy()
	{
		// Writing the view index moves to the policy view; OnClickBackListener sets it back to
		// WITHDRAW_FUNDS.
		pCurrState = WithdrawFundsView.WITHDRAW_POLICY;
	}




	void LocalPagination(List<Countries> tlist)
	{
		pageInfo = new Paging();
		

		// Tp is the page count, rounded up: 23 countries give 23/10 + 1 = 3 pages, 20 give exactly
		// 2, and an empty list gives 0.
		if (tlist.Count % 10 == 0)
		{
            pageInfo.Tp = tlist.Count / 10;
        }
		else 
		{
            pageInfo.Tp = tlist.Count / 10 + 1;
		}


		// Only the first ten countries are added here; later pages are loaded by
		// OnScrillViewReachEnd_Country from afdRes.Country.
		list = new List<Countries>(10);

		for (int i = 0; i < 10 && i < tlist.Count; i++)
		{
			list.Add(tlist[i]);
		}
		FillCountryItems(1, 10, list);
	}

	/// <summary>
	/// Adds the given countries to the pagination view, then moves the paging window one page
	/// forward before handing pageInfo over and starting pagination.
	/// </summary>
	void FillCountryItems(int page, int items, List<Countries> _countryList)
	{
		foreach (Countries clist in _countryList)
		{
			_CountryPagination.AddData(this, clist);
		}


		Debug.Log(pageInfo.Cp);
		// The previous page takes the old current page, current moves up one and next is one past
		// it; from a Cp of 0, one fill gives Pp 0, Cp 1, Np 2.
		pageInfo.Pp = pageInfo.Cp;			
		pageInfo.Cp = pageInfo.Pp + 1;		
		pageInfo.Np = pageInfo.Cp + 1;		
		_CountryPagination.pageInfo = pageInfo;
		_CountryPagination.StartPagination();
	}

    public void ManageSFSEventListener(string jsonData, string cmd)
    {        
    }
    

	/// <summary>
	/// Rebuilds the state dropdown rows from stateList; a null or empty list leaves the grid with
	/// no rows.
	/// </summary>
	void FillStateList(List<State> stateList)
	{
        List<State> _stateList = stateList;

        if (stateGrid != null)
        {
            // _obj is reassigned to each new row; each row is cloned from the state_item template.
            GameObject _obj = state_item;

            // The dropdown is active only while the table's children are read, and is hidden again
            // right after.
            stateDropDown.SetActive(true);
            System.Collections.Generic.List<Transform> gameobjectList = stateGrid.GetChildList();
            stateDropDown.SetActive(false);

            if (gameobjectList.Count > 0)
            {
                foreach (Transform child in gameobjectList)
                {
                    // DestroyImmediate removes the old rows at once, so the Reposition below lays
                    // out only the new ones; Destroy would keep them until the end of the frame.
                    DestroyImmediate(child.gameObject);
                }
            }

            if (_stateList != null && _stateList.Count > 0 && state_item != null)
            {
                UISprite spr = new UISprite();

                foreach (State s_rec in _stateList)
                {
                    // Each state gets a fresh clone of state_item under the grid.
                    _obj = NGUITools.AddChild(stateGrid.gameObject, state_item);

					Component[] lbl_comp = _obj.GetComponentsInChildren<UILabel>(true);
					Component[] btn_comp = _obj.GetComponentsInChildren<UIButton>(true);
					Component[] spr_comp = _obj.GetComponentsInChildren<UISprite>(true);
					foreach (Component comp in lbl_comp)
					{
						UILabel lbl_to_Credit = comp as UILabel;
						// The short name is added in front only when it is non-empty and not the
						// text "null": "AB" and "Alpha" give "AB-Alpha", otherwise just the name
						// is shown.
						if (s_rec.StateShortName != null && s_rec.StateShortName != string.Empty && s_rec.StateShortName != "null")
							lbl_to_Credit.text = s_rec.StateShortName + "-" + s_rec.StateName;
						else
							lbl_to_Credit.text = s_rec.StateName;

					}

					foreach (Component comp in spr_comp)
					{
                        // Every sprite in the row starts hidden; spr ends on the last sprite
                        // found, which is the one OnClickState later turns on as the selection
                        // mark.
                        spr = comp as UISprite;

						spr.enabled = false;
					}

					foreach (Component comp in btn_comp)
					{
						UIButton btn = comp as UIButton;
						// NGUI binds OnClickState by name; parameters 0 and 1 carry the state name
						// and the highlight sprite's GameObject.
						EventDelegate ed = new EventDelegate(this, "OnClickState");
						ed.parameters[0].value = s_rec.StateName;
						ed.parameters[1].value = spr.gameObject;
						ed.AttachTo(btn.onClick);
					}
				}
            }
           
            // Lays out the new rows now and again on the table's next update.
            stateGrid.Reposition();
            stateGrid.repositionNow = true;
		}
        
    }

	/// <summary>
	/// Appends the next ten countries when the scroll view reaches its end; it does nothing when
	/// there is no next page or a status dialog is up.
	/// </summary>
	public void OnScrillViewReachEnd_Country()
	{
		if (_CountryPagination.pageInfo.Np == 0 || StatusDialog.pIsActive)
            return;

		List<Transform> gameobjectList = countryGrid.GetChildList();
        

        list.Clear();
        // Takes at most ten countries starting at Cp*10: with 23 countries and Cp 2, indices 20 to
        // 22 are added and the loop stops at 23.
        for (int i = 0; i < 10; i++ )
        {
            if ((pageInfo.Cp * 10) + i >= afdRes.Country.Count)
                break;

            list.Add(afdRes.Country[pageInfo.Cp * 10 + i]);
        }

		// The page is appended only once the grid already holds rows, and FillCountryItems then
		// advances the paging window again.
		if (gameobjectList != null && gameobjectList.Count > 0 && afdRes.Country != null)
			FillCountryItems(_CountryPagination.pageInfo.Np, 10, list);


        gameobjectList = countryGrid.GetChildList();
    }


    public void OpenStateList()
    {
        // "NA" is set while a state request is pending and stays when the country returned no
        // state list, so in those cases the dropdown does not open.
        if(selectedState.text != "NA")
            stateDropDown.SetActive(true);
    }

    public void OpenCountryList()
    {
        countryDropDown.SetActive(true);
    }

	/// <summary>
	/// Every row handler receives the selected name, and only rows whose name label equals it
	/// exactly get their background turned on.
	/// </summary>
	void SetSelectionForCountry(List<Transform> cGameobjectList, string SelectedCounteyName)
	{
		List<StateAndCountryItem_Handler> _CurrencyItemHandelerList = new List<StateAndCountryItem_Handler>();
		foreach (Transform item in cGameobjectList)
		{
			_CurrencyItemHandelerList.Add(item.GetComponent<StateAndCountryItem_Handler>());

		}
        
		foreach (StateAndCountryItem_Handler item2 in _CurrencyItemHandelerList)
		{
            item2.SelectedCountryName = SelectedCounteyName;
			if (item2._StateCountryItem._Name.text == SelectedCounteyName)
			{
                item2._StateCountryItem._countryBG.enabled = true;
			}
			else
			{
                item2._StateCountryItem._countryBG.enabled = false;
			}

		}
	}



    /// <summary>
    /// Highlights the chosen country, closes the dropdown, shows its name in black and requests
    /// that country's states; StateListListener handles the reply.
    /// </summary>
    void OnclickCountry(Countries cntry)
    {
		List<Transform> gameobjectList = countryGrid.GetChildList();
		SelectedCountryName = cntry.CountryName;

		SetSelectionForCountry(gameobjectList, SelectedCountryName);
        
        countryDropDown.SetActive(false);

        selectedCountry.text = cntry.CountryName;
        selectedCountry.color = Color.black;
        JalvabexUtils.Log(cntry.CountryName, 300);

		// The status dialog is shown only for a country with a code; StateListListener hides it.
		if (cntry.CountryCode != null)
            StatusDialog.Show();
        
        HTTPResponseDelegate gResCB = new HTTPResponseDelegate(StateListListener);
        
        // With isTestLocal set no request is sent, so the state list is not rebuilt.
        if (!Constants.isTestLocal)
        {
            SendAccountFundsRequest.GetStateList(cntry.CountryCode, gResCB);
        }
    }

    void StateListListener(HTTPResponse response)
    {
        // Resets the label to "NA" and clears the old rows before reading the reply, so a failed
        // request leaves no rows from the previous country.
        selectedState.text = "NA";
        stateDropDown.SetActive(true);
        List<Transform> gameobjectList = stateGrid.GetChildList();
        stateDropDown.SetActive(false);

        if (gameobjectList.Count > 0)
        {
            foreach (Transform child in gameobjectList)
            {
                DestroyImmediate(child.gameObject);
            }
        }

        switch (response.responseStatus)
        {
			case ResponseStatus.Success:
                JalvabexUtils.Log("response::::" + response.responseData, 300);
                AccountFundsDetailsResponse afdsRes = AccountFundsDetailsResponse.JSONToAccountFunds(response.responseData);
                if (afdsRes.StateLT != null)
                {
                    foreach (State st in afdsRes.StateLT)
                    {
                        Debug.Log(st.StateName);
                    }
                }
                
                // Only a reply with a state list turns the state field back on and asks for a
                // choice; without one the label stays "NA", which OnClickSubmit does not reject.
                if (afdsRes.StateLT != null)
                {
                    StateFieldInput.enabled = true;
                    selectedState.text = "Select State";
                    FillStateList(afdsRes.StateLT);
                }

                if (response.alertinfo != null)
                {
                    AlertDialog.Instance.Create(response.alertinfo);
                }
                break;
			case ResponseStatus.Fail:
			case ResponseStatus.ServerError:
                if (response.alertinfo != null)
                {
                    AlertDialog.Instance.Create(response.alertinfo);
                }
                break;
        }

        // Hides the status dialog opened in OnclickCountry, whatever the response status.
        StatusDialog.Hide();

    }

	/// <summary>
	/// Closes the dropdown, writes the chosen name into the state label and moves the highlight:
	/// the previously lit sprite goes off and the sprite passed from the clicked row comes on.
	/// </summary>
	void OnClickState(string stateName, GameObject spr)
	{
        JalvabexUtils.Log(stateName, 300);
		
        if (stateSpr != null)
            stateSpr = spr.GetComponent<UISprite>();

		stateDropDown.SetActive(false);

        if (selectedState != null)
        {
            selectedState.text = stateName;
            selectedState.color = Color.black;
        }
        
        if (CurrenState != null)
            CurrenState.enabled = false;

        CurrenState = spr.GetComponent<UISprite>();
        CurrenState.enabled = true;
    }
	/// <summary>
	/// Sprite of the currently highlighted state row, kept so the next choice can turn it off.
	/// </summary>
	private UISprite CurrenState;

	/// <summary>
	/// Runs every check even after one fails, so each error label is updated in a single press.
	/// </summary>
	public void OnClickSubmit()
	{

		bool amtuwd = false, firstname = false, lastName = false, street1 = false, street2 = false, city_ = false, zip_ = false;
		bool validPhone = true;
        bool statevalid = false, countryvalid = false;

        // The amount fails when it is empty, "0" or any value not above zero.
        if (amountTowd.text.ToString() == string.Empty || amountTowd.text.ToString() == "0" || float.Parse(amountTowd.text) <= 0)
        {
            amtuwd = false;
            validAtwd.text = Localization.Get("COMMON_LABEL_VALIDATE_WITHDRAW_AMT");
        }
        else if (float.Parse(JalvabexUtils.ConvertWesternWithTwodigitDecimal(afdRes.AvailableForWithdraw)) < float.Parse(amountTowd.text))
        { 
            // The available balance goes through the same two-decimal conversion used for display
            // before the comparison; an amount above it only raises an alert, leaving amtuwd false
            // and validAtwd unchanged.
            AlertDialogInfo aInfo = AlertDialog.GetSimpleAlertDialog("You don't have sufficient amount to withdraw");
            AlertDialog.Instance.Create(aInfo); 
        }
        else
        {
            amtuwd = true;
            validAtwd.text = string.Empty;

        }

        // "Select State" and "---" are prompt texts and count as no state; "NA" passes.
        if (selectedState == null || selectedState.text == string.Empty || selectedState.text == "Select State" || selectedState.text == "---")
        {
            statevalid = false;
            validState.text = Localization.Get("COMMON_LABEL_VALIDATE_STATE");	
        }
        else
        {
            statevalid = true;
            validState.text = string.Empty;
        }

        if (selectedCountry == null || selectedCountry.text == string.Empty || selectedCountry.text == "Select Country")
        {
            countryvalid = false;
            validCountry.text = Localization.Get("COMMON_LABEL_VALIDATE_COUNTRY");	
        }
        else
        {
            countryvalid = true;
            validCountry.text = string.Empty;
        }

		// Each address field fails while its label still shows its localized prompt text, and also
		// fails whenever the state label is empty.
		if (FirstName.text.ToString() == Localization.Get("COMMON_BUTTON_FIRST_NAME") || selectedState.text == string.Empty)
		{
			firstname = false;
			validFirstName.text = Localization.Get("COMMON_LABEL_VALIDATE_WITHDRAW_FULLNAME");	
		}
		else
		{
			firstname = true;
			validFirstName.text = string.Empty;	
		}

		if (lastname.text.ToString() == Localization.Get("COMMON_BUTTON_LAST_NAME") || selectedState.text == string.Empty)
		{
			// The last-name check writes to lastName, kept apart from the first-name result.
			lastName = false;
			validlastname.text = Localization.Get("COMMON_LABEL_VALIDATE_WITHDRAW_FULLNAME");	
		}
		else
		{
			lastName = true;
			validlastname.text = string.Empty;	
		}

		if (Street1.text.ToString() == Localization.Get("COMMON_BUTTON_ADDRESS_ONE") || selectedState.text == string.Empty)
		{
			street1 = false;
			validStreet1.text = Localization.Get("COMMON_LABEL_VALIDATE_WITHDRAW_STREET_ADDRESS") + " line 1";
		}
		else
		{
			street1 = true;
			validStreet1.text = string.Empty;	
		}

		if (Street2.text.ToString() == Localization.Get("COMMON_BUTTON_ADDRESS_TWO") || selectedState.text == string.Empty)
		{
			if (!street1)
			{
                validStreet1.text += " and line 2";
			}
			else
			{
                street1 = false;
                validStreet1.text = Localization.Get("COMMON_LABEL_VALIDATE_WITHDRAW_STREET_ADDRESS") + " line 2";

			}
		}
		else
		{
			if (street1)
                validStreet1.text = string.Empty;
		}

		if (city.text.ToString() == Localization.Get("WITHDRAW_FUNDS_CITY") || selectedState.text == string.Empty)
		{
			city_ = false;
            validcity.text = Localization.Get("COMMON_LABEL_VALIDATE_WITHDRAW_CITY");	
		}
		else
		{
			city_ = true;
			validcity.text = string.Empty;	
		}

        if (zip.text.ToString() == Localization.Get("WITHDRAW_FUNDS_POSTAL") || selectedState.text == string.Empty)
        {
            zip_ = false;
            validzip.text = Localization.Get("COMMON_LABEL_VALIDATE_WITHDRAW_ZIP");
        }
        else if (zip.text.ToString().Length <= 2)
        {
            // A postal code of two characters or fewer fails: "12" is rejected and "123" passes.
            zip_ = false;
            validzip.text = Localization.Get("COMMON_LABEL_VALIDATE_WITHDRAW_ZIP");
        }
		else
		{
			zip_ = true;
			validzip.text = string.Empty;	
		}

        Debug.Log("Submit1 : "+amtuwd+firstname+street1+city_+zip_+validPhone+statevalid+countryvalid);

		// All checks must pass before CheckCmlteReq sends the request.
		if (amtuwd)
		{
            if (firstname && lastName)
            {
                if (street1)
                {
                    if (city_)
                    {
                        if (zip_)
                        {
                            if (validPhone)
                            {
                                if (statevalid)
                                {
                                    if (countryvalid)
                                    {
                                        CheckCmlteReq();

                                        Debug.Log("Submit2");
                                    }
                                    
                                }
                            }
                        }
                    }
                }

			}

		}
	}

	void PaypalCmlteReq()
    {
        StatusDialog.Show();

        AccountFundsDetailsRequest afdRequest = new AccountFundsDetailsRequest();
        afdRequest.GarsavikToken = PlayerPrefs.GetString("SESID");
        afdRequest.WithdrawMethod = wMthod;
        afdRequest.AmountToWithdraw = amountTowd.text;

        afdRequest.WDrawDetails = new WithdrawDetails();

        HTTPResponseDelegate gResCB = new HTTPResponseDelegate(WithDrawCompleteResponse);
        
        if (!Constants.isTestLocal)
        {
            SendAccountFundsRequest.WithdrawComplete(afdRequest, gResCB);
        }
    }

    void WithDrawCompleteResponse(HTTPResponse response)
    {
        JalvabexUtils.Log(response.responseData, 300);
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                // Transaction messages are joined with commas, so "A" and "B" give "A,B"; a null
                // or empty list gives an empty alert text.
                WithdrawCompleteResponse AfdResNode = WithdrawCompleteResponse.JSONToWithdrawFunds(response.responseData);

                if (AfdResNode != null)
                {
                    string withdrawSuccessMsg = string.Empty;
                    List<WdrawTransactionDetails> _trasacDetails = AfdResNode.TransactionDetails;
                    if (_trasacDetails != null && _trasacDetails.Count > 0)
                    {
                        foreach (WdrawTransactionDetails item in _trasacDetails)
                        {
                            if (withdrawSuccessMsg != string.Empty) { withdrawSuccessMsg += ","; }
                            withdrawSuccessMsg += item.Message;
                        }
                    }
                    AlertDialogInfo alertInfo = AlertDialog.GetSimpleAlertDialog(withdrawSuccessMsg);
                    AlertDialog.Instance.Create(alertInfo);
                    // The alert's action callback is CallBackToAccountFundsDetails, which switches
                    // to the account funds state.
                    alertInfo.actionCB = CallBackToAccountFundsDetails;
                }
                break;
            case ResponseStatus.Fail:
            case ResponseStatus.ServerError:
                if (response.alertinfo != null)
                {
                    AlertDialog.Instance.Create(response.alertinfo);
                }
                break;
            default:
                // Any other status is only logged, along with the HTTP error text.
                JalvabexUtils.Log("failed : " + response.httpErrorText, 300);
                break;
        }

        StatusDialog.Hide();
	}

    void CallBackToAccountFundsDetails(AlertDialogInfo aInfo)
    {
        ViewController.pInstance.CurrState = GameState.ACCOUNTFUNDS;
    }

	/// <summary>
	/// Builds the withdrawal request from the session token stored under "SESID", the raw amount
	/// text and the address labels. It sends the request only when isTestLocal is off;
	/// WithDrawCompleteResponse hides the status dialog shown here.
	/// </summary>
	void CheckCmlteReq()
    {
        StatusDialog.Show();

        AccountFundsDetailsRequest fbmRequest = new AccountFundsDetailsRequest();
        fbmRequest.GarsavikToken = PlayerPrefs.GetString("SESID");
        fbmRequest.WithdrawMethod = wMthod;
        fbmRequest.AmountToWithdraw = amountTowd.text;

        fbmRequest.WDrawDetails = new WithdrawDetails();
        fbmRequest.WDrawDetails.FirstName = FirstName.text;
        fbmRequest.WDrawDetails.LastName = lastname.text;
        fbmRequest.WDrawDetails.StreetAddress1 = Street1.text;
        fbmRequest.WDrawDetails.StreetAddress2 = Street2.text;
        fbmRequest.WDrawDetails.City = city.text;
        fbmRequest.WDrawDetails.Zip = zip.text;
        if (selectedState != null)
        {
            // The state is left unset when there is no state label.
            fbmRequest.WDrawDetails.State = selectedState.text;
        }
        fbmRequest.WDrawDetails.Country = selectedCountry.text;

        fbmRequest.WDrawDetails.Phone = phoneno.text;

        HTTPResponseDelegate gResCB = new HTTPResponseDelegate(WithDrawCompleteResponse);
        
        if (!Constants.isTestLocal)
        {
            SendAccountFundsRequest.WithdrawComplete(fbmRequest, gResCB);
        }
    }

	public void SwitchPaypal()
	{

	}

	public void SwitchCheck()
	{

	}

    /// <summary>
    /// Back from the policy view returns to the withdraw view, and back from the withdraw view goes
    /// to account funds; NONE does nothing.
    /// </summary>
    public override void OnClickBackListener()
    {
        switch (pCurrState)
        {
            case WithdrawFundsView.WITHDRAW_POLICY:
                pCurrState = WithdrawFundsView.WITHDRAW_FUNDS;
                break;
            case WithdrawFundsView.WITHDRAW_FUNDS:
                ViewController.pInstance.CurrState = GameState.ACCOUNTFUNDS;
                break;
        }
    }

    public void OnClickClose()
    {
        // Close goes straight to the lobby rather than back to account funds.
        ViewController.pInstance.CurrState = GameState.GameLobby;
    }
}
