/*
 * Shows a leaderboard screen: it requests ranks for the type chosen by a toggle and rebuilds a
 * grid of rows from the reply. GetLeaders shows a status dialog and sends a request with the
 * stored session token, and GetLeadersResponse hides the dialog again on every status. On a
 * non-empty list the grid is cleared and refilled. On an empty list or an unhandled status, the
 * recorded toggle is switched back on.
 */
using UnityEngine;
using GarsaVik.GamePlay;
using System.Collections.Generic;
using GarsaVik.HTTPService;
using GarsaVik.Notifications;

public class Leaders : SceneManager
{
	public UIGrid 			rankListGridGO;
	public UIToggle			previousToggle;		//To Rever from Rank List

	public UIScrollView scrollviewSelect;
	public AudioClip scrolSound;

	void Start()
	{
		// Loads the default "f" list on entry, before any toggle has been used.
		GetLeaders(null);
		
		if(scrollviewSelect != null)
		{
			scrollviewSelect.onDragStarted = new UIScrollView.OnDragNotification(this.OnScrollStart);
		}
	}
	
	private void OnScrollStart()
	{
		NGUITools.PlaySound(scrolSound);
	}
	
	public override void OnClickBackListener()
	{
		ViewController.pInstance.CurrState = GameState.GameLobby;
	}
	
	public void GetLeaders(UIToggle tgl)
	{
		StatusDialog.Show();
		
		string rankType = "f";
		// A toggle with none of the three tags keeps "f", but any non-null toggle is still
		// recorded as previousToggle.
		if (tgl != null) {
			if (tgl.CompareTag("Item0")) {
				rankType = "f";
			}
			else if (tgl.CompareTag("Item1")) {
				rankType = "g";
			}
			else if (tgl.CompareTag("Item2")) {
				rankType = "r";
			}
			previousToggle = tgl;
		}
		
		LeaderBoardRequest leadersRequest = new LeaderBoardRequest();
		leadersRequest.garsaVikToken = PlayerPrefs.GetString("SESID");
		leadersRequest.ct = rankType;
		
		SendLeaderBoardRequest.GetLeaders(leadersRequest, this.GetLeadersResponse);
	}
	
	private void GetLeadersResponse(HTTPResponse response)
	{
		switch (response.responseStatus) 
		{
		case ResponseStatus.Success:
			PlayFieldResponse playField = PlayFieldResponse.JSONToPlayField(response.responseData);
			// Rows are replaced only when the reply has ranks, so an empty reply leaves the
			// current rows on screen.
			if (playField != null && playField.Ranks != null && playField.Ranks.Count > 0) {
				RemoveAllPlayerList();
				AddPlayerList(playField.Ranks);
			}
			else {	//No User Found
				if (previousToggle != null) {
					// previousToggle was set by the last GetLeaders call, so this sets that
					// toggle's value back to true.
					previousToggle.value = true;
				}
			}
			break;
			
		case ResponseStatus.Fail:
		case ResponseStatus.ServerError:
			if (response.alertinfo != null) {
				AlertDialog.Instance.Create(response.alertinfo);
			}
			break;
			
		default:
			if (previousToggle != null) {
				previousToggle.value = true;
			}
			break;
		}
		
		StatusDialog.Hide();
	}
	
	public void AddPlayerList(List<PlayerRank> rankList)
	{
		if (rankListGridGO!=null && rankList!=null && rankList.Count>0)
		{
			string strLevel = Localization.Get("COMMON_LABEL_LEVEL");
			if (strLevel == null) { strLevel = string.Empty; }
		
			foreach (PlayerRank user in rankList) 
			{
				// Entries with a rank of zero or below get no row.
				if (user.Rank <= 0) { continue; }
			
				// The row prefab is loaded from Resources on every iteration and added as a child
				// of the grid.
				GameObject temGameObject = (GameObject)Resources.Load("FriendsListItem", typeof(GameObject));
				if (temGameObject != null) {
					temGameObject = NGUITools.AddChild(rankListGridGO.gameObject, temGameObject);
					if (temGameObject != null)
					{
						UILabel[]     children1     = temGameObject.GetComponentsInChildren<UILabel>(true);
						LazyLoader[]  children3     = temGameObject.GetComponentsInChildren<LazyLoader>(true);
			
						foreach (UILabel child in children1) 
						{
							if (child.CompareTag("PlyrRank"))
							{
								child.text = (user.Rank <= 0) ? string.Empty : user.Rank.ToString();
							}
							else if (child.CompareTag("PlyrName")) {
								child.text = JalvabexUtils.WrapText(user.DispName, 0);
							}
							else if (child.CompareTag("PlyrLevel")) {
								// The localized level text is put in front of the level, and an
								// empty UserLevel leaves the label blank.
								child.text = string.IsNullOrEmpty(user.UserLevel) ? string.Empty : strLevel+user.UserLevel;
							}
							else if (child.CompareTag("PlyrScore")) {
								string strSymbol = (string.IsNullOrEmpty(user.CurrencySymbol)) ? string.Empty : user.CurrencySymbol;
								string oSign = JalvabexUtils.ConvertWesternFormat(user.Score); 
								child.text = strSymbol + oSign;
							}
							else if (child.CompareTag("PlyrAccuracy")) {
								child.text = string.IsNullOrEmpty(user.PricePercentage) ? string.Empty : user.PricePercentage;
							}
							else if (child.CompareTag("PlyrRecord")) {
								child.text = string.IsNullOrEmpty(user.Record) ? string.Empty : user.Record;
							}
						}
			
						foreach (LazyLoader child in children3) 
						{
							if (child.CompareTag("PlyrAvatar") && (user.ImgUrl != null) && (child != null))
							{
								child.SetData(this, user.ImgUrl, null, null);
							}
						}
					}
				}
			}
			// Makes the grid lay out the newly added rows.
			rankListGridGO.repositionNow = true;
		}
	}
	
	public void RemoveAllPlayerList()
	{
		if (rankListGridGO != null)
		{
			List<Transform> players = rankListGridGO.GetChildList();
			foreach(Transform player in players) {
				// DestroyImmediate removes the rows at once, so rows added right after are not
				// mixed with old ones still waiting to be destroyed.
				NGUITools.DestroyImmediate(player.gameObject);
			}
		}
	}
}
