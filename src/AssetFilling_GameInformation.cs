/*
 * Shows one game's details in a popup when FillData is handed a UserGame, then destroys the popup
 * through OnClickClose. FillData writes the name, pot, entry fee, seat count, payout name, picks,
 * rebuys and public/private mode into the linked labels. It picks between paired sprites according
 * to the currency string and the game mode. It only ever switches sprites on and never turns them
 * off.
 */
using UnityEngine;
using GarsaVik.GameData;

public class AssetFilling_GameInformation : MonoBehaviour {
	public UILabel 			_GameName;
	public UILabel 			_Payout;
	public UILabel 			_Entryfees;
	public UILabel 			_Player;
	public UILabel			_PrizePoolPercentage;
	public UILabel 			_NoOfpicks;
	public UILabel 			_GameMode;//Public Private
	public UILabel			_rebuyCount;

	public GameObject		_SocialPayoutSprite;
	public GameObject		_FantasyPayoutSprite;
	public GameObject		_PublicGameModeSprite;
	public GameObject		_PrivateGameModeSprite;
	
	public void FillData(UserGame userGameInfo) {
		if( null != userGameInfo) {
			if( null != userGameInfo.Gn) {
				_GameName.text = userGameInfo.Gn.ToUpper();
			}
			// A non-empty Cs string selects the fantasy sprite and is placed in front of the pot
			// value. A null or empty Cs selects the social sprite and shows the bare value.
			if(  null != userGameInfo.Cs && userGameInfo.Cs != string.Empty) {
				_FantasyPayoutSprite.SetActive(true);
				_Payout.text = userGameInfo.Cs+JalvabexUtils.ConvertLargeNumberToMetrics(userGameInfo.PotSize);
			}else {
				_SocialPayoutSprite.SetActive(true);
				_Payout.text =  JalvabexUtils.ConvertLargeNumberToMetrics(userGameInfo.PotSize);
			}
			if(userGameInfo.EntryFee == 0) {
				_Entryfees.text = Localization.Get("ACTIVE_GAMES_FANTANSY_POPUP_FREE");
			}else {
				_Entryfees.text = (null ==  userGameInfo.Cs)? string.Empty+JalvabexUtils.ConvertLargeNumberToMetrics(userGameInfo.EntryFee) :  userGameInfo.Cs+JalvabexUtils.ConvertLargeNumberToMetrics(userGameInfo.EntryFee);
			}
			// This renders the current seat count over the total, so Csc 3 with NoOfSeat 8 reads
			// 3/8 between the bold tags.
			_Player.text =  "[b]"+ userGameInfo.Csc.ToString() + "[b]/"+ userGameInfo.NoOfSeat.ToString();
			if(null != userGameInfo.PayoutName) {
				_PrizePoolPercentage.text = userGameInfo.PayoutName;
			}
			// Any negative count is shown as the localized "unlimited" label, while 0 and up are
			// shown as numbers. The rebuy line below follows the same rule.
			_NoOfpicks.text = (  userGameInfo.PicksCount >= 0)?  userGameInfo.PicksCount.ToString() : Localization.Get("COMMON_LABEL_UNLIMITED");
			_rebuyCount.text = (  userGameInfo.RebuyCount >= 0)?  userGameInfo.RebuyCount.ToString() : Localization.Get("COMMON_LABEL_UNLIMITED");
 			if(userGameInfo.GameMode != null) {
 				// Only the PRIVATE code shows the private label; any other non-null mode falls
 				// through to public.
 				if(userGameInfo.GameMode.Equals(GarsaVik.GameData.GameMode.PRIVATE)) {
 					_GameMode.text = Localization.Get("COMMON_LABEL_PRIVATE");
					_PrivateGameModeSprite.SetActive(true);
 				}else {
 					_GameMode.text = Localization.Get("COMMON_LABEL_PUBLIC");
					_PublicGameModeSprite.SetActive(true);
				}
			}
		}
	}
	
	public void OnClickClose() {
		// This destroys the whole popup object at once, not just this component.
		NGUITools.DestroyImmediate(this.gameObject);
	}
}
