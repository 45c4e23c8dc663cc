// View ids of the game select scene (ViewController.CurrView); 30-35 are not used by any other view enum.
public enum GameSelectState
{
    NONE                = -1,
    FEATURESELECTGAME   = 30,
    SEARCHPAGE          = 31,
    CREATEGAME          = 32,
    JOININVITE          = 33,
    TRANSIT             = 34,
    USERGAMESRESULTS    = 35
}
