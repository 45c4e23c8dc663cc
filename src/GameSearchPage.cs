/*
 * Drives the game search/create options screen and keeps mCurrSearchSelection, a UserGame, in step
 * with the toggles. SetData must run first: it stores the options, selection and edit flag, labels
 * every toggle group from the SearchOptions lists and checks the entries matching the current
 * selection. After that, OnSearchOptionUpdated writes each toggle change back into the selection.
 * PayoutPrizeUpdate steps the entry fee and recomputes the displayed prize pool. Each options list
 * is indexed straight into its toggle group, so a group needs at least as many items as its list.
 */
using System;
using GarsaVik.Asset;
using GarsaVik.GameData;

using UnityEngine;
using GarsaVik;

public class GameSearchPage : AssetParser {		
	public ToggleGroup			_GameType;
	public ToggleGroup			_NoOfPlayers;
	public ToggleGroup			_PicsCount;
	public ToggleGroup			_RebuyCount;
	public CustomLabel			_PayoutValue;
	public ToggleGroup			_PayoutStructure;
	public CustomLabel			_EntryFeeAmtLabel;
	public ButtonLabel			_SearchBtn;
	public UILabel				_SubmitLabel;
	public UILabel 				_screenHeader;

	/// <summary>
	/// These three values are set by SetData and then read and changed by the toggle handlers.
	/// </summary>
	[HideInInspector]
	public SearchOptions mGameSearchOptions;
	[HideInInspector]
	public UserGame	mCurrSearchSelection;
	[HideInInspector]
	public bool isEditfromSearch;
	/// <summary>
	/// This holds the last computed prize pool, which PayoutPrizeUpdate writes to the payout label.
	/// </summary>
	private double mCurrPayoutPrize;
	/// <summary>
	/// This is the step by which the entry fee moves per button press, taken from SearchOptions.Iv.
	/// </summary>
	private float mIncrementValue;

	void Start() {
		// In FAN mode the rebuy toggles are made inert. SetData also skips filling them in that
		// mode.
		if (Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.FAN)
		{
			for( int i =0 ; i< _RebuyCount.ToggleGroupItems.Count; i++) {
				_RebuyCount.ToggleGroupItems[i].UIToggle.gameObject.GetComponent<UIButton>().enabled = false;
				_RebuyCount.ToggleGroupItems[i].UIToggle.enabled = false;
			}
		}

	}
	public override void SetData(MonoBehaviour target, object obj1, object obj2, object obj3) {
		mGameSearchOptions = obj1 as SearchOptions;
		mCurrSearchSelection = obj2 as UserGame;
		// obj3 is unboxed without a check, so the caller must pass a bool.
		isEditfromSearch = (bool)obj3;
		// A non-positive Iv falls back to a step of 1. For example, Iv 0 gives a step of 1 and Iv
		// 5 gives 5.
		mIncrementValue = (mGameSearchOptions.Iv > 0)?(float)mGameSearchOptions.Iv : 1;
		// A zero entry fee starts at one step, so with Iv 5 it becomes 5.
		if(mCurrSearchSelection.EntryFee == 0) {
			mCurrSearchSelection.EntryFee = mIncrementValue;
		}

		var gamePrivate = new ToggleData();
		gamePrivate.Type = UIToggleItemType.GameType;
		gamePrivate.StringValue = Localization.Get("COMMON_LABEL_PRIVATE");
		ToggleData privateGame = gamePrivate;
		FillUiToggleLabel(_GameType.ToggleGroupItems[0], privateGame, false);

		var gameSocial = new ToggleData();
		gameSocial.Type = UIToggleItemType.GameType;
		gameSocial.StringValue = Localization.Get("COMMON_LABEL_PUBLIC");
		ToggleData publicGame = gameSocial;
		FillUiToggleLabel(_GameType.ToggleGroupItems[1], publicGame, false);

		// In edit mode the game is forced to private and both type toggles and their buttons are
		// disabled, so the user cannot switch it.
		if(isEditfromSearch) {
			_screenHeader.text = Localization.Get("HEADER_TITLE_CREATE_OPTIONS");
			_SubmitLabel.text = Localization.Get("COMMON_LABEL_SUBMIT");
			_GameType.ToggleGroupItems[0].UIToggle.Set(true);
			_GameType.ToggleGroupItems[1].UIToggle.Set(false);
			_GameType.ToggleGroupItems[0].UIToggle.enabled = false;
			_GameType.ToggleGroupItems[1].UIToggle.enabled = false;
			_GameType.ToggleGroupItems[0].UIToggle.gameObject.GetComponent<UIButton>().enabled = false;
			_GameType.ToggleGroupItems[1].UIToggle.gameObject.GetComponent<UIButton>().enabled = false;
			mCurrSearchSelection.GameMode = GameMode.PRIVATE;
		} else {
			_screenHeader.text = Localization.Get("GAMESELECT_BUTTON_GAME_SEARCH");
			_SubmitLabel.text = Localization.Get("GAMESELECT_BUTTON_SUBMIT_SEARCH");
			// Index 0 is the private toggle and index 1 is the public one. These two lines check
			// the one that matches the current mode and uncheck the other.
			_GameType.ToggleGroupItems[(mCurrSearchSelection.GameMode == GameMode.PRIVATE)? 0 : 1].UIToggle.Set(true);
			_GameType.ToggleGroupItems[(mCurrSearchSelection.GameMode != GameMode.PRIVATE)? 0 : 1].UIToggle.Set(false);
			_GameType.ToggleGroupItems[0].UIToggle.enabled = true;
			_GameType.ToggleGroupItems[1].UIToggle.enabled = true;
			_GameType.ToggleGroupItems[0].UIToggle.gameObject.GetComponent<UIButton>().enabled = true;
			_GameType.ToggleGroupItems[1].UIToggle.gameObject.GetComponent<UIButton>().enabled = true;
		}

		for(int i = 0; i < mGameSearchOptions.Opponents.Count; i++) {
			var noOfPlayers = new ToggleData();
			noOfPlayers.Type = UIToggleItemType.NoOfPlayers;
			noOfPlayers.IntValue = mGameSearchOptions.Opponents[i];
			ToggleData noOfPlayersObj = noOfPlayers;
			
			// In search mode the last opponent option is labelled with a trailing "+". Because it
			// bypasses FillUiToggleLabel, its toggle data is assigned by hand.
			if( i == (mGameSearchOptions.Opponents.Count -1) && !isEditfromSearch) {

				_NoOfPlayers.ToggleGroupItems[i].TxtLabel.TxtLabel.text = noOfPlayersObj.IntValue.ToString()+"+";
				_NoOfPlayers.ToggleGroupItems[i].TxtLabel.HighLightLabelTxt.text = noOfPlayersObj.IntValue.ToString()+"+";
				_NoOfPlayers.ToggleGroupItems[i].ToggleComponent._ThisData = noOfPlayersObj;
			}else {
				FillUiToggleLabel(_NoOfPlayers.ToggleGroupItems[i], noOfPlayersObj, false);
			}


			// A toggle is checked only when its value equals the current seat count. If no option
			// matches, every toggle in the group is left unchecked.
			if(mGameSearchOptions.Opponents[i] == mCurrSearchSelection.NoOfSeat)
				_NoOfPlayers.ToggleGroupItems[i].UIToggle.Set(true);
			else
				_NoOfPlayers.ToggleGroupItems[i].UIToggle.Set(false);
		}

		for(int i = 0; i < mGameSearchOptions.PicksPerHalf.Count; i++) {
			var noOfPicks = new ToggleData();
			noOfPicks.Type = UIToggleItemType.PicsCount;
			noOfPicks.IntValue = mGameSearchOptions.PicksPerHalf[i];
			ToggleData noOfPicksObj = noOfPicks;
			// A -1 in the first slot is rendered through the sprite-label path instead of as a
			// number. The rebuy loop below uses the same rule.
			FillUiToggleLabel(_PicsCount.ToggleGroupItems[i], noOfPicksObj, (mGameSearchOptions.PicksPerHalf[i] == -1 && i == 0));
			if(mGameSearchOptions.PicksPerHalf[i] == mCurrSearchSelection.PicksCount)
				_PicsCount.ToggleGroupItems[i].UIToggle.Set(true);
			else
				_PicsCount.ToggleGroupItems[i].UIToggle.Set(false);
		}
		// Rebuy toggles are filled and checked only in SOC mode.
		if(Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.SOC) {
			for(int i = 0; i < mGameSearchOptions.Rebuys.Count; i++) {

				var noOfPicks = new ToggleData();
				noOfPicks.Type = UIToggleItemType.RebuyCount;
				noOfPicks.IntValue = mGameSearchOptions.Rebuys[i];
				ToggleData noOfPicksObj = noOfPicks;
				FillUiToggleLabel(_RebuyCount.ToggleGroupItems[i], noOfPicksObj, (mGameSearchOptions.Rebuys[i] == -1 && i == 0));
				if(mGameSearchOptions.Rebuys[i] == mCurrSearchSelection.RebuyCount)
					_RebuyCount.ToggleGroupItems[i].UIToggle.Set(true);
				else
					_RebuyCount.ToggleGroupItems[i].UIToggle.Set(false);
			}
		}
		for(int i = 0; i < mGameSearchOptions.Payouts.Count; i++) {
			var payOut = new ToggleData();
			payOut.Type = UIToggleItemType.PayoutType;
			payOut.StringValue = mGameSearchOptions.Payouts[i].Pn;
			ToggleData noOfpayout = payOut;
			FillUiToggleLabel(_PayoutStructure.ToggleGroupItems[i], noOfpayout, false);
			// Payout options are matched to the current selection by name, Pn.
			if(mGameSearchOptions.Payouts[i].Pn == mCurrSearchSelection.Payout.Pn)
				_PayoutStructure.ToggleGroupItems[i].UIToggle.Set(true);
			else
				_PayoutStructure.ToggleGroupItems[i].UIToggle.Set(false);
		}

		// This shows the initial prize pool and entry fee without changing the fee.
		PayoutPrizeUpdate();
	}

	public override void DeInit() {
	}

	public override void Reset() {
	}

	/// <summary>
	/// Whatever the type, the ToggleData is stored on the toggle, so OnSearchOptionUpdated can
	/// later read its type and value.
	/// </summary>
	public override void FillUiToggleLabel(ToggleItem component, ToggleData ToggleData, bool isUnlimited) {
		switch (ToggleData.Type) {
			case UIToggleItemType.GameType:
				component.TxtLabel.TxtLabel.text = ToggleData.StringValue;
				component.TxtLabel.HighLightLabelTxt.text = ToggleData.StringValue;
				break;
			case UIToggleItemType.PayoutType:
				component.TxtLabel.TxtLabel.text = ToggleData.StringValue;
				component.TxtLabel.HighLightLabelTxt.text = ToggleData.StringValue;
				break;
			case UIToggleItemType.NoOfPlayers:
				component.TxtLabel.TxtLabel.text = ToggleData.IntValue.ToString();
				component.TxtLabel.HighLightLabelTxt.text = ToggleData.IntValue.ToString();
				break;
			// For picks and rebuys marked unlimited, the base class's FillSpriteTextLabel is
			// called with empty text and selector. The text labels are not written in that case.
			case UIToggleItemType.PicsCount:
				if(isUnlimited)
					FillSpriteTextLabel(component.SpriteLabel, ToggleData.IntValue, string.Empty, string.Empty, null);
				else {
					component.TxtLabel.TxtLabel.text = ToggleData.IntValue.ToString();
					component.TxtLabel.HighLightLabelTxt.text = ToggleData.IntValue.ToString();
				}
				break;
			case UIToggleItemType.RebuyCount:
				if(isUnlimited)
					FillSpriteTextLabel(component.SpriteLabel, ToggleData.IntValue, string.Empty, string.Empty, null);
				else {
					component.TxtLabel.TxtLabel.text = ToggleData.IntValue.ToString();
					component.TxtLabel.HighLightLabelTxt.text = ToggleData.IntValue.ToString();
				}
				break;
		}
		component.ToggleComponent._ThisData = ToggleData;
	}

	/// <summary>
	/// Only seat-count and payout changes recompute the prize pool. Picks, rebuys and game type
	/// just update the selection.
	/// </summary>
	public void OnSearchOptionUpdated(UIToggleItem toggledData) {
		switch(toggledData._ThisData.Type) {
		case UIToggleItemType.GameType:
			// The toggle's StringValue is a localized label, so it is compared with the localized
			// public label for the game to become public.
			mCurrSearchSelection.GameMode = (toggledData._ThisData.StringValue == Localization.Get("COMMON_LABEL_PUBLIC"))? GameMode.PUBLIC : GameMode.PRIVATE;
			break;
		case UIToggleItemType.NoOfPlayers:
			mCurrSearchSelection.NoOfSeat = toggledData._ThisData.IntValue;
			PayoutPrizeUpdate();
			break;
		case UIToggleItemType.PayoutType:
			// The payout is matched by name, and the last match wins. If no name matches, the
			// current payout is kept.
			foreach(Payout payStruct in mGameSearchOptions.Payouts) {
				if(payStruct.Pn == toggledData._ThisData.StringValue) {
					mCurrSearchSelection.Payout = payStruct;
				}
			}
			PayoutPrizeUpdate();
			break;
		case UIToggleItemType.PicsCount:
			mCurrSearchSelection.PicksCount = toggledData._ThisData.IntValue;
			break;
		case UIToggleItemType.RebuyCount:
			mCurrSearchSelection.RebuyCount = toggledData._ThisData.IntValue;
			break;
		}
	}

	/// <summary>
	/// With no argument it only recalculates. With a toggle item, that item's IntValue is used as a
	/// step multiplier on the entry fee.
	/// </summary>
	public void PayoutPrizeUpdate(UIToggleItem data = null) {

		if (mCurrSearchSelection == null)
			return;
		if(data != null) {
			// A -1 step is ignored once the fee is zero or below, so pressing decrease at 0
			// changes nothing.
			if(mCurrSearchSelection.EntryFee <= 0 && data._ThisData.IntValue == -1)
				return;
			// For example, with a step of 5, a fee of 10 and IntValue +1, the fee becomes 15.
			// IntValue -1 would make it 5 instead.
			mCurrSearchSelection.EntryFee = mCurrSearchSelection.EntryFee + data._ThisData.IntValue * mIncrementValue;
		}
		// Using the same formula as FilterPage, a fee of 15 with Pf 2 and 4 seats gives 15 × 2 × 5
		// = 150.
		mCurrPayoutPrize = mCurrSearchSelection.EntryFee * ((mCurrSearchSelection.Payout.Pf > 0)? mCurrSearchSelection.Payout.Pf : 1) * (mCurrSearchSelection.NoOfSeat + 1);
		FillCustomLabel(_PayoutValue, mCurrPayoutPrize.ToString());
		FillCustomLabel(_EntryFeeAmtLabel, mCurrSearchSelection.EntryFee.ToString());
	}
}
