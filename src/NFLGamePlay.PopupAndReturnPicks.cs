/*
 * Turns server replies into three kinds of NGUI pick popups built from Resources prefabs: general
 * popup picks, kick-off or punt return picks, and PAT picks. Each listener parses the response,
 * destroys any popup of that kind already open, then calls a ParseOddsAndShow method that
 * instantiates the popup under rootGO, fills labels and sprites found by tag, and wires its
 * buttons to handlers by method name. Each odd item is stamped with the response's Iv and the
 * first two sivList entries before SetData. Kick or punt return popups also start a countdown.
 * Submitting them leads to AddKickOrPuntReturnPicksListener, which swaps the picks grid for a grid
 * that tracks placed bets.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using GarsaVik.HTTPService;

public partial class NFLGamePlay : AbstractGamePlay
{
	/// <summary>
	/// Handle the reponse of the PopupPicks
	/// </summary>
	/// <param name="response">Response.</param>
	private void PopupPicksListener (HTTPResponse response)
	{
		// StatusDialog.Hide runs after the switch for every status, so each branch only decides
		// which popup or alert to show.
		switch (response.responseStatus) {	
		case ResponseStatus.Success:
			GarsaVik.GamePlay.PopupPicksResponse popupPicksResponse = GarsaVik.GamePlay.PopupPicksResponse.JSONToPopupPicksResponse (response.responseData);			
			AbstractGamePlay.GameScreen gameScreen = GetActiveView ();
			// When bets are not allowed, a successful reply is dropped and no popup or alert
			// appears.
			if (gamePlayInfo.IsBetAllowed) {
				if (GetActiveView ().Equals (AbstractGamePlay.GameScreen.SubmitBet)) {
					//to clear the Submit screen picks
					OnClickCloseSubmitBetScreen ();
				}
				// Destroying the open popup first keeps only one tagged PopupPicksPopup in the
				// scene, so a later tag lookup finds the new one.
				DestroyPopupPicks ();
				if (popupPicksResponse != null) {
					ParseOddsAndShowPopupPicks (popupPicksResponse);
				} else {
					if (response.alertinfo != null) {
						// Only this branch sets actionCB on the alert, so a dialog for an
						// unparsable success reply routes its actions to the network manager's
						// listener.
						response.alertinfo.actionCB = NetworkConnectionManager.AlertDialogActionListener;
						GarsaVik.Notifications.AlertDialog.Instance.Create (response.alertinfo);
					}
				}
			}
			break;

		// Fail and ServerError share one branch that shows the server alert without attaching an
		// action callback.
		case ResponseStatus.Fail:
		case ResponseStatus.ServerError:
			if (response.alertinfo != null) {
				GarsaVik.Notifications.AlertDialog.Instance.Create (response.alertinfo);
			}

			break;
			
		// Any other status, such as a transport error, only logs the HTTP error text and shows no
		// dialog.
		default:
			JalvabexUtils.Log ("failed" + response.httpErrorText, 300);
			break;
		}
		StatusDialog.Hide ();
	}

	/// <summary>
	/// Parses the odds and show popup picks.
	/// </summary>
	/// <param name="ppRes">Pp res.</param>
	private void ParseOddsAndShowPopupPicks (GarsaVik.GamePlay.PopupPicksResponse ppRes)
	{
		// The null check is repeated here because this method also hides the status dialog itself
		// on that path.
		if (ppRes == null) {
			StatusDialog.Hide ();			
			return;
		}

		if (ppRes.Odds != null && ppRes.Odds.Count > 0) {
			List<GarsaVik.GamePlay.OddPopupPicks> oddsList = ppRes.Odds;
			// Resources.Load returns null when the prefab is missing, and the check below then
			// skips the whole popup silently.
			GameObject itemPrefab = (GameObject)Resources.Load ("Popup_Picks", typeof(GameObject));
			if (itemPrefab != null && rootGO != null) {
				GameObject popPicksPrefab = NGUITools.AddChild (rootGO, itemPrefab);
				if (popPicksPrefab != null) {
					// The background is picked from the name of the current gameScreen value.
					popPicksPrefab.GetComponent <PopupPicksHandler> ().SetBackGround (gameScreen.ToString ());
					
					// Passing true also collects components on inactive children, so tagged
					// objects hidden in the prefab are still configured.
					Component[] labelComponents = popPicksPrefab.GetComponentsInChildren<UILabel>(true);//get UILabel components
					Component[] buttonComponents = popPicksPrefab.GetComponentsInChildren<UIButton>(true);//get UIButttons
					Component[] gridComponents = popPicksPrefab.GetComponentsInChildren<UIGrid>(true);//get UIGrid
					
					if (labelComponents != null && labelComponents.Length > 0) {//set label text
						foreach (Component component in labelComponents) {
							UILabel label = component as UILabel;
							if (label.CompareTag ("PopupPicksTitle") && ppRes.Hdr != null) {
								label.text = ppRes.Hdr;
							} else if (label.CompareTag ("PopupPicksBrief") && ppRes.Txt != null) {
								label.text = ppRes.Txt;
							}
						}
					} 
					if (buttonComponents != null && buttonComponents.Length > 0) { //set buttons callbacks / action
						foreach (Component component in buttonComponents) {
							UIButton button = component as UIButton;						
							if (button.CompareTag ("SBSubmitBetBtn")) {
								// NGUI EventDelegate finds the target method by its name string,
								// so renaming OnClickSubmitPopupPicks breaks this binding with no
								// compile error. The whole response is bound as the method's
								// single parameter.
								EventDelegate onClickDel = new EventDelegate (this, "OnClickSubmitPopupPicks");
								onClickDel.parameters [0].value = ppRes;
								onClickDel.AttachTo (button.onClick);
								// Submit starts disabled; this method does not enable it again.
								button.isEnabled = false;
							} else if (button.CompareTag ("SBCancelBetBtn")) {
								// Clear and close get the popup GameObject itself, so their
								// handlers act on this instance rather than searching for it by
								// tag.
								EventDelegate onClickDel = new EventDelegate (this, "OnClickClearPopupPicks");
								onClickDel.parameters [0].value = popPicksPrefab;								
								onClickDel.AttachTo (button.onClick);
							} else if (button.CompareTag ("PopupPicksCloseBtn")) {
								EventDelegate onClickDel = new EventDelegate (this, "OnClickClosePopupPicks");
								onClickDel.parameters [0].value = popPicksPrefab;								
								onClickDel.AttachTo (button.onClick);
							}
						}
					} 
					
					{//add odds
						// Only the first grid tagged PopupPicksGrid receives items; any later grid
						// with the same tag stays empty.
						UIGrid oddsGrid = null;
						if (gridComponents != null && gridComponents.Length > 0) {
							foreach (Component component in gridComponents) { //get grid component
								UIGrid grid = component as UIGrid;								
								if (grid.CompareTag ("PopupPicksGrid")) {
									oddsGrid = grid;
									break;
								}
							}
						}					
						if (oddsGrid != null) { 
							GameObject playerObj = (GameObject)Resources.Load ("PopupPicks_PlayerPicksItem", typeof(GameObject));
							GameObject propObj = (GameObject)Resources.Load ("PopupPicks_PropPicksItem", typeof(GameObject));
							
							// With sorting off the grid keeps insertion order, so items appear in
							// the order of the server's Odds list.
							oddsGrid.sorting = UIGrid.Sorting.None;
							foreach (GarsaVik.GamePlay.OddPopupPicks odQuickPick in oddsList) {
								// An entry without its odd has no pick item to show.
								if (odQuickPick.Pi == null) {
									continue;
								}
								GameObject oddItem = null;
								// Pc picks the item prefab: "PP" uses the prop item and "P" the
								// player item. Any other code creates no item, and that entry is
								// skipped.
								if (odQuickPick.Pc.Equals ("PP")) { //Check is it Prop Pick
									oddItem = NGUITools.AddChild (oddsGrid.gameObject, propObj);
								} else if (odQuickPick.Pc.Equals ("P")) {
									oddItem = NGUITools.AddChild (oddsGrid.gameObject, playerObj);
								}
								if (oddItem != null) {
									//keep Player information
									odQuickPick.Pi.Ot = odQuickPick.Ot;
									odQuickPick.Pi.Iv = ppRes.Iv;
									odQuickPick.Pi.Siv1 = sivList [0];
									odQuickPick.Pi.Siv2 = sivList [1];
									// The first player in PlList is shown with the item; an empty
									// or null list passes null as the player.
									GarsaVik.GamePlay.PlayersDet pld = odQuickPick.Pi.PlList == null || odQuickPick.Pi.PlList.Count <= 0 ? null : odQuickPick.Pi.PlList [0];									
									
									oddItem.GetComponent<GarsaVik.Asset.AssetParser> ().SetData (this, odQuickPick.Pi, pld);									
									
									// Every long-press handler inside the item gets the same pick
									// item and the shared OnLongPressPickAmount callback.
									Component[] longPressComponents = oddItem.GetComponentsInChildren<LongPressHandler>(true);
									if (longPressComponents != null && longPressComponents.Length > 0) {
										LongPressHandler lpHandler;
										foreach (Component component in longPressComponents) {
											lpHandler = (LongPressHandler)component;
											odQuickPick.Pi.Iv = ppRes.Iv;
											lpHandler.obj = odQuickPick.Pi;
											lpHandler.callBackObj = OnLongPressPickAmount;
										}
									}									
								}
							}
							// Reposition runs once, after all children exist, so the grid is laid
							// out a single time.
							oddsGrid.Reposition ();
						}
					}	
				}
			}
		}
	}
	
	/// <summary>
	/// Raises the click sumbit popup picks event.
	/// </summary>
	/// <param name="ppRes">Pp res.</param>
	private void OnClickSubmitPopupPicks (GarsaVik.GamePlay.PopupPicksResponse ppRes)
	{
		// && binds tighter than ||. The call is rejected when bets are closed on any screen except
		// PropPick, when prop picks are closed on PropPick, or when there are no odds.
		if (!gamePlayInfo.IsBetAllowed && !gameScreen.Equals (AbstractGamePlay.GameScreen.PropPick)
			|| !gamePlayInfo.IsPropPicksAllowed && gameScreen.Equals (AbstractGamePlay.GameScreen.PropPick)
			|| ppRes == null || ppRes.Odds == null
			|| ppRes.Odds.Count <= 0) { 
			StatusDialog.Hide ();
			return;
		}
		StatusDialog.Show ();
		
		int gtpa = 0;
		int picksCount = 0;
		GarsaVik.GamePlay.PlayFieldRequest playFieldRequest = new GarsaVik.GamePlay.PlayFieldRequest ();
		// The session token stored under "SESID" in PlayerPrefs authenticates the request; a
		// missing key yields an empty string.
		playFieldRequest.garsaVikToken = PlayerPrefs.GetString ("SESID");
		playFieldRequest.userGameId = gamePlayInfo.UserGameId;
		playFieldRequest.userName = gamePlayInfo.UserName;
		playFieldRequest.pref = gamePlayInfo.Pref;
		
		foreach (GarsaVik.GamePlay.OddPopupPicks odPopupPick in ppRes.Odds) {
			GarsaVik.GamePlay.PickItem pickItem = odPopupPick.Pi;
			if (pickItem == null) {
				continue;
			}
			// The amount is read from a label whose name is the pick's Pp and Pt followed by
			// "_palbl". GameObject.Find returns only active objects, so an amount field that is
			// hidden is ignored.
			string paTxtLabel = pickItem.Pp + pickItem.Pt + "_palbl";			
			GameObject paTxtGO = GameObject.Find (paTxtLabel);
			UILabel paTxtField = paTxtGO != null ? paTxtGO.GetComponent<UILabel> () : null;
			int pa;
			// Entries with no label, non-numeric text, zero or a negative amount are skipped and
			// do not count toward picksCount.
			if (paTxtField != null && int.TryParse (paTxtField.text, out pa) && pa > 0) {
				GarsaVik.GamePlay.PickItem quickPickItem = new GarsaVik.GamePlay.PickItem ();
				quickPickItem.Pp = pickItem.Pp;
				quickPickItem.Pa = pa;
				quickPickItem.Pt = pickItem.Pt;
				quickPickItem.Pvn = pickItem.Pvn;
				quickPickItem.Pvd = pickItem.Pvd;
				// Each accepted odd becomes its own Picks with one item. Tpa is that item's amount
				// and Tpc the running count. For amounts 0, 50 and 20, the first is skipped, then
				// Tpa 50 with Tpc 1 and Tpa 20 with Tpc 2 are added.
				picksCount++;
				List<GarsaVik.GamePlay.PickItem> pickItemsList = new List<GarsaVik.GamePlay.PickItem> ();
				pickItemsList.Add (quickPickItem);				
				GarsaVik.GamePlay.Picks popupPicks = new GarsaVik.GamePlay.Picks ();
				popupPicks.Tpa = pa;
				popupPicks.Tpc = picksCount;
				popupPicks.Pc = odPopupPick.Pc;
				popupPicks.PickItems = pickItemsList;
				playFieldRequest.AddPicks (popupPicks);
			}
		}
		
		if (playFieldRequest.TotalPicks > 0) {			
			// When isTestLocal is set nothing is sent and no listener is called.
			if (!Constants.isTestLocal) {
				StatusDialog.Show ();
				GarsaVik.GamePlay.SendPlayFieldRequest.AddPopupPicks (playFieldRequest, AddPicksListener);
			}
		} else {
			// No positive amount was entered, so the user is asked to add an amount and no request
			// is made.
			GarsaVik.Notifications.AlertDialog.Instance.Show (GarsaVik.Notifications.AlertDialog.GetSimpleAlertDialog (Localization.Get ("GAMEPLAY_ALERT_MSG_ADD_PICK_AMOUNT_TO_SUBMIT")));
			StatusDialog.Hide ();			
		}
	}

	/// <summary>
	/// Raises the click close popup picks event.
	/// </summary>
	/// <param name="go">Go.</param>
	void OnClickClosePopupPicks (GameObject go)
	{
		if (go != null) {
			// DestroyImmediate removes the popup at once rather than at frame end, so a lookup by
			// tag in the same frame no longer finds it.
			NGUITools.DestroyImmediate (go);
		}
		// The chip balance display is refreshed from the stored balance every time the popup
		// closes.
		UpdateChipBalance (gamePlayInfo.ChipsBal);
	}

	/// <summary>
	/// Raises the click clear popup picks event.
	/// </summary>
	/// <param name="go">Go.</param>
	void OnClickClearPopupPicks (GameObject go)
	{
		// The "POPUP" key tells ClearPicksFields which set of amount fields to reset, and go
		// limits it to this popup.
		ClearPicksFields ("POPUP", go);
	}
	
	/// <summary>
	/// Destroy the popup picks.
	/// </summary>
	private void DestroyPopupPicks ()
	{
		// The close handler is reused so that closing programmatically also refreshes the chip
		// balance.
		GameObject ppGO = JalvabexUtils.GoWithTag ("PopupPicksPopup");
		if (ppGO != null) {
			OnClickClosePopupPicks (ppGO);
		}
	}

	/// <summary>
	/// Handle the response for the KickOrPuntReturnPicks call.
	/// </summary>
	/// <param name="response">Response.</param>
	private void GetKickOrPuntReturnPicksListener (GarsaVik.HTTPService.HTTPResponse response)
	{
		// This switch has no default branch, so other statuses only hide the status dialog.
		switch (response.responseStatus) {	
		case ResponseStatus.Success:
			// As with popup picks, the old popup is removed before a new one is built, and an
			// alert appears only when parsing fails and alertinfo is present.
			GarsaVik.GamePlay.PlayFieldResponse pfRes = GarsaVik.GamePlay.PlayFieldResponse.JSONToPlayField (response.responseData);			
			if (pfRes != null) {
				DestroyKickOrPuntReturnPicks ();
				ParseOddsAndShowKickOrPuntReturnPicks (pfRes);
			} else {
				if (response.alertinfo != null) {
					response.alertinfo.actionCB = NetworkConnectionManager.AlertDialogActionListener;
					GarsaVik.Notifications.AlertDialog.Instance.Create (response.alertinfo);
				}
			}
			break;

		case ResponseStatus.Fail:
		case ResponseStatus.ServerError:
			if (response.alertinfo != null) {
				GarsaVik.Notifications.AlertDialog.Instance.Create (response.alertinfo);
			}

			break;
		}
		StatusDialog.Hide ();
	}

	/// <summary>
	/// Parses the odds and show KickOrPunt return picks.
	/// </summary>
	/// <param name="pfRes">Response.</param>
	private void ParseOddsAndShowKickOrPuntReturnPicks (GarsaVik.GamePlay.PlayFieldResponse pfRes)
	{
		// Zero picks left stops the popup. A negative count such as -1 passes the check.
		if (pfRes == null || gamePlayInfo == null || gamePlayInfo.Gn == null
			|| gamePlayInfo.PicksLeft == 0) {
			return;
		}
		GarsaVik.GamePlay.GameNotifications gn = gamePlayInfo.Gn;
		if (pfRes.Odds != null && pfRes.Odds.OddItems != null && pfRes.Odds.OddItems.Count > 0) {
			// Only the KRP and PRP notification keys open this popup; any other key leaves the
			// screen unchanged.
			if (gn.Key.Equals ("KRP") || gn.Key.Equals ("PRP")) {
				List<GarsaVik.GamePlay.PickItem> oddsList = pfRes.Odds.OddItems;
				GameObject itemPrefab = (GameObject)Resources.Load ("KickOrPuntReturnPicks_Popup", typeof(GameObject));
				if (itemPrefab != null && rootGO != null) {
					GameObject popPicksPrefab = NGUITools.AddChild (rootGO, itemPrefab);
					if (popPicksPrefab != null) {
						Component[] labelComponents = popPicksPrefab.GetComponentsInChildren<UILabel>(true);//get UILabel components
						Component[] buttonComponents = popPicksPrefab.GetComponentsInChildren<UIButton>(true);//get UIButttons
						Component[] gridComponents = popPicksPrefab.GetComponentsInChildren<UIGrid>(true);//get UIGrid
						
						// The first entry of OiList is the team shown on the helmet label and
						// drives the return icon; it is null when the list is empty.
						GarsaVik.GamePlay.PlayersDet pld = pfRes.OiList == null || pfRes.OiList.Count <= 0 ? null : pfRes.OiList [0];
						Component[] spriteComponents = popPicksPrefab.GetComponentsInChildren<UISprite>(true);
						if (spriteComponents != null && spriteComponents.Length > 0) {
							foreach (Component component in spriteComponents) {
								UISprite sprite = component as UISprite;
								// The return icon is set only when there is team data: KRP gets
								// the kick-off icon and PRP the punt icon.
								if (sprite.CompareTag ("KickOrPuntReturnSprt") && pld != null) {
									if (gn.Key.Equals ("KRP")) {
										sprite.spriteName = "KickOffReturnIcon@1x";
									} else {
										sprite.spriteName = "PuntReturnIcon@1x";
									}
								} else if (sprite.CompareTag ("KickOrPuntReturnPicksPopupBG")) {
									// The blurred background matches the current screen, and every
									// screen not listed here falls back to the prop picks
									// background.
									if (gameScreen.Equals (GameScreen.TeamPick)) {
										sprite.spriteName = "TeamPicksBG_BlurTinted@1x";
									} else if (gameScreen.Equals (GameScreen.PlayerPick)) {
										sprite.spriteName = "PlayerPicksBG_BlurTinted@1x";
									} else if (gameScreen.Equals (GameScreen.QuickPicks)) {
										sprite.spriteName = "QuickPicksBG_BlurTinted@1x";
									} else if (gameScreen.Equals (GameScreen.ShortQuickPicks)) {
										sprite.spriteName = "SimplifiedQuickPicksBG_BlurTinted@1x";
									} else {
										sprite.spriteName = "PropPicksBG_BlurTinted@1x";
									}
								}
							}
						}
						if (labelComponents != null && labelComponents.Length > 0) {//set label text
							foreach (Component component in labelComponents) {
								UILabel label = component as UILabel;
								if (label.CompareTag ("KickOrPuntReturnPicksTitle") && pfRes.Hdr != null) {
									label.text = pfRes.Hdr;
								} else if (label.CompareTag ("SBHelmetTxt") && pld != null && pld.Ta != null) {
									label.text = pld.Ta;									
									// Color and outline color are applied only when the hex
									// strings are non-empty; outline style and its 2-pixel
									// distance are always applied.
									if (pld.Tc != null && pld.Tc.Length > 0) {
										label.color = JalvabexUtils.HexToColor (pld.Tc);
									}
									if (pld.Oc != null && pld.Oc.Length > 0) {
										label.effectColor = JalvabexUtils.HexToColor (pld.Oc);
									}
									label.effectStyle = UILabel.Effect.Outline;
									label.effectDistance = new Vector2 (2.0f, 2.0f);
								}
							}
						} 
						
						if (buttonComponents != null && buttonComponents.Length > 0) { //set buttons callbacks / action
							foreach (Component component in buttonComponents) {
								UIButton button = component as UIButton;
								if (button.CompareTag ("SBSubmitBetBtn")) {
									EventDelegate onClickDel = new EventDelegate (this, "OnClickSubmitKickOrPuntReturnPicks");
									// Submit is bound to the Odds object; clear and close are
									// bound to the game notification, not the popup object.
									onClickDel.parameters [0].value = pfRes.Odds;
									onClickDel.AttachTo (button.onClick);
									button.isEnabled = false;
								} else if (button.CompareTag ("SBCancelBetBtn")) {
									EventDelegate onClickDel = new EventDelegate (this, "OnClickClearKickOrPuntReturnPicks");
									onClickDel.parameters [0].value = gn;
									onClickDel.AttachTo (button.onClick);
								} else if (button.CompareTag ("KickOrPuntReturnPickCloseBtn")) {
									EventDelegate onClickDel = new EventDelegate (this, "OnClickCloseKickOrPuntReturnPicks");
									onClickDel.parameters [0].value = gn;
									onClickDel.AttachTo (button.onClick);
								}								
							}
						} 
						
						{//add odds
							UIGrid kickOrPuntReturnPicksGrid = null;
							if (gridComponents != null && gridComponents.Length > 0) {
								foreach (Component component in gridComponents) { //get grid component
									UIGrid grid = component as UIGrid;
									if (grid.CompareTag ("KickOrPuntReturnPicksGrid")) {
										kickOrPuntReturnPicksGrid = grid;
										break;
									}
								}
							}					
							if (kickOrPuntReturnPicksGrid != null) { 
								// All kick or punt odds use one item prefab, so unlike popup picks
								// no Pc check is made.
								GameObject kickOrPuntReturnPicksItem = (GameObject)Resources.Load ("SBOddItem_Regular_Drive_Kick_Punt", typeof(GameObject));
								
								kickOrPuntReturnPicksGrid.sorting = UIGrid.Sorting.None;
								foreach (GarsaVik.GamePlay.PickItem p in oddsList) {
									GameObject oddItem = null;
									oddItem = NGUITools.AddChild (kickOrPuntReturnPicksGrid.gameObject, kickOrPuntReturnPicksItem);
									if (oddItem != null) {
										//keep Player information
										p.Ot = pfRes.Odds.Ot;
										p.Iv = pfRes.Iv;
										p.Siv1 = sivList [0];
										p.Siv2 = sivList [1];
										// No player data is passed, because these items show team
										// odds only.
										oddItem.GetComponent<GarsaVik.Asset.AssetParser> ().SetData (this, p, null);									
										
										Component[] longPressComponents = oddItem.GetComponentsInChildren<LongPressHandler>(true);
										// foreach casts each Component to LongPressHandler; this
										// is valid because the array came from
										// GetComponentsInChildren<LongPressHandler>.
										foreach (LongPressHandler lpHandler in longPressComponents) {											
											p.Iv = pfRes.Iv;
											lpHandler.obj = p;
											lpHandler.callBackObj = OnLongPressPickAmount;
										}				
									}
								}
								kickOrPuntReturnPicksGrid.Reposition ();
								
								{ //activate countdown on kick or puntReturn picks
									// The countdown uses the notification's Timer and receives
									// DenyKickOrPuntReturnPicksBet as its callback. It starts only
									// when the grid was found and filled.
									GarsaVik.GamePlay.GameEventCountDown countDown = new GarsaVik.GamePlay.GameEventCountDown (gn.Timer, DenyKickOrPuntReturnPicksBet);
									countDown.obj = gn;
									countDown.soundKey = "MYP";
									countDown.soundDuration = 2;
									// DisplayPickLock(false) runs just before the countdown
									// starts.
									DisplayPickLock (false);
									StartCountDown (countDown);
								}
							}
						}	
					}
				}
			}
		}
	}

	/// <summary>
	/// Raises the click sumbit KickOrPuntReturnPicks event.
	/// </summary>
	/// <param name="odds">Odds.</param>
	private void OnClickSubmitKickOrPuntReturnPicks (GarsaVik.GamePlay.Odds odds)
	{
		// The "T" argument and this listener are passed on to the shared AddPicks method.
		AddPicks (odds, "T", AddKickOrPuntReturnPicksListener);
	}

	/// <summary>
	/// Handle the reponse of the AddKickOrPuntReturnPicks call.
	/// </summary>
	/// <param name="response">Response.</param>
	private void AddKickOrPuntReturnPicksListener (GarsaVik.HTTPService.HTTPResponse response)
	{
		switch (response.responseStatus) {	
		case ResponseStatus.Success:
			GarsaVik.GamePlay.PlayFieldResponse playFieldResponse = GarsaVik.GamePlay.PlayFieldResponse.JSONToPlayField (response.responseData);
			if (playFieldResponse != null) {
				// The countdown is reset on any parsed success, even before the Pref check below.
				ResetCountDown ();
				// A reply whose Pref differs from the current play is ignored: balance, picks left
				// and popup stay as they are.
				if (playFieldResponse.Pref != null && !playFieldResponse.Pref.Equals (gamePlayInfo.Pref)) {
					StatusDialog.Hide ();
					return;
				}
				// This flag records that the user placed a kick or punt return pick.
				isUserPickedKrpOrPrp = true;
				gamePlayInfo.ChipsBal = playFieldResponse.ChipsBal;
				gamePlayInfo.PicksLeft = playFieldResponse.Pl;
				DisableAddChips ();
				UpdateChipBalance (gamePlayInfo.ChipsBal);
				
				GameObject picksLeftLabel = JalvabexUtils.GoWithTag ("HeaderPicksLeft");
				// -1 in PicksLeft leaves the header label untouched.
				if (picksLeftLabel != null && gamePlayInfo.PicksLeft != -1) {
					UILabel picksLeftLabelComp = picksLeftLabel.GetComponent<UILabel>();
					if (picksLeftLabelComp != null) {
						picksLeftLabelComp.text = gamePlayInfo.PicksLeft.ToString ();
					}
				}
				
				GameObject kickOrPuntReturnPicks = JalvabexUtils.GoWithTag ("KickOrPuntReturnPicksPopup");
				// The track view replaces the picks view only when the server returned placed
				// picks and the popup is still open.
				if (playFieldResponse.Pr != null && playFieldResponse.Pr.Count > 0 && kickOrPuntReturnPicks != null) {//display user picks
					GameObject actionBtns = JalvabexUtils.GoWithTag ("KickOrPuntReturnActionBtns"); //disable Submit or clear pick action
					if (actionBtns != null) {
						actionBtns.SetActive (false);
					}
					
					Component[] gridComponents = kickOrPuntReturnPicks.GetComponentsInChildren<UIGrid>(true);	//get grid component
					UIGrid KickOrPuntReturnPicksTrackGrid = null;
					GameObject closeBtn = JalvabexUtils.GoWithTag ("KickOrPuntReturnSubmitBet");
					if (closeBtn != null) {
						closeBtn.SetActive (false);
					}
					
					// The odds grid is hidden and the track grid shown, so the popup switches from
					// choosing picks to tracking them.
					foreach (Component component in gridComponents) { 
						UIGrid grid = component as UIGrid;
						if (grid.CompareTag ("KickOrPuntReturnPicksGrid")) {
							grid.gameObject.SetActive (false);
						} else if (grid.CompareTag ("KickOrPuntReturnTrackGrid")) {
							grid.gameObject.SetActive (true);
							KickOrPuntReturnPicksTrackGrid = grid;
						}
					}					
					if (KickOrPuntReturnPicksTrackGrid != null) {//update the picks
						GameObject playerPropPickGO = (GameObject)Resources.Load ("KickOrPuntReturnTrack_ActiveBetItem", typeof(GameObject));
						if (playerPropPickGO != null && rootGO != null) {
							List<GarsaVik.GamePlay.Picks> playerPicks = playFieldResponse.Pr;
							KickOrPuntReturnPicksTrackGrid.sorting = UIGrid.Sorting.None;
							foreach (GarsaVik.GamePlay.Picks picks in playerPicks) {
								if (picks.PickItems != null && picks.PickItems.Count > 0) {
									// Every item in every returned Picks gets its own track row.
									foreach (GarsaVik.GamePlay.PickItem item in picks.PickItems) { //should do only one time
										GameObject playerPropContaner = NGUITools.AddChild (KickOrPuntReturnPicksTrackGrid.gameObject, playerPropPickGO);
										Component[] sprites = playerPropContaner.GetComponentsInChildren<UISprite>(true);
										
										if (sprites != null && sprites.Length > 0) {
											foreach (Component component in sprites) {
												UISprite sprite = component as UISprite;
												if (sprite.CompareTag ("SBOddItemSprt")) {
													sprite.spriteName = item.Sn;
												} else if (sprite.CompareTag ("BetCoinAnimation")) {
													// The coin, win and lost sprites are renamed with
													// the pick's Pp, Pt and Pid so each pick's animation
													// objects get distinct names.
													sprite.name = item.Pp + item.Pt + "_coin_" + picks.Pid;
												} else if (sprite.CompareTag ("APWinAnimation")) {
													sprite.name = item.Pp + item.Pt + "_win_" + picks.Pid;
												} else if (sprite.CompareTag ("APLostAnimation")) {
													sprite.name = item.Pp + item.Pt + "_lost_" + picks.Pid;
												}
											}
										}
										
										Component[] labels = playerPropContaner.GetComponentsInChildren<UILabel>(true);
										
										if (labels != null && labels.Length > 0) {
											foreach (Component component in labels) {
												UILabel label = component as UILabel;
												if (label.CompareTag ("SBPickTypeTxt")) {
													label.text = item.Ptn;
												} else if (label.CompareTag ("SBPickTypeExtTxt")) {
													label.text = item.PtnExt;
												} else if (label.CompareTag ("APWinAnimationTxt")) {
													label.name = item.Pp + item.Pt + "_winTxt_" + picks.Pid;
												} else if (label.CompareTag ("BetCoinAnimationTxt")) {
													// The bet amount is shown through
													// ConvertLargeNumberToMetrics rather than as the raw
													// integer.
													label.text = JalvabexUtils.ConvertLargeNumberToMetrics (item.Pa);
												} else if (label.CompareTag ("KickOrPuntReturnPickScoreTxt")) {
													label.name = item.Pp + item.Pt + "_ps_" + picks.Pid;
												} 
											}
										}
									}
								}
							}
							// Layout runs once after all track rows are added.
							KickOrPuntReturnPicksTrackGrid.Reposition ();
						}
					}
				}
				StatusDialog.Hide ();
			} else {
				if (response.alertinfo != null) {
					response.alertinfo.actionCB = NetworkConnectionManager.AlertDialogActionListener;
					GarsaVik.Notifications.AlertDialog.Instance.Create (response.alertinfo);
				}
			}
			break;

		case ResponseStatus.Fail:
		case ResponseStatus.ServerError:
			if (response.alertinfo != null) {
				// A failure alert is shown only when it has no aId or its aId matches the current
				// Pref; alerts for another play are dropped.
				if (response.alertinfo.aId == null || response.alertinfo.aId.Length == 0 || response.alertinfo.aId.Equals (gamePlayInfo.Pref)) {
					if (response.alertinfo.message != null && response.alertinfo.message.actions != null && response.alertinfo.message.actions.Count > 0
						&& response.alertinfo.message.actions [0].command != null && response.alertinfo.message.actions [0].command == "DENYBET") {
						// The DENYBET command is blanked before the dialog is created, so the
						// dialog does not carry it; the denial runs here through DenySubmitBet
						// instead.
						response.alertinfo.message.actions [0].command = string.Empty;
						DenySubmitBet ("DENYBET_KICK_OR_PUNT");
					}
					GarsaVik.Notifications.AlertDialog.Instance.Create (response.alertinfo);
				}
			}
			
			break;
			
		default:
			// Other statuses log the raw response data.
			JalvabexUtils.Log ("default : " + response.responseData.ToString (), 300);
			break;
		}
		// This second Hide also covers the success path that has already hidden the dialog, and
		// the Fail branches.
		StatusDialog.Hide ();
	}

	/// <summary>
	/// Handle the reponse of the GetPATPicks call.
	/// </summary>
	/// <param name="response">Response.</param>
	private void GetPATPicksListener (HTTPResponse response)
	{
		// Follows the same pattern as the kick or punt return listener: replace any open PAT popup
		// with a new one on success, or show the server alert.
		switch (response.responseStatus) {	
		case ResponseStatus.Success:
			GarsaVik.GamePlay.PlayFieldResponse playFieldResponse = GarsaVik.GamePlay.PlayFieldResponse.JSONToPlayField (response.responseData);
			if (playFieldResponse != null) {
				DestroyPATPicksPopup ();
				ParseOddsAndShowPATPicks (playFieldResponse);
			} else {
				if (response.alertinfo != null) {
					response.alertinfo.actionCB = NetworkConnectionManager.AlertDialogActionListener;
					GarsaVik.Notifications.AlertDialog.Instance.Create (response.alertinfo);
				}
			}
			break;
		case ResponseStatus.Fail:
		case ResponseStatus.ServerError:
			if (response.alertinfo != null) {
				GarsaVik.Notifications.AlertDialog.Instance.Create (response.alertinfo);
			}			
			break;
		}
		// Hidden after every status, including those with no case, because this switch has no
		// default.
		StatusDialog.Hide ();
	}
}
