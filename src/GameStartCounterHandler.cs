// Script of the game screen's game-start counter (gameStartCounterGameOject): the kick-off time and the time left to it.
using System;
using System.Collections;
using UnityEngine;
using GarsaVik.Asset;
using GarsaVik.GamePlay;

public class GameStartCounterHandler : AssetParser
{
	public UILabel beginTimeLbl;
	public UILabel timerLbl;

	/// <summary>
	/// obj1 is the GameEventCountDown; its eventRecvTimeInMilliSec is the kick-off in UTC milliseconds. The time left is
	/// shown as mm:ss each second (only once the game-start notice came, isGameStart) and cbListener runs at kick-off.
	/// </summary>
	public override void SetData(MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
	{
		GameEventCountDown countDown = obj1 as GameEventCountDown;
		if (countDown != null) {
			StartCoroutine(CountDown(countDown));
		}
	}

	IEnumerator CountDown(GameEventCountDown countDown)
	{
		DateTime kickoff = JalvabexUtils.ConvertUTCToLocalTime(countDown.eventRecvTimeInMilliSec);
		beginTimeLbl.text = kickoff.ToString("MMM dd, yyyy hh:mm tt");
		double left = kickoff.Subtract(DateTime.Now).TotalSeconds;
		while (left > 0) {
			if (countDown.isGameStart) {
				timerLbl.text = string.Format("{0:00}:{1:00}", Math.Floor(left / 60), Math.Floor(left % 60));
			}
			yield return new WaitForSeconds(1);
			left = kickoff.Subtract(DateTime.Now).TotalSeconds;
		}
		if (countDown.cbListener != null) {
			countDown.cbListener(countDown.obj);
		}
	}

	public override void Reset()
	{
	}

	public override void DeInit()
	{
	}
}
