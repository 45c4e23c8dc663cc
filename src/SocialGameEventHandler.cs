// Fetches the social active games or game list, keeps the reply in SFSManager.GameData and opens the scene that shows it.
using System;
using SimpleJSON;
using UnityEngine;
using SFSAbstract;
using GarsaVik.GameData;
using GarsaVik.HTTPService;
using GarsaVik.Notifications;

[Serializable]
public class SocialGameEventHandler
{
	bool mIsPlayNow;

	/// <summary>
	/// json carries garsaVikToken, ipp, cp and gpt. With isPlayNow, a player who has no game to
	/// rejoin is sent to the game list instead of an empty active games screen.
	/// </summary>
	public void ActiveGames(string json, bool isPlayNow)
	{
		mIsPlayNow = isPlayNow;
		HTTPRequest request = new HTTPRequest();
		request.jsonData = json;
		request.requestMethod = HTTPRequestMethod.SOCIAL_ACTIVE_GAMES;
		request.requestType = HTTPRequestType.POST;
		request.responseCB = ActiveGamesListener;
		HTTPManager.Instance.PostRequest(request, 50, true);
	}

	public void GameList(bool search)
	{
		JSONNode json = JSON.Parse("{}");
		json.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
		json.Add("search", search ? "true" : "false");
		json.Add("ipp", "10");
		json.Add("cp", "1");
		HTTPRequest request = new HTTPRequest();
		request.jsonData = json.ToString();
		request.requestMethod = HTTPRequestMethod.SOCIAL_GAME_LIST;
		request.requestType = HTTPRequestType.POST;
		request.responseCB = GameListListener;
		HTTPManager.Instance.PostRequest(request, 50, true);
	}

	void ActiveGamesListener(HTTPResponse response)
	{
		if (response.responseStatus == ResponseStatus.Success && mIsPlayNow && !HasUserGames(response.responseData))
		{
			GameList(true);
			return;
		}
		OpenScene(response, GameState.ActiveGames);
	}

	void GameListListener(HTTPResponse response)
	{
		OpenScene(response, GameState.GameSelect);
	}

	/// <summary>
	/// The scene replays the stored reply in its first view (ActiveGames.UpdateView,
	/// GameSelect.Init).
	/// </summary>
	void OpenScene(HTTPResponse response, GameState scene)
	{
		switch (response.responseStatus)
		{
			case ResponseStatus.Success:
				SFSManager.GameData = response;
				ViewController.pInstance.CurrState = scene;
				break;
			case ResponseStatus.Fail:
			case ResponseStatus.ServerError:
				if (response.alertinfo != null)
				{
					AlertDialog.Instance.Create(response.alertinfo);
				}
				StatusDialog.HideTransitionDialouge();
				break;
			default:
				StatusDialog.HideTransitionDialouge();
				break;
		}
	}

	static bool HasUserGames(string jsonData)
	{
		GameEventDetails details = GameEventDetails.JSONToGameEvents(jsonData);
		if (details != null)
		{
			foreach (GameEvent gameEvent in details.GameEventList)
			{
				if (gameEvent.UserGames != null && gameEvent.UserGames.Count > 0)
					return true;
			}
		}
		return false;
	}
}
