// View ids of the active picks scene (ViewController.CurrView).
public enum ActivePicksState
{
    NONE = -1,
    PROP_PICKS = 90,
    SIDE_BETS = 91,
}
