/*
 * Shows a score popup for one game. SetData takes a screen name and a game id as strings plus a
 * close method name, turns on the background that matches the screen, wires the close and invite
 * buttons, and asks the server for opponent scores. The response callback adds one ScoreItemPrefab
 * row to the grid for each PlayerRank and passes the row its rank and index. StatusDialog is shown
 * before the request and hidden for every response status. Closing either sends the named method
 * to the caller or destroys the popup.
 */
using UnityEngine;
using GarsaVik.HTTPService;
using GarsaVik.GamePlay;
using GarsaVik.Asset;
using GarsaVik.Notifications;
using SimpleJSON;

/// <summary>
/// Score track popup handler.
/// </summary>
public class ScoreTrackPopupHandler : AssetParser {

    /// <summary>
    /// Inspector-assigned view that holds the backgrounds, buttons, grid and row prefab; it must be
    /// set before SetData runs.
    /// </summary>
    public ScoreBoard scoreBoard;

	public ScoreTrackPopupHandler () {
	}

    public override void SetData (MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null){

        // All four arguments must be non-null, or nothing happens, not even the request. obj3 is
        // read as the close method name.
        if (null != target && null != obj1 && null != obj2 && null != obj3) {

            string gameScreen = null;
            string gameId = null;
            string closeMethod = obj3 == null ? null : obj3 as string;

            // A non-string obj1 or obj2 leaves gameScreen or gameId null. A null gameId still
            // reaches the invite button and the request.
            if (obj1.GetType().Equals(typeof(string))) {
                gameScreen = obj1.ToString ();
            }

            if (obj2.GetType().Equals(typeof(string))) {
                gameId = obj2.ToString();
            }

            // The short quick pick background is part of this null check, since every branch
            // calls SetActive on it.
            if (null != scoreBoard.BackGroundTeamPick && null != scoreBoard.BackGroundPlayerPick &&
                null != scoreBoard.BackGroundPropPick && null != scoreBoard.BackGroundQuickPick && 
                null != scoreBoard.BackGroundShortQuickPick &&
                null != gameScreen && gameScreen.Length > 0 ) {
                // Exactly one background is turned on by comparing gameScreen with the GameScreen
                // enum names. A name that matches none leaves all five as they were.
                if (gameScreen.Equals(AbstractGamePlay.GameScreen.TeamPick.ToString())) {
                    this.scoreBoard.BackGroundTeamPick.SetActive (true);
                    this.scoreBoard.BackGroundPlayerPick.SetActive (false);
                    this.scoreBoard.BackGroundPropPick.SetActive (false);
                    this.scoreBoard.BackGroundQuickPick.SetActive (false);
                    this.scoreBoard.BackGroundShortQuickPick.SetActive (false);
                } else if (gameScreen.Equals (AbstractGamePlay.GameScreen.PlayerPick.ToString ())) {
                    this.scoreBoard.BackGroundTeamPick.SetActive (false);
                    this.scoreBoard.BackGroundPlayerPick.SetActive (true);
                    this.scoreBoard.BackGroundPropPick.SetActive (false);
                    this.scoreBoard.BackGroundQuickPick.SetActive (false);
                    this.scoreBoard.BackGroundShortQuickPick.SetActive (false);
                } else if (gameScreen.Equals (AbstractGamePlay.GameScreen.PropPick.ToString ())) {
                    this.scoreBoard.BackGroundTeamPick.SetActive (false);
                    this.scoreBoard.BackGroundPlayerPick.SetActive (false);
                    this.scoreBoard.BackGroundPropPick.SetActive (true);
                    this.scoreBoard.BackGroundQuickPick.SetActive (false);
                    this.scoreBoard.BackGroundShortQuickPick.SetActive (false);
                } else if (gameScreen.Equals (AbstractGamePlay.GameScreen.QuickPicks.ToString ())) {
                    this.scoreBoard.BackGroundTeamPick.SetActive (false);
                    this.scoreBoard.BackGroundPlayerPick.SetActive (false);
                    this.scoreBoard.BackGroundPropPick.SetActive (false);
                    this.scoreBoard.BackGroundQuickPick.SetActive (true);
                    this.scoreBoard.BackGroundShortQuickPick.SetActive (false);
                } else if (gameScreen.Equals (AbstractGamePlay.GameScreen.ShortQuickPicks.ToString ())) {
                    this.scoreBoard.BackGroundShortQuickPick.SetActive (true);
                    this.scoreBoard.BackGroundTeamPick.SetActive (false);
                    this.scoreBoard.BackGroundPlayerPick.SetActive (false);
                    this.scoreBoard.BackGroundPropPick.SetActive (false);
                    this.scoreBoard.BackGroundQuickPick.SetActive (false);
                }
            }

            if (null != scoreBoard.CloseBtn) {
                // When clicked, OnClickClose receives the caller as target and closeMethod, so the
                // caller decides how the popup closes.
                EventDelegate ev = new EventDelegate(this, "OnClickClose");
                ev.parameters[0].value = target;
                ev.parameters[1].value = closeMethod;
                ev.AttachTo(scoreBoard.CloseBtn.onClick);
            }

            if (null != scoreBoard.InviteFriendsBtn) {
                EventDelegate ev = new EventDelegate(this, "OnClickInviteFriends");
                ev.parameters[0].value = gameId;
                ev.AttachTo(scoreBoard.InviteFriendsBtn.onClick);
            }

            RequestUserList(gameId);
        }
 	}

    public override void DeInit () {

    }

    public override void Reset(){
	}

	/// <summary>
	/// Posts the session token from PlayerPrefs key SESID and userGameId as JSON. The reply goes to
	/// GetOpponentScoreResponse, which hides the StatusDialog shown here.
	/// </summary>
	private void RequestUserList(string gameId) {
		
		StatusDialog.Show();

		HTTPRequest requestObject = new HTTPRequest();
		JSONNode jsonNode = JSON.Parse("{}");
		jsonNode.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
		jsonNode.Add("userGameId", gameId);
		requestObject.requestMethod = HTTPRequestMethod.GET_OPPONENTS_SCORE;
		requestObject.jsonData = jsonNode.ToString();
		requestObject.requestType = HTTPRequestType.POST;
		requestObject.responseCB = this.GetOpponentScoreResponse;
		HTTPManager.Instance.PostRequest(requestObject, 50, true);
	}

	/// <summary>
	/// Handles the reply to RequestUserList; each branch hides the StatusDialog that
	/// RequestUserList opened.
	/// </summary>
	public void GetOpponentScoreResponse (HTTPResponse response) {

        JalvabexUtils.Log("called", 300);

		switch (response.responseStatus) {

		    case ResponseStatus.Success:

			    PlayFieldResponse pfResponse = PlayFieldResponse.JSONToPlayField (response.responseData);

                // A response that fails to parse, or has null or empty Ranks, adds no rows.
                if (null != pfResponse && null != pfResponse.Ranks &&  pfResponse.Ranks.Count > 0) {

                    foreach (PlayerRank pr in pfResponse.Ranks) {
                        AssetParser ap = NGUITools.AddChild(this.scoreBoard.Grid.gameObject, this.scoreBoard.ScoreItemPrefab).GetComponent<AssetParser>();

                        if (null != ap) {
                            // Each row gets this handler, its PlayerRank and its position from
                            // IndexOf. IndexOf returns the first match, so a rank repeated in the
                            // list gets the first index.
                            ap.SetData(this, pr, pfResponse.Ranks.IndexOf(pr));
                        }
                    }
                        
                    // Setting repositionNow makes the grid lay out the newly added children.
                    this.scoreBoard.Grid.repositionNow = true;
			    }
			    StatusDialog.Hide();
			    break;

		    // Fail falls through to ServerError, so both show the server's alert when one came
		    // back.
		    case ResponseStatus.Fail:

		    case ResponseStatus.ServerError:

                if (null != response.alertinfo) {
                    AlertDialog.Instance.Create(response.alertinfo);
                }
                StatusDialog.Hide();

                break;

		    default:
			    StatusDialog.Hide();
			    break;
		}
	}

    /// <summary>
    /// Opens the friend invite for joining the given game.
    /// </summary>
    private void OnClickInviteFriends(string userGameId) {
        // The invite opens only when an object tagged UIRoot exists and userGameId is non-empty.
        // The id itself becomes the message of the GAMEJOIN invite link.
        GameObject Uiroot = JalvabexUtils.GoWithTag("UIRoot");
        if ( null != Uiroot && null != userGameId && userGameId.Length > 0) {
            string message = userGameId;
            Friends.INIT(DeepLink.AppLinkRequestType.GAMEJOIN, Uiroot, DeepLink.ApplinkType.invite,message);
        }
    }

    /// <summary>
    /// When a target and a method name are given, closing goes to the target through SendMessage
    /// and this object is not destroyed here; otherwise the popup destroys itself at once.
    /// </summary>
    private void OnClickClose(MonoBehaviour target, string closeMethod) {

        if ( null != target && null != closeMethod) {
            target.SendMessage(closeMethod);
        }
        else {
            NGUITools.DestroyImmediate(this.gameObject);
        }
    }
}
