// View ids of the add funds scene (ViewController.CurrView).
public enum AddFundsView
{
    NONE        = -1,
    ADD_FUNDS   = 57
}
