// The coin put on a pick button when a bet is placed; shows the bet amount.
using UnityEngine;
using GarsaVik.Asset;

public class BetAnimation : AssetParser
{
    public UILabel betAmountLabel;

    /// <summary>
    /// obj1 is the bet amount (double).
    /// </summary>
    public override void SetData(MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
    {
        if (betAmountLabel != null && obj1 is double)
        {
            betAmountLabel.text = JalvabexUtils.ConvertLargeNumberToMetrics((double)obj1);
        }
    }

    public override void Reset()
    {
    }

    public override void DeInit()
    {
    }
}
