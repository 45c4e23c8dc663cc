// View ids of the active games scene (ViewController.CurrView).
public enum ActiveGameState
{
    NONE        = -1,
    ACTIVEGAMES = 29
}
