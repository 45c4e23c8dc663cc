/*
 * Runs the add-funds screen: it checks an amount, a country and a state, then hands the purchase
 * to the PayPal or card handler. StartState fills up to five package buttons and loads countries,
 * either from the cached account-funds response or over HTTP, and passes them to the pagination
 * manager. Clicking a country (bound by name from each list item) requests that country's states,
 * and the reply rebuilds the state drop-down. Picking a state or a package updates the labels that
 * OnClickAddFunds checks later. View and game state live on the shared ViewController.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GarsaVik.Asset;
using GarsaVik.Notifications;
using GarsaVik.Funds;
using GarsaVik;
using GarsaVik.Payment;

public class AddFunds : GarsaVik.SceneManager.New.SceneManager
{
	#region Instance
	public UILabel lblAmtVal;
	public UILabel inputAmt;
	public UIButton btnPaypal;
	public UIButton btnCreditCard;

	/// <summary>
	/// Reads the shared ViewController's integer view id as an AddFundsView, and falls back to NONE
	/// when the id is not a member of the enum.
	/// </summary>
	AddFundsView pCurrState
	{
		get
		{
			if (Enum.IsDefined (typeof(AddFundsView), ViewController.pInstance.CurrView)) return (AddFundsView)ViewController.pInstance.CurrView;
			return AddFundsView.NONE;
		}
		set{ViewController.pInstance.CurrView = (int)value;}
	}
	
	void Awake ()
	{
		ViewController.pInstance.mSceneManager = this;
		pCurrState = AddFundsView.ADD_FUNDS;
	}

	/// <summary>
	/// The enum name is recorded even for ids outside the enum, where it prints as the number. Only
	/// ADD_FUNDS returns true.
	/// </summary>
	public override bool UpdateView (int mViewID)
	{
		ViewController.pInstance.CurrViewName = ((AddFundsView)mViewID).ToString ();
		switch ((AddFundsView)mViewID) {
		case AddFundsView.ADD_FUNDS:
			return true;
		default:
			break;
		}
		return false;
	}

	GarsaVik.Payment.ProductInfo selectedPackage = null;
	/// <summary>
	/// Resets the form for a new visit: the amount and its error are blanked, the state label goes
	/// back to the placeholder, and any chosen package is dropped. The balance label is only
	/// overwritten when the stored balance is non-empty; otherwise it keeps its old text.
	/// </summary>
	public override void StartState ()
	{
		_CountryPagination.PaginationAccessnextItems += OnScrillViewReachEnd_Country;
		FillProdutInfo ();
		if (lblAmtVal != null) lblAmtVal.text = string.Empty;
		if (inputAmt != null) inputAmt.text = string.Empty;
		if (!string.IsNullOrEmpty (InAppPurchase.Instance.UserInfo.Balance)) {
			fundBalance.text = InAppPurchase.Instance.UserInfo.Balance;
		}
		selectedState.text = "SELECT STATE";
		selectedPackage = null;
		// The countries come from the account-funds details, as on the withdraw screen; from the lobby
		// they are fetched first.
		AccountFundsDetailsResponse afdRes = SFSAbstract.SFSManager.GameData as AccountFundsDetailsResponse;
		if (afdRes != null) {
			LocalPagination (afdRes.Country);
		} else {
			AccountFundsDetailsRequest request = new AccountFundsDetailsRequest ();
			request.GarsavikToken = PlayerPrefs.GetString ("SESID");
			SendAccountFundsRequest.GetAccountFundsDetails (request, AccountFundsListener);
		}
		mIsLevelProcessed = true;
	}

	/// <summary>
	/// Only a successful reply fills the country list; any other status leaves the list empty and
	/// shows no alert.
	/// </summary>
	void AccountFundsListener (GarsaVik.HTTPService.HTTPResponse response)
	{
		if (response.responseStatus == ResponseStatus.Success)
			LocalPagination (AccountFundsDetailsResponse.JSONToAccountFunds (response.responseData).Country);
	}
	#endregion

	#region StateWiseCounty
	public UILabel selectedState;
	public GameObject stateDropDown;
	public UIGrid stateGrid;
	UISprite stateSpr;

	public UITable countryGrid;
	public UILabel selectedCountry;
	public GameObject countryDropDown;
	public GameObject state_item;
	/// <summary>
	/// Sets the total page count to the ceiling of count / 10 and hands only the first ten
	/// countries on. For example, 23 countries give 23 / 10 + 1 = 3 pages, and 30 give exactly 3.
	/// </summary>
	private void LocalPagination (List<Countries> tlist)
	{
		pageInfo = new Paging ();
		if (tlist.Count % 10 == 0)
			pageInfo.Tp = tlist.Count / 10;
		else
			pageInfo.Tp = tlist.Count / 10 + 1;
		list = new List<Countries> (10);
		for (int t = 0; t < 10 && t < tlist.Count; t++) {
			list.Add (tlist [t]);
		}
		FillCountryItems (1, 10, list);
	}

	public void OnScrillViewReachEnd_Country ()
	{

		if (_CountryPagination.pageInfo.Np != 0) {
			List<Transform> nList = countryGrid.GetChildList ();
			list.Clear ();
		}
	}

	public UILabel fundBalance;
	public UILabel validCountry;
	public UILabel validState;
	public PaginationManager _CountryPagination;
	private Paging pageInfo;
	private List<Countries> list;
	/// <summary>
	/// Adds each country with this screen as the target, so each item's click calls OnclickCountry
	/// here. It then moves the page counters on by one (from Cp 1 it gives Pp 1, Cp 2, Np 3) and
	/// publishes them before starting pagination.
	/// </summary>
	private void FillCountryItems (int page, int items, List<Countries> _countryList)
	{
		foreach (Countries cntry in _countryList)
		{
			_CountryPagination.AddData (this, cntry);
		}
		
		pageInfo.Pp = pageInfo.Cp;
		pageInfo.Cp = pageInfo.Pp+1;
		pageInfo.Np = pageInfo.Cp+1;
		
		_CountryPagination.pageInfo = pageInfo;
		_CountryPagination.StartPagination();
	}
	
	
	
	private void FillStateList (List<State> stateList)
	{
		List<State> stList = stateList;
		if (stateGrid != null) {
			GameObject stateItem = state_item;
			stateDropDown.SetActive (true);
			// The drop-down is switched on only while the grid's children are listed, so that the
			// items under the closed drop-down are listed too; it is closed again right after.
			List<Transform> l = stateGrid.GetChildList ();
			stateDropDown.SetActive (false);
			// DestroyImmediate removes the old items at once, so the Reposition below lays out
			// only the new ones.
			if (l.Count > 0)
				foreach (Transform t in l)
					GameObject.DestroyImmediate (t.gameObject);
			
			if (stList != null && stList.Count > 0 && state_item != null) {
				UISprite tmpSpr = new UISprite ();
				foreach (State st in stList) {
					// Each state is cloned from the state_item template.
					stateItem = NGUITools.AddChild (stateGrid.gameObject, state_item);
					Component[] nameLabel = stateItem.GetComponentsInChildren <UILabel>(true);
					Component[] amt = stateItem.GetComponentsInChildren <UIButton>(true);
					Component[] spr = stateItem.GetComponentsInChildren <UISprite>(true);
					
					
					foreach (Component comp in nameLabel) {
						UILabel lab = comp as UILabel;
						// A short name that is null, empty or the text "null" is skipped;
						// otherwise, for example, TX and Texas give TX-Texas.
						if (st.StateShortName != null && st.StateShortName != string.Empty && st.StateShortName != "null") {
							lab.text = st.StateShortName + "-" + st.StateName;
						} else {
							lab.text = st.StateName;
						}
					}
					foreach (Component comp in spr) {
						tmpSpr = comp as UISprite; 

					}
					foreach (Component comp in amt) {
						UIButton btn = comp as UIButton;
						// Binds OnClickState by name, with parameters 0 and 1 filling stateName
						// and spr; renaming that method or changing its signature breaks the
						// binding. The sprite passed is the last UISprite found in the item.
						EventDelegate evt = new EventDelegate (this, "OnClickState");
						evt.parameters [0].value = st.StateName;
						evt.parameters [1].value = tmpSpr.gameObject;
						EventDelegate.Add (btn.onClick, evt);
					}
					
					
				}
			}
			stateGrid.Reposition ();
			stateGrid.repositionNow = true;
			
		}
		
	}
	
	public void OpenStateList ()
	{
		// "NA" marks a country whose states have not arrived or that has none, so the drop-down
		// stays closed.
		if (selectedState.text != "NA")
			stateDropDown.SetActive (true);
	}
	public void OpenCountryList ()
	{
		countryDropDown.SetActive (true);
	}
	
	/// <summary>
	/// Shows the status dialog only for a country that has a code, and requests its states unless
	/// local test mode is on. StateListListener hides the dialog again.
	/// </summary>
	void OnclickCountry (Countries cntry)
	{
		countryDropDown.SetActive (false);
		selectedCountry.text = cntry.CountryName;
		JalvabexUtils.Log (cntry.CountryName, 300);
		if (cntry.CountryCode != null)
			StatusDialog.Show ();
		GarsaVik.HTTPService.HTTPResponseDelegate listener = StateListListener;
		
		if (!Constants.isTestLocal)
			SendAccountFundsRequest.GetStateList (cntry.CountryCode, listener);
		
	}

	void StateListListener (GarsaVik.HTTPService.HTTPResponse response)
	{
		// The label is set to "NA" and the old states are removed before the status is checked. A
		// failed or state-less reply therefore leaves no stale states, and the form can still go
		// ahead.
		selectedState.text = "NA";
		stateDropDown.SetActive (true);
		List<Transform> l = stateGrid.GetChildList ();
		stateDropDown.SetActive (false);
		if (l.Count > 0)
			foreach (Transform t in l)
				GameObject.DestroyImmediate (t.gameObject);
		
		switch (response.responseStatus) {
		case ResponseStatus.Success:
			{
				JalvabexUtils.Log ("response::::" + response.responseData, 300);
				AccountFundsDetailsResponse afdsRes = AccountFundsDetailsResponse.JSONToAccountFunds (response.responseData);
				// A state list replaces "NA" with the placeholder, which the form's check rejects.
				if (afdsRes.StateLT != null) {
					selectedState.text = "SELECT STATE";
					FillStateList (afdsRes.StateLT);
				}
				if (response.alertinfo != null) {
					AlertDialog.Instance.Create (response.alertinfo);
					
				}			
			}
			break;
		case ResponseStatus.Fail:
			if (response.alertinfo != null) {
				AlertDialog.Instance.Create (response.alertinfo);
			}
			break;
		case ResponseStatus.ServerError:
			if (response.alertinfo != null) {
				AlertDialog.Instance.Create (response.alertinfo);
			}
			break;
		
		}
		StatusDialog.Hide ();
	}
	
	/// <summary>
	/// Moves the highlight: the previous sprite goes back to the darker grey (23) and the new one
	/// takes the lighter grey (36).
	/// </summary>
	void OnClickState (string stateName, GameObject spr)
	{
		JalvabexUtils.Log (stateName, 300);
		if (stateSpr != null) {
			stateSpr.color = new Color32 (23, 23, 23, 255);
		}
		stateSpr = spr.GetComponent<UISprite> ();
		stateSpr.color = new Color32 (36, 36, 36, 255);
		stateDropDown.SetActive (false);
		if (selectedState != null)
			selectedState.text = stateName;
	}
	#endregion
	/// <summary>
	/// All three checks run on every click so that each error label is refreshed. Payment is called
	/// only when all three pass.
	/// </summary>
	public void OnClickAddFunds ()
	{
		double amount;
		bool isStatePass = false;
		bool isCountryPass = false;
		bool isAmtPass = false;

		// An amount below 5, such as 4.99, fails, and 5 or more passes. Text that does not parse
		// leaves isAmtPass false and the label unchanged.
		if (inputAmt.text != null && inputAmt.text != string.Empty) {
			if (double.TryParse (inputAmt.text, out amount)) {
				if (amount < 5) {
					isAmtPass = false;
					lblAmtVal.text = Localization.Get ("COMMON_LABEL_INVALID_AMOUNT");
				} else if (amount > 4) {
					isAmtPass = true;
					lblAmtVal.text = string.Empty;
				}
			}	
		} else {
			isAmtPass = false;
			lblAmtVal.text = Localization.Get ("COMMON_LABEL_VALIDATE_WITHDRAW_AMT");
		}
		// Only an empty label or the placeholder fails here, so "NA" for a country without states
		// passes.
		if (selectedState == null || selectedState.text == string.Empty || selectedState.text == "SELECT STATE") {
			isStatePass = false;
			validState.text = Localization.Get ("COMMON_LABEL_VALIDATE_STATE");
		} else {
			isStatePass = true;
			validState.text = string.Empty;
		}
		if (selectedCountry == null || selectedCountry.text == string.Empty) {
			isCountryPass = false;
			validCountry.text = Localization.Get ("COMMON_LABEL_VALIDATE_COUNTRY");
		} else {
			isCountryPass = true;
			validCountry.text = string.Empty;
		}
		
		// btnPaypal must carry a UIToggle; PayPal is used when it is on and the card handler when
		// it is off.
		bool paypalStatus = btnPaypal.gameObject.GetComponent<UIToggle> ().value;
		
		if (isStatePass) {
			if (isCountryPass) {
				if (isAmtPass) {
					if(paypalStatus){
						OnClickPayPal();
					}else if(!paypalStatus){
						OnClickCreditCard();
					}
				}
			}
		}
		
	}

#region Buttons

	public override void OnClickBackListener ()
	{
		ViewController.pInstance.CurrState = GameState.ACCOUNTFUNDS;
	}

	public void OnClickClose ()
	{
		ViewController.pInstance.CurrState = GameState.GameLobby;
	}
	
	public  void InitPayPalResponse (string result)
	{
		JalvabexUtils.Log ("called", 300);
		JalvabexUtils.Log (result, 300);
	}

	/// <summary>
	/// Called by name from the package buttons; writes the price to the amount field with two
	/// decimals.
	/// </summary>
	public void OnClickedPackage (ProductInfo pInfo)
	{
		JalvabexUtils.Log ("called ", 300);
		if (pInfo != null) {
			if (btnPaypal != null)
				btnPaypal.isEnabled = true;
			if (btnCreditCard != null)
				btnCreditCard.isEnabled = true;
			if (inputAmt != null)
				inputAmt.text = JalvabexUtils.ConvertWesternWithTwodigitDecimal (Convert.ToDouble (pInfo.Price));
			selectedPackage = pInfo;
		}
	}
	
	/// <summary>
	/// Any edit drops the chosen package. The buttons are enabled only when the text parses to 5 or
	/// more: "12.5" enables them, while "4" or "abc" disables them.
	/// </summary>
	public void OnValueChangeInputAmount ()
	{
		selectedPackage = null;
		if (inputAmt != null) {
			string txt = inputAmt.text;
			double val;
			if (txt != null && txt.Length > 0 && double.TryParse (txt, out val) && val >= 5) {
				if (btnPaypal != null)
					btnPaypal.isEnabled = true;
				if (btnCreditCard != null)
					btnCreditCard.isEnabled = true;
				return;
			}
		}
		if (btnPaypal != null)
			btnPaypal.isEnabled = false;
		if (btnCreditCard != null)
			btnCreditCard.isEnabled = false;
	}
	
	/// <summary>
	/// A null alert goes straight back. Otherwise a 202 status shows the thank-you alert, and any
	/// other status shows the alert with AlertActionListener as its callback.
	/// </summary>
	public void InitiateAddFundsPackagesListener (int status, AlertDialogInfo aInfo)
	{
		if (aInfo != null) {
			StatusDialog.Hide ();
			if (status == 202) { // 202 Accepted
				AlertBuyChips.ThanksAlert (aInfo);
			} else {
				aInfo.actionCB = new AlertResponseDelegate (AlertActionListener);
				AlertDialog.Instance.Create (aInfo);
			}
		} else {			
			OnClickBackListener ();
		}
	}

	/// <summary>
	/// Message code "1003" or command "BACK" returns to account funds, and any other alert goes to
	/// the shared network handler. The status dialog is hidden every time.
	/// </summary>
	void AlertActionListener (AlertDialogInfo aInfo)
	{
		if (aInfo != null) {
			if (aInfo.message != null && aInfo.message.code == "1003") {
				// go back to earlier game Screen...
				OnClickBackListener ();
			} else if (aInfo.command != null && aInfo.command.Equals ("BACK")) {
				OnClickBackListener ();
			} else {
				NetworkConnectionManager.AlertDialogActionListener (aInfo);
			}
		}
		StatusDialog.Hide ();
	}
	
	public void OnBetAmtValueChanged (string amt)
	{
		if (selectedPackage != null) {
			selectedPackage = null;
		}
		JalvabexUtils.Log ("sdsafadfadfadsfasdf", 300);
	}
	
	public void OnClickPayPal ()
	{
	}
	
	public void OnClickCreditCard ()
	{
	}
#endregion



	#region CompactPackageView
	/// <summary>
	/// Fills at most five buttons, tagged FundBtn0 to FundBtn4, in list order. With three packages,
	/// only FundBtn0 to FundBtn2 are filled; a button missing its tag, label or UIButton is
	/// skipped.
	/// </summary>
	void FillProdutInfo ()
	{
		List<ProductInfo> pInfoList = ProductManager.Instance.GetAllPackages ();
		
		if (pInfoList != null) {
			if (pInfoList.Count > 0) {
				int plistCount = pInfoList.Count;
				for (int x = 0; x < 5; x++) {
					if (plistCount > x) {
						GameObject goFundbutton = JalvabexUtils.GoWithTag ("FundBtn" + x);
						if (goFundbutton != null) {
							UILabel lblValueAmount = goFundbutton.GetComponentInChildren<UILabel> ();
							UIButton compactPackageBtn = goFundbutton.GetComponent<UIButton> ();
							ProductInfo productInfo = pInfoList [x];
							
							if (lblValueAmount != null && compactPackageBtn != null && productInfo != null) {
								lblValueAmount.text = productInfo.DisplayName;
								EventDelegate ev = new EventDelegate (this, "OnClickedPackage");
								ev.parameters [0].value = productInfo;
								MonoBehaviorExt.AttachTo (ev, compactPackageBtn.onClick);
							}
						}
					}
				}
			}
		}
	}
	#endregion
}
