/*
 * Handles the server responses for team ("T"), player ("P") and prop ("PP") picks and fills the
 * pick screens from them. Each pick button gets a handler that passes a PickPositionDetail to
 * OnClickPickFields, which asks the server for odds; GetOddsListener then calls
 * ParseOddsAndShowSubBetScreen to build the submit-bet screen and bind both submit buttons to
 * OnClickSubmit. A second path fills a paginated list of active picks:
 * OnPropPicksOrActivePicksChanged, then GetActivePicks, then GetActivePicksListener, then
 * FillActivePicks. All of these read and update the shared gamePlayInfo, and every listener hides
 * its status dialog before it returns.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using GarsaVik.GamePlay;
using GarsaVik.Asset;
using SimpleJSON;
using GarsaVik.HTTPService;
using GarsaVik.Notifications;
using GarsaVik.GameData;
using GarsaVik.LocationService;

public partial class NFLGamePlay : AbstractGamePlay
{
	
	/// <summary>
	/// Fills the team-pick screen. A response that can't be parsed, or that arrives when
	/// gamePlayInfo is null, returns early. That path hides the dialog itself because the final
	/// HideGetPicks is skipped, and it shows the alert with the network action callback attached.
	/// </summary>
	protected override void TeamPicksListener (HTTPResponse response)
	{
		switch (response.responseStatus) {
			case ResponseStatus.Success:
				GarsaVik.GamePlay.PlayFieldResponse pfr = GarsaVik.GamePlay.PlayFieldResponse.JSONToPlayField(response.responseData);
				if (pfr == null || gamePlayInfo == null) {
					StatusDialog.HideGetPicks ();
					if (response.alertinfo != null) {
						response.alertinfo.actionCB = new AlertResponseDelegate (NetworkConnectionManager.AlertDialogActionListener);
						AlertDialog.Instance.Create (response.alertinfo);
					}
					return;
				}
				// Only a "T" response changes anything. A successful response of another category
				// just reaches the break and the dialog is hidden.
				if (pfr.Pc.Equals ("T")) {
					gamePlayInfo.IsUpdateT = false;
					FillGameScreenFooter(pfr.Pe);
					if(pfr.Picks != null) {
						foreach (PickItem pi in pfr.Picks.PickItems) {
							string m_Pp = pi.Pp;
							
							// Each pick's Pp names its slot. The button is the object tagged with
							// Pp followed by "Btn", and a missing object or UIButton skips that
							// pick.
							string pt = m_Pp + "Btn";
							GameObject pickButtonGo = JalvabexUtils.GoWithTag(pt);
							if (pickButtonGo != null) {
								UIButton pickButton = pickButtonGo.GetComponent<UIButton>();
								if (pickButton != null) {
									// EventDelegate finds OnClickPickFields by name. Its first
									// parameter is set to the pick's category and item, so a later
									// click gets that same PickPositionDetail.
									EventDelegate ed = new EventDelegate (this, "OnClickPickFields");
									PickPositionDetail ppd = new PickPositionDetail();
									ppd.Pc = pfr.Pc;
									ppd.Pi = pi;
									ed.parameters[0].value = ppd;
									ed.AttachTo (pickButton.onClick);
								}
							}
						}
						// The onboarding view is torn down and shown again with id 60, but only
						// when the response had a pick list.
						OnBoardViewController.DestroyOnBoardView();
						OnBoardViewController.ShowOnBoard(GameState.NFLGamePlay, 60);
					}
				}
				break;
			// Failures show the server alert without the network action callback that the
			// parse-failure path adds.
			case ResponseStatus.Fail:
			case ResponseStatus.ServerError:
				if (response.alertinfo != null) {
					AlertDialog.Instance.Create (response.alertinfo);
				}
				break;
		}
		StatusDialog.HideGetPicks ();
	}
	
	/// <summary>
	/// Fills the player-pick screen: jersey sprites, two text labels, optional player names and
	/// click handlers for each slot. DeInitPlayerPicks runs first, so slots from an earlier
	/// response are blanked and their old click handlers removed before new ones are attached.
	/// </summary>
	protected override void PlayerPicksListener (HTTPResponse response)
	{
		switch (response.responseStatus) {
			case ResponseStatus.Success:
				GarsaVik.GamePlay.PlayFieldResponse pfr = GarsaVik.GamePlay.PlayFieldResponse.JSONToPlayField(response.responseData);
				if (pfr == null || gamePlayInfo == null) {
					StatusDialog.HideGetPicks ();
					if (response.alertinfo != null) {
						response.alertinfo.actionCB = new AlertResponseDelegate (NetworkConnectionManager.AlertDialogActionListener);
						AlertDialog.Instance.Create (response.alertinfo);
					}
					return;
				}
				if (pfr.Pc.Equals ("P")) {
					FillGameScreenFooter(pfr.Pe);
					gamePlayInfo.IsUpdateP = false;
					DeInitPlayerPicks();
					if(pfr.Picks != null) {
						foreach (PickItem pi in pfr.Picks.PickItems) {
							// show players jerseys
							string m_Pp = pi.Pp;
							
							string pt = m_Pp + "Sprt";
							string det = null;
							
							string pn = null;
							// The preference is stored as the text "True" or "False", and its
							// default "False" keeps names hidden. Boolean.Parse throws on any
							// other stored text.
							bool show = Boolean.Parse(PlayerPrefs.GetString("ISPLAYERNAME", "False"));
							if(show) {
								pn = pi.Pn;
							}
							
							Team sourceTeam = null, away = null, home = null;
							
							// When Pe.Pos is "A", the locals away and home hold the teams as sent.
							// Otherwise they are swapped, so OP slots take the other team's
							// jersey.
							if(pfr.Pe.Pos.Equals ("A")) {
								away = pfr.Pe.AwayTeam;
								home = pfr.Pe.HomeTeam;
							} else {
								away = pfr.Pe.HomeTeam;
								home = pfr.Pe.AwayTeam;
							}
							
							// OP1 to OP12 take the jersey of the local away team, and DP1 to DP12
							// take the jersey of the local home team. Any other Pp, such as OC or
							// DC slots, leaves sourceTeam and det null, so no jersey loads and no
							// tint is applied.
							if(m_Pp.Equals ("OP1") || m_Pp.Equals ("OP2") || m_Pp.Equals ("OP3") ||m_Pp.Equals ("OP4") ||
								m_Pp.Equals ("OP5") || m_Pp.Equals ("OP6") ||m_Pp.Equals ("OP7") ||m_Pp.Equals ("OP8") || 
								m_Pp.Equals ("OP9") || m_Pp.Equals ("OP10") ||m_Pp.Equals ("OP11") ||m_Pp.Equals ("OP12")) {
								sourceTeam = away;
								det = sourceTeam.TeamJersey;
							} else if(m_Pp.Equals ("DP1") || m_Pp.Equals ("DP2") || m_Pp.Equals ("DP3") ||m_Pp.Equals ("DP4") ||
								m_Pp.Equals ("DP5") || m_Pp.Equals ("DP6") ||m_Pp.Equals ("DP7") ||m_Pp.Equals ("DP8") || 
								m_Pp.Equals ("DP9") || m_Pp.Equals ("DP10") ||m_Pp.Equals ("DP11") ||m_Pp.Equals ("DP12")) {
								sourceTeam = home;
								det = sourceTeam.TeamJersey;
							}
							// The jersey value goes to the sprite's LazyLoader rather than being
							// set directly. An empty value leaves the sprite as DeInitPlayerPicks
							// cleared it.
							if (det != null && det.Length > 0) {
								GameObject spriteGo = JalvabexUtils.GoWithTag(pt);
								if (spriteGo != null) {
									UI2DSprite atlasSprite = spriteGo.GetComponent<UI2DSprite>();
									if (atlasSprite != null) {
										LazyLoader lazySprite = atlasSprite.GetComponent<LazyLoader>();
										if(lazySprite!=null)
											lazySprite.SetData (this, det, null, null);
									}
								}
							}
							
							// Labels are found by tag too: Pp followed by "PLPTxt" for Plp, and by
							// "JNTxt" for Pd below.
							if (pi.Plp != null && pi.Plp.Length > 0) {
								string pd = m_Pp + "PLPTxt";
								GameObject pdGo = JalvabexUtils.GoWithTag (pd);
								if (pdGo != null) {
									UILabel pdLbl = pdGo.GetComponent<UILabel> ();
									if (pdLbl != null) {
										pdLbl.text = pi.Plp;
									}
								}
							}
							if (pi.Pd != null && pi.Pd.Length > 0) {
								string pd = m_Pp + "JNTxt";
								GameObject pdGo = JalvabexUtils.GoWithTag (pd);
								if (pdGo != null) {
									UILabel pdLbl = pdGo.GetComponent<UILabel> ();
									if (pdLbl != null) {
										pdLbl.text = pi.Pd;
										// The Pd label is tinted with the team's hex colour only
										// for OP and DP slots, since only they set sourceTeam.
										if(sourceTeam != null && sourceTeam.TeamTintColor != null && sourceTeam.TeamTintColor.Length > 0) {
											pdLbl.color = JalvabexUtils.HexToColor (sourceTeam.TeamTintColor);
										}
									}
								}
							}
							// OC1 to OC3, OC5 to OC7 and the matching DC slots never get a name
							// label. OC4, DC4 and all OP and DP slots can.
							if (!m_Pp.Equals ("OC1") && !m_Pp.Equals ("OC2") && !m_Pp.Equals ("OC3") && !m_Pp.Equals ("OC5") && !m_Pp.Equals ("OC6") && !m_Pp.Equals ("OC7") &&
							    !m_Pp.Equals ("DC1") && !m_Pp.Equals ("DC2") && !m_Pp.Equals ("DC3") && !m_Pp.Equals ("DC5") && !m_Pp.Equals ("DC6") && !m_Pp.Equals ("DC7")) {
								if(pn != null && pn.Length > 0) {
									string pn1 = m_Pp + "PNTxt";
									GameObject pn2Go = JalvabexUtils.GoWithTag (pn1);
									if (pn2Go != null) {
										UILabel pn2Lbl = pn2Go.GetComponent<UILabel> ();
										if (pn2Lbl != null) {
											// Slot 12 on either side breaks the name at every
											// space, so "A B C" becomes three lines. Every other
											// slot wraps through WrapText with width 10.
											if(m_Pp.Equals ("OP12") || m_Pp.Equals ("DP12")) {
												pn = pn.Replace (" ", "\n");
												pn2Lbl.text = pn;
											} else {
												pn2Lbl.text = JalvabexUtils.WrapText (pn, 10);
											}
										}
									}
								}
							}
							// The player path also attaches ClickTracker to each button, which the
							// team path does not.
							string pick = m_Pp + "Btn";
							GameObject pickButtonGo = JalvabexUtils.GoWithTag(pick);
							if (pickButtonGo != null) {
								UIButton pickButton = pickButtonGo.GetComponent<UIButton>();
								if (pickButton != null) {
									EventDelegate ed = new EventDelegate (this, "OnClickPickFields");
									PickPositionDetail ppd = new PickPositionDetail();
									ppd.Pc = pfr.Pc;
									ppd.Pi = pi;
									ed.parameters[0].value = ppd;
									ed.AttachTo (pickButton.onClick);
									ClickTracker.AttachClickTracker(pickButton);
								}
							}
						}
					}
					// The no-coin animation runs only when some bet amounts have accumulated,
					// their count differs from the number of regular pick coin objects, and the
					// game notice key is "POPUP". The prop-pick path makes the same check but
					// passes false instead of true.
					if(gamePlayInfo.BetAmtAccumulation != null && gamePlayInfo.BetAmtAccumulation.Count > 0 && gamePlayInfo.BetAmtAccumulation.Count != regularPicksCoinGo.Count) {
						if(gamePlayInfo.Gn != null && gamePlayInfo.Gn.Key != null && gamePlayInfo.Gn.Key.Equals("POPUP")) {
							SetNoCoinAnimation(true, "REG", gamePlayInfo.BetAmtAccumulation);
						}
					}
					// Shown with id 61, without the destroy step the team path uses first.
					OnBoardViewController.ShowOnBoard(GameState.NFLGamePlay, 61);
				}
				break;
			case ResponseStatus.Fail:
			case ResponseStatus.ServerError:
				if (response.alertinfo != null) {
					AlertDialog.Instance.Create (response.alertinfo);
				}
				break;
		}
		StatusDialog.HideGetPicks ();
	}
	
	/// <summary>
	/// Resets every player slot. The loop runs i from 1 to 12 for both prefixes, 24 slots in all,
	/// clearing each sprite, the PLP, JN and PN labels and the button's click handlers.
	/// </summary>
	private void DeInitPlayerPicks() {
		for (int i = 1; i <= 12; i++) {
			string [] shorts = new string[] {"OP", "DP"};
			// The OC and DC button names come from i alone. For example, i = 4 builds "OC4", which
			// isn't in the list, so its handlers stay; i = 1, 2, 3, 5, 6 and 7 have theirs
			// cleared.
			string onboardConvertPP = "OC" + i.ToString ();
			string deboardConvertPP = "DC" + i.ToString ();
			for(int j = 0; j < shorts.Length; j++) {
				string m_Pp = shorts[j] + i.ToString ();
				GameObject spriteGo = JalvabexUtils.GoWithTag(m_Pp + "Sprt");
				if (spriteGo != null) {
					UI2DSprite atlasSprite = spriteGo.GetComponent<UI2DSprite>();
					if (atlasSprite != null) {
						atlasSprite.sprite2D = null;
					}
				}
				
				GameObject otaGo = JalvabexUtils.GoWithTag (m_Pp + "PLPTxt");
				if (otaGo != null) {
					UILabel otaLbl = otaGo.GetComponent<UILabel> ();
					if (otaLbl != null) {
						otaLbl.text = string.Empty;
					}
				}
				
				GameObject pdGo = JalvabexUtils.GoWithTag (m_Pp + "JNTxt");
				if (pdGo != null) {
					UILabel pdLbl = pdGo.GetComponent<UILabel> ();
					if (pdLbl != null) {
						pdLbl.text = string.Empty;
					}
				}
				
				GameObject pd1Go = JalvabexUtils.GoWithTag (m_Pp + "PNTxt");
				if (pd1Go != null) {
					UILabel pd1Lbl = pd1Go.GetComponent<UILabel> ();
					if (pd1Lbl != null) {
						pd1Lbl.text = string.Empty;
					}
				}
				
				GameObject pickButtonGo = JalvabexUtils.GoWithTag(m_Pp + "Btn");
				if (pickButtonGo != null) {
					UIButton pickButton = pickButtonGo.GetComponent<UIButton>();
					if (pickButton != null) {
						pickButton.onClick.Clear();
					}
				}
				
				if (onboardConvertPP.Equals ("OC1") || onboardConvertPP.Equals ("OC2") || onboardConvertPP.Equals ("OC3") || onboardConvertPP.Equals ("OC5") || onboardConvertPP.Equals ("OC6") || onboardConvertPP.Equals ("OC7")) {
					pickButtonGo = JalvabexUtils.GoWithTag(onboardConvertPP + "Btn");
					if (pickButtonGo != null) {
						UIButton pickButton = pickButtonGo.GetComponent<UIButton>();
						if (pickButton != null) {
							pickButton.onClick.Clear();
						}
					}
				}
				if (deboardConvertPP.Equals ("DC1") || deboardConvertPP.Equals ("DC2") || deboardConvertPP.Equals ("DC3") || deboardConvertPP.Equals ("DC5") || deboardConvertPP.Equals ("DC6") || deboardConvertPP.Equals ("DC7")) {
					pickButtonGo = JalvabexUtils.GoWithTag(deboardConvertPP + "Btn");
					if (pickButtonGo != null) {
						UIButton pickButton = pickButtonGo.GetComponent<UIButton>();
						if (pickButton != null) {
							pickButton.onClick.Clear();
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Loads the prop-pick row prefab from Resources on first use and caches it in
	/// mPropPicksItemPrefab. If it is missing, the error is logged, null is returned, and the load
	/// is tried again on the next access.
	/// </summary>
	GameObject pPropPicksItemPrefab {
		get {
			if (mPropPicksItemPrefab == null) {
				mPropPicksItemPrefab =(Resources.Load ("PropPicks_Item") as GameObject);
				if (mPropPicksItemPrefab == null) {
					JalvabexUtils.Log ("Error:PropPicks_ItemNot found in Resources Folder", 300);
					return null;
				}
			}
			return mPropPicksItemPrefab;
		}
	}	
	
	/// <summary>
	/// Fills the prop-pick grid with one prefab row per pick. The parse-failure path also destroys
	/// the grid's current rows. Unlike the team and player paths, the footer is filled whatever the
	/// category.
	/// </summary>
	protected override void PropPicksListener(HTTPResponse response) {
		switch (response.responseStatus) {
			case ResponseStatus.Success:
				GarsaVik.GamePlay.PlayFieldResponse pfr = GarsaVik.GamePlay.PlayFieldResponse.JSONToPlayField(response.responseData);
				if (pfr == null || gamePlayInfo == null) {
					NGUITools.DestroyChildren (propPickGridGO.transform);
					StatusDialog.HideGetPicks ();
					if (response.alertinfo != null) {
						response.alertinfo.actionCB = new AlertResponseDelegate (NetworkConnectionManager.AlertDialogActionListener);
						AlertDialog.Instance.Create (response.alertinfo);
					}
					return;
				}
				
				// Pref is taken from the response only while gamePlayInfo has none, so the first
				// response that carries one sets it.
				if (gamePlayInfo.Pref == null &&  pfr.Pref != null) {
					gamePlayInfo.Pref = pfr.Pref;
				}
				
				FillGameScreenFooter(pfr.Pe);
				if(pfr.Pc.Equals ("PP")) {
					// The grid is emptied only when IsUpdatePP is set, and the flag is then
					// cleared. Otherwise the new rows are appended after the existing children.
					if(gamePlayInfo.IsUpdatePP) {
						gamePlayInfo.IsUpdatePP = false;
						NGUITools.DestroyChildren (propPickGridGO.transform);
					}
					GameObject propPickGridGo = propPickGridGO;
					if (propPickGridGo != null && pfr.Picks != null) {
						foreach (PickItem pi in pfr.Picks.PickItems) {
							if (pPropPicksItemPrefab != null) {
								GameObject item = NGUITools.AddChild (propPickGridGo, pPropPicksItemPrefab);
								// Which AssetParser gets the data depends on the active toggle in
								// group 1. With "Item0", GetComponentInChildren finds only active
								// components. Otherwise the first one found counting inactive
								// children is used.
								UIToggle ut = UIToggle.GetActiveToggle (1);
								if (ut != null && ut.tag != null) {
									if (ut.tag.Equals ("Item0")) {
										item.GetComponentInChildren<AssetParser> ().SetData (this, pi, pfr, null);
									} else {
										item.GetComponentsInChildren<AssetParser> (true) [0].SetData (this, pi, pfr, null);
									}
								} else {
									item.GetComponentsInChildren<AssetParser> (true) [0].SetData (this, pi, pfr, null);
								}
							}
						}
						// repositionNow makes the NGUI grid lay out the added rows on its next
						// update.
						UIGrid propPickGridComp = propPickGridGo.GetComponent<UIGrid> ();
						propPickGridComp.repositionNow = true;
					}
					if(gamePlayInfo.BetAmtAccumulation != null && gamePlayInfo.BetAmtAccumulation.Count > 0 && gamePlayInfo.BetAmtAccumulation.Count != regularPicksCoinGo.Count) {
						if(gamePlayInfo.Gn != null && gamePlayInfo.Gn.Key != null && gamePlayInfo.Gn.Key.Equals("POPUP")) {
							
							SetNoCoinAnimation(false, "REG", gamePlayInfo.BetAmtAccumulation);
						}
					}
					OnBoardViewController.ShowOnBoard(GameState.NFLGamePlay, 71);
					
					// The ring animation runs only when prop picks are not allowed, so it always
					// receives false here.
					if(!gamePlayInfo.IsPropPicksAllowed) {
						PlayPropPicksRingAnimation(gamePlayInfo.IsPropPicksAllowed);
					}
				}
				break;
			case ResponseStatus.Fail:
			case ResponseStatus.ServerError:
				if (response.alertinfo != null) {
					AlertDialog.Instance.Create (response.alertinfo);
				}
				break;
		}
		StatusDialog.HideGetPicks ();
	}
	
	/// <summary>
	/// Runs when a toggle changes. Events where the toggle turns off are dropped, so each switch is
	/// handled once. Any active tab other than "Item0" clears the paginated list and requests page
	/// 1 with 10 items. If UserGameId isn't a whole number, nothing is requested.
	/// </summary>
	public void OnPropPicksOrActivePicksChanged() {
		if(UIToggle.current == null || !UIToggle.current.value) {
			return;
		}
		UIToggle ut = UIToggle.GetActiveToggle (1);
		if(ut.tag != null) {
			if(!ut.tag.Equals ("Item0")) {
				int usergameId = 0;
				if(Int32.TryParse (gamePlayInfo.UserGameId, out usergameId)) {
					_ActiveProPickPgnComp.ClearItemInfo ();
					GetActivePicks (usergameId, 1, 10);
				}
			}
		}
	}
	
	/// <summary>
	/// Posts the active-picks query for the "PP" category. The session token comes from PlayerPrefs
	/// "SESID", and page and item count go as strings under "cp" and "ipp". The request is not sent
	/// when Constants.isTestLocal is set.
	/// </summary>
	public void GetActivePicks (int userGameId, int page, int items) {
		
		StatusDialog.Show ();
		
		HTTPRequest httpRequest = new HTTPRequest ();
		
		// Parsing "{}" yields an empty JSON object for the fields below to be added to.
		JSONNode rootNode = JSONNode.Parse("{}");
		rootNode.Add ("garsaVikToken", (PlayerPrefs.GetString ("SESID")));
		rootNode.Add ("userGameId", userGameId.ToString ());
		rootNode.Add ("pc", "PP");
		rootNode.Add ("cp", page.ToString ());
		rootNode.Add ("ipp", items.ToString ());
		
		httpRequest.jsonData = rootNode.ToString ();
		httpRequest.requestType = HTTPRequestType.POST;
		httpRequest.requestMethod = HTTPRequestMethod.GET_ACTIVE_PICKS;
		
		httpRequest.responseCB = new HTTPResponseDelegate (GetActivePicksListener);
		if (!Constants.isTestLocal) {
			HTTPManager.Instance.PostRequest (httpRequest, 50, true);
		}
	}
	
	/// <summary>
	/// A parsed list with at least one item fills the paginated view. An empty or unparsable list
	/// shows the response's alert instead.
	/// </summary>
	void GetActivePicksListener (HTTPResponse response)
	{
		switch (response.responseStatus) {
			case ResponseStatus.Success:
				string mResponseJson = response.responseData;
				
				ActivePickItems apis = ActivePickItems.JSONToActivePickItemDetails(mResponseJson);
				if (apis != null && apis.ActivePickItemList.Count > 0) {
					FillActivePicks (apis);
				} else {
					AlertDialog.Instance.Create(response.alertinfo);
				}
				break;
			case ResponseStatus.Fail:
			case ResponseStatus.ServerError:
				if (response.alertinfo != null) {
					AlertDialog.Instance.Create (response.alertinfo);
				}
				break;
		}
		StatusDialog.Hide ();
	}
	
	/// <summary>
	/// Adds each active pick to the paginated component. pageInfo is set before StartPagination so
	/// the component knows the page position when it starts.
	/// </summary>
	void FillActivePicks(ActivePickItems apis) {
		string pays = Localization.Get ("COMMON_LABEL_PAYS");
		string won = Localization.Get ("COMMON_LABEL_WON");
		string lose = Localization.Get ("COMMON_LABEL_LOSE");
		string cancelled = Localization.Get ("COMMON_LABEL_CANCELLED");
		
		foreach (ActivePickItem mapi in apis.ActivePickItemList) {
			_ActiveProPickPgnComp.AddData (this, mapi, null, null);
		}
		_ActiveProPickPgnComp.pageInfo = apis.PageInfo;
		_ActiveProPickPgnComp.StartPagination ();
	}
	
	/// <summary>
	/// Destroys every child of the active-picks container at once. A null container is skipped.
	/// </summary>
	private void DeInitActivePicks() {
		if (_ActiveProps != null) {
			List<Transform> childList = _ActiveProps.GetChildList ();
			if (childList.Count > 0) {
				foreach (Transform childTransform in childList) {
					NGUITools.DestroyImmediate (childTransform.gameObject);
				}
			}
		}
	}
	
	/// <summary>
	/// Destroys the prop grid's current rows. DestroyImmediate removes them before the grid next
	/// repositions.
	/// </summary>
	private void ClearPropPicksList() {
		GameObject propPicksListGo = propPickGridGO;
		if (propPicksListGo != null) {
			UIGrid propPicksListComp = propPicksListGo.GetComponent<UIGrid> ();
			List<Transform> childList = propPicksListComp.GetChildList ();
			foreach (Transform childTransform in childList) {
				NGUITools.DestroyImmediate (childTransform.gameObject);
			}
		}
	}
	
	/// <summary>
	/// Click handler bound by each pick button. It is open when bets are allowed, when the prop
	/// screen is showing and prop picks are allowed, or when a team, player or quick-picks screen
	/// is showing. Otherwise the click does nothing.
	/// </summary>
	protected override void OnClickPickFields(PickPositionDetail ppd) {
		isListPicks = false;
		if (gamePlayInfo.IsBetAllowed || (gameScreen.Equals(GameScreen.PropPick) && gamePlayInfo.IsPropPicksAllowed) || (gameScreen.Equals(GameScreen.TeamPick) || gameScreen.Equals(GameScreen.PlayerPick) || gameScreen.Equals(GameScreen.QuickPicks))) {
			// A PicksLeft of -1 is accepted like a positive count. Chips must be above zero. For
			// example, PicksLeft 0 with 50 chips gives the max-picks alert, while PicksLeft 3 with
			// 0 chips falls to the balance alert for the play mode.
			if ((gamePlayInfo.PicksLeft > 0 || gamePlayInfo.PicksLeft == -1) && gamePlayInfo.ChipsBal > 0) {
				StatusDialog.Show ();
				PlayFieldRequest pfReq = new PlayFieldRequest ();
				
				pfReq.garsaVikToken = PlayerPrefs.GetString("SESID");
				pfReq.userName = gamePlayInfo.UserName;
				pfReq.userGameId = gamePlayInfo.UserGameId;
				
				pfReq.pc = ppd.Pc;
				pfReq.pp = ppd.Pi.Pp;
				// Prop-pick odds requests also carry the pick type and description.
				if (ppd.Pc.Equals ("PP")) {
					pfReq.pt = ppd.Pi.Pt;
					pfReq.ppDesc = ppd.Pi.Desc;
				}
				if (!Constants.isTestLocal) {
					SendPlayFieldRequest.GetOdds(pfReq, new HTTPResponseDelegate(this.GetOddsListener));
				}
			} else if(gamePlayInfo.PicksLeft == 0) {
				AlertDialog.Instance.Show (AlertDialog.GetSimpleAlertDialog (Localization.Get ("GAMEPLAY_ALERT_MSG_REACHED_MAX_PICKS")));
			} else {
				if (Constants.AppUserPlayMode == UserPlayMode.SOC) {
					AlertDialog.Instance.Show (AlertDialog.GetSimpleAlertDialog (Localization.Get ("GAMEPLAY_ALERT_NO_GAME_BALANCE")));
				}
				if(Constants.AppUserPlayMode == UserPlayMode.FAN) {
					AlertDialog.Instance.Show (AlertDialog.GetSimpleAlertDialog (Localization.Get ("GAMEPLAY_ALERT_NO_GAME_BALANCE_FANTASY")));
				}
			}
		}
	}
	
	/// <summary>
	/// Builds the submit-bet screen only if one of two cases holds. Either bets are allowed and the
	/// response's Pref equals the stored one, or prop picks are allowed and the category is "PP". A
	/// response that arrives while SubmitBet is already showing goes to the alert path.
	/// </summary>
	protected override void GetOddsListener(HTTPResponse response) {
		switch (response.responseStatus) {
			case ResponseStatus.Success:
				GarsaVik.GamePlay.PlayFieldResponse pfr = GarsaVik.GamePlay.PlayFieldResponse.JSONToPlayField(response.responseData);
				GameScreen activeView = GetActiveView();
				if (pfr != null && gamePlayInfo != null 
				    && ((gamePlayInfo.IsBetAllowed && gamePlayInfo.Pref.Equals (pfr.Pref)) 
				    || (gamePlayInfo.IsPropPicksAllowed && pfr.Pc.Equals ("PP")))
				    && !activeView.Equals(GameScreen.SubmitBet)) {
					ParseOddsAndShowSubBetScreen (pfr);
				} else {
					if (response.alertinfo != null) {
						response.alertinfo.actionCB = new AlertResponseDelegate(NetworkConnectionManager.AlertDialogActionListener);
						AlertDialog.Instance.Create (response.alertinfo);
					}
				}
				break;
			case ResponseStatus.Fail:
			case ResponseStatus.ServerError:
				if (response.alertinfo != null) {
					AlertDialog.Instance.Create (response.alertinfo);
				}
				break;
		}
		StatusDialog.Hide ();
	}
	
	/// <summary>
	/// Picks the screen, row prefab and grid from the category. "PP" uses the prop grid. "QP" with
	/// exactly one odd item uses the quick-picks submit screen. Other "QP", "P" and "T" responses
	/// use the regular submit screen. Any other category leaves the prefab null, so no rows are
	/// built.
	/// </summary>
	private void ParseOddsAndShowSubBetScreen(PlayFieldResponse pfRes) {
		if (pfRes == null) {
			StatusDialog.Hide ();
			return;
		}
		GameObject oddItemPrefab = null;
		GameObject oddItemsGrid = null;
		if (pfRes.Pc.Equals ("PP")) {
			ChangeScreen (GameScreen.SubmitBet);
			submitBetTeamOrPlayerPickGridGo.SetActive (false);
			submitBetPropPicksGridGo.SetActive(true);
			
			oddItemPrefab = (GameObject)Resources.Load("SBOddItem_PropPicks", typeof(GameObject));
			oddItemsGrid = JalvabexUtils.GoWithTag ("SBOddItemsPropPicksGrid");
		} else if (pfRes.Pc.Equals ("P") || pfRes.Pc.Equals ("T") || pfRes.Pc.Equals ("QP")) {
			if(pfRes.Pc.Equals ("QP") && pfRes.Odds != null && pfRes.Odds.OddItems != null && pfRes.Odds.OddItems.Count == 1) {
				ChangeScreen (GameScreen.SubmitBetQP);
				oddItemPrefab = (GameObject)Resources.Load("SBOddItem_QuickPicks", typeof(GameObject));
			} else {
				ChangeScreen (GameScreen.SubmitBet);
				submitBetPropPicksGridGo.SetActive(false);
				submitBetTeamOrPlayerPickGridGo.SetActive (true);
				oddItemPrefab = (GameObject)Resources.Load("SBOddItem_Regular_Drive_Kick_Punt", typeof(GameObject));
			}
				
			oddItemsGrid = JalvabexUtils.GoWithTag ("SBOddItems");
			
			// The player images are added to their grid only when both the prefab and the grid
			// object exist.
			List<PlayersDet> playerImgsList = pfRes.OiList;
			if (playerImgsList != null && playerImgsList.Count > 0) {
				GameObject subBetPlayersGridGo = JalvabexUtils.GoWithTag ("SBPlayersDetGrid");
				GameObject playerItemPrefab = null;
				{
					playerItemPrefab = (GameObject)Resources.Load("SubbetScreen_PlayerItem", typeof(GameObject));
					
					if (playerItemPrefab != null && subBetPlayersGridGo != null) {
						foreach(PlayersDet pd in playerImgsList) {
							GameObject playerItem = NGUITools.AddChild(subBetPlayersGridGo, playerItemPrefab);
							playerItem.GetComponent<AssetParser>().SetData(this, pd, null, null);
						}
						subBetPlayersGridGo.GetComponent<UIGrid>().repositionNow = true;
					}
				}
			}
			
			// Onboarding id 82 follows team odds and 83 follows player odds. Quick picks show none
			// here.
			if(pfRes.Pc.Equals ("T")) {
				OnBoardViewController.ShowOnBoard(GameState.NFLGamePlay, 82);
			} else if(pfRes.Pc.Equals ("P")) {
				OnBoardViewController.ShowOnBoard(GameState.NFLGamePlay, 83);
			}
		}
		
		// Odd rows are built only when there is at least one odd item and both the prefab and the
		// grid were found.
		if (pfRes.Odds != null && pfRes.Odds.OddItems != null && pfRes.Odds.OddItems.Count > 0
		    && oddItemPrefab != null && oddItemsGrid != null) {
			GarsaVik.GamePlay.Odds odds = pfRes.Odds;
			
			UIGrid oddItemsGridComp = oddItemsGrid.GetComponent<UIGrid>();
			
			// Sorting is turned off so the rows keep the server's order.
			oddItemsGridComp.sorting = UIGrid.Sorting.None;
			
			foreach(PickItem ot in odds.OddItems) {
				GameObject oddItem = NGUITools.AddChild(oddItemsGrid, oddItemPrefab);
				
				// Each odd item gets the shared Ot and Iv plus the first two sivList entries
				// before its row is bound, so sivList needs at least two elements.
				ot.Ot = odds.Ot;
				ot.Iv = pfRes.Iv;
				ot.Siv1 = sivList[0];
				ot.Siv2 = sivList[1];
				
				oddItem.GetComponent<AssetParser>().SetData(this, ot, null, null);
				// Each long-press handler, including those on inactive children, gets the item and
				// OnLongPressPickAmount as its callback.
				LongPressHandler[] lphArr = oddItem.GetComponentsInChildren<LongPressHandler>(true);
				foreach (LongPressHandler lph in lphArr) {
					ot.Iv = pfRes.Iv;
					lph.obj = ot;
					lph.callBackObj = new LongPressHandler.LongPressHandlerDelegate (OnLongPressPickAmount);
				}
			}
			oddItemsGridComp.repositionNow = true;
			
			// Both submit buttons get OnClickSubmit with the same odds, whichever submit screen
			// was chosen.
			if (subBetSubmitBtn != null) {
				EventDelegate ed = new EventDelegate (this, "OnClickSubmit");
				ed.parameters [0].value = odds;
				ed.AttachTo (subBetSubmitBtn.onClick);
			}
			
			if (subBetQPSubmitBtn != null) {
				EventDelegate ed = new EventDelegate (this, "OnClickSubmit");
				ed.parameters [0].value = odds;
				ed.AttachTo (subBetQPSubmitBtn.onClick);
			}
		}
	}
	
	/// <summary>
	/// Requests popup picks under the same limits as a pick click: bets allowed, a user game id,
	/// PicksLeft above zero or -1, and chips above zero. When it is blocked it shows no alert, and
	/// it shows no status dialog.
	/// </summary>
	private void GetPopupPicks() {
		if (gamePlayInfo.IsBetAllowed && gamePlayInfo.UserGameId != null) {
			if (gamePlayInfo.PicksLeft > 0 || gamePlayInfo.PicksLeft == -1) {
				if (gamePlayInfo.ChipsBal > 0) {
					PlayFieldRequest pfReq = new PlayFieldRequest ();
					pfReq.garsaVikToken = PlayerPrefs.GetString ("SESID");
					pfReq.userGameId = gamePlayInfo.UserGameId;
					
					SendPlayFieldRequest.PopupPicks (pfReq, new HTTPResponseDelegate (this.PopupPicksListener));
				}
			}
		}
	}
}
