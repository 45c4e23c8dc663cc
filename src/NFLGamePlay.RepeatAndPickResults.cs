/*
 * Repeats a player's earlier picks and shows settled pick results on the NFL gameplay screen.
 * RepeatPicks takes the stored repeat history for the current screen and checks its total against
 * the chip balance. It then sends the pick ids to the server, and AddPicksListener handles the
 * reply. The listener updates balance, rebuy count and picks left, merges the accepted picks into
 * the repeat histories and into the per-key totals in gamePlayInfo.BetAmtAccumulation, then
 * redraws the coins. PickResultHandler totals settled picks per key and shows the rushing/passing
 * special results at once. A coroutine chain then plays the win and loss animations and finally
 * passes the response to ProcessGameEventAndNotification.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using GarsaVik.Notifications;
using GarsaVik.GamePlay;
using GarsaVik.HTTPService;
using GarsaVik.LocationService;

public partial class NFLGamePlay : AbstractGamePlay 
{
	/// <summary>
	/// Resubmits the pick ids stored for the current screen's category. It returns early with an
	/// alert when there is no history, and silently when the stored total exceeds the chip balance.
	/// </summary>
	public void RepeatPicks()
	{
		// The alert here appears only when all five histories (team, player, quick, offense,
		// defense) are null or empty. One non-empty history is enough to go on, even if it belongs
		// to a different screen.
		if(gamePlayInfo.RepeatTeamPicks == null || gamePlayInfo.RepeatTeamPicks.PickIds == null || gamePlayInfo.RepeatTeamPicks.PickIds.Count <= 0)
		{
			if(gamePlayInfo.RepeatPlayerPicks == null || gamePlayInfo.RepeatPlayerPicks.PickIds == null || gamePlayInfo.RepeatPlayerPicks.PickIds.Count <= 0)
			{
				if(gamePlayInfo.RepeatQuickPicks == null || gamePlayInfo.RepeatQuickPicks.PickIds == null || gamePlayInfo.RepeatQuickPicks.PickIds.Count <= 0)
				{
					if(gamePlayInfo.RepeatPlayerPicksOffense == null || gamePlayInfo.RepeatPlayerPicksOffense.PickIds == null || gamePlayInfo.RepeatPlayerPicksOffense.PickIds.Count <= 0)
					{
						if(gamePlayInfo.RepeatPlayerPicksDefense == null || gamePlayInfo.RepeatPlayerPicksDefense.PickIds == null || gamePlayInfo.RepeatPlayerPicksDefense.PickIds.Count <= 0)
						{
							GarsaVik.Notifications.AlertDialog.Instance.Show(GarsaVik.Notifications.AlertDialog.GetSimpleAlertDialog(Localization.Get("GAMEPLAY_ALERT_MSG_NO_PREVIOUS_PICKS")));
							return;
						}
					}
				}
			}
		}
		
		// On a screen that none of the branches below handles, tpa stays 0 and pickIds stays null
		// while pc becomes "P".
		double tpa = 0d;
		List<int> pickIds = null;
		// Category code sent to the server: "QP", "SQP", "T" or "P". AddPicksListener and
		// GetGameScreenByPickCategory read the same codes back.
		string pc = null;   
		
		if(gameScreen.Equals(GameScreen.QuickPicks))
		{
			pc = "QP";
			if(gamePlayInfo.RepeatQuickPicks == null)
			{
				AlertDialog.Instance.Show(AlertDialog.GetSimpleAlertDialog(Localization.Get("GAMEPLAY_ALERT_MSG_NO_PREVIOUS_PICKS")));
				return;
			}
			tpa = gamePlayInfo.RepeatQuickPicks.Tpa;
			pickIds = gamePlayInfo.RepeatQuickPicks.PickIds;
		}
		else if(gameScreen.Equals(GameScreen.ShortQuickPicks))
		{
			pc = "SQP";
			// ShortQuickPicks repeats from the same RepeatQuickPicks history as QuickPicks; only
			// the code sent differs.
			if(gamePlayInfo.RepeatQuickPicks == null)
			{
				AlertDialog.Instance.Show(AlertDialog.GetSimpleAlertDialog(Localization.Get("GAMEPLAY_ALERT_MSG_NO_PREVIOUS_PICKS")));
				return;
			}
			tpa = gamePlayInfo.RepeatQuickPicks.Tpa;
			pickIds = gamePlayInfo.RepeatQuickPicks.PickIds;
		}
		else if(gameScreen.Equals(GameScreen.TeamPick))
		{
			pc = "T";
			if(gamePlayInfo.RepeatTeamPicks == null)
			{
				AlertDialog.Instance.Show(AlertDialog.GetSimpleAlertDialog(Localization.Get("GAMEPLAY_ALERT_MSG_NO_PREVIOUS_PICKS")));
				return;
			}
			tpa = gamePlayInfo.RepeatTeamPicks.Tpa;
			pickIds = gamePlayInfo.RepeatTeamPicks.PickIds;
		}
		else 
		{
			// pc is set before the switch, so only the PlayerPick case fills in tpa and pickIds.
			pc = "P";
			switch(gameScreen)
			{
			case GameScreen.PlayerPick:
				if(gamePlayInfo.RepeatPlayerPicks == null)
				{
					AlertDialog.Instance.Show(AlertDialog.GetSimpleAlertDialog(Localization.Get("GAMEPLAY_ALERT_MSG_NO_PREVIOUS_PICKS")));
					return;
				}
				tpa = gamePlayInfo.RepeatPlayerPicks.Tpa;
				pickIds = gamePlayInfo.RepeatPlayerPicks.PickIds;
				break;
			}
		}

		// The stake check uses the stored total of the history being repeated; the alert appears
		// only in SOC mode, other modes just return.
		if(tpa > gamePlayInfo.ChipsBal) 
		{
			if(Constants.AppUserPlayMode == UserPlayMode.SOC)
			{
				AlertDialogInfo alertInfo = AlertDialog.GetSimpleAlertDialog(Localization.Get("GAMEPLAY_ALERT_MSG_BET_AMOUNT_GREATER"));
				AlertDialog.Instance.Create(alertInfo);
			}
			StatusDialog.Hide();
			return;
		}
		
		
		// The busy dialog stays up until AddPicksListener hides it.
		StatusDialog.Show();
		
		PlayFieldRequest pfRequest = new PlayFieldRequest();
		// The session token is read from the PlayerPrefs key "SESID".
		pfRequest.garsaVikToken = PlayerPrefs.GetString("SESID");
		pfRequest.userGameId = gamePlayInfo.UserGameId;
		pfRequest.userName = gamePlayInfo.UserName;
		pfRequest.pref = gamePlayInfo.Pref;
		pfRequest.pc = pc;
		pfRequest.Pid = pickIds;
		
		// In local test mode no request is sent, so AddPicksListener is never called for this
		// repeat.
		if(!Constants.isTestLocal)
		{
			HTTPResponseDelegate responseDelegate = new HTTPResponseDelegate(AddPicksListener);		
			SendPlayFieldRequest.RepeatPicks(pfRequest, responseDelegate);
		}
	}

	/// <summary>
	/// Handles the server's answer to a pick submission. On success it applies the balance, picks
	/// left and rebuy count, then folds the accepted picks into the repeat histories and the stored
	/// per-key totals. On failure or server error it shows the server's alert.
	/// </summary>
	protected override void AddPicksListener( HTTPResponse response ) 
	{
		switch( response.responseStatus ) 
		{
		case ResponseStatus.Success:
			PlayFieldResponse pfRes = PlayFieldResponse.JSONToPlayField( response.responseData );
			if (pfRes != null && gamePlayInfo != null)
			{
				// A reply whose Pref differs from the current gamePlayInfo.Pref is dropped without
				// changing any state; a null Pref is accepted.
				if (pfRes.Pref != null && pfRes.Pref != gamePlayInfo.Pref)
				{
					StatusDialog.Hide();
					return;
				}
				gamePlayInfo.ChipsBal = pfRes.ChipsBal;
				gamePlayInfo.PicksLeft = pfRes.Pl;
				DisableAddChips();
				gamePlayInfo.RebuyCount = pfRes.Acc;
				// The run/pass flag is set at most once in FAN mode, by searching the raw JSON
				// text for the exact substrings "pp":"TMR" or "pp":"TMP".
				if(Constants.AppUserPlayMode == UserPlayMode.FAN && !isBetTeamRunOrPass)
				{
					if(response.responseData.Contains("\"pp\":\"TMR\"")
					   || response.responseData.Contains("\"pp\":\"TMP\"")){
						isBetTeamRunOrPass = true;
					}
				}
				UpdateChipBalance(gamePlayInfo.ChipsBal);
				GameObject go = JalvabexUtils.GoWithTag("HeaderPicksLeft");
				// A PicksLeft value of -1 leaves the header label unchanged.
				if(go != null && gamePlayInfo.PicksLeft != -1)
				{
					UILabel item = go.GetComponent<UILabel>();
					if(item != null)
						item.text = gamePlayInfo.PicksLeft.ToString();
				}

				if(pfRes.Pr != null && pfRes.Pr.Count > 0)
				{
					// isTag is true on every screen except PropPick and is passed to
					// SetCoinAnimation.
					bool isTag = false;
					if(!gameScreen.Equals(GameScreen.PropPick))
						isTag = true;
					List<Picks> picks = pfRes.Pr;

					// Holds the per-key sums for this reply only; they are merged into the stored
					// totals further down.
					Dictionary<string,double> BetAmtAccumulation = new Dictionary<string, double>();

					bool bIsMakingPickTR = false, bIsMakingPickTP = false, bIsMakingPickQP = false, bIsMakingPickPP = false, bIsMakingPickP = false;
					List<int> Pid_TR = null,Pid_TP = null, Pid_QP = null;
					double tpaTR = 0, tpaTP = 0, tpaQP = 0;

					// Whichever pick entry UI is open is closed before the amounts are drawn: the
					// submit screen if it is active, otherwise the popup picks.
					if(submitBet.activeSelf || quickPicksSubmitBet.activeSelf)
					{
						OnClickCloseSubmitBetScreen();
					}else
					{
						DestroyPopupPicks();
					}
					foreach(Picks pick in picks)
					{
						// Only picks with a positive id, amount and count and at least one item
						// are used; all others are skipped and added to no history or total.
						if(pick.Pid > 0 && pick.Tpa > 0 && pick.Tpc > 0 && pick.PickItems != null && pick.PickItems.Count > 0)
						{
							string key = null;
							// Quick picks of both codes are keyed by the first item's Pp and
							// gathered into one list.
							if(pick.Pc.Equals("QP") || pick.Pc.Equals("SQP"))
							{
								bIsMakingPickQP = true;

								key = pick.PickItems[0].Pp;

								if(Pid_QP == null)
									Pid_QP = new List<int>();
								Pid_QP.Add(pick.Pid);

								tpaQP += pick.Tpa;
							}else if(pick.Pc.Equals("T"))
							{
								bIsMakingPickTR = true;

								key = pick.PickItems[0].Pp;
								// When Upt is "DP", team picks still mark bIsMakingPickTR and add
								// to the totals, but they are not written to the repeat history.
								if((pfRes.Upt == null || !pfRes.Upt.Equals("DP")))
								{
									if(Pid_TR == null)
										Pid_TR = new List<int>();
									Pid_TR.Add(pick.Pid);
									tpaTR += pick.Tpa;
								}
							}else if(pick.Pc.Equals("P"))
							{
								bIsMakingPickTP = true;

								key = pick.PickItems[0].Pp;
								if(Pid_TP == null)
									Pid_TP = new List<int>();
								Pid_TP.Add(pick.Pid);
								tpaTP += pick.Tpa;
							}else
							{
								// Any other category is keyed by the first item's Pt instead of Pp
								// and goes into no repeat history.
								key = pick.PickItems[0].Pt;
							}
							// Picks with the same key are summed: amounts 10 then 15 on key "K"
							// leave 25. pick.Tpa itself is overwritten with the running sum. The
							// key must not be null, since Dictionary throws on a null key.
							if(BetAmtAccumulation.ContainsKey(key))
							{
								double tpa =0;
								BetAmtAccumulation.TryGetValue(key, out tpa);
								pick.Tpa += tpa;
								BetAmtAccumulation.Remove(key);
							}
							BetAmtAccumulation.Add(key, pick.Tpa);
						}
					}

					// Merge rule: a missing history is created from this reply. An existing one
					// whose Pref is empty or differs from the reply's is reset first, otherwise it
					// is added to. Example: same Pref, stored Tpa 30, tpaQP 20 gives 50, with the
					// new ids appended.
					if(Pid_QP != null && Pid_QP.Count > 0)
					{
						if(gamePlayInfo.RepeatQuickPicks == null)
						{
							gamePlayInfo.RepeatQuickPicks = new RepeatPicksInfo();
							gamePlayInfo.RepeatQuickPicks.Pref = pfRes.Pref;
							gamePlayInfo.RepeatQuickPicks.PickIds = new List<int>();
							gamePlayInfo.RepeatQuickPicks.Tpa = tpaQP;
						}else
						{
							if(gamePlayInfo.RepeatQuickPicks.Pref == null || gamePlayInfo.RepeatQuickPicks.Pref.Length <= 0 || gamePlayInfo.RepeatQuickPicks.Pref != pfRes.Pref)
							{
								gamePlayInfo.RepeatQuickPicks.PickIds.Clear();
								gamePlayInfo.RepeatQuickPicks.Pref = pfRes.Pref;
								gamePlayInfo.RepeatQuickPicks.Tpa = 0;
							}
							
							gamePlayInfo.RepeatQuickPicks.Tpa += tpaQP;
						}
						gamePlayInfo.RepeatQuickPicks.PickIds.AddRange(Pid_QP.ToArray());
					}

					if(Pid_TR != null && Pid_TR.Count > 0)
					{
						if(gamePlayInfo.RepeatTeamPicks == null)
						{
							gamePlayInfo.RepeatTeamPicks = new RepeatPicksInfo();
							gamePlayInfo.RepeatTeamPicks.Pref = pfRes.Pref;
							gamePlayInfo.RepeatTeamPicks.PickIds = new List<int>();
							gamePlayInfo.RepeatTeamPicks.Tpa = tpaTR;
						}else
						{
							if(gamePlayInfo.RepeatTeamPicks.Pref == null || gamePlayInfo.RepeatTeamPicks.Pref.Length <= 0 || gamePlayInfo.RepeatTeamPicks.Pref != pfRes.Pref)
							{
								gamePlayInfo.RepeatTeamPicks.PickIds.Clear();
								gamePlayInfo.RepeatTeamPicks.Pref = pfRes.Pref;
								gamePlayInfo.RepeatTeamPicks.Tpa = 0;
							}
							
							gamePlayInfo.RepeatTeamPicks.Tpa += tpaTR;
						}
						gamePlayInfo.RepeatTeamPicks.PickIds.AddRange(Pid_TR.ToArray());
					}

					// rpi starts as a new object that is never stored. Only on the PlayerPick
					// screen does it become gamePlayInfo.RepeatPlayerPicks, so only there do the
					// ids persist.
					if(Pid_TP != null && Pid_TP.Count > 0)
					{
						RepeatPicksInfo rpi = new RepeatPicksInfo();
						switch(gameScreen)
						{
						case GameScreen.PlayerPick:
							if(gamePlayInfo.RepeatPlayerPicks == null)
							{
								gamePlayInfo.RepeatPlayerPicks = new RepeatPicksInfo();
							}
							rpi = gamePlayInfo.RepeatPlayerPicks;
							break;
						}
						// A history counts as new when its PickIds list is null, because the
						// PlayerPick case may have just created an empty object.
						if(rpi.PickIds == null)
						{
							rpi.Pref = pfRes.Pref;
							rpi.PickIds = new List<int>();
							rpi.Tpa = tpaTP;
						}else
						{
							if(rpi.Pref == null || rpi.Pref.Length <= 0 || rpi.Pref != pfRes.Pref)
							{
								rpi.PickIds.Clear();
								rpi.Pref = pfRes.Pref;
								rpi.Tpa = 0;
							}
							
							rpi.Tpa += tpaTP;
						}
						rpi.PickIds.AddRange(Pid_TP.ToArray());
					}

					Dictionary<string, double> accumPickAmount = new Dictionary<string, double>();

					if(gamePlayInfo.BetAmtAccumulation == null)
					{
						gamePlayInfo.BetAmtAccumulation = new Dictionary<string, double>();
					}

					// accumPickAmount now refers to the stored dictionary itself, so the merge
					// below persists in gamePlayInfo; the dictionary created above is discarded.
					accumPickAmount = gamePlayInfo.BetAmtAccumulation;

					// For each category that just received picks, its repeat option is disabled,
					// the repeat buttons are refreshed and isRegularPick is set.
					if(bIsMakingPickQP && gamePlayInfo.RepeatQuickPicks != null)
					{
						gamePlayInfo.RepeatQuickPicks.IsEnabled = false;
						EnableOrDisableRepeatPicks();
						isRegularPick = true;
					}
					if(bIsMakingPickTR && gamePlayInfo.RepeatTeamPicks != null)
					{
						gamePlayInfo.RepeatTeamPicks.IsEnabled = false;
						EnableOrDisableRepeatPicks();
						isRegularPick = true;
					}
					if(bIsMakingPickTP && gamePlayInfo.RepeatPlayerPicks != null)
					{
						gamePlayInfo.RepeatPlayerPicks.IsEnabled = false;
						EnableOrDisableRepeatPicks();
						isRegularPick = true;
					}
	
					// Adds this reply's sums to the stored totals and shows the combined figure.
					// Example: stored 40 plus new 25 gives 65 for that key. The key is removed and
					// re-added because Add throws on an existing key.
					foreach(string key in BetAmtAccumulation.Keys)
					{
						double currentAmout = 0;
						if(BetAmtAccumulation.TryGetValue(key, out currentAmout)){
							if(accumPickAmount.ContainsKey(key)){
								double accumulationAmount =0;
								accumPickAmount.TryGetValue(key, out accumulationAmount);
								currentAmout += accumulationAmount;
								accumPickAmount.Remove(key);
							}
							accumPickAmount.Add(key, currentAmout);
							// On the short quick picks screen, the first row whose Pp matches gets
							// the amount, the bet label is reset to "0" and the footer switches to
							// repeat. On other screens a coin animation is shown at the key.
							if(GameScreen.ShortQuickPicks.Equals(gameScreen))
							{
								SBOddItemHandler[] sbOddItemHandlers = _shortQuickPicks_UITable.GetComponentsInChildren<SBOddItemHandler>(true);
								foreach(SBOddItemHandler sbOddItemHandler in sbOddItemHandlers)
								{
									PickItem pickItem = sbOddItemHandler.PickInfo;
									if(pickItem != null && pickItem.Pp == key)
									{
										sbOddItemHandler.SetPickAmount(currentAmout, "SQP");
										break;
									}
								}

								_shortQuickPicksBetAmount_UILabel.text = "0";

								_footerRepeatPick.SetActive(true);
								_footerSubmitPick.SetActive(false);
							}
							else
							{
								SetCoinAnimation(key, isTag, currentAmout, pfRes.Upt, true);
							}
						}
					}
				}
			}
			else if (response.alertinfo != null)
			{
				// A successful status without a usable play field still shows the server's alert,
				// with its action handled by NetworkConnectionManager.
				response.alertinfo.actionCB = NetworkConnectionManager.AlertDialogActionListener;
				AlertDialog.Instance.Create(response.alertinfo);
			}

			break;
		case ResponseStatus.Fail:
		case ResponseStatus.ServerError:
			if (response.alertinfo != null)
			{
				// The alert is shown only when it has no aId or when its aId equals the current
				// Pref.
				if (response.alertinfo.aId == null || response.alertinfo.aId.Length == 0
				    || response.alertinfo.aId == gamePlayInfo.Pref)
				{
					if (response.alertinfo.message != null && response.alertinfo.message.actions != null &&
					    response.alertinfo.message.actions.Count > 0 &&
					    response.alertinfo.message.actions[0].command != null &&
					    response.alertinfo.message.actions[0].command == "DENYBET")
					{
						// The DENYBET command is cleared before the alert is created, and the
						// denial is handled here by DenySubmitBet. The variant depends on whether
						// a submit screen is open.
						response.alertinfo.message.actions[0].command = string.Empty;
						
						if(submitBet.activeSelf || quickPicksSubmitBet.activeSelf)
						{
							DenySubmitBet("DENYBET_REGULAR");
						}else
						{
							DenySubmitBet("DENYBET_POPUP_PICKS");
						}
					}											    
					AlertDialog.Instance.Create(response.alertinfo);
				}
			}
			break;
		default:
			JalvabexUtils.Log("default : "+ response.responseData.ToString(), 300);		
			break;
		}
		
		// Reached after every branch except the Pref mismatch, which hides the dialog itself
		// before returning.
		StatusDialog.Hide();
	}

	/// <summary>
	/// Builds one summed result per Pp key from the settled picks and shows the TKR/TPR/TPA results
	/// right away. It then closes SOC betting and starts the delayed animation coroutine.
	/// </summary>
	protected override void PickResultHandler(PlayFieldResponse pfRes)
    {       
        if (pfRes == null)
            return;
        
		List<Picks> pickResult = pfRes.Pr;
		bool winAni = false;
		if(pickResult != null && pickResult.Count > 0)
		{
			Dictionary<string,Picks> betResultItem = new Dictionary<string,Picks>();

			Picks pickQR = null;
			Picks pickPT = null;

			List<int> Pid_TR = null,Pid_TP = null;
			double tpaTR = 0, tpaTP = 0;

			foreach(Picks pick in pickResult)
			{
				if(pick != null && pick.Pid > 0 && pick.PickItems != null && pick.PickItems.Count > 0)
				{
					/**Dont Add tKR (Rushing  tPR(Passing Attempt) and tPA(Passer) picks, it will handle seperatelt
					 **/
					Picks totalPick = null;
					// Only the last TKR/TPR pick and the last TPA pick are kept; they are drawn
					// separately and left out of betResultItem.
					if( ( pick.Type != null && (pick.Type.Equals("TKR")|| pick.Type.Equals("TPR") || pick.Type.Equals("TPA")))) 
					{
						if(pick.Type.Equals("TPA"))
						{
							pickPT = pick;
						}
						else 
						{
							pickQR = pick;
						}
						continue;
					}
					
					string key = pick.PickItems[0].Pp;
					// Example: two picks on key "K" with Tpa 10 and 5 and Tps 0 and 12 sum to Tpa
					// 15 and Tps 12, so the key counts as a win. Pc, Pid and Type come from the
					// first pick.
					if(betResultItem.Count > 0 && betResultItem.ContainsKey(key))
					{	
						if(betResultItem.TryGetValue(key, out totalPick))
						{
							totalPick.Tpa += pick.Tpa;
							totalPick.Tpc += pick.Tpc;
							totalPick.Tps += pick.Tps;
						}
					}
					else
					{
						// The total is a new Picks object, so the response's own picks are not
						// changed here.
						totalPick = new Picks();
						totalPick.Pp = key;
						totalPick.Pc = pick.Pc;
						totalPick.Tpa = pick.Tpa;
						totalPick.Tps = pick.Tps;
						totalPick.Tpc = pick.Tpc;
						totalPick.Pid = pick.Pid;		
						totalPick.Type = pick.Type;

						betResultItem.Add(key, totalPick);
					}
				}
			}

			RemoveAllCoinAnimation();
			if(pickQR != null && pickQR.PickItems != null && pickQR.PickItems.Count > 0)
			{
				foreach(PickItem pi in pickQR.PickItems)
				{
					//Validate if any non zero amount won.
					if(pi.Ps > 0)
					{
						winAni = true;
					}
					// Scene objects are looked up by name, built as Pp + Pt + a suffix such as
					// "_ps_", "_coin_", "_win_" or "_lost_" + the pick id. Missing objects are
					// skipped.
					GameObject go = GameObject.Find(pi.Pp + pi.Pt + "_ps_"+pickQR.Pid);
					if(go != null)
					{
						UILabel prize = go.GetComponent<UILabel>();
						prize.text = pi.Ps.ToString();
					}
					GameObject coin = null;
					go = GameObject.Find(pi.Pp + pi.Pt + "_coin_" + pickQR.Pid);
					if (go != null) {
						go.SetActive (false);
					}
					if(pi.Ps > 0)
					{
						coin = GameObject.Find(pi.Pp + pi.Pt + "_win_" + pickQR.Pid);
						if(coin != null)
						{
							GameObject text = GameObject.Find(pi.Pp + pi.Pt + "_winTxt_" +pickQR.Pid);
							if(text != null)
							{
								UILabel label = text.GetComponent<UILabel>();
								label.text = Localization.Get("COMMON_LABEL_WIN");
							}
							TweenScale scaleTween = coin.GetComponent<TweenScale>();
							if(scaleTween != null)
								scaleTween.PlayForward();
						}
					}
					else
					{
						coin = GameObject.Find(pi.Pp + pi.Pt + "_lost_" + pickQR.Pid);
						if(coin != null)
						{
							TweenAlpha alphaTween = coin.GetComponent<TweenAlpha>();
							if(alphaTween != null)
								alphaTween.PlayForward();
						}
					}
				}
			}

			if(pickPT != null && pickPT.PickItems != null && pickPT.PickItems.Count > 0)
			{
				// Popup rows are matched to result items on both Pp and Pt; every row is compared
				// with every item.
				GameObject go = JalvabexUtils.GoWithTag("PATPopup");
				if(go != null)
				{
					SBOddItemHandler[] SBRewards = go.GetComponentsInChildren<SBOddItemHandler>(true);
					
					foreach(SBOddItemHandler sbOddItem in SBRewards)
					{
						foreach(PickItem pi in pickPT.PickItems)
						{
							if (sbOddItem.PickInfo.Pp.Equals(pi.Pp) && sbOddItem.PickInfo.Pt.Equals(pi.Pt))
							{
								if(pi.Ps > 0)
								{
									winAni = true;
									sbOddItem.sbOddItems.pickResultDet.winMarker.gameObject.SetActive(true);
									sbOddItem.sbOddItems.pickResultDet.winOrLoss.text = Localization.Get("COMMON_LABEL_WIN");
								}else
								{
									sbOddItem.sbOddItems.pickResultDet.lostMarker.gameObject.SetActive(true);
								}
							}
						}
					}
				}
			}

			// The result animations wait 1 second only on the short quick picks screen while bets
			// are allowed; otherwise they start after a zero wait.
			float delay = 0;

			if(GameScreen.ShortQuickPicks.Equals(gameScreen) && gamePlayInfo.IsBetAllowed)
			{
				//Disable SQP list so it doesn't poll for picks.
				EnableOrDisableShortQuickPicks(false);
				delay = 1.0f;
			}

			// In SOC mode the arrival of results resets the countdown and closes betting.
			if(Constants.AppUserPlayMode == UserPlayMode.SOC && gamePlayInfo != null && gamePlayInfo.IsBetAllowed)
			{
				ResetCountDown();
				gamePlayInfo.IsBetAllowed = false;
			}

            // winAni carries over any win found so far; the coroutine can still set it from the
            // summed picks.
            StartCoroutine (PickResultDelayHandler(delay, pfRes, betResultItem, winAni));           
        }
    }
    

	/// <summary>
	/// After the delay, plays a win or loss animation for each summed key. A win also triggers the
	/// reward animation, but only when the pick's category maps to the screen currently shown.
	/// </summary>
	private IEnumerator PickResultDelayHandler(float delay, PlayFieldResponse pfRes, Dictionary<string,Picks> betResultItem, bool winAni)
	{
		yield return new WaitForSeconds (delay);

		if(betResultItem.Count > 0)
		{
			//playerstats tags
			bool isTagged = false;
			
			if(!gameScreen.Equals(GameScreen.PropPick))
				isTagged = true;
			
			Dictionary<string, Picks>.KeyCollection keyColl = betResultItem.Keys;
			foreach (string key in keyColl)
			{
				Picks lPick = null;
				if(betResultItem.TryGetValue(key, out lPick))
				{                    
					if(lPick != null)
					{
						if(lPick.Tps > 0)
						{
							winAni = true;
						}
						if(lPick.Tps > 0)
						{
                            SetResultAnimation(key, isTagged, true);
							// Example: a pick with Pc "T" shows its reward on the TeamPick screen
							// but only the result animation on any other screen.
							GameScreen gs = GetGameScreenByPickCategory(lPick.Pc);
							if(gameScreen == gs)
							{
								ShowWinnerRewardAnimation(key);
							}
						}
						else
						{
							if(GameScreen.ShortQuickPicks.Equals(gameScreen))
							{
								SBOddItemHandler[] sbOddItemHandlers = _shortQuickPicks_UITable.GetComponentsInChildren<SBOddItemHandler>(true);
								foreach(SBOddItemHandler sbOddItemHandler in sbOddItemHandlers)
								{
									if(sbOddItemHandler.PickInfo != null &&  sbOddItemHandler.PickInfo.Pp == key)
									{
										sbOddItemHandler.ShowLostAnimation();
										break;
									}
								}
							}
							else
							{
								SetResultAnimation(key, isTagged, false);
							}
						}
					}
				}
			}
		}
		if(winAni)
		{
			//Show the amount increment in the header
			ShowWinnerRewardAnimationInHeader();
		}
		// WinnerAnimation cleanup and the follow-up coroutine are both started now and each waits
		// 2 seconds, so they run side by side.
		RemoveWinnerAnimation();
		
		// Started by name, which allows one argument and lets StopCoroutine stop it by the same
		// name.
		StartCoroutine("WaitTillResultAnimationEnds", pfRes);
	}

	private IEnumerator WaitTillResultAnimationEnds(PlayFieldResponse pfRes)
	{
        yield return new WaitForSeconds(2f);
        // gamePlayInfo is checked again after the wait; if it is null, event processing is
        // skipped.
        if (gamePlayInfo != null)
        {
            ProcessGameEventAndNotification(pfRes);
        }
    }

    /// <summary>
    /// Maps a pick category code back to its screen; any unlisted code returns NONE. A null pc
    /// throws at the first Equals.
    /// </summary>
    private GameScreen GetGameScreenByPickCategory(string pc)
	{
		if(pc.Equals ("QP"))
		{
			return GameScreen.QuickPicks;
		}
		else if(pc.Equals("T"))
		{
			return GameScreen.TeamPick;
		}
		else if(pc.Equals("P"))
		{
			return GameScreen.PlayerPick;
		}
		else if(pc.Equals("PP"))
		{
			return GameScreen.PropPick;
		}
		else if(pc.Equals("SQP"))
		{
			return GameScreen.ShortQuickPicks;
		}
		return GameScreen.NONE;
	}

	/// <summary>
	/// Sets the result animation.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="isPlayerOrTeamScreen">[true] for Team and Player Pick and [false] for other screens</param>
	/// <param name="isWin">"[true] if user won else [false]</param>
	private void SetResultAnimation(string key, bool isPlayerOrTeamScreen, bool isWin)
	{
		// On the short quick picks screen the matching row plays its own animation, and
		// isPlayerOrTeamScreen is ignored.
		if(GameScreen.ShortQuickPicks.Equals(gameScreen))
		{
			SBOddItemHandler[] sbOddItemHandlers = _shortQuickPicks_UITable.GetComponentsInChildren<SBOddItemHandler>(true);
			foreach(SBOddItemHandler sbOddItemHandler in sbOddItemHandlers)
			{
				PickItem pickItem = sbOddItemHandler.PickInfo;
				if( pickItem != null && key.Equals(pickItem.Pp))
				{
					if(isWin)
					{
						sbOddItemHandler.ShowWinnerAnimation();
					}
					else
					{
						sbOddItemHandler.ShowLostAnimation();
					}
					break;
				}
			}
		}
		else
		{
			GameObject go = null;
			if(key != null && key.Length > 0)
			{
				if(isPlayerOrTeamScreen)
				{
					// FindGameObjectWithTag throws when the tag is not defined; the exception is
					// logged and the key simply gets no animation.
					try{
						go = GameObject.FindGameObjectWithTag(key);
					} catch (System.Exception ex)
					{
						JalvabexUtils.Log(ex.Message , 300);
					}
				}
				else
				{
					// Outside team and player screens, the target is found by object name rather
					// than by tag.
					go = GameObject.Find(key);
				}
			}
			if(go != null)
			{
				GameObject animation = null;
				if(isWin)
				{
					// Wins use the same prefab on every screen, while losses pick a prefab by
					// screen type. The prefab is loaded from Resources and added as a child of the
					// target.
					animation = Resources.Load("WinnerAnimation", typeof(GameObject)) as GameObject;
				}
				else if(isPlayerOrTeamScreen)
				{
					animation = Resources.Load("TeamPicksAndPlayerPicks_LostAnimation", typeof(GameObject)) as GameObject;
				}
				else
				{					
					animation = Resources.Load("BetLostAnimation", typeof(GameObject)) as GameObject;	
				}
				if(animation != null)
				{
					NGUITools.AddChild(go, animation);				
				}
			}
		}
	}

	/// <summary>
	/// Shows the winner reward animation.
	/// </summary>
	/// <param name="key">Key.</param> name of the go with winner
	private void ShowWinnerRewardAnimation(string key)
	{
		GameObject go = null;
		try{
			// The reward holder is tagged with the key plus "RA". An undefined tag throws, and the
			// exception is ignored, which leaves go null.
			go = GameObject.FindGameObjectWithTag(key + "RA");
		} catch (System.Exception)
		{
		}
		if(go != null)
		{
			int count = go.transform.childCount;
			// Every child of the holder is activated, so each one plays its reward.
			for(int i = 0; i < count; i++)
			{
				Transform rewardAnimation = go.transform.GetChild(i);
				if(rewardAnimation != null)
				{
					rewardAnimation.gameObject.SetActive(true);					
				}
			}
		}
	}

	private void RemoveWinnerAnimation()
	{
		StartCoroutine("DestroyWinnerAnimation");
	}

	/// <summary>
	/// Two seconds later, destroys every WinnerAnimation component's object under UIRoot, inactive
	/// ones included.
	/// </summary>
	private IEnumerator DestroyWinnerAnimation()
	{
        //Don't consider other tags. Only WinnerAnimation instances should destory.
        yield return new WaitForSeconds(2f);
		GameObject rootGO = GameObject.FindGameObjectWithTag("UIRoot");
		if(rootGO != null)
		{
			WinnerAnimation[] winAniList = rootGO.GetComponentsInChildren<WinnerAnimation>(true);
			foreach(WinnerAnimation winAniComp in winAniList)
			{
				NGUITools.DestroyImmediate(winAniComp.gameObject);
			}
		}
	}

	/// <summary>
	/// Plays the score update spark animation.
	/// </summary>
	private void PlayScoreUpdateSparkAnimation()
	{
		if(headerRewardGO != null)
		{
			// If the header reward is already showing, its particles are stopped and it is
			// deactivated first, so the activation below starts from a reset state.
			if(headerRewardGO.activeSelf)
			{
				ResetScoreUpdateSparkAnimation();
			}
			headerRewardGO.SetActive (true);
		}		
	}

	/// <summary>
	/// Resets the score update spark animation.
	/// </summary>
	private void ResetScoreUpdateSparkAnimation()
	{
		if(headerRewardGO != null)
		{
			ParticleSystem[] partiSysList = headerRewardGO.GetComponentsInChildren<ParticleSystem>(true);
			foreach(ParticleSystem partiSys in partiSysList)
			{
				if(partiSys != null && partiSys.isPlaying)
				{
					partiSys.Stop();
				}
			}
			headerRewardGO.SetActive (false);
		}		
	}

	private void ShowWinnerRewardAnimationInHeader()
	{
		//Play Spark Animation
		PlayScoreUpdateSparkAnimation();

		// The hide coroutine is started by name right after the spark animation begins.
		StartCoroutine("HideWinnerRewardAnimation");
	}
	/// <summary>
	/// Plays the text zoom animation.	
	/// </summary>
	/// <param name="Go">Go.</param> gameObject
	private void PlayTextZoomAnimation(GameObject Go)
	{
		if(Go != null)
		{
			TweenScale tweenScaleAfter	= Go.AddComponent<TweenScale>();
			tweenScaleAfter.from 		= new Vector3(1f, 1f, 1f);
			tweenScaleAfter.to 			= new Vector3(1.5f, 1.5f, 1.5f);
			tweenScaleAfter.duration 	= 0.4f;
			tweenScaleAfter.delay 		= 0;
			
			EventDelegate del 			= new EventDelegate(this, "RemoveComponent");
			// The single RemoveComponent argument is set to this tween, so the tween removes its
			// own component when it finishes.
			del.parameters[0].value 	= tweenScaleAfter;
			MonoBehaviorExt.AttachTo(del, tweenScaleAfter.onFinished);
			
			TweenScale tweenScalePresent	= Go.AddComponent<TweenScale>();
			tweenScalePresent.from 			= new Vector3(1.5f, 1.5f, 1.5f);
			tweenScalePresent.to 			= new Vector3(1f, 1f, 1f);
			tweenScalePresent.duration 		= 0.3f;
			tweenScalePresent.delay 		= 0.5f;			
			
			EventDelegate presentDel 		= new EventDelegate(this, "RemoveComponent");
			presentDel.parameters[0].value 	= tweenScalePresent;
			MonoBehaviorExt.AttachTo(presentDel, tweenScalePresent.onFinished);
		}
	}
}
