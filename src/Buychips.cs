/*
 * Runs the chip purchase screen: it lists the buyable packages, starts a purchase when one is
 * clicked, and leaves the screen once the payment flow ends. Awake registers this instance as the
 * receiver of every InAppPurchase callback and as the ViewController's scene manager. StartState
 * then shows the balance and builds the package grid from ProductManager. The payment callbacks
 * all lead back to ReturnFromBuyChips, either directly or through an alert, and it picks the next
 * game state from PlayerPrefs keys and the previous scene. StatusDialog is shown before
 * asynchronous requests and hidden by the callbacks or alerts that follow.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using SimpleJSON;
using SFSAbstract;
using GarsaVik.Payment;
using GarsaVik.Notifications;

public class Buychips : GarsaVik.SceneManager.New.SceneManager
{
	private string errorMessage;
	
	public UILabel chipBalanceLbl;
	public UIGrid packageGrid;
	public GameObject pabkageTemplate;
	public UILabel promoCode;
	public UILabel promoCodeValidation;
	
	/// <summary>
	/// Maps the int CurrView shared on ViewController. The getter returns NONE when the stored
	/// number is not a BuyChipsView member, so another scene's view id is never cast to a
	/// meaningless value.
	/// </summary>
	private BuyChipsView pCurrState
	{
		set
		{
			ViewController.pInstance.CurrView = (int)value;
		}
		get
		{
			if(Enum.IsDefined(typeof(BuyChipsView), ViewController.pInstance.CurrView))
				return (BuyChipsView)ViewController.pInstance.CurrView;
			
			return BuyChipsView.NONE;
		}
	}
	public override bool UpdateView(int mViewID)
	{
		// The name is stored even for unknown ids; for an undefined enum value, ToString gives the
		// number as text. Only BUY_CHIPS is reported as handled.
		ViewController.pInstance.CurrViewName = ((BuyChipsView)mViewID).ToString();
		switch( (BuyChipsView)mViewID )
		{
		case BuyChipsView.BUY_CHIPS:
			return true;
		}
		return false;
	}
	
	private void Awake()
	{
		JalvabexUtils.Log("called", 300);
		
		// Init runs before the scene registers itself, so the purchase callbacks already point at
		// this instance.
		Init();
		
		ViewController.pInstance.mSceneManager = this;
	}
	
	public override void StartState()
	{
		pCurrState = BuyChipsView.BUY_CHIPS;
		
			string balance = InAppPurchase.Instance.UserInfo.Balance;
			if(chipBalanceLbl != null)
			{
				if(!balance.Trim().Equals(string.Empty))
				{
					double tempBalance = Convert.ToDouble(balance);
					balance = JalvabexUtils.ConvertWesternFormat(tempBalance);
					chipBalanceLbl.text = balance;
				}
				else
					chipBalanceLbl.text = "0";
			}
		
		FillProdutInfo();
	}

	#region::InAppPurchase
	
	/// <summary>
	/// Each delegate is assigned with =, not +=, so this scene replaces any earlier receiver and
	/// becomes the only one. The three pending-transaction handlers only log.
	/// </summary>
	private void Init()
	{
		#region :: Initialize delegates
		
		InAppPurchase.Instance.paymentInit = new PaymentInit(PaymentInit);
		InAppPurchase.Instance.paymentInitFailed = new PaymentInitFailed(PaymentInitFailed);
		
		InAppPurchase.Instance.paymentPendingTransactionInit = new PaymentPendingTransactionInit(PaymentPendingTransactionInit);
		InAppPurchase.Instance.paymentPendingTransactionCompleted = new PaymentPendingTransactionCompleted(PaymentPendingTransactionCompleted);
		InAppPurchase.Instance.paymentPendingTransactionFailed = new PaymentPendingTransactionFailed(PaymentPendingTransactionFailed);
		
		InAppPurchase.Instance.paymentCompleted = new PaymentCompleted(PaymentCompleted);
		InAppPurchase.Instance.paymentFailed = new PaymentFailed(PaymentFailed);
		InAppPurchase.Instance.paymentCancled = new PaymentCancled(PaymentCancled);
		
		#endregion
	}
	
	private void DeInit()
	{
	}
	/// <summary>
	/// Removes the stored session and connection keys. Save is called so the deletion persists to
	/// disk.
	/// </summary>
	private void ClearSession()
	{
		DeInit();
		PlayerPrefs.DeleteKey("SESID");
		PlayerPrefs.DeleteKey("ACC_TYPE");
		PlayerPrefs.DeleteKey("zone");
		PlayerPrefs.DeleteKey("IP");
		PlayerPrefs.DeleteKey("PORT");
		PlayerPrefs.Save();
	}
	
	public void InitPayPalResponse(string data)
	{
		JalvabexUtils.Log(data, 300);
	}
	public void OnClickPromoCodeVerification()
	{
		// Input is rejected when it is empty or still holds the placeholder text "ENTER PROMO
		// CODE". A valid code shows the status dialog while ApplyPromoCode runs.
		if(promoCode.text != null && promoCode.text != string.Empty && promoCode.text != "ENTER PROMO CODE" )
		{
			InAppPurchase.Instance.ApplyPromoCode(promoCode.text);
			StatusDialog.Show();
		}
		else 
		{
			promoCodeValidation.text = "Please enter the promo code";
		}
	}
	// Event OnClick of back button
	public override void OnClickBackListener()
	{
		JalvabexUtils.Log("called", 300);
		
		StatusDialog.Show();
		
		// A non-empty ReferenceID means a transaction is under way, so it is cancelled rather than
		// navigated away from. With no transaction the screen is left at once.
		if(!string.IsNullOrEmpty(UserTransactionInfo.ReferenceID))
		{
			InAppPurchase.Instance.Cancel("Transaction canceled by user.", false);
		}
		else
		{
			ReturnFromBuyChips();
		}
	}
	
	// Event to return from buy chips screen
	public void ReturnFromBuyChips()
	{
		JalvabexUtils.Log("called", 300);
		
		GarsaVik.Payment.InAppPurchase.DeInit();
		
			// Only the first matching branch runs. A stored AGID rejoins that game. If the
			// previous state was account funds, it returns there and marks PREV_GAMESTATE as
			// coming from buy chips. If the previous scene was UserProfile, it returns there.
			// Otherwise it goes to the lobby and deletes AGID.
			if(PlayerPrefs.HasKey("AGID"))
				RequestGameJoin();
			else if(PlayerPrefs.HasKey("PREV_GAMESTATE") &&
				PlayerPrefs.GetString("PREV_GAMESTATE") == "Jalvabex_AccountFunds")
			{
				DeInit();
				PlayerPrefs.SetString("PREV_GAMESTATE", "Jalvabex_BuyChips");
				PlayerPrefs.Save();
				ViewController.pInstance.CurrState = GameState.ACCOUNTFUNDS;
			}
			else if(ViewController.pInstance.mPrevSceneID == GameState.UserProfile)
			{
				ViewController.pInstance.CurrState = GameState.UserProfile;
			}
			else
			{
				DeInit();
				PlayerPrefs.DeleteKey("AGID");
				PlayerPrefs.Save();
				ViewController.pInstance.CurrState = GameState.GameLobby;
			}
	}
	
	private void RequestGameJoin()
	{
		bool issend = false;
		StatusDialog.Show(Localization.Get("TITLE_LOADING"), Localization.Get("MSG_GAMEJOINING"));
		SFSRequest req = SFSManager.RequestHandler;
		SFSData data   = new SFSData();
		
		data.UserGameId = PlayerPrefs.GetString("AGID");
		// The loading dialog is hidden here only when GameJoin reports the request was not sent;
		// otherwise it stays up for the join response.
		issend = req.GameJoin(data);
		if(issend == false)
			StatusDialog.Hide();
	}
	
	#region::ALERT_DAILOG
	public void AlertDialogActionListener(AlertDialogInfo alertInfo)
	{
		if(alertInfo != null)
		{
			
			// The message code "1003" is checked before any command and always leaves the screen.
			// LOGIN clears the session and opens the login screen. CONTINUE, BACK and BUYCHIPS
			// leave the screen. Other commands go to NetworkConnectionManager, and only that path
			// or a null alert reaches StatusDialog.Hide.
			if(alertInfo.message.code == "1003")
			{
				ReturnFromBuyChips();
				return;
			}
			if(alertInfo.command.Equals("LOGIN"))
			{
				DeInit();
				NetworkConnectionManager.ClearSession();
				ViewController.pInstance.CurrState = GameState.LoginScreen;
				return;
			}
			if(alertInfo.command.Equals("CONTINUE") || alertInfo.command.Equals("BACK")
					|| alertInfo.command.Equals("BUYCHIPS"))
			{
				ReturnFromBuyChips();
				return;
			}
			NetworkConnectionManager.AlertDialogActionListener(alertInfo);
			
		}
		
		StatusDialog.Hide();
	}
	#endregion
	
	#region::UI
	
	// Event to Initiate Purschase
	public void OnClickedPackage(string name)
	{
		JalvabexUtils.Log("called ", 300);

		// The clicked name is looked up as an instance id. A missing package shows a localized
		// error and hides the status dialog instead of buying.
		ProductInfo tempInfo = ProductManager.Instance.GetPackageByInstanceId(name);
		if(tempInfo != null)
			InAppPurchase.Instance.Buy(tempInfo);
		else
		{
			JalvabexUtils.Log("Package not found.", 300);
			
			AlertDialogInfo alertInfo = AlertDialog.GetSimpleAlertDialog(Localization.Get("ERROR_PACKAGE_NOT_FOUND"));
			AlertDialog.Instance.Create(alertInfo);
			StatusDialog.Hide();
		}
	}
	
	private void FillProdutInfo()
	{
		JSONNode packageIds = ProductManager.Instance.GetAllPackageIdsAsJSONArray();
		// Rows are built only for non-empty ids that resolve to a package. Each is cloned from the
		// template under the grid and handed this scene and its ProductInfo through AssetParser.
		// mIsLevelProcessed is set even when no ids or no grid exist.
		if(packageIds != null && packageIds.Count > 0 && packageGrid != null)
		{
			for(int i = 0; i < packageIds.Count; i++)
			{
				string packageId = (string)packageIds[i];
				if(packageId != null && packageId.Length > 0)
				{
					ProductInfo tempInfo = ProductManager.Instance.GetPackage(packageId);
					if(tempInfo != null)
					{
						GameObject go = pabkageTemplate;
						if(go != null)
							go = NGUITools.AddChild(packageGrid.gameObject, go);
						if(go != null)
							go.GetComponent<GarsaVik.Asset.AssetParser>().SetData(this, tempInfo, go);
					}
				}
			}
			packageGrid.Reposition();
		}
		
		mIsLevelProcessed = true;
	}
	#endregion
	
	#region : : PAYMENT CALLBACK
	public void PaymentInit(int statusCode, string result)
	{
		JalvabexUtils.Log("called", 300);
		// On 200 the existing rows are destroyed before FillProdutInfo rebuilds them, so a
		// repeated init does not duplicate packages. The dialog is hidden whatever the status
		// code.
		if(statusCode == 200)
		{
			StatusDialog.Hide();
			if(packageGrid != null)
			{
				List<Transform> children = packageGrid.GetChildList();
				foreach(Transform child in children)
					NGUITools.DestroyImmediate(child.gameObject);
			}
			packageGrid.repositionNow = true;
			FillProdutInfo();
		}
		
		StatusDialog.Hide();
	}
	public void PaymentInitFailed(int statusCode, AlertDialogInfo aInfo)
	{
		JalvabexUtils.Log("called", 300);
		
		if(aInfo != null)
		{
			// This alert's buttons go to NetworkConnectionManager's listener, not to this scene's.
			// A null alert leaves the screen directly.
			aInfo.actionCB = new AlertResponseDelegate(NetworkConnectionManager.AlertDialogActionListener);
			AlertDialog.Instance.Create(aInfo);
			StatusDialog.Hide();
		}
		else
		{
			ReturnFromBuyChips();
			StatusDialog.Hide();
		}
	}
	
	public void PaymentPendingTransactionInit()
	{
		JalvabexUtils.Log("called", 300);
	}
	public void PaymentPendingTransactionCompleted()
	{
		JalvabexUtils.Log("called", 300);
	}
	public void PaymentPendingTransactionFailed()
	{
		JalvabexUtils.Log("called", 300);
	}

	public void PaymentCompleted(int statusCode, string result)
	{
		JalvabexUtils.Log("called", 300);
		
		// Leaves the screen whatever the status code or result.
		ReturnFromBuyChips();
	}
	public void PaymentFailed(int statusCode, AlertDialogInfo aInfo)
	{
		JalvabexUtils.Log("called", 300);
		
		if(aInfo != null)
		{
			// The alert's buttons are routed to this scene's AlertDialogActionListener, so the
			// command the user picks decides where to go.
			aInfo.actionCB = new AlertResponseDelegate(this.AlertDialogActionListener);
			AlertDialog.Instance.Create(aInfo);
		}
		else
		{
			ReturnFromBuyChips();
			StatusDialog.Hide();
		}
	}
	public void PaymentCancled(string result)
	{
		JalvabexUtils.Log("called  :"+result, 300);
		
		// A null result leaves at once. A message gets a single OK button whose BACK command
		// AlertDialogActionListener maps to ReturnFromBuyChips, so the user reads the message and
		// then leaves.
		if(result == null)
		{
			ReturnFromBuyChips();
		}
		else
		{
			AlertDialogInfo aInfo = new AlertDialogInfo();
			aInfo.message = new AlertMessage();
			aInfo.message.value = result;
			aInfo.message.actions = new List<AlertDialogAction>();
			
			var ok = new AlertDialogAction();
			ok.button = "OK";
			ok.command = "BACK";
			aInfo.message.actions.Add(ok);
			
			aInfo.actionCB = new AlertResponseDelegate(this.AlertDialogActionListener);
			AlertDialog.Instance.Create(aInfo);
		}
	}
	
	#endregion
	
	#endregion
} 
