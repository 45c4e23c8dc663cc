/*
 * Fills one row of the active games list. SetData takes a game event and one of its user games,
 * writes their values into the row's labels and wires two buttons. The join button calls back into
 * the scene object passed as target. The prize pool button stays on this row and asks
 * _ProjectedPayoutItem for the payout schedule of the same user game.
 */
using System;
using GarsaVik;
using GarsaVik.Asset;
using GarsaVik.GameData;
using UnityEngine;
using SimpleJSON;
public class ActiveGameItem : AssetParser
{
    public TeamLabel _HomeTeam;
    public TeamLabel _AwayTeam;
    public DateTimeLabel _GameBeginDate;
    public DateTimeLabel _GameBeginTime;
    public CurrencyLabel _PrizePoolCurrency;
    public ButtonLabel _PrizePoolButton;
    public CurrencyLabel _EnteryFee;
    public PlayerCountLabel _PlayerCount;
    public CustomLabel _GameName;
    public CustomLabel _Payout;	
    public SpriteTextLabel _PicsCount;
    public GameModeLabel _GameMode;
    public ButtonLabel _JoinButton;
    public ProjectedPayout _ProjectedPayoutItem;
    [HideInInspector]
    public UserGame mThisUserGame;
    public override void SetData(MonoBehaviour target, System.Object obj1=null, System.Object obj2=null, System.Object obj3=null)
    {
        // obj1 must be a GameEvent and obj2 a UserGame, because both are read without a null check
        // after the cast.
        GameEvent gameEvent = obj1 as GameEvent;
        UserGame userGame = obj2 as UserGame;
        mThisUserGame = userGame;
        FillTeamLabel(_HomeTeam, gameEvent.HomeTeam);
        FillTeamLabel(_AwayTeam, gameEvent.AwayTeam);
        // UTCStartDate is a numeric string that long.Parse throws on if it is not a number. The
        // same converted local time feeds both the date label and the time label.
        FillDateTime(_GameBeginDate, JalvabexUtils.ConvertUTCToLocalTime(long.Parse(gameEvent.UTCStartDate)), null);
        FillDateTime(_GameBeginTime, JalvabexUtils.ConvertUTCToLocalTime(long.Parse(gameEvent.UTCStartDate)), null);
        FillCustomLabel(_Payout,userGame.Payout.Pn);
        FillCurrencyLabel(_EnteryFee, userGame.Cs, userGame.EntryFee, true);
        FillPlayerCountLabel(_PlayerCount, userGame.Csc, userGame.TotalUsers);
        FillCustomLabel(_GameName, userGame.Gn);
        FillSpriteTextLabel(_PicsCount, userGame.PicksCount);
        FillGameMode(_GameMode, userGame.GameMode);
        FillCurrencyLabel(_PrizePoolCurrency, userGame.Cs, userGame.PotSize, false);
        // NGUI's EventDelegate finds the method by name, so the target object needs a method
        // called OnClickUserGameItem. The stored user game is passed as its first argument.
        EventDelegate ed = new EventDelegate(target, "OnClickUserGameItem");
        ed.parameters[0].value = mThisUserGame;
        // In the game history scene, the event is also passed as a second argument and the button
        // reads "view" instead of "rejoin".
        if(Application.loadedLevelName.Equals("Jalvabex_GameHistory"))
            ed.parameters[1].value = obj1;
        EventDelegate onPrizePoolClick = new EventDelegate(this,"OnClickPayoutSchedule");
        onPrizePoolClick.parameters[0].value = mThisUserGame;
        FillButton(_JoinButton, (Application.loadedLevelName.Equals("Jalvabex_GameHistory") ? Localization.Get("COMMON_BUTTON_VIEW") : Localization.Get("COMMON_BUTTON_REJOIN")), ed);
        FillButton(_PrizePoolButton,string.Empty ,onPrizePoolClick);
    }
    public override void DeInit()
    {
    }
    public override void Reset()
    {
    }
    public override void FillSpriteTextLabel(SpriteTextLabel component, int PicksCount, string text = "", string spriteName = "", Texture sprite = null)
    {
        // A negative count shows the sprite. Zero or more writes the number to the text label and
        // shows it, so 5 becomes "5". Neither branch hides the element the other branch shows.
        if (PicksCount < 0)
        {
            if (component.Sprite.SpriteItem != null)
            {
                component.Sprite.SpriteItem.gameObject.SetActive(true);
            }
        } 
        else 
        {
            if (component.TxtLabel.TxtLabel != null)
            {
                component.TxtLabel.TxtLabel.text = PicksCount.ToString();
                component.TxtLabel.TxtLabel.gameObject.SetActive(true);
            }
        }
    }

    public void OnClickPayoutSchedule(UserGame userGame)
    {
        _ProjectedPayoutItem.GetPayoutSchedule(userGame,string.Empty);
    }
}
