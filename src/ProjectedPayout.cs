// Payout schedule popup of a game: posts GAME_PAYOUT for the user game and fills _PayoutGrid with ProjectedPayoutsItem rows.
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using GarsaVik.GameData;
using GarsaVik.HTTPService;
using GarsaVik.Notifications;

public class ProjectedPayout : MonoBehaviour
{
	public GameObject _PayoutPopup;
	public UIGrid _PayoutGrid;
	public GameObject _PayoutItemPrefab;

	/// <summary>
	/// One place of the schedule: rank, amount and share of the pot.
	/// </summary>
	public class Payout
	{
		public string Pl { get; set; }
		public double Ca { get; set; }
		public double Percent { get; set; }
	}

	public class PayoutSchedule
	{
		public string CurrencySymbol { get; set; }
		public List<Payout> Payouts { get; set; }

		/// <summary>
		/// Returns null when the text is null or does not parse; "cs" is optional and leaves
		/// CurrencySymbol null, and each element of "payouts" becomes one Payout in reply order.
		/// </summary>
		public static PayoutSchedule JSONToPayoutSchedule(string jsonData)
		{
			if (jsonData == null)
				return null;
			JSONNode node = JSONNode.Parse(jsonData);
			if (node == null)
				return null;
			PayoutSchedule schedule = new PayoutSchedule();
			schedule.CurrencySymbol = node["cs"] != null ? node["cs"].Value : null;
			schedule.Payouts = new List<Payout>();
			foreach (JSONNode item in node["payouts"].AsArray)
			{
				Payout payout = new Payout();
				payout.Pl = item["pl"].Value;
				payout.Ca = item["ca"].AsDouble;
				payout.Percent = item["percent"].AsDouble;
				schedule.Payouts.Add(payout);
			}
			return schedule;
		}
	}

	/// <summary>
	/// The one-argument form is the one SendMessage reaches.
	/// </summary>
	public void GetPayoutSchedule(UserGame ug)
	{
		GetPayoutSchedule(ug, string.Empty);
	}

	/// <summary>
	/// Every caller passes an empty second argument; nothing is read from it.
	/// </summary>
	public void GetPayoutSchedule(UserGame ug, string unused)
	{
		// The status dialog shown here is hidden in PayoutScheduleListener once the reply arrives,
		// whatever its status.
		StatusDialog.Show();
		JSONNode json = JSON.Parse("{}");
		// The session token stored under "SESID" identifies the user to the server.
		json.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
		json.Add("userGameId", ug.UserGameId);
		HTTPRequest request = new HTTPRequest();
		request.jsonData = json.ToString();
		request.requestMethod = HTTPRequestMethod.GAME_PAYOUT;
		request.requestType = HTTPRequestType.POST;
		request.responseCB = PayoutScheduleListener;
		HTTPManager.Instance.PostRequest(request, 50, true);
	}

	void PayoutScheduleListener(HTTPResponse response)
	{
		// Only Success fills and opens the popup; Fail and ServerError show the server's alert
		// when it sent one, and any other status just closes the status dialog.
		switch (response.responseStatus)
		{
			case ResponseStatus.Success:
				FillPayoutSchedule(PayoutSchedule.JSONToPayoutSchedule(response.responseData));
				break;
			case ResponseStatus.Fail:
			case ResponseStatus.ServerError:
				if (response.alertinfo != null)
				{
					AlertDialog.Instance.Create(response.alertinfo);
				}
				break;
		}
		// Runs after every branch, so the dialog from GetPayoutSchedule is always dismissed.
		StatusDialog.Hide();
	}

	void FillPayoutSchedule(PayoutSchedule schedule)
	{
		// Rows from an earlier opening are destroyed first, so reopening the popup does not stack
		// a second schedule.
		foreach (Transform row in _PayoutGrid.GetChildList())
			NGUITools.Destroy(row.gameObject);
		foreach (Payout payout in schedule.Payouts)
		{
			GameObject row = NGUITools.AddChild(_PayoutGrid.gameObject, _PayoutItemPrefab);
			// Each row is activated explicitly, so an inactive prefab still yields visible rows.
			row.SetActive(true);
			row.GetComponent<ProjectedPayoutsItem>().SetData(this, payout, schedule);
		}
		// The grid is laid out after all rows are added, and the popup is shown only once it is
		// filled.
		_PayoutGrid.Reposition();
		_PayoutPopup.SetActive(true);
	}

	public void OnClickClose()
	{
		_PayoutPopup.SetActive(false);
	}
}
