using UnityEngine;
using System.Collections.Generic;
using GarsaVik.GamePlay;
using GarsaVik.HTTPService;
using GarsaVik.GameData;
using SimpleJSON;
using GarsaVik.Asset;
using System;
using GarsaVik.Notifications;

public class GameResultsHandler : AssetParser 
{
	/// <summary>
	/// The resolved propicks button.
	/// </summary>
	public UIButton resolvedProppicksBtn;
	/// <summary>
	/// The centero.
	/// </summary>
	UICenterOnChild centero;
	/// <summary>
	/// The curr scroll center.
	/// </summary>
	GameObject currScrollCenter;
	/// <summary>
	/// The previous grp contents.
	/// </summary>
	GameResultPageContents prevGrpContents=null;
	/// <summary>
	/// The navigation go list.
	/// </summary>
	List<GameObject> navigationGoList=new List<GameObject>();
	/// <summary>
	/// The game result UI data.
	/// </summary>
	Dictionary<string,GameResultPageContents> gameResultUIData=new Dictionary<string, GameResultPageContents>();
	/// <summary>
	/// The gr det.
	/// </summary>
	GameResultDetails grDet=null;

	/// <summary>
	/// The game result header.
	/// </summary>
	public GameResultHeader gameResultHeader;

	/// <summary>
	/// The fantsy mode header.
	/// </summary>
	public UserGameHeaders _GameHeaders;

	/// <summary>
	/// The page navigation go.
	/// </summary>
	public GameObject pageNavigationGo;
	/// <summary>
	/// The paging grid.
	/// </summary>
	public GameObject pagingGrid;
	/// <summary>
	/// The pagination item.
	/// </summary>
	public GameObject paginationItem;

	/// <summary>
	/// The name of the pagination on sprite.
	/// </summary>
	public string PaginationOnSpriteName;
	/// <summary>
	/// The name of the pagination off sprite.
	/// </summary>
	public string PaginationOffSpriteName;

	/// <summary>
	/// The target.
	/// </summary>
	public Transform target;

	/// <summary>
	/// The navigate left button.
	/// </summary>
	public UIButton navigateLeftBtn, navigateRightBtn;

	/// <summary>
	/// The resolved prop picks go.
	/// </summary>
	public GameObject resolvedPropPicksGo;
	/// <summary>
	/// The resolved prop picks UI grid.
	/// </summary>
	public GameObject resolvedPropPicksUIGrid;
	/// <summary>
	/// The resolved prop picks item.
	/// </summary>
	public GameObject resolvedPropPicksItem;
	/// <summary>
	/// The pick history content go.
	/// </summary>
	public GameObject pickHistoryContentGo;
	/// <summary>
	/// The game info.
	/// </summary>
	public UIButton _gameInfo;

	/// <summary>
	/// The coin sprite.
	/// </summary>
	public GameObject coinSprite;

	/// <summary>
	/// The game result page contents.
	/// </summary>
	public GameResultPageContents[] gameResultPageContents = null;
	/// <summary>
	/// The marketing.
	/// </summary>
	public AssetParser marketing;

	/// <summary>
	/// The game results pagination handler.
	/// </summary>
	public PaginationManager _GameResultsPaginationHandler = null;

	private Paging pageInfo;

	/// <summary>
	/// Start this instance.
	/// </summary>
	public void Start()
	{
		// The handler is optional; without it, reaching the end of the resolved prop picks list
		// never asks for the next page.
		if(_GameResultsPaginationHandler != null)
		{
			_GameResultsPaginationHandler.PaginationAccessnextItems += new PaginationManager.AccessnextItems(OnScrillViewReachEnd);
		}
	}

	/// <summary>
	/// Sets the data.
	/// </summary>
	/// <param name="target">Target.</param>
	/// <param name="obj1">Object1.</param>
	/// <param name="obj2">Object2.</param>
	/// <param name="obj3">Object3.</param>
	public override void SetData (MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
	{
		GameResultPageType[] tmpGameResultPageContents = null;

		if(marketing != null){
			marketing.SetData(target, obj2, obj3);
		}

		GameResultDetails gameResultDetailsInst = null;
		// Only an exact GameResultDetails type is accepted; a subclass or any other object leaves
		// the screen unbuilt.
		if(obj1 != null && typeof(GameResultDetails).Equals(obj1.GetType())){
			gameResultDetailsInst = (GameResultDetails)obj1;

			// Pages are chosen only in social mode or when there are no series results (Ge is
			// null). In any other case the page list stays null, and Init then fails when it reads
			// its length.
			if(Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.SOC || gameResultDetailsInst.Ge == null)
			{
				if(gameResultHeader != null && gameResultHeader.social != null)
					gameResultHeader.social.SetActive(true);

				// A live result shows the spotlight page third, and a game opened from history
				// shows the pick history page in that slot.
				if(!gameResultDetailsInst.IsGameHistory)
				{
					tmpGameResultPageContents = new GameResultPageType[]{GameResultPageType.TotalScore,GameResultPageType.PrizePool,GameResultPageType.SpotLight};
				}else{
					tmpGameResultPageContents = new GameResultPageType[]{GameResultPageType.TotalScore,GameResultPageType.PrizePool,GameResultPageType.PickHistory};
				}
			}

			// Init must run before showGameResults, because showGameResults hooks its callback
			// onto the UICenterOnChild that Init creates.
			Init(tmpGameResultPageContents);
			showGameResults(gameResultDetailsInst);
		}
	}

	/// <summary>
	/// Des the init.
	/// </summary>
	public override void DeInit ()
	{
		prevGrpContents = null;
		// Pagination dots and navigation panels are destroyed immediately, not at the end of the
		// frame, so that a SetData straight after DeInit does not find stale children in the
		// grids.
		List<Transform> grid_datas =  pagingGrid.GetComponent<UIGrid>().GetChildList();
		foreach (Transform e in grid_datas)
			NGUITools.DestroyImmediate(e.gameObject);

		foreach (string key in gameResultUIData.Keys) 
		{
			GameResultPageContents tmpGPC = null;
			if (gameResultUIData.TryGetValue (key, out tmpGPC)) 
			{
				// The content root is turned on before its children are cleared so that
				// GetComponentInChildren can find the pick history handler. It is turned off again
				// once the page is reset.
				tmpGPC.contentRootGo.SetActive(true);
				if(tmpGPC.contentGrid != null){
					foreach(Transform cTr in tmpGPC.contentGrid.GetChildList()){
						NGUITools.DestroyImmediate(cTr.gameObject);
					}
				}
				if(tmpGPC.itemType == GameResultPageType.PickHistory){
					NFLGamePickHistoryHandler pickHistoryHdlr=tmpGPC.contentRootGo.GetComponentInChildren<NFLGamePickHistoryHandler>();
					pickHistoryHdlr.DeInitPickHistory();

					// The pick history view is restored as the visible one, so the next opening of
					// the page starts on history and not on resolved prop picks.
					if(pickHistoryContentGo != null)
						pickHistoryContentGo.SetActive(true);

					if(resolvedPropPicksGo != null)
						resolvedPropPicksGo.SetActive(false);
				}

				tmpGPC.contentRootGo.SetActive(false);
			}
		}

		// The map is cleared after the loop, since changing it while enumerating its keys would
		// throw.
		gameResultUIData.Clear();
		grDet = null;
		foreach (GameObject rngGo in navigationGoList) 
		{
			NGUITools.DestroyImmediate(rngGo);
		}
		
		navigationGoList.Clear();
		if (centero != null) 
		{
			NGUITools.DestroyImmediate (centero);
		}
		
		pageNavigationGo.GetComponent<UIGrid> ().repositionNow = true;
	}

	/// <summary>
	/// Reset data.
	/// </summary>
	public override void Reset () {
	}

	/// <summary>
	/// Init the specified rspData.
	/// </summary>
	/// <param name="rspData">rspData.</param>
	public void Init(GameResultPageType[] rspData=null)
	{
		// Page numbers follow the order of rspData and not the order of the inspector array. A
		// requested type with no entry in gameResultPageContents is skipped, but the next page
		// still takes its rspData index. For example, if PrizePool is missing from [TotalScore,
		// PrizePool, SpotLight], the pages are numbered 0 and 2. That leaves a gap that
		// navigationGoList indexing and the last-page checks do not expect.
		for(int rspdIndex=0;rspdIndex<rspData.Length;rspdIndex++)
		{
			for(int grpCntIndx=0;grpCntIndx<gameResultPageContents.Length;grpCntIndx++){
				if(gameResultPageContents[grpCntIndx].itemType == rspData[rspdIndex])
				{
					//Set Page Navigation Item
					GameResultPageContents grPageCnt = new GameResultPageContents();
					grPageCnt.itemType = gameResultPageContents[grpCntIndx].itemType;
					grPageCnt.navigationGo = NGUITools.AddChild(pageNavigationGo,gameResultPageContents[grpCntIndx].navigationGo);
					// The clone is renamed to the template's name because centerGrid looks pages
					// up by the centred object's name. This also means two templates with the same
					// name would make Add throw.
					grPageCnt.navigationGo.name = gameResultPageContents[grpCntIndx].navigationGo.name;
					grPageCnt.contentRootGo = gameResultPageContents[grpCntIndx].contentRootGo;
					grPageCnt.contentGrid = gameResultPageContents[grpCntIndx].contentGrid;
					grPageCnt.contentItem = gameResultPageContents[grpCntIndx].contentItem;
					grPageCnt.page = rspdIndex;
					grPageCnt.paginationItem = NGUITools.AddChild(pagingGrid, paginationItem);
					grPageCnt.isContent = false;

					navigationGoList.Add(grPageCnt.navigationGo);
					// The navigation object's name is the key; centerGrid maps a centred panel
					// back to its page data through it.
					gameResultUIData.Add(grPageCnt.navigationGo.name,grPageCnt);

					break;
				}
			}
		}


		// Paging always starts on page 0, so the left button starts disabled. With one page or
		// none, neither direction is usable.
		if(gameResultUIData.Count > 1){
			navigateLeftBtn.isEnabled = false;
			navigateRightBtn.isEnabled = true;
		}else{
			navigateRightBtn.isEnabled = false;
		}

		//Add pagination
		pagingGrid.GetComponentInChildren<UIGrid>().repositionNow = true;

		centero = pageNavigationGo.AddComponent<UICenterOnChild>();
		// The spring strength grows with the page count. With 3 pages it is 3, so a move across
		// more panels still settles quickly.
		centero.springStrength = (float)gameResultUIData.Count;
		// A threshold of 0 makes any drag move to the next panel.
		centero.nextPageThreshold = 0;
		centero.Recenter();

		pageNavigationGo.GetComponent<UIGrid> ().repositionNow = true;
		if(Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.SOC && coinSprite != null)
		{
			coinSprite.SetActive(true);
		}
	}

	/// <summary>
	/// Shows the game results.
	/// </summary>
	/// <param name="grd">Grd.</param>
	public void showGameResults (GameResultDetails grd)
	{
		grDet = grd;
		centero.onCenter = new UICenterOnChild.OnCenterCallback(centerGrid);

		UILabel[] contentLabels = GetComponentsInChildren<UILabel>(true);
		UIButton[] contentButtons = GetComponentsInChildren<UIButton>();
	}


	/// <summary>
	/// Centers the grid.
	/// </summary>
	/// <param name="centeredObject">Centered object.</param>
	void centerGrid(GameObject centeredObject)
	{
		// The centring callback can fire again for the panel already centred; returning early
		// stops the previous page from being hidden and shown again.
		if(currScrollCenter != null && currScrollCenter == centeredObject)return;
		currScrollCenter = centeredObject;
		if(prevGrpContents != null){
			//reset the Pagination Grid Sprite
			prevGrpContents.paginationItem.GetComponent<UISprite>().spriteName = PaginationOffSpriteName;
			prevGrpContents.contentRootGo.SetActive(false);

			// When the first or last page is left, the button that was disabled there becomes
			// usable again. The checks at the end of this method disable it once more if the new
			// page is also at an edge.
			if(prevGrpContents.page == 0){
				navigateLeftBtn.isEnabled = true;
			}
			if(prevGrpContents.page+1 == gameResultUIData.Count){
				navigateRightBtn.isEnabled = true;
			}
		}

		GameResultPageContents tmpGrpContent = null;
		if(gameResultUIData.TryGetValue(centeredObject.name,out tmpGrpContent))
		{
			prevGrpContents = tmpGrpContent;

			// isContent marks a page as filled, so its rows or request are built only on the first
			// visit. Later visits just show it again.
			if(!tmpGrpContent.isContent){
				switch(tmpGrpContent.itemType)
				{
					case GameResultPageType.TotalScore:
					case GameResultPageType.Rank:
					case GameResultPageType.PrizePool:
						tmpGrpContent.contentGrid.gameObject.SetActive(true);

						if(tmpGrpContent.itemType.Equals(GameResultPageType.TotalScore))
						{
							UILabel[] totalScoreLbls = tmpGrpContent.navigationGo.GetComponentsInChildren<UILabel>();
							foreach(UILabel lbl in totalScoreLbls){
								if(lbl.CompareTag("GRtotlScore")){
									// Only the entry flagged IsMe writes to the label. If there is
									// none, the label keeps whatever text it already had.
									foreach(PlayerRank pr in grDet.Gr){
										if(pr.IsMe){	lbl.text = JalvabexUtils.ConvertWesternFormat(pr.Score);	}
									}
								}
							}
						}else if(tmpGrpContent.itemType.Equals(GameResultPageType.PrizePool)){
							UILabel[] potSizeLbls = tmpGrpContent.navigationGo.GetComponentsInChildren<UILabel>();
							foreach(UILabel lbl in potSizeLbls){
								if(lbl.CompareTag("PotSizeLbl")){
									if(Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.SOC){
										lbl.text = JalvabexUtils.ConvertWesternFormat(Convert.ToDouble(grDet.Ps));
									}else{
										// In non-social mode the currency symbol Cs is prefixed
										// when it is not empty, and the pot is shown with two
										// decimals.
										lbl.text = grDet.Cs != string.Empty ? grDet.Cs + JalvabexUtils.ConvertWesternWithTwodigitDecimal(Convert.ToDouble(grDet.Ps)) : JalvabexUtils.ConvertWesternWithTwodigitDecimal(Convert.ToDouble(grDet.Ps));
									}
								}
							}
						}else{
							UILabel[] myRankLbls = tmpGrpContent.navigationGo.GetComponentsInChildren<UILabel>();
							foreach(UILabel lbl in myRankLbls){
								if(lbl.CompareTag("GRmyRank")){
									foreach(PlayerRank pr in grDet.Gr){
										if(pr.IsMe){	lbl.text = pr.Rank.ToString();	}
									}
								}
							}
						}
						// isContent stays false when Gr is empty, so the labels are refilled on
						// every visit until there are rows to show.
						if(grDet.Gr != null && grDet.Gr.Count > 0){
							foreach(PlayerRank pr in grDet.Gr){
								if(tmpGrpContent.contentItem != null){
									GameObject contentItem = NGUITools.AddChild(tmpGrpContent.contentGrid.gameObject,tmpGrpContent.contentItem);
									contentItem.GetComponent<AssetParser>().SetData(this,null,null,pr);
								}
							}
							tmpGrpContent.contentGrid.gameObject.GetComponent<UIGrid>().repositionNow = true;
							tmpGrpContent.isContent = true;
						}
						break;
	
					case GameResultPageType.CumulativeScore:
						int page = 0;
						if(grDet.Ge != null && grDet.Ge.Count > 0){
							UILabel[] cumScoreLbls = tmpGrpContent.navigationGo.GetComponentsInChildren<UILabel>();
							foreach(UILabel lbl in cumScoreLbls){
								if(lbl.CompareTag("GRcumScore")){
									if(grDet.CScore >= 0){
										lbl.text = JalvabexUtils.ConvertWesternFormat(grDet.CScore);
									}
								}
							}

							foreach(EndGameResult egr in grDet.Ge){
								if(tmpGrpContent.contentItem != null){
									GameObject contentItem = NGUITools.AddChild(tmpGrpContent.contentGrid.gameObject,tmpGrpContent.contentItem);
									if(contentItem != null && gameResultHeader != null){
										// page is 1-based and counts only the rows actually
										// created. The fantasy header shows the last such row with
										// status "C" against the total number of Ge rows.
										page++;
										contentItem.GetComponent<AssetParser>().SetData(this,egr,page,null);
										if(egr.Status=="C" && gameResultHeader.fantasy != null)
										{
											UILabel[] lbl=gameResultHeader.fantasy.GetComponentsInChildren<UILabel>(true);
											if(grDet.Ge!=null)
											{
												foreach(var modeValue in lbl)
												{
													if(modeValue.name.Equals("CurrentSeriesValue_txt"))
													{
														modeValue.text = page.ToString();
													}
													if(modeValue.name.Equals("TotalSeriesValue_txt"))
													{
														modeValue.text = grDet.Ge.Count.ToString();
													}
												}	
											}
										}
									}
								}
							}

							tmpGrpContent.contentGrid.gameObject.GetComponent<UIGrid>().repositionNow = true;
							tmpGrpContent.isContent = true;
						}
						break;
	
					case GameResultPageType.SpotLight:
						break;
	
					case GameResultPageType.Trophy:
						break;

					case GameResultPageType.PickHistory:
						PickHistoryRequest request=new PickHistoryRequest ();
						request.GarsavikToken = PlayerPrefs.GetString ("SESID");
						request.UserGameId = grDet.UserGameId;
						// The request always asks for the first page of history. Later loading is
						// left to the pick history handler.
						request.Cp = 1;
						request.Gpm = grDet.Gpm;
						HTTPResponseDelegate callback = new HTTPResponseDelegate (PickHistoryListener);
						if(!Constants.isTestLocal){
							StatusDialog.Show();
							SendPlayFieldRequest.PickHistory (request, callback);
						}
						break;
				}
			}

			//set state
			prevGrpContents.paginationItem.GetComponent<UISprite>().spriteName = PaginationOnSpriteName;
			prevGrpContents.contentRootGo.SetActive(true);
			if(prevGrpContents.page+1 == gameResultUIData.Count){
				navigateRightBtn.isEnabled = false;
			}
			if(prevGrpContents.page == 0){
				navigateLeftBtn.isEnabled = false;
			}
		}

		JalvabexUtils.Log(centeredObject.name,300);
	}

	/// <summary>
	/// Pick history listener.
	/// </summary>
	/// <param name="response">Response.</param>
	private void PickHistoryListener(HTTPResponse response)
	{
		switch (response.responseStatus) 
		{
			case ResponseStatus.Success:
				// The response is applied to whatever page is current when it arrives. This is
				// taken to still be the pick history page that sent the request.
				prevGrpContents.contentRootGo.SetActive(true);
				NFLGamePickHistoryHandler pickHistoryHdlr=prevGrpContents.contentRootGo.GetComponentInChildren<NFLGamePickHistoryHandler>();
				PlayFieldResponse pickHistory = PlayFieldResponse.JSONToPlayField (response.responseData);
				pickHistoryHdlr.SetPickHistory (pickHistory, grDet.Gpm);
				// isContent is set only on success, so a failed request is sent again the next
				// time the page is centred.
				prevGrpContents.isContent = true;
			StatusDialog.Hide();
				break;

			case ResponseStatus.Fail:
			case ResponseStatus.ServerError:	if(response.alertinfo != null) AlertDialog.Instance.Create (response.alertinfo);
			break;
		}
		
		// The status dialog is hidden on every outcome, including statuses that no case above
		// handles.
		StatusDialog.Hide();
	}

	/// <summary>
	/// Ons the click game result popup close.
	/// </summary>
	public void OnClickGameResultPopupClose()
	{
		ShowGameLobby();
	}

	/// <summary>
	/// Shows the game lobby.
	/// </summary>
	public void ShowGameLobby()
	{
		ViewController.pInstance.CurrState = GameState.GameLobby;
	}

	/// <summary>
	/// Drags the front.
	/// </summary>
	public void DragFront()
	{
		// There is no bounds check here. Callers rely on the navigation buttons being disabled on
		// the last page (DragFront) and the first page (DragBack).
		centero.CenterOn(navigationGoList[prevGrpContents.page+1].transform);
	}

	/// <summary>
	/// Drags the back.
	/// </summary>
	public void DragBack(GameObject obj)
	{
		centero.CenterOn(navigationGoList[prevGrpContents.page-1].transform);
	}

	/// <summary>
	/// Raises the click pick history or prop picks event.
	/// </summary>
	public void OnClickPickHistoryOrPropPicks()
	{
		if(pickHistoryContentGo != null && resolvedPropPicksGo != null){
			if(pickHistoryContentGo.activeSelf){
				pickHistoryContentGo.SetActive(false);
				resolvedPropPicksGo.SetActive(true);
				// The first page of resolved prop picks is fetched only while the table is empty.
				// Switching back and forth does not request it again.
				if(resolvedPropPicksUIGrid.GetComponent<UITable>().GetChildList().Count == 0){
					GetResolvedPropPicks(1,10);
				}
			}else{
				resolvedPropPicksGo.SetActive(false);
				pickHistoryContentGo.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Raises the scrill view reach end event.
	/// </summary>
	public void OnScrillViewReachEnd()
	{
		// pageInfo is set only after a successful response with rows. Np of 0 means there is no
		// next page.
		if(pageInfo.Np == 0)
		{
			return;
		}
		
		List<Transform> grid_datas =  resolvedPropPicksUIGrid.GetComponent<UITable>().GetChildList();
		// Nothing more is fetched until the first page has put rows in the table.
		if ((grid_datas != null) && (grid_datas.Count > 0)) 
		{
			GetResolvedPropPicks(pageInfo.Np, 10);
		}
	}
	
	private void GetResolvedPropPicks(int pageNo, int items)
	{
		HTTPRequest request = new HTTPRequest();
		SimpleJSON.JSONNode node = JSONNode.Parse("{}");
		node.Add ("garsaVikToken", PlayerPrefs.GetString("SESID"));
		node.Add ("userGameId",grDet.UserGameId);
		node.Add ("cp", pageNo.ToString ());
		// Values go to the server as strings, and "PP" selects prop picks as the pick category.
		node.Add ("ipp", items.ToString ());
		node.Add ("pc", "PP");
		
		request.jsonData = node.ToString();
		request.responseCB = new HTTPResponseDelegate(ResolvedPropPicksListener);
		request.requestMethod = HTTPRequestMethod.GET_GAME_PROP_PICK_HISTORY;
		
		if(!Constants.isTestLocal){
			StatusDialog.Show();
			HTTPManager.Instance.PostRequest(request, 50, true);
		}
	}
	
	private void ResolvedPropPicksListener(HTTPResponse response)
	{
		switch(response.responseStatus)
		{
		case ResponseStatus.Success:
			ActivePickItems aPick = ActivePickItems.JSONToActivePickItemDetails (response.responseData);
			// An empty result leaves pageInfo as it was, so the handler keeps the last known next
			// page.
			if((aPick != null) && (aPick.ActivePickItemList.Count > 0)){
				foreach (ActivePickItem row in aPick.ActivePickItemList) {
					_GameResultsPaginationHandler.AddData(this,row);
				}

				pageInfo = aPick.PageInfo;
				_GameResultsPaginationHandler.pageInfo = pageInfo;
				_GameResultsPaginationHandler.StartPagination();
			}
			StatusDialog.Hide();
			break;
			
		case ResponseStatus.Fail:
		case ResponseStatus.ServerError:	if(response.alertinfo != null) AlertDialog.Instance.Create (response.alertinfo);
			break;
		}
		
		StatusDialog.Hide();
	}

	[Serializable]
	public struct UserGameHeaders
	{
		/// <summary>
		/// The social game header.
		/// </summary>
		public GameObject socialGameHeader;
		/// <summary>
		/// The fantasy mode header.
		/// </summary>
		public GameObject fantasyModeHeader;		
	}

	[Serializable]
	public class GameResultHeader
	{
		/// <summary>
		/// The social.
		/// </summary>
		public GameObject social;
		/// <summary>
		/// The fantasy.
		/// </summary>
		public GameObject fantasy;

	}

	/// <summary>
	/// Game result page.
	/// </summary>
	public enum GameResultPageType
	{
		/// <summary>
		/// The total score.
		/// </summary>
		TotalScore=0,
		/// <summary>
		/// The trophy.
		/// </summary>
		Trophy,
		/// <summary>
		/// The rank.
		/// </summary>
		Rank,
		/// <summary>
		/// The cumulative score.
		/// </summary>
		CumulativeScore,
		/// <summary>
		/// The prize pool.
		/// </summary>
		PrizePool,
		/// <summary>
		/// The spot light.
		/// </summary>
		SpotLight,
		/// <summary>
		/// The pick history.
		/// </summary>
		PickHistory
	}

	/// <summary>
	/// Game result page contents.
	/// </summary>
	[Serializable]
	public class GameResultPageContents
	{
		/// <summary>
		/// The type of the item.
		/// </summary>
		public GameResultPageType itemType;
		/// <summary>
		/// The navigation go.
		/// </summary>
		public GameObject navigationGo;
		/// <summary>
		/// The content root go.
		/// </summary>
		public GameObject contentRootGo;
		/// <summary>
		/// The content grid.
		/// </summary>
		public UIGrid contentGrid;
		/// <summary>
		/// The content item.
		/// </summary>
		public GameObject contentItem;
		/// <summary>
		/// The pagination item.
		/// </summary>
		public GameObject paginationItem;
		/// <summary>
		/// The page.
		/// </summary>
		public int page;
		/// <summary>
		/// The is content.
		/// </summary>
		public bool isContent;
	}
}
