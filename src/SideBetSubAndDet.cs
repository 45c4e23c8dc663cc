/*
 * Runs a two-panel side-bet screen: a list of sub-bets for one pick, and a form for creating a new
 * bet on that pick. The pick comes from SFSManager.GameData when a previous scene set it.
 * Otherwise a deep link triggers a server request; its response stores the pick in GameData and
 * reloads the scene. Each list row's button carries its own SBInfo. Create opens the form and
 * keeps that SBInfo in pickToCreate, which the fee math, validation and create request all read.
 * Accept goes through a confirmation popup and, for private bets, a password prompt before its
 * request. Both paths end in a result popup, and going back from the form resets it through
 * DeInit.
 */
using System;
using System.Collections.Generic;
using GarsaVik.HTTPService;
using SimpleJSON;
using UnityEngine;
using GarsaVik.SideBet;
using GarsaVik.Notifications;

public class SideBetSubAndDet : SceneManager
{
	/// <summary>
	/// Fetched in Awake, so any request made before Awake runs would have no manager to post
	/// through.
	/// </summary>
	private HTTPManager httpManager;
	
	/// <summary>
	/// The list panel and the form panel are shown one at a time; OnClickBackListener uses
	/// sideBetsGo.activeSelf to tell which one the user is on.
	/// </summary>
	public GameObject sideBetsGo;
	public GameObject sideBetDetGo;
	
	/// <summary>
	/// Disabled when the form opens, then enabled by OnChangeEntryFee only while the entry fee is
	/// above zero.
	/// </summary>
	public UIButton sbSubmitBtn;
	
	public UILabel sbDescField;
	public UILabel sbPaysField;
	public UIInput sbNameField;
	public UIInput sbCreatePwdField;
	public UIInput sbConfirmPwdField;
	public UILabel sbEntryFeeField;
	public UILabel sbPaysWinField;
	public UILabel sbPaysLoseField;
	/// <summary>
	/// Holds the same text as the entry fee field; the confirmation popup, the submit check and the
	/// create request ("pa") read the amount from here.
	/// </summary>
	public UILabel sbPickAmountField;
	
	/// <summary>
	/// Set by OnClickCreate and cleared by DeInit; while it is null, OnChangeEntryFee does nothing
	/// and a confirmed create is ignored.
	/// </summary>
	private SBInfo pickToCreate;
	/// <summary>
	/// Shown only while the game-mode group has its Item0 toggle selected, the same condition that
	/// enables the password fields.
	/// </summary>
	public GameObject obj;
	
	/// <summary>
	/// A snapshot of the pick plus one row's bet, bound as the click parameter of that row's
	/// button; pw is filled only by the password prompt before an accept.
	/// </summary>
	private class SBInfo
	{
		public int	  sbid;
		public string gid;
		public string desc;
		public SBOdd  odd;
		public Bets   bet;
		public string ot;
		public double iv;
		public List<int>     opc;
		public string pw;
	}
	
	/// <summary>
	/// Hiding the form here makes the screen always open on the list panel.
	/// </summary>
	private void Awake()
	{
		httpManager = HTTPManager.Instance;
		
		if (sideBetDetGo != null)
		{
			sideBetDetGo.SetActive(false);
		}
	}
	
	private void Start()
	{
		if (sideBetsGo != null)
		{
			sideBetsGo.SetActive(true);
			
			// A null GameData passes this cast and falls through to the deep-link branch.
			SideBetPicks sbp = (SideBetPicks)SFSAbstract.SFSManager.GameData;
			
			if (sbp != null && sbp.Odd != null && sbp.Ot != null)
			{
				FillSideBetPicks(sbp);
			} else {
				if (DeepLink.Instance.mApplinkData != null) {
					GetInvitedPick(DeepLink.Instance.mApplinkData.UserGameId);
					DeepLink.Instance.CleanData();// So we will do the next time app launched from blank. 
				}
			}
			
			// Every LongPressHandler under the form, inactive ones included, reports to
			// OnClickEntryFee, which acts only on the add and minus tags.
			LongPressHandler[] longPressHandlers = sideBetDetGo.GetComponentsInChildren<LongPressHandler>(true);
	
			foreach(LongPressHandler lph in longPressHandlers)
			{
				lph.callBackObj = new LongPressHandler.LongPressHandlerDelegate(this.OnClickEntryFee);
			}
		}
	}
		
	/// <summary>
	/// The deep link's user game id arrives here as sbid and is posted with the session token
	/// stored under "SESID"; the status dialog shown here is hidden by GetSideBetsListeners in
	/// every branch.
	/// </summary>
	private void GetInvitedPick(string sbid) {
		StatusDialog.Show();
		JalvabexUtils.Log(sbid);
		
		HTTPRequest request = new HTTPRequest();
		JSONNode jsonNode = JSONNode.Parse("{}");
		jsonNode.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
		jsonNode.Add("sbid", sbid);
		
		request.jsonData = jsonNode.ToString();
		request.requestType = HTTPRequestType.POST;
		request.requestMethod = HTTPRequestMethod.GET_INVITED_SIDE_BETS;
		request.responseCB = new HTTPResponseDelegate(GetSideBetsListeners);
		httpManager.PostRequest(request);
		
	}
	/// <summary>
	/// Only a pick with both Odd and Ot set is stored and the scene reloaded; the reloaded scene's
	/// Start then finds it in GameData and fills the list. Incomplete data leaves the screen as it
	/// is.
	/// </summary>
	private void GetSideBetsListeners(HTTPResponse response)
	{
		switch(response.responseStatus)
		{
		case ResponseStatus.Success :
			String responseStr = response.responseData;
			SideBetPicks sbp = SideBetPicks.JSONTOSideBetPicks(responseStr);
			
			if (sbp != null && sbp.Odd != null && sbp.Ot != null)
			{
				SFSAbstract.SFSManager.GameData = sbp;
				
				Application.LoadLevel("Jalvabex_SideBetMarketSubBet");
			}
			
			StatusDialog.Hide();
		break;
		case ResponseStatus.Fail:
			if(response.alertinfo != null)
			{
				AlertDialog.Instance.Create(response.alertinfo);
			}
			StatusDialog.Hide();
		break;
		case ResponseStatus.ServerError:
			if(response.alertinfo != null)
			{
				AlertDialog.Instance.Create(response.alertinfo);
			}
			StatusDialog.Hide();
		break;
		default :
			StatusDialog.Hide();
		break;
		}
	}
	
	private void AlertActionHandler(AlertDialogInfo aInfo)
	{
		ViewController.pInstance.CurrState = GameState.GameLobby;
	}
	
	/// <summary>
	/// Builds one row per bet under the object tagged SideBetsGrid. The group key "Create" or
	/// "Accept" becomes the row's button label and picks its click handler.
	/// </summary>
	private void FillSideBetPicks(SideBetPicks sbp)
	{
		GameObject grid = GameObject.FindGameObjectWithTag("SideBetsGrid");
		
		if (sbp != null && sbp.Odd != null && sbp.Ot != null && grid != null)
		{
			string pays = null;
			SBOdd sbOdd = sbp.Odd;
			// With Ot "O" the pays text is a fraction, e.g. Pvn 5 and Pvd 2 give "5/2"; any other
			// Ot gives a multiplier, e.g. Pvn 3 gives "3X".
			if (sbp.Ot.Equals("O"))
			{
				pays = Localization.Get("COMMON_LABEL_PAYS") + ": " + sbOdd.Pvn + "/" + sbOdd.Pvd;
			} else {
				pays = Localization.Get("COMMON_LABEL_PAYS") + ": " + sbOdd.Pvn + "X";
			}
			
			GameObject go = GameObject.FindGameObjectWithTag("PropPickDesc");
			if (go != null)
			{
				UILabel ul = go.GetComponent<UILabel>();
					
				if (ul != null)
				{
					ul.text = sbp.Desc;
				}
			}
			go = GameObject.FindGameObjectWithTag("PropPickVal"); 
			if (go != null && pays != null)
			{
				UILabel ul = go.GetComponent<UILabel>();
				
				if (ul != null)
				{
					ul.text = pays;
				}
			}
					
			
			
			
			// A group is added only when its list is non-empty, so an empty list produces no rows
			// and no key.
			Dictionary<string, List<Bets>> dictBetIdCount = new Dictionary<string, List<Bets>>();
			
			if(sbp.CreateBets != null && sbp.CreateBets.Count > 0) {
				dictBetIdCount.Add("Create", sbp.CreateBets);
			}
			
			if(sbp.AcceptBets != null && sbp.AcceptBets.Count > 0) {
				dictBetIdCount.Add("Accept", sbp.AcceptBets);
			}
			
			Dictionary<string, List<Bets>>.KeyCollection fc = dictBetIdCount.Keys;
			
			foreach(string bt in fc)
			{
				List<Bets> l = null;
				if (dictBetIdCount.TryGetValue(bt, out l))
				{
					if(l != null)
					{
						foreach(Bets b in l)
						{
						
							// The row prefab is loaded for each bet, instantiated under the grid
							// by AddChild, and its scale reset to 1.
							GameObject sbSubBetGoPrefab = (GameObject)Resources.Load("SideBetMarket_SubBetItem", typeof(GameObject));
						
							if (sbSubBetGoPrefab != null)
							{
								sbSubBetGoPrefab = NGUITools.AddChild(grid, sbSubBetGoPrefab);
								sbSubBetGoPrefab.transform.localScale = new Vector3(1,1,1);	
							
								Component[] uiLblObjArr = sbSubBetGoPrefab.GetComponentsInChildren<UILabel >(true);
								Component[] uiBtnObjArr = sbSubBetGoPrefab.GetComponentsInChildren<UIButton >(true);
								
								// The avatar URL goes only to LazyLoaders tagged PlyrAvatar; rows
								// without an ImgUrl keep the prefab's image.
								if (b.ImgUrl != null && b.ImgUrl.Length > 0)
								{
									LazyLoader[] ll = sbSubBetGoPrefab.GetComponentsInChildren<LazyLoader>(true);
									foreach(LazyLoader lldr in ll)
									{
										if(lldr.CompareTag("PlyrAvatar"))
										{
											lldr.SetData(this, b.ImgUrl);	
										}
									}
								}
								
								// The countdown handler later receives the row's button, its date
								// and time labels, and the GetCountDownTime message with the bet's
								// date.
								SideBetsCountDownTimerHandler sbCDtObj = sbSubBetGoPrefab.GetComponent<SideBetsCountDownTimerHandler>();
								
								//Click Handler
								
								SBInfo sbi = new SBInfo();
						
								sbi.bet = b;
								sbi.desc = sbp.Desc;
								sbi.gid  = sbp.Gid;
								sbi.sbid =sbp.Sbid;
								sbi.odd = sbOdd;
								sbi.ot = sbp.Ot;
								sbi.opc = sbp.Opc;
								sbi.iv = sbp.Iv;
								if (uiBtnObjArr != null && uiBtnObjArr.Length > 0) 
								{
									foreach(Component uiBtnObj in uiBtnObjArr)
									{
										if (uiBtnObj.CompareTag("UIControls"))
										{
											UIButton ub = uiBtnObj as UIButton;
											
											EventDelegate ed = null;
											
											if(bt.Equals("Accept"))
											{	
												ed = new EventDelegate(this, "OnClickAccept");
											}
											else
											{
												ed = new EventDelegate(this, "OnClickCreate");	
											}
											
											// NGUI's EventDelegate binds by method name, so
											// OnClickAccept and OnClickCreate must keep their
											// names and single SBInfo parameter for this value to
											// reach them.
											ed.parameters[0].value = sbi;
											EventDelegate.Set(ub.onClick, ed);
											sbCDtObj.button = ub;
										}
									}
								}
							
							
								if (uiLblObjArr != null && uiLblObjArr.Length > 0) 
								{
									foreach(Component uiLblObj in uiLblObjArr)
									{
										UILabel text = uiLblObj as UILabel;
										if (uiLblObj.CompareTag("UserGameName")) 
										{
											// The title is Bn when non-empty, else "Ht VS At",
											// then upper-cased: Ht "lions" and At "bears" give
											// "LIONS VS BEARS". The continue skips the remaining
											// tag checks; without either value the label falls
											// through to them.
											if ((b.Bn != null && b.Bn.Length >0) || (b.Ht != null && b.At != null && b.Ht.Length > 0 && b.At.Length > 0) ) 
											{
												if(b.Bn != null && b.Bn.Length >0)
												{
													text.text = b.Bn;
												}
												else
												{
													text.text = b.Ht + " VS " + b.At;
												}
												text.text = text.text.ToUpper();
												continue;	
											}
										}
										else if (uiLblObj.CompareTag("UserName")  && b.Disname != null && b.Disname.Length > 0) 
										{
											text.text = JalvabexUtils.WrapText(b.Disname);
										}
										if (uiLblObj.CompareTag("SBCostOfBetTxt"))
										{
											// Amounts of zero or less are shown as "?".
											text.text = b.Pa > 0.0 ? JalvabexUtils.ConvertLargeNumberToMetrics(b.Pa) : "?";
										} 
										else if (uiLblObj.CompareTag("SBPaysTxt"))
										{
											text.text = b.Pw > 0 ? JalvabexUtils.ConvertLargeNumberToMetrics(b.Pw) : "?";
										}
										else if (uiLblObj.CompareTag("ButtonText"))
										{
											text.text = bt;
										}
										else if (uiLblObj.CompareTag("SBPickDateTxt") && sbCDtObj != null)
										{
											// Date and time labels are handed to the countdown
											// handler rather than filled here.
											sbCDtObj.dateLabel = text;
											continue;
										}
										else if (uiLblObj.CompareTag("SBPickTimeTxt") && sbCDtObj != null)
										{
											sbCDtObj.timeLabel = text;
											continue;
										}
									}
								}
								if (b.Date != null) {
									sbSubBetGoPrefab.SendMessage("GetCountDownTime", b.Date);
								}
							}
						}
					}
				}	
			}
			// Repositioning once after all rows are added lays out the whole grid.
			grid.GetComponent<UIGrid>().Reposition();
		}
	}

	/// <summary>
	/// Keeps the row's SBInfo as the pick being created, swaps to the form with submit disabled,
	/// and fills the description, pays text and opponent choices.
	/// </summary>
	private void OnClickCreate(SBInfo sbInfo)
	{
		pickToCreate = sbInfo;
		JalvabexUtils.Log(sbInfo.sbid + "");
		
		//Hide Side Bet Picks and show sub and det
		if (sideBetDetGo != null)
		{
			if (sbSubmitBtn != null)
			{
				sbSubmitBtn.isEnabled = false;
			}
			
			sideBetsGo.SetActive(false);
			sideBetDetGo.SetActive(true);
		}
		
		if (sbInfo.odd != null)
		{
			if (sbDescField != null && sbInfo.desc != null)
			{
				sbDescField.text = sbInfo.desc;	
			}
			
			if (sbPaysField != null)
			{
				sbPaysField.text = "PAYS: ";

				// Ot "O" shows Pvn/Pvd, "M" shows PvnX, and any other type shows "2X", which
				// matches the fixed multiplier of 2 that OnChangeEntryFee uses for "E".
				if (sbInfo.ot.Equals("O"))
				{
					sbPaysField.text += sbInfo.odd.Pvn + "/" + sbInfo.odd.Pvd;
				}
				else if (sbInfo.ot.Equals("M"))
				{
					sbPaysField.text += sbInfo.odd.Pvn + "X";
				}
				else
				{
					sbPaysField.text += "2X";
				}
			}
		}
		
		// Needs exactly five opc entries. A toggle tagged "Item3" parses to 3 and gets opc[3] as
		// both its name and label, with -1 shown as unlimited. OnChangeEntryFee and CreateSideBet
		// later parse that name as the opponent count, so numbered tags must stay within Item0 to
		// Item4.
		if (sbInfo.opc != null && sbInfo.opc.Count == 5)
		{
			GameObject sbpParent = GameObject.FindWithTag("SBOpponents");
			if (sbpParent != null)
			{
				Component[] compList = sbpParent.GetComponentsInChildren<UIToggle>(true);
				
				foreach(Component comp in compList)
				{
					UIToggle  ut = comp as UIToggle;
					
					string tag = comp.tag;
					if (tag != null)
					{
						tag = tag.Replace("Item", string.Empty);
						int val = 0;
						
						if (Int32.TryParse(tag, out val))
						{	
							Component[] uiLblObjArr = ut.GetComponentsInChildren<UILabel>(true);
							
							if (uiLblObjArr != null)
							{
								foreach(Component uiLblObj in uiLblObjArr)
								{
									if (uiLblObj.CompareTag("ButtonText")) 
									{
										UILabel text = uiLblObj as UILabel;
										int sbOppVal = sbInfo.opc[val];
										comp.name = sbOppVal + "";
										text.text = sbOppVal == -1? Localization.Get("COMMON_LABEL_UNLIMITED"):sbOppVal + "";
									}
								}
							}
						}
						
						// A tag that doesn't parse leaves val at 0, so such a toggle is switched
						// on along with Item0.
						if (val == 0)
						{
							ut.value = true;
						}
						else
						{
							ut.value = false;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Rows without a positive sbid or without a bet are ignored; the rest go to the confirmation
	/// popup as "accept".
	/// </summary>
	private void OnClickAccept(SBInfo sbInfo)
	{
		JalvabexUtils.Log(sbInfo.sbid + "");
		
		if (sbInfo == null || sbInfo.sbid <= 0 || sbInfo.bet == null)
		{
			return;
		}
		
		ShowBetCreateOrAcceptConfirmationPopup("accept", sbInfo);
	}
	
	/// <summary>
	/// Callback of the password prompt. Any non-null input, even empty, is stored in pw and sent
	/// with the accept request.
	/// </summary>
	private void GamePasswordListener(AlertDialogInfo alertInfo)
	{
		if (alertInfo != null && alertInfo.inputText != null && alertInfo.data != null)
		{
			SBInfo sbInfo = alertInfo.data as SBInfo;
			if (sbInfo != null)
			{
				sbInfo.pw = alertInfo.inputText;
				AcceptSideBet(sbInfo);
			}
		}
	}

	/// <summary>
	/// op is "accept" or "create". The popup is named so DestroyConfirmPopup can find it. Yes
	/// carries op and sbInfo; No carries nulls, so OnClickConfirmAction only closes the popup.
	/// </summary>
	private void ShowBetCreateOrAcceptConfirmationPopup(String op, SBInfo sbInfo)
	{
		if (op == null || op.Length <= 0 || sbInfo == null)
		{
			return;
		}
		GameObject rootWindow = GameObject.Find("UI Root");
		
		if (rootWindow != null)
		{
			GameObject popUpGoPrefab = Resources.Load("SideBetConfirmation_PopUp") as GameObject;
		
			if (popUpGoPrefab != null)
			{
				popUpGoPrefab = NGUITools.AddChild(rootWindow, popUpGoPrefab);
				popUpGoPrefab.name = "SideBetConfirmationPopUp";
				popUpGoPrefab.transform.localScale = new Vector3(1,1,1);
				
				//Confirm button
				GameObject confirmBtn = JalvabexUtils.GoWithTag("ConfirmYesBtn");
				if (confirmBtn != null) 
				{
					EventDelegate ed = new EventDelegate(this, "OnClickConfirmAction");
					ed.parameters[0].value = op; 
					ed.parameters[1].value = sbInfo; 
					UIButton cBtn = confirmBtn.GetComponent<UIButton>();
					EventDelegate.Set(cBtn.onClick, ed);
				}
				
				//Cancel Button
				GameObject cancelBtn = JalvabexUtils.GoWithTag("ConfirmNoBtn");
				
				if (cancelBtn != null) 
				{
					EventDelegate ed = new EventDelegate(this, "OnClickConfirmAction");
					
					ed.parameters[0].value = null; 
					ed.parameters[1].value = null; 
					UIButton cBtn = cancelBtn.GetComponent<UIButton>();
					EventDelegate.Set(cBtn.onClick, ed);

					
				}
				
				GameObject popupTitleGo = JalvabexUtils.GoWithTag("PopupTitle");
				if (popupTitleGo != null)
				{
					UILabel ul = popupTitleGo.GetComponent<UILabel>();
					ul.text = Localization.Get("SIDEBET_CONFIRM_POPUP_TITLE");
				}
				
				GameObject popupBodyLabelGo = JalvabexUtils.GoWithTag("PopupBody");
				if (popupBodyLabelGo != null)
				{
					UILabel ul = popupBodyLabelGo.GetComponent<UILabel>();
					string prefixText = string.Empty;
					double sbAmount = 0;
					// Accept shows the bet's Pa. Create parses the pick amount field and shows 0
					// when it isn't a number, e.g. the accept prefix, then 5000 in metric form,
					// then "?".
					if (op.Equals("accept"))
					{
						prefixText = Localization.Get("SIDEBET_CONFIRM_POPUP_MSG_ACCEPT");
						sbAmount = sbInfo.bet.Pa;
					} 
					else
					{
						prefixText = Localization.Get("SIDEBET_CONFIRM_POPUP_MSG_CREATE");
						bool result = Double.TryParse(sbPickAmountField.text, out sbAmount);
					}
					ul.text = prefixText + JalvabexUtils.ConvertLargeNumberToMetrics(sbAmount) + "?";
				}
			}
		}
	}
	
	/// <summary>
	/// The popup is destroyed first, so both buttons close it. A PRI bet opens a password prompt
	/// carrying sbInfo, and other bets are accepted at once. Create ignores sbInfo: CreateSideBet
	/// reads pickToCreate and validates the form again.
	/// </summary>
	private void OnClickConfirmAction(string op, SBInfo sbInfo)
	{	
		DestroyConfirmPopup();
		if (op != null)
		{
			if (op.Equals("accept"))
			{
				if (sbInfo.bet != null)
				{
					if (sbInfo.bet.Gm != null && sbInfo.bet.Gm.Equals("PRI"))
					{
						AlertDialogInfo adInfo = AlertDialog.GetSimpleAlertDialog(Localization.Get("COMMON_LABEL_ALERT_MSG_ACCEPT_SIDEBET_PWD") + sbInfo.bet.Bn);
						adInfo.message.title = Localization.Get("COMMON_LABEL_ALERT_TITLE_ENTER_PASSWORD");
						adInfo.type = "password";
						adInfo.actionCB = new AlertResponseDelegate(GamePasswordListener);
						adInfo.data = sbInfo;
						AlertDialog.Instance.Create(adInfo);
					} 
					else
					{
						AcceptSideBet(sbInfo);
					}
				}
			}
			else if ( op.Equals("create") && pickToCreate != null)
			{
				CreateSideBet();
			}
		}
	}
	
	private void DestroyConfirmPopup()
	{
		GameObject cpPopup = GameObject.Find("SideBetConfirmationPopUp");
		
		if (cpPopup != null)
		{
			Destroy(cpPopup);
		}
	}

	/// <summary>
	/// The parameter named sbid holds the whole SBInfo; the request's "sbid" is the bet's Bid, not
	/// the pick's sbid, and the password is added only after the prompt set it.
	/// </summary>
	private void AcceptSideBet(SBInfo sbid)
	{
		StatusDialog.Show();
		
		HTTPRequest request = new HTTPRequest();
		JSONNode jsonNode = JSONNode.Parse("{}");
		jsonNode.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
		jsonNode.Add("sbid", sbid.bet.Bid + "");
		
		if (sbid.pw != null)
		{
			jsonNode.Add("password", sbid.pw);
		}
		request.jsonData = jsonNode.ToString();
		request.requestType = HTTPRequestType.POST;
		request.requestMethod = HTTPRequestMethod.ACCEPT_SIDE_BET;
		request.responseCB = new HTTPResponseDelegate(AcceptSideBetListener);
		httpManager.PostRequest(request);
	}
	
	/// <summary>
	/// A pid of zero or less shows no popup; the status dialog is hidden in every branch.
	/// </summary>
	private void AcceptSideBetListener(HTTPResponse response)
	{
		switch(response.responseStatus)
		{
		case ResponseStatus.Success :
			String responseStr = response.responseData;
			
			JSONNode jsonNode = JSONNode.Parse(responseStr);
			int pid = jsonNode["pid"].AsInt;
			if (pid > 0)
			{
				ShowBetAcceptOrCreatedPopUp("accept", pid);
			}
			StatusDialog.Hide();
		break;
		case ResponseStatus.Fail:
			if(response.alertinfo != null)
			{
				AlertDialog.Instance.Create(response.alertinfo);
			}
			StatusDialog.Hide();
		break;
		case ResponseStatus.ServerError:
			if(response.alertinfo != null)
			{
				AlertDialog.Instance.Create(response.alertinfo);
			}
			StatusDialog.Hide();
		break;
		default :
			StatusDialog.Hide();
		break;
		}
	}
	
	/// <summary>
	/// Picks the popup prefab and texts by op, then saves {"sbid": pid} to PlayerPrefs under
	/// SB_INV_DET. The create form's password is added whenever that field is non-empty, on the
	/// accept path too.
	/// </summary>
	private void ShowBetAcceptOrCreatedPopUp(String op, int pid)
	{
		GameObject rootWindow = GameObject.Find("UI Root");
		
		if (rootWindow != null)
		{
			GameObject popUpGoPrefab = null;
			string popupTitle = string.Empty;
			string popupBody = string.Empty;
			if(op.Equals("accept"))
			{
				popUpGoPrefab = Resources.Load("SideBetAccept_PopUp") as GameObject;
				popupTitle   = Localization.Get("SIDEBET_ACCEPT_POPUP_TITLE");
				popupBody   = Localization.Get("SIDEBET_ACCEPT_MSG");
			} 
			else
			{
				popUpGoPrefab = Resources.Load("SideBetInviteFriendPopup") as GameObject;
				popupTitle  =Localization.Get("SIDEBET_CREATED_POPUP_TITLE");
				popupBody   = Localization.Get("SIDEBET_CREATE_MSG");
			}
			
			if (popUpGoPrefab != null)
			{
				popUpGoPrefab = NGUITools.AddChild(rootWindow, popUpGoPrefab);
				popUpGoPrefab.name = "SideBetAcceptOrCreatePopUp";
				popUpGoPrefab.transform.localScale = new Vector3(1,1,1);
			}
			
			JSONNode jsonNode = JSONNode.Parse("{}");
			jsonNode.Add("sbid", pid + "");
			if (sbCreatePwdField != null && sbCreatePwdField.value != null && sbCreatePwdField.value.Length > 0)
			{
				jsonNode.Add("pwd", sbCreatePwdField.value);
			}
			
			PlayerPrefs.SetString("SB_INV_DET", jsonNode.ToString());
			PlayerPrefs.Save();
			
			Component[] uiLblObjArr = popUpGoPrefab.GetComponentsInChildren<UILabel >(true);
			
			foreach(Component uiLblObj in uiLblObjArr)
			{
				UILabel text = uiLblObj as UILabel;
				
				if (uiLblObj.tag.Equals("PopupTitle"))
				{
					text.text = popupTitle;
				} 
				else if (uiLblObj.tag.Equals("PopupBody")) 
				{
					text.text = popupBody;
				}
			}
		}
	}

	
	/// <summary>
	/// UIToggle fires for both the toggle turned off and the one turned on, so only the one turned
	/// on acts. Group 1 is the game mode; selecting Item0 enables the password fields and obj. Any
	/// switch clears both passwords and the password error.
	/// </summary>
	public void OnGameModeChanged()
	{
		if (UIToggle.current.value)
		{
			UIToggle ut = UIToggle.GetActiveToggle(1);
		
			if (ut.tag != null && sbCreatePwdField != null && sbConfirmPwdField != null)
			{
				bool  bln = ut.tag.Equals("Item0");
				
				sbCreatePwdField.value = string.Empty;
				sbCreatePwdField.enabled = bln;
				
				sbConfirmPwdField.value = string.Empty;
				sbConfirmPwdField.enabled = bln;
				
				if (obj != null)
				{
					obj.SetActive(bln);
				}
				
				GameObject go = GameObject.FindGameObjectWithTag("FieldErrGamePwd");
				
				if (go != null)
				{
					UILabel startText = go.GetComponentInChildren<UILabel>();
					startText.text = string.Empty;
				}
			}
		}
	}
	
	/// <summary>
	/// A payout or opponent change recomputes the totals from the current fee without stepping it.
	/// </summary>
	public void OnPayoutOrOpponentChanged()
	{
		if (UIToggle.current.value)
		{
			OnChangeEntryFee("change");
		}
	}

	public void OnClickEntryFee(GameObject go, object obj)
	{
		if (go.tag != null)
		{
			if (go.tag.Equals("AddEntryAmt"))
			{
				OnChangeEntryFee("add");
			}
			else if (go.tag.Equals("MinusEntryAmt"))
			{
				OnChangeEntryFee("sub");
			}
		}
	}
	
	/// <summary>
	/// The step is the pick's iv, or 1000 when iv is 0 or less. The lose total is fee × multiplier
	/// × opponents and the win total is fee × opponents. Example: fee 1000 and "add" give 2000;
	/// with 3 opponents and Ot "M" Pvn 4, lose = 2000×4×3 = 24000 and win = 6000. Any op other than
	/// add or change subtracts a step.
	/// </summary>
	public void OnChangeEntryFee(string op)
	{
		if (sbPaysWinField != null && sbPaysLoseField != null && sbEntryFeeField != null && pickToCreate != null && sbEntryFeeField != null)
		{
			double paysWinVal = 0;
			double paysLoseVal = 0;
			double entryFeeVal = 0;
			
			bool result = Double.TryParse(sbEntryFeeField.text, out entryFeeVal);
			result = Double.TryParse(sbPaysWinField.text, out paysWinVal);
			
			double invcrement = 1000;

			double increVal = pickToCreate.iv;
			
			if (increVal > 0)
			{
				invcrement = increVal;
			}

			//Find out Opponents
			UIToggle gameModeToggle = UIToggle.GetActiveToggle(3);
			int currNumOfOpponents = 0;
    		// The opponent count is read from the active toggle's name, which OnClickCreate set
    		// from opc; an unlimited slot is named "-1", and its totals are shown for one opponent.
    		result = Int32.TryParse(gameModeToggle.name, out currNumOfOpponents);
			if (currNumOfOpponents < 0)
			{
				currNumOfOpponents = 1;
			}
			
			//Find out PayOuts tag
			bool payoutValueNeedsToBeDefault = false;
			UIToggle payoutToggle   = UIToggle.GetActiveToggle(2);
			if (payoutToggle.tag != null && payoutToggle.tag.Equals("Item0"))
			{
				//Equal
				payoutValueNeedsToBeDefault = true;
			} 

			double payOutTypeVal = pickToCreate.odd.Pvn;
			// An Ot of "E", or the payout Item0 (equal) toggle, fixes the multiplier at 2 whatever
			// the odds hold.
			if (pickToCreate.ot.Equals("E") || payoutValueNeedsToBeDefault)
			{
				//Default is 2:1
				payOutTypeVal = 2;
			} 
			else if (pickToCreate.ot.Equals("O"))
			{
				// Fractional odds give a fractional multiplier: odds 5/2 give 2.5, and odds whose
				// Pvn is below Pvd give a multiplier below 1.
				payOutTypeVal = payOutTypeVal/pickToCreate.odd.Pvd;
			}
			
			if (op.Equals("add"))
			{
    			entryFeeVal = entryFeeVal + invcrement;
				
				paysLoseVal = entryFeeVal * payOutTypeVal * currNumOfOpponents;
				paysWinVal = entryFeeVal * currNumOfOpponents;
			}
			else if (op.Equals("change"))
			{
				paysLoseVal = entryFeeVal * payOutTypeVal * currNumOfOpponents;
				paysWinVal = entryFeeVal * currNumOfOpponents;
			}
			else 
			{
				// Subtracting only happens while the fee is above zero, so a fee of 500 with step
				// 1000 becomes -500 and disables submit. At zero the fee stays, lose is 0, and win
				// keeps the value parsed from its field.
				if (entryFeeVal > 0)
				{
					
	    			entryFeeVal = entryFeeVal - invcrement;
					
					paysLoseVal = entryFeeVal * payOutTypeVal * currNumOfOpponents;
					paysWinVal = entryFeeVal * currNumOfOpponents;
				}
			}
			
			if (sbSubmitBtn != null)
			{
				if (entryFeeVal > 0)
				{
					sbSubmitBtn.isEnabled = true;
				} 
				else 
				{
					sbSubmitBtn.isEnabled = false;
				}
			}

			// The fee is written to both fields; the pick amount field is the one submitted.
			sbPickAmountField.text = sbEntryFeeField.text = entryFeeVal + "";
			
			sbPaysWinField.text = paysWinVal + "";
			sbPaysLoseField.text = paysLoseVal + "";
		}
	}
	
	/// <summary>
	/// A pick amount that doesn't parse leaves result false, so only a parsed amount of zero or
	/// less triggers the alert.
	/// </summary>
	public void OnClickSubmitPicks()
	{
		if (!ValidateCreateSidebetFields())
		{
			return;
		}
		double entryFeeVal = 0;
		bool result = Double.TryParse(sbPickAmountField.text, out entryFeeVal);
		if (result && entryFeeVal <= 0)
		{
			AlertDialog.Instance.Create(AlertDialog.GetSimpleAlertDialog(Localization.Get("COMMON_ALERT_MSG_ENTER_BET_AMOUNT")));
			return;
		}
		ShowBetCreateOrAcceptConfirmationPopup("create", pickToCreate);
	}
	
	/// <summary>
	/// Returns false whenever the form is hidden. The name must be 6 to 16 characters after
	/// trimming, and the trimmed value is written back. Private mode also needs both passwords
	/// non-empty, equal and 6 to 16 characters. Each failure updates its error label.
	/// </summary>
	private bool ValidateCreateSidebetFields()
	{
		bool retVal = false;
		
		if (sideBetDetGo.activeSelf)
		{
			bool bl1 = true;
			bool bl2 = true;
			bool bl3 = true;
			
			string sbName = string.Empty;
		
			if (sbNameField != null)
			{
				string val = sbNameField.value.Trim();
				sbNameField.value = val;
				if (String.IsNullOrEmpty(val))
				{
					bl1 = false;
					sbName = Localization.Get("COMMON_LABEL_VALIDATE_SIDE_BET_NAME");
				}
				
				GameObject go = GameObject.FindGameObjectWithTag("FieldErrUserName");
				
				// An empty name is also caught here, since its length is 0, which turns the
				// FieldErrUserName label red.
				if (val.Length < 6 || val.Length > 16)
				{
					bl1 = false;
					
					if (go != null)
					{
						UILabel startText = go.GetComponentInChildren<UILabel>();
						startText.color = Color.red;
					}
				}
				else
				{
					if (go != null)
					{
						UILabel startText = go.GetComponentInChildren<UILabel>();
						startText.color = Color.white;
					}
				}
				

				GameObject goName = GameObject.FindGameObjectWithTag("FieldErrGameName");
				
				if (goName != null)
				{
					UILabel errGamePwd = goName.GetComponentInChildren<UILabel>();
					errGamePwd.text = sbName;
				}
				
			}
			
			UIToggle gameModeToggle = UIToggle.GetActiveToggle(1);
			string gameModeVal = "PUB";
			if (gameModeToggle.tag != null && gameModeToggle.tag.Equals("Item0"))
			{
				gameModeVal = "PRI";
			}

			if (gameModeVal.Equals("PRI") && sbCreatePwdField != null && sbConfirmPwdField != null)
			{
				string errMsg = string.Empty;
			
				sbCreatePwdField.value = sbCreatePwdField.value.Trim();
				sbConfirmPwdField.value = sbConfirmPwdField.value.Trim();
				if (String.IsNullOrEmpty(sbCreatePwdField.value) || String.IsNullOrEmpty(sbConfirmPwdField.value))
				{
					bl2 = false;
					errMsg = Localization.Get("COMMON_LABEL_VALIDATE_PWD");
				}
				
				if (bl2)//No point doing other validations
				{
					bl2 = sbCreatePwdField.value.Equals(sbConfirmPwdField.value);
					
					if (!bl2)
					{
						errMsg = Localization.Get("COMMON_LABEL_VALIDATE_PWD_MISMATCHED");
					}
					
					if (bl3) //No point doing other validations
					{
						// The length check also runs when the passwords differ, so when both
						// checks fail the length message replaces the mismatch message.
						if (sbCreatePwdField.value.Length < 6 || sbCreatePwdField.value.Length > 16 || sbConfirmPwdField.value.Length < 6 || sbConfirmPwdField.value.Length > 16)
						{
							bl3 = false;
						}
						else
						{
							bl3 = true;
						}
					
						if (!bl3)
						{
							errMsg = Localization.Get("COMMON_LABEL_VALIDATE_INPUT_FIELD_6T16");
						}
					}
				}
				
				GameObject go = GameObject.FindGameObjectWithTag("FieldErrGamePwd");
				
				if (go != null)
				{
					UILabel errGamePwd = go.GetComponentInChildren<UILabel>();
					errGamePwd.text = errMsg;
				}
			}
			
			// Success also needs the pick amount field to be assigned.
			if (sbPickAmountField != null && bl1 && bl2 && (bl3 || !gameModeVal.Equals("PRI")))
			{
				retVal = true;
			} else {
				retVal = false;
			}
		}
		
		return retVal;;
	}
	
	/// <summary>
	/// Validates again, then posts the pick's sbid, gid and desc together with the form's name,
	/// mode, passwords, payout type and opponent count. The odd block takes pt from the row's bet
	/// and pa from the pick amount text. It is wrapped with the session token under "picks".
	/// </summary>
	private void CreateSideBet()
	{
		if (!ValidateCreateSidebetFields())
		{
			return;
		}
		
		StatusDialog.Show();
		HTTPRequest request = new HTTPRequest();
			
		JSONNode jsonNode = JSONNode.Parse("{}");
		
		jsonNode.Add("sbid", pickToCreate.sbid + "");
		jsonNode.Add("gid", pickToCreate.gid );
		jsonNode.Add("desc", pickToCreate.desc );
		jsonNode.Add("bn", sbNameField.value	);
		UIToggle gameModeToggle = UIToggle.GetActiveToggle(1);
		string gameModeVal = "PUB";
		if (gameModeToggle != null && gameModeToggle.tag != null && gameModeToggle.tag.Equals("Item0"))
		{
			gameModeVal = "PRI";
		}
		jsonNode.Add("gm",gameModeVal );
		jsonNode.Add("np", sbCreatePwdField.value);
		jsonNode.Add("cp", sbConfirmPwdField.value);
		UIToggle payoutToggle   = UIToggle.GetActiveToggle(2);
		string payoutTypeVal = pickToCreate.ot;
		int payOutTypeValNum = pickToCreate.odd.Pvn;
		int payOutTypeValDen = pickToCreate.odd.Pvd;
		// The equal payout toggle overrides the pick's odds with type "E" and 2/1.
		if (payoutToggle.tag != null && payoutToggle.tag.Equals("Item0"))
		{
			payoutTypeVal = "E";
			payOutTypeValNum = 2;
			payOutTypeValDen = 1;
		}

		jsonNode.Add("ot", payoutTypeVal);
		
		UIToggle gameOppToggle   = UIToggle.GetActiveToggle(3);
		int val = 0;
		// An unlimited opponent toggle is named "-1", so nop is sent as -1, while OnChangeEntryFee
		// shows totals for one opponent.
		bool result = Int32.TryParse(gameOppToggle.name, out val);
		jsonNode.Add("nop", val	+ "");
		
		JSONNode odd = JSONNode.Parse("{}");
		odd.Add("pt", pickToCreate.bet.Pt);
		odd.Add("pa", sbPickAmountField.text);
		odd.Add("pvn", payOutTypeValNum+"");
		odd.Add("pvd", payOutTypeValDen+"");
		jsonNode.Add("odd", odd);

		JSONNode cSBNode = JSONNode.Parse("{}");
		cSBNode.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
		cSBNode.Add("picks", jsonNode);
		
		request.jsonData = cSBNode.ToString();
		request.requestType = HTTPRequestType.POST;
		request.requestMethod = HTTPRequestMethod.CREATE_SIDE_BET;
		request.responseCB = new HTTPResponseDelegate(CreateSideBetListener);
		httpManager.PostRequest(request);
	}
	
	/// <summary>
	/// The created id is shown without a positive check, unlike the accept listener's pid.
	/// </summary>
	private void CreateSideBetListener(HTTPResponse response)
	{
		switch(response.responseStatus)
		{
		case ResponseStatus.Success :
			String responseStr = response.responseData;
			
			JSONNode jsonNode = JSONNode.Parse(responseStr);
			int sbid = jsonNode["sbid"].AsInt;
			
			ShowBetAcceptOrCreatedPopUp("create", sbid);
		
			StatusDialog.Hide();
		break;
		case ResponseStatus.Fail:
			if(response.alertinfo != null)
			{
				AlertDialog.Instance.Create(response.alertinfo);
			}
			StatusDialog.Hide();
		break;
		case ResponseStatus.ServerError:
			if(response.alertinfo != null)
			{
				AlertDialog.Instance.Create(response.alertinfo);
			}
			StatusDialog.Hide();
		break;
		default :
			StatusDialog.Hide();
		break;
		}
	}

	//SFS Event has come.
	public void ManageSFSEventListener(string cmd, string res)
	{
	}

	/// <summary>
	/// From the list it returns to the market scene; from the form it resets the form and shows the
	/// list again.
	/// </summary>
	public override void OnClickBackListener()
	{
		if (sideBetsGo.activeSelf)
		{
			Application.LoadLevel("Jalvabex_SideBetMarket");
		} else {
			DeInit();
			sideBetDetGo.SetActive(false);
			sideBetsGo.SetActive(true);
		}
	}
	
	/// <summary>
	/// Clears the pick and text fields. In the game-mode group and in payout group 2, Item0 is
	/// turned off and every other toggle on, which leaves public mode and a non-equal payout.
	/// Opponent toggles are reset by OnClickCreate instead.
	/// </summary>
	public void DeInit() 
	{
		pickToCreate = null;
		
		if (sbDescField != null)
		{
			sbDescField.text = string.Empty;
		}
		
		if (sbPaysField != null)
		{
			sbPaysField.text = string.Empty;
		}
		
		if (sbNameField != null)
		{
			sbNameField.value = string.Empty;
		}
		
		if (sbCreatePwdField != null)
		{
			sbCreatePwdField.value = string.Empty;
		}
		
		if (sbConfirmPwdField != null)
		{
			sbConfirmPwdField.value = string.Empty;
		}
		
		//Set values to default
		//Game Modes
		GameObject sbpParent = GameObject.FindWithTag("SBGameModes");
		if (sbpParent != null)
		{
			Component[] compList = sbpParent.GetComponentsInChildren<UIToggle>(true);
			
			foreach(Component comp in compList)
			{
				UIToggle  ut = comp as UIToggle;
	
				if (ut.tag != null && ut.tag.Equals("Item0"))
				{
					ut.value = false;	
				} 
				else 
				{
					ut.value = true;
				}
			}
		}
		
		{
			//Pay Outs
			GameObject sbPOParent = GameObject.FindWithTag("SBPayouts");
			if (sbPOParent != null)
			{
				Component[] compList = sbPOParent.GetComponentsInChildren<UIToggle>(true);
				
				foreach(Component comp in compList)
				{
					UIToggle  ut = comp as UIToggle;
					if (ut.group == 2) //2 is payout toggle picket key
					{
						if (ut.tag != null && ut.tag.Equals("Item0"))
						{
							ut.value = false;	
						} 
						else 
						{
							ut.value = true;
						}
					}
				}
			}
			
			if (sbEntryFeeField != null)
			{
				// The fee restarts at "0", so the first add gives exactly one step.
				sbEntryFeeField.text = "0";	
			}
			
			if (sbPaysWinField != null)
			{
				sbPaysWinField.text = string.Empty;	
			}
			
			if (sbPaysLoseField != null)
			{
				sbPaysLoseField.text = string.Empty;	
			}
		}
	}
}
