// Onboarding popup ids of the NFL game play scene; the gold-ring and sub-bet ids match the literal ids NFLGamePlay.PicksAndOdds passes to ShowOnBoard.
public enum NFLGPUIMessageButtons
{
    On_BoardaingTeamPicksGoldRingPopUp = 60,
    On_BoardaingPlayerPickGoldRingPopUp = 61,
    On_BoardaingQucikPicksGoldRingPopUp = 70,
    On_BoardaingPropPickGoldRingPopUp = 71,
    On_BoardaingTeamPicksSubbetPopUp = 82,
    On_BoardaingPlayePicksGroupSubbetopUp = 83,
    On_BoardaingTeamPicksSwipePopUp = 84,
    On_BoardaingFantasyModeGoldRingPopUp = 85,
}
