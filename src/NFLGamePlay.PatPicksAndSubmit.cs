/*
 * Drives the pick popup for the "OPT" notification and the shared pick-amount, clear, close,
 * deny-bet and submit logic of the NFL play screen. ParseOddsAndShowPATPicks builds the popup from
 * a play-field response, wires its buttons by tag and starts a countdown. Long presses on row
 * buttons reach OnClickPickAmount, which keeps the working amounts only in UI labels found by the
 * name Pp + Pt + "_palbl". AddPicks and AddShortQuickPicks later read those same labels back to
 * build a PlayFieldRequest, and the listeners apply the server's balance, picks left and confirmed
 * amounts. gamePlayInfo.ChipsBal is the stored balance that every close or clear writes back to
 * the chip label.
 */
using UnityEngine;
using GarsaVik.HTTPService;
using GarsaVik.LocationService;
using GarsaVik.Notifications;
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using System;
using System.Text;
using GarsaVik.GamePlay;

public partial class NFLGamePlay : AbstractGamePlay
{
	/// <summary>
	/// Shows nothing unless a response, game info and its notification all exist and PicksLeft is
	/// not 0. It also needs a non-empty odds list and the notification key "OPT".
	/// </summary>
	private void ParseOddsAndShowPATPicks(PlayFieldResponse pfRes)
	{
		if(pfRes == null || this.gamePlayInfo == null || this.gamePlayInfo.Gn == null || this.gamePlayInfo.PicksLeft.Equals(0))
		{
			return;
		}
		GameNotifications gameNtfy = this.gamePlayInfo.Gn;
		if(pfRes.Odds != null && pfRes.Odds.OddItems != null && pfRes.Odds.OddItems.Count > 0 && gameNtfy.Key.Equals("OPT"))
		{
			List<PickItem> oddItems = pfRes.Odds.OddItems;
			// The prefab is loaded by name. If it is missing or rootGO is null, no popup is shown
			// and no countdown starts.
			GameObject oddsPopupPrefab = (GameObject)Resources.Load("PAT_PopUp", typeof(GameObject));
			if(oddsPopupPrefab != null && this.rootGO != null)
			{
				// SetData runs on the loaded prefab asset, before AddChild creates the instance
				// that is shown.
				PATPopupHandler patPopupHandler = oddsPopupPrefab.GetComponent<PATPopupHandler>() as PATPopupHandler;
				if(patPopupHandler != null)
				{
					patPopupHandler.SetData(this, this.gameScreen.ToString());
				}
				GameObject patPopup = NGUITools.AddChild(this.rootGO, oddsPopupPrefab);
				if(patPopup != null)
				{
					// Inactive buttons are included. Each button is matched by tag: submit gets
					// the odds, while cancel and close get the notification.
					UIButton[] btnsPicksPopup = patPopup.GetComponentsInChildren<UIButton>(true);
					UIGrid oddItemGrid = patPopup.GetComponentInChildren<UIGrid>();
					if(btnsPicksPopup != null && btnsPicksPopup.Length > 0)
					{
						foreach(UIButton btn in btnsPicksPopup)
						{
							if(btn.CompareTag("SBSubmitBetBtn"))
							{
								// EventDelegate binds by method name and passes parameter 0 on
								// click, so renaming the target method breaks the button without a
								// compile error.
								EventDelegate ed = new EventDelegate(this, "OnClickSubmitPatPicks");
								ed.parameters[0].value = pfRes.Odds;
								ed.AttachTo(btn.onClick);
								// Submit starts disabled. OnClickPickAmount enables it once the
								// total amount is above zero.
								btn.isEnabled = false;
							}
							else if(btn.CompareTag("SBCancelBetBtn"))
							{
								EventDelegate ed = new EventDelegate(this, "OnClickClearPATPicksFields");
								ed.parameters[0].value = gameNtfy;
								ed.AttachTo(btn.onClick);
							}
							else if(btn.CompareTag("CloseBtn"))
							{
								EventDelegate ed = new EventDelegate(this, "OnClickClosePATPicksPopup");
								ed.parameters[0].value = gameNtfy;
								ed.AttachTo(btn.onClick);
							}
						}
					}
					if(oddItemGrid != null)
					{
						GameObject sbOddItem = (GameObject)Resources.Load("SBOddItem_QuickPicks", typeof(GameObject)) ;
						
						// With sorting off, Reposition keeps the rows in the order of the
						// response's odds.
						oddItemGrid.sorting = UIGrid.Sorting.None;
						foreach(PickItem odd in oddItems)
						{
							GameObject oddItemGo = null;
							oddItemGo = NGUITools.AddChild(oddItemGrid.gameObject, sbOddItem);
							if(oddItemGo != null)
							{
								// Each PickItem is stamped with the odds type, the response's Iv
								// and the first two sivList entries, so sivList must hold at least
								// two items. OnClickPickAmount later uses Iv as the step size.
								odd.Ot = pfRes.Odds.Ot;
								odd.Iv = pfRes.Iv;
								odd.Siv1 = sivList[0];
								odd.Siv2 = sivList[1];
								oddItemGo.GetComponent<GarsaVik.Asset.AssetParser>().SetData(this, odd);

								//adding long press object for hold and release click
								LongPressHandler[] btnList = oddItemGo.GetComponentsInChildren<LongPressHandler>(true);
								foreach(LongPressHandler pBtn in btnList)
								{
									odd.Iv = pfRes.Iv;
									pBtn.obj = odd;
									pBtn.callBackObj = OnLongPressPickAmount;
								}

							}

						}
						oddItemGrid.Reposition();
						// The countdown uses the notification's timer. When it expires,
						// DenyPATPicksBet closes the popup.
						GameEventCountDown countDown = new GameEventCountDown(gameNtfy.Timer, DenyPATPicksBet);
						countDown.obj = gameNtfy;
						countDown.soundKey = "MYP";
						countDown.soundDuration = 2;
						DisplayPickLock(false);
						StartCountDown(countDown);
					}
				}
			}
		}
	}

	/// <summary>
	/// Sends the amounts entered in the popup rows under pick category "T", and the result goes to
	/// AddPATPicksListener.
	/// </summary>
	private void OnClickSubmitPatPicks(Odds odds)
	{
		AddPicks(odds, "T", AddPATPicksListener);
	}

	/// <summary>
	/// Applies the server's reply to a popup submit. A success updates balance, picks left, the
	/// header and each row. Fail or ServerError may show an alert, and StatusDialog is hidden on
	/// every path.
	/// </summary>
	private void AddPATPicksListener(HTTPResponse response)
	{
		switch(response.responseStatus)
		{
		case ResponseStatus.Success:
			PlayFieldResponse pfRes = PlayFieldResponse.JSONToPlayField(response.responseData);
			if(pfRes != null)
			{
				ResetCountDown();
				// A reply whose Pref differs from the current game's Pref is dropped after the
				// countdown reset, so no balance or row is changed.
				if(pfRes.Pref != null && pfRes.Pref.Equals(this.gamePlayInfo.Pref) == false)
				{
					StatusDialog.Hide();
					return;
				}
				isUserPickedKrpOrPrp = true;
				this.gamePlayInfo.ChipsBal = pfRes.ChipsBal;
				this.gamePlayInfo.PicksLeft = pfRes.Pl;
				DisableAddChips();
				UpdateChipBalance(this.gamePlayInfo.ChipsBal);
				GameObject picksLeftGo = JalvabexUtils.GoWithTag("HeaderPicksLeft");
				// A PicksLeft of -1 leaves the header label as it is.
				if(picksLeftGo != null && this.gamePlayInfo.PicksLeft != -1)
				{
					UILabel picksLeftLbl = picksLeftGo.GetComponent<UILabel>();
					if(picksLeftLbl != null)
					{
						picksLeftLbl.text = this.gamePlayInfo.PicksLeft.ToString();
					}
				}
				GameObject patPopup = JalvabexUtils.GoWithTag("PATPopup");
				if(patPopup != null)
				{
					PATPopupHandler patPopupHandler = patPopup.GetComponent<PATPopupHandler>();
					if(patPopupHandler != null)
					{
						patPopupHandler.AddPatPicksCompleted();
					}
				}
				// A row counts as picked only when both Pp and Pt equal a returned item. The first
				// match sets its amount and ends both loops. Rows with no match are reset through
				// NoPick.
				if(pfRes.Pr != null && pfRes.Pr.Count > 0 && patPopup != null)
				{
					SBOddItemHandler[] oddItemHandlers = patPopup.GetComponentsInChildren<SBOddItemHandler>(true);
					foreach(SBOddItemHandler oddItemHandler in oddItemHandlers)
					{
						PickItem pickInfo = oddItemHandler.PickInfo;
						bool isPicked = false;
						foreach(Picks picks in pfRes.Pr)
						{
							if(picks.PickItems != null && picks.PickItems.Count > 0)
							{
								foreach(PickItem pItem in picks.PickItems)
								{
									if(pickInfo.Pp.Equals(pItem.Pp) && pickInfo.Pt.Equals(pItem.Pt))
									{
										isPicked = true;
										oddItemHandler.SetPickAmount(pItem.Pa, null);
										break;
									}
								}
							}
							if(isPicked)
							{
								break;
							}
						}
						if(isPicked == false)
						{
							oddItemHandler.NoPick(null);
						}
					}
				}
			}
			else if(response.alertinfo != null)
			{
				response.alertinfo.actionCB = NetworkConnectionManager.AlertDialogActionListener;
				GarsaVik.Notifications.AlertDialog.Instance.Create(response.alertinfo);
			}
			break;
		case ResponseStatus.Fail:
		case ResponseStatus.ServerError:
			if(response.alertinfo != null)
			{
				// The alert is shown only when it has no aId or its aId equals the current Pref.
				if(response.alertinfo.aId == null || response.alertinfo.aId.Length == 0 || response.alertinfo.aId.Equals(this.gamePlayInfo.Pref))
				{
					// For a first action "DENYBET", the command is blanked and the popup is closed
					// here through DenySubmitBet("DENYBET_PAT") before the alert is created.
					if(response.alertinfo.message != null && response.alertinfo.message.actions != null && response.alertinfo.message.actions.Count > 0 && response.alertinfo.message.actions[0].command != null && response.alertinfo.message.actions[0].command == "DENYBET")
					{
						response.alertinfo.message.actions[0].command = string.Empty;
						DenySubmitBet("DENYBET_PAT");
					}
					GarsaVik.Notifications.AlertDialog.Instance.Create(response.alertinfo);
				}
			}
			break;
		default:
			// Any other status is only logged.
			JalvabexUtils.Log("default : " + response.responseData.ToString(), 300);
			break;
		}
		StatusDialog.Hide();
	}

	/// <summary>
	/// Countdown-expiry callback: it destroys the popup, which restores the chip label, then shows
	/// the NoPicks header when given a GameNotifications.
	/// </summary>
	private void DenyPATPicksBet(object obj)
	{
		DestroyPATPicksPopup();
		if(obj != null && obj is GameNotifications)
		{
			GameNotifications gameNtfy = obj as GameNotifications;
			ShowGameHeaderNotification(HeaderNotificationType.NoPicks,string.Empty,string.Empty);
		}
	}
	private void OnClickClearPATPicksFields(object obj)
	{
		ClearPicksFields("OPT",obj);
	}
	private void OnClickClosePATPicksPopup(object obj)
	{
		DestroyPATPicksPopup();
		// The countdown is reset only when betting is no longer allowed and a countdown is
		// running.
		if(gamePlayInfo.IsBetAllowed == false && isCountDownOn == true)
		{
			ResetCountDown();
		}
		if(obj != null && obj is GameNotifications)
		{
			GameNotifications gameNtfy = obj as GameNotifications;
			ShowGameHeaderNotification(HeaderNotificationType.NoPicks,string.Empty,string.Empty);
		}
	}
	/// <summary>
	/// Resetting the chip label to the stored ChipsBal discards the deductions OnClickPickAmount
	/// made while amounts were entered.
	/// </summary>
	private void DestroyPATPicksPopup()
	{
		GameObject patPopup = JalvabexUtils.GoWithTag("PATPopup");
		if(patPopup != null)
		{
			NGUITools.DestroyImmediate(patPopup);
		}
		UpdateChipBalance(this.gamePlayInfo.ChipsBal);
	}
	//-------- Deny bet methods

	static Dictionary<string,int> denyBetCommands;

	/// <summary>
	/// Runs the close action that matches a deny command. A null command is ignored.
	/// </summary>
	private void DenySubmitBet(string command)
	{
		if(command != null)
		{
			string cmd = command;
			int cIdx;
			// The command-to-index map is built once, on first use, and kept in denyBetCommands.
			// Unknown commands do nothing.
			if (denyBetCommands == null)
			{
				var commandMap = new Dictionary<string,int>(4);
				commandMap.Add("DENYBET_REGULAR", 0);
				commandMap.Add("DENYBET_POPUP_PICKS", 1);
				commandMap.Add("DENYBET_KICK_OR_PUNT", 2);
				commandMap.Add("DENYBET_PAT", 3);
				denyBetCommands = commandMap;
			}
			if (denyBetCommands.TryGetValue(cmd, out cIdx))
			{
				switch (cIdx)
				{
				// Regular denial acts only while a submit-bet view is active.
				case 0:
					if(this.submitBet.activeSelf == true || this.quickPicksSubmitBet.activeSelf == true)
					{
						this.ResetCountDown();
						DenyToBet(null);
					}
					break;
				case 1:
					this.ResetCountDown();
					DenyToBet(null);
					break;
				case 2:
					GameObject kickOrPuntReturnPicksPopup = JalvabexUtils.GoWithTag("KickOrPuntReturnPicksPopup");
					if(kickOrPuntReturnPicksPopup != null)
					{
						this.ResetCountDown();
						OnClickCloseKickOrPuntReturnPicks(this.gamePlayInfo.Gn);
					}
					break;
				// The map holds only indexes 0 to 3, so this branch serves "DENYBET_PAT". It
				// closes the popup only if one is open.
				case 3:
				default:
					GameObject pat_popupPicksPopup = JalvabexUtils.GoWithTag("PATPopup");
					if(pat_popupPicksPopup != null)
					{
						this.ResetCountDown();
						OnClickClosePATPicksPopup(this.gamePlayInfo.Gn);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Countdown-expiry counterpart of DenyPATPicksBet for the kick or punt return popup.
	/// </summary>
	void DenyKickOrPuntReturnPicksBet(object obj)
	{
		DestroyKickOrPuntReturnPicks();
		if(obj != null && obj is GameNotifications)
		{
			GameNotifications gameNtfy = obj as GameNotifications;
			ShowGameHeaderNotification(HeaderNotificationType.NoPicks,string.Empty,string.Empty);
		}
	}


	void OnClickClearKickOrPuntReturnPicks(object obj)
	{
		ClearPicksFields("KRP",obj);
	}

	/// <summary>
	/// Same steps as OnClickClosePATPicksPopup, applied to the kick or punt return popup.
	/// </summary>
	void OnClickCloseKickOrPuntReturnPicks(object obj)
	{
		DestroyKickOrPuntReturnPicks();
		if(gamePlayInfo.IsBetAllowed == false && isCountDownOn == true)
		{
			ResetCountDown();
		}
		if(obj != null && obj is GameNotifications)
		{
			GameNotifications gameNtfy = obj as GameNotifications;
			ShowGameHeaderNotification(HeaderNotificationType.NoPicks,string.Empty,string.Empty);
		}
	}
	void DestroyKickOrPuntReturnPicks()
	{
		GameObject kickOrPuntReturnPicksPopup = JalvabexUtils.GoWithTag("KickOrPuntReturnPicksPopup");
		if(kickOrPuntReturnPicksPopup != null)
		{
			NGUITools.DestroyImmediate(kickOrPuntReturnPicksPopup);
		}
		UpdateChipBalance(this.gamePlayInfo.ChipsBal);
	}


	/// <summary>
	/// Dispatches a long press by button tag: "SBAddPickAmtBtn" adds and "SBMinusPickAmtBtn"
	/// subtracts. Any other tag, or a null object, does nothing.
	/// </summary>
	public void OnLongPressPickAmount(GameObject go, object obj)
	{
		if(go != null && go.tag != null && obj != null)
		{
			if(go.tag.Equals("SBAddPickAmtBtn"))
			{
				OnClickPickAmount(obj as PickItem, "add");
			}
			else if(go.tag.Equals("SBMinusPickAmtBtn"))
			{
				OnClickPickAmount(obj as PickItem, "sub");
			}
		}
	}

	/// <summary>
	/// Changes one row's amount by a fixed step and keeps the row, total, chip balance, potential
	/// score and button labels in step. The labels are the only state. The row's "_palbl" object
	/// must exist, because the Find result is used directly.
	/// </summary>
	void OnClickPickAmount(PickItem odd, string op)
	{
		if(odd == null || op == null)
		{
			return;
		}
		UILabel midPickAmountLbl = GameObject.Find(odd.Pp + odd.Pt + "_palbl").GetComponent<UILabel>();
		GameObject pAmountLblParentGO = null;
		
		// The popups are checked in this order: kick or punt, popup picks, then this popup. The
		// first one found decides which total label and submit button apply.
		GameObject pickPopGO = JalvabexUtils.GoWithTag("KickOrPuntReturnPicksPopup");
		if(pickPopGO == null)
		{
			pickPopGO = JalvabexUtils.GoWithTag("PopupPicksPopup");
		}
		if(pickPopGO == null)
		{
			pickPopGO = JalvabexUtils.GoWithTag("PATPopup");
		}
		// Short quick picks without a popup use their own total label. Every other case hides the
		// submit footer and uses the label tagged "SBTotalBetAmtVal".
		if(AbstractGamePlay.GameScreen.ShortQuickPicks.Equals(this.gameScreen) && pickPopGO == null)
		{
			pAmountLblParentGO = _shortQuickPicksBetAmount_UILabel.gameObject;
		}
		else
		{
			_footerSubmitPick.SetActive(false);
			pAmountLblParentGO = JalvabexUtils.GoWithTag("SBTotalBetAmtVal");
		}
		
		GameObject rspGo = GameObject.Find(odd.Pp + odd.Pt + "_pslbl");
		UILabel remoPickScoreLbl = null;
		UILabel totalPickAmountLbl = null;
		if(pAmountLblParentGO != null)
		{
			totalPickAmountLbl = pAmountLblParentGO.GetComponent<UILabel>();
		}
		
		if(rspGo != null)
		{
			remoPickScoreLbl = rspGo.GetComponent<UILabel>();
		}
		
		if(midPickAmountLbl != null && totalPickAmountLbl != null && remoPickScoreLbl != null)
		{
			
			bool isParsed = false;
			double chipsBal = 0.0;
			double amount = 0.0;
			isParsed = double.TryParse(midPickAmountLbl.text, out amount);
			
			double totalPickAmount = 0.0;
			isParsed = double.TryParse(totalPickAmountLbl.text, out totalPickAmount);
			
			// The step is Iv when positive, otherwise 1000. For example, with Iv 500 and a balance
			// of 1200, an add makes the row 0→500, raises the total by 500 and lowers the balance
			// to 700.
			double minVal = 1000;
			if(odd.Iv > 0)
			{
				minVal = odd.Iv;
			}
			if(chipBalanceLbl != null)
			{
				double.TryParse(chipBalanceLbl.text, out chipsBal);
			}

			if(op.Equals("add"))
			{
				// An add happens only when the balance covers a full step. Otherwise one alert is
				// shown, if none is already active, with text chosen by play mode.
				if(chipsBal >= minVal)
				{
					amount += minVal;
					totalPickAmount += minVal;
					chipsBal -= minVal;
					UpdateChipBalance(chipsBal);
				}
				else
				{
					if(GarsaVik.Notifications.AlertDialog.mIsActive == false)
					{
						AlertDialogInfo alertInfo = null;
						if(Constants.AppUserPlayMode == UserPlayMode.SOC)
						{
							alertInfo = GarsaVik.Notifications.AlertDialog.GetSimpleAlertDialog(Localization.Get("GAMEPLAY_ALERT_NO_GAME_BALANCE"));
						}
						else if(Constants.AppUserPlayMode == UserPlayMode.FAN)
						{
							alertInfo = GarsaVik.Notifications.AlertDialog.GetSimpleAlertDialog(Localization.Get("GAMEPLAY_ALERT_NO_GAME_BALANCE_FANTASY"));
						}
						GarsaVik.Notifications.AlertDialog.Instance.Create(alertInfo);
					}
				}
			}
			else
			{
				// A subtract needs a positive row amount and removes a whole step. For example, a
				// row at 500 with step 500 goes to 0 and the balance rises by 500.
				if(amount > 0.0)
				{
					amount -= minVal;
					totalPickAmount -= minVal;
					chipsBal += minVal;
					UpdateChipBalance(chipsBal);
				}
			}

			midPickAmountLbl.text = amount.ToString();
			totalPickAmountLbl.text = totalPickAmount.ToString();

			UILabel action;
			// Outside short quick picks, the action label reads Clear while any amount is entered
			// and Cancel when the total is zero.
			if(AbstractGamePlay.GameScreen.ShortQuickPicks.Equals(this.gameScreen) == false)
			{
				GameObject actionLblGo = JalvabexUtils.GoWithTag("ClearOrCancelTxt");
				action = actionLblGo.GetComponent<UILabel>();
				if(totalPickAmount > 0.0)
				{
					action.text = Localization.Get("COMMON_BUTTON_CLEAR_CAPS");
				}
				else
				{
					action.text = Localization.Get("COMMON_BUTTON_CANCEL_CAPS");
				}
			}

			UIButton subBetBtn = null;
			// The submit button is the SubmitBet view's own button, the short quick picks button
			// when no popup is open, or else the button tagged "SBSubmitBetBtn". It is enabled
			// only while the total is above zero.
			if(this.GetActiveView().Equals(AbstractGamePlay.GameScreen.SubmitBet))
			{
				subBetBtn = this.subBetSubmitBtn;
			}
			else if(AbstractGamePlay.GameScreen.ShortQuickPicks.Equals(this.gameScreen) && pickPopGO == null)
			{
				subBetBtn = this._shortQuickPicksBetSubmitBtn;
			}
			else
			{
				GameObject subBetBtnObj = JalvabexUtils.GoWithTag("SBSubmitBetBtn");
				if(subBetBtnObj != null)
				{
					subBetBtn = subBetBtnObj.GetComponent<UIButton>();
				}
			}
			if(subBetBtn != null)
			{
				if(totalPickAmount > 0.0)
				{
					subBetBtn.isEnabled = true;
				}
				else
				{
					subBetBtn.isEnabled = false;
				}
			}

			int pvn = odd.Pvn;
			int pvd = odd.Pvd;
			// Potential score = Pvn / Pvd × amount. For example, Pvn 3, Pvd 2 and amount 500 give
			// 750. If either value is not positive, the label is left unchanged.
			if(pvn > 0 && pvd > 0)
			{
				remoPickScoreLbl.text = (((double)pvn / pvd) * amount).ToString();
			}

			// On short quick picks with no popup, the footer shows Submit while any amount is
			// entered and Repeat when the total is zero.
			if(AbstractGamePlay.GameScreen.ShortQuickPicks.Equals(this.gameScreen) && pickPopGO == null)
			{
				if(totalPickAmount > 0.0)
				{
					this._footerSubmitPick.SetActive(true);
					this._footerRepeatPick.SetActive(false);
				}
				else
				{
					this._footerSubmitPick.SetActive(false);
					this._footerRepeatPick.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Submits picks from the current screen. Regular screens need IsBetAllowed and PropPick needs
	/// IsPropPicksAllowed, otherwise it just hides the status dialog. The argument's exact runtime
	/// type picks the path, so a subclass of Odds or List&lt;Picks&gt; matches neither.
	/// </summary>
	protected override void OnClickSubmit(object arg)
	{
		if(arg != null)
		{
			if((gamePlayInfo.IsBetAllowed == false && gameScreen.Equals(AbstractGamePlay.GameScreen.PropPick) == false) || (gamePlayInfo.IsPropPicksAllowed == false && gameScreen.Equals(AbstractGamePlay.GameScreen.PropPick) == true))
			{
				StatusDialog.Hide();
				return;
			}
			string pc = string.Empty;
			if(typeof(Odds).Equals(arg.GetType()))
			{
				Odds odds = arg as Odds;
				
				if(odds == null || odds.OddItems == null || odds.OddItems.Count <= 0)
				{
					StatusDialog.Hide();
					return;
				}
				// Pick category comes from the screen: PlayerPick gives "P", TeamPick "T",
				// QuickPicks "QP", and any other screen "PP".
				if(GameScreen.PlayerPick.Equals(gameScreen))
				{
					pc = "P";
				}
				else if(GameScreen.TeamPick.Equals(gameScreen))
				{
					pc = "T";
				}
				else if(GameScreen.QuickPicks.Equals(gameScreen))
				{
					pc = "QP";
				}
				else
				{
					pc = "PP";
				}
				
				AddPicks(odds, pc, AddPicksListener);
			}
			else if(typeof(List<Picks>).Equals(arg.GetType()))
			{
				List<Picks> lstPicks = arg as List<Picks>;
				if(lstPicks == null || lstPicks.Count <= 0)
				{
					StatusDialog.Hide();
					return;
				}
				AddShortQuickPicks(lstPicks, AddPicksListener);
			}
		}
	}

	/// <summary>
	/// The clear type is "REG" while betting is allowed and "DP" otherwise. Both choose the same
	/// containers in ClearPicksFields.
	/// </summary>
	public void OnClickClearRegularOrDrivePicks()
	{
		if(this.gamePlayInfo.IsBetAllowed == true)
		{
			ClearPicksFields("REG",null);
		}
		else
		{
			ClearPicksFields("DP",null);
		}
	}
	/// <summary>
	/// The first call zeroes amounts when the total is above zero. With a zero total, the same call
	/// closes the matching screen or popup instead. The total label must hold numeric text, because
	/// double.Parse throws on anything else.
	/// </summary>
	void ClearPicksFields(string userPickType,object obj)
	{
		GameObject pAmountLblParentGO = JalvabexUtils.GoWithTag("SBTotalBetAmtVal");
		if(pAmountLblParentGO != null)
		{
			UILabel totalPickAmountLbl = pAmountLblParentGO.GetComponent<UILabel>();
			double tAmt = double.Parse(totalPickAmountLbl.text);
			if(tAmt > 0.0)
			{
				// The container whose rows are cleared is chosen by the pick type and, for "REG"
				// or "DP", by the current screen and active view.
				GameObject pickParentGo = null;
				if("REG".Equals(userPickType) || "DP".Equals(userPickType))
				{
					if(this.gameScreen.Equals(AbstractGamePlay.GameScreen.PropPick))
					{
						pickParentGo = this.propPicksSbOddItemsGo;
					}
					else if(this.gameScreen.Equals(AbstractGamePlay.GameScreen.QuickPicks) && this.GetActiveView().Equals(AbstractGamePlay.GameScreen.SubmitBetQP))
					{
						pickParentGo = this.quickPicksSbOddItemsGo;
					}
					else if(this.gameScreen.Equals(AbstractGamePlay.GameScreen.ShortQuickPicks))
					{
						pickParentGo = this._shortQuickPicks_UITable.gameObject;
					}
					else
					{
						pickParentGo = this.teamOrPlayerSbOddItemsGo;
					}
				}
				else if("KRP".Equals(userPickType) || "PRP".Equals(userPickType))
				{
					pickParentGo = JalvabexUtils.GoWithTag("KickOrPuntReturnPicksGrid");
				}
				else if("POPUP".Equals(userPickType))
				{
					pickParentGo = JalvabexUtils.GoWithTag("PopupPicksGrid");
				}
				else if("OPT".Equals(userPickType))
				{
					pickParentGo = JalvabexUtils.GoWithTag("PATPopup");
				}
				
				if(pickParentGo != null)
				{
					UILabel[] pAmountLbls = pickParentGo.GetComponentsInChildren<UILabel>(true);
					if(pAmountLbls != null && pAmountLbls.Length > 0)
					{
						foreach(UILabel lbl in pAmountLbls)
						{
							// Only labels tagged as pick amount or potential score are zeroed, and
							// the other row labels stay unchanged.
							if( lbl.tag != null && (lbl.tag.Equals("SBPickAmtVal") || lbl.tag.Equals("SBPotentialScoreVal")))
							{
								lbl.text = "0";
							}
						}

						//Update chips balance(add) and
						this.UpdateChipBalance(gamePlayInfo.ChipsBal);
					}
				}
				
				totalPickAmountLbl.text = "0";
				GameObject subBetBtnGo = JalvabexUtils.GoWithTag("SBSubmitBetBtn");
				if(subBetBtnGo != null)
				{
					UIButton subBetBtn = subBetBtnGo.GetComponent<UIButton>();
					subBetBtn.isEnabled = false;
				}
				
				GameObject actionLblGo = JalvabexUtils.GoWithTag("ClearOrCancelTxt");
				if(this.gameScreen != AbstractGamePlay.GameScreen.ShortQuickPicks)
				{
					UILabel action = actionLblGo.GetComponent<UILabel>();
					action.text = Localization.Get("COMMON_BUTTON_CANCEL_CAPS");
				}
			}
			else
			{
				if("REG".Equals(userPickType) || "DP".Equals(userPickType))
				{
					OnClickCloseSubmitBetScreen();
				}
				else if("KRP".Equals(userPickType) || "PRP".Equals(userPickType))
				{
					OnClickCloseKickOrPuntReturnPicks(obj);
				}
				else if("POPUP".Equals(userPickType))
				{
					// For "POPUP", the extra argument must be the popup's own GameObject, which is
					// destroyed.
					GameObject spPopPicks = obj as GameObject;
					DestroyImmediate(spPopPicks);
				}
				else if("OPT".Equals(userPickType))
				{
					OnClickClosePATPicksPopup(obj);
				}
			}
		}
		// Short quick picks always fall back to the Repeat footer, on both paths.
		if(AbstractGamePlay.GameScreen.ShortQuickPicks.Equals(this.gameScreen))
		{
			this._footerSubmitPick.SetActive(false);
			this._footerRepeatPick.SetActive(true);
		}
	}
	
	/// <summary>
	/// Destroys the generated rows of the active submit view, zeroes the total, restores the chip
	/// label, and re-enters the current screen except for short quick picks.
	/// </summary>
	public void OnClickCloseSubmitBetScreen()
	{
		GameObject sbodGo = null;

		#region Removing the PropPicks SB grid items

		if(this.gameScreen.Equals(AbstractGamePlay.GameScreen.PropPick) == false)
		{
			#region Player Picks Game Strategy Screen
			GameObject playerSbGridGameobj = null;

			// QuickPicks with its submit view showing uses the quick-picks containers. Other
			// non-prop screens use the team or player containers when those exist.
			if(this.gameScreen == AbstractGamePlay.GameScreen.QuickPicks && this.quickPicksSubmitBet.activeSelf == true)
			{
				sbodGo = this.quickPicksSbOddItemsGo;
				playerSbGridGameobj = this.sbQuickPicksPlayerGridGo;
			}
			else
			{
				if(this.teamOrPlayerSbOddItemsGo != null)
				{
					sbodGo = this.teamOrPlayerSbOddItemsGo;
					playerSbGridGameobj = this.sbPlayerGridGo;
				}
			}
			
			#region destroy player grid items
			if(playerSbGridGameobj!=null)
			{
				NGUITools.DestroyChildren(playerSbGridGameobj.transform);
			}
			#endregion
			
			#endregion
		}
		else
		{
			if(this.propPicksSbOddItemsGo != null)
			{
				sbodGo = this.propPicksSbOddItemsGo;
			}
		}

		if(sbodGo != null)
		{
			NGUITools.DestroyChildren(sbodGo.transform);
		}

		#endregion

		GameObject pAmountLblParentGO = JalvabexUtils.GoWithTag("SBTotalBetAmtVal");
		if(pAmountLblParentGO != null)
		{
			UILabel totalPickAmountLbl = pAmountLblParentGO.GetComponent<UILabel>();
			totalPickAmountLbl.text = "0";
		}

		UpdateChipBalance(gamePlayInfo.ChipsBal);
		if(AbstractGamePlay.GameScreen.ShortQuickPicks.Equals(this.gameScreen) == false)
		{
			this.ChangeScreen(this.gameScreen);
		}
	}
	#region SHORT_QUICK_PICKS_SUBMIT_PICKS

	/// <summary>
	/// Builds one request from several pick groups. Each group keeps only rows whose label parses
	/// to a positive integer. For example, amounts "500", "0" and "250" give two items with Tpa 750
	/// and Tpc 2. Groups left empty are dropped.
	/// </summary>
	private void AddShortQuickPicks(List<Picks> picksList, HTTPResponseDelegate listener)
	{
		StatusDialog.Show();
		PlayFieldRequest data = new PlayFieldRequest();
		data.garsaVikToken = PlayerPrefs.GetString("SESID");
		
		data.userGameId = this.gamePlayInfo.UserGameId;
		data.userName = this.gamePlayInfo.UserName;
		data.pref = this.gamePlayInfo.Pref;
		for (int i = 0; i < picksList.Count; i++) {
			double tAmount = 0;
			int sAmounts = 0;
			List<PickItem> lstPickItems = new List<PickItem>();
			List<PickItem> lstNfyOdds = picksList[i].PickItems;
			for (int j = 0; j < lstNfyOdds.Count; j++) {
				PickItem pItem = lstNfyOdds[j];
				string fieldId = pItem.Pp + pItem.Pt + "_palbl";
				UILabel fieldLbl = GameObject.Find (fieldId).GetComponent<UILabel> ();
				int amount = 0;
				// A label holding a non-integer such as "500.5" fails int.TryParse, so that row is
				// skipped.
				if (int.TryParse(fieldLbl.text, out amount) && fieldLbl != null && amount > 0) {
					PickItem pItemN = new PickItem();
					pItemN.Pp = pItem.Pp;
					pItemN.Pa = amount;
					pItemN.Pt = pItem.Pt;
					pItemN.Pvn = pItem.Pvn;
					pItemN.Pvd = pItem.Pvd;
					sAmounts++;
					lstPickItems.Add (pItemN);
					tAmount += amount;
				}
			}
			if (lstPickItems.Count > 0) {
				Picks picks = new Picks();
				picks.Tpa = tAmount;
				picks.Tpc = sAmounts;
				picks.PickItems = lstPickItems;
				data.AddPicks(picks);
			}
		}
		// The request is sent with pc "SQP" and type "REG" only if at least one group was added.
		// When isTestLocal is true, it is built but never sent.
		if (data.TotalPicks > 0) {
			data.pc = "SQP";
			data.type = "REG";
			if(Constants.isTestLocal == false)
			{
				StatusDialog.Show();
				SendPlayFieldRequest.AddPicks(data, AddPicksListener);
			}
		} else {
			GarsaVik.Notifications.AlertDialog.Instance.Show(GarsaVik.Notifications.AlertDialog.GetSimpleAlertDialog(Localization.Get("GAMEPLAY_ALERT_MSG_ADD_PICK_AMOUNT_TO_SUBMIT")));
			StatusDialog.Hide();
		}
	}



	#endregion

	/// <summary>
	/// Collects positive integer amounts from the rows of one odds list into a single Picks group
	/// and sends it to the given listener. With no amounts, it shows an alert and hides the status
	/// dialog.
	/// </summary>
	protected override void AddPicks(Odds odds, string pc, HTTPResponseDelegate listener)
	{
		StatusDialog.Show();
		List<PickItem> lstPickItems = new List<PickItem>();
		int tAmount = 0;
		int sAmounts = 0;
		foreach(PickItem pItem in odds.OddItems)
		{
			string fieldId = pItem.Pp + pItem.Pt + "_palbl";
			UILabel fieldLbl = GameObject.Find(fieldId).GetComponent<UILabel>();
			int amount = 0;
			// The row's label object is read before any null check, so every odd item must have
			// its "_palbl" object in the scene.
			if(int.TryParse(fieldLbl.text, out amount) && fieldLbl != null && amount > 0)
			{
				PickItem pItemN = new PickItem();
				pItemN.Pp = pItem.Pp;
				pItemN.Pa = amount;
				pItemN.Pt = pItem.Pt;
				pItemN.Pvn = pItem.Pvn;
				pItemN.Pvd = pItem.Pvd;
				
				tAmount += amount;
				sAmounts ++;
				lstPickItems.Add(pItemN);
			}
		}
		if(sAmounts > 0)
		{
			PlayFieldRequest data = new PlayFieldRequest();
			data.garsaVikToken = PlayerPrefs.GetString("SESID");
			
			data.userGameId = this.gamePlayInfo.UserGameId;
			data.userName = this.gamePlayInfo.UserName;
			data.pref = this.gamePlayInfo.Pref;
			data.pc = pc;
			// The type is set only in SOC play mode. In other modes it keeps the request's
			// default.
			if(Constants.AppUserPlayMode == UserPlayMode.SOC)
			{
				data.type = "REG";
			}
			Picks picks = new Picks();
			picks.Tpa = tAmount;
			picks.Tpc = sAmounts;
			picks.PickItems = lstPickItems;
			
			data.AddPicks(picks);
			if(Constants.isTestLocal == false)
			{
				StatusDialog.Show();
				SendPlayFieldRequest.AddPicks(data, listener);
			}
		}
		else
		{
			GarsaVik.Notifications.AlertDialog.Instance.Show(GarsaVik.Notifications.AlertDialog.GetSimpleAlertDialog(Localization.Get("GAMEPLAY_ALERT_MSG_ADD_PICK_AMOUNT_TO_SUBMIT")));
			StatusDialog.Hide();
		}
	}
}
