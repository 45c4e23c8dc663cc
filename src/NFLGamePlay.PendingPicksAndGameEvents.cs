/*
 * Keeps the client's record of on-deck pending picks in step with play-field responses, and drives
 * the header, footer and reward animations that show it. Pending picks live in
 * gamePlayInfo.OdpeList, keyed by play reference, and PendingPicksCount is recomputed from that
 * dictionary's size after each add or removal. UpdatePendingEventsDetails then refreshes the
 * header badge and, when asked, an open panel. GameEventsHandler is the entry point for each
 * response: game results, handled notifications and responses for another user game end it early.
 * Otherwise it refills header, footer and recap, then handles refunds, resolutions, and pick
 * results or play changes, in that order. The reward coroutines wait three seconds before stopping
 * and hiding their particle effects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GarsaVik;
using GarsaVik.GamePlay;
using GarsaVik.GameData;
using GarsaVik.HTTPService;
using GarsaVik.LocationService;
using GarsaVik.Asset;
using GarsaVik.Notifications;

public partial class NFLGamePlay : AbstractGamePlay {
	
	#region PendingPicks
	/*
	 * 
	 * 		PENDING PICKS
	 * 
	 * 
	 */
	
	public IEnumerator HideWinnerRewardAnimation() {
		// The delay lets the reward particles play before they are torn down; as an IEnumerator
		// this only runs when started with StartCoroutine.
		yield return new WaitForSeconds(3.0f);
		if(headerCurrentPlayerScoreLabel != null) {
			PlayTextZoomAnimation(headerCurrentPlayerScoreLabel.gameObject);
		}
		ResetScoreUpdateSparkAnimation();
			
		if(teamPickRewardGO != null) {
			// Passing true includes inactive children, so effects already hidden are found too;
			// each is stopped if playing and then deactivated, and the five blocks below repeat
			// this for the other reward objects.
			ParticleSystem[] tpRPSList = teamPickRewardGO.GetComponentsInChildren<ParticleSystem>(true);
			foreach(ParticleSystem tpRPS in tpRPSList) {
				if(tpRPS != null && tpRPS.isPlaying) {
					tpRPS.Stop();
				}
				tpRPS.gameObject.SetActive(false);
			}
		}
		if(playerPickRewardGO != null) {
			ParticleSystem[] pRPSList = playerPickRewardGO.GetComponentsInChildren<ParticleSystem>(true);
			foreach(ParticleSystem pRPS in pRPSList) {
				if(pRPS != null && pRPS.isPlaying) {
					pRPS.Stop();
				}
				pRPS.gameObject.SetActive(false);
			}
		}
		if(quickPicksRewardGO != null) {
			ParticleSystem[] pRPSList = quickPicksRewardGO.GetComponentsInChildren<ParticleSystem>(true);
			foreach(ParticleSystem pRPS in pRPSList) {
				if(pRPS != null && pRPS.isPlaying) {
					pRPS.Stop();
				}
				pRPS.gameObject.SetActive(false);
			}
		}
		if(shortQuickPicksRewardGO != null) {
			ParticleSystem[] pRPSList = shortQuickPicksRewardGO.GetComponentsInChildren<ParticleSystem>(true);
			foreach(ParticleSystem pRPS in pRPSList) {
				if(pRPS != null && pRPS.isPlaying) {
					pRPS.Stop();
				}
				pRPS.gameObject.SetActive(false);
			}
		}
		if(drivePicksRewardOffenseGo != null) {
			ParticleSystem[] pRPSList = drivePicksRewardOffenseGo.GetComponentsInChildren<ParticleSystem>(true);
			foreach(ParticleSystem pRPS in pRPSList) {
				if(pRPS != null && pRPS.isPlaying) {
					pRPS.Stop();
				}
				pRPS.gameObject.SetActive(false);
			}
		}
		if(drivePicksRewardDefenseGo != null) {
			ParticleSystem[] pRPSList = drivePicksRewardDefenseGo.GetComponentsInChildren<ParticleSystem>(true);
			foreach(ParticleSystem pRPS in pRPSList) {
				if(pRPS != null && pRPS.isPlaying) {
					pRPS.Stop();
				}
				pRPS.gameObject.SetActive(false);
			}
		}
	}
	
	#region Pending Picks Reward Animation
	
	public IEnumerator HidePendingPicksRewardAnimation() {
		// Started by name from ShowPendingPicksRewardAnimation; the final call passes no list
		// flag, so only the header badge is refreshed, not the panel.
		yield return new WaitForSeconds(3.0f);
		ResetPendingPicksRewardAnimation();
		ResetScoreUpdateSparkAnimation();
		if(headerCurrentPlayerScoreLabel != null) {
			PlayTextZoomAnimation(headerCurrentPlayerScoreLabel.gameObject);
		}
		UpdatePendingEventsDetails();
	}
	
	private void ResetPendingPicksRewardAnimation() {
		
		if(PendingPickRewardGO != null) {
			// Only the ParticleSystem on PendingPickRewardGO itself is read, not those on its
			// children.
			ParticleSystem rewardPS = PendingPickRewardGO.GetComponent<ParticleSystem>();
			if(rewardPS.isPlaying) {
				rewardPS.Stop();
			}
			rewardPS.gameObject.SetActive(false);
		}
	}
	#endregion
	
	#region Pending Picks Update Handler
	private void OnDeckPendingPicksHandler(OnDeckPendingEvent odpe) {
		if(odpe != null) {
			if(gamePlayInfo.OdpeList == null)
				gamePlayInfo.OdpeList = new Dictionary<string, OnDeckPendingEvent>();
			if(odpe.Pref != null && odpe.Pref.Length > 0) {
				JalvabexUtils.Log("[OnDeckPendingPicksHandler] : " + odpe.Pref, 300);
				// Acts as an upsert: removing an existing key before Add avoids the duplicate-key
				// exception, so a repeated event replaces the stored one. Example: keys "a","b"
				// plus event "b" gives a count of 2. Events with a null or empty Pref are ignored.
				if(gamePlayInfo.OdpeList.ContainsKey(odpe.Pref)) {
					gamePlayInfo.OdpeList.Remove(odpe.Pref);
				} 
				gamePlayInfo.OdpeList.Add(odpe.Pref, odpe);
				gamePlayInfo.PendingPicksCount = gamePlayInfo.OdpeList.Count;
				// The true flag refreshes the panel as well, but only if one is already open.
				UpdatePendingEventsDetails(true);
			}
		}
	}
	#endregion
	
	#region Pending Picks Request & Response Callback
	/* Pending Picks Message Code */
	private void UpdatePendingEventsDetails(bool isUpdatePEList = false) {
		// The header is refreshed on every call; the panel is rebuilt only when isUpdatePEList is
		// true and an instance exists, so this never opens a closed panel.
		JalvabexUtils.Log("**** Pending picks count : " + gamePlayInfo.PendingPicksCount, 300);
		UpdatePendingPicksHeader();
		if(isUpdatePEList) {
			if(pendingPicksPanelGo != null) {
				ShowAndUpdatePendingPicksPanel();
			}
		}
	}
	
	private bool getPendingPicksList() {
		gamePlayInfo.IsPendingPicksAvailable = true;
		if(gamePlayInfo != null && gamePlayInfo.IsPendingPicksAvailable) {
			// The request carries the session token stored under "SESID" in PlayerPrefs and the
			// current user game id, with IsData as the string "false". When Constants.isTestLocal
			// is set no request is sent, but the method still returns true.
			PlayFieldRequest request = new PlayFieldRequest();
			request.garsaVikToken = PlayerPrefs.GetString("SESID");
			request.userGameId = gamePlayInfo.UserGameId;
			request.IsData = "false";
			if(!Constants.isTestLocal) {
				SendPlayFieldRequest.GetPendingPicks(request, PendingPicksListener);
			}
			return true;
		} else {
			return false;
		}
	}
	
	
	private void PendingPicksListener(HTTPResponse response) {
		switch(response.responseStatus) {
		case ResponseStatus.Success:
			// On success the server's list replaces local state. The count is first taken from
			// PendingCount and the dictionary is cleared. Each OnDeckPref is then re-added through
			// OnDeckPendingPicksHandler, which overwrites the count with the dictionary size.
			// Example: PendingCount 3 with prefs ["x","x","y"] ends with a count of 2. If
			// OnDeckPref is null, PendingCount stands.
			PendingPicksResponse parsedResponse = PendingPicksResponse.Parse(response.responseData);
			if(parsedResponse != null && gamePlayInfo != null) {
				gamePlayInfo.IsPendingPicksAvailable = false;
				gamePlayInfo.PendingPicksCount = parsedResponse.PendingCount;
				if(gamePlayInfo.OdpeList != null) {
					gamePlayInfo.OdpeList.Clear();
				}
				if(parsedResponse.OnDeckPref != null) {
					
					foreach(string pref in parsedResponse.OnDeckPref) {
						OnDeckPendingEvent odpe = new OnDeckPendingEvent();
						odpe.Pref = pref;
						OnDeckPendingPicksHandler(odpe);
					}
				}
			}
			break;
		case ResponseStatus.Fail:
			break;
		case ResponseStatus.ServerError:
			break;
		}
		// Fail and ServerError leave state untouched, but the header is refreshed for every
		// status.
		UpdatePendingEventsDetails();
	}
	#endregion
	
	public void OnClickPendingPicks() {
		// An existing panel instance is treated as open, so the click closes it; otherwise it
		// tries to open it, which does nothing while the count is zero.
		if(pendingPicksPanelGo != null) {
			HidePendingPicksPanel();
		} else {
			ShowAndUpdatePendingPicksPanel();
		}
	}
	
	private void UpdatePendingPicksHeader() {
		// Does nothing unless both the coin object and the count label exist. A count of zero or
		// less clears the label, hides the badge, closes the panel and disables the button.
		if(_PendingPicksCoinGo != null && _PendingPicksCountLabel != null) {
			if(gamePlayInfo != null && gamePlayInfo.PendingPicksCount > 0) {
				_PendingPicksCoinGo.SetActive(true);
				_PendingPicksCountLabel.text = gamePlayInfo.PendingPicksCount.ToString();
				if(_PendingPicksBtn != null) {
					_PendingPicksBtn.isEnabled = true;
				}
			} else {
				_PendingPicksCountLabel.text = string.Empty;
				_PendingPicksCoinGo.SetActive(false); 
				HidePendingPicksPanel();
				if(_PendingPicksBtn != null) {
					_PendingPicksBtn.isEnabled = false;
				}
			}
		}
	}
	
	public void ClearPendingPicks() {
		if(gamePlayInfo != null) {
			// Zeroing the count sends UpdatePendingPicksHeader down its empty branch, which also
			// closes the panel and disables the button. This method's name is handed to the panel
			// as one of its data strings.
			gamePlayInfo.PendingPicksCount = 0;
			if(gamePlayInfo.OdpeList != null)
				gamePlayInfo.OdpeList.Clear();
			UpdatePendingPicksHeader();
		}
	}
	
	#region Pending Picks Won/Refund Update & Animation Handler
	private void ShowPendingPicksRewardAnimation() {
		// Resetting first restarts an effect that is still running. Starting the coroutine with a
		// string name is what lets StopCoroutine stop it by that name.
		ResetPendingPicksRewardAnimation();
		PendingPickRewardGO.SetActive(true);
		PlayScoreUpdateSparkAnimation();
		if(_PendingPicksCountLabel != null) {
			_PendingPicksCountLabel.text = gamePlayInfo.PendingPicksCount.ToString();
		}
		StartCoroutine("HidePendingPicksRewardAnimation");
	}	
	#endregion
	
	#region Show & Hide Pending Picks Panel
	private void ShowAndUpdatePendingPicksPanel() {
		// Opens only when the count is positive. An existing instance is reused; otherwise the
		// prefab is added under rootGO. SetData is called in both cases, so the panel always gets
		// the current id and count, followed by two method names on this object.
		if(gamePlayInfo != null && gamePlayInfo.PendingPicksCount > 0) {
			pendingpicksSprite.flip = UIBasicSprite.Flip.Vertically;
			if(pendingPicksPanelGo == null) {
				pendingPicksPanelGo = NGUITools.AddChild(rootGO, _PendingPicksPanelPreFab);
			}
			if(pendingPicksPanelGo != null) {
				AssetParser ap = pendingPicksPanelGo.GetComponent<AssetParser>();
					ap.SetData(this, new List<object>()
				    {
				        gamePlayInfo.UserGameId.ToString(), gamePlayInfo.PendingPicksCount.ToString(), "DestroyPendingPicksPanel", "ClearPendingPicks"
				    }, null, null);
			}
			if(_PendingPicksChevronSprite != null) {
				_PendingPicksChevronSprite.flip = UIBasicSprite.Flip.Vertically;
			}
		}	
	}
	
	public void HidePendingPicksPanel() {
		if(pendingPicksPanelGo != null) {
			// Closing goes through SendMessage "OnClickClose" on the panel; pendingPicksPanelGo is
			// only set to null in DestroyPendingPicksPanel.
			pendingPicksPanelGo.SendMessage("OnClickClose");
		}
	}
	
	public void DestroyPendingPicksPanel() {
		if(pendingPicksPanelGo != null) {
			// DestroyImmediate removes the panel at once. Resetting the field lets the next null
			// test in OnClickPendingPicks see it as closed; the chevron flips back to horizontal,
			// and opening sets it vertical.
			NGUITools.DestroyImmediate(pendingPicksPanelGo);
			pendingPicksPanelGo = null;
		}
		if(_PendingPicksChevronSprite != null) {
			_PendingPicksChevronSprite.flip = UIBasicSprite.Flip.Horizontally;
		}
	}
	#endregion
	
	private bool OnDeckPendingPicksResolutionHandler(string odre, List<Picks> pr) {
		// The return value tells GameEventsHandler to stop. It is true for any non-empty odre,
		// matched or not, so regular pick-result and play-change handling is skipped for
		// resolution responses.
		bool isODPicks = false;
		if(odre != null && odre.Length > 0) {
			isODPicks = true;
			if(gamePlayInfo.OdpeList != null && gamePlayInfo.OdpeList.Count > 0) {
				if(gamePlayInfo.OdpeList.ContainsKey(odre)) {
					JalvabexUtils.Log("[OnDeckPendingPicksResolutionHandler] : " + odre, 300);
					gamePlayInfo.OdpeList.Remove(odre);
					gamePlayInfo.PendingPicksCount = gamePlayInfo.OdpeList.Count;
					HidePendingPicksPanel();
					if(pr != null) {
						// A resolution counts as won when any pick has Tps greater than 0. A win
						// shows the reward animation, whose coroutine later refreshes the header;
						// a loss refreshes the header directly.
						bool isWon = false;
						foreach(Picks p in pr) {
							if(p.Tps > 0) {
								isWon = true;
								break;
							}
						}
						string msgStatus = isWon ? "WON" : "LOST";
					
						JalvabexUtils.Log("[OnDeckPendingPicksResolutionHandler] : " + msgStatus, 300);
						
						if(isWon) {
							ShowPendingPicksRewardAnimation();
							return true;
						}
					}
					UpdatePendingEventsDetails();
				} else {
					// With no stored bet for this reference, only FAN mode still plays the reward
					// animation on a win. An empty dictionary, in the outer else, only logs.
					JalvabexUtils.Log("[OnDeckPendingPicksResolutionHandler2] : not made any bet for " + odre, 300);
					if(Constants.AppUserPlayMode == UserPlayMode.FAN) {
						
						if(pr != null) {
							bool isWon = false;
							foreach(Picks p in pr) {
								if(p.Tps > 0) {
									isWon = true;
									break;
								}
							}
							
							if(isWon) {
								ShowPendingPicksRewardAnimation();
								return true;
							}
						}
					}
				}
			} else {
				JalvabexUtils.Log("[OnDeckPendingPicksResolutionHandler1] : not made any bet for " + odre, 300);
			}
		}
		return isODPicks;
	}
	
	private bool OnDeckPendingPicksRefundHandler(List<string> odrefe) {
		// Missing keys are skipped, and the count is recomputed once after the loop. The result is
		// true for any non-empty list even when nothing matched; GameEventsHandler ignores it.
		bool isODPicksRefund = false;
		if(odrefe != null && odrefe.Count > 0) {
			isODPicksRefund = true;
			if(gamePlayInfo.OdpeList != null && gamePlayInfo.OdpeList.Count > 0) {
				for(int i = 0; i < odrefe.Count; i++) {
					JalvabexUtils.Log("[OnDeckPendingPicksRefundHandler] : " + odrefe[i], 300);
					if(gamePlayInfo.OdpeList.ContainsKey(odrefe[i])) {
						gamePlayInfo.OdpeList.Remove(odrefe[i]);
					}
				}
				gamePlayInfo.PendingPicksCount = gamePlayInfo.OdpeList.Count;
				HidePendingPicksPanel();
				UpdatePendingEventsDetails();
			}
		}
		return isODPicksRefund;
	}
	#endregion
	
	#region Game Event Handler
	protected override void GameEventsHandler(PlayFieldResponse pfRes) {
		// A game result resets state and shows the result popup. A notification that
		// HandleGameNotifications reports as handled tears down the on-board view. Both end
		// processing before any user-game check.
		if(pfRes.Grd != null) {
			ResetGameInfo();
			ShowGameResultPopup(pfRes);
			return;
		}
		
		if(pfRes.Notif != null && HandleGameNotifications(pfRes.Notif, pfRes.Pref)) {
			OnBoardViewController.DestroyOnBoardView();
			return;
		}
		
		if(gamePlayInfo.UserGameId != pfRes.UserGameId) {
			return;
		}
		AllowToBetPropPicks();
		// An on-deck event is recorded only in SOC mode, after a regular or KRP/PRP pick, and for
		// the current Pref. Such responses skip the picks-left, rebuy and chip updates done in the
		// else branch.
		if(pfRes.Odpe != null) {
			if(Constants.AppUserPlayMode == UserPlayMode.SOC) {
				if(isRegularPick || isUserPickedKrpOrPrp) {
					if(pfRes.Odpe.Pref.Equals(gamePlayInfo.Pref)) {
						OnDeckPendingPicksHandler(pfRes.Odpe);
					}
				}
			}
		} else {
			gamePlayInfo.PicksLeft = pfRes.Pl;
			DisableAddChips();
			gamePlayInfo.RebuyCount = pfRes.Acc;
			
			FillGamePlayInfo(pfRes);
		}
		// Every response that reaches here refreshes the timer, header, footer and recap, and is
		// kept as currPref, stamped with the user's game play type.
		gamePlayInfo.RegularPicksCounter = pfRes.Timer;
		FillGameScreenHeader(pfRes);
		FillGameScreenFooter(pfRes.Pe);
		FillContractedRecap(pfRes);
		currPref = pfRes;
		currPref.UserGamePlayType = gamePlayInfo.UserGamePlayType;
		
		// Refunds are applied before resolutions. When a resolution returns true, the flag resets
		// below are skipped, so isRegularPick and isUserPickedKrpOrPrp stay set.
		OnDeckPendingPicksRefundHandler(pfRes.Odrefe);
		if(OnDeckPendingPicksResolutionHandler(pfRes.Odre, pfRes.Pr)) {
			return;
		}

		// The pick flags are cleared and WaitTillResultAnimationEnds is stopped by name before the
		// response goes to pick results or to play-event handling.
		isUserPickedKrpOrPrp = false;
		isRegularPick = false;
		StopCoroutine("WaitTillResultAnimationEnds");
		if(pfRes.Pr != null && pfRes.Pr.Count > 0) {
			// Play Picks Result Event
			PickResultHandler(pfRes);
		} else { // Game Events or Game Notifications
			ProcessGameEventAndNotification(pfRes);
		}
	}
	
	private void DisableAddChips() {
		// Only exactly zero picks left disables adding chips; -1 and positive values enable it.
		if(gamePlayInfo.PicksLeft == 0) {
			addChipsBtn.isEnabled = false;
		} else {
			addChipsBtn.isEnabled = true;
		}
	}
	
	private void ProcessGameEventAndNotification(PlayFieldResponse pfRes) {
		// Goal : Allow to bet
		// PicksLeft = -1 Space + Allow to bet or PickTypeAvailable
		// Non Zero Count + Allow to bet UserGamePlayType = 0 or ChipsBal > 0 and GamePlayType = 1
		if(pfRes.Pref == null || pfRes.Pref.Length <= 0 || gamePlayInfo == null) {
			// Responses without a Pref are dropped. Gn is cleared before any notification handling
			// can set it again.
			return;	
		}
		
		bool isNotifFound = false;
		gamePlayInfo.Gn = null;
		if(pfRes.Notif != null) {
			isNotifFound = HandleGameEventNotifications(pfRes.Notif, pfRes.Pref);
			OnBoardViewController.DestroyOnBoardView();
		} else {
			gamePlayInfo.Gn = null;
		}
		
		// Everything below runs only when the play reference changes. Example: stored "p1" with
		// response "p1" does nothing more; response "p2" stores "p2" and resets the coin
		// animations and bet accumulation.
		bool isChangePref = !pfRes.Pref.Equals(gamePlayInfo.Pref);
		if(isChangePref) {
			gamePlayInfo.Pref = pfRes.Pref;
			RemoveAllCoinAnimation();
			
			if(gamePlayInfo.BetAmtAccumulation != null) {
				gamePlayInfo.BetAmtAccumulation.Clear();
			}
			// Screens are switched only when neither moveleft nor moveright is set; open
			// submit-bet screens are closed, and SOC mode changes back to gameScreen.
			if(!moveleft && !moveright) {
				GameScreen activeGameScreen = GetActiveView();
				switch (activeGameScreen) {
				case GameScreen.SubmitBet:
				case GameScreen.SubmitBetQP:
					OnClickCloseSubmitBetScreen();
					break;
				default:
					if(Constants.AppUserPlayMode == UserPlayMode.SOC ) {
					ChangeScreen(gameScreen);
					}
					break;
				}
			}
			// In FAN mode a new play locks betting, closes popups and shows the no-picks header,
			// unless a notification was handled, which leaves the current pick state untouched.
			if(Constants.AppUserPlayMode == UserPlayMode.FAN) {
				
				if(isNotifFound) {
					//Dont Reset play pick and systembtn
					return;
				} 
				
				gamePlayInfo.IsBetAllowed = false;
				PickTypeCycleHandler.IsBetAllowed = false;
				PlayRingAnimation(false);
				EnableOrDisableRepeatPicks();
				CloseAllPopups();
				ShowGameHeaderNotification(HeaderNotificationType.NoPicks, string.Empty, string.Empty, null, 0, true);
				DisplayPickLock(true);
				return;
			} else {

				if(isNotifFound) {
					return;
				}
				
				// In SOC mode, unless a notification was handled, popups and scheduled
				// notifications are cancelled before betting is reopened.
				CloseAllPopups();
				NotificationManager.Instance.CancelAll();
				UserPlayMode userMode = Constants.AppUserPlayMode;
				// In SOC mode every branch ends in AllowToBet, whatever the value of
				// PicksLeft.
				if((gamePlayInfo.PicksLeft > 0 || gamePlayInfo.PicksLeft == -1) && userMode == UserPlayMode.SOC ) {
					AllowToBet();
				} else if(userMode == UserPlayMode.FAN && gamePlayInfo.ChipsBal > 0) {
					AllowToBet();
				} else if(userMode == UserPlayMode.SOC ) {
					AllowToBet();
				}
			}
		}
	}
	
	private void FillGamePlayInfo(PlayFieldResponse pfRes) {
		// Names are overwritten only when present and Iv only when positive, but ChipsBal is
		// always copied, so a zero balance in the response replaces the stored one.
		if(pfRes.UserName != null) {
			gamePlayInfo.UserName = pfRes.UserName;
		}
		if(pfRes.DisName != null) {
			gamePlayInfo.UserDispName = pfRes.DisName;
		}
		gamePlayInfo.ChipsBal = pfRes.ChipsBal;
		if(pfRes.Iv > 0) {
			gamePlayInfo.Iv = pfRes.Iv;
		}
	}
	
	#region BallPossesion
	private void BallPossesionChangeHandler(PlayEvent pe) {
		// The four update flags are raised only when possession changes; a repeated possession
		// value leaves them as they are.
		if(pe != null && pe.Pos != null && pe.Pos != null && !pe.Pos.Equals(gamePlayInfo.BallPossession)) {
			gamePlayInfo.BallPossession = pe.Pos;
			gamePlayInfo.IsUpdateQP = true;
			gamePlayInfo.IsUpdateT = true;
			gamePlayInfo.IsUpdateP = true;
			gamePlayInfo.IsUpdatePP = true;
		}
	}
	#endregion
	
	#region UI Info Handler
	private void FillGameScreenHeader(PlayFieldResponse pfRes) {
		if(pfRes == null) {
			return;
		}
		UpdateChipBalance(gamePlayInfo.ChipsBal);
		if(headerCurrentPlayerNameLabel != null) {
			if(gamePlayInfo.UserDispName != null && gamePlayInfo.UserDispName.Length > 0) {
				headerCurrentPlayerNameLabel.text = JalvabexUtils.WrapText(gamePlayInfo.UserDispName.ToUpper(), 12);
			}
		}
		if(headerCurrentPlayerScoreLabel != null) {
			if(pfRes.Score != null && pfRes.Score.Length > 0) {
				headerCurrentPlayerScoreLabel.text = JalvabexUtils.ConvertWesternFormat(Convert.ToDouble(pfRes.Score));
			}
		}
		
		// A PicksLeft of -1 shows the infinite-pick sprite instead of a number.
		if(gamePlayInfo.PicksLeft != -1) {
			if(picksLeftGo != null) {
				UILabel picksLeftLabel = picksLeftGo.GetComponent<UILabel>();
				if(picksLeftLabel != null) {
					picksLeftLabel.text = gamePlayInfo.PicksLeft.ToString();
				}	
			}
			if(infinitePickSprtGo != null) {
				infinitePickSprtGo.SetActive(false);
			}
			picksLeftGo.SetActive(true);
		} else {
			
			if(picksLeftGo != null) {
				picksLeftGo.SetActive(false);
			}
			if(infinitePickSprtGo != null) {
				infinitePickSprtGo.SetActive(true);
			}
		}
		UILabel oppPlayerNameLabel, oppPlayerScoreLabel;
		LazyLoader[] oppPlayerLazyLoader;
		// The opponent shown is the highest-scoring rank that is not the user. The strict
		// comparison keeps the first of equal scores: 10, 25, 25 picks the first 25.
		if(pfRes.Ranks != null && pfRes.Ranks.Count > 0) {
			PlayerRank defPlayer1 = null;
			foreach(PlayerRank pr in pfRes.Ranks) {
				if(!pr.IsMe) {
					if(defPlayer1 != null) {
						if(pr.Score > defPlayer1.Score) {
							defPlayer1 = pr;
						}
					} else {
						defPlayer1 = pr;
					}
				}
			}
			if(defPlayer1 != null) {
				GameObject go = JalvabexUtils.GoWithTag("HeaderOPNameTxt");
				if(go != null) {
					oppPlayerNameLabel = go.GetComponent<UILabel>();
					if(oppPlayerNameLabel != null) {
						oppPlayerNameLabel.text = JalvabexUtils.WrapText(defPlayer1.DispName.ToUpper(), 12);
					}
				}
				go = JalvabexUtils.GoWithTag("HeaderOPScoreTxt");
				if(go != null) {
					oppPlayerScoreLabel = go.GetComponent<UILabel>();
					if(oppPlayerScoreLabel != null) {
						oppPlayerScoreLabel.text = JalvabexUtils.ConvertWesternFormat(defPlayer1.Score);
					}
				}
				// The profile picture is loaded only for a non-empty URL; every LazyLoader under
				// the tagged object, active or not, gets it.
				go = JalvabexUtils.GoWithTag("HeaderOPProfilePic");
				if(go != null && defPlayer1.ImgUrl != null && defPlayer1.ImgUrl.Length > 0) {
					oppPlayerLazyLoader = go.GetComponentsInChildren<LazyLoader>(true);
					foreach(LazyLoader ll in oppPlayerLazyLoader) {
						ll.SetData(this, defPlayer1.ImgUrl, null, null);				   	
					}
				}
			}
		}
	}
	
	private void FillGameScreenFooter(PlayEvent pe) {
		if(pe != null) {
			BallPossesionChangeHandler(pe);
			// downAndYl collects the down text and later the side and yard line, giving "<down> &
			// <ytg> / <side> <yl>" for the pass-pick label. If the first label is missing, it
			// starts with " / ".
			string downAndYl = string.Empty;
			// Down
			if(FooterGamePlayCurrentTime != null) {
				FooterGamePlayCurrentTime.text = JalvabexUtils.AddOrdinal(pe.Down) + " & " + pe.Ytg.ToString();
				downAndYl = FooterGamePlayCurrentTime.text;		
			}
			
			// "H" shows the ball and chevron on the right (home) footer, and "A" on the left
			// (away). Any other value shows the ball background on both sides.
			if(pe.Pos.Equals("H")) {
				if(footerRight.ballSpriteGO != null) {
					footerRight.ballSpriteGO.SetActive(true);
				}
				if(footerRight.chevSpriteGo != null) {
					footerRight.chevSpriteGo.SetActive(true);
				}
				if(footerRight.BallBgSpriteGo != null) {
					footerRight.BallBgSpriteGo.SetActive(false);
				}
			} else {
				if(footerRight.ballSpriteGO != null) {
					footerRight.ballSpriteGO.SetActive(false);
				}
				if(footerRight.chevSpriteGo != null) {
					footerRight.chevSpriteGo.SetActive(false);
				}
				if(footerRight.BallBgSpriteGo != null) {
					footerRight.BallBgSpriteGo.SetActive(true);
				}
			}
			if(pe.Pos.Equals("A")) {
				if(footerLeft.ballSpriteGO != null) {
					footerLeft.ballSpriteGO.SetActive(true);
				}
				if(footerLeft.chevSpriteGo != null) {
					footerLeft.chevSpriteGo.SetActive(true);
				}
				if(footerLeft.BallBgSpriteGo != null) {
					footerLeft.BallBgSpriteGo.SetActive(false);
				}
			} else {
				if(footerLeft.ballSpriteGO != null) {
					footerLeft.ballSpriteGO.SetActive(false);
				}
				if(footerLeft.chevSpriteGo != null) {
					footerLeft.chevSpriteGo.SetActive(false);
				}
				if(footerLeft.BallBgSpriteGo != null) {
					footerLeft.BallBgSpriteGo.SetActive(true);
				}
			}
			// Home fills footerRight and away fills footerLeft. Colours are set only from
			// non-empty hex strings, so missing values keep the previous colour.
			Team HomeTeam = pe.HomeTeam;
			Team AwayTeam = pe.AwayTeam;
			if(HomeTeam != null) {
				if(footerRight.name != null) {
					if(HomeTeam.TeamAbbr != null && HomeTeam.TeamAbbr.Length > 0) {
						footerRight.name.text = HomeTeam.TeamAbbr.ToString();
					}
				}
				if(footerRight.score != null) {
					footerRight.score.text = HomeTeam.Score.ToString();
				}
				if(footerRight.bgSprt != null) {
					if(HomeTeam.TeamBg != null && HomeTeam.TeamBg.Length > 0) {
						footerRight.bgSprt.color = JalvabexUtils.HexToColor(HomeTeam.TeamBg);		
					}
				}
				if(footerRight.stripSprt != null) {
					if(HomeTeam.TeamSc != null && HomeTeam.TeamSc.Length > 0) {
						footerRight.stripSprt.color = JalvabexUtils.HexToColor(HomeTeam.TeamSc);
					}
				}				
			}
			if(AwayTeam != null) {
				if(footerLeft.name != null) {
					if(AwayTeam.TeamAbbr != null && AwayTeam.TeamAbbr.Length > 0) {
						footerLeft.name.text = AwayTeam.TeamAbbr.ToString();
					}
				}
				if(footerLeft.score != null) {
					footerLeft.score.text = AwayTeam.Score.ToString();	
				}
				if(footerLeft.bgSprt != null) {
					if(AwayTeam.TeamBg != null && AwayTeam.TeamBg.Length > 0) {
						footerLeft.bgSprt.color = JalvabexUtils.HexToColor(AwayTeam.TeamBg);
					}
				}
				if(footerLeft.stripSprt != null) {
					if(AwayTeam.TeamSc != null && AwayTeam.TeamSc.Length > 0) {
						footerLeft.stripSprt.color = JalvabexUtils.HexToColor(AwayTeam.TeamSc);
					}
				}			
			}
			if(gamePlayInfo.GameStartDet != null) {
				// The period is also copied into GameStartDet so later readers of the start
				// details see the current quarter.
				gamePlayInfo.GameStartDet.CurrentPeriod = pe.Period;
			}
			if(FooterQuarterLabel != null) {
				FooterQuarterLabel.text = "Q" + pe.Period.ToString();
			}
			if(FooterDownAndTogoLabel != null) {
				FooterDownAndTogoLabel.text = pe.Side + " " + pe.Yl;
				downAndYl = downAndYl + " / " + FooterDownAndTogoLabel.text;
			}
			
			if(ppDownToGoSideAndYlLabel != null) {
				ppDownToGoSideAndYlLabel.text = downAndYl;
			}
		}
	}
	
	private void FillContractedRecap(PlayFieldResponse pfRes){
		// The recap board is updated through SendMessage "UpdateBoard" only while the static recap
		// flag is on.
		if(NFLGamePlay.isRecapOn && contractedRecap != null) {
			contractedRecap.SendMessage("UpdateBoard", pfRes);
		}
	}
	
	#endregion
	#endregion
}
