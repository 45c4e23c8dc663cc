using UnityEngine;
using GarsaVik.SceneManager.New;
using DataCollection;

/// <summary>
/// Friends page. it decides the type of sharing friends and app links.
/// </summary>
public class FriendsPage : SceneManager {


	/// <summary>
	/// On click invite friends.
	/// </summary>
	public void OnClickInviteFriends()
	{
		Application.LoadLevel("Jalvabex_InviteFriends");
	}

	/// <summary>
	/// We need to override the on click back listener for this page alone
	/// we need to goto gamelobby page directly, since friends box has gameId hence we cant from GenesisView
	/// </summary>
	public override void OnClickBackListener ()
	{
		ViewController.pInstance.CurrState = GameState.GameLobby;
	}

}
