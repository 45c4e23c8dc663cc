/*
 * Fills one row of a game list from a UserGame passed as the second SetData argument, writing its
 * values into the row's label components. The prize-pool button calls OnClickPayoutSchedule on
 * this row, and the join button calls OnClickJoinGame on the target MonoBehaviour. Both receive
 * the UserGame as their bound first parameter. A negative rebuy or pick count is shown as the
 * localized "unlimited" text.
 */
using UnityEngine;
using GarsaVik.Asset;
using GarsaVik.GameData;

public class SocialGameResultItem : AssetParser
{
    public CustomLabel _GameName;
    public PlayerCountLabel _PlayerCount;
    public CurrencyLabel _EntryFee;
    public CurrencyLabel _PrizePoolLabel;
    public ButtonLabel _PrizePoolButton;
    public CustomLabel _PrizePoolType;
    public SpriteTextLabel _PicsCount;
    public GameModeLabel _GameMode;
    public ButtonLabel _JoinButton;
    public ProjectedPayout _ProjectedPayoutItem;
    public CustomLabel _RebuysCount;

    public override void SetData(MonoBehaviour target, System.Object obj1 = null, System.Object obj2 = null, System.Object obj3 = null)
    {
        GameEvent ge = obj1 as GameEvent;
        // SetData needs a UserGame in obj2; any other object gives null here, and the first field
        // access below then throws.
        UserGame userGame = obj2 as UserGame;

        //game name
        FillCustomLabel(_GameName, userGame.Gn);

        //player count
        FillPlayerCountLabel(_PlayerCount, userGame.Csc, userGame.TotalUsers);

        // entry fee
        FillCurrencyLabel(_EntryFee, string.Empty , userGame.EntryFee, true);

        //prize pool
        FillCurrencyLabel(_PrizePoolLabel, string.Empty , userGame.PotSize, false);

        //num picks
        FillSpriteTextLabel(_PicsCount, userGame.PicksCount, string.Empty, string.Empty, null);

        //prize pool type
        FillCustomLabel(_PrizePoolType, userGame.Payout.Pn);

        //game mode
        FillGameMode(_GameMode, userGame.GameMode);

        //num of rebuys
        FillCustomLabel(_RebuysCount, userGame.RebuyCount >= 0 ? userGame.RebuyCount.ToString() : Localization.Get("COMMON_LABEL_UNLIMITED"));

        //payout
        EventDelegate spco = new EventDelegate(this, "OnClickPayoutSchedule");
        // Binding the row's game to the first parameter lets the click handler receive it without
        // looking it up.
        spco.parameters[0].value = userGame;
        FillButton(_PrizePoolButton, string.Empty, spco);

        //enter game
        EventDelegate jg = new EventDelegate(target, "OnClickJoinGame");
        jg.parameters[0].value = userGame;
        // The button reads Join or Rejoin depending on IsReJoin; either way it calls the same
        // handler.
        FillButton(_JoinButton, !userGame.IsReJoin ? Localization.Get("COMMON_BUTTON_JOIN") : Localization.Get("COMMON_BUTTON_REJOIN"), jg);
    }

    public override void DeInit()
    {
    }

    public override void Reset()
    {
    }

    public void OnClickPayoutSchedule(UserGame userGame)
    {
        // The projected-payout component is given this row's game, with an empty string as its
        // second argument.
        _ProjectedPayoutItem.GetPayoutSchedule(userGame, string.Empty);
    }

    /// <summary>
    /// A negative count shows "unlimited" text and enables the sprite; otherwise the count is shown
    /// and the sprite is hidden. For example, -1 gives the unlimited text with the sprite on, and
    /// 12 gives "12" with the sprite off. The inner sprite and label are null-checked, but the
    /// component itself is not.
    /// </summary>
    public override void FillSpriteTextLabel(GarsaVik.Asset.SpriteTextLabel component, int pCount, string text = "", string spriteName = "", Texture sprite = null)
    {
        if (pCount < 0)
        {
            if (component.Sprite.SpriteItem != null)
                component.Sprite.SpriteItem.enabled = true;

            if (component.TxtLabel.TxtLabel != null)
                component.TxtLabel.TxtLabel.text = Localization.Get("COMMON_LABEL_UNLIMITED");
        }
        else
        {
            if (component.TxtLabel.TxtLabel != null)
                component.TxtLabel.TxtLabel.text = pCount.ToString();

            if (component.Sprite.SpriteItem != null)
                component.Sprite.SpriteItem.enabled = false;
        }
    }
}
