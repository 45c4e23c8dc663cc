// View ids of the buy chips scene (ViewController.CurrView).
public enum BuyChipsView
{
    NONE        = -1,
    BUY_CHIPS   = 58
}
