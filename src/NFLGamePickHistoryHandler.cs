/*
 * Shows one page of a game's pick history: a scoreboard for the current play event, plus pick
 * items sorted into up to fourteen tagged child grids. SetPickHistory stores the response in a
 * static field and then runs four steps in order: it refreshes the scoreboard, finds the grids by
 * tag, rebuilds the grid contents and updates the paging header. The previous and next buttons ask
 * the server for another page through GetPickHistory. Its listener replaces the stored response
 * only when that response carries picks, then repeats the same steps except the grid lookup. Items
 * are created hidden and shown together once every pick has been placed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

using GarsaVik.HTTPService;
using GarsaVik.Notifications;
using GarsaVik.GamePlay;
using GarsaVik.GameData;

public class NFLGamePickHistoryHandler : MonoBehaviour
{
	
	/// <summary>
	/// Static, so every instance of this component shares one current response. Paging, the
	/// scoreboard and the header all read whichever response was stored last.
	/// </summary>
	private static PlayFieldResponse gameHistory;

	/// <summary>
	/// The fourteen grid slots start null and are filled only by GetGridPositions. Each one is
	/// checked before use, so a slot with no tagged child is skipped.
	/// </summary>
	private TeamPicksPlayRecapDetailViewHandler GridPos1;
	private TeamPicksPlayRecapDetailViewHandler GridPos2;
	private TeamPicksPlayRecapDetailViewHandler GridPos3;
	private TeamPicksPlayRecapDetailViewHandler GridPos4;
	private TeamPicksPlayRecapDetailViewHandler GridPos5;
	private TeamPicksPlayRecapDetailViewHandler GridPos6;
	private TeamPicksPlayRecapDetailViewHandler GridPos7;
	private TeamPicksPlayRecapDetailViewHandler GridPos8;
	private TeamPicksPlayRecapDetailViewHandler GridPos9;
	private TeamPicksPlayRecapDetailViewHandler GridPos10;
	private TeamPicksPlayRecapDetailViewHandler GridPos11;
	private TeamPicksPlayRecapDetailViewHandler GridPos12;
	private TeamPicksPlayRecapDetailViewHandler GridPos13;
	private TeamPicksPlayRecapDetailViewHandler GridPos14;

	/// <summary>
	/// Shows the current page number (PageInfo.Cp), the same value as pageNoLabel.
	/// </summary>
	public UILabel eventCount;
	public UILabel quarter;
	public UILabel time;
	public UILabel homeTeamName;
	public UILabel homeTeamScore;
	public UILabel awayTeamName;
	public UILabel awayTeamScore;
	public UILabel playBrief;
	public GameObject homeTeamBallImage;
	public GameObject awayTeamBallImage;
	public UISprite homeTeamStripSprt;
	public UISprite homeTeamBGSprt;
	public UISprite awayTeamStripSprt;
	public UISprite awayTeamBGSprt;
	
	public UILabel pageNoLabel;
	public UIButton nextPageBtn;
	public UIButton prevPageBtn;
	private TeamPicksPlayRecapDetailViewHandler TPrdv;
	
	/// <summary>
	/// The Gpm value given to SetPickHistory. It is sent again with every page request, so later
	/// pages stay in the same play mode.
	/// </summary>
	private string userGamePlayType = string.Empty;
	
	/// <summary>
	/// Both paging buttons stay disabled until a response's page info turns them on in
	/// UpdatePickHistoryHeader.
	/// </summary>
	void Awake() {
		
		nextPageBtn.isEnabled = false;
		prevPageBtn.isEnabled = false;
	}
	
	/// <summary>
	/// A null response is ignored and whatever is already on screen stays. GetGridPositions must
	/// run before parseResponse, because GetGridType reads the grid fields to choose where each
	/// item goes.
	/// </summary>
	public void SetPickHistory(PlayFieldResponse pfRes, string gpm)
	{
		if (pfRes != null) {
			
			userGamePlayType = gpm;
			gameHistory = pfRes;
			this.UpdatePickHistoryScoreBoard();
			this.GetGridPositions();
			this.parseResponse();
			this.UpdatePickHistoryHeader();
		}
	}

	/// <summary>
	/// Writes scoreboard fields from the stored response's play event. When a value is missing,
	/// most fields keep whatever the previous page left there rather than being cleared.
	/// </summary>
	public void UpdatePickHistoryScoreBoard() {
		
		if (gameHistory != null) {
			
			if (eventCount != null) {
				eventCount.text = gameHistory.PageInfo.Cp.ToString();
			}
			
			PlayEvent pe = gameHistory.Pe;
			
			if (pe != null) {
				
				// For example, Period 3 shows "Q3"; a period of zero or less shows just "Q".
				if (pe.Period > 0) {
					quarter.text = "Q" + pe.Period;
				} else {
					quarter.text = "Q";
				}
				
				// The parts are not padded: Gtm 5 and Gts 7 give "5:7". If either part is
				// negative, the time is blanked.
				if (pe.Gtm >= 0 && pe.Gts >= 0) {
					
					string tm = pe.Gtm + ":" + pe.Gts;
					time.text = tm;
				} else {
					time.text = string.Empty;
				}
				
				Team ht = pe.HomeTeam;
				if (ht != null) {
					
					// The abbreviation is shown only when both TeamName and TeamAbbr are present;
					// otherwise the label is emptied. A negative score also empties its label.
					homeTeamName.text = ht.TeamName != null && ht.TeamAbbr != null && ht.TeamAbbr.Length > 0?ht.TeamAbbr:string.Empty;
					homeTeamScore.text = ht.Score >= 0?ht.Score.ToString():string.Empty;
					
					// A colour is changed only when a hex string is present. Without one, the
					// sprite keeps its earlier colour, which may come from a previous page.
					if (homeTeamBGSprt != null && ht.TeamBg != null && ht.TeamBg.Length > 0) {
						homeTeamBGSprt.color = JalvabexUtils.HexToColor(ht.TeamBg);
					}
					if (homeTeamStripSprt != null && ht.TeamSc != null && ht.TeamSc.Length > 0) {
						homeTeamStripSprt.color = JalvabexUtils.HexToColor(ht.TeamSc);
					}
				}
				
				Team at = pe.AwayTeam;
				if (at != null) {
					
					awayTeamName.text = at.TeamName != null && at.TeamAbbr != null && at.TeamAbbr.Length > 0?at.TeamAbbr:string.Empty;
					awayTeamScore.text = at.Score >= 0?at.Score.ToString():string.Empty;
					
					if (awayTeamBGSprt != null && at.TeamBg != null && at.TeamBg.Length > 0) {
						awayTeamBGSprt.color = JalvabexUtils.HexToColor(at.TeamBg);
					}
					if (awayTeamStripSprt != null && at.TeamSc != null && at.TeamSc.Length > 0) {
						awayTeamStripSprt.color = JalvabexUtils.HexToColor(at.TeamSc);
					}
				}

				// "H" shows only the home ball and "A" only the away ball. Any other non-null
				// value hides both, and a null Pos leaves both as they were.
				if (pe.Pos != null) {
					homeTeamBallImage.SetActive(false);
					awayTeamBallImage.SetActive(false);
					if (pe.Pos.Equals("H")) {
						homeTeamBallImage.SetActive(true);
					}
					if (pe.Pos.Equals("A")) {
						awayTeamBallImage.SetActive(true);
					}
				}
				
				// An empty or missing description leaves the previous play text in place.
				if (playBrief != null && pe.Desc != null && pe.Desc.Length > 0) {
					playBrief.text = pe.Desc;
				}
			}
		}
	}
	
	/// <summary>
	/// The int argument is ignored; the page number always comes from the stored response's
	/// PageInfo.Pp. Nothing happens while Constants.isTestLocal is set.
	/// </summary>
	public void OnClickPrevious(int prev) {
		if (!Constants.isTestLocal) {
			this.GetPickHistory(gameHistory.PageInfo.Pp);
		}
	}
	
	/// <summary>
	/// Like OnClickPrevious, but requests PageInfo.Np and also ignores its argument.
	/// </summary>
	public void OnClickNext(int next) {
		if (!Constants.isTestLocal) {
			this.GetPickHistory(gameHistory.PageInfo.Np);
		}
	}
	
	/// <summary>
	/// Shows the status dialog and sends a request built from the session token in PlayerPrefs
	/// ("SESID"), the stored response's UserGameId, the requested page and the saved play type.
	/// PickiHistoryListener hides the dialog again. This reads gameHistory, so a response must
	/// already be stored.
	/// </summary>
	public void GetPickHistory(int pageNo) {
		StatusDialog.Show();
		PickHistoryRequest pHistorty = new PickHistoryRequest();
		pHistorty.GarsavikToken = PlayerPrefs.GetString("SESID");
		pHistorty.UserGameId = gameHistory.UserGameId;
		pHistorty.Cp = pageNo;
		pHistorty.Gpm = userGamePlayType;
		SendPlayFieldRequest.PickHistory(pHistorty, PickiHistoryListener);
	}
	
	/// <summary>
	/// Every response is logged first. Success with picks replaces the page; success without picks
	/// shows a localized "no history" alert and keeps the old page. Fail and ServerError show the
	/// server's alert only if one came back. Any other status changes nothing, but the dialog is
	/// still hidden in every case.
	/// </summary>
	private void PickiHistoryListener(HTTPResponse response) {
		JalvabexUtils.Log(response.responseData, 300);
		switch (response.responseStatus) {
		case ResponseStatus.Success:
			PlayFieldResponse gameHistoryRes = PlayFieldResponse.JSONToPlayField(response.responseData);
			// A page counts as valid only if both Pref and the pick list Pr are non-empty. Either
			// one missing is treated as no history.
			if (gameHistoryRes != null && gameHistoryRes.Pref != null && gameHistoryRes.Pref.Length > 0 && gameHistoryRes.Pr != null && gameHistoryRes.Pr.Count > 0) {
				gameHistory = gameHistoryRes;
				
				this.UpdatePickHistoryScoreBoard();
				// GetGridPositions is not called again here. The grid references found by the
				// earlier SetPickHistory call are reused.
				this.parseResponse();
				this.UpdatePickHistoryHeader();
				
			} else {
				AlertDialog.Instance.Create(AlertDialog.GetSimpleAlertDialog(Localization.Get("GAMEPLAY_RECAP_ALERT_MSG_NO_HISTORY")));
			}
			break;
		case ResponseStatus.Fail:
		case ResponseStatus.ServerError:
			if (response.alertinfo != null) {
				AlertDialog.Instance.Create(response.alertinfo);
			}
			break;
		}
		StatusDialog.Hide();
	}
	
	/// <summary>
	/// A button is enabled only when its target page number is positive. For example, Pp 0 and Np 2
	/// leave previous disabled and next enabled.
	/// </summary>
	private void UpdatePickHistoryHeader() {
		
		this.pageNoLabel.text = gameHistory.PageInfo.Cp.ToString();
		this.prevPageBtn.isEnabled = gameHistory.PageInfo.Pp > 0?true:false;
		this.nextPageBtn.isEnabled = gameHistory.PageInfo.Np > 0?true:false;
	}

	private void GetGridPositions() {
		
		// Passing true includes inactive children, so hidden grids are still found. If two
		// children share a tag, the later one in the array wins. Children without one of the
		// fourteen tags are ignored.
		TeamPicksPlayRecapDetailViewHandler[] grids = this.GetComponentsInChildren<TeamPicksPlayRecapDetailViewHandler>(true);
		if (grids != null) {
			foreach (TeamPicksPlayRecapDetailViewHandler gr in grids) {
				if (gr.CompareTag("RcapGPos1")) {
					this.GridPos1 = gr;
				} else if (gr.CompareTag("RcapGPos2")) {
					this.GridPos2 = gr;
				} else if (gr.CompareTag("RcapGPos3")) {
					this.GridPos3 = gr;
				} else if (gr.CompareTag("RcapGPos4")) {
					this.GridPos4 = gr;
				} else if (gr.CompareTag("RcapGPos5")) {
					this.GridPos5 = gr;
				} else if (gr.CompareTag("RcapGPos6")) {
					this.GridPos6 = gr;
				} else if (gr.CompareTag("RcapGPos7")) {
					this.GridPos7 = gr;
				} else if (gr.CompareTag("RcapGPos8")) {
					this.GridPos8 = gr;
				} else if (gr.CompareTag("RcapGPos9")) {
					this.GridPos9 = gr;
				} else if (gr.CompareTag("RcapGPos10")) {
					this.GridPos10 = gr;
				} else if (gr.CompareTag("RcapGPos11")) {
					this.GridPos11 = gr;
				} else if (gr.CompareTag("RcapGPos12")) {
					this.GridPos12 = gr;
				} else if (gr.CompareTag("RcapGPos13")) {
					this.GridPos13 = gr;
				} else if (gr.CompareTag("RcapGPos14")) {
					this.GridPos14 = gr;
				}
			}
		}
	}
	
	/// <summary>
	/// Clearing first means repeated calls replace the grid contents instead of stacking items. The
	/// pick status Pst is passed to every item. ShowGridChilds runs only when Pr has entries; with
	/// no picks the grids simply stay empty.
	/// </summary>
	private void parseResponse() {
		this.DeInitGrids();
		if (gameHistory.Pr != null && gameHistory.Pr.Count > 0) {
			List<Picks> gameHistoryPicks = gameHistory.Pr;
			string status = gameHistory.Pst;
			
			foreach (Picks p1 in gameHistoryPicks) {
				if (p1 != null) {
					List<PickItem> pics = p1.PickItems;
					if (pics != null) {
						foreach (PickItem pi in pics) {
							// A pick item needs both a non-empty Pp and a non-empty Pt; otherwise
							// it is skipped and never reaches a grid.
							if (pi.Pp != null && pi.Pt != null && pi.Pp.Length > 0 && pi.Pt.Length > 0) {
								if (p1.Players != null && p1.Players.Count > 0) {
									// The pick's players are attached only for category "P", or
									// for "QP" items whose Pp is QP3 to QP6. Other items keep
									// whatever PlList they already carried.
									if (p1.Pc.Equals("P") || ( p1.Pc.Equals("QP") && (pi.Pp == "QP3" || pi.Pp == "QP4" || pi.Pp == "QP5" || pi.Pp == "QP6"))) {
										// The list is assigned by reference, so every qualifying
										// item of the same pick holds the same player list.
										pi.PlList = p1.Players;
									}
								}
								// Pt and Pp are non-empty here, so GetGridType returns an object.
								// If no rule matches, that object has gridType 0 and a null
								// gridItem.
								this.FillGrids( this.GetGridType(pi.Pt, pi.Pp), pi, status);
							}
						}
					}
				}
			}
			this.ShowGridChilds();
		}
	}
	
	/// <summary>
	/// Maps a (Pt, Pp) pair to a grid through an ordered chain where the first match wins. The
	/// result's gridType decides how FillGrids uses players: type 1 for grid 1, 5 for grid 2, 2 for
	/// grid 3, 4 for grids 4, 9, 10 and 13, and 3 for the rest. For example, ("FG", "OP13") gives
	/// type 4 in GridPos4, and ("RUN", "QP3") gives type 3 in GridPos5.
	/// </summary>
	private PlayRecapOrHistoryGridDetail GetGridType(string pt, string pp) {
		
		// Stays null only when pt or pp is null. A pair that matches no branch returns type 0 with
		// no grid.
		PlayRecapOrHistoryGridDetail prgd = null;
		if (pt != null && pp != null) {
			prgd = new PlayRecapOrHistoryGridDetail();
			if ((pt.Equals("RUN") && (pp.Equals("TMR") || pp.Equals("QP1") || "SQP1".Equals (pp))) ||
			    (pt.Equals("PAS") && (pp.Equals("TMP") || pp.Equals ("QP2") || "SQP2".Equals (pp))) ||
			    (pt.Equals("FC")  && pp.Equals("TPR"))) {
				prgd.gridType = 1;
				prgd.gridItem = this.GridPos1?this.GridPos1.gameObject:null;
				
			} else if ((pt.Equals("LH") && pp.Equals("TLH")) ||
			           (pt.Equals("MH") && pp.Equals("TMH")) ||
			           (pt.Equals("RH") && pp.Equals("TRH")) ||
			           (pt.Equals("BLK") && pp.Equals("TPR"))) {
				prgd.gridType = 5;
				prgd.gridItem = this.GridPos2?this.GridPos2.gameObject:null;
				
			} else if ((pt.Equals("TEY") && pp.Equals("T3Y")) ||
			           (pt.Equals("ETY") && pp.Equals("T8Y")) ||
			           (pt.Equals("TFY") && pp.Equals("T35Y")) ||
			           (pt.Equals("HY") && pp.Equals("THY"))) {
				prgd.gridType = 2;
				prgd.gridItem = this.GridPos3?this.GridPos3.gameObject:null;
				
			} else if (( pt.Equals("TD") && (pp.Equals("TOTD") || pp.Equals("QP7") || pp.Equals("SQP4"))) ||
			           ((pt.Equals("TD") || pt.Equals("SAF")) && pp.Equals("TSTD")) ||
			           (((pt.Equals("FG") || pt.Equals("NFG")) && (pp.Equals("TFG") || pp.Equals("OP13"))) || 
			           ((pt.Equals("GD") || pt.Equals("NGD")) && pp.Equals("TPA")))) {
				prgd.gridType = 4;
				prgd.gridItem = this.GridPos4?this.GridPos4.gameObject:null;
				
			} else if (((pt.Equals("RUN") || pt.Equals("PAS")) && (pp.Equals("OP1") || pp.Equals("QP9"))) ||
			           (pt.Equals("RUN") && 
			            (pp.Equals("QP3") || pp.Equals("QP4") ||
			             pp.Equals("OC1") || pp.Equals("OC2") || pp.Equals("OC3") || pp.Equals("OC5") || pp.Equals("OC6") || pp.Equals("OC7") ||
			             pp.Equals("OP2") || pp.Equals("OP3") || pp.Equals("OP4") || pp.Equals("OP5") || pp.Equals("OP6") || pp.Equals("OP7") || pp.Equals("OP8") || pp.Equals("OP9") || pp.Equals("OP10") || pp.Equals("OP11") || pp.Equals("OP12")
			             ))) {
				prgd.gridType = 3;
				prgd.gridItem = this.GridPos5?this.GridPos5.gameObject:null;
				
			} else if ((pt.Equals("CAT") && (pp.Equals("QP5") || pp.Equals("QP6") ||
			                                 pp.Equals("OC1") || pp.Equals("OC2") || pp.Equals("OC3") || pp.Equals("OC5") || pp.Equals("OC6") || pp.Equals("OC7") ||
			                                 pp.Equals("OP2") || pp.Equals("OP3") || pp.Equals("OP4") || pp.Equals("OP5") || pp.Equals("OP6") || pp.Equals("OP7") || pp.Equals("OP8") || pp.Equals("OP9") || pp.Equals("OP10") || pp.Equals("OP11") || pp.Equals("OP12")
			                                 ))) {
				prgd.gridType = 3;
				prgd.gridItem = this.GridPos6?this.GridPos6.gameObject:null;
				
			} else if (( pt.Equals("TD") && (pp.Equals("DC1") || pp.Equals("DC2") || pp.Equals("DC3") || pp.Equals("DC5") || pp.Equals("DC6") || pp.Equals("DC7") ||
			                                 pp.Equals("DP1") || pp.Equals("DP2") || pp.Equals("DP3") || pp.Equals("DP4") || pp.Equals("DP5") || pp.Equals("DP6") || pp.Equals("DP7") || pp.Equals("DP8") || pp.Equals("DP9") || pp.Equals("DP10") || pp.Equals("DP11") || pp.Equals("DP12") ||
			                                 pp.Equals("OC1") || pp.Equals("OC2") || pp.Equals("OC3") || pp.Equals("OC5") || pp.Equals("OC6") || pp.Equals("OC7") ||
			                                 pp.Equals("OP1") || pp.Equals("OP2") || pp.Equals("OP3") || pp.Equals("OP4") || pp.Equals("OP5") || pp.Equals("OP6") || pp.Equals("OP7") || pp.Equals("OP8") || pp.Equals("OP9") || pp.Equals("OP10") || pp.Equals("OP11") || pp.Equals("OP12") ||
			                                 pp.Equals("QP9") ||
			                                 pp.Equals("TKR") || pp.Equals("TPR")))) {
				prgd.gridType = 3;
				prgd.gridItem = this.GridPos7?this.GridPos7.gameObject:null;
				
			} else if ((pt.Equals("FUM") && (pp.Equals("OC1") || pp.Equals("OC2") || pp.Equals("OC3") || pp.Equals("OC5") || pp.Equals("OC6") || pp.Equals("OC7") ||
			                              pp.Equals("OP2") || pp.Equals("OP3") || pp.Equals("OP4") || pp.Equals("OP5") || pp.Equals("OP6") || pp.Equals("OP7") || pp.Equals("OP8") || pp.Equals("OP9") || pp.Equals("OP10") || pp.Equals("OP11") || pp.Equals("OP12")))) {
				prgd.gridType = 3;
				prgd.gridItem = this.GridPos8?this.GridPos8.gameObject:null;
				
			} else if ((pt.Equals("SAC") && (pp.Equals ("TSAC") || pp.Equals("QP11") || "SQP5".Equals (pp)))) {
				prgd.gridType = 4;
				prgd.gridItem = this.GridPos9?this.GridPos9.gameObject:null;
				
			} else if ((pt.Equals("TO") && (pp.Equals("TTO") || pp.Equals("QP8"))) ||
			           (pt.Equals("INT") && (pp.Equals("OP1") || pp.Equals("QP9")))) {
				prgd.gridType = 4;
				prgd.gridItem = this.GridPos10?this.GridPos10.gameObject:null;
				
			} else if ((pt.Equals("TAC") && (pp.Equals("DC1") || pp.Equals("DC2") || pp.Equals("DC3") || pp.Equals("DC5") || pp.Equals("DC6") || pp.Equals("DC7") ||
			                              pp.Equals("DP1") || pp.Equals("DP2") || pp.Equals("DP3") || pp.Equals("DP4") || pp.Equals("DP5") || pp.Equals("DP6") || pp.Equals("DP7") || pp.Equals("DP8") || pp.Equals("DP9") || pp.Equals("DP10") || pp.Equals("DP11") || pp.Equals("DP12"))) ||
			           (pt.Equals("RET") && pp.Equals("TPR"))) {
				prgd.gridType = 3;
				prgd.gridItem = this.GridPos11?this.GridPos11.gameObject:null;
				
			} else if ((pt.Equals("SAC") && (pp.Equals("DC1") || pp.Equals("DC2") || pp.Equals("DC3") || pp.Equals("DC5") || pp.Equals("DC6") || pp.Equals("DC7") ||
			                              pp.Equals("DP1") || pp.Equals("DP2") || pp.Equals("DP3") || pp.Equals("DP4") || pp.Equals("DP5") || pp.Equals("DP6") || pp.Equals("DP7") || pp.Equals("DP8") || pp.Equals("DP9") || pp.Equals("DP10") || pp.Equals("DP11") || pp.Equals("DP12"))) ||
			           (pt.Equals("RET") && pp.Equals("TKR"))) {
				prgd.gridType = 3;
				prgd.gridItem = this.GridPos12?this.GridPos12.gameObject:null;
				
			} else if (((pt.Equals("FD")||pt.Equals("NFD")) && (pp.Equals("TFD") || pp.Equals("QP10") || pp.Equals("SQP3"))) ||
			           (pt.Equals("TB") && pp.Equals("TKR"))) {
				prgd.gridType = 4;
				prgd.gridItem = this.GridPos13?this.GridPos13.gameObject:null;
				
			} else if ((pt.Equals("TO") && (pp.Equals("DC1") || pp.Equals("DC2") || pp.Equals("DC3") || pp.Equals("DC5") || pp.Equals("DC6") || pp.Equals("DC7") ||
			                              pp.Equals("DP1") || pp.Equals("DP2") || pp.Equals("DP3") || pp.Equals("DP4") || pp.Equals("DP5") || pp.Equals("DP6") || pp.Equals("DP7") || pp.Equals("DP8") || pp.Equals("DP9") || pp.Equals("DP10") || pp.Equals("DP11") || pp.Equals("DP12")))) {
				prgd.gridType = 3;
				prgd.gridItem = this.GridPos14?this.GridPos14.gameObject:null;
				
			}
		}
		return prgd;
	}
	
	/// <summary>
	/// Every item is instantiated from the "PlayRecapOrHistory_Item" resource, deactivated at once
	/// and given its data. ShowGridChilds later reveals them through ShowClones. Fumble and
	/// touchdown picks in type-3 grids filter players by Dep; every other case makes one item per
	/// player, or a single item when there are no players.
	/// </summary>
	private void FillGrids(PlayRecapOrHistoryGridDetail gridDet, PickItem pi, string status) {
		if (pi != null && pi.Pt != null && pi.Pp != null && pi.Pt.Length > 0 && pi.Pp.Length > 0) {
			GameObject recapItemPrefab = (GameObject)Resources.Load ("PlayRecapOrHistory_Item", typeof(GameObject));

			GameObject go;

			// Fumble picks in a player grid take only the first quarterback in the list. One item
			// goes into the matched grid and a second into GridPos5 (for OP1) or GridPos8 when that
			// is a different grid. Every other player is skipped.
			if (gridDet.gridType == 3 && pi.Pt == "FUM" && 
					(pi.PlList != null && pi.PlList.Count > 0)) {

				// If the list has no "QB" entry, this pick produces no item at all.
				int pCount = pi.PlList.Count;
				bool isFound = false;

				for (int k = 0; k < pCount; k++) {
					switch (pi.PlList[k].Dep) {
					case "QB":
						GameObject gridItem = gridDet.gridItem;
						go = NGUITools.AddChild(gridItem, recapItemPrefab);
						PlayRecapOrHistoryItemHandler qbListItem = go.GetComponent<PlayRecapOrHistoryItemHandler>();
						go.SetActive(false);
						qbListItem.SetData(this, pi, pi.PlList[k], status);
						isFound = true;
						break;
					}

					// The second item lands in GridPos5 or GridPos8 only when that differs from
					// the grid GetGridType matched.
					if (isFound) {
						GameObject gridItem = null;
						if (pi.Pp == "OP1") {
							gridItem = GridPos5?GridPos5.gameObject:null;
						} else {
							gridItem = GridPos8?GridPos8.gameObject:null;
						}
						// For example, FUM with OP2 was already placed in GridPos8 by GetGridType,
						// so this comparison finds the same grid and only the one item is made.
						if (gridItem != gridDet.gridItem) {
							go = NGUITools.AddChild(gridItem, recapItemPrefab);
							PlayRecapOrHistoryItemHandler handlerItem = go.GetComponent<PlayRecapOrHistoryItemHandler>();
							go.SetActive(false);
							handlerItem.SetData(this, pi, pi.PlList[k], status);
						}
						break;
					}
				}

			} else if (gridDet.gridType == 3 && pi.Pt == "TD" && 
					(pi.PlList != null && pi.PlList.Count > 0)) {

				int pCount = pi.PlList.Count;

				for (int k = 0; k < pCount; k++) {
					switch (pi.PlList[k].Dep) {
						case "QB":
						case "K":
						case "PUNTER":
						GameObject gridItem = gridDet.gridItem;
						go = NGUITools.AddChild(gridItem, recapItemPrefab);
						PlayRecapOrHistoryItemHandler listItem = go.GetComponent<PlayRecapOrHistoryItemHandler>();
						go.SetActive(false);
						listItem.SetData(this, pi, pi.PlList[k], status);
						break;
					}
				}

			} else {
				if (pi.PlList != null && pi.PlList.Count > 0) {
					foreach (PlayersDet p in pi.PlList) {

						GameObject gridItem = gridDet.gridItem;
						go = NGUITools.AddChild(gridItem, recapItemPrefab);
						PlayRecapOrHistoryItemHandler listItem = go.GetComponent<PlayRecapOrHistoryItemHandler>();
						go.SetActive(false);
						// Grid types 2 and 4 still create one item per player but pass a null
						// player. Three players in a type-4 grid therefore give three items, none
						// with player data.
						if (gridDet.gridType != 2 &&
								gridDet.gridType != 4) {
							listItem.SetData(this, pi, p, status);
						} else {
							listItem.SetData(this, pi, null, status);
						}

					}
				} else {
					// An item with no players gets a single entry with a null player, whatever the
					// grid type.
					GameObject gridItem = gridDet.gridItem;
					go = NGUITools.AddChild(gridItem, recapItemPrefab);
					PlayRecapOrHistoryItemHandler listItem = go.GetComponent<PlayRecapOrHistoryItemHandler>();
					go.SetActive(false);
					listItem.SetData(this, pi, null, status);
				}
			}
		}
	}

	/// <summary>
	/// Runs after all picks are placed, so each grid reveals its full set of hidden items at once.
	/// </summary>
	private void ShowGridChilds() {
		if (this.GridPos1 != null) {
			this.GridPos1.ShowClones();
		}
		if (this.GridPos2 != null) {
			this.GridPos2.ShowClones();
		}
		if (this.GridPos3 != null) {
			this.GridPos3.ShowClones();
		}
		if (this.GridPos4 != null) {
			this.GridPos4.ShowClones();
		}
		if (this.GridPos5 != null) {
			this.GridPos5.ShowClones();
		}
		if (this.GridPos6 != null) {
			this.GridPos6.ShowClones();
		}
		if (this.GridPos7 != null) {
			this.GridPos7.ShowClones();
		}
		if (this.GridPos8 != null) {
			this.GridPos8.ShowClones();
		}
		if (this.GridPos9 != null) {
			this.GridPos9.ShowClones();
		}
		if (this.GridPos10 != null) {
			this.GridPos10.ShowClones();
		}
		if (this.GridPos11 != null) {
			this.GridPos11.ShowClones();
		}
		if (this.GridPos12 != null) {
			this.GridPos12.ShowClones();
		}
		if (this.GridPos13 != null) {
			this.GridPos13.ShowClones();
		}
		if (this.GridPos14 != null) {
			this.GridPos14.ShowClones();
		}
	}
	
	/// <summary>
	/// Removes every item placed in each found grid. Called before each rebuild and on reset.
	/// </summary>
	private void DeInitGrids() {
		if (this.GridPos1 != null) {
			this.GridPos1.cleanClones();
		}
		if (this.GridPos2 != null) {
			this.GridPos2.cleanClones();
		}
		if (this.GridPos3 != null) {
			this.GridPos3.cleanClones();
		}
		if (this.GridPos4 != null) {
			this.GridPos4.cleanClones();
		}
		if (this.GridPos5 != null) {
			this.GridPos5.cleanClones();
		}
		if (this.GridPos6 != null) {
			this.GridPos6.cleanClones();
		}
		if (this.GridPos7 != null) {
			this.GridPos7.cleanClones();
		}
		if (this.GridPos8 != null) {
			this.GridPos8.cleanClones();
		}
		if (this.GridPos9 != null) {
			this.GridPos9.cleanClones();
		}
		if (this.GridPos10 != null) {
			this.GridPos10.cleanClones();
		}
		if (this.GridPos11 != null) {
			this.GridPos11.cleanClones();
		}
		if (this.GridPos12 != null) {
			this.GridPos12.cleanClones();
		}
		if (this.GridPos13 != null) {
			this.GridPos13.cleanClones();
		}
		if (this.GridPos14 != null) {
			this.GridPos14.cleanClones();
		}
	}
	
	/// <summary>
	/// Returns the view to its empty state: the stored response is dropped, grids and labels are
	/// cleared, sprites are set to black and both paging buttons are disabled, as after Awake.
	/// Showing history again needs a new SetPickHistory call.
	/// </summary>
	public void DeInitPickHistory() {
		gameHistory = null;
		this.DeInitGrids();
		eventCount.text = string.Empty;
		quarter.text = string.Empty;
		time.text = string.Empty;
		homeTeamName.text = string.Empty;
		homeTeamScore.text = string.Empty;
		awayTeamName.text = string.Empty;
		awayTeamScore.text = string.Empty;
		playBrief.text = string.Empty;
		homeTeamBallImage.SetActive(false);
		awayTeamBallImage.SetActive(false);
		homeTeamStripSprt.color = Color.black;
		homeTeamBGSprt.color = Color.black;
		awayTeamStripSprt.color = Color.black;
		awayTeamBGSprt.color = Color.black;
		this.pageNoLabel.text = string.Empty;
		this.nextPageBtn.isEnabled = false;
		this.prevPageBtn.isEnabled = false;

	}

	#region Local Classes

	/// <summary>
	/// The result of GetGridType: the target grid's GameObject and the type code that FillGrids
	/// branches on.
	/// </summary>
	private class PlayRecapOrHistoryGridDetail {

		public GameObject gridItem;
		public int gridType;

		public PlayRecapOrHistoryGridDetail() {
		}
	}

	private class OddItem {

		public string sn;
		public string od;
		public string bg;
	}

	#endregion

}
