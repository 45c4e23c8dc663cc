// Script of the "PAT_PopUp" view (point-after-touchdown picks): title for the screen it opened from, submit locked once placed.
using UnityEngine;
using GarsaVik.Asset;

public class PATPopupHandler : AssetParser
{
    public UILabel titleLabel;

    /// <summary>
    /// The game screen (AbstractGamePlay.GameScreen name) the popup was opened from.
    /// </summary>
    public string screen;

    /// <summary>
    /// Called on the view template before it is instantiated; obj1 is the screen name.
    /// </summary>
    public override void SetData(MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
    {
        screen = obj1 as string;
        if (titleLabel != null)
        {
            titleLabel.text = Localization.Get(LocaleKeys.PAT);
        }
    }

    /// <summary>
    /// The picks were accepted: the submit button stays disabled until the stake changes again.
    /// </summary>
    public void AddPatPicksCompleted()
    {
        foreach (UIButton btn in GetComponentsInChildren<UIButton>(true))
        {
            if (btn.CompareTag("SBSubmitBetBtn"))
            {
                btn.isEnabled = false;
            }
        }
    }

    public override void Reset()
    {
    }

    public override void DeInit()
    {
    }
}
