/*
 * Fills a read-only filter summary from the UserGame passed as obj1 to SetData. SetData computes
 * the prize pool and routes each value through the fill helpers. The overridden
 * FillSpriteTextLabel treats its spriteName argument as a selector: it compares it with the three
 * constants declared here to decide how to style a SpriteTextLabel. FillHeadetPlayType chooses the
 * play-mode text. SetData does not check obj1 for null and reads gameInfo.Payout directly.
 */
using UnityEngine;
using GarsaVik.GameData;
using GarsaVik.Asset;

public class FilterPage : AssetParser {
	/// <summary>
	/// These values are never used as sprite names. They are passed in the spriteName slot only so
	/// FillSpriteTextLabel knows which branch to run.
	/// </summary>
	public const string PickCount = "PicksCount";
	public const string GameType = "GameType";
	public const string PrizePoolType = "PrizePoolType";

	public CustomLabel			_PrizePol;
	public SpriteTextLabel		_GameMode;
	public CustomLabel			_NoOfPlayers;
	public SpriteTextLabel		_PickCount;
	public SpriteTextLabel		_PayoutPool;
	public CustomLabel			_EntryFee;
	public HeaderTypeText		_PlayType;
	public CustomLabel			_RebuysCount;

	public override void SetData(MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null) {
		UserGame gameInfo = obj1 as UserGame;

		// The prize pool is EntryFee × (Pf, or 1 when Pf is 0 or below) × (NoOfSeat + 1). For
		// example, a fee of 10, Pf 0 and 3 seats gives 10 × 1 × 4 = 40.
		// GameSearchPage.PayoutPrizeUpdate uses the same formula.
		FillCustomLabel(_PrizePol, JalvabexUtils.ConvertLargeNumberToMetrics( gameInfo.EntryFee * ((gameInfo.Payout.Pf > 0)? gameInfo.Payout.Pf : 1) * (gameInfo.NoOfSeat + 1)));
		FillSpriteTextLabel(_GameMode, 0, gameInfo.GameMode, GameType, null);
		FillCustomLabel(_NoOfPlayers, gameInfo.NoOfSeat.ToString());
		FillSpriteTextLabel(_PayoutPool, 0, gameInfo.Payout.Pn, PrizePoolType, null);
		FillCustomLabel(_EntryFee, gameInfo.EntryFee.ToString());
		FillSpriteTextLabel(_PickCount, gameInfo.PicksCount, string.Empty, PickCount, null);
		FillHeadetPlayType(_PlayType,Constants.GameModeType, true);
		FillCustomLabel(_RebuysCount, (gameInfo.RebuyCount >= 0)? gameInfo.RebuyCount.ToString() : Localization.Get("COMMON_LABEL_UNLIMITED"));
	}

	public override void DeInit() {}
	public override void Reset() {}

	/// <summary>
	/// Every sub-component is null-checked before it is touched, so a label or sprite left
	/// unassigned is skipped. A spriteName that matches none of the constants leaves the component
	/// unchanged.
	/// </summary>
	public override void FillSpriteTextLabel (SpriteTextLabel component, int pCount, string text = "", string spriteName = "", Texture sprite = null) {
		if(spriteName == PickCount) {
			// A negative pick count means unlimited: the sprite is shown with the localized
			// unlimited text. Zero and up show the number and hide the sprite.
			if(pCount < 0 ) {
				if( null != component.Sprite.SpriteItem)
					component.Sprite.SpriteItem.enabled = true;
				if( null != component.TxtLabel.TxtLabel)
					component.TxtLabel.TxtLabel.text = Localization.Get("COMMON_LABEL_UNLIMITED");
			}else {
				if( null != component.TxtLabel.TxtLabel)
					component.TxtLabel.TxtLabel.text = pCount.ToString();
				if( null != component.Sprite.SpriteItem)
					component.Sprite.SpriteItem.enabled = false;
			}
		}else if(spriteName == GameType) {
			// Only the exact PRI and PUB codes are handled, and each shows one of SpriteItem or
			// HighLightItem. Any other mode string leaves both sprites and the text as they were.
			if(text.Equals(GarsaVik.GameData.GameMode.PRIVATE)) {
				if( null != component.TxtLabel.TxtLabel)
					component.TxtLabel.TxtLabel.text = Localization.Get("COMMON_LABEL_PRIVATE");
				if( null != component.Sprite.SpriteItem)
					component.Sprite.SpriteItem.enabled = true;
				if( null != component.Sprite.HighLightItem)
					component.Sprite.HighLightItem.enabled = false;
			} else if(text.Equals(GarsaVik.GameData.GameMode.PUBLIC)) {
				if(null != component.TxtLabel.TxtLabel)
					component.TxtLabel.TxtLabel.text = Localization.Get("COMMON_LABEL_PUBLIC");
				if(  null != component.Sprite.SpriteItem)
					component.Sprite.SpriteItem.enabled = false;
				if( null != component.Sprite.HighLightItem)
					component.Sprite.HighLightItem.enabled = true;
			}
		}else if(spriteName == PrizePoolType) {
			if( null != component.TxtLabel.TxtLabel)
				component.TxtLabel.TxtLabel.text = text;
			// The sprite shown follows the app's global play mode, not the payout itself. SOC
			// shows SpriteItem and FAN shows HighLightItem.
			if(Constants.AppUserPlayMode.Equals(GarsaVik.LocationService.UserPlayMode.SOC)) {
				if( null != component.Sprite.SpriteItem)
					component.Sprite.SpriteItem.enabled  = true;
				if( null != component.Sprite.HighLightItem)
					component.Sprite.HighLightItem.enabled = false;
			} else if(Constants.AppUserPlayMode.Equals(GarsaVik.LocationService.UserPlayMode.FAN)) {
				if( null != component.Sprite.SpriteItem)
					component.Sprite.SpriteItem.enabled  = false;
				if( null !=  component.Sprite.HighLightItem)
					component.Sprite.HighLightItem.enabled = true;
			}
		}
	}

	public void FillHeadetPlayType(HeaderTypeText componet, string text, bool visible) {
		if(null != componet.PlaymodeText) {
			// Only the exact string DRIVEPICKS selects the drive-picks label. Null or any other
			// value gets the play-by-play label.
			if(text != null && text.Equals("DRIVEPICKS")) {
				componet.PlaymodeText.text = Localization.Get("PLAY_MODE_DRIVE_PICKS_ONLY");
			}else {
				 componet.PlaymodeText.text = Localization.Get("PLAY_MODE_PLAY_BY_PLAY");
			}
		}
		// Passing true leaves the sprite in whatever state it already has; only false changes it.
		if(!visible) {
			componet.Sprite.enabled = false;
		}
	}
}
