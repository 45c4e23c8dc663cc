/*
 * Base behaviour for screens that copy game and account data into NGUI widgets. Subclasses
 * implement SetData, Reset and DeInit, and reuse or override the virtual Fill helpers, each of
 * which writes one kind of widget group. The helpers null-check the labels and sprites inside a
 * group but mostly expect the group object and its data arguments to be present.
 * FillTeamHeaderData builds on FillTeamLabel and FillDateTime.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
namespace GarsaVik.Asset{
public abstract class AssetParser : MonoBehaviour {
	/// <summary>
	/// Subclasses receive the target behaviour and up to three untyped payloads; the base class
	/// gives them no meaning.
	/// </summary>
	public abstract void SetData(MonoBehaviour target,object obj1 = null,object obj2 = null,object obj3 = null);
	public abstract void Reset();
	public abstract void DeInit();
	/// <summary>
	/// Activates exactly the entries whose Mode equals the given mode and deactivates all others,
	/// so several entries show at once if they share a mode.
	/// </summary>
	public virtual void FillUserPlayModeSprite(List<UserPlayModeSprite> components,
	                                           LocationService.UserPlayMode mode) {
		foreach (UserPlayModeSprite component in components) {
			if(component.Mode == mode) {
				component.UISpriteGO.SetActive(true);
			} else {
				component.UISpriteGO.SetActive(false);
			}
		}
	}
	public virtual void FillTeamLabel(TeamLabel component,GameData.Team team) {
		if(component == null) {
			return;
		}
		// Background and chevron colours change only when the hex string is non-empty, otherwise
		// the sprite keeps its colour; heading colours always use TeamFc, and team itself must not
		// be null.
		if(team.TeamBg != null && team.TeamBg.Length > 0 && 
		   component.BgSprite != null) {
			component.BgSprite.color = JalvabexUtils.HexToColor(team.TeamBg);
		}
		if(team.TeamSc != null && team.TeamSc.Length > 0 && 
		   component.ChevSprite != null) {
			component.ChevSprite.color = JalvabexUtils.HexToColor(team.TeamSc);
		}
		if(component.MainHeading != null) {
			component.MainHeading.text = team.TeamAbbr;
			component.MainHeading.color = JalvabexUtils.HexToColor(team.TeamFc);
		}
		if(component.SubHeading != null) {
			component.SubHeading.text = team.TeamLocation;
			component.SubHeading.color = JalvabexUtils.HexToColor(team.TeamFc);
		}
	}
	/// <summary>
	/// Only the DateTime label is null-checked, so component must not be null, and a Format with no
	/// case below leaves the text unchanged. Every branch upper-cases the formatted value but not
	/// the prefix, so the prefix keeps its own case.
	/// </summary>
	public virtual void FillDateTime(DateTimeLabel component,DateTime datetime,string prefix = null) {
		if(component.DateTime == null) {
			return;
		}
		switch(component.Format) {
		case DateTimeFormat.Game_Start:
			if(!string.IsNullOrEmpty(prefix)) {
				component.DateTime.text = prefix + datetime.ToString("MMM dd, yyyy hh:mm tt").ToUpper();
			} else {
				component.DateTime.text = datetime.ToString("MMM dd, yyyy hh:mm tt").ToUpper();
			}
			break;
		case DateTimeFormat.DateOnly:
			if(!string.IsNullOrEmpty(prefix)) {
				component.DateTime.text = prefix + datetime.ToString("MMM dd,yyyy").ToUpper();
			} else {
				component.DateTime.text = datetime.ToString("MMM dd,yyyy").ToUpper();
			}
			break;
		case DateTimeFormat.TimeOnly:
			// The zone name is the device's standard-time name, whatever the Kind of datetime or
			// daylight saving; for 14:30 the text reads 02:30: PM/ followed by that name,
			// upper-cased.
			TimeZone localZone = TimeZone.CurrentTimeZone;
			string timeZoneStr = localZone.StandardName;
			if(!string.IsNullOrEmpty(prefix)) {
				component.DateTime.text = prefix + (datetime.ToString("hh:mm: tt") + @"/" + timeZoneStr).ToUpper();
			} else {
				component.DateTime.text = (datetime.ToString("hh:mm: tt") + @"/" + timeZoneStr).ToUpper();
			}
			break;
		case DateTimeFormat.DayMonth:
			if(!string.IsNullOrEmpty(prefix)) {
				component.DateTime.text = prefix + datetime.ToString("ddd MMM dd,yyyy").ToUpper();
			} else {
				component.DateTime.text = datetime.ToString("ddd MMM dd,yyyy").ToUpper();
			}
			break;
		case DateTimeFormat.RF1123StandardUTC:
			TimeZone localZn = TimeZone.CurrentTimeZone;
			string tzStr = localZn.StandardName;
			if(!string.IsNullOrEmpty(prefix)) {
				component.DateTime.text = prefix + (datetime.ToString("ddd,MMM dd,yyyy'/' hh:mm tt") + @" " + tzStr).ToUpper();
			} else {
				component.DateTime.text = (datetime.ToString("ddd,MMM dd,yyyy'/' hh:mm tt") + @" " + tzStr).ToUpper();
			}
			break;
		case DateTimeFormat.Custom:
			if(!string.IsNullOrEmpty(prefix)) {
				component.DateTime.text = prefix + datetime.ToString(component.CustomFormatString).ToUpper();
			} else {
				component.DateTime.text = datetime.ToString(component.CustomFormatString).ToUpper();
			}
			break;
		}
	}
	/// <summary>
	/// Label text and click action are set independently; with a null action the button's onClick
	/// is not touched, and a non-null action needs component.Button to be set.
	/// </summary>
	public virtual void FillButton(ButtonLabel component,string buttonText,EventDelegate buttonAction = null) {
		if(component == null) {
			return;
		}
		if(component.Label != null) {
			component.Label.text = buttonText;
		}
		if(buttonAction != null) {
			buttonAction.AttachTo(component.Button.onClick);
		}
	}
	public virtual void FillCustomLabel(CustomLabel component,string text) {
		if(component.CustomLabelItem == null) {
			return;
		}
		// text must not be null, since it is upper-cased before display.
		component.CustomLabelItem.text = text.ToUpper();
	}
	public virtual void FillPlayerCountLabel(PlayerCountLabel component,int CurrPlayers,int TotalPlayers) {
		if(component.CurrPlayerCount != null) {
			component.CurrPlayerCount.text = CurrPlayers.ToString();
		}
		if(component.TotalPlayerCount != null) {
			component.TotalPlayerCount.text = TotalPlayers.ToString();
		}
	}
	/// <summary>
	/// An entry fee of exactly 0 shows the localized free label instead of an amount; otherwise the
	/// symbol, or nothing when it is null, precedes the value shortened by
	/// ConvertLargeNumberToMetrics, so a zero non-fee amount still shows as a number.
	/// </summary>
	public virtual void FillCurrencyLabel(CurrencyLabel component,string CurrencySymbol,double Value,bool isEntryfee = false) {
		if(component.CurrencyItem == null) {
			return;
		}
		if(isEntryfee && Value == 0) {
			component.CurrencyItem.text =  Localization.Get("ACTIVE_GAMES_FANTANSY_POPUP_FREE");
		} else {
			component.CurrencyItem.text = (CurrencySymbol == null) ? string.Empty + 
				JalvabexUtils.ConvertLargeNumberToMetrics(Value) : 
					CurrencySymbol + 
					JalvabexUtils.ConvertLargeNumberToMetrics(Value);
		}
	}
	/// <summary>
	/// A negative pCount means unlimited: sprite, highlight and both unlimited labels are shown
	/// with the localized unlimited text and the count labels are hidden. For 0 or more the reverse
	/// holds, e.g. pCount 5 writes 5 into both count labels. The Sprite, UnlimitedTxtLabel and
	/// TxtLabel groups must be non-null; only their items are checked.
	/// </summary>
	public virtual void FillSpriteTextLabel(SpriteTextLabel component,int pCount,string text = "",string spriteName = "",Texture sprite = null ) {
		if(pCount < 0) {
			if(component.Sprite.SpriteItem != null) {
				component.Sprite.SpriteItem.enabled = true;
			}
			if(component.Sprite.HighLightItem != null) {
				component.Sprite.HighLightItem.enabled = true;
			}
			if(component.UnlimitedTxtLabel.HighLightLabelTxt != null) {
				component.UnlimitedTxtLabel.HighLightLabelTxt.enabled = true;
				component.UnlimitedTxtLabel.HighLightLabelTxt.text = Localization.Get("COMMON_LABEL_UNLIMITED");
			}
			if(component.UnlimitedTxtLabel.TxtLabel != null) {
				component.UnlimitedTxtLabel.TxtLabel.enabled = true;
				component.UnlimitedTxtLabel.TxtLabel.text = Localization.Get("COMMON_LABEL_UNLIMITED");
			}
			if(component.TxtLabel.HighLightLabelTxt != null) {
				component.TxtLabel.HighLightLabelTxt.enabled = false;
			}
			if(component.TxtLabel.TxtLabel != null) {
				component.TxtLabel.TxtLabel.enabled = false;
			}
		} else {
			if(component.Sprite.SpriteItem != null) {
				component.Sprite.SpriteItem.enabled = false;
			}
			if(component.Sprite.HighLightItem != null) {
				component.Sprite.HighLightItem.enabled = false;
			}
			if(component.UnlimitedTxtLabel.HighLightLabelTxt != null) {
				component.UnlimitedTxtLabel.HighLightLabelTxt.enabled = false;
			}
			if(component.UnlimitedTxtLabel.TxtLabel != null) {
				component.UnlimitedTxtLabel.TxtLabel.enabled = false;
			}
			if(component.TxtLabel.HighLightLabelTxt != null) {
				component.TxtLabel.HighLightLabelTxt.enabled = true;
				component.TxtLabel.HighLightLabelTxt.text = pCount.ToString();
			}
			if(component.TxtLabel.TxtLabel != null) {
				component.TxtLabel.TxtLabel.enabled = true;
				component.TxtLabel.TxtLabel.text = pCount.ToString();
			}
		}
	}
	/// <summary>
	/// The same DateTimeItem goes to both date labels; each label's own Format decides whether it
	/// shows the date or the time.
	/// </summary>
	public virtual void FillTeamHeaderData(TeamHeaderData component,GameData.Team HomeTeam,
	                                       GameData.Team AwayTeam,DateTime DateTimeItem) {
		FillTeamLabel(component.HomeTeam,HomeTeam);
		FillTeamLabel(component.AwayTeam,AwayTeam);
		FillDateTime(component.GameBeginDate,DateTimeItem);
		FillDateTime(component.GameBeginTime,DateTimeItem);
	}
	public virtual void FillGameMode(GameModeLabel component,string text) {
		// Matches only the exact, case-sensitive codes PRI and PUB; any other value leaves text
		// and sprites unchanged, and a null text throws.
		if(text.Equals("PRI")) {
			if(component.text != null) {
				component.text.text = Localization.Get("COMMON_LABEL_PRIVATE");
			}
			if(component.PrivateSprite != null) {
				component.PrivateSprite.enabled = true;
			}
			if(component.PublicSprite != null) {
				component.PublicSprite.enabled = false;
			}
		} else if(text.Equals("PUB")) {
			if(component.text != null) {
				component.text.text = Localization.Get("COMMON_LABEL_PUBLIC");
			}
			if(component.PublicSprite != null) {
				component.PublicSprite.enabled = true;
			}
			if(component.PrivateSprite != null) {
				component.PrivateSprite.enabled = false;
			}
		}
	}
	/// <summary>
	/// Empty defaults: subclasses that show toggles, chip packages or lazily loaded sprites
	/// override these.
	/// </summary>
	public virtual void FillUiToggleLabel (ToggleItem component,ToggleData ToggleData,bool isUnlimited) {
	}
	public virtual void FillAddChipsPackage(AddChipsPackage componet,AddChips.AddChipsPackages acRes,EventDelegate evntDelCB,int index){
		//NOP
	}
	public virtual void FillLazzySprite(LazySprite component, string url) {
	}

}
}
