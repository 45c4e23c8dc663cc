/*
 * Runs in-app purchases of chips and funds as one Unity object that survives scene loads. Init
 * checks the transaction type and provider and asks the app server for products; for the "GOOG"
 * provider it then starts the native plugin and has it check the packages. Buy registers the
 * purchase with the server and hands it to the plugin, whose callback sends the receipt back to
 * the server. Web-view callback URLs feed the same receipt path for web payments and
 * registrations. Status records the current step and decides what RETRY and BACK mean, while
 * Cancel reports an abandoned purchase and its reply either reissues a reference ID or ends the
 * flow. Chip and fund receipts that the server has not confirmed are tracked per kind and resent
 * by Update every 300 seconds while the object lives.
 */
using GarsaVik.Asset;
using GarsaVik.HTTPService;
using GarsaVik.Notifications;
using GarsaVik.Payment;
using GarsaVik.Payment.Plugin;
using SimpleJSON;
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace GarsaVik.Payment
{
	/// <summary>
	/// Implements WebViewDelegate so web payment and registration pages report their load events
	/// here. Code in this class reaches the object through Instance, which creates it on first use.
	/// </summary>
	public class InAppPurchase : MonoBehaviour, WebViewDelegate
	{
		/// <summary>
		/// Backing field for Instance. DeInit resets it to null when it destroys the object, so the
		/// next Instance access builds a fresh one.
		/// </summary>
		private static InAppPurchase instance;

		/// <summary>
		/// The public delegates below are how callers learn the outcome. Each is invoked only when
		/// non-null, and for ending outcomes it runs before DeInit, which may destroy this object.
		/// </summary>
		public PaymentInit paymentInit;

		public PaymentInitFailed paymentInitFailed;

		public PaymentPendingTransactionInit paymentPendingTransactionInit;

		public PaymentPendingTransactionCompleted paymentPendingTransactionCompleted;

		public PaymentPendingTransactionFailed paymentPendingTransactionFailed;

		public PaymentCompleted paymentCompleted;

		public PaymentFailed paymentFailed;

		public PaymentCancled paymentCancled;

		/// <summary>
		/// Raw response text saved by the ACK action and handed to paymentCompleted once the
		/// acknowledgement reply comes back without a dialog.
		/// </summary>
		public string successres;

		/// <summary>
		/// User-facing message set before a Cancel. PurchaseCancelListener and
		/// PurchaseCompleteListener pass it to paymentCancled when the flow ends.
		/// </summary>
		private string errorMessage;

		/// <summary>
		/// Set when the web view reaches the payment-home URL. It makes PaymentCanceled switch the
		/// view back to the game lobby.
		/// </summary>
		private bool backToHome;

		/// <summary>
		/// Created lazily by UserInfo and holds the balance and added value. The per-transaction
		/// IDs and receipts live in static UserTransactionInfo members instead.
		/// </summary>
		private UserTransactionInfo uti;

		/// <summary>
		/// Created lazily by ProviderConfig. After Init its Provider is "GOOG" or "NONE", and that
		/// string decides plugin handling throughout the flow.
		/// </summary>
		private ProviderConfigration pc;

		/// <summary>
		/// Current step of the flow. AlertDialogActionListener maps RETRY and BACK to different
		/// actions depending on it.
		/// </summary>
		private TransactionStatus status;

		private TransactionType pType;

		/// <summary>
		/// Whether an unconfirmed chip-purchase receipt is waiting. IsPending makes Update resend
		/// it and makes CheckPendingReceipt block a new chip Init.
		/// </summary>
		private InAppPurchase.ReceiptUpdateStatus BuyChipsReceiptUpdateStatus;

		/// <summary>
		/// Add-fund counterpart of BuyChipsReceiptUpdateStatus.
		/// </summary>
		private InAppPurchase.ReceiptUpdateStatus AddFundReceiptUpdateStatus;

		/// <summary>
		/// Seconds added up by Update since the last pending-receipt resend. It grows only while a
		/// receipt is pending and a session key exists.
		/// </summary>
		public float mPurchaseReceiptUpdateTime;

		/// <summary>
		/// Polls once per frame. Example: at 60 frames per second each frame adds about 0.0167 s,
		/// so after roughly 18000 frames the total passes 300, the counter resets to 0 and each
		/// kind still marked IsPending is resent. Without a session key the timer is paused rather
		/// than reset, so resending resumes from the same total once a session exists.
		/// </summary>
		private void Update()
		{
			if (InAppPurchase.ReceiptUpdateStatus.IsPending.Equals(InAppPurchase.Instance.BuyChipsReceiptUpdateStatus) || InAppPurchase.ReceiptUpdateStatus.IsPending.Equals(InAppPurchase.Instance.AddFundReceiptUpdateStatus))
			{
				if (!PlayerPrefs.HasKey("SESID"))
				{
					return;
				}
				this.mPurchaseReceiptUpdateTime += Time.deltaTime;
				if (this.mPurchaseReceiptUpdateTime > 300f)
				{
					this.mPurchaseReceiptUpdateTime = 0f;
					// The two kinds are checked separately, so one tick can send two requests,
					// each answered by PurchaseCompleteListener.
					if (InAppPurchase.ReceiptUpdateStatus.IsPending.Equals(InAppPurchase.Instance.BuyChipsReceiptUpdateStatus))
					{
						this.ChipPendingReceiptUpdate();
					}
					if (InAppPurchase.ReceiptUpdateStatus.IsPending.Equals(InAppPurchase.Instance.AddFundReceiptUpdateStatus))
					{
						this.FundPendingReceiptUpdate();
					}
				}
			}
		}

		/// <summary>
		/// Creates a GameObject named "InAppPurchase" on first access. InitInAppPurchasePlugin
		/// later hands that name to the native plugin as the callback target, and DontDestroyOnLoad
		/// keeps the object across scene changes so pending receipts can be resent from any scene.
		/// </summary>
		public static InAppPurchase Instance
		{
			get
			{
				if (InAppPurchase.instance == null)
				{
					InAppPurchase.instance = (new GameObject("InAppPurchase").AddComponent(typeof(InAppPurchase)) as InAppPurchase);
					UnityEngine.Object.DontDestroyOnLoad(InAppPurchase.instance.gameObject);
					// Runs after instance is assigned, because the Clean helpers it may call read
					// Instance and would otherwise re-enter this getter.
					InAppPurchase.InitReceiptPendingStatus();
				}
				return InAppPurchase.instance;
			}
		}

		/// <summary>
		/// Rebuilds each kind's status from the persisted UserTransactionInfo fields. A kind counts
		/// as pending only when both its reference ID and its receipt are non-empty. For example, a
		/// stored reference with no receipt is wiped by the matching Clean method and stays None.
		/// </summary>
		protected static void InitReceiptPendingStatus()
		{
			if (!string.IsNullOrEmpty(UserTransactionInfo.BuyChipReferenceID) && !string.IsNullOrEmpty(UserTransactionInfo.BuyChipReceipt))
			{
				InAppPurchase.instance.BuyChipsReceiptUpdateStatus = InAppPurchase.ReceiptUpdateStatus.IsPending;
			}
			else
			{
				InAppPurchase.CleanBuyChipTransactionInfo();
			}
			if (!string.IsNullOrEmpty(UserTransactionInfo.AddFundReferenceID) && !string.IsNullOrEmpty(UserTransactionInfo.AddFundReceipt))
			{
				InAppPurchase.instance.AddFundReceiptUpdateStatus = InAppPurchase.ReceiptUpdateStatus.IsPending;
			}
			else
			{
				InAppPurchase.CleanAddFundTransactionInfo();
			}
		}

		public TransactionStatus Status
		{
			get
			{
				return this.status;
			}
			set
			{
				this.status = value;
			}
		}

		public TransactionType Type
		{
			get
			{
				return this.pType;
			}
			set
			{
				this.pType = value;
			}
		}

		/// <summary>
		/// Never returns null; a missing object is created on read.
		/// </summary>
		public UserTransactionInfo UserInfo
		{
			get
			{
				if (this.uti == null)
				{
					this.uti = new UserTransactionInfo();
				}
				return this.uti;
			}
			set
			{
				this.uti = value;
			}
		}

		public ProviderConfigration ProviderConfig
		{
			get
			{
				if (this.pc == null)
				{
					this.pc = new ProviderConfigration();
				}
				return this.pc;
			}
			set
			{
				this.pc = value;
			}
		}

		/// <summary>
		/// Provider used for chip purchases when VerifyProvider is asked to default, and by the
		/// BUYCHIPS command of a 1030 notification.
		/// </summary>
		public static string DefaultChipPurchasePaymentProvider
		{
			get
			{
				return "GOOG";
			}
		}

		/// <summary>
		/// Add-fund flows always resolve to this provider in VerifyProvider, so no native plugin is
		/// started for them.
		/// </summary>
		public static string DefaultAddFundPaymentProvider
		{
			get
			{
				return "NONE";
			}
		}

		/// <summary>
		/// Wipes both kinds' persisted receipts before DeInit. The status checks there then find
		/// None for both, and the object is destroyed.
		/// </summary>
		public static void ClearAllPendingTransactionInfo()
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "]", 300);
			InAppPurchase.CleanBuyChipTransactionInfo();
			InAppPurchase.CleanAddFundTransactionInfo();
			InAppPurchase.DeInit();
		}

		/// <summary>
		/// Starts a purchase session. The type is defaulted, so anything but ADD_FUND becomes
		/// BUY_CHIP, and the provider must match exactly what VerifyProvider picks. Init(BUY_CHIP,
		/// "GOOG") proceeds. Init(BUY_CHIP, null) resolves to "GOOG", which differs from null, so
		/// it fails with PAYMENT_PROVIDER_NOT_SUPPORTED. Init(ADD_FUND, "GOOG") fails because add
		/// funds resolve to "NONE".
		/// </summary>
		public void Init(TransactionType paymentType = TransactionType.NONE, string provider = null, string promocode = null)
		{
			JalvabexUtils.Log(string.Concat(new string[]
			{
				"[",
				MethodBase.GetCurrentMethod().Name,
				"] paymentType = ",
				paymentType.ToString(),
				" : provider = ",
				provider,
				" : promocode = ",
				promocode
			}), 300);
			TransactionType type = this.VerifyPaymentType(paymentType, true);
			// VerifyProvider receives the caller's type, not the defaulted one, so a NONE type
			// resolves to "NONE".
			string text = this.VerifyProvider(paymentType, provider, true);
			if (!text.Equals(provider))
			{
				this.PaymentInitFailed(800, Localization.Get("PAYMENT_PROVIDER_NOT_SUPPORTED"));
				return;
			}
			InAppPurchase.Instance.Type = type;
			InAppPurchase.Instance.ProviderConfig.Provider = text;
			InAppPurchase.Instance.Status = TransactionStatus.INITIATE_INPROGRESS;
			// A receipt of this kind still awaiting confirmation blocks a new session. The
			// INFO_TXN_RECIPT_UPDATE message is shown through PaymentPendingTransactionInit and no
			// product request is sent.
			if (this.CheckPendingReceipt(InAppPurchase.Instance.Type))
			{
				this.PaymentPendingTransactionInit(Localization.Get("INFO_TXN_RECIPT_UPDATE"));
			}
			else
			{
				this.AppServerRequestInitInAppPurchase(promocode);
			}
		}

		/// <summary>
		/// Returns true when the chosen kind has a receipt that is IsPending or IsInProgress, and
		/// NONE checks both kinds. For example, a pending fund receipt makes
		/// CheckPendingReceipt(NONE) true but CheckPendingReceipt(BUY_CHIP) false.
		/// </summary>
		public bool CheckPendingReceipt(TransactionType tType = TransactionType.NONE)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "]", 300);
			if ((TransactionType.BUY_CHIP.Equals(tType) || TransactionType.NONE.Equals(tType)) && (InAppPurchase.ReceiptUpdateStatus.IsPending.Equals(InAppPurchase.Instance.BuyChipsReceiptUpdateStatus) || InAppPurchase.ReceiptUpdateStatus.IsInProgress.Equals(InAppPurchase.Instance.BuyChipsReceiptUpdateStatus)))
			{
				return true;
			}
			if ((TransactionType.ADD_FUND.Equals(tType) || TransactionType.NONE.Equals(tType)) && (InAppPurchase.ReceiptUpdateStatus.IsPending.Equals(InAppPurchase.Instance.AddFundReceiptUpdateStatus) || InAppPurchase.ReceiptUpdateStatus.IsInProgress.Equals(InAppPurchase.Instance.AddFundReceiptUpdateStatus)))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Expects Init to have succeeded, since it relies on the ReferenceID and packages loaded
		/// then. Status becomes PAYMENT_INPROGRESS even for a null product, which then ends the
		/// session through PaymentFailed and DeInit.
		/// </summary>
		public void Buy(ProductInfo product)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] ProductInfo = " + ((product == null) ? "ProductId not found." : product.ProductId), 300);
			InAppPurchase.instance.Status = TransactionStatus.PAYMENT_INPROGRESS;
			if (product != null)
			{
				this.InitiateBuyProductToAppServer(product);
			}
			else
			{
				this.PaymentFailed(800, AlertDialog.GetSimpleAlertDialog(Localization.Get("ERROR_PACKAGES_NOT_AVAILABLE")));
			}
		}

		/// <summary>
		/// Reports an abandoned or failed purchase to the server under the current product and
		/// reference ID. A non-empty message travels as TxnData, and isRetry is set by the RETRY
		/// and CONTINUE dialog actions. The reply goes to PurchaseCancelListener, which either
		/// reopens the store or finishes the cancel.
		/// </summary>
		public void Cancel(string message = null, bool isRetry = false)
		{
			JalvabexUtils.Log(string.Concat(new object[]
			{
				"[",
				MethodBase.GetCurrentMethod().Name,
				"] message = ",
				message,
				": isRetry = ",
				isRetry.ToString()
			}), 300);
			InAppPurchase.Instance.Status = TransactionStatus.PAYMENT_CANCEL_INPROGRESS;
			StatusDialog.Show();
			GarsaVikInAppPurchaseRequest garsavikRequest = null;
			TransactionInfo transactionInfo = new TransactionInfo();
			transactionInfo.TxnProductId = UserTransactionInfo.ProductID;
			transactionInfo.TxnRefId = UserTransactionInfo.ReferenceID;
			if (message != null && message.Length > 0)
			{
				transactionInfo.TxnData = message;
			}
			garsavikRequest = new GarsaVikInAppPurchaseRequest();
			garsavikRequest.GarsaVikToken = PlayerPrefs.GetString("SESID");
			garsavikRequest.TxnInfo = transactionInfo;
			garsavikRequest.TxnInfo.IsRetry = isRetry;
			RequestAppServer.PurchaseCancel(garsavikRequest, new HTTPResponseDelegate(this.PurchaseCancelListener));
		}

		/// <summary>
		/// Clears the current-transaction fields, the product list and the plugin for the active
		/// provider. It then destroys the object only when neither kind has a receipt waiting;
		/// otherwise the object stays so Update keeps resending. Because it is static and reads
		/// Instance, it creates an object first if none exists.
		/// </summary>
		public static void DeInit()
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "]", 300);
			InAppPurchase.CleanTransactionInfo();
			ProductManager.DeInitPackageManager();
			InAppPurchaseHandlerPlugin.DeInit(InAppPurchase.Instance.ProviderConfig.Provider);
			bool flag = false;
			if (InAppPurchase.ReceiptUpdateStatus.None.Equals(InAppPurchase.Instance.BuyChipsReceiptUpdateStatus) && InAppPurchase.ReceiptUpdateStatus.None.Equals(InAppPurchase.Instance.AddFundReceiptUpdateStatus))
			{
				flag = true;
			}
			if (flag)
			{
				// Clearing instance after the destroy lets the next Instance call rebuild the
				// object and re-read the persisted receipts.
				NGUITools.DestroyImmediate(InAppPurchase.Instance.gameObject);
				InAppPurchase.instance = null;
			}
		}

		/// <summary>
		/// Revalidates the product list with a promo code under the session's existing reference
		/// ID. The reply is handled like the first product-list reply, so packages are rebuilt and,
		/// for "GOOG", the plugin is started again.
		/// </summary>
		public void ApplyPromoCode(string promocode)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] promocode = " + promocode, 300);
			GarsaVikInAppPurchaseRequest garsavikRequest = new GarsaVikInAppPurchaseRequest();
			garsavikRequest.GarsaVikToken = PlayerPrefs.GetString("SESID");
			garsavikRequest.Provider = this.ProviderConfig.Provider;
			garsavikRequest.PromoCode = promocode;
			TransactionInfo transactionInfo = new TransactionInfo();
			transactionInfo.TxnRefId = UserTransactionInfo.ReferenceID;
			garsavikRequest.TxnInfo = transactionInfo;
			RequestAppServer.PromoCodeValidate(garsavikRequest, new HTTPResponseDelegate(this.AppServerResponseInitInAppPurchase));
		}

		/// <summary>
		/// First server step of Init: asks for the product list of the chosen provider, with an
		/// optional promo code.
		/// </summary>
		private void AppServerRequestInitInAppPurchase(string promocode = null)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] Arg:promocode=" + promocode, 300);
			GarsaVikInAppPurchaseRequest garsavikRequest = new GarsaVikInAppPurchaseRequest();
			garsavikRequest.GarsaVikToken = PlayerPrefs.GetString("SESID");
			garsavikRequest.Provider = this.ProviderConfig.Provider;
			if (promocode != null)
			{
				garsavikRequest.PromoCode = promocode;
			}
			RequestAppServer.GetProductList(garsavikRequest, new HTTPResponseDelegate(this.AppServerResponseInitInAppPurchase));
		}

		/// <summary>
		/// Error dialogs end the session through PaymentInitFailed, and notification codes handled
		/// by CheckNotificationResponse end this handler. Other dialog types fall through to the
		/// 200 handling. A parsed reply without a TxnRefId does nothing further.
		/// </summary>
		private void AppServerResponseInitInAppPurchase(HTTPResponse response)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "]", 300);
			AlertDialogInfo responseInfo = AlertDialog.GetAlertDialogInfo(response, null);
			if (responseInfo != null)
			{
				if (responseInfo.type == "error")
				{
					this.PaymentInitFailed(800, responseInfo);
					return;
				}
				if (this.CheckNotificationResponse(responseInfo))
				{
					StatusDialog.Hide();
					return;
				}
			}
			if (response.httpStatusCode == 200)
			{
				PurchaseResponse purchaseResponse = PurchaseResponse.JSONToPurchaseResponse(response.responseData);
				if (purchaseResponse != null)
				{
					// The server's reference ID becomes the current transaction's ID, which later
					// Buy, Cancel and receipt calls send back.
					if (!string.IsNullOrEmpty(purchaseResponse.TxnRefId))
					{
						string value = JalvabexUtils.ConvertWesternFormat(Convert.ToDouble(purchaseResponse.TotalChips));
						InAppPurchase.Instance.UserInfo.Balance = value;
						UserTransactionInfo.ReferenceID = purchaseResponse.TxnRefId;
						// Old packages are dropped first, so a promo-code reply replaces the list
						// rather than merging into it.
						ProductManager.Instance.RemoveAllPackages();
						bool flag = false;
						if ("GOOG".Equals(InAppPurchase.Instance.ProviderConfig.Provider))
						{
							flag = true;
						}
						if (flag)
						{
							bool flag2 = false;
							// For "GOOG" a package is kept only when ProductId, DisplayName,
							// Assert and ChipValue are all non-empty. For example, three packages
							// where one lacks ChipValue leave two. If none survive, the session is
							// cancelled with ERROR_PACKAGES_NOT_AVAILABLE.
							if (purchaseResponse.ProductList != null && purchaseResponse.ProductList.Count > 0)
							{
								using (List<ProductInfo>.Enumerator enumerator = purchaseResponse.ProductList.GetEnumerator())
								{
									while (enumerator.MoveNext())
									{
										ProductInfo current = enumerator.Current;
										if (current.ProductId != null && current.ProductId.Length > 0 && current.DisplayName != null && current.DisplayName.Length > 0 && current.Assert != null && current.Assert.Length > 0 && current.ChipValue != null && current.ChipValue.Length > 0)
										{
											ProductManager.Instance.AddPackage(current);
											flag2 = true;
										}
									}
								}
							}
							if (!flag2)
							{
								InAppPurchase.Instance.errorMessage = Localization.Get("ERROR_PACKAGES_NOT_AVAILABLE");
								InAppPurchase.Instance.Cancel("Product not available in provider.", false);
								return;
							}
						}
						if (flag)
						{
							// Init is not complete yet for "GOOG". Success is reported only after
							// the plugin starts and confirms the packages in
							// InAppPurchasePluginResponseListener.
							InAppPurchase.Instance.InitInAppPurchasePlugin();
							return;
						}
						// "NONE" (add funds) has no store plug-in to start or to check the packages: they
						// are kept as the server sent them, and the init is ready.
						if (purchaseResponse.ProductList != null)
						{
							purchaseResponse.ProductList.ForEach(p => ProductManager.Instance.AddPackage(p));
						}
						this.PaymentInitSuccess();
					}
				}
				else
				{
					// A 200 reply that cannot be parsed fails the initialisation.
					this.PaymentInitFailed(800, Localization.Get("ERROR_UNABLE_TO_PROCESS"));
				}
			}
		}

		/// <summary>
		/// Registers the chosen package's ID, price and currency with the server under the current
		/// reference ID before any store payment starts.
		/// </summary>
		private void InitiateBuyProductToAppServer(ProductInfo product)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] product =" + ((product == null) ? "Product not available in provider." : product.ProductId), 300);
			StatusDialog.Show();
			GarsaVikInAppPurchaseRequest garsavikRequest = new GarsaVikInAppPurchaseRequest();
			garsavikRequest.GarsaVikToken = PlayerPrefs.GetString("SESID");
			garsavikRequest.TxnInfo = new TransactionInfo();
			garsavikRequest.TxnInfo.TxnRefId = UserTransactionInfo.ReferenceID;
			garsavikRequest.TxnInfo.TxnProductId = product.ProductId;
			garsavikRequest.TxnInfo.TxnAmount = product.Price;
			garsavikRequest.TxnInfo.TxnCurrencyCode = product.CurrencyCode;
			RequestAppServer.InitiatePurchase(garsavikRequest, new HTTPResponseDelegate(this.InitiateBuyProductResponseFromAppServer));
		}

		/// <summary>
		/// Error replies end the purchase through PaymentFailed with the HTTP status. Notifications
		/// and toasts are shown, but the 200 handling still runs. On success the server may replace
		/// the reference ID, and the product it names is sent to the plugin with its Title copied
		/// from DisplayName, the reference ID and the stored UID. The plugin's answer arrives as
		/// response type 3.
		/// </summary>
		private void InitiateBuyProductResponseFromAppServer(HTTPResponse response)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "]", 300);
			AlertDialogInfo responseInfo = AlertDialog.GetAlertDialogInfo(response, null);
			if (responseInfo != null)
			{
				if (responseInfo.type == "error")
				{
					this.PaymentFailed(response.httpStatusCode, responseInfo);
					return;
				}
				if (responseInfo.type == "notification" || responseInfo.type == "toast")
				{
					responseInfo.actionCB = new AlertResponseDelegate(NetworkConnectionManager.AlertDialogActionListener);
					AlertDialog.Instance.Create(responseInfo);
				}
			}
			if (response.httpStatusCode == 200)
			{
				JalvabexUtils.Log(response.responseData, 300);
				PurchaseResponse purchaseResponse = PurchaseResponse.JSONToPurchaseResponse(response.responseData);
				if (purchaseResponse != null && purchaseResponse.TxnRefId != null && purchaseResponse.TxnProductId != null)
				{
					if (!UserTransactionInfo.ReferenceID.Equals(purchaseResponse.TxnRefId))
					{
						UserTransactionInfo.ReferenceID = purchaseResponse.TxnRefId;
					}
					UserTransactionInfo.ProductID = purchaseResponse.TxnProductId;
					// GetPackage relies on the server naming one of the packages loaded at Init.
					ProductInfo package = ProductManager.Instance.GetPackage(purchaseResponse.TxnProductId);
					package.Title = package.DisplayName;
					InAppPurchaseRequest inAppPurchaseRequest = new InAppPurchaseRequest();
					inAppPurchaseRequest.AddProduct(package);
					inAppPurchaseRequest.TransactionReferenceId = purchaseResponse.TxnRefId;
					inAppPurchaseRequest.UserAccountId = PlayerPrefs.GetString("UID");
					InAppPurchaseHandlerPlugin.PurchaseProducts(inAppPurchaseRequest.ToJsonString, InAppPurchase.Instance.ProviderConfig.Provider);
				}
			}
		}

		/// <summary>
		/// Handles the server's answer to a submitted receipt, whether from a live purchase or from
		/// a pending-receipt resend. A retryable failure shows the server dialog and stops. An
		/// error dialog marks PAYMENT_FAILED. A 200 reply updates the balance and shows the success
		/// popup when it carries a success notification. Anything else ends in PaymentCanceled with
		/// errorMessage.
		/// </summary>
		private void PurchaseCompleteListener(HTTPResponse response)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "]", 300);
			AlertDialogInfo responseInfo = AlertDialog.GetAlertDialogInfo(response, new AlertResponseDelegate(this.AlertDialogActionListener));
			if (responseInfo != null)
			{
				// Treated as retryable: HTTP 400, 404, 408, 500, 503 or message code 1001. The
				// stored receipt data is left untouched here, so RETRY or a later pending update
				// can resend it.
				if ((response != null && (response.httpStatusCode == 400 || response.httpStatusCode == 404 || response.httpStatusCode == 408 || response.httpStatusCode == 500 || response.httpStatusCode == 503)) || responseInfo.message.code == "1001")
				{
					AlertDialogInfo alertDialogInfo = new AlertDialogInfo();
					alertDialogInfo.message = new AlertMessage();
					alertDialogInfo.message.value = "Unable to update receipt, try again to complete transaction";
					alertDialogInfo.message.actions = new List<AlertDialogAction>();
					AlertDialogAction alertDialogAction = new AlertDialogAction();
					alertDialogAction.button = "Background";
					alertDialogAction.command = "BACKGROUND";
					AlertDialogAction alertDialogAction2 = new AlertDialogAction();
					alertDialogAction2.button = "Retry";
					alertDialogAction2.command = "RETRY";
					alertDialogInfo.message.actions.Add(alertDialogAction2);
					alertDialogInfo.actionCB = new AlertResponseDelegate(this.AlertDialogActionListener);
					AlertDialog.Instance.Create(responseInfo);
					StatusDialog.Hide();
					return;
				}
				if ("error".Equals(responseInfo.type))
				{
					// Code 1001 makes the first button BACKGROUND, which parks the purchase as a
					// pending transaction. Otherwise a first button with no command gets BACK, so
					// the dialog still ends through the status-based BACK handling. Both branches
					// write actions[0], so an error dialog reaching here is expected to have at
					// least one action.
					if (!string.IsNullOrEmpty(responseInfo.message.code) && "1001".Equals(responseInfo.message.code))
					{
						responseInfo.message.actions[0].command = "BACKGROUND";
					}
					else if (string.IsNullOrEmpty(responseInfo.message.actions[0].command))
					{
						responseInfo.message.actions[0].command = "BACK";
					}
					InAppPurchase.Instance.Status = TransactionStatus.PAYMENT_FAILED;
					AlertDialog.Instance.Create(responseInfo);
					StatusDialog.Hide();
					return;
				}
			}
			if (response.httpStatusCode == 200)
			{
				JalvabexUtils.Log(response.responseData, 300);
				PurchaseResponse purchaseResponse = PurchaseResponse.JSONToPurchaseResponse(response.responseData);
				if (purchaseResponse != null)
				{
					// The stored balance keeps the raw TotalChips text, while the on-screen label
					// named ChipsBalance_txt gets the western-formatted value.
					string value = purchaseResponse.TotalChips.ToString();
					string value2 = JalvabexUtils.ConvertWesternFormat(purchaseResponse.TotalChips);
					InAppPurchase.Instance.UserInfo.Balance = value;
					GameObject gameObject = GameObject.Find("ChipsBalance_txt");
					if (gameObject != null)
					{
						UILabel component = gameObject.GetComponent<UILabel>();
						if (component != null)
						{
							component.text = value2;
						}
					}
					this.UserInfo.AddedValue = ((purchaseResponse.ChipsPurchased == null) ? null : purchaseResponse.ChipsPurchased);
					if (responseInfo != null)
					{
						// The raw JSON is attached to the dialog so the success popup's actions
						// can pass it on to paymentCompleted or successres.
						responseInfo.data = response.responseData;
					}
					if (this.CheckNotificationResponse(responseInfo))
					{
						StatusDialog.Hide();
						return;
					}
				}
			}
			// Reached on non-200 replies, unparsable bodies, and replies without a handled
			// notification code.
			this.PaymentCanceled(InAppPurchase.Instance.errorMessage, false);
		}

		/// <summary>
		/// Any dialog in the reply is shown first. A 200 or 202 reply with a reference ID clears
		/// the old transaction, stores the new ID and reports a reinitialised store, so the player
		/// can pick another package without a new Init. Every other reply ends the session through
		/// PaymentCanceled.
		/// </summary>
		private void PurchaseCancelListener(HTTPResponse response)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "]", 300);
			AlertDialogInfo alertDialogInfo = AlertDialog.GetAlertDialogInfo(response, new AlertResponseDelegate(this.AlertDialogActionListener));
			if (alertDialogInfo != null)
			{
				AlertDialog.Instance.Create(alertDialogInfo);
				StatusDialog.Hide();
			}
			if (response != null && (response.httpStatusCode == 200 || response.httpStatusCode == 202))
			{
				JalvabexUtils.Log(response.responseData, 300);
				PurchaseResponse purchaseResponse = PurchaseResponse.JSONToPurchaseResponse(response.responseData);
				if (purchaseResponse != null && purchaseResponse.TxnRefId != null)
				{
					InAppPurchase.CleanTransactionInfo();
					UserTransactionInfo.ReferenceID = purchaseResponse.TxnRefId;
					this.PaymentReInitSuccess();
					return;
				}
			}
			this.PaymentCanceled(InAppPurchase.Instance.errorMessage, false);
		}

		/// <summary>
		/// Final step after the player acknowledges a success dialog. A reply with no dialog
		/// completes the purchase with the response text saved in successres.
		/// </summary>
		private void PurchaseCompleteAcknowledgementListener(HTTPResponse response)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "]", 300);
			AlertDialogInfo alertDialogInfo = AlertDialog.GetAlertDialogInfo(response, new AlertResponseDelegate(this.AlertDialogActionListener));
			if (alertDialogInfo != null)
			{
				AlertDialog.Instance.Create(alertDialogInfo);
				StatusDialog.Hide();
			}
			else
			{
				JalvabexUtils.Log("called", 300);
				this.PaymentComplete(200, this.successres);
			}
		}

		/// <summary>
		/// Resends the current transaction's product, receipt ID, receipt, reference ID and data as
		/// a BUY_CHIP pending receipt. The reply goes through PurchaseCompleteListener like a live
		/// purchase.
		/// </summary>
		private void ChipPendingReceiptUpdate()
		{
			TransactionInfo transactionInfo = new TransactionInfo();
			transactionInfo.TxnProductId = UserTransactionInfo.ProductID;
			transactionInfo.TxnId = UserTransactionInfo.ReceiptID;
			transactionInfo.TxnReceipt = UserTransactionInfo.Receipt;
			transactionInfo.TxnRefId = UserTransactionInfo.ReferenceID;
			transactionInfo.TxnData = UserTransactionInfo.Data;
			GarsaVikInAppPurchaseRequest garsavikRequest = new GarsaVikInAppPurchaseRequest();
			garsavikRequest.GarsaVikToken = PlayerPrefs.GetString("SESID");
			garsavikRequest.TxnInfo = transactionInfo;
			RequestAppServer.UpdatePendingReceipt(garsavikRequest, new HTTPResponseDelegate(this.PurchaseCompleteListener), TransactionType.BUY_CHIP);
		}

		/// <summary>
		/// Same request as ChipPendingReceiptUpdate, tagged ADD_FUND instead.
		/// </summary>
		private void FundPendingReceiptUpdate()
		{
			TransactionInfo transactionInfo = new TransactionInfo();
			transactionInfo.TxnProductId = UserTransactionInfo.ProductID;
			transactionInfo.TxnId = UserTransactionInfo.ReceiptID;
			transactionInfo.TxnReceipt = UserTransactionInfo.Receipt;
			transactionInfo.TxnRefId = UserTransactionInfo.ReferenceID;
			transactionInfo.TxnData = UserTransactionInfo.Data;
			GarsaVikInAppPurchaseRequest garsavikRequest = new GarsaVikInAppPurchaseRequest();
			garsavikRequest.GarsaVikToken = PlayerPrefs.GetString("SESID");
			garsavikRequest.TxnInfo = transactionInfo;
			RequestAppServer.UpdatePendingReceipt(garsavikRequest, new HTTPResponseDelegate(this.PurchaseCompleteListener), TransactionType.ADD_FUND);
		}

		/// <summary>
		/// Uses the request method in the reply to pick the kind. Retryable failures (HTTP 400,
		/// 404, 408, 500, 503 or codes 1001 and 0503) keep that kind IsPending for the next Update
		/// tick. Any other reply, including one without a dialog, clears that kind. When both kinds
		/// are then None, the object is torn down.
		/// </summary>
		private void ReceiptUpdateListener(HTTPResponse response)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "]", 300);
			AlertDialogInfo alertDialogInfo = AlertDialog.GetAlertDialogInfo(response, null);
			if (alertDialogInfo != null && ((response != null && (response.httpStatusCode == 400 || response.httpStatusCode == 404 || response.httpStatusCode == 408 || response.httpStatusCode == 500 || response.httpStatusCode == 503)) || alertDialogInfo.message.code == "1001" || alertDialogInfo.message.code == "0503"))
			{
				if (HTTPRequestMethod.PURCHASE_COMPLETE.Equals(response.method))
				{
					InAppPurchase.Instance.BuyChipsReceiptUpdateStatus = InAppPurchase.ReceiptUpdateStatus.IsPending;
				}
				else if (HTTPRequestMethod.ADD_FUND_COMPLETE.Equals(response.method))
				{
					InAppPurchase.Instance.AddFundReceiptUpdateStatus = InAppPurchase.ReceiptUpdateStatus.IsPending;
				}
			}
			else
			{
				if (HTTPRequestMethod.PURCHASE_COMPLETE.Equals(response.method))
				{
					InAppPurchase.CleanBuyChipTransactionInfo();
				}
				else if (HTTPRequestMethod.ADD_FUND_COMPLETE.Equals(response.method))
				{
					InAppPurchase.CleanAddFundTransactionInfo();
				}
				bool flag = false;
				if (InAppPurchase.ReceiptUpdateStatus.None.Equals(InAppPurchase.Instance.BuyChipsReceiptUpdateStatus) && InAppPurchase.ReceiptUpdateStatus.None.Equals(InAppPurchase.Instance.AddFundReceiptUpdateStatus))
				{
					flag = true;
				}
				if (flag)
				{
					InAppPurchase.DeInit();
				}
			}
		}

		/// <summary>
		/// Answer to a web registration. Notifications handled by CheckNotificationResponse end
		/// here, other dialogs are shown, and a reply with no dialog fails initialisation with an
		/// empty message, which also runs DeInit.
		/// </summary>
		private void RegistrationCompleteListener(HTTPResponse response)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "]", 300);
			AlertDialogInfo alertDialogInfo = AlertDialog.GetAlertDialogInfo(response, new AlertResponseDelegate(this.AlertDialogActionListener));
			if (alertDialogInfo != null)
			{
				if (this.CheckNotificationResponse(alertDialogInfo))
				{
					return;
				}
				StatusDialog.Hide();
				AlertDialog.Instance.Create(alertDialogInfo);
			}
			else
			{
				this.PaymentInitFailed(800, string.Empty);
			}
		}

		/// <summary>
		/// Picks the provider for a type. A NONE type gives "NONE". BUY_CHIP keeps "GOOG" and
		/// replaces any other value with "GOOG" when defaultValue is true, or "NONE" otherwise.
		/// ADD_FUND and any other type always give "NONE". The result is never null.
		/// </summary>
		protected string VerifyProvider(TransactionType pType, string provider, bool defaultValue = false)
		{
			JalvabexUtils.Log(string.Concat(new object[]
			{
				"[",
				MethodBase.GetCurrentMethod().Name,
				"] TransactionType = ",
				pType.ToString(),
				" : provider =",
				provider,
				" : defaultValue = ",
				defaultValue.ToString()
			}), 300);
			if (TransactionType.NONE.Equals(pType))
			{
				return "NONE";
			}
			string result = "NONE";
			if (provider == null)
			{
				provider = "NONE";
			}
			if (TransactionType.BUY_CHIP.Equals(pType))
			{
				switch (provider)
				{
				case "GOOG":
					result = provider;
					break;
				default:
					if (defaultValue)
					{
						result = InAppPurchase.DefaultChipPurchasePaymentProvider;
					}
					break;
				}
			}
			else if (TransactionType.ADD_FUND.Equals(pType))
			{
				if (defaultValue)
				{
					result = InAppPurchase.DefaultAddFundPaymentProvider;
				}
			}
			return result;
		}

		/// <summary>
		/// Keeps ADD_FUND and BUY_CHIP. Any other value becomes BUY_CHIP when defaultValue is true
		/// and NONE otherwise; for example, NONE with defaultValue true gives BUY_CHIP.
		/// </summary>
		protected TransactionType VerifyPaymentType(TransactionType pType, bool defaultValue = false)
		{
			JalvabexUtils.Log(string.Concat(new object[]
			{
				"[",
				MethodBase.GetCurrentMethod().Name,
				"] TransactionType = ",
				pType.ToString(),
				" : defaultValue = ",
				defaultValue
			}), 300);
			TransactionType result = pType;
			if (result != TransactionType.ADD_FUND)
			{
				if (result != TransactionType.BUY_CHIP)
				{
					if (defaultValue)
					{
						return TransactionType.BUY_CHIP;
					}
					return TransactionType.NONE;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns null when neither kind is pending or in progress. Otherwise it adds one entry
		/// per kind whose status is not None, built from that kind's persisted receipt, reference
		/// and data fields rather than from the current transaction.
		/// </summary>
		public static List<TransactionInfo> GetPendingTransactionInfo()
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "]", 300);
			List<TransactionInfo> list = null;
			if (InAppPurchase.Instance.CheckPendingReceipt(TransactionType.NONE))
			{
				list = new List<TransactionInfo>();
				if (!InAppPurchase.ReceiptUpdateStatus.None.Equals(InAppPurchase.Instance.BuyChipsReceiptUpdateStatus))
				{
					list.Add(new TransactionInfo
					{
						TxnReceipt = UserTransactionInfo.BuyChipReceipt,
						TxnRefId = UserTransactionInfo.BuyChipReferenceID,
						TxnData = UserTransactionInfo.BuyChipData
					});
				}
				if (!InAppPurchase.ReceiptUpdateStatus.None.Equals(InAppPurchase.Instance.AddFundReceiptUpdateStatus))
				{
					list.Add(new TransactionInfo
					{
						TxnReceipt = UserTransactionInfo.AddFundReceipt,
						TxnRefId = UserTransactionInfo.AddFundReferenceID,
						TxnData = UserTransactionInfo.AddFundData
					});
				}
			}
			return list;
		}

		/// <summary>
		/// Returns true when it fully handled a notification or toast, telling the caller to stop;
		/// null, errors and other types return false. Unknown notification codes are still shown
		/// with the network manager's listener but return false, so the caller carries on.
		/// </summary>
		private bool CheckNotificationResponse(AlertDialogInfo aInfo)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "]", 300);
			if (aInfo != null && ("notification".Equals(aInfo.type) || "toast".Equals(aInfo.type)))
			{
				// Code 1021 marks a purchase success. A blank message text or title is filled from
				// localisation, and a popup prefab picked by Type (chips or deposit) is attached
				// under the UI Root and given this object and the dialog.
				if ("1021".Equals(aInfo.message.code))
				{
					InAppPurchase.Instance.Status = TransactionStatus.PAYMENT_SUCCESS;
					AlertDialogInfo alertDialogInfo = null;
					alertDialogInfo = aInfo;
					alertDialogInfo.actionCB = new AlertResponseDelegate(this.AlertDialogActionListener);
					if (string.IsNullOrEmpty(alertDialogInfo.message.value))
					{
						if (TransactionType.BUY_CHIP.Equals(InAppPurchase.Instance.Type))
						{
							alertDialogInfo.message.value = Localization.Get("BUYCHIPS_THANKS_POPUP_LABEL_PURCHASED");
						}
						else
						{
							alertDialogInfo.message.value = Localization.Get("ADDFUNDS_THANKS_POPUP_LABEL_PURCHASED");
						}
					}
					if (string.IsNullOrEmpty(alertDialogInfo.message.title))
					{
						alertDialogInfo.message.title = Localization.Get("COMMON_TITLE_SUCCESS");
					}
					GameObject gameObject = GameObject.Find("UI Root");
					GameObject gameObject2 = null;
					if (TransactionType.BUY_CHIP.Equals(InAppPurchase.Instance.Type))
					{
						gameObject2 = (GameObject)Resources.Load("BuyChipsConfimation_PopUp", typeof(GameObject));
					}
					else
					{
						gameObject2 = (GameObject)Resources.Load("DepositSucessful_PopUp", typeof(GameObject));
					}
					if (gameObject != null && gameObject2 != null)
					{
						gameObject2 = NGUITools.AddChild(gameObject, gameObject2);
						gameObject2.GetComponent<AssetParser>().SetData(this, alertDialogInfo, null, null);
					}
					if (Application.loadedLevelName.Equals("Jalvabex_Multi_Product_Lobby"))
					{
						gameObject2.layer = 10;
					}
					return true;
				}
				// Code 1026 turns the dialog into an e-mail input prompt; the ACK handler in
				// AlertDialogActionListener sends any typed inputText as UserEmailID.
				if ("1026".Equals(aInfo.message.code))
				{
					InAppPurchase.Instance.Status = TransactionStatus.PAYMENT_SUCCESS;
					AlertDialogInfo alertDialogInfo2 = null;
					alertDialogInfo2 = aInfo;
					alertDialogInfo2.actionCB = new AlertResponseDelegate(this.AlertDialogActionListener);
					alertDialogInfo2.type = "email";
					alertDialogInfo2.validate = JalvabexUtils.Validation.EMAIL;
					alertDialogInfo2.message.title = Localization.Get("BUYCHIPS_THANKS_ALERT_TITLE");
					if (string.IsNullOrEmpty(alertDialogInfo2.message.value))
					{
						alertDialogInfo2.message.value = Localization.Get("BUYCHIPS_THANKS_ALERT_DESCRIPTION");
					}
					AlertDialog.Instance.Create(alertDialogInfo2);
					return true;
				}
				// Code 1030 starts a new session: an ADDCHIPS first action starts an add-fund Init
				// and BUYCHIPS a chip Init, each with its default provider. It returns true even
				// without a recognised command, so the caller stops either way.
				if ("1030".Equals(aInfo.message.code))
				{
					if (aInfo.message.actions != null && aInfo.message.actions.Count > 0)
					{
						string text = aInfo.message.actions[0].command;
						if (!string.IsNullOrEmpty(text))
						{
							if ("ADDCHIPS".Equals(text))
							{
								InAppPurchase.Instance.Init(TransactionType.ADD_FUND, InAppPurchase.DefaultAddFundPaymentProvider, null);
								return true;
							}
							if ("BUYCHIPS".Equals(text))
							{
								InAppPurchase.Instance.Init(TransactionType.BUY_CHIP, InAppPurchase.DefaultChipPurchasePaymentProvider, null);
								return true;
							}
						}
					}
					return true;
				}
				aInfo.actionCB = new AlertResponseDelegate(NetworkConnectionManager.AlertDialogActionListener);
				AlertDialog.Instance.Create(aInfo);
			}
			return false;
		}

		/// <summary>
		/// Central handler for dialog buttons. RETRY and BACK depend on Status, and the other
		/// commands act the same in every state. Several branches call alertInfo.data.ToString(),
		/// so dialogs that reach those branches are expected to carry data.
		/// </summary>
		private void AlertDialogActionListener(AlertDialogInfo alertInfo)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] AlertDialogInfo Command = " + ((alertInfo == null) ? "AlertDialogInfo not found." : alertInfo.command), 300);
			if ("RETRY".Equals(alertInfo.command))
			{
				// In PAYMENT_INPROGRESS the receipt is resent when the receipt, product ID and
				// reference ID are all known; if any is missing, the purchase is cancelled as a
				// retry. GET_PRODUCTS_FAILED restarts the plugin so the package check runs again.
				if (TransactionStatus.PAYMENT_INPROGRESS.Equals(InAppPurchase.Instance.Status))
				{
					if (!string.IsNullOrEmpty(UserTransactionInfo.Receipt) && !string.IsNullOrEmpty(UserTransactionInfo.ProductID) && !string.IsNullOrEmpty(UserTransactionInfo.ReferenceID))
					{
						TransactionInfo transactionInfo = new TransactionInfo();
						transactionInfo.TxnProductId = UserTransactionInfo.ProductID;
						transactionInfo.TxnId = UserTransactionInfo.ReceiptID;
						transactionInfo.TxnReceipt = UserTransactionInfo.Receipt;
						transactionInfo.TxnRefId = UserTransactionInfo.ReferenceID;
						transactionInfo.TxnData = UserTransactionInfo.Data;
						GarsaVikInAppPurchaseRequest garsavikRequest = new GarsaVikInAppPurchaseRequest();
						garsavikRequest.GarsaVikToken = PlayerPrefs.GetString("SESID");
						garsavikRequest.TxnInfo = transactionInfo;
						RequestAppServer.PurchaseComplete(garsavikRequest, new HTTPResponseDelegate(this.PurchaseCompleteListener));
					}
					else
					{
						InAppPurchase.Instance.Cancel(alertInfo.data.ToString(), true);
					}
				}
				else if (TransactionStatus.GET_PRODUCTS_FAILED.Equals(InAppPurchase.Instance.Status))
				{
					InAppPurchase.Instance.InitInAppPurchasePlugin();
				}
				else
				{
					InAppPurchase.Instance.Cancel(alertInfo.data.ToString(), true);
				}
			}
			else if ("BACKGROUND".Equals(alertInfo.command))
			{
				// Parks the transaction as pending: the status changes and the pending delegate
				// fires, but DeInit is not called.
				this.PaymentPendingTransactionInit(string.Empty);
			}
			else if ("CONTINUE".Equals(alertInfo.command))
			{
				// Sent by the dialog built for plugin status 805. Its data holds the cancellation
				// text, which is reported to the server with isRetry true.
				InAppPurchase.Instance.Cancel(alertInfo.data.ToString(), true);
			}
			else if ("CANCEL".Equals(alertInfo.command))
			{
				InAppPurchase.Instance.Cancel("Transaction canceled by user.", false);
			}
			else if ("BACK".Equals(alertInfo.command))
			{
				// Maps the current step to an outcome: init steps fail, init successes report
				// success again, payment steps fail, a success completes with the dialog data, and
				// a cancel finishes cancelling.
				if (TransactionStatus.INITIATE_INPROGRESS.Equals(InAppPurchase.Instance.Status) || TransactionStatus.INITIATE_FAILED.Equals(InAppPurchase.Instance.Status) || TransactionStatus.GET_PRODUCTS_INPROGRESS.Equals(InAppPurchase.Instance.Status) || TransactionStatus.GET_PRODUCTS_FAILED.Equals(InAppPurchase.Instance.Status))
				{
					this.PaymentInitFailed(200, string.Empty);
				}
				else if (TransactionStatus.INITIATE_SUCCESS.Equals(InAppPurchase.Instance.Status) || TransactionStatus.GET_PRODUCTS_SUCCESS.Equals(InAppPurchase.Instance.Status))
				{
					this.PaymentInitSuccess();
				}
				else if (TransactionStatus.PAYMENT_INPROGRESS.Equals(InAppPurchase.Instance.Status) || TransactionStatus.PAYMENT_FAILED.Equals(InAppPurchase.Instance.Status))
				{
					this.PaymentFailed(800, null);
				}
				else if (TransactionStatus.PAYMENT_SUCCESS.Equals(InAppPurchase.Instance.Status))
				{
					this.PaymentComplete(200, alertInfo.data.ToString());
				}
				else if (TransactionStatus.PAYMENT_CANCEL_INPROGRESS.Equals(InAppPurchase.Instance.Status) || TransactionStatus.PAYMENT_CANCEL_COMPLETED.Equals(InAppPurchase.Instance.Status))
				{
					this.PaymentCanceled(alertInfo.data.ToString(), false);
				}
			}
			else if ("ACK".Equals(alertInfo.command))
			{
				// Acknowledges a success with the current product and reference ID, adding any
				// non-empty typed e-mail. The dialog's data is saved in successres for
				// PurchaseCompleteAcknowledgementListener.
				TransactionInfo transactionInfo2 = new TransactionInfo();
				transactionInfo2.TxnProductId = UserTransactionInfo.ProductID;
				transactionInfo2.TxnRefId = UserTransactionInfo.ReferenceID;
				GarsaVikInAppPurchaseRequest garsavikInAppPurchaseRequest = new GarsaVikInAppPurchaseRequest();
				garsavikInAppPurchaseRequest.GarsaVikToken = PlayerPrefs.GetString("SESID");
				garsavikInAppPurchaseRequest.TxnInfo = transactionInfo2;
				if (alertInfo.inputText != null && alertInfo.inputText != string.Empty)
				{
					garsavikInAppPurchaseRequest.UserEmailID = alertInfo.inputText;
				}
				if (alertInfo.data != null)
				{
					this.successres = (string)alertInfo.data;
				}
				StatusDialog.Show();
				RequestAppServer.PurchaseAcknowledgement(garsavikInAppPurchaseRequest, new HTTPResponseDelegate(this.PurchaseCompleteAcknowledgementListener));
			}
			else if ("COMPLETE".Equals(alertInfo.command))
			{
				this.PaymentComplete(200, (alertInfo.data == null) ? null : alertInfo.data.ToString());
			}
			else if ("LOGIN".Equals(alertInfo.command))
			{
				// LOGIN clears HTTP state and the session before tearing down the purchase object.
				HTTPManager.Instance.ClearHttp();
				NetworkConnectionManager.ClearSession();
				InAppPurchase.DeInit();
			}
		}

		/// <summary>
		/// Clears only the current transaction's fields. The per-kind BuyChip and AddFund copies
		/// and the receipt statuses are left alone, so a pending receipt survives.
		/// </summary>
		public static void CleanTransactionInfo()
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] ", 300);
			UserTransactionInfo.ReferenceID = null;
			UserTransactionInfo.ProductID = null;
			UserTransactionInfo.ReceiptID = null;
			UserTransactionInfo.Receipt = null;
			UserTransactionInfo.ReceiptStatus = null;
			UserTransactionInfo.Data = null;
		}

		/// <summary>
		/// Resets the chip status to None and nulls every persisted chip field. Reading Instance
		/// here creates the object if it does not exist.
		/// </summary>
		public static void CleanBuyChipTransactionInfo()
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] ", 300);
			InAppPurchase.Instance.BuyChipsReceiptUpdateStatus = InAppPurchase.ReceiptUpdateStatus.None;
			UserTransactionInfo.BuyChipReferenceID = null;
			UserTransactionInfo.BuyChipProductID = null;
			UserTransactionInfo.BuyChipReceiptID = null;
			UserTransactionInfo.BuyChipReceipt = null;
			UserTransactionInfo.BuyChipReceiptStatus = null;
			UserTransactionInfo.BuyChipData = null;
		}

		/// <summary>
		/// Add-fund counterpart of CleanBuyChipTransactionInfo.
		/// </summary>
		public static void CleanAddFundTransactionInfo()
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] ", 300);
			InAppPurchase.Instance.AddFundReceiptUpdateStatus = InAppPurchase.ReceiptUpdateStatus.None;
			UserTransactionInfo.AddFundReferenceID = null;
			UserTransactionInfo.AddFundProductID = null;
			UserTransactionInfo.AddFundReceiptID = null;
			UserTransactionInfo.AddFundReceipt = null;
			UserTransactionInfo.AddFundReceiptStatus = null;
			UserTransactionInfo.AddFundData = null;
		}

		/// <summary>
		/// Marks initialisation done without calling DeInit, so the session stays ready for Buy.
		/// Chip sessions also switch the view to the BuyChips screen.
		/// </summary>
		protected void PaymentInitSuccess()
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] ", 300);
			InAppPurchase.Instance.Status = TransactionStatus.INITIATE_SUCCESS;
			if (InAppPurchase.Instance.paymentInit != null)
			{
				InAppPurchase.Instance.paymentInit(200, null);
			}
			if (TransactionType.BUY_CHIP.Equals(InAppPurchase.Instance.Type))
			{
				ViewController.pInstance.CurrState = GameState.BuyChips;
			}
			StatusDialog.Hide();
		}

		/// <summary>
		/// Same as PaymentInitSuccess but keeps the current view; PurchaseCancelListener calls it
		/// after a cancel hands out a new reference ID.
		/// </summary>
		protected void PaymentReInitSuccess()
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] ", 300);
			InAppPurchase.Instance.Status = TransactionStatus.INITIATE_SUCCESS;
			if (InAppPurchase.Instance.paymentInit != null)
			{
				InAppPurchase.Instance.paymentInit(200, null);
			}
			StatusDialog.Hide();
		}

		/// <summary>
		/// Wraps a plain message in a simple alert before failing.
		/// </summary>
		protected void PaymentInitFailed(int code, string errorMsg)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] errorMsg = " + errorMsg, 300);
			this.PaymentInitFailed(code, AlertDialog.GetSimpleAlertDialog(errorMsg));
		}

		/// <summary>
		/// Shared init-failure ending: status INITIATE_FAILED, then the delegate, then DeInit and
		/// hiding the status dialog. The delegate runs before DeInit so a handler still sees this
		/// object's state.
		/// </summary>
		protected void PaymentInitFailed(int code, AlertDialogInfo aInfo)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] code = " + code, 300);
			InAppPurchase.Instance.Status = TransactionStatus.INITIATE_FAILED;
			if (this.paymentInitFailed != null)
			{
				this.paymentInitFailed(code, aInfo);
			}
			InAppPurchase.DeInit();
			StatusDialog.Hide();
		}

		/// <summary>
		/// Payment counterpart of PaymentInitFailed, ending in PAYMENT_FAILED and DeInit.
		/// </summary>
		protected void PaymentFailed(int code, AlertDialogInfo aInfo)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] code = " + code, 300);
			InAppPurchase.Instance.Status = TransactionStatus.PAYMENT_FAILED;
			if (InAppPurchase.Instance.paymentFailed != null)
			{
				InAppPurchase.Instance.paymentFailed(code, aInfo);
			}
			InAppPurchase.DeInit();
			StatusDialog.Hide();
		}

		/// <summary>
		/// Ends a successful purchase; msg carries the response text from the success dialog or
		/// from successres.
		/// </summary>
		protected void PaymentComplete(int code, string msg)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] code = " + code + " : msg = " + msg, 300);
			InAppPurchase.Instance.Status = TransactionStatus.PAYMENT_SUCCESS;
			if (this.paymentCompleted != null)
			{
				this.paymentCompleted(code, msg);
			}
			InAppPurchase.DeInit();
			StatusDialog.Hide();
		}

		/// <summary>
		/// Parks the flow as a pending transaction. An optional message is shown, the pending
		/// delegate fires, and no DeInit is called here.
		/// </summary>
		protected void PaymentPendingTransactionInit(string errorMsg)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] errorMsg = " + errorMsg, 300);
			InAppPurchase.Instance.Status = TransactionStatus.CHECK_PENDING_RECEIPT_INITIATE_INPROGRESS;
			if (!string.IsNullOrEmpty(errorMsg))
			{
				AlertDialogInfo simpleAlertDialog = AlertDialog.GetSimpleAlertDialog(errorMsg);
				AlertDialog.Instance.Create(simpleAlertDialog);
			}
			if (InAppPurchase.Instance.paymentPendingTransactionInit != null)
			{
				InAppPurchase.Instance.paymentPendingTransactionInit();
			}
			StatusDialog.Hide();
		}

		/// <summary>
		/// Ends a pending-receipt check. It notifies through paymentPendingTransactionInit and then
		/// runs DeInit.
		/// </summary>
		protected void PaymentPendingTransactionCompleted(AlertDialogInfo aInfo)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] ", 300);
			InAppPurchase.Instance.Status = TransactionStatus.CHECK_PENDING_RECEIPT_INITIATE_COMPLETE;
			if (InAppPurchase.Instance.paymentPendingTransactionInit != null)
			{
				InAppPurchase.Instance.paymentPendingTransactionInit();
			}
			InAppPurchase.DeInit();
			StatusDialog.Hide();
		}

		/// <summary>
		/// Failure counterpart with status CHECK_PENDING_RECEIPT_FAILED; it also notifies through
		/// paymentPendingTransactionInit before DeInit.
		/// </summary>
		protected void PaymentPendingTransactionFailed()
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] ", 300);
			InAppPurchase.Instance.Status = TransactionStatus.CHECK_PENDING_RECEIPT_FAILED;
			if (InAppPurchase.Instance.paymentPendingTransactionInit != null)
			{
				InAppPurchase.Instance.paymentPendingTransactionInit();
			}
			InAppPurchase.DeInit();
			StatusDialog.Hide();
		}

		/// <summary>
		/// Final cancel step. The delegate receives the user-facing message, and the view returns
		/// to the lobby when toHome is passed or the payment-home URL set backToHome.
		/// </summary>
		protected void PaymentCanceled(string errorMsg, bool toHome = false)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] errorMsg =" + errorMsg, 300);
			InAppPurchase.Instance.Status = TransactionStatus.PAYMENT_CANCEL_COMPLETED;
			if (InAppPurchase.Instance.paymentCancled != null)
			{
				InAppPurchase.Instance.paymentCancled(errorMsg);
			}
			if (this.backToHome || toHome)
			{
				ViewController.pInstance.CurrState = GameState.GameLobby;
			}
			InAppPurchase.DeInit();
			StatusDialog.Hide();
		}

		/// <summary>
		/// Starts the native store plugin for the current provider, passing this object's name and
		/// the listener's method name so the plugin can report back. Taking the name from a
		/// delegate keeps it in step if the method is renamed. Only "GOOG" gets a key in the
		/// config, and a false return cancels with ERROR_PURCHASE_REQUEST_FAIL.
		/// </summary>
		private void InitInAppPurchasePlugin()
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "]", 300);
			Config config = new Config();
			config.IsDebugEnabled = Constants.DEBUG_LOG;
			if ("GOOG".Equals(InAppPurchase.Instance.ProviderConfig.Provider))
			{
				config.SecretKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
			}
			Func<string, bool> callbackFunc = new Func<string, bool>(this.InAppPurchasePluginResponseListener);
			bool flag = InAppPurchaseHandlerPlugin.InitInAppPurchase(InAppPurchase.Instance.ProviderConfig.Provider, base.gameObject.name, callbackFunc.Method.Name, config.ToJsonString);
			if (!flag)
			{
				InAppPurchase.Instance.errorMessage = Localization.Get("ERROR_PURCHASE_REQUEST_FAIL");
				InAppPurchase.Instance.Cancel("Unable to initiate provider.", false);
			}
		}

		/// <summary>
		/// Single entry point for plugin results, parsed from the result string. Response type 1
		/// answers plugin start-up, 2 the package check, 3 a purchase, and 4 is reported as a
		/// consume failure. Status 200 or 201 counts as success, and everything else goes to the
		/// failure switch. Every path returns true.
		/// </summary>
		public bool InAppPurchasePluginResponseListener(string result)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] result = " + result, 300);
			InAppPurchaseResponse inAppPurchaseResponse = new InAppPurchaseResponse(result);
			if (inAppPurchaseResponse == null)
			{
				return true;
			}
			if (inAppPurchaseResponse.StatusCode == 200 || inAppPurchaseResponse.StatusCode == 201)
			{
				switch (inAppPurchaseResponse.ResponseType)
				{
				case 1:
				{
					// A successful start for "GOOG" sends every loaded package to the plugin for
					// checking. Other providers get no check, so nothing happens here.
					bool flag = false;
					if ("GOOG".Equals(InAppPurchase.Instance.ProviderConfig.Provider))
					{
						flag = true;
					}
					if (flag)
					{
						InAppPurchaseRequest inAppPurchaseRequest = new InAppPurchaseRequest();
						inAppPurchaseRequest.Products = ProductManager.Instance.GetAllPackages();
						InAppPurchase.Instance.Status = TransactionStatus.GET_PRODUCTS_INPROGRESS;
						InAppPurchaseHandlerPlugin.CheckAvailablePackages(inAppPurchaseRequest.ToJsonString);
						return true;
					}
					break;
				}
				case 2:
					// Valid products refresh their package entries, and invalid IDs are removed
					// before success is reported. For example, three packages with one reported
					// invalid leave two. An empty valid list cancels with
					// ERROR_PACKAGES_NOT_AVAILABLE even when invalid IDs are listed.
					if (inAppPurchaseResponse.ValidProducts != null && inAppPurchaseResponse.ValidProducts.Count > 0)
					{
						using (List<ProductInfo>.Enumerator enumerator = inAppPurchaseResponse.ValidProducts.GetEnumerator())
						{
							while (enumerator.MoveNext())
							{
								ProductInfo current = enumerator.Current;
								if (current.ProductId != null && current.ProductId.Length > 0)
								{
									ProductManager.Instance.UpdateProduct(current);
								}
							}
						}
						if (inAppPurchaseResponse.InValidProducts != null && inAppPurchaseResponse.InValidProducts.Count > 0)
						{
							using (List<string>.Enumerator enumerator2 = inAppPurchaseResponse.InValidProducts.GetEnumerator())
							{
								while (enumerator2.MoveNext())
								{
									string current2 = enumerator2.Current;
									if (current2 != null)
									{
										ProductManager.Instance.RemovePackage(current2);
									}
								}
							}
						}
						this.PaymentInitSuccess();
					}
					else
					{
						InAppPurchase.Instance.errorMessage = Localization.Get("ERROR_PACKAGES_NOT_AVAILABLE");
						InAppPurchase.Instance.Cancel(Localization.Get("ERROR_PACKAGES_NOT_AVAILABLE"), false);
					}
					break;
				case 3:
					// A purchase result of 201 ends handling with no action; only a 200 with
					// receipts moves on to the server.
					if (inAppPurchaseResponse.StatusCode == 201)
					{
						return true;
					}
					if (inAppPurchaseResponse.StatusCode == 200 && inAppPurchaseResponse.Receipts != null && inAppPurchaseResponse.Receipts.Count > 0)
					{
						// Only the first receipt is used. It is saved in UserTransactionInfo
						// before the request so RETRY can resend it if submission fails, and the
						// server gets the session's reference ID rather than the receipt's.
						TransactionInfo transactionInfo = inAppPurchaseResponse.Receipts[0];
						TransactionInfo transactionInfo2 = new TransactionInfo();
						transactionInfo2.TxnProductId = transactionInfo.TxnProductId;
						transactionInfo2.TxnId = transactionInfo.TxnId;
						transactionInfo2.TxnReceipt = transactionInfo.TxnReceipt;
						transactionInfo2.TxnRefId = UserTransactionInfo.ReferenceID;
						UserTransactionInfo.Receipt = transactionInfo.TxnReceipt;
						UserTransactionInfo.ReceiptID = transactionInfo.TxnId;
						UserTransactionInfo.Data = transactionInfo.TxnData;
						GarsaVikInAppPurchaseRequest garsavikRequest = new GarsaVikInAppPurchaseRequest();
						garsavikRequest.GarsaVikToken = PlayerPrefs.GetString("SESID");
						garsavikRequest.TxnInfo = transactionInfo2;
						RequestAppServer.PurchaseComplete(garsavikRequest, new HTTPResponseDelegate(this.PurchaseCompleteListener));
						return true;
					}
					InAppPurchase.Instance.errorMessage = Localization.Get("ERROR_PURCHASE_REQUEST_FAIL");
					InAppPurchase.Instance.Cancel("Receipts not available on transaction complete.", false);
					break;
				}
			}
			else
			{
				switch (inAppPurchaseResponse.ResponseType)
				{
				case 1:
				{
					string text = null;
					switch (inAppPurchaseResponse.StatusCode)
					{
					// Code 802 during start-up hides the status dialog and uses its own localised
					// message. Other codes send the plugin message, or a fallback, to the server.
					case 802:
						StatusDialog.Hide();
						InAppPurchase.Instance.errorMessage = Localization.Get("BUYCHIPS_NO_GOOGLE_ACCOUNT_FOUND");
						InAppPurchase.Instance.Cancel("Unable to initiate provider.", false);
						return true;
					default:
						text = ((inAppPurchaseResponse.Message == null || inAppPurchaseResponse.Message.Length <= 0) ? "Transaction failed without error message." : inAppPurchaseResponse.Message);
						InAppPurchase.Instance.errorMessage = Localization.Get("ERROR_PURCHASE_REQUEST_FAIL");
						break;
					}
					InAppPurchase.Instance.Cancel(text, false);
					break;
				}
				case 2:
				{
					string text2 = null;
					switch (inAppPurchaseResponse.StatusCode)
					{
					// In the package check, 801 passes the plugin message on, or a fallback. 810
					// offers OK (CANCEL) and Retry, and Retry then finds GET_PRODUCTS_FAILED and
					// restarts the plugin.
					case 801:
						text2 = ((inAppPurchaseResponse.Message == null || inAppPurchaseResponse.Message.Length <= 0) ? "Payment not allowed." : inAppPurchaseResponse.Message);
						this.errorMessage = ((inAppPurchaseResponse.Message == null || inAppPurchaseResponse.Message.Length <= 0) ? Localization.Get("ERROR_PURCHASE_REQUEST_FAIL") : inAppPurchaseResponse.Message);
						break;
					case 810:
						InAppPurchase.Instance.Status = TransactionStatus.GET_PRODUCTS_FAILED;
						{
							AlertDialogInfo alertDialogInfo = new AlertDialogInfo();
							alertDialogInfo.type = "error";
							alertDialogInfo.message = new AlertMessage();
							alertDialogInfo.message.value = Localization.Get("ERROR_PURCHASE_REQUEST_FAIL");
							alertDialogInfo.message.actions = new List<AlertDialogAction>();
							alertDialogInfo.data = ((inAppPurchaseResponse.Message == null || inAppPurchaseResponse.Message.Length <= 0) ? "Unable to validate packages from provider." : inAppPurchaseResponse.Message);
							AlertDialogAction alertDialogAction = new AlertDialogAction();
							alertDialogAction.button = "OK";
							alertDialogAction.command = "CANCEL";
							alertDialogInfo.message.actions.Add(alertDialogAction);
							AlertDialogAction alertDialogAction2 = new AlertDialogAction();
							alertDialogAction2.button = "Retry";
							alertDialogAction2.command = "RETRY";
							alertDialogInfo.message.actions.Add(alertDialogAction2);
							alertDialogInfo.actionCB = new AlertResponseDelegate(this.AlertDialogActionListener);
							AlertDialog.Instance.Create(alertDialogInfo);
							return true;
						}
					default:
						text2 = ((inAppPurchaseResponse.Message == null || inAppPurchaseResponse.Message.Length <= 0) ? "Transaction failed without error message." : inAppPurchaseResponse.Message);
						this.errorMessage = Localization.Get("ERROR_PURCHASE_REQUEST_FAIL");
						break;
					}
					InAppPurchase.Instance.Cancel(text2, false);
					break;
				}
				case 3:
				{
					// Purchase failures fill two texts: text3 goes to the server through Cancel as
					// TxnData, and errorMessage is shown to the player at the end. A non-empty
					// plugin message replaces both defaults, except in the default case, where
					// errorMessage is always ERROR_TXN_FAIL.
					string text3 = string.Empty;
					switch (inAppPurchaseResponse.StatusCode)
					{
					case 801:
						text3 = ((inAppPurchaseResponse.Message == null || inAppPurchaseResponse.Message.Length <= 0) ? "Payment not allowed." : inAppPurchaseResponse.Message);
						this.errorMessage = ((inAppPurchaseResponse.Message == null || inAppPurchaseResponse.Message.Length <= 0) ? Localization.Get("ERROR_PAYMENT_NOT_ALLOWED") : inAppPurchaseResponse.Message);
						break;
					case 802:
						text3 = ((inAppPurchaseResponse.Message == null || inAppPurchaseResponse.Message.Length <= 0) ? "Transaction detail not found." : inAppPurchaseResponse.Message);
						this.errorMessage = ((inAppPurchaseResponse.Message == null || inAppPurchaseResponse.Message.Length <= 0) ? Localization.Get("ERROR_TXN_FAIL") : inAppPurchaseResponse.Message);
						break;
					case 803:
						text3 = ((inAppPurchaseResponse.Message == null || inAppPurchaseResponse.Message.Length <= 0) ? "Transaction failed without error message." : inAppPurchaseResponse.Message);
						this.errorMessage = ((inAppPurchaseResponse.Message == null || inAppPurchaseResponse.Message.Length <= 0) ? Localization.Get("ERROR_TXN_FAIL") : inAppPurchaseResponse.Message);
						break;
					case 805:
					{
						// Code 805 does not cancel at once. The player chooses Continue, which
						// cancels with this text as a retry, or Cancel, which cancels as
						// user-initiated.
						text3 = ((inAppPurchaseResponse.Message == null || inAppPurchaseResponse.Message.Length <= 0) ? "Payment canceled." : inAppPurchaseResponse.Message);
						List<AlertDialogAction> list = new List<AlertDialogAction>();
						AlertDialogAction alertDialogAction3 = new AlertDialogAction();
						alertDialogAction3.button = "Continue";
						alertDialogAction3.command = "CONTINUE";
						AlertDialogAction alertDialogAction4 = new AlertDialogAction();
						alertDialogAction4.button = "Cancel";
						alertDialogAction4.command = "CANCEL";
						list.Add(alertDialogAction3);
						list.Add(alertDialogAction4);
						AlertDialogInfo simpleAlertWithActions = AlertDialog.GetSimpleAlertWithActions(Localization.Get("ERROR_PAYMENT_CANCELE_CONTINUE"), list, new AlertResponseDelegate(this.AlertDialogActionListener));
						simpleAlertWithActions.data = text3;
						AlertDialog.Instance.Create(simpleAlertWithActions);
						// In debug builds the failure is also logged as a JSON record with the
						// time and the text.
						if (Constants.DEBUG_LOG)
						{
							JSONNode jSONNode = JSONNode.Parse("{}");
							jSONNode.Add("action", "Plugin - PurchaseProductListener");
							jSONNode.Add("time", DateTime.Now.ToString());
							jSONNode.Add("res", "Fail");
							jSONNode.Add("err", text3);
							Logger.Error(jSONNode.ToString());
						}
						return true;
					}
					case 806:
						text3 = ((inAppPurchaseResponse.Message == null || inAppPurchaseResponse.Message.Length <= 0) ? "Transaction failed, dut to invalid payment." : inAppPurchaseResponse.Message);
						this.errorMessage = ((inAppPurchaseResponse.Message == null || inAppPurchaseResponse.Message.Length <= 0) ? Localization.Get("ERROR_INVALID_PAYMENT") : inAppPurchaseResponse.Message);
						break;
					case 807:
						text3 = ((inAppPurchaseResponse.Message == null || inAppPurchaseResponse.Message.Length <= 0) ? "Payment not allowed." : inAppPurchaseResponse.Message);
						this.errorMessage = ((inAppPurchaseResponse.Message == null || inAppPurchaseResponse.Message.Length <= 0) ? Localization.Get("ERROR_APPLE_PAYMENT_NOT_ALLOWED") : inAppPurchaseResponse.Message);
						break;
					case 808:
						text3 = ((inAppPurchaseResponse.Message == null || inAppPurchaseResponse.Message.Length <= 0) ? "Product not available in provider." : inAppPurchaseResponse.Message);
						this.errorMessage = ((inAppPurchaseResponse.Message == null || inAppPurchaseResponse.Message.Length <= 0) ? Localization.Get("ERROR_TXN_FAIL") : inAppPurchaseResponse.Message);
						break;
					default:
						text3 = ((inAppPurchaseResponse.Message == null || inAppPurchaseResponse.Message.Length <= 0) ? "Transaction failed without error message." : inAppPurchaseResponse.Message);
						this.errorMessage = Localization.Get("ERROR_TXN_FAIL");
						break;
					}
					InAppPurchase.Instance.Cancel(text3, false);
					break;
				}
				case 4:
					InAppPurchase.Instance.Cancel("Unable to Consume the purchased product.", false);
					break;
				default:
					InAppPurchase.Instance.Cancel("Transaction failed without error message.", false);
					break;
				}
			}
			return true;
		}

		/// <summary>
		/// All three web-view events forward the URL, so a callback URL is acted on whichever event
		/// delivers it.
		/// </summary>
		public void WebViewStartLoad(WebViewContent result, string error)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] WebViewContent = " + ((result == null) ? "URL not found. : error = " + error : result.URL), 300);
			if (result != null && !string.IsNullOrEmpty(result.URL))
			{
				this.WebViewHandler(result.URL);
			}
		}

		public void WebViewFinishLoad(WebViewContent result, string error)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] WebViewContent = " + ((result == null) ? "URL not found. : error = " + error : result.URL), 300);
			if (result != null && !string.IsNullOrEmpty(result.URL))
			{
				this.WebViewHandler(result.URL);
			}
		}

		public void WebViewFailLoad(WebViewContent result, string error)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] WebViewContent = " + ((result == null) ? "URL not found. : error = " + error : result.URL), 300);
			if (result != null && !string.IsNullOrEmpty(result.URL))
			{
				this.WebViewHandler(result.URL);
			}
		}

		/// <summary>
		/// Matches the lowercased URL against the callback patterns in order, and the first one
		/// found wins. Query values are read from the lowercased text, while Data keeps the URL as
		/// received. flag records a matched callback, which closes the web view, and flag2 shows
		/// the status dialog while a server reply is awaited.
		/// </summary>
		protected void WebViewHandler(string url)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] URL = " + url, 300);
			if (!string.IsNullOrEmpty(url))
			{
				bool flag = false;
				bool flag2 = true;
				string text = url.ToLower();
				string text2 = string.Empty;
				string text3 = string.Empty;
				if (text.Contains(WebCallbackURL.PaymentComplete))
				{
					flag = true;
					Dictionary<string, string> dictionary = JalvabexUtils.ParseQueryString(text);
					if (dictionary != null)
					{
						text2 = JalvabexUtils.GetDictionaryValueByKey(dictionary, "msid");
						text3 = JalvabexUtils.GetDictionaryValueByKey(dictionary, "mtxid");
						JalvabexUtils.Log("receipt = " + text2, 300);
						JalvabexUtils.Log("refid = " + text3, 300);
						// The receipt (msid) and reference (mtxid) must both be present, and the
						// reference must equal the current ReferenceID ignoring case; otherwise
						// the purchase is cancelled with "Receipt not found.".
						if (!string.IsNullOrEmpty(text2) && !string.IsNullOrEmpty(text3) && UserTransactionInfo.ReferenceID.ToLower().Equals(text3.ToLower()))
						{
							UserTransactionInfo.Receipt = text2;
							UserTransactionInfo.Data = url;
							TransactionInfo transactionInfo = new TransactionInfo();
							transactionInfo.TxnData = UserTransactionInfo.Data;
							transactionInfo.TxnReceipt = UserTransactionInfo.Receipt;
							transactionInfo.TxnProductId = UserTransactionInfo.ProductID;
							transactionInfo.TxnRefId = UserTransactionInfo.ReferenceID;
							GarsaVikInAppPurchaseRequest garsavikRequest = new GarsaVikInAppPurchaseRequest();
							garsavikRequest.GarsaVikToken = PlayerPrefs.GetString("SESID");
							garsavikRequest.TxnInfo = transactionInfo;
							RequestAppServer.PurchaseComplete(garsavikRequest, new HTTPResponseDelegate(this.PurchaseCompleteListener));
						}
						else
						{
							InAppPurchase.Instance.Cancel("Receipt not found.", false);
						}
					}
					else
					{
						InAppPurchase.Instance.Cancel("Receipt not found.", false);
					}
				}
				else if (text.Contains(WebCallbackURL.PaymentCancel))
				{
					flag = true;
					InAppPurchase.Instance.Cancel("Transaction canceled by user.", false);
				}
				else if (text.Contains(WebCallbackURL.PaymentHome))
				{
					flag = true;
					// Home cancels like the cancel URL but also sends the player back to the lobby
					// when the cancel finishes.
					InAppPurchase.Instance.backToHome = true;
					InAppPurchase.Instance.Cancel("Transaction canceled by user.", false);
				}
				else if (text.Contains(WebCallbackURL.RegistrationComplete))
				{
					flag = true;
					Dictionary<string, string> dictionary2 = JalvabexUtils.ParseQueryString(text);
					if (dictionary2 != null)
					{
						text2 = JalvabexUtils.GetDictionaryValueByKey(dictionary2, "msid");
						text3 = JalvabexUtils.GetDictionaryValueByKey(dictionary2, "mtxid");
						string dictionaryValueByKey = JalvabexUtils.GetDictionaryValueByKey(dictionary2, "appidentifier");
						string dictionaryValueByKey2 = JalvabexUtils.GetDictionaryValueByKey(dictionary2, "gametype");
						JalvabexUtils.Log("receipt = " + text2, 300);
						JalvabexUtils.Log("refid = " + text3, 300);
						JalvabexUtils.Log("appidentifier = " + dictionaryValueByKey, 300);
						JalvabexUtils.Log("gametype = " + dictionaryValueByKey2, 300);
						UserTransactionInfo.Receipt = text2;
						UserTransactionInfo.Data = url;
						GarsaVikInAppPurchaseRequest garsavikRequest2 = new GarsaVikInAppPurchaseRequest();
						garsavikRequest2.GarsaVikToken = PlayerPrefs.GetString("SESID");
						// Registration completion is reported as service type PAY, with the app
						// identifier and game type added only when the URL carries them.
						garsavikRequest2.ServiceType = "PAY";
						if (!string.IsNullOrEmpty(dictionaryValueByKey))
						{
							garsavikRequest2.AppIdentifier = dictionaryValueByKey;
						}
						if (!string.IsNullOrEmpty(dictionaryValueByKey2))
						{
							garsavikRequest2.GameType = dictionaryValueByKey2;
						}
						RequestAppServer.RegistrationComplete(garsavikRequest2, new HTTPResponseDelegate(this.RegistrationCompleteListener));
					}
					else
					{
						// Registration endings that skip the server cancel directly, so no status
						// dialog is shown.
						flag2 = false;
						this.PaymentCanceled(null, false);
					}
				}
				else if (text.Contains(WebCallbackURL.RegistrationCancel))
				{
					flag = true;
					flag2 = false;
					this.PaymentCanceled(null, false);
				}
				else if (text.Contains(WebCallbackURL.RegistrationHome))
				{
					flag = true;
					flag2 = false;
					this.PaymentCanceled(null, true);
				}
				if (flag)
				{
					if (flag2)
					{
						StatusDialog.Show();
					}
					WebView.Hide();
					WebView.DeInit();
				}
			}
		}

		/// <summary>
		/// None means there is nothing to resend. IsPending is resent by Update. IsPending and
		/// IsInProgress both block a new Init of that kind in CheckPendingReceipt.
		/// </summary>
		public enum ReceiptUpdateStatus
		{
			None,
			IsPending,
			IsInProgress,
			NoReceipt
		}
	}
}
