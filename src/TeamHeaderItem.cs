/*
 * Fills one header per team slot from the GameEvent list in obj1. It then wires obj2 to the button
 * and, when obj3 holds a UserGame, disables the button for games that have ended.
 */
using UnityEngine;
using GarsaVik.GameData;
using System.Collections.Generic;
using GarsaVik.Asset;

public class TeamHeaderItem :  AssetParser {
	public TeamHeaderData[]			_TeamList;
	public ButtonLabel				_ButtonLabel;
	public UILabel 					weekLabel;
	
	public override void SetData(MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null) {
		List<GameEvent> eventList = obj1 as List<GameEvent>;
		EventDelegate eventDelObj = obj2  as EventDelegate;
		UserGame gameInfo = null;
		if(obj3 != null) {
			gameInfo = obj3 as UserGame;
		}
		// The loop runs over _TeamList, so eventList must hold at least that many events.
		for(int i = 0; i < _TeamList.Length;i++) {
			long timeInMls = -1;
			// If parsing fails, TryParse sets timeInMls to 0 rather than keeping -1.
			long.TryParse(eventList[i].UTCStartDate, out timeInMls);

			if(null != weekLabel) {
				// This label is rewritten on every pass, so it ends up showing the last event's
				// week.
				weekLabel.text =""+ Localization.Get("TEAM_HEADER_LABEL_WEEK") + " " + eventList[i].Week;
			}
			FillTeamHeaderData(_TeamList[i], eventList[i].HomeTeam, eventList[i].AwayTeam, JalvabexUtils.ConvertUTCToLocalTime(timeInMls));
		}

		if(eventDelObj != null){
			if(_ButtonLabel != null) {
				FillButton(_ButtonLabel, string.Empty, eventDelObj);
				// On the named game-history scene the button keeps its enabled state regardless of
				// whether the game has ended.
				if(gameInfo != null && !Application.loadedLevelName.Equals("Jalvabex_GameHistory_FantasyMode")) {
					_ButtonLabel.Button.isEnabled = !gameInfo.IsGameEnded;
				}
			}
		}
	}
	
	public override void DeInit() {}
	public override void Reset() {}
}
