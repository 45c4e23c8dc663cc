// The account funds screen of the Jalvabex_AccountFunds scene, which had no class: it fetches the wallet
// (GET_ACCOUNT_FUNDS_DETAILS), shows the balance and what can be withdrawn, keeps the wallet in SFSManager.GameData
// for the withdraw screen, and goes on to withdraw, add funds and the transaction history.
using UnityEngine;
using GarsaVik.HTTPService;
using GarsaVik.Notifications;
using GarsaVik.Funds;
using SFSAbstract;

public class AccountFunds : GarsaVik.SceneManager.New.SceneManager
{
	public UILabel fundsBal;
	public UILabel availableForWD;

	void Awake ()
	{
		ViewController.pInstance.mSceneManager = this;
	}

	public override bool UpdateView (int mViewID)
	{
		return false;
	}

	public override void StartState ()
	{
		StatusDialog.Show ();
		AccountFundsDetailsRequest request = new AccountFundsDetailsRequest ();
		request.GarsavikToken = PlayerPrefs.GetString ("SESID");
		SendAccountFundsRequest.GetAccountFundsDetails (request, AccountFundsListener);
	}

	void AccountFundsListener (HTTPResponse response)
	{
		if (response.responseStatus == ResponseStatus.Success) {
			AccountFundsDetailsResponse afdRes = AccountFundsDetailsResponse.JSONToAccountFunds (response.responseData);
			SFSManager.GameData = afdRes;
			fundsBal.text = afdRes.CurrencySymbol + JalvabexUtils.ConvertWesternWithTwodigitDecimal (afdRes.FundBalance);
			availableForWD.text = afdRes.CurrencySymbol + JalvabexUtils.ConvertWesternWithTwodigitDecimal (afdRes.AvailableForWithdraw);
		} else if (response.alertinfo != null) {
			AlertDialog.Instance.Create (response.alertinfo);
		}
		StatusDialog.Hide ();
		mIsLevelProcessed = true;
	}

	public void OnClickWithdraw ()
	{
		ViewController.pInstance.CurrState = GameState.WITHDRAW_FUNDS;
	}

	public void OnClickAddFunds ()
	{
		ViewController.pInstance.CurrState = GameState.ADD_FUNDS;
	}

	public void OnClickTransactionHistory ()
	{
		ViewController.pInstance.CurrState = GameState.TransactionHistory;
	}

	public override void OnClickBackListener ()
	{
		ViewController.pInstance.CurrState = GameState.UserProfile;
	}
}
